/*
 * Runs the AI of a party member or an auto-playing player entity as a state machine driven by
 * Update. Outside events feed the state. UseAI turns auto mode on or off, InputChanged hands
 * control to the player while input is held and auto mode is off, and OnDie chooses between
 * waiting to revive and stopping. Each frame, Update passes through global checks (tutorial pause,
 * stage clearing, revive, death, fear, confuse, provoke, skill lock) and then, on battle ticks,
 * decides between a main-AI skill, a normal attack or moving. Movement follows a path in world
 * boss modes; otherwise the entity keeps to an offset beside the leader and teleports when the gap
 * grows too large.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Client.Entity;
using PelveBex;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodEntityFriendPlayerAIComponent : EodEntityBaseAIComponent
{
    /// <summary>
    /// Write-only. Start reads it to place the entity beside the leader and begin in FollowPath, so
    /// it has to be set before Start runs. Without a leader, FollowPath looks for enemies or roams
    /// instead.
    /// </summary>
    public EodEntity Leader
    {
        set { this.leader = value; }
    } // 리더를 세팅


    /// <summary>
    /// FollowPath calls IsFarAwayFromLeader with 3, so this 7 applies only when that method is
    /// called with 0. Teleport happens only beyond 11, so gaps between 3 and 11 are walked.
    /// </summary>
    private float maxAwayDistance = 7.0f; // 리더로부터 떨어질 수 있는 최대거리
    private float teleportDistance = 11f; // 이거리 이상 떨어지면 텔레포트 시킨다. 
    private float minSideDistance = 1.2f;  // 리더 옆 위치를 새로 잡을때 리더의 최소간격
    private float maxSideDistance = 2f; //  리더 옆 위치를 새로 잡을때 리더의 최대간격
    private float acceptedDistance = 1.0f; // 대상의 위치로 존재할 수 있는 허용거리

    private float maxEnemyCheckLength = 16.0f; // 전투상태에 들어가는 최대거리 
    private float maxEnemyLostLength = 20.0f; // 전투상태에서 타겟을 잃는 최대 거리

    private Vector3 positionGo = Vector3.zero;

    /// <summary>
    /// This is an offset from the leader, not a world position, so the follow target
    /// leader.Position + m_LeaderSide moves with the leader.
    /// </summary>
    private Vector3 m_LeaderSide = Vector3.zero;


    private bool useEnemyCheckRange = false; // 자동사냥사용 여부 
    private bool useGo = false;

    protected override void Awake()
    {
        base.Awake();

        this.state = eState.None;
        this.eventManager.Register<InputChanged>(this.OnInputChanged);
    }

    void Start()
    {
        // Marks the player's own entity. Attacks for it are withheld while the player is moving by
        // input, and move input is re-enabled around its attacks.
        if (entity == EodSceneManager.Get.CurrentScene.GetMyEntity())
        {
            m_bMyEntity = true;
        }

        if (this.leader != null)
        {
            m_fServantTeleportTime = 0.5f;
            m_fTeleportTick = 0.0f;
            this.state = eState.FollowPath;
            // Places the entity on a land point picked by EodMap within the side-distance range
            // around the leader. It remembers the offset so later follow targets keep the same
            // relative spot.
            this.transform.position = EodMap.GetLandPositionByRange(this.leader.Position, minSideDistance, maxSideDistance);

            m_LeaderSide = this.transform.position - this.leader.Position;
            m_bLeaderReposMaked = true;
        }

        positionGo = this.transform.position;
    }

    protected override void OnDestroy()
    {
        this.eventManager.Unregister<InputChanged>(this.OnInputChanged);

        base.OnDestroy();
    }

    /// <summary>
    /// Any assignment restarts the 1 s return timer. While the flag is true, Update runs only
    /// UpdateMonsterGroupKillTutorial.
    /// </summary>
    public bool MonsterGroupKillState
    {
        set
        {
            m_fReturnTime = 1.0f;
            m_fReturnTick = 0.0f;
            m_bGroupMonsterKillTutorialStopState = value;
        }
    }

    public void OnPause(bool bPause)
    {
        // Only pausing is handled; passing false leaves Time.timeScale untouched.
        if (bPause == true)
        {
            Time.timeScale = 0.0f;
        }
        else
        {
        }
    }

    protected override void OnDie()
    {
        // Revival waits in ReviveReady for the own entity in Sanctuary mode and for networked
        // players in the two multiplayer modes. Every other entity goes to Stop and its coroutines
        // end.
        if (EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.SelectedCharacter_Sanctuary
            && entity == EodSceneManager.Get.CurrentScene.GetMyEntity())
        {
            state = eState.ReviveReady;
        }
        else
        {
            //멀티모드에서만 이동
            if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence
                || EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode)
            {
                if (entity.m_bNetworkUser == true && entity.ClassKind == EClassKind.Player)
                {
                    state = eState.ReviveReady;
                }
                else
                {
                    StopAllCoroutines();

                    this.state = eState.Stop;
                }
            }else
            {
                StopAllCoroutines();

                this.state = eState.Stop;
            }
        }
    }

    /// <summary>
    /// 자동전투
    /// </summary>
    /// <param name="entityEvent"></param>
    protected override void OnUseAI(UseAI entityEvent)
    {
        m_bAutomode = entityEvent.flag;

        // Auto states 0 and 1 keep auto skills off; any other value turns them on.
        if (entityEvent.m_nAutoState == 0 || entityEvent.m_nAutoState == 1)
        {
            m_bAutoSkillUse = false;
        } else { //자동사냥
            m_bAutoSkillUse = true;
        }


        if (!m_bAutomode)
        {
            this.state = eState.None;
        }
        else
        {
            this.state = eState.Chase;

            // Stop makes Update return early, so the entity stays still until something else sets
            // the state, such as InvokeAIStart.
            if (true == entityEvent.m_bInGameStartingCheck)
            {
                this.state = eState.Stop; // 인게임 스타트 연출이 끝나기 전까지는 자동전투 상태를 막습니다.
            }
        }
    }

    //추가된 자동이동
    public void StartUseAI(bool flag)
    {
        // The flag is ignored. The call always schedules InvokeAIStart 1.5 s later by method name,
        // so renaming that method breaks this without a compile error.
        base.Invoke("InvokeAIStart", 1.5f);
    }
   
    void InvokeAIStart()
    {
        this.state = eState.Chase;
    }

    /// <summary>
    /// While any input is held and auto mode is off, the state goes to None and Update skips all
    /// AI. Releasing input in auto mode resumes FollowPath unless the entity is already following
    /// or chasing.
    /// </summary>
    private void OnInputChanged(InputChanged entityEvent)
    {
        if (entityEvent.hasAnyInput)
        {
            //자동전투시에는 터치로 모드전환을 하지 못하게해준다.
            if (m_bAutomode == true)
            {
                return;
            }

            //자동사냥이 아닐시는 키입력스테이트에서 계속 대기합니다
            this.state = eState.None;

        }
        else if(m_bAutomode)
        {
            if(this.state != eState.FollowPath && this.state != eState.Chase)
                this.state = eState.FollowPath;
        }
    }

    public override void InitAiInfo(int nGeneralTypeCode, int MainAiIndex, float fBattleTick)
    {
        m_fBattleTime = fBattleTick;
        m_fBattleTick = 0.0f;

        // When the table has no list for the index, this returns before base.InitAiInfo runs.
        List<MainAI.MainIndex> mainlist = EodGameDatascriptManager.Get.MainAITable.GetDataList(MainAiIndex);
        if(mainlist == null)
        {
            return;
        }

        // Each table entry becomes a CMainAI with a zero cooldown tick and use count. This method
        // appends to m_lst_pMainAI and does not clear it.
        foreach(MainAI.MainIndex pMain in mainlist)
        {
            CMainAI pMainAi = new CMainAI();
            pMainAi.m_pMainAIIndex = pMain;
            pMainAi.m_fApplyCoolTick = 0.0f;
            pMainAi.m_nUseCount = 0;
            m_lst_pMainAI.Add(pMainAi);
        }


        m_nMainAiCountIndex = 0;
        m_nMainAiMaxCount = m_lst_pMainAI.Count;

        base.InitAiInfo(nGeneralTypeCode, MainAiIndex, fBattleTick);
    }

    #region  Sanctuary Action AI

    private void AttackCheck()
    {
        if (m_bMyEntity)
        {
            EodInputManager.Get.EnableMoveInput = true;
        }
        m_SkillUseTick = 0.0f;
        // Locks out new decisions for the skill's action time divided by the attack speed ratio.
        // For example, 1.2 s at ratio 1.5 gives 0.8 s, which Update counts down before deciding
        // again. selectSkill must be set before this is called.
        this.skillActionDuration = this.selectSkill.Data.skillActionTime / this.selectSkill.attackSpeedRatio;

        this.entity.RotateToTarget(m_pTarget);

        DoAttackBySkill(m_bMyEntity);
        if (m_bMyEntity)
        {
            EodInputManager.Get.EnableMoveInput = true;
        }
    }

    #endregion




    /// <summary>
    /// Returns true only when the entity is in camera focus or the stage is cleared; in the cleared
    /// case the entity is force-killed and reset to None. Fear wins over Confuse, since Confuse is
    /// entered only while the Fear option is absent. Switching into either state returns false, so
    /// Update runs the Fear or Confuse handler in the same frame.
    /// </summary>
    public bool Upsate_CheckReturnState()
    {
        if (entity.cameraenterfocususe == true)
            return true;

        if (EodSceneManager.Get.CurrentScene.eStageClearState == global::eStageClearState.eCleared)
        {
            EodEntityManager.Get.ForceDie(entity);
            target = null;
            state = eState.None;
            return true;
        }

        if (this.state != eState.Fear)
        {
            if (entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Fear_State))
            {
                this.state = eState.Fear;
                return false;
            }
        }

        if (this.state != eState.Confuse
            && entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Fear_State) == false)
        {
            if (entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Confuse_State))
            {
                this.state = eState.Confuse;
                return false;
            }
        }

        return false;
    }

    public bool Update_CheckProvokeState()
    {
        // A provoke key left over after the Provoke option has ended is cleared, and the entity
        // goes back to moving.
        if (entity.OjectProvokeKey != 0
            && entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Provoke_State) == false)
        {
            entity.OjectProvokeKey = 0;
            entity.AiSelfStatus = EodEntity.eAiSelfStatus.Move;
        }

        if (entity.OjectProvokeKey != 0)
        {
            // While provoked, the target is the nearest enemy matching the key. If none is found
            // or it is dead, the provocation is dropped and the state goes to Chase. Every path in
            // this method returns false.
            target = EodEntityManager.Get.GetNearestEnemy(entity, entity.OjectProvokeKey);
            if (ReferenceEquals(target, null) == true || target.IsDead == true)
            {
                entity.OjectProvokeKey = 0;
                target = null;
                state = eState.Chase;
                entity.AiSelfStatus = EodEntity.eAiSelfStatus.Move;
                return false;
            }

            if(entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Provoke_State) == true)
            {
                entity.MoveToDestination(target.Position, null, true);
                return false;
            }

        }
        else
        {
            target = null;
        }

        return false;
    }

    public void Update_RoadMove()
    {
        if (entity.IsDead == true)
            return;

        // World boss modes advance along EodPathManager nodes. When MoveNearTarget returns false,
        // the entity walks to the path destination, except when the nearest enemy is already
        // within normal-skill range; then it stays in place.
        if (EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.WorldBossMode
            || EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.GuildWorldBossMode)
        {
            if (state == eState.FollowPath)
            {
                EodPathManager.Get.CheckPathNode(entity);

                if (EodPathManager.Get.IsPathEnd ==false)
                {
                    if (MoveNearTarget(m_fBaseMoveRange, null) == false) // 위치이동하래믄 일반공격하고
                    {
                        EodEntity pTarget = EodEntityManager.Get.GetNearestEnemy(entity, entity.OjectProvokeKey);
                        if (ReferenceEquals(pTarget, null) == false) //일반공격사정거리내애있으면 얼쩡
                        {
                            if (IsNormalSkillRangeEnemy(pTarget) == false)
                            {
                                Vector3 vFollow = EodPathManager.Get.Destination;
                                entity.MoveToDestination(vFollow, null, true);
                            }
                            else // 도도하게 제자리공방만
                            {
                            }
                        }
                        else // 없으면 마지막 웨이포인트로
                        {
                            Vector3 vFollow = EodPathManager.Get.Destination;
                            entity.MoveToDestination(vFollow, null, true);
                        }
                    }
                }
                else
                {
                    // At the path end, a false result from MoveNearTarget leaves the entity idle,
                    // with AiSelfStatus set back to Move.
                    if (MoveNearTarget(0.0f, null) == false)
                    {
                        entity.Idle();
                        this.entity.AiSelfStatus = EodEntity.eAiSelfStatus.Move;
                    }
                }
            }
        }
        else if (state == eState.FollowPath)
        {
            // With a leader: beyond 11 units it teleports beside the leader and chases; beyond 3
            // it walks to the side spot until within 1; otherwise it idles and chases. For
            // example, at 5 units it walks, and at 12 it teleports.
            if (ReferenceEquals(leader, null) == false)
            {
                if (this.EnableTeleportToLeader()) // 리더간의 플레이어간의 길이가 너무 길어서 자동텔레포트
                {
                    this.TeleportAroundToLeader();
                    this.state = eState.Chase;
                    return;
                }

                if (this.IsFarAwayFromLeader(3.0f)) // 리더로부터 떨어진 위치면  추종상태
                {
                    if (this.IsArrivedToLeader(leader.Position + m_LeaderSide) == true)
                    {
                        entity.Idle();
                        return;
                    }

                    entity.MoveToDestination(leader.Position + m_LeaderSide, null, true);
                }
                else
                {
                    entity.Idle();
                    this.state = eState.Chase;
                }
            }
            else
            {
                // Without a leader, an enemy within 10 units starts Chase; otherwise the entity
                // roams.
                EodEntity enemy = EodEntityManager.Get.GetNearestEnemyCheckLength(entity, 10.0f);
                if (enemy)
                {
                    if (!m_bFirstUserSearch)
                        m_bFirstUserSearch = true;

                    entity.Idle();
                    this.state = eState.Chase;
                }
                else
                {
                    this.state = eState.Roaming;
                }
            }
        }
        else
        {
        }
    }

    private void UpdateMonsterGroupKillTutorial()
    {
        // Time.deltaTime is zero while Time.timeScale is 0, so this countdown runs only while time
        // flows. When it ends, it re-enables the auto button, ends the tutorial and freezes both
        // time and entities.
        m_fReturnTick += Time.deltaTime;
        if (m_fReturnTick >= m_fReturnTime)
        {
            m_bGroupMonsterKillTutorialStopState = false;
            m_fReturnTick = 0.0f;

            EodSceneManager.Get.AutoButtonUseState = true; // 리턴타임종료되면 자동버튼을 다시 사용가능상태로 전환


            EodTutorialManager.Get.EndInGameTutorial();
            Time.timeScale = 0.0f;
            EodEntityManager.Get.PauseState = true;
        }
    }
    /// <summary>
    /// Checks run in a fixed order, and each can end the frame: dash timer, tutorial pause, main-AI
    /// entry updates (these run even in None and Stop), None/Stop, stage clearing, revive wait,
    /// death, fear/confuse, provoke, battle tick, skill lock, and then the per-mode decision.
    /// </summary>
    public void Update()
    {
        // The dash flag clears itself 1 s after being set.
        if (true == m_bUseDash)
        {
            m_fUserDashTick += Time.deltaTime;
            if (m_fUserDashTick >= 1.0f)
            {
                m_bUseDash = false;
                m_fUserDashTick = 0.0f;
            }
        }

        if (m_bGroupMonsterKillTutorialStopState == true)
        {
            UpdateMonsterGroupKillTutorial();
            return;
        }

        if (m_lst_pMainAI != null && m_lst_pMainAI.Count > 0)
        {
            foreach (CMainAI pIndex in m_lst_pMainAI)
            {
                pIndex.Update();
            }
        }

        if (this.state == eState.None || this.state == eState.Stop)
        {
            return;
        }


        if (EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eTranScendentClearing)
        {
            if (entity.m_eState != EodEntity.eState.Idle)
                entity.ChangeState(EodEntity.eState.Idle, false);

            return;
        }

        if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence )
        {
            if (EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eClearing || EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eClearingEnd ||
                EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eCleared)
            {
                state = eState.Stop;
                return;
            }
        }


        if (state == eState.ReviveReady)
        {
            // The entity keeps waiting while ActiveState is 7; any other value resumes chasing.
            if (entity.ActiveState != 7)
            {
                state = eState.Chase;
                entity.AiSelfStatus = EodEntity.eAiSelfStatus.Move;
            }
            else
            {
                return;
            }
        }


        if (true == entity.IsDead)
        {
            this.state = eState.Stop;
            return;
        }

        if (Upsate_CheckReturnState() == true)
            return;

        if (this.state == eState.Fear)
        {
            FearState();
            return;
        }

        if (this.state == eState.Confuse)
        {
            ConfuseSate();
            return;
        }

        if (Update_CheckProvokeState() == true)
        {
            return;
        }

        UpdateBattleTick();
        
        // No new decision is made while a skill action runs. TimeCtrlSpeed scales the countdown,
        // and decisions resume once it drops below zero.
        if (this.skillActionDuration >= 0.0f)
        {
            this.skillActionDuration -= Time.deltaTime * entity.GetCombateAblility().TimeCtrlSpeed;
            return;
        }


        if (EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.WorldBossMode
            || EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.GuildWorldBossMode)
        {
            if (IsBattleTick() == true)
            {
                // On a battle tick, the main-AI rank condition decides first. If it fails, a
                // normal attack is tried, and path movement runs only when no attack was
                // performed. The own entity attacks only when it is not moving by input; otherwise
                // the chosen skill is dropped.
                if (Check_RankAiCondition() == true)
                {
                    Check_ApplyAi(m_pPlayMainAi.m_pMainAIIndex.applyAi);
                    if (selectSkill != null)
                    {
                        if (m_bMyEntity == true)
                        {
                            if (EodInputManager.Get.InputMoving == false)
                                AttackCheck();
                            else
                                selectSkill = null;
                        }
                        else
                        {
                            AttackCheck();
                        }
                    }
                }
                else
                {
                    //일반공격
                    if (GetNormalSkill() == false)
                    {
                        Update_RoadMove();
                    }
                }
            }
            else
            {
                // Between ticks, the entity approaches a living target and idles when
                // MoveNearTarget returns false; with no target and Move status, it moves near with
                // a range of 2.
                if (ReferenceEquals(m_pTarget, null) == false && false == m_pTarget.IsDead)
                {
                    if (MoveNearTarget(m_fBaseMoveRange, m_pTarget) == false) // 위치이동하래믄
                    {
                        entity.ChangeState(EodEntity.eState.Idle, true);
                        this.entity.AiSelfStatus = EodEntity.eAiSelfStatus.Move;
                    }
                }
                else if (this.entity.AiSelfStatus == EodEntity.eAiSelfStatus.Move)
                {
                    //목표 캐릭으로 깔짝깔짝 걷기
                    MoveNearTarget(2.0f, null);
                }
            }
        }
        else
        {

            if (IsBattleTick() == true)
            {
                
                if (Check_RankAiCondition() == true)  // 여기서 자동스킬을 사용할까나를 검색한다.
                {
                    Check_ApplyAi(m_pPlayMainAi.m_pMainAIIndex.applyAi);
                    if (selectSkill != null)
                    {
                        AttackCheck();
                    }
                }
                else
                {
                    Update_RoadMove();
                }
            }
            else
            {
                if (state == eState.Roaming)
                    RoamingState();
                else
                {
                    // The teleport distance is checked at most once every m_fServantTeleportTime
                    // (0.5 s), not every frame.
                    m_fTeleportTick += Time.deltaTime;
                    if (m_fTeleportTick >= m_fServantTeleportTime && ReferenceEquals(leader, null) == false) // 리더간의 플레이어간의 길이가 너무 길어서 자동텔레포트
                    {
                        m_fTeleportTick = 0.0f;
                        if (this.EnableTeleportToLeader())
                        {
                            this.TeleportAroundToLeader();
                            entity.Idle();
                            this.state = eState.Chase;
                            return;
                        }
                    }

                    if (ReferenceEquals(m_pTarget, null) == false && false == m_pTarget.IsDead)
                    {
                        if (MoveNearTarget(m_fBaseMoveRange, m_pTarget) == false) // 위치이동하래믄
                        {
                            entity.Idle();
                        }
                    }
                    else if (this.entity.AiSelfStatus == EodEntity.eAiSelfStatus.Move)
                    {
                        //목표 캐릭으로 깔짝깔짝 걷기
                        MoveNearTarget(2.0f, null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Asks the entity, through a FindUsableBaseSkill event, for a usable base skill and aims at
    /// the nearest enemy. Returns true only when AttackCheck was called. Being out of range,
    /// lacking stamina or, for the own entity, moving by input all give false.
    /// </summary>
    bool GetNormalSkill()
    {
        selectSkill = null;
        bool isAttackPerform = false;

        FindUsableBaseSkill evt = FindUsableBaseSkill.Create();
        entity.SendEvent(evt);

        selectSkill = evt.usableSkill;

        if (selectSkill == null)
        {
            return false;
        }

        m_pTarget = EodEntityManager.Get.GetNearestEnemy(this.entity);

        bool isInRange = this.IsTargetInRangeIn(m_pTarget);
        bool hasStamina = this.IsUsableStamina(selectSkill);

        if (isInRange == false || hasStamina == false)
        {
            return false;
        }

        if (selectSkill != null)
        {
            if (m_bMyEntity == true)
            {
                if (EodInputManager.Get.InputMoving == false)
                {
                    isAttackPerform = true;
                    AttackCheck();
                }
                else
                    selectSkill = null;
            }
            else
            {
                isAttackPerform = true;
                AttackCheck();
            }
        }

        return isAttackPerform;
    }

    bool IsArrivedToLeader(Vector3 sidePosition) // 리더의 옆쪽 캐릭터가 리더옆에 제대로 도착했는지?
    {
        // Arriving within 1 unit clears m_bLeaderReposMaked. The next time the entity falls
        // behind, a fresh side offset is rolled once and then kept until it arrives again.
        float len = Vector3.Distance(sidePosition, entity.Position);
        if (len <= acceptedDistance)
        {
            m_bLeaderReposMaked = false;
            return true;
        }

        if (m_bLeaderReposMaked == false)
        {
            GetNewLeaderSidePosition(); // 리더의 옆위치가 아직 만들어지지 않았다면 생성해준다.
        }

        return false;
    }

    bool EnableTeleportToLeader() // 리더로부터 텔레포트를 시킬정도로 멀리 떨어졌나?
    {
        if (ReferenceEquals(leader, null) == true)
        {
            return false;
        }

        // The comparison is strictly greater than 11, so at exactly 11 there is no teleport.
        float len = Vector3.Distance(entity.Position, leader.Position);
        if (len > teleportDistance)
        {
            return true;
        }

        return false;
    }

    void TeleportAroundToLeader() // 리더 옆에다가 그냥 짠~하고 가벼운 마음으로 순간이동
    {
        // Moves straight to a new spot in the side range without changing m_LeaderSide.
        entity.Position = EodMap.GetLandPositionByRange(leader.Position, minSideDistance, maxSideDistance);
    }

    void GetNewLeaderSidePosition() // 리더의 옆위치를 새로 만든다.
    {
        Vector3 newSidePosition = Vector3.zero;
        newSidePosition = EodMap.GetLandPositionByRange(leader.Position, minSideDistance, maxSideDistance);
        m_LeaderSide = newSidePosition - leader.Position;
        m_bLeaderReposMaked = true;
    }

    bool IsFarAwayFromLeader(float fCheckLen = 0.0f) // 리더로부터 떨어져 있는 위치인가?
    {
        // There is no null check on leader, so callers check it first. A threshold of 0 means
        // maxAwayDistance is used instead.
        float len = Vector3.Distance(leader.Position, entity.Position);
        float fContLeader = this.maxAwayDistance;

        if (fCheckLen != 0.0f)
            fContLeader = fCheckLen;
            
        if (len > fContLeader)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Time since the last teleport check and the interval between checks; Start resets both when a
    /// leader is set.
    /// </summary>
    float m_fTeleportTick = 0.0f;
    float m_fServantTeleportTime = 0.5f;


    bool m_bLeaderReposMaked = false;


    float GetLentghTargt(Vector3 vTarget)
    {
        Vector3 vLength = vTarget - this.transform.position;
        float fLen = vLength.magnitude;

        return fLen;
    }
    #region Class_ Parameter


    /// <summary>
    /// Seconds the tutorial pause waits; the MonsterGroupKillState setter resets it to 1.
    /// </summary>
    public float m_fReturnTime = 1.0f;
    #endregion


    bool m_bFirstUserSearch = false;
    bool m_bMyEntity = false;
    public bool m_bGroupMonsterKillTutorialStopState = false;
    public float m_fReturnTick = 0.0f;

}
