/*
 * Drives a monster or servant entity's combat AI through a state field shared between a per-frame
 * Update and a set of coroutine loops (FollowLeader, Roaming, Fear, Confuse, Chase, Go). Each
 * coroutine runs only while the state matches its own name, and hands off by writing a new state
 * and leaving its loop. Update handles the network gating, death, main-AI cooldowns, fear, confuse
 * and provoke checks, and the battle-tick decision between rank AI attacks and path movement. A
 * leader set before Start puts the entity in follow mode with a side offset around that leader.
 * Without a leader, the game mode decides whether enemies are searched within a limited radius.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static PelveBex.EvilOfDarkness.GameDatascript.MainAI;
using static PelveBex.EvilOfDarkness.TableEnum;
using UnityEngine;
using Random = UnityEngine.Random;


/// <summary>
/// AI 또는 다른 유져의 Serval Monster이다.  얼마나 프로그램을 일반화 시킬수 있는가가 관건이지만...
/// </summary>
public sealed class EodEntityMonsterAIComponent : EodEntityBaseAIComponent
{
    /// <summary>
    /// Default leash used by IsFarAwayFromLeader when it gets 0. In Chase, a leader farther than 7
    /// units switches the entity to FollowLeader.
    /// </summary>
    private float maxAwayDistance = 7f;  // 식별레인지를 넘으면 따라가는 거리
    /// <summary>
    /// Past this distance from the leader, the entity is repositioned next to the leader instead of
    /// walking back. The check is a strict greater-than: at 11.5 units it teleports, at exactly 11
    /// it does not.
    /// </summary>
    private float teleportDistance = 11f; // 내가 가는 거리 보다 멀어지면 순간이동하겟다는것
    /// <summary>
    /// Together with maxSideDistance, this bounds the land position chosen around the leader at
    /// spawn, on teleport and when picking a new side slot.
    /// </summary>
    private float minSideDistance = 1.2f;
    private float maxSideDistance = 2f;   // 서번트 거리 붙여서 다니는 가까운 거리
    /// <summary>
    /// The entity counts as arrived when it is within this distance of its side slot (leader
    /// position plus m_LeaderSide).
    /// </summary>
    private float acceptedDistance = 1f; // 리더와의 도착 판단 거리
    /// <summary>
    /// When true, Roaming, Fear and Chase search only within maxEnemyCheckLength. When false, they
    /// take the nearest enemy at any range.
    /// </summary>
    private bool useEnemyCheckRange;  //적을 선별후 판단하여 이동

    // go 상태에서 사용될 변수들임... 너무 적의 추적을 벗어나면, go 점으로 되돌아가는 처리 들임.
    private bool useGo;
    /// <summary>
    /// Search radius used when useEnemyCheckRange is set.
    /// </summary>
    private float maxEnemyCheckLength = 16f;
    /// <summary>
    /// In Chase, a target at this distance or more is dropped and the state becomes Go, which walks
    /// back to positionGo.
    /// </summary>
    private float maxEnemyLostLength = 20f;

    /// <summary>
    /// Return point for the Go state. Start fills it with the entity's position, after any spawn
    /// placement beside the leader.
    /// </summary>
    private Vector3 positionGo = Vector3.zero;

    /// <summary>
    /// True while m_LeaderSide is a freshly chosen slot. IsArrivedToLeader clears it on arrival, so
    /// the next time the entity falls behind, a new slot is rolled once instead of on every frame.
    /// </summary>
    private bool m_bLeaderReposMaked = false;
    /// <summary>
    /// Offset from the leader, not a world position, so the slot keeps moving with the leader.
    /// </summary>
    private Vector3 m_LeaderSide = Vector3.zero;

	/// <summary>
	/// Interval for the leader-distance teleport check in Update's non-battle branch. Update adds
	/// deltaTime to m_fTeleportTick and compares the sum with this value. At about 60 frames per
	/// second, that is roughly one check every 30 frames.
	/// </summary>
	private float m_fServantTeleportTime = 0.5f;	// 서번트체킹시간
	private float m_fTeleportTick;

    private bool m_bFirstUserSearch = false;

    #region Properties

    /// <summary>
    /// Write-only. It must be assigned before Start runs, because only Start reads leader to choose
    /// follow mode and the spawn position.
    /// </summary>
    public EodEntity Leader
    {
        set
        {
            leader = value;
        }
    }


    public float MaxAwayDistance
    {
        set { maxAwayDistance = value; }
    }

    #endregion

    #region Unity Messages

    /// <summary>
    /// Starts in auto mode with the Chase state. Start may then replace that state depending on the
    /// leader and the game mode.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        m_bAutomode = true;
        state = eState.Chase;
    }

    private void Start()
    {
        // Leader case: the entity spawns on land between 1.2 and 2 units from the leader, stores
        // that offset as its side slot and begins in FollowPath.
        if (leader != null)
        {
            m_fServantTeleportTime = 0.5f;	
	        m_fTeleportTick = 0f;

            state = eState.FollowPath;
            transform.position = EodMap.GetLandPositionByRange(leader.Position, minSideDistance, maxSideDistance);
            m_LeaderSide = transform.position - leader.Position;
            m_bLeaderReposMaked = true;
        }
        else
        {
            // Set before the switch, so any game mode not listed below keeps range-limited enemy
            // searching.
            useEnemyCheckRange = true;
            // Auto모드 판단.. Game모드에 따라..
            switch (EodSceneManager.Get.m_eInGameMode)
            {
                // 몬스터는 넘어어면 추적불가는 란다.
                // 스틱맨 대장은 일정벙위 내에서 상정됨...
                case ( eInGameMode.eInGame_RoamingMonster):
                case (eInGameMode.eInGame_RoamingMonster_Baker):
                case (eInGameMode.eInGame_RoamingMonster_Cutter):  

                case(eInGameMode.eInGame_StickMan):
                case (eInGameMode.eInGame_EvilOfDarkness_Lobby):
                case (eInGameMode.eInGame_EvilOfDarkness_MiniGameWarmSetting):
                case (eInGameMode.eInGame_EvilOfDarkness_MiniGameTown):
                    useEnemyCheckRange = true;
                    break;
                case (eInGameMode.eInGame_StickmanAI):
                    useEnemyCheckRange = true;
                    // StickmanAI mode stays stopped until the scene reports that the game is
                    // starting, and goes straight to Chase when it is.
                    if (EodSceneManager.Get.CurrentScene.IsInGameStarting() == false)
                    {
                        StopState();
                    }
                    else
                    {
                        state = eState.Chase;
                    }
                    break;
                // In these multiplayer and coop modes, enemies are searched without a radius
                // limit.
                case (eInGameMode.eInGame_MultyGame):
                case (eInGameMode.eInGame_MultyGameBoss):
                case (eInGameMode.eInGame_MultyGameRaids):
                case (eInGameMode.eInGame_CoopGame):
                    useEnemyCheckRange = false;
                    break;
            }
        }

        positionGo = transform.position;
        entity.AutoMode = true;
    }
    #endregion


    /// <summary>
    /// Returns true when the entity is within acceptedDistance of sidePosition, and clears
    /// m_bLeaderReposMaked. On a miss after an arrival, it rolls a new side slot once, so the
    /// target for the following frame may change.
    /// </summary>
    private bool IsArrivedToLeader(Vector3 sidePosition)
    {
        float lengthToSidePosition = Vector3.Distance(sidePosition, entity.Position);
        if (lengthToSidePosition <= acceptedDistance)
        {
            m_bLeaderReposMaked = false;
            return true;
        }

        if (m_bLeaderReposMaked == false)
        {
            GetNewLeaderSidePosition();
        }
        
        return false;
    }

    /// <summary>
    /// Returns false without a leader. Otherwise it returns true only when the leader is farther
    /// away than teleportDistance.
    /// </summary>
    private bool EnableTeleportToLeader()
    {
        if (leader == null)
            return false;

        float lengthToLeader = Vector3.Distance(entity.Position, leader.Position);
        if (lengthToLeader > teleportDistance)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Places the entity at a new land position between minSideDistance and maxSideDistance from
    /// the leader. Callers decide which state follows.
    /// </summary>
    private void TeleportAroundToLeader()
    {
        entity.Position = EodMap.GetLandPositionByRange(leader.Position, minSideDistance, maxSideDistance);
    }

    /// <summary>
    /// Rolls a new side slot and stores it relative to the leader. This marks the slot fresh so
    /// IsArrivedToLeader will not roll again until the next arrival.
    /// </summary>
    private void GetNewLeaderSidePosition()
    {
        Vector3 position = Vector3.zero;
        position = EodMap.GetLandPositionByRange(leader.Position, minSideDistance, maxSideDistance);

        m_LeaderSide = position - leader.Position;
        m_bLeaderReposMaked = true;
    }

    /// <summary>
    /// Compares the distance to the leader with fCheckLen, or with maxAwayDistance when fCheckLen
    /// is 0. With fCheckLen 3, a leader 4 units away gives true. With 0, that same leader gives
    /// false, because 4 is not greater than 7. This method reads leader without a null check, so
    /// callers test leader first.
    /// </summary>
    private bool IsFarAwayFromLeader(float fCheckLen = 0f)
    {
        float lengthToLeader = Vector3.Distance(leader.Position, entity.Position);
        float fLen = maxAwayDistance;
        if ( fCheckLen != 0f )
        {
            fLen = fCheckLen;
        }
        if (lengthToLeader > fLen)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Straight-line distance from this transform's position to vTarget. Chase uses it for target
    /// loss and Go uses it for arrival at positionGo.
    /// </summary>
    private float GetLentghTargt(Vector3 vTarget)
    {
        Vector3 vMove = vTarget - this.transform.position;

        float fLen = vMove.magnitude;

        return fLen;
    }

    /// <summary>
    /// Copies every row from the main AI table for MainAiIndex into m_lst_pMainAI, with zero
    /// cooldown tick and zero use count. It appends without clearing the list first. The battle
    /// time is stored before the early returns. A null or empty table result returns before
    /// base.InitAiInfo runs.
    /// </summary>
    public override void InitAiInfo(int nGeneralTypeCode, int MainAiIndex, float fBattleTick)
    {
        m_fBattleTime = fBattleTick;
        m_fBattleTick = 0;

        // Main AI Select
        List<MainIndex> vMainAI = EodGameDatascriptManager.Get.MainAITable.GetDataList(MainAiIndex);
        if (vMainAI == null)
            return;

        if (vMainAI.Count <= 0)
            return;

        // 메인 Ai 리스트 Add
        foreach (MainIndex p in vMainAI)
        {
            CMainAI pMain = new CMainAI();
            pMain.m_pMainAIIndex = p;
            pMain.m_fApplyCoolTick = 0;
            pMain.m_nUseCount = 0;
            m_lst_pMainAI.Add(pMain);
        }

        // Resets the rotation index and records how many main AI entries exist, which is the list
        // size after appending.
        m_nMainAiCountIndex = 0;
        m_nMainAiMaxCount = m_lst_pMainAI.Count;

        base.InitAiInfo(nGeneralTypeCode, MainAiIndex, fBattleTick);
    }

    #region AI 방어 유닛의 AI 설계 ( Follow )

    /// <summary>
    /// 대장 방어 유닛에 이동스킬 공격 대상으로 설계
    /// </summary>
    private void AttackCheck()
    {
        // Resets the skill timer and sets the post-attack lockout that Update counts down. For
        // example, an action time of 1.2 with an attack speed ratio of 1.5 gives 0.8 seconds,
        // during which Update skips targeting and movement.
        m_SkillUseTick = 0f;
        skillActionDuration = selectSkill.Data.skillActionTime / selectSkill.attackSpeedRatio;
        entity.RotateToTarget(m_pTarget);
        DoAttackBySkill(false);
    }

    #endregion


    /// <summary>
    /// 상태 체크의 우선 순위는 FollowState->Roaming->Chase->Go 이다.
    /// </summary>
    public bool Upsate_CheckReturnState()
    {
        // -- 우선순위 ETC -- //
        if(entity.cameraenterfocususe)
        {
            // Returning true makes Update leave for this frame, so camera focus freezes all AI
            // decisions.
            return true;
        }
        // -- 우선순위 1 --//
        // 주인몬스터 처리가 필요함. 
        if (entity.IsMySummonFriend && ( entity.IsDead == false ) && EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eClearingEnd )
        {
            // A summoned friend forces Idle and parks the AI in Stop once the stage clear reaches
            // its end. Update returns early from then on.
            if (entity.ActiveState != (int)global::EodEntity.eState.Idle)
            {
                entity.ChangeState(EodEntity.eState.Idle,false);
            }
            state = eState.Stop;    // 방어 모드 중지.
            return true;
        }

        // -- 우선순위 2 --//
        // Status에 의해 FollowLeader, Roaming, Chase, Go 중 하나가 나오면
        // 공포 혹은 혼동 상태 에 의한 예외 처리에 진입하지 않고 빠져나간다.
        if (state != eState.Fear && entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Fear_State) == true )
        {
            state = eState.Fear;
            return false;
        }

        if (state != eState.Confuse && entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Fear_State) == false && entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Confuse_State) == true)
        {
            state = eState.Confuse;
            return false;
        }

        return false;
    }

    /// <summary>
    /// Drops the provoke key once the provoke option has expired. While provoked, it walks toward
    /// the nearest enemy matching that key, passing the nearest teammate to the move call. If that
    /// enemy is missing or dead, it clears the key and returns to Chase. It returns false on every
    /// path, so its effect is only on target, state and movement.
    /// </summary>
    public bool Update_CheckProvokeState()
    {
        if (entity.OjectProvokeKey != 0 && entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Provoke_State) == false)
        {
            entity.OjectProvokeKey = 0;
            entity.AiSelfStatus = EodEntity.eAiSelfStatus.Move;
        }

        if (entity.OjectProvokeKey != 0)
        {
            target = EodEntityManager.Get.GetNearestEnemy(entity, entity.OjectProvokeKey);
            if (target == null || target.IsDead == true)
            {
                entity.OjectProvokeKey = 0;
                target = null;
                state = eState.Chase;
                entity.AiSelfStatus = EodEntity.eAiSelfStatus.Move;
                return false;
            }

            if (entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Provoke_State))
            {
                EodEntity pEodEntityCrashUnit = EodEntityManager.Get.GetNearestMyTeam(entity.ForceType, entity);
                entity.MoveToDestination(target.Position, pEodEntityCrashUnit);
                return false;
            }
        }
        else
        {
            // Without a provoke key, the target chosen by the coroutines is cleared on each Update
            // that reaches this check.
            target = null;
        }

        return false;
    }

    /// <summary>
    /// Runs only in FollowPath. With a leader, it teleports when beyond 11 units, walks to the side
    /// slot when more than 3 units away, and otherwise idles and hands over to Chase. Without a
    /// leader, an enemy within 10 units starts Chase, and no enemy starts Roaming.
    /// </summary>
    public void Update_RoadMove()
    {
        // 우선순위 3
        // 리더자가 있으면 
        if (state == eState.FollowPath)
        {
            if (leader != null)
            {
                // 리더와의 거리가 멀리 떨어지면, 히타임 동안 경직이 진행되어 다시 Follow로 들어오면서 처리하지 못한다.
                if (EnableTeleportToLeader())
                {
                    TeleportAroundToLeader();
                    state = eState.Chase;
                    return;
                }

                if (IsFarAwayFromLeader(3f))
                {
                    // Between 3 and 11 units from the leader, the entity walks to its side slot.
                    // If it is already at the slot, it idles instead, for example when the slot
                    // itself is more than 3 units from the leader.
                    if (IsArrivedToLeader(leader.Position + m_LeaderSide))
                    {
                        entity.Idle();
                    }
                    else
                    {
                        entity.MoveToDestination(leader.Position + m_LeaderSide);
                    }
                    return;
                }
                else
                {
                    entity.Idle();
                    state = eState.Chase;
                    return;
                }
            }
            else
            {
                //스틱맨 대장이 자기 오브젝트 공격하는 문제를 해결하기 위해
                //FollowPath에서부터 가장 가까운 적 찾기
                EodEntity pEnemy = EodEntityManager.Get.GetNearestEnemyCheckLength(entity, 10f);
                // Uses the UnityEngine.Object bool conversion, so a destroyed entity counts as no
                // enemy here.
                if (pEnemy)
                {
                    if( m_bFirstUserSearch == false )
                        m_bFirstUserSearch = true;
                    entity.Idle();
                    state = eState.Chase;
                }
                else
                    state = eState.Roaming;
            }
        }
    }

    // 맵에서 취할수 있는 액션들만 취하면 된다. 정의는 아래와 같다.
    // 이동, idle 소대원의 Follow의 경우 Idle 중 하나만 취하고, 
    // idle 중에는 mainAI Check 타이밍
    // 이동 중에는 mainAI의 Check 타이밍을 일시 정지
    #region Update

    public void Update()
    {
        // In the Transcendence network mode, special-grade monsters are driven here only on the
        // client that does not flag them as a network user. All other monsters run only on the
        // party master. Every other client returns before any AI work.
        if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
        {
            if (entity.MonsterGrade == eMonsterGrade.eMonsterGrade_Special)
            {
                // 클라이언트가 코드 진행하는 변신 몬스터
                if (entity.m_bNetworkUser == true)
                    return;
            }
            else
            {
                // 마스터 클라이언트만 몬스터 AI 코드 실행
                if (EodPartyClientManager.Get.PartyMaster == false)
                    return;
            }
        }

        if (entity.IsDead)
        {
            // Death puts the AI in Stop before the cooldown update, so dead entities never advance
            // their main AI timers.
            state = eState.Stop;
            return;
        }

        // 메인 AI Cool Tick을 갱신.
        if (m_lst_pMainAI != null && m_lst_pMainAI.Count > 0)
        {
            // Cooldowns advance even in the NONE and Stop states, because this runs before the
            // state check below.
            foreach (CMainAI pMainAI in m_lst_pMainAI)
            {
                pMainAI.Update();
            }
        }

        // AI 의 StateMachine을 점검.
        if ( state == eState.NONE || state == eState.Stop )
        {
            return;
        }


        //Follow→Roaming→Chase→Go 순으로 상태 전환되는 케이스들 중에
        //Chase에서 소대장 Follow하는 상태를 막는 부분(거리가 멀면 소대장 쪽으로)
        if (Upsate_CheckReturnState() == true)
        {
            return;
        }

        if (state == eState.Fear)
        {
            FearState();
            return;
        }

        if (state == eState.Confuse)
        {
            ConfuseSate();
            return;
        }



        // 매업데이트 발동시 식별 체크
        if (Update_CheckProvokeState() == true)
            return;

        // 몬스터개개인 전투판단 시기 체크.
        UpdateBattleTick();
        // 액션을 취하고 있는 딜레이상태면..
        // 딜레이 타임이 진행중이면 타겟인식 및 Search 중지.
        if (skillActionDuration >= 0f)
        {
            // The lockout counts down scaled by the entity's time-control speed. At half speed, a
            // 0.8-second lockout lasts 1.6 real seconds. Battle ticks and movement wait until the
            // lockout drops below zero.
            skillActionDuration -= global::UnityEngine.Time.deltaTime * entity.GetCombateAblility().TimeCtrlSpeed;
            return;
        }


        if (IsBattleTick())
        {
            // When a rank AI condition holds, the chosen main AI's applyAi picks the skill, and an
            // attack starts only if a skill was selected. Either way, this frame ends here.
            if (Check_RankAiCondition() == true)
            {
                // RankAi가 사용가능한 상태이면... 이 AI에서 타갯팅을 하고 이펙트를 가진 슬롯 을 결정함.
                CMainAI pApplyAi = m_pPlayMainAi;
                Check_ApplyAi(pApplyAi.m_pMainAIIndex.applyAi);
                if(selectSkill != null)
                {
                    AttackCheck();
                }
                return;
            }
            else
            {
                Update_RoadMove();
            }
        }
        else
        {
            // Off the battle tick, Roaming is handled by RoamingState, and the rest of this branch
            // is skipped.
            if (state == eState.Roaming)
            {
                RoamingState();
                return;
            }

            m_fTeleportTick += global::UnityEngine.Time.deltaTime;
            // The teleport check runs only every m_fServantTeleportTime seconds, and only with a
            // leader. A teleport resets to Idle and Chase.
            if (m_fTeleportTick >= m_fServantTeleportTime && leader != null)
            {
                m_fTeleportTick = 0f;
                if (EnableTeleportToLeader())
                {
                    TeleportAroundToLeader();
                    entity.Idle();
                    state = eState.Chase;
                    return;
                }
            }

            // Moves toward a living m_pTarget within the base move range, idling when that move
            // call returns false. With no live target and the Move self-status, it moves with a
            // 2-unit range and no target.
            if (m_pTarget != null && m_pTarget.IsDead == false)
            {
                if (MoveNearTarget(m_fBaseMoveRange, m_pTarget) == false)
                {
                    entity.Idle();
                }
            }
            else if (entity.AiSelfStatus == EodEntity.eAiSelfStatus.Move)
            {
                MoveNearTarget(2f, null);
            }
        }
    }
    #endregion

    /// <summary>
    /// 타겟 몬스터가 좌, 우 라틴으로 이동.
    /// </summary>
    private IEnumerator FollowLeader()
    {
        // A summoned friend at stage-clear end is set to Idle for one frame, then the loop below
        // still runs.
        if ( entity.IsMySummonFriend && EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eClearingEnd )
        {
            if (entity.ActiveState != (int)global::EodEntity.eState.Idle)
            {
                entity.ChangeState(EodEntity.eState.Idle, false);
            }
            yield return null;
        }

        while (state == eState.FollowLeader)
        {
            if (entity.cameraenterfocususe)
            {
                yield return null;
                continue;
            }
            // 순간이동의 경우 최대거리 참조존.
            if (EnableTeleportToLeader())
            {
                TeleportAroundToLeader();
                // 이동 딜레이 타임...
                yield return new WaitForSeconds(0.2f);
                continue;
            }

            // 목표 대장한테 붙어있으면서 주임 타겟을 식별 함.
            if (IsArrivedToLeader(leader.Position + m_LeaderSide))
            {
                // An expired provoke option clears the key, so the search falls back to the
                // nearest enemy in general.
                if (entity.OjectProvokeKey != 0 && entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Provoke_State) == false )
                {
                    entity.OjectProvokeKey = 0;
                }

                target = EodEntityManager.Get.GetNearestEnemy(entity, entity.OjectProvokeKey);

                // FSM 변경 우선
                if (target != null)
                {
                    state = eState.Chase;
                    yield return new WaitForSeconds(0.1f);
                    continue;
                }
                else
                {
                    entity.Idle();
                }
            }
            else
                entity.MoveToDestination(leader.Position + m_LeaderSide);

            yield return null;
        }
    }

    /// <summary>
    /// Wanders while no enemy is found. It returns to FollowLeader when the leader is more than 3
    /// units away, teleports past 11 units, and switches to Chase on finding a target.
    /// </summary>
    private IEnumerator Roaming()
    {
        if (entity.IsDead == false && entity.IsMySummonFriend && EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eClearingEnd)
        {
            if (entity.ActiveState != (int)global::EodEntity.eState.Idle)
            {
                entity.ChangeState(EodEntity.eState.Idle, false);
            }
            yield return null;
        }

        while (state == eState.Roaming)
        {
            if (entity.cameraenterfocususe)
            {
                yield return null;
                continue;
            }
            // 리더가 멀어져 있으면 follow로 전환 및 이동 metric
            if (leader != null && IsFarAwayFromLeader(3f))
            {
                state = eState.FollowLeader;
                break;
            }

            // 순간이동의 경우 최대거리 참조존.
            if (EnableTeleportToLeader())
            {
                TeleportAroundToLeader();
                // 이동 딜레이 타임...
                yield return new WaitForSeconds(0.2f);
                continue;
            }

            if (entity.OjectProvokeKey != 0 && entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Provoke_State) == false)
            {
                entity.OjectProvokeKey = 0;
            }

            // The search radius depends on the game mode chosen in Start. The provoke key is
            // passed as the search key.
            if (useEnemyCheckRange)
            {
                target = EodEntityManager.Get.GetNearestEnemyCheckLength(entity, maxEnemyCheckLength, entity.OjectProvokeKey);
            }
            else
            {
                target = EodEntityManager.Get.GetNearestEnemy(entity, entity.OjectProvokeKey);
            }

            // 적을 포착할 수 있다.
            if (target != null)
            {
                state = eState.Chase;
                yield return new WaitForSeconds(0.2f);
                continue;
            }

            // Each wander step lasts 0.5 to 1 second. With randValue uniform in [0, 1], values of
            // 0.7 and above idle, so about 30 percent of steps stand still and about 70 percent
            // walk in a random flat direction.
            float duration = Random.Range(0.5f, 1.0f);
            float randValue = Random.Range(0.0f, 1.0f);

            bool isIdle = (randValue >= 0.7f);
            if (isIdle)
            {
                entity.Idle();
            }
            else
            {
                // The random direction is flattened to the ground plane and renormalized, so
                // vertical motion never reaches Move.
                Vector3 randDirection = Random.onUnitSphere;
                randDirection.y = 0.0f;
                randDirection.Normalize();

                entity.Direction = randDirection;
                entity.Move();
            }

            yield return new WaitForSeconds(duration);
        }
    }

    /// <summary>
    /// 몬스터 공포상태 
    /// </summary>
    private IEnumerator Fear()
    {
         if (entity.IsDead == false && entity.IsMySummonFriend && EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eClearingEnd)
        {
            if (entity.ActiveState != (int)global::EodEntity.eState.Idle)
            {
                entity.ChangeState(EodEntity.eState.Idle, false);
            }
            yield return null;
        }

        while (state == eState.Fear)
        {
             if (entity.cameraenterfocususe)
            {
                yield return null;
                continue;
            }
            if (entity.ObjectFearKey != 0 && entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Fear_State) == false)
            {
                entity.ObjectFearKey = 0;
            }


            if (useEnemyCheckRange)
            {
                target = EodEntityManager.Get.GetNearestEnemyCheckLength(entity, maxEnemyCheckLength, entity.ObjectFearKey);
            }
            else
            {
                target = EodEntityManager.Get.GetNearestEnemy(entity, entity.ObjectFearKey);
            }

            if (entity.ObjectFearKey == 0)
            {
                state = eState.Chase;
                break;
            }

            float duration = Random.Range(0.2f, 0.5f);
            if (target == null || target.IsDead)
            {
                entity.Idle();
            }
            else
            {
                Vector3 fromPos = entity.Position;
                Vector3 targetPos = target.Position;

                // The direction points from the target toward the entity. With the entity at the
                // origin and a target at (3, 0, 4), the entity runs along (-0.6, 0, -0.8).
                Vector3 randDirection = fromPos - targetPos;
                randDirection.y = 0.0f;
                randDirection.Normalize();

                entity.Direction = randDirection;
                entity.Move();
            }
            yield return new WaitForSeconds(duration);
        }
    }


    /// <summary>
    /// 몬스터 혼란 상태
    /// </summary>
    private IEnumerator Confuse()
    {
        if (entity.IsDead == false && entity.IsMySummonFriend && EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eClearingEnd)
        {
            if (entity.ActiveState != (int)global::EodEntity.eState.Idle)
            {
                entity.ChangeState(EodEntity.eState.Idle, false);
            }

            yield return null;
        }

        while (state == eState.Confuse)
        {
             if (entity.cameraenterfocususe)
            {
                yield return null;
                continue;
            }
            if (entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Confuse_State) == false)
            {
                state = eState.Chase;
                break;
            }

            float duration = Random.Range(0.5f, 1.0f);
            float randValue = Random.Range(0.0f, 1.0f);

            bool isIdle = (randValue >= 0.7f);
            if (isIdle)
            {
                entity.Idle();
            }
            else
            {
                Vector3 randDirection = Random.onUnitSphere;
                randDirection.y = 0.0f;
                randDirection.Normalize();

                entity.Direction = randDirection;
                entity.Move();
            }

            yield return new WaitForSeconds(duration);
        }
    }


    /// <summary>
    /// Always 몬스터 Chase 상태 
    /// </summary>
    private IEnumerator Chase()
    {
        if (entity.IsDead == false && entity.IsMySummonFriend && EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eClearingEnd)
        {
            if (entity.ActiveState != (int)global::EodEntity.eState.Idle)
            {
                entity.ChangeState(EodEntity.eState.Idle, false);
            }
            yield return null;
        }

        while (state == eState.Chase)
        {
            if (entity.cameraenterfocususe)
            {
                yield return null;
                continue;
            }
            // 주 대상 설정
            if (entity.OjectProvokeKey != 0 && entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Provoke_State) == false)
            {
                entity.OjectProvokeKey = 0;
            }

            if (useEnemyCheckRange)
            {
                target = EodEntityManager.Get.GetNearestEnemyCheckLength(entity, maxEnemyCheckLength, entity.OjectProvokeKey);
            }
            else
            {
                target = EodEntityManager.Get.GetNearestEnemy(entity, entity.OjectProvokeKey);
            }

            // Only range-limited search can lose a target to distance. An unlimited search goes
            // straight to Roaming when nothing is found.
            if (useEnemyCheckRange)
            {
                // target 이 널이면 로밍 fsm 으로 전환
                if (target == null || target.IsDead)
                {
                    target = null;
                    state = eState.Roaming;
                    break;
                }

                // -- 주위 적과 거리 계산하여  너무 멀리 떨어지면 go의 fsm으로 전환함.
                if (target != null && GetLentghTargt(target.transform.position) >= maxEnemyLostLength)
                {
                    // 적타겟을 잃음.
                    target = null;
                    state = eState.Go;
                    break;
                }
            }
            else
            {
                 if (target == null || target.IsDead)
                {
                    target = null;
                    state = eState.Roaming;
                    break;
                }
            }

            // The teleport is checked before the leash, so an entity beyond 11 units is moved next
            // to the leader instead of switching to FollowLeader.
            if (leader != null && EnableTeleportToLeader())
            {
                TeleportAroundToLeader();

                yield return null;
                continue;
            }

            // 내 주인과 멀리 떨어지면 follow로 전환 및 이동 metric
            if (leader != null && IsFarAwayFromLeader(0f))
            {
                state = eState.FollowLeader;
                break;
            }

            FindUsableSkill();

            bool skillExist = (selectSkill != null);
            // With no usable skill, the entity keeps facing the target and retries on the next
            // frame without moving.
            if (skillExist == false)
            {
                if (entity.ActiveState != (int)global::EodEntity.eState.Die)
                {
                    entity.RotateToTarget(target);
                }
                yield return null;
                continue;
            }

            // 타겟 몬스터가 자신의 사정거리에 들어있으면 공격 상태로 전환.
            bool bAttackState = true;
            // A provoked entity skips the silence, fear and confuse checks below. It either closes
            // the distance or falls through to attack.
            if (entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Provoke_State))
            {
                // 타겟 몬스터가 자신의 사정거리에 들어있지 않으면 이동상테로 재 전환 시킨다.

                // << 도발 상태 처리
                if (IsTargetInRange() == false)
                {
                    bAttackState = false;
                    EodEntity pEodEntityCrashUnit = EodEntityManager.Get.GetNearestMyTeam(entity.ForceType, entity);
                    entity.MoveToDestination(target.Position, pEodEntityCrashUnit);

                    yield return new WaitForSeconds(0.1f);
                    continue;
                }
            }
            else
            {
                // << 다른 몬스터의 행동 불능 케이스 일때...
                if (entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Silence_State))
                {
                    if (IsTargetInRange() == false)
                    {
                        bAttackState = false;
                        EodEntity pEodEntityCrashUnit = EodEntityManager.Get.GetNearestMyTeam(entity.ForceType, entity);
                        entity.MoveToDestination(target.Position, pEodEntityCrashUnit);

                        yield return new WaitForSeconds(0.1f);
                        continue;
                    }
                    else
                    {
                        bAttackState = false;
                        entity.Idle();

                        yield return new WaitForSeconds(0.1f);
                        continue;
                    }
                }

                if (entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Fear_State))
                {
                    bAttackState = false;
                    target = null;
                    state = eState.Fear;
                    break; // while
                }

                if (entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Confuse_State))
                {
                    bAttackState = false;
                    target = null;
                    state = eState.Confuse;
                    break; // while
                }

                // 일반 행동 케이스
                if (IsTargetInRange() == false)
                {
                    bAttackState = false;
                    EodEntity pEodEntityCrashUnit = EodEntityManager.Get.GetNearestMyTeam(entity.ForceType, entity);
                    entity.MoveToDestination(target.Position, pEodEntityCrashUnit);

                    yield return new WaitForSeconds(0.1f);
                    continue;
                }
            }

            if (bAttackState == false)
            {
                yield return null;
                continue;
            }

            if (entity.ActiveState != (int)global::EodEntity.eState.Die)
            {
                entity.RotateToTarget(target);
            }

            // After an attack, the coroutine sleeps for skillActionDuration. That is the same
            // value Update counts down, so both loops hold still for the skill's action time.
            if (entity.CanAttack)
            {
                DoAttackBySkill(false);
                yield return new WaitForSeconds(skillActionDuration);
                continue;
            }
            yield return null;
        }
    }

    // 조건** 특정 타겟이 원거리에 떨어지면
    private IEnumerator Go()
    {
        if (entity.IsMySummonFriend && EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eClearingEnd)
        {
            if (entity.ActiveState != (int)global::EodEntity.eState.Idle)
            {
                entity.ChangeState(EodEntity.eState.Idle, false);
            }
            yield return null;
        }

        while (state == eState.Go)
        {
            // GO-State에 진입하는 경우를 찾아보면.
            // 1. 몬스터의 추적력을 벗어난 경우 replace...
            if (!useGo)
            {
                useGo = true;
                entity.MoveToDestination(positionGo);
            }
            else if (GetLentghTargt(positionGo) <= 0.5f)
            {
                useGo = false;
                entity.Idle();
                state = eState.Roaming;
                break;
            }
            yield return null;
        }
    }
}
