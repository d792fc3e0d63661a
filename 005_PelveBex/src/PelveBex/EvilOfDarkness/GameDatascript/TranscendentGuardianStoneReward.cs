/*
 * Holds one reward row: each numeric property is a guarded pair whose setter stores the value and
 * then DataPacking.Packing of it, and whose getter runs DataPacking.IsHacking on the pair and
 * calls EodGameManager.Get.HackingQuitApplication when that returns true, before returning the
 * stored value. The three enum properties, requiredClass, equipType and grade, are each kept in a
 * single field and are never checked.
 */
using UnityEngine;
using System;
using static PelveBex.EvilOfDarkness.Define.Item;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.GameDatascript;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class TranscendentGuardianStoneReward
	{
		/// <summary>
		/// Counts all eleven public properties, checked and unchecked alike; it must change
		/// whenever a property is added or removed.
		/// </summary>
		public const int MemberCount = 11;
		private int rewardGeneralCode_Original;
		private int rewardGeneralCode_Packing;
		private int stageGeneralCode_Original;
		private int stageGeneralCode_Packing;
		/// <summary>
		/// Enum stored alone; its getter returns it and its setter writes it with no paired value.
		/// </summary>
		private eClass requiredClass_Original;
		private int act_Original;
		private int act_Packing;
		private int stageNo_Original;
		private int stageNo_Packing;
		private int generalTypeCode_Original;
		private int generalTypeCode_Packing;
		/// <summary>
		/// itemMinCount and itemMaxCount are separate pairs and neither setter compares them, so a
		/// row with a minimum of 5 and a maximum of 2 is stored exactly as given.
		/// </summary>
		private int itemMinCount_Original;
		private int itemMinCount_Packing;
		private int itemMaxCount_Original;
		private int itemMaxCount_Packing;
		/// <summary>
		/// dropRate has no range limit in its setter; 0, negative or very large ints are stored as
		/// given and packed like any other value.
		/// </summary>
		private int dropRate_Original;
		private int dropRate_Packing;
		private eEquipType equipType_Original;
		private eGrade grade_Original;
	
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
				// Write order matters: Packing reads the field just assigned, so setting 8 stores
				// 8 and then Packing(8) in the companion.
				rewardGeneralCode_Original = value;
				rewardGeneralCode_Packing = DataPacking.Packing(rewardGeneralCode_Original);
			}
		}
		public int stageGeneralCode
		{
			get
			{
				if (DataPacking.IsHacking(stageGeneralCode_Original, stageGeneralCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return stageGeneralCode_Original;
			}
			set
			{
				stageGeneralCode_Original = value;
				stageGeneralCode_Packing = DataPacking.Packing(stageGeneralCode_Original);
			}
		}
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
		public int act
		{
			get
			{
				if (DataPacking.IsHacking(act_Original, act_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return act_Original;
			}
			set
			{
				act_Original = value;
				act_Packing = DataPacking.Packing(act_Original);
			}
		}
		public int stageNo
		{
			get
			{
				if (DataPacking.IsHacking(stageNo_Original, stageNo_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return stageNo_Original;
			}
			set
			{
				stageNo_Original = value;
				stageNo_Packing = DataPacking.Packing(stageNo_Original);
			}
		}
		public int generalTypeCode
		{
			get
			{
				if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return generalTypeCode_Original;
			}
			set
			{
				generalTypeCode_Original = value;
				generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
			}
		}
		public int itemMinCount
		{
			get
			{
				if (DataPacking.IsHacking(itemMinCount_Original, itemMinCount_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return itemMinCount_Original;
			}
			set
			{
				itemMinCount_Original = value;
				itemMinCount_Packing = DataPacking.Packing(itemMinCount_Original);
			}
		}
		public int itemMaxCount
		{
			get
			{
				if (DataPacking.IsHacking(itemMaxCount_Original, itemMaxCount_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return itemMaxCount_Original;
			}
			set
			{
				itemMaxCount_Original = value;
				itemMaxCount_Packing = DataPacking.Packing(itemMaxCount_Original);
			}
		}
		/// <summary>
		/// The getter's check compares only this field with its own companion; it puts no bound on
		/// the rate itself.
		/// </summary>
		public int dropRate
		{
			get
			{
				if (DataPacking.IsHacking(dropRate_Original, dropRate_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return dropRate_Original;
			}
			set
			{
				dropRate_Original = value;
				dropRate_Packing = DataPacking.Packing(dropRate_Original);
			}
		}
		public eEquipType equipType
		{
			get
			{
				return equipType_Original;
			}
			set
			{
				equipType_Original = value;
			}
		}
		/// <summary>
		/// The last property, an unchecked enum like equipType and requiredClass.
		/// </summary>
		public eGrade grade
		{
			get
			{
				return grade_Original;
			}
			set
			{
				grade_Original = value;
			}
		}		
	}
}
