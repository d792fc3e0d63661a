/*
 * Holds one reward-table row as a three-level tree: an AddReward keyed by addRewardGroupCode owns
 * a list of RewardGroup, and each RewardGroup owns a list of GroupType entries with drop rates,
 * item count bounds and a required class. Every int column is kept twice, as a plain field and as
 * a value produced by DataPacking.Packing, and the setter writes both in that order. Each getter
 * passes the pair to DataPacking.IsHacking and calls EodGameManager.Get.HackingQuitApplication
 * when it returns true, then returns the plain field. Enum and list columns are stored once and
 * read back without any check.
 */
using System;
using System.Collections.Generic;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Class : AddReward
    /// </summary>
    [Serializable]
    public sealed class AddReward
    {
        /// <summary>
        /// Fixed literal, not derived from the fields: 9 matches addRewardGroupCode,
        /// RewardGroup.groupType and the seven GroupType properties, with the two list properties
        /// left out. Nothing in this class reads it, so adding or removing a column means updating
        /// it by hand.
        /// </summary>
        public const int MemberCount = 9;

        #region Members
        /// <summary>
        /// Plain copy of the column; the getter returns this field, and the packed field beside it
        /// is only the value it is checked against.
        /// </summary>
        private int addRewardGroupCode_Original = 0;

        /// <summary>
        /// Written only by the setter, from DataPacking.Packing of the plain value; until the
        /// setter runs it holds the int default 0 rather than a packed result.
        /// </summary>
        private int addRewardGroupCode_Packing;

        public int addRewardGroupCode
        {
            get
            {
                // The check runs on every read, so a loop that reads this property repeatedly
                // calls DataPacking.IsHacking each time; writing the private field directly
                // instead of through the setter leaves the pair out of step.
                if (DataPacking.IsHacking(this.addRewardGroupCode_Original, this.addRewardGroupCode_Packing))
                {
                    // Whether execution comes back from this call depends on EodGameManager; if it
                    // does, the getter still goes on to return the plain field.
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return this.addRewardGroupCode_Original;
            }
            set
            {
                // The plain value goes in first because the next line packs from the field, not
                // from value; swapping the two lines would pack the previous value.
                this.addRewardGroupCode_Original = value;
                this.addRewardGroupCode_Packing = DataPacking.Packing(this.addRewardGroupCode_Original);
            }
        }

        /// <summary>
        /// Starts null, not empty, so readers must handle a row whose list was never assigned.
        /// </summary>
        private List<RewardGroup> rewardGroupList_Original = null;

        /// <summary>
        /// Returns the stored List instance itself, so items a caller adds or removes change this
        /// row, and none of them pass through any check.
        /// </summary>
        public List<RewardGroup> rewardGroupList
        {
            get
            { 
                return this.rewardGroupList_Original;
            }
            set
            {
                this.rewardGroupList_Original = value;
            }
        }

        #endregion

        /// <summary>
        /// One entry of rewardGroupList: a groupType code with its own list of GroupType rows,
        /// using the same plain-plus-packed pair for its int column.
        /// </summary>
        [Serializable]
        public sealed class RewardGroup
        {
        
            #region Members
            private int groupType_Original = 0;

            private int groupType_Packing;

            public int groupType
            {
                get
                {
                    if (DataPacking.IsHacking(this.groupType_Original, this.groupType_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.groupType_Original;
                }
                set
                {
                    this.groupType_Original = value;
                    this.groupType_Packing = DataPacking.Packing(this.groupType_Original);
                }
            }

            private List<GroupType> groupTypeList_Original = null;

            public List<GroupType> groupTypeList
            {
                get
                { 
                    return this.groupTypeList_Original;
                }
                set
                {
                    this.groupTypeList_Original = value;
                }
            }

            #endregion
        }
        
        [Serializable]
        public sealed class GroupType
        {
        
            #region Members
            private int dropRateType_Original = 0;

            private int dropRateType_Packing;

            public int dropRateType
            {
                get
                {
                    if (DataPacking.IsHacking(this.dropRateType_Original, this.dropRateType_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.dropRateType_Original;
                }
                set
                {
                    this.dropRateType_Original = value;
                    this.dropRateType_Packing = DataPacking.Packing(this.dropRateType_Original);
                }
            }

            /// <summary>
            /// Enum column stored once with no packed copy, so reads skip DataPacking entirely.
            /// </summary>
            private eClass requiredClass_Original;

            public eClass requiredClass
            {
                get
                { 
                    return this.requiredClass_Original;
                }
                set
                {
                    this.requiredClass_Original = value;
                }
            }

            private int generalTypeCode_Original = 0;

            private int generalTypeCode_Packing;

            public int generalTypeCode
            {
                get
                {
                    if (DataPacking.IsHacking(this.generalTypeCode_Original, this.generalTypeCode_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.generalTypeCode_Original;
                }
                set
                {
                    this.generalTypeCode_Original = value;
                    this.generalTypeCode_Packing = DataPacking.Packing(this.generalTypeCode_Original);
                }
            }

            private int dropRate_Original = 0;

            private int dropRate_Packing;

            public int dropRate
            {
                get
                {
                    if (DataPacking.IsHacking(this.dropRate_Original, this.dropRate_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.dropRate_Original;
                }
                set
                {
                    this.dropRate_Original = value;
                    this.dropRate_Packing = DataPacking.Packing(this.dropRate_Original);
                }
            }

            /// <summary>
            /// Nothing here keeps dropItemCountMin at or below dropItemCountMax; each is set and
            /// checked on its own.
            /// </summary>
            private int dropItemCountMin_Original = 0;

            private int dropItemCountMin_Packing;

            public int dropItemCountMin
            {
                get
                {
                    if (DataPacking.IsHacking(this.dropItemCountMin_Original, this.dropItemCountMin_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.dropItemCountMin_Original;
                }
                set
                {
                    this.dropItemCountMin_Original = value;
                    this.dropItemCountMin_Packing = DataPacking.Packing(this.dropItemCountMin_Original);
                }
            }

            private int dropItemCountMax_Original = 0;

            private int dropItemCountMax_Packing;

            public int dropItemCountMax
            {
                get
                {
                    if (DataPacking.IsHacking(this.dropItemCountMax_Original, this.dropItemCountMax_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.dropItemCountMax_Original;
                }
                set
                {
                    this.dropItemCountMax_Original = value;
                    this.dropItemCountMax_Packing = DataPacking.Packing(this.dropItemCountMax_Original);
                }
            }

            private int acquisitionRouteTextCode_Original = 0;

            private int acquisitionRouteTextCode_Packing;

            public int acquisitionRouteTextCode
            {
                get
                {
                    if (DataPacking.IsHacking(this.acquisitionRouteTextCode_Original, this.acquisitionRouteTextCode_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.acquisitionRouteTextCode_Original;
                }
                set
                {
                    this.acquisitionRouteTextCode_Original = value;
                    this.acquisitionRouteTextCode_Packing = DataPacking.Packing(this.acquisitionRouteTextCode_Original);
                }
            }

            #endregion
        }
        

    }
}
