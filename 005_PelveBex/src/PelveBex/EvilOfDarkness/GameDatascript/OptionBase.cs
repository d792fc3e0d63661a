/*
 * Stores one option base record. optionCode and optionGroupCode use the packed-pair pattern: the
 * setter stores DataPacking.Packing of the value, and the getter checks the pair through
 * DataPacking.IsHacking before returning. textCode, a string, and dataType, an eOptionDataType,
 * are single fields with plain accessors.
 */
using System;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript {
    [System.Serializable]
    public sealed class OptionBase
    {		
        public const int MemberCount = 4;
		
		/// <summary>
		/// textCode has no companion and no check, so it may be null or empty and is returned
		/// exactly as assigned.
		/// </summary>
		string textCode_Original;
		int optionCode_Original;
		int optionCode_Packing;
		/// <summary>
		/// dataType likewise has no companion and skips the check.
		/// </summary>
		eOptionDataType dataType_Original;
		int optionGroupCode_Original;
		int optionGroupCode_Packing;
		
        public string textCode
        {
            get 
            {
                return textCode_Original;
            }
			set
			{
                textCode_Original = value;
			}
        }
        public int optionCode
        {
            get 
            {
				if (DataPacking.IsHacking(optionCode_Original, optionCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return optionCode_Original;
            }
			set
			{
                optionCode_Original = value;
                optionCode_Packing = DataPacking.Packing(optionCode_Original);
			}
        }
        public eOptionDataType dataType
        {
            get 
            {
                return dataType_Original;
            }
			set
			{
                dataType_Original = value;
			}
        }
        public int optionGroupCode
        {
            get 
            {
				if (DataPacking.IsHacking(optionGroupCode_Original, optionGroupCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return optionGroupCode_Original;
            }
			set
			{
                optionGroupCode_Original = value;
                optionGroupCode_Packing = DataPacking.Packing(optionGroupCode_Original);
			}
        }
    }
}
