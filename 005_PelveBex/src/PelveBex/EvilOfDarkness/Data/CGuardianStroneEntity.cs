//  UTF-8 한글 인코딩
//--------------------------------------------------------------------------------------------
// CGuardianStroneEntity
//--------------------------------------------------------------------------------------------

using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.GameDatascript;

namespace PelveBex.EvilOfDarkness.Data
{
    /// <summary>
    /// Holds one guardian stone's table row, level and manager, and runs its two abilities: a base
    /// ability chosen by abilityType and a sub ability chosen by preconditionAbilityType. Each
    /// frame, Update advances timers through Update_BaseAbility and Update_SubAbility, which rearm
    /// ready flags, clear counters on the manager, or directly refresh shields, summon bombbits and
    /// hit or slow enemies. The LevelPerBaseAbility and LevelPerSubAbility getters are not pure:
    /// reading one computes a level-scaled percent as a factor and, for many types, also applies
    /// buffs, effects, damage, network messages and UI slots, and resets timers.
    /// InitGuardianStoneEntity must run before Update or either getter; Update does nothing until
    /// then. Shield, ShieldEffect, AttackCount, CriticalCount and the grace and resurrect flags
    /// live on the manager and are shared with it.
    /// </summary>
    [System.Serializable]
    public class CGuardianStroneEntity
    {
        //------------- ------------- ------------- -------------------
        private CGuardianStoneMng m_pMng;
        /// <summary>
        /// Table row whose abilityType and preconditionAbilityType pick the switch branches. Its
        /// param1 to param4 mean different things per type: an interval, a range, a percent chance,
        /// a stack limit or a duration.
        /// </summary>
        private GuardianStone guardStoneTable;
        /// <summary>
        /// Multiplies the levelPer fields. For example, baseAbility 10 plus levelPerBaseAbility 2
        /// at level 3 gives 16 percent.
        /// </summary>
        private int m_nLevel;
        /// <summary>
        /// Set only by InitGuardianStoneEntity; while false, Update returns at once, so no timers
        /// advance.
        /// </summary>
        private bool m_bStart;

        // 새로 생성되면 타임을 초기화시키기위해.
        private bool m_bSubAbilityUse;

        /// <summary>
        /// Gains Time.deltaTime on every Update_BaseAbility call, whatever the type. Each type
        /// compares it against param1, param3 or baseDuration. Some branches subtract the interval
        /// so leftover time carries into the next cycle; others reset it to zero.
        /// </summary>
        private float m_nBaseInvokeTick;
        /// <summary>
        /// The sub-ability counterpart of m_nBaseInvokeTick. It advances only while
        /// m_bSubAbilityUse is true and the owner entity exists and is alive.
        /// </summary>
        private float m_nSubInvokeTick;

        /// <summary>
        /// Ready flag for the base ability. For DamagePerCriticlaHited, the getter consumes it and
        /// Update rearms it after param1 seconds. For ShieldPerHpRate, it is cleared on each shield
        /// refresh and set again when the shield runs out or baseDuration passes.
        /// </summary>
        private bool m_bBaseInvokeUsable;

        // 보조어빌리티에서 게이지로 치는것을 사용하기위해
        private bool m_bSubInvokeUsable;

        // 추가 카운트로 사용. 주로 ~%로 체크하는 어빌리티에서 사용
        private float m_nEtcTick;

        //시전 가능 수.
        private int m_nMaxCount;
        /// <summary>
        /// Reset to zero whenever MaxCount is assigned.
        /// </summary>
        private int m_nAddCount;

        // 생성자------------- ------------- ------------- ------------
        public CGuardianStroneEntity()
        {

        }

        // Property------------- ------------- ------------- -----------
        public GuardianStone GetTable
        {
            // Returns the row passed to InitGuardianStoneEntity, or null before that call.
            get { return guardStoneTable; }
        }

        public int Level
        {
            get { return m_nLevel; }
        }

        public bool BaseAbilityUse
        {
			// Write-only, so the owner can arm or disarm the base ready flag from outside.
			// DamagePerCriticlaHited only fires through the getter while this flag is true.
			set{ m_bBaseInvokeUsable = value; }
        }

        public bool SubAbilityUse
        {
			// While false, Update_SubAbility skips everything, so m_nSubInvokeTick stays frozen
			// and no timed sub effect runs.
			set{ m_bSubAbilityUse = value; }
        }

        public float BaseInvokeTick
        {
			// Overrides the accumulated base timer. Setting it to a type's interval makes the next
			// Update_BaseAbility reach that threshold.
			set{ m_nBaseInvokeTick = value; }
        }

