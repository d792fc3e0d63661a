/*
 * Drives a player-side entity's AI as a per-frame state machine on top of the base AI component.
 * Awake subscribes to input-change events and OnDestroy unsubscribes them. Start records whether
 * this is the local player's entity, which decides whether movement input is re-enabled around
 * attacks and whether manual movement cancels a chosen skill. Update ticks the main-AI entries
 * built by InitAiInfo, then runs a fixed chain of gates before counting down a skill's action time
 * and choosing a ranked AI skill, a normal skill, path following or closing on a target. OnUseAI
 * and OnInputChanged switch the state between manual and auto play.
 */
using UnityEngine;
using System.Collections.Generic;

using PelveBex.EvilOfDarkness.Client.Entity;
using static PelveBex.EvilOfDarkness.GameDatascript.MainAI;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness;

public sealed class EodEntityPlayerAIComponent : EodEntityBaseAIComponent
{
    /// <summary>
    /// Set only in Start, when this entity is the one the current scene reports as its own; stays
    /// false for every other entity.
    /// </summary>
    bool			m_bMyEntity = false;

	/// <summary>
	/// While true, Update does nothing except advance the tutorial timer until m_fReturnTime has
	/// passed.
	/// </summary>
	public bool		m_bGroupMonsterKillTutorialStopState = false;
	public float	m_fReturnTick = 0;
	public float	m_fReturnTime = 1;

    protected override void Awake()
	{
        base.Awake();
        state = eState.None;

		//event
        eventManager.Register<PelveBex.EvilOfDarkness.Client.Entity.InputChanged>(OnInputChanged);
    }

    void Start()
    {
        if (entity == EodSceneManager.Get.CurrentScene.GetMyEntity())
        {
            m_bMyEntity = true;
        }
    }

    protected override void OnDestroy()
	{
		//event
		eventManager.Unregister<PelveBex.EvilOfDarkness.Client.Entity.InputChanged>(OnInputChanged);

		base.OnDestroy();
	}
	public bool MonsterGroupKillState
	{
		set 
		{
			// Resetting both timer fields makes each assignment restart a fresh one-second
			// countdown.
			m_fReturnTime			= 1;
			m_fReturnTick			= 0;
			m_bGroupMonsterKillTutorialStopState = value;
		}
	}
	/// <summary>
	/// Only a true argument acts, freezing the game through Time.timeScale; false leaves the time
	/// scale unchanged.
	/// </summary>
	public void OnPause(bool bPause) {
        if (bPause) {
            Time.timeScale = 0;
        }else{
        }
    }
    protected override void OnDie()
    {
        // In celebrity revival mode, only the local player's entity waits to revive, and its
        // coroutines keep running.
        if (EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.InGame_Celebrity_Revival && entity == EodSceneManager.Get.CurrentScene.GetMyEntity())
        {
            state = eState.ReviveReady;
            return;
        }
        // In these two network modes, a network-user player waits to revive; any other entity
        // halts its coroutines and stops.
        if ((EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence) || (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode))
        {
            if (entity.m_bNetworkUser && (entity.ClassKind == EClassKind.Player))
            {
                state = eState.ReviveReady;
                return;
            }
            else
            {
                StopAllCoroutines();
                state = eState.Stop;
                return;
            }
        }

        StopAllCoroutines();
        state = eState.Stop;
    }

    protected override void OnUseAI(UseAI entityEvent)
    {
		m_bAutomode = entityEvent.flag;
		// Auto states 0 and 1 mean auto play without auto skills; any other value turns auto skill
		// use on.
		if (entityEvent.m_nAutoState == 0 || entityEvent.m_nAutoState == 1)
		{
			m_bAutoSkillUse = false;
		}
		else 
		{
			m_bAutoSkillUse = true;
		}
		
		if(m_bAutomode == false)
		{
			state = eState.None;
			return;
		}
        else if (EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.InGame_Campaign_ChallengeMode)
        {
			state = eState.Chase;
			// In challenge mode, an event flagged as the in-game start check overrides Chase with
			// Stop, so the AI stays put.
			if (entityEvent.m_bInGameStartingCheck)
			{
				state = eState.Stop;
			}
        }
        else
        {
            state = eState.Chase;
        }
    }

    public void StartUseAI(bool flag)
    {
        // The flag is ignored; after 1.5 seconds the state becomes Chase. Invoke finds the target
        // by its name string, so renaming InvokeAIStart breaks this without a compile error.
        Invoke("InvokeAIStart", 1.5f);
    }

