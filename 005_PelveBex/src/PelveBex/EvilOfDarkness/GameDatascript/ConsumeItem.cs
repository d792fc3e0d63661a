/*
 * Holds one row of four int values, each kept as a plain field and a DataPacking twin. Each setter
 * stores the value and then packs it. Each getter passes both fields to DataPacking.IsHacking,
 * calls EodGameManager.Get.HackingQuitApplication(String.Empty) when that returns true, and
 * returns the plain value.
 */
using System;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [System.Serializable]
    public sealed class ConsumeItem
    {
        /// <summary>
        /// Matches the four guarded properties below.
        /// </summary>
        public const int MemberCount = 4;

        /// <summary>
        /// All four members are int pairs; nothing in this class is stored without a twin.
        /// </summary>
        private int resultItemId_Original; private int resultItemId_Packing;
        private int stageTypeAbleGroupId_Original; private int stageTypeAbleGroupId_Packing;
        private int consumeDivisionGroupId_Original; private int consumeDivisionGroupId_Packing;
        private int consumeApplyTime_Original; private int consumeApplyTime_Packing;

        public int resultItemId
        {
            get
            {
                if (DataPacking.IsHacking(resultItemId_Original, resultItemId_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return resultItemId_Original;
            }
            set
            {	
                resultItemId_Original = value;
                resultItemId_Packing = DataPacking.Packing(resultItemId_Original);
            }
        }
        public int stageTypeAbleGroupId
        {
            get
            {
                // Each read runs this member's own pair check; reading the other three does not
                // touch this pair.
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
        public int consumeApplyTime
        {
            get
            {
                if (DataPacking.IsHacking(consumeApplyTime_Original, consumeApplyTime_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return consumeApplyTime_Original;
            }
            set
            {	
                // Example: setting consumeApplyTime to 30 stores 30, then stores
                // DataPacking.Packing(30) in the twin; a later read compares them and returns 30.
                consumeApplyTime_Original = value;
                consumeApplyTime_Packing = DataPacking.Packing(consumeApplyTime_Original);
            }
        }
    }
}
