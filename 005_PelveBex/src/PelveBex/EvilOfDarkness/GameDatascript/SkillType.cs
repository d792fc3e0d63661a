/*
 * Describes one skill-type row: an integer skill code and level limit, both checked, plus a
 * skill-type enum and a required class, neither checked. The integer fields are paired with
 * DataPacking.Packing copies and verified by DataPacking.IsHacking on each read; the enum fields
 * are plain storage.
 */
using System;
using UnityEngine;
using static PelveBex.EvilOfDarkness.Define.Character;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	#region SkillType
	//스킬 타입 데이터
	[Serializable]
	public sealed class SkillType
	{
		/// <summary>
		/// Matches the four properties declared below.
		/// </summary>
		public const int MemberCount = 4;
		private int skillCode_Original;
		public int skillCode
		{
			get
			{
				if (DataPacking.IsHacking(skillCode_Original, skillCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return skillCode_Original;
			}
			set
			{
				skillCode_Original = value;
				skillCode_Packing = DataPacking.Packing(skillCode_Original);
			}
		}
		private int skillCode_Packing;

		/// <summary>
		/// Enum fields have no packed copy, so any value, including one outside the defined
		/// members, is stored and returned unchanged.
		/// </summary>
		private TableEnum.eSkillType skillType_Original;
		public TableEnum.eSkillType skillType
		{
			get
			{
				return skillType_Original;
			}
			set
			{
				skillType_Original = value;
			}
		}

		private eClass requiredClass_Original;
		public eClass requiredClass
		{
			get
			{
				return requiredClass_Original;
			}
			set
			{
				requiredClass_Original = value;
			}
		}

		private int skillLevelLimit_Original;
		public int skillLevelLimit
		{
			get
			{
				if (DataPacking.IsHacking(skillLevelLimit_Original, skillLevelLimit_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return skillLevelLimit_Original;
			}
			set
			{
				skillLevelLimit_Original = value;
				skillLevelLimit_Packing = DataPacking.Packing(skillLevelLimit_Original);
			}
		}
		private int skillLevelLimit_Packing;
	}
	#endregion
}
