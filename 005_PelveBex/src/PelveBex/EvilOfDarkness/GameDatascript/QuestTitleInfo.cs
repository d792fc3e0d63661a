/*
 * Holds one quest title row. It stores group and general type codes, act and stage numbers, a UI
 * state position, two reward item and count values, title and description text codes, and a quest
 * level with a level condition. Twelve of the thirteen values are ints, each stored with a
 * DataPacking.Packing shadow that its setter refreshes. Each int getter checks the pair through
 * DataPacking.IsHacking and calls EodGameManager.Get.HackingQuitApplication when the check reports
 * true. eUiStatePosition is the only field without a check. Unlike the grouped tables, this class
 * has no Unit list, so one instance is one row.
 */
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class QuestTitleInfo
    {
        /// <summary>
        /// Thirteen equals the count of public properties in the class, both checked and unchecked.
        /// </summary>
        public const int MemberCount = 13;

        /// <summary>
        /// Each int property owns an _Original that holds the value and a _Packing that holds
        /// DataPacking.Packing of it; the two must change together, and only the setters do that.
        /// </summary>
        private int generalTypeCode_Original;
        private int generalTypeCode_Packing;

        private int questDataGroupId_Original;
        private int questDataGroupId_Packing;

        private int actNumber_Original;
        private int actNumber_Packing;

        private int stageNumber_Original;
        private int stageNumber_Packing;

        /// <summary>
        /// Enum-typed, so it is kept as a single field with no shadow and no read check.
        /// </summary>
        private eStatePosition eUiStatePosition_Original;

        /// <summary>
        /// The two reward values and the rewardItem2 pair below are four separately guarded fields;
        /// nothing here ties a count to its item or requires a count to be positive.
        /// </summary>
        private int rewardItemInfo_Original;
        private int rewardItemInfo_Packing;

        private int rewardItemCount_Original;
        private int rewardItemCount_Packing;

        private int rewardItem2Info_Original;
        private int rewardItem2Info_Packing;

        private int rewardItem2Count_Original;
        private int rewardItem2Count_Packing;

        private int textQuestTitleCode_Original;
        private int textQuestTitleCode_Packing;

        private int textQuestDescriptionCode_Original;
        private int textQuestDescriptionCode_Packing;

        private int questLevel_Original;
        private int questLevel_Packing;

        private int questLevelCondition_Original;
        private int questLevelCondition_Packing;

        public int generalTypeCode
        {
            get
            {
                // When the check reports true, the quit request is made; if control comes back,
                // the stored value is still returned, so the getter gives callers no error signal.
                if (DataPacking.IsHacking(this.generalTypeCode_Original, this.generalTypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.generalTypeCode_Original;
            }
            set
            {
                this.generalTypeCode_Original = value;
                this.generalTypeCode_Packing = DataPacking.Packing(this.generalTypeCode_Original);
            }
        }

        public int questDataGroupId
        {
            get
            {
                if (DataPacking.IsHacking(this.questDataGroupId_Original, this.questDataGroupId_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.questDataGroupId_Original;
            }
            set
            {
                this.questDataGroupId_Original = value;
                this.questDataGroupId_Packing = DataPacking.Packing(this.questDataGroupId_Original);
            }
        }

        public int actNumber
        {
            get
            {
                if (DataPacking.IsHacking(this.actNumber_Original, this.actNumber_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.actNumber_Original;
            }
            set
            {
                // The plain value is written before it is packed because Packing reads
                // actNumber_Original; swapping the lines would derive the shadow from the old
                // value.
                this.actNumber_Original = value;
                this.actNumber_Packing = DataPacking.Packing(this.actNumber_Original);
            }
        }

        public int stageNumber
        {
            get
            {
                if (DataPacking.IsHacking(this.stageNumber_Original, this.stageNumber_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.stageNumber_Original;
            }
            set
            {
                this.stageNumber_Original = value;
                this.stageNumber_Packing = DataPacking.Packing(this.stageNumber_Original);
            }
        }

        public eStatePosition eUiStatePosition
        {
            get { return this.eUiStatePosition_Original; }
            set { this.eUiStatePosition_Original = value; }
        }

        public int rewardItemInfo
        {
            get
            {
                if (DataPacking.IsHacking(this.rewardItemInfo_Original, this.rewardItemInfo_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.rewardItemInfo_Original;
            }
            set
            {
                this.rewardItemInfo_Original = value;
                this.rewardItemInfo_Packing = DataPacking.Packing(this.rewardItemInfo_Original);
            }
        }

        public int rewardItemCount
        {
            get
            {
                if (DataPacking.IsHacking(this.rewardItemCount_Original, this.rewardItemCount_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.rewardItemCount_Original;
            }
            set
            {
                this.rewardItemCount_Original = value;
                this.rewardItemCount_Packing = DataPacking.Packing(this.rewardItemCount_Original);
            }
        }

        public int rewardItem2Info
        {
            get
            {
                if (DataPacking.IsHacking(this.rewardItem2Info_Original, this.rewardItem2Info_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.rewardItem2Info_Original;
            }
            set
            {
                this.rewardItem2Info_Original = value;
                this.rewardItem2Info_Packing = DataPacking.Packing(this.rewardItem2Info_Original);
            }
        }

        public int rewardItem2Count
        {
            get
            {
                if (DataPacking.IsHacking(this.rewardItem2Count_Original, this.rewardItem2Count_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.rewardItem2Count_Original;
            }
            set
            {
                this.rewardItem2Count_Original = value;
                this.rewardItem2Count_Packing = DataPacking.Packing(this.rewardItem2Count_Original);
            }
        }

        public int textQuestTitleCode
        {
            get
            {
                if (DataPacking.IsHacking(this.textQuestTitleCode_Original, this.textQuestTitleCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.textQuestTitleCode_Original;
            }
            set
            {
                this.textQuestTitleCode_Original = value;
                this.textQuestTitleCode_Packing = DataPacking.Packing(this.textQuestTitleCode_Original);
            }
        }

        public int textQuestDescriptionCode
        {
            get
            {
                // The call is split over two lines only for length; it compares the same original
                // and packing pair as the other getters.
                if (DataPacking.IsHacking(this.textQuestDescriptionCode_Original,
                                          this.textQuestDescriptionCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.textQuestDescriptionCode_Original;
            }
            set
            {
                this.textQuestDescriptionCode_Original = value;
                this.textQuestDescriptionCode_Packing = DataPacking.Packing(this.textQuestDescriptionCode_Original);
            }
        }

        /// <summary>
        /// questLevel and questLevelCondition are stored separately; no order or range between them
        /// is enforced here.
        /// </summary>
        public int questLevel
        {
            get
            {
                if (DataPacking.IsHacking(this.questLevel_Original, this.questLevel_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.questLevel_Original;
            }
            set
            {
                this.questLevel_Original = value;
                this.questLevel_Packing = DataPacking.Packing(this.questLevel_Original);
            }
        }

        public int questLevelCondition
        {
            get
            {
                if (DataPacking.IsHacking(this.questLevelCondition_Original, this.questLevelCondition_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.questLevelCondition_Original;
            }
            set
            {
                this.questLevelCondition_Original = value;
                // Last of the twelve guarded ints; a new int field needs the same pair, a setter
                // that packs after storing, a getter check, and MemberCount raised to 14.
                this.questLevelCondition_Packing = DataPacking.Packing(this.questLevelCondition_Original);
            }
        }
    }
}
