/*
 * Groups the avatar pieces that make up one set for a class: a set index, a set number, the class,
 * four avatar indices for head, body, special and weapon, and a shop flag. The six integers use
 * paired plain and packed fields, with a DataPacking.IsHacking check on every read. classType and
 * isShopShow are single fields that are read without any check.
 */
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class AvatarSet
	{	
		/// <summary>
		/// Counts all eight public properties, checked or not.
		/// </summary>
		public const int MemberCount = 8;
		
		private int        avatarSetIndex_Original;
		private int     avatarSetIndex_Packing;
		public  int        avatarSetIndex
		{
			get
			{
				if (DataPacking.IsHacking(this.avatarSetIndex_Original, this.avatarSetIndex_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return avatarSetIndex_Original;
			}
			set
			{
				this.avatarSetIndex_Original = value;
				this.avatarSetIndex_Packing  = DataPacking.Packing(this.avatarSetIndex_Original);
			}
		}	
		/// <summary>
		/// setNumber is kept separately from avatarSetIndex; nothing here ties one to the other or
		/// prevents duplicates across records.
		/// </summary>
		private int        setNumber_Original;
		private int     setNumber_Packing;
		public  int        setNumber
		{
			get
			{
				if (DataPacking.IsHacking(this.setNumber_Original, this.setNumber_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return setNumber_Original;
			}
			set
			{
				this.setNumber_Original = value;
				this.setNumber_Packing  = DataPacking.Packing(this.setNumber_Original);
			}
		}	
		private Define.Character.eClass        classType_Original;
		public  Define.Character.eClass        classType
		{ get { return this.classType_Original; } set { this.classType_Original = value; } }
		/// <summary>
		/// The four slot indices are independent integers; this class does not check that they name
		/// existing Avatar records or that those records share this set's classType.
		/// </summary>
		private int        avatarIndexHead_Original;
		private int     avatarIndexHead_Packing;
		public  int        avatarIndexHead
		{
			get
			{
				if (DataPacking.IsHacking(this.avatarIndexHead_Original, this.avatarIndexHead_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return avatarIndexHead_Original;
			}
			set
			{
				this.avatarIndexHead_Original = value;
				this.avatarIndexHead_Packing  = DataPacking.Packing(this.avatarIndexHead_Original);
			}
		}	
		private int        avatarIndexBody_Original;
		private int     avatarIndexBody_Packing;
		public  int        avatarIndexBody
		{
			get
			{
				if (DataPacking.IsHacking(this.avatarIndexBody_Original, this.avatarIndexBody_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return avatarIndexBody_Original;
			}
			set
			{
				this.avatarIndexBody_Original = value;
				this.avatarIndexBody_Packing  = DataPacking.Packing(this.avatarIndexBody_Original);
			}
		}	
		private int        avatarIndexSpecial_Original;
		private int     avatarIndexSpecial_Packing;
		public  int        avatarIndexSpecial
		{
			get
			{
				if (DataPacking.IsHacking(this.avatarIndexSpecial_Original, this.avatarIndexSpecial_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return avatarIndexSpecial_Original;
			}
			set
			{
				this.avatarIndexSpecial_Original = value;
				this.avatarIndexSpecial_Packing  = DataPacking.Packing(this.avatarIndexSpecial_Original);
			}
		}	
		private int        avatarIndexWeapon_Original;
		private int     avatarIndexWeapon_Packing;
		/// <summary>
		/// avatarIndexWeapon is the last slot index, checked on read like the other three.
		/// </summary>
		public  int        avatarIndexWeapon
		{
			get
			{
				if (DataPacking.IsHacking(this.avatarIndexWeapon_Original, this.avatarIndexWeapon_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}

				return avatarIndexWeapon_Original;
			}
			set
			{
				this.avatarIndexWeapon_Original = value;
				this.avatarIndexWeapon_Packing  = DataPacking.Packing(this.avatarIndexWeapon_Original);
			}
		}	
		/// <summary>
		/// This flag is separate from the isShopShow of each Avatar the set lists, so the two can
		/// disagree.
		/// </summary>
		private bool        isShopShow_Original;
		public  bool        isShopShow
		{ get { return this.isShopShow_Original; } set { this.isShopShow_Original = value; } }
}
}
