/*
 * Reports the end of a stage to the game server and applies the server's reply, for rift,
 * transcendence, asynchronous arena, occupation war and guild war play. Each mode uses the same
 * steps: a Send method shows a blocking waiting UI, gets the event handler for the mode's protocol
 * code, binds an OnTransfer callback that fills the request and an OnComplete callback that reads
 * the response, then calls Transfer. Every request starts from the auto-login number read from the
 * registry and the local character ID, plus mode-specific scene state such as m_resultType,
 * GamePlayTime and stage numbers. Replies update shared fields (m_stageExp, m_starGrade,
 * m_stageGold, m_rewardItemList and others) and character data before PostProcessStageClear runs.
 * A null response always opens an error dialog whose OK button leaves for the village scene.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.TableEnum;
using UnityEngine;
using ClearStageRiftWave = PelveBex.EvilOfDarkness.Protocol.Game.ClearStageRiftWave;
using StageResultArenaAsync = PelveBex.EvilOfDarkness.Protocol.Game.StageResultArenaAsync;
using StageResultGuildWarAsync = PelveBex.EvilOfDarkness.Protocol.Game.StageResultGuildWarAsync;
using StageResultOccupationWar = PelveBex.EvilOfDarkness.Protocol.Game.StageResultOccupationWar;
using StageResultRift = PelveBex.EvilOfDarkness.Protocol.Game.StageResultRift;
using StageResultTranscendence = PelveBex.EvilOfDarkness.Protocol.Game.StageResultTranscendence;

/// <summary>
/// 게임 플레이 씬(던전, 트랜센던스 클리어 판정/결과)
/// </summary>
public sealed partial class EodSceneGamePlay : EodSceneStage
{
    #region Rift

    /// <summary>
    /// 차원의균열 결과 전송
    /// </summary>
    /// <param name="request"></param>
    private void OnTransferStageResultRift(StageResultRift.Request request)
    {
        // A fresh holder is filled from the registry; if the auto-login entry cannot be loaded the
        // method returns and the request keeps whatever default values it already had.
        CAutoLoginAccount autoLoginAccountReg = new CAutoLoginAccount();
        if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccountReg, PelveBex.EvilOfDarkness.Define.Character.eClass.None))
        {
            return;
        }

        // ulong.Parse throws a FormatException if the stored login number is not a plain unsigned
        // integer, so the registry value must hold digits only.
        request.authenticationNumber = ulong.Parse(autoLoginAccountReg.strAutoLoginNumber);
        request.characterId = myEntity.CharacterInfo.CharacterID;
        request.stageGrade = stage.GetActNumber();
        // The cleared wave is the stage's position in its act plus the scene's added waves, minus
        // one. For example, stage 3 in the act with 1 added wave gives 3 + 1 - 1 = 3.
        request.clearedWaveLevel = stage.GetStageNumberInAct() + EodSceneManager.Get.CurrentScene.GetAddWave() - 1;
        // This auth number is replaced by every wave-clear reply (see
        // OnCompleteClearStageRiftWave), so the final result carries the value from the last wave
        // the server accepted.
        request.waveAuthNumber = EodDataManager.Get.m_nowRiftDungeonWaveAuthNumber;
        // Rounded up, so 61.2 seconds of play is sent as 62 rather than truncated to 61.
        request.playSeconds = (int)System.Math.Ceiling(GamePlayTime);

        // Rift results are always sent as single play with a stage auth number of 0.
        request.partyPlayMode = (sbyte)ePartyPlayMode.Single;
        request.stageAuthNumber = 0;
    }

    /// <summary>
    /// 차원의균열 결과 수신
    /// </summary>
    /// <param name="result"></param>
    /// <param name="response"></param>
    private void OnCompleteStageResultRift(int result, StageResultRift.Response response)
    {
        // The waiting UI shown by the Send method is removed first, whether or not the reply
        // arrived.
        EodUIManager.Get.RemoveWaitingUI();
        if (response != null)
        {
            CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            // When the scene has at least one added wave, the result is forced to Clear in both
            // the response and m_resultType, whatever the server or local play decided. The switch
            // below then takes the Clear branch.
            if (EodSceneManager.Get.CurrentScene.GetAddWave() >= 1)
            {
                response.resultType = (int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Clear;
                m_resultType = (int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Clear;
            }

            // The branch is chosen by the local m_resultType, not by response.resultType; the
            // Clear branch then copies the server's result type back into m_resultType.
            switch ((PelveBex.EvilOfDarkness.Define.Stage.eResult)m_resultType)
            {
                case PelveBex.EvilOfDarkness.Define.Stage.eResult.Clear:
                    // Experience arrives wider than int and is cast down here; the next-level
                    // lookup below works from this int value.
                    m_stageExp = (int)response.experience;
                    m_starGrade = response.clearGrade;
                    m_resultType = response.resultType;

                    character.AdmissionRechargeDateTime = response.admissionRechargeDateTime;
                    EodGameManager.Get.ServerdateTime = response.nowTime;

                    // Characters below level 50 get their next level from the normal experience
                    // table; at 50 and above the guardian level table is used instead.
                    if (character.Level < 50)
                        m_characterLevel = EodDataManager.Get.GetCharacterNextLevel(m_stageExp);
                    else
                        m_characterLevel = EodDataManager.Get.GetCharacterGuardiansNextLevel(m_stageExp);

                    // The server's admission count is applied through AddWorthesItemCount with the
                    // flag set to true, unlike the reward worths below, which pass false.
                    character.AddWorthesItemCount(eEquipType.Chapter_Admission, response.admission, true);
                    if (response.rewardEquipments != null)
                    {
                        // Every reward equipment becomes an ItemInfo marked new, is logged to
                        // analytics and is added to the result list shown after the stage.
                        foreach (EquipmentItem rewardItem in response.rewardEquipments)
                        {
                            ItemInfo _itemInfo = new ItemInfo(rewardItem);
                            _itemInfo.IsNewItem = true;
                            AnalyticsManager.Instance.LogGetItemInDungeon((int)_itemInfo.Grade, _itemInfo.ItemData.lorvitorItem, _itemInfo.EquipType == eEquipType.Belt);
                            m_rewardItemList.Add(_itemInfo);

                            // Only these nine equipment slots can trigger a chat notice; any other
                            // equip type falls out of the switch without one.
                            switch (_itemInfo.EquipType)
                            {
                                case eEquipType.Weapon:
                                case eEquipType.HeadArmor:
                                case eEquipType.Boots:
                                case eEquipType.BreastPlate:
                                case eEquipType.ShoulderArmor:
                                case eEquipType.Belt:
                                case eEquipType.Gloves:
                                case eEquipType.Necklace:
                                case eEquipType.Ring:
                                    {
                                        // The notice fires when the item grade reaches the
                                        // threshold. With a NoticeItemGrade of 5, a grade 5 item
                                        // sends a notice and a grade 4 item does not.
                                        if ((int)_itemInfo.Grade >= EodGameManager.Get.NoticeItemGrade)
                                        {
                                            // The notice carries the stage name in the current
                                            // language, looked up from the stage's name text key.
                                            string stageName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(stage.GetNameTextKey());
                                            EodChatServerManager.Get.SetNoticeMessageInfo(_itemInfo, stageName);
                                        }
                                    }
                                    break;
                            }
                        }

                        // The quest update receives the number of reward equipments, so a non-null
                        // empty array reports a count of 0.
                        EodQuestManager.Get.SetState(eQuestKindType.ItemGain, EodQuestEvent.eQuestState.Completed, response.rewardEquipments.Length);
                    }


                    if (response.rewardWorthes != null)
                    {
                        foreach (Worth data in response.rewardWorthes)
                        {
                            // AddWorthesItemCount adds the amount to the character and returns the
                            // matching item; its EquipType decides whether the reward counts as
                            // gold.
                            ItemInfo item = character.AddWorthesItemCount(data.worthCode, data.amount, false);
                            if (item.EquipType == eEquipType.Gold)
                            {
                                // Gold is assigned, not added, so if the reply lists several gold
                                // entries, the last amount is the one shown and logged.
                                m_stageGold = data.amount;
                            }
                            else
                            {
                                // Non-gold worths are shown as separate result entries built from
                                // the worth code, the amount and the equip type of the item the
                                // character holds.
                                ItemInfo worthItem = new ItemInfo();
                                worthItem.GeneralTypeCode = (ObscuredInt)data.worthCode;
                                worthItem.Count = data.amount;
                                worthItem.EquipType = item.EquipType;

                                m_rewardItemList.Add(worthItem);
                            }
                        }
                    }

                    // A clear wave level of exactly 5 is logged as a dungeon clear. Any other
                    // level is logged as a failure at the next wave, e.g. act 2 with wave level 3
                    // becomes "2-4".
                    if (response.clearWaveLevel == 5)
                    {
                        AnalyticsDungeonClearLog(0, stage.GetActNumber(), GamePlayTime, character.Level, character.GuardianLevel);
                    }
                    else
                    {
                        AnalyticsDungeonFailedLog(0, stage.GetActNumber().ToString() + string.Format("-{0}", response.clearWaveLevel + 1), GamePlayTime, character.Level, character.GuardianLevel);
                    }

                    // Notices attached to the reply are passed on so any hot-time event can be
                    // checked before the result screen.
                    CheckHotTimeEvent(response.playerNotice, response.playerCharacterNotice);

                    // m_stageGold is 0 here unless a gold worth was found above, or it keeps an
                    // earlier value if the field was set before this method.
                    AnalyticsDungeonClearRewardGoldLog(m_stageGold, character.Level, character.GuardianLevel);

                    // Runs only after experience, level, rewards and gold are stored, since the
                    // post-processing step follows the fields filled in above.
                    PostProcessStageClear();
                    break;
                case PelveBex.EvilOfDarkness.Define.Stage.eResult.Failed:
                    // The failure label joins the act number and the server's wave level with no
                    // separator and no +1, unlike the Clear branch.
                    AnalyticsDungeonFailedLog(0, stage.GetActNumber().ToString() + response.clearWaveLevel, GamePlayTime, character.Level, character.GuardianLevel);

                    // The fade-out starts before the fail coroutine, which handles what follows a
                    // failed stage.
                    EodSceneManager.Get.CurrentScene.SetFadeOutUI();
                    StartCoroutine(ProcessStageFail());
                    break;
                default:
                    // Any other result type is treated like a network error: text key 271 plus the
                    // numeric result code, with OnNetworkError bound to the OK button.
                    string message = string.Format("{0} result : {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271), result);
                    EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, message, OnNetworkError);
                    break;
            }
        }
        else
        {
            // A null response means the call failed; the same message and village return are used
            // as for an unknown result type.
            string message = string.Format("{0} result : {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271), result);
            EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, message, OnNetworkError);
        }
    }

    /// <summary>
    /// 차원의균열 중 웨이브 클리어 통신
    /// </summary>
    public void SendNetworkClearStageRiftWaveEvent()
    {
        // The waiting UI stays up until OnCompleteClearStageRiftWave removes it.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // The handler is fetched again on every send, and both callbacks are assigned before
        // Transfer so the request is filled and the reply is handled by this scene.
        clearStageRiftWaveEvent = EodNetworkManager.Get.GetEventHandlerTest<ClearStageRiftWaveEvent>(eProtocolCode.C2G_CLEAR_STAGE_RIFT_WAVE);
        clearStageRiftWaveEvent.OnTransfer = OnTransferClearStageRiftWave;
        clearStageRiftWaveEvent.OnComplete = OnCompleteClearStageRiftWave;

        clearStageRiftWaveEvent.Transfer();
    }

    /// <summary>
    /// 차원의균열 중 웨이브 클리어 요청
    /// </summary>
    /// <param name="request"></param>
    private void OnTransferClearStageRiftWave(ClearStageRiftWave.Request request)
    {
        CAutoLoginAccount autoLoginAccountReg = new CAutoLoginAccount();

        // As with the stage result, a failed registry load leaves the request unfilled.
        if (false == EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccountReg, PelveBex.EvilOfDarkness.Define.Character.eClass.None))
        {
            return;
        }

        request.authenticationNumber = ulong.Parse(autoLoginAccountReg.strAutoLoginNumber);
        request.characterId = myEntity.CharacterInfo.CharacterID;
        request.waveAuthNumber = EodDataManager.Get.m_nowRiftDungeonWaveAuthNumber;
        request.stageGrade = stage.GetActNumber();
        // Uses the same wave formula as the final rift result: stage 3 in the act with 2 added
        // waves reports 3 + (2 - 1) = 4.
        request.nowClearedWaveLevel = stage.GetStageNumberInAct() + (EodSceneManager.Get.CurrentScene.GetAddWave() - 1);
    }

    /// <summary>
    /// 차원의균열 중 웨이브 클리어 결과 수신
    /// </summary>
    /// <param name="result"></param>
    /// <param name="response"></param>
    private void OnCompleteClearStageRiftWave(int result, ClearStageRiftWave.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        if (response != null)
        {
            // The new auth number is stored for the next wave-clear request and for the final rift
            // result, both of which read it back.
            EodDataManager.Get.m_nowRiftDungeonWaveAuthNumber = response.waveAuthNumber;

            // 몬스터 전부 처지하고 결과 받기 전에 포탈을 다시 사용해서 다음 스테이지로 이동시 웨비보를 증가 시키지 못함.
            if (map != null)
            {
                // Clearing this flag lets the play trigger send the next wave-clear message; while
                // it stays set, moving through a portal before the reply arrives does not advance
                // the wave.
                map.PlayTrigger.CheckRiftStageWaveNetwork = false;
            }
        }
        else
        {
            string message = string.Format("{0} result : {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271), result);
            EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, message, OnNetworkError);
        }
    }

    #endregion Rift

    #region Transcendence

    /// <summary>
    /// 트랜센던스 스테이지 결과 통신
    /// </summary>
    private void SendNetworkStageResultTranscendence()
    {
        // Shown before the request so that input is blocked until
        // OnCompleteStageResultTranscendence removes it.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // Callbacks are bound on each send, before Transfer, so the reply is handled here.
        stageResultTranscendenceEvent = EodNetworkManager.Get.GetEventHandlerTest<StageResultTranscendenceEvent>(eProtocolCode.C2G_STAGE_RESULT_TRANSCENDENCE);
        stageResultTranscendenceEvent.OnTransfer = OnTransferStageResultTranscendence;
        stageResultTranscendenceEvent.OnComplete = OnCompleteStageResultTranscendence;

        stageResultTranscendenceEvent.Transfer();
    }

    /// <summary>
    /// 트랜센던스 스테이지 결과 전송
    /// </summary>
    /// <param name="request"></param>
    private void OnTransferStageResultTranscendence(StageResultTranscendence.Request request)
    {
        CAutoLoginAccount autoLoginAccountReg = new CAutoLoginAccount();
        if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccountReg, PelveBex.EvilOfDarkness.Define.Character.eClass.None))
            return;

        request.authenticationNumber = ulong.Parse(autoLoginAccountReg.strAutoLoginNumber);
        request.characterId = myEntity.CharacterInfo.CharacterID;
        // The local result type is sent as an sbyte, so it must fit in the range -128 to 127.
        request.stageResult = (sbyte)m_resultType;
        request.stageCode = stage.GetGeneralTypeCode();
        request.playSeconds = (int)System.Math.Ceiling(GamePlayTime);

        // Multi-player transcendence is reported as party play; every other network mode is
        // reported as single.
        if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
        {
            request.partyPlayMode = (sbyte)ePartyPlayMode.Party;
        }
        else
        {
            request.partyPlayMode = (sbyte)ePartyPlayMode.Single;
        }

        request.stageAuthNumber = 0;
    }

    /// <summary>
    /// 트랜센던스 스테이지 결과 수신
    /// </summary>
    /// <param name="result"></param>
    /// <param name="response"></param>
    private void OnCompleteStageResultTranscendence(int result, StageResultTranscendence.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        if (response != null)
        {
            CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            // Clear and Failed share one path, so a failed transcendence still applies experience,
            // rewards and post-processing; any other result type shows the error dialog.
            switch ((PelveBex.EvilOfDarkness.Define.Stage.eResult)m_resultType)
            {
                case PelveBex.EvilOfDarkness.Define.Stage.eResult.Clear:
                case PelveBex.EvilOfDarkness.Define.Stage.eResult.Failed:
                    m_stageExp = (int)response.experience;
                    m_starGrade = response.clearGrade;
                    // After this line m_resultType holds the server's result type rather than the
                    // one decided locally.
                    m_resultType = response.resultType;

                    character.AdmissionRechargeDateTime = response.admissionRechargeDateTime;
                    EodGameManager.Get.ServerdateTime = response.nowTime;

                    character.AddWorthesItemCount(eEquipType.Chapter_Admission, response.admission, true);

                    // Same level-50 split as in the rift result: the normal table below 50, the
                    // guardian table from 50 up.
                    if (character.Level < 50)
                        m_characterLevel = EodDataManager.Get.GetCharacterNextLevel(m_stageExp);
                    else
                        m_characterLevel = EodDataManager.Get.GetCharacterGuardiansNextLevel(m_stageExp);

                    #region 가디언 스톤

                    // A null stone list changes nothing here. An empty list clears the new-stone
                    // flag only if the character already owns guardian stones.
                    if (response.rewardGuardianStones != null)
                    {
                        if (response.rewardGuardianStones.Length == 0)
                        {
                            var tStoneList = character.GetGuardianStoneListByType(eEquipType.GuardianStone);
                            if (tStoneList.Count > 0)
                            {
                                m_isNewRewardGuardianStone = false;
                            }
                        }
                        else
                        {
                            // Each rewarded stone is looked up in the item table by type code;
                            // entries missing from the table or not of the guardian stone type are
                            // skipped.
                            foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.GuardianStone rewardGuardianStone in response.rewardGuardianStones)
                            {
                                var gameItem = EodGameDatascriptManager.Get.ItemTable.GetData(rewardGuardianStone.typeCode);
                                if (gameItem != null)
                                {
                                    var equipType = gameItem.equipType;
                                    if (equipType == eEquipType.GuardianStone)
                                    {
                                        // Each accepted stone sets the guardian stone quest to
                                        // completed, once per stone in the reply.
                                        EodQuestManager.Get.SetState(eQuestKindType.GuardianStoneGain, EodQuestEvent.eQuestState.Completed);

                                        if (character != null)
                                        {
                                            // An owned stone with the same code is updated in
                                            // place to count 1, with the server's level and slot,
                                            // instead of being added a second time.
                                            var findedItem = character.FindGuardianStone(gameItem.generalTypeCode);

                                            if (findedItem != null)
                                            {
                                                findedItem.Count = 1;
                                                findedItem.EnhanceLevel = rewardGuardianStone.level;
                                                findedItem.SlotIndex = rewardGuardianStone.equipSlotIndex;
                                            }
                                            else
                                            {
                                                // A stone the character lacks is built from item
                                                // table data, marked new and added to the
                                                // character's guardian stone list.
                                                findedItem = new ItemInfo();
                                                findedItem.GeneralTypeCode = gameItem.generalTypeCode;
                                                findedItem.Count = 1;
                                                findedItem.EnhanceLevel = rewardGuardianStone.level;
                                                findedItem.SlotIndex = rewardGuardianStone.equipSlotIndex;
                                                findedItem.EquipType = gameItem.equipType;
                                                findedItem.Grade = gameItem.itemGrade;
                                                findedItem.ItemGrade = gameItem.grade;
                                                findedItem.IsNewItem = true;
                                                character.GuardianStones.Add(findedItem);
                                            }

                                            // The flag is set and the stone is added to the result
                                            // list whether the stone was updated or newly created.
                                            m_isNewRewardGuardianStone = true;

                                            m_rewardItemList.Add(findedItem);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    #endregion 가디언 스톤

                    #region 장비

                    if (response.rewardEquipments != null)
                    {
                        // Handled the same way as rift equipment rewards: a new ItemInfo, an
                        // analytics entry, the result list and a possible chat notice.
                        foreach (EquipmentItem rewardItem in response.rewardEquipments)
                        {
                            ItemInfo _itemInfo = new ItemInfo(rewardItem);
                            _itemInfo.IsNewItem = true;
                            AnalyticsManager.Instance.LogGetItemInDungeon((int)_itemInfo.Grade, _itemInfo.ItemData.lorvitorItem, _itemInfo.EquipType == eEquipType.Belt);
                            m_rewardItemList.Add(_itemInfo);

                            switch (_itemInfo.EquipType)
                            {
                                case eEquipType.Weapon:
                                case eEquipType.HeadArmor:
                                case eEquipType.Boots:
                                case eEquipType.BreastPlate:
                                case eEquipType.ShoulderArmor:
                                case eEquipType.Belt:
                                case eEquipType.Gloves:
                                case eEquipType.Necklace:
                                case eEquipType.Ring:
                                    {
                                        if ((int)_itemInfo.Grade >= EodGameManager.Get.NoticeItemGrade)
                                        {
                                            string stageName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(stage.GetNameTextKey());
                                            EodChatServerManager.Get.SetNoticeMessageInfo(_itemInfo, stageName);
                                        }
                                    }
                                    break;
                            }
                        }

                        // As in the rift path, a non-null empty array reports a quest count of 0.
                        EodQuestManager.Get.SetState(eQuestKindType.ItemGain, EodQuestEvent.eQuestState.Completed, response.rewardEquipments.Length);
                    }
                    #endregion 장비

                    #region 골드, 명성, 보석 등의 재화

                    if (response.rewardWorthes != null)
                    {
                        // Gold is assigned, with the last gold entry winning; every other worth is
                        // added to the result list as its own entry.
                        foreach (Worth data in response.rewardWorthes)
                        {
                            ItemInfo item = character.AddWorthesItemCount(data.worthCode, data.amount, false);
                            if (item.EquipType == eEquipType.Gold)
                            {
                                m_stageGold = data.amount;
                            }
                            else
                            {
                                ItemInfo worthItem = new ItemInfo();
                                worthItem.GeneralTypeCode = (ObscuredInt)data.worthCode;
                                worthItem.Count = data.amount;
                                worthItem.EquipType = item.EquipType;

                                m_rewardItemList.Add(worthItem);
                            }
                        }
                    }
                    #endregion 골드, 명성, 보석 등의 재화

                    CheckHotTimeEvent(response.playerNotice, response.playerCharacterNotice);

                    // Logged as a clear with the act and stage number even when the result was
                    // Failed, since both results share this branch.
                    AnalyticsDungeonClearLog(stage.GetActNumber(), stage.GetStageNumberInAct(), GamePlayTime, character.Level, character.GuardianLevel);
                    AnalyticsDungeonClearRewardGoldLog(m_stageGold, character.Level, character.GuardianLevel);

                    // 트랜센던스 타임클리어의 경우 가디언 스톤이 레벨업 했는지 검사한다.
                    if (EodSceneManager.Get.CurrentScene.IsTranscendentTimeClear)
                    {
                        var tStoneList = character.GetGuardianStoneListByType(eEquipType.GuardianStone);
                        if (tStoneList.Count > 0)
                        {
                            m_isGuardianStoneUpgrade = true;
                        }
                    }

                    // Called for both Clear and Failed transcendence results, once all reward
                    // fields are set.
                    PostProcessStageClear();

                    break;
                default:
                    // Unknown result types show text key 271 with the numeric result and return to
                    // the village when confirmed.
                    string message = string.Format("{0} result : {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271), result);
                    EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, message, OnNetworkError);
                    break;
            }
        }
        else
        {
            string message = string.Format("{0} result : {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271), result);
            EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, message, OnNetworkError);
        }
    }
    #endregion Transcendence

    #region etc

    /// <summary>
    /// 네트워크 에러시 처리
    /// </summary>
    private void OnNetworkError()
    {
        // The system message is looked up by name and hidden only if it exists, then the village
        // scene loads in room mode.
        EodUISystemMessage eodUISystemMessage = EodUIManager.Get.GetUIUnit("SystemMessage") as EodUISystemMessage;
        if (eodUISystemMessage != null)
        {
            eodUISystemMessage.OnHide();
        }

        // Every non-occupation error dialog in this class ends here, so a failed result reply
        // always leaves the stage for the village.
        EodSceneManager.Get.LoadScene(Type.eVillage, eInGameMode.InGame_Room);
    }

    #endregion etc

    #region PvP

    /// <summary>
    /// pvp 결과 통신
    /// </summary>
    private void SendNetworkStageResultArenaAsync()
    {
        // Blocks input until OnCompleteStageResultArenaAsync removes the waiting UI.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // The handler is rebound on each send, with both callbacks set before Transfer.
        stageResultArenaAsyncEvent = EodNetworkManager.Get.GetEventHandlerTest<StageResultArenaAsyncEvent>(eProtocolCode.C2G_STAGE_RESULT_ARENA_ASYNC);
        stageResultArenaAsyncEvent.OnTransfer = OnTransferStageResultArenaAsync;
        stageResultArenaAsyncEvent.OnComplete = OnCompleteStageResultArenaAsync;

        stageResultArenaAsyncEvent.Transfer();
    }

    /// <summary>
    /// pvp 결과 전송
    /// </summary>
    /// <param name="request"></param>
    private void OnTransferStageResultArenaAsync(StageResultArenaAsync.Request request)
    {
        CAutoLoginAccount autoLoginAccountReg = new CAutoLoginAccount();
        if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccountReg, PelveBex.EvilOfDarkness.Define.Character.eClass.None))
            return;

        request.authenticationNumber = ulong.Parse(autoLoginAccountReg.strAutoLoginNumber);
        request.characterId = myEntity.CharacterInfo.CharacterID;
        // The async arena auth number is read from the game manager, where it must already be set
        // for this match.
        request.arenaAsyncAuthNumber = EodGameManager.Get.PvPAsyncAuthNumber;
        // Only the locally decided result is sent; the arena request includes no play time or
        // stage code.
        request.stageResult = (sbyte)m_resultType;
    }

    /// <summary>
    /// pvp 결과 수신
    /// </summary>
    /// <param name="result"></param>
    /// <param name="response"></param>
    private void OnCompleteStageResultArenaAsync(int result, StageResultArenaAsync.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        if (response != null)
        {
            // A non-null arena reply carries nothing this method reads: it fades out and runs the
            // shared post-processing.
            EodSceneManager.Get.CurrentScene.SetFadeOutUI();
            PostProcessStageClear();
        }
        else
        {
            string message = string.Format("{0} result : {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271), result);
            EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, message, OnNetworkError);
        }
    }
    #endregion PvP

    #region Occupation

    /// <summary>
    /// 영지전 스테이지 결과 통신
    /// </summary>
    private void SendNetworkstageResultOccupationWarEvent()
    {
        // Blocks input until OnCompleteStageResultOccupationWar removes the waiting UI.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // Callbacks are bound before Transfer so the occupation result is handled here.
        stageResultOccupationWarEvent = EodNetworkManager.Get.GetEventHandlerTest<StageResultOccupationWarEvent>(eProtocolCode.C2G_STAGE_RESULT_OCCUPATION_WAR);
        stageResultOccupationWarEvent.OnTransfer = OnTransferStageResultOccupationWar;
        stageResultOccupationWarEvent.OnComplete = OnCompleteStageResultOccupationWar;

        stageResultOccupationWarEvent.Transfer();
    }

    /// <summary>
    /// 영지전 스테이지 결과 전송
    /// </summary>
    /// <param name="request"></param>
    private void OnTransferStageResultOccupationWar(StageResultOccupationWar.Request request)
    {
        CAutoLoginAccount autoLoginAccountReg = new CAutoLoginAccount();
        if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccountReg, PelveBex.EvilOfDarkness.Define.Character.eClass.None))
            return;

        request.authenticationNumber = ulong.Parse(autoLoginAccountReg.strAutoLoginNumber);
        request.characterId = myEntity.CharacterInfo.CharacterID;
        // The team type and the occupation war mode are sent as sbyte values, so both enums must
        // fit in that range.
        request.partyPlayType = (sbyte)EodOccupationManager.Get.TeamType;
        request.stageMode = (sbyte)EodDataManager.Get.m_eOccupationWarMode;
        request.stageResult = (sbyte)m_resultType;
    }

    /// <summary>
    /// 영지전 스테이지 결과 수신
    /// </summary>
    /// <param name="result"></param>
    /// <param name="response"></param>
    private void OnCompleteStageResultOccupationWar(int result, StageResultOccupationWar.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        if (response != null)
        {
            // Unlike the other modes, an occupation reply opens its own result UI instead of
            // running PostProcessStageClear; if the UI cannot be generated, nothing is shown.
            EodUIOccupationResult eodUIOccupationResult = EodUIManager.Get.GenerateUIUnit("OccupationResult") as EodUIOccupationResult;
            if (eodUIOccupationResult != null)
            {
                eodUIOccupationResult.SetVisible(true);
                // The UI gets the local result type together with the full reply, then the reward
                // items from the same reply.
                eodUIOccupationResult.SetOccupationResultInformation(m_resultType, response);
                eodUIOccupationResult.SetOccupationResultRewardItem(response);
            }
        }
        else
        {
            // The occupation error shows text key 271 alone, without the result code, and uses a
            // separate handler on OK.
            EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271), OnOccupationNetworkError);
        }
    }

    /// <summary>
    /// 영지전 네트워크 결과 에러 처리
    /// </summary>
    private void OnOccupationNetworkError()
    {
        // Hides the system message if it exists, like OnNetworkError.
        EodUISystemMessage eodUISystemMessage = EodUIManager.Get.GetUIUnit("SystemMessage") as EodUISystemMessage;
        if (eodUISystemMessage != null)
        {
            eodUISystemMessage.OnHide();
        }

        // Team user data is cleared before the village loads, so no occupation team state remains
        // after the error.
        EodOccupationManager.Get.AllRemoveTeamUserData();
        EodSceneManager.Get.LoadScene(Type.eVillage, eInGameMode.InGame_Room);
    }
    #endregion Occupation

    #region Guild War

    /// <summary>
    /// Sends the guild war result with the same steps as the other modes: waiting UI, rebound
    /// callbacks, then Transfer.
    /// </summary>
    private void SendNetworkStageResultGuildWarAsync()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        stageResultGuildWarEvent = EodNetworkManager.Get.GetEventHandlerTest<StageResultGuildWarEvent>(eProtocolCode.C2G_STAGE_RESULT_GUILD_WAR_ASYNC);
        stageResultGuildWarEvent.OnTransfer = OnTransferStageResultGuildWarAsync;
        stageResultGuildWarEvent.OnComplete = OnCompleteStageResultGuildWarAsync;

        stageResultGuildWarEvent.Transfer();
    }

    /// <summary>
    /// Fills the guild war request with kill count, remaining time and a flag that depends on the
    /// result, after the registry check.
    /// </summary>
    private void OnTransferStageResultGuildWarAsync(StageResultGuildWarAsync.Request request)
    {
        CAutoLoginAccount autoLoginAccountReg = new CAutoLoginAccount();
        if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccountReg, PelveBex.EvilOfDarkness.Define.Character.eClass.None))
            return;

        // The kill count stays 0 when the scene has no local entity.
        int myCharKillCount = 0;
        if (EodSceneManager.Get.CurrentScene.GetMyEntity() != null)
        {
            myCharKillCount = EodSceneManager.Get.CurrentScene.GetMyEntity().KillCount;
        }

        List<EodEntity> friendlyList = EodEntityManager.Get.GetListTeamEntity(EodEntity.eForce.Blue);
        bool firstBloodInMyTeam = (friendlyList.Find(i => i.IsFirstKill) != null);

        // The full time is the value stored under key 1002104 in the default value table; play
        // time is subtracted from it to get the remaining time.
        var xFullMinutes = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1002104).value;
        // Clamped to the range 0 to the full value. A full value of 300 with 120.4 of play gives
        // 179.6, and play of 400 gives 0.
        var xRemainSeconds = Mathf.Clamp(xFullMinutes - GamePlayTime, 0, xFullMinutes);

        request.authenticationNumber = ulong.Parse(autoLoginAccountReg.strAutoLoginNumber);
        request.characterId = myEntity.CharacterInfo.CharacterID;
        request.stageResult = (sbyte)m_resultType;
        request.myCharacterKillCount = myCharKillCount;
        // The cast truncates, so 179.6 remaining is sent as 179.
        request.remainSeconds = (int)xRemainSeconds;
        // 승리했을 때만 체크하도록 한다.
        request.isAllBlood = (m_resultType == (int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Clear && 0f < xRemainSeconds);
    }

    /// <summary>
    /// Applies the guild war reply: stores the added points, coins and contribution, adds them to
    /// the running totals, then runs post-processing and logs a win or a loss.
    /// </summary>
    private void OnCompleteStageResultGuildWarAsync(int result, StageResultGuildWarAsync.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        if (response != null)
        {
            // The added-amount fields hold only this match's gains, while the totals below are
            // increased by the same amounts.
            EodDataManager.Get.guildInfo.guildWarAddedPoint = response.addGuildWarPoint;
            // The contribution gain is cast to uint before it is stored and added, so the reply
            // value is treated as unsigned.
            EodDataManager.Get.guildInfo.guildWarAddedContribute = (uint)response.addGuildWarContributionPoint;
            EodDataManager.Get.guildInfo.guildCoinAdded = response.addGuildCoin;

            EodDataManager.Get.guildInfo.guildWarContribute += (uint)response.addGuildWarContributionPoint;
            EodDataManager.Get.guildInfo.guildWarRecord.warPoint += (uint)response.addGuildWarPoint;

            ///! @brief : 길드전 결과 길드 코인 지급
            CharacterInfo xCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (xCharacter != null)
            {
                // Guild coins go to the character only when the selected character is found; the
                // guild info above is updated either way.
                xCharacter.AddWorthesItemCount(eEquipType.GuildCoin, response.addGuildCoin, false);
            }

            EodSceneManager.Get.CurrentScene.SetFadeOutUI();
            // Post-processing runs before the analytics calls, for both win and loss.
            PostProcessStageClear();

            // Only Clear and Failed are logged; any other result type sends no guild war
            // analytics.
            if (m_resultType == (int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Clear)
            {
                AnalyticsManager.Instance.LogGuildWin(GamePlayTime);
            }
            else if (m_resultType == (int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Failed)
            {
                AnalyticsManager.Instance.LogGuildLose(GamePlayTime);
            }
        }
        else
        {
            string message = string.Format("{0} result : {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271), result);
            EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, message, OnNetworkError);
        }
    }

    #endregion  Guild War

    /// <summary>
    /// 던전 시작
    /// </summary>
    /// <param name="act"></param>
    /// <param name="stageInAct"></param>
    /// <param name="level"></param>
    /// <param name="guardianLevel"></param>
    private void AnalyticsDungeonStartLog(int act, int stageInAct, int level, int guardianLevel)
    {
        // The dungeon type is always logged as the transcendence type, whatever mode called this
        // method.
        string dungeonType = "TRANSCENDENCE";

        // The level label is "act-stage", e.g. act 3, stage 2 gives "3-2"; with act 0 only the
        // stage number is used, e.g. "7".
        string dungeonLevel = string.Format("{0}-{1}", act, stageInAct);
        if (act == 0)
            dungeonLevel = stageInAct.ToString();

        string classType = EodDataManager.Get.selectClassType.ToString();

        // Without a local entity the method returns before logging anything, since the combat
        // stats below come from that entity.
        if (EodEntityManager.Get.MyEntity == null)
            return;

        var myStatus = EodEntityManager.Get.MyEntity.GetCombateAblility();
        int battlePower = myStatus.GetBattlePower();
        // Attack, defense and health values are cast to int, dropping any fractional part before
        // logging.
        int weaponDamage = (int)myStatus.GetAttackPow(true);
        int armorDefensive = (int)myStatus.GetDefensePower();
        int hp = (int)myStatus.GetHealthPoint();

        AnalyticsManager.Instance.LogStartDungeon(dungeonType, dungeonLevel, classType, level, guardianLevel, battlePower, weaponDamage, armorDefensive, hp);
    }
}
