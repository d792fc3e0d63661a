/*
 * Holds and computes the combat stats of one entity (player, servant, other monster or NPC), or of
 * bare character data with no entity. InitOptionAblility builds two COptionManager instances and
 * then calls MakeAblility: base values from the data tables go into the base manager, and
 * character and equipment options go into the sum manager. Most stat getters combine the two as
 * (base + adjust) × (1 + factor / 100). The per-frame Update drives the time-control timers,
 * regeneration and option events, and RefreshUpdate recomputes cached speed and regen values and
 * pushes a status event to the owner. Several values are stored with a packed copy or as
 * ObscuredFloat and are read through properties that check them.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client
{
	/// <summary>
	/// An instance must be set up by one of the InitOptionAblility overloads before use. Until then
	/// the option managers are null, so GetBaseAbility and GetSumAbility return 0 and LifeMax and
	/// the other derived stats come out as 0.
	/// </summary>
	public sealed class EodAbilityStatus
	{
		public EodAbilityStatus()
		{
		}

		public float MinAttackPow
		{
			get
			{
                // The setter stores the value alongside a copy made by DataPacking.Packing. Here
                // DataPacking.IsHacking compares the two, and if it reports a mismatch the game
                // manager quits the application. Assigning _MinAttackPow directly instead of
                // through the setter would leave the packed copy stale and trip this check on the
                // next read.
                if (global::DataPacking.IsHacking(this._MinAttackPow, this._MinAttackPowPacking))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this._MinAttackPow;
			}
			set
			{
				this._MinAttackPow = value;
                // The packed copy must be refreshed on every write so that it keeps matching
                // _MinAttackPow.
                this._MinAttackPowPacking = global::DataPacking.Packing(this._MinAttackPow);
			}
		}

		public float MaxAttackPow
		{
			get
			{
                if (global::DataPacking.IsHacking(this._MaxAttackPow, this._MaxAttackPowPacking))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this._MaxAttackPow;
			}
			set
			{
				this._MaxAttackPow = value;
                // Same pairing as MinAttackPow. MakeAblility writes both through these setters,
                // and GetBaseAbility reads MaxAttackPow for the AttkPow_Base option when bMax is
                // true.
                this._MaxAttackPowPacking = global::DataPacking.Packing(this._MaxAttackPow);
			}
		}

		public float LastAtkPow
		{
			get
			{
                if (global::DataPacking.IsHacking(this._LastAtkPow, this._LastAtkPowPacking))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this._LastAtkPow;
			}
			set
			{
				this._LastAtkPow = value;
                // Written by GetAttackPow on each call, so it holds the most recently computed
                // attack power, random or maximum.
                this._LastAtkPowPacking = global::DataPacking.Packing(this._LastAtkPow);
			}
		}

		public float LastDsfPow
		{
			get
			{
                if (global::DataPacking.IsHacking(this._LastDsfPow, this._LastDsfPowPacking))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this._LastDsfPow;
			}
			set
			{
				this._LastDsfPow = value;
                // Written by GetDefensePower on each call, and checked the same way as the attack
                // values.
                this._LastDsfPowPacking = global::DataPacking.Packing(this._LastDsfPow);
			}
		}

		public float TimeControlMakerUsingTime
		{
			get
			{
                if (global::DataPacking.IsHacking(this._TimeControlMakerUsingTime, this._TimeControlMakerUsingTimePacking))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this._TimeControlMakerUsingTime;
			}
			set
			{
				this._TimeControlMakerUsingTime = value;
                // Set by PlayTimeControl from the per-level table. Update_TimeControlOwner and
                // IsMatrixEffecting compare the elapsed tick against it.
                this._TimeControlMakerUsingTimePacking = global::DataPacking.Packing(this._TimeControlMakerUsingTime);
			}
		}

		public int ServantKey
		{
			get
			{
				return this.m_nServantKey;
			}
			set
			{
				this.m_nServantKey = value;
			}
		}

		public global::EodEntity Owner
		{
			get
			{
				return this.entityowner;
			}
		}

		public bool IsTimeControlMake
		{
			get
			{
				return this._TimeControlMakerStart;
			}
		}

		public float GetRemainTimeControl
		{
			get
			{
				// Seconds left of the owner's own time control, floored at 0. For example, a usage
				// time of 10 with a tick of 3.5 gives 6.5, and a tick of 12 gives 0.
				float num = this.TimeControlMakerUsingTime - this._TimeControlMakerCheckTick;
				if (num < 0f)
				{
					num = 0f;
				}
				return num;
			}
		}

		public float GetMatrixRatio
		{
			get
			{
				return this._MatrixRatio;
			}
		}

		public global::EClassKind ClassKind
		{
			get
			{
				return this.classkind;
			}
		}

		public global::PelveBex.EvilOfDarkness.Data.COptionManager GetOptMngBase
		{
			get
			{
				return this._OptionMngBase;
			}
		}

		public global::PelveBex.EvilOfDarkness.Data.COptionManager GetOptMngSum
		{
			get
			{
				return this._OptionMngSum;
			}
		}

		public global::PelveBex.EvilOfDarkness.Data.CGuardianStoneMng GetGuardionStoneMng
		{
			get
			{
				return this._GuardianStoneMng;
			}
			set
			{
				this._GuardianStoneMng = value;
			}
		}

		public int GetDamaged
		{
			get
			{
				return this.finaldamage;
			}
			set
			{
				this.finaldamage = value;
			}
		}

		public bool IsCriticaled
		{
			get
			{
				return this.criticaled;
			}
			set
			{
				this.criticaled = value;
			}
		}

		public float MoveSpeedPerSec
		{
			get
			{
				return this._MoveSpeedPerSec;
			}
			set
			{
				this._MoveSpeedPerSec = value;
			}
		}

		/// <summary>
		/// Write-only. The raw value goes into HP_Base of the base manager, then into Life. The
		/// Life setter clamps against LifeMax, which also adds HP_Adjust and applies HP_Factor, so
		/// Life only equals the value when those options are zero or raise the maximum.
		/// </summary>
		public float SetNetUserMaxLife
		{
			set
			{
				float num = value;
				this._OptionMngBase.SetOnlyOptionEntity(global::EOptionBase.HP_Base, num);
				this.Life = num;
			}
		}

		public float UIMaxLife
		{
			get
			{
				return this.m_fUIMaxLife;
			}
			set
			{
				this.m_fUIMaxLife = value;
			}
		}

		public float LifeMax
		{
			get
			{
				// When NetworkGameMode equals zero, every owner uses the plain formula, and so
				// does a missing owner. For example, HP_Base 1000, HP_Adjust 200 and HP_Factor 50
				// give 1200 × 1.5 = 1800.
				if (global::EodSceneManager.Get.NetworkGameMode == 0)
				{
					return (this.GetBaseAbility(EOptionBase.HP_Base, false) + this.GetSumAbility(EOptionBase.HP_Adjust)) * (1f + this.GetSumAbility(EOptionBase.HP_Factor) / 100f);
				}
				// In any other network mode a missing owner yields 0, which makes LifePercent a
				// float division by zero.
				if (this.entityowner != null)
				{
					if (this.entityowner.ClassKind == EClassKind.Monster)
					{
						if (this.entityowner.MonsterGrade == TableEnum.eMonsterGrade.Servant)
						{
							return (this.GetBaseAbility(EOptionBase.HP_Base, false) + this.GetSumAbility(EOptionBase.HP_Adjust)) * (1f + this.GetSumAbility(EOptionBase.HP_Factor) / 100f);
						}
						// Non-servant monsters get twice the plain formula in these modes, so the
						// 1800 example becomes 3600.
						return (this.GetBaseAbility(EOptionBase.HP_Base, false) + this.GetSumAbility(EOptionBase.HP_Adjust)) * (1f + this.GetSumAbility(EOptionBase.HP_Factor) / 100f) * 2f;
					}
					else
					{
						return (this.GetBaseAbility(EOptionBase.HP_Base, false) + this.GetSumAbility(EOptionBase.HP_Adjust)) * (1f + this.GetSumAbility(EOptionBase.HP_Factor) / 100f);
					}
				}
				else
				{
					return 0f;
				}
			}
		}

		/// <summary>
		/// Absorbs damage with the guardian stone shield and returns what is left for health. With
		/// shield 50 and damage 30, the shield drops to 20, a shield-damage HUD number appears and
		/// 0 is returned. With damage 80, the result is 30 and the shield becomes 0.
		/// </summary>
		public float GetShieldAccountDamage(float fDamaged)
		{
			float result = 0f;
			if (this._GuardianStoneMng == null)
			{
				return fDamaged;
			}
			// The comparison is strict, so damage equal to the shield takes the else branch: it
			// returns 0, empties the shield and shows no shield HUD number.
			if (this._GuardianStoneMng.Shield > fDamaged)
			{
				global::EodHUDDamageManager.Get.CreateShiledDamage(this.entityowner.DamageHUDTextPosition, fDamaged);
				this._GuardianStoneMng.Shield -= fDamaged;
				result = 0f;
			}
			else
			{
				result = fDamaged - this._GuardianStoneMng.Shield;
				this._GuardianStoneMng.Shield = 0f;
			}
			// Mirrors the remaining shield onto the owner. This happens only when a guardian stone
			// manager exists, since the null case returned earlier.
			this.entityowner.ShieldValue = this._GuardianStoneMng.Shield;
			return result;
		}

		public bool IsAliveShield()
		{
			if (this._GuardianStoneMng == null)
			{
				return false;
			}
			if (this._GuardianStoneMng.Shield > 0f)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The setter only clamps from above against the live LifeMax. Values below zero are stored
		/// as given.
		/// </summary>
		public float Life
		{
			get
			{
				return this._Hp;
			}
			set
			{
				this._Hp = value;
				if (this._Hp > this.LifeMax)
				{
					this._Hp = this.LifeMax;
				}
			}
		}

		public float LifePercent
		{
			get
			{
				// A percentage from 0 to 100 while Life stays within range. If LifeMax is 0, float
				// division yields NaN or infinity instead of throwing.
				return this.Life / this.LifeMax * 100f;
			}
		}

		/// <summary>
		/// _BaseStm is assigned only in the Player branch of MakeAblility, so other kinds keep its
		/// earlier value, which is 0 on a new instance.
		/// </summary>
		public float StaminaMax
		{
			get
			{
				return this._BaseStm;
			}
		}

		public float Stamina
		{
			get
			{
				return this._Mp;
			}
			set
			{
				this._Mp = value;
				if (this._Mp > this.StaminaMax)
				{
					this._Mp = this.StaminaMax;
				}
			}
		}

		public float StaminaPercent
		{
			get
			{
				return this.Stamina / this.StaminaMax * 100f;
			}
		}

		public float TimeCtrlSpeed
		{
			get
			{
				return this._TimeCtrlSpeed;
			}
		}

		/// <summary>
		/// Movement multiplier from MvSpd_Factor: a factor of 20 gives 1.2. With no owner it is 1.
		/// Outside occupation mode, an owner that is not UpdateAblePlayer returns the value
		/// received over the network in NetMoveSpeedRatio. In occupation mode the value is always
		/// computed locally.
		/// </summary>
		public float MoveSpeedRatio
		{
			get
			{
				float num = 1f;
				if (this.entityowner == null)
				{
					return num;
				}
				if (global::EodSceneManager.Get.NetworkGameMode != global::ENetworkGameMode.eOccupationMode)
				{
					if (this.entityowner.UpdateAblePlayer)
					{
						num = 1f + this.GetSumAbility(EOptionBase.MvSpd_Factor) / 100f;
					}
					else
					{
						return this.m_fNetMoveSpeedRatio;
					}
				}
				else
				{
					num = 1f + this.GetSumAbility(EOptionBase.MvSpd_Factor) / 100f;
				}
				return num;
			}
		}

		public float NetMoveSpeedRatio
		{
			get
			{
				return this.m_fNetMoveSpeedRatio;
			}
			set
			{
				this.m_fNetMoveSpeedRatio = value;
			}
		}

		/// <summary>
		/// Attack speed multiplier: AttkSpd_Base / 100 × (1 + AttkSpd_Factor / 100). For example,
		/// base 100 and factor 25 give 1.25. The owner and mode rules are the same as
		/// MoveSpeedRatio, with the networked value taken from NetAttackRatio.
		/// </summary>
		public float AttackRatio
		{
			get
			{
				float num = 1f;
				if (this.entityowner == null)
				{
					return num;
				}
				if (global::EodSceneManager.Get.NetworkGameMode != global::ENetworkGameMode.eOccupationMode)
				{
					if (this.entityowner.UpdateAblePlayer)
					{
						num = this.GetBaseAbility(EOptionBase.AttkSpd_Base, false) / 100f * (1f + this.GetSumAbility(EOptionBase.AttkSpd_Factor) / 100f);
					}
					else
					{
						return this.m_fNetAttackRatio;
					}
				}
				else
				{
					num = this.GetBaseAbility(EOptionBase.AttkSpd_Base, false) / 100f * (1f + this.GetSumAbility(EOptionBase.AttkSpd_Factor) / 100f);
				}
				return num;
			}
		}

		public bool IsUseAbleStaminaCheck(float fUseStm)
		{
			if (fUseStm <= this.Stamina)
			{
				return true;
			}
			return false;
		}

		public float NetAttackRatio
		{
			get
			{
				return this.m_fNetAttackRatio;
			}
			set
			{
				this.m_fNetAttackRatio = value;
			}
		}

		/// <summary>
		/// Deducts only when enough stamina is available, and spending exactly the remaining amount
		/// is allowed. On failure Stamina is left unchanged and false is returned.
		/// </summary>
		public bool UseAbleStamina(float fUseStm)
		{
			if (fUseStm <= this.Stamina)
			{
				this.Stamina -= fUseStm;
				return true;
			}
			return false;
		}

		public bool IsEnumOptionEquip(EOptionBase optionEnum)
		{
			return this._OptionMngSum.IsEnumOption(optionEnum);
		}

		public bool IsEquipGuardinaStoneCheck(eGuardianStone guardianStone)
		{
			if (this._GuardianStoneMng == null)
			{
				return false;
			}
			if (!this._GuardianStoneMng.IsEquipStone(guardianStone))
			{
				return false;
			}
			return true;
		}

		public int GetGuardianStoneLevel(eGuardianStone guardianStone)
		{
			if (this._GuardianStoneMng == null)
			{
				return 0;
			}
			return this._GuardianStoneMng.GetGuardianStoneLevel(guardianStone);
		}

		/// <summary>
		/// fValue is reset to 0 first, so callers get 0 whenever there is no stone manager or the
		/// ability does not fire.
		/// </summary>
		public bool IsEquipGuardianStone(eGuardianStone guardianStone, bool bBaseStone, global::EodEntity pTargetEntity, out float fValue)
		{
			fValue = 0f;
			if (this._GuardianStoneMng == null)
			{
				return false;
			}
			if (this._GuardianStoneMng.IsInvokeAbility(guardianStone, bBaseStone, out fValue, pTargetEntity))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gives a newly built entity the local player's active time control, so that something
		/// spawning mid-effect is slowed too. Nothing happens if the player is missing or dead, is
		/// on the same force, or has no effect running. The target gets the player's slow ratio and
		/// its remaining time, not the full duration.
		/// </summary>
		public void SetMonsterTimeControl(global::EodEntity targetEntity)
		{
			if (targetEntity == null)
			{
				return;
			}
			global::EodEntity myEntity = global::EodSceneManager.Get.CurrentScene.GetMyEntity();
			if (myEntity != null && !myEntity.IsDead)
			{
				if (myEntity.ForceType == targetEntity.ForceType)
				{
					return;
				}
				if (myEntity.GetCombateAblility().IsTimeControlMake)
				{
					float getRemainTimeControl = myEntity.GetCombateAblility().GetRemainTimeControl;
					float getMatrixRatio = myEntity.GetCombateAblility().GetMatrixRatio;
					targetEntity.GetCombateAblility().SetTimeControl(true, getMatrixRatio, getRemainTimeControl);
				}
			}
		}

		/// <summary>
		/// Starts the owner's own time-control power from the per-level table. Entities of the
		/// opposing force get the table slow ratio, while the owner's own speed is set to 1.25.
		/// Camera, UI and the force-wide spread run only for the local player. A networked player
		/// only gets the local state and visuals.
		/// </summary>
		public void PlayTimeControl(int nEntityLevel, bool bNetPlayer = false)
		{
			if (!bNetPlayer)
			{
				// Camera change for the local player happens before the table lookup, so it still
				// takes effect when the lookup below returns null and the method exits early.
				global::EodCamera.Get.SetChangeCameraConfig(global::EodGameSettings.Get.GetMatrixCameraConfig(0), 0.5f, false);
			}
			global::PelveBex.EvilOfDarkness.GameDatascript.PlayerBaseStatus.Unit dataPerLevel = global::EodGameDatascriptManager.Get.PlayerBaseStatusTable.GetDataPerLevel(this.entityowner.TypeCode, nEntityLevel);
			if (dataPerLevel == null)
			{
				return;
			}
			// The tick starts at 0, and Update_TimeControlOwner ends the effect once it reaches
			// TimeControlMakerUsingTime. The table percent becomes a ratio, so 30 gives 0.3.
			this._TimeControlMakerStart = true;
			this.TimeControlMakerUsingTime = dataPerLevel.matrixMaintainTime;
			this._TimeControlMakerCheckTick = 0f;
			this._MatrixRatio = dataPerLevel.matrixSlowPecent / 100f;
			this._TimeCtrlSpeed = 1.25f;
			if (!bNetPlayer)
			{
				// The fade UI is created and given the cooldown only when it does not exist yet.
				// An already open instance is left as is.
				global::EodUIMatrix_Fade_FX eodUIMatrix_Fade_FX = global::EodUIManager.Get.GetUIUnit("Matrix_Fade_FX") as global::EodUIMatrix_Fade_FX;
				if (eodUIMatrix_Fade_FX == null)
				{
					eodUIMatrix_Fade_FX = (global::EodUIManager.Get.GenerateUIUnit("Matrix_Fade_FX", null) as global::EodUIMatrix_Fade_FX);
					eodUIMatrix_Fade_FX.SetVisible(true);
					eodUIMatrix_Fade_FX.SetMatrixCoolTime(this.TimeControlMakerUsingTime);
				}
			}
			if (this.entityowner != null)
			{
				this.entityowner.transform.GetComponent<global::EodEntityModelComponent>().SetDarkState(2);
				if (!bNetPlayer)
				{
					// GetListForceTypeEntity gives the living entities of the force opposing the
					// owner's, and every entity in it gets SetTimeControl with the slow ratio. The
					// owner is not among them and keeps the 1.25 set above.
					List<global::EodEntity> listForceTypeEntity = global::EodEntityManager.Get.GetListForceTypeEntity(this.entityowner.ForceType);
					using (List<global::EodEntity>.Enumerator enumerator = listForceTypeEntity.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							global::EodEntity eodEntity = enumerator.Current;
							eodEntity.GetCombateAblility().SetTimeControl(true, this._MatrixRatio, this.TimeControlMakerUsingTime);
							if (eodEntity.GetComponent<global::EodEntityAnimationComponent>() != null)
							{
								eodEntity.GetComponent<global::EodEntityAnimationComponent>().OnUpdateMatrixMode(eodEntity.GetCombateAblility());
							}
						}
					}
				}
			}
			if (this.entityowner != null && this.entityowner.GetComponent<global::EodEntityCombatComponent>() != null)
			{
				// The owner's trail and animation mode follow the effect on every client. Only the
				// camera and the fade UI are limited to the local player.
				this.entityowner.GetComponent<global::EodEntityCombatComponent>().ActiveMatrixTrail(true, this.TimeControlMakerUsingTime);
				if (this.entityowner.GetComponent<global::EodEntityAnimationComponent>() != null)
				{
					this.entityowner.GetComponent<global::EodEntityAnimationComponent>().OnUpdateMatrixMode(this.entityowner.GetCombateAblility());
				}
			}
			if (!bNetPlayer)
			{
				global::EodCamera.Get.SetTimeControlBlue(true);
			}
			// Recomputes _MoveSpeedPerSec with the 1.25 speed set above.
			this.RefreshUpdate();
		}

		/// <summary>
		/// Starting stores fTimePer as the speed multiplier, and stopping resets it to 1. In both
		/// cases the tick is zeroed and useTime becomes the duration that
		/// Update_TimeControlDebuffer counts. With useTime 0, that loop stops the effect on the
		/// next update. RefreshUpdate applies the new multiplier to _MoveSpeedPerSec.
		/// </summary>
		public void SetTimeControl(bool bStart, float fTimePer, float useTime = 0f)
		{
			if (bStart)
			{
				this._TimeCtrlStart = true;
				this._TimeCtrlSpeed = fTimePer;
			}
			else
			{
				this._TimeCtrlStart = false;
				this._TimeCtrlSpeed = 1f;
			}
			this._TimeCtrlTick = 0f;
			this._TimeCtrlUseTime = useTime;
			this.RefreshUpdate();
		}

		/// <summary>
		/// Binds this status to an entity and rebuilds it from scratch. Both option managers are
		/// replaced, so options added to the old instances are discarded. MakeAblility runs last
		/// and reads entityowner and characterInfo, which is why they are set first.
		/// </summary>
		public void InitOptionAblility(global::EodEntity entity)
		{
			this.entityowner = entity;
			global::PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = this.entityowner.CharacterInfo;
			this.characterInfo = characterInfo;
			EClassKind classKind = this.entityowner.ClassKind;
			int typeCode = this.entityowner.TypeCode;
			int level = this.entityowner.Level;
			this.classkind = classKind;
			this._OptionMngBase = null;
			this._OptionMngBase = new global::PelveBex.EvilOfDarkness.Data.COptionManager();
			this._OptionMngSum = null;
			this._OptionMngSum = new global::PelveBex.EvilOfDarkness.Data.COptionManager();
			this._OptionMngBase.Init(entity);
			this._OptionMngSum.Init(entity);
			if (entity.ClassKind == EClassKind.Player)
			{
				bool flag = false;
				if (entity == global::EodSceneManager.Get.CurrentScene.GetMyEntity())
				{
					flag = true;
				}
				// For players, any previous guardian stone manager is cleared and replaced with a
				// fresh one. Other kinds keep whatever manager they already had.
				if (this._GuardianStoneMng != null)
				{
					this._GuardianStoneMng.ClearDataAll();
					this._GuardianStoneMng = null;
				}
				if (this._GuardianStoneMng == null)
				{
					this._GuardianStoneMng = null;
					this._GuardianStoneMng = new global::PelveBex.EvilOfDarkness.Data.CGuardianStoneMng();
					List<ItemInfo> equipGuardianStoneListByType = characterInfo.GetEquipGuardianStoneListByType();
					int num = 0;
					using (List<ItemInfo>.Enumerator enumerator = equipGuardianStoneListByType.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							ItemInfo itemInfo = enumerator.Current;
							// At most three list entries are processed. The counter also advances
							// for entries with no table row, so an unknown stone still uses one of
							// the three places.
							if (num >= 3)
							{
								break;
							}
							PelveBex.EvilOfDarkness.GameDatascript.GuardianStone data = global::EodGameDatascriptManager.Get.GuardianStoneTable.GetData((int)itemInfo.GeneralTypeCode);
							if (data != null)
							{
								this._GuardianStoneMng.AddGuardianStone(data, (int)itemInfo.EnhanceLevel, entity);
							}
							num++;
							// Only a stone in slot index 0 with a table row creates the major
							// effect, by its UI name.
							if (itemInfo.SlotIndex == 0 && data != null)
							{
								this._GuardianStoneMng.CreateMagerGuardianStone(data.magerEffectUiName);
							}
						}
					}
				}
			}
			this.MakeAblility(entity);
		}

		/// <summary>
		/// Builds stats from character data alone, with managers initialized for no entity and no
		/// stone effects bound to an entity. entityowner is not assigned here, so MakeAblility
		/// takes the type code and level from characterInfo only while no owner has been set
		/// before. Life and Stamina end at their maximums.
		/// </summary>
		public void InitOptionAblility(global::PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo)
		{
			this.characterInfo = characterInfo;
			int level = (int)characterInfo.Level;
			this.classkind = EClassKind.Player;
			this._OptionMngBase = null;
			this._OptionMngBase = new global::PelveBex.EvilOfDarkness.Data.COptionManager();
			this._OptionMngSum = null;
			this._OptionMngSum = new global::PelveBex.EvilOfDarkness.Data.COptionManager();
			this._OptionMngBase.Init(null);
			this._OptionMngSum.Init(null);
			this._GuardianStoneMng = new global::PelveBex.EvilOfDarkness.Data.CGuardianStoneMng();
			List<ItemInfo> equipGuardianStoneListByType = characterInfo.GetEquipGuardianStoneListByType();
			int num = 0;
			using (List<ItemInfo>.Enumerator enumerator = equipGuardianStoneListByType.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ItemInfo itemInfo = enumerator.Current;
					if (num >= 3)
					{
						break;
					}
					PelveBex.EvilOfDarkness.GameDatascript.GuardianStone data = global::EodGameDatascriptManager.Get.GuardianStoneTable.GetData((int)itemInfo.GeneralTypeCode);
					if (data != null)
					{
						this._GuardianStoneMng.AddGuardianStone(data, (int)itemInfo.EnhanceLevel, null);
					}
					num++;
				}
			}
			this.MakeAblility(null);
		}

		public void ChangeItemOption(EOptionBase eOptionBase, float fValue)
		{
		}

		/// <summary>
		/// Maps a division code to the matching stat for display. Codes not listed return 0. Most
		/// cases truncate through an int cast, so 123.9 shows as 123, while health regen, stamina
		/// per second, cooldown decrease and move speed keep their fractions.
		/// </summary>
		public float GetUIOptionAbility(int nOptionDivision)
		{
			float result = 0f;
			switch (nOptionDivision)
			{
			case 12:
				result = (int)this.GetAttackPow(true);
				break;
			case 18:
				result = (int)this.GetAttackSpeed(eOptionDataType.Percent);
				break;
			case 21:
				result = (int)this.GetDefensePower();
				break;
			case 25:
				result = (int)this.GetHealthPoint();
				break;
			case 30:
				result = this.GetHealthRegenPer5Sec();
				break;
			case 33:
				result = (int)this.GetCriticalRate();
				break;
			case 36:
				result = (int)this.GetCriticalPower();
				break;
			case 39:
				result = (int)this.GetCricalPowerDcrease();
				break;
			case 42:
				result = (int)this.GetDamageDecrease();
				break;
			case 45:
				result = this.GetStaminaPerSec();
				break;
			case 48:
				result = (int)this.GetAvoidRate();
				break;
			case 51:
				result = (int)this.GetAccreaseRate();
				break;
			case 54:
				result = (int)this.GetStateRagistRate();
				break;
			case 57:
				result = this.GetCoolTimeDecrease();
				break;
			case 60:
				result = this.GetMoveSpeed(eOptionDataType.Constant);
				break;
			case 63:
				result = (int)this.GetDvForce();
				break;
			}
			return result;
		}

		/// <summary>
		/// Weighted score of 0.5 × attack + 0.35 × defense + 0.15 × max life, with per-class
		/// multipliers on each term. For a Soldier with attack 200, defense 100 and life 1000, the
		/// result is 100 + 35 + 150 = 285. Any class not listed scores 0. Attack uses the maximum
		/// value, and the call also overwrites LastAtkPow.
		/// </summary>
		public int GetBattlePower()
		{
			eClass classType = eClass.Null;
			if (this.entityowner != null)
			{
				classType = this.entityowner.ClassType;
			}
			else
			{
				classType = this.characterInfo.ClassType;
			}
			// The class comes from the owner when there is one, otherwise from characterInfo.
			float num = 0f;
			float attackPower = this.GetAttackPow(true);
			float defensePower = this.GetDefensePower();
			float lifeMax = this.LifeMax;
			float attackScore = 0f;
			float defenseScore = 0f;
			float lifeScore = 0f;
			if (classType != eClass.Soldier)
			{
				if (classType != eClass.Archer)
				{
					if (classType != eClass.Wizard)
					{
						if (classType == eClass.Priest)
						{
							attackScore = 0.5f * (1.33f * attackPower);
							defenseScore = 0.35f * (0.92f * defensePower);
							lifeScore = 0.15f * (1.42f * lifeMax);
						}
					}
					else
					{
						attackScore = 0.5f * (1.25f * attackPower);
						defenseScore = 0.35f * (0.95f * defensePower);
						lifeScore = 0.15f * (1.24f * lifeMax);
					}
				}
				else
				{
					attackScore = 0.5f * (1.54f * attackPower);
					defenseScore = 0.35f * (0.88f * defensePower);
					lifeScore = 0.15f * (1.53f * lifeMax);
				}
			}
			else
			{
				attackScore = 0.5f * (1f * attackPower);
				defenseScore = 0.35f * (1f * defensePower);
				lifeScore = 0.15f * (1f * lifeMax);
			}
			num = attackScore + defenseScore + lifeScore;
			return (int)num;
		}

		/// <summary>
		/// With bMax true the base is MaxAttackPow. With false it is a random roll from
		/// GetBaseAbility. For example, max 100, AttkPow_Adjust 20 and AttkPow_Factor 50 give 120 ×
		/// 1.5 = 180. The result passes through the LastAtkPow setter, so it is stored with its
		/// packed copy before it is returned.
		/// </summary>
		public float GetAttackPow(bool bMax = true)
		{
			float baseAbility = this.GetBaseAbility(EOptionBase.AttkPow_Base, bMax);
			float num = 1f + this.GetSumAbility(EOptionBase.AttkPow_Factor) / 100f;
			float lastAtkPow = (baseAbility + this.GetSumAbility(EOptionBase.AttkPow_Adjust)) * num;
			this.LastAtkPow = lastAtkPow;
			return this.LastAtkPow;
		}

		public float GetDefensePower()
		{
			float baseAbility = this.GetBaseAbility(EOptionBase.DfsPow_Base, false);
			float lastDsfPow = (baseAbility + this.GetSumAbility(EOptionBase.DfsPow_Adjust)) * (1f + this.GetSumAbility(EOptionBase.DfsPow_Factor) / 100f);
			this.LastDsfPow = lastDsfPow;
			return this.LastDsfPow;
		}

		/// <summary>
		/// Constant returns the multiplier and Percent returns it times 100, so 1.25 becomes 125.
		/// Any other data type returns 100.
		/// </summary>
		public float GetAttackSpeed(eOptionDataType optionDataType)
		{
			switch (optionDataType)
			{
			case eOptionDataType.Constant:
				if (this.classkind == EClassKind.Player)
				{
					return this.AttackRatio;
				}
				return this.AttackRatio;
			case eOptionDataType.Percent:
				return this.AttackRatio * 100f;
			}
			return 100f;
		}

		public float GetHealthPoint()
		{
			return this.LifeMax;
		}

		public float GetHealthRegenPer5Sec()
		{
			return this.GetBaseAbility(EOptionBase.HpRgn_Base, false) * (1f + this.GetSumAbility(EOptionBase.HpRgn_Factor) / 100f);
		}

		/// <summary>
		/// This and the next two getters read the same option from both managers and add them.
		/// </summary>
		public float GetVampRate()
		{
			return this.GetBaseAbility(EOptionBase.Vamp_Factor, false) + this.GetSumAbility(EOptionBase.Vamp_Factor);
		}

		public float GetSkillDamageRate()
		{
			return this.GetBaseAbility(EOptionBase.skDMG, false) + this.GetSumAbility(EOptionBase.skDMG);
		}

		public float GetLastDamageRate()
		{
			return this.GetBaseAbility(EOptionBase.LastDMG_Factor, false) + this.GetSumAbility(EOptionBase.LastDMG_Factor);
		}

		public float GetCriticalRate()
		{
			return this.GetBaseAbility(EOptionBase.CrtRt_Base, false) + this.GetSumAbility(EOptionBase.CrtRt_Adjust);
		}

		public float GetCriticalPower()
		{
			return this.GetBaseAbility(EOptionBase.CtrPow_Base, false) + this.GetSumAbility(EOptionBase.CtrPow_Adjust);
		}

		public float GetCricalPowerDcrease()
		{
			return this.GetBaseAbility(EOptionBase.CrtPowDecr_Base, false) + this.GetSumAbility(EOptionBase.CrtPowDecr_Adjust);
		}

		public float GetDamageDecrease()
		{
			return this.GetBaseAbility(EOptionBase.DmgDecr_Base, false) + this.GetSumAbility(EOptionBase.DmgDecr_Adjust);
		}

		public float GetStaminaPerSec()
		{
			return this.GetBaseAbility(EOptionBase.StmChrg_Base, false) * (1f + this.GetSumAbility(EOptionBase.StmChrg_Factor) / 100f);
		}

		public float GetAvoidRate()
		{
			float num = this.GetBaseAbility(EOptionBase.AvdRt_Base, false) + this.GetSumAbility(EOptionBase.AvdRt_Adjust);
			float avoidFactor = 1f + this.GetSumAbility(EOptionBase.AvdRt_Factor) / 100f;
			return num;
		}

		public float GetAccreaseRate()
		{
			return this.GetBaseAbility(EOptionBase.Accr_Base, false) + this.GetSumAbility(EOptionBase.Accr_Factor);
		}

		public float GetStateRagistRate()
		{
			return this.GetBaseAbility(EOptionBase.StReg_Base, false) + this.GetSumAbility(EOptionBase.StReg_Adjust);
		}

		/// <summary>
		/// Capped at 70, so base 50 plus adjust 30 returns 70.
		/// </summary>
		public float GetCoolTimeDecrease()
		{
			float num = this.GetBaseAbility(EOptionBase.CoolDecr_Base, false) + this.GetSumAbility(EOptionBase.CoolDecr_Adjust);
			if (num > 70f)
			{
				num = 70f;
			}
			return num;
		}

		/// <summary>
		/// Constant is table speed times MoveSpeedRatio, which leaves out the time-control
		/// multiplier that _MoveSpeedPerSec includes. Percent is the bonus over 1, so a ratio of
		/// 1.2 gives 20. Any other type returns 0.
		/// </summary>
		public float GetMoveSpeed(eOptionDataType optionDataType = eOptionDataType.Constant)
		{
			switch (optionDataType)
			{
			case eOptionDataType.Constant:
				return this._TableMoveSpeedPerSec * this.MoveSpeedRatio;
			case eOptionDataType.Percent:
				return (this.MoveSpeedRatio - 1f) * 100f;
			}
			return 0f;
		}

		public float GetDvForce()
		{
			// Adds the guardian stone percent option directly to the total. The cap comes from the
			// DvFrc_Adjust table row.
			float num = this.GetBaseAbility(EOptionBase.DvFrc_Base, false) + this.GetSumAbility(EOptionBase.DvFrc_Adjust) + this.GetSumAbility(EOptionBase.GuardianStone_DvFrcPercent);
			float maxLimityValue = this.GetMaxLimityValue(EOptionBase.DvFrc_Adjust);
			// A limit of 0 means no row or no cap, and then the value passes through unchanged.
			if (maxLimityValue > 0f && num > maxLimityValue)
			{
				num = maxLimityValue;
			}
			return num;
		}

		public float GetReflectRate()
		{
			float num = this.GetBaseAbility(EOptionBase.Reflect_Factor, false) + this.GetSumAbility(EOptionBase.Reflect_Factor);
			float maxLimityValue = this.GetMaxLimityValue(EOptionBase.Reflect_Factor);
			if (maxLimityValue > 0f && num > maxLimityValue)
			{
				num = maxLimityValue;
			}
			return num;
		}

		/// <summary>
		/// Looks up the OptionParameter row for the option's integer value and returns its
		/// calculateLimit, or 0 when there is no row.
		/// </summary>
		private float GetMaxLimityValue(EOptionBase eCHeckOption)
		{
			global::PelveBex.EvilOfDarkness.GameDatascript.OptionParameter dataByDivision = global::EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision((int)eCHeckOption);
			if (dataByDivision != null)
			{
				return dataByDivision.calculateLimit;
			}
			return 0f;
		}

		/// <summary>
		/// Reads both managers directly, so AttkPow_Base here comes from the manager and not from
		/// MinAttackPow or MaxAttackPow. Both managers must already exist, which InitOptionAblility
		/// ensures.
		/// </summary>
		public float GetOptionValue(EOptionBase optionEnum)
		{
			float optionValue = this._OptionMngBase.GetOptionValue(optionEnum);
			float optionValue2 = this._OptionMngSum.GetOptionValue(optionEnum);
			return optionValue + optionValue2;
		}

		/// <summary>
		/// Rebuilds everything from the current owner. Through MakeAblility this also refills Life
		/// and Stamina to their maximums.
		/// </summary>
		public void RefreshOptionMakager(global::PelveBex.EvilOfDarkness.Data.CharacterInfo pCharacterInfo)
		{
			this.InitOptionAblility(this.entityowner);
		}

		public void MakeAblility(global::EodEntity entity)
		{
			// Sum options are filled from the character data before base values are loaded.
			// LifeMax and the other getters need both managers filled before Life is set at the
			// end.
			this.characterInfo.InitCharacterOption(this._OptionMngSum, this);
			int generalTypeCode;
			int num;
			if (this.entityowner != null)
			{
				generalTypeCode = this.entityowner.TypeCode;
				num = this.entityowner.Level;
			}
			else
			{
				generalTypeCode = this.characterInfo.GeneralTypeCode;
				num = (int)this.characterInfo.Level;
			}
			this.classkind = this.ClassKind;
			// Any time control on this entity is cleared. SetMonsterTimeControl below can apply it
			// again if the local player's effect is running.
			this._TimeCtrlStart = false;
			this._TimeCtrlSpeed = 1f;
			global::PelveBex.EvilOfDarkness.GameDatascript.Character data = global::EodGameDatascriptManager.Get.CharacterTable.GetData(generalTypeCode);
			if (entity != null && entity.GetComponent<global::EodEntityBaseAIComponent>() != null)
			{
				entity.GetComponent<global::EodEntityBaseAIComponent>().InitAiInfo(data.generalTypeCode, data.mainAiIndex, data.battleTick);
			}
			switch (this.classkind)
			{
			case EClassKind.Player:
			{
				global::PelveBex.EvilOfDarkness.GameDatascript.PlayerBaseStatus.Unit dataPerLevel = global::EodGameDatascriptManager.Get.PlayerBaseStatusTable.GetDataPerLevel(generalTypeCode, num);
				this.eClasType = data.classType;
				if (dataPerLevel != null)
				{
					// Zeroing first and then assigning the table values keeps each value and its
					// packed copy in step.
					this.MinAttackPow = 0f;
					this.MaxAttackPow = 0f;
					this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.HP_Base, dataPerLevel.hp);
					this._BaseStm = dataPerLevel.stm;
					this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.HpRgn_Base, dataPerLevel.hpRegenerationPer5Sec);
					this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.StmChrg_Base, dataPerLevel.stmChrg);
					this.MinAttackPow = dataPerLevel.attkPowMin;
					this.MaxAttackPow = dataPerLevel.attkPowMax;
					this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.AttkSpd_Base, dataPerLevel.attkSpd);
					this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.CrtRt_Base, dataPerLevel.crtRt);
					this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.CtrPow_Base, dataPerLevel.ctrPow);
					this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.CrtPowDecr_Base, dataPerLevel.crtPowDecr);
					this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.DmgDecr_Base, dataPerLevel.dmgDecr);
					this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.DfsPow_Base, dataPerLevel.dfsPow);
					this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.AvdRt_Base, dataPerLevel.avdRt);
					this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.Accr_Base, dataPerLevel.accr);
					this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.StReg_Base, dataPerLevel.stReg);
					this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.CoolDecr_Base, dataPerLevel.coolDecr);
					this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.DvFrc_Base, dataPerLevel.dvFrc);
					this._TableMoveSpeedPerSec = dataPerLevel.mvSpd;
				}
				else
				{
					// Fallbacks when the level has no table row: attack 1 and move speed 8, with
					// the base options left as the new manager holds them.
					this.MinAttackPow = 1f;
					this.MaxAttackPow = 1f;
					this._TableMoveSpeedPerSec = 8f;
				}
				break;
			}
			case EClassKind.Monster:
				if (entity.MonsterGrade == TableEnum.eMonsterGrade.Servant)
				{
					// Servant stats come from the selected character's equipped servant of this
					// type code. Each value combines the servant's own data with the level-up
					// table through the grade and level calculators.
					global::PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = global::EodDataManager.Get.GetCharacterInfo(global::EodDataManager.Get.SelectCharacterID);
					GameDatascript.Servant data2 = global::EodGameDatascriptManager.Get.ServantTable.GetData(generalTypeCode);
					global::PelveBex.EvilOfDarkness.GameDatascript.ServantLevelUPStatus data3 = global::EodGameDatascriptManager.Get.ServantLevelUPStatusTable.GetData(data2.generalTypeCode);
					global::PelveBex.EvilOfDarkness.Data.ServantInfo generalTypeCodeServant = characterInfo.GetEquipGeneralTypeCodeServant(generalTypeCode);
					if (generalTypeCodeServant != null)
					{
						float improvedHp = global::PelveBex.EvilOfDarkness.Data.ServantInfo.ImprovedValueCalculator(data3.hp, generalTypeCodeServant.eGrade);
						float hp = global::PelveBex.EvilOfDarkness.Data.ServantInfo.GradeImprovedAbilityCalculator(generalTypeCodeServant.ServantData.hp, improvedHp, generalTypeCodeServant.eGrade, generalTypeCodeServant.Level);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.HP_Base, hp);
						float hpRgn = global::PelveBex.EvilOfDarkness.Data.ServantInfo.GradeImprovedAbilityCalculator(generalTypeCodeServant.ServantData.hpRegenerationPer5Sec, data3.hpRegenerationPer5Sec, generalTypeCodeServant.eGrade, generalTypeCodeServant.Level);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.HpRgn_Base, hpRgn);
						float attkPow = global::PelveBex.EvilOfDarkness.Data.ServantInfo.GradeImprovedAbilityCalculator(generalTypeCodeServant.ServantData.attkPow, data3.attkPow, generalTypeCodeServant.eGrade, generalTypeCodeServant.Level);
						this.MinAttackPow = attkPow;
						this.MaxAttackPow = attkPow;
						float attkSpd = global::PelveBex.EvilOfDarkness.Data.ServantInfo.GradeImprovedAbilityCalculator(generalTypeCodeServant.ServantData.attkSpd, data3.attkSpd, generalTypeCodeServant.eGrade, generalTypeCodeServant.Level);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.AttkSpd_Base, attkSpd);
						float crtRt = global::PelveBex.EvilOfDarkness.Data.ServantInfo.GradeImprovedAbilityCalculator(generalTypeCodeServant.ServantData.crtRt, data3.crtRt, generalTypeCodeServant.eGrade, generalTypeCodeServant.Level);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.CrtRt_Base, crtRt);
						float ctrPow = global::PelveBex.EvilOfDarkness.Data.ServantInfo.GradeImprovedAbilityCalculator(generalTypeCodeServant.ServantData.ctrPow, data3.ctrPow, generalTypeCodeServant.eGrade, generalTypeCodeServant.Level);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.CtrPow_Base, ctrPow);
						float crtPowDecr = global::PelveBex.EvilOfDarkness.Data.ServantInfo.GradeImprovedAbilityCalculator(generalTypeCodeServant.ServantData.crtPowDecr, data3.crtPowDecr, generalTypeCodeServant.eGrade, generalTypeCodeServant.Level);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.CrtPowDecr_Base, crtPowDecr);
						float dmgDecr = global::PelveBex.EvilOfDarkness.Data.ServantInfo.GradeImprovedAbilityCalculator(generalTypeCodeServant.ServantData.dmgDecr, data3.dmgDecr, generalTypeCodeServant.eGrade, generalTypeCodeServant.Level);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.DmgDecr_Base, dmgDecr);
						float dfsPow = global::PelveBex.EvilOfDarkness.Data.ServantInfo.GradeImprovedAbilityCalculator(generalTypeCodeServant.ServantData.dfsPow, data3.dfsPow, generalTypeCodeServant.eGrade, generalTypeCodeServant.Level);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.DfsPow_Base, dfsPow);
						float avdRt = global::PelveBex.EvilOfDarkness.Data.ServantInfo.GradeImprovedAbilityCalculator(generalTypeCodeServant.ServantData.avdRt, data3.avdRt, generalTypeCodeServant.eGrade, generalTypeCodeServant.Level);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.AvdRt_Base, avdRt);
						float accr = global::PelveBex.EvilOfDarkness.Data.ServantInfo.GradeImprovedAbilityCalculator(generalTypeCodeServant.ServantData.accr, data3.accr, generalTypeCodeServant.eGrade, generalTypeCodeServant.Level);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.Accr_Base, accr);
						float stReg = global::PelveBex.EvilOfDarkness.Data.ServantInfo.GradeImprovedAbilityCalculator(generalTypeCodeServant.ServantData.stReg, data3.stReg, generalTypeCodeServant.eGrade, generalTypeCodeServant.Level);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.StReg_Base, stReg);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.DkFrc_Adjust, data2.dkFrc);
						float mvSpd = global::PelveBex.EvilOfDarkness.Data.ServantInfo.GradeImprovedAbilityCalculator(generalTypeCodeServant.ServantData.mvSpd, data3.mvSpd, generalTypeCodeServant.eGrade, generalTypeCodeServant.Level);
						this._TableMoveSpeedPerSec = mvSpd;
						// Servant move speed is capped at 8, so a computed 9.2 becomes 8.
						if (this._TableMoveSpeedPerSec >= 8f)
						{
							this._TableMoveSpeedPerSec = 8f;
						}
					}
					else
					{
						this.MinAttackPow = 1f;
						this.MaxAttackPow = 1f;
						this._TableMoveSpeedPerSec = 3f;
					}
				}
				else
				{
					// Other monsters multiply the per-type factor by the per-level standard value.
					// For example, a type hp of 1.5 and a level hp of 1000 give HP_Base 1500.
					// Attack and defense are also scaled by the current stage's ratios when a
					// scene exists.
					MonsterStandardStatus data4 = global::EodGameDatascriptManager.Get.MonsterStandardStatusTable.GetData(num);
					PelveBex.EvilOfDarkness.GameDatascript.Monster data5 = global::EodGameDatascriptManager.Get.MonsterTable.GetData(generalTypeCode);
					if (data4 != null)
					{
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.HP_Base, data5.hp * (float)data4.hp);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.HpRgn_Base, (float)data4.hpRegenerationPer5Sec);
						float atkRatio = 1f;
						float defRatio = 1f;
						if (global::EodSceneManager.Get.CurrentScene != null)
						{
							atkRatio = global::EodSceneManager.Get.CurrentScene.GetStage().GetAtkRatio();
							defRatio = global::EodSceneManager.Get.CurrentScene.GetStage().DefRatio();
						}
						this.MinAttackPow = data5.attkPow * (float)data4.attkPow * atkRatio;
						this.MaxAttackPow = data5.attkPow * (float)data4.attkPow * atkRatio;
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.AttkSpd_Base, data5.attkSpd * (float)data4.attkSpd);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.CrtRt_Base, data5.crtRt * (float)data4.crtRt);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.CtrPow_Base, data5.ctrPow * (float)data4.ctrPow);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.CrtPowDecr_Base, data5.crtPowDecr * (float)data4.crtPowDecr);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.DmgDecr_Base, data5.dmgDecr * (float)data4.dmgDecr);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.DfsPow_Base, data5.dfsPow * (float)data4.dfsPow * defRatio);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.AvdRt_Base, data5.avdRt * (float)data4.avdRt);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.Accr_Base, data5.accr * (float)data4.accr);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.StReg_Base, data5.stReg * (float)data4.stReg);
						this._OptionMngBase.SetOnlyOptionEntity(EOptionBase.DkFrc_Adjust, data5.dkFrc * (float)data4.dkFrc);
						this._TableMoveSpeedPerSec = data5.mvSpd * (float)data4.mvSpd;
					}
					else
					{
						this.MinAttackPow = 1f;
						this.MaxAttackPow = 1f;
						this._TableMoveSpeedPerSec = 3f;
					}
				}
				break;
			case EClassKind.Npc:
				// NPCs only get a move speed, and no base options are set.
				this._TableMoveSpeedPerSec = 1f;
				break;
			}
			// These steps must come after the options are loaded: the time control check, the
			// cached speed and regen, then full Life and Stamina and the UI event.
			this.SetMonsterTimeControl(entity);
			this.RefreshOptionAbility();
			this.Life = this.LifeMax;
			this.Stamina = this.StaminaMax;
			this.UpdateMeasuring();
		}

		/// <summary>
		/// The int overload of Random.Range excludes its maximum, so min 10 and max 15 give 10 to
		/// 14. When min equals max, the minimum is returned. Both bounds are truncated to int
		/// first.
		/// </summary>
		private float GetRandomAttack()
		{
			float num = 0f;
			int minAttackPow = (int)this.MinAttackPow;
			int maxAttackPow = (int)this.MaxAttackPow;
			num = UnityEngine.Random.Range(minAttackPow, maxAttackPow);
			return num;
		}

		/// <summary>
		/// Returns 0 for None or before initialization. AttkPow_Base is special: it returns
		/// MaxAttackPow or a random roll instead of the manager value.
		/// </summary>
		public float GetBaseAbility(EOptionBase optionBase, bool bMax = false)
		{
			if (this._OptionMngBase == null || optionBase == EOptionBase.None)
			{
				return 0f;
			}
			float result = 0f;
			if (optionBase != EOptionBase.AttkPow_Base)
			{
				result = (float)this._OptionMngBase.GetOptionValue(optionBase);
			}
			else if (bMax)
			{
				result = this.MaxAttackPow;
			}
			else
			{
				result = this.GetRandomAttack();
			}
			return result;
		}

		public float GetSumAbility(EOptionBase optionBase)
		{
			if (this._OptionMngSum == null || optionBase == EOptionBase.None)
			{
				return 0f;
			}
			float result = 0f;
			result = this._OptionMngSum.GetOptionValue(optionBase);
			return result;
		}

		/// <summary>
		/// Takes LifeMax and StaminaMax before and after RefreshOptionAbility. Any increase between
		/// the two reads is added to current Life or Stamina. Decreases are handled only by the
		/// clamps that follow. For example, a maximum going from 1000 to 1200 with Life 800 leaves
		/// Life at 1000.
		/// </summary>
		public void RefreshUpdate()
		{
			float num = 0f;
			float staminaGain = 0f;
			float lifeMax = this.LifeMax;
			float staminaMax = this.StaminaMax;
			this.RefreshOptionAbility();
			num = this.LifeMax - lifeMax;
			staminaGain = this.StaminaMax - staminaMax;
			if (num > 0f)
			{
				this.Life += num;
			}
			if (staminaGain > 0f)
			{
				this.Stamina += staminaGain;
			}
			if (this.Life > this.LifeMax)
			{
				this.Life = this.LifeMax;
			}
			if (this.Stamina > this.StaminaMax)
			{
				this.Stamina = this.StaminaMax;
			}
			this.UpdateMeasuring();
		}

		private void RefreshOptionAbility()
		{
			// Caches the effective speed: table speed × option ratio × time-control multiplier.
			// For example, 8 × 1.2 × 0.3 = 2.88.
			this._MoveSpeedPerSec = this._TableMoveSpeedPerSec * (this.MoveSpeedRatio * this._TimeCtrlSpeed);
			this._HpRegen5SecValue = this.GetHealthRegenPer5Sec();
			this._StmRegenSecValue = this.GetStaminaPerSec();
		}

		/// <summary>
		/// UIMaxLife is refreshed on every call, even without an owner. The status event carries
		/// this instance, and the HP bar refresh runs only when the owner has a gauge component.
		/// </summary>
		private void UpdateMeasuring()
		{
			global::PelveBex.EvilOfDarkness.Client.Entity.OnUpdateMeasuringStatus onUpdateMeasuringStatus = global::PelveBex.EvilOfDarkness.Client.Entity.OnUpdateMeasuringStatus.Create();
			onUpdateMeasuringStatus.updateStatus = this;
			this.UIMaxLife = this.LifeMax;
			if (this.entityowner != null)
			{
				this.entityowner.SendEvent(onUpdateMeasuringStatus);
				if (this.entityowner.transform.GetComponent<global::EodEntityHPGaugeComponent>() != null)
				{
					this.entityowner.transform.GetComponent<global::EodEntityHPGaugeComponent>().RefreshHPBar();
				}
			}
		}

		/// <summary>
		/// True once the owner's effect has reached its usage time while still flagged as started,
		/// before Update_TimeControlOwner has cleared it. For a local owner this check also
		/// switches the camera config immediately.
		/// </summary>
		public bool IsMatrixEffecting()
		{
			if (this._TimeControlMakerStart && this._TimeControlMakerCheckTick >= this.TimeControlMakerUsingTime)
			{
				if (!this.entityowner.m_bNetworkUser)
				{
					global::EodCamera.Get.SetChangeCameraConfig(global::EodGameSettings.Get.GetMatrixCameraConfig(1), 0f, false);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Ends the owner's time control at once, for example on death, using the same teardown as
		/// Update_TimeControlOwner. Does nothing if no effect is running.
		/// </summary>
		public void PlayerDieTimeControlRemove()
		{
			if (this._TimeControlMakerStart)
			{
				bool flag = false;
				// While the stage is clearing or cleared, or while the camera is in a
				// trigger-monster focus mode, the local player's camera is left as those modes set
				// it. For network users the flag stays false, so the config change below still
				// runs.
				if (global::EodSceneManager.Get.CurrentScene.eStageClearState == global::eStageClearState.eClearing || global::EodSceneManager.Get.CurrentScene.eStageClearState == global::eStageClearState.eClearingEnd || global::EodSceneManager.Get.CurrentScene.eStageClearState == global::eStageClearState.eCleared || global::EodCamera.Get.Mode == global::EodCamera.eMode.TriggerMonsterEnterFocus || global::EodCamera.Get.Mode == global::EodCamera.eMode.TriggerMonsterReturnFocus)
				{
					if (!this.entityowner.m_bNetworkUser)
					{
						flag = true;
					}
				}
				if (!flag)
				{
					global::EodCamera.Get.SetChangeCameraConfig(global::EodGameSettings.Get.GetMatrixCameraConfig(1), 0.5f, false);
				}
				global::EodUIMatrix_Fade_FX eodUIMatrix_Fade_FX = global::EodUIManager.Get.GetUIUnit("Matrix_Fade_FX") as global::EodUIMatrix_Fade_FX;
				if (eodUIMatrix_Fade_FX != null)
				{
					global::EodUIManager.Get.RemoveUI("Matrix_Fade_FX");
				}
				this.entityowner.transform.GetComponent<global::EodEntityModelComponent>().SetDarkState(0);
				// Resets only the owner's own multiplier. Slowed entities recover through their
				// own Update_TimeControlDebuffer when their duration runs out.
				this.SetTimeControl(false, 1f, 0f);
				this._TimeControlMakerStart = false;
				this._TimeControlMakerCheckTick = 0f;
				if (this.entityowner != null && this.entityowner.GetComponent<global::EodEntityCombatComponent>() != null)
				{
					this.entityowner.GetComponent<global::EodEntityCombatComponent>().ActiveMatrixTrail(false, 0f);
				}
				if (!this.entityowner.m_bNetworkUser)
				{
					global::EodCamera.Get.SetTimeControlBlue(false);
				}
				this.RefreshUpdate();
			}
		}

		/// <summary>
		/// Counts the owner's effect time each frame. When it reaches the usage time, it runs the
		/// same camera, UI, dark-state, trail and speed teardown as PlayerDieTimeControlRemove, so
		/// changes to one usually belong in both.
		/// </summary>
		private void Update_TimeControlOwner()
		{
			if (this._TimeControlMakerStart)
			{
				this._TimeControlMakerCheckTick += Time.deltaTime;
				if (this._TimeControlMakerCheckTick >= this.TimeControlMakerUsingTime)
				{
					bool flag = false;
					if (global::EodSceneManager.Get.CurrentScene.eStageClearState == global::eStageClearState.eClearing || global::EodSceneManager.Get.CurrentScene.eStageClearState == global::eStageClearState.eClearingEnd || global::EodSceneManager.Get.CurrentScene.eStageClearState == global::eStageClearState.eCleared || global::EodCamera.Get.Mode == global::EodCamera.eMode.TriggerMonsterEnterFocus || global::EodCamera.Get.Mode == global::EodCamera.eMode.TriggerMonsterReturnFocus)
					{
						if (!this.entityowner.m_bNetworkUser)
						{
							flag = true;
						}
					}
					if (!flag)
					{
						global::EodCamera.Get.SetChangeCameraConfig(global::EodGameSettings.Get.GetMatrixCameraConfig(1), 0.5f, false);
					}
					global::EodUIMatrix_Fade_FX eodUIMatrix_Fade_FX = global::EodUIManager.Get.GetUIUnit("Matrix_Fade_FX") as global::EodUIMatrix_Fade_FX;
					if (eodUIMatrix_Fade_FX != null)
					{
						global::EodUIManager.Get.RemoveUI("Matrix_Fade_FX");
					}
					this.entityowner.transform.GetComponent<global::EodEntityModelComponent>().SetDarkState(0);
					this.SetTimeControl(false, 1f, 0f);
					this._TimeControlMakerStart = false;
					this._TimeControlMakerCheckTick = 0f;
					if (this.entityowner != null && this.entityowner.GetComponent<global::EodEntityCombatComponent>() != null)
					{
						this.entityowner.GetComponent<global::EodEntityCombatComponent>().ActiveMatrixTrail(false, 0f);
					}
					if (!this.entityowner.m_bNetworkUser)
					{
						global::EodCamera.Get.SetTimeControlBlue(false);
					}
					this.RefreshUpdate();
				}
			}
		}

		/// <summary>
		/// Counts how long this entity has been under time control and restores speed 1 when
		/// _TimeCtrlUseTime is reached. SetTimeControl already refreshes, and the extra
		/// RefreshUpdate repeats the recompute.
		/// </summary>
		private void Update_TimeControlDebuffer()
		{
			if (this._TimeCtrlStart)
			{
				this._TimeCtrlTick += Time.deltaTime;
				if (this._TimeCtrlTick >= this._TimeCtrlUseTime)
				{
					this.SetTimeControl(false, 1f, 0f);
					this.RefreshUpdate();
				}
			}
		}

		private void Update_HpRegen()
		{
			// Regeneration runs only when there is no owner or the owner is UpdateAblePlayer.
			// Other entities get their life from elsewhere.
			if (this.entityowner != null && !this.entityowner.UpdateAblePlayer)
			{
				return;
			}
			// The timer advances only while below the maximum and resets at full, so regen starts
			// a full 5 seconds after damage is taken at full health.
			if (this._HpRegen5SecValue > 0f)
			{
				if (this.Life < this.LifeMax)
				{
					this._HpRegen5SecCheck += Time.deltaTime;
				}
				else
				{
					this._HpRegen5SecCheck = 0f;
				}
				if (this._HpRegen5SecCheck >= 5f)
				{
					// Subtracting 5 instead of zeroing keeps the overshoot, so a check of 5.02
					// carries 0.02 into the next cycle.
					this._HpRegen5SecCheck -= 5f;
					if (this.Life < this.LifeMax)
					{
						this.Life += this._HpRegen5SecValue;
						// Servant key -1 means none, so the servant mini UI is updated only for a
						// valid key on the local player's summon.
						if (this.entityowner.IsMySummonFriend && this.m_nServantKey >= 0)
						{
							global::EodUIServantMiniInfo eodUIServantMiniInfo = global::EodUIManager.Get.GetUIUnit("ServantMiniInfo") as global::EodUIServantMiniInfo;
							if (eodUIServantMiniInfo != null)
							{
								eodUIServantMiniInfo.SetDamageUI(this.m_nServantKey, this.Life, this.LifeMax);
							}
						}
						this.UpdateMeasuring();
						// Life changes are sent to the party server in the multi transcendence
						// mode, or to the occupation server for a local owner in occupation mode.
						if (global::EodSceneManager.Get.NetworkGameMode == global::ENetworkGameMode.eMulty_Transcendence)
						{
							if (this.entityowner.UpdateAblePlayer)
							{
								global::EodPartyClientManager.Get.SendNetLifeChange(this.entityowner._EntityKey, this.Life, this.LifeMax);
							}
						}
						else if (global::EodSceneManager.Get.NetworkGameMode == global::ENetworkGameMode.eOccupationMode && !this.entityowner.m_bNetworkUser)
						{
							global::EodOccupationManager.Get.SendNetLifeChange(this.entityowner._EntityKey, this.Life, this.LifeMax);
						}
					}
				}
			}
		}

		public void HealBuff(float fAddHP)
		{
			this.Life += fAddHP;
			this.UpdateMeasuring();
		}

		/// <summary>
		/// Adds a fraction of current life: Life 400 with factor 0.25 becomes 500, still capped by
		/// LifeMax.
		/// </summary>
		public void Tenacity_GuardianStoneHp(float fFactor)
		{
			float num = this.Life * fFactor;
			this.Life += num;
			this.UpdateMeasuring();
		}

		/// <summary>
		/// Sets life to a fraction of the maximum, so it can lower Life: LifeMax 2000 with factor
		/// 0.3 gives 600 whatever Life was before.
		/// </summary>
		public void Grace_GuardianStoneHp(float fFactor)
		{
			float lifeMax = this.LifeMax * fFactor;
			this.Life = lifeMax;
			this.UpdateMeasuring();
		}

		public void Resurrect_GuardianStoneHp(float fHP)
		{
			this.Life += fHP;
			this.UpdateMeasuring();
		}

		/// <summary>
		/// Adds a percent of max life: 2000 with 10 percent adds 200.
		/// </summary>
		public void Yang_GuardianStoneHP(float fRatePercent)
		{
			float d = this.LifeMax * (fRatePercent / 100f);
			this.Life += d;
			this.UpdateMeasuring();
		}

		/// <summary>
		/// Works like Update_HpRegen, also on a 5-second cycle, with the same owner rule, but
		/// without the UI or network sync.
		/// </summary>
		private void Update_StmRegen()
		{
			if (this.entityowner != null && !this.entityowner.UpdateAblePlayer)
			{
				return;
			}
			if (this._StmRegenSecValue > 0f)
			{
				if (this.Stamina < this.StaminaMax)
				{
					this._StmRegenSecCheck += Time.deltaTime;
				}
				else
				{
					this._StmRegenSecCheck = 0f;
				}
				if (this._StmRegenSecCheck >= 5f)
				{
					this._StmRegenSecCheck -= 5f;
					if (this.Stamina < this.StaminaMax)
					{
						this.Stamina += this._StmRegenSecValue;
						this.UpdateMeasuring();
					}
				}
			}
		}

		/// <summary>
		/// Per-frame driver, skipped while the owner is missing or dead. The time-control timers
		/// run first, then the option managers are bracketed by Update_Start and Update_End with
		/// regen and the poison event in between. A true result from Update_End triggers
		/// RefreshUpdate so changed options reach the cached values.
		/// </summary>
		public void Update()
		{
			if (this.entityowner == null || this.entityowner.IsDead)
			{
				return;
			}
			this.Update_TimeControlOwner();
			this.Update_TimeControlDebuffer();
			if (this._GuardianStoneMng != null)
			{
				this._GuardianStoneMng.Update();
			}
			if (this._OptionMngBase != null)
			{
				this._OptionMngBase.Update_Start();
			}
			if (this._OptionMngSum != null)
			{
				this._OptionMngSum.Update_Start();
			}
			this.Update_HpRegen();
			this.Update_StmRegen();
			if (this._OptionMngSum != null)
			{
				global::EodEntity eodEntity;
				float num;
				// A poison option event with a known source entity deals debuff damage to the
				// owner through its combat component, by the amount reported in num.
				if (this._OptionMngSum.IsOptionEventOn(EOptionBase.Poison_State, out num, out eodEntity) && this.entityowner != null && !this.entityowner.IsDead && eodEntity != null)
				{
					this.entityowner.GetComponent<global::EodEntityCombatComponent>().GuardianStoneDamageProcess(eodEntity, TableEnum.eHitType.eDebuff, num);
				}
			}
			if (this._OptionMngSum != null && this._OptionMngSum.Update_End())
			{
				this.RefreshUpdate();
			}
		}

		private ObscuredInt test;

		private global::PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo;

		private global::EodEntity entityowner;

		private global::PelveBex.EvilOfDarkness.Data.COptionManager _OptionMngBase;

		private global::PelveBex.EvilOfDarkness.Data.COptionManager _OptionMngSum;

		private global::PelveBex.EvilOfDarkness.Data.CGuardianStoneMng _GuardianStoneMng;

		private bool _TimeControlMakerStart;

		private float _TimeControlMakerUsingTime;

		private float _TimeControlMakerUsingTimePacking;

		private float _TimeControlMakerCheckTick;

		private float _MinAttackPow;

		private float _MaxAttackPow;

		private float _MinAttackPowPacking;

		private float _MaxAttackPowPacking;

		private float _LastAtkPow;

		private float _LastAtkPowPacking;

		private float _LastDsfPow;

		private float _LastDsfPowPacking;

		private float _WarPowar;

		private int finaldamage;

		private bool criticaled;

		private float m_fNetMoveSpeedRatio;

		private float m_fNetAttackRatio;

		public float[] _TableAbility_Max = new float[65];

		public float[] _OptionAbility_Max = new float[65];

		public float[] _ResultAbility_Max = new float[65];

		/// <summary>
		/// Slow ratio given to other entities. PlayTimeControl replaces it from the table.
		/// </summary>
		private float _MatrixRatio = 0.3f;

		/// <summary>
		/// Multiplier used in RefreshOptionAbility: 1 for normal speed, the slow ratio while
		/// slowed, and 1.25 for a time-control owner.
		/// </summary>
		private ObscuredFloat _TimeCtrlSpeed = 1f;

		private ObscuredBool _TimeCtrlStart = false;

		private ObscuredFloat _TimeCtrlUseTime = 0f;

		private ObscuredFloat _TimeCtrlTick = 0f;

		private ObscuredFloat _TimeCtrlMoveSpeed = 0f;

		private ObscuredFloat m_fUIMaxLife = 0f;

		/// <summary>
		/// Current life and stamina, held as ObscuredFloat from the CodeStage anti-cheat library,
		/// which keeps the value encoded in memory.
		/// </summary>
		private ObscuredFloat _Hp = 0f;

        private ObscuredFloat _Mp = 0f;

        /// <summary>
        /// Movement speed from the data tables before option ratios and the time-control multiplier
        /// are applied.
        /// </summary>
        private ObscuredFloat _TableMoveSpeedPerSec = 1f;

        private ObscuredFloat _MoveSpeedPerSec = 1f;

        private ObscuredFloat _HpRegen5SecValue = 0f;

        private ObscuredFloat _BaseStm = 0f;

        private ObscuredFloat _StmRegenSecValue = 0f;

        /// <summary>
        /// Seconds collected toward the next 5-second regen cycle.
        /// </summary>
        private ObscuredFloat _HpRegen5SecCheck = 0f;

        private ObscuredFloat _StmRegenSecCheck = 0f;

		private eClass eClasType = eClass.Null;

		private EClassKind classkind = EClassKind.None;

		/// <summary>
		/// -1 means no servant key. Update_HpRegen updates the servant UI only for values of 0 or
		/// more.
		/// </summary>
		public int m_nServantKey = -1;
	}
}
