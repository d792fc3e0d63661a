/*
 * Holds one rift stone reward row for a stage. Its members are the same as RiftStageReward's, but
 * it is a separate type, so changes to one are not shared with the other. Int and float values
 * keep a packed shadow that each setter refreshes and each getter checks through
 * DataPacking.IsHacking, calling HackingQuitApplication on a mismatch. The requiredClass,
 * equipType and grade enums are stored directly and never checked.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[global::System.Serializable]
	public sealed class RiftStageRiftStoneReward
	{
		/// <summary>
		/// Equals the 11 public properties declared here; it is a literal and does not update
		/// itself.
		/// </summary>
		public const int MemberCount = 11;

		/// <summary>
		/// The value is written before its shadow so that Packing sees the new value.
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
		/// Pass-through enum: no shadow field and no IsHacking call.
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
		/// The two count bounds are separate checked ints, and neither setter looks at the other.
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
		/// dropRate keeps a float shadow. Any float, including a negative one, is accepted by the
		/// setter.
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
		/// Direct read and write with no tamper check, like the other enum properties in this
		/// class.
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
		/// Final property; an unchecked enum.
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
		/// Paired fields follow property order; each _Packing holds Packing of its _Original.
		/// </summary>
		private int rewardGeneralCode_Original;

		private int rewardGeneralCode_Packing;

		private int stageGeneralCode_Original;

		private int stageGeneralCode_Packing;

		/// <summary>
		/// This enum field has no shadow.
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
		/// Last field, unpaired like the other enums.
		/// </summary>
		private global::PelveBex.EvilOfDarkness.Define.Item.eGrade grade_Original;
	}
}
