/*
 * Holds one attendance event keyed by eventGroupCode, with a list of Group entries; each Group
 * gives a rounds value and two reward slots, each an item code and a count. Every int column,
 * top-level and nested, keeps a plain field and a packed copy from DataPacking.Packing, and every
 * getter checks the pair with DataPacking.IsHacking and calls
 * EodGameManager.Get.HackingQuitApplication when it returns true. The groupList is stored once and
 * handed out by reference.
 */
using System;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Class : AttendanceEvent
    /// </summary>
    [Serializable]
    public sealed class AttendanceEvent
    {
        /// <summary>
        /// Literal 6 matches eventGroupCode plus the five Group columns; groupList itself is left
        /// out, and the number is not computed.
        /// </summary>
        public const int MemberCount = 6;

        #region Members
        /// <summary>
        /// Same column name as AttendanceEventGroup.eventGroupCode; no reference links the two
        /// classes, so any pairing is done by callers.
        /// </summary>
        private int eventGroupCode_Original = 0;

        private int eventGroupCode_Packing;

        public int eventGroupCode
        {
            get
            {
                if (DataPacking.IsHacking(this.eventGroupCode_Original, this.eventGroupCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return this.eventGroupCode_Original;
            }
            set
            {
                this.eventGroupCode_Original = value;
                this.eventGroupCode_Packing = DataPacking.Packing(this.eventGroupCode_Original);
            }
        }

        /// <summary>
        /// Null until assigned; nothing orders the groups by rounds or rejects two groups with the
        /// same rounds value.
        /// </summary>
        private List<Group> groupList_Original = null;

        public List<Group> groupList
        {
            get
            { 
                return this.groupList_Original;
            }
            set
            {
                this.groupList_Original = value;
            }
        }

        #endregion

        [Serializable]
        public sealed class Group
        {
        
            #region Members
            private int rounds_Original = 0;

            private int rounds_Packing;

            public int rounds
            {
                get
                {
                    if (DataPacking.IsHacking(this.rounds_Original, this.rounds_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.rounds_Original;
                }
                set
                {
                    // Plain field first, then its packed copy built from that field; the order
                    // matters because Packing reads the field after the assignment.
                    this.rounds_Original = value;
                    this.rounds_Packing = DataPacking.Packing(this.rounds_Original);
                }
            }

            /// <summary>
            /// The two reward slots are independent pairs; an item code with a zero count, or the
            /// reverse, is stored as given.
            /// </summary>
            private int rewardItemCode1_Original = 0;

            private int rewardItemCode1_Packing;

            public int rewardItemCode1
            {
                get
                {
                    if (DataPacking.IsHacking(this.rewardItemCode1_Original, this.rewardItemCode1_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.rewardItemCode1_Original;
                }
                set
                {
                    this.rewardItemCode1_Original = value;
                    this.rewardItemCode1_Packing = DataPacking.Packing(this.rewardItemCode1_Original);
                }
            }

            private int rewardItemCount1_Original = 0;

            private int rewardItemCount1_Packing;

            public int rewardItemCount1
            {
                get
                {
                    if (DataPacking.IsHacking(this.rewardItemCount1_Original, this.rewardItemCount1_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.rewardItemCount1_Original;
                }
                set
                {
                    this.rewardItemCount1_Original = value;
                    this.rewardItemCount1_Packing = DataPacking.Packing(this.rewardItemCount1_Original);
                }
            }

            private int rewardItemCode2_Original = 0;

            private int rewardItemCode2_Packing;

            public int rewardItemCode2
            {
                get
                {
                    if (DataPacking.IsHacking(this.rewardItemCode2_Original, this.rewardItemCode2_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.rewardItemCode2_Original;
                }
                set
                {
                    this.rewardItemCode2_Original = value;
                    this.rewardItemCode2_Packing = DataPacking.Packing(this.rewardItemCode2_Original);
                }
            }

            private int rewardItemCount2_Original = 0;

            private int rewardItemCount2_Packing;

            public int rewardItemCount2
            {
                get
                {
                    if (DataPacking.IsHacking(this.rewardItemCount2_Original, this.rewardItemCount2_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.rewardItemCount2_Original;
                }
                set
                {
                    this.rewardItemCount2_Original = value;
                    this.rewardItemCount2_Packing = DataPacking.Packing(this.rewardItemCount2_Original);
                }
            }

            #endregion
        }
        

    }
}
