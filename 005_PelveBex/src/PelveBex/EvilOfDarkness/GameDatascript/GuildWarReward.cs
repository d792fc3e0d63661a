/*
 * Holds one guild war reward row: reward type and code, stage code, rank grade, required class,
 * item code, an item count range and a drop rate. Seven values are int or float pairs checked
 * through DataPacking on each read, and rewardType and requiredClass are stored plain. The using
 * static import makes static members and nested types of Define.Character usable unqualified in
 * this file.
 */
using static PelveBex.EvilOfDarkness.Define.Character;

// 길드전 보상 그룹 정보
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class GuildWarReward
	{
	    /// <summary>
	    /// 9 = 7 checked values + 2 plain enums.
	    /// </summary>
	    public const int MemberCount = 9;
		/// <summary>
		/// rewardType keeps one field only, so it is never passed to IsHacking.
		/// </summary>
		eGuildRewardType rewardType_Original;
		public eGuildRewardType rewardType {
			get {
				return rewardType_Original;
			}
			set {
				rewardType_Original = value;
			}
		}
		
		int rewardGeneralCode_Original;
		int rewardGeneralCode_Packing;
		public int rewardGeneralCode {
			get {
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
		
		/// <summary>
		/// stageGeneralCode is a separate checked int; nothing here relates it to rewardGeneralCode
		/// or generalTypeCode.
		/// </summary>
		int stageGeneralCode_Original;
		int stageGeneralCode_Packing;
		public int stageGeneralCode {
			get {
				if ( DataPacking.IsHacking( stageGeneralCode_Original, stageGeneralCode_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return stageGeneralCode_Original;
			}
			set {
				stageGeneralCode_Original = value;
				stageGeneralCode_Packing = DataPacking.Packing( stageGeneralCode_Original );
			}
		}
		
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
		/// requiredClass is an eClass with no packed copy, read without a check.
		/// </summary>
		eClass requiredClass_Original;
		public eClass requiredClass {
			get {
				return requiredClass_Original;
			}
			set {
				requiredClass_Original = value;
			}
		}
		
		/// <summary>
		/// generalTypeCode sits beside the item count range and drop rate, but it is stored
		/// independently of them.
		/// </summary>
		int generalTypeCode_Original;
		int generalTypeCode_Packing;
		public int generalTypeCode {
			get {
				if ( DataPacking.IsHacking( generalTypeCode_Original, generalTypeCode_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return generalTypeCode_Original;
			}
			set {
				generalTypeCode_Original = value;
				generalTypeCode_Packing = DataPacking.Packing( generalTypeCode_Original );
			}
		}
		
		/// <summary>
		/// itemMinCount and itemMaxCount are checked separately; the setters do not enforce min
		/// &lt;= max, so min 5 and max 2 is stored as given.
		/// </summary>
		int itemMinCount_Original;
		int itemMinCount_Packing;
		public int itemMinCount {
			get {
				if ( DataPacking.IsHacking( itemMinCount_Original, itemMinCount_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return itemMinCount_Original;
			}
			set {
				itemMinCount_Original = value;
				itemMinCount_Packing = DataPacking.Packing( itemMinCount_Original );
			}
		}
		
		int itemMaxCount_Original;
		int itemMaxCount_Packing;
		public int itemMaxCount {
			get {
				if ( DataPacking.IsHacking( itemMaxCount_Original, itemMaxCount_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return itemMaxCount_Original;
			}
			set {
				itemMaxCount_Original = value;
				itemMaxCount_Packing = DataPacking.Packing( itemMaxCount_Original );
			}
		}
		
		/// <summary>
		/// dropRate is a float handled by the float overloads of Packing and IsHacking. The class
		/// fixes no scale or range, so any float, including 0 or a negative value, is stored as
		/// given.
		/// </summary>
		float dropRate_Original;
		float dropRate_Packing;
		public float dropRate {
			get {
				if ( DataPacking.IsHacking( dropRate_Original, dropRate_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return dropRate_Original;
			}
			set {
				dropRate_Original = value;
				dropRate_Packing = DataPacking.Packing( dropRate_Original );
			}
		}
	}
}
