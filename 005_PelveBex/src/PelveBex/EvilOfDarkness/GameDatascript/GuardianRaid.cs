/*
 * Holds one guardian raid stage's settings as tamper-checked values. Almost every setting lives in
 * a pair of private fields: the value itself and a copy produced by DataPacking.Packing. Each
 * public setter stores the value and then refreshes its packed copy. Each public getter passes
 * both fields to DataPacking.IsHacking, calls EodGameManager.Get.HackingQuitApplication when that
 * returns true, and then returns the stored value. The pairs share no state, so properties may be
 * set and read in any order; order matters only inside each setter, and entryLimitType is the one
 * setting kept in a single unchecked field.
 */
using System;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// 가디언 레이드 스테이지 정보.
	/// </summary>
	[Serializable]
	public sealed class GuardianRaid
	{
		/// <summary>
		/// Equals the number of public properties in this class, one per setting including the
		/// unchecked entryLimitType (25 when counted one by one). Nothing here derives it from the
		/// fields, so adding or removing a setting means changing this constant by hand.
		/// </summary>
		public const int MemberCount = 25;

		// 등장시킬 가디언 조합 일반 타입.
		int generalTypeCode_Original;
		/// <summary>
		/// Packed twin of the field above, written only by the generalTypeCode setter. If the
		/// _Original field is changed any other way, IsHacking receives a pair that Packing did not
		/// produce together.
		/// </summary>
		int generalTypeCode_Packing;

		// 스테이지 타입.
		int stageType_Original;
		int stageType_Packing;

		// 액트 내의 스테이지 번호.
		int stageNumberInAct_Original;
		int stageNumberInAct_Packing;

		// 공격력 보정치.
		float atkRatio_Original;
		/// <summary>
		/// A float setting keeps a float twin, because Packing and IsHacking are called through
		/// their float overloads here; the twin must keep the same type as its _Original partner.
		/// </summary>
		float atkRatio_Packing;

		// 방어력 보정치.
		float defRatio_Original;
		float defRatio_Packing;

		// 습득 스테이지 경험치.
		int stageExp_Original;
		int stageExp_Packing;

		// 습득 가디언 경험치.
		int guardianExp_Original;
		int guardianExp_Packing;

		// 스테이지 clear 누적 골드.
		int stageGold_Original;
		int stageGold_Packing;

		// 스킬 연결 스테이지 clear 누적 골드.
		int autoConnectionSkillGold_Original;
		int autoConnectionSkillGold_Packing;

		// bgm 인덱스.
		int bgmIndex_Original;
		int bgmIndex_Packing;

		// 제한 시간.
		float limitTimeSecond_Original;
		float limitTimeSecond_Packing;

		// 추천 레벨.
		int recommendLevel_Original;
		int recommendLevel_Packing;

		// 보상 타입.
		int rewardGeneralCode_Original;
		int rewardGeneralCode_Packing;

		// 아이콘 이미지 인덱스.
		int iconImageCode_Original;
		int iconImageCode_Packing;

		// 보상 수치 최소.
		int rewardCountMin_Original;
		int rewardCountMin_Packing;

		// 보상 수치 최대.
		int rewardCountMax_Original;
		int rewardCountMax_Packing;

		// 편성 부여 보상.
		int partyRewardGroupCode_Original;
		int partyRewardGroupCode_Packing;

		// 입장 비용 타입.
		int entryCostType_Original;
		int entryCostType_Packing;

		// 입장 비용 수치.
		int entryCostAmount_Original;
		/// <summary>
		/// Every _Packing field in this class is private and has no property of its own, so the
		/// setters are the only way to keep each pair in step from outside.
		/// </summary>
		int entryCostAmount_Packing;

		// 입장 제한 타입.
		bool entryLimitType_Original;

		// 입장 제한 수치.
		int entryLimitCount_Original;
		int entryLimitCount_Packing;

		// 몬스터 레벨.
		int monsterLevel_Original;
		int monsterLevel_Packing;

		// 스테이지 설명 키.
		int stageDescriptionKey_Original;
		int stageDescriptionKey_Packing;

		// 이름 출력 텍스트 키.
		int nameTextKey_Original;
		int nameTextKey_Packing;

		// 추가 보상 타입.
		int addRewardGroupCode_Original;
		int addRewardGroupCode_Packing;

		/// <summary>
		/// Shape shared by every checked property in this class. The getter re-runs the check on
		/// each read, with no cached result, and reaches EodGameManager.Get only when IsHacking
		/// returns true.
		/// </summary>
		public int generalTypeCode
		{
			get
			{
				if (DataPacking.IsHacking(this.generalTypeCode_Original, this.generalTypeCode_Packing) == true)
				{
					// If this call returns, control falls through to the return below, so the
					// getter still yields the stored value rather than a default.
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.generalTypeCode_Original;
			}
			set
			{
				// The value is stored first because the next line packs from the field, not from
				// value. Setting 7 over an old 3 packs 7; with the two lines swapped, it would
				// pack 3 and the twin would describe the old value.
				this.generalTypeCode_Original = value;
				this.generalTypeCode_Packing = DataPacking.Packing(this.generalTypeCode_Original);
			}
		}

		public int stageType
		{
			get
			{
				if (DataPacking.IsHacking(this.stageType_Original, this.stageType_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.stageType_Original;
			}
			set
			{
				this.stageType_Original = value;
				this.stageType_Packing = DataPacking.Packing(this.stageType_Original);
			}
		}

		public int stageNumberInAct
		{
			get
			{
				if (DataPacking.IsHacking(this.stageNumberInAct_Original, this.stageNumberInAct_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.stageNumberInAct_Original;
			}
			set
			{
				this.stageNumberInAct_Original = value;
				this.stageNumberInAct_Packing = DataPacking.Packing(this.stageNumberInAct_Original);
			}
		}

		/// <summary>
		/// atkRatio and defRatio are stored exactly as set; nothing in this class multiplies them
		/// into other stats or limits their range.
		/// </summary>
		public float atkRatio
		{
			get
			{
				if (DataPacking.IsHacking(this.atkRatio_Original, this.atkRatio_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.atkRatio_Original;
			}
			set
			{
				this.atkRatio_Original = value;
				this.atkRatio_Packing = DataPacking.Packing(this.atkRatio_Original);
			}
		}

		public float defRatio
		{
			get
			{
				if (DataPacking.IsHacking(this.defRatio_Original, this.defRatio_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.defRatio_Original;
			}
			set
			{
				this.defRatio_Original = value;
				this.defRatio_Packing = DataPacking.Packing(this.defRatio_Original);
			}
		}

		public int stageExp
		{
			get
			{
				if (DataPacking.IsHacking(this.stageExp_Original, this.stageExp_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.stageExp_Original;
			}
			set
			{
				this.stageExp_Original = value;
				this.stageExp_Packing = DataPacking.Packing(this.stageExp_Original);
			}
		}

		public int guardianExp
		{
			get
			{
				if (DataPacking.IsHacking(this.guardianExp_Original, this.guardianExp_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.guardianExp_Original;
			}
			set
			{
				this.guardianExp_Original = value;
				this.guardianExp_Packing = DataPacking.Packing(this.guardianExp_Original);
			}
		}

		/// <summary>
		/// Worked case: setting stageGold to 500 stores 500 in stageGold_Original and
		/// DataPacking.Packing(500) in stageGold_Packing. Every later read that completes returns
		/// 500.
		/// </summary>
		public int stageGold
		{
			get
			{
				if (DataPacking.IsHacking(this.stageGold_Original, this.stageGold_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.stageGold_Original;
			}
			set
			{
				this.stageGold_Original = value;
				this.stageGold_Packing = DataPacking.Packing(this.stageGold_Original);
			}
		}

		public int autoConnectionSkillGold
		{
			get
			{
				if (DataPacking.IsHacking(this.autoConnectionSkillGold_Original, this.autoConnectionSkillGold_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.autoConnectionSkillGold_Original;
			}
			set
			{
				this.autoConnectionSkillGold_Original = value;
				this.autoConnectionSkillGold_Packing = DataPacking.Packing(this.autoConnectionSkillGold_Original);
			}
		}

		public int bgmIndex
		{
			get
			{
				if (DataPacking.IsHacking(this.bgmIndex_Original, this.bgmIndex_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.bgmIndex_Original;
			}
			set
			{
				this.bgmIndex_Original = value;
				this.bgmIndex_Packing = DataPacking.Packing(this.bgmIndex_Original);
			}
		}

		/// <summary>
		/// The time is stored as given in this float pair; zero or negative values are not rejected
		/// here.
		/// </summary>
		public float limitTimeSecond
		{
			get
			{
				if (DataPacking.IsHacking(this.limitTimeSecond_Original, this.limitTimeSecond_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.limitTimeSecond_Original;
			}
			set
			{
				this.limitTimeSecond_Original = value;
				this.limitTimeSecond_Packing = DataPacking.Packing(this.limitTimeSecond_Original);
			}
		}

		public int recommendLevel
		{
			get
			{
				if (DataPacking.IsHacking(this.recommendLevel_Original, this.recommendLevel_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.recommendLevel_Original;
			}
			set
			{
				this.recommendLevel_Original = value;
				this.recommendLevel_Packing = DataPacking.Packing(this.recommendLevel_Original);
			}
		}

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
				this.rewardGeneralCode_Packing = DataPacking.Packing(this.rewardGeneralCode_Original);
			}
		}

		public int iconImageCode
		{
			get
			{
				if (DataPacking.IsHacking(this.iconImageCode_Original, this.iconImageCode_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.iconImageCode_Original;
			}
			set
			{
				this.iconImageCode_Original = value;
				this.iconImageCode_Packing = DataPacking.Packing(this.iconImageCode_Original);
			}
		}

		/// <summary>
		/// No setter compares rewardCountMin with rewardCountMax, so a minimum larger than the
		/// maximum is stored and returned unchanged.
		/// </summary>
		public int rewardCountMin
		{
			get
			{
				if (DataPacking.IsHacking(this.rewardCountMin_Original, this.rewardCountMin_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.rewardCountMin_Original;
			}
			set
			{
				this.rewardCountMin_Original = value;
				this.rewardCountMin_Packing = DataPacking.Packing(this.rewardCountMin_Original);
			}
		}

		public int rewardCountMax
		{
			get
			{
				if (DataPacking.IsHacking(this.rewardCountMax_Original, this.rewardCountMax_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.rewardCountMax_Original;
			}
			set
			{
				this.rewardCountMax_Original = value;
				this.rewardCountMax_Packing = DataPacking.Packing(this.rewardCountMax_Original);
			}
		}

		public int partyRewardGroupCode
		{
			get
			{
				if (DataPacking.IsHacking(this.partyRewardGroupCode_Original, this.partyRewardGroupCode_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.partyRewardGroupCode_Original;
			}
			set
			{
				this.partyRewardGroupCode_Original = value;
				this.partyRewardGroupCode_Packing = DataPacking.Packing(this.partyRewardGroupCode_Original);
			}
		}

		public int entryCostType
		{
			get
			{
				if (DataPacking.IsHacking(this.entryCostType_Original, this.entryCostType_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.entryCostType_Original;
			}
			set
			{
				this.entryCostType_Original = value;
				this.entryCostType_Packing = DataPacking.Packing(this.entryCostType_Original);
			}
		}

		public int entryCostAmount
		{
			get
			{
				if (DataPacking.IsHacking(this.entryCostAmount_Original, this.entryCostAmount_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.entryCostAmount_Original;
			}
			set
			{
				this.entryCostAmount_Original = value;
				this.entryCostAmount_Packing = DataPacking.Packing(this.entryCostAmount_Original);
			}
		}

		/// <summary>
		/// A bool kept in one field with no packed twin: reads and writes go straight to
		/// entryLimitType_Original and never reach DataPacking or EodGameManager.
		/// </summary>
		public bool entryLimitType
		{
			get
			{
				return this.entryLimitType_Original;
			}
			set
			{
				this.entryLimitType_Original = value;
			}
		}

		/// <summary>
		/// Checked independently of entryLimitType; setting either one leaves the other untouched.
		/// </summary>
		public int entryLimitCount
		{
			get
			{
				if (DataPacking.IsHacking(this.entryLimitCount_Original, this.entryLimitCount_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.entryLimitCount_Original;
			}
			set
			{
				this.entryLimitCount_Original = value;
				this.entryLimitCount_Packing = DataPacking.Packing(this.entryLimitCount_Original);
			}
		}

		public int monsterLevel
		{
			get
			{
				if (DataPacking.IsHacking(this.monsterLevel_Original, this.monsterLevel_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.monsterLevel_Original;
			}
			set
			{
				this.monsterLevel_Original = value;
				this.monsterLevel_Packing = DataPacking.Packing(this.monsterLevel_Original);
			}
		}

		public int stageDescriptionKey
		{
			get
			{
				if (DataPacking.IsHacking(this.stageDescriptionKey_Original, this.stageDescriptionKey_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.stageDescriptionKey_Original;
			}
			set
			{
				this.stageDescriptionKey_Original = value;
				this.stageDescriptionKey_Packing = DataPacking.Packing(this.stageDescriptionKey_Original);
			}
		}

		public int nameTextKey
		{
			get
			{
				if (DataPacking.IsHacking(this.nameTextKey_Original, this.nameTextKey_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.nameTextKey_Original;
			}
			set
			{
				this.nameTextKey_Original = value;
				this.nameTextKey_Packing = DataPacking.Packing(this.nameTextKey_Original);
			}
		}

		/// <summary>
		/// Last checked pair. A new setting needs its own _Original and _Packing fields, a property
		/// in this same shape, and an increase of MemberCount.
		/// </summary>
		public int addRewardGroupCode
		{
			get
			{
				if (DataPacking.IsHacking(this.addRewardGroupCode_Original, this.addRewardGroupCode_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.addRewardGroupCode_Original;
			}
			set
			{
				this.addRewardGroupCode_Original = value;
				this.addRewardGroupCode_Packing = DataPacking.Packing(this.addRewardGroupCode_Original);
			}
		}
	}
}
