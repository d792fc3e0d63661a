/*
 * Describes a rune option group: a long id and a list of Group entries, each giving an option's
 * division, equipment type, adjust type, data type, value range, interval and rate. Numeric
 * properties at both levels keep a packed shadow that the setter refreshes and the getter compares
 * with DataPacking.IsHacking, calling HackingQuitApplication on a mismatch. The list and the enum
 * properties are stored directly and never checked.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[global::System.Serializable]
	public sealed class RuneOptionGroup
	{
		public const int MemberCount = 9;

		/// <summary>
		/// The id is a long, so its shadow is also a long and the long Packing overload is used.
		/// </summary>
		public long runeOptionGroupId
		{
			get
			{
				if (global::DataPacking.IsHacking(runeOptionGroupId_Original, runeOptionGroupId_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return runeOptionGroupId_Original;
			}
			set
			{
				runeOptionGroupId_Original = value;
				runeOptionGroupId_Packing = global::DataPacking.Packing(runeOptionGroupId_Original);
			}
		}

		/// <summary>
		/// Returns the stored list itself, so Add or Remove through this getter changes this
		/// object. Checks happen only when a Group's own properties are read.
		/// </summary>
		public global::System.Collections.Generic.List<global::PelveBex.EvilOfDarkness.GameDatascript.RuneOptionGroup.Group> groupList
		{
			get
			{
				return groupList_Original;
			}
			set
			{
				groupList_Original = value;
			}
		}

		private long runeOptionGroupId_Original;

		private long runeOptionGroupId_Packing;

		/// <summary>
		/// Null until groupList is assigned, so callers that iterate it must handle that case.
		/// </summary>
		private global::System.Collections.Generic.List<global::PelveBex.EvilOfDarkness.GameDatascript.RuneOptionGroup.Group> groupList_Original;

		/// <summary>
		/// One option entry inside a group. Its numeric properties carry their own pairs and
		/// checks.
		/// </summary>
		[global::System.Serializable]
		public sealed class Group
		{
			public int optionDivision
			{
				get
				{
					if (global::DataPacking.IsHacking(optionDivision_Original, optionDivision_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return optionDivision_Original;
				}
				set
				{
					optionDivision_Original = value;
					optionDivision_Packing = global::DataPacking.Packing(optionDivision_Original);
				}
			}

			/// <summary>
			/// Enum with no shadow; read and written directly.
			/// </summary>
			public global::eEquipType equipType
			{
				get
				{
					return equipType_Original;
				}
				set
				{
					equipType_Original = value;
				}
			}

			/// <summary>
			/// optionAdjustType is an int and checked, while optionDataType below is an enum and
			/// not checked.
			/// </summary>
			public int optionAdjustType
			{
				get
				{
					if (global::DataPacking.IsHacking(optionAdjustType_Original, optionAdjustType_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return optionAdjustType_Original;
				}
				set
				{
					optionAdjustType_Original = value;
					optionAdjustType_Packing = global::DataPacking.Packing(optionAdjustType_Original);
				}
			}

			public global::eOptionDataType optionDataType
			{
				get
				{
					return optionDataType_Original;
				}
				set
				{
					optionDataType_Original = value;
				}
			}

			/// <summary>
			/// optionValueMin and optionValueMax are independent checked floats. Nothing here keeps
			/// the minimum at or below the maximum.
			/// </summary>
			public float optionValueMin
			{
				get
				{
					if (global::DataPacking.IsHacking(optionValueMin_Original, optionValueMin_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return optionValueMin_Original;
				}
				set
				{
					optionValueMin_Original = value;
					optionValueMin_Packing = global::DataPacking.Packing(optionValueMin_Original);
				}
			}

			public float optionValueMax
			{
				get
				{
					if (global::DataPacking.IsHacking(optionValueMax_Original, optionValueMax_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return optionValueMax_Original;
				}
				set
				{
					optionValueMax_Original = value;
					optionValueMax_Packing = global::DataPacking.Packing(optionValueMax_Original);
				}
			}

			/// <summary>
			/// interval is a checked float. It is stored as given, and the setter does not check it
			/// against the min and max bounds.
			/// </summary>
			public float interval
			{
				get
				{
					if (global::DataPacking.IsHacking(interval_Original, interval_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return interval_Original;
				}
				set
				{
					interval_Original = value;
					interval_Packing = global::DataPacking.Packing(interval_Original);
				}
			}

			/// <summary>
			/// The last checked property in Group, an int with its own shadow.
			/// </summary>
			public int optionRate
			{
				get
				{
					if (global::DataPacking.IsHacking(optionRate_Original, optionRate_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return optionRate_Original;
				}
				set
				{
					optionRate_Original = value;
					optionRate_Packing = global::DataPacking.Packing(optionRate_Original);
				}
			}

			private int optionDivision_Original;

			private int optionDivision_Packing;

			private global::eEquipType equipType_Original;

			private int optionAdjustType_Original;

			private int optionAdjustType_Packing;

			private global::eOptionDataType optionDataType_Original;

			private float optionValueMin_Original;

			/// <summary>
			/// Float shadows hold the float results of Packing for their values.
			/// </summary>
			private float optionValueMin_Packing;

			private float optionValueMax_Original;

			private float optionValueMax_Packing;

			private float interval_Original;

			private float interval_Packing;

			private int optionRate_Original;

			/// <summary>
			/// The final shadow, paired with optionRate_Original above.
			/// </summary>
			private int optionRate_Packing;
		}
	}
}
