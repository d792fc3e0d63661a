/*
 * Holds the upgrade options for one avatarUpgradeGroupId, the same kind of id an Avatar record
 * carries, as a list of Unit entries. The group id and every Unit integer use paired plain and
 * packed fields, checked by DataPacking.IsHacking on each read. The list itself is a single field
 * with no check.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class AvatarUpgrade
	{	
		/// <summary>
		/// Five counts the group id plus the four Unit properties; the unitList property itself is
		/// not included.
		/// </summary>
		public const int MemberCount = 5;
		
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
		/// <summary>
		/// Null until assigned; the getter returns the same List instance, so callers that add,
		/// remove or reorder units change this record directly, and no packed copy guards the list.
		/// </summary>
		private List <Unit>        unitList_Original;
		public  List <Unit>        unitList
		{ get { return this.unitList_Original; } set { this.unitList_Original = value; } }
		
		[System.Serializable]
		public sealed class Unit
		{	
			
			
			private int        textAvatarButton_Original;
			private int     textAvatarButton_Packing;
			public  int        textAvatarButton
			{
				get
				{
					if (DataPacking.IsHacking(this.textAvatarButton_Original, this.textAvatarButton_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}

					return textAvatarButton_Original;
				}
				set
				{
					this.textAvatarButton_Original = value;
					this.textAvatarButton_Packing  = DataPacking.Packing(this.textAvatarButton_Original);
				}
			}	
			private int        avatarEnchantType_Original;
			private int     avatarEnchantType_Packing;
			/// <summary>
			/// avatarEnchantType is stored as an int here too, matching the int property of the
			/// same name in AvatarEnchantType.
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
			private int        materialItemCode1_Original;
			private int     materialItemCode1_Packing;
			public  int        materialItemCode1
			{
				get
				{
					if (DataPacking.IsHacking(this.materialItemCode1_Original, this.materialItemCode1_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}

					return materialItemCode1_Original;
				}
				set
				{
					this.materialItemCode1_Original = value;
					this.materialItemCode1_Packing  = DataPacking.Packing(this.materialItemCode1_Original);
				}
			}	
			private int        materialWeight_Original;
			private int     materialWeight_Packing;
			/// <summary>
			/// Each unit stores a single material item code with one weight; zero or negative
			/// weights are kept unchanged.
			/// </summary>
			public  int        materialWeight
			{
				get
				{
					if (DataPacking.IsHacking(this.materialWeight_Original, this.materialWeight_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}

					return materialWeight_Original;
				}
				set
				{
					this.materialWeight_Original = value;
					this.materialWeight_Packing  = DataPacking.Packing(this.materialWeight_Original);
				}
			}	
	}
}
}
