/*
 * Holds one coupon entry: its text, a reward group number and a list of item and count groups. The
 * 64-bit group number and each group's two ints are paired with a DataPacking.Packing companion.
 * That companion is checked on every read, and a mismatch calls HackingQuitApplication. The text
 * and the list reference are stored plainly and returned without a check.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class EventCouponReward
    {
        public const int MemberCount = 4;

        /// <summary>
        /// couponText is an unpaired string, null until assigned and read without any check.
        /// </summary>
        private String couponText_Original;
        private Int64 couponRewardGroup_Original;
        private Int64 couponRewardGroup_Packing;
        private List<Group> groupList_Original;
        
        public String couponText
        {
            get
            {
                return couponText_Original;
            }
            set
            {
                couponText_Original = value;
            }
        }
        
        /// <summary>
        /// Int64 values use the Int64 overloads of IsHacking and Packing, so the companion is a
        /// 64-bit value as well.
        /// </summary>
        public Int64 couponRewardGroup
        {
            get
            {
                if ( DataPacking.IsHacking(couponRewardGroup_Original, couponRewardGroup_Packing) )
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return couponRewardGroup_Original;
            }
            set
            {
                couponRewardGroup_Original = value;
                couponRewardGroup_Packing = DataPacking.Packing(couponRewardGroup_Original);
            }
        }
        
        /// <summary>
        /// The getter returns the list object itself, so callers that add or remove entries change
        /// this record directly; it is null until assigned.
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
        /// This nested Group is its own type, distinct from FixedOptionGroup.Group despite sharing
        /// the name.
        /// </summary>
        [Serializable]
        public sealed class Group
        {
            private int itemGtc_Original;
            private int itemGtc_Packing;
            private int itemCount_Original;
            private int itemCount_Packing;

            /// <summary>
            /// itemGtc and itemCount are separate int pairs; each list entry checks its own pairs
            /// when read.
            /// </summary>
            public int itemGtc
            {
                get
                {
                    if ( DataPacking.IsHacking(itemGtc_Original, itemGtc_Packing) )
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return itemGtc_Original;
                }
                set
                {
                    itemGtc_Original = value;
                    itemGtc_Packing = DataPacking.Packing(itemGtc_Original);
                }
            }
            
            public int itemCount
            {
                get
                {
                    if ( DataPacking.IsHacking(itemCount_Original, itemCount_Packing) )
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return itemCount_Original;
                }
                set
                {
                    itemCount_Original = value;
                    itemCount_Packing = DataPacking.Packing(itemCount_Original);
                }
            }
        }
    }
}
