/*
 * Describes one stage record through thirty-one public properties. Thirty of them follow one
 * guarded pattern: the setter stores the value in an _Original field and then DataPacking.Packing
 * of that field in a _Packing field, and the getter passes both to DataPacking.IsHacking, calls
 * EodGameManager.Get.HackingQuitApplication when that returns true, and then returns the _Original
 * value. entryLimitType is the only property kept in a single unchecked bool. HasNextStage reads
 * no field at all.
 */
using UnityEngine;
using System;
using PelveBex.EvilOfDarkness.GameDatascript;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class TranscendentStage
	{
		/// <summary>
		/// Matches the 31 public properties, the unchecked entryLimitType included; HasNextStage is
		/// a method and is not counted.
		/// </summary>
		public const int MemberCount = 31;
		/// <summary>
		/// Each value occupies two fields, and reading a property that was never set compares the
		/// two default zeros.
		/// </summary>
		private int generalTypeCode_Original;
		private int generalTypeCode_Packing;
		private int stageType_Original;
		private int stageType_Packing;
		private int stageNumberInAct_Original;
		private int stageNumberInAct_Packing;
		/// <summary>
		/// atkRatio, defRatio and limitTimeSecond are the only float pairs; every other paired
		/// field is int.
		/// </summary>
		private float atkRatio_Original;
		private float atkRatio_Packing;
		private float defRatio_Original;
		private float defRatio_Packing;
		private int stageExp_Original;
		private int stageExp_Packing;
		private int guardianExp_Original;
		private int guardianExp_Packing;
		private int bossSpawnHpAmount_Original;
		private int bossSpawnHpAmount_Packing;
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
		private int rewardGeneralCode_Original;
		private int rewardGeneralCode_Packing;
		/// <summary>
		/// rewardCountMin and rewardCountMax, like the ...1 pair below, are independent fields; no
		/// setter compares a minimum with its maximum, so a minimum of 3 with a maximum of 1 is
		/// stored as given.
		/// </summary>
		private int rewardCountMin_Original;
		private int rewardCountMin_Packing;
		private int rewardCountMax_Original;
		private int rewardCountMax_Packing;
		private int firstRewardGeneralCode_Original;
		private int firstRewardGeneralCode_Packing;
		private int rewardGeneralCode1_Original;
		private int rewardGeneralCode1_Packing;
		private int rewardCountMin1_Original;
		private int rewardCountMin1_Packing;
		private int rewardCountMax1_Original;
		private int rewardCountMax1_Packing;
		private int partyRewardGroupCode_Original;
		private int partyRewardGroupCode_Packing;
		private int entryCostType_Original;
		private int entryCostType_Packing;
		private int entryCostAmount_Original;
		private int entryCostAmount_Packing;
		/// <summary>
		/// The one bool in the class; it has no _Packing field, so it is never checked.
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
		private int addRewardGroupCode_Packing;
	
		/// <summary>
		/// On a guarded read, a true result from IsHacking triggers the quit call, and the plain
		/// value is still returned whenever that call comes back.
		/// </summary>
		public int generalTypeCode
		{
			get
			{
				// Both halves are read as they stand; a write to generalTypeCode_Original that
				// bypassed the setter would leave the companion holding the old packed value, and
				// that mismatch would be seen here.
				if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return generalTypeCode_Original;
			}
			set
			{
				// Assignment order is required: Packing reads generalTypeCode_Original, so setting
				// 1001 stores 1001 and then Packing(1001); reversed, the companion would be packed
				// from the prior value and the next get would check a mismatched pair.
				generalTypeCode_Original = value;
				generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
			}
		}
		public int stageType
		{
			get
			{
				if (DataPacking.IsHacking(stageType_Original, stageType_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return stageType_Original;
			}
			set
			{
				stageType_Original = value;
				stageType_Packing = DataPacking.Packing(stageType_Original);
			}
		}
		public int stageNumberInAct
		{
			get
			{
				if (DataPacking.IsHacking(stageNumberInAct_Original, stageNumberInAct_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return stageNumberInAct_Original;
			}
			set
			{
				stageNumberInAct_Original = value;
				stageNumberInAct_Packing = DataPacking.Packing(stageNumberInAct_Original);
			}
		}
		/// <summary>
		/// Float pair: 1.25f is kept as is and its Packing result goes into the float companion.
		/// </summary>
		public float atkRatio
		{
			get
			{
				if (DataPacking.IsHacking(atkRatio_Original, atkRatio_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return atkRatio_Original;
			}
			set
			{
				atkRatio_Original = value;
				atkRatio_Packing = DataPacking.Packing(atkRatio_Original);
			}
		}
		public float defRatio
		{
			get
			{
				if (DataPacking.IsHacking(defRatio_Original, defRatio_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return defRatio_Original;
			}
			set
			{
				defRatio_Original = value;
				defRatio_Packing = DataPacking.Packing(defRatio_Original);
			}
		}
		/// <summary>
		/// stageExp and guardianExp are separate int pairs with no cap in their setters, so any
		/// int, negatives included, is stored.
		/// </summary>
		public int stageExp
		{
			get
			{
				if (DataPacking.IsHacking(stageExp_Original, stageExp_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return stageExp_Original;
			}
			set
			{
				stageExp_Original = value;
				stageExp_Packing = DataPacking.Packing(stageExp_Original);
			}
		}
		public int guardianExp
		{
			get
			{
				if (DataPacking.IsHacking(guardianExp_Original, guardianExp_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return guardianExp_Original;
			}
			set
			{
				guardianExp_Original = value;
				guardianExp_Packing = DataPacking.Packing(guardianExp_Original);
			}
		}
		/// <summary>
		/// Stored as given, like the other counts; nothing here relates it to monsterLevel or
		/// bossMonsterCode.
		/// </summary>
		public int bossSpawnHpAmount
		{
			get
			{
				if (DataPacking.IsHacking(bossSpawnHpAmount_Original, bossSpawnHpAmount_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return bossSpawnHpAmount_Original;
			}
			set
			{
				bossSpawnHpAmount_Original = value;
				bossSpawnHpAmount_Packing = DataPacking.Packing(bossSpawnHpAmount_Original);
			}
		}
		/// <summary>
		/// Any int passes the setter; the check on read compares this field only with its companion
		/// and places no bound on the amount.
		/// </summary>
		public int stageGold
		{
			get
			{
				if (DataPacking.IsHacking(stageGold_Original, stageGold_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return stageGold_Original;
			}
			set
			{
				stageGold_Original = value;
				stageGold_Packing = DataPacking.Packing(stageGold_Original);
			}
		}
		public int autoConnectionSkillGold
		{
			get
			{
				if (DataPacking.IsHacking(autoConnectionSkillGold_Original, autoConnectionSkillGold_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return autoConnectionSkillGold_Original;
			}
			set
			{
				autoConnectionSkillGold_Original = value;
				autoConnectionSkillGold_Packing = DataPacking.Packing(autoConnectionSkillGold_Original);
			}
		}
		public int bgmIndex
		{
			get
			{
				if (DataPacking.IsHacking(bgmIndex_Original, bgmIndex_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return bgmIndex_Original;
			}
			set
			{
				bgmIndex_Original = value;
				bgmIndex_Packing = DataPacking.Packing(bgmIndex_Original);
			}
		}
		/// <summary>
		/// Each get repeats the IsHacking check, so a caller polling this value every frame also
		/// runs the check every frame.
		/// </summary>
		public float limitTimeSecond
		{
			get
			{
				if (DataPacking.IsHacking(limitTimeSecond_Original, limitTimeSecond_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return limitTimeSecond_Original;
			}
			set
			{
				limitTimeSecond_Original = value;
				limitTimeSecond_Packing = DataPacking.Packing(limitTimeSecond_Original);
			}
		}
		public int recommendLevel
		{
			get
			{
				if (DataPacking.IsHacking(recommendLevel_Original, recommendLevel_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return recommendLevel_Original;
			}
			set
			{
				recommendLevel_Original = value;
				recommendLevel_Packing = DataPacking.Packing(recommendLevel_Original);
			}
		}
		/// <summary>
		/// rewardGeneralCode, firstRewardGeneralCode and rewardGeneralCode1 are each their own
		/// checked pair; setting one never touches the others.
		/// </summary>
		public int rewardGeneralCode
		{
			get
			{
				if (DataPacking.IsHacking(rewardGeneralCode_Original, rewardGeneralCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return rewardGeneralCode_Original;
			}
			set
			{
				rewardGeneralCode_Original = value;
				rewardGeneralCode_Packing = DataPacking.Packing(rewardGeneralCode_Original);
			}
		}
		public int rewardCountMin
		{
			get
			{
				if (DataPacking.IsHacking(rewardCountMin_Original, rewardCountMin_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return rewardCountMin_Original;
			}
			set
			{
				rewardCountMin_Original = value;
				rewardCountMin_Packing = DataPacking.Packing(rewardCountMin_Original);
			}
		}
		public int rewardCountMax
		{
			get
			{
				if (DataPacking.IsHacking(rewardCountMax_Original, rewardCountMax_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return rewardCountMax_Original;
			}
			set
			{
				rewardCountMax_Original = value;
				rewardCountMax_Packing = DataPacking.Packing(rewardCountMax_Original);
			}
		}
		public int firstRewardGeneralCode
		{
			get
			{
				if (DataPacking.IsHacking(firstRewardGeneralCode_Original, firstRewardGeneralCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return firstRewardGeneralCode_Original;
			}
			set
			{
				firstRewardGeneralCode_Original = value;
				firstRewardGeneralCode_Packing = DataPacking.Packing(firstRewardGeneralCode_Original);
			}
		}
		/// <summary>
		/// The second reward's code and counts repeat the first trio's pattern, with a trailing 1
		/// on each name.
		/// </summary>
		public int rewardGeneralCode1
		{
			get
			{
				if (DataPacking.IsHacking(rewardGeneralCode1_Original, rewardGeneralCode1_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return rewardGeneralCode1_Original;
			}
			set
			{
				rewardGeneralCode1_Original = value;
				rewardGeneralCode1_Packing = DataPacking.Packing(rewardGeneralCode1_Original);
			}
		}
		public int rewardCountMin1
		{
			get
			{
				if (DataPacking.IsHacking(rewardCountMin1_Original, rewardCountMin1_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return rewardCountMin1_Original;
			}
			set
			{
				rewardCountMin1_Original = value;
				rewardCountMin1_Packing = DataPacking.Packing(rewardCountMin1_Original);
			}
		}
		public int rewardCountMax1
		{
			get
			{
				if (DataPacking.IsHacking(rewardCountMax1_Original, rewardCountMax1_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return rewardCountMax1_Original;
			}
			set
			{
				rewardCountMax1_Original = value;
				rewardCountMax1_Packing = DataPacking.Packing(rewardCountMax1_Original);
			}
		}
		public int partyRewardGroupCode
		{
			get
			{
				if (DataPacking.IsHacking(partyRewardGroupCode_Original, partyRewardGroupCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return partyRewardGroupCode_Original;
			}
			set
			{
				partyRewardGroupCode_Original = value;
				partyRewardGroupCode_Packing = DataPacking.Packing(partyRewardGroupCode_Original);
			}
		}
		/// <summary>
		/// entryCostType and entryCostAmount are independent pairs; an amount of 0 or a negative
		/// amount is stored without complaint.
		/// </summary>
		public int entryCostType
		{
			get
			{
				if (DataPacking.IsHacking(entryCostType_Original, entryCostType_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return entryCostType_Original;
			}
			set
			{
				entryCostType_Original = value;
				entryCostType_Packing = DataPacking.Packing(entryCostType_Original);
			}
		}
		public int entryCostAmount
		{
			get
			{
				if (DataPacking.IsHacking(entryCostAmount_Original, entryCostAmount_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return entryCostAmount_Original;
			}
			set
			{
				entryCostAmount_Original = value;
				entryCostAmount_Packing = DataPacking.Packing(entryCostAmount_Original);
			}
		}
		/// <summary>
		/// Unchecked: the getter returns the bool directly and the setter writes it with no
		/// companion, unlike entryLimitCount below.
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
		/// entryLimitCount is checked even though entryLimitType, which sits beside it, is not.
		/// </summary>
		public int entryLimitCount
		{
			get
			{
				if (DataPacking.IsHacking(entryLimitCount_Original, entryLimitCount_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return entryLimitCount_Original;
			}
			set
			{
				entryLimitCount_Original = value;
				entryLimitCount_Packing = DataPacking.Packing(entryLimitCount_Original);
			}
		}
		/// <summary>
		/// The code is stored as given; the setter does no lookup or validation.
		/// </summary>
		public int bossMonsterCode
		{
			get
			{
				if (DataPacking.IsHacking(bossMonsterCode_Original, bossMonsterCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return bossMonsterCode_Original;
			}
			set
			{
				bossMonsterCode_Original = value;
				bossMonsterCode_Packing = DataPacking.Packing(bossMonsterCode_Original);
			}
		}
		/// <summary>
		/// The level is stored as given; the setter accepts 0 and negative values.
		/// </summary>
		public int monsterLevel
		{
			get
			{
				if (DataPacking.IsHacking(monsterLevel_Original, monsterLevel_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return monsterLevel_Original;
			}
			set
			{
				monsterLevel_Original = value;
				monsterLevel_Packing = DataPacking.Packing(monsterLevel_Original);
			}
		}
		/// <summary>
		/// stageDescriptionKey and nameTextKey hold int keys, packed and checked like every other
		/// int pair.
		/// </summary>
		public int stageDescriptionKey
		{
			get
			{
				if (DataPacking.IsHacking(stageDescriptionKey_Original, stageDescriptionKey_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return stageDescriptionKey_Original;
			}
			set
			{
				stageDescriptionKey_Original = value;
				stageDescriptionKey_Packing = DataPacking.Packing(stageDescriptionKey_Original);
			}
		}
		public int nameTextKey
		{
			get
			{
				if (DataPacking.IsHacking(nameTextKey_Original, nameTextKey_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return nameTextKey_Original;
			}
			set
			{
				nameTextKey_Original = value;
				nameTextKey_Packing = DataPacking.Packing(nameTextKey_Original);
			}
		}
		/// <summary>
		/// Kept apart from autoConnectionSkillGold above; each has its own pair and its own check.
		/// </summary>
		public int autoSkillCost
		{
			get
			{
				if (DataPacking.IsHacking(autoSkillCost_Original, autoSkillCost_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return autoSkillCost_Original;
			}
			set
			{
				autoSkillCost_Original = value;
				autoSkillCost_Packing = DataPacking.Packing(autoSkillCost_Original);
			}
		}
		/// <summary>
		/// The last guarded property; its getter and setter follow the same order as the first.
		/// </summary>
		public int addRewardGroupCode
		{
			get
			{
				if (DataPacking.IsHacking(addRewardGroupCode_Original, addRewardGroupCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return addRewardGroupCode_Original;
			}
			set
			{
				addRewardGroupCode_Original = value;
				addRewardGroupCode_Packing = DataPacking.Packing(addRewardGroupCode_Original);
			}
		}
	    
		/// <summary>
		/// Returns false for every instance and reads no field, so callers get the same answer
		/// whatever stage data the object holds.
		/// </summary>
		public bool HasNextStage()
		{
			return false;
		}	
	}
}
