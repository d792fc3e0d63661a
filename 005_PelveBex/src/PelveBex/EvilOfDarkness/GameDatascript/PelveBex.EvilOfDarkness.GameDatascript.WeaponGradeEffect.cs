/*
 * Maps a class type to a list of grade effect entries, each giving an enhance level range and a
 * resource path. Int properties at both levels keep a DataPacking.Packing twin that
 * DataPacking.IsHacking checks on each read. resourcePath and typeList are stored once without a
 * twin.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class WeaponGradeEffect
	{
		[Serializable]
		public sealed class Type
		{
			/// <summary>
			/// Min and max are separate checked values; nothing here orders them or tests whether a
			/// given level falls between them.
			/// </summary>
			private int enhanceLevelMin_Original;

			private int enhanceLevelMin_Packing;

			private int enhanceLevelMax_Original;

			private int enhanceLevelMax_Packing;

			private string resourcePath_Original;

			public int enhanceLevelMin
			{
				get
				{
					if (DataPacking.IsHacking(enhanceLevelMin_Original, enhanceLevelMin_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return enhanceLevelMin_Original;
				}
				set
				{
					enhanceLevelMin_Original = value;
					enhanceLevelMin_Packing = DataPacking.Packing(enhanceLevelMin_Original);
				}
			}

			public int enhanceLevelMax
			{
				get
				{
					if (DataPacking.IsHacking(enhanceLevelMax_Original, enhanceLevelMax_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return enhanceLevelMax_Original;
				}
				set
				{
					enhanceLevelMax_Original = value;
					enhanceLevelMax_Packing = DataPacking.Packing(enhanceLevelMax_Original);
				}
			}

			public string resourcePath
			{
				get
				{
					return resourcePath_Original;
				}
				set
				{
					resourcePath_Original = value;
				}
			}
		}

		/// <summary>
		/// Four is classType plus the three properties of Type.
		/// </summary>
		public const int MemberCount = 4;

		private int classType_Original;

		private int classType_Packing;

		/// <summary>
		/// Null until set. The getter returns this same List, so edits made through it change this
		/// object, and entries inside are reached without any check on the list itself.
		/// </summary>
		private List<Type> typeList_Original;

		public int classType
		{
			get
			{
				if (DataPacking.IsHacking(classType_Original, classType_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return classType_Original;
			}
			set
			{
				classType_Original = value;
				classType_Packing = DataPacking.Packing(classType_Original);
			}
		}

		public List<Type> typeList
		{
			get
			{
				return typeList_Original;
			}
			set
			{
				typeList_Original = value;
			}
		}
	}
}
