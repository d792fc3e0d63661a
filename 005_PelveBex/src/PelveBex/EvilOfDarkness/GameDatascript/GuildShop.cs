// 길드 상점
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// A guild shop row: generalTypeCode, nameTextKey, useTime, equipType and price. Every member
	/// except equipType is a checked int.
	/// </summary>
	[System.Serializable]
	public sealed class GuildShop
	{
	    /// <summary>
	    /// 5, one per property, including equipType.
	    /// </summary>
	    public const int MemberCount = 5;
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
		/// The class attaches no unit to useTime; it is stored and returned as given.
		/// </summary>
		int useTime_Original;
		int useTime_Packing;
		public int useTime {
			get {
				if ( DataPacking.IsHacking( useTime_Original, useTime_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return useTime_Original;
			}
			set {
				useTime_Original = value;
				useTime_Packing = DataPacking.Packing( useTime_Original );
			}
		}
		
		/// <summary>
		/// equipType keeps a single field, so, unlike the int properties, it is never passed to
		/// IsHacking.
		/// </summary>
		eEquipType equipType_Original;
		public eEquipType equipType {
			get {
				return equipType_Original;
			}
			set {
				equipType_Original = value;
			}
		}
		
		/// <summary>
		/// price has no range check, so zero or negative values are stored, packed and checked like
		/// any other int.
		/// </summary>
		int price_Original;
		int price_Packing;
		public int price {
			get {
				if ( DataPacking.IsHacking( price_Original, price_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return price_Original;
			}
			set {
				price_Original = value;
				price_Packing = DataPacking.Packing( price_Original );
			}
		}
	}
}
