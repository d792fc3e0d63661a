/*
 * Describes one avatar enchant step as twelve properties, every one backed by a plain field plus a
 * second copy from DataPacking.Packing. Setters write the plain value and then its packed copy.
 * Getters compare the pair with DataPacking.IsHacking, call
 * EodGameManager.Get.HackingQuitApplication with an empty string when a mismatch is reported, and
 * return the plain value. Unlike the other avatar records here, it has no enum or bool members,
 * and enchantSuccessRatio is a float pair rather than an int pair. No property checks ranges or
 * relations between fields.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class AvatarEnchantType
	{	
		/// <summary>
		/// Matches the twelve public properties below, all of them checked on read.
		/// </summary>
		public const int MemberCount = 12;
		
		private int        avatarEnchantIndex_Original;
		/// <summary>
		/// Packed copy compared against avatarEnchantIndex_Original; it is only assigned in the
		/// setter, right after the plain value.
		/// </summary>
		private int     avatarEnchantIndex_Packing;
		public  int        avatarEnchantIndex
		{
			get
			{
				if (DataPacking.IsHacking(this.avatarEnchantIndex_Original, this.avatarEnchantIndex_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return avatarEnchantIndex_Original;
			}
			set
			{
				this.avatarEnchantIndex_Original = value;
				this.avatarEnchantIndex_Packing  = DataPacking.Packing(this.avatarEnchantIndex_Original);
			}
		}	
		private int        avatarEnchantType_Original;
		private int     avatarEnchantType_Packing;
		/// <summary>
		/// avatarEnchantType is a plain int here, not an enum, and appears again as an int in
		/// AvatarUpgrade.Unit.
		/// </summary>
		public  int        avatarEnchantType
		{
			get
			{
				if (DataPacking.IsHacking(this.avatarEnchantType_Original, this.avatarEnchantType_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return avatarEnchantType_Original;
			}
			set
			{
				this.avatarEnchantType_Original = value;
				this.avatarEnchantType_Packing  = DataPacking.Packing(this.avatarEnchantType_Original);
			}
		}	
		private int        currentEnchantLevel_Original;
		private int     currentEnchantLevel_Packing;
		/// <summary>
		/// currentEnchantLevel and nextEnchantLevel are stored independently; nothing requires next
		/// to exceed current, so a record holding 3 and 3 is kept as is.
		/// </summary>
		public  int        currentEnchantLevel
		{
			get
			{
				if (DataPacking.IsHacking(this.currentEnchantLevel_Original, this.currentEnchantLevel_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return currentEnchantLevel_Original;
			}
			set
			{
				this.currentEnchantLevel_Original = value;
				this.currentEnchantLevel_Packing  = DataPacking.Packing(this.currentEnchantLevel_Original);
			}
		}	
		private int        nextEnchantLevel_Original;
		private int     nextEnchantLevel_Packing;
		public  int        nextEnchantLevel
		{
			get
			{
				if (DataPacking.IsHacking(this.nextEnchantLevel_Original, this.nextEnchantLevel_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return nextEnchantLevel_Original;
			}
			set
			{
				this.nextEnchantLevel_Original = value;
				this.nextEnchantLevel_Packing  = DataPacking.Packing(this.nextEnchantLevel_Original);
			}
		}	
		private float        enchantSuccessRatio_Original;
		/// <summary>
		/// The packed copy of the ratio is a float, so the float forms of DataPacking.Packing and
		/// DataPacking.IsHacking are called here.
		/// </summary>
		private float     enchantSuccessRatio_Packing;
		public  float        enchantSuccessRatio
		{
			get
			{
				// Whether two floats count as agreeing is decided inside DataPacking.IsHacking;
				// the value compared is exactly the float the setter last received.
				if (DataPacking.IsHacking(this.enchantSuccessRatio_Original, this.enchantSuccessRatio_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return enchantSuccessRatio_Original;
			}
			set
			{
				// Nothing clamps the ratio, so values such as 1.5 or -0.2 are stored and packed
				// unchanged.
				this.enchantSuccessRatio_Original = value;
				this.enchantSuccessRatio_Packing  = DataPacking.Packing(this.enchantSuccessRatio_Original);
			}
		}	
		private int        materialNeedsCount_Original;
		private int     materialNeedsCount_Packing;
		/// <summary>
		/// materialNeedsCount accepts zero and negative numbers as given.
		/// </summary>
		public  int        materialNeedsCount
		{
			get
			{
				if (DataPacking.IsHacking(this.materialNeedsCount_Original, this.materialNeedsCount_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return materialNeedsCount_Original;
			}
			set
			{
				this.materialNeedsCount_Original = value;
				this.materialNeedsCount_Packing  = DataPacking.Packing(this.materialNeedsCount_Original);
			}
		}	
		private int        successEnchantMin_Original;
		private int     successEnchantMin_Packing;
		/// <summary>
		/// successEnchantMin and successEnchantMax are separate checked values, and their order is
		/// not enforced: a record with min 5 and max 2 is stored unchanged.
		/// </summary>
		public  int        successEnchantMin
		{
			get
			{
				if (DataPacking.IsHacking(this.successEnchantMin_Original, this.successEnchantMin_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return successEnchantMin_Original;
			}
			set
			{
				this.successEnchantMin_Original = value;
				this.successEnchantMin_Packing  = DataPacking.Packing(this.successEnchantMin_Original);
			}
		}	
		private int        successEnchantMax_Original;
		private int     successEnchantMax_Packing;
		public  int        successEnchantMax
		{
			get
			{
				if (DataPacking.IsHacking(this.successEnchantMax_Original, this.successEnchantMax_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return successEnchantMax_Original;
			}
			set
			{
				this.successEnchantMax_Original = value;
				this.successEnchantMax_Packing  = DataPacking.Packing(this.successEnchantMax_Original);
			}
		}	
		private int        avatarWeaponAbility_Original;
		private int     avatarWeaponAbility_Packing;
		/// <summary>
		/// Each of the four ability properties runs its own comparison, so reading all four costs
		/// four IsHacking calls.
		/// </summary>
		public  int        avatarWeaponAbility
		{
			get
			{
				if (DataPacking.IsHacking(this.avatarWeaponAbility_Original, this.avatarWeaponAbility_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return avatarWeaponAbility_Original;
			}
			set
			{
				this.avatarWeaponAbility_Original = value;
				this.avatarWeaponAbility_Packing  = DataPacking.Packing(this.avatarWeaponAbility_Original);
			}
		}	
		private int        avatarHelmAbility_Original;
		private int     avatarHelmAbility_Packing;
		public  int        avatarHelmAbility
		{
			get
			{
				if (DataPacking.IsHacking(this.avatarHelmAbility_Original, this.avatarHelmAbility_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return avatarHelmAbility_Original;
			}
			set
			{
				this.avatarHelmAbility_Original = value;
				this.avatarHelmAbility_Packing  = DataPacking.Packing(this.avatarHelmAbility_Original);
			}
		}	
		private int        avatarAmorAbility_Original;
		private int     avatarAmorAbility_Packing;
		public  int        avatarAmorAbility
		{
			get
			{
				if (DataPacking.IsHacking(this.avatarAmorAbility_Original, this.avatarAmorAbility_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return avatarAmorAbility_Original;
			}
			set
			{
				this.avatarAmorAbility_Original = value;
				this.avatarAmorAbility_Packing  = DataPacking.Packing(this.avatarAmorAbility_Original);
			}
		}	
		private int        avatarSpecialAbility_Original;
		private int     avatarSpecialAbility_Packing;
		/// <summary>
		/// avatarSpecialAbility follows the same pattern as the other three abilities, with no link
		/// between its value and theirs.
		/// </summary>
		public  int        avatarSpecialAbility
		{
			get
			{
				if (DataPacking.IsHacking(this.avatarSpecialAbility_Original, this.avatarSpecialAbility_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return avatarSpecialAbility_Original;
			}
			set
			{
				this.avatarSpecialAbility_Original = value;
				this.avatarSpecialAbility_Packing  = DataPacking.Packing(this.avatarSpecialAbility_Original);
			}
		}	
}
}
