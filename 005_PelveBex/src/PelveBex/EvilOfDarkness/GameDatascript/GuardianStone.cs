/*
 * Holds one guardian stone's configuration as tamper-checked values. Numeric settings are kept as
 * _Original/_Packing pairs in int, float or long, with each pair's type matching the Packing and
 * IsHacking overloads it uses. Every setter stores the value and then packs it. Every getter
 * checks the pair with DataPacking.IsHacking, calls EodGameManager.Get.HackingQuitApplication when
 * the check returns true, and returns the stored value. The two strings, prefab and
 * magerEffectUiName, are kept in single unchecked fields. This class stores its base, per-level
 * and limit values side by side but computes nothing from them.
 */
using System;
using UnityEngine;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// 가디언 스톤의 구성 정보.
	/// </summary>
	[Serializable]
	public sealed class GuardianStone
	{
		/// <summary>
		/// Equals the 30 public properties below, including the unchecked prefab and
		/// magerEffectUiName. Nothing keeps it in step with the fields automatically.
		/// </summary>
		public const int MemberCount = 30;

		// 인덱스.
		int index_Original;
		/// <summary>
		/// Packed twin of index_Original; only the index setter writes it.
		/// </summary>
		int index_Packing;

		// 선행 DEXT 코드.
		int preconditionDextCode_Original;
		int preconditionDextCode_Packing;

		// 가디언 스톤 종류.
		int guardianStoneKind_Original;
		int guardianStoneKind_Packing;

		// 소속 유형.
		int affiliationType_Original;
		int affiliationType_Packing;

		// 선행 어빌리티 레벨 조건.
		float preconditionAbilityLevel_Original;
		/// <summary>
		/// Although it describes a level condition, this pair is stored as float, so it goes
		/// through the float overloads rather than the int ones.
		/// </summary>
		float preconditionAbilityLevel_Packing;

		// 어빌리티 타입.
		int abilityType_Original;
		int abilityType_Packing;

		// 선행 어빌리티 타입.
		int preconditionAbilityType_Original;
		int preconditionAbilityType_Packing;

		// 기본 어빌리티.
		float baseAbility_Original;
		float baseAbility_Packing;

		// 선행 어빌리티.
		float preconditionAbility_Original;
		float preconditionAbility_Packing;

		// 기본 어빌리티 발현 확률.
		float baseAbilityInvokeRate_Original;
		float baseAbilityInvokeRate_Packing;

		// 레벨 당 가산될 기본 발현 확률 상승치.
		float levelPerBaseInvokeRate_Original;
		/// <summary>
		/// Each per-level increment is only stored here; no getter adds it to its base value.
		/// </summary>
		float levelPerBaseInvokeRate_Packing;

		// 선행 어빌리티 발현 확률.
		float preconditionAbilityInvokeRate_Original;
		float preconditionAbilityInvokeRate_Packing;

		// 기본 발현 시간 (초).
		float baseDuration_Original;
		float baseDuration_Packing;

		// 레벨 당 가산될 기본 발현 시간 증가량 (초).
		float levelPerBaseDuration_Original;
		float levelPerBaseDuration_Packing;

		// 레벨 당 가산될 기본 어빌리티 수치 상승치.
		float levelPerBaseAbility_Original;
		float levelPerBaseAbility_Packing;

		// 기본 어빌리티 최대 수치.
		float limitBaseAbility_Original;
		/// <summary>
		/// Kept beside baseAbility and levelPerBaseAbility, but no setter or getter clamps either
		/// of them against it.
		/// </summary>
		float limitBaseAbility_Packing;

		// 파라메터1.
		float param1_Original;
		/// <summary>
		/// The five param fields are five independent float pairs with no shared meaning defined in
		/// this class; each one is checked and packed on its own.
		/// </summary>
		float param1_Packing;

		// 파라메터2.
		float param2_Original;
		float param2_Packing;

		// 파라메터3.
		float param3_Original;
		float param3_Packing;

		// 파라메터4.
		float param4_Original;
		float param4_Packing;

		// 파라메터5.
		float param5_Original;
		float param5_Packing;

		// 프리펩 경로.
		string prefab_Original;

		// 기본 어빌리티 등록 쿨타임 무시 조건.
		long baseIgnoreOptionGroup_Original;
		/// <summary>
		/// The option-group settings use long pairs, so their twins must stay long for the long
		/// overloads of Packing and IsHacking to be chosen.
		/// </summary>
		long baseIgnoreOptionGroup_Packing;

		// 기본 어빌리티 등록 시 제외할 효과.
		long baseRemoveOptionGroup_Original;
		long baseRemoveOptionGroup_Packing;

		// 선행 어빌리티 등록 쿨타임 무시 조건.
		long preconIgnoreOptionGroup_Original;
		long preconIgnoreOptionGroup_Packing;

		// 선행 어빌리티 등록 시 제외할 효과.
		long preconRemoveOptionGroup_Original;
		long preconRemoveOptionGroup_Packing;

		// 미적용 상태 이펙트 오브젝트 명.
		string magerEffectUiName_Original;

		// 기본 어빌리티 발현 시 버프 이미지.
		int baseBuffImageIndex_Original;
		int baseBuffImageIndex_Packing;

		// 선행 어빌리티 발현 시 버프 이미지.
		int preconditionBuffImageIndex_Original;
		int preconditionBuffImageIndex_Packing;

		// 가디언 씰 장착 시 어빌리티 부여.
		int occupationGstoneSettingLv_Original;
		int occupationGstoneSettingLv_Packing;

		/// <summary>
		/// Worked case: setting index to 12 stores 12 and then DataPacking.Packing(12). A later
		/// read passes both to IsHacking and, if that call completes, returns 12.
		/// </summary>
		public int index
		{
			get
			{
				if (DataPacking.IsHacking(this.index_Original, this.index_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.index_Original;
			}
			set
			{
				this.index_Original = value;
				// Packing reads the field assigned on the line above, so swapping these two lines
				// would pack the previous index.
				this.index_Packing = DataPacking.Packing(this.index_Original);
			}
		}

		public int preconditionDextCode
		{
			get
			{
				if (DataPacking.IsHacking(this.preconditionDextCode_Original, this.preconditionDextCode_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.preconditionDextCode_Original;
			}
			set
			{
				this.preconditionDextCode_Original = value;
				this.preconditionDextCode_Packing = DataPacking.Packing(this.preconditionDextCode_Original);
			}
		}

		public int guardianStoneKind
		{
			get
			{
				if (DataPacking.IsHacking(this.guardianStoneKind_Original, this.guardianStoneKind_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.guardianStoneKind_Original;
			}
			set
			{
				this.guardianStoneKind_Original = value;
				this.guardianStoneKind_Packing = DataPacking.Packing(this.guardianStoneKind_Original);
			}
		}

		public int affiliationType
		{
			get
			{
				if (DataPacking.IsHacking(this.affiliationType_Original, this.affiliationType_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.affiliationType_Original;
			}
			set
			{
				this.affiliationType_Original = value;
				this.affiliationType_Packing = DataPacking.Packing(this.affiliationType_Original);
			}
		}

		/// <summary>
		/// The getter does not compare this level against any current level; it only returns what
		/// was set.
		/// </summary>
		public float preconditionAbilityLevel
		{
			get
			{
				if (DataPacking.IsHacking(this.preconditionAbilityLevel_Original, this.preconditionAbilityLevel_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.preconditionAbilityLevel_Original;
			}
			set
			{
				this.preconditionAbilityLevel_Original = value;
				this.preconditionAbilityLevel_Packing = DataPacking.Packing(this.preconditionAbilityLevel_Original);
			}
		}

		public int abilityType
		{
			get
			{
				if (DataPacking.IsHacking(this.abilityType_Original, this.abilityType_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.abilityType_Original;
			}
			set
			{
				this.abilityType_Original = value;
				this.abilityType_Packing = DataPacking.Packing(this.abilityType_Original);
			}
		}

		public int preconditionAbilityType
		{
			get
			{
				if (DataPacking.IsHacking(this.preconditionAbilityType_Original, this.preconditionAbilityType_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.preconditionAbilityType_Original;
			}
			set
			{
				this.preconditionAbilityType_Original = value;
				this.preconditionAbilityType_Packing = DataPacking.Packing(this.preconditionAbilityType_Original);
			}
		}

		public float baseAbility
		{
			get
			{
				if (DataPacking.IsHacking(this.baseAbility_Original, this.baseAbility_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.baseAbility_Original;
			}
			set
			{
				this.baseAbility_Original = value;
				this.baseAbility_Packing = DataPacking.Packing(this.baseAbility_Original);
			}
		}

		public float preconditionAbility
		{
			get
			{
				if (DataPacking.IsHacking(this.preconditionAbility_Original, this.preconditionAbility_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.preconditionAbility_Original;
			}
			set
			{
				this.preconditionAbility_Original = value;
				this.preconditionAbility_Packing = DataPacking.Packing(this.preconditionAbility_Original);
			}
		}

		public float baseAbilityInvokeRate
		{
			get
			{
				if (DataPacking.IsHacking(this.baseAbilityInvokeRate_Original, this.baseAbilityInvokeRate_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.baseAbilityInvokeRate_Original;
			}
			set
			{
				this.baseAbilityInvokeRate_Original = value;
				this.baseAbilityInvokeRate_Packing = DataPacking.Packing(this.baseAbilityInvokeRate_Original);
			}
		}

		/// <summary>
		/// Returned unchanged. Any combination with baseAbilityInvokeRate is not done by this
		/// class.
		/// </summary>
		public float levelPerBaseInvokeRate
		{
			get
			{
				if (DataPacking.IsHacking(this.levelPerBaseInvokeRate_Original, this.levelPerBaseInvokeRate_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.levelPerBaseInvokeRate_Original;
			}
			set
			{
				this.levelPerBaseInvokeRate_Original = value;
				this.levelPerBaseInvokeRate_Packing = DataPacking.Packing(this.levelPerBaseInvokeRate_Original);
			}
		}

		public float preconditionAbilityInvokeRate
		{
			get
			{
				if (DataPacking.IsHacking(this.preconditionAbilityInvokeRate_Original, this.preconditionAbilityInvokeRate_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.preconditionAbilityInvokeRate_Original;
			}
			set
			{
				this.preconditionAbilityInvokeRate_Original = value;
				this.preconditionAbilityInvokeRate_Packing = DataPacking.Packing(this.preconditionAbilityInvokeRate_Original);
			}
		}

		public float baseDuration
		{
			get
			{
				if (DataPacking.IsHacking(this.baseDuration_Original, this.baseDuration_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.baseDuration_Original;
			}
			set
			{
				this.baseDuration_Original = value;
				this.baseDuration_Packing = DataPacking.Packing(this.baseDuration_Original);
			}
		}

		/// <summary>
		/// Like baseDuration, this value is stored in seconds per the field notes above, and no
		/// unit conversion happens in the getter or setter.
		/// </summary>
		public float levelPerBaseDuration
		{
			get
			{
				if (DataPacking.IsHacking(this.levelPerBaseDuration_Original, this.levelPerBaseDuration_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.levelPerBaseDuration_Original;
			}
			set
			{
				this.levelPerBaseDuration_Original = value;
				this.levelPerBaseDuration_Packing = DataPacking.Packing(this.levelPerBaseDuration_Original);
			}
		}

		public float levelPerBaseAbility
		{
			get
			{
				if (DataPacking.IsHacking(this.levelPerBaseAbility_Original, this.levelPerBaseAbility_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.levelPerBaseAbility_Original;
			}
			set
			{
				this.levelPerBaseAbility_Original = value;
				this.levelPerBaseAbility_Packing = DataPacking.Packing(this.levelPerBaseAbility_Original);
			}
		}

		/// <summary>
		/// Returned as stored; it does not cap the value returned by baseAbility.
		/// </summary>
		public float limitBaseAbility
		{
			get
			{
				if (DataPacking.IsHacking(this.limitBaseAbility_Original, this.limitBaseAbility_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.limitBaseAbility_Original;
			}
			set
			{
				this.limitBaseAbility_Original = value;
				this.limitBaseAbility_Packing = DataPacking.Packing(this.limitBaseAbility_Original);
			}
		}

		/// <summary>
		/// Same check-then-return shape as every other float property; param1 through param5 can be
		/// read in any order because each touches only its own pair.
		/// </summary>
		public float param1
		{
			get
			{
				if (DataPacking.IsHacking(this.param1_Original, this.param1_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.param1_Original;
			}
			set
			{
				this.param1_Original = value;
				this.param1_Packing = DataPacking.Packing(this.param1_Original);
			}
		}

		public float param2
		{
			get
			{
				if (DataPacking.IsHacking(this.param2_Original, this.param2_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.param2_Original;
			}
			set
			{
				this.param2_Original = value;
				this.param2_Packing = DataPacking.Packing(this.param2_Original);
			}
		}

		public float param3
		{
			get
			{
				if (DataPacking.IsHacking(this.param3_Original, this.param3_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.param3_Original;
			}
			set
			{
				this.param3_Original = value;
				this.param3_Packing = DataPacking.Packing(this.param3_Original);
			}
		}

		public float param4
		{
			get
			{
				if (DataPacking.IsHacking(this.param4_Original, this.param4_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.param4_Original;
			}
			set
			{
				this.param4_Original = value;
				this.param4_Packing = DataPacking.Packing(this.param4_Original);
			}
		}

		public float param5
		{
			get
			{
				if (DataPacking.IsHacking(this.param5_Original, this.param5_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.param5_Original;
			}
			set
			{
				this.param5_Original = value;
				this.param5_Packing = DataPacking.Packing(this.param5_Original);
			}
		}

		/// <summary>
		/// A string held in one field with no packed twin or check; null or an empty string is
		/// stored and returned as given.
		/// </summary>
		public string prefab
		{
			get
			{
				return this.prefab_Original;
			}
			set
			{
				this.prefab_Original = value;
			}
		}

		/// <summary>
		/// The long overload of IsHacking is chosen because both fields in this pair are long.
		/// </summary>
		public long baseIgnoreOptionGroup
		{
			get
			{
				if (DataPacking.IsHacking(this.baseIgnoreOptionGroup_Original, this.baseIgnoreOptionGroup_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.baseIgnoreOptionGroup_Original;
			}
			set
			{
				this.baseIgnoreOptionGroup_Original = value;
				// Same order rule as the int and float setters: store first, then pack from the
				// stored field.
				this.baseIgnoreOptionGroup_Packing = DataPacking.Packing(this.baseIgnoreOptionGroup_Original);
			}
		}

		public long baseRemoveOptionGroup
		{
			get
			{
				if (DataPacking.IsHacking(this.baseRemoveOptionGroup_Original, this.baseRemoveOptionGroup_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.baseRemoveOptionGroup_Original;
			}
			set
			{
				this.baseRemoveOptionGroup_Original = value;
				this.baseRemoveOptionGroup_Packing = DataPacking.Packing(this.baseRemoveOptionGroup_Original);
			}
		}

		public long preconIgnoreOptionGroup
		{
			get
			{
				if (DataPacking.IsHacking(this.preconIgnoreOptionGroup_Original, this.preconIgnoreOptionGroup_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.preconIgnoreOptionGroup_Original;
			}
			set
			{
				this.preconIgnoreOptionGroup_Original = value;
				this.preconIgnoreOptionGroup_Packing = DataPacking.Packing(this.preconIgnoreOptionGroup_Original);
			}
		}

		public long preconRemoveOptionGroup
		{
			get
			{
				if (DataPacking.IsHacking(this.preconRemoveOptionGroup_Original, this.preconRemoveOptionGroup_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.preconRemoveOptionGroup_Original;
			}
			set
			{
				this.preconRemoveOptionGroup_Original = value;
				this.preconRemoveOptionGroup_Packing = DataPacking.Packing(this.preconRemoveOptionGroup_Original);
			}
		}

		/// <summary>
		/// Single unchecked string field like prefab; writes replace it directly, and reads never
		/// reach DataPacking or EodGameManager.
		/// </summary>
		public string magerEffectUiName
		{
			get
			{
				return this.magerEffectUiName_Original;
			}
			set
			{
				this.magerEffectUiName_Original = value;
			}
		}

		public int baseBuffImageIndex
		{
			get
			{
				if (DataPacking.IsHacking(this.baseBuffImageIndex_Original, this.baseBuffImageIndex_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.baseBuffImageIndex_Original;
			}
			set
			{
				this.baseBuffImageIndex_Original = value;
				this.baseBuffImageIndex_Packing = DataPacking.Packing(this.baseBuffImageIndex_Original);
			}
		}

		public int preconditionBuffImageIndex
		{
			get
			{
				if (DataPacking.IsHacking(this.preconditionBuffImageIndex_Original, this.preconditionBuffImageIndex_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.preconditionBuffImageIndex_Original;
			}
			set
			{
				this.preconditionBuffImageIndex_Original = value;
				this.preconditionBuffImageIndex_Packing = DataPacking.Packing(this.preconditionBuffImageIndex_Original);
			}
		}

		/// <summary>
		/// Last checked pair. A new setting added after it needs matching _Original and _Packing
		/// fields, a property of this shape, and an increase of MemberCount.
		/// </summary>
		public int occupationGstoneSettingLv
		{
			get
			{
				if (DataPacking.IsHacking(this.occupationGstoneSettingLv_Original, this.occupationGstoneSettingLv_Packing) == true)
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.occupationGstoneSettingLv_Original;
			}
			set
			{
				this.occupationGstoneSettingLv_Original = value;
				this.occupationGstoneSettingLv_Packing = DataPacking.Packing(this.occupationGstoneSettingLv_Original);
			}
		}
	}
}
