/*
 * Holds one stage reward row in which most numeric values are stored twice: the plain value and a
 * second copy made from it by DataPacking.Packing. Each int or float setter writes both copies
 * together. Each matching getter first passes the pair to DataPacking.IsHacking and, if that
 * reports a mismatch, calls EodGameManager.Get.HackingQuitApplication before returning the plain
 * value. The three enum-typed members keep a single field and skip the check.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System;
	using UnityEngine;

	[Serializable]
	public sealed class StageReward
	{
		/// <summary>
		/// Equals the number of public properties below (eleven), counting the three enum members
		/// that have no packed copy.
		/// </summary>
		public const int MemberCount = 11;

		/// <summary>
		/// Each value-and-packing pair is written only by its property setter. Assigning an
		/// _Original field directly, without recomputing its _Packing partner, leaves the pair out
		/// of step for the next getter check.
		/// </summary>
		private int rewardGeneralCode_Original;
		private int rewardGeneralCode_Packing;
		
		private int stageGeneralCode_Original;
		private int stageGeneralCode_Packing;
		
		/// <summary>
		/// Enum fields such as this one have no packed partner, so writes and reads go straight
		/// through with no check.
		/// </summary>
		private PelveBex.EvilOfDarkness.Define.Character.eClass requiredClass_Original;
		
		private int act_Original;
		private int act_Packing;
		
		private int stageNo_Original;
		private int stageNo_Packing;
		
		private int generalTypeCode_Original;
		private int generalTypeCode_Packing;
		
		private int itemMinCount_Original;
		private int itemMinCount_Packing;
		
		private int itemMaxCount_Original;
		private int itemMaxCount_Packing;
		
		/// <summary>
		/// This is the only float pair, so Packing and IsHacking are called here with float
		/// arguments rather than ints.
		/// </summary>
		private float dropRate_Original;
		private float dropRate_Packing;
		
		private eEquipType equipType_Original;
		
		private PelveBex.EvilOfDarkness.Define.Item.eGrade grade_Original;
	
		public int rewardGeneralCode
		{
			get 
			{ 
				// The check runs on every read, before the value is returned. Once
				// HackingQuitApplication comes back, the getter still returns the plain field
				// unchanged.
				if(DataPacking.IsHacking(rewardGeneralCode_Original, rewardGeneralCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return rewardGeneralCode_Original; 
			}
			set 
			{ 
				rewardGeneralCode_Original = value;
				// The packed copy is made from the value just stored, so the pair agrees as soon
				// as the setter finishes.
				rewardGeneralCode_Packing = DataPacking.Packing(rewardGeneralCode_Original);
			}
		}
		
		public int stageGeneralCode
		{
			get 
			{ 
				if(DataPacking.IsHacking(stageGeneralCode_Original, stageGeneralCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return stageGeneralCode_Original; 
			}
			set 
			{ 
				stageGeneralCode_Original = value;
				stageGeneralCode_Packing = DataPacking.Packing(stageGeneralCode_Original);
			}
		}
		
		public PelveBex.EvilOfDarkness.Define.Character.eClass requiredClass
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
				if(DataPacking.IsHacking(act_Original, act_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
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
				if(DataPacking.IsHacking(stageNo_Original, stageNo_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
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
				if(DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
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
		
		public int itemMinCount
		{
			get 
			{ 
				if(DataPacking.IsHacking(itemMinCount_Original, itemMinCount_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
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
				if(DataPacking.IsHacking(itemMaxCount_Original, itemMaxCount_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return itemMaxCount_Original; 
			}
			set 
			{ 
				itemMaxCount_Original = value;
				itemMaxCount_Packing = DataPacking.Packing(itemMaxCount_Original);
			}
		}
		
		public float dropRate
		{
			get 
			{ 
				if(DataPacking.IsHacking(dropRate_Original, dropRate_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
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
		
		public PelveBex.EvilOfDarkness.Define.Item.eGrade grade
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
