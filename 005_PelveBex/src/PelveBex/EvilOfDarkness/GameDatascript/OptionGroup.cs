/*
 * Holds one option group record: an id plus a list of Unit entries, each Unit carrying five
 * numeric values. Every numeric value lives twice, as a plain field and as a copy from
 * DataPacking.Packing, and the setter writes both. Each getter asks DataPacking.IsHacking whether
 * the two still agree and, if not, calls EodGameManager.Get.HackingQuitApplication before
 * returning the plain value. The list has no such pair and is stored and returned as given.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
    public sealed class OptionGroup
    {
        /// <summary>
        /// Changes must go through this setter so the packed copy is recomputed. Assigning only
        /// optionGroupId_Original would leave the pair out of step for the check on the next read.
        /// </summary>
        public long optionGroupId
		{
			get
			{
				if( DataPacking.IsHacking(optionGroupId_Original, optionGroupId_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return optionGroupId_Original;
			}
			set
			{
				optionGroupId_Original = value;
				optionGroupId_Packing = DataPacking.Packing(optionGroupId_Original);
			}
		}
		
        /// <summary>
        /// Returns the stored list reference itself, so callers' changes to it show here. Null is
        /// passed through, and no check runs on the list or on the units added to it.
        /// </summary>
        public List<OptionGroup.Unit> unitList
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
		
		private long optionGroupId_Original;
		private long optionGroupId_Packing;
        private List<OptionGroup.Unit> unitList_Original;

        /// <summary>
        /// Equals 1 for optionGroupId plus 5 for the Unit properties, giving 6; the list itself is
        /// not counted.
        /// </summary>
        public const int MemberCount = 6;
        
		/// <summary>
		/// One entry of unitList. It uses the same paired-field scheme with its own pairs, each
		/// checked on its own get, separately from the owning group's id check.
		/// </summary>
		[System.Serializable]
		public sealed class Unit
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
			
			public long optionAttributeId
			{
				get
				{
					if( DataPacking.IsHacking(optionAttributeId_Original, optionAttributeId_Packing) )
					{
						EodGameManager.Get.HackingQuitApplication( String.Empty );
					}
					return optionAttributeId_Original;
				}
				set
				{
					optionAttributeId_Original = value;
					optionAttributeId_Packing = DataPacking.Packing(optionAttributeId_Original);
				}
			}
			
			public int optionNumbers
			{
				get
				{
					if( DataPacking.IsHacking(optionNumbers_Original, optionNumbers_Packing) )
					{
						EodGameManager.Get.HackingQuitApplication( String.Empty );
					}
					return optionNumbers_Original;
				}
				set
				{
					optionNumbers_Original = value;
					optionNumbers_Packing = DataPacking.Packing(optionNumbers_Original);
				}
			}
			
			public int optionTargetGroup
			{
				get
				{
					if( DataPacking.IsHacking(optionTargetGroup_Original, optionTargetGroup_Packing) )
					{
						EodGameManager.Get.HackingQuitApplication( String.Empty );
					}
					return optionTargetGroup_Original;
				}
				set
				{
					optionTargetGroup_Original = value;
					optionTargetGroup_Packing = DataPacking.Packing(optionTargetGroup_Original);
				}
			}
			
			public int optionTargetCons
			{
				get
				{
					if( DataPacking.IsHacking(optionTargetCons_Original, optionTargetCons_Packing) )
					{
						EodGameManager.Get.HackingQuitApplication( String.Empty );
					}
					return optionTargetCons_Original;
				}
				set
				{
					optionTargetCons_Original = value;
					optionTargetCons_Packing = DataPacking.Packing(optionTargetCons_Original);
				}
			}
			
			private int optionDivision_Original;
			private int optionDivision_Packing;
			private long optionAttributeId_Original;
			private long optionAttributeId_Packing;
			private int optionNumbers_Original;
			private int optionNumbers_Packing;
			private int optionTargetGroup_Original;
			private int optionTargetGroup_Packing;
			private int optionTargetCons_Original;
			private int optionTargetCons_Packing;
		}
    }
}
