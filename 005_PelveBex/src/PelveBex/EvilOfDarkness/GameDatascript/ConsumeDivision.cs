/*
 * Holds a group id plus a list of Unit elements. The id and each Unit's int value are guarded
 * pairs of a plain field and a DataPacking twin; the Unit enum and the list reference are stored
 * plainly. Reading unitList runs no check, but reading consumeDivisionValue on any element does,
 * so checks happen per element as each value is read.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [System.Serializable]
    public sealed class ConsumeDivision
    {
        /// <summary>
        /// Counts the group id plus the two Unit properties, not the list itself: three.
        /// </summary>
        public const int MemberCount = 3;

        /// <summary>
        /// A serializable list element carrying one plain enum and one guarded int.
        /// </summary>
        [Serializable]
        public sealed class Unit
        {
            private eConsumeType consumeType_Original;
            private int consumeDivisionValue_Original; private int consumeDivisionValue_Packing;

            public eConsumeType consumeType
            {
                get
                {
                    return consumeType_Original;
                }
                set
                {
                    consumeType_Original = value;
                }
            }
            public int consumeDivisionValue
            {
                get
                {
                    // Each Unit holds its own pair, so a check here covers only this element's
                    // value.
                    if (DataPacking.IsHacking(consumeDivisionValue_Original, consumeDivisionValue_Packing)) {
					    EodGameManager.Get.HackingQuitApplication(String.Empty);
				    }
                    return consumeDivisionValue_Original;
                }
                set
                {	
                    consumeDivisionValue_Original = value;
                    consumeDivisionValue_Packing = DataPacking.Packing(consumeDivisionValue_Original);
                }
            }
        }

        private int consumeDivisionGroupId_Original; private int consumeDivisionGroupId_Packing;
        /// <summary>
        /// Null until assigned. The getter returns this same reference, so adding, removing or
        /// replacing elements through it changes this row directly.
        /// </summary>
        private List<Unit> unitList_Original;

        public int consumeDivisionGroupId
        {
            get
            {
                if (DataPacking.IsHacking(consumeDivisionGroupId_Original, consumeDivisionGroupId_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return consumeDivisionGroupId_Original;
            }
            set
            {	
                consumeDivisionGroupId_Original = value;
                consumeDivisionGroupId_Packing = DataPacking.Packing(consumeDivisionGroupId_Original);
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
