/*
 * Holds one option group: a 64-bit identifier plus a list of entries, each carrying option kind,
 * rank, adjustment and data type codes, a value range with an interval, and a rate. The identifier
 * and every member of each entry are paired with a DataPacking.Packing companion. Each read checks
 * the pair with DataPacking.IsHacking and calls HackingQuitApplication on a mismatch. The list
 * itself is an unguarded reference, so the guard applies per entry, only when an entry's members
 * are read.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class FixedOptionGroup
    {
        public const int MemberCount = 9;

        /// <summary>
        /// The identifier is an Int64 pair, so the 64-bit overloads of IsHacking and Packing are
        /// used.
        /// </summary>
        private Int64 fixedOptionGroupId_Original;
        private Int64 fixedOptionGroupId_Packing;
        private List<Group> groupList_Original;
        
        public Int64 fixedOptionGroupId
        {
            get
            {
                if ( DataPacking.IsHacking(fixedOptionGroupId_Original, fixedOptionGroupId_Packing) )
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return fixedOptionGroupId_Original;
            }
            set
            {
                fixedOptionGroupId_Original = value;
                fixedOptionGroupId_Packing = DataPacking.Packing(fixedOptionGroupId_Original);
            }
        }
        
        /// <summary>
        /// Returns the stored list object itself; callers that change it change this record, and it
        /// is null until set.
        /// </summary>
        public List<Group> groupList
        {
            get
            {
                return groupList_Original;
            }
            set
            {
                groupList_Original = value;
            }
        }
        
        /// <summary>
        /// Each entry holds eight paired members and is separate from EventCouponReward.Group.
        /// </summary>
        [Serializable]
        public sealed class Group
        {
            /// <summary>
            /// optionDivision, optionRank, optionAdjustType and optionDataType are plain int pairs
            /// rather than enums, so any int is accepted.
            /// </summary>
            private int optionDivision_Original;
            private int optionDivision_Packing;
            private int optionRank_Original;
            private int optionRank_Packing;
            private int optionAdjustType_Original;
            private int optionAdjustType_Packing;
            private int optionDataType_Original;
            private int optionDataType_Packing;
            /// <summary>
            /// The range and interval are float pairs. Nothing here requires optionValueMin to be
            /// at most optionValueMax, or interval to be positive, so an interval of 0 is stored as
            /// is.
            /// </summary>
            private float optionValueMin_Original;
            private float optionValueMin_Packing;
            private float optionValueMax_Original;
            private float optionValueMax_Packing;
            private float interval_Original;
            private float interval_Packing;
            private int optionRate_Original;
            private int optionRate_Packing;

            public int optionDivision
            {
                get
                {
                    if ( DataPacking.IsHacking(optionDivision_Original, optionDivision_Packing) )
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return optionDivision_Original;
                }
                set
                {
                    optionDivision_Original = value;
                    optionDivision_Packing = DataPacking.Packing(optionDivision_Original);
                }
            }
            
            public int optionRank
            {
                get
                {
                    if ( DataPacking.IsHacking(optionRank_Original, optionRank_Packing) )
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return optionRank_Original;
                }
                set
                {
                    optionRank_Original = value;
                    optionRank_Packing = DataPacking.Packing(optionRank_Original);
                }
            }
            
            public int optionAdjustType
            {
                get
                {
                    if ( DataPacking.IsHacking(optionAdjustType_Original, optionAdjustType_Packing) )
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return optionAdjustType_Original;
                }
                set
                {
                    optionAdjustType_Original = value;
                    optionAdjustType_Packing = DataPacking.Packing(optionAdjustType_Original);
                }
            }
            
            public int optionDataType
            {
                get
                {
                    if ( DataPacking.IsHacking(optionDataType_Original, optionDataType_Packing) )
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return optionDataType_Original;
                }
                set
                {
                    optionDataType_Original = value;
                    optionDataType_Packing = DataPacking.Packing(optionDataType_Original);
                }
            }
            
            public float optionValueMin
            {
                get
                {
                    // Checks only this member's own pair; the min and max are never compared with
                    // each other here.
                    if ( DataPacking.IsHacking(optionValueMin_Original, optionValueMin_Packing) )
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return optionValueMin_Original;
                }
                set
                {
                    optionValueMin_Original = value;
                    optionValueMin_Packing = DataPacking.Packing(optionValueMin_Original);
                }
            }
            
            public float optionValueMax
            {
                get
                {
                    if ( DataPacking.IsHacking(optionValueMax_Original, optionValueMax_Packing) )
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return optionValueMax_Original;
                }
                set
                {
                    optionValueMax_Original = value;
                    optionValueMax_Packing = DataPacking.Packing(optionValueMax_Original);
                }
            }
            
            /// <summary>
            /// interval is guarded like the range bounds, with the float overloads of IsHacking and
            /// Packing.
            /// </summary>
            public float interval
            {
                get
                {
                    if ( DataPacking.IsHacking(interval_Original, interval_Packing) )
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return interval_Original;
                }
                set
                {
                    interval_Original = value;
                    interval_Packing = DataPacking.Packing(interval_Original);
                }
            }
            
            /// <summary>
            /// optionRate is an int pair, unlike the float value range above it.
            /// </summary>
            public int optionRate
            {
                get
                {
                    if ( DataPacking.IsHacking(optionRate_Original, optionRate_Packing) )
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return optionRate_Original;
                }
                set
                {
                    optionRate_Original = value;
                    optionRate_Packing = DataPacking.Packing(optionRate_Original);
                }
            }
        }
    }
}