    void InvokeAIStart()
    {
        state = eState.Chase;
    }

    void OnInputChanged(PelveBex.EvilOfDarkness.Client.Entity.InputChanged entityEvent)
    {
        // Manual input stops the AI only when auto mode is off; when input is released in auto
        // mode, path following resumes unless the AI is already following or chasing.
        if(entityEvent.hasAnyInput)
        {
            if(m_bAutomode == true)
                return;
            state = eState.None;
        }
        else if(m_bAutomode == true && state != eState.FollowPath && state != eState.Chase)
            state = eState.FollowPath;
    }

	public override void InitAiInfo (int nGeneralTypeCode, int MainAiIndex,float fBattleTick)
	{
		m_fBattleTime 					= fBattleTick; 
		m_fBattleTick 					= 0.0f;
		// When the table has no entry, the battle timing fields are already set, but the list
		// stays untouched and base InitAiInfo is skipped.
		List<MainIndex> arrMainAIIndex 	= EodGameDatascriptManager.Get.MainAITable.GetDataList(MainAiIndex);
		if(arrMainAIIndex == null)
		{ return; }

		// Each table entry is wrapped with a zero cooldown and use count and appended to
		// m_lst_pMainAI, which is not cleared first.
		foreach (MainIndex pAIIndex in arrMainAIIndex)
		{
			CMainAI pMainAI 		= new CMainAI();
			pMainAI.m_pMainAIIndex 	= pAIIndex;
			pMainAI.m_fApplyCoolTick= 0;
            pMainAI.m_nUseCount     = 0;
			m_lst_pMainAI.Add(pMainAI);
		}
		m_nMainAiCountIndex 	= 0;
		m_nMainAiMaxCount 		= m_lst_pMainAI.Count;
		
		base.InitAiInfo (nGeneralTypeCode, MainAiIndex, fBattleTick);	
	}

	void AttackCheck ()
	{
		if(m_bMyEntity)
		{
			EodInputManager.Get.EnableMoveInput = true;
		}
		m_SkillUseTick 				= 0;

        // Action time shrinks as attack speed grows: a 1.2 s action at ratio 1.5 gives 0.8 s,
        // during which Update only counts down.
        float fTemp = selectSkill.Data.skillActionTime / this.selectSkill.attackSpeedRatio;
        skillActionDuration = fTemp;
		entity.RotateToTarget ( m_pTarget );
		DoAttackBySkill ( m_bMyEntity );
		if(m_bMyEntity)
		{
			EodInputManager.Get.EnableMoveInput = true;
		}
	}

