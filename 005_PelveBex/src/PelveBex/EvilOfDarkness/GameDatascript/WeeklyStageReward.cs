/*
 * Holds one weekly-stage reward record using the same paired-field scheme as WeeklyStage. Eight
 * Int32 members keep an _Original value and a _Packing companion, checked through
 * DataPacking.IsHacking on each read. requiredClass, equipType and grade are enums stored once and
 * returned without any check. The using static directives let eClass and eGrade be written without
 * their enclosing types.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    using System;
    using UnityEngine;
    using PelveBex.EvilOfDarkness.Encrypt;
    using PelveBex.EvilOfDarkness.Define;
    using static PelveBex.EvilOfDarkness.Define.Character;
    using static PelveBex.EvilOfDarkness.Define.Item;

    [Serializable]
    public sealed class WeeklyStageReward
    {
        /// <summary>
        /// Matches the 11 public properties, three of which are the unchecked enums.
        /// </summary>
        public const int MemberCount = 11;

        private Int32 rewardGeneralCode_Original = default(Int32);
        private Int32 rewardGeneralCode_Packing = default(Int32);

        private Int32 stageGeneralCode_Original = default(Int32);
        private Int32 stageGeneralCode_Packing = default(Int32);

        /// <summary>
        /// Enum members have only an _Original field, and their setters don't validate, so any
        /// integer cast to eClass is accepted.
        /// </summary>
        private eClass requiredClass_Original = default(eClass);

        private Int32 act_Original = default(Int32);
        private Int32 act_Packing = default(Int32);

        private Int32 stageNo_Original = default(Int32);
        private Int32 stageNo_Packing = default(Int32);

        /// <summary>
        /// generalTypeCode is a separate Int32 pair beside rewardGeneralCode and stageGeneralCode;
        /// the class doesn't relate the three codes.
        /// </summary>
        private Int32 generalTypeCode_Original = default(Int32);
        private Int32 generalTypeCode_Packing = default(Int32);

        /// <summary>
        /// itemMinCount and itemMaxCount are independent pairs, and the setters don't enforce that
        /// the minimum stays at or below the maximum.
        /// </summary>
        private Int32 itemMinCount_Original = default(Int32);
        private Int32 itemMinCount_Packing = default(Int32);

        private Int32 itemMaxCount_Original = default(Int32);
        private Int32 itemMaxCount_Packing = default(Int32);

        /// <summary>
        /// dropRate is a bare Int32 with no range check; this class fixes no scale for it.
        /// </summary>
        private Int32 dropRate_Original = default(Int32);
        private Int32 dropRate_Packing = default(Int32);

        private eEquipType equipType_Original = default(eEquipType);

        private eGrade grade_Original = default(eGrade);

        /// <summary>
        /// As in WeeklyStage, the setter assigns _Original first because Packing reads the field.
        /// The getter still returns the stored value after HackingQuitApplication has been called.
        /// </summary>
        public Int32 rewardGeneralCode { get { if (DataPacking.IsHacking(this.rewardGeneralCode_Original, this.rewardGeneralCode_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.rewardGeneralCode_Original; } set { this.rewardGeneralCode_Original = value; this.rewardGeneralCode_Packing = DataPacking.Packing(this.rewardGeneralCode_Original); } }

        public Int32 stageGeneralCode { get { if (DataPacking.IsHacking(this.stageGeneralCode_Original, this.stageGeneralCode_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.stageGeneralCode_Original; } set { this.stageGeneralCode_Original = value; this.stageGeneralCode_Packing = DataPacking.Packing(this.stageGeneralCode_Original); } }

        /// <summary>
        /// No companion and no check: reads and writes go straight to requiredClass_Original.
        /// </summary>
        public eClass requiredClass { get { return this.requiredClass_Original; } set { this.requiredClass_Original = value; } }

        public Int32 act { get { if (DataPacking.IsHacking(this.act_Original, this.act_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.act_Original; } set { this.act_Original = value; this.act_Packing = DataPacking.Packing(this.act_Original); } }

        public Int32 stageNo { get { if (DataPacking.IsHacking(this.stageNo_Original, this.stageNo_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.stageNo_Original; } set { this.stageNo_Original = value; this.stageNo_Packing = DataPacking.Packing(this.stageNo_Original); } }

        public Int32 generalTypeCode { get { if (DataPacking.IsHacking(this.generalTypeCode_Original, this.generalTypeCode_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.generalTypeCode_Original; } set { this.generalTypeCode_Original = value; this.generalTypeCode_Packing = DataPacking.Packing(this.generalTypeCode_Original); } }

        public Int32 itemMinCount { get { if (DataPacking.IsHacking(this.itemMinCount_Original, this.itemMinCount_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.itemMinCount_Original; } set { this.itemMinCount_Original = value; this.itemMinCount_Packing = DataPacking.Packing(this.itemMinCount_Original); } }

        public Int32 itemMaxCount { get { if (DataPacking.IsHacking(this.itemMaxCount_Original, this.itemMaxCount_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.itemMaxCount_Original; } set { this.itemMaxCount_Original = value; this.itemMaxCount_Packing = DataPacking.Packing(this.itemMaxCount_Original); } }

        public Int32 dropRate { get { if (DataPacking.IsHacking(this.dropRate_Original, this.dropRate_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return this.dropRate_Original; } set { this.dropRate_Original = value; this.dropRate_Packing = DataPacking.Packing(this.dropRate_Original); } }

        public eEquipType equipType { get { return this.equipType_Original; } set { this.equipType_Original = value; } }

        /// <summary>
        /// Like requiredClass, equipType and grade hold their enum's zero value until set, whether
        /// or not a member is defined with that value.
        /// </summary>
        public eGrade grade { get { return this.grade_Original; } set { this.grade_Original = value; } }
    }
}
