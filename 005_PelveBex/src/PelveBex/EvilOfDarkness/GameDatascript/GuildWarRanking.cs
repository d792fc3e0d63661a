// 길드전 랭킹 보상 그룹 정보
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// One row of guild war ranking rewards. It identifies the reward by code and type, gives rank
	/// grade and text key, and sets point, count and rate bounds. Five item reward slots and an
	/// icon code follow. Every member except rewardType is a checked int, stored raw with a
	/// DataPacking.Packing copy and tested with IsHacking on each read.
	/// </summary>
	[System.Serializable]
	public sealed class GuildWarRanking
	{
	    /// <summary>
	    /// 21 matches the public properties: eight leading values, minRate and maxRate, five reward
	    /// pairs and iconImageCode, so 8 + 2 + 10 + 1 = 21.
	    /// </summary>
	    public const int MemberCount = 21;
		/// <summary>
		/// rewardGeneralCode and rewardType also appear on GuildWarReward, in the opposite order
		/// there.
		/// </summary>
		int rewardGeneralCode_Original;
		int rewardGeneralCode_Packing;
		public int rewardGeneralCode {
			get {
				// Every read runs this check, so reading all 20 checked properties of one row
				// makes 20 IsHacking calls; rewardType alone is read without one.
				if ( DataPacking.IsHacking( rewardGeneralCode_Original, rewardGeneralCode_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return rewardGeneralCode_Original;
			}
			set {
				rewardGeneralCode_Original = value;
				rewardGeneralCode_Packing = DataPacking.Packing( rewardGeneralCode_Original );
			}
		}
		
		eGuildRewardType rewardType_Original;
		/// <summary>
		/// rewardType keeps only one field, so it carries no packed copy and has no check on read.
		/// </summary>
		public eGuildRewardType rewardType {
			get {
				return rewardType_Original;
			}
			set {
				rewardType_Original = value;
			}
		}
		
		/// <summary>
		/// rankGrade is a plain checked int; nothing here ties it to requirePointMin or
		/// requirePointMax.
		/// </summary>
		int rankGrade_Original;
		int rankGrade_Packing;
		public int rankGrade {
			get {
				if ( DataPacking.IsHacking( rankGrade_Original, rankGrade_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return rankGrade_Original;
			}
			set {
				rankGrade_Original = value;
				rankGrade_Packing = DataPacking.Packing( rankGrade_Original );
			}
		}
		
		/// <summary>
		/// nameTextKey is an int key, not text.
		/// </summary>
		int nameTextKey_Original;
		int nameTextKey_Packing;
		public int nameTextKey {
			get {
				if ( DataPacking.IsHacking( nameTextKey_Original, nameTextKey_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return nameTextKey_Original;
			}
			set {
				nameTextKey_Original = value;
				nameTextKey_Packing = DataPacking.Packing( nameTextKey_Original );
			}
		}
		
		/// <summary>
		/// requirePointMin and requirePointMax are separate checked ints. The setters do not
		/// require min &lt;= max, so a row set to min 500 and max 100 is stored exactly as given.
		/// </summary>
		int requirePointMin_Original;
		int requirePointMin_Packing;
		public int requirePointMin {
			get {
				if ( DataPacking.IsHacking( requirePointMin_Original, requirePointMin_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return requirePointMin_Original;
			}
			set {
				requirePointMin_Original = value;
				requirePointMin_Packing = DataPacking.Packing( requirePointMin_Original );
			}
		}
		
		int requirePointMax_Original;
		int requirePointMax_Packing;
		public int requirePointMax {
			get {
				if ( DataPacking.IsHacking( requirePointMax_Original, requirePointMax_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return requirePointMax_Original;
			}
			set {
				requirePointMax_Original = value;
				requirePointMax_Packing = DataPacking.Packing( requirePointMax_Original );
			}
		}
		
		/// <summary>
		/// minCount and maxCount each hold their own raw and packed pair, so setting one never
		/// changes the other's fields.
		/// </summary>
		int minCount_Original;
		int minCount_Packing;
		public int minCount {
			get {
				if ( DataPacking.IsHacking( minCount_Original, minCount_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return minCount_Original;
			}
			set {
				minCount_Original = value;
				minCount_Packing = DataPacking.Packing( minCount_Original );
			}
		}
		
		int maxCount_Original;
		int maxCount_Packing;
		public int maxCount {
			get {
				if ( DataPacking.IsHacking( maxCount_Original, maxCount_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return maxCount_Original;
			}
			set {
				maxCount_Original = value;
				maxCount_Packing = DataPacking.Packing( maxCount_Original );
			}
		}
		
		/// <summary>
		/// minRate and maxRate are ints, not floats, unlike dropRate on GuildWarReward; no ordering
		/// between them is checked.
		/// </summary>
		int minRate_Original;
		int minRate_Packing;
		public int minRate {
			get {
				if ( DataPacking.IsHacking( minRate_Original, minRate_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return minRate_Original;
			}
			set {
				minRate_Original = value;
				minRate_Packing = DataPacking.Packing( minRate_Original );
			}
		}
		
		int maxRate_Original;
		int maxRate_Packing;
		public int maxRate {
			get {
				if ( DataPacking.IsHacking( maxRate_Original, maxRate_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return maxRate_Original;
			}
			set {
				maxRate_Original = value;
				maxRate_Packing = DataPacking.Packing( maxRate_Original );
			}
		}
		
		/// <summary>
		/// This is the first of five reward slots, pairing seasonItemRewardGtc with
		/// seasonItemRewardCount. Slots 2 to 5 use the names seasonItemReward2gtc through
		/// seasonItemReward5gtc, with lowercase gtc, each followed by its own Count.
		/// </summary>
		int seasonItemRewardGtc_Original;
		int seasonItemRewardGtc_Packing;
		public int seasonItemRewardGtc {
			get {
				if ( DataPacking.IsHacking( seasonItemRewardGtc_Original, seasonItemRewardGtc_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return seasonItemRewardGtc_Original;
			}
			set {
				seasonItemRewardGtc_Original = value;
				seasonItemRewardGtc_Packing = DataPacking.Packing( seasonItemRewardGtc_Original );
			}
		}
		
		/// <summary>
		/// A count of 0 is stored and packed like any other value; this class does not treat it as
		/// an empty slot.
		/// </summary>
		int seasonItemRewardCount_Original;
		int seasonItemRewardCount_Packing;
		public int seasonItemRewardCount {
			get {
				if ( DataPacking.IsHacking( seasonItemRewardCount_Original, seasonItemRewardCount_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return seasonItemRewardCount_Original;
			}
			set {
				seasonItemRewardCount_Original = value;
				seasonItemRewardCount_Packing = DataPacking.Packing( seasonItemRewardCount_Original );
			}
		}
		
		/// <summary>
		/// Second slot code; its count follows in seasonItemReward2Count.
		/// </summary>
		int seasonItemReward2gtc_Original;
		int seasonItemReward2gtc_Packing;
		public int seasonItemReward2gtc {
			get {
				if ( DataPacking.IsHacking( seasonItemReward2gtc_Original, seasonItemReward2gtc_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return seasonItemReward2gtc_Original;
			}
			set {
				seasonItemReward2gtc_Original = value;
				seasonItemReward2gtc_Packing = DataPacking.Packing( seasonItemReward2gtc_Original );
			}
		}
		
		/// <summary>
		/// The count for slot 2 is packed on its own, independent of the slot code above it.
		/// </summary>
		int seasonItemReward2Count_Original;
		int seasonItemReward2Count_Packing;
		public int seasonItemReward2Count {
			get {
				if ( DataPacking.IsHacking( seasonItemReward2Count_Original, seasonItemReward2Count_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return seasonItemReward2Count_Original;
			}
			set {
				seasonItemReward2Count_Original = value;
				seasonItemReward2Count_Packing = DataPacking.Packing( seasonItemReward2Count_Original );
			}
		}
		
		/// <summary>
		/// Third slot code; renaming a property means renaming both of its backing fields, since
		/// the getter and setter name them directly.
		/// </summary>
		int seasonItemReward3gtc_Original;
		int seasonItemReward3gtc_Packing;
		public int seasonItemReward3gtc {
			get {
				if ( DataPacking.IsHacking( seasonItemReward3gtc_Original, seasonItemReward3gtc_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return seasonItemReward3gtc_Original;
			}
			set {
				seasonItemReward3gtc_Original = value;
				seasonItemReward3gtc_Packing = DataPacking.Packing( seasonItemReward3gtc_Original );
			}
		}
		
		/// <summary>
		/// The count for slot 3 has no link to minCount or maxCount; each is stored separately.
		/// </summary>
		int seasonItemReward3Count_Original;
		int seasonItemReward3Count_Packing;
		public int seasonItemReward3Count {
			get {
				if ( DataPacking.IsHacking( seasonItemReward3Count_Original, seasonItemReward3Count_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return seasonItemReward3Count_Original;
			}
			set {
				seasonItemReward3Count_Original = value;
				seasonItemReward3Count_Packing = DataPacking.Packing( seasonItemReward3Count_Original );
			}
		}
		
		/// <summary>
		/// Fourth slot code, stored and checked like slots 1 to 3.
		/// </summary>
		int seasonItemReward4gtc_Original;
		int seasonItemReward4gtc_Packing;
		public int seasonItemReward4gtc {
			get {
				if ( DataPacking.IsHacking( seasonItemReward4gtc_Original, seasonItemReward4gtc_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return seasonItemReward4gtc_Original;
			}
			set {
				seasonItemReward4gtc_Original = value;
				seasonItemReward4gtc_Packing = DataPacking.Packing( seasonItemReward4gtc_Original );
			}
		}
		
		/// <summary>
		/// The count for slot 4 is returned as last set, with no clamp.
		/// </summary>
		int seasonItemReward4Count_Original;
		int seasonItemReward4Count_Packing;
		public int seasonItemReward4Count {
			get {
				if ( DataPacking.IsHacking( seasonItemReward4Count_Original, seasonItemReward4Count_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return seasonItemReward4Count_Original;
			}
			set {
				seasonItemReward4Count_Original = value;
				seasonItemReward4Count_Packing = DataPacking.Packing( seasonItemReward4Count_Original );
			}
		}
		
		/// <summary>
		/// The fifth slot is the last; the class holds no list, so more slots would need new
		/// properties and a new MemberCount.
		/// </summary>
		int seasonItemReward5gtc_Original;
		int seasonItemReward5gtc_Packing;
		public int seasonItemReward5gtc {
			get {
				if ( DataPacking.IsHacking( seasonItemReward5gtc_Original, seasonItemReward5gtc_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return seasonItemReward5gtc_Original;
			}
			set {
				seasonItemReward5gtc_Original = value;
				seasonItemReward5gtc_Packing = DataPacking.Packing( seasonItemReward5gtc_Original );
			}
		}
		
		/// <summary>
		/// The count for slot 5 is packed from the field just written, matching every other setter
		/// here.
		/// </summary>
		int seasonItemReward5Count_Original;
		int seasonItemReward5Count_Packing;
		public int seasonItemReward5Count {
			get {
				if ( DataPacking.IsHacking( seasonItemReward5Count_Original, seasonItemReward5Count_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return seasonItemReward5Count_Original;
			}
			set {
				seasonItemReward5Count_Original = value;
				seasonItemReward5Count_Packing = DataPacking.Packing( seasonItemReward5Count_Original );
			}
		}
		
		/// <summary>
		/// iconImageCode is the twenty-first property and is checked like the rest.
		/// </summary>
		int iconImageCode_Original;
		int iconImageCode_Packing;
		public int iconImageCode {
			get {
				if ( DataPacking.IsHacking( iconImageCode_Original, iconImageCode_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return iconImageCode_Original;
			}
			set {
				iconImageCode_Original = value;
				iconImageCode_Packing = DataPacking.Packing( iconImageCode_Original );
			}
		}
	}
}
