/*
 * Holds one weekly-stage record whose values are kept in pairs. Each Int32 or Single property
 * stores its value in an _Original field and a companion _Packing field produced by
 * DataPacking.Packing. A setter writes the plain value and then refreshes its companion. A getter
 * first passes both to DataPacking.IsHacking and calls EodGameManager.Get.HackingQuitApplication
 * when that returns true, then returns the plain value either way. entryLimitType is the one
 * member stored once, with no check.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript

{
    using System;
    using UnityEngine;
    using PelveBex.EvilOfDarkness.Encrypt;
    using PelveBex.EvilOfDarkness.Define;

    /// <summary>
    /// Sealed, so the paired-field property pattern can't be overridden in a subclass.
    /// </summary>
    [Serializable]
    public sealed class WeeklyStage
    {
        /// <summary>
        /// Equals the number of public properties below, 29 counting entryLimitType. It has to be
        /// updated by hand when a property is added or removed.
        /// </summary>
        public const int MemberCount = 29;

        /// <summary>
        /// Each pair starts at default values, both 0, which don't come from a Packing call. Until
        /// the setter runs, a getter passes 0 and 0 to IsHacking.
        /// </summary>
        private Int32 generalTypeCode_Original = default(Int32);
        private Int32 generalTypeCode_Packing = default(Int32);

        private Int32 stageType_Original = default(Int32);
        private Int32 stageType_Packing = default(Int32);

        private Int32 actNumber_Original = default(Int32);
        private Int32 actNumber_Packing = default(Int32);

        private Int32 stageNumberInAct_Original = default(Int32);
        private Int32 stageNumberInAct_Packing = default(Int32);

        private Int32 dayOfWeek_Original = default(Int32);
        private Int32 dayOfWeek_Packing = default(Int32);

        private Int32 recommendAtk_Original = default(Int32);
        private Int32 recommendAtk_Packing = default(Int32);

        /// <summary>
        /// For Single members the companion is also a Single, so the Packing call stores a float
        /// result and the getter's IsHacking call compares float values.
        /// </summary>
        private Single atkRatio_Original = default(Single);
        private Single atkRatio_Packing = default(Single);

        private Single defRatio_Original = default(Single);
        private Single defRatio_Packing = default(Single);

        private Int32 stageExp_Original = default(Int32);
        private Int32 stageExp_Packing = default(Int32);

        private Int32 guardianExp_Original = default(Int32);
        private Int32 guardianExp_Packing = default(Int32);

        /// <summary>
        /// stageGold is an Int32, so it can't hold more than 2,147,483,647, and the setter stores
        /// whatever it receives without clamping.
        /// </summary>
        private Int32 stageGold_Original = default(Int32);
        private Int32 stageGold_Packing = default(Int32);

        private Int32 autoConnectionSkillGold_Original = default(Int32);
        private Int32 autoConnectionSkillGold_Packing = default(Int32);

        private Int32 bgmIndex_Original = default(Int32);
        private Int32 bgmIndex_Packing = default(Int32);

        private Single limitTimeSecond_Original = default(Single);
        private Single limitTimeSecond_Packing = default(Single);

        private Int32 recommendLevel_Original = default(Int32);
        private Int32 recommendLevel_Packing = default(Int32);

        private Int32 rewardGeneralCode_Original = default(Int32);
        private Int32 rewardGeneralCode_Packing = default(Int32);

        /// <summary>
        /// Nothing in this class ties rewardCountMin to rewardCountMax; any ordering between them
        /// comes only from the data that sets them.
        /// </summary>
        private Int32 rewardCountMin_Original = default(Int32);
        private Int32 rewardCountMin_Packing = default(Int32);

        private Int32 rewardCountMax_Original = default(Int32);
        private Int32 rewardCountMax_Packing = default(Int32);

        private Int32 entryCostType_Original = default(Int32);
        private Int32 entryCostType_Packing = default(Int32);

        private Int32 entryCostAmount_Original = default(Int32);
        private Int32 entryCostAmount_Packing = default(Int32);

        /// <summary>
        /// entryLimitType has no _Packing partner, so it never reaches IsHacking.
        /// </summary>
        private bool entryLimitType_Original = default(bool);

        private Int32 entryLimitCount_Original = default(Int32);
        private Int32 entryLimitCount_Packing = default(Int32);

        private Int32 bossMonsterCode_Original = default(Int32);
        private Int32 bossMonsterCode_Packing = default(Int32);

        private Int32 monsterLevel_Original = default(Int32);
        private Int32 monsterLevel_Packing = default(Int32);

        private Int32 stageDescriptionKey_Original = default(Int32);
        private Int32 stageDescriptionKey_Packing = default(Int32);

        private Int32 nameTextKey_Original = default(Int32);
        private Int32 nameTextKey_Packing = default(Int32);

        private Int32 autoSkillCost_Original = default(Int32);
        private Int32 autoSkillCost_Packing = default(Int32);

        private Int32 imageCode_Original = default(Int32);
        private Int32 imageCode_Packing = default(Int32);

        private Int32 addRewardGroupCode_Original = default(Int32);
        private Int32 addRewardGroupCode_Packing = default(Int32);

        /// <summary>
        /// Setter order matters: generalTypeCode_Original is assigned before Packing is called,
        /// because Packing reads that field and not the value parameter. Swapping the two
        /// statements would pack the previous value. The getter's check doesn't stop the return:
        /// after HackingQuitApplication is called, the stored value still comes back to the caller.
        /// </summary>
        public Int32 generalTypeCode { get { if (DataPacking.IsHacking(this.generalTypeCode_Original, this.generalTypeCode_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.generalTypeCode_Original; } set { this.generalTypeCode_Original = value; this.generalTypeCode_Packing = DataPacking.Packing(this.generalTypeCode_Original); } }

        /// <summary>
        /// Only the property setters keep each pair in step. Code inside the class that assigns an
        /// _Original field directly, without its _Packing partner, leaves a pair that no Packing
        /// call produced.
        /// </summary>
        public Int32 stageType { get { if (DataPacking.IsHacking(this.stageType_Original, this.stageType_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.stageType_Original; } set { this.stageType_Original = value; this.stageType_Packing = DataPacking.Packing(this.stageType_Original); } }

        public Int32 actNumber { get { if (DataPacking.IsHacking(this.actNumber_Original, this.actNumber_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.actNumber_Original; } set { this.actNumber_Original = value; this.actNumber_Packing = DataPacking.Packing(this.actNumber_Original); } }

        public Int32 stageNumberInAct { get { if (DataPacking.IsHacking(this.stageNumberInAct_Original, this.stageNumberInAct_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.stageNumberInAct_Original; } set { this.stageNumberInAct_Original = value; this.stageNumberInAct_Packing = DataPacking.Packing(this.stageNumberInAct_Original); } }

        /// <summary>
        /// dayOfWeek is a plain Int32, not System.DayOfWeek, and its setter accepts any value with
        /// no range check.
        /// </summary>
        public Int32 dayOfWeek { get { if (DataPacking.IsHacking(this.dayOfWeek_Original, this.dayOfWeek_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.dayOfWeek_Original; } set { this.dayOfWeek_Original = value; this.dayOfWeek_Packing = DataPacking.Packing(this.dayOfWeek_Original); } }

        public Int32 recommendAtk { get { if (DataPacking.IsHacking(this.recommendAtk_Original, this.recommendAtk_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.recommendAtk_Original; } set { this.recommendAtk_Original = value; this.recommendAtk_Packing = DataPacking.Packing(this.recommendAtk_Original); } }

        /// <summary>
        /// Follows the Int32 pattern, using the Single Packing overload. The getter hands back
        /// atkRatio_Original unchanged, so callers see exactly the float the setter received.
        /// </summary>
        public Single atkRatio { get { if (DataPacking.IsHacking(this.atkRatio_Original, this.atkRatio_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.atkRatio_Original; } set { this.atkRatio_Original = value; this.atkRatio_Packing = DataPacking.Packing(this.atkRatio_Original); } }

        public Single defRatio { get { if (DataPacking.IsHacking(this.defRatio_Original, this.defRatio_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.defRatio_Original; } set { this.defRatio_Original = value; this.defRatio_Packing = DataPacking.Packing(this.defRatio_Original); } }

        /// <summary>
        /// EodGameManager.Get is evaluated only inside the branch taken when IsHacking returns
        /// true. A read that passes the check doesn't touch the manager at all.
        /// </summary>
        public Int32 stageExp { get { if (DataPacking.IsHacking(this.stageExp_Original, this.stageExp_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.stageExp_Original; } set { this.stageExp_Original = value; this.stageExp_Packing = DataPacking.Packing(this.stageExp_Original); } }

        public Int32 guardianExp { get { if (DataPacking.IsHacking(this.guardianExp_Original, this.guardianExp_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.guardianExp_Original; } set { this.guardianExp_Original = value; this.guardianExp_Packing = DataPacking.Packing(this.guardianExp_Original); } }

        public Int32 stageGold { get { if (DataPacking.IsHacking(this.stageGold_Original, this.stageGold_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.stageGold_Original; } set { this.stageGold_Original = value; this.stageGold_Packing = DataPacking.Packing(this.stageGold_Original); } }

        public Int32 autoConnectionSkillGold { get { if (DataPacking.IsHacking(this.autoConnectionSkillGold_Original, this.autoConnectionSkillGold_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.autoConnectionSkillGold_Original; } set { this.autoConnectionSkillGold_Original = value; this.autoConnectionSkillGold_Packing = DataPacking.Packing(this.autoConnectionSkillGold_Original); } }

        /// <summary>
        /// Stored as an Int32 with no bounds check, so an index outside whatever it addresses isn't
        /// caught here.
        /// </summary>
        public Int32 bgmIndex { get { if (DataPacking.IsHacking(this.bgmIndex_Original, this.bgmIndex_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.bgmIndex_Original; } set { this.bgmIndex_Original = value; this.bgmIndex_Packing = DataPacking.Packing(this.bgmIndex_Original); } }

        public Single limitTimeSecond { get { if (DataPacking.IsHacking(this.limitTimeSecond_Original, this.limitTimeSecond_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.limitTimeSecond_Original; } set { this.limitTimeSecond_Original = value; this.limitTimeSecond_Packing = DataPacking.Packing(this.limitTimeSecond_Original); } }

        public Int32 recommendLevel { get { if (DataPacking.IsHacking(this.recommendLevel_Original, this.recommendLevel_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.recommendLevel_Original; } set { this.recommendLevel_Original = value; this.recommendLevel_Packing = DataPacking.Packing(this.recommendLevel_Original); } }

        public Int32 rewardGeneralCode { get { if (DataPacking.IsHacking(this.rewardGeneralCode_Original, this.rewardGeneralCode_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.rewardGeneralCode_Original; } set { this.rewardGeneralCode_Original = value; this.rewardGeneralCode_Packing = DataPacking.Packing(this.rewardGeneralCode_Original); } }

        public Int32 rewardCountMin { get { if (DataPacking.IsHacking(this.rewardCountMin_Original, this.rewardCountMin_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.rewardCountMin_Original; } set { this.rewardCountMin_Original = value; this.rewardCountMin_Packing = DataPacking.Packing(this.rewardCountMin_Original); } }

        public Int32 rewardCountMax { get { if (DataPacking.IsHacking(this.rewardCountMax_Original, this.rewardCountMax_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.rewardCountMax_Original; } set { this.rewardCountMax_Original = value; this.rewardCountMax_Packing = DataPacking.Packing(this.rewardCountMax_Original); } }

        public Int32 entryCostType { get { if (DataPacking.IsHacking(this.entryCostType_Original, this.entryCostType_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.entryCostType_Original; } set { this.entryCostType_Original = value; this.entryCostType_Packing = DataPacking.Packing(this.entryCostType_Original); } }

        public Int32 entryCostAmount { get { if (DataPacking.IsHacking(this.entryCostAmount_Original, this.entryCostAmount_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.entryCostAmount_Original; } set { this.entryCostAmount_Original = value; this.entryCostAmount_Packing = DataPacking.Packing(this.entryCostAmount_Original); } }

        /// <summary>
        /// Reads and writes entryLimitType_Original directly, with no Packing, no IsHacking and no
        /// HackingQuitApplication path.
        /// </summary>
        public bool entryLimitType { get { return this.entryLimitType_Original; } set { this.entryLimitType_Original = value; } }

        public Int32 entryLimitCount { get { if (DataPacking.IsHacking(this.entryLimitCount_Original, this.entryLimitCount_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.entryLimitCount_Original; } set { this.entryLimitCount_Original = value; this.entryLimitCount_Packing = DataPacking.Packing(this.entryLimitCount_Original); } }

        public Int32 bossMonsterCode { get { if (DataPacking.IsHacking(this.bossMonsterCode_Original, this.bossMonsterCode_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.bossMonsterCode_Original; } set { this.bossMonsterCode_Original = value; this.bossMonsterCode_Packing = DataPacking.Packing(this.bossMonsterCode_Original); } }

        public Int32 monsterLevel { get { if (DataPacking.IsHacking(this.monsterLevel_Original, this.monsterLevel_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.monsterLevel_Original; } set { this.monsterLevel_Original = value; this.monsterLevel_Packing = DataPacking.Packing(this.monsterLevel_Original); } }

        /// <summary>
        /// These keys are plain Int32 values; the class does no lookup, so a key with no matching
        /// text is still returned unchanged.
        /// </summary>
        public Int32 stageDescriptionKey { get { if (DataPacking.IsHacking(this.stageDescriptionKey_Original, this.stageDescriptionKey_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.stageDescriptionKey_Original; } set { this.stageDescriptionKey_Original = value; this.stageDescriptionKey_Packing = DataPacking.Packing(this.stageDescriptionKey_Original); } }

        public Int32 nameTextKey { get { if (DataPacking.IsHacking(this.nameTextKey_Original, this.nameTextKey_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.nameTextKey_Original; } set { this.nameTextKey_Original = value; this.nameTextKey_Packing = DataPacking.Packing(this.nameTextKey_Original); } }

        public Int32 autoSkillCost { get { if (DataPacking.IsHacking(this.autoSkillCost_Original, this.autoSkillCost_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.autoSkillCost_Original; } set { this.autoSkillCost_Original = value; this.autoSkillCost_Packing = DataPacking.Packing(this.autoSkillCost_Original); } }

        public Int32 imageCode { get { if (DataPacking.IsHacking(this.imageCode_Original, this.imageCode_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.imageCode_Original; } set { this.imageCode_Original = value; this.imageCode_Packing = DataPacking.Packing(this.imageCode_Original); } }

        /// <summary>
        /// Last of the checked members. A new member following this pattern needs both fields, both
        /// setter statements in this order, and a MemberCount update.
        /// </summary>
        public Int32 addRewardGroupCode { get { if (DataPacking.IsHacking(this.addRewardGroupCode_Original, this.addRewardGroupCode_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.addRewardGroupCode_Original; } set { this.addRewardGroupCode_Original = value; this.addRewardGroupCode_Packing = DataPacking.Packing(this.addRewardGroupCode_Original); } }
    }
}
