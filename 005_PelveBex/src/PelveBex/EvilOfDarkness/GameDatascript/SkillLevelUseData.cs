/*
 * Holds one row of per-level skill data: an integer key plus a list of per-level entries, each
 * with a level, two cool-time floats and a stamina float. Each numeric value is kept twice: the
 * plain value, and a copy made by DataPacking.Packing in the same setter. Each getter first asks
 * DataPacking.IsHacking whether the pair still agrees and calls
 * EodGameManager.Get.HackingQuitApplication when it does not. Values must therefore be written
 * only through the setters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	#region SkillLevelUseData
	//스킬 레벨업 비용 정보 데이터 설정.
	[Serializable]
	public sealed class SkillLevelUseData
	{
		#region [본인 전용 클래스]LevelData
		/// <summary>
		/// One element of levelDataList; all four of its values use the paired-field check, so
		/// reading any of them can lead to the mismatch call.
		/// </summary>
		[Serializable]
		public sealed class LevelData
		{
			private int skillLevel_Original;
			public int skillLevel
			{
				get
				{
					if (DataPacking.IsHacking(skillLevel_Original, skillLevel_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					// If the HackingQuitApplication call returns, the getter falls through and
					// still returns the stored value.
					return skillLevel_Original;
				}
				set
				{
					// The plain value is stored first so that the packed copy is built from
					// exactly what the getter will return; writing skillLevel_Original anywhere
					// else without the next line would put the pair out of step.
					skillLevel_Original = value;
					skillLevel_Packing = DataPacking.Packing(skillLevel_Original);
				}
			}
			private int skillLevel_Packing;

			private float skillCoolTimeMin_Original;
			public float skillCoolTimeMin
			{
				get
				{
					if (DataPacking.IsHacking(skillCoolTimeMin_Original, skillCoolTimeMin_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return skillCoolTimeMin_Original;
				}
				set
				{
					skillCoolTimeMin_Original = value;
					skillCoolTimeMin_Packing = DataPacking.Packing(skillCoolTimeMin_Original);
				}
			}
			private float skillCoolTimeMin_Packing;

			private float skillCoolTime_Original;
			public float skillCoolTime
			{
				get
				{
					if (DataPacking.IsHacking(skillCoolTime_Original, skillCoolTime_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return skillCoolTime_Original;
				}
				set
				{
					skillCoolTime_Original = value;
					skillCoolTime_Packing = DataPacking.Packing(skillCoolTime_Original);
				}
			}
			private float skillCoolTime_Packing;

			private float useStamina_Original;
			public float useStamina
			{
				get
				{
					if (DataPacking.IsHacking(useStamina_Original, useStamina_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return useStamina_Original;
				}
				set
				{
					useStamina_Original = value;
					useStamina_Packing = DataPacking.Packing(useStamina_Original);
				}
			}
			private float useStamina_Packing;
		}
		#endregion
		/// <summary>
		/// Equals the outer key plus the four LevelData values; the list itself is not counted.
		/// </summary>
		public const int MemberCount = 5;
		private int generalTypeCode_Original;
		public int generalTypeCode
		{
			get
			{
				if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return generalTypeCode_Original;
			}
			set
			{
				generalTypeCode_Original = value;
				generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
			}
		}
		private int generalTypeCode_Packing;

		/// <summary>
		/// There is no initializer, so this is null until assigned; the getter returns this same
		/// list instance, and only each entry's own fields are checked.
		/// </summary>
		private List<LevelData> levelDataList_Original;
		public List<LevelData> levelDataList
		{
			get
			{
				return levelDataList_Original;
			}
			set
			{
				levelDataList_Original = value;
			}
		}
	}
	#endregion
}
