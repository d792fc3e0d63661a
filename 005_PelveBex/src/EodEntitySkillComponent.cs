/*
 * Manages the skills an entity can use. When character data loads, it builds a list of base combo
 * attacks and a list of equipped skills from the data tables. It answers event queries that pick
 * the next skill, starts the chosen skill, and ticks it every frame until it reports finished.
 * Requests come through eventManager handlers registered in Awake, and the entity's hit,
 * knockdown, stun and die callbacks stop the running skill. selectedUsingSkill is the shared
 * state: SetPlaySkill, OnDoBaseAttack and OnDoAttack set it, and Update or StopCurrentUsingSkill
 * clear it. Both skill lists start empty, so lookups find nothing until OnDataLoaded has filled
 * them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Client.Entity;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.TableEnum;
using static PelveBex.EvilOfDarkness.GameDatascript.ApplyAI;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using SceneType = PelveBex.EvilOfDarkness.TableEnum.Type;
using GameDatascript = PelveBex.EvilOfDarkness.GameDatascript;
using Define = PelveBex.EvilOfDarkness.Define;

public sealed class EodEntitySkillComponent : EodEntityComponent
{
    /// <summary>
    /// When true, OnDataLoaded preloads resources for both skill lists, but only outside the lobby.
    /// Being serialized, it can be set per object in the Unity inspector.
    /// </summary>
    [SerializeField]
    bool isPrepareResource = true;
    /// <summary>
    /// Non-null means a skill is playing, which makes IsAttacking true and makes OnDoBaseAttack
    /// ignore new requests. Update clears it once the skill reports IsFinished.
    /// </summary>
    Skill selectedUsingSkill = null;

    /// <summary>
    /// Base attack chain, built in the order the table's basic skills are returned;
    /// currentBaseSkillComboIndex walks through it.
    /// </summary>
    List<Skill> baseSkills = new List<Skill>();
    /// <summary>
    /// Non-basic skills built in LoadSkill. These are the only skills whose cooldowns tick in
    /// Update, and the only ones GetSkill and the auto-use searches look at.
    /// </summary>
    List<Skill> equipSkills = new List<Skill>();
    /// <summary>
    /// Position in baseSkills of the next base attack. GetNextComboBaseAttack wraps it so it stays
    /// within the list. It returns to 0 whenever a non-base skill starts or the combo timer runs
    /// out.
    /// </summary>
    int currentBaseSkillComboIndex = 0;
    PelveBex.EvilOfDarkness.TableEnum.eSkillType eSkillType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.Dash;

    /// <summary>
    /// Seconds left before the combo restarts at the first base attack; CheckComboReset counts it
    /// down every live frame.
    /// </summary>
    float comboResetRemainTime = 0.0f;

    [SerializeField]
    bool writeSkillUseLog = false;

    /// <summary>
    /// The skill currently in use (read only)
    /// </summary>
    public Skill SelectedUsingSkill
    {
        get { return selectedUsingSkill; }
    }

    /// <summary>
    /// Set by OnGetUsableSkill each time it picks an Active skill, whether or not that pick is
    /// kept. While set, a later Active pick is swapped for a base attack. Update clears it after 2
    /// seconds.
    /// </summary>
    bool bOldDashed = false;
    /// <summary>
    /// Seconds since bOldDashed was last set; OnGetUsableSkill sets it back to 0 together with the
    /// flag.
    /// </summary>
    float fDelayDashTick = 0;

    /// <summary>
    /// Subscribes to the entity's hit, die, knockdown and stun callbacks, each of which ends in
    /// StopCurrentUsingSkill. It also registers the request handlers that other components reach
    /// through eventManager.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        entity.OnHitByEnter += OnHitByEnter;
        entity.OnDieEnter += OnDieEnter;
        entity.OnKnockdownEnter += OnKnockdownEnter;
        entity.OnStunEnter += OnStunEnter;

        eventManager.Register<FindUsableSkill>(OnFindUsableSkill);
        eventManager.Register<FindUsableDashSkill>(OnFindUsableDahsSkill);
        eventManager.Register<FindUsableBaseSkill>(OnFindUsableBaseSkill);
        eventManager.Register<GetUsableSkill>(OnGetUsableSkill);
        eventManager.Register<DoBaseAttack>(OnDoBaseAttack);
        eventManager.Register<DoAttack>(OnDoAttack);
        eventManager.Register<GetEquipSkills>(OnGetEquipSkills);

        eventManager.Register<OnUpdateMeasuringStatus>(OnUpdateStatus);
    }

    protected override void OnDestroy()
    {
        // Unregisters each eventManager handler added in Awake, using the same method groups,
        // before the base class tears down.
        eventManager.Unregister<FindUsableSkill>(OnFindUsableSkill);
        eventManager.Unregister<FindUsableDashSkill>(OnFindUsableDahsSkill);
        eventManager.Unregister<FindUsableBaseSkill>(OnFindUsableBaseSkill);
        eventManager.Unregister<GetUsableSkill>(OnGetUsableSkill);
        eventManager.Unregister<DoBaseAttack>(OnDoBaseAttack);
        eventManager.Unregister<DoAttack>(OnDoAttack);
        eventManager.Unregister<GetEquipSkills>(OnGetEquipSkills);
        eventManager.Unregister<OnUpdateMeasuringStatus>(OnUpdateStatus);
        base.OnDestroy();
    }

    /// <summary>
    /// Each live frame runs in this order: tick the running skill, tick cooldowns, open the
    /// follow-up skill window, end a finished skill, then run the combo and dash timers. While the
    /// entity is dead nothing runs, so cooldowns and both timers pause.
    /// </summary>
    void Update()
    {
        if (entity.IsDead)
        {
            return;
        }

        if (selectedUsingSkill != null)
        {
            // The running skill advances first, so the IsSubSkillTiming and IsFinished checks
            // below see this frame's state.
            selectedUsingSkill.Update();
        }

        // Cooldowns advance for every equipped skill, including the one that is playing.
        equipSkills.ForEach((skill) =>
        {
            skill.UpdateCooldownTime();
        });

        if (selectedUsingSkill != null)
        {
            // For users, once the running skill reaches its sub-skill window, its slot in the
            // Active lane is found. The Sequence-lane skill at the same lane index is then
            // unlocked as its follow-up.
            if (entity.ClassKind == EClassKind.User && selectedUsingSkill.IsSubSkillTiming == true)
            {
                bool isMain = false;

                // isMain marks the locally controlled entity. Only that entity gets the sub button
                // and the follow-up unlock below.
                if (entity == EodSceneManager.Get.CurrentScene.GetMyEntity())
                    isMain = true;

                var skillInfo = entity.CharacterInfo.FindActiveSkillByCode(selectedUsingSkill.Data.generalTypeCode);
                if (skillInfo != null)
                {
                    if (skillInfo.SkillEquipeLane == (int)eSkillLane.Active)
                    {
                        // The follow-up is the Sequence-lane skill that shares SkillLaneIndex with
                        // the Active skill. For example, an Active skill at lane index 2 unlocks
                        // the Sequence skill equipped at lane index 2.
                        var subSkillInfo = entity.CharacterInfo.FindEquipSkillInfo(skillInfo.SkillLaneIndex, (int)eSkillLane.Sequence);
                        if (subSkillInfo != null)
                        {
                            EodUIGameButtons uiGameButton = EodUIManager.Get.GetUIUnit("GameButtons") as EodUIGameButtons;
                            if (uiGameButton != null)
                            {
                                if (isMain == true)
                                {
                                    if (entity.PlayerFollowType == EPlayerFollowType.eMe)
                                        uiGameButton.SetSubButtonShow(skillInfo.SkillLaneIndex, 3.0f);

                                    // OnDoAttack and GetUsableSkillCheck both read this flag.
                                    // OnDoAttack also clears it when the follow-up is used.
                                    entity.SetSubSkillUsable(subSkillInfo.GeneralTypeCode, true);
                                }
                            }
                        }
                    }
                }
            }

            // A finished skill returns the entity to idle, except when the entity is in the Die
            // state.
            if (selectedUsingSkill.IsFinished
                && entity.ActiveState != (int)EodEntity.eState.Die)
            {
                // The AI status is saved before ForceIdle and written back only when it was
                // NormalAttack or SkillAttack, so the AI keeps its attack mode after the skill
                // ends. Any other old status is not restored.
                EodEntity.eAiSelfStatus oldStat = entity.AiSelfStatus;

                entity.ForceIdle(true);
                if (oldStat == EodEntity.eAiSelfStatus.NormalAttack)
                    entity.AiSelfStatus = EodEntity.eAiSelfStatus.NormalAttack;
                else if (oldStat == EodEntity.eAiSelfStatus.SkillAttack)
                    entity.AiSelfStatus = EodEntity.eAiSelfStatus.SkillAttack;

                // Clearing the skill here lets OnDoBaseAttack accept the next base attack.
                selectedUsingSkill = null;
            }
        }

        // The combo timer runs every live frame, whether or not a skill is playing.
        CheckComboReset();

        if (bOldDashed)
        {
            fDelayDashTick += Time.deltaTime;

            // Example: an Active skill is picked at t=0. A query at t=1.5 gets a base attack
            // instead, and from t=2.0 Active picks are allowed again.
            if(fDelayDashTick >= 2.0f)
            {
                bOldDashed = false;
            }
        }
    }

    /// <summary>
    /// Sets the facing for the skill about to start, so selectedUsingSkill must already be set. The
    /// checks run in this order: input direction for Active skills, then the entity's Direction (a
    /// random yaw when evading), then the nearest enemy within range when not evading. When evading
    /// with no Direction, the rotation is left unchanged.
    /// </summary>
    void SetupRotationByUsingSkill(bool bEvasion = false)
    {
        if (entity.HasInputDirection)
        {
            if (selectedUsingSkill.Data.skillType == PelveBex.EvilOfDarkness.TableEnum.eSkillType.Active)
            {
                entity.SetRotateInputDirection();
                return;
            }
        }
        
        if (entity.HasDirection)
        {
            if (!bEvasion)
            {
                entity.RotateToDirection();
            }
            else
            {
                Vector3 vRotation = Vector3.zero;
                // The float overload of Random.Range gives a yaw anywhere from 0 to 360 degrees.
                vRotation.y = UnityEngine.Random.Range(0, 360.0f);
                entity.RotateToEulerAngles(vRotation);
            }
        }
        else
        {
            EodEntity target = null;

            if(!bEvasion)
            {
                // The nearest enemy is searched with 10.0f passed as the length limit. If none is
                // found, the entity keeps its current facing.
                target = EodEntityManager.Get.GetNearestEnemyCheckLength(this.entity, 10.0f, 0);

                if (target != null)
                {
                    entity.RotateToTarget(target);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Broadcasts OnSkillUsed with the current selectedUsingSkill. Callers assign and initialize
    /// the skill before calling this, so listeners receive the new skill.
    /// </summary>
    void NotifySkillUsed()
    {
        OnSkillUsed skillEvent = new OnSkillUsed();
        skillEvent.Skill = selectedUsingSkill;
        eventManager.SendEvent(skillEvent);
    }

    /// <summary>
    /// Starts a skill by code at a given rotation. It skips the CanAttack, Usable, stamina and
    /// stage-clear checks that OnDoAttack makes. Equipped skills are searched first, then base
    /// attacks, and an unknown code is ignored.
    /// </summary>
    public void SetPlaySkill(int nSkillCode, float fAtkSpeed, Vector3 vLastRotate)
    {
        Skill skillVar = GetSkill(nSkillCode);

        if(skillVar == null)
        {
            skillVar = GetBaseAttackSkill(nSkillCode);
        }

        if (skillVar == null)
        {           
            return;
        }

        // Starting any skill through this path sends the base combo back to its first attack.
        currentBaseSkillComboIndex = 0;

        selectedUsingSkill = skillVar;
        // The facing comes from the given Euler angles instead of SetupRotationByUsingSkill.
        entity.RotateToEulerAngles(vLastRotate);
        selectedUsingSkill.InitializeSKill();

        NotifySkillUsed();

        entity.AiSelfStatus = EodEntity.eAiSelfStatus.SkillAttack;
        entity.ChangeState(EodEntity.eState.Attack);

        RemoveStealthState();
    }

    #region
    /// <summary>
    /// Called when the base attack is executed.
    /// </summary>
    /// <param name="entityEvent">Entity event.</param>
    void OnDoBaseAttack(DoBaseAttack entityEvent)
    {
        // Base attacks cannot interrupt a running skill; the request is dropped.
        if (IsAttacking)
        {
            return;
        }

        // The combo index advances here, before CanAttack is checked further down.
        selectedUsingSkill = GetNextComboBaseAttack();	// base attack

        SetupRotationByUsingSkill();

        // Replaces the delay set by GetNextComboBaseAttack with the combo delay plus the action
        // time scaled by attack speed. Example: comboResetDelay 0.5, skillActionTime 1.2 and
        // attackSpeedRatio 1.5 give 0.5 + 0.8 = 1.3 seconds before the combo restarts.
        comboResetRemainTime = selectedUsingSkill.Data.comboResetDelay + selectedUsingSkill.Data.skillActionTime / selectedUsingSkill.attackSpeedRatio;
        selectedUsingSkill.InitializeSKill();

        NotifySkillUsed();

        // Only an entity that can attack switches to the Attack state, relays the action and pays
        // stamina.
        bool isTimeState = entity.CanAttack;
        if (isTimeState == true)
        {
            entity.AiSelfStatus = EodEntity.eAiSelfStatus.NormalAttack;
            entity.ChangeState(EodEntity.eState.Attack);

            // In the lobby, the action is reported to the chat server with -1 as the first
            // argument.
            if (EodStateManager.Get.GetNowState() == eStatePosition.Lobby)
            {
                EodChatServerManager.Get.SetCharacterAct(-1, selectedUsingSkill.Data.generalTypeCode);
            }

            // Network relay in transcendence rooms. In party mode, the party master sends for its
            // own entity and for monsters, while other members send only for their own entity.
            // Occupation mode sends only for the local entity. Entities whose key is 0 are not
            // sent.
            if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
            {
                if (EodSceneManager.Get.CurrentScene.SceneType == SceneType.eTranscendenceRoom)
                {
                    if (EodPartyClientManager.Get.PartyMaster == true)
                    {
                        if (this.entity == EodSceneManager.Get.CurrentScene.GetMyEntity())
                        {
                            if (this.entity._EntityKey != 0)
                            {
                                EodPartyClientManager.Get.SendNetEntityActMove(entity, -1, selectedUsingSkill.Data.generalTypeCode);
                            }
                        }
                        else if (entity.ClassKind == EClassKind.Monster)
                        {
                            if (this.entity._EntityKey != 0)
                            {
                                EodPartyClientManager.Get.SendNetEntityActMove(entity, -1, selectedUsingSkill.Data.generalTypeCode);
                            }
                        }
                    }
                    else if(this.entity == EodSceneManager.Get.CurrentScene.GetMyEntity())
                    {
                        if (this.entity._EntityKey != 0)
                        {
                            EodPartyClientManager.Get.SendNetEntityActMove(entity, -1, selectedUsingSkill.Data.generalTypeCode);
                        }
                    }
                }
            }
            else if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode)
            {
                if (EodSceneManager.Get.CurrentScene.SceneType == SceneType.eTranscendenceRoom)
                {
                    if (this.entity == EodSceneManager.Get.CurrentScene.GetMyEntity())
                    {
                        if (this.entity._EntityKey != 0)
                        {
                            EodOccupationManager.Get.SendNetEntityActMove(entity, -1, selectedUsingSkill.Data.generalTypeCode, true);
                        }
                    }
                }
            }

            // Attacking ends stealth.
            RemoveStealthState();
            GuardianStone_YangProcess();

            // UseAbleStamina is called with the event's stamina cost; RefreshUpdate runs only when
            // it returns true.
            if (entity.GetCombateAblility().UseAbleStamina(entityEvent.m_UseStamina) == true)
            {
                entity.GetCombateAblility().RefreshUpdate();
            }

            // The movement direction is cleared once the attack has started.
            entity.Direction = Vector3.zero;
        }
    }

    /// <summary>
    /// OnAttack
    /// </summary>
    /// <param name="entityEvent">Entity event.</param>
    void OnDoAttack(DoAttack entityEvent)
    {
        // Starts an equipped skill by code. The checks run in this order: the skill exists, the
        // stage is not cleared, the skill is Usable, and the entity CanAttack, with two ways to
        // override the last check further down.
        Skill skillVar = GetSkill(entityEvent.SkillCode);

        if (skillVar == null)
        {           
            return;
        }	

        if (EodSceneManager.Get.CurrentScene != null)
        {
            // Skills are refused while the stage clear state is ClearedDelay or Cleared (None is the state
            // a stage plays in and the lobby keeps, whose skills are told to the chat server below).
            if (EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eClearedDelay || EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eCleared)
            {
                return;
            }
        }

        // The analytics count is taken for users' non-Active skills before the Usable and
        // CanAttack checks, so attempts that are refused are counted too.
        if(skillVar.Data != null)
        {
            if(skillVar.Data.skillType != PelveBex.EvilOfDarkness.TableEnum.eSkillType.Active && entity.classKind == EClassKind.User)
            {
                EodDataManager.Get.analyticsRecord.SetSkillCount();
            }
        }

        if (skillVar.Usable == false)
        {
            return;
        }

        // A false CanAttack can still be overridden. An unlocked follow-up skill is consumed and
        // forces the entity to idle. A user pressing a non-Dash skill during a Dash stops the
        // dash.
        bool isTimeState = entity.CanAttack;

        if (isTimeState == false)
        {
            // Clearing the flag makes the unlocked follow-up cancel the current action only once.
            if (entity.IsSubSkillUsable(skillVar.Data.generalTypeCode) == true)
            {
                entity.SetSubSkillUsable(skillVar.Data.generalTypeCode, false);
                isTimeState = true;
                entity.ChangeState(EodEntity.eState.Idle, true);
            }
        }

       if(entity.ClassKind == EClassKind.User)
       {
            // Example: a user who is dashing presses an Active skill, so the dash stops and the
            // skill starts. Pressing Dash during a Dash, or pressing anything during a non-Dash
            // skill, stays refused.
            if ((isTimeState == false) && 
                (selectedUsingSkill != null) &&
                (skillVar.Data.skillType != PelveBex.EvilOfDarkness.TableEnum.eSkillType.Dash) &&
                (selectedUsingSkill.Data.skillType == PelveBex.EvilOfDarkness.TableEnum.eSkillType.Dash))
            {
                this.selectedUsingSkill.Stop();
                this.selectedUsingSkill = null;

                isTimeState = true;
                entity.ChangeState(EodEntity.eState.Idle, true);
            }
        }

		if (isTimeState)
		{
            // For user entities, starting a skill restarts the AI component's battle tick when
            // that component is present.
            if (skillVar != null && entity.ClassKind == EClassKind.User)
            {
                if (this.entity.GetComponent<EodEntityBaseAIComponent>() != null)
                {
                    this.entity.GetComponent<EodEntityBaseAIComponent>().InitBattleTick();
                }
            }

            // Any equipped skill resets the base combo, so the next base attack starts from the
            // first entry.
            currentBaseSkillComboIndex = 0;
            selectedUsingSkill = skillVar;
            // The event's evasion flag gives a random yaw when a Direction exists, and skips the
            // nearest-enemy turn otherwise.
            SetupRotationByUsingSkill(entityEvent.m_bEvasionState);
            selectedUsingSkill.InitializeSKill();

            NotifySkillUsed();

            entity.AiSelfStatus = EodEntity.eAiSelfStatus.SkillAttack;
            entity.ChangeState(EodEntity.eState.Attack);


            if (EodStateManager.Get.GetNowState() == eStatePosition.Lobby)
            {
                EodChatServerManager.Get.SetCharacterAct(-1, selectedUsingSkill.Data.generalTypeCode);
            }


            // Same relay rules as in OnDoBaseAttack: the party master sends for itself and for
            // monsters, others send only for themselves, and key 0 is skipped.
            if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
            {
                if (EodSceneManager.Get.CurrentScene.SceneType == SceneType.eTranscendenceRoom)
                {
                    if (EodPartyClientManager.Get.PartyMaster == true)
                    {
                        if (this.entity == EodSceneManager.Get.CurrentScene.GetMyEntity())
                        {
                            if (this.entity._EntityKey != 0)
                            {
                                EodPartyClientManager.Get.SendNetEntityActMove(entity, -1, selectedUsingSkill.Data.generalTypeCode);
                            }
                        }
                        else if (entity.ClassKind == EClassKind.Monster)
                        {
                            if (this.entity._EntityKey != 0)
                            {
                                EodPartyClientManager.Get.SendNetEntityActMove(entity, -1, selectedUsingSkill.Data.generalTypeCode);
                            }
                        }
                    }
                    else if (this.entity == EodSceneManager.Get.CurrentScene.GetMyEntity())
                    {
                        if (this.entity._EntityKey != 0)
                        {
                            EodPartyClientManager.Get.SendNetEntityActMove(entity, -1, selectedUsingSkill.Data.generalTypeCode);
                        }
                    }
                }
            }
            else if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode)
            {
                if (EodSceneManager.Get.CurrentScene.SceneType == SceneType.eTranscendenceRoom)
                {
                    if (this.entity == EodSceneManager.Get.CurrentScene.GetMyEntity())
                    {
                        if (this.entity._EntityKey != 0)
                        {
                            EodOccupationManager.Get.SendNetEntityActMove(entity, -1, selectedUsingSkill.Data.generalTypeCode, true);
                        }
                    }
                }
            }

            RemoveStealthState();

            GuardianStone_YangProcess();

            // The camera trigger from the skill data is created only when the event comes from the
            // owner and move input is enabled.
            if (entityEvent.Owner && EodInputManager.Get.EnableMoveInput)
            {
                EodCamera.Get.CreateCameraTrigger(entity, skillVar.Data.cameraTrigger);
            }

            // As with base attacks, RefreshUpdate follows only when UseAbleStamina accepts the
            // event's stamina cost.
            if (entity.GetCombateAblility().UseAbleStamina(entityEvent.m_UseStamina) == true)
            {
                entity.GetCombateAblility().RefreshUpdate();
            }
		}
    }

    /// <summary>
    /// Removes the Stealth_State option only when the entity has a combat ability and that option
    /// is equipped.
    /// </summary>
    void RemoveStealthState()
    {
        if (this.entity.GetCombateAblility() != null)
        {
            if (this.entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Stealth_State))
            {
                this.entity.GetCombateAblility().GetOptMngSum.RemoveEtcOption(EOptionBase.Stealth_State, false);
            }
        }
    }

    /// <summary>
    /// Applies the yang guardian stone
    /// </summary>
    void GuardianStone_YangProcess()
    {
        float fAdditionDamage = 0;

        fAdditionDamage = 0;
    
        if (this.entity.GetCombateAblility().IsEquipGuardianStone(eGuardianStone.yang, true, this.entity, out fAdditionDamage) == true)
        {

        }
    }
    #endregion

    /// <summary>
    /// Base skills load before equipped skills. Both loaders append to the existing lists, so a
    /// second call adds every skill again.
    /// </summary>
    public void OnDataLoaded(OnDataLoaded entityEvent)
    {

        LoadBaseSkill(entityEvent.info);
        LoadSkill(entityEvent.info);

        if (EodStateManager.Get.GetNowState() != eStatePosition.Lobby && isPrepareResource == true)
        {
            PrepareResourcesNew();
        }
    }

    void OnGuildDataLoaded()
    {

    }

    /// <summary>
    /// Calls PrepareResourceNew on every base skill, then on every equipped skill.
    /// </summary>
    void PrepareResourcesNew()
    {
        baseSkills.ForEach((baseSkill) =>
        {
            baseSkill.PrepareResourceNew();
        });

        equipSkills.ForEach((skill) =>
        {
            skill.PrepareResourceNew();
        });
    }

    /// <summary>
    /// Same walk as PrepareResourcesNew, but calling PrepareResource on every base and equipped
    /// skill.
    /// </summary>
    void PrepareResources()
    {
        baseSkills.ForEach((baseSkill) =>
        {
            baseSkill.PrepareResource();
        });

        equipSkills.ForEach((skill) =>
        {
            skill.PrepareResource();
        });
    }

    /// <summary>
    /// Finds the equipped Skill for a general type code. While scanning the rack, any entry whose
    /// follow-up is unlocked replaces SkillIndex. Example: a request for 101 with an unlocked 205
    /// earlier in the rack becomes a request for 205. If 205 is not equipped, the scan goes on
    /// looking for 205, so 101 is not returned.
    /// </summary>
    Skill GetUsableSkillCheck(int SkillIndex, PelveBex.EvilOfDarkness.TableEnum.eSkillType eType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.Active)
    {
        Skill usableSKill = null;

        if (equipSkills == null || equipSkills.Count <= 0)
        {
            return null;
        }

        SkillInfo activeSkill = null;

        foreach (SkillInfo skill in entity.CharacterInfo.ActiveSkillRack)
        {
            bool bSubSkill = entity.IsSubSkillUsable(skill.GeneralTypeCode);

            if(bSubSkill == true)
            {
                SkillIndex = skill.GeneralTypeCode;
            }

            if (skill.IsEquip && skill.GeneralTypeCode == SkillIndex)
            {
                activeSkill = skill;
                break;
            }
        }

        if (activeSkill == null)
        {
            return null;
        }

        // A non-Active eType requires both the code and the type to match. The default Active only
        // matches the code, and drops an Active result while the AI component's m_bUseDash is
        // true.
        bool bTypeCheck = false;

        if(eType != PelveBex.EvilOfDarkness.TableEnum.eSkillType.Active)
        {
            bTypeCheck = true;
        }

        EClassKind classK = entity.ClassKind; 
        if (classK == EClassKind.User)
        {
            // A user's Sequence-lane skill is offered only when auto-connection is on for the
            // current in-game mode and its follow-up flag is unlocked.
            if (activeSkill.SkillEquipeLane == (int)eSkillLane.Sequence)
            {
                bool bNextSkill = EodDataManager.Get.GetAutoConnectionSkillState(EodSceneManager.Get.m_eInGameMode);
                if (bNextSkill == false)
                {
                    return null;
                }

                if(entity.IsSubSkillUsable(SkillIndex) == false)
                {
                    return null;
                }
            }
        }

        foreach (Skill current in equipSkills)
        {
            if (bTypeCheck == true)
			{
				if (current.Data.generalTypeCode == SkillIndex && current.Usable && current.Data.skillType == eType)
				{
					usableSKill = current;
					break;
				}
			}
			else
			{
				if (current.Data.generalTypeCode == SkillIndex && current.Usable)
				{
					usableSKill = current;

                    if(current.Data.skillType == PelveBex.EvilOfDarkness.TableEnum.eSkillType.Active)
                    {
                        if(entity.GetComponent<EodEntityBaseAIComponent>().m_bUseDash == true)
                        {
                            usableSKill = null;
                        }
                    }

					break;
				}
			}
        }

        return usableSKill;
    }

    /// <summary>
    /// Returns a random usable equipped skill of the given type, or null when there is none. The
    /// integer Random.Range excludes its upper bound, so the index stays within the list.
    /// </summary>
    Skill GetMonsterSkill(PelveBex.EvilOfDarkness.TableEnum.eSkillType eType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.Active)
    {
        Skill usableSKill = null;

        if (equipSkills == null || equipSkills.Count <= 0)
        {
            return null;
        }

        List<Skill> skList = new List<Skill>();
        foreach (Skill current in equipSkills)
        {
            if (current.Usable && current.Data.skillType == eType)
            {
                skList.Add(current);
            }
        }

        if (skList.Count <= 0)
        {
            return null;
        }

        int x = UnityEngine.Random.Range(0, skList.Count);
        usableSKill = skList[x];

        return usableSKill;
    }

	/// <summary>
	/// Only the first equipped Dash entry in the rack is tried. If its Skill is missing or not
	/// Usable, the result is null even when a later Dash entry exists.
	/// </summary>
	void OnFindUsableDahsSkill(FindUsableDashSkill entityEvent)
	{
        Skill usableSKill = null;

        foreach (SkillInfo skill in entity.CharacterInfo.ActiveSkillRack)
        {
            if (skill.IsEquip && skill.SkillType == PelveBex.EvilOfDarkness.TableEnum.eSkillType.Dash)
            {
                foreach (Skill current in equipSkills)
                {
                    if (skill.GeneralTypeCode == current.Data.generalTypeCode && current.Usable)
                    {
                        usableSKill = current;
                        break;
                    }
                }

                break;
            }
        }

        entityEvent.usableSkill = usableSKill;
	}

	/// <summary>
	/// Returns the current combo base attack without advancing the combo.
	/// </summary>
	void OnFindUsableBaseSkill(FindUsableBaseSkill entityEvent)
	{
        Skill usableSKill = null;

        usableSKill = GetCurrentComboBaseAttackSkill();

        entityEvent.usableSkill = usableSKill;
	}

    /// <summary>
    /// Builds a candidate list from the event's AI codes. Users get candidates only with
    /// m_bAutoSkill set; other classes always do. A SkillAttack code of 0 adds the current base
    /// attack, and other codes add that equipped skill. Monster_Skill adds a random skill of the
    /// given type. Repeats weight the draw: codes [0, 0, 305] give the base attack a 2/3 chance.
    /// </summary>
    void OnFindUsableSkill(FindUsableSkill entityEvent)
    {
        if (entity.CanAttack == false)
        {
            entityEvent.usableSkill = null;
            return;
        }

        Skill usableSKill = null;

        EClassKind classK = entity.ClassKind;

        bool isCanUseSkill = false;

        if (classK == EClassKind.User)
        {
            if (entityEvent.m_bAutoSkill == true)
            {
                isCanUseSkill = true;
            }
        }
        else
        {
            isCanUseSkill = true;
        }

        List<Skill> SelectlSkill = new List<Skill>();
        if (isCanUseSkill == true)
        {
            foreach (ApplyCode code in entityEvent.m_lst_ApplyAiCode)
            {
                switch (code.applyAItype)
                {
                    case (int)eApplyAiType.SkillAttack:
                        if (code.useSkillIndex == 0)
                        {
                            usableSKill = GetCurrentComboBaseAttackSkill();
                            if (usableSKill != null)
                            {
                                SelectlSkill.Add(usableSKill);
                            }
                        }
                        else
                        {
                            usableSKill = GetUsableSkillCheck(code.useSkillIndex);
                            if (usableSKill != null)
                            {
                                SelectlSkill.Add(usableSKill);
                            }
                        }
                        break;

                    case (int)eApplyAiType.Monster_Skill:
                        usableSKill = GetMonsterSkill(code.applyAiSkillType);
                        if (usableSKill != null)
                        {
                            SelectlSkill.Add(usableSKill);
                        }
                        break;

                    case (int)eApplyAiType.Battle_State:
                        break;

                    case (int)eApplyAiType.Battle_Idle:
                        break;
                }
            }
        }

        // One candidate is drawn at random. If its stamina check fails, the list is cleared so the
        // fallback below applies.
        if (SelectlSkill.Count > 0)
        {
            int nRandomValue = UnityEngine.Random.Range(0, SelectlSkill.Count);
            usableSKill = SelectlSkill[nRandomValue];

			if (IsUsableStamina(usableSKill.Data.generalTypeCode) == false)
			{
				usableSKill = null;
				SelectlSkill.Clear();
			}
        }

        // An empty list falls back to the current combo base attack, which is null when there are
        // no base skills.
        if (SelectlSkill.Count == 0)
        {
            usableSKill = GetCurrentComboBaseAttackSkill();
        }

        entityEvent.usableSkill = usableSKill;
    }

	/// <summary>
	/// Checks whether the user has enough stamina for the skill
	/// </summary>
	/// <returns></returns>
	bool IsUsableStamina(int nSkillGeneralTypeCode)
	{
		// Stamina only limits users. For a user, missing skill info, a missing level row or too
		// little stamina all give false. Example: a skill at upgrade level 3 is checked against
		// the row for its code at level 3.
		if (entity.ClassKind != EClassKind.User)
			return true;

		int nSkillLevel = 1;

		SkillInfo cSkillInfo = null;
		cSkillInfo = EodDataManager.Get.GetFollowTypeCharacterSkillInfo(entity.CharacterInfo, nSkillGeneralTypeCode);

		if (cSkillInfo != null)
		{
			nSkillLevel = (int)cSkillInfo.SkillUpgradeLv;

			var sData = EodGameDatascriptManager.Get.SkillLevelUseDataTable.GetSkillLevelUseDatae(cSkillInfo.GeneralTypeCode, nSkillLevel);

			if (sData == null || entity.GetCombateAblility().IsUseAbleStaminaCheck(sData.useStamina) == false)
			{
				return false;
			}
		}
		else
		{
			return false;
		}

		return true;
	}

    /// <summary>
    /// Automatic selection. Equipped skills are considered in the three listed PVE modes, for
    /// non-users, and for characters with auto-skill on; otherwise only the base attack is
    /// returned. Active picks then go through the dash flag and a random roll, and Silence removes
    /// non-Active picks.
    /// </summary>
    void OnGetUsableSkill(GetUsableSkill entityEvent)
    {
        Skill usableSKill = null;

        bool isFixFolow = false;
        EClassKind classK = entity.ClassKind; 

        if (EodSceneManager.Get.m_eInGameMode == eInGameMode.PveDarkHoleRaid ||
            EodSceneManager.Get.m_eInGameMode == eInGameMode.PveForest || 
            EodSceneManager.Get.m_eInGameMode == eInGameMode.PveSilrentCamp
            )
        {
            isFixFolow = true;
        }
        else if (classK != EClassKind.User)
        {
            isFixFolow = true;
        }
        else if (entity.CharacterInfo.isAutoSkill == true)
        {
            isFixFolow = true;
        }
        else
        {
            isFixFolow = false;
        }


        if (isFixFolow == true)
        {
            usableSKill = GetUsableSkill();
        } 

        if (usableSKill == null)
        {
            usableSKill = GetCurrentComboBaseAttackSkill();
        }
        else if (bOldDashed == true && usableSKill.Data.skillType == PelveBex.EvilOfDarkness.TableEnum.eSkillType.Active)
		{
			usableSKill = GetCurrentComboBaseAttackSkill();
		}
        else if(bOldDashed == false && usableSKill.Data.skillType == PelveBex.EvilOfDarkness.TableEnum.eSkillType.Active)
        {
            bool bType = true;

            // The roll runs from 0 to 99. A warrior or assassin with any Red force entity loses
            // the Active pick on a roll of 5 or more when the nearest enemy is farther than 3
            // units. Other classes lose it on a roll of 25 or more, e.g. a roll of 40 gives a base
            // attack and 10 keeps the skill.
            int TypeRandVal = UnityEngine.Random.Range(0, 100);

            if(entity.ClassType == Define.Character.eClass.warrior ||
               entity.ClassType == Define.Character.eClass.assassin)
           {
               int HidenCnt = EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red);
               if(HidenCnt > 0)
               {
                   EodEntity nearestEnemy = EodEntityManager.Get.GetNearestEnemy(this.entity);

                  if(nearestEnemy != null)
                  {
                       if((nearestEnemy.transform.position - this.entity.transform.position).magnitude > 3.0f && TypeRandVal >= 5)
                       {
					       bType = false;
                       }                     
                  }
               }
           }
           else
           {
			    if (TypeRandVal >= 25)
			    {
				    bType = false;
			    }
            }

			// Both branches set the flag, so every Active pick, kept or swapped, blocks Active
			// picks for the next 2 seconds.
			if (bType == true)
			{
                bOldDashed = true;
                fDelayDashTick = 0;
			}
			else
			{
                bOldDashed = true;
                fDelayDashTick = 0;

				usableSKill = GetCurrentComboBaseAttackSkill();
            }
        }

        if (usableSKill != null)
        {
            // Any pick whose type is not Active is dropped while the summed Silence_State ability
            // is above zero, leaving the event's skill null.
            PelveBex.EvilOfDarkness.TableEnum.eSkillType oldDashType = usableSKill.Data.skillType;

            if (oldDashType != PelveBex.EvilOfDarkness.TableEnum.eSkillType.Active)
            {
                if (entity.GetCombateAblility().GetSumAbility(EOptionBase.Silence_State) > 0.0f)
                {
                    usableSKill = null;
                }
            }
        }

        entityEvent.usableSkill = usableSKill;
    }

    /// <summary>
    /// Hands out the component's own list object, so the caller sees later additions and any change
    /// it makes affects this component.
    /// </summary>
    void OnGetEquipSkills(GetEquipSkills entityEvent)
    {
        entityEvent.skills = equipSkills;
    }

    #region
    /// <summary>
    /// Gets the current combo base attack skill.
    /// </summary>
    /// <returns>The current combo base attack skill.</returns>
    Skill GetCurrentComboBaseAttackSkill()
    {
         // Returns the entry at the combo index without advancing it, or null when no base skills
         // were loaded.
         if (baseSkills.Count == 0)
        {
            return null;
        }

        return baseSkills[currentBaseSkillComboIndex];
    }

    /// <summary>
    /// Return the base attack skill with matched skill code
    /// </summary>
    /// <param name="skillCode"></param>
    /// <returns></returns>
    Skill GetBaseAttackSkill(int skillCode)
    {
        // Returns the first base skill whose code matches, or null when none does.
        Skill resultSkillvar = null;
        foreach (Skill skillVar in baseSkills)
        {
           if (skillVar.Data.generalTypeCode == skillCode)
            {
                resultSkillvar = skillVar;
                break;
            }
        }

        return resultSkillvar;
    }

    /// <summary>
    /// Gets the usable skill based on the excution condition
    /// </summary>
    /// <returns>The usable skill.</returns>
    Skill GetUsableSkill()
    {
        // Candidates come from UsableEquipSkills. For the main user, Sequence-lane skills are left
        // out, since they are used through the follow-up path. One candidate is drawn at random,
        // and for users it must also pass the skill-info, level-row and stamina checks, otherwise
        // the result is null.
        List<Skill> list = UsableEquipSkills();

        if (list == null || list.Count <= 0)
        {
            return null;
        }

        List<Skill> candidateSkills = new List<Skill>();
        foreach (Skill current in list)
        {
            EClassKind classKind2 = entity.ClassKind;

            if (classKind2 == EClassKind.User)
            {
                SkillInfo currentFollowTypeCharacterSkillInfo = EodDataManager.Get.GetFollowTypeCharacterSkillInfo(entity.CharacterInfo, current.Data.generalTypeCode);

                if (classKind2 == EClassKind.User && currentFollowTypeCharacterSkillInfo != null && currentFollowTypeCharacterSkillInfo.SkillEquipeLane == (int)eSkillLane.Sequence && entity.m_bMainPlayer == true)
                {
                    continue;
                }
            }

            candidateSkills.Add(current);
        }

        if (candidateSkills.Count == 0)
        {
            return null;
        }

        int index = UnityEngine.Random.Range(0, candidateSkills.Count);

        try
        {
            if (candidateSkills[index].Data.skillType != PelveBex.EvilOfDarkness.TableEnum.eSkillType.Active)
            {
                if (entity.ClassKind == EClassKind.User)
                {
                    // AutoModeCoolTime is set on a non-Active pick (1.0f for users, 0.0f
                    // otherwise) before the stamina check. It therefore stays set even when that
                    // check rejects the pick.
                    candidateSkills[index].AutoModeCoolTime = 1.0f;
                }
                else
                {
                    candidateSkills[index].AutoModeCoolTime = 0.0f;
                }
            }

            Skill currentSkill = candidateSkills[index];


            EClassKind classK1 = entity.ClassKind;

            if (classK1 == EClassKind.User)
            {
                int OpenUpgradeLv = 1;

                SkillInfo info = null;
                info = EodDataManager.Get.GetFollowTypeCharacterSkillInfo(entity.CharacterInfo, currentSkill.Data.generalTypeCode);

                if (info != null)
                {
                    OpenUpgradeLv = (int)info.SkillUpgradeLv;
                    var sData = EodGameDatascriptManager.Get.SkillLevelUseDataTable.GetSkillLevelUseDatae(info.GeneralTypeCode, OpenUpgradeLv);

                    if (sData == null || entity.GetCombateAblility().IsUseAbleStaminaCheck(sData.useStamina) == false)
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }

            return currentSkill;
        }
        catch (ArgumentOutOfRangeException)
        {
        }

        return null;
    }

    /// <summary>
    /// Gets the equipped skills that are usable in auto mode
    /// </summary>
    /// <returns>Usable equipped skills.</returns>
    List<Skill> UsableEquipSkills()
    {
        // Walks the equipped rack entries in rack order and collects equipped skills that are both
        // Usable and AutoModeUsable. A skill is added once per matching rack entry. Returns null,
        // not an empty list, when there are no equipped skills.
        List<Skill> list = new List<Skill>();

        if (equipSkills == null || equipSkills.Count <= 0)
        {
            return null;
        }

        List<SkillInfo> equippedSkillInfos = new List<SkillInfo>();

        equippedSkillInfos = entity.CharacterInfo.ActiveSkillRack.FindAll((SkillInfo skillInfo) =>
        {
            return skillInfo.IsEquip;
        });

        foreach (SkillInfo current in equippedSkillInfos)
        {
            foreach (Skill current2 in equipSkills)
            {
                if (current.GeneralTypeCode == current2.Data.generalTypeCode && current2.Usable)
                {
                    if (current2.AutoModeUsable)
                    {
                        list.Add(current2);
                    }
                   
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Loads the base skill.
    /// </summary>
    /// <param name="info">Info.</param>
    void LoadBaseSkill(CharacterInfo info)
    {
        // For monsters, the code is remapped through the Monster table's targetTypeCode, or
        // through the Servant table when there is no Monster row. Only a value above 0 replaces
        // it. Example: monster 5001 with target 5000 loads 5000's basic skills, while a target of
        // 0 keeps 5001.
        int generalTypeCode = entity.CharacterInfo.GeneralTypeCode;

        if(entity.ClassKind == EClassKind.Monster)
        {
            GameDatascript.Monster t1Data = EodGameDatascriptManager.Get.MonsterTable.GetData(generalTypeCode);

            if (t1Data != null)
            {
                if (t1Data.targetTypeCode > 0)
                {
                    generalTypeCode = t1Data.targetTypeCode;
                }
            }
            else
            {
                GameDatascript.Servant t2Data = EodGameDatascriptManager.Get.ServantTable.GetData(generalTypeCode);

                if (t2Data != null)
                {
                    if (t2Data.targetTypeCode > 0)
                    {
                        generalTypeCode = t2Data.targetTypeCode;
                    }
                }
            }
        }

        // A null list adds nothing. Each Skill builds its event lists before it joins baseSkills.
        List<GameDatascript.Skill> BaseSkillsList = EodGameDatascriptManager.Get.SkillTable.GetBasicSkills(generalTypeCode);

        if (BaseSkillsList == null)
        {
            return;
        }

        foreach (GameDatascript.Skill skillInfoData in BaseSkillsList)
        {
            Skill skill = new Skill(entity, skillInfoData);
            skill.BuildSkillEventLists();
            baseSkills.Add(skill);
        }
    }

    /// <summary>
    /// Loads the skill.
    /// </summary>
    /// <param name="info">Info.</param>
    void LoadSkill(CharacterInfo info)
    {
        // Applies the same monster remap as LoadBaseSkill before fetching the non-basic skills.
        int generalTypeCode = entity.CharacterInfo.GeneralTypeCode;

        if (entity.ClassKind == EClassKind.Monster)
        {
            GameDatascript.Monster t1Data = EodGameDatascriptManager.Get.MonsterTable.GetData(generalTypeCode);

            if (t1Data != null)
            {
                if (t1Data.targetTypeCode > 0)
                {
                    generalTypeCode = t1Data.targetTypeCode;
                }
            }
            else
            {
                GameDatascript.Servant t2Data = EodGameDatascriptManager.Get.ServantTable.GetData(generalTypeCode);

                if (t2Data != null)
                {
                    if (t2Data.targetTypeCode > 0)
                    {
                        generalTypeCode = t2Data.targetTypeCode;
                    }
                }
            }
        }

        List<GameDatascript.Skill> NonBasicSkillList = EodGameDatascriptManager.Get.SkillTable.GetNonBasicSkills(generalTypeCode);
        if (NonBasicSkillList == null)
        {
            return;
        }

        // The class check uses info's unmapped code. Characters of a valid class take only the
        // skills in their rack; all others take every non-basic skill.
        GameDatascript.Character t = EodGameDatascriptManager.Get.CharacterTable.GetData(info.GeneralTypeCode);
        if (Define.Character.IsValidClass(t.classType))
        {
            LoadEquipSkills(info, NonBasicSkillList);
        }
        else
        {
            MakeAndRegisterEquipSkills(NonBasicSkillList);
        }
    }

    void LoadEquipSkills(CharacterInfo info, List<GameDatascript.Skill> allSkills)
    {
        // This local list holds table rows and hides the field of the same name.
        // MakeAndRegisterEquipSkills then appends Skill objects to the field.
        List<GameDatascript.Skill> equipSkills = new List<GameDatascript.Skill>();

        foreach (SkillInfo info2 in info.ActiveSkillRack)
        {
            // Networked users take every rack entry. Other entities take entries that are equipped
            // and open at their level, or any entry when networked. Combo rows are left out.
            // Example: at level 10, an equipped entry with OpenLevel 12 is skipped for a local
            // entity.
            if (entity.ClassKind == EClassKind.User && entity.m_bNetworkUser == true)
            {
                foreach (GameDatascript.Skill current in allSkills)
                {
                    if (current.isCombo == false)
                    {
                        if (info2.GeneralTypeCode == current.generalTypeCode)
                        {
                            equipSkills.Add(current);
                        }
                    }
                }
            }
            else
            {
                bool bAdd = false;

                if (entity.m_bNetworkUser == true)
                {
                    bAdd = true;
                }

                if (info2.IsEquip && info2.OpenLevel <= info.Level)
                {
                    bAdd = true;
                }

                if(bAdd == true)
                {
                    foreach (GameDatascript.Skill current2 in allSkills)
                    {
                        if (!current2.isCombo && info2.GeneralTypeCode == current2.generalTypeCode)
                        {
                            equipSkills.Add(current2);
                        }
                    }
                }
            }
        }

        MakeAndRegisterEquipSkills(equipSkills);
    }

    /// <summary>
    /// Appends to equipSkills without clearing it first. Each Skill builds its event lists before
    /// it is added.
    /// </summary>
    void MakeAndRegisterEquipSkills(List<GameDatascript.Skill> skillDatas)
    {
        // Create skill instances and register to the list
        foreach (GameDatascript.Skill skillDataRecord in skillDatas)
        {
            Skill skill = new Skill(entity, skillDataRecord);
            skill.BuildSkillEventLists();
            equipSkills.Add(skill);
        }
    }
    #endregion

    #region
    /// <summary>
    /// Gets the next combo base attack.
    /// </summary>
    /// <returns>The next combo base attack.</returns>
    Skill GetNextComboBaseAttack()
    {
        // Returns the current entry, then advances the index with wraparound. Example: with 3 base
        // skills and index 2, it returns entry 2 and the index goes back to 0. The combo delay set
        // here is replaced by OnDoBaseAttack.
        Skill skillData = baseSkills[currentBaseSkillComboIndex];
        comboResetRemainTime = skillData.Data.comboResetDelay;
        currentBaseSkillComboIndex++;

        if (currentBaseSkillComboIndex > baseSkills.Count - 1)
        {
            currentBaseSkillComboIndex = 0;
        }

        return skillData;
    }

    /// <summary>
    /// Searching the skill with the specified skill code
    /// </summary>
    /// <param name="skillCode"></param>
    /// <returns></returns>
    Skill GetSkill(int skillCode)
    {
        // Searches only equipped skills and returns the first code match, or null. Base attacks
        // are looked up separately with GetBaseAttackSkill.
        return equipSkills.Find(delegate(Skill skill)
        {
            return skill.Data.generalTypeCode == skillCode;
        });
    }
    #endregion

    /// <summary>
    /// Resets the base attack.
    /// </summary>
    void ResetBaseAttack()
    {
        // Sends the combo back to its first attack and zeroes the timer.
        currentBaseSkillComboIndex = 0;
        comboResetRemainTime = 0.0f;
    }

    void CheckComboReset()
    {
        // Once the timer reaches 0, the combo resets every frame, which holds the timer at 0 until
        // the next base attack sets it again.
        comboResetRemainTime -= Time.deltaTime;

        if (comboResetRemainTime <= 0)
        {
            ResetBaseAttack();
        }
    }

    /// <summary>
    /// Stops the current using skill.
    /// </summary>
    void StopCurrentUsingSkill()
    {
        // Stops and clears the running skill; does nothing when no skill is playing.
        if (selectedUsingSkill != null)
        {
            selectedUsingSkill.Stop();
            selectedUsingSkill = null;
        }
    }

    void OnHitByEnter()
    {
        StopCurrentUsingSkill();
    }

    void OnKnockdownEnter()
    {
        StopCurrentUsingSkill();
    }

    void OnStunEnter()
    {
        StopCurrentUsingSkill();
    }

    void OnDieEnter()
    {
        // In PveAbyss the local player's skill is not stopped on death, but Update stops ticking
        // it while the entity is dead.
        if(EodSceneManager.Get.m_eInGameMode == eInGameMode.PveAbyss)
        {
            if (entity == EodSceneManager.Get.CurrentScene.GetMyEntity())
            {
                return;
            }
        }

        StopCurrentUsingSkill();
    }

    /// <summary>
    /// True exactly while a skill is playing.
    /// </summary>
    bool IsAttacking
    {
        get
        {
            if (selectedUsingSkill != null)
                return true;

            return false;
        }
    }

    #region


    /// <summary>
    /// RefresMeasuring Status
    /// </summary>
	/// <param name="componentEvent"></param>
    void OnUpdateStatus(OnUpdateMeasuringStatus componentEvent)
    {
        // Refreshes mana usability on the skill buttons, but only in the listed PVP, abyss and
        // ladder modes.
        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case eInGameMode.Pvp1vs1PersonalSystem:
            case eInGameMode.Pvp1vs1:
            case eInGameMode.PveAbyss:
            case eInGameMode.Pvp3vs3Room:
            case eInGameMode.Pvp3vs3PersonalSystem:
            case eInGameMode.LadderGame:

                RefreshUseSkillAbleToMana();
                break;
        }
    }

    void RefreshUseSkillAbleToMana()
    {
        // The lookup uses an as-cast, so a missing or differently typed GameButtons unit gives
        // null and the refresh is skipped.
        EodUIGameButtons RootUI = EodUIManager.Get.GetUIUnit("GameButtons") as EodUIGameButtons;

        if (RootUI != null)
        {
            // Refreshes the four skill buttons and the matrix button.
            RootUI.skill1Button.RefreshUseSkillAbleToMana();
            RootUI.skill2Button.RefreshUseSkillAbleToMana();
            RootUI.skill3Button.RefreshUseSkillAbleToMana();
            RootUI.skill4Button.RefreshUseSkillAbleToMana();

            RootUI.matrixButton.RefreshUseSkillAbleToMana();
        }
    }
    #endregion
}
