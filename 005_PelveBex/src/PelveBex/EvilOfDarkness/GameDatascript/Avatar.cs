/*
 * Holds one avatar record as a set of properties, most of them integers kept twice: once as the
 * plain value and once as a copy made by DataPacking.Packing. Each integer setter writes both.
 * Each integer getter first asks DataPacking.IsHacking whether the pair still agrees, and calls
 * EodGameManager.Get.HackingQuitApplication with an empty string when it reports a mismatch. It
 * then returns the plain value. The enum and bool properties keep a single field with no check,
 * and fields can be set in any order.
 */
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class Avatar
	{	
		/// <summary>
		/// Equals the number of public properties declared below: ten checked integers, three enums
		/// and one bool.
		/// </summary>
		public const int MemberCount = 14;
		
		/// <summary>
		/// The plain value and its packed copy form a pair; only the avatarIndex setter writes
		/// them, and changing one without recomputing the other makes the getter's comparison
		/// report a mismatch on the next read.
		/// </summary>
		private int        avatarIndex_Original;
		private int     avatarIndex_Packing;
		public  int        avatarIndex
		{
			get
			{
				// The comparison runs on every read rather than once at load, so a change to
				// either field between two reads is seen by the next read's check.
				if (DataPacking.IsHacking(this.avatarIndex_Original, this.avatarIndex_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				// The plain value is returned after the call whatever that call does; the packed
				// copy is only compared, never returned or unpacked.
				return avatarIndex_Original;
			}
			set
			{
				// Order matters: the plain field is written first and the packed copy is computed
				// from it, so once the setter finishes both describe the same number, for example
				// 7 and Packing(7).
				this.avatarIndex_Original = value;
				this.avatarIndex_Packing  = DataPacking.Packing(this.avatarIndex_Original);
			}
		}	
		/// <summary>
		/// Enum properties carry no packed copy, so reading classType, equipType or priceType never
		/// triggers the comparison.
		/// </summary>
		private Define.Character.eClass        classType_Original;
		public  Define.Character.eClass        classType
		{ get { return this.classType_Original; } set { this.classType_Original = value; } }
		private eEquipType        equipType_Original;
		public  eEquipType        equipType
		{ get { return this.equipType_Original; } set { this.equipType_Original = value; } }
		private int        avatarPartsGeneralCode_Original;
		private int     avatarPartsGeneralCode_Packing;
		public  int        avatarPartsGeneralCode
		{
			get
			{
				if (DataPacking.IsHacking(this.avatarPartsGeneralCode_Original, this.avatarPartsGeneralCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return avatarPartsGeneralCode_Original;
			}
			set
			{
				this.avatarPartsGeneralCode_Original = value;
				this.avatarPartsGeneralCode_Packing  = DataPacking.Packing(this.avatarPartsGeneralCode_Original);
			}
		}	
		private int        iconImageCode_Original;
		private int     iconImageCode_Packing;
		public  int        iconImageCode
		{
			get
			{
				if (DataPacking.IsHacking(this.iconImageCode_Original, this.iconImageCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return iconImageCode_Original;
			}
			set
			{
				this.iconImageCode_Original = value;
				this.iconImageCode_Packing  = DataPacking.Packing(this.iconImageCode_Original);
			}
		}	
		/// <summary>
		/// priceType uses the same eEquipType enum as equipType but is a separate field, so the two
		/// can hold different members.
		/// </summary>
		private eEquipType        priceType_Original;
		public  eEquipType        priceType
		{ get { return this.priceType_Original; } set { this.priceType_Original = value; } }
		private int        price_Original;
		private int     price_Packing;
		/// <summary>
		/// price goes through the same check as the other integers, so each read of it costs one
		/// IsHacking call and possibly a HackingQuitApplication call.
		/// </summary>
		public  int        price
		{
			get
			{
				if (DataPacking.IsHacking(this.price_Original, this.price_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return price_Original;
			}
			set
			{
				this.price_Original = value;
				this.price_Packing  = DataPacking.Packing(this.price_Original);
			}
		}	
		private int        nameTextKey_Original;
		private int     nameTextKey_Packing;
		public  int        nameTextKey
		{
			get
			{
				if (DataPacking.IsHacking(this.nameTextKey_Original, this.nameTextKey_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return nameTextKey_Original;
			}
			set
			{
				this.nameTextKey_Original = value;
				this.nameTextKey_Packing  = DataPacking.Packing(this.nameTextKey_Original);
			}
		}	
		/// <summary>
		/// isShopShow is a plain bool with no packed copy and no check.
		/// </summary>
		private bool        isShopShow_Original;
		public  bool        isShopShow
		{ get { return this.isShopShow_Original; } set { this.isShopShow_Original = value; } }
		private int        avatarUpgradeGroupId_Original;
		private int     avatarUpgradeGroupId_Packing;
		public  int        avatarUpgradeGroupId
		{
			get
			{
				if (DataPacking.IsHacking(this.avatarUpgradeGroupId_Original, this.avatarUpgradeGroupId_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return avatarUpgradeGroupId_Original;
			}
			set
			{
				this.avatarUpgradeGroupId_Original = value;
				this.avatarUpgradeGroupId_Packing  = DataPacking.Packing(this.avatarUpgradeGroupId_Original);
			}
		}	
		private int        avatarUpgradeLevel_Original;
		private int     avatarUpgradeLevel_Packing;
		public  int        avatarUpgradeLevel
		{
			get
			{
				if (DataPacking.IsHacking(this.avatarUpgradeLevel_Original, this.avatarUpgradeLevel_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return avatarUpgradeLevel_Original;
			}
			set
			{
				this.avatarUpgradeLevel_Original = value;
				this.avatarUpgradeLevel_Packing  = DataPacking.Packing(this.avatarUpgradeLevel_Original);
			}
		}	
		private int        avatarLevelLimit_Original;
		private int     avatarLevelLimit_Packing;
		/// <summary>
		/// Like every integer property here, avatarLevelLimit applies no range: zero and negative
		/// values are stored and packed exactly as given.
		/// </summary>
		public  int        avatarLevelLimit
		{
			get
			{
				if (DataPacking.IsHacking(this.avatarLevelLimit_Original, this.avatarLevelLimit_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return avatarLevelLimit_Original;
			}
			set
			{
				this.avatarLevelLimit_Original = value;
				this.avatarLevelLimit_Packing  = DataPacking.Packing(this.avatarLevelLimit_Original);
			}
		}	
		private int        avatarOptionDivision_Original;
		private int     avatarOptionDivision_Packing;
		public  int        avatarOptionDivision
		{
			get
			{
				if (DataPacking.IsHacking(this.avatarOptionDivision_Original, this.avatarOptionDivision_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return avatarOptionDivision_Original;
			}
			set
			{
				this.avatarOptionDivision_Original = value;
				this.avatarOptionDivision_Packing  = DataPacking.Packing(this.avatarOptionDivision_Original);
			}
		}	
		private int        avatarOptionAbility_Original;
		private int     avatarOptionAbility_Packing;
		/// <summary>
		/// The last checked integer follows the same setter order as the rest: plain value first,
		/// then its packed copy.
		/// </summary>
		public  int        avatarOptionAbility
		{
			get
			{
				if (DataPacking.IsHacking(this.avatarOptionAbility_Original, this.avatarOptionAbility_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return avatarOptionAbility_Original;
			}
			set
			{
				this.avatarOptionAbility_Original = value;
				this.avatarOptionAbility_Packing  = DataPacking.Packing(this.avatarOptionAbility_Original);
			}
		}	
}
}
