/*
 * Handles the end of a stage in the gameplay scene. A coroutine runs once per frame and compares
 * elapsed play time with the limit for the current in-game mode; it updates the time displays and
 * decides when a run ends as cleared or failed. OnStageClear marks the run complete only once and
 * sends a stage result request that depends on the mode. ProcessStageClear, started through
 * PostProcessStageClear, plays the clear effect, puts the player entity into its Win state, waits,
 * and then opens a rank update, an occupation result or the reward popups. The popup buttons lead
 * back into OnConfirm, OnRetry and OnStageSelect, which return to town, re-enter the stage or
 * reopen the mode's stage selection window.
 */
using PelveBex.EvilOfDarkness;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
#region
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex;
#endregion

public sealed partial class EodSceneGamePlay : EodSceneStage
{
    #region MonoBehaviour Methods
    /// <summary>
    /// Pushes elapsed time into the mini info and guild battle UIs, sending the whole-second values
    /// at most once per second. It also updates the time slider every call and notices when the
    /// stage limit is reached.
    /// </summary>
    public override void SetPlayTime()
    {
        // IsTranscendentTimeClear acts as a gate. Once it is false, only Transcendence still gets
        // a raw label refresh, and every other mode returns here with no display update.
        if (!IsTranscendentTimeClear)
        {
            if (EodSceneManager.Get.m_eInGameMode == eInGameMode.Transcendence)
            {
                SetTranscendenceTimeUpdate();
            }

            return;
        }

        float playTime = GamePlayTime;
        // Truncating to whole seconds makes the label update once per second. For example, 12.2
        // and 12.9 both give 12.
        int nowTime = (int)playTime;
        
        EodUICharMiniInfo charMiniInfo = (EodUIManager.Get.GetUIUnit("CharacterMiniInfo")) as EodUICharMiniInfo;
        // m_nOldTime only advances when a visible UI takes the new value. If neither UI is
        // visible, this comparison stays true on every call.
        if (m_nOldTime != nowTime)
        {
            if (charMiniInfo != null && charMiniInfo.Visible)
            {
                m_nOldTime = nowTime;
                int currentTime = m_nOldTime;
                if (EodSceneManager.Get.m_eInGameMode == eInGameMode.DungeonWarrior)
                {
                    // DungeonWarrior shows remaining time rather than elapsed time. With a limit
                    // of 300 and 12 seconds elapsed, the label shows 288.
                    currentTime = (int)stage.GetLimitTime() - currentTime;
                }
                charMiniInfo.SetPlayTime(currentTime);
            }
            if (guildBattleUI != null && guildBattleUI.Visible)
            {
                m_nOldTime = nowTime;
                    guildBattleUI.SetPlayTime(m_nOldTime);
            }
        }
        if (charMiniInfo != null && charMiniInfo.Visible)
        {
            // The slider gets the fractional time on every call, so it moves smoothly between the
            // once-per-second label updates.
            charMiniInfo.SetPlayerTimeSlider(GamePlayTime, stage.GetLimitTime());
            if (GamePlayTime >= (stage.GetLimitTime()))
            {
                if (EodSceneManager.Get.m_eInGameMode == eInGameMode.Transcendence)
                {
                    // Clearing the flag sends later calls down the early-return path at the top,
                    // so the over-time display is set up only once.
                    IsTranscendentTimeClear = false;

                    EodUICharMiniInfo tempTimeLimitUI = EodUIManager.Get.GenerateUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
                    tempTimeLimitUI.SetOverTime();

                }
                else if (EodSceneManager.Get.m_eInGameMode == eInGameMode.DungeonWarrior)
                {
                }
            }
        }

        
    }

    /// <summary>
    /// Pushes the unrounded elapsed time to the mini info label. The cast result is used directly,
    /// so the CharacterMiniInfo unit is expected to be registered at this point.
    /// </summary>
    void SetTranscendenceTimeUpdate()
    {
        EodUICharMiniInfo charMiniInfo = (EodUIManager.Get.GetUIUnit("CharacterMiniInfo")) as EodUICharMiniInfo;
        charMiniInfo.SetPlayerTimeLabelUpdate(GamePlayTime);
    }

