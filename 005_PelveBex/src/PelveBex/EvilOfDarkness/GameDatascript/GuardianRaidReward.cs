/*
 * Holds one reward row for a guardian raid stage. Its int and float settings use the same checked
 * pairs as the stage class: a setter stores the value and its DataPacking.Packing copy, and a
 * getter runs DataPacking.IsHacking before returning the stored value. requiredClass, equipType
 * and grade use the types brought in by the using static directives. They sit in single fields
 * with no twin and no check.
 */
using System;
using UnityEngine;
using static PelveBex.EvilOfDarkness.Define.Character;
using static PelveBex.EvilOfDarkness.Define.Item;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// 가디언 레이드 스테이지 보상 정보.
	/// </summary>
	[Serializable]
	public sealed class GuardianRaidReward
	{
		/// <summary>
		/// Matches the 11 public properties below, counting the three unchecked ones; it must be
		/// changed by hand when a setting is added or removed.
		/// </summary>
		public const int MemberCount = 11;

		// 보상 타입.
		int rewardGeneralCode_Original;
		int rewardGeneralCode_Packing;

		// 적용 시작 스테이지.
		int stageGeneralCode_Original;
		int stageGeneralCode_Packing;

		// 적용 직군.
		eClass requiredClass_Original;

		// 장비 액트.
		int act_Original;
		int act_Packing;

		// 장비 스테이지.
		int stageNo_Original;
		int stageNo_Packing;

		// 타입.
		int generalTypeCode_Original;
		int generalTypeCode_Packing;

		// 아이템 최소 개수.
		int itemMinCount_Original;
		int itemMinCount_Packing;

		// 아이템 최대 개수.
		int itemMaxCount_Original;
		int itemMaxCount_Packing;

		// 드롭 확률.
		float dropRate_Original;
		/// <summary>
		/// dropRate uses the float overloads of Packing and IsHacking; no range such as zero to one
		/// is enforced on it here.
		/// </summary>
		float dropRate_Packing;

		// 장비 분류.
		eEquipType equipType_Original;

		// 등급.
		eGrade grade_Original;

		public int rewardGeneralCode
		{
			get
			{
				if (DataPacking.IsHacking(this.rewardGeneralCode_Original, this.rewardGeneralCode_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.rewardGeneralCode_Original;
			}
			set
			{
				this.rewardGeneralCode_Original = value;
				// Packs from the field just assigned, so the stored value and its twin always come
				// from the same assignment.
				this.rewardGeneralCode_Packing = DataPacking.Packing(this.rewardGeneralCode_Original);
			}
		}

		public int stageGeneralCode
		{
			get
			{
				if (DataPacking.IsHacking(this.stageGeneralCode_Original, this.stageGeneralCode_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.stageGeneralCode_Original;
			}
			set
			{
				this.stageGeneralCode_Original = value;
				this.stageGeneralCode_Packing = DataPacking.Packing(this.stageGeneralCode_Original);
			}
		}

		/// <summary>
		/// Single field with no packed twin; any value of the type is stored as given and read back
		/// without a check.
		/// </summary>
		public eClass requiredClass
		{
			get
			{
				return this.requiredClass_Original;
			}
			set
			{
				this.requiredClass_Original = value;
			}
		}

		public int act
		{
			get
			{
				if (DataPacking.IsHacking(this.act_Original, this.act_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.act_Original;
			}
			set
			{
				this.act_Original = value;
				this.act_Packing = DataPacking.Packing(this.act_Original);
			}
		}

		public int stageNo
		{
			get
			{
				if (DataPacking.IsHacking(this.stageNo_Original, this.stageNo_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.stageNo_Original;
			}
			set
			{
				this.stageNo_Original = value;
				this.stageNo_Packing = DataPacking.Packing(this.stageNo_Original);
			}
		}

		public int generalTypeCode
		{
			get
			{
				if (DataPacking.IsHacking(this.generalTypeCode_Original, this.generalTypeCode_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.generalTypeCode_Original;
			}
			set
			{
				this.generalTypeCode_Original = value;
				this.generalTypeCode_Packing = DataPacking.Packing(this.generalTypeCode_Original);
			}
		}

		public int itemMinCount
		{
			get
			{
				if (DataPacking.IsHacking(this.itemMinCount_Original, this.itemMinCount_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.itemMinCount_Original;
			}
			set
			{
				this.itemMinCount_Original = value;
				this.itemMinCount_Packing = DataPacking.Packing(this.itemMinCount_Original);
			}
		}

		/// <summary>
		/// Not compared with itemMinCount, so a maximum below the minimum is kept as set.
		/// </summary>
		public int itemMaxCount
		{
			get
			{
				if (DataPacking.IsHacking(this.itemMaxCount_Original, this.itemMaxCount_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.itemMaxCount_Original;
			}
			set
			{
				this.itemMaxCount_Original = value;
				this.itemMaxCount_Packing = DataPacking.Packing(this.itemMaxCount_Original);
			}
		}

		public float dropRate
		{
			get
			{
				if (DataPacking.IsHacking(this.dropRate_Original, this.dropRate_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.dropRate_Original;
			}
			set
			{
				this.dropRate_Original = value;
				this.dropRate_Packing = DataPacking.Packing(this.dropRate_Original);
			}
		}

		public eEquipType equipType
		{
			get
			{
				return this.equipType_Original;
			}
			set
			{
				this.equipType_Original = value;
			}
		}

		/// <summary>
		/// The last property; like equipType, it bypasses DataPacking entirely.
		/// </summary>
		public eGrade grade
		{
			get
			{
				return this.grade_Original;
			}
			set
			{
				this.grade_Original = value;
			}
		}
	}
}
