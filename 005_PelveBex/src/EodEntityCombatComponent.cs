/*
 * Computes and applies combat damage for one entity. A projectile hit arrives as an
 * OnCollideProjectile event and must pass the state and evasion checks. ProcedureDamaged then
 * turns it into a damage number, and SetDamageProcess applies shields, guardian-stone effects,
 * life loss and reflection. LastDamageProcess and ProcedureDamagedUpdate then update the HUD,
 * network peers, death state and tutorial counters. Every step reads and writes the entity's
 * EodAbilityStatus in combateAblility, while attackers are reached through their own ability
 * status and combat component. A death runs EntityDieStateUpdate, which may fill the transcendence
 * gauge and start the stage-clear camera and slow-motion coroutine, and team HP displays for guild
 * battle and PvP are seeded in Start and refreshed on status-update events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.GameDatascript;
using System;
using System.Linq;
using UIUNITNAME = PelveBex.EvilOfDarkness.Client.Define.UISetKeyName;

/// <summary>
/// entity and eventManager come from the EodEntityComponent base; Awake relies on both being ready
/// after base.Awake().
/// </summary>
public sealed class EodEntityCombatComponent : EodEntityComponent // 전투에 필요한 값들 관리
{
	/// <summary>
	/// Holds this entity's life and stat lookups; Life here is the value every damage path lowers
	/// and clamps at zero.
	/// </summary>
	private PelveBex.EvilOfDarkness.Client.EodAbilityStatus combateAblility = new PelveBex.EvilOfDarkness.Client.EodAbilityStatus();
	/// <summary>
	/// Set to true by ProcedureDamagedUpdate once life is at or below zero and the damage was
	/// applied locally; while true, OnCollideProjectile ignores further hits.
	/// </summary>
	private bool m_bDead = false;

	/// <summary>
	/// Either trail may be left unassigned; ActiveMatrixTrail skips a null one.
	/// </summary>
	public EodMatrixTrail _MatrixTrailR;
	public EodMatrixTrail _MatrixTrailL;
	float m_fMonsterKillHp = 0f;
	/// <summary>
	/// Guards InitGameStatus so the option setup on combateAblility runs at most once, even if the
	/// spawn event fires again.
	/// </summary>
	bool m_bCreatedAbility = false;

	public void InitGameStatus()
	{
		if (!m_bCreatedAbility)
		{
			m_bCreatedAbility = true;
			// Passes the owning entity so the ability status can build its options for it; this
			// has to run before any damage is computed.
			combateAblility.InitOptionAblility(this.entity);
		}
	}

	/// <summary>
	/// fPlayTime is used only when starting the trails; stopping ignores it. Both trails get the
	/// same call, so they always switch on and off together.
	/// </summary>
	public void ActiveMatrixTrail(bool bActive, float fPlayTime = 0f)
	{
		if(bActive)
		{
			if(_MatrixTrailL != null)
			{
				_MatrixTrailL.PlayTrail(fPlayTime);
			}
		
			if(_MatrixTrailR != null)
			{
				_MatrixTrailR.PlayTrail(fPlayTime);
			}
		}
		else
        {
			if(_MatrixTrailL != null)
			{
				_MatrixTrailL.StropTrail();
			}

			if(_MatrixTrailR != null)
			{
				_MatrixTrailR.StropTrail();
			}
		}
	}

	public void OnCollideProjectile(PelveBex.EvilOfDarkness.Client.Entity.OnCollideProjectile entityEvent)
	{
		// The hit is dropped when the shooter is gone or dead, when this entity is already dead,
		// when the stage is cleared or in its clear delay, or when this entity has the invincible
		// or stealth option. These guards run before the evasion roll, so none of those cases
		// shows an evasion text.
		if (entityEvent.projectile.Owner == null || entityEvent.projectile.Owner.IsDead)
		{
			return;
		}

		if (m_bDead)
		{
			return;
		}

		if (EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eCleared ||
			EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eClearedDelay)
		{
			return;
		}

		if (combateAblility.IsEnumOptionEquip(EOptionBase.Invincible_State) == true ||
			combateAblility.IsEnumOptionEquip(EOptionBase.Stealth_State) == true)
		{
			return;
		}

		// A failed accuracy roll shows only the evasion HUD text and returns, so it causes no
		// damage, no camera shake and no option effects.
		if (IsAccuracy(entityEvent.projectile) == false)
		{
			EodHUDDamageManager.Get.CreateEvasion(entity.DamageHUDTextPosition, true);

			return;
		}

		if (string.IsNullOrEmpty(entityEvent.projectile.Data.hitedShake) == false
			&& entityEvent.projectile.Owner != null
			&& entityEvent.projectile.Owner.IsDead == false)
		{
			// The camera shakes only when the local player fired the projectile or was hit, so
			// fights between other entities never shake the view.
			if (entityEvent.projectile.Owner == EodSceneManager.Get.CurrentScene.GetMyEntity() || this.entity == EodSceneManager.Get.CurrentScene.GetMyEntity())
			{
				CameraShake _table = EodGameDatascriptManager.Get.CameraShakeTable.GetData(entityEvent.projectile.Data.hitedShake);
				EodCamera.Get.ShakeCamera(_table);
			}
		}

		// Damage is applied before the projectile's option group is attached, so the options are
		// still added to this entity even when the hit has just killed it.
		ProcedureDamaged(entityEvent.projectile);

		combateAblility.GetOptMngSum.AddOptionGroupEntity(entityEvent.projectile.SkillCode.optionGroupId,
			EOptionTarget.Enemy, entity, entityEvent.projectile.Owner);
	}

	public bool IsDeadState
	{
		get { return m_bDead; }
		set { this.m_bDead = value; }
	}

	public float GetLife()
	{
		return this.combateAblility.Life;
	}

	/// <summary>
	/// base.Awake() must run first because it supplies entity and eventManager. Spawning then
	/// triggers InitGameStatus, and the event registrations send collisions and status refreshes to
	/// this component.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		entity.OnSpawnEnter += OnSpawnEnter;
		eventManager.Register<PelveBex.EvilOfDarkness.Client.Entity.OnCollideProjectile>(OnCollideProjectile);
		eventManager.Register<PelveBex.EvilOfDarkness.Client.Entity.OnUpdateMeasuringStatus>(OnUpdateStatus);
	}

	private void OnSpawnEnter()
	{
		InitGameStatus();
	}

    protected override void OnDestroy()
    {
		// Only the status-update handler is unregistered here before the base teardown;
		// combateAblility is released after the base teardown.
		eventManager.Unregister<PelveBex.EvilOfDarkness.Client.Entity.OnUpdateMeasuringStatus>(OnUpdateStatus);

		base.OnDestroy();

		combateAblility = null;
    }

    // Use this for initialization
    void Start()
	{
		// 길드 대전에서는 체력.
		if (EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.GuildBattle ||
			EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.GuildMission)
		{
			// Adds this entity's starting life to its team's HP total in the guild UI; a force
			// other than Blue or Red adds nothing.
			EodUIGuildBattle guildBattleUI = EodUIManager.Get.GenerateUIUnit(UIUNITNAME.GuildBattle) as EodUIGuildBattle;

			if (guildBattleUI != null)
			{
				switch (entity.ForceType)
				{
					case EodEntity.eForce.Blue: guildBattleUI.SetBlueTeamAddHP(GetLife()); break;
					case EodEntity.eForce.Red: guildBattleUI.SetRedTeamAddHP(GetLife()); break;
				}
			}
		}

		// PVP
		if (EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.Challenge)
		{
			// In PvP, Blue is shown as the local side and Red as the opponent.
			EodUIPvPBattle pvpBattleUI = EodUIManager.Get.GenerateUIUnit(UIUNITNAME.PvPBattle) as EodUIPvPBattle;

			if (pvpBattleUI != null)
			{
				switch (entity.ForceType)
				{
					case EodEntity.eForce.Blue: pvpBattleUI.SetMyCharacterHp(GetLife()); break;
					case EodEntity.eForce.Red: pvpBattleUI.SetUserCharacterHp(GetLife()); break;
				}
			}
		}
	}

	public void Update()
	{
		// Forwards the per-frame tick to the ability status so its time-based state advances while
		// the component is enabled.
		combateAblility.Update();
	}

	/// <summary>
	/// Fills the values the stage-clear camera needs from the dying entity: its position, its right
	/// and left directions, and half the model height. vRight loses its vertical part before both
	/// directions are normalised to unit length.
	/// </summary>
	public void InitStageClearInfo(EodEntity pEntity, out Vector3 vMonsterPos, out Vector3 vRight, out Vector3 vLeft, out float fMonsterHalfHeight)
	{
		vMonsterPos = Vector3.zero ;
		vRight = Vector3.zero ;
		vLeft = Vector3.zero ;		
		fMonsterHalfHeight = 0 ;

		vMonsterPos = pEntity.transform.position ;
		vRight = pEntity.transform.right ;
		vLeft = -pEntity.transform.right ;		
		fMonsterHalfHeight = pEntity.ModelHalfHeight ;       

		vRight.y = 0f ;
		vRight.y = 0f ;
		vRight.Normalize() ;
		vLeft.Normalize() ;
	}

	/// <summary>
	/// Decides whether a projectile hits this entity. A dead shooter always hits. Otherwise the
	/// defender's avoid rate, scaled by a table factor in guild modes, is subtracted from the
	/// attacker's accuracy. The result is capped at 100 and compared with an integer roll from 0 to
	/// 99. Example: accuracy 90 and avoid 30 give 60, so rolls 0–59 hit, a 60% chance. A result of
	/// 100 or more always hits, and one of 0 or less never does.
	/// </summary>
	bool IsAccuracy(EodProjectile attackProjectile)
	{
		bool isAccuracy = false;
        
        // 공격자가 사망상태면 명중 처리.
        if (attackProjectile.Owner.IsDead == true)
        {
            return true;
        }

		// 회피율 계산.
		float _nPvPAccaree = 1f;

		// UD 길드전 회피율 조정.
		if(EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.GuildBattle ||
			EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.GuildMission)
		{
			// Guild modes scale the avoid rate by this table value; if the row is missing the
			// factor stays 1, leaving the avoid rate unchanged.
			DefaultValue _valueTable = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014017);

			if(_valueTable != null)
			{
				_nPvPAccaree = _valueTable.value;
			}
		}

		PelveBex.EvilOfDarkness.Client.EodAbilityStatus attackerAblility = attackProjectile.Owner.GetCombateAblility();
		float fAvoidRate = combateAblility.GetAvoidRate() * _nPvPAccaree;
		float fReaverseRate = attackerAblility.GetAccreaseRate();

		// 적의 명중률에서 피격자의 회피치를 차감.
		float fAdjustAvoidRate = fReaverseRate - fAvoidRate;

		if(fAdjustAvoidRate > 100f)
        {
			fAdjustAvoidRate = 100f;
        }

		// Random.Range with int arguments excludes the upper bound, so the roll is 0..99 and
		// (int)fAdjustAvoidRate is read directly as a percentage.
		int nAvoided = UnityEngine.Random.Range(0, 100);

		if (nAvoided < (int)fAdjustAvoidRate)
		{
			isAccuracy = true;
		}

		return isAccuracy;
	}

	/// <summary>
	/// Builds the damage for one projectile hit in a fixed order. The attack is multiplied by the
	/// skill percent and the Grace/Resurrect stone bonus, then reduced by a level and defence curve
	/// (with table factors when both sides are players) and by the defender's damage decrease.
	/// Critical, Pain/Judge, final-reduction stones, the force ratio and the attacker's last-damage
	/// rate follow, and the result goes to SetDamageProcess and VampProcess.
	/// </summary>
	void ProcedureDamaged(EodProjectile attackProjectile)
	{
		// Cleared on every hit so the HUD and network code read only this hit's critical result;
		// it is set again only when the roll succeeds.
		combateAblility.IsCriticaled = false;

		PelveBex.EvilOfDarkness.Client.EodAbilityStatus attackerAblility = attackProjectile.Owner.GetCombateAblility();

		if(attackerAblility == null)
        {
			return;
        }

		float _nAddDamage = 0f;
		float _nSetDamage = 0f;

		// 가호의 수호석 적용
		_nSetDamage = 0f;
		// Each stone lookup fills _nSetDamage only through the out parameter; it is reset to 0
		// before every call so a stone that is not equipped adds nothing. Both values are added as
		// fractions to the skill multiplier; for example, attack 1000, skill 50% and a bonus of
		// 0.1 give 1000 × 1.6 = 1600.
		if (attackerAblility.IsEquipGuardianStone(eGuardianStone.Grace, false, this.entity, out _nSetDamage) == true)
		{
			_nAddDamage += _nSetDamage;
		}

		// 발동-부활의 수호석
		_nSetDamage = 0f;
		if (attackerAblility.IsEquipGuardianStone(eGuardianStone.Resurrect, false, this.entity, out _nSetDamage) == true)
		{
			_nAddDamage += _nSetDamage;
		}

		// 공격자의 공격력.
		float atk = attackerAblility.GetAttackPow(false);
		// 피격자의 방어력.		
		float def = this.combateAblility.GetDefensePower();
        // 피격자의 방어상승 값.
        float _nDamageDecrease = this.combateAblility.GetDamageDecrease();

		// 스킬 대미지 보정.		
		atk = atk * (1f + (attackProjectile.SkillCode.skDmgPercent / 100f) + _nAddDamage);

		// 피격자의 레벨
		float level = this.entity.Level;

		// The player-versus-player formula is chosen by the class kinds of the two sides, not by
		// the game mode, so two players also use it in any mode. The table factors are only loaded
		// in Challenge and guild modes; elsewhere both stay 1.
		bool _bPvp = false;
		float _nCacultypvp = 0f;

		// pvp, 길드전 일때
		if (attackProjectile.Owner.ClassKind == EClassKind.Player && entity.ClassKind == EClassKind.Player)
        {
			_bPvp = true;
        }

		if(_bPvp)	// pvp일때만 적용된다.
        {
			// PVP 데미지 비율 측정.
			float _nPostCacultypvp = 1f;
			float _nPreCacultypvp = 1f;

			// IF 입장.
			switch (EodSceneManager.Get.m_eInGameMode)
			{
				// PVP
				case TableEnum.eInGameMode.Challenge:
					{
						// These DefaultValueTable rows supply the multiplier on the result (pre)
						// and the multiplier on the defence constant (post); a missing row leaves
						// that factor at 1.
						DefaultValue _preValueTable = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014003);
						DefaultValue _postValueTable = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014002);

						if (_preValueTable != null)
						{
							_nPreCacultypvp = _preValueTable.value;
						}

						if (_postValueTable != null)
						{
							_nPostCacultypvp = _postValueTable.value;
						}
					}
					break;
				// UD 길드전
				case TableEnum.eInGameMode.GuildBattle:
				case TableEnum.eInGameMode.GuildMission:
					{
						DefaultValue _preValueTable = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014008);
						DefaultValue _postValueTable = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014007);

						if (_preValueTable != null)
						{
							_nPreCacultypvp = _preValueTable.value;
						}

						if (_postValueTable != null)
						{
							_nPostCacultypvp = _postValueTable.value;
						}
					}
                    break;
			}

			// Defence scales damage by 1 − (level×20 + def)/(def + 23500×post). Example: level 10,
			// def 1000, post 1 gives 1 − 1200/24500 ≈ 0.951, and attack 1600 × 0.951 × pre 1 ≈
			// 1522.
			float _nResultDefense = 1f - ((level * 20f) + def) / (def + 23500f * _nPostCacultypvp);
			_nCacultypvp = _nPreCacultypvp * (atk * _nResultDefense);
		}
		else
        {
			// The same curve with no table factors. A high enough level and defence push the ratio
			// past 1, which makes the factor and the damage negative.
			float _nResultDefense = 1f - ((level * 20f) + def) / (def + (23500));
			_nCacultypvp = atk * _nResultDefense;
		}

		// Damage decrease is a percentage, and the factor is floored at 0.1. For example, a
		// decrease of 95 gives 0.05, which is raised to 0.1, so at least 10% of the damage gets
		// through.
		float _nDvValue = (1 - _nDamageDecrease / 100);

		// 데미지가 10% 이하로는 떨어질 수 없게 한다.
		if ( _nDvValue < 0.1f)
		{
			_nDvValue = 0.1f;
		}

		float fLastResultValue = _nCacultypvp * _nDvValue;

		// 치명타 확률은 100% 로 제한.
		float _CriticalRate = attackerAblility.GetCriticalRate();

		// The critical rate is capped at 100 so the integer roll below can succeed on every value
		// 0..99 at most.
		if(_CriticalRate > 100f)
        {
			_CriticalRate = 100f;
		}

		bool _bCritical = false;

		int _nCritical = UnityEngine.Random.Range(0, 100);

        if (_nCritical < (int)_CriticalRate)
        {
			_bCritical = true;
        }

		// 크리티컬 감소 수치.
		float _nPCriticalPower = combateAblility.GetCricalPowerDcrease();

		// 치명타 수호석 체크		
		_nSetDamage = 0f;
		// The defender's Control stone writes into _nSetDamage, and the critical-power formula
		// below adds that value directly.
		if (combateAblility.IsEquipGuardianStone(eGuardianStone.Control, false, this.entity, out _nSetDamage) == true)
		{
		}

		// 치명타 대미지
		float _nCriticalPower = (attackerAblility.GetCriticalPower() - _nPCriticalPower) / 100f + _nSetDamage;

		// On a critical the damage is multiplied by (attacker critical power − defender critical
		// decrease)/100 + stone value. Example: 150 − 20 gives 1.3, so 1000 becomes 1300. Without
		// a critical the value passes through unchanged.
		float _nCriticalResult = 1f;

		if (_bCritical)
        {
			_nCriticalResult = fLastResultValue * _nCriticalPower;
			combateAblility.IsCriticaled = _bCritical;
        }
        else
        {
			_nCriticalResult = fLastResultValue;
        }

		// Pain 가호의 수호석 체크		
		float _nPain = 0f;
		_nSetDamage = 0f;
		// Pain and Judge stones on the attacker add up to one extra fraction: 0.1 + 0.05 turns
		// 1300 into 1300 × 1.15 = 1495.
		if (attackerAblility.IsEquipGuardianStone(eGuardianStone.Pain, true, this.entity, out _nSetDamage) == true)
		{
			_nPain += _nSetDamage;
		}

		// 심판의 수호석
		_nSetDamage = 0f;
		if (attackerAblility.IsEquipGuardianStone(eGuardianStone.Judge, false, this.entity, out _nSetDamage) == true)
		{
			_nPain += _nSetDamage;
		}


		// 최종 피해 값에 추가
		if(_nPain > 0f)
        {
			_nCriticalResult = _nCriticalResult + _nCriticalResult * _nPain;
        }

		// 최종 피해 감소
		float _nFinalDamage = 0f ;
		_nSetDamage = 0f;
		// The defender's Invincible stone and its last-damage-resist option add up to one
		// reduction fraction. For example, 0.3 leaves 70% of the damage, and a total of 1 or more
		// removes all of it, with the result clamped at 0.
		if(combateAblility.IsEquipGuardianStone(eGuardianStone.Invincible, true, this.entity, out _nSetDamage) == true)
		{
			_nFinalDamage += _nSetDamage;
		}
		
		float _nOptionFinalvalue = this.combateAblility.GetOptionValue(EOptionBase.GuardianStone_LastDamageRegstPercent);
		_nFinalDamage += _nOptionFinalvalue;

		if(_nFinalDamage > 0f)
        {
			_nCriticalResult = _nCriticalResult - _nCriticalResult * _nFinalDamage;

			if(_nCriticalResult < 0f)
            {
				_nCriticalResult = 0f;
            }
        }

		// 힘 관련 수정.
		float _nSubSkillForce = combateAblility.GetBaseAbility(EOptionBase.DkFrc_Adjust ,false);
		// 몬스터 와의 힘 차이 값.
		float _nDVForceAdustPercent = attackerAblility.GetDvForce();

		float _nResultForcePercent = 0f;

		// Force ratio: the attacker's force-difference percent minus the defender's adjustment.
		// For example, 80 − 10 gives 70%, so the damage is multiplied by 0.7. A difference of
		// exactly 0 skips the adjustment and uses 100%, leaving the damage unchanged.
		float _nResultForce = _nDVForceAdustPercent - _nSubSkillForce;

		if(_nDVForceAdustPercent == 0f)
        {
			_nResultForce = 100f;
        }

		_nResultForcePercent = _nCriticalResult * (_nResultForce / 100);

		// 피해량 증가 옵션 적용.
		float _nLastDamageRate = attackerAblility.GetLastDamageRate();
		// The attacker's last-damage rate is a percentage bonus; 20 multiplies the damage by 1.2.
		_nResultForcePercent = _nResultForcePercent * (1f + _nLastDamageRate / 100f);


		// This copy is the damage SetDamageProcess actually applies, as its fLastResultValue.
		// _nCacultypvp, the value before the damage decrease, critical and stones, is passed as
		// the reflect base.
		float _nReflectCheckDamage = _nResultForcePercent;

		// 튜토리얼에서 몬스터의 공격력을 0으로 만들어준다.
		// 초반에는 몬스터와 데미지 제한.
		if (EodTutorialManager.Get.m_nowProgressTutorialData != null && 
			this.entity == EodSceneManager.Get.CurrentScene.GetMyEntity() &&
			EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.Adventure)
		{
			int nActNum = EodSceneManager.Get.CurrentScene.GetStage().GetActNumber();
			int nMonsterStage = EodSceneManager.Get.CurrentScene.GetStage().GetStageNumberInAct();

			// While a tutorial is active in Adventure act 1, stages 1 and 2, hits on the local
			// player deal zero damage. The same zero also blocks the attacker's life drain,
			// because VampProcess returns on zero.
			if (nActNum == 1 && (nMonsterStage == 1 || nMonsterStage == 2))
			{
				_nReflectCheckDamage = 0f ;
				_nCriticalResult = 0f;
			}
		}

		// 피격 처리.
		SetDamageProcess(attackProjectile.Owner, attackProjectile, attackProjectile.Data.hitType ,
			_bCritical, _nReflectCheckDamage, _nCacultypvp);

		// Runs after the damage is applied and receives the applied amount only as a gate, so no
		// drain happens on a zero hit.
		VampProcess(attackerAblility, _nReflectCheckDamage);
	}

	/// <summary>
	/// Heals the attacker by its weapon ability × a guild table factor × vamp%/100. For example,
	/// weapon ability 500 and vamp 10 give 50 life. The amount does not depend on the damage dealt,
	/// which only has to be above zero. The owner's status is refreshed only when something was
	/// healed.
	/// </summary>
	private void VampProcess(PelveBex.EvilOfDarkness.Client.EodAbilityStatus pAttackerAblility, float fLastDamaged)
    {
        if (fLastDamaged <= 0)
        {
            return;
        }

		// 흡혈.
		float _nVampRate = pAttackerAblility.GetVampRate();
		float _nWeaponAbility = 1f;

		if(pAttackerAblility.Owner.ClassKind == EClassKind.Monster)
        {
			_nWeaponAbility = 1f;
        }
        else
        {
		}

		float _nPVPRate = 1f;

		// IF 입장.
		switch (EodSceneManager.Get.m_eInGameMode)
		{
			// UD 길드전
			case TableEnum.eInGameMode.GuildBattle:
			case TableEnum.eInGameMode.GuildMission:
					// Guild modes scale the drain by this row; if the row is missing the factor
					// stays 1.
					DefaultValue _valueTable = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014008);

					if (_valueTable != null)
					{
						_nPVPRate = _valueTable.value;
					}
				break;
		}

		float _nAccreaseDamage = pAttackerAblility.Owner.CharacterInfo.GetWeaponeAbility() * _nPVPRate;

		float _nResultAdd = _nAccreaseDamage * _nWeaponAbility * (_nVampRate / 100f);

        if (_nResultAdd > 0)
        {
            pAttackerAblility.Life += _nResultAdd;
            pAttackerAblility.Owner.UpdateStatus();
        }
    }

    /// <summary>
    /// Decides whether this client lowers this entity's life for a hit. In party transcendence
    /// tower scenes, hits from the local player count, and so do monster hits on a local player or
    /// servant; hits from other players do not. Other transcendence scenes count nothing.
    /// Occupation tower scenes count only hits from the local player, occupation scenes outside a
    /// tower count nothing, and every other network mode counts all hits.
    /// </summary>
    public bool IsDamageCheck(EodEntity pAttackerEntity)
    {
        bool bIsResult = false;

        if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
        {
            if (EodSceneManager.Get.CurrentScene.SceneType == TableEnum.Type.Tower)
            {
                if (EodPartyClientManager.Get.PartyMaster == true)
                {
                    if (pAttackerEntity == EodSceneManager.Get.CurrentScene.GetMyEntity())
                    {
                        bIsResult = true;
                    }
                    else if (pAttackerEntity.ClassKind == EClassKind.Monster)
                    {
                        // m_bNetworkUser marks an entity driven by another client, so a monster
                        // hit on a remote player or servant is left for that client to apply.
                        if (entity.ClassKind == EClassKind.Player || entity.MonsterGrade == TableEnum.eMonsterGrade.MONSTER_GRADE_SERVANT)
                        {
                            if (entity.m_bNetworkUser == false)
                            {
                                bIsResult = true;
                            }
                        }
                    }
                    else if (pAttackerEntity.ClassKind == EClassKind.Player)
                    {
                        bIsResult = false;
                    }
                }
                else
                {
                    if (pAttackerEntity == EodSceneManager.Get.CurrentScene.GetMyEntity())
                    {
                        bIsResult = true;
                    }
                    else if (pAttackerEntity.ClassKind == EClassKind.Monster)
                    {
                        if (entity.ClassKind == EClassKind.Player || entity.MonsterGrade == TableEnum.eMonsterGrade.MONSTER_GRADE_SERVANT)
                        {
                            if (entity.m_bNetworkUser == false)
                            {
                                bIsResult = true;
                            }
                        }
                    }
                }
            }
            else
            {
            }
        }
        else if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode)
        {
            if (EodSceneManager.Get.CurrentScene.SceneType == TableEnum.Type.Tower)
            {
                if (pAttackerEntity == EodSceneManager.Get.CurrentScene.GetMyEntity())
                {
                    bIsResult = true;
                }
            }
        }
        else
        {
            bIsResult = true;
        }

        return bIsResult;
    }

	// 일반 피격.
	public float GetPvPDamage(EodEntity pAttacker, float fSacredDamage)
	{
		// Converts a raw amount, such as a guardian-stone hit, into player-versus-player damage
		// using the same level and defence curve and table rows as ProcedureDamaged. Outside
		// Challenge and guild modes the amount is returned unchanged. pAttacker is not read.
		float _fDamage = fSacredDamage;
		bool _bPvp = false;

		if(EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.Challenge ||
			EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.GuildBattle ||
			EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.GuildMission)
        {
			_bPvp = true;
        }

		if (_bPvp)	// pvp일때만 적용된다.
		{
			float atk = fSacredDamage;
			// 피격자의 방어력.		
			float def = this.combateAblility.GetDefensePower();
			// 피격자의 레벨
			float level = this.entity.Level;

			// PVP 데미지 비율 측정.
			float _nPostCacultypvp = 1f;
			float _nPreCacultypvp = 1f;

			// IF 입장.
			switch(EodSceneManager.Get.m_eInGameMode)
            {
				// PVP
				case TableEnum.eInGameMode.Challenge:
				{
					DefaultValue _preValueTable = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014003);
					DefaultValue _postValueTable = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014002);

					if (_preValueTable != null)
					{
						_nPreCacultypvp = _preValueTable.value;
					}

					if (_postValueTable != null)
					{
						_nPostCacultypvp = _postValueTable.value;
					}
				}
				break;
				// UD 길드전
				default:
				{
					// _bPvp limits this switch to Challenge and the two guild modes, so this
					// branch is reached only in guild modes.
					DefaultValue _preValueTable = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014008);
					DefaultValue _postValueTable = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014007);

					if (_preValueTable != null)
					{
						_nPreCacultypvp = _preValueTable.value;
					}

					if (_postValueTable != null)
					{
						_nPostCacultypvp = _postValueTable.value;
					}
				}
				break;
            }

			float _nResultDefense = 1f - ((level * 20f) + def) / (def + 23500f * _nPostCacultypvp);

			float _nCacultypvp = _nPreCacultypvp * (atk * _nResultDefense);

			_fDamage = _nCacultypvp;
		}

		return _fDamage;
	}

    /// <summary>
    /// Applies a guardian-stone damage hit, with a player-versus-player conversion when both sides
    /// are players, and shows the stone's prefab effect on this entity for 2.5. It then follows the
    /// same shield, lethal-save, life and death steps as SetDamageProcess. It reflects damage but
    /// runs no hit-state stones.
    /// </summary>
    public void SacredDamagProcess(EodEntity pAttacker, float fSacredDamage, GuardianStone guardStoneTable)
    {
        bool bIsPvP = false;

		// PVP 모드일때.
		// UD 길드전도 포함.
        if (pAttacker.ClassKind == EClassKind.Player && entity.ClassKind == EClassKind.Player)
        {
            bIsPvP = true;
        }

        if (bIsPvP)
        {
            fSacredDamage = GetPvPDamage(pAttacker, fSacredDamage);
        }

        EodEffect _effect = EodEffectManager.Get.ActivateEffect(guardStoneTable.prefab, entity, entity.CashedTr, 2.5f, true, true);

        // Shields absorb first; the lethal check compares the damage left over with the current
        // life.
        float fLastDamaged = combateAblility.GetShieldAccountDamage(fSacredDamage);

        if (fLastDamaged >= combateAblility.Life)
        {
            fLastDamaged = GuardianStone_DieState(fLastDamaged);
        }

        bool bIsDamageCheck = IsDamageCheck(pAttacker);

        if (bIsDamageCheck == true)
        {
            combateAblility.Life -= fLastDamaged;
			combateAblility.GetDamaged = (int)fLastDamaged;
        }

        // Death is entered only when life is strictly below zero; a hit that leaves exactly 0
        // takes the survival branch here, and ProcedureDamagedUpdate still marks the entity dead
        // because it checks <= 0.
        if (this.combateAblility.Life < 0)
        {
            if (this.combateAblility.IsTimeControlMake == true)
            {
                if (this.entity.GetComponent<EodEntityCombatComponent>() != null)
                {
                    this.entity.GetComponent<EodEntityCombatComponent>().ActiveMatrixTrail(false, 0f);
                }
                EodCamera.Get.SetTimeControlBlue(false);
            }

            combateAblility.Life = 0;

            GuardianStone_EnemyKillProcess(pAttacker);
        }
        else
        {
            // 가호의 수호석 반향.
            ReflectDamageProcess(pAttacker, fSacredDamage);

            // 가호의 수호석 계열 체크(히팅 상시 및 체력변화.)
            GuardianStone_HittingAndLifeChangeProcess();
        }

        // The hit type SACRED_DAMAGE and the null projectile go into the OnDamaged event when no
        // shield remains.
        LastDamageProcess(pAttacker, null, TableEnum.eHitType.SACRED_DAMAGE, bIsDamageCheck);
    }

	// 피격을 받는다. 피격 종합 처리 함수.
	public void SetDamageProcess(EodEntity pAttackerEntity, EodProjectile attackProjectile,
		PelveBex.EvilOfDarkness.TableEnum.eHitType hitType, bool bIsCritical, float fLastResultValue, float ReflectCheckDamage, bool useRelect = true)
	{
		// 독화상은 데미지 중간 처리.
		if(useRelect == true)
		{
			// Poison damage over time is added only for direct hits. Reflected hits pass useRelect
			// false, so they never pick up the poison bonus. The attacker's attack power with its
			// flag set is multiplied by the Poison stone ratio.
			if( combateAblility.IsEnumOptionEquip(EOptionBase.Poison_State) == true)
			{			
				float _nAttackAbillityPoson = pAttackerEntity.GetCombateAblility().GetAttackPow(true);
				float _nSetIntervenedDamage = 0f;

				if (pAttackerEntity.GetCombateAblility().IsEquipGuardianStone(eGuardianStone.Poison, true, this.entity, out _nSetIntervenedDamage) == true)
				{
					// 공격파워 * 지속적인 대미지 비율 %
					float _nCacultyValue = _nAttackAbillityPoson * _nSetIntervenedDamage;
					fLastResultValue += _nCacultyValue;
				}
			} 
		}

		// Shields absorb first. If what remains would be lethal, DieState may cancel it through
		// Grace or Resurrect.
		float fLastDamaged = combateAblility.GetShieldAccountDamage(fLastResultValue);

		if(fLastDamaged >= combateAblility.Life)
        {
			fLastDamaged = GuardianStone_DieState(fLastDamaged);
		}

		// Life changes only when IsDamageCheck accepts the hit; the death and HUD steps below
		// still run and pass that result on.
		bool bIsDamageCheck =  IsDamageCheck(pAttackerEntity);

		// 맞는사람 체크.
		if(bIsDamageCheck == true)
        {
			combateAblility.Life -= fLastDamaged;
			combateAblility.GetDamaged = (int)fLastDamaged;
		}
      
        // Stopping the matrix trail and the blue time-control effect on death keeps the
        // slow-motion look from outlasting the entity.
        if (this.combateAblility.Life < 0)
        {
			if(this.combateAblility.IsTimeControlMake == true)
            {
				if (this.entity.GetComponent<EodEntityCombatComponent>() != null)
				{
					this.entity.GetComponent<EodEntityCombatComponent>().ActiveMatrixTrail(false, 0f);
				}
				EodCamera.Get.SetTimeControlBlue(false);
			}

            combateAblility.Life = 0;

			GuardianStone_EnemyKillProcess(pAttackerEntity);
		}
        else
        {
			// ReflectDamageProcess calls the attacker's SetDamageProcess with useRelect false, so
			// a reflected hit never reflects back and the two entities cannot bounce damage
			// forever.
			if(useRelect == true)
			{
				// 가호의 수호석 반향.
				ReflectDamageProcess(pAttackerEntity, ReflectCheckDamage);
			}

			// 가호의 수호석 계열 체크(히팅 상시 및 체력변화.)
			GuardianStone_HittingAndLifeChangeProcess();

			// 가호의 수호석 계열 체크 히팅 시.
			GuardianStone_HitStateProcess(pAttackerEntity, this.entity, bIsCritical, useRelect);

			// Stored again so the HUD shows the amount after shields and stone saves, even when
			// IsDamageCheck rejected the hit.
			combateAblility.GetDamaged = (int)fLastDamaged;
        }
        	   
		// Must follow the life update, because it reads Life to set m_bDead before the death
		// handling below it.
		LastDamageProcess(pAttackerEntity, attackProjectile, hitType, bIsDamageCheck);

		if(useRelect == true)
		{
			// The attacker's Sacred stone is checked only for direct hits, so guardian-stone hits
			// that come in from outside cause no counterattack.
			float _nCheckSet = 0f;
			// 외부에서 인터튜전드로 들어온거는 반격이 일어나지 않는다.
			if (pAttackerEntity.GetCombateAblility().IsEquipGuardianStone(eGuardianStone.Sacred, true, null, out _nCheckSet) == true)
			{
			}
		}
	}

	// 가호의 수호석 인터튜전드 피격을 받는다.
	public void GuardianStoneDamageProcess(EodEntity pAttackerEntity, PelveBex.EvilOfDarkness.TableEnum.eHitType hitType, float fLastResultValue)
	{
		// Applies stone-driven damage with only the shield, lethal-save, life and death steps; it
		// runs no poison, reflect or hit-state stones.
		float fLastDamaged = combateAblility.GetShieldAccountDamage(fLastResultValue);

		if(fLastDamaged >= combateAblility.Life)
        {
			fLastDamaged = GuardianStone_DieState(fLastDamaged);
		}

		bool bIsDamageCheck =  IsDamageCheck(pAttackerEntity);

		// 맞는사람 체크.
		if(bIsDamageCheck == true)
        {
			combateAblility.Life -= fLastDamaged;
			combateAblility.GetDamaged = (int)fLastDamaged;
		}

		if (this.combateAblility.Life < 0)
		{
			if (this.combateAblility.IsTimeControlMake == true)
			{
				if (this.entity.GetComponent<EodEntityCombatComponent>() != null)
				{
					this.entity.GetComponent<EodEntityCombatComponent>().ActiveMatrixTrail(false, 0f);
				}
				EodCamera.Get.SetTimeControlBlue(false);
			}

			combateAblility.Life = 0;

			GuardianStone_EnemyKillProcess(pAttackerEntity);
		}
		else
		{
			// 가호의 수호석 계열 체크(히팅 상시 및 체력변화.)
			GuardianStone_HittingAndLifeChangeProcess();
		}

		LastDamageProcess(pAttackerEntity, null, hitType, bIsDamageCheck);
	}

	/// <summary>
	/// Order matters: ProcedureDamagedUpdate sets m_bDead, which the block below reads to count
	/// kills and switch the entity into its Die state.
	/// </summary>
	private void LastDamageProcess(EodEntity pAttackerEntity, EodProjectile attackProjectile, PelveBex.EvilOfDarkness.TableEnum.eHitType hitType, bool bDamageCheck)
	{
		ProcedureDamagedUpdate(pAttackerEntity , bDamageCheck) ;

		// 보호막 체크 후 안보이게.
        if (!combateAblility.IsAliveShield())
        {
            // The damaged event is sent only while no shield is active, so a hit fully absorbed by
            // a shield plays no hit reaction.
            PelveBex.EvilOfDarkness.Client.Entity.OnDamaged entityEvent = PelveBex.EvilOfDarkness.Client.Entity.OnDamaged.Create();
            entityEvent.projectile = attackProjectile;
            entityEvent.attackerClass = pAttackerEntity.ClassType;
            entityEvent.hitType = hitType;
            entity.SendEvent(entityEvent);
        }

		if(this.m_bDead == true && bDamageCheck == true)
        {
			// UD 길드전 킬 수 계산
			if(pAttackerEntity != null && EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.GuildBattle ||
				EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.GuildMission)
            {
				pAttackerEntity.KillCount++;
				// Blue and Red team lists are merged so the first-kill flag goes to only one
				// attacker in the whole match: it is set only when no entity on either team
				// already has it.
				List<EodEntity> _myEntitylist = EodEntityManager.Get.GetListTeamEntity(EodEntity.eForce.Blue);
				_myEntitylist = _myEntitylist.Concat(EodEntityManager.Get.GetListTeamEntity(EodEntity.eForce.Red)).ToList();

				// 레드, 블루 팀중 퍼스트 킬 중복이 아닐때.
				EodEntity _checkFirstKill = _myEntitylist.Find(i => i.IsFirstKill == true);

				if(_checkFirstKill == null)
				{
					// 처치한 놈의 fristkill을 true로 변경시켜줍니다.
					pAttackerEntity.IsFirstKill = true;
				}
            }

			// The Die state change happens only when this client applied the fatal damage.
			this.entity.ChangeState(EodEntity.eState.Die, false);

			if(entity.ClassKind == EClassKind.Monster)
			{
				// 튜토리얼 진행에만 사용되기 때문에 Enum 값 하나로 처리.
				if(EodTutorialManager.Get.m_nowProgressTutorialData != null)
				{
					if(EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eInGameMonsterGroupKill)
					{
						if(EodSceneManager.Get.CurrentScene.GetMyEntity() != null)
						{
							// 몬스터가 죽을때, 목표 카운트 보다 낮을 때만 카운팅 한다.
							if(EodTutorialManager.Get.m_nClearMonsterCount > 0)
							{
								// Counts down tutorial monster kills and never goes below zero.
								// Reaching 0 tells the local player's AI component that the group
								// kill is done.
								EodTutorialManager.Get.m_nClearMonsterCount--;

								if(EodTutorialManager.Get.m_nClearMonsterCount == 0)
								{
									EodSceneManager.Get.CurrentScene.GetMyEntity().GetComponent<EodEntityPlayerAIComponent>().MonsterGroupKillState = true;
								}
							}
						}
					}
				}
			}
		}

		// The first-skill tutorial moves to its next step after any damage event while it runs.
		if (EodTutorialManager.Get.m_bFirstSkillTargetTutorialStart == true)
		{
			if (EodTutorialManager.Get.m_nowProgressTutorialData != null)
			{
				if (EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eFirstMonsterKill)
				{
					EodTutorialManager.Get.SetFirstSkillTargetTutorial(false);
					EodTutorialManager.Get.SetInGameNextTutorialDelayProcess();
				}
			}
		}
	}

	// 가호의 수호석 반향.
	private void ReflectDamageProcess(EodEntity pAttackerEntity, float ReflectCheckDamage)
	{
		// 가호의 수호석 반향.
		float fSetValue = 0;

		fSetValue = 0;
		// The Mirror stone value is added to the reflect percentage as a fraction.
		if (combateAblility.IsEquipGuardianStone(eGuardianStone.Mirror , true , this.entity, out fSetValue) == true)
		{
			
		}

		float fReflectRate = combateAblility.GetReflectRate();
		// Example: a reflect base of 1000, a reflect rate of 10 and a Mirror value of 0.05 return
		// 1000 × (0.1 + 0.05) = 150 to the attacker as SACRED_DAMAGE.
		float fReflectEtc = ReflectCheckDamage * (fReflectRate / 100f + fSetValue);

		// 반격 체크
		if (fReflectEtc > 0)
		{
			// The reflection is skipped when the attacker has no combat component.
			if (pAttackerEntity.GetComponent<EodEntityCombatComponent>() != null)
			{
				pAttackerEntity.GetComponent<EodEntityCombatComponent>().SetDamageProcess
				(this.entity, null, TableEnum.eHitType.SACRED_DAMAGE, false, fReflectEtc, 0f, false);
			}
		}
	}

	// 가호의 수호석 계열 체크 - 이너튜전드 적용 시.
	// 연기의 가호석
	private float GuardianStone_DieState(float fLastDamage)
	{
		// Only called for damage that would be lethal. Grace or Resurrect on this entity cancels
		// the damage to 0; when both are equipped, both are checked.
		float fLastDamaged = fLastDamage;

		float fSetValue = 0;

		fSetValue = 0;
		// Grace also gives the scene's local player entity the invincible option for 0.5 and its
		// dark model state, whichever entity was hit.
		if (combateAblility.IsEquipGuardianStone(eGuardianStone.Grace , true ,null,out fSetValue) == true)
		{
			fLastDamaged = 0f;

			// 무적 상태 부여.
			EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().GetOptMngSum.SetEctOption(null, EOptionBase.Invincible_State,
				0f, 0.5f, true, true, 0, null);

			// 무적 상태 그림자 적용.
			if (EodSceneManager.Get.CurrentScene.GetMyEntity().transform.GetComponent<EodEntityModelComponent>() != null)
			{
				EodSceneManager.Get.CurrentScene.GetMyEntity().transform.GetComponent<EodEntityModelComponent>().SetDarkState(1);
			}
		}

		// 부활의 수호석
		fSetValue = 0;
		if (combateAblility.IsEquipGuardianStone(eGuardianStone.Resurrect, true, null, out fSetValue) == true)
		{
			fLastDamaged = 0f;
		}

		// Returns either the unchanged damage or 0; life itself is not changed here.
		return fLastDamaged;
	}

	// 가호의 수호석 계열 체크 - 적을 죽였을때
	// 반동의 수호석 발동 버프		
	private void GuardianStone_EnemyKillProcess(EodEntity pAttackerEntity)
	{
		// Runs when this entity dies. The attacker's Suspend and Judge stones are queried, with
		// this entity passed to Judge as the target.
		float fSetValue = 0;

		fSetValue = 0;
		if (pAttackerEntity.GetCombateAblility().IsEquipGuardianStone(eGuardianStone.Suspend , false, null, out fSetValue) == true )
		{			
		}

		fSetValue = 0;
		if (pAttackerEntity.GetCombateAblility().IsEquipGuardianStone(eGuardianStone.Judge , true , this.entity , out fSetValue) == true)
		{			
		}
	}

	// 가호의 수호석 계열 체크 히팅 시.
	// 돌풍의 수호석
	// 의지의 수호석
	private void GuardianStone_HittingAndLifeChangeProcess()
	{

		// Runs after every surviving hit, so the Invincible and Protect stones can react to the
		// change in life.
		float fSetValue = 0;

		fSetValue = 0;
		if (combateAblility.IsEquipGuardianStone(eGuardianStone.Invincible, false , null , out fSetValue) == true)
		{
		}

		fSetValue = 0;
		if (combateAblility.IsEquipGuardianStone(eGuardianStone.Protect, true , null, out fSetValue) == true)
		{
		}
	}

	// 가호의 수호석 계열 체크 히팅 시.
	// 가호의 수호석 보호
	// 저주의 수호석
	// 견고의 수호석
	private void GuardianStone_HitStateProcess(EodEntity pAttackerEntity, EodEntity pTargetEntity, bool bIsCritical, bool useRelect = true)
	{
		// Poison on the attacker and Tenacity on this entity react to every surviving direct hit.
		// The Mirror, Swift, yang, Control and Assist stones react only to critical hits.
		float fSetValue = 0;

		// 저주의 수호석	
		fSetValue = 0;
		if (pAttackerEntity.GetCombateAblility().IsEquipGuardianStone(eGuardianStone.Poison, false, pTargetEntity, out fSetValue) == true)
		{

		}

		// 견고의 수호석
		fSetValue = 0;
		if (combateAblility.IsEquipGuardianStone(eGuardianStone.Tenacity, false, pTargetEntity, out fSetValue) == true )
		{
			
		}

		// 크리티컬 피격시.
		if (bIsCritical)
		{
			// 가호의 수호석 보호
			fSetValue = 0;
			if (pAttackerEntity.GetCombateAblility().IsEquipGuardianStone(eGuardianStone.Mirror, false, pTargetEntity, out fSetValue) == true)
			{
			}

			// 정화의 수호석 효과
			fSetValue = 0;
			if (pAttackerEntity.GetCombateAblility().IsEquipGuardianStone(eGuardianStone.Swift, true, pTargetEntity, out fSetValue) == true)
			{
			}

			fSetValue = 0;
			if (pAttackerEntity.GetCombateAblility().IsEquipGuardianStone(eGuardianStone.Swift, false, pTargetEntity, out fSetValue) == true)
			{
			}

			// 조화의 수호석
			fSetValue = 0;
			if (pAttackerEntity.GetCombateAblility().IsEquipGuardianStone(eGuardianStone.yang, false, pTargetEntity, out fSetValue) == true)
			{				
			}

			// 통제의 수호석
			fSetValue = 0;
			if (combateAblility.IsEquipGuardianStone(eGuardianStone.Control, true,pTargetEntity, out fSetValue) == true)
			{
			}

			// 지원의 수호석
			fSetValue = 0;
			if (combateAblility.IsEquipGuardianStone(eGuardianStone.Assist, false, pTargetEntity, out fSetValue) == true)
			{
			}
		}
	}

	bool IsCritical(EodProjectile attackProjectile, PelveBex.EvilOfDarkness.Client.EodAbilityStatus pAttackerAblility)
	{
		bool isCritical = false;
		
		return isCritical;
	}

	/// <summary>
	/// In guardian raid, once the intermediate enemy list is empty, every monster generation group
	/// is reset and ActiveForceDie is called with the local player entity.
	/// </summary>
	void CheckGuardianRaidClearMonsters()
	{
		List<EodEntity> _listMonsters = EodEntityManager.Get.GetEnemyIntermediateOverList();

		if(_listMonsters.Count <= 0)
		{
			EodSceneManager.Get.CurrentScene.AllMonsterGenGroupReset();
			EodEntityManager.Get.ActiveForceDie(EodSceneManager.Get.CurrentScene.GetMyEntity());
		}
	}

	/// <summary>
	/// Finishes a hit after life has changed. If life is at or below zero and the hit was applied
	/// locally, it marks the entity dead and gathers the stage-clear camera data; otherwise it
	/// refreshes the status and servant UI. It then sends the damage to party or occupation peers
	/// and shows HUD numbers. On death it runs EntityDieStateUpdate and broadcasts the death.
	/// </summary>
	void ProcedureDamagedUpdate(EodEntity pAttackEntity , bool bDamageCheck)
	{
		Vector3 vMonsterPos = Vector3.zero ;
		Vector3 vRight = Vector3.zero ;
		Vector3 vLeft = Vector3.zero ;		
		float fMonsterHalfHeight = 0f;

		// UIMaxLife is synced with LifeMax before anything reads it for the network damage
		// messages below.
		if (combateAblility.Life <= 0f && bDamageCheck == true)
		{
			this.entity.UpdateStatus();
			combateAblility.UIMaxLife = combateAblility.LifeMax;

			// The clear positions are gathered here, before m_bDead is set, and passed on to
			// EntityDieStateUpdate and the network death message.
			InitStageClearInfo(entity, out vMonsterPos, out vRight, out vLeft, out fMonsterHalfHeight);
			this.m_bDead = true;

			if (this.entity == EodSceneManager.Get.CurrentScene.GetMyEntity())
			{
				EodCamera.Get.CameraEventStop();
			}

			// 연기의 수호석 인티룰티 보스 몬스터 전부 제거하고 각 층 몬스터 그룹 리셋
			EodSceneManager.Get.CheckClearMonsters(entity.monstercleargroupindex);

			// 수호석의 진. 몬스터 처리 추가.
			if(EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.GuardianRaid)
			{
				CheckGuardianRaidClearMonsters();
			}
		}

		if (this.m_bDead == false)
		{
			// A ServantKey below zero means this entity has no slot in the servant mini-info
			// panel.
			if (this.entity.IsMySummonFriend == true && this.entity.GetCombateAblility().ServantKey >= 0)
			{
				EodUIServantMiniInfo _servantMiniInfo = EodUIManager.Get.GetUIUnit("ServantMiniInfo") as EodUIServantMiniInfo;
				if (_servantMiniInfo != null)
				{
					_servantMiniInfo.SetDamageUI(this.entity.GetCombateAblility().ServantKey, combateAblility.Life, combateAblility.LifeMax);
				}
			}
			// 엔터티 컨포넌트에 있는 엔터티의 HP도 변경해준다.
			entity.UpdateStatus();
			combateAblility.UIMaxLife = combateAblility.LifeMax;
		}

		if (bDamageCheck == true)
		{
			// Three cases: the local player hit something, which sends the critical flag and
			// records analytics; the local player was hit; or a monster hit someone else, which
			// sends the servant key (or -1) in party play. Hits between two other players show no
			// HUD number.
			if (pAttackEntity == EodSceneManager.Get.CurrentScene.GetMyEntity())
			{
				if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
				{
					// The extra true marks a message about damage dealt by the local player, and
					// the critical flag goes with it so peers can show it.
					EodPartyClientManager.Get.Send_DamageNetUIData(-1, this.entity, combateAblility.GetDamaged, combateAblility.UIMaxLife, combateAblility.Life, combateAblility.IsCriticaled, true);
				}
				else if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode)
				{
					EodOccupationManager.Get.Send_DamageNetUIData(-1, this.entity, combateAblility.GetDamaged, combateAblility.UIMaxLife, combateAblility.Life,
						combateAblility.IsCriticaled, true);
				}

				if (combateAblility.IsAliveShield() == false)
				{
					EodHUDDamageManager.Get.CreateDamage(entity.DamageHUDTextPosition, combateAblility.GetDamaged, combateAblility.IsCriticaled, true);
					EodDataManager.Get.analyticsRecord.SetBattleData(combateAblility.GetDamaged, combateAblility.IsCriticaled);
				}
			}
			else if (this.entity == EodSceneManager.Get.CurrentScene.GetMyEntity())
			{
				if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
				{
					EodPartyClientManager.Get.Send_DamageNetUIData(-1, this.entity, combateAblility.GetDamaged, combateAblility.UIMaxLife, combateAblility.Life);
				}

				if (EodSceneManager.Get.NetworkGameMode != ENetworkGameMode.eOccupationMode)
				{
					if (combateAblility.IsAliveShield() == false)
					{
						EodHUDDamageManager.Get.CreateDamage(entity.DamageHUDTextPosition, combateAblility.GetDamaged);
					}
				}
			}
			// 길드전, PVP에서 몬스터가 때릴때는 데미지 UI 갱신을 하지 않고 데미지 UI만 띄운다.
			else if (pAttackEntity.ClassKind == EClassKind.Monster)
			{
				if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
				{
					int nMonsterKey = -1;

					// A servant's key is sent so peers can update its mini-info slot; other
					// targets use -1.
					if(entity.MonsterGrade == TableEnum.eMonsterGrade.MONSTER_GRADE_SERVANT)
                    {
						nMonsterKey = entity.GetCombateAblility().ServantKey;
                    }

					EodPartyClientManager.Get.Send_DamageNetUIData( nMonsterKey, this.entity, combateAblility.GetDamaged, combateAblility.UIMaxLife, combateAblility.Life);
				}

				EodHUDDamageManager.Get.CreateDamage(entity.DamageHUDTextPosition, combateAblility.GetDamaged);
			}
		}

		if (m_bDead == true && bDamageCheck == true)
		{
			bool _bMe = false;
			if(pAttackEntity == EodSceneManager.Get.CurrentScene.GetMyEntity())
            {
				_bMe = true;
            }

			// _bMe is passed on as bMultyPlayer, which lets the stage-clear and gauge checks
			// accept a kill by the local player.
			EntityDieStateUpdate(pAttackEntity, vMonsterPos, vRight, vLeft, fMonsterHalfHeight , _bMe);

			// The local death is processed first and then broadcast, so peers receive positions
			// already computed by this client.
			if(EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence && bDamageCheck)
			{
				EodPartyClientManager.Get.Send_EntityNetDieData(entity._EntityKey, pAttackEntity._EntityKey, vMonsterPos, vRight, vLeft, fMonsterHalfHeight, _bMe);
			} 
			else if(EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode && bDamageCheck)
			{
				EodOccupationManager.Get.SetOccupationKill(entity.Name);
				EodOccupationManager.Get.Send_EntityNetDieData(entity._EntityKey, pAttackEntity._EntityKey, vMonsterPos, vRight, vLeft, fMonsterHalfHeight, _bMe);
			}
		}
	}

    /// <summary>
    /// Used when a party peer reports the final boss kill: it marks the stage as cleared and runs
    /// the clear camera with the multiplayer flag forced on.
    /// </summary>
    public void PartyEndBoss(EodEntity pAttackEntity, Vector3 vMonsterPos, Vector3 vRight, Vector3 vLeft, float fMonsterHalfHeight)
    {
        EodSceneManager.Get.CurrentScene.IsStageClear(true);

        StageClearCameraChack(pAttackEntity, vMonsterPos, vRight, vLeft, fMonsterHalfHeight, true);
    }

    /// <summary>
    /// bNetData is true when the death comes from a network message. It stops the gauge from being
    /// added again, a boss from being spawned, and a party clear from being sent back. The gauge
    /// check runs first, and its result becomes the stage-clear flag.
    /// </summary>
    public void EntityDieStateUpdate(EodEntity pAttackEntity, Vector3 vMonsterPos, Vector3 vRight, Vector3 vLeft, float fMonsterHalfHeight, bool bMultyPlayer, bool bNetData = false)
    {
        EodSceneManager.Get.CurrentScene.IsStageClear(TranscendentGageCheck(pAttackEntity, bMultyPlayer, bNetData));

        if (entity == EodSceneManager.Get.CurrentScene.GetMyEntity())
        {
			// A tutorial may have paused all entities; the local player's death unpauses them.
			if(EodTutorialManager.Get.m_nowProgressTutorialData != null)
			{
				// 튜토리얼 멈춘것을 해제
				EodEntityManager.Get.PauseState = false;
			}

            // In Transcendence the local player is revived through the mini-info UI instead of the
            // servant panel being hidden.
            if (EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.Transcendence)
            {
                EodUICharMiniInfo charMiniui = EodUIManager.Get.GenerateUIUnit(UIUNITNAME.CharacterMiniInfo) as EodUICharMiniInfo;
                charMiniui.StartRevive();
            }
            else if (EodSceneManager.Get.NetworkGameMode != ENetworkGameMode.eOccupationMode)
            {
                EodUIServantMiniInfo _servantMiniInfo = EodUIManager.Get.GetUIUnit("ServantMiniInfo") as EodUIServantMiniInfo;
                if (_servantMiniInfo != null)
                {
                    _servantMiniInfo.HideServantAll();
                }
            }
        }
        else
        {
            // Only local friendly servants with a mini-info slot are marked dead there, and never
            // in occupation mode.
            if (EodSceneManager.Get.NetworkGameMode != ENetworkGameMode.eOccupationMode && this.entity.IsMySummonFriend == true && this.entity.GetCombateAblility().ServantKey >= 0 && this.entity.UpdateAblePlayer)
            {
                EodUIServantMiniInfo _servantMiniInfo = EodUIManager.Get.GetUIUnit("ServantMiniInfo") as EodUIServantMiniInfo;
                if (_servantMiniInfo != null)
                {
                    _servantMiniInfo.DeadServant(this.entity.GetCombateAblility().ServantKey);
                }
            }
        }

        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case TableEnum.eInGameMode.Stage: // the normal stage clears as these do: the last kill starts ClearingStart
            case TableEnum.eInGameMode.Adventure:
            case TableEnum.eInGameMode.GuardianStone:
            case TableEnum.eInGameMode.Transcendence:
            case TableEnum.eInGameMode.Crevice:
            case TableEnum.eInGameMode.Underground:
            case TableEnum.eInGameMode.GuardianRaid:
                StageClearCameraChack(pAttackEntity, vMonsterPos, vRight, vLeft, fMonsterHalfHeight, bMultyPlayer, bNetData);                
                break;
            // In PvP, a kill by the local player records an opponent defeat in the scene.
            case TableEnum.eInGameMode.Challenge:
                {
                    if (pAttackEntity == EodSceneManager.Get.CurrentScene.GetMyEntity())
                    {
                        EodSceneManager.Get.CurrentScene.SetPvPEnemyFail();
                    }
                }
                break;
        }
    }

	/// <summary>
	/// Adds this kill to the transcendence boss gauge and reports whether the gauge is full. The
	/// gauge grows only for kills by the local side or supporters. Party play adds only 55% of the
	/// victim's max life, so LifeMax 10000 adds 5500. The gauge is capped at bossSpawnHpAmount, and
	/// the boss is created once, by the first non-network kill that fills it.
	/// </summary>
	bool TranscendentGageCheck(EodEntity pAttackerEntity, bool bMultyPlayer, bool bNetData)
    {
        if (EodSceneManager.Get.m_eInGameMode != TableEnum.eInGameMode.Transcendence)
        {
            return false;
        }

		bool _bCheckUse = false;

		if(bMultyPlayer || IsMyFriendEntity(pAttackerEntity))
        {
			_bCheckUse = true;
        }

		if(_bCheckUse == false)
        {
			return false;
        }

		float _nGageDecreaseValue = 1f;

		// 파티는 넷유저의 HP값이 반영이 되지 않아 Gage 상승량을 줄입니다.
		if(EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
        {
			_nGageDecreaseValue = 0.55f;
        }

		int maxHp = (int)(combateAblility.LifeMax * _nGageDecreaseValue);

        TranscendentStage tsData = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(EodDataManager.Get.CurrentSelectedStageCode);

		bool bIsCreateBossMonster = false;

		if(bNetData == false)
        {
			// Records whether the gauge was already full before this kill, so a kill that lands on
			// a full gauge does not spawn a second boss.
			float fCurMonsterGage = (float)EodSceneManager.Get.CurrentScene.MonsterGage / tsData.bossSpawnHpAmount;

			// 이미 몬스터 게이지가 MAX이면 보스 몬스터를 다시 소환하지 않는다.
			if (fCurMonsterGage >= 1f)
			{
				bIsCreateBossMonster = true;
			}

			EodSceneManager.Get.CurrentScene.MonsterGage += maxHp;
		}

        // Caps the gauge for network kills too, since those skip the increment but still refresh
        // the UI.
        if (EodSceneManager.Get.CurrentScene.MonsterGage > tsData.bossSpawnHpAmount)
        {
            EodSceneManager.Get.CurrentScene.MonsterGage = tsData.bossSpawnHpAmount;                  
        }

        EodUICharMiniInfo _minifo = EodUIManager.Get.GenerateUIUnit(UIUNITNAME.CharacterMiniInfo) as EodUICharMiniInfo;
        _minifo.SetTranscendentGage(EodSceneManager.Get.CurrentScene.MonsterGage, tsData.bossSpawnHpAmount);

        if (_minifo.IsTranscendentGageFull() == true)
        {
            // AlreadyCreateBoss is set on the attacker, so the same attacker cannot trigger
            // another boss spawn.
            if (pAttackerEntity.AlreadyCreateBoss == false && bIsCreateBossMonster == false && bNetData == false)
            {
                pAttackerEntity.AlreadyCreateBoss = true;
                EodSceneManager.Get.CurrentScene.MonsterGage = tsData.bossSpawnHpAmount;
                EodSceneManager.Get.CreateBossMonster(bNetData);
            }

            // A full gauge returns true, which marks the stage clear, even when no boss was
            // spawned on this call.
            return true;
        }

        return false;
    }

	/// <summary>
	/// Checks whether the attacker is in the entity manager's supporter list by reference; an empty
	/// list returns false.
	/// </summary>
	private bool IsMyFriendEntity(EodEntity pAttackEntity)
    {
		List<EodEntity> _listMyFriendEntity = EodEntityManager.Get.GetSupporterList();

		foreach(EodEntity _entity in _listMyFriendEntity)
        {
			if(_entity == pAttackEntity)
            {
				return true;
            }
        }

		return false;
    }

	/// <summary>
	/// Starts the stage-clear sequence once. The victim must have no life left, the kill must come
	/// from the local player, a multiplayer kill, a supporter or a friend-type follower, and the
	/// clear state must still be eNormal. It stops input, halts the killer and turns it to face the
	/// corpse, focuses the camera except in Underground, and runs ClearingStart.
	/// </summary>
	void StageClearCameraChack(EodEntity pAttackEntity, Vector3 vMonsterPos, Vector3 vRight, Vector3 vLeft, 
		float fMonsterHalfHeight, bool bMultyPlayer, bool bNetData = false)
    {
		bool _bConditionCheck = false;

		if(pAttackEntity == EodSceneManager.Get.CurrentScene.GetMyEntity() || 
			bMultyPlayer || IsMyFriendEntity(pAttackEntity) || pAttackEntity.PlayerFollowType == EPlayerFollowType.eFriend)
        {
			_bConditionCheck = true;
        }

		// 리얼 체크.
		if (combateAblility.Life <= 0 && _bConditionCheck && 
			EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eNormal)
        {
			// A locally caused party clear is announced to peers; a clear that came from the
			// network is not sent back.
			if(EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence && bNetData == false)
			{
				EodPartyClientManager.Get.Send_Pary_Clear(entity._EntityKey);
            }

			// 매트릭스 클리어 체크
			pAttackEntity.GetCombateAblility().IsMatrixEffecting();

			// 조이스틱을 눌러놨으면 정지 하도록 합니다.
			EodUIInputVirtualJoystick vJoystick = EodUIManager.Get.GetUIUnit("JoyStick") as EodUIInputVirtualJoystick;
			// Turning off joystick input keeps a held stick from moving the player during the
			// clear sequence.
			if (vJoystick != null)
			{
				vJoystick.SetEnableInput(false);
			}

			// 플레이어 이동 정지
			if (pAttackEntity.GetComponent<EodEntityPlayerAIComponent>() != null)
			{
				// 이동을 멈춥니다.
				Vector3 vDirection = Vector3.zero;
				vDirection = vMonsterPos - pAttackEntity.Position;
				vDirection.Normalize();

				//객체 정지
				pAttackEntity.GetComponent<EodEntityPlayerAIComponent>().StopState();

				//엔터티 회전 방향을 몬스터 시체를 향해서 바라보도록 합니다.
				pAttackEntity.RotateToPosition(vMonsterPos);
			}
			else if (pAttackEntity.GetComponent<EodEntityFriendPlayerAIComponent>() != null)
			{
				Vector3 _axisPos = pAttackEntity.Position;

				// 전투 스테이트일때는 내 위치에 갖다 축을 둡니다.
				if(EodSceneManager.Get.CurrentScene.GetMyEntity() != null && 
					EodSceneManager.Get.CurrentScene.GetMyEntity().IsDead == false)
                {
					// A friend AI uses the local player's position as its reference point while
					// the local player is alive.
					_axisPos = EodSceneManager.Get.CurrentScene.GetMyEntity().Position;
				}

				// 이동을 멈춥니다.
				Vector3 vDirection = Vector3.zero;
				vDirection = vMonsterPos - _axisPos;
				vDirection.Normalize();

				//객체 정지
				pAttackEntity.GetComponent<EodEntityFriendPlayerAIComponent>().StopState();

				//엔터티 회전 방향을 몬스터 시체를 향해서 바라보도록 합니다.
				pAttackEntity.RotateToPosition(vMonsterPos);
			}

			// IS 에서는 카메라 줌이 들어가지 않도록 한다.
			if (EodSceneManager.Get.m_eInGameMode != TableEnum.eInGameMode.Underground)
			{
				// entity.CameraEnterPos.z is passed as the depth for the clear focus.
				EodCamera.Get.InitStageClearFocusInfo(vMonsterPos, vRight, vLeft, fMonsterHalfHeight, entity.CameraEnterPos.z);
			}
							
			// The coroutine runs on this component, so it stops if the dying entity's component is
			// destroyed first.
			StartCoroutine(ClearingStart()) ;
        }
	}

	/// <summary>
	/// Fades out, stops the trail and the blue time effect, then runs slow motion before switching
	/// to the result camera. Time.timeScale is global, so every object slows while this runs.
	/// </summary>
	IEnumerator ClearingStart()
	{
		yield return StartCoroutine(EodUIManager.Get.FadeOut(0.1f)) ;

		if (entity.GetComponent<EodEntityCombatComponent>() != null)
		{
			entity.GetComponent<EodEntityCombatComponent>().ActiveMatrixTrail(false, 0f);
		}

		EodCamera.Get.SetTimeControlBlue(false);

		// fDivRate = 1/0.2 = 5 and fDelayTime = 4/5 = 0.8. WaitForSeconds counts scaled time, so
		// 0.8 scaled seconds at a scale of 0.2 take about 4 real seconds.
		float fScaleTime = 0.2f ;
		float fDivRate = 1.0f / fScaleTime ;
		float fDelayTime = 4.0f / fDivRate ;
		Time.timeScale = fScaleTime ;		
		
		yield return new UnityEngine.WaitForSeconds(fDelayTime) ;
		
		Time.timeScale = 1f ;
		// eClearingEnd is set only after time returns to normal.
		EodSceneManager.Get.CurrentScene.eStageClearState = eStageClearState.eClearingEnd ;

		if (EodSceneManager.Get.m_eInGameMode != TableEnum.eInGameMode.Underground)
		{
			EodCamera.Get.SetCameraMode(EodCamera.eMode.Result);
		}
	}

    /// <summary>
    /// Exposes the same ability status object that this component changes on every hit.
    /// </summary>
    public PelveBex.EvilOfDarkness.Client.EodAbilityStatus GetAblilityStatus()
	{
		return combateAblility;
	}

	/// <summary>
	/// Recomputes a team's total HP from the current life of every player on this entity's side and
	/// sends the truncated integer to the guild or PvP UI. Blue goes to the guild Blue or PvP "my"
	/// slot and Red to the other.
	/// </summary>
	void OnUpdateStatus(PelveBex.EvilOfDarkness.Client.Entity.OnUpdateMeasuringStatus componentEvent)
	{
		float _nCurHp = 0f;
		int _nHp = 0;

		// 길드배틀/보스 경쟁전
		if (EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.GuildBattle || 
			EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.GuildMission)
		{
			EodUIGuildBattle guildBattleUI = EodUIManager.Get.GenerateUIUnit(UIUNITNAME.GuildBattle) as EodUIGuildBattle;

			if (guildBattleUI != null)
			{
				// Only player entities are summed, so monsters on a team never count toward the
				// displayed HP.
				List<EodEntity> _entitylist = EodEntityManager.Get.GetListTeamEntity(entity.ForceType, EClassKind.Player);

				foreach(EodEntity _entity in _entitylist)
                {
					_nCurHp += _entity.GetCombateAblility().Life;
				}

				_nHp = (int)_nCurHp;

				switch (entity.ForceType)
				{
					case EodEntity.eForce.Blue: guildBattleUI.SetBlueTeamResetHP(_nHp); break;
					case EodEntity.eForce.Red: guildBattleUI.SetRedTeamResetHP(_nHp); break;
				}
			}
		}

		// PVP
		if (EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.Challenge)
		{
			EodUIPvPBattle pvpBattleUI = EodUIManager.Get.GenerateUIUnit(UIUNITNAME.PvPBattle) as EodUIPvPBattle;

			if (pvpBattleUI != null)
			{
				List<EodEntity> _entitylist = EodEntityManager.Get.GetListTeamEntity(entity.ForceType, EClassKind.Player);

				foreach (EodEntity _entity in _entitylist)
				{
					_nCurHp += _entity.GetCombateAblility().Life;
				}

				_nHp = (int)_nCurHp;

				switch (entity.ForceType)
				{
					case EodEntity.eForce.Blue: pvpBattleUI.SetMyHPReset(_nHp); break;
					case EodEntity.eForce.Red: pvpBattleUI.SetUserHPReset(_nHp); break;
				}
			}
		}
	}
}