    /// <summary>
    /// Per-frame watcher started by StartOccupationClearTimeCheck. Each pass dispatches on the
    /// in-game mode to update timers and detect time-outs, then yields one frame. It stops once the
    /// run is completed or the clear state reaches cleared or cleared-delay.
    /// </summary>
    IEnumerator CheckClearTime()
    {
        while (true)
        {
            // This test is the normal way out of the loop. Branches below that only change the
            // state without breaking are ended here on the next frame.
            if (this.isCompleted || eStageClearState == eStageClearState.eCleared || eStageClearState == eStageClearState.eClearedDelay)
                break;

            if (EodSceneManager.Get.m_eInGameMode == eInGameMode.PvP)
            {
                SetPvPTime();
                if (GamePlayTime >= (stage.GetLimitTime()))
                {
                    // At the time limit, PvP compares the life of its own entity with the next
                    // Red-force player entity. A missing entity counts as 0 life.
                    EodEntity enemyEntity = EodEntityManager.Get.GetTeamNextEntity(EodEntity.eForce.Red, EClassKind.Player);
                    EodEntity myEntity = EodSceneManager.Get.CurrentScene.GetMyEntity();
                    float fMyLife = 0.0f;
                    float fEznemyLife = 0.0f;
                    if (myEntity != null)
                    {
                        fMyLife = myEntity.GetCombateAblility().Life;
                    }
                    if (enemyEntity != null)
                    {
                        fEznemyLife = enemyEntity.GetCombateAblility().Life;
                    }
                    // A tie or lower own life ends with the cleared state and idle entities, but
                    // no break, so the check at the top ends the loop next frame. For example, 40
                    // against 40 takes this branch. Higher own life also fades out and completes
                    // the map trigger before breaking at once.
                    if (fMyLife <= fEznemyLife)
                    {

                        this.eStageClearState = eStageClearState.eCleared;
                        EodEntityManager.Get.ForceIdle();
                    }
                    else
                    {
                        EodSceneManager.Get.CurrentScene.SetFadeOutUI();
                        this.eStageClearState = eStageClearState.eCleared;
                        map.PlayTrigger.IsTriggerCompleted = true;
                        EodEntityManager.Get.ForceIdle();
                        break;
                    }
                    
                }
            }

            else if (EodSceneManager.Get.m_eInGameMode == eInGameMode.Transcendence)
            {
                SetPlayTime();
            }

            // 점령전이라면?
            else if (EodSceneManager.Get.m_eInGameMode == eInGameMode.GuildOccupationWarDefence)
            {
                // Play time is clamped to the limit so the occupation display cannot run past it.
                // EndOccupation returns early once its play state is eNone, so repeated calls
                // after the first do nothing.
                if (GamePlayTime >= stage.GetLimitTime())
                {
                    GamePlayTime = stage.GetLimitTime();
                    EndOccupation();
                }
                SetOccupationTime();
            }
            //일반 던전이라면
            else if (EodSceneManager.Get.m_eInGameMode == eInGameMode.Dungeon || EodSceneManager.Get.m_eInGameMode == eInGameMode.DungeonElite || EodSceneManager.Get.m_eInGameMode == eInGameMode.Weekly)
            {
                SetPlayTime();
            }
            // 던전 용사라면?
            else if (EodSceneManager.Get.m_eInGameMode == eInGameMode.DungeonWarrior)
            {
                // A failed state set on an earlier frame or elsewhere stops the watcher before any
                // more time updates.
                if (this.eStageClearState == eStageClearState.eFailed)
                {
                    break;
                }

                SetPlayTime();

                // On time-out the run is marked failed first. Then move input is disabled, the
                // player's AI is stopped if the player is alive, and all entities are forced idle
                // with their AI stopped. OnStageClear(false) is reached with play time at or past
                // the limit, which makes it record Defeat for this mode.
                if (GamePlayTime >= stage.GetLimitTime())
                {
                    this.eStageClearState = eStageClearState.eFailed;

                    EodInputManager.Get.EnableMoveInput = false;
                    if (myEntity != null && myEntity.IsDead == false)
                    {
                        myEntity.GetComponent<EodEntityBaseAIComponent>().StopState();
                        myEntity.ChangeState(EodEntity.eState.Idle);
                    }

                    EodEntityManager.Get.ForceIdle();
                    EodEntityManager.Get.ForceAiStop();
                    OnStageClear(false);
                }
            }

            else if (EodSceneManager.Get.m_eInGameMode == eInGameMode.GuildBattle || EodSceneManager.Get.m_eInGameMode == eInGameMode.GuildRaid)
            {
                SetPlayTime();
                // Guild modes take their end time from a default value table entry, not from the
                // stage limit. The test is strictly greater, so time equal to the end time does
                // not trigger yet.
                float endTime = (float)EodGameDatascriptManager.Get.DefaultValueTable.GetData(1002104).value;
                if (endTime < GamePlayTime)
                {
                    ProcessGuildTimeOver();
                    break;
                }
            }

            // Yielding null resumes the loop on the next rendered frame.
            yield return null;
        }

        yield return null;
    }

