/*
 * Holds one PvP ranking row: a grade, text and icon codes, count and rate bounds, and season
 * reward values, all eleven as ints. Each property keeps an original and a DataPacking.Packing
 * copy, and the setter writes them together. The getter passes both to DataPacking.IsHacking,
 * calls EodGameManager.Get.HackingQuitApplication with an empty string when it reports a mismatch,
 * and then returns the original. No method here looks up or compares rows.
 */
using System;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
    public sealed class PVPRanking
    {
        /// <summary>
        /// Every getter in this class runs the check on each read, so reading a property in a loop
        /// repeats the DataPacking call every time.
        /// </summary>
        public int rewardGeneralCode
		{
			get
			{
				if( DataPacking.IsHacking(rewardGeneralCode_Original, rewardGeneralCode_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return rewardGeneralCode_Original;
			}
			set
			{
				// The original is stored first because Packing is fed from the field just written.
				// Swapping the two lines would pack the old value.
				rewardGeneralCode_Original = value;
				rewardGeneralCode_Packing = DataPacking.Packing(rewardGeneralCode_Original);
			}
		}
		
        public int rankGrade
		{
			get
			{
				if( DataPacking.IsHacking(rankGrade_Original, rankGrade_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return rankGrade_Original;
			}
			set
			{
				rankGrade_Original = value;
				rankGrade_Packing = DataPacking.Packing(rankGrade_Original);
			}
		}
		
        public int nameTextKey
		{
			get
			{
				if( DataPacking.IsHacking(nameTextKey_Original, nameTextKey_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return nameTextKey_Original;
			}
			set
			{
				nameTextKey_Original = value;
				nameTextKey_Packing = DataPacking.Packing(nameTextKey_Original);
			}
		}
		
        /// <summary>
        /// minCount and maxCount are set independently, and nothing here requires minCount &lt;=
        /// maxCount; for example, 10 and 3 are kept as given.
        /// </summary>
        public int minCount
		{
			get
			{
				if( DataPacking.IsHacking(minCount_Original, minCount_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return minCount_Original;
			}
			set
			{
				minCount_Original = value;
				minCount_Packing = DataPacking.Packing(minCount_Original);
			}
		}
		
        public int maxCount
		{
			get
			{
				if( DataPacking.IsHacking(maxCount_Original, maxCount_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return maxCount_Original;
			}
			set
			{
				maxCount_Original = value;
				maxCount_Packing = DataPacking.Packing(maxCount_Original);
			}
		}
		
        /// <summary>
        /// The rate bounds follow the same rule as the count bounds: each is packed and checked on
        /// its own.
        /// </summary>
        public int minRate
		{
			get
			{
				if( DataPacking.IsHacking(minRate_Original, minRate_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return minRate_Original;
			}
			set
			{
				minRate_Original = value;
				minRate_Packing = DataPacking.Packing(minRate_Original);
			}
		}
		
        public int maxRate
		{
			get
			{
				if( DataPacking.IsHacking(maxRate_Original, maxRate_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return maxRate_Original;
			}
			set
			{
				maxRate_Original = value;
				maxRate_Packing = DataPacking.Packing(maxRate_Original);
			}
		}
		
        /// <summary>
        /// The three season reward values are separate pairs, so changing one does not repack the
        /// others.
        /// </summary>
        public int seasonGemReward
		{
			get
			{
				if( DataPacking.IsHacking(seasonGemReward_Original, seasonGemReward_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return seasonGemReward_Original;
			}
			set
			{
				seasonGemReward_Original = value;
				seasonGemReward_Packing = DataPacking.Packing(seasonGemReward_Original);
			}
		}
		
        public int seasonItemRewardGtc
		{
			get
			{
				if( DataPacking.IsHacking(seasonItemRewardGtc_Original, seasonItemRewardGtc_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return seasonItemRewardGtc_Original;
			}
			set
			{
				seasonItemRewardGtc_Original = value;
				seasonItemRewardGtc_Packing = DataPacking.Packing(seasonItemRewardGtc_Original);
			}
		}
		
        public int seasonItemRewardCount
		{
			get
			{
				if( DataPacking.IsHacking(seasonItemRewardCount_Original, seasonItemRewardCount_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return seasonItemRewardCount_Original;
			}
			set
			{
				seasonItemRewardCount_Original = value;
				seasonItemRewardCount_Packing = DataPacking.Packing(seasonItemRewardCount_Original);
			}
		}
		
        /// <summary>
        /// iconImageCode uses the same int pair as the others, and its value is not validated
        /// beyond the pair check.
        /// </summary>
        public int iconImageCode
		{
			get
			{
				if( DataPacking.IsHacking(iconImageCode_Original, iconImageCode_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return iconImageCode_Original;
			}
			set
			{
				iconImageCode_Original = value;
				iconImageCode_Packing = DataPacking.Packing(iconImageCode_Original);
			}
		}
		
		/// <summary>
		/// Each field pair must be changed only through its property. Writing one half alone leaves
		/// the pair mismatched for the next get.
		/// </summary>
		private int rewardGeneralCode_Original;
		private int rewardGeneralCode_Packing;
		private int rankGrade_Original;
		private int rankGrade_Packing;
		private int nameTextKey_Original;
		private int nameTextKey_Packing;
		private int minCount_Original;
		private int minCount_Packing;
		private int maxCount_Original;
		private int maxCount_Packing;
		private int minRate_Original;
		private int minRate_Packing;
		private int maxRate_Original;
		private int maxRate_Packing;
		private int seasonGemReward_Original;
		private int seasonGemReward_Packing;
		private int seasonItemRewardGtc_Original;
		private int seasonItemRewardGtc_Packing;
		private int seasonItemRewardCount_Original;
		private int seasonItemRewardCount_Packing;
		private int iconImageCode_Original;
		private int iconImageCode_Packing;

        /// <summary>
        /// Equals the eleven public properties above.
        /// </summary>
        public const int MemberCount = 11;
    }
}
