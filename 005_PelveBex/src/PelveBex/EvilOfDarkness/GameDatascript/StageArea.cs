/*
 * Holds one area row of a stage: an area key, an owner stage and a course number, all checked; a
 * TableEnum.eInGameMode stage type, not checked; and two lists of integer codes. The ints are
 * paired with DataPacking.Packing copies and verified by DataPacking.IsHacking on each read; the
 * enum and both lists are plain fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	#region StageArea
	[Serializable]
	public sealed class StageArea
	{
		/// <summary>
		/// Equals the six properties declared below, counting each list as one.
		/// </summary>
		public const int MemberCount = 6;
		private int areaGeneralTypeCode_Original;
		public int areaGeneralTypeCode
		{
			get
			{
				if (DataPacking.IsHacking(areaGeneralTypeCode_Original, areaGeneralTypeCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return areaGeneralTypeCode_Original;
			}
			set
			{
				areaGeneralTypeCode_Original = value;
				areaGeneralTypeCode_Packing = DataPacking.Packing(areaGeneralTypeCode_Original);
			}
		}
		private int areaGeneralTypeCode_Packing;

		/// <summary>
		/// Enum with no packed copy, so any value is stored and read without a check.
		/// </summary>
		private TableEnum.eInGameMode stageType_Original;
		public TableEnum.eInGameMode stageType
		{
			get
			{
				return stageType_Original;
			}
			set
			{
				stageType_Original = value;
			}
		}

		/// <summary>
		/// Integer link to a stage row; no lookup or validation happens here, so any value is
		/// stored.
		/// </summary>
		private int ownerStage_Original;
		public int ownerStage
		{
			get
			{
				if (DataPacking.IsHacking(ownerStage_Original, ownerStage_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return ownerStage_Original;
			}
			set
			{
				ownerStage_Original = value;
				ownerStage_Packing = DataPacking.Packing(ownerStage_Original);
			}
		}
		private int ownerStage_Packing;

		private int courseNumber_Original;
		public int courseNumber
		{
			get
			{
				if (DataPacking.IsHacking(courseNumber_Original, courseNumber_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return courseNumber_Original;
			}
			set
			{
				courseNumber_Original = value;
				courseNumber_Packing = DataPacking.Packing(courseNumber_Original);
			}
		}
		private int courseNumber_Packing;

		/// <summary>
		/// There is no initializer, so this is null until assigned; the same instance is returned
		/// on each read, and its elements have no packed copy, so changes to them are never
		/// checked.
		/// </summary>
		private List<int> mapCode_Original;
		public List<int> mapCode
		{
			get
			{
				return mapCode_Original;
			}
			set
			{
				mapCode_Original = value;
			}
		}

		/// <summary>
		/// Works like mapCode: it has no check, starts as null and is handed out by reference.
		/// </summary>
		private List<int> triggerCode_Original;
		public List<int> triggerCode
		{
			get
			{
				return triggerCode_Original;
			}
			set
			{
				triggerCode_Original = value;
			}
		}
	}
	#endregion
}
