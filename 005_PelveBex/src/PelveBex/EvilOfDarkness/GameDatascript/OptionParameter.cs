/*
 * Describes one option parameter with four checked numeric values and three plain ones. For the
 * int and float values, the setter stores the value and its DataPacking.Packing copy. The getter
 * checks that pair with DataPacking.IsHacking and calls EodGameManager.Get.HackingQuitApplication
 * on a mismatch before returning the value. The string and the two enum values are stored and
 * returned with no copy or check.
 */
using System;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
    public sealed class OptionParameter
    {
        public int optionDivision
		{
			get
			{
				if( DataPacking.IsHacking(optionDivision_Original, optionDivision_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return optionDivision_Original;
			}
			set
			{
				optionDivision_Original = value;
				optionDivision_Packing = DataPacking.Packing(optionDivision_Original);
			}
		}
		
        public int optionParts
		{
			get
			{
				if( DataPacking.IsHacking(optionParts_Original, optionParts_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return optionParts_Original;
			}
			set
			{
				optionParts_Original = value;
				optionParts_Packing = DataPacking.Packing(optionParts_Original);
			}
		}
		
        /// <summary>
        /// This float pair uses the float overload of DataPacking.Packing.
        /// </summary>
        public float calculateLimit
		{
			get
			{
				if( DataPacking.IsHacking(calculateLimit_Original, calculateLimit_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return calculateLimit_Original;
			}
			set
			{
				calculateLimit_Original = value;
				calculateLimit_Packing = DataPacking.Packing(calculateLimit_Original);
			}
		}
		
        public int optionTextCode
		{
			get
			{
				if( DataPacking.IsHacking(optionTextCode_Original, optionTextCode_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return optionTextCode_Original;
			}
			set
			{
				optionTextCode_Original = value;
				optionTextCode_Packing = DataPacking.Packing(optionTextCode_Original);
			}
		}
		
        /// <summary>
        /// Has no packed twin, so a null string is stored and returned as is.
        /// </summary>
        public string optionInitial
		{
			get
			{
                return optionInitial_Original;
			}
			set
			{
                optionInitial_Original = value;
			}
		}
		
        /// <summary>
        /// Enum values are held directly, and any underlying value cast to the enum is accepted by
        /// the setter.
        /// </summary>
        public eOptionDataType optionDataType
		{
			get
			{
                return optionDataType_Original;
			}
			set
			{
                optionDataType_Original = value;
			}
		}
		
        public eOptionSort optionSort
		{
			get
			{
                return optionSort_Original;
			}
			set
			{
                optionSort_Original = value;
			}
		}
		
		private int optionDivision_Original;
		private int optionDivision_Packing;
		private int optionParts_Original;
		private int optionParts_Packing;
		private float calculateLimit_Original;
		private float calculateLimit_Packing;
		private int optionTextCode_Original;
		private int optionTextCode_Packing;
        private string optionInitial_Original;
        private eOptionDataType optionDataType_Original;
        private eOptionSort optionSort_Original;

        /// <summary>
        /// Counts all seven properties, checked or not: the four numeric ones plus optionInitial,
        /// optionDataType and optionSort.
        /// </summary>
        public const int MemberCount = 7;
    }
}
