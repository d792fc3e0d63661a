/*
 * Resolves how a stage or battle ends in the gameplay scene. It covers moving to the next stage,
 * player death and stage failure, guild, guild 4v4 and PvP outcomes, analytics logging, and saving
 * the last played stage for each character slot. Most paths branch on the scene manager's current
 * in-game mode, then either send a stage-result request or start a coroutine that fades out the
 * UI, shows a result effect and waits. The shared flag isCompleted keeps the guild and PvP
 * handlers from resolving a result twice, and m_resultType is set to 1 for a win or 2 for a loss
 * before a result request goes out. Guild 4v4 round wins build up in m_BlueWin and m_RedWin until
 * one side reaches two.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.TableEnum;
using UnityEngine;

public sealed partial class EodSceneGamePlay : EodSceneStage
{
    /// <summary>
    /// Checks the entry cost and the free inventory before it changes any stage state. Each failed
    /// check shows an OK message and returns; otherwise it stores the next stage code and sends the
    /// enter request for the current mode.
    /// </summary>
    void OnNextStage()
    {
        // Does nothing while more than one finger is on the screen, so a multi-touch press does
        // not start the next stage.
        if (Input.touchCount > 1)
        {
            return;
        }

        // Compares the entry-cost count held by the scene manager with this stage's cost. For
        // example, holding 3 against a cost of 5 shows the message and returns before
        // CurrentSelectedStageCode is touched.
        if (EodSceneManager.Get.GetEntryCostCount() < stage.GetStageEntryCost())
        {
            // The state switches to the OK-message position before the message is set, and
            // OnMessageOk runs when the player confirms.
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);

            var message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(7);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message, OnMessageOk);
            return;
        }

        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        // Stops when the remaining inventory space is below the class's minimum, again before the
        // stage code changes.
        if (PelveBex.EvilOfDarkness.Data.CharacterInfo.InventoryCheckMinimum > characterInfo.GetInventoryResidual())
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);

            var message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(232);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message, OnMessageOk);
            return;
        }

        // Stored before the switch because the enter-stage request callbacks read
        // CurrentSelectedStageCode. Transcendence then overwrites it with the stage number in the
        // act.
        EodDataManager.Get.CurrentSelectedStageCode = stage.GetNextStageCode();

        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case eInGameMode.Normal:
                SendNetworkEnterStageNormal();
                break;
            case eInGameMode.Elite:
                SendNetworkEnterStageElite();
                break;
            case eInGameMode.Transcendence:
                {
                    // Transcendence sends no request here; only the stored stage code changes.
                    EodDataManager.Get.CurrentSelectedStageCode = stage.GetStageNumberInAct();
                }
                break;
            case eInGameMode.Rift:
                // Do Nothing...
                break;
            case eInGameMode.Weekly:
                // Do Nothing...
                break;
            case eInGameMode.GuardianRaid:
                break;
        }
    }

    /// <summary>
    /// Sets the camera's GuildTarget to the next blue-force player entity that the entity manager
    /// returns.
    /// </summary>
    private void OnMyEntityDie()
    {
        EodEntity nextTarget = EodEntityManager.Get.GetTeamNextEntity(EodEntity.eForce.Blue, EClassKind.Player);

        EodCamera.Get.GuildTarget = nextTarget;
    }

    /// <summary>
    /// Removes the player's die-time control from its ability status, if a player entity exists,
    /// then shows the StageRevival UI.
    /// </summary>
    private void OnStageFail()
    {
        if (myEntity != null)
        {
            myEntity.GetCombateAblility().PlayerDieTimeControlRemove();
        }

        EodUIManager.Get.SetVisible("StageRevival", true);
    }
    /// <summary>
    /// Records a loss (2) and sends the result request for the current mode. Transcendence, and any
    /// mode not listed, sends nothing.
    /// </summary>
    public void StartStageFailEvent()
    {
        m_resultType = 2;

        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case eInGameMode.Normal:
                SendNetworkStageResultNormal();
                break;
            case eInGameMode.Elite:
                SendNetworkStageResultElite();
                break;
            case eInGameMode.Transcendence:
                break;
            case eInGameMode.Rift:
                SendNetworkStageResultRift();
                break;
            case eInGameMode.Weekly:
                SendNetworkStageResultWeekly();
                break;
            case eInGameMode.GuardianRaid:
                SendNetworkStageResultGuardianRaid();
                break;
        }
    }
    /// <summary>
    /// Fades out the UI, then shows the stage-fail effect for stageFailedFXDuration seconds before
    /// loading the town scene. One frame after the load call it marks CurrentScene as failed and
    /// stops every coroutine running on this component.
    /// </summary>
    private IEnumerator ProcessStageFail()
    {
        yield return StartCoroutine(EodUIManager.Get.FadeOut(disappearUIDuration, false));

        EodUIManager.Get.SetVisible("StageFailFX", true);

        yield return new WaitForSeconds(stageFailedFXDuration);
        // Back to the town, where the mission fail pop-up's task reopens the stage select.
        EodSceneManager.Get.LoadScene(Type.Town, eInGameMode.None);

        // The failed state is written to CurrentScene one frame after LoadScene is called, not in
        // the same frame.
        yield return null;

        EodSceneManager.Get.CurrentScene.eStageClearState = eStageClearState.eFailed;
        StopAllCoroutines();
    }

    /// <summary>
    /// Settles a guild battle from surviving player counts. If no blue player is left, blue loses.
    /// Otherwise the camera is retargeted if needed and red is checked for zero players.
    /// </summary>
    private void OnGuildFail()
    {
        if (isCompleted)
        {
            return;
        }

        int blueForceEntityCount = EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Blue, EClassKind.Player);
        // With no blue players left, plain guild mode ends the match as a loss and sends the
        // result, while 4v4 counts a red round win.
        if (blueForceEntityCount <= 0)
        {
            switch (EodSceneManager.Get.m_eInGameMode)
            {
                case eInGameMode.Guild:
                    {
                        isCompleted = true;
                        m_resultType = 2;
                        SendNetworkStageResultGuildWarAsync();
                    }
                    break;
                case eInGameMode.Guild4v4:
                    {
                        StartCoroutine(ProcessGuild4v4(false));
                    }
                    break;
            }
        }
        else
        {
            // While blue players remain but the local player is missing or dead, the camera
            // follows a teammate. It changes target only when its current target is missing or
            // dead.
            if (myEntity == null || myEntity.IsDead)
            {
                if (EodCamera.Get.GuildTarget == null || EodCamera.Get.GuildTarget.IsDead)
                {
                    EodEntity nextTarget = EodEntityManager.Get.GetTeamNextEntity(EodEntity.eForce.Blue, EClassKind.Player);

                    EodCamera.Get.GuildTarget = nextTarget;
                }
            }

            int redForceEntityCount = EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red, EClassKind.Player);
            // With red wiped out, guild mode sends a win (1) and 4v4 records a blue round win. The
            // 4v4 path does not set isCompleted here; ProcessGuild4v4 sets it only once a side has
            // two wins.
            if (redForceEntityCount <= 0)
            {
                switch (EodSceneManager.Get.m_eInGameMode)
                {
                    case eInGameMode.Guild:
                        {
                            isCompleted = true;
                            m_resultType = 1;
                            SendNetworkStageResultGuildWarAsync();
                        }
                        break;
                    case eInGameMode.Guild4v4:
                        {
                            StartCoroutine(ProcessGuild4v4(true));
                        }
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Records a PvP loss once and starts the lose sequence. isCompleted makes any later call
    /// return at once.
    /// </summary>
    private void OnPvPMyPlayerFail()
    {
        if (isCompleted)
        {
            return;
        }

        isCompleted = true;
        m_resultType = 2;

        StartCoroutine(ProcessPvPLose());
    }

    /// <summary>
    /// Marks the scene cleared and calls OnStageClear with false. isCompleted is set only after
    /// OnStageClear returns, so code inside it still sees false.
    /// </summary>
    private void OnPvPEnemyFail()
    {
        if (isCompleted)
        {
            return;
        }

        EodSceneManager.Get.CurrentScene.eStageClearState = eStageClearState.eCleared;
        OnStageClear(false);

        isCompleted = true;
    }

    /// <summary>
    /// Public override with the same steps as OnPvPEnemyFail, guarded by the same isCompleted flag.
    /// </summary>
    public override void SetPvPEnemyFail()
    {
        if (isCompleted)
        {
            return;
        }

        EodSceneManager.Get.CurrentScene.eStageClearState = eStageClearState.eCleared;
        OnStageClear(false);

        isCompleted = true;
    }

    /// <summary>
    /// Final guild win sequence. It sets cleared and completed, fades out, shows the win effect and
    /// puts every blue-force entity in the Win state. After stageFailedFXDuration it opens the
    /// GuildBattleClear panel wired to OnConfirm and OnRetry with isWin true.
    /// </summary>
    private IEnumerator ProcessGuildSuccess()
    {
        eStageClearState = eStageClearState.eCleared;

        isCompleted = true;
        yield return StartCoroutine(EodUIManager.Get.FadeOut(disappearUIDuration, false));
        var resultUI = EodUIManager.Get.GenerateUIUnit("GuildBattleClearFX", null) as EodUIGuildBattleClearFX;
        resultUI.SetVisible(true);
        resultUI.SetGuildBattleResult(true);

        var playerForceEntitys = EodEntityManager.Get.GetListForceTypeEntity(EodEntity.eForce.Blue);

        foreach (var playerEntity in playerForceEntitys)
        {
            playerEntity.ActivateEntityState(EodEntity.eState.Win);
        }

        yield return new WaitForSeconds(stageFailedFXDuration);

        var clearUI = EodUIManager.Get.GenerateUIUnit("GuildBattleClear", null) as EodUIGuildBattleClear;
        if (clearUI != null)
        {
            clearUI.OnConfirm += OnConfirm;
            clearUI.OnRetry += OnRetry;
            clearUI.isWin = true;
            clearUI.SetVisible(true);
        }

        yield return null;
    }

    /// <summary>
    /// Loss counterpart of ProcessGuildSuccess. It follows the same fade, effect and panel steps,
    /// changes no entity states and passes false to the effect and to isWin. eStageClearState is
    /// set to eCleared here just as on the win path.
    /// </summary>
    private IEnumerator ProcessGuildFail()
    {
        eStageClearState = eStageClearState.eCleared;

        isCompleted = true;
        yield return StartCoroutine(EodUIManager.Get.FadeOut(disappearUIDuration, false));
        var resultUI = EodUIManager.Get.GenerateUIUnit("GuildBattleClearFX", null) as EodUIGuildBattleClearFX;
        resultUI.SetVisible(true);
        resultUI.SetGuildBattleResult(false);

        yield return new WaitForSeconds(stageFailedFXDuration);

        var clearUI = EodUIManager.Get.GenerateUIUnit("GuildBattleClear", null) as EodUIGuildBattleClear;
        if (clearUI != null)
        {
            clearUI.OnConfirm += OnConfirm;
            clearUI.OnRetry += OnRetry;
            clearUI.isWin = false;
            clearUI.SetVisible(true);
        }

        yield return null;
    }

    /// <summary>
    /// Rounds are counted from 1. With no wins it returns 1; after one blue win and one red win it
    /// returns 3.
    /// </summary>
    public int NowGuild4v4Round { get { return m_BlueWin + m_RedWin + 1; } }

    /// <summary>
    /// Records one 4v4 round result and updates the win marks. It then either ends the match at two
    /// wins or resets both teams for another round.
    /// </summary>
    private IEnumerator ProcessGuild4v4(bool isBlueWin)
    {
        if (isBlueWin)
        {
            m_BlueWin++;
        }
        else
        {
            m_RedWin++;
        }

        guildBattleUI.SetWinMarks(m_BlueWin, m_RedWin);

        // Best of three: the first side to reach two round wins ends the match. For example, blue
        // 2 and red 1 starts ProcessGuildSuccess. Each call raises only one counter, so both sides
        // cannot reach two in the same call.
        if (2 <= m_BlueWin)
        {
            isCompleted = true;
            StartCoroutine(ProcessGuildSuccess());
            yield break;
        }
        if (2 <= m_RedWin)
        {
            isCompleted = true;
            StartCoroutine(ProcessGuildFail());
            yield break;
        }

        // For a round that does not end the match, the state goes clearing start, then clearing
        // end, then none around the reset that follows.
        eStageClearState = eStageClearState.eClearingStart;

        var entitys = EodEntityManager.Get.GetListTeamEntity(EodEntity.eForce.Blue);
        entitys = entitys.Concat(EodEntityManager.Get.GetListTeamEntity(EodEntity.eForce.Red)).ToList();
        foreach (var entity in entitys)
        {
            // AI is turned off on every entity of both teams so no one acts during the
            // between-round count.
            entity.UseAI(false, 0, false);

            // An entity wins when its force matches the round winner: blue entities when isBlueWin
            // is true, red entities when it is false. All others are set to Die.
            var isWin = (entity.forceType == EodEntity.eForce.Blue && isBlueWin) || (entity.forceType == EodEntity.eForce.Red && !isBlueWin);
            entity.ChangeState(isWin ? EodEntity.eState.Win : EodEntity.eState.Die);
        }

        // Waits on the UI's middle time count before HP, UI and players are reset.
        yield return guildBattleUI.SetMiddleTimeCount();

        eStageClearState = eStageClearState.eClearingEnd;
        guildBattleUI.SetAllTeamMaxHPReset();
        guildBattleUI.Initialize();
        // Win marks are applied again after Initialize so the tally stays on screen for the new
        // round.
        guildBattleUI.SetWinMarks(m_BlueWin, m_RedWin);

        eStageClearState = eStageClearState.eNone;

        // Players are reloaded first; only then is the map's play trigger activated and the
        // clear-time check restarted.
        yield return StartCoroutine(LoadPlayers());
        map.PlayTrigger.Activate();
        StartCoroutine(CheckClearTime());
    }

    /// <summary>
    /// Decides a guild match when time runs out. It resets play time, picks the winner by player
    /// count and then by total team HP, freezes the living entities, and routes the result to 4v4
    /// round handling or to the guild result request.
    /// </summary>
    private void ProcessGuildTimeOver()
    {
        GamePlayTime = 0f;
        m_nOldTime = 0;

        var isWin = false;
        var blueNum = EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Blue, EClassKind.Player);
        var redNum = EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red, EClassKind.Player);
        // More players wins, for example blue 3 against red 2. With equal counts the higher total
        // HP wins, for example blue 1200 against red 900. Equal counts and equal HP count as a
        // blue loss.
        if (blueNum != redNum)
        {
            isWin = redNum < blueNum;
        }
        else
        {
            if (guildBattleUI.m_RedTeamAllHP != guildBattleUI.m_BlueTeamAllHP)
            {
                isWin = guildBattleUI.m_RedTeamAllHP < guildBattleUI.m_BlueTeamAllHP;
            }
            else
            {
                isWin = false;
            }
        }

        var playerForceEntitys = EodEntityManager.Get.GetListTeamEntity(EodEntity.eForce.Blue);
        playerForceEntitys = playerForceEntitys.Concat(EodEntityManager.Get.GetListTeamEntity(EodEntity.eForce.Red)).ToList();

        // Null and dead entities are skipped; every other entity has its AI stopped and is forced
        // idle.
        foreach (var playerEntity in playerForceEntitys)
        {
            if (playerEntity == null)
            {
                continue;
            }

            if (playerEntity.IsDead)
            {
                continue;
            }

            playerEntity.ForceAiStop();
            playerEntity.ForceIdle();
        }

        if (EodSceneManager.Get.m_eInGameMode == eInGameMode.Guild4v4)
        {
            StartCoroutine(ProcessGuild4v4(isWin));
        }
        else
        {
            // 1 means a win and 2 a loss, the same codes used elsewhere in this file.
            m_resultType = isWin ? 1 : 2;
            SendNetworkStageResultGuildWarAsync();
        }
    }

    /// <summary>
    /// Fades out, shows the win effect, then waits 3 seconds; nothing follows the wait in this
    /// coroutine.
    /// </summary>
    private IEnumerator ProcessPvPWin()
    {
        yield return StartCoroutine(EodUIManager.Get.FadeOut(disappearUIDuration, false));
        var resultUI = EodUIManager.Get.GenerateUIUnit("GuildBattleClearFX", null) as EodUIGuildBattleClearFX;
        resultUI.SetVisible(true);
        resultUI.SetGuildBattleResult(true);

        yield return new WaitForSeconds(3);

        yield return null;
    }

    /// <summary>
    /// Same fade and effect for a loss; after 3 seconds it calls SetPvpRankUpdate.
    /// </summary>
    private IEnumerator ProcessPvPLose()
    {
        yield return StartCoroutine(EodUIManager.Get.FadeOut(disappearUIDuration, false));
        var resultUI = EodUIManager.Get.GenerateUIUnit("GuildBattleClearFX", null) as EodUIGuildBattleClearFX;
        resultUI.SetVisible(true);
        resultUI.SetGuildBattleResult(false);

        yield return new WaitForSeconds(3);

        SetPvpRankUpdate();

        yield return null;
    }

    /// <summary>
    /// Fades out, then shows an OK message with the not-out-state variant. Confirming it loads the
    /// Login scene in Normal mode.
    /// </summary>
    private IEnumerator ProcessPvPRankUpdateFail()
    {
        yield return StartCoroutine(EodUIManager.Get.FadeOut(disappearUIDuration, false));

        var failedMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(263);
        EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, failedMessage, () =>
        {
            EodSceneManager.Get.LoadScene(Type.Login, eInGameMode.Normal);
        });

        yield return null;
    }

    /// <summary>
    /// Saves the current stage's act and stage number under a registry key chosen by the selected
    /// character ID. IDs 0 to 5 map to slots 0 to 5; any other ID saves nothing.
    /// </summary>
    public void SaveLastPlayNormalStage()
    {
        var lpsData = new CStagePlayData();
        lpsData.UserID = EodDataManager.Get.SelectCharacterID;
        lpsData.StageActNo = stage.GetActNumber();
        lpsData.StageNo = stage.GetStageNumberInAct();
        switch (EodDataManager.Get.SelectCharacterID)
        {
            case 0:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot0_Class, lpsData);
                break;
            case 1:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot1_Class, lpsData);
                break;
            case 2:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot2_Class, lpsData);
                break;
            case 3:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot3_Class, lpsData);
                break;
            case 4:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot4_Class, lpsData);
                break;
            case 5:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot5_Class, lpsData);
                break;
        }
    }

    /// <summary>
    /// Elite version of SaveLastPlayNormalStage, with the same slot mapping for IDs 0 to 5 and
    /// elite registry keys.
    /// </summary>
    public void SaveLastPlayEliteStage()
    {
        var lpsData = new CStagePlayData();
        lpsData.UserID = EodDataManager.Get.SelectCharacterID;
        lpsData.StageActNo = stage.GetActNumber();
        lpsData.StageNo = stage.GetStageNumberInAct();
        switch (EodDataManager.Get.SelectCharacterID)
        {
            case 0:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot0_Class, lpsData);
                break;
            case 1:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot1_Class, lpsData);
                break;
            case 2:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot2_Class, lpsData);
                break;
            case 3:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot3_Class, lpsData);
                break;
            case 4:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot4_Class, lpsData);
                break;
            case 5:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot5_Class, lpsData);
                break;
        }
    }

    /// <summary>
    /// Builds a mode name and a stage label and reads combat stats from the player's ability
    /// status. It then sends a dungeon-clear log and a cheat-check log, and resets the shared
    /// analytics record after both have read it.
    /// </summary>
    private void AnalyticsDungeonClearLog(int act, int stageInAct, float clearsecond, int level, int guardianLevel)
    {
        // Modes other than the six listed produce an empty mode name.
        string currentMode = (EodSceneManager.Get.m_eInGameMode == eInGameMode.Normal) ? "NORMAL" :
                                    (EodSceneManager.Get.m_eInGameMode == eInGameMode.Elite) ? "ELITE" :
                                    (EodSceneManager.Get.m_eInGameMode == eInGameMode.Weekly) ? "WEEKLY" :
                                        (EodSceneManager.Get.m_eInGameMode == eInGameMode.Rift) ? "RIFT" :
                                            (EodSceneManager.Get.m_eInGameMode == eInGameMode.Transcendence) ? "TRANSCENDENCE" :
                                                (EodSceneManager.Get.m_eInGameMode == eInGameMode.GuardianRaid) ? "GUARDIANRAID" : string.Empty;
        // The label is "act-stage", so act 2 stage 7 gives "2-7". Act 0 uses the stage number
        // alone, giving "7".
        string currentStageNum = string.Format("{0}-{1}", act, stageInAct);
        if (act == 0)
        {
            currentStageNum = stageInAct.ToString();
        }
        string currentClassName = EodDataManager.Get.selectClassType.ToString();
        EodAbilityStatus abilityStatus = myEntity.GetCombateAblility();

        int BattlePower = abilityStatus.GetBattlePower();
        int AttackPower = (int)abilityStatus.GetAttackPow(true);
        int DefencePower = (int)abilityStatus.GetDefensePower();
        int HP = (int)abilityStatus.GetHealthPoint();

        // Attack speed reads the total option and move speed the base option. These values and the
        // three rates feed only the cheat check.
        float attackSpeed = abilityStatus.GetAttackSpeed(eOptionDataType.TotalOption);
        float moveSpeed = abilityStatus.GetMoveSpeed(eOptionDataType.BaseOption);
        float disconnectedRate = abilityStatus.GetDamageDecrease();
        float avoidRate = abilityStatus.GetAvoidRate();
        float criticalRate = abilityStatus.GetCriticalRate();

        AnalyticsManager.Instance.LogClearDungeon(currentMode, currentStageNum, clearsecond, currentClassName, level, guardianLevel, BattlePower, AttackPower, DefencePower, HP);
        AnalyticsManager.Instance.CheckCheatUser(EodDataManager.Get.Nickname, BattlePower, EodDataManager.Get.analyticsRecord.HitCount, EodDataManager.Get.analyticsRecord.CriticalHitCount, attackSpeed, moveSpeed, disconnectedRate, avoidRate, EodDataManager.Get.analyticsRecord.AverageDamage, criticalRate, EodDataManager.Get.analyticsRecord.UsedSkillCount);

        EodDataManager.Get.analyticsRecord.Reset();
    }

    /// <summary>
    /// Failure version of AnalyticsDungeonClearLog: the stage part arrives as a string, only the
    /// failed-dungeon log is sent, and the analytics record is not reset.
    /// </summary>
    private void AnalyticsDungeonFailedLog(int act, string stageInAct, float clearsecond, int level, int guardianLevel)
    {
        string currentMode = (EodSceneManager.Get.m_eInGameMode == eInGameMode.Normal) ? "NORMAL" :
                                    (EodSceneManager.Get.m_eInGameMode == eInGameMode.Elite) ? "ELITE" :
                                    (EodSceneManager.Get.m_eInGameMode == eInGameMode.Weekly) ? "WEEKLY" :
                                        (EodSceneManager.Get.m_eInGameMode == eInGameMode.Rift) ? "RIFT" :
                                            (EodSceneManager.Get.m_eInGameMode == eInGameMode.Transcendence) ? "TRANSCENDENCE" :
                                                (EodSceneManager.Get.m_eInGameMode == eInGameMode.GuardianRaid) ? "GUARDIANRAID" : string.Empty;
        string currentStageNum = string.Format("{0}-{1}", act, stageInAct);
        if (act == 0)
        {
            // With act 0 the stage string is used as given, with no act prefix.
            currentStageNum = stageInAct; 
        }
        string currentClassName = EodDataManager.Get.selectClassType.ToString();
        EodAbilityStatus abilityStatus = myEntity.GetCombateAblility();

        int BattlePower = abilityStatus.GetBattlePower();
        int AttackPower = (int)abilityStatus.GetAttackPow(true);
        int DefencePower = (int)abilityStatus.GetDefensePower();
        int HP = (int)abilityStatus.GetHealthPoint();

        AnalyticsManager.Instance.LogFailedDungeon(currentMode, currentStageNum, clearsecond, currentClassName, level, guardianLevel, BattlePower, AttackPower, DefencePower, HP);
    }

    /// <summary>
    /// Chooses the gold log by mode: Transcendence and Rift have their own logs, and every other
    /// mode uses the general dungeon gold log.
    /// </summary>
    private void AnalyticsDungeonClearRewardGoldLog(int rewardGold, int level, int guardianLevel)
    {
        if (EodSceneManager.Get.m_eInGameMode == eInGameMode.Transcendence)
        {
            AnalyticsManager.Instance.LogTrancendenceDungeonGetGold(rewardGold, level, guardianLevel);
        }
        else if (EodSceneManager.Get.m_eInGameMode == eInGameMode.Rift)
        {
            AnalyticsManager.Instance.LogCrackDungeonGetGold(rewardGold, level, guardianLevel);
        }
        else
        {
            AnalyticsManager.Instance.LogDungeonGetGold(rewardGold, level, guardianLevel);
        }
    }

    /// <summary>
    /// Stores the player and character notice flags on the selected character. If the instant item
    /// scheduler flag is then on, it asks the server for event playing states. Without a selected
    /// character it does nothing.
    /// </summary>
    private void CheckHotTimeEvent(uint playerNotice, uint characterNotice)
    {
        var characterData = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterData == null)
        {
            return;
        }

        characterData.noticeStateInfo.SetNotice(playerNotice, characterNotice);
        var isActiveNoticeScheduler = characterData.noticeStateInfo.GetNoticeCheckValue(eNoticeState.checkInstantitemScheduler);
        if (isActiveNoticeScheduler)
        {
            SendNetworkEventCheckPlayingStates();
        }
    }

    /// <summary>
    /// Finds the rift stage open to the selected character and returns its general type code. It
    /// falls back to the first rift table row when there is no character or no row for the computed
    /// wave level.
    /// </summary>
    public int SetRiftStageInformation()
    {
        var characterData = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterData != null)
        {
            var defaultTable = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1000001);

            float guardianLevel = (int)characterData.GuardianLevel;
            float characterLevel = characterData.Level;
            float defaultLevel = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1000001).value;
            float count = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1000002).value;

            characterLevel = characterData.Level;
            // Guardian level is raised to at least 1 and forced to 1 below character level 50, so
            // guardian levels only count from level 50.
            if (guardianLevel < 1.0f)
            {
                guardianLevel = 1;
            }

            if (guardianLevel >= 1.0f && characterData.Level < 50)
            {
                guardianLevel = 1;
            }

            // Open count is ceil(((guardian + (level - 19) × 50) / defaultLevel) × count). For
            // example, with table values 100 and 2, level 20 and guardian 1 give (1 + 50) / 100 ×
            // 2 = 1.02, which rounds up to 2.
            float openstageValue = ((guardianLevel + (characterLevel - 19f) * 50f)
                / defaultLevel) * count;

            float open = Mathf.CeilToInt(openstageValue);

            // Maps the open count to a wave level in steps of 5: 1 gives 1, 2 gives 6, 3 gives 11.
            int calcStageValue = (int)((open - 1) * 5f) + 1;

            var riftStageData = EodGameDatascriptManager.Get.RiftStageTable.GetDataByWaveLevel(calcStageValue);
            if (riftStageData != null)
            {
                return riftStageData.generalTypeCode;
            }
        }

        return EodGameDatascriptManager.Get.RiftStageTable.GetDataFirst().generalTypeCode;
    }

    /// <summary>
    /// Shows the waiting UI, fetches the EnterStageNormal event, and attaches the transfer and
    /// complete callbacks before Transfer. The request is then filled by
    /// OnTransferEnterStageNormal.
    /// </summary>
    private void SendNetworkEnterStageNormal()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        this.enterStageNormalEvent = EodNetworkManager.Get.GetEventHandlerTest<EnterStageNormalEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.EnterStageNormal);
        this.enterStageNormalEvent.OnTransfer = new NetworkEvent<EnterStageNormal.Request, EnterStageNormal.Response>.CallbackTransfer(this.OnTransferEnterStageNormal);
        this.enterStageNormalEvent.OnComplete = new NetworkEvent<EnterStageNormal.Request, EnterStageNormal.Response>.CallbackComplete(this.OnCompleteEnterStageNormal);
        this.enterStageNormalEvent.Transfer();
    }

    /// <summary>
    /// Fills the enter-stage request from the saved auto-login account and the selected character.
    /// If the account cannot be loaded it returns without filling anything. ulong.Parse throws when
    /// the saved number is not numeric.
    /// </summary>
    private void OnTransferEnterStageNormal(EnterStageNormal.Request request)
    {
        CAutoLoginAccount loginAcount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, loginAcount) == false)
        {
            return;
        }

        var characterData = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterData != null)
        {
            request.characterId = characterData.CharacterID;
            request.authenticationNumber = ulong.Parse(loginAcount.strAutoLoginNumber);
            request.stageCode = EodDataManager.Get.CurrentSelectedStageCode;
            request.autoUsingSequalceSkill = EodDataManager.Get.GetAutoConnectionSkillState(eInGameMode.Normal);
            request.ignoreInventoryWarning = characterData.IgnoreInventoryWarning();
        }
        else
        {
        }

        // Each bonus-ticket check that passes for Normal mode adds that ticket equipment's general
        // type code, in the order equip, gold, item. The list becomes applyEnchantedEffects, an
        // empty array when no check passes.
        List<int> revivalTickets = new List<int>();
        if (EodDataManager.Get.CheckIncreaseTicket(eInGameMode.Normal, eBonusType.GetEquip, false))
        {
            revivalTickets.Add((int)characterData.GetWorthesType(eEquipType.BonusTicketProtectEquip).GeneralTypeCode);
        }
        if (EodDataManager.Get.CheckIncreaseTicket(eInGameMode.Normal, eBonusType.Gold, false))
        {
            revivalTickets.Add((int)characterData.GetWorthesType(eEquipType.BonusTicketProtectGold).GeneralTypeCode);
        }

        if (EodDataManager.Get.CheckIncreaseTicket(eInGameMode.Normal, eBonusType.ItemDropRate, false))
        {
            revivalTickets.Add((int)characterData.GetWorthesType(eEquipType.BonusTicketProtectItem).GeneralTypeCode);
        }

        request.applyEnchantedEffects = revivalTickets.ToArray();

        // Builds a text summary of the request: authentication number, character ID, stage code,
        // then one "[index] : code" line per effect, such as "[0] : code".
        StringBuilder str = new StringBuilder();
        str.AppendLine("request.authenticationNumber : " + request.authenticationNumber);
        str.AppendLine("request.characterID : " + request.characterId);
        str.AppendLine("request.stageCode : " + request.stageCode);
        if (request.applyEnchantedEffects != null)
        {
            str.AppendLine("applyEnchanedEffect : ");
            for (int i = 0; i < request.applyEnchantedEffects.Length; i++)
            {
                int InventorySlotNumber = request.applyEnchantedEffects[i];
                str.AppendLine(string.Format("[{0}] : {1}", i, InventorySlotNumber));
            }
        }
    }
}
