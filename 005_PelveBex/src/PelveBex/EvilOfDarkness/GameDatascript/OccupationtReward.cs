/*
 * Stores an occupation reward record with the same nine members and the same packed-pair storage
 * as OccupationReward, but this class has no System.Serializable attribute and no using System
 * directive. Each setter stores the value and DataPacking.Packing of it. Each getter checks the
 * pair with DataPacking.IsHacking, calls EodGameManager.Get.HackingQuitApplication(string.Empty)
 * when that returns true, and returns the plain value. The two classes are distinct types, so an
 * instance of one cannot be assigned to a variable of the other, and a layout change in one is not
 * reflected in the other.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript {
    public sealed class OccupationtReward
    {		
        /// <summary>
        /// Nine, matching the properties below; keep the two equal.
        /// </summary>
        public const int MemberCount = 9;
		
		/// <summary>
		/// All nine values are ints, and each pair must be written through its property so the
		/// companion is derived from the current value.
		/// </summary>
		int rewardGeneralCode_Original;
		int rewardGeneralCode_Packing;
		int occupationType_Original;
		int occupationType_Packing;
		int winCount_Original;
		int winCount_Packing;
		int winCountMinRange_Original;
		int winCountMinRange_Packing;
		int winCountMaxRange_Original;
		int winCountMaxRange_Packing;
		int nameTextKey_Original;
		int nameTextKey_Packing;
		int seasonGemReward_Original;
		int seasonGemReward_Packing;
		int seasonItemRewardGtc_Original;
		int seasonItemRewardGtc_Packing;
		int seasonItemRewardCount_Original;
		int seasonItemRewardCount_Packing;
		
        public int rewardGeneralCode
        {
            get 
            {
				// Checked on every read. A record whose setter never ran reads two
				// zero-initialized fields, and the outcome then depends on what IsHacking returns
				// for that pair.
				if (DataPacking.IsHacking(rewardGeneralCode_Original, rewardGeneralCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return rewardGeneralCode_Original;
            }
			set
			{
                // Order matters: the plain field is set first and the companion is computed from
                // it, so the pair ends derived from the latest value.
                rewardGeneralCode_Original = value;
                rewardGeneralCode_Packing = DataPacking.Packing(rewardGeneralCode_Original);
			}
        }
        public int occupationType
        {
            get 
            {
				if (DataPacking.IsHacking(occupationType_Original, occupationType_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return occupationType_Original;
            }
			set
			{
                occupationType_Original = value;
                occupationType_Packing = DataPacking.Packing(occupationType_Original);
			}
        }
        public int winCount
        {
            get 
            {
				if (DataPacking.IsHacking(winCount_Original, winCount_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return winCount_Original;
            }
			set
			{
                winCount_Original = value;
                winCount_Packing = DataPacking.Packing(winCount_Original);
			}
        }
        /// <summary>
        /// The minimum and maximum win-count bounds are separate pairs with no comparison between
        /// them here.
        /// </summary>
        public int winCountMinRange
        {
            get 
            {
				if (DataPacking.IsHacking(winCountMinRange_Original, winCountMinRange_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return winCountMinRange_Original;
            }
			set
			{
                winCountMinRange_Original = value;
                winCountMinRange_Packing = DataPacking.Packing(winCountMinRange_Original);
			}
        }
        public int winCountMaxRange
        {
            get 
            {
				if (DataPacking.IsHacking(winCountMaxRange_Original, winCountMaxRange_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return winCountMaxRange_Original;
            }
			set
			{
                winCountMaxRange_Original = value;
                winCountMaxRange_Packing = DataPacking.Packing(winCountMaxRange_Original);
			}
        }
        public int nameTextKey
        {
            get 
            {
				if (DataPacking.IsHacking(nameTextKey_Original, nameTextKey_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return nameTextKey_Original;
            }
			set
			{
                nameTextKey_Original = value;
                nameTextKey_Packing = DataPacking.Packing(nameTextKey_Original);
			}
        }
        public int seasonGemReward
        {
            get 
            {
				if (DataPacking.IsHacking(seasonGemReward_Original, seasonGemReward_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return seasonGemReward_Original;
            }
			set
			{
                seasonGemReward_Original = value;
                seasonGemReward_Packing = DataPacking.Packing(seasonGemReward_Original);
			}
        }
        /// <summary>
        /// seasonItemRewardGtc and seasonItemRewardCount are independent, so setting the item code
        /// does not reset the count.
        /// </summary>
        public int seasonItemRewardGtc
        {
            get 
            {
				if (DataPacking.IsHacking(seasonItemRewardGtc_Original, seasonItemRewardGtc_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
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
				if (DataPacking.IsHacking(seasonItemRewardCount_Original, seasonItemRewardCount_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                // Last member; reading it runs the same check, so code that reads all nine values
                // makes nine IsHacking calls.
                return seasonItemRewardCount_Original;
            }
			set
			{
                seasonItemRewardCount_Original = value;
                seasonItemRewardCount_Packing = DataPacking.Packing(seasonItemRewardCount_Original);
			}
        }
    }
}
