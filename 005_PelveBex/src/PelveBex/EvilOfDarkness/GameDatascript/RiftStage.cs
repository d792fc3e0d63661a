/*
 * Holds one row of rift stage settings: combat ratios, rewards, entry costs, monster and text
 * keys, all read and written through properties. Each property whose value can change game results
 * keeps two private copies: the value itself and the result of DataPacking.Packing on it, which
 * the setter refreshes together. On every read, DataPacking.IsHacking compares the pair, and a
 * failed comparison calls EodGameManager.Get.HackingQuitApplication before the value is returned.
 * The single bool property, entryLimitType, has no second copy and is never checked. Each value
 * must go in through its setter for its pair to be filled.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[global::System.Serializable]
	public sealed class RiftStage
	{
		/// <summary>
		/// Equals the count of public properties declared below (30). Nothing computes it, so
		/// adding or removing a property means editing this number by hand.
		/// </summary>
		public const int MemberCount = 30;

		/// <summary>
		/// Sets the pattern every checked property in this document follows: a stored value plus
		/// its packed shadow, checked on read and rebuilt on write.
		/// </summary>
		public int generalTypeCode
		{
			get
			{
				// IsHacking receives both copies, so each read costs one packing comparison. A hot
				// loop reading many fields pays that cost once per field per access.
				if (global::DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				// The stored value is returned, never the packed one. If HackingQuitApplication
				// returns to the caller, execution still reaches this line with the unchanged
				// value.
				return generalTypeCode_Original;
			}
			set
			{
				// The value is assigned first because the next line packs the field, not the
				// parameter. Swapping the two lines would pack the previous value and leave the
				// pair out of step.
				generalTypeCode_Original = value;
				// Code that writes generalTypeCode_Original directly skips this call, so the
				// shadow keeps the packing of the older value.
				generalTypeCode_Packing = global::DataPacking.Packing(generalTypeCode_Original);
			}
		}

		public int stageType
		{
			get
			{
				if (global::DataPacking.IsHacking(stageType_Original, stageType_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return stageType_Original;
			}
			set
			{
				stageType_Original = value;
				stageType_Packing = global::DataPacking.Packing(stageType_Original);
			}
		}

		public int grade
		{
			get
			{
				if (global::DataPacking.IsHacking(grade_Original, grade_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return grade_Original;
			}
			set
			{
				grade_Original = value;
				grade_Packing = global::DataPacking.Packing(grade_Original);
			}
		}

		public int waveNumberLv
		{
			get
			{
				if (global::DataPacking.IsHacking(waveNumberLv_Original, waveNumberLv_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return waveNumberLv_Original;
			}
			set
			{
				waveNumberLv_Original = value;
				waveNumberLv_Packing = global::DataPacking.Packing(waveNumberLv_Original);
			}
		}

		/// <summary>
		/// Floats take the same path; the shadow field is also a float, so the Packing overload
		/// used here returns float.
		/// </summary>
		public float atkRatio
		{
			get
			{
				if (global::DataPacking.IsHacking(atkRatio_Original, atkRatio_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return atkRatio_Original;
			}
			set
			{
				atkRatio_Original = value;
				atkRatio_Packing = global::DataPacking.Packing(atkRatio_Original);
			}
		}

		/// <summary>
		/// Checked on read exactly as atkRatio is, with its own float shadow.
		/// </summary>
		public float defRatio
		{
			get
			{
				if (global::DataPacking.IsHacking(defRatio_Original, defRatio_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return defRatio_Original;
			}
			set
			{
				defRatio_Original = value;
				defRatio_Packing = global::DataPacking.Packing(defRatio_Original);
			}
		}

		/// <summary>
		/// Experience and gold rewards below are plain ints with the same pair and check.
		/// </summary>
		public int stageExp
		{
			get
			{
				if (global::DataPacking.IsHacking(stageExp_Original, stageExp_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return stageExp_Original;
			}
			set
			{
				stageExp_Original = value;
				stageExp_Packing = global::DataPacking.Packing(stageExp_Original);
			}
		}

		public int guardianExp
		{
			get
			{
				if (global::DataPacking.IsHacking(guardianExp_Original, guardianExp_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return guardianExp_Original;
			}
			set
			{
				guardianExp_Original = value;
				guardianExp_Packing = global::DataPacking.Packing(guardianExp_Original);
			}
		}

		public int stageGold
		{
			get
			{
				if (global::DataPacking.IsHacking(stageGold_Original, stageGold_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return stageGold_Original;
			}
			set
			{
				stageGold_Original = value;
				stageGold_Packing = global::DataPacking.Packing(stageGold_Original);
			}
		}

		public int autoConnectionSkillGold
		{
			get
			{
				if (global::DataPacking.IsHacking(autoConnectionSkillGold_Original, autoConnectionSkillGold_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return autoConnectionSkillGold_Original;
			}
			set
			{
				autoConnectionSkillGold_Original = value;
				autoConnectionSkillGold_Packing = global::DataPacking.Packing(autoConnectionSkillGold_Original);
			}
		}

		/// <summary>
		/// An index is treated like any other checked int, so a read that fails the check ends the
		/// same way as a failed read of a reward.
		/// </summary>
		public int bgmIndex
		{
			get
			{
				if (global::DataPacking.IsHacking(bgmIndex_Original, bgmIndex_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return bgmIndex_Original;
			}
			set
			{
				bgmIndex_Original = value;
				bgmIndex_Packing = global::DataPacking.Packing(bgmIndex_Original);
			}
		}

		/// <summary>
		/// The third float in this class; its shadow, limitTimeSecond_Packing, is a float as well.
		/// </summary>
		public float limitTimeSecond
		{
			get
			{
				if (global::DataPacking.IsHacking(limitTimeSecond_Original, limitTimeSecond_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return limitTimeSecond_Original;
			}
			set
			{
				limitTimeSecond_Original = value;
				limitTimeSecond_Packing = global::DataPacking.Packing(limitTimeSecond_Original);
			}
		}

		public int recommendLevel
		{
			get
			{
				if (global::DataPacking.IsHacking(recommendLevel_Original, recommendLevel_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return recommendLevel_Original;
			}
			set
			{
				recommendLevel_Original = value;
				recommendLevel_Packing = global::DataPacking.Packing(recommendLevel_Original);
			}
		}

		/// <summary>
		/// Holds another stage's code as a plain int. Nothing here confirms that such a stage
		/// exists.
		/// </summary>
		public int nextStageCode
		{
			get
			{
				if (global::DataPacking.IsHacking(nextStageCode_Original, nextStageCode_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return nextStageCode_Original;
			}
			set
			{
				nextStageCode_Original = value;
				nextStageCode_Packing = global::DataPacking.Packing(nextStageCode_Original);
			}
		}

		public int rewardGeneralCode
		{
			get
			{
				if (global::DataPacking.IsHacking(rewardGeneralCode_Original, rewardGeneralCode_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return rewardGeneralCode_Original;
			}
			set
			{
				rewardGeneralCode_Original = value;
				rewardGeneralCode_Packing = global::DataPacking.Packing(rewardGeneralCode_Original);
			}
		}

		/// <summary>
		/// Each setter stores its value on its own. Nothing in this class ties rewardCountMin to
		/// rewardCountMax, so any ordering between them has to hold in the data that fills them.
		/// </summary>
		public int rewardCountMin
		{
			get
			{
				if (global::DataPacking.IsHacking(rewardCountMin_Original, rewardCountMin_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return rewardCountMin_Original;
			}
			set
			{
				rewardCountMin_Original = value;
				rewardCountMin_Packing = global::DataPacking.Packing(rewardCountMin_Original);
			}
		}

		public int rewardCountMax
		{
			get
			{
				if (global::DataPacking.IsHacking(rewardCountMax_Original, rewardCountMax_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return rewardCountMax_Original;
			}
			set
			{
				rewardCountMax_Original = value;
				rewardCountMax_Packing = global::DataPacking.Packing(rewardCountMax_Original);
			}
		}

		/// <summary>
		/// A second reward set with the same three-part shape as rewardGeneralCode, rewardCountMin
		/// and rewardCountMax, and with separate pairs.
		/// </summary>
		public int rewardGeneralCode1
		{
			get
			{
				if (global::DataPacking.IsHacking(rewardGeneralCode1_Original, rewardGeneralCode1_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return rewardGeneralCode1_Original;
			}
			set
			{
				rewardGeneralCode1_Original = value;
				rewardGeneralCode1_Packing = global::DataPacking.Packing(rewardGeneralCode1_Original);
			}
		}

		public int rewardCountMin1
		{
			get
			{
				if (global::DataPacking.IsHacking(rewardCountMin1_Original, rewardCountMin1_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return rewardCountMin1_Original;
			}
			set
			{
				rewardCountMin1_Original = value;
				rewardCountMin1_Packing = global::DataPacking.Packing(rewardCountMin1_Original);
			}
		}

		public int rewardCountMax1
		{
			get
			{
				if (global::DataPacking.IsHacking(rewardCountMax1_Original, rewardCountMax1_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return rewardCountMax1_Original;
			}
			set
			{
				rewardCountMax1_Original = value;
				rewardCountMax1_Packing = global::DataPacking.Packing(rewardCountMax1_Original);
			}
		}

		/// <summary>
		/// Cost type and cost amount are checked separately; a read of one does not check the
		/// other.
		/// </summary>
		public int entryCostType
		{
			get
			{
				if (global::DataPacking.IsHacking(entryCostType_Original, entryCostType_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return entryCostType_Original;
			}
			set
			{
				entryCostType_Original = value;
				entryCostType_Packing = global::DataPacking.Packing(entryCostType_Original);
			}
		}

		public int entryCostAmount
		{
			get
			{
				if (global::DataPacking.IsHacking(entryCostAmount_Original, entryCostAmount_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return entryCostAmount_Original;
			}
			set
			{
				entryCostAmount_Original = value;
				entryCostAmount_Packing = global::DataPacking.Packing(entryCostAmount_Original);
			}
		}

		/// <summary>
		/// A plain pass-through with no shadow field and no IsHacking call. A changed value here is
		/// not detected on read, unlike entryLimitCount next to it.
		/// </summary>
		public bool entryLimitType
		{
			get
			{
				return entryLimitType_Original;
			}
			set
			{
				entryLimitType_Original = value;
			}
		}

		/// <summary>
		/// This count is checked even though the flag beside it is not.
		/// </summary>
		public int entryLimitCount
		{
			get
			{
				if (global::DataPacking.IsHacking(entryLimitCount_Original, entryLimitCount_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return entryLimitCount_Original;
			}
			set
			{
				entryLimitCount_Original = value;
				entryLimitCount_Packing = global::DataPacking.Packing(entryLimitCount_Original);
			}
		}

		public int bossMonsterCode
		{
			get
			{
				if (global::DataPacking.IsHacking(bossMonsterCode_Original, bossMonsterCode_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return bossMonsterCode_Original;
			}
			set
			{
				bossMonsterCode_Original = value;
				bossMonsterCode_Packing = global::DataPacking.Packing(bossMonsterCode_Original);
			}
		}

		/// <summary>
		/// Like every int here, the level is stored as given; the setter applies no range.
		/// </summary>
		public int monsterLevel
		{
			get
			{
				if (global::DataPacking.IsHacking(monsterLevel_Original, monsterLevel_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return monsterLevel_Original;
			}
			set
			{
				monsterLevel_Original = value;
				monsterLevel_Packing = global::DataPacking.Packing(monsterLevel_Original);
			}
		}

		public int stageDescriptionKey
		{
			get
			{
				if (global::DataPacking.IsHacking(stageDescriptionKey_Original, stageDescriptionKey_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return stageDescriptionKey_Original;
			}
			set
			{
				stageDescriptionKey_Original = value;
				stageDescriptionKey_Packing = global::DataPacking.Packing(stageDescriptionKey_Original);
			}
		}

		/// <summary>
		/// Text keys are ints and go through the same checked pair as gameplay numbers.
		/// </summary>
		public int nameTextKey
		{
			get
			{
				if (global::DataPacking.IsHacking(nameTextKey_Original, nameTextKey_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return nameTextKey_Original;
			}
			set
			{
				nameTextKey_Original = value;
				nameTextKey_Packing = global::DataPacking.Packing(nameTextKey_Original);
			}
		}

		public int autoSkillCost
		{
			get
			{
				if (global::DataPacking.IsHacking(autoSkillCost_Original, autoSkillCost_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return autoSkillCost_Original;
			}
			set
			{
				autoSkillCost_Original = value;
				autoSkillCost_Packing = global::DataPacking.Packing(autoSkillCost_Original);
			}
		}

		/// <summary>
		/// The last of the 30 properties that MemberCount counts.
		/// </summary>
		public int addRewardGroupCode
		{
			get
			{
				if (global::DataPacking.IsHacking(addRewardGroupCode_Original, addRewardGroupCode_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return addRewardGroupCode_Original;
			}
			set
			{
				addRewardGroupCode_Original = value;
				addRewardGroupCode_Packing = global::DataPacking.Packing(addRewardGroupCode_Original);
			}
		}

		/// <summary>
		/// Each _Original field holds the live value and each _Packing field holds Packing of it.
		/// Before a setter runs, both hold the type's default.
		/// </summary>
		private int generalTypeCode_Original;

		private int generalTypeCode_Packing;

		private int stageType_Original;

		private int stageType_Packing;

		private int grade_Original;

		private int grade_Packing;

		private int waveNumberLv_Original;

		private int waveNumberLv_Packing;

		/// <summary>
		/// The float pairs keep float shadows, matching the float Packing results stored by their
		/// setters.
		/// </summary>
		private float atkRatio_Original;

		private float atkRatio_Packing;

		private float defRatio_Original;

		private float defRatio_Packing;

		private int stageExp_Original;

		private int stageExp_Packing;

		private int guardianExp_Original;

		private int guardianExp_Packing;

		private int stageGold_Original;

		private int stageGold_Packing;

		private int autoConnectionSkillGold_Original;

		private int autoConnectionSkillGold_Packing;

		private int bgmIndex_Original;

		private int bgmIndex_Packing;

		private float limitTimeSecond_Original;

		private float limitTimeSecond_Packing;

		private int recommendLevel_Original;

		private int recommendLevel_Packing;

		private int nextStageCode_Original;

		private int nextStageCode_Packing;

		private int rewardGeneralCode_Original;

		private int rewardGeneralCode_Packing;

		private int rewardCountMin_Original;

		private int rewardCountMin_Packing;

		private int rewardCountMax_Original;

		private int rewardCountMax_Packing;

		private int rewardGeneralCode1_Original;

		private int rewardGeneralCode1_Packing;

		private int rewardCountMin1_Original;

		private int rewardCountMin1_Packing;

		private int rewardCountMax1_Original;

		private int rewardCountMax1_Packing;

		private int entryCostType_Original;

		private int entryCostType_Packing;

		private int entryCostAmount_Original;

		private int entryCostAmount_Packing;

		/// <summary>
		/// The only field in this class with no _Packing partner, matching its unchecked property.
		/// </summary>
		private bool entryLimitType_Original;

		private int entryLimitCount_Original;

		private int entryLimitCount_Packing;

		private int bossMonsterCode_Original;

		private int bossMonsterCode_Packing;

		private int monsterLevel_Original;

		private int monsterLevel_Packing;

		private int stageDescriptionKey_Original;

		private int stageDescriptionKey_Packing;

		private int nameTextKey_Original;

		private int nameTextKey_Packing;

		private int autoSkillCost_Original;

		private int autoSkillCost_Packing;

		private int addRewardGroupCode_Original;

		/// <summary>
		/// Last field; the shadows sit beside their values in the same order as the properties
		/// above.
		/// </summary>
		private int addRewardGroupCode_Packing;
	}
}
