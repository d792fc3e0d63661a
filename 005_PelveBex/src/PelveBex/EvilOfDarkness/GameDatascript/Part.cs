/*
 * Holds a part record with two int codes, each stored alongside a DataPacking.Packing copy by its
 * setter and checked with DataPacking.IsHacking on every get, which calls
 * EodGameManager.Get.HackingQuitApplication on a mismatch.
 */
using System;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
    public sealed class Part
    {
        public int generalTypeCode
		{
			get
			{
				if( DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return generalTypeCode_Original;
			}
			set
			{
				generalTypeCode_Original = value;
				generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
			}
		}
		
        public int partsModelPrefabCode
		{
			get
			{
				if( DataPacking.IsHacking(partsModelPrefabCode_Original, partsModelPrefabCode_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return partsModelPrefabCode_Original;
			}
			set
			{
				partsModelPrefabCode_Original = value;
				partsModelPrefabCode_Packing = DataPacking.Packing(partsModelPrefabCode_Original);
			}
		}
		
		/// <summary>
		/// Each _Original field has a _Packing partner, and only the setter keeps the two in step.
		/// </summary>
		private int generalTypeCode_Original;
		private int generalTypeCode_Packing;
		private int partsModelPrefabCode_Original;
		private int partsModelPrefabCode_Packing;

        /// <summary>
        /// Equals the two properties, generalTypeCode and partsModelPrefabCode.
        /// </summary>
        public const int MemberCount = 2;
    }
}
