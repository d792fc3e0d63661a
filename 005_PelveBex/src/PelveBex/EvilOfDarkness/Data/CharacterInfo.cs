/*
 * Holds one character's game state and answers queries on it, and also applies small local updates
 * to it. The state covers levels and experience, equipped gear, stackable goods, guardian stones,
 * pet items, skills, stage progress and play counts. Most methods scan the public lists and return
 * the first match or null, or they copy the matches into a new list. Level-ups, inventory
 * capacity, set bonuses and skill points come from table rows reached through
 * EodGameDatascriptManager.Get. Game cash lives in EodDataManager.Get rather than in Worthes.
 * SetItemEffectRack, filled by SetGroupItemEffect or SetMatchingUserItemEffect, is only read later
 * by InitCharacterOption, so set effects are current there only if one of those ran first.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.Data
{
	/// <summary>
	/// Plain data container for one character; all state is in public fields, so any caller can
	/// change lists and counters directly without going through these methods.
	/// </summary>
	[Serializable]
	public sealed class CharacterInfo
	{
		// True while a matched opponent is a test user; its guardian stones are then not read.
		public static bool m_IsTestUser;

		public CharacterInfo()
		{
		}

		/// <summary>
		/// Fills GeneralTypeCode and ClassType from the character table row for the class; if the
		/// table has no row for that class, both fields keep their defaults and every other field
		/// keeps its initializer.
		/// </summary>
		public CharacterInfo(Define.Character.eClass classType)
		{
			GameDatascript.Character character = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(classType);
			if (character != null)
			{
				this.GeneralTypeCode = character.generalTypeCode;
				this.ClassType = classType;
			}
		}
		
		public int InstanceID;
		public ulong CharacterID;
		public int GeneralTypeCode;
		public int LastSelectCharacterID;
		public string Name;
		public string Title;
		public int BeforeLevel;
		/// <summary>
		/// ObscuredInt and ObscuredLong from the anti-cheat library convert implicitly to and from
		/// int and long, so the arithmetic and comparisons below work on them as plain numbers.
		/// </summary>
		public ObscuredInt Level;
		public ObscuredInt GuardianLevel;
		/// <summary>
		/// Experience gained inside the current Level, not the lifetime total;
		/// CalculateCharacterExperience rebuilds the total from the level table, adds to it, and
		/// splits it back into a level and a remainder.
		/// </summary>
		public ObscuredLong Experience;
		/// <summary>
		/// Experience inside the current GuardianLevel, kept the same way as Experience but against
		/// the guardian level table.
		/// </summary>
		public ObscuredLong GuardianExperience;
		/// <summary>
		/// Key into the InvenExtend table; the matching row's accumulateValue is the capacity used
		/// by GetInventoryResidual.
		/// </summary>
		public int InvenExtendGrade;
		public ObscuredInt FriendshipPoint;
		public ObscuredInt GuildPoint;
		public ObscuredInt AdmissionTicket;
		public DateTime AdmissionRechargeDateTime = default(DateTime);
		public List<AvatarInfo> AvatarRack = new List<AvatarInfo>();
		public List<ItemInfo> ItemRack = new List<ItemInfo>();
		/// <summary>
		/// Stackable goods, one entry per type with a Count; looked up either by GeneralTypeCode or
		/// by EquipType, first match only.
		/// </summary>
		public List<ItemInfo> Worthes = new List<ItemInfo>();
		/// <summary>
		/// Entries with SlotIndex greater than zero count as slotted in GetGuardianStoneListBySlot.
		/// </summary>
		public List<ItemInfo> GuardianStones = new List<ItemInfo>();
		public List<ItemInfo> PetItemList = new List<ItemInfo>();
		public List<SkillInfo> ActiveSkillRack = new List<SkillInfo>();
		public List<SkillInfo> PassiveSkillRack = new List<SkillInfo>();
		public List<SkillInfo> GuardianSkillRack = new List<SkillInfo>();
		/// <summary>
		/// Derived list, cleared and rebuilt from the equipped ItemRack entries by the two
		/// set-effect methods; InitCharacterOption reads it.
		/// </summary>
		public List<OptionData> SetItemEffectRack = new List<OptionData>();
		/// <summary>
		/// Kept free of duplicates only when codes are added through SetCompleteTutorialCode.
		/// </summary>
		public List<int> TutorialCompleteCodeList = new List<int>();
		public List<int> StorySceneCompleteList = new List<int>();
		public ObscuredInt CurrentNormalSkillPoint;
		public ObscuredInt CurrentGuardianSkillPoint;
		public ObscuredInt MaxBuySkillPoint;
		public ObscuredInt MaxNormalSkillPoint;
		public ObscuredInt RiftRemainPlayCount;
		public ObscuredInt RiftPlayCountMax;
		public ObscuredInt RiftResetCount;
		public ObscuredInt WeeklyRemainPlayCount;
		public ObscuredInt WeeklyPlayCountMax;
		public ObscuredInt WeeklyResetCount;
		public ObscuredInt PvPRemainPlayCount;
		public ObscuredInt PvPResetCount;
		public ObscuredInt GuardianRaidRemainPlayCount;
		public ObscuredInt GuardianRaidPlayCountMax;
		public ObscuredInt GuardianRaidResetCount;
		public eTextColorKey TitleColorType;
		public Define.Character.eClass ClassType;
		/// <summary>
		/// Unlike the other lists this one has no initializer and starts out null.
		/// </summary>
		public List<ulong> EquipItems;
		/// <summary>
		/// Read both by act and stage number (FindNormalStage) and by 1-based list position
		/// (GetNormalStage and the setters), so list order matters to the positional methods.
		/// </summary>
		public List<StageInfo> NormalStageInfo = new List<StageInfo>();
		public List<StageInfo> EliteStageInfo = new List<StageInfo>();
		public List<ServantInfo> ServantRack = new List<ServantInfo>();
		public ItemInfo EquipedCostumeItem;
		public ActRewardInfo StageActRewardInfo = new ActRewardInfo();
		public MyPvPRankInfo MyPvPRankInfoData = new MyPvPRankInfo();
		public StageNormalInfo StageNormalInfoData = new StageNormalInfo();
		public StageEliteInfo StageEliteInfoData = new StageEliteInfo();
		public StageRiftInfo StageRiftInfoData = new StageRiftInfo();
		public StageTranscendenceInfo StageTranscendenceInfoData = new StageTranscendenceInfo();
		public StageGuardianRaidInfo StageGuardianRaidInfoData = new StageGuardianRaidInfo();
		public NoticeStateInfo noticeStateInfo = new NoticeStateInfo();
		public GameServiceInfo gameServiceInfo = new GameServiceInfo();
		/// <summary>
		/// Static, so the threshold is shared by every CharacterInfo; IgnoreInventoryWarning
		/// compares free slots against it.
		/// </summary>
		public static int InventoryCheckMinimum = 3;
		public bool isAutoSkill;
		public int m_nRemainCallFreindCount;

		/// <summary>
		/// Returns the ImprovedAbility of the first equipped weapon found in ItemRack, or 0 when no
		/// weapon is equipped.
		/// </summary>
		public float GetWeaponeAbility()
		{
			ItemInfo itemInfo = this.ItemRack.Find((ItemInfo target) => target.IsEquipCheck && target.EquipType == eEquipType.Weapon);
			if (itemInfo == null)
			{
				return 0f;
			}
			return (float)itemInfo.ImprovedAbility;
		}
		/// <summary>
		/// Enhance level of the first equipped weapon, or 0 with no weapon equipped.
		/// </summary>
		public int GetEquipWaeponEnhanceLevel()
		{
			ItemInfo itemInfo = this.ItemRack.Find((ItemInfo target) => target.IsEquipCheck && target.EquipType == eEquipType.Weapon);
			if (itemInfo == null)
			{
				return 0;
			}
			return (int)itemInfo.EnhanceLevel;
		}
		/// <summary>
		/// Grade of the first equipped weapon; with no weapon equipped it returns Normal, which
		/// cannot be told apart from an equipped Normal weapon.
		/// </summary>
		public Define.Item.eGrade GetWeaponeGrade()
		{
			ItemInfo itemInfo = this.ItemRack.Find((ItemInfo target) => target.IsEquipCheck && target.EquipType == eEquipType.Weapon);
			if (itemInfo == null)
			{
				return Define.Item.eGrade.Normal;
			}
			return itemInfo.ItemGrade;
		}
		/// <summary>
		/// Free inventory slots: capacity from the InvenExtend row, minus every ItemRack entry,
		/// minus Worthes stacks that target the Worthes inventory and still hold a count. Example:
		/// capacity 100, 90 rack items and 5 non-empty stacks give 5. The result can be negative,
		/// and it is 0 when the grade has no table row.
		/// </summary>
		public int GetInventoryResidual()
		{
			GameDatascript.InvenExtend invenExtend = EodGameDatascriptManager.Get.InvenExtendTable.GetData(this.InvenExtendGrade);
			if (invenExtend == null)
			{
				return 0;
			}
			// Empty stacks (Count 0) take no slot, so a stack uses space only while it holds
			// something.
			int count = this.Worthes.FindAll((ItemInfo target) => target.eTargetInvenType == TableEnum.eTargetInventoryType.Worthes && target.Count > 0).Count;
			int count2 = this.ItemRack.Count;
			int accumulateValue = invenExtend.accumulateValue;
			return accumulateValue - count2 - count;
		}

		/// <summary>
		/// True when fewer than InventoryCheckMinimum slots are free; with the default 3, residual
		/// 2 gives true and residual 3 gives false.
		/// </summary>
		public bool IgnoreInventoryWarning()
		{
			return CharacterInfo.InventoryCheckMinimum > this.GetInventoryResidual();
		}

		/// <summary>
		/// Returns true when count new items fit, and returns false after opening the overflow
		/// popup with message and okCallBack when they don't. The tutorial check comes first, so
		/// during a tutorial everything fits.
		/// </summary>
		public bool CheckInventoryOverflow(int count, string message, Action okCallBack = null)
		{
			if (EodTutorialManager.Get.m_nowProgressTutorialData != null)
			{
				return true;
			}
			// Nothing to add always fits, even if the inventory is already over capacity.
			if (count == 0)
			{
				return true;
			}
			// Example: residual 5 and count 6 opens the popup; count 5 still passes because only a
			// strict overflow fails.
			if (count > this.GetInventoryResidual())
			{
				// The state change happens before the popup text is set, so the popup is already
				// in place when SetText runs.
				EodStateManager.Get.InState(eStatePosition.InvenOverflowPopup);
				EodUIInvenOverflowPopup.Get.SetText(message, okCallBack);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Decides by target inventory type alone, not by free space. Inventory, Equip and
		/// GuardianStone items always pass. A Worthes item passes only when the character has no
		/// stack of it or the stack is empty. Any other target type fails.
		/// </summary>
		public bool CheckVaildItemCount(GameDatascript.Item itemData)
		{
			if (itemData.targetInventoryType == TableEnum.eTargetInventoryType.Inventory || itemData.targetInventoryType == TableEnum.eTargetInventoryType.Equip || itemData.targetInventoryType == TableEnum.eTargetInventoryType.GuardianStone)
			{
				return true;
			}
			if (itemData.targetInventoryType == TableEnum.eTargetInventoryType.Worthes)
			{
				ItemInfo itemInfo = this.FindWorthes(itemData.generalTypeCode);
				if (itemInfo == null || itemInfo.Count == 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True only when a stack of this item already exists and adding would exceed the table's
		/// itemStack limit. Example: limit 999, Count 990 and addAmount 10 give 1000, which is
		/// over, so the result is true. With no existing stack, or null itemData, it returns false.
		/// </summary>
		public bool CheckItemStackOverFlow(GameDatascript.Item itemData, int addAmount)
		{
			if (itemData == null)
			{
				return false;
			}
			ItemInfo itemInfo = this.Worthes.Find((ItemInfo target) => target.GeneralTypeCode == itemData.generalTypeCode);
			return itemInfo != null && itemData.itemStack < itemInfo.Count + addAmount;
		}

		/// <summary>
		/// Same rule as CheckInventoryOverflow without the popup: true in a tutorial, for a count
		/// of zero, or when count is at most the free slots.
		/// </summary>
		public bool CheckInventoryItemCount(int count)
		{
			return EodTutorialManager.Get.m_nowProgressTutorialData != null || (count == 0 || count <= this.GetInventoryResidual());
		}

		/// <summary>
		/// Returns a new list of every servant whose IsEquipCheck is true; the list created first
		/// is replaced by the FindAll result.
		/// </summary>
		public List<ServantInfo> GetEquipServants()
		{
			List<ServantInfo> result = new List<ServantInfo>();
			bool isEquip_Flag = true;
			result = this.ServantRack.FindAll(delegate(ServantInfo target)
			{
				bool isEquipCheck = target.IsEquipCheck;
				return isEquipCheck == isEquip_Flag;
			});
			return result;
		}
		/// <summary>
		/// First servant that is both equipped and of the given general type code, or null.
		/// </summary>
		public ServantInfo GetEquipGeneralTypeCodeServant(int nGeneralTypeCode)
		{
			return this.ServantRack.Find((ServantInfo target) => target.IsEquipCheck && target.GeneralTypeCode == nGeneralTypeCode);
		}
		/// <summary>
		/// Stores the title and its colour key; any zero or negative colour value is stored as key
		/// 0.
		/// </summary>
		public void SetCharacterTitle(string strTitle, int eTextColorType)
		{
			this.Title = strTitle;
			if (eTextColorType <= 0)
			{
				eTextColorType = 0;
			}
			this.TitleColorType = (eTextColorKey)eTextColorType;
		}
		/// <summary>
		/// Rebuilds SetItemEffectRack from the equipped ItemRack entries. It counts how many
		/// equipped pieces share each setGroupId and adds one to three set options by piece count.
		/// Group id 0 and groups with fewer than two pieces add nothing.
		/// </summary>
		public void SetGroupItemEffect()
		{
			this.SetItemEffectRack.Clear();
			// Every equipped item adds its group id, duplicates included, so the later Count per
			// distinct id is the number of equipped pieces of that set.
			List<ItemInfo> list = this.ItemRack.FindAll((ItemInfo target) => target.IsEquipCheck == true);
			if (list != null)
			{
				List<int> setGroupIds = new List<int>();
				using (List<ItemInfo>.Enumerator enumerator = list.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ItemInfo current = enumerator.Current;
						setGroupIds.Add(current.ItemData.setGroupId);
					}
				}
				foreach (int setID in setGroupIds.Distinct<int>().ToList<int>())
				{
					// Thresholds are cumulative: 2 pieces add option 1, 3 or 4 pieces add options
					// 1 and 2, and 5 or more add all three. Example: four pieces of set 7 add
					// options 1 and 2 of set 7's row.
					int count = setGroupIds.Count((int findID) => findID == setID);
					if (count < 2 || setID == 0)
					{
					}
					else
					{
						GameDatascript.ItemSet itemSet = EodGameDatascriptManager.Get.ItemSetTable.GetData(setID);
						if (count >= 2)
						{
							OptionData optionData = new OptionData();
							optionData.optionDivision = itemSet.optionDivision1;
							optionData.value = itemSet.optionValue1;
							this.SetItemEffectRack.Add(optionData);
						}
						if (count >= 3)
						{
							OptionData optionData2 = new OptionData();
							optionData2.optionDivision = itemSet.optionDivision2;
							optionData2.value = itemSet.optionValue2;
							this.SetItemEffectRack.Add(optionData2);
						}
						if (count >= 5)
						{
							OptionData optionData3 = new OptionData();
							optionData3.optionDivision = itemSet.optionDivision3;
							optionData3.value = itemSet.optionValue3;
							this.SetItemEffectRack.Add(optionData3);
						}
					}
				}
			}
		}
		/// <summary>
		/// Routes gained experience by level. At Level 50 it all goes to guardian experience; below
		/// 50 it goes to the character path, which may itself hand over to the guardian path on
		/// reaching 50.
		/// </summary>
		public void AddExperienceValue(long addExp)
		{
			if (this.Level == 50)
			{
				this.CalculateGuardianExperience(addExp);
			}
			else
			{
				this.CalculateCharacterExperience(addExp);
			}
		}

		/// <summary>
		/// Turns level plus in-level experience into an accumulated total using the current level
		/// row's needExperience. It then finds the row whose range holds the total plus addExp and
		/// splits that into a new Level and remainder. Example: needExperience 300 at level 3,
		/// Experience 50 and addExp 200 give 550. If the matching row is level 4 with
		/// needExperience 500, the result is Level 4 with Experience 50.
		/// </summary>
		private void CalculateCharacterExperience(long addExp)
		{
			int level = this.Level;
			GameDatascript.PlayerLevelExperience playerLevelExperience = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData(level);
			if (playerLevelExperience == null)
			{
				// Without a row for the current level nothing changes, so Level and Experience are
				// left exactly as they were.
				return;
			}
			long num = playerLevelExperience.needExperience + this.Experience;
			GameDatascript.PlayerLevelExperience playerLevelExperience2 = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetAccumulateExperienceRangeData(num + addExp);
			// A total past the table's last range also leaves both fields unchanged.
			if (playerLevelExperience2 == null)
			{
				return;
			}
			this.Level = playerLevelExperience2.level;
			this.Experience = num + addExp - playerLevelExperience2.needExperience;
			if (this.Level == 50)
			{
				// On reaching level 50 the guardian level is raised to at least 1 before guardian
				// experience is added, so the guardian table lookup starts from a real level.
				this.GuardianLevel = ((this.GuardianLevel > 1) ? this.GuardianLevel.GetDecrypted() : 1);
				this.CalculateGuardianExperience(addExp);
			}
		}

		/// <summary>
		/// Same accumulate-and-split scheme as the character path, using gAccumulationExp from the
		/// guardian level table. Guardian level 2000 stops all further gain, and a missing row or
		/// an out-of-range total leaves both guardian fields unchanged.
		/// </summary>
		private void CalculateGuardianExperience(long addExp)
		{
			int num = this.GuardianLevel;
			if (num == 2000)
			{
				return;
			}
			GameDatascript.CharacterGuardianLevel characterGuardianLevel = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetData(num);
			if (characterGuardianLevel == null)
			{
				return;
			}
			long accumulatedExp = characterGuardianLevel.gAccumulationExp + this.GuardianExperience;
			GameDatascript.CharacterGuardianLevel characterGuardianLevel2 = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetAccumulateExperienceRangeData(accumulatedExp + addExp);
			if (characterGuardianLevel2 == null)
			{
				return;
			}
			this.GuardianLevel = characterGuardianLevel2.guardianlevel;
			this.GuardianExperience = accumulatedExp + addExp - characterGuardianLevel2.gAccumulationExp;
		}

		/// <summary>
		/// Runs the same set-bonus computation as SetGroupItemEffect on this instance, with the
		/// same thresholds of 2, 3 and 5 pieces; a change to one rule has to be made in both
		/// methods to keep them equal.
		/// </summary>
		public void SetMatchingUserItemEffect()
		{
			this.SetItemEffectRack.Clear();
			CharacterInfo characterInfo = this;
			if (characterInfo != null)
			{
				List<ItemInfo> list = characterInfo.ItemRack.FindAll((ItemInfo target) => target.IsEquipCheck == true);
				if (list != null)
				{
					List<int> setGroupIds = new List<int>();
					using (List<ItemInfo>.Enumerator enumerator = list.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							ItemInfo current = enumerator.Current;
							setGroupIds.Add(current.ItemData.setGroupId);
						}
					}
					foreach (int setID in setGroupIds.Distinct<int>().ToList<int>())
					{
						int count = setGroupIds.Count((int findID) => findID == setID);
						if (count < 2 || setID == 0)
						{
						}
						else
						{
							GameDatascript.ItemSet itemSet = EodGameDatascriptManager.Get.ItemSetTable.GetData(setID);
							if (count >= 2)
							{
								OptionData optionData = new OptionData();
								optionData.optionDivision = itemSet.optionDivision1;
								optionData.value = itemSet.optionValue1;
								this.SetItemEffectRack.Add(optionData);
							}
							if (count >= 3)
							{
								OptionData optionData2 = new OptionData();
								optionData2.optionDivision = itemSet.optionDivision2;
								optionData2.value = itemSet.optionValue2;
								this.SetItemEffectRack.Add(optionData2);
							}
							if (count >= 5)
							{
								OptionData optionData3 = new OptionData();
								optionData3.optionDivision = itemSet.optionDivision3;
								optionData3.value = itemSet.optionValue3;
								this.SetItemEffectRack.Add(optionData3);
							}
						}
					}
				}
			}
			else
			{
				UnityEngine.Debug.LogError("characterInfo is null");
			}
		}
		/// <summary>
		/// Stores the earlier level; CheckTranscendenceDungeonNotice treats a nonzero value as one
		/// of its conditions.
		/// </summary>
		public void SetBeforeCharacterLevel(int nLevel)
		{
			this.BeforeLevel = nLevel;
		}
		/// <summary>
		/// Notice for the weekly dungeon: needs level 15 or more and at least one remaining weekly
		/// play.
		/// </summary>
		public bool CheckWeeklyDungeonNotice()
		{
			bool result = false;
			if (this.Level >= 15 && this.WeeklyRemainPlayCount > 0)
			{
				result = true;
			}
			return result;
		}
		/// <summary>
		/// Notice for PvP: needs level 15 or more and at least one remaining PvP play.
		/// </summary>
		public bool CheckPvPDungeonNotice()
		{
			bool result = false;
			if (this.Level >= 15 && this.PvPRemainPlayCount > 0)
			{
				result = true;
			}
			return result;
		}
		/// <summary>
		/// Notice for the rift: needs level 25 or more and at least one remaining rift play.
		/// </summary>
		public bool CheckRiftDungeonNotice()
		{
			bool result = false;
			if (this.Level >= 25 && this.RiftRemainPlayCount > 0)
			{
				result = true;
			}
			return result;
		}
		/// <summary>
		/// Needs level 25 or more and a nonzero BeforeLevel; no play count is checked here.
		/// </summary>
		public bool CheckTranscendenceDungeonNotice()
		{
			bool result = false;
			if (this.Level >= 25 && this.BeforeLevel != 0)
			{
				result = true;
			}
			return result;
		}
		/// <summary>
		/// Adds nCount to the Worthes stack with this general type code. With no stack, it builds
		/// one from the item table row and appends it to Worthes. An unknown code only logs. Count
		/// is not clamped here, so a negative nCount can push an existing stack below zero.
		/// </summary>
		public void AddMaterialCount(int generalTypeCode, int nCount)
		{
			ItemInfo itemInfo = null;
			itemInfo = this.Worthes.Find((ItemInfo item) => item.GeneralTypeCode == generalTypeCode);
			if (itemInfo != null)
			{
				itemInfo.Count += nCount;
			}
			else
			{
				GameDatascript.Item data = EodGameDatascriptManager.Get.ItemTable.GetData(generalTypeCode);
				if (data != null)
				{
					itemInfo = new ItemInfo();
					itemInfo.GeneralTypeCode = data.generalTypeCode;
					itemInfo.EquipType = data.equipType;
					itemInfo.ItemGrade = data.grade;
					itemInfo.Grade = data.itemGrade;
					itemInfo.Count = nCount;
					this.Worthes.Add(itemInfo);
				}
				else
				{
					UnityEngine.Debug.LogError("AddMaterialCount Item Data Null - generalTypeCode : " + generalTypeCode + " nCount : " + nCount);
				}
			}
		}

		/// <summary>
		/// Looks up by act and stage number, returning the first match or null.
		/// </summary>
		public StageInfo FindNormalStage(int nAct, int stageNo)
		{
			StageInfo result = null;
			result = this.NormalStageInfo.Find((StageInfo stage) => stage.actNo == nAct && stage.stageNo == stageNo);
			return result;
		}
		
		/// <summary>
		/// Returns a new list with every normal stage of the act, in NormalStageInfo order.
		/// </summary>
		public List<StageInfo> GetNormalStageList(int actNo)
		{
			IEnumerable<StageInfo> source = from stage in this.NormalStageInfo
			where stage.actNo == actNo
			select stage;
			return source.ToList<StageInfo>();
		}

		/// <summary>
		/// Returns the stage's isOpen flag; a stage that isn't in the list counts as false, and
		/// only act 1 stage 1 logs an error when missing.
		/// </summary>
		public bool CheckCompleteNormalStage(int nAct, int stageNo)
		{
			bool result = false;
			StageInfo stageInfo = null;
			stageInfo = this.NormalStageInfo.Find((StageInfo stage) => stage.actNo == nAct && stage.stageNo == stageNo);
			if (stageInfo != null)
			{
				result = stageInfo.isOpen;
			}
			else
			{
				if (nAct == 1 && stageNo == 1)
				{
					UnityEngine.Debug.LogError("SetNormalStageOpenState Data is null : " + nAct + " " + stageNo);
				}
			}
			return result;
		}
		/// <summary>
		/// True only when exactly 10 stages of the act are open; an act with fewer, or with more
		/// than 10 open, gives false.
		/// </summary>
		public bool CheckCompleteNormalStageInAct(int actNo)
		{
			bool result = false;
			int num = 0;
			List<StageInfo> normalStageList = this.GetNormalStageList(actNo);
			foreach (StageInfo current in normalStageList)
			{
				if (current.isOpen)
				{
					num++;
				}
			}
			if (num == 10)
			{
				result = true;
			}
			return result;
		}
		/// <summary>
		/// nNowStage is a 1-based position in NormalStageInfo, not a stage number: 1 returns the
		/// first entry, while 0, negatives or values past the count return null.
		/// </summary>
		public StageInfo GetNormalStage(int nNowStage)
		{
			StageInfo result = null;
			int num = 0;
			using (List<StageInfo>.Enumerator enumerator = this.NormalStageInfo.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					StageInfo current = enumerator.Current;
					num++;
					if (num == nNowStage)
					{
						result = current;
						break;
					}
				}
			}
			return result;
		}
		public int GetNormalStageCount()
		{
			return this.NormalStageInfo.Count;
		}
		/// <summary>
		/// Opens the stage at 1-based position nNowStage; out-of-range positions change nothing.
		/// </summary>
		public void SetNormalStageOpenState(int nNowStage)
		{
			StageInfo stageInfo = null;
			int num = 0;
			using (List<StageInfo>.Enumerator enumerator = this.NormalStageInfo.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					StageInfo current = enumerator.Current;
					num++;
					if (num == nNowStage)
					{
						stageInfo = current;
						break;
					}
				}
			}
			if (stageInfo != null)
			{
				stageInfo.isOpen = true;
			}
		}
		/// <summary>
		/// Keeps the best grade only: stored 2 with nowGrade 1 stays 2, while nowGrade 3 replaces
		/// it; out-of-range positions change nothing.
		/// </summary>
		public void SetNormalStageClearGradeState(int nNowStage, int nowGrade)
		{
			StageInfo stageInfo = null;
			int num = 0;
			using (List<StageInfo>.Enumerator enumerator = this.NormalStageInfo.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					StageInfo current = enumerator.Current;
					num++;
					if (num == nNowStage)
					{
						stageInfo = current;
						break;
					}
				}
			}
			if (stageInfo != null && stageInfo.clearGrade < nowGrade)
			{
				stageInfo.clearGrade = nowGrade;
			}
		}
		/// <summary>
		/// Elite counterpart of FindNormalStage, by act and stage number.
		/// </summary>
		public StageInfo FindEliteStage(int nAct, int stageNo)
		{
			StageInfo result = null;
			result = this.EliteStageInfo.Find((StageInfo stage) => stage.actNo == nAct && stage.stageNo == stageNo);
			return result;
		}

		/// <summary>
		/// Returns a new list of the act's elite stages in list order.
		/// </summary>
		public List<StageInfo> GetEliteStageList(int actNo)
		{
			IEnumerable<StageInfo> source = from stage in this.EliteStageInfo
			where stage.actNo == actNo
			select stage;
			return source.ToList<StageInfo>();
		}
		/// <summary>
		/// Positional lookup in EliteStageInfo, 1-based, null when out of range.
		/// </summary>
		public StageInfo GetEliteStage(int nNowStage)
		{
			StageInfo result = null;
			int num = 0;
			using (List<StageInfo>.Enumerator enumerator = this.EliteStageInfo.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					StageInfo current = enumerator.Current;
					num++;
					if (num == nNowStage)
					{
						result = current;
						break;
					}
				}
			}
			return result;
		}
		public int GetEliteStageCount()
		{
			return this.EliteStageInfo.Count;
		}
		/// <summary>
		/// Opens the elite stage at 1-based position nNowStage.
		/// </summary>
		public void SetEliteStageOpenState(int nNowStage)
		{
			StageInfo stageInfo = null;
			int num = 0;
			using (List<StageInfo>.Enumerator enumerator = this.EliteStageInfo.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					StageInfo current = enumerator.Current;
					num++;
					if (num == nNowStage)
					{
						stageInfo = current;
						break;
					}
				}
			}
			if (stageInfo != null)
			{
				stageInfo.isOpen = true;
			}
		}
		/// <summary>
		/// Raises, never lowers, the elite stage's clear grade at the given position.
		/// </summary>
		public void SetEliteStageClearGradeState(int nNowStage, int nowGrade)
		{
			StageInfo stageInfo = null;
			int num = 0;
			using (List<StageInfo>.Enumerator enumerator = this.EliteStageInfo.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					StageInfo current = enumerator.Current;
					num++;
					if (num == nNowStage)
					{
						stageInfo = current;
						break;
					}
				}
			}
			if (stageInfo != null && stageInfo.clearGrade < nowGrade)
			{
				stageInfo.clearGrade = nowGrade;
			}
		}
		/// <summary>
		/// Search by unique item ID over the whole ItemRack, equipped or not.
		/// </summary>
		public ItemInfo FindItem(ulong itemID)
		{
			return this.ItemRack.Find((ItemInfo item) => item.ID == itemID);
		}
		/// <summary>
		/// Like FindItem but also requires the item to be equipped; an unequipped item with that ID
		/// gives null.
		/// </summary>
		public ItemInfo FindEquipItem(ulong itemID)
		{
			ItemInfo result = null;
			result = this.ItemRack.Find(delegate(ItemInfo item)
			{
				bool isEquip_Flag = true;
				return item.ID == itemID && item.IsEquipCheck == isEquip_Flag;
			});
			return result;
		}
		/// <summary>
		/// First Worthes stack with this general type code, or null.
		/// </summary>
		public ItemInfo FindWorthes(int typeCode)
		{
			ItemInfo result = null;
			result = this.Worthes.Find((ItemInfo item) => item.GeneralTypeCode == typeCode);
			return result;
		}
		/// <summary>
		/// First Worthes stack of this equip type; if several stacks share a type, the later ones
		/// are never returned.
		/// </summary>
		public ItemInfo GetWorthesType(eEquipType equipType)
		{
			ItemInfo result = null;
			result = this.Worthes.Find((ItemInfo item) => item.EquipType == equipType);
			return result;
		}
		/// <summary>
		/// First Worthes entry whose IsNewItem equals the argument, so false finds an entry already
		/// seen.
		/// </summary>
		public ItemInfo GetNewWorthesType(bool IsNew)
		{
			ItemInfo result = null;
			result = this.Worthes.Find((ItemInfo item) => item.IsNewItem == IsNew);
			return result;
		}
		
		public ItemInfo GetWorthesTypeAndGrade(eEquipType equipType, Define.Item.eGrade itemGrade)
		{
			ItemInfo itemInfo = this.Worthes.Find((ItemInfo item) => item.EquipType == equipType && item.ItemGrade == itemGrade);
			return itemInfo;
		}
		
		/// <summary>
		/// Every Worthes entry of the equip type, empty stacks included, in a new list.
		/// </summary>
		public List<ItemInfo> GetWorthesListByType(eEquipType equipType)
		{
			List<ItemInfo> result = null;
			IEnumerable<ItemInfo> source = from item in this.Worthes
			where item.EquipType == equipType
			select item;
			result = source.ToList<ItemInfo>();
			return result;
		}
		
		/// <summary>
		/// Like GetWorthesListByType but drops stacks with a zero or negative Count.
		/// </summary>
		public List<ItemInfo> GetWorthesListByTypeAndCount(eEquipType equipType)
		{
			List<ItemInfo> result = null;
			IEnumerable<ItemInfo> source = from item in this.Worthes
			where item.EquipType == equipType && item.Count > 0
			select item;
			result = source.ToList<ItemInfo>();
			return result;
		}

		/// <summary>
		/// Game cash is read from EodDataManager.Get, not from Worthes; any other type returns the
		/// first stack's Count, or 0 if there is none.
		/// </summary>
		public int GetWorthesItemCount(eEquipType equipType)
		{
			int result = 0;
			if (equipType == eEquipType.GameCash)
			{
				result = global::EodDataManager.Get.GameCashMoney;
			}
			else
			{
				ItemInfo itemInfo = this.Worthes.Find((ItemInfo item) => item.EquipType == equipType);
				if (itemInfo != null)
				{
					result = itemInfo.Count;
				}
			}
			return result;
		}

		/// <summary>
		/// Changes the first Worthes stack of this equip type, adding nCount or overwriting with
		/// it, and clamps at 0. Example: Count 5 and nCount -8 gives -3, which is stored as 0. The
		/// existing stack is checked before the game-cash branch, so game cash only changes when
		/// Worthes has no stack of that type.
		/// </summary>
		public ItemInfo AddWorthesItemCount(eEquipType equipType, int nCount, bool overWriteCount = false)
		{
			ItemInfo itemInfo = this.Worthes.Find((ItemInfo item) => item.EquipType == equipType);
			if (itemInfo != null)
			{
				if (overWriteCount)
				{
					itemInfo.Count = nCount;
				}
				else
				{
					itemInfo.Count += nCount;
				}
				if (itemInfo.Count < 0)
				{
					itemInfo.Count = 0;
				}
			}
			else if (equipType == eEquipType.GameCash)
			{
				if (overWriteCount)
				{
					global::EodDataManager.Get.GameCashMoney = nCount;
				}
				else
				{
					global::EodDataManager.Get.GameCashMoney += nCount;
				}
			}
			else
			{
				// The new entry is built from the table's item for this equip type, marked new and
				// returned to the caller; it is not appended to Worthes in this method.
				GameDatascript.Item itemType = EodGameDatascriptManager.Get.ItemTable.GetItemType(equipType);
				if (itemType != null)
				{
					itemInfo = new ItemInfo(itemType.generalTypeCode, nCount);
					itemInfo.IsNewItem = true;
				}
				else
				{
					UnityEngine.Debug.LogError("~~~~~~~~ Null *** AppendWorthes ~~~~~~~~~eEquipType : " + equipType);
				}
			}
			return itemInfo;
		}
		/// <summary>
		/// Same as the equip-type overload but keyed by general type code. An existing stack is
		/// marked new and changed without clamping. A missing one is either game cash, updated
		/// globally with null returned, or a new ItemInfo that is returned and not appended here.
		/// An unknown code logs and returns null.
		/// </summary>
		public ItemInfo AddWorthesItemCount(int generalTypeCode, int nCount, bool overWriteCount = false)
		{
			ItemInfo itemInfo = null;
			itemInfo = this.Worthes.Find((ItemInfo item) => item.GeneralTypeCode == generalTypeCode);
			if (itemInfo != null)
			{
				itemInfo.IsNewItem = true;
				if (overWriteCount)
				{
					itemInfo.Count = nCount;
				}
				else
				{
					itemInfo.Count += nCount;
				}
			}
			else
			{
				GameDatascript.Item data = EodGameDatascriptManager.Get.ItemTable.GetData(generalTypeCode);
				if (data != null)
				{
					if (data.equipType == eEquipType.GameCash)
					{
						if (overWriteCount)
						{
							global::EodDataManager.Get.GameCashMoney = nCount;
						}
						else
						{
							global::EodDataManager.Get.GameCashMoney += nCount;
						}
					}
					else
					{
						itemInfo = new ItemInfo(generalTypeCode, nCount);
						itemInfo.IsNewItem = true;
					}
				}
				else
				{
					UnityEngine.Debug.LogError("~~~~~~~~ Null *** AppendWorthes ~~~~~~~~~generalTypeCode : " + generalTypeCode);
				}
			}
			return itemInfo;
		}
		/// <summary>
		/// Overwrites the count of an existing stack only; if no stack of that type exists, nothing
		/// is created.
		/// </summary>
		public void SetWorthesItemCount(eEquipType equipType, int nCount)
		{
			ItemInfo itemInfo = this.Worthes.Find((ItemInfo item) => item.EquipType == equipType);
			if (itemInfo != null)
			{
				itemInfo.Count = nCount;
			}
		}
		public void SetNewWorthesItem(bool isNew)
		{
			IEnumerable<ItemInfo> source = from item in this.Worthes
			where item.IsNewItem == isNew
			select item;
			List<ItemInfo> list = source.ToList<ItemInfo>();
			using (List<ItemInfo>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ItemInfo current = enumerator.Current;
					current.IsNewItem = isNew;
				}
			}
		}
		/// <summary>
		/// First guardian stone with this general type code, or null.
		/// </summary>
		public ItemInfo FindGuardianStone(int typeCode)
		{
			ItemInfo result = null;
			result = this.GuardianStones.Find((ItemInfo item) => item.GeneralTypeCode == typeCode);
			return result;
		}
		
		/// <summary>
		/// First guardian stone of the equip type, or null.
		/// </summary>
		public ItemInfo GetGuardianStoneType(eEquipType equipType)
		{
			ItemInfo result = null;
			result = this.GuardianStones.Find((ItemInfo item) => item.EquipType == equipType);
			return result;
		}
		
		/// <summary>
		/// Uses LastOrDefault, so this returns the last matching stone in the list, unlike the
		/// Worthes and pet versions, which return the first.
		/// </summary>
		public ItemInfo GetNewGuardianStoneType(bool IsNew)
		{
			ItemInfo result = null;
			result = this.GuardianStones.LastOrDefault((ItemInfo item) => item.IsNewItem == IsNew);
			return result;
		}
		
		/// <summary>
		/// First guardian stone matching both the equip type and the grade.
		/// </summary>
		public ItemInfo GetGuardianStoneTypeAndGrade(eEquipType equipType, Define.Item.eGrade itemGrade)
		{
			ItemInfo itemInfo = this.GuardianStones.Find((ItemInfo item) => item.EquipType == equipType && item.ItemGrade == itemGrade);
			return itemInfo;
		}
		
		/// <summary>
		/// New list of every guardian stone of the equip type.
		/// </summary>
		public List<ItemInfo> GetGuardianStoneListByType(eEquipType equipType)
		{
			List<ItemInfo> result = null;
			IEnumerable<ItemInfo> source = from item in this.GuardianStones
			where item.EquipType == equipType
			select item;
			result = source.ToList<ItemInfo>();
			return result;
		}
		
		/// <summary>
		/// New list of the guardian stones flagged as equipped.
		/// </summary>
		public List<ItemInfo> GetEquipGuardianStoneListByType()
		{
			List<ItemInfo> result = null;
			IEnumerable<ItemInfo> source = from item in this.GuardianStones
			where item.IsEquipCheck == true
			select item;
			result = source.ToList<ItemInfo>();
			return result;
		}
		
		/// <summary>
		/// Matches on SlotIndex only; the stone's IsNewItem flag is not checked.
		/// </summary>
		public ItemInfo GetNewGuardianStoneBySlot(int nSlot)
		{
			ItemInfo result = null;
			result = this.GuardianStones.Find((ItemInfo item) => item.SlotIndex == nSlot);
			return result;
		}
		
		/// <summary>
		/// Stones with a positive SlotIndex, which this class treats as slotted.
		/// </summary>
		public List<ItemInfo> GetGuardianStoneListBySlot()
		{
			List<ItemInfo> result = null;
			IEnumerable<ItemInfo> source = from item in this.GuardianStones
			where item.SlotIndex > 0
			select item;
			result = source.ToList<ItemInfo>();
			return result;
		}
		
		/// <summary>
		/// Count of the first guardian stone of the equip type, or 0.
		/// </summary>
		public int GetGuardianStonesItemCount(eEquipType equipType)
		{
			int result = 0;
			ItemInfo itemInfo = this.GuardianStones.Find((ItemInfo item) => item.EquipType == equipType);
			if (itemInfo != null)
			{
				result = itemInfo.Count;
			}
			return result;
		}
		
		public void SetNewGuardianStoneItem(bool isNew)
		{
			IEnumerable<ItemInfo> source = from item in this.GuardianStones
			where item.IsNewItem == isNew
			select item;
			List<ItemInfo> list = source.ToList<ItemInfo>();
			using (List<ItemInfo>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ItemInfo current = enumerator.Current;
					current.IsNewItem = isNew;
				}
			}
		}
		
		/// <summary>
		/// First pet item with this general type code, or null.
		/// </summary>
		public ItemInfo FindPetItem(int typeCode)
		{
			ItemInfo result = null;
			result = this.PetItemList.Find((ItemInfo item) => item.GeneralTypeCode == typeCode);
			return result;
		}
		
		public ItemInfo GetPetItemType(eEquipType equipType)
		{
			ItemInfo result = null;
			result = this.PetItemList.Find((ItemInfo item) => item.EquipType == equipType);
			return result;
		}
		
		/// <summary>
		/// First pet item whose IsNewItem equals the argument.
		/// </summary>
		public ItemInfo GetNewPetItemType(bool IsNew)
		{
			ItemInfo result = null;
			result = this.PetItemList.Find((ItemInfo item) => item.IsNewItem == IsNew);
			return result;
		}
		
		public ItemInfo GetPetItemTypeAndGrade(eEquipType equipType, Define.Item.eGrade itemGrade)
		{
			// First pet item matching both equip type and grade.
			ItemInfo itemInfo = this.PetItemList.Find((ItemInfo item) => item.EquipType == equipType && item.ItemGrade == itemGrade);
			return itemInfo;
		}
		
		/// <summary>
		/// New list of every pet item of the equip type.
		/// </summary>
		public List<ItemInfo> GetPetItemListByType(eEquipType equipType)
		{
			List<ItemInfo> result = null;
			IEnumerable<ItemInfo> source = from item in this.PetItemList
			where item.EquipType == equipType
			select item;
			result = source.ToList<ItemInfo>();
			return result;
		}
		
		/// <summary>
		/// New list of the pet items flagged as equipped.
		/// </summary>
		public List<ItemInfo> GetEquipPetItemListByType()
		{
			List<ItemInfo> result = null;
			IEnumerable<ItemInfo> source = from item in this.PetItemList
			where item.IsEquipCheck == true
			select item;
			result = source.ToList<ItemInfo>();
			return result;
		}
		
		/// <summary>
		/// Matches on SlotIndex only, like the guardian stone version.
		/// </summary>
		public ItemInfo GetNewPetItemBySlot(int nSlot)
		{
			ItemInfo result = null;
			result = this.PetItemList.Find((ItemInfo item) => item.SlotIndex == nSlot);
			return result;
		}
		
		/// <summary>
		/// Pet items with a positive SlotIndex.
		/// </summary>
		public List<ItemInfo> GetPetItemListBySlot()
		{
			List<ItemInfo> result = null;
			IEnumerable<ItemInfo> source = from item in this.PetItemList
			where item.SlotIndex > 0
			select item;
			result = source.ToList<ItemInfo>();
			return result;
		}
		/// <summary>
		/// Count of the first pet item of the equip type, or 0.
		/// </summary>
		public int GetPetItemCount(eEquipType equipType)
		{
			int result = 0;
			ItemInfo itemInfo = this.PetItemList.Find((ItemInfo item) => item.EquipType == equipType);
			if (itemInfo != null)
			{
				result = itemInfo.Count;
			}
			return result;
		}
		public void SetNewPetItemItem(bool isNew)
		{
			IEnumerable<ItemInfo> source = from item in this.PetItemList
			where item.IsNewItem == isNew
			select item;
			List<ItemInfo> list = source.ToList<ItemInfo>();
			using (List<ItemInfo>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ItemInfo current = enumerator.Current;
					current.IsNewItem = isNew;
				}
			}
		}
		/// <summary>
		/// Avatar with this ID that is also equipped; an unequipped match gives null.
		/// </summary>
		public AvatarInfo FindEquipAvatar(int itemID)
		{
			AvatarInfo result = null;
			result = this.AvatarRack.Find(delegate(AvatarInfo item)
			{
				bool isEquip_Flag = true;
				return item.ID == itemID && item.IsEquipCheck == isEquip_Flag;
			});
			return result;
		}
		/// <summary>
		/// Equipped avatar with this general type code.
		/// </summary>
		public AvatarInfo FindAvatarEquipGeneralCode(int itemCode)
		{
			AvatarInfo result = null;
			result = this.AvatarRack.Find(delegate(AvatarInfo item)
			{
				bool isEquip_Flag = true;
				return item.GeneralTypeCode == itemCode && item.IsEquipCheck == isEquip_Flag;
			});
			return result;
		}
		/// <summary>
		/// Avatar with this general type code whether equipped or not.
		/// </summary>
		public AvatarInfo FindAvatarGeneralCode(int itemCode)
		{
			AvatarInfo result = null;
			result = this.AvatarRack.Find((AvatarInfo item) => item.GeneralTypeCode == itemCode);
			return result;
		}
		/// <summary>
		/// Equipped avatar in the given equip slot type.
		/// </summary>
		public AvatarInfo FindAvatarItemType(eEquipType eEquipType)
		{
			AvatarInfo result = null;
			result = this.AvatarRack.Find(delegate(AvatarInfo item)
			{
				bool isEquip_Flag = true;
				return item.EquipType == eEquipType && item.IsEquipCheck == isEquip_Flag;
			});
			return result;
		}
		/// <summary>
		/// Walks the whole rack without stopping, so if several equipped items share the type, the
		/// last one in ItemRack is returned; the weapon getters above use Find and return the
		/// first.
		/// </summary>
		public ItemInfo GetEquipItem(eEquipType equipType)
		{
			ItemInfo result = null;
			foreach (ItemInfo current in this.ItemRack)
			{
				if (current.IsEquipCheck && current.EquipType == equipType)
				{
					result = current;
				}
			}
			return result;
		}
		/// <summary>
		/// Builds the equipment set as it would look with pChangeItem worn. It takes every equipped
		/// item of another equip type and adds the candidate, which replaces whatever fills its
		/// slot now. With null, it returns all equipped items. Each call returns a new list.
		/// </summary>
		public List<ItemInfo> GetEquipItems(ItemInfo pChangeItem = null)
		{
			List<ItemInfo> list = null;
			if (pChangeItem != null)
			{
				IEnumerable<ItemInfo> source = from item in this.ItemRack
				where item.IsEquipCheck && item.EquipType != pChangeItem.EquipType
				select item;
				list = source.ToList<ItemInfo>();
				list.Add(pChangeItem);
			}
			else
			{
				IEnumerable<ItemInfo> source2 = from item in this.ItemRack
				where item.IsEquipCheck == true
				select item;
				list = source2.ToList<ItemInfo>();
			}
			return list;
		}
		/// <summary>
		/// Offers the auto-equip popup for a new gear item of the Inventory, Equip or GuardianStone
		/// type. The offer is made when nothing of its equip type is equipped, or when its
		/// ImprovedAbility is strictly higher; equal or lower does nothing.
		/// </summary>
		public void CheckAutoEquipmentItem(ItemInfo itemInfo)
		{
			if (itemInfo == null)
			{
				return;
			}
			if (itemInfo.eTargetInvenType != TableEnum.eTargetInventoryType.Inventory && itemInfo.eTargetInvenType != TableEnum.eTargetInventoryType.Equip && itemInfo.eTargetInvenType != TableEnum.eTargetInventoryType.GuardianStone)
			{
				return;
			}
			ItemInfo equipItem = this.GetEquipItem(itemInfo.EquipType);
			string text = "ItemAutoEquipmentPopup";
			if (equipItem != null)
			{
				if (itemInfo.ImprovedAbility > equipItem.ImprovedAbility)
				{
					// If the popup already exists, the item is queued on it instead of opening a
					// second popup; otherwise the state is entered, the popup is generated, shown
					// and given the item.
					if (EodUIManager.Get.ExistUIUnit(text))
					{
						EodUIItemAutoEquipmentPopup eodUIItemAutoEquipmentPopup = EodUIManager.Get.GetUIUnit(text) as EodUIItemAutoEquipmentPopup;
						eodUIItemAutoEquipmentPopup.ReserveAutoEquipmentPopup(itemInfo);
					}
					else
					{
						EodStateManager.Get.InState(eStatePosition.ItemAutoEquipmentPopup);
						EodUIItemAutoEquipmentPopup eodUIItemAutoEquipmentPopup2 = EodUIManager.Get.GenerateUIUnit(text, null) as EodUIItemAutoEquipmentPopup;
						if (eodUIItemAutoEquipmentPopup2 != null)
						{
							eodUIItemAutoEquipmentPopup2.SetVisible(true);
							eodUIItemAutoEquipmentPopup2.SetEodUIItemAutoEquipmentPopup(itemInfo);
						}
					}
				}
			}
			else if (EodUIManager.Get.ExistUIUnit(text))
			{
				EodUIItemAutoEquipmentPopup eodUIItemAutoEquipmentPopup3 = EodUIManager.Get.GetUIUnit(text) as EodUIItemAutoEquipmentPopup;
				eodUIItemAutoEquipmentPopup3.ReserveAutoEquipmentPopup(itemInfo);
			}
			else
			{
				EodStateManager.Get.InState(eStatePosition.ItemAutoEquipmentPopup);
				EodUIItemAutoEquipmentPopup eodUIItemAutoEquipmentPopup4 = EodUIManager.Get.GenerateUIUnit(text, null) as EodUIItemAutoEquipmentPopup;
				if (eodUIItemAutoEquipmentPopup4 != null)
				{
					eodUIItemAutoEquipmentPopup4.SetVisible(true);
					eodUIItemAutoEquipmentPopup4.SetEodUIItemAutoEquipmentPopup(itemInfo);
				}
			}
		}
		/// <summary>
		/// Active skill with this code, equipped or not.
		/// </summary>
		public SkillInfo FindActiveSkillByCode(int skillCode)
		{
			return this.ActiveSkillRack.Find((SkillInfo skill) => skill.GeneralTypeCode == skillCode);
		}
		/// <summary>
		/// True only when the active skill exists and its IsEquip flag is set.
		/// </summary>
		public bool CheckEquipSkill(int skillCode)
		{
			bool result = false;
			SkillInfo skillInfo = this.ActiveSkillRack.Find((SkillInfo skill) => skill.GeneralTypeCode == skillCode);
			if (skillInfo != null && skillInfo.IsEquip)
			{
				result = true;
			}
			return result;
		}
		public List<int> GetFindEquipSkillIndexList()
		{
			List<int> list = new List<int>();
			SkillInfo skillInfo = null;
			// Each of the 4 passes looks up the equipped skill in slot i, so the list gets one
			// code per filled slot.
			for (int i = 0; i <= 3; i++)
			{
				skillInfo = this.ActiveSkillRack.Find((SkillInfo skill) => skill.IsEquip == true && skill.SkillLaneIndex == i);
				if (skillInfo != null)
				{
					list.Add(skillInfo.GeneralTypeCode);
				}
			}
			return list;
		}
		/// <summary>
		/// Requires lane index, the equipped flag and equip lane to all match.
		/// </summary>
		public SkillInfo FindEquipSkillInfo(int nSlotIndex, int nEquipLane)
		{
			SkillInfo result = null;
			result = this.ActiveSkillRack.Find((SkillInfo skill) => skill.SkillLaneIndex == nSlotIndex && skill.IsEquip && skill.SkillEquipeLane == nEquipLane);
			return result;
		}
		/// <summary>
		/// Same lookup as FindEquipSkillInfo without the equipped check, so it also finds a skill
		/// that still holds the slot values but is flagged unequipped.
		/// </summary>
		public SkillInfo FindBeforeSkillInfo(int nRegistrationSlotIndex, int nSkillEquipLane)
		{
			SkillInfo result = null;
			result = this.ActiveSkillRack.Find((SkillInfo skill) => skill.SkillLaneIndex == nRegistrationSlotIndex && skill.SkillEquipeLane == nSkillEquipLane);
			return result;
		}
		/// <summary>
		/// Returns the skill in that slot to its unequipped values: IsEquip false, lane index -1
		/// and equip lane 0; an empty slot changes nothing.
		/// </summary>
		public void SetEquipSkillCancellation(int nRegistrationSlotIndex, int nSkillEquipLane)
		{
			SkillInfo skillInfo = null;
			skillInfo = this.ActiveSkillRack.Find((SkillInfo skill) => skill.SkillLaneIndex == nRegistrationSlotIndex && skill.SkillEquipeLane == nSkillEquipLane);
			if (skillInfo != null)
			{
				skillInfo.IsEquip = false;
				skillInfo.SkillLaneIndex = -1;
				skillInfo.SkillEquipeLane = 0;
			}
		}
		/// <summary>
		/// Writes all three equip fields from the arguments, so it can equip or unequip; an unknown
		/// skill code changes nothing.
		/// </summary>
		public void SetSkillEquip(int skillCode, bool bCheck, int nRegistrationActiveSkillIndex, int nSkillEquipLane)
		{
			SkillInfo skillInfo = this.ActiveSkillRack.Find((SkillInfo skill) => skill.GeneralTypeCode == skillCode);
			if (skillInfo != null)
			{
				skillInfo.IsEquip = bCheck;
				skillInfo.SkillLaneIndex = nRegistrationActiveSkillIndex;
				skillInfo.SkillEquipeLane = nSkillEquipLane;
			}
		}
		/// <summary>
		/// Resets active skills to level 1 and passive skills to level 0, matching the point
		/// counters below. Active levels above 1 cost points, so level 1 is the free base. The two
		/// point counters are then set from the arguments.
		/// </summary>
		public void SetSkillLevelInitialize(int remainDefaultSkillPoint, int remainPurchasedSkillPoint)
		{
			using (List<SkillInfo>.Enumerator enumerator = this.ActiveSkillRack.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					SkillInfo current = enumerator.Current;
					current.SkillUpgradeLv = 1;
				}
			}
			using (List<SkillInfo>.Enumerator enumerator2 = this.PassiveSkillRack.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					SkillInfo current2 = enumerator2.Current;
					current2.SkillUpgradeLv = 0;
				}
			}
			this.CurrentNormalSkillPoint = remainDefaultSkillPoint;
			this.MaxBuySkillPoint = remainPurchasedSkillPoint;
		}
		/// <summary>
		/// Resets every guardian skill to level 0 and sets the remaining guardian points from the
		/// argument.
		/// </summary>
		public void SetGuardianSkillLevelInitialize(int remainDefaultSkillPoint)
		{
			using (List<SkillInfo>.Enumerator enumerator = this.GuardianSkillRack.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					SkillInfo current = enumerator.Current;
					current.SkillUpgradeLv = 0;
				}
			}
			this.CurrentGuardianSkillPoint = remainDefaultSkillPoint;
		}

		/// <summary>
		/// Recomputes skill points. The earned maximum is the table's skillPoint summed over levels
		/// 1 to Level, skipping missing rows. Current points are bought points plus earned points
		/// minus points spent on Core active and Passive skills. Example: earned 4, bought 2, a
		/// Core skill at level 3 (2 spent) and a passive at level 1 (1 spent) give 3. Guardian
		/// points are the table count for GuardianLevel minus the summed guardian skill levels.
		/// </summary>
		public void CalculateSkillPoint()
		{
			int num = 0;
			for (int i = 1; i < this.Level + 1; i++)
			{
				GameDatascript.PlayerLevelExperience playerLevelExperience = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData(i);
				if (playerLevelExperience != null)
				{
					num += playerLevelExperience.skillPoint;
				}
			}
			this.MaxNormalSkillPoint = num;
			int usedSkillPoint = this.GetUpgradeActiveSkillPointByType(TableEnum.eSkillType.Core) + this.GetUpgradePassiveSkillPointByType(TableEnum.eSkillType.Passive);
			this.CurrentNormalSkillPoint = (this.MaxBuySkillPoint + this.MaxNormalSkillPoint - usedSkillPoint);
			int upgradeGuardianSkillPointByType = this.GetUpgradeGuardianSkillPointByType(TableEnum.eSkillType.Guardian);
			int dataSkillPointCount = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetDataSkillPointCount(this.GuardianLevel);
			this.CurrentGuardianSkillPoint = (dataSkillPointCount - upgradeGuardianSkillPointByType);
		}
		/// <summary>
		/// Sums level minus 1 over all active skills, so level 4 counts 3 and levels 0 and 1 count
		/// nothing.
		/// </summary>
		public int GetUpgradeActiveSkillPointCount()
		{
			int num = 0;
			foreach (SkillInfo current in this.ActiveSkillRack)
			{
				if (current.SkillUpgradeLv >= 1)
				{
					num += current.SkillUpgradeLv - 1;
				}
			}
			return num;
		}
		/// <summary>
		/// Same level-minus-1 sum, limited to active skills of the given skill type.
		/// </summary>
		public int GetUpgradeActiveSkillPointByType(TableEnum.eSkillType eType)
		{
			int num = 0;
			List<SkillInfo> list = null;
			IEnumerable<SkillInfo> source = from skill in this.ActiveSkillRack
			where skill.SkillType == eType
			select skill;
			list = source.ToList<SkillInfo>();
			using (List<SkillInfo>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					SkillInfo current = enumerator.Current;
					if (current.SkillUpgradeLv >= 1)
					{
						num += current.SkillUpgradeLv - 1;
					}
				}
			}
			return num;
		}
		/// <summary>
		/// Passive skill with this code, or null.
		/// </summary>
		public SkillInfo FindPassiveSkillByCode(int skillCode)
		{
			return this.PassiveSkillRack.Find((SkillInfo skill) => skill.GeneralTypeCode == skillCode);
		}
		
		/// <summary>
		/// Picks the rack by skill type; any type other than Core, Passive or Guardian returns
		/// null.
		/// </summary>
		public SkillInfo FindAllTypeSkill(int skillCode, TableEnum.eSkillType eSkillType)
		{
			SkillInfo result = null;
			switch (eSkillType)
			{
			case TableEnum.eSkillType.Core:
				result = this.ActiveSkillRack.Find((SkillInfo skill) => skill.GeneralTypeCode == skillCode);
				break;
			case TableEnum.eSkillType.Passive:
				result = this.PassiveSkillRack.Find((SkillInfo skill) => skill.GeneralTypeCode == skillCode);
				break;
			case TableEnum.eSkillType.Guardian:
				result = this.GuardianSkillRack.Find((SkillInfo skill) => skill.GeneralTypeCode == skillCode);
				break;
			}
			return result;
		}
		/// <summary>
		/// First passive skill in the given lane index.
		/// </summary>
		public SkillInfo FindPassiveSkilBySlot(int nSlotIndex)
		{
			SkillInfo result = null;
			result = this.PassiveSkillRack.Find((SkillInfo skill) => skill.SkillLaneIndex == nSlotIndex);
			return result;
		}
		/// <summary>
		/// First passive skill whose equip lane matches.
		/// </summary>
		public SkillInfo FindPassiveSkillByType(int nEquipLane)
		{
			SkillInfo result = null;
			result = this.PassiveSkillRack.Find((SkillInfo skill) => skill.SkillEquipeLane == nEquipLane);
			return result;
		}
		/// <summary>
		/// Passive skill matching both lane index and equip lane.
		/// </summary>
		public SkillInfo FindPassiveSkillInfo(int nSlotIndex, int nEquipLane)
		{
			SkillInfo result = null;
			result = this.PassiveSkillRack.Find((SkillInfo skill) => skill.SkillLaneIndex == nSlotIndex && skill.SkillEquipeLane == nEquipLane);
			return result;
		}
		/// <summary>
		/// Over the whole passive rack this counts level minus 1 per skill, while the by-type
		/// version below counts the full level.
		/// </summary>
		public int GetUpgradePassiveSkillPointCount()
		{
			int num = 0;
			foreach (SkillInfo current in this.PassiveSkillRack)
			{
				if (current.SkillUpgradeLv >= 1)
				{
					num += current.SkillUpgradeLv - 1;
				}
			}
			return num;
		}
		/// <summary>
		/// Counts each passive skill's full level, so level 1 costs 1 point. This is the version
		/// CalculateSkillPoint uses.
		/// </summary>
		public int GetUpgradePassiveSkillPointByType(TableEnum.eSkillType eType)
		{
			int num = 0;
			List<SkillInfo> list = null;
			IEnumerable<SkillInfo> source = from skill in this.PassiveSkillRack
			where skill.SkillType == eType
			select skill;
			list = source.ToList<SkillInfo>();
			using (List<SkillInfo>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					SkillInfo current = enumerator.Current;
                    if (current.SkillUpgradeLv >= 1)
                    {
                        num += current.SkillUpgradeLv;
                    }
				}
			}
			return num;
		}
		/// <summary>
		/// Resets guardian skill levels to 0 without touching CurrentGuardianSkillPoint, unlike the
		/// overload that takes a point value.
		/// </summary>
		public void SetGuardianSkillLevelInitialize()
		{
			using (List<SkillInfo>.Enumerator enumerator = this.GuardianSkillRack.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					SkillInfo current = enumerator.Current;
					current.SkillUpgradeLv = 0;
				}
			}
		}
		/// <summary>
		/// Guardian skill with this code, or null.
		/// </summary>
		public SkillInfo FindGuardianSkillByCode(int skillCode)
		{
			return this.GuardianSkillRack.Find((SkillInfo skill) => skill.GeneralTypeCode == skillCode);
		}
		/// <summary>
		/// First guardian skill in the given lane index.
		/// </summary>
		public SkillInfo FindGuardianSkilBySlot(int nSlotIndex)
		{
			SkillInfo result = null;
			result = this.GuardianSkillRack.Find((SkillInfo skill) => skill.SkillLaneIndex == nSlotIndex);
			return result;
		}
		
		/// <summary>
		/// Counts each guardian skill's full level, level 1 included.
		/// </summary>
		public int GetUpgradeGuardianSkillPointCount()
		{
			int num = 0;
			foreach (SkillInfo current in this.GuardianSkillRack)
			{
				if (current.SkillUpgradeLv >= 1)
				{
					num += current.SkillUpgradeLv;
				}
			}
			return num;
		}
		/// <summary>
		/// Full-level sum for guardian skills of one type; CalculateSkillPoint subtracts it from
		/// the guardian table's point count.
		/// </summary>
		public int GetUpgradeGuardianSkillPointByType(TableEnum.eSkillType eType)
		{
			int num = 0;
			List<SkillInfo> list = null;
			IEnumerable<SkillInfo> source = from skill in this.GuardianSkillRack
			where skill.SkillType == eType
			select skill;
			list = source.ToList<SkillInfo>();
			using (List<SkillInfo>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					SkillInfo current = enumerator.Current;
					if (current.SkillUpgradeLv >= 1)
					{
						num += current.SkillUpgradeLv;
					}
				}
			}
			return num;
		}
		/// <summary>
		/// Adds the code only when it is not already in the list; the scan reads the whole list
		/// with no early exit.
		/// </summary>
		public void SetCompleteTutorialCode(int nCode)
		{
			bool flag = true;
			using (List<int>.Enumerator enumerator = this.TutorialCompleteCodeList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					int current = enumerator.Current;
					if (current == nCode)
					{
						flag = false;
					}
				}
			}
			if (flag)
			{
				this.TutorialCompleteCodeList.Add(nCode);
			}
		}
		/// <summary>
		/// Same duplicate-free add for completed story scenes.
		/// </summary>
		public void SetCompleteStorySceneCode(int nCode)
		{
			bool flag = true;
			using (List<int>.Enumerator enumerator = this.StorySceneCompleteList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					int current = enumerator.Current;
					if (current == nCode)
					{
						flag = false;
					}
				}
			}
			if (flag)
			{
				this.StorySceneCompleteList.Add(nCode);
			}
		}
		/// <summary>
		/// Linear search that stops at the first match.
		/// </summary>
		public bool CheckCompleteStorySceneCode(int nCode)
		{
			bool result = false;
			using (List<int>.Enumerator enumerator = this.StorySceneCompleteList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					int current = enumerator.Current;
					if (current == nCode)
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Feeds every stat source into pOptMng through AddItemOptionEntity, in this order:
		/// equipped items, then set effects, then passive skills, then equipped avatars, then
		/// guardian skills, then guild skills. Entries without a table row are logged and skipped.
		/// </summary>
		public void InitCharacterOption(COptionManager pOptMng, Client.EodAbilityStatus pAbility)
		{
			foreach (ItemInfo current in this.ItemRack)
			{
				if (!current.IsEquipCheck)
				{
				}
				else
				{
					GameDatascript.Item data = EodGameDatascriptManager.Get.ItemTable.GetData(current.GeneralTypeCode);
					if (data == null)
					{
						UnityEngine.Debug.LogError("Item Data Null : " + current.GeneralTypeCode);
					}
					else
					{
						// The base option uses the item's ImprovedAbility as its value, followed
						// by the item's fixed, random and socket option lists.
						pOptMng.AddItemOptionEntity((EOptionBase)data.optionDivision, (float)current.ImprovedAbility);
						foreach (OptionData current2 in current.FixedOptionList)
						{
							pOptMng.AddItemOptionEntity((EOptionBase)current2.optionDivision, current2.value);
						}
						foreach (OptionData current3 in current.RandomOptionList)
						{
							pOptMng.AddItemOptionEntity((EOptionBase)current3.optionDivision, current3.value);
						}
						foreach (OptionData current4 in current.SocketOptionList)
						{
							pOptMng.AddItemOptionEntity((EOptionBase)current4.optionDivision, current4.value);
						}
					}
				}
			}
			// Uses whatever SetItemEffectRack holds now, so set effects are current here only if
			// one of the set-effect methods was run first.
			foreach (OptionData current5 in this.SetItemEffectRack)
			{
				pOptMng.AddItemOptionEntity((EOptionBase)current5.optionDivision, current5.value);
			}
			foreach (SkillInfo current6 in this.PassiveSkillRack)
			{
				GameDatascript.PassiveSkill data2 = EodGameDatascriptManager.Get.PassiveSkillTable.GetData(current6.GeneralTypeCode);
				if (data2 == null)
				{
					UnityEngine.Debug.LogError("PassiveSkill Data Null : " + current6.GeneralTypeCode);
				}
				else
				{
					// Passive skills above the character's Level add nothing, and neither do those
					// at level 0.
					if (data2.openLevel > this.Level)
					{
					}
					else
					{
						if (current6.SkillUpgradeLv >= 1)
						{
							// Value grows linearly with skill level: base 10, step 2 and level 3
							// give 10 + 2 * 3 = 16.
							float value = (float)(data2.optionBaseValue + data2.optionUpAdd * current6.SkillUpgradeLv);
							pOptMng.AddItemOptionEntity((EOptionBase)data2.optionCode, value);
						}
					}
				}
			}
			foreach (AvatarInfo current7 in this.AvatarRack)
			{
				if (current7.IsEquipCheck)
				{
					pOptMng.AddItemOptionEntity((EOptionBase)current7.OptionDivision, current7.OptionAbility);
				}
			}
			foreach (SkillInfo current8 in this.GuardianSkillRack)
			{
				// Guardian skill rows come from the PassiveSkillTable too, but they are gated by
				// GuardianLevel instead of Level, and a locked one is only logged.
				GameDatascript.PassiveSkill data3 = EodGameDatascriptManager.Get.PassiveSkillTable.GetData(current8.GeneralTypeCode);
				if (data3 == null)
				{
					UnityEngine.Debug.LogError("GuardianSkill Data Null : " + current8.GeneralTypeCode);
				}
				else
				{
					if (data3.openLevel > this.GuardianLevel)
					{
						UnityEngine.Debug.Log("뭔가 이상함 서버가 다루는게 나을듯" + current8.SkillEquipeLane + " " + data3.skillCode + " " + data3.openLevel);
					}
					else
					{
						if (current8.SkillUpgradeLv >= 1)
						{
							float guardianOptionValue = (float)(data3.optionBaseValue + data3.optionUpAdd * current8.SkillUpgradeLv);
							pOptMng.AddItemOptionEntity((EOptionBase)data3.optionCode, guardianOptionValue);
						}
					}
				}
			}
			// Guild skills come from the global guild info, not from this character, and each row
			// is looked up by skill code and level together.
			if (global::EodDataManager.Get.guildInfo.Skills != null)
			{
				foreach (Protocol.Common.Data.GuildSkill current9 in global::EodDataManager.Get.guildInfo.Skills)
				{
					GameDatascript.GuildSkill data4 = EodGameDatascriptManager.Get.GuildSkillTable.GetData(current9.skill.skillCode, current9.skill.level);
					if (data4 != null)
					{
						pOptMng.AddItemOptionEntity((EOptionBase)data4.optionCode, data4.optionValue);
					}
				}
			}
		}
	}
}
