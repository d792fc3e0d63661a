/*
 * Holds one row of skill level-up data keyed by skillCode, with a list of SkillCode entries that
 * each carry a text key, a level and a set of int, float and long values. Most numeric values are
 * stored as a plain field plus a DataPacking.Packing copy, and both are written together in the
 * setter. Each getter of such a value calls DataPacking.IsHacking on the pair, and on a mismatch
 * calls EodGameManager.Get.HackingQuitApplication before it returns. The string property, the two
 * bool properties and the list are plain pass-through fields with no such check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



namespace PelveBex.EvilOfDarkness.GameDatascript
{
	#region SkillLevelup
	//스킬 레벨업 정보 설정 데이터
	[Serializable]
	public sealed class SkillLevelup
	{
		#region [본인 전용 클래스]SkillCode
		/// <summary>
		/// One element of skillCodeList; nothing here stops two entries from sharing the same
		/// keyName and skillLevel, and the list keeps both.
		/// </summary>
		[Serializable]
		public sealed class SkillCode
		{
			/// <summary>
			/// Plain string with no paired copy, so null or any other value is stored and returned
			/// as given, without a check.
			/// </summary>
			private string keyName_Original;
			public string keyName
			{
				get
				{
					return keyName_Original;
				}
				set
				{
					keyName_Original = value;
				}
			}

			private int skillLevel_Original;
			public int skillLevel
			{
				get
				{
					// The pair check runs on every read, so code that reads these properties in a
					// loop makes one IsHacking call per access.
					if (DataPacking.IsHacking(skillLevel_Original, skillLevel_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return skillLevel_Original;
				}
				set
				{
					// Both fields are written on every set, and the packed copy always comes from
					// the new value, so the next read finds a matching pair.
					skillLevel_Original = value;
					skillLevel_Packing = DataPacking.Packing(skillLevel_Original);
				}
			}
			private int skillLevel_Packing;

			/// <summary>
			/// A float value, packed and checked the same way as the integer properties.
			/// </summary>
			private float hitStateDuration_Original;
			public float hitStateDuration
			{
				get
				{
					if (DataPacking.IsHacking(hitStateDuration_Original, hitStateDuration_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return hitStateDuration_Original;
				}
				set
				{
					hitStateDuration_Original = value;
					hitStateDuration_Packing = DataPacking.Packing(hitStateDuration_Original);
				}
			}
			private float hitStateDuration_Packing;

			private int needSkillPointType_Original;
			public int needSkillPointType
			{
				get
				{
					if (DataPacking.IsHacking(needSkillPointType_Original, needSkillPointType_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return needSkillPointType_Original;
				}
				set
				{
					needSkillPointType_Original = value;
					needSkillPointType_Packing = DataPacking.Packing(needSkillPointType_Original);
				}
			}
			private int needSkillPointType_Packing;

			private int needSkillPoint_Original;
			public int needSkillPoint
			{
				get
				{
					if (DataPacking.IsHacking(needSkillPoint_Original, needSkillPoint_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return needSkillPoint_Original;
				}
				set
				{
					needSkillPoint_Original = value;
					needSkillPoint_Packing = DataPacking.Packing(needSkillPoint_Original);
				}
			}
			private int needSkillPoint_Packing;

			/// <summary>
			/// Bool stored without a packed copy, so it is read with no check.
			/// </summary>
			private bool rootinFormula_Original;
			public bool rootinFormula
			{
				get
				{
					return rootinFormula_Original;
				}
				set
				{
					rootinFormula_Original = value;
				}
			}

			/// <summary>
			/// skDmgPercent and skDmgDisplay are separate stored values; setting one never changes
			/// the other.
			/// </summary>
			private int skDmgPercent_Original;
			public int skDmgPercent
			{
				get
				{
					if (DataPacking.IsHacking(skDmgPercent_Original, skDmgPercent_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return skDmgPercent_Original;
				}
				set
				{
					skDmgPercent_Original = value;
					skDmgPercent_Packing = DataPacking.Packing(skDmgPercent_Original);
				}
			}
			private int skDmgPercent_Packing;

			private int skDmgDisplay_Original;
			public int skDmgDisplay
			{
				get
				{
					if (DataPacking.IsHacking(skDmgDisplay_Original, skDmgDisplay_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return skDmgDisplay_Original;
				}
				set
				{
					skDmgDisplay_Original = value;
					skDmgDisplay_Packing = DataPacking.Packing(skDmgDisplay_Original);
				}
			}
			private int skDmgDisplay_Packing;

			private int staminaAbs_Original;
			public int staminaAbs
			{
				get
				{
					if (DataPacking.IsHacking(staminaAbs_Original, staminaAbs_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return staminaAbs_Original;
				}
				set
				{
					staminaAbs_Original = value;
					staminaAbs_Packing = DataPacking.Packing(staminaAbs_Original);
				}
			}
			private int staminaAbs_Packing;

			/// <summary>
			/// Like rootinFormula, an unpaired bool that is read without a check.
			/// </summary>
			private bool useCoolTime_Original;
			public bool useCoolTime
			{
				get
				{
					return useCoolTime_Original;
				}
				set
				{
					useCoolTime_Original = value;
				}
			}

			private int recognitionRange_Original;
			public int recognitionRange
			{
				get
				{
					if (DataPacking.IsHacking(recognitionRange_Original, recognitionRange_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return recognitionRange_Original;
				}
				set
				{
					recognitionRange_Original = value;
					recognitionRange_Packing = DataPacking.Packing(recognitionRange_Original);
				}
			}
			private int recognitionRange_Packing;

			private int range_Original;
			public int range
			{
				get
				{
					if (DataPacking.IsHacking(range_Original, range_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return range_Original;
				}
				set
				{
					range_Original = value;
					range_Packing = DataPacking.Packing(range_Original);
				}
			}
			private int range_Packing;

			private int aggroValue_Original;
			public int aggroValue
			{
				get
				{
					if (DataPacking.IsHacking(aggroValue_Original, aggroValue_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return aggroValue_Original;
				}
				set
				{
					aggroValue_Original = value;
					aggroValue_Packing = DataPacking.Packing(aggroValue_Original);
				}
			}
			private int aggroValue_Packing;

			private int optionGroupRatio_Original;
			public int optionGroupRatio
			{
				get
				{
					if (DataPacking.IsHacking(optionGroupRatio_Original, optionGroupRatio_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return optionGroupRatio_Original;
				}
				set
				{
					optionGroupRatio_Original = value;
					optionGroupRatio_Packing = DataPacking.Packing(optionGroupRatio_Original);
				}
			}
			private int optionGroupRatio_Packing;

			/// <summary>
			/// The only long in the class; its packed field is declared long as well, matching the
			/// type that is passed to Packing.
			/// </summary>
			private long optionGroupId_Original;
			public long optionGroupId
			{
				get
				{
					if (DataPacking.IsHacking(optionGroupId_Original, optionGroupId_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return optionGroupId_Original;
				}
				set
				{
					optionGroupId_Original = value;
					optionGroupId_Packing = DataPacking.Packing(optionGroupId_Original);
				}
			}
			private long optionGroupId_Packing;
		}
		#endregion
		/// <summary>
		/// Counts skillCode plus the fifteen SkillCode values; skillCodeList itself is not counted.
		/// </summary>
		public const int MemberCount = 16;
		/// <summary>
		/// Row key; its getter runs the same pair check as the nested values.
		/// </summary>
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
		/// There is no initializer, so this is null until assigned; the getter hands out the same
		/// instance, so adding or removing entries through it changes this row directly.
		/// </summary>
		private List<SkillCode> skillCodeList_Original;
		public List<SkillCode> skillCodeList
		{
			get
			{
				return skillCodeList_Original;
			}
			set
			{
				skillCodeList_Original = value;
			}
		}
	}
	#endregion
}
