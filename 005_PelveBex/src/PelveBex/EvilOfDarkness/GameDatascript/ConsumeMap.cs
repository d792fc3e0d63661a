/*
 * Holds a group id plus a list of Unit elements. Each Unit pairs a plain eInGameMode value with a
 * guarded count limit. The id and each count limit are stored with a DataPacking twin and checked
 * on read, while the enum and the list reference are plain. A read of unitList itself runs no
 * check; only reading an element's consumeCountLimit does.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [System.Serializable]
    public sealed class ConsumeMap
    {
        /// <summary>
        /// Counts the group id plus the two Unit properties, not the list itself: three.
        /// </summary>
        public const int MemberCount = 3;

        [Serializable]
        public sealed class Unit
        {
            /// <summary>
            /// Despite the Group in its name, this is a single TableEnum.eInGameMode value with no
            /// twin and no check.
            /// </summary>
            private TableEnum.eInGameMode stageTypeAbleGroup_Original;
            private int consumeCountLimit_Original; private int consumeCountLimit_Packing;

            public TableEnum.eInGameMode stageTypeAbleGroup
            {
                get
                {
                    return stageTypeAbleGroup_Original;
                }
                set
                {
                    stageTypeAbleGroup_Original = value;
                }
            }
            public int consumeCountLimit
            {
                get
                {
                    // Checks only this element's pair; other elements are checked when their own
                    // limits are read.
                    if (DataPacking.IsHacking(consumeCountLimit_Original, consumeCountLimit_Packing)) {
					    EodGameManager.Get.HackingQuitApplication(String.Empty);
				    }
                    return consumeCountLimit_Original;
                }
                set
                {	
                    consumeCountLimit_Original = value;
                    consumeCountLimit_Packing = DataPacking.Packing(consumeCountLimit_Original);
                }
            }
        }

        private int stageTypeAbleGroupId_Original; private int stageTypeAbleGroupId_Packing;
        /// <summary>
        /// Null until assigned, and handed out by reference, so edits through the getter change
        /// this row.
        /// </summary>
        private List<Unit> unitList_Original;

        public int stageTypeAbleGroupId
        {
            get
            {
                if (DataPacking.IsHacking(stageTypeAbleGroupId_Original, stageTypeAbleGroupId_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return stageTypeAbleGroupId_Original;
            }
            set
            {	
                stageTypeAbleGroupId_Original = value;
                stageTypeAbleGroupId_Packing = DataPacking.Packing(stageTypeAbleGroupId_Original);
            }
        }
        public List<Unit> unitList
        {
            get
            {
                return unitList_Original;
            }
            set
            {
                unitList_Original = value;
            }
        }
    }
}
