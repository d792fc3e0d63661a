/*
 * Holds one upgrade row: a type code, a minimum and maximum step difference, and an upgrade rate.
 * Each value is paired with a DataPacking.Packing companion set by its setter. Each getter checks
 * the pair with DataPacking.IsHacking and calls HackingQuitApplication on a mismatch before
 * returning the stored value.
 */
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class GDStoneUpgrade
    {
        public const int MemberCount = 4;

        /// <summary>
        /// The type code is the only int pair; the other three are float pairs.
        /// </summary>
        private int generalTypeCode_Original;
        private int generalTypeCode_Packing;
        /// <summary>
        /// differenceStepMin and differenceStepMax are checked separately, and this class does not
        /// require the minimum to be at most the maximum.
        /// </summary>
        private float differenceStepMin_Original;
        private float differenceStepMin_Packing;
        private float differenceStepMax_Original;
        private float differenceStepMax_Packing;
        /// <summary>
        /// upgradeRate is a float pair with no range enforced, so any float is stored and returned
        /// unchanged.
        /// </summary>
        private float upgradeRate_Original;
        private float upgradeRate_Packing;
        
        public int generalTypeCode
        {
            get
            {
                if ( DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing) )
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return generalTypeCode_Original;
            }
            set
            {
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
            }
        }
        
        public float differenceStepMin
        {
            get
            {
                if ( DataPacking.IsHacking(differenceStepMin_Original, differenceStepMin_Packing) )
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return differenceStepMin_Original;
            }
            set
            {
                differenceStepMin_Original = value;
                differenceStepMin_Packing = DataPacking.Packing(differenceStepMin_Original);
            }
        }
        
        public float differenceStepMax
        {
            get
            {
                if ( DataPacking.IsHacking(differenceStepMax_Original, differenceStepMax_Packing) )
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return differenceStepMax_Original;
            }
            set
            {
                differenceStepMax_Original = value;
                differenceStepMax_Packing = DataPacking.Packing(differenceStepMax_Original);
            }
        }
        
        public float upgradeRate
        {
            get
            {
                if ( DataPacking.IsHacking(upgradeRate_Original, upgradeRate_Packing) )
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                // The stored rate is returned after the check whatever its outcome, as in every
                // guarded getter here.
                return upgradeRate_Original;
            }
            set
            {
                upgradeRate_Original = value;
                upgradeRate_Packing = DataPacking.Packing(upgradeRate_Original);
            }
        }
    }
}
