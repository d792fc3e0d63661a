/*
 * Holds one reward drop entry in a single shape, whatever reward table it came from. Each
 * constructor copies the same fields from its source row: the reward and stage codes, the class
 * requirement, act and stage number, item code, minimum and maximum count, drop rate, equip type
 * and grade. This lets reward lists built from stage, elite, weekly, rift, transcendent or
 * guardian-raid tables be handled the same way. The AddReward group form has no stage context, so
 * it fills the stage-related fields with -1 and no class, and fixes the result as a normal-grade
 * material using the group's item code, count range and drop rate.
 */
using System;
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.Define.Character;
using static PelveBex.EvilOfDarkness.Define.Item;

namespace PelveBex.EvilOfDarkness.Data
{
	[System.Serializable]
	public class CRewardItemData
	{
		public int RewardGeneralCode;
		public int StageGeneralCode;
		public PelveBex.EvilOfDarkness.Define.Character.eClass RequiredClass;
		public int Act;
		public int StageNo;
		public int GeneralTypeCode;
		public int ItemMinCount;
		public int ItemMaxCount;
		/// <summary>
		/// Copied unchanged from the source table. This class does no scaling or range checking on
		/// the rate.
		/// </summary>
		public float DropRate;
		public eEquipType EquipType;
		public  PelveBex.EvilOfDarkness.Define.Item.eGrade Grade;
		
		public CRewardItemData(StageReward data)
		{
			RewardGeneralCode = data.rewardGeneralCode;
			StageGeneralCode = data.stageGeneralCode;
			RequiredClass = data.requiredClass;
			Act = data.act;
			StageNo = data.stageNo;
			GeneralTypeCode = data.generalTypeCode;
			ItemMinCount = data.itemMinCount;
			ItemMaxCount = data.itemMaxCount;
			DropRate = data.dropRate;
			EquipType = data.equipType;
			Grade = data.grade;
		}
		
		public CRewardItemData(EliteStageReward data)
		{
			RewardGeneralCode = data.rewardGeneralCode;
			StageGeneralCode = data.stageGeneralCode;
			RequiredClass = data.requiredClass;
			Act = data.act;
			StageNo = data.stageNo;
			GeneralTypeCode = data.generalTypeCode;
			ItemMinCount = data.itemMinCount;
			ItemMaxCount = data.itemMaxCount;
			DropRate = data.dropRate;
			EquipType = data.equipType;
			Grade = data.grade;
		}
		
		public CRewardItemData(WeeklyStageReward data)
		{
			RewardGeneralCode = data.rewardGeneralCode;
			StageGeneralCode = data.stageGeneralCode;
			RequiredClass = data.requiredClass;
			Act = data.act;
			StageNo = data.stageNo;
			GeneralTypeCode = data.generalTypeCode;
			ItemMinCount = data.itemMinCount;
			ItemMaxCount = data.itemMaxCount;
			DropRate = data.dropRate;
			EquipType = data.equipType;
			Grade = data.grade;
		}
		
		public CRewardItemData(RiftStageReward data)
		{
			RewardGeneralCode = data.rewardGeneralCode;
			StageGeneralCode = data.stageGeneralCode;
			RequiredClass = data.requiredClass;
			Act = data.act;
			StageNo = data.stageNo;
			GeneralTypeCode = data.generalTypeCode;
			ItemMinCount = data.itemMinCount;
			ItemMaxCount = data.itemMaxCount;
			DropRate = data.dropRate;
			EquipType = data.equipType;
			Grade = data.grade;
		}
		
		public CRewardItemData(TranscendentStageReward data)
		{
			RewardGeneralCode = data.rewardGeneralCode;
			StageGeneralCode = data.stageGeneralCode;
			RequiredClass = data.requiredClass;
			Act = data.act;
			StageNo = data.stageNo;
			GeneralTypeCode = data.generalTypeCode;
			ItemMinCount = data.itemMinCount;
			ItemMaxCount = data.itemMaxCount;
			DropRate = data.dropRate;
			EquipType = data.equipType;
			Grade = data.grade;
		}
		
		public CRewardItemData(GuardianRaidReward data)
		{
			RewardGeneralCode = data.rewardGeneralCode;
			StageGeneralCode = data.stageGeneralCode;
			RequiredClass = data.requiredClass;
			Act = data.act;
			StageNo = data.stageNo;
			GeneralTypeCode = data.generalTypeCode;
			ItemMinCount = data.itemMinCount;
			ItemMaxCount = data.itemMaxCount;
			DropRate = data.dropRate;
			EquipType = data.equipType;
			Grade = data.grade;
		}
		
		
		public CRewardItemData(AddReward.GroupType data)
		{
			// -1 marks the reward and stage identifiers as absent, because an add-reward group
			// belongs to no stage.
			RewardGeneralCode = -1;
			StageGeneralCode = -1;
			RequiredClass = eClass.None;
			Act = -1;
			StageNo = -1;
			GeneralTypeCode = data.generalTypeCode;
			ItemMinCount = data.dropItemCountMin;
			ItemMaxCount = data.dropItemCountMax;
			DropRate = data.dropRate;
			// Group rewards are always recorded as Material of Normal grade, whatever the item
			// code refers to.
			EquipType = eEquipType.Material;
			Grade = PelveBex.EvilOfDarkness.Define.Item.eGrade.Normal;
			
		}
	}
}