        public float SubInvoikTick
        {
            set 
            { 
                // Assigning the sub timer also marks the sub ability ready.
                // UnbeatablePerHpCheckRate and DefenseUpPerHpRate can then fire on the next getter
                // read without waiting for their cooldown.
                m_nSubInvokeTick = value;
                m_bSubInvokeUsable = true;
            }
        }
        public int MaxCount
        {
            set 
            { 
                m_nMaxCount = value;
                // A new maximum restarts the count from zero.
                m_nAddCount = 0;
            }
        }
        // 메인 어빌리티 계산 값
        public float LevelPerBaseAbility
        {
            // Returns the capped level value divided by 100. Several types return 0 because they
            // never set fPercent: AttackSpeedPerHit, BombbitPerRandomSummon,
            // DiedToStalthAndlLifeAdd, AttackPerStaminaRate and any unlisted type. The gated types
            // DefenseUpPerHpRate and DamagePerCriticlaHited also return 0 while not ready. Many
            // branches apply their effect as a side effect of being read, so callers should read
            // this once per trigger.
            get
            {
                float fValue = 0;
                float fPercent = 0;
                float limitValue = 0;

                // A limit of 0 means no cap; GetLimiteValue then returns the value unchanged.
                limitValue = guardStoneTable.limitBaseAbility;

                // The table stores the type as a number; the cast picks the enum case.
                switch( (eGuardianStoneType)guardStoneTable.abilityType )
                {
                case eGuardianStoneType.ShieldPerHpRate:
                    {
                        // Example: base 10, levelPer 2, level 5 gives 20. A limit of 15 caps it to
                        // 15, which returns 0.15. Update_BaseAbility multiplies this by LifeMax to
                        // size the shield.
                        fValue = guardStoneTable.baseAbility + (guardStoneTable.levelPerBaseAbility * m_nLevel);
                        fValue = GetLimiteValue(fValue, limitValue);
                        fPercent = GetPecentToFactor( fValue );
                    }
                    break;

                case eGuardianStoneType.DamagePerHit:
                    {
                        // 공격시 일정시간동안 k%의 증가된 피해를 입히는 (m초)동안 공격력이 +l%증가 하며 r초동안 효과 유지(최대 n회 발동)
                        fValue = guardStoneTable.baseAbility + (guardStoneTable.levelPerBaseAbility * m_nLevel * m_pMng.GetComboPer5Time);
                        fPercent = GetLimiteValue(fValue, limitValue);
                        fPercent = GetPecentToFactor( fPercent );
                    }
                    break;

                case eGuardianStoneType.DamageRegist:
                case eGuardianStoneType.DamageReflect:
                    {   
                        fValue = guardStoneTable.baseAbility + (guardStoneTable.levelPerBaseAbility * m_nLevel);
                        fValue = GetLimiteValue( fValue, limitValue );
                        fPercent = GetPecentToFactor( fValue );
                    }
                    break;

                case eGuardianStoneType.AttackSpeedPerHit:
                    {
                        // Scales by AttackCount stacks rather than being capped. The raw value,
                        // not divided by 100, is applied as AttkSpd_Factor for baseDuration, and
                        // the getter returns 0. Update_BaseAbility clears AttackCount after param3
                        // seconds.
                        float fTemp = guardStoneTable.baseAbility + (guardStoneTable.levelPerBaseAbility * m_nLevel * m_pMng.AttackCount );
                        m_pMng.MyEntity.GetCombateAblility().GetOptMngSum.SetEctOption(GetTable, EOptionBase.AttkSpd_Factor, fTemp, guardStoneTable.baseDuration, true, true );

                        // The buff icon is shown only for the main player, with AttackCount as the
                        // displayed count and param3 in the last argument.
                        EodUICharMiniInfo charMiniInfo = EodUIManager.Get.GetUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
                        if( charMiniInfo != null && m_pMng.MyEntity.m_bMainPlayer == true)
                        {
                            charMiniInfo.CreateBuffItemSlot( true,		// 버프 상태.
                                        guardStoneTable,
                                        guardStoneTable.abilityType,	
                                        m_pMng.AttackCount,	
                                        guardStoneTable.param3	);
                        }
                    }break;

                case eGuardianStoneType.DamageToPoisoneEnemy:
                case eGuardianStoneType.HpRatePercentPerSec:
                    {
                        fValue = guardStoneTable.baseAbility + (guardStoneTable.levelPerBaseAbility * m_nLevel);
                        fValue = GetLimiteValue( fValue, limitValue );
                        fPercent = GetPecentToFactor( fValue );
                    }
                    break;

                case eGuardianStoneType.DivineLightToSilence:
                    {
                        // Capped level value as a factor, used to scale the holy damage below.
                        fValue = guardStoneTable.baseAbility + (guardStoneTable.levelPerBaseAbility * m_nLevel);
                        fValue = GetLimiteValue( fValue, limitValue );
                        fPercent = GetPecentToFactor( fValue );

                        // Picks a random enemy within param3 of the owner. Nothing happens if none
                        // is found or it is dead.
                        EodEntity entity = EodEntityManager.Get.GetNearCheckLengthRandomEnemy( m_pMng.MyEntity, guardStoneTable.param3 );
                        if( entity != null && entity.IsDead == false )
                        {
                            // Only these two network modes send the effect to other clients; in
                            // other modes it plays locally only.
                            if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence )
                                EodPartyClientManager.Get.SendNetEffectCreate( guardStoneTable.prefab, entity._EntityKey, 5f, false );
                            else if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode )
                                EodOccupationManager.Get.SendNetEffectCreate( guardStoneTable.prefab, entity._EntityKey, 5f, false );

                            EodEffectManager.Get.ActivateEffect( guardStoneTable.prefab, entity, entity.CashedTr, 5f, false, false );
                            
                            float fDamage = m_pMng.MyEntity.GetCombateAblility().GetAttackPow( true );
                            fDamage *= fPercent;
                            // Random.Range with integers returns 0 to 99, so param1 acts as a
                            // percent chance. With param1 30, rolls 0 to 29 apply Confuse_State
                            // for param1, which is 30 percent. With param1 100 it always applies.
                            int nTemp = UnityEngine.Random.Range( 0, 100 );
                            if( nTemp < guardStoneTable.param1 )
                                entity.GetCombateAblility().GetOptMngSum.SetEctOption(null,EOptionBase.Confuse_State, 0, guardStoneTable.param1, false, true );

                            // Damage equals the owner's attack power times the factor. For
                            // example, 200 attack at 0.15 gives 30.
                            entity.GetComponent<EodEntityCombatComponent>().SacredDamagProcess( m_pMng.MyEntity, fDamage, guardStoneTable );
                        }
                    }
                    break;

                case eGuardianStoneType.BombbitPerRandomSummon:
                    {

                    }
                    break;

                case eGuardianStoneType.DiedToLifeRateAdd:
                    {
                        fValue = guardStoneTable.baseAbility + (guardStoneTable.levelPerBaseAbility * m_nLevel);
                        fValue = GetLimiteValue( fValue, limitValue );
                        fPercent = GetPecentToFactor( fValue );
                        // Applies the factor as GuardianStone_LastDamageRegstPercent for
                        // baseDuration, then heals by param3 percent through
                        // Grace_GuardianStoneHp.
                        m_pMng.MyEntity.GetCombateAblility().GetOptMngSum.SetEctOption(GetTable, EOptionBase.GuardianStone_LastDamageRegstPercent, fPercent, guardStoneTable.baseDuration, true, true );

                        fValue = guardStoneTable.param3;
                        fValue = GetPecentToFactor( fValue );
                        m_pMng.MyEntity.GetCombateAblility().Grace_GuardianStoneHp( fValue );

                        // Consumes the grace charge; Update_BaseAbility sets it true again every
                        // param1 seconds.
                        m_pMng.IsUsableGraceState = false;
                    }
                    break;

                case eGuardianStoneType.DiedToStalthAndlLifeAdd: //param1 시간이 지나면 어빌 사용가능, 어빌리티 사용후 baseDuration 초 부활 무적 발동
                    {
                        // Consumes the resurrect charge, which Update_BaseAbility restores every
                        // param1 seconds.
                        m_pMng.IsUsableResurrectState = false;

                        // 변신 해제후 무적 시작.
                        fValue = guardStoneTable.baseAbility + (guardStoneTable.levelPerBaseAbility * m_nLevel);
                        fValue = GetLimiteValue( fValue, limitValue );
                        m_pMng.MyEntity.GetCombateAblility().Resurrect_GuardianStoneHp( fValue );
                        // Invincibility lasts baseDuration. The dark model state is set only if
                        // the model component exists.
                        m_pMng.MyEntity.GetCombateAblility().GetOptMngSum.SetEctOption(GetTable, EOptionBase.Invincible_State, 0, guardStoneTable.baseDuration, true, true );

                        if( m_pMng.MyEntity.transform.GetComponent<EodEntityModelComponent>() != null )
                            m_pMng.MyEntity.transform.GetComponent<EodEntityModelComponent>().SetDarkState( 1 );
                    }
                    break;

                case eGuardianStoneType.AttackPerStaminaRate:
                    {
                        // Restarts the base timer so the param3 window in Update_BaseAbility
                        // counts from this use. The value scales with the manager's YangStack
                        // instead of level and is applied raw as AttkPow_Factor.
                        m_nBaseInvokeTick = 0;
                        fValue = guardStoneTable.baseAbility + (guardStoneTable.levelPerBaseAbility * m_pMng.YangStack );
                        fValue = GetLimiteValue( fValue, limitValue );
                        m_pMng.MyEntity.GetCombateAblility().GetOptMngSum.SetEctOption(GetTable, EOptionBase.AttkPow_Factor, fValue, guardStoneTable.baseDuration + 0.2f, true, true );

                        EodUICharMiniInfo charMiniInfo = EodUIManager.Get.GetUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
                        if( charMiniInfo != null && m_pMng.MyEntity.m_bMainPlayer == true)
                        {
                            charMiniInfo.CreateBuffItemSlot( true,		// 버프 상태.
                                            guardStoneTable,
                                            guardStoneTable.abilityType,	
                                            m_pMng.YangStack,	
                                            guardStoneTable.param3	);
                        }
                    }
                    break;

                // 보스 타격추가.
                case eGuardianStoneType.DamagePerEliteOverHit:
                    {
                        fValue = guardStoneTable.baseAbility + (guardStoneTable.levelPerBaseAbility * m_nLevel);
                        fValue = GetLimiteValue( fValue, limitValue );
                        fPercent = GetPecentToFactor(  fValue );

                        // Duration also scales with level. For example, baseDuration 3 plus
                        // levelPerBaseDuration 0.5 at level 4 gives 5 seconds. The buff icon gets
                        // this duration.
                        float fDuration = guardStoneTable.baseDuration + (guardStoneTable.levelPerBaseDuration * m_nLevel);
                        m_pMng.MyEntity.GetCombateAblility().GetOptMngSum.SetEctOption(GetTable, EOptionBase.AttkPow_Factor, fPercent, fDuration, true, true );

                        EodUICharMiniInfo charMiniInfo = EodUIManager.Get.GetUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
                        if( charMiniInfo != null && m_pMng.MyEntity.m_bMainPlayer == true)
                        {
                            charMiniInfo.CreateBuffItemSlot( true,		// 버프 상태.
                                            guardStoneTable,
                                            guardStoneTable.abilityType,	
                                            0,	
                                            fDuration );
                        }
                    }
                    break;

                // 방어력 증가.
                case eGuardianStoneType.DefenseUpPerHpRate:
                    {
                        // 쿨타임.
                        if( m_bSubInvokeUsable == true )
                        {
                            fValue = guardStoneTable.baseAbility + (guardStoneTable.levelPerBaseAbility * m_nLevel);
                            fValue = GetLimiteValue( fValue, limitValue );
                            fPercent = GetPecentToFactor(  fValue );

                            m_bSubInvokeUsable = false;
                            m_nSubInvokeTick = 0;

                            m_pMng.MyEntity.GetCombateAblility().GetOptMngSum.SetEctOption(GetTable, EOptionBase.DfsPow_Factor, fPercent, GetTable.baseDuration, false, true );


                            EodUICharMiniInfo charMiniInfo = EodUIManager.Get.GetUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
                            if( charMiniInfo != null && m_pMng.MyEntity.m_bMainPlayer == true)
                            {
                                charMiniInfo.CreateBuffItemSlot( true,		// 버프 상태.
                                    guardStoneTable,
                                                guardStoneTable.abilityType,	
                                                0,	
                                                GetTable.baseDuration );
                            }
                        }
                    }
                    break;

                case eGuardianStoneType.DamagePerCriticlaHited:
                    {
                        // Fires only when ready. Update_BaseAbility rearms the flag after param1
                        // seconds, so at most one boost happens per param1 window.
                        if( m_bBaseInvokeUsable == true )
                        {
                            // 데미지 + fPercent
                            fValue = guardStoneTable.baseAbility + (guardStoneTable.levelPerBaseAbility * m_nLevel);
                            fValue = GetLimiteValue( fValue, limitValue );
                            fPercent = GetPecentToFactor(  fValue );

                            m_bBaseInvokeUsable = false;
                            m_nBaseInvokeTick = 0;

                            m_pMng.MyEntity.GetCombateAblility().GetOptMngSum.SetEctOption(GetTable, EOptionBase.AttkPow_Factor, fPercent, GetTable.baseDuration, false, true );

                            EodUICharMiniInfo charMiniInfo = EodUIManager.Get.GetUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
                            if( charMiniInfo != null && m_pMng.MyEntity.m_bMainPlayer == true)
                            {
                                charMiniInfo.CreateBuffItemSlot( true,		// 버프 상태.
                                                guardStoneTable,
                                                guardStoneTable.abilityType,	
                                                0,	
                                                GetTable.baseDuration );
                            }
                        }
                    }
                    break;
                }

