// 길드 스킬
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// A guild skill row. Six members are checked ints: generalTypeCode, skillEnchant,
	/// recommendGuildLevel, useGuildlSkillPoint, optionCode and iconImageCode. optionValue is a
	/// checked float, and dataType is an eOptionDataType stored plain.
	/// </summary>
	[System.Serializable]
	public sealed class GuildSkill
	{
	    /// <summary>
	    /// 8, one per property: six ints, one float and the unchecked dataType.
	    /// </summary>
	    public const int MemberCount = 8;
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
		
		int skillEnchant_Original;
		int skillEnchant_Packing;
		/// <summary>
		/// skillEnchant is stored as given; nothing here limits its range.
		/// </summary>
		public int skillEnchant {
			get {
				if ( DataPacking.IsHacking( skillEnchant_Original, skillEnchant_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return skillEnchant_Original;
			}
			set {
				skillEnchant_Original = value;
				skillEnchant_Packing = DataPacking.Packing( skillEnchant_Original );
			}
		}
		
		/// <summary>
		/// recommendGuildLevel is only stored; this class does not compare it with any guild's
		/// level.
		/// </summary>
		int recommendGuildLevel_Original;
		int recommendGuildLevel_Packing;
		public int recommendGuildLevel {
			get {
				if ( DataPacking.IsHacking( recommendGuildLevel_Original, recommendGuildLevel_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return recommendGuildLevel_Original;
			}
			set {
				recommendGuildLevel_Original = value;
				recommendGuildLevel_Packing = DataPacking.Packing( recommendGuildLevel_Original );
			}
		}
		
		int useGuildlSkillPoint_Original;
		int useGuildlSkillPoint_Packing;
		/// <summary>
		/// The point cost is packed and checked like the other ints; a negative cost would be kept
		/// as given.
		/// </summary>
		public int useGuildlSkillPoint {
			get {
				if ( DataPacking.IsHacking( useGuildlSkillPoint_Original, useGuildlSkillPoint_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return useGuildlSkillPoint_Original;
			}
			set {
				useGuildlSkillPoint_Original = value;
				useGuildlSkillPoint_Packing = DataPacking.Packing( useGuildlSkillPoint_Original );
			}
		}
		
		/// <summary>
		/// optionCode, dataType and optionValue sit together, but this class does not read
		/// optionValue through dataType; it only stores all three.
		/// </summary>
		int optionCode_Original;
		int optionCode_Packing;
		public int optionCode {
			get {
				if ( DataPacking.IsHacking( optionCode_Original, optionCode_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return optionCode_Original;
			}
			set {
				optionCode_Original = value;
				optionCode_Packing = DataPacking.Packing( optionCode_Original );
			}
		}
		
		/// <summary>
		/// dataType has no packed copy, so it is the one member of the option triple read without a
		/// check.
		/// </summary>
		eOptionDataType dataType_Original;
		public eOptionDataType dataType {
			get {
				return dataType_Original;
			}
			set {
				dataType_Original = value;
			}
		}
		
		/// <summary>
		/// This pair uses the float overloads of DataPacking.Packing and IsHacking, so the packed
		/// copy is itself a float.
		/// </summary>
		float optionValue_Original;
		float optionValue_Packing;
		public float optionValue {
			get {
				if ( DataPacking.IsHacking( optionValue_Original, optionValue_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return optionValue_Original;
			}
			set {
				optionValue_Original = value;
				optionValue_Packing = DataPacking.Packing( optionValue_Original );
			}
		}
		
		int iconImageCode_Original;
		int iconImageCode_Packing;
		/// <summary>
		/// iconImageCode is checked like the other ints and is the last of the eight members.
		/// </summary>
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
