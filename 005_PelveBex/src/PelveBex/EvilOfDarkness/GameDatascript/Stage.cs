/*
 * Holds one stage row: a key, type and numbering values, stat and ratio values, experience and
 * gold amounts, a bonus, a time value, a level range, links to the previous and next stages, and
 * reward, entry, monster, text-key and reward-group codes. Every int and float is stored as a
 * plain field plus a DataPacking.Packing copy, and both are set together in the setter. Each such
 * getter runs DataPacking.IsHacking on the pair and calls
 * EodGameManager.Get.HackingQuitApplication on a mismatch before it returns the plain value.
 * bonusType and entryLimitType are plain fields without that check. HasNextStage and HasPrevStage
 * read the stage links through their checked getters and treat 0 as no linked stage.
 */
using System;
using UnityEngine;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	#region Stage
	[Serializable]
	public sealed	class Stage
	{
		/// <summary>
		/// Matches the thirty-two properties of this class; the two Has methods are not counted.
		/// </summary>
		public const int MemberCount = 32;
		/// <summary>
		/// Row key, read through the same checked getter as every other numeric value.
		/// </summary>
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
				// The packed copy is made from the value just stored; a later read compares the
				// two, so leaving this line out, or writing generalTypeCode_Original directly
				// elsewhere, puts the pair out of step.
				generalTypeCode_Original = value;
				generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
			}
		}
		private int generalTypeCode_Packing;

		/// <summary>
		/// Unlike StageArea.stageType, this is a plain int rather than an enum, so any integer is
		/// accepted.
		/// </summary>
		private int stageType_Original;
		public int stageType
		{
			get
			{
				if (DataPacking.IsHacking(stageType_Original, stageType_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return stageType_Original;
			}
			set
			{
				stageType_Original = value;
				stageType_Packing = DataPacking.Packing(stageType_Original);
			}
		}
		private int stageType_Packing;

		/// <summary>
		/// actNumber and stageNumberInAct are stored independently; nothing here ties them to
		/// previousStageCode or nextStageCode.
		/// </summary>
		private int actNumber_Original;
		public int actNumber
		{
			get
			{
				if (DataPacking.IsHacking(actNumber_Original, actNumber_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return actNumber_Original;
			}
			set
			{
				actNumber_Original = value;
				actNumber_Packing = DataPacking.Packing(actNumber_Original);
			}
		}
		private int actNumber_Packing;

		private int stageNumberInAct_Original;
		public int stageNumberInAct
		{
			get
			{
				if (DataPacking.IsHacking(stageNumberInAct_Original, stageNumberInAct_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return stageNumberInAct_Original;
			}
			set
			{
				stageNumberInAct_Original = value;
				stageNumberInAct_Packing = DataPacking.Packing(stageNumberInAct_Original);
			}
		}
		private int stageNumberInAct_Packing;

		/// <summary>
		/// An int checked on every read; no range is enforced, so 0 or negative values are kept as
		/// given.
		/// </summary>
		private int recommendAtk_Original;
		public int recommendAtk
		{
			get
			{
				if (DataPacking.IsHacking(recommendAtk_Original, recommendAtk_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return recommendAtk_Original;
			}
			set
			{
				recommendAtk_Original = value;
				recommendAtk_Packing = DataPacking.Packing(recommendAtk_Original);
			}
		}
		private int recommendAtk_Packing;

		/// <summary>
		/// Float ratio, packed and checked like the ints; no range is enforced, so 0 or negative
		/// ratios are stored unchanged.
		/// </summary>
		private float atkRatio_Original;
		public float atkRatio
		{
			get
			{
				if (DataPacking.IsHacking(atkRatio_Original, atkRatio_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return atkRatio_Original;
			}
			set
			{
				atkRatio_Original = value;
				atkRatio_Packing = DataPacking.Packing(atkRatio_Original);
			}
		}
		private float atkRatio_Packing;

		/// <summary>
		/// Follows the same pattern as atkRatio; the two ratios are stored separately, and setting
		/// one leaves the other unchanged.
		/// </summary>
		private float defRatio_Original;
		public float defRatio
		{
			get
			{
				if (DataPacking.IsHacking(defRatio_Original, defRatio_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return defRatio_Original;
			}
			set
			{
				defRatio_Original = value;
				defRatio_Packing = DataPacking.Packing(defRatio_Original);
			}
		}
		private float defRatio_Packing;
		/// <summary>
		/// stageExp and guardianExp are two separate int amounts, each with its own packed copy.
		/// </summary>
		private int stageExp_Original;
		public int stageExp
		{
			get
			{
				if (DataPacking.IsHacking(stageExp_Original, stageExp_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return stageExp_Original;
			}
			set
			{
				stageExp_Original = value;
				stageExp_Packing = DataPacking.Packing(stageExp_Original);
			}
		}
		private int stageExp_Packing;

		private int guardianExp_Original;
		public int guardianExp
		{
			get
			{
				if (DataPacking.IsHacking(guardianExp_Original, guardianExp_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return guardianExp_Original;
			}
			set
			{
				guardianExp_Original = value;
				guardianExp_Packing = DataPacking.Packing(guardianExp_Original);
			}
		}
		private int guardianExp_Packing;
		/// <summary>
		/// An int amount; no overflow or sign check happens here, so int.MinValue through
		/// int.MaxValue are all stored.
		/// </summary>
		private int stageGold_Original;
		public int stageGold
		{
			get
			{
				if (DataPacking.IsHacking(stageGold_Original, stageGold_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return stageGold_Original;
			}
			set
			{
				stageGold_Original = value;
				stageGold_Packing = DataPacking.Packing(stageGold_Original);
			}
		}
		private int stageGold_Packing;

		/// <summary>
		/// Separate from autoSkillCost further down; setting either leaves the other unchanged.
		/// </summary>
		private int autoConnectionSkillGold_Original;
		public int autoConnectionSkillGold
		{
			get
			{
				if (DataPacking.IsHacking(autoConnectionSkillGold_Original, autoConnectionSkillGold_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return autoConnectionSkillGold_Original;
			}
			set
			{
				autoConnectionSkillGold_Original = value;
				autoConnectionSkillGold_Packing = DataPacking.Packing(autoConnectionSkillGold_Original);
			}
		}
		private int autoConnectionSkillGold_Packing;

		/// <summary>
		/// Enum with no packed copy, so bonusType is read without any check, while bonusValue next
		/// to it is checked.
		/// </summary>
		private eBonusType bonusType_Original;
		public eBonusType bonusType
		{
			get
			{
				return bonusType_Original;
			}
			set
			{
				bonusType_Original = value;
			}
		}

		/// <summary>
		/// A float stored independently of bonusType; this class applies no rule that links the
		/// two.
		/// </summary>
		private float bonusValue_Original;
		public float bonusValue
		{
			get
			{
				if (DataPacking.IsHacking(bonusValue_Original, bonusValue_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return bonusValue_Original;
			}
			set
			{
				bonusValue_Original = value;
				bonusValue_Packing = DataPacking.Packing(bonusValue_Original);
			}
		}
		private float bonusValue_Packing;

		/// <summary>
		/// An int index; nothing here checks it against any bounds, so any value is stored.
		/// </summary>
		private int bgmIndex_Original;
		public int bgmIndex
		{
			get
			{
				if (DataPacking.IsHacking(bgmIndex_Original, bgmIndex_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return bgmIndex_Original;
			}
			set
			{
				bgmIndex_Original = value;
				bgmIndex_Packing = DataPacking.Packing(bgmIndex_Original);
			}
		}
		private int bgmIndex_Packing;
		/// <summary>
		/// Float that is checked on every read; 0 is stored like any other value, and this class
		/// gives it no special meaning.
		/// </summary>
		private float limitTimeSecond_Original;
		public float limitTimeSecond
		{
			get
			{
				if (DataPacking.IsHacking(limitTimeSecond_Original, limitTimeSecond_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return limitTimeSecond_Original;
			}
			set
			{
				limitTimeSecond_Original = value;
				limitTimeSecond_Packing = DataPacking.Packing(limitTimeSecond_Original);
			}
		}
		private float limitTimeSecond_Packing;

		/// <summary>
		/// recommendLevelMin and recommendLevelMax are set independently; nothing checks that the
		/// minimum is not above the maximum, so a 10/5 pair is stored as given.
		/// </summary>
		private int recommendLevelMin_Original;
		public int recommendLevelMin
		{
			get
			{
				if (DataPacking.IsHacking(recommendLevelMin_Original, recommendLevelMin_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return recommendLevelMin_Original;
			}
			set
			{
				recommendLevelMin_Original = value;
				recommendLevelMin_Packing = DataPacking.Packing(recommendLevelMin_Original);
			}
		}
		private int recommendLevelMin_Packing;

		private int recommendLevelMax_Original;
		public int recommendLevelMax
		{
			get
			{
				if (DataPacking.IsHacking(recommendLevelMax_Original, recommendLevelMax_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return recommendLevelMax_Original;
			}
			set
			{
				recommendLevelMax_Original = value;
				recommendLevelMax_Packing = DataPacking.Packing(recommendLevelMax_Original);
			}
		}
		private int recommendLevelMax_Packing;

		/// <summary>
		/// Read by HasPrevStage, where 0 is the only value that makes that method return false.
		/// </summary>
		private int previousStageCode_Original;
		public int previousStageCode
		{
			get
			{
				if (DataPacking.IsHacking(previousStageCode_Original, previousStageCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return previousStageCode_Original;
			}
			set
			{
				previousStageCode_Original = value;
				previousStageCode_Packing = DataPacking.Packing(previousStageCode_Original);
			}
		}
		private int previousStageCode_Packing;

		/// <summary>
		/// Read by HasNextStage, where 0 is the only value that makes that method return false.
		/// </summary>
		private int nextStageCode_Original;
		public int nextStageCode
		{
			get
			{
				if (DataPacking.IsHacking(nextStageCode_Original, nextStageCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return nextStageCode_Original;
			}
			set
			{
				nextStageCode_Original = value;
				nextStageCode_Packing = DataPacking.Packing(nextStageCode_Original);
			}
		}
		private int nextStageCode_Packing;

		/// <summary>
		/// Code value stored like the others; no lookup or validation happens in this class.
		/// </summary>
		private int rewardGeneralCode_Original;
		public int rewardGeneralCode
		{
			get
			{
				if (DataPacking.IsHacking(rewardGeneralCode_Original, rewardGeneralCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return rewardGeneralCode_Original;
			}
			set
			{
				rewardGeneralCode_Original = value;
				rewardGeneralCode_Packing = DataPacking.Packing(rewardGeneralCode_Original);
			}
		}
		private int rewardGeneralCode_Packing;

		/// <summary>
		/// Like the recommended level pair, these minimum and maximum counts are independent and
		/// are not checked against each other.
		/// </summary>
		private int rewardCountMin_Original;
		public int rewardCountMin
		{
			get
			{
				if (DataPacking.IsHacking(rewardCountMin_Original, rewardCountMin_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return rewardCountMin_Original;
			}
			set
			{
				rewardCountMin_Original = value;
				rewardCountMin_Packing = DataPacking.Packing(rewardCountMin_Original);
			}
		}
		private int rewardCountMin_Packing;

		private int rewardCountMax_Original;
		public int rewardCountMax
		{
			get
			{
				if (DataPacking.IsHacking(rewardCountMax_Original, rewardCountMax_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return rewardCountMax_Original;
			}
			set
			{
				rewardCountMax_Original = value;
				rewardCountMax_Packing = DataPacking.Packing(rewardCountMax_Original);
			}
		}
		private int rewardCountMax_Packing;
		/// <summary>
		/// entryCostType is a plain int rather than an enum, and entryCostAmount is stored
		/// separately from it.
		/// </summary>
		private int entryCostType_Original;
		public int entryCostType
		{
			get
			{
				if (DataPacking.IsHacking(entryCostType_Original, entryCostType_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return entryCostType_Original;
			}
			set
			{
				entryCostType_Original = value;
				entryCostType_Packing = DataPacking.Packing(entryCostType_Original);
			}
		}
		private int entryCostType_Packing;
		private int entryCostAmount_Original;
		public int entryCostAmount
		{
			get
			{
				if (DataPacking.IsHacking(entryCostAmount_Original, entryCostAmount_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return entryCostAmount_Original;
			}
			set
			{
				entryCostAmount_Original = value;
				entryCostAmount_Packing = DataPacking.Packing(entryCostAmount_Original);
			}
		}
		private int entryCostAmount_Packing;

		/// <summary>
		/// Bool with no packed copy, so it is read without the check, while entryLimitCount is
		/// checked.
		/// </summary>
		private bool entryLimitType_Original;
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

		private int entryLimitCount_Original;
		public int entryLimitCount
		{
			get
			{
				if (DataPacking.IsHacking(entryLimitCount_Original, entryLimitCount_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return entryLimitCount_Original;
			}
			set
			{
				entryLimitCount_Original = value;
				entryLimitCount_Packing = DataPacking.Packing(entryLimitCount_Original);
			}
		}
		private int entryLimitCount_Packing;

		/// <summary>
		/// A code of 0 is stored like any other; unlike the stage links, no method here interprets
		/// it.
		/// </summary>
		private int bossMonsterCode_Original;
		public int bossMonsterCode
		{
			get
			{
				if (DataPacking.IsHacking(bossMonsterCode_Original, bossMonsterCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return bossMonsterCode_Original;
			}
			set
			{
				bossMonsterCode_Original = value;
				bossMonsterCode_Packing = DataPacking.Packing(bossMonsterCode_Original);
			}
		}
		private int bossMonsterCode_Packing;
		/// <summary>
		/// An int checked on read; no range is enforced.
		/// </summary>
		private int monsterLevel_Original;
		public int monsterLevel
		{
			get
			{
				if (DataPacking.IsHacking(monsterLevel_Original, monsterLevel_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return monsterLevel_Original;
			}
			set
			{
				monsterLevel_Original = value;
				monsterLevel_Packing = DataPacking.Packing(monsterLevel_Original);
			}
		}
		private int monsterLevel_Packing;

		/// <summary>
		/// stageDescriptionKey and nameTextKey are integer keys, packed and checked like the other
		/// ints.
		/// </summary>
		private int stageDescriptionKey_Original;
		public int stageDescriptionKey
		{
			get
			{
				if (DataPacking.IsHacking(stageDescriptionKey_Original, stageDescriptionKey_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return stageDescriptionKey_Original;
			}
			set
			{
				stageDescriptionKey_Original = value;
				stageDescriptionKey_Packing = DataPacking.Packing(stageDescriptionKey_Original);
			}
		}
		private int stageDescriptionKey_Packing;

		private int nameTextKey_Original;
		public int nameTextKey
		{
			get
			{
				if (DataPacking.IsHacking(nameTextKey_Original, nameTextKey_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return nameTextKey_Original;
			}
			set
			{
				nameTextKey_Original = value;
				nameTextKey_Packing = DataPacking.Packing(nameTextKey_Original);
			}
		}
		private int nameTextKey_Packing;

		/// <summary>
		/// An int amount, stored separately from autoConnectionSkillGold and checked on read.
		/// </summary>
		private int autoSkillCost_Original;
		public int autoSkillCost
		{
			get
			{
				if (DataPacking.IsHacking(autoSkillCost_Original, autoSkillCost_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return autoSkillCost_Original;
			}
			set
			{
				autoSkillCost_Original = value;
				autoSkillCost_Packing = DataPacking.Packing(autoSkillCost_Original);
			}
		}
		private int autoSkillCost_Packing;

		/// <summary>
		/// The last paired value in the class, with the same setter and getter pattern.
		/// </summary>
		private int addRewardGroupCode_Original;
		public int addRewardGroupCode
		{
			get
			{
				if (DataPacking.IsHacking(addRewardGroupCode_Original, addRewardGroupCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return addRewardGroupCode_Original;
			}
			set
			{
				addRewardGroupCode_Original = value;
				addRewardGroupCode_Packing = DataPacking.Packing(addRewardGroupCode_Original);
			}
		}
		private int addRewardGroupCode_Packing;
		/// <summary>
		/// Reads nextStageCode through its getter, so the pair check runs first and may call
		/// HackingQuitApplication. Any nonzero code counts as a next stage: 0 gives false, while 5
		/// or -1 give true.
		/// </summary>
		public bool HasNextStage()
		{
			return !(nextStageCode == 0);
		}

		/// <summary>
		/// Mirrors HasNextStage for previousStageCode: 0 gives false, any other value, including a
		/// negative one, gives true, and the getter's pair check runs first.
		/// </summary>
		public bool HasPrevStage()
		{
			return !(previousStageCode == 0);
		}
	}
	#endregion
}
