/*
 * Holds one item fusion row: a type code, a fusion group id, a fusion item code and a drop rate.
 * Each is kept as a plain value beside a packed copy made by DataPacking.Packing. Every setter
 * writes the value and then its packed copy. Every getter first passes the pair to
 * DataPacking.IsHacking, calls EodGameManager.Get.HackingQuitApplication when that returns true,
 * and then returns the plain value. Values must go in through the properties, because a write that
 * skips a setter leaves the packed copy out of step.
 */
using System;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class ItemFusion
    {
        /// <summary>
        /// Equals the four public properties below.
        /// </summary>
        public const int MemberCount = 4;

        private int generalTypeCode_Original;
        private int generalTypeCode_Packing;

        private int fusionGroupId_Original;
        private int fusionGroupId_Packing;

        private int fusionItemCode_Original;
        private int fusionItemCode_Packing;

        /// <summary>
        /// The float pair goes through the same DataPacking calls with float arguments, so its
        /// packed copy is a float too.
        /// </summary>
        private float dropRate_Original;
        private float dropRate_Packing;

        public int generalTypeCode
        {
            get { 
                if(DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return generalTypeCode_Original;
            }
            set {
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing( generalTypeCode_Original );
            }
        }

        public int fusionGroupId
        {
            get { 
                if(DataPacking.IsHacking(fusionGroupId_Original, fusionGroupId_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return fusionGroupId_Original;
            }
            set {
                fusionGroupId_Original = value;
                fusionGroupId_Packing = DataPacking.Packing( fusionGroupId_Original );
            }
        }

        public int fusionItemCode
        {
            get { 
                if(DataPacking.IsHacking(fusionItemCode_Original, fusionItemCode_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return fusionItemCode_Original;
            }
            set {
                fusionItemCode_Original = value;
                fusionItemCode_Packing = DataPacking.Packing( fusionItemCode_Original );
            }
        }

        public float dropRate
        {
            get { 
                if(DataPacking.IsHacking(dropRate_Original, dropRate_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return dropRate_Original;
            }
            set {
                dropRate_Original = value;
                dropRate_Packing = DataPacking.Packing( dropRate_Original );
            }
        }
    }
}
