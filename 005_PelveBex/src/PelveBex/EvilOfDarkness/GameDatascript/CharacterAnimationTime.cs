/*
 * Holds a three-member row, an int code and two float times, each kept as a plain value plus a
 * DataPacking twin. Each setter stores the value and then packs it. Each getter checks the pair
 * with DataPacking.IsHacking, calls EodGameManager.Get.HackingQuitApplication(String.Empty) on a
 * true result, and returns the plain value.
 */
using System;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [System.Serializable]
    public sealed class CharacterAnimationTime
    {
        /// <summary>
        /// Matches the three guarded properties below.
        /// </summary>
        public const int MemberCount = 3;

        private int generalTypeCode_Original;private int generalTypeCode_Packing;
        private float knockdownTime_Original;private float knockdownTime_Packing;
        private float standupTime_Original;private float standupTime_Packing;

        public int generalTypeCode
        {
            get
            {
                if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return generalTypeCode_Original;
            }
            set
            {	
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
            }
        }
        public float knockdownTime
        {
            get
            {
                if (DataPacking.IsHacking(knockdownTime_Original, knockdownTime_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return knockdownTime_Original;
            }
            set
            {	
                // Example: setting knockdownTime to 0.8f stores 0.8f and then
                // DataPacking.Packing(0.8f); reading it compares both and returns 0.8f.
                knockdownTime_Original = value;
                knockdownTime_Packing = DataPacking.Packing(knockdownTime_Original);
            }
        }
        public float standupTime
        {
            get
            {
                if (DataPacking.IsHacking(standupTime_Original, standupTime_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return standupTime_Original;
            }
            set
            {	
                standupTime_Original = value;
                standupTime_Packing = DataPacking.Packing(standupTime_Original);
            }
        }
    }
}
