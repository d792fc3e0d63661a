/*
 * Describes one reward entry for a rift stage: the reward and stage codes, the class required,
 * act, stage number, item count range, drop rate, equipment type and grade. Int and float
 * properties keep a packed shadow that the setter refreshes and the getter checks with
 * DataPacking.IsHacking, calling HackingQuitApplication on a mismatch. The three enum properties
 * are plain pass-throughs with no shadow and no check.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[global::System.Serializable]
	public sealed class RiftStageReward
	{
		/// <summary>
		/// Matches the 11 public properties below and must be kept in step by hand.
		/// </summary>
		public const int MemberCount = 11;

		/// <summary>
		/// Same pair-and-check pattern as every checked int property in RiftStage.
		/// </summary>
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

		public int stageGeneralCode
		{
			get
			{
				if (global::DataPacking.IsHacking(stageGeneralCode_Original, stageGeneralCode_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return stageGeneralCode_Original;
			}
			set
			{
				stageGeneralCode_Original = value;
				stageGeneralCode_Packing = global::DataPacking.Packing(stageGeneralCode_Original);
			}
		}

		/// <summary>
		/// An enum stored directly, with no shadow and no check on read.
		/// </summary>
		public global::PelveBex.EvilOfDarkness.Define.Character.eClass requiredClass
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
				if (global::DataPacking.IsHacking(act_Original, act_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return act_Original;
			}
			set
			{
				act_Original = value;
				act_Packing = global::DataPacking.Packing(act_Original);
			}
		}

		public int stageNo
		{
			get
			{
				if (global::DataPacking.IsHacking(stageNo_Original, stageNo_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return stageNo_Original;
			}
			set
			{
				stageNo_Original = value;
				stageNo_Packing = global::DataPacking.Packing(stageNo_Original);
			}
		}

		public int generalTypeCode
		{
			get
			{
				if (global::DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return generalTypeCode_Original;
			}
			set
			{
				generalTypeCode_Original = value;
				generalTypeCode_Packing = global::DataPacking.Packing(generalTypeCode_Original);
			}
		}

		/// <summary>
		/// itemMinCount and itemMaxCount are set on their own; nothing here keeps the minimum below
		/// the maximum.
		/// </summary>
		public int itemMinCount
		{
			get
			{
				if (global::DataPacking.IsHacking(itemMinCount_Original, itemMinCount_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return itemMinCount_Original;
			}
			set
			{
				itemMinCount_Original = value;
				itemMinCount_Packing = global::DataPacking.Packing(itemMinCount_Original);
			}
		}

		public int itemMaxCount
		{
			get
			{
				if (global::DataPacking.IsHacking(itemMaxCount_Original, itemMaxCount_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return itemMaxCount_Original;
			}
			set
			{
				itemMaxCount_Original = value;
				itemMaxCount_Packing = global::DataPacking.Packing(itemMaxCount_Original);
			}
		}

		/// <summary>
		/// The float shadow is built by the float Packing overload. The value is stored as given,
		/// with no clamp to any range.
		/// </summary>
		public float dropRate
		{
			get
			{
				if (global::DataPacking.IsHacking(dropRate_Original, dropRate_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return dropRate_Original;
			}
			set
			{
				dropRate_Original = value;
				dropRate_Packing = global::DataPacking.Packing(dropRate_Original);
			}
		}

		/// <summary>
		/// Unchecked like requiredClass; read and write go straight to the field.
		/// </summary>
		public global::eEquipType equipType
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
		/// The last of the 11 properties; unchecked and stored directly like equipType.
		/// </summary>
		public global::PelveBex.EvilOfDarkness.Define.Item.eGrade grade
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

		/// <summary>
		/// The checked values are kept in _Original/_Packing pairs in property order.
		/// </summary>
		private int rewardGeneralCode_Original;

		private int rewardGeneralCode_Packing;

		private int stageGeneralCode_Original;

		private int stageGeneralCode_Packing;

		/// <summary>
		/// Has no partner field, as its property never calls IsHacking.
		/// </summary>
		private global::PelveBex.EvilOfDarkness.Define.Character.eClass requiredClass_Original;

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

		private float dropRate_Original;

		private float dropRate_Packing;

		private global::eEquipType equipType_Original;

		/// <summary>
		/// The final unpaired enum field.
		/// </summary>
		private global::PelveBex.EvilOfDarkness.Define.Item.eGrade grade_Original;
	}
}