    /// <summary>
    /// Ends an occupation round once. The occupation play state is the guard; the method then
    /// raises the game-over flag, marks the stage cleared, idles the player and turns off joystick
    /// input.
    /// </summary>
    public override void EndOccupation()
    {
        if (m_eOccupationPlayState == E_OccupationPlayState.eNone)
        {
            return;
        }

        m_eOccupationPlayState = E_OccupationPlayState.eNone;

        m_bGameOverTime = true;

        this.eStageClearState = eStageClearState.eCleared;


        // The player is only switched to Idle when it is not already Idle, so an idle entity is
        // not put into that state again.
        if (myEntity.m_eState != EodEntity.eState.Idle)
        {
            myEntity.ChangeState(EodEntity.eState.Idle);
        }

        EodUIInputVirtualJoystick joyStick = EodUIManager.Get.GetUIUnit("JoyStick") as EodUIInputVirtualJoystick;

        if (joyStick != null)
        {
            joyStick.SetEnableInput(false);
        }

        // The joystick fades out over 0.1 seconds, and the coroutine runs on this scene object.
        StartCoroutine(joyStick.FadeOut(0.1f));
    }

    /// <summary>
    /// Defers the occupation clear to a coroutine so the slow-motion sequence can play before the
    /// result is reported.
    /// </summary>
    public override void ClearingOccupationStart(bool bWin)
    {
        StartCoroutine(EndDelayOccupation(bWin));
    }

    /// <summary>
    /// Marks the scene cleared at once, waits for the UI fade to finish, then shows the clear
    /// effect with the win flag. It turns off the combat trail and camera effect, plays a
    /// slow-motion pause, and finally calls OnStageClear with the same flag.
    /// </summary>
    private IEnumerator EndDelayOccupation(bool bWin)
    {
        // 실제 클리어 전에 몹을 게임에 못들어오게 한다.

        EodSceneManager.Get.CurrentScene.eStageClearState = eStageClearState.eCleared;
			
        yield return StartCoroutine(EodUIManager.Get.FadeOut(0.1f));
		
        EodUIGuildBattleClearFX guildBattleClearUI = EodUIManager.Get.GenerateUIUnit("GuildBattleClearFX") as EodUIGuildBattleClearFX;
        guildBattleClearUI.SetVisible(true);
        guildBattleClearUI.SetGuildBattleResult(bWin);

        EodEntity _MyEntity = EodSceneManager.Get.CurrentScene.GetMyEntity();
        if (_MyEntity != null && _MyEntity.GetComponent<EodEntityCombatComponent>() != null)
            _MyEntity.GetComponent<EodEntityCombatComponent>().ActiveMatrixTrail(false, 0.0f);

        // 시간 종료후 다시 원상복구 시킨다.
        EodCamera.Get.SetTimeControlBlue(false);

        // WaitForSeconds counts scaled time. Here fDivRate is about 3.33 and fDelayTime is 4 /
        // 3.33 = 1.2 scaled seconds, which at a time scale of 0.3 lasts 4 real seconds.
        float fScaleTime = 0.3f;
        float fDivRate = 1.0f / fScaleTime;
        float fDelayTime = 4.0f / fDivRate;

        Time.timeScale = fScaleTime;
        yield return new WaitForSeconds(fDelayTime);
        // Normal time is restored before the result is sent, so nothing after this runs in slow
        // motion.
        Time.timeScale = 1.0f;

        OnStageClear(bWin);
    }

    public override void StartOccupationClearTimeCheck()
    {
        GamePlayTime = 0;
        StartCoroutine(CheckClearTime());
    }

