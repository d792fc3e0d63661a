// 길드마크
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// A guild mark row: checked int generalTypeCode and iconImageCode plus an eGuildMarkType
	/// value.
	/// </summary>
	[System.Serializable]
	public sealed class GuildMark
	{
	    /// <summary>
	    /// 3, one per property, counting the unchecked enum.
	    /// </summary>
	    public const int MemberCount = 3;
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
		
		/// <summary>
		/// The enum has only a plain backing field, with no packed copy, so its getter never calls
		/// IsHacking.
		/// </summary>
		eGuildMarkType guildMarkType_Original;
		public eGuildMarkType guildMarkType {
			get {
				return guildMarkType_Original;
			}
			set {
				guildMarkType_Original = value;
			}
		}
	}
}