	/// <summary>
	/// Returns true when Update must stop for this frame. Fear and confuse return false after
	/// switching state, so Update's state checks that follow handle them in the same frame.
	/// </summary>
	public bool Upsate_CheckReturnState()
	{
        if (entity.cameraenterfocususe)
        {
            //카메라 포커스가 사용중이면 리턴!
            return true;
        }

		// Once the stage is cleared, the entity is force-killed and its target and state are
		// reset.
		if(EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eCleared)
		{
			EodEntityManager.Get.ForceDie( entity );
			target 	= null;
			state	= eState.None;
			return true;
		}
		if (EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.InGame_Campaign_KeyBattle
			&& EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eCleared )
		{
			state 	= eState.Stop;
			return true;
		}
		if( EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.InGame_Campaign_ClearMode
			&& EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eCleared
			&& m_bAutomode == false)
		{
			EodEntityManager.Get.ForceDie( entity );
			state 	= eState.Stop;
			return true;
		}
        
		// Fear takes priority; confuse is entered only while the fear option is absent.
		if (this.state != eState.Fear &&   
			entity.GetCombateAblility().IsEnumOptionEquip( EOptionBase.Fear_State ) )
		{   //공포
			state = eState.Fear;
			return false;
		}
        if (this.state != eState.Confuse &&
            entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Fear_State) == false &&
            entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Confuse_State))
        {   //혼란 
            state = eState.Confuse;
            return false;
        }
		return false;
	}

	/// <summary>
	/// Returns false on every path. It drops the provoke key once the provoke option has lapsed,
	/// keeps targeting the provoker while it lives, and otherwise clears the target.
	/// </summary>
	public bool Update_CheckProvokeState()
	{
		if (entity.OjectProvokeKey != 0 && 
			entity.GetCombateAblility().IsEnumOptionEquip( EOptionBase.Provoke_State ) == false )
		{   //도로시 기본 타겟팅 풀기.
			entity.OjectProvokeKey = 0;
			entity.AiSelfStatus = EodEntity.eAiSelfStatus.Move;
		}
		if (entity.OjectProvokeKey != 0 )
		{
			target = EodEntityManager.Get.GetNearestEnemy( entity, entity.OjectProvokeKey );

			// When the provoker is gone or dead, the provoke is dropped and the AI goes back to
			// chasing.
			if (target == null || target.IsDead )
			{
				entity.OjectProvokeKey 	= 0;
				target 					= null;
				state 					= eState.Chase;
				entity.AiSelfStatus 	= EodEntity.eAiSelfStatus.Move;
				return false;
			}								
			if (entity.GetCombateAblility().IsEnumOptionEquip( EOptionBase.Provoke_State ) == true)
			{
				// Walks toward the provoker every frame while provoke is active.
				entity.MoveToDestination ( target.Position, null, true );
				return false;
			}
		}
		else
		{
			// With no provoke key, the target is cleared each frame before the skill logic runs.
			target = null;
		}
		return false;
	}


	/// <summary>
	/// Acts only in FollowPath; every other state does nothing here.
	/// </summary>
	public void Update_RoadMove ()
	{
		if (entity.IsDead)
		{
			return;
		}


		if (state == eState.FollowPath)
		{
			EodPathManager.Get.CheckPathNode( entity );
			if (EodPathManager.Get.IsPathEnd == false )
			{
				// When MoveNearTarget within the base range returns false, the entity walks the
				// path, but it holds position when the nearest enemy is already in normal skill
				// range.
				if (MoveNearTarget(m_fBaseMoveRange))
				{
				}
				else
				{
					EodEntity target = EodEntityManager.Get.GetNearestEnemy( entity, entity.OjectProvokeKey );
					if( target != null )
					{
						if( IsNormalSkillRangeEnemy( target ) == false )
						{
							Vector3 vDestination = EodPathManager.Get.Destination;
	            			entity.MoveToDestination ( vDestination , null ,true);
						}
						else
						{
							
						}
					}
					else
					{
						Vector3 vDestination = EodPathManager.Get.Destination;
            			entity.MoveToDestination ( vDestination , null ,true);
					}
				}
			}
			else
			{
				{
					// At the path end, a false result from MoveNearTarget(0) idles the entity and
					// resets its AI status to Move.
					if (MoveNearTarget(0))
					{
					}
					else
					{
						entity.Idle();
						entity.AiSelfStatus = EodEntity.eAiSelfStatus.Move;
					}
				}
			}
		}
		else
		{
		}
	}

    /// <summary>
    /// When the timer reaches m_fReturnTime, the tutorial ends, the auto button is enabled, and the
    /// game is frozen by setting the time scale to zero and pausing entities.
    /// </summary>
    void UpdateMonsterGroupKillTutorial()
    {
        m_fReturnTick += Time.deltaTime;
        if (m_fReturnTick >= m_fReturnTime)
        {
			m_bGroupMonsterKillTutorialStopState = false;
			m_fReturnTick				= 0;

			EodSceneManager.Get.AutoButtonUseState = true;
			EodTutorialManager.Get.EndInGameTutorial();
			Time.timeScale				= 0;
			EodEntityManager.Get.PauseState = true;
        }
    }

    public void Update()
	{
        // The dash flag clears itself 5 seconds of scaled time after it was set.
        if (m_bUseDash == true)
        {
            m_fUserDashTick += Time.deltaTime;
            if (m_fUserDashTick >= 5.0f)
            {
                m_bUseDash = false;
                m_fUserDashTick = 0;
            }
        }

		if (m_bGroupMonsterKillTutorialStopState == true)
		{
			UpdateMonsterGroupKillTutorial();
			return;			
		}	

		// Main-AI entries tick every frame, even in None or Stop, because this runs before that
		// check.
		if (m_lst_pMainAI != null && m_lst_pMainAI.Count > 0)
		{
			foreach (CMainAI pCMainAI in m_lst_pMainAI)
			{
				pCMainAI.Update();
			}
		}
		if (state == eState.None || state == eState.Stop)
		{//엔티티가 None이라는 것을 체크.
			return;
		}

		if (EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eTranScendentClearing )
		{
			if (entity.m_eState != EodEntity.eState.Idle)
			{	
				entity.ChangeState (EodEntity.eState.Idle, false);
			}
			return;
		}
		
		// In transcendence network play, the AI stops while the stage is in none, clearing-end or
		// cleared.
		if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence )
		{
			if (EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eNone || 
				EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eClearingEnd ||
				EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eCleared )
			{
				state									= eState.Stop;
				return ;
			}
		}
		
		// Revival waits while the entity is in its hit state, then resumes chasing.
		if (state == eState.ReviveReady)
		{
			if( entity.ActiveState != (int)EodEntity.eState.Hit )
			{
				state = eState.Chase;
				entity.AiSelfStatus = EodEntity.eAiSelfStatus.Move;
			}
			else
			{
				return;
			}
		}

		if (entity.IsDead )//엔티티가 죽었는지 체크.
		{
			state 									= eState.Stop;
			return ;
		}
        
		if (Upsate_CheckReturnState() == true )
		{
			return;
		}

		if (state == eState.Fear)
		{//공포 상태
			FearState();
			return;
		}
		if (state == eState.Confuse)
		{//혼란 상태
			ConfuseSate();
			return;
		}
		if (Update_CheckProvokeState() == true )
		{
			return;
		}	
		UpdateBattleTick();
		// While a skill's action time remains, the frame only counts it down, scaled by
		// TimeCtrlSpeed; at 0.5 the wait lasts twice as long.
		if (skillActionDuration >= 0)
		{
			//스킬 시전중.
			skillActionDuration-=  Time.deltaTime*entity.GetCombateAblility().TimeCtrlSpeed;
			return;
		}	
		// Skill choice happens only on battle ticks; between ticks the entity closes on a live
		// target or moves toward the nearest enemy.
		if (IsBattleTick() == true)
		{//전투상태(스킬 마다 시간 측정하기(쿨타임)
			if (Check_RankAiCondition () == true )
			{
				Check_ApplyAi (m_pPlayMainAi.m_pMainAIIndex.applyAi);
				if (selectSkill != null)
				{//Aggro순위별 번호 체크후 
					// For the local player, manual movement cancels the chosen skill instead of
					// attacking.
					if(m_bMyEntity)
					{
						if(EodInputManager.Get.InputMoving == false)
						{AttackCheck();}
						else
						{
							selectSkill = null;
						}
					}
					else
					{AttackCheck();}
				}
			}
			else
			{
				// Road movement runs only when no normal skill fired.
				if (GetNormalSkill() == false)
				{
					Update_RoadMove ();
				}
			}
		}
		else if (m_pTarget != null && m_pTarget.IsDead == false)
		{
			if (MoveNearTarget(m_fBaseMoveRange, m_pTarget))
			{
			}
			else
			{
                entity.ChangeState(EodEntity.eState.Idle, true);
				entity.AiSelfStatus = EodEntity.eAiSelfStatus.Move;
			}
		}
		else
		{
			if (entity.AiSelfStatus == EodEntity.eAiSelfStatus.Move)
			{
				MoveNearTarget(2.0f);
			}
		}
	}

    /// <summary>
    /// Returns true only when an attack was made. The usable base skill comes back through a
    /// FindUsableBaseSkill event, and m_pTarget becomes the nearest enemy, ignoring provoke; the
    /// target must be in range and stamina must suffice.
    /// </summary>
    bool GetNormalSkill()
    {
		selectSkill						= null;
        bool bExcute                    = false;
        FindUsableBaseSkill findNormal  = FindUsableBaseSkill.Create();
        entity.SendEvent(findNormal);
        selectSkill     				= findNormal.usableSkill;
        if (selectSkill == null)
        {
            return false;
        }

        m_pTarget						= EodEntityManager.Get.GetNearestEnemy( entity, 0 );
        bool nAutoRange					= IsTargetInRangeIn ( m_pTarget );
        bool isUsableLeftStamina		= IsUsableStamina ( selectSkill );

        if (nAutoRange == false || isUsableLeftStamina == false)
        {
            return false;
        }
        
		if (selectSkill != null)
		{			
			if(m_bMyEntity)
			{
				if(EodInputManager.Get.InputMoving == false)
				{bExcute = true;AttackCheck();}
				else
				{
					selectSkill = null;
				}
			}
			else
			{bExcute = true;AttackCheck();}
		}
		return bExcute;
    }
}
