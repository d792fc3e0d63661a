/*
 * Stores one option attribute record of 14 values: long identifiers and group codes, int type and
 * rate fields, and float delay, timer and value bounds. Every member keeps a plain field plus a
 * same-typed companion from DataPacking.Packing, so the long, int and float overloads of Packing
 * and IsHacking are all used. Setters write the plain field and then the companion. Getters pass
 * the pair to DataPacking.IsHacking, call EodGameManager.Get.HackingQuitApplication(string.Empty)
 * when it returns true, and return the plain field; no member reads or validates another.
 */
using System;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript {
    [System.Serializable]
    public sealed class OptionAttribute
    {		
        /// <summary>
        /// Matches the 14 properties below; keep the two equal.
        /// </summary>
        public const int MemberCount = 14;
		
		/// <summary>
		/// optionAttributeId, optionCondition, ignoreOptionGroup and removeOptionGroup are longs
		/// with long companions, so the long overloads of DataPacking are selected for them.
		/// </summary>
		long optionAttributeId_Original;
		long optionAttributeId_Packing;
		int optionDivision_Original;
		int optionDivision_Packing;
		long optionCondition_Original;
		long optionCondition_Packing;
		int optionOverlab_Original;
		int optionOverlab_Packing;
		long ignoreOptionGroup_Original;
		long ignoreOptionGroup_Packing;
		long removeOptionGroup_Original;
		long removeOptionGroup_Packing;
		int optionApplyRate_Original;
		int optionApplyRate_Packing;
		float optDelay_Original;
		float optDelay_Packing;
		float optTimer_Original;
		float optTimer_Packing;
		int optionAdjustType_Original;
		int optionAdjustType_Packing;
		int optionValueType_Original;
		int optionValueType_Packing;
		float optionValueMin_Original;
		float optionValueMin_Packing;
		float optionValueMax_Original;
		float optionValueMax_Packing;
		int appplyHitTimes_Original;
		int appplyHitTimes_Packing;
		
        public long optionAttributeId
        {
            get 
            {
				// A 64-bit value goes through the same check as the int members. Example: setting
				// 10000000000, which exceeds int range, stores it unchanged because the field is
				// long.
				if (DataPacking.IsHacking(optionAttributeId_Original, optionAttributeId_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return optionAttributeId_Original;
            }
			set
			{
                optionAttributeId_Original = value;
                optionAttributeId_Packing = DataPacking.Packing(optionAttributeId_Original);
			}
        }
        public int optionDivision
        {
            get 
            {
				if (DataPacking.IsHacking(optionDivision_Original, optionDivision_Packing))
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
        public long optionCondition
        {
            get 
            {
				if (DataPacking.IsHacking(optionCondition_Original, optionCondition_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return optionCondition_Original;
            }
			set
			{
                optionCondition_Original = value;
                optionCondition_Packing = DataPacking.Packing(optionCondition_Original);
			}
        }
        public int optionOverlab
        {
            get 
            {
				if (DataPacking.IsHacking(optionOverlab_Original, optionOverlab_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return optionOverlab_Original;
            }
			set
			{
                optionOverlab_Original = value;
                optionOverlab_Packing = DataPacking.Packing(optionOverlab_Original);
			}
        }
        /// <summary>
        /// ignoreOptionGroup and removeOptionGroup are distinct pairs, so setting one does not
        /// change the other.
        /// </summary>
        public long ignoreOptionGroup
        {
            get 
            {
				if (DataPacking.IsHacking(ignoreOptionGroup_Original, ignoreOptionGroup_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return ignoreOptionGroup_Original;
            }
			set
			{
                ignoreOptionGroup_Original = value;
                ignoreOptionGroup_Packing = DataPacking.Packing(ignoreOptionGroup_Original);
			}
        }
        public long removeOptionGroup
        {
            get 
            {
				if (DataPacking.IsHacking(removeOptionGroup_Original, removeOptionGroup_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return removeOptionGroup_Original;
            }
			set
			{
                removeOptionGroup_Original = value;
                removeOptionGroup_Packing = DataPacking.Packing(removeOptionGroup_Original);
			}
        }
        /// <summary>
        /// optionApplyRate is stored as any int, with no clamping on set.
        /// </summary>
        public int optionApplyRate
        {
            get 
            {
				if (DataPacking.IsHacking(optionApplyRate_Original, optionApplyRate_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return optionApplyRate_Original;
            }
			set
			{
                optionApplyRate_Original = value;
                optionApplyRate_Packing = DataPacking.Packing(optionApplyRate_Original);
			}
        }
        /// <summary>
        /// optDelay and optTimer are floats with float companions; zero or negative values are
        /// stored as given.
        /// </summary>
        public float optDelay
        {
            get 
            {
				if (DataPacking.IsHacking(optDelay_Original, optDelay_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return optDelay_Original;
            }
			set
			{
                optDelay_Original = value;
                optDelay_Packing = DataPacking.Packing(optDelay_Original);
			}
        }
        public float optTimer
        {
            get 
            {
				if (DataPacking.IsHacking(optTimer_Original, optTimer_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return optTimer_Original;
            }
			set
			{
                optTimer_Original = value;
                optTimer_Packing = DataPacking.Packing(optTimer_Original);
			}
        }
        /// <summary>
        /// optionAdjustType and optionValueType are stored as ints rather than enums, so any
        /// integer is accepted and kept.
        /// </summary>
        public int optionAdjustType
        {
            get 
            {
				if (DataPacking.IsHacking(optionAdjustType_Original, optionAdjustType_Packing))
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
        public int optionValueType
        {
            get 
            {
				if (DataPacking.IsHacking(optionValueType_Original, optionValueType_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return optionValueType_Original;
            }
			set
			{
                optionValueType_Original = value;
                optionValueType_Packing = DataPacking.Packing(optionValueType_Original);
			}
        }
        /// <summary>
        /// optionValueMin and optionValueMax are stored independently, and the setter never
        /// compares them. A minimum above the maximum is kept as set, and any range logic lies with
        /// the caller.
        /// </summary>
        public float optionValueMin
        {
            get 
            {
				if (DataPacking.IsHacking(optionValueMin_Original, optionValueMin_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return optionValueMin_Original;
            }
			set
			{
                // Example: optionValueMin = 1.5f stores 1.5f here and DataPacking.Packing(1.5f) in
                // the float companion; a later read calls IsHacking(1.5f, that result).
                optionValueMin_Original = value;
                optionValueMin_Packing = DataPacking.Packing(optionValueMin_Original);
			}
        }
        public float optionValueMax
        {
            get 
            {
				if (DataPacking.IsHacking(optionValueMax_Original, optionValueMax_Packing))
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
        /// The last member follows the same pair rule: an int count with no lower bound, so zero or
        /// negative values pass through.
        /// </summary>
        public int appplyHitTimes
        {
            get 
            {
				if (DataPacking.IsHacking(appplyHitTimes_Original, appplyHitTimes_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                // Returned after the check; if HackingQuitApplication comes back rather than
                // ending the application, this plain value is still returned.
                return appplyHitTimes_Original;
            }
			set
			{
                appplyHitTimes_Original = value;
                appplyHitTimes_Packing = DataPacking.Packing(appplyHitTimes_Original);
			}
        }
    }
}
