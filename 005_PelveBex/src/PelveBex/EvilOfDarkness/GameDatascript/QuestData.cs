/*
 * Holds one quest group: a questGroupId and a list of Unit rows, each combining a quest kind, an
 * EodWayPoint.eType town position, a dialogue id, a stage code, a condition count, a tooltip
 * position and a description text code. Each int field is paired with a shadow that its setter
 * produces with DataPacking.Packing. Each int getter asks DataPacking.IsHacking about the pair and
 * calls EodGameManager.Get.HackingQuitApplication when the check reports true. The three enum
 * fields have no shadow and are returned as stored.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class QuestData
    {
        /// <summary>
        /// Nine is the eight Unit properties plus questGroupId; unitList is not counted.
        /// </summary>
        public const int MemberCount = 9;

        [Serializable]
        public sealed class Unit
        {
            /// <summary>
            /// Every _Original/_Packing pair in this class follows one rule: only the property
            /// setter writes it, storing the plain value first and then deriving the shadow from
            /// that value.
            /// </summary>
            private int generalTypeCode_Original;
            private int generalTypeCode_Packing;

            /// <summary>
            /// Enum fields skip the pair, so their getters run no IsHacking check.
            /// </summary>
            private eQuestKindType questType_Original;
            private EodWayPoint.eType townPosition_Original;

            private int questDialogueId_Original;
            private int questDialogueId_Packing;

            private int stageCode_Original;
            private int stageCode_Packing;

            private int conditionCount_Original;
            private int conditionCount_Packing;

            private eStatePosition tooltipType_Original;

            private int textQuestDescCode_Original;
            private int textQuestDescCode_Packing;

            public int generalTypeCode
            {
                get
                {
                    // If the check reports true, the quit request is made with an empty string
                    // argument; should that call return, the plain value is still returned.
                    if (DataPacking.IsHacking(this.generalTypeCode_Original, this.generalTypeCode_Packing))
                        EodGameManager.Get.HackingQuitApplication(string.Empty);

                    return this.generalTypeCode_Original;
                }
                set
                {
                    // The order matters because Packing reads generalTypeCode_Original; swapping
                    // these two lines would derive the shadow from the previous value instead of
                    // the new one.
                    this.generalTypeCode_Original = value;
                    this.generalTypeCode_Packing = DataPacking.Packing(this.generalTypeCode_Original);
                }
            }

            public eQuestKindType questType
            {
                get { return this.questType_Original; }
                set { this.questType_Original = value; }
            }

            public EodWayPoint.eType townPosition
            {
                get { return this.townPosition_Original; }
                set { this.townPosition_Original = value; }
            }

            public int questDialogueId
            {
                get
                {
                    if (DataPacking.IsHacking(this.questDialogueId_Original, this.questDialogueId_Packing))
                        EodGameManager.Get.HackingQuitApplication(string.Empty);

                    return this.questDialogueId_Original;
                }
                set
                {
                    this.questDialogueId_Original = value;
                    this.questDialogueId_Packing = DataPacking.Packing(this.questDialogueId_Original);
                }
            }

            public int stageCode
            {
                get
                {
                    if (DataPacking.IsHacking(this.stageCode_Original, this.stageCode_Packing))
                        EodGameManager.Get.HackingQuitApplication(string.Empty);

                    return this.stageCode_Original;
                }
                set
                {
                    this.stageCode_Original = value;
                    this.stageCode_Packing = DataPacking.Packing(this.stageCode_Original);
                }
            }

            /// <summary>
            /// Read through the same check as the other ints; no range is enforced, so zero or
            /// negative counts are stored and returned as given.
            /// </summary>
            public int conditionCount
            {
                get
                {
                    if (DataPacking.IsHacking(this.conditionCount_Original, this.conditionCount_Packing))
                        EodGameManager.Get.HackingQuitApplication(string.Empty);

                    return this.conditionCount_Original;
                }
                set
                {
                    this.conditionCount_Original = value;
                    this.conditionCount_Packing = DataPacking.Packing(this.conditionCount_Original);
                }
            }

            public eStatePosition tooltipType
            {
                get { return this.tooltipType_Original; }
                set { this.tooltipType_Original = value; }
            }

            public int textQuestDescCode
            {
                get
                {
                    if (DataPacking.IsHacking(this.textQuestDescCode_Original, this.textQuestDescCode_Packing))
                        EodGameManager.Get.HackingQuitApplication(string.Empty);

                    return this.textQuestDescCode_Original;
                }
                set
                {
                    this.textQuestDescCode_Original = value;
                    this.textQuestDescCode_Packing = DataPacking.Packing(this.textQuestDescCode_Original);
                }
            }
        }

        private int questGroupId_Original;
        private int questGroupId_Packing;

        /// <summary>
        /// Null until assigned; the getter returns the field itself, not a copy.
        /// </summary>
        private List<Unit> unitList_Original;

        public int questGroupId
        {
            get
            {
                // The outer group id uses the same paired-field check as the Unit ints, so it is
                // guarded at both levels.
                if (DataPacking.IsHacking(this.questGroupId_Original, this.questGroupId_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.questGroupId_Original;
            }
            set
            {
                this.questGroupId_Original = value;
                this.questGroupId_Packing = DataPacking.Packing(this.questGroupId_Original);
            }
        }

        public List<Unit> unitList
        {
            get { return this.unitList_Original; }
            set { this.unitList_Original = value; }
        }
    }
}
