/*
 * Holds a random-option record: an id and a list of Group entries, each Group giving eight values,
 * including a float range and an interval. Each numeric value is kept as an original field plus a
 * copy from DataPacking.Packing, and the setter writes both. Each getter runs
 * DataPacking.IsHacking on the pair and calls EodGameManager.Get.HackingQuitApplication on a
 * mismatch before returning the original. The list is a bare reference with no packed twin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
    public sealed class OptionItemRandom
    {
        /// <summary>
        /// Control reaches the return after the check whatever its outcome, unless
        /// HackingQuitApplication itself does not return.
        /// </summary>
        public long optionRandomGroupId
		{
			get
			{
				if( DataPacking.IsHacking(optionRandomGroupId_Original, optionRandomGroupId_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return optionRandomGroupId_Original;
			}
			set
			{
				optionRandomGroupId_Original = value;
				optionRandomGroupId_Packing = DataPacking.Packing(optionRandomGroupId_Original);
			}
		}
		
        /// <summary>
        /// The same reference is stored and returned, so null and empty lists pass through
        /// unchanged.
        /// </summary>
        public List<OptionItemRandom.Group> groupList
		{
			get
			{
                return groupList_Original;
			}
			set
			{
                groupList_Original = value;
			}
		}
		
		private long optionRandomGroupId_Original;
		private long optionRandomGroupId_Packing;
        private List<OptionItemRandom.Group> groupList_Original;

        /// <summary>
        /// Counts optionRandomGroupId plus the eight Group properties, 1 + 8 = 9; the list is not
        /// counted.
        /// </summary>
        public const int MemberCount = 9;
        
		[System.Serializable]
		public sealed class Group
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
			
			public int optionRank
			{
				get
				{
					if( DataPacking.IsHacking(optionRank_Original, optionRank_Packing) )
					{
						EodGameManager.Get.HackingQuitApplication( String.Empty );
					}
					return optionRank_Original;
				}
				set
				{
					optionRank_Original = value;
					optionRank_Packing = DataPacking.Packing(optionRank_Original);
				}
			}
			
			public int optionAdjustType
			{
				get
				{
					if( DataPacking.IsHacking(optionAdjustType_Original, optionAdjustType_Packing) )
					{
						EodGameManager.Get.HackingQuitApplication( String.Empty );
					}
					return optionAdjustType_Original;
				}
				set
				{
					optionAdjustType_Original = value;
					optionAdjustType_Packing = DataPacking.Packing(optionAdjustType_Original);
				}
			}
			
			public int optionDataType
			{
				get
				{
					if( DataPacking.IsHacking(optionDataType_Original, optionDataType_Packing) )
					{
						EodGameManager.Get.HackingQuitApplication( String.Empty );
					}
					return optionDataType_Original;
				}
				set
				{
					optionDataType_Original = value;
					optionDataType_Packing = DataPacking.Packing(optionDataType_Original);
				}
			}
			
			/// <summary>
			/// Float pairs go through the float overload of DataPacking.Packing, and the packed
			/// copy is held as a float too.
			/// </summary>
			public float optionValueMin
			{
				get
				{
					if( DataPacking.IsHacking(optionValueMin_Original, optionValueMin_Packing) )
					{
						EodGameManager.Get.HackingQuitApplication( String.Empty );
					}
					return optionValueMin_Original;
				}
				set
				{
					optionValueMin_Original = value;
					optionValueMin_Packing = DataPacking.Packing(optionValueMin_Original);
				}
			}
			
			/// <summary>
			/// Min and max are written by separate setters and held apart. This class does not
			/// compare them, so a range such as 5.0 to 2.0 is stored as given.
			/// </summary>
			public float optionValueMax
			{
				get
				{
					if( DataPacking.IsHacking(optionValueMax_Original, optionValueMax_Packing) )
					{
						EodGameManager.Get.HackingQuitApplication( String.Empty );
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
			/// Like the range ends, interval is packed on set and checked on each get. The class
			/// does not relate it to the min and max.
			/// </summary>
			public float interval
			{
				get
				{
					if( DataPacking.IsHacking(interval_Original, interval_Packing) )
					{
						EodGameManager.Get.HackingQuitApplication( String.Empty );
					}
					return interval_Original;
				}
				set
				{
					interval_Original = value;
					interval_Packing = DataPacking.Packing(interval_Original);
				}
			}
			
			/// <summary>
			/// An int pair like optionDivision: the setter stores the value first and then packs
			/// it, so the packed copy is derived from the value just stored.
			/// </summary>
			public int optionRate
			{
				get
				{
					if( DataPacking.IsHacking(optionRate_Original, optionRate_Packing) )
					{
						EodGameManager.Get.HackingQuitApplication( String.Empty );
					}
					return optionRate_Original;
				}
				set
				{
					optionRate_Original = value;
					optionRate_Packing = DataPacking.Packing(optionRate_Original);
				}
			}
			
			/// <summary>
			/// Each _Original field is paired with the _Packing field below it. They must be
			/// written together, and only the matching setter does that.
			/// </summary>
			private int optionDivision_Original;
			private int optionDivision_Packing;
			private int optionRank_Original;
			private int optionRank_Packing;
			private int optionAdjustType_Original;
			private int optionAdjustType_Packing;
			private int optionDataType_Original;
			private int optionDataType_Packing;
			private float optionValueMin_Original;
			private float optionValueMin_Packing;
			private float optionValueMax_Original;
			private float optionValueMax_Packing;
			private float interval_Original;
			private float interval_Packing;
			private int optionRate_Original;
			private int optionRate_Packing;
		}
    }
}