                return fPercent;
            }
        }

        // 서브 어빌리티 계산 값
        public float LevelPerSubAbility
        {
            // Sub ability keyed by preconditionAbilityType. Only DamagePecentPerEnemyHpLow and
            // DamagePecentPerEnemyHpOver return a nonzero factor, and only when their health test
            // passes. Every other case returns 0 and acts through side effects. Several cases use
            // m_pMng.TargetEntity, so the manager must have a target set before reading.
            get
            {
                float fValue = 0;
                float fPercent = 0;

                switch( (eGuardianStoneType) guardStoneTable.preconditionAbilityType )
                {
                    // 적을 처치시 도움스킬 쿨타임 초기화.
                case eGuardianStoneType.CollTimeResetPerEnemyKill:
                    {
                        // Jumps the base timer to param1. Base types whose interval is param1,
                        // such as ShieldPerHpRate, BombbitPerRandomSummon, DiedToLifeRateAdd and
                        // DiedToStalthAndlLifeAdd, then reach their threshold on the next Update.
                        m_nBaseInvokeTick = guardStoneTable.param1;
                    }
                    break;

                case eGuardianStoneType.DivineForcePercent:
                    {


                    }
                    break;

                    // 체력이 일정수준 이하로 떨어질때 무적+이펙트
                case eGuardianStoneType.UnbeatablePerHpCheckRate:
                    {
                        // preconditionAbility is the invincibility duration here. The effect fires
                        // only when ready; Update_SubAbility rearms it after param3 seconds.
                        fValue = guardStoneTable.preconditionAbility;

                        if( m_bSubInvokeUsable == true )
                        {
                            m_bSubInvokeUsable = false;
                            m_nSubInvokeTick = 0;
                            m_pMng.MyEntity.GetCombateAblility().GetOptMngSum.SetEctOption(GetTable, EOptionBase.Invincible_State, 0.0f, fValue, false, true );

                            if( m_pMng.MyEntity.transform.GetComponent<EodEntityModelComponent>() != null )
                            {
                                m_pMng.MyEntity.transform.GetComponent<EodEntityModelComponent>().SetDarkState( 1 );
                            }
                        }
                    }
                    break;
                    // 도발
                case eGuardianStoneType.ProvokePerCriticalHit:
                    {
                        // The target is provoked for preconditionAbility seconds, and its provoke
                        // key points to the owner's entity key.
                        m_pMng.TargetEntity.GetCombateAblility().GetOptMngSum.SetEctOption(GetTable, EOptionBase.Provoke_State, 0, guardStoneTable.preconditionAbility, false, true );
                        m_pMng.TargetEntity.OjectProvokeKey = m_pMng.MyEntity._EntityKey;
                    }
                    break;
                    // 쿨타임 감소.
                case eGuardianStoneType.CoolTimeRegistPerCriticalHit:
                    {
                        // Reduction equals preconditionAbility times the critical stacks. For
                        // example, 2 times 3 gives 6, applied for param4 seconds.
                        // Update_SubAbility later clears the stacks and removes the option.
                        fValue = guardStoneTable.preconditionAbility * m_pMng.CriticalCount;
                        m_pMng.MyEntity.GetCombateAblility().GetOptMngSum.SetEctOption(GetTable, EOptionBase.CoolDecr_Adjust, fValue, guardStoneTable.param4, false, true );


                        EodUICharMiniInfo charMiniInfo = EodUIManager.Get.GetUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
                        if( charMiniInfo != null && m_pMng.MyEntity.m_bMainPlayer == true)
                        {
                            charMiniInfo.CreateBuffItemSlot(false, guardStoneTable, guardStoneTable.preconditionAbilityType, m_pMng.CriticalCount, guardStoneTable.param4);
                        }
                    }
                    break;
                    // 화살로 공격될때 맞은 대상에게 1% 독상태.
                case eGuardianStoneType.PoisonPerHit:
                {
                    // An already poisoned target is left as is, so this never refreshes or stacks
                    // poison.
                    if( m_pMng.TargetEntity.GetCombateAblility().GetOptMngSum.IsEnumOption(EOptionBase.Poison_State) == true )
                        break;

                    float fDamage =  m_pMng.MyEntity.GetCombateAblility().GetAttackPow( true );
                    // Each tick deals attack power times param2 percent, then passes through the
                    // target's PvP adjustment.
                    fDamage *= guardStoneTable.param2 / 100f;
                    fDamage = m_pMng.TargetEntity.GetComponent<EodEntityCombatComponent>().GetPvPDamage( m_pMng.MyEntity, fDamage );
                    // The tick count is the total duration divided by param1, truncated. For
                    // example, 6 divided by 1.5 gives 4 ticks.
                    int nDamageCount = (int) (guardStoneTable.preconditionAbility / guardStoneTable.param1 );
                    // Mirrors the poison option to other clients in the two network modes before
                    // applying it locally.
                    if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence )
                        EodPartyClientManager.Get.SendNetOptionCreate( m_pMng.TargetEntity._EntityKey, 102, guardStoneTable.preconditionAbility, 0 );
                    else if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode )
                        EodOccupationManager.Get.SendNetOptionCreate( m_pMng.TargetEntity._EntityKey, 102, guardStoneTable.preconditionAbility, 0 );

                    m_pMng.TargetEntity.GetCombateAblility().GetOptMngSum.SetEctOption(GetTable, EOptionBase.Poison_State, fDamage, guardStoneTable.preconditionAbility, false, true, nDamageCount, m_pMng.MyEntity);
                }break;

                    // 보호막 발생.
                case eGuardianStoneType.NotDamageToShieldPerHpRate:
                {
                        // 보호막 활성화후 일정시간마다 체력에 비례해 보호막 수치 갱신.

                        m_nSubInvokeTick = 0;
                }
                break;
                    // 권능에 비례하여 무작위 성스러운 화살.
                case eGuardianStoneType.DivineLightPerRandomAttack:
                {
                }
                break;
                    // 화살로 공격될때 폭탄베기 펼침.
                case eGuardianStoneType.BombbitPerCriticalHit:
                {
                        // Subject to CreateBombbit's own gates: the special-ability flag and the
                        // param3 count limit.
                        CreateBombbit();
                }
                break;
                    // 체력이 k% 미만일때 피해량 증가.
                case eGuardianStoneType.DamagePecentPerEnemyHpLow:
                {
                        // Uses inclusive less-or-equal, so a target at exactly param2 percent
                        // health counts as low. For example, with param2 30 and health 30, it
                        // returns preconditionAbility divided by 100.
                        if( m_pMng.TargetEntity.GetCombateAblility().LifePercent <= guardStoneTable.param2 )
                        {
                            fValue = guardStoneTable.preconditionAbility;
                            fPercent = GetPecentToFactor(  fValue );
                        }

                }break;
                    // 체력이 k% 초수일때 피해량 증가.
                case eGuardianStoneType.DamagePecentPerEnemyHpOver:
                {
                        // Strictly greater than, so the low and over cases never both pass for the
                        // same health.
                        if( m_pMng.TargetEntity.GetCombateAblility().LifePercent > guardStoneTable.param2 )
                        {
                            fValue = guardStoneTable.preconditionAbility;
                            fPercent = GetPecentToFactor(  fValue );
                        }

                }break;
                    // 화살로 공격될때 체력 회복.
                case eGuardianStoneType.HpRateAddPerCriticlaHit:
                {
                        // Passes preconditionAbility raw to Yang_GuardianStoneHP.
                        m_pMng.MyEntity.GetCombateAblility().Yang_GuardianStoneHP( guardStoneTable.preconditionAbility );
                }break;
                    // 타겟팅 된 몬스터에게 추가 피해.
                case eGuardianStoneType.AddDamageToElite:
                {

                }
                break;
                    // 공격시 사용하여 주위 몬스터 이동속도 감소 .
                case eGuardianStoneType.SlowToRoundEnemy:
                {
                }
                break;
                    // 불꽃 산성 피해.
                case eGuardianStoneType.AttackSpeedPerBloodEnemies:
                {

                }break;
                }

                return fPercent;
            }
        }

        //------------- ------------- ------------- -------------------
        // 공용로직

        private EodEntity GetNearEnemyEntity( EodEntity pMainEntity, float fRange )
        {
            EodEntity pEntity = null;
            pEntity = EodEntityManager.Get.GetNearestEnemyCheckLength( pMainEntity, fRange, 0 );
            return pEntity;
        }

        /// <summary>
        /// A limit of 0 means uncapped; otherwise the smaller of the two is taken. For example, 18
        /// with a limit of 15 gives 15, and 18 with a limit of 0 gives 18.
        /// </summary>
        private float GetLimiteValue( float fValue, float fLimite )
        {
            if( fLimite == 0f )
                return fValue;

            return Mathf.Min(fValue, fLimite);
        }

        /// <summary>
        /// Turns a percent into a multiplier: 15 becomes 0.15.
        /// </summary>
        private float GetPecentToFactor(float fPercent)
        {
            fPercent = fPercent / 100f;
            return fPercent;
        }

        /// <summary>
        /// Must be called before Update or either getter, since they dereference the table and
        /// manager. Timers and flags keep whatever values they already hold.
        /// </summary>
        public void InitGuardianStoneEntity( CGuardianStoneMng pMng, GuardianStone pTable, int nLevel, EodEntity pMyEntity )
        {
            m_bStart = true;
            m_pMng = pMng;
            guardStoneTable = pTable;
            m_nLevel = nLevel;
        }

        private void CreateBombbit()
        {
            // Spawns only while the manager allows special abilities and BombbitSize is below
            // param3. For example, param3 3 allows spawning while fewer than 3 are reported.
            if( m_pMng.UseSpecialAbility == false )
                return;

            if( m_pMng.BombbitSize >= guardStoneTable.param3 )
                return;

            // Picks a random row from the manager's bombbit table; a null pick spawns nothing.
            Bombbit TargetbumbbitTale = m_pMng.BumbbitTable.GetRandomBombbit();
            if( TargetbumbbitTale != null )
            {
                float fValue = 0;
                float fPercent = 0;
                float limitValue = 0;

                // 능력치 산출
                limitValue = TargetbumbbitTale.limitBombbitAbility;
                // Scaled by this stone's level but using the bombbit row's own base, per-level and
                // limit fields.
                fValue = TargetbumbbitTale.bombbitBalseAbility + (TargetbumbbitTale.levelPerBombbitAbility * m_nLevel);
                fValue = GetLimiteValue(fValue, limitValue);
                fPercent = GetPecentToFactor(  fValue );

                // 폭탄 발사.
                EodEffect pEffect = EodEffectManager.Get.ActivateEffect( TargetbumbbitTale.prefab, m_pMng.MyEntity, null, 100000f, false, true );
                if( pEffect != null )
                {
                    EodBombbitEntity pBombbitEntity = pEffect.transform.gameObject.GetComponent<EodBombbitEntity>( );
                    // Reuses an existing EodBombbitEntity on the effect object, or adds one if it
                    // is missing.
                    if( pBombbitEntity == null )
                        pBombbitEntity = pEffect.transform.gameObject.AddComponent<EodBombbitEntity>( );

                    if( pBombbitEntity != null )
                    {
                        pBombbitEntity.InitBombbit( m_pMng, m_pMng.MyEntity, TargetbumbbitTale, fPercent, guardStoneTable.prefab );
                        // Registers the new bombbit with the manager, which owns the collection
                        // from then on.
                        m_pMng.AddBombbitEntity( pBombbitEntity );
                    }
                }
            }
        }

        // 업데이트 로직------------- ------------- ------------- -------
        public void Update()
        {
            if( m_bStart == false )
                return;

            // Base runs before sub each frame. Both read and write shared manager state such as
            // Shield and ShieldEffect.
            Update_BaseAbility();
            Update_SubAbility();
        }

        public void Update_BaseAbility()
        {
            m_nBaseInvokeTick += Time.deltaTime;

            switch( (eGuardianStoneType)guardStoneTable.abilityType )
            {
                // 방어막 발생.
                case eGuardianStoneType.ShieldPerHpRate:
                    {
                        // While the shield is not ready, m_nEtcTick counts baseDuration. When it
                        // expires, the shield is zeroed so the release check below removes the
                        // effect in the same frame.
                        if( m_bBaseInvokeUsable == false )
                        {
                            m_nEtcTick += Time.deltaTime;
                            if( m_nEtcTick >=  guardStoneTable.baseDuration )
                            {
                                m_bBaseInvokeUsable = true;
                                m_nEtcTick = 0;

                                m_pMng.Shield = 0;
                            }
                        }

                        // 보호막이 없을때 사라짐.
                        if( m_pMng.Shield <= 0 && m_pMng.ShieldEffect != null )
                        {
                            EodEffectManager.Get.Release( m_pMng.ShieldEffect );
                            m_pMng.ShieldEffect = null;
							m_bBaseInvokeUsable = true;

                            if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence )
                                EodPartyClientManager.Get.SendRemoveNetEffect( m_pMng.MyEntity._EntityKey );
                            else if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode )
                                EodOccupationManager.Get.SendRemoveNetEffect( m_pMng.MyEntity._EntityKey );
                        }
    
                        // Every param1 seconds the shield is rebuilt. Subtracting param1 instead
                        // of zeroing keeps any overshoot for the next cycle.
                        if( m_nBaseInvokeTick >= guardStoneTable.param1 )
                        {
                            // The mode multiplier defaults to 1. Mine and the two network war
                            // modes look up their own DefaultValue rows and keep 1 if the row is
                            // missing.
                            float fDefaultValue = 1f;
                            if( EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eIGM_Mine ) 
                            {
                                DefaultValue dTable = EodGameDatascriptManager.Get.DefaultValueTable.GetData( 1014002 );
                                if( dTable != null )
                                {
                                    fDefaultValue = dTable.value;
                                }
                            }
                            else if( EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eIGM_OccupationWarfare ||
                                    EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eIGM_Transcendence  ) 
                            {
                                DefaultValue dTable = EodGameDatascriptManager.Get.DefaultValueTable.GetData( 1014007 );
                                if( dTable != null )
                                {
                                    fDefaultValue = dTable.value;
                                }
                            }

                            m_bBaseInvokeUsable = false;

                            // 쿨타임..
                            m_nBaseInvokeTick -= guardStoneTable.param1;

                            float fBaseShield = m_pMng.Shield;
    
                            // Reading LevelPerBaseAbility for ShieldPerHpRate only computes the
                            // factor. Example: LifeMax 1000, factor 0.15 and multiplier 1 give
                            // 150. If the current shield is already 200, the larger value is kept,
                            // so a refresh never shrinks the shield.
                            m_pMng.Shield = m_pMng.MyEntity.GetCombateAblility().LifeMax * LevelPerBaseAbility * fDefaultValue;
                            if( fBaseShield > m_pMng.Shield )
                                m_pMng.Shield = fBaseShield;

                            m_pMng.MyEntity.ShieldValue = m_pMng.Shield;

                            // The effect is created only once and reused across refreshes until
                            // the shield runs out.
                            if( m_pMng.ShieldEffect == null )
                            {
                                m_pMng.ShieldEffect = EodEffectManager.Get.ActivateEffect( guardStoneTable.prefab, m_pMng.MyEntity, m_pMng.MyEntity.CashedTr, 100000, false, true );

                                if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence )
                                    EodPartyClientManager.Get.SendNetEffectCreate( guardStoneTable.prefab, m_pMng.MyEntity._EntityKey, 100000f, true );
                                else if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode )
                                    EodOccupationManager.Get.SendNetEffectCreate( guardStoneTable.prefab, m_pMng.MyEntity._EntityKey, 100000f, true );
                            }
                        }
                    }
                    break;

                    // 공격시 일정시간동안 k%의 증가된 피해를 입히는 (m초)동안 공격력이 +l%증가 하며 r초동안 효과 유지(최대 n회 발동)
                case eGuardianStoneType.DamagePerHit:
                case eGuardianStoneType.DamageRegist:
                case eGuardianStoneType.DamageReflect:
                    {   
                    }
                    break;
                    // 공격시 발동 공격속도 증가.
                case eGuardianStoneType.AttackSpeedPerHit:
                    {   
                        // While hit stacks exist, AttackCount is cleared every param3 seconds.
                        // With no stacks the timer is held at 0, so the window starts counting
                        // after the next hit.
                        if( m_pMng.AttackCount > 0 )
                        {
                            if( m_nBaseInvokeTick >= guardStoneTable.param3 )
                            {
                                m_nBaseInvokeTick -= guardStoneTable.param3;

                                m_pMng.AttackCount = 0;
                            }
                            
                        }
                        else
                        {
                            m_nBaseInvokeTick = 0;
                        }
                    }
                    break;

                case eGuardianStoneType.DamageToPoisoneEnemy:
                    {

                    }break;

                    // 일정%의 체력회복.
                case eGuardianStoneType.HpRatePercentPerSec:
                {
                    // 체력회복.
                    if( m_nBaseInvokeTick >= guardStoneTable.baseDuration )
                    {
                        m_nBaseInvokeTick -= guardStoneTable.baseDuration;
                        float fTemp = 0;
                        if( m_pMng.IsInvokeAbility( eGuardianStone.Tenacity, true, out fTemp, null ) )
                        {
                            if( m_pMng.MyEntity != null &&  m_pMng.MyEntity.IsDead == false )
                                m_pMng.MyEntity.GetCombateAblility().Tenacity_GuardianStoneHp( LevelPerBaseAbility );
                        }
                    }
                }break;

                    // 주위에 성스러운 빛 공격.
                case eGuardianStoneType.DivineLightToSilence:
                    {

                    }
                    break;

                case eGuardianStoneType.BombbitPerRandomSummon:
                    {
                        // Summons one bombbit every param1 seconds, subject to CreateBombbit's
                        // gates.
                        if( m_nBaseInvokeTick >= guardStoneTable.param1 )
                        {
                            m_nBaseInvokeTick -= guardStoneTable.param1;
                            CreateBombbit();
                        }
                    }
                    break;

                case eGuardianStoneType.DiedToLifeRateAdd: //param1 시간이 지나면 어빌 사용가능, 어빌리티 사용후 baseDuration 초 부활 무적 발동
                    {
                        // Restores the grace charge every param1 seconds. The timer keeps cycling
                        // even while the charge is already available.
                        if( m_nBaseInvokeTick >= guardStoneTable.param1 )
                        {
                            m_nBaseInvokeTick -= guardStoneTable.param1;
                            m_pMng.IsUsableGraceState = true;
                        }
                    }
                    break;

                case eGuardianStoneType.DiedToStalthAndlLifeAdd: //param1 시간이 지나면 어빌 사용가능, 어빌리티 사용후 baseDuration 초 부활 무적 발동
                    {
                        // Restores the resurrect charge every param1 seconds, on the same cycle as
                        // the grace charge.
                        if( m_nBaseInvokeTick >= guardStoneTable.param1 )
                        {
                            m_nBaseInvokeTick -= guardStoneTable.param1;
                            m_pMng.IsUsableResurrectState = true;
                        }
                    }
                    break;

                    // 체력에 비례하여 공격력, 공격속도 증가.
                case eGuardianStoneType.AttackPerStaminaRate:
                    {
                        // After a skill use sets IsUsedSkill, the flag is cleared once param3
                        // seconds pass. Otherwise the timer stays at 0.
                        if( m_pMng.IsUsedSkill == true )
                        {
                            if( m_nBaseInvokeTick >= guardStoneTable.param3 )
                            {
                                m_nBaseInvokeTick -= guardStoneTable.param3;
                                m_pMng.IsUsedSkill = false;
                            }
                        }
                        else
                        {
                            m_nBaseInvokeTick = 0;
                        }
                    }
                    break;

                    // 보스 타격추가.
                case eGuardianStoneType.DamagePerEliteOverHit:
                    {

                    }
                    break;

                    // 방어력 증가.
                case eGuardianStoneType.DefenseUpPerHpRate:
                    {
                        // Rearms the DefenseUpPerHpRate cooldown after param3 seconds. While the
                        // ability is ready, the timer is held at 0.
                        if( m_bSubInvokeUsable == false )
                        {
                            if( m_nBaseInvokeTick >= guardStoneTable.param3 )
                            {
                                m_bSubInvokeUsable = true;
                            }
                        }
                        else
                        {
                            m_nBaseInvokeTick = 0;
                        }
                    }
                    break;

                    // 크리티컬시 데미지 상승.
                case eGuardianStoneType.DamagePerCriticlaHited:
                    {
                        // Rearms after param1 seconds. The timer is reset to 0 rather than
                        // reduced, so overshoot is dropped.
                        if( m_bBaseInvokeUsable == false )
                        {
                            if( m_nBaseInvokeTick >= guardStoneTable.param1 )
                            {
                                m_bBaseInvokeUsable = true;
                                m_nBaseInvokeTick = 0;
                            }
                        }
                        else
                        {
                            m_nBaseInvokeTick = 0;
                        }
                    }
                    break;
            }
        }

        public void Update_SubAbility()
        {
            if( m_bSubAbilityUse == true )
            {
                // 기타 예외처리
                if( m_pMng.MyEntity == null || m_pMng.MyEntity.IsDead == true )
                    return;

                m_nSubInvokeTick += Time.deltaTime;
                switch( (eGuardianStoneType)guardStoneTable.preconditionAbilityType )
                {
                        // 적을 처치시 도움스킬 쿨타임 초기화.
                    case eGuardianStoneType.CollTimeResetPerEnemyKill:
                        {
                        }
                        break;

                    case eGuardianStoneType.DivineForcePercent:
                        {
                        }
                        break;

                        // 체력이 일정수준 이하로 떨어질때 무적+이펙트
                    case eGuardianStoneType.UnbeatablePerHpCheckRate:
                        {

                            // Cooldown for the invincibility sub ability: ready again after param3
                            // seconds, with the timer held at 0 while ready.
                            if( m_bSubInvokeUsable == false )
                            {
                                // 쿨타임.
                                if( m_nSubInvokeTick >= guardStoneTable.param3 )
                                {
                                    m_bSubInvokeUsable = true;
                                }
                            }
                            else
                            {
                                m_nSubInvokeTick = 0;
                            }
                        }
                        break;
                        // 도발
                    case eGuardianStoneType.ProvokePerCriticalHit:
                        {

                        }
                        break;
                        // 쿨타임 감소.
                    case eGuardianStoneType.CoolTimeRegistPerCriticalHit:
                        {
                            // Once param4 seconds pass with critical stacks present, the stacks
                            // are cleared and the CoolDecr_Adjust option is removed. With no
                            // stacks the timer stays at 0.
                            if( m_pMng.CriticalCount > 0  )
                            {
                                if( m_nSubInvokeTick >= guardStoneTable.param4)
                                {
                                    m_nSubInvokeTick -= guardStoneTable.param1;

                                    m_pMng.CriticalCount = 0;
                                    m_pMng.MyEntity.GetCombateAblility().GetOptMngSum.RemoveEtcOption( EOptionBase.CoolDecr_Adjust, false );
                                }
                            }
                            else
                            {
                                m_nSubInvokeTick = 0;
                            }
                        }
                        break;
                        // 화살로 공격될때 맞은 대상에게 1% 독상태.
                    case eGuardianStoneType.PoisonPerHit:
                        {

                        }
                        break;

                        // 보호막 발생.
                    case eGuardianStoneType.NotDamageToShieldPerHpRate:
                        {
                            // 보호막이 없을때 사라짐.
                            if( m_pMng.Shield <= 0 && m_pMng.ShieldEffect != null )
                            {
                                EodEffectManager.Get.Release( m_pMng.ShieldEffect );
                                m_pMng.ShieldEffect = null;

                                if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence )
                                    EodPartyClientManager.Get.SendRemoveNetEffect( m_pMng.MyEntity._EntityKey );
                                else if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode )
                                    EodOccupationManager.Get.SendRemoveNetEffect( m_pMng.MyEntity._EntityKey );

                            }

                            // 보호막 활성화후 일정시간마다 체력에 비례해 보호막 수치 갱신.
                            if( m_nSubInvokeTick >= guardStoneTable.param2 )
                            {
                                float fDefaultValue = 1f;
                                if( EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eIGM_Mine ) 
                                {
                                    DefaultValue dTable = EodGameDatascriptManager.Get.DefaultValueTable.GetData( 1014002 );
                                    if( dTable != null )
                                    {
                                        fDefaultValue = dTable.value;
                                    }
                                }
                                else if( EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eIGM_OccupationWarfare ||
                                        EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eIGM_Transcendence  ) 
                                {
                                    DefaultValue dTable = EodGameDatascriptManager.Get.DefaultValueTable.GetData( 1014007 );
                                    if( dTable != null )
                                    {
                                        fDefaultValue = dTable.value;
                                    }
                                }

                                // 쿨타임.
                                m_nSubInvokeTick -= guardStoneTable.param2;
                                float fTemp = guardStoneTable.preconditionAbility / 100f;
                                float fBaseShield = m_pMng.Shield;
                                m_pMng.Shield = m_pMng.MyEntity.GetCombateAblility().Life * fTemp * fDefaultValue;
                                if( fBaseShield > m_pMng.Shield )
                                    m_pMng.Shield = fBaseShield;

                                m_pMng.MyEntity.ShieldValue = m_pMng.Shield;

                                if( m_pMng.ShieldEffect == null )
                                {
                                    m_pMng.ShieldEffect = EodEffectManager.Get.ActivateEffect( guardStoneTable.prefab, m_pMng.MyEntity, m_pMng.MyEntity.CashedTr, 10000, false, true );

                                    if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence )
                                        EodPartyClientManager.Get.SendNetEffectCreate( guardStoneTable.prefab, m_pMng.MyEntity._EntityKey, 100000f, true );
                                    else if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode )
                                        EodOccupationManager.Get.SendNetEffectCreate( guardStoneTable.prefab, m_pMng.MyEntity._EntityKey, 100000f, true );
                                }
                            }
                        }
                        break;
                        // 권능에 비례하여 무작위 성스러운 화살.
                    case eGuardianStoneType.DivineLightPerRandomAttack:
                        {

                            // Every param2 seconds, one random enemy within param3 is hit. Damage
                            // uses the base-ability fields of the table: attack power times the
                            // capped level factor. If no live target is found, that interval is
                            // still used up.
                            if( m_nSubInvokeTick >= guardStoneTable.param2 )
                            {
                                m_nSubInvokeTick -= guardStoneTable.param2;
                                EodEntity targetEntity = EodEntityManager.Get.GetNearCheckLengthRandomEnemy( m_pMng.MyEntity, guardStoneTable.param3 );
                                float limitValue = guardStoneTable.limitBaseAbility;
                                float fValue = guardStoneTable.baseAbility + (guardStoneTable.levelPerBaseAbility * m_nLevel);
                                fValue = GetLimiteValue( fValue, limitValue );
                                float fPercent = GetPecentToFactor(  fValue );

                                if( targetEntity != null && targetEntity.IsDead == false )
                                {
                                    if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence )
                                        EodPartyClientManager.Get.SendNetEffectCreate( guardStoneTable.prefab, targetEntity._EntityKey, 5f, false );
                                    else if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode )
                                        EodOccupationManager.Get.SendNetEffectCreate( guardStoneTable.prefab, targetEntity._EntityKey, 5f, false );
                                    
                                    EodEffectManager.Get.ActivateEffect( guardStoneTable.prefab, targetEntity, targetEntity.CashedTr, 5f, false, false );

                                    float fDamage = m_pMng.MyEntity.GetCombateAblility().GetAttackPow( true );
                                    fDamage *= fPercent;
                                    targetEntity.GetComponent<EodEntityCombatComponent>().SacredDamagProcess( m_pMng.MyEntity, fDamage, guardStoneTable );
                                }
                            }


                        }
                        break;
                        // 화살로 공격될때 폭탄베기 펼침.
                    case eGuardianStoneType.BombbitPerCriticalHit:
                        {
                        }
                        break;
                        // 체력이 k% 미만일때 피해량 증가.
                    case eGuardianStoneType.DamagePecentPerEnemyHpLow:
                        {
                        }
                        break;
                        // 체력이 k% 초수일때 피해량 증가.
                    case eGuardianStoneType.DamagePecentPerEnemyHpOver:
                        {
                        }
                        break;
                        // 화살로 공격될때 체력 회복.
                    case eGuardianStoneType.HpRateAddPerCriticlaHit:
                        {
                        }
                        break;
                        // 타겟팅 된 몬스터에게 추가 피해.
                    case eGuardianStoneType.AddDamageToElite:
                        {

                        }
                        break;
                        // 공격시 사용하여 주위 몬스터 이동속도 감소 .
                    case eGuardianStoneType.SlowToRoundEnemy:
                        {
                            // Once param2 is reached, the timer is held at param2 so the effect
                            // stays ready until an enemy is within param4. Then the timer restarts
                            // from 0, and each such enemy gets a move speed factor of -50 for 5
                            // seconds plus a stat refresh.
                            if( m_nSubInvokeTick >= guardStoneTable.param2)
                            {
                                m_nSubInvokeTick = guardStoneTable.param2;
                                List<EodEntity> enemyList = EodEntityManager.Get.GetMyPositionAroundEnemyList( m_pMng.MyEntity.ForceType, m_pMng.MyEntity.Position, guardStoneTable.param4);

                                if( enemyList.Count > 0 )
                                {
                                    m_nSubInvokeTick = 0;
                                    foreach( EodEntity target in enemyList )
                                    {
                                        target.GetCombateAblility().GetOptMngSum.SetEctOption(GetTable, EOptionBase.MvSpd_Factor, -50, 5.0f, true, true );
                                        target.GetCombateAblility().RefreshUpdate();
                                    }
                                }

                            }
                        }
                        break;
                        // 불꽃 산성 피해.
                    case eGuardianStoneType.AttackSpeedPerBloodEnemies:
                        {

                        }
                        break;
                }
            }
        }
    }
}