    /// <summary>
    /// Reports the run result once. The isCompleted guard stops repeat sends. The result starts as
    /// Win and is overridden per mode. GuildBattle and GuildRaid have no case, so they are only
    /// marked complete here.
    /// </summary>
    void OnStageClear(bool winCheck = false)
    {
        if (isCompleted == true)
            return;

        isCompleted = true;
        m_resultType = (int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win;

        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case eInGameMode.Dungeon:
                SendNetworkStageResultNormal();
                break;

            case eInGameMode.DungeonElite:
                SendNetworkStageResultElite();
                break;

            case eInGameMode.Transcendence:
                // Transcendence counts as a Defeat when the clear happens with play time at or
                // past the stage limit.
                if (GamePlayTime >= stage.GetLimitTime())
                {
                    m_resultType = (int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Defeat;
                }
                SendNetworkStageResultTranscendence();
                break;

            case eInGameMode.Rift:
                SendNetworkStageResultRift();
                break;

            case eInGameMode.Weekly:
                SendNetworkStageResultWeekly();
                break;

            case eInGameMode.DungeonWarrior:
                // DungeonWarrior uses the same time rule; the time-out path in CheckClearTime
                // always reaches here with time at the limit.
                if (GamePlayTime >= stage.GetLimitTime())
                {
                    m_resultType = (int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Defeat;        
                }
                SendNetworkStageResultGuardianRaid();
                break;

            case eInGameMode.PvP:
                EodUIInputVirtualJoystick joyStick = EodUIManager.Get.GetUIUnit("JoyStick") as EodUIInputVirtualJoystick;

                if (joyStick != null)
                {
                    joyStick.SetEnableInput(false);
                }

                // Joystick input is disabled before the arena result is sent, and the fade runs
                // afterwards.
                SendNetworkStageResultArenaAsync();

                StartCoroutine(joyStick.FadeOut(0.1f));

                break;

            case eInGameMode.GuildOccupationWarDefence:
                // Occupation has no time rule here; the caller's winCheck alone picks Win or
                // Defeat.
                if (winCheck == true)
                {
                    m_resultType = (int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win;
                }
                else
                {
                    m_resultType = (int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Defeat;
                }
                SendNetworkstageResultOccupationWarEvent();
                break;
        }
    }

    /// <summary>
    /// Public entry point that starts the post-clear presentation as a coroutine on this scene.
    /// </summary>
    public void PostProcessStageClear()
    {
        StartCoroutine(ProcessStageClear());
    }

    /// <summary>
    /// Guild modes hand off to their own success or fail coroutines and end here, skipping the Win
    /// state and the popups. PvP always shows the guild battle clear effect with a true result,
    /// whatever m_resultType holds. Other modes show a clear effect, set the player to Win, wait
    /// for stageClearFXDuration in scaled time, then open the right follow-up popup.
    /// </summary>
    IEnumerator ProcessStageClear()
    {
        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case eInGameMode.Rift:
                EodUIManager.Get.SetVisible("TranscendDungeonClearFX", true);
                break;
            case eInGameMode.GuildBattle:
            case eInGameMode.GuildRaid:
                if (m_resultType == (int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win)
                {
                    StartCoroutine(this.ProcessGuildSuccess());
                }
                else
                {
                    StartCoroutine(this.ProcessGuildFail());
                }
                yield break;
            case eInGameMode.PvP:
                {
                    EodUIGuildBattleClearFX guildBattleClearUI = EodUIManager.Get.GenerateUIUnit("GuildBattleClearFX") as EodUIGuildBattleClearFX;
                    guildBattleClearUI.SetVisible(true);
                    guildBattleClearUI.SetGuildBattleResult(true);
                    break;
                }
            default:
                EodUIManager.Get.SetVisible("StageClearFX", true);
                break;
        }

        EodEntity entity = EodSceneManager.Get.CurrentScene.GetMyEntity();

        if (entity != null)
        {
            entity.ChangeState(EodEntity.eState.Win);
        }

        yield return new WaitForSeconds(stageClearFXDuration);

        // *! UI Section
        if (EodUIManager.Get.ExistUIUnit(eStatePosition.ContinuousBattle.InToString()))
        {
            // The continuous battle UI fades back in only when that unit exists.
            StartCoroutine(EodContinuousBattleManager.Get.continuousBattleUI.FadeIn(fadeInDelayForGUI));
        }

        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case eInGameMode.PvP:
                SetPvpRankUpdate();
                break;
            // The follow-up popup is chosen on GuildOccupationWar; modes with no case of their own
            // get the reward popup.
            case eInGameMode.GuildOccupationWar:
                CreateOccupationClearResultPopup();
                break;
            default:
                SetRewardItemResultPopup();
                break;
        }
    }

    /// <summary>
    /// Resets the completion flag and raises the over-time flag, then starts the wait. The
    /// coroutine is started by name, which lets it be stopped with StopCoroutine using the same
    /// string.
    /// </summary>
    public void SetPvpRankUpdate()
    {
        m_checkPvPRankUpdate = false;
        m_checkPvPRankUpdateOverTime = true;

        StartCoroutine("ProcessSetPvpRankUpdate");
    }

    /// <summary>
    /// Sends the result to the rank server, then waits one frame at a time until
    /// m_checkPvPRankUpdate is set true elsewhere. The false value yielded has no meaning beyond a
    /// one-frame wait. Once released, the flags and the over-time counter are reset before the
    /// popup opens.
    /// </summary>
    private IEnumerator ProcessSetPvpRankUpdate()
    {
        EodRankServerManager.Get.SetPvPResulPlayerInfo(m_resultType);

        while (!m_checkPvPRankUpdate)
        {
            yield return false;
        }

        m_checkPvPRankUpdate = false;
        m_checkPvPRankUpdateOverTime = false;
        m_nowPvPRankUpdateOverTime = 0.0f;

        CreatePvPClearResultPopup();
     
        yield return true;
    }

    /// <summary>
    /// Builds the PvP result popup and wires its confirm, retry and stage select buttons back to
    /// this scene. It marks the PvP ranking quest completed, then logs a win or loss with the play
    /// time.
    /// </summary>
    void CreatePvPClearResultPopup()
    {
        EodUIPvPClearResult resultUI = EodUIManager.Get.GenerateUIUnit("PvPClearResult") as EodUIPvPClearResult;

        resultUI.OnConfirm += this.OnConfirm;
        resultUI.OnRetry += this.OnRetry;
        resultUI.OnStageSelect += this.OnStageSelect;
        resultUI.SetVisible(true);

        resultUI.SetPvPClearResultInformation(m_resultType);

        // * Achieve Section.
        EodQuestManager.Get.SetState(eQuestKindType.PvpRanking, PelveBex.EvilOfDarkness.Data.EodQuestEvent.eQuestState.Completed);

        if (m_resultType == (int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win)
        {
            AnalyticsManager.Instance.LogPVPWin(GamePlayTime);
        }
        else
        {
            AnalyticsManager.Instance.LogPVPLose(GamePlayTime);
        }
    }

    void CreateOccupationClearResultPopup()
    {
        EodUIOccupationResult resultUI = EodUIManager.Get.GenerateUIUnit("OccupationResult") as EodUIOccupationResult;
        resultUI.SetVisible(true);
    }

    /// <summary>
    /// Guardian stone rewards go through one or two extra popups before the reward list. The
    /// dungeon clear quest check runs straight away in both paths, not after those popups finish.
    /// </summary>
    public void SetRewardItemResultPopup()
    {
        if (m_isNewRewardGuardianStone || m_isGuardianStoneUpgrade)
        {
            StartCoroutine(ProcessRewardGuardianStone());
        }
        else
        {
            CreateRewardItemPopup();
        }

        EodQuestManager.Get.CheckDungeonClear(stage.GetGeneralTypeCode());
    }

    /// <summary>
    /// Two gates run one after the other. Each one either shows its popup and waits for a flag set
    /// elsewhere, or sets its own flag so the wait passes at once. For example, an upgrade with no
    /// new stone skips straight to the upgrade popup. The reward item popup comes last.
    /// </summary>
    IEnumerator ProcessRewardGuardianStone()
    {
        if (m_isNewRewardGuardianStone)
        {
            if (EodUIManager.Get.ExistUIUnit(eStatePosition.ContinuousBattle.InToString()))
            {
                // Continuous battle UI is hidden while the new stone is shown, so the fade-in
                // below can bring it back.
                EodUIManager.Get.SetVisible(eStatePosition.ContinuousBattle.InToString(), false);
            }

            EodUIManager.Get.SetVisible(eStatePosition.RewardGuardianStone.InToString(), true);
        }
        else
        {
            m_isNewRewardGuardianStone = false;
            m_checkNewRewardGuardianStone = true;
        }

        while (!m_checkNewRewardGuardianStone)
        {
            yield return false;
        }

        // Fades the continuous battle UI back in only if it exists and is currently hidden, so a
        // UI that is already visible is left alone.
        if (EodUIManager.Get.ExistUIUnit(eStatePosition.ContinuousBattle.InToString()) &&
            EodUIManager.Get.GetVisible(eStatePosition.ContinuousBattle.InToString()) == false)
        {
            StartCoroutine(EodContinuousBattleManager.Get.continuousBattleUI.FadeIn(fadeInDelayForGUI));
        }

        if (m_isGuardianStoneUpgrade)
        {
            EodUIGuardianStoneUpgradePopup guardianStoneUpgradePopupUI = EodUIManager.Get.GenerateUIUnit(eStatePosition.GuardianStoneUpgradePopup.InToString()) as EodUIGuardianStoneUpgradePopup;

            if (guardianStoneUpgradePopupUI != null)
            {
                // The popup gets the stage's number within its act and its general type code to
                // fill in its grade display.
                guardianStoneUpgradePopupUI.SetTranscendanceStageGrade(stage.GetStageNumberInAct(), stage.GetGeneralTypeCode());
                guardianStoneUpgradePopupUI.SetVisible(true);
            }
        }
        else
        {
            m_isGuardianStoneUpgrade = false;
            m_checkGuardianStoneUpgrade = true;
        }

        while (!m_checkGuardianStoneUpgrade)
        {
            yield return false;
        }

        CreateRewardItemPopup();
    }

    /// <summary>
    /// Fills the stage clear result popup. Handlers are attached and the popup is made visible and
    /// reset before the result values and reward items are set, then the auto-equipment check runs
    /// on the same reward list.
    /// </summary>
    void CreateRewardItemPopup()
    {
        EodUIStageClearResult resultUI = EodUIManager.Get.GenerateUIUnit("StageClearResult") as EodUIStageClearResult;

        if (resultUI != null)
        {
            resultUI.SetResult(null);
            resultUI.SetHasNextStage(stage.HasNextStage());

            resultUI.OnConfirm += this.OnConfirm;
            resultUI.OnStageSelect += this.OnStageSelect;
            resultUI.OnRetry += this.OnRetry;
            resultUI.OnNextStage += this.OnNextStage;
            resultUI.SetVisible(true);
            resultUI.Reset();

            resultUI.SetStageResultInformation(m_resultType, m_starGrade, m_stageExp, m_stageGold, m_characterLevel);

            resultUI.SetStageResultRewardItem(m_rewardItemList);
            CheckAutoEquipmentItem();
        }
    }

    /// <summary>
    /// Does nothing while a tutorial is in progress or a tutorial code is pending. Otherwise it
    /// offers the current character the best reward item for each of eight equipment slots, passing
    /// null for slots with no reward.
    /// </summary>
    void CheckAutoEquipmentItem()
    {
        // * StageClear Tutorial Check Section.
        if (EodTutorialManager.Get.m_nowProgressTutorialData != null || PelveBex.EvilOfDarkness.Define.GeneralTypeCode.IsNone(EodTutorialManager.Get.GetNowTutorialGeneralCode()) == false)
        {
            return;
        }

        PelveBex.EvilOfDarkness.Data.CharacterInfo currentCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        currentCharacter.CheckAutoEquipmentItem(HighestItemAbility(eEquipType.weapon));
        currentCharacter.CheckAutoEquipmentItem(HighestItemAbility(eEquipType.cap));
        currentCharacter.CheckAutoEquipmentItem(HighestItemAbility(eEquipType.outer));
        currentCharacter.CheckAutoEquipmentItem(HighestItemAbility(eEquipType.inner));
        currentCharacter.CheckAutoEquipmentItem(HighestItemAbility(eEquipType.gloves));
        currentCharacter.CheckAutoEquipmentItem(HighestItemAbility(eEquipType.boots));

        currentCharacter.CheckAutoEquipmentItem(HighestItemAbility(eEquipType.ornament_1));
        currentCharacter.CheckAutoEquipmentItem(HighestItemAbility(eEquipType.ornament_2));
    }

    /// <summary>
    /// Filters rewards by slot and takes the highest ImprovedAbility. Weapons with 5 and 9 yield
    /// the 9 one; equal values keep list order because the ordering is stable; no match yields
    /// null.
    /// </summary>
    ItemInfo HighestItemAbility(eEquipType equipType)
    {
        return m_rewardItemList.Where(target =>
        {
            return (target.EquipType == equipType);
        }).OrderByDescending(target =>
        {
            return target.ImprovedAbility;
        }).FirstOrDefault();
    }

    /// <summary>
    /// Card selection end leads to the result screen through a coroutine, so the card UI can fade
    /// first.
    /// </summary>
    void OnCardSelectFinished()
    {
        StartCoroutine(ProcessGameResult());
    }

    /// <summary>
    /// Waits for the card UI to fade out over half a second, then opens the result popup with
    /// buttons wired. It does not fill the result values or rewards the way CreateRewardItemPopup
    /// does.
    /// </summary>
    IEnumerator ProcessGameResult()
    {
        EodUIBase selectCardUI = EodUIManager.Get.GetUIUnit("StageClearSelectCard");
        yield return StartCoroutine(selectCardUI.FadeOut(0.5f));

        EodUIStageClearResult resultUI = EodUIManager.Get.GenerateUIUnit("StageClearResult") as EodUIStageClearResult;
        resultUI.SetResult(null);
        resultUI.SetHasNextStage(stage.HasNextStage());

        resultUI.OnConfirm += this.OnConfirm;
        resultUI.OnStageSelect += this.OnStageSelect;
        resultUI.OnRetry += this.OnRetry;
        resultUI.OnNextStage += this.OnNextStage;
        resultUI.SetVisible(true);
    }

    /// <summary>
    /// Only forwards to OnStageFail.
    /// </summary>
    void OnStageClearCheck()
    {
        OnStageFail();
    }

    /// <summary>
    /// Empty callback handed to the system message box, so pressing OK only closes the message.
    /// </summary>
    void OnMessageOk()
    {
    }

    /// <summary>
    /// Returns to town. Multi-touch presses are ignored. If the running tutorial matches the
    /// scene's progress code, it is reported complete and the code is reset to -1. In multiplayer
    /// Transcendence, party matching is ended before the load.
    /// </summary>
    void OnConfirm()
    {
        if(Input.touchCount > 1)
        {
            return;
        }
        if (EodTutorialManager.Get.m_nowProgressTutorialData != null && EodTutorialManager.Get.GetNowTutorialGeneralCode() == EodSceneManager.Get.m_progressTutorialCode)
        {
            EodSceneManager.Get.m_progressTutorialCode = -1;
            EodTutorialManager.Get.SendCompleteTutorialCode();
            EodTutorialManager.Get.EndNowProgressTutorial();
        }

        if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
        {
            EodPartyClientManager.Get.EndMatching();
        }

        EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.Town, eInGameMode.None);
    }

    /// <summary>
    /// Shows the currency display and opens the stage window for the current mode. Dungeon and
    /// Elite only use an existing window from GetUIUnit, while Weekly, Rift and DungeonWarrior get
    /// theirs from GenerateUIUnit. The state change and accomplishment request happen only when a
    /// window is found.
    /// </summary>
    void OnStageSelect()
    {
        EodUIManager.Get.SetVisible(eStatePosition.DisplayWorthes.InToString(), true);

        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case eInGameMode.Dungeon:
                {
                    EodUIStageSelect tempDungeonWindowUI = EodUIManager.Get.GetUIUnit(eStatePosition.StageSelect.InToString()) as EodUIStageSelect;

                    if (tempDungeonWindowUI != null)
                    {
                        EodStateManager.Get.InState(eStatePosition.NormalStageWindow);
                        tempDungeonWindowUI.SendNetworkGetStageNormalAccomplishmentsInAct(true);
                    }
                    break;
                }

            case eInGameMode.DungeonElite:
                {
                    EodUIEliteStageSelect tempDungeonWindowUI = EodUIManager.Get.GetUIUnit(eStatePosition.EliteStageSelect.InToString()) as EodUIEliteStageSelect;

                    if (tempDungeonWindowUI != null)
                    {
                        EodStateManager.Get.InState(eStatePosition.EliteStageWindow);
                        tempDungeonWindowUI.SendNetworkGetStageEliteAccomplishmentsInAct(true);
                    }
                    break;
                }

            case eInGameMode.Weekly:
                {
                    EodUIWeeklyStageSelect tempDungeonWindowUI = EodUIManager.Get.GenerateUIUnit(eStatePosition.WeeklyStageSelect.InToString()) as EodUIWeeklyStageSelect;

                    if (tempDungeonWindowUI != null)
                    {
                        EodStateManager.Get.InState(eStatePosition.WeeklyStageWindow);
                        tempDungeonWindowUI.SendNetworkGetStageWeeklyAccomplishmentsInDayEvent();
                    }
                    break;
                }

            case eInGameMode.Rift:
                {
                    EodUIRiftStageSelect tempDungeonWindowUI = EodUIManager.Get.GenerateUIUnit("RiftDungeon") as EodUIRiftStageSelect;

                    if (tempDungeonWindowUI != null)
                    {
                        EodStateManager.Get.InState(eStatePosition.RiftStageWindow);
                        tempDungeonWindowUI.SendNetworkGetStageRiftAccomplishmentEvent();
                    }
                    break;
                }

            case eInGameMode.Transcendence:
                EodStateManager.Get.InState(eStatePosition.TranscendentStageWindow);
                EodUIManager.Get.SetVisible("TranscendentDungeon", true);
                break;

            case eInGameMode.DungeonWarrior:
                {
                    EodUIGuardianRaidStageSelect tempDungeonWindowUI = EodUIManager.Get.GenerateUIUnit("GuardianRaidStageSelect") as EodUIGuardianRaidStageSelect;

                    if (tempDungeonWindowUI != null)
                    {
                        EodStateManager.Get.InState(eStatePosition.GuardianRaidStageWindow);
                        tempDungeonWindowUI.SendNetworkGetStageGuardianRaidAccomplishmentEvent();
                    }
                    break;
                }

            case eInGameMode.PvP:
                // PvP asks for a new arena match with the UI reconnect state. It then disables the
                // clear effect's animator before hiding it, so the effect does not stay on screen.
                EodNetworkCommon.Get.SendNetworkMatchStageArenaAsyncEvent(ePvPReConnectState.ePvPUI);

				// ランキング決定の段階は、まだFX終了が来ていなくて、閉じる時にターンオフされないため、結果窓を見せることができません。
				EodUIBase guildBattleClearUI = EodUIManager.Get.GetUIUnit("GuildBattleClearFX");
				if (guildBattleClearUI != null)
				{
					Animator animator = guildBattleClearUI.GetComponentInChildren<Animator>();
					if (animator != null)
						animator.enabled = false;
					guildBattleClearUI.SetVisible(false);
				}
                break;
        }
    }

    /// <summary>
    /// Returns true when the character has no PvP plays left: a count of 0 gives true and 3 gives
    /// false. A missing character also gives true.
    /// </summary>
    public bool CheckRankingEntranceInitState()
    {
        bool returnValue = true;

        PelveBex.EvilOfDarkness.Data.CharacterInfo currentCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (currentCharacter != null)
        {
            if ((int) currentCharacter.PvPRemainPlayCount > 0)
                returnValue = false;
        }
        else
        {

        }


        return returnValue;
    }

    /// <summary>
    /// Checks in order: multi-touch, PvP play count, guild battle games, entry cost, then inventory
    /// space. Each failure shows a message and returns; only when all pass is the current stage
    /// code stored and the mode's enter request sent. GuildBattle always returns inside its own
    /// branch, either with a message or by opening the guild battle window.
    /// </summary>
    void OnRetry()
    {
        if(Input.touchCount > 1)
        {
            return;
        }

        if (EodSceneManager.Get.m_eInGameMode == eInGameMode.PvP)
        {
            if (CheckRankingEntranceInitState() == true)
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(261), OnMessageOk, null);
                return;
            }
        }
        else if (EodSceneManager.Get.m_eInGameMode == eInGameMode.GuildBattle)
        {

            if (EodDataManager.Get.guildInfo.guildWarRemainGame <= 0)
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(261), OnMessageOk, null);
                return;
            }
            else
            {
                EodUIBase guildBattleUI = EodUIManager.Get.GenerateUIUnit(eStatePosition.GuildBattleWindow.InToString());

                if (guildBattleUI != null)
                {
                    EodStateManager.Get.InState(eStatePosition.GuildBattleWindow);
                    guildBattleUI.SetVisible(true);
                }
                return;
            }
        }

        PelveBex.EvilOfDarkness.Data.CharacterInfo currentCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        // Transcendence pays its entry cost in trans_start_count items, while other modes use the
        // scene manager's entry cost count. A shortfall also pauses continuous battle so it does
        // not retry again.
        if (EodSceneManager.Get.m_eInGameMode == eInGameMode.Transcendence)
        {
            if (currentCharacter.GetWorthesItemCount(eEquipType.trans_start_count) < stage.GetStageEntryCost())
            { 
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(228), null, null);
                EodContinuousBattleManager.Get.SetState(EodContinuousBattleManager.eContinuousBattleState.BattlePause);
                return;
            }
        }
        else
        {
            if (EodSceneManager.Get.GetEntryCostCount() < stage.GetStageEntryCost())
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                string messageText = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(7);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, messageText, null, null);
                EodContinuousBattleManager.Get.SetState(EodContinuousBattleManager.eContinuousBattleState.BattlePause);
                return;
            }
        }

        if (EodSceneManager.Get.m_eInGameMode != eInGameMode.PvP)
        {
            // Every mode except PvP needs at least InventoryCheckMinimum free inventory slots to
            // retry.
            if (PelveBex.EvilOfDarkness.Data.CharacterInfo.InventoryCheckMinimum > currentCharacter.GetInventoryResidual())
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                string messageText = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(232);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, messageText, null, null);
                EodContinuousBattleManager.Get.SetState(EodContinuousBattleManager.eContinuousBattleState.BattlePause);
                return;
            }
        }
        
        // The stage code is set before the switch. Transcendence replaces it with the stage number
        // of the last selected difficulty and sends nothing if that data is missing.
        EodDataManager.Get.CurrentSelectedStageCode = stage.GetGeneralTypeCode();

        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case eInGameMode.Dungeon:
                SendNetworkEnterStageNormal();
                break;

            case eInGameMode.DungeonElite:
                SendNetworkEnterStageElite();
                break;

            case eInGameMode.Transcendence:
                TranscendentStage tempTranscendenceData = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(EodDataManager.Get.m_LastSelectTranscendenceStage);

                if (tempTranscendenceData != null)
                {
                    EodDataManager.Get.CurrentSelectedStageCode = tempTranscendenceData.stageNumberInAct;
                    SendNetworkEnterStageTranscendent();
                }
                else
                {

                }

                break;

            case eInGameMode.Rift:
                SendNetworkEnterStageRift();
                break;

            case eInGameMode.DungeonWarrior:
                // DungeonWarrior does nothing at this point, even after passing every check above.
                break;

            case eInGameMode.Weekly:
                SendNetworkEnterStageWeekly();
                break;

            case eInGameMode.PvP:
                EodNetworkCommon.Get.SendNetworkMatchStageArenaAsyncEvent(ePvPReConnectState.ePvPInGameReplay);
                break;

            case eInGameMode.GuildBattle:
            case eInGameMode.GuildRaid:
                // Only GuildRaid reaches this case, since GuildBattle returned earlier. The stage
                // code comes from a fixed town table entry before the guild battle scene loads.
                Town townData = EodGameDatascriptManager.Get.TownTable.GetData(120900001); // 예외적으로 우선 map을 찾기 위해 사용
                EodDataManager.Get.CurrentSelectedStageCode = townData.generalTypeCode;

                EodGameManager.Get.SceneManager.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.GuildBattle, EodSceneManager.Get.m_eInGameMode);
                break;
        }
    }
    #endregion
}
