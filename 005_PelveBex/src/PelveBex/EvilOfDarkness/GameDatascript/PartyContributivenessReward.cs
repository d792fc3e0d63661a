/*
 * Holds one party contribution reward row: type, group, user count, rank values, an experience
 * rate and reward item bounds. Each of the nine values is stored with a DataPacking.Packing copy
 * by its setter. Each getter checks the pair with DataPacking.IsHacking and calls
 * EodGameManager.Get.HackingQuitApplication on a mismatch before returning the original. No method
 * here selects a row or computes a reward.
 */
using System;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
    public sealed class PartyContributivenessReward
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
		
        public int partyRewardGroupCode
		{
			get
			{
				if( DataPacking.IsHacking(partyRewardGroupCode_Original, partyRewardGroupCode_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return partyRewardGroupCode_Original;
			}
			set
			{
				partyRewardGroupCode_Original = value;
				partyRewardGroupCode_Packing = DataPacking.Packing(partyRewardGroupCode_Original);
			}
		}
		
        /// <summary>
        /// partyUserCount is stored as given, and the setter does not reject zero or negative
        /// counts.
        /// </summary>
        public int partyUserCount
		{
			get
			{
				if( DataPacking.IsHacking(partyUserCount_Original, partyUserCount_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return partyUserCount_Original;
			}
			set
			{
				partyUserCount_Original = value;
				partyUserCount_Packing = DataPacking.Packing(partyUserCount_Original);
			}
		}
		
        public int partyPlayRankType
		{
			get
			{
				if( DataPacking.IsHacking(partyPlayRankType_Original, partyPlayRankType_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return partyPlayRankType_Original;
			}
			set
			{
				partyPlayRankType_Original = value;
				partyPlayRankType_Packing = DataPacking.Packing(partyPlayRankType_Original);
			}
		}
		
        /// <summary>
        /// combatRank and partyPlayRankType are separate pairs, each checked on its own get.
        /// </summary>
        public int combatRank
		{
			get
			{
				if( DataPacking.IsHacking(combatRank_Original, combatRank_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return combatRank_Original;
			}
			set
			{
				combatRank_Original = value;
				combatRank_Packing = DataPacking.Packing(combatRank_Original);
			}
		}
		
        /// <summary>
        /// This is the only float here. It goes through the float overload of Packing, and its
        /// packed copy is a float field.
        /// </summary>
        public float addExpRate
		{
			get
			{
				if( DataPacking.IsHacking(addExpRate_Original, addExpRate_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return addExpRate_Original;
			}
			set
			{
				addExpRate_Original = value;
				addExpRate_Packing = DataPacking.Packing(addExpRate_Original);
			}
		}
		
        /// <summary>
        /// rewardCode follows the int pair scheme, and the code value is not looked up or validated
        /// here.
        /// </summary>
        public int rewardCode
		{
			get
			{
				if( DataPacking.IsHacking(rewardCode_Original, rewardCode_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return rewardCode_Original;
			}
			set
			{
				rewardCode_Original = value;
				rewardCode_Packing = DataPacking.Packing(rewardCode_Original);
			}
		}
		
        /// <summary>
        /// itemMinCount and itemMaxCount are independent pairs. The class does not check that min
        /// &lt;= max, so 5 and 1 are stored as is.
        /// </summary>
        public int itemMinCount
		{
			get
			{
				if( DataPacking.IsHacking(itemMinCount_Original, itemMinCount_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return itemMinCount_Original;
			}
			set
			{
				itemMinCount_Original = value;
				itemMinCount_Packing = DataPacking.Packing(itemMinCount_Original);
			}
		}
		
        /// <summary>
        /// Read after the check like the others, so reading both min and max runs two separate
        /// checks, one per pair.
        /// </summary>
        public int itemMaxCount
		{
			get
			{
				if( DataPacking.IsHacking(itemMaxCount_Original, itemMaxCount_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return itemMaxCount_Original;
			}
			set
			{
				itemMaxCount_Original = value;
				itemMaxCount_Packing = DataPacking.Packing(itemMaxCount_Original);
			}
		}
		
		/// <summary>
		/// These are pairs of plain and packed fields. The getter compares exactly these two, so
		/// both must be written by the setter.
		/// </summary>
		private int generalTypeCode_Original;
		private int generalTypeCode_Packing;
		private int partyRewardGroupCode_Original;
		private int partyRewardGroupCode_Packing;
		private int partyUserCount_Original;
		private int partyUserCount_Packing;
		private int partyPlayRankType_Original;
		private int partyPlayRankType_Packing;
		private int combatRank_Original;
		private int combatRank_Packing;
		private float addExpRate_Original;
		private float addExpRate_Packing;
		private int rewardCode_Original;
		private int rewardCode_Packing;
		private int itemMinCount_Original;
		private int itemMinCount_Packing;
		private int itemMaxCount_Original;
		private int itemMaxCount_Packing;

        /// <summary>
        /// Equals the nine public properties.
        /// </summary>
        public const int MemberCount = 9;
    }
}
