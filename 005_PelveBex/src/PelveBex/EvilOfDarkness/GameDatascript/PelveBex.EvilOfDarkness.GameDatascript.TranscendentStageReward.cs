/*
 * Holds one reward row: reward and stage codes, act, stage number, type code, item count range,
 * drop rate, required class, equipment type and grade. Each int or float property keeps two
 * private fields. The setter stores the value in _Original and then stores the DataPacking.Packing
 * result of it in _Packing. The getter passes both fields to DataPacking.IsHacking before
 * returning _Original. The enum properties keep one field with no such check, and all values must
 * be written through the setters so each pair is filled together.
 */
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class TranscendentStageReward
	{
		/// <summary>
		/// Eleven, one per public property below; a paired _Original/_Packing set counts as one
		/// member, not two.
		/// </summary>
		public const int MemberCount = 11;

		/// <summary>
		/// Paired with rewardGeneralCode_Packing. Only the rewardGeneralCode setter writes both, so
		/// assigning either field alone leaves the pair out of step for the next read.
		/// </summary>
		private int rewardGeneralCode_Original;

		private int rewardGeneralCode_Packing;

		private int stageGeneralCode_Original;

		private int stageGeneralCode_Packing;

		/// <summary>
		/// This field, equipType_Original and grade_Original have no _Packing partner, so their
		/// getters return them without any check.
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
		/// The float pair goes through float-typed Packing and IsHacking calls on DataPacking, in
		/// the same order as the int properties.
		/// </summary>
		private float dropRate_Original;

		private float dropRate_Packing;

		private eEquipType equipType_Original;

		private PelveBex.EvilOfDarkness.Define.Item.eGrade grade_Original;

		public int rewardGeneralCode
		{
			get
			{
				// When IsHacking reports the pair, HackingQuitApplication is called with an empty
				// string; if that call returns, the stored value is still returned below.
				if (DataPacking.IsHacking(rewardGeneralCode_Original, rewardGeneralCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return rewardGeneralCode_Original;
			}
			set
			{
				rewardGeneralCode_Original = value;
				// Packing is computed from the field just written, so this order matters: packing
				// before the assignment would pair _Packing with the previous value.
				rewardGeneralCode_Packing = DataPacking.Packing(rewardGeneralCode_Original);
			}
		}

		public int stageGeneralCode
		{
			get
			{
				if (DataPacking.IsHacking(stageGeneralCode_Original, stageGeneralCode_Packing))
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
				if (DataPacking.IsHacking(act_Original, act_Packing))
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
				if (DataPacking.IsHacking(stageNo_Original, stageNo_Packing))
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

		/// <summary>
		/// itemMinCount and itemMaxCount are stored and checked independently; nothing in this
		/// class compares the two.
		/// </summary>
		public int itemMinCount
		{
			get
			{
				if (DataPacking.IsHacking(itemMinCount_Original, itemMinCount_Packing))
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
				if (DataPacking.IsHacking(itemMaxCount_Original, itemMaxCount_Packing))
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
				if (DataPacking.IsHacking(dropRate_Original, dropRate_Packing))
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
