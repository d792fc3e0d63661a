/*
 * Describes one transformation group: a group id stored as a value with a DataPacking packed copy,
 * and a list of Variety entries. Each Variety stores five int columns in the same paired way.
 * Getters pass each pair to DataPacking.IsHacking and call
 * EodGameManager.Get.HackingQuitApplication on a true result before returning the value, while
 * setters write the value and then its packed copy. The list reference itself is stored once and
 * read with no check, so only the numbers inside each Variety go through IsHacking.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class ItemTrans
    {
        /// <summary>
        /// Six is the group id plus the five Variety columns (1 + 5), not the count of properties
        /// on ItemTrans alone.
        /// </summary>
        public const int MemberCount = 6;

        private int transGroupId_Original;
        private int transGroupId_Packing;

        /// <summary>
        /// This is null until something assigns varietyList, so readers must handle a null or empty
        /// list.
        /// </summary>
        private List<Variety> varietyList_Original;

        public int transGroupId
        {
            get { 
                if(DataPacking.IsHacking(transGroupId_Original, transGroupId_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return transGroupId_Original;
            }
            set {
                transGroupId_Original = value;
                transGroupId_Packing = DataPacking.Packing( transGroupId_Original );
            }
        }

        public List<Variety> varietyList
        {
            // Returns the list instance it holds, so callers that add or remove entries change
            // this row's list.
            get { return varietyList_Original; }
            set { varietyList_Original = value; }
        }
        /// <summary>
        /// One entry of the group's list. Its five pairs follow the same write-then-pack and
        /// check-then-return rules as transGroupId.
        /// </summary>
        [Serializable]
        public sealed class Variety
        {
            private int transType_Original;
            private int transType_Packing;

            private int conItemId_Original;
            private int conItemId_Packing;

            private int itemCount_Original;
            private int itemCount_Packing;

            private int getRate_Original;
            private int getRate_Packing;

            private int getRank_Original;
            private int getRank_Packing;

            public int transType
            {
                get { 
                    if(DataPacking.IsHacking(transType_Original, transType_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return transType_Original;
                }
                // Packing is computed from transType_Original after the write, so the copy matches
                // the new value.
                set {
                    transType_Original = value;
                    transType_Packing = DataPacking.Packing( transType_Original );
                }
            }

            public int conItemId
            {
                get { 
                    if(DataPacking.IsHacking(conItemId_Original, conItemId_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return conItemId_Original;
                }
                set {
                    conItemId_Original = value;
                    conItemId_Packing = DataPacking.Packing( conItemId_Original );
                }
            }

            public int itemCount
            {
                get { 
                    if(DataPacking.IsHacking(itemCount_Original, itemCount_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return itemCount_Original;
                }
                set {
                    itemCount_Original = value;
                    itemCount_Packing = DataPacking.Packing( itemCount_Original );
                }
            }

            public int getRate
            {
                get { 
                    if(DataPacking.IsHacking(getRate_Original, getRate_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return getRate_Original;
                }
                set {
                    getRate_Original = value;
                    getRate_Packing = DataPacking.Packing( getRate_Original );
                }
            }

            public int getRank
            {
                get { 
                    if(DataPacking.IsHacking(getRank_Original, getRank_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return getRank_Original;
                }
                set {
                    getRank_Original = value;
                    getRank_Packing = DataPacking.Packing( getRank_Original );
                }
            }
        }
    }
}
