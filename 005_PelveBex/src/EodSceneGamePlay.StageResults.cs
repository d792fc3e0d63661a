/*
 * Sends stage-end results to the game server for elite, weekly, guardian-raid and rift stages, and
 * applies the server's reply for normal, elite, weekly and guardian-raid stages to the selected
 * character. Each Send method shows a waiting UI and fetches the protocol's event handler by code
 * into a field. It then wires an OnTransfer callback that fills the request and an OnComplete
 * callback that takes the reply, and calls Transfer. Every completion handler shown removes the
 * waiting UI, then branches on m_resultType, the client's own result, before overwriting it with
 * the server's resultType. On success the handlers fill shared fields such as m_stageExp,
 * m_starGrade, m_characterLevel, m_stageGold and m_rewardItemList, then call
 * PostProcessStageClear. On failure they log, fade out and start ProcessStageFail, and a null
 * response shows an OK box that leads to OnNetworkError.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.Define.Stage;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.TableEnum;
using eProtocolCode = PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode;

public sealed partial class EodSceneGamePlay : EodSceneStage
{
    /// <summary>
    /// Handles the server reply for a normal stage result. result is only shown to the player when
    /// response is null; otherwise the branch is chosen by m_resultType. This switch has no default
    /// case, so a value other than Success or Fail only removes the waiting UI and shows nothing
    /// further.
    /// </summary>
    private void OnCompleteStageResultNormal(int result, PelveBex.EvilOfDarkness.Protocol.Game.StageResultNormal.Response response)
    {
        // Removed first, on every path, so the blocking UI is cleared whether the reply succeeded,
        // failed or came back null.
        EodUIManager.Get.RemoveWaitingUI();

        if (response != null)
        {
            // Rewards and admission are written into the selected character's CharacterInfo, not
            // into myEntity, so the data store sees the change directly.
            CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            // The case is picked from the result the client reported before the reply. The
            // server's resultType only replaces m_resultType inside the Success case, after the
            // case has already been chosen.
            switch ((PelveBex.EvilOfDarkness.Define.Stage.eResult)m_resultType)
            {
                case PelveBex.EvilOfDarkness.Define.Stage.eResult.Success:
                    // Experience arrives from the protocol in another numeric type and is cast to
                    // int before being stored for the result screen.
                    m_stageExp = (int)response.experience;
                    m_starGrade = response.clearGrade;
                    m_resultType = response.resultType;
                    // Characters below level 50 use the normal level table and those at 50 or
                    // above use the guardian table. For example, level 49 calls
                    // GetCharacterNextLevel and level 50 calls GetCharacterGuardiansNextLevel,
                    // each given the stage experience.
                    if (charInfo.Level < 50)
                    {
                        m_characterLevel = EodDataManager.Get.GetCharacterNextLevel(m_stageExp);
                    }
                    else
                    {
                        m_characterLevel = EodDataManager.Get.GetCharacterGuardiansNextLevel(m_stageExp);
                    }

                    // The recharge time and the server clock are stored together, so later
                    // admission countdowns compare against the server's time rather than the
                    // device clock.
                    charInfo.AdmissionRechargeDateTime = response.admissionRechargeDateTime;
                    EodGameManager.Get.ServerdateTime = response.nowTime;
                    // Sets admission from the reply with true as the third argument, unlike the
                    // reward loop below, which passes false for each reward.
                    charInfo.AddWorthesItemCount(eEquipType.Admission, response.admission, true);

                    // Equipment rewards are optional; when the array is null no item quest
                    // progress is reported at all.
                    if (response.rewardEquipments != null)
                    {
                        foreach (var it in response.rewardEquipments)
                        {
                            ItemInfo info = new ItemInfo(it);
                            info.IsNewItem = true;
                            // Each equipment drop is logged to analytics with its grade, a flag
                            // from its item data, and whether it is a Magic-type item.
                            AnalyticsManager.Instance.LogGetItemInDungeon((int)info.Grade, info.ItemData.lorvitorItem, info.EquipType == eEquipType.Magic);
                            m_rewardItemList.Add(info);
                            // Only the nine gear types listed can trigger a chat notice; any other
                            // equip type falls out of the switch with no notice.
                            switch (info.EquipType)
                            {
                                case eEquipType.Weapon:
                                case eEquipType.Necklace:
                                case eEquipType.Helm:
                                case eEquipType.Armor:
                                case eEquipType.Shoulder:
                                case eEquipType.Magic:
                                case eEquipType.Gloves:
                                case eEquipType.Ring:
                                case eEquipType.Shoes:
                                    // A notice is sent only when the item's grade is at or above
                                    // the configured NoticeItemGrade, and it carries the current
                                    // stage's name in the player's language.
                                    if (info.Grade >= EodGameManager.Get.NoticeItemGrade)
                                    {
                                        string strCurruntStageName =
                                            EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(stage.GetNameTextKey());
                                        EodChatServerManager.Get.SetNoticeMessageInfo(info, strCurruntStageName);
                                    }

                                    break;
                            }
                        }

                        // Item-gain quest progress is reported with the number of equipment
                        // entries. A non-null empty array still reports, with a count of 0.
                        EodQuestManager.Get.SetState(eQuestKindType.ItemGain, EodQuestEvent.eQuestState.Completed,
                            response.rewardEquipments.Length);
                    }

                    // Worth rewards are currencies and stackables added to the character's counts.
                    // Gold is kept apart from the list shown on the result screen.
                    if (response.rewardWorthes != null)
                    {
                        foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Worth worth in response.rewardWorthes)
                        {
                            // The returned ItemInfo is used to learn the equip type of the worth
                            // code; the amount itself is added to the character inside this call.
                            ItemInfo info = charInfo.AddWorthesItemCount(worth.worthCode, worth.amount, false);
                            if (info.EquipType == eEquipType.Gold)
                            {
                                // Overwrites rather than adds, so if the reply held two gold
                                // entries, only the last amount would be kept for the result
                                // screen and the gold analytics.
                                m_stageGold = worth.amount;
                                continue;
                            }

                            info.IsNewItem = true;
                            // A fresh ItemInfo holding just this reward's code, amount and type is
                            // listed, so the result screen shows the amount gained rather than the
                            // character's total.
                            ItemInfo item = new ItemInfo();
                            item.GeneralTypeCode = worth.worthCode;
                            item.Count = worth.amount;
                            item.EquipType = info.EquipType;
                            m_rewardItemList.Add(item);
                        }
                    }

                    // Passes the reply's player and character notices on for hot-time event
                    // handling before the clear is processed.
                    CheckHotTimeEvent(response.playerNotice, response.playerCharacterNotice);

                    // Clear analytics take the act number, the stage number within the act as a
                    // number, the play time, and both the character and guardian levels.
                    AnalyticsDungeonClearLog(stage.GetActNumber(), stage.GetStageNumberInAct(), GamePlayTime, (int)charInfo.Level, (int)charInfo.GuardianLevel);
                    AnalyticsDungeonClearRewardGoldLog(m_stageGold, (int)charInfo.Level, (int)charInfo.GuardianLevel);

                    // Runs last, after all result fields and m_rewardItemList are filled, so the
                    // clear processing sees the final rewards.
                    PostProcessStageClear();
                    break;
                case PelveBex.EvilOfDarkness.Define.Stage.eResult.Fail:
                    // The failure log passes the stage number within the act as a string, while
                    // the clear log passes it as a number.
                    AnalyticsDungeonFailedLog(stage.GetActNumber(), stage.GetStageNumberInAct().ToString(), GamePlayTime, (int)charInfo.Level, (int)charInfo.GuardianLevel);
                    EodSceneManager.Get.CurrentScene.SetFadeOutUI();
                    // The scene fade-out is requested first, then the failure sequence runs as a
                    // coroutine on this scene.
                    StartCoroutine(ProcessStageFail());
                    break;
            }
        }
        else
        {
            // A null response shows a localized message from text key 271 followed by the numeric
            // result code; confirming the box calls OnNetworkError.
            string mesg = string.Format("{0} result : {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271), result);
            EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, mesg, OnNetworkError);
        }
    }

    /// <summary>
    /// Starts the elite-stage result request. The reply arrives later in
    /// OnCompleteStageResultElite.
    /// </summary>
    private void SendNetworkStageResultElite()
    {
        // Shown before the request is sent; it is removed only by the completion handler.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // The handler is kept in a field so it stays referenced for as long as the request is in
        // flight.
        stageResultEliteEvent =
            EodNetworkManager.Get.GetEventHandlerTest<StageResultEliteEvent>(eProtocolCode.StageResultElite);
        // Both callbacks are assigned before Transfer is called. OnTransfer fills the request
        // object and OnComplete receives the result code and response.
        stageResultEliteEvent.OnTransfer = OnTransferStageResultElite;
        stageResultEliteEvent.OnComplete = OnCompleteStageResultElite;

        stageResultEliteEvent.Transfer();
    }

    /// <summary>
    /// Fills the elite result request from the saved auto-login account, the player's character,
    /// the stage and the play time.
    /// </summary>
    private void OnTransferStageResultElite(PelveBex.EvilOfDarkness.Protocol.Game.StageResultElite.Request request)
    {
        CAutoLoginAccount autoAccount = new CAutoLoginAccount();
        // If the auto-login account cannot be loaded from the registry, the method returns without
        // setting any request field, and the request goes out with whatever values it already
        // held.
        if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE))
        {
            return;
        }

        // The stored login number is a string parsed as UInt64; UInt64.Parse throws if the string
        // is empty or not a valid unsigned number.
        request.authenticationNumber = UInt64.Parse(autoAccount.strAutoLoginNumber);
        request.characterId = myEntity.CharacterInfo.CharacterID;
        // The client's result enum is sent as a signed byte.
        request.stageResult = (sbyte) m_resultType;
        request.stageCode = stage.GetGeneralTypeCode();
        // Elite stages send the stage authorization number kept in EodDataManager. The weekly
        // request sets no such field, and the guardian raid request sends 0.
        request.stageAuthNumber = EodDataManager.Get.m_nowStageAuthNumber;
        // Play time is rounded up to whole seconds, so 42.1 seconds is sent as 43 and exactly 42.0
        // stays 42.
        request.playSeconds = (int) Math.Ceiling(GamePlayTime);
    }

    /// <summary>
    /// Applies the elite reply the same way as the normal handler. This switch adds a default case,
    /// so an unrecognized m_resultType shows the same error box as a null response.
    /// </summary>
    private void OnCompleteStageResultElite(int result, PelveBex.EvilOfDarkness.Protocol.Game.StageResultElite.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        if (response != null)
        {
            CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            switch ((PelveBex.EvilOfDarkness.Define.Stage.eResult)m_resultType)
            {
                case PelveBex.EvilOfDarkness.Define.Stage.eResult.Success:
                    m_stageExp = (int)response.experience;
                    m_starGrade = response.clearGrade;
                    m_resultType = response.resultType;
                    if (charInfo.Level < 50)
                    {
                        m_characterLevel = EodDataManager.Get.GetCharacterNextLevel(m_stageExp);
                    }
                    else
                    {
                        m_characterLevel = EodDataManager.Get.GetCharacterGuardiansNextLevel(m_stageExp);
                    }

                    charInfo.AdmissionRechargeDateTime = response.admissionRechargeDateTime;
                    EodGameManager.Get.ServerdateTime = response.nowTime;
                    charInfo.AddWorthesItemCount(eEquipType.Admission, response.admission, true);

                    if (response.rewardEquipments != null)
                    {
                        foreach (var it in response.rewardEquipments)
                        {
                            ItemInfo info = new ItemInfo(it);
                            info.IsNewItem = true;
                            // Elite drops are logged to item analytics the same way as normal
                            // drops.
                            AnalyticsManager.Instance.LogGetItemInDungeon((int)info.Grade, info.ItemData.lorvitorItem, info.EquipType == eEquipType.Magic);
                            m_rewardItemList.Add(info);
                            switch (info.EquipType)
                            {
                                case eEquipType.Weapon:
                                case eEquipType.Necklace:
                                case eEquipType.Helm:
                                case eEquipType.Armor:
                                case eEquipType.Shoulder:
                                case eEquipType.Magic:
                                case eEquipType.Gloves:
                                case eEquipType.Ring:
                                case eEquipType.Shoes:
                                    if (info.Grade >= EodGameManager.Get.NoticeItemGrade)
                                    {
                                        string strCurruntStageName =
                                            EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(stage.GetNameTextKey());
                                        EodChatServerManager.Get.SetNoticeMessageInfo(info, strCurruntStageName);
                                    }

                                    break;
                            }
                        }

                        EodQuestManager.Get.SetState(eQuestKindType.ItemGain, EodQuestEvent.eQuestState.Completed,
                            response.rewardEquipments.Length);
                    }

                    if (response.rewardWorthes != null)
                    {
                        foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Worth worth in response.rewardWorthes)
                        {
                            // As in the normal handler, the returned info is read without a null
                            // check, and gold is routed to m_stageGold instead of the reward list.
                            ItemInfo info = charInfo.AddWorthesItemCount(worth.worthCode, worth.amount, false);
                            if (info.EquipType == eEquipType.Gold)
                            {
                                m_stageGold = worth.amount;
                                continue;
                            }

                            info.IsNewItem = true;
                            ItemInfo item = new ItemInfo();
                            item.GeneralTypeCode = worth.worthCode;
                            item.Count = worth.amount;
                            item.EquipType = info.EquipType;
                            m_rewardItemList.Add(item);
                        }
                    }

                    CheckHotTimeEvent(response.playerNotice, response.playerCharacterNotice);

                    AnalyticsDungeonClearLog(stage.GetActNumber(), stage.GetStageNumberInAct(), GamePlayTime, (int)charInfo.Level, (int)charInfo.GuardianLevel);
                    AnalyticsDungeonClearRewardGoldLog(m_stageGold, (int)charInfo.Level, (int)charInfo.GuardianLevel);

                    PostProcessStageClear();
                    break;
                case PelveBex.EvilOfDarkness.Define.Stage.eResult.Fail:
                    AnalyticsDungeonFailedLog(stage.GetActNumber(), stage.GetStageNumberInAct().ToString(), GamePlayTime, (int)charInfo.Level, (int)charInfo.GuardianLevel);
                    EodSceneManager.Get.CurrentScene.SetFadeOutUI();
                    StartCoroutine(ProcessStageFail());
                    break;
                // Reached when the client's result is neither Success nor Fail. The message text
                // is built the same way as for a null response.
                default:
                    string mesg = string.Format("{0} result : {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271), result);
                    EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, mesg, OnNetworkError);
                    break;
            }
        }
        else
        {
            string mesg = string.Format("{0} result : {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271), result);
            EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, mesg, OnNetworkError);
        }
    }

    /// <summary>
    /// Starts the weekly-stage result request. The reply is handled by OnCompleteStageResultWeekly.
    /// </summary>
    private void SendNetworkStageResultWeekly()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        stageResultWeeklyEvent =
            EodNetworkManager.Get.GetEventHandlerTest<StageResultWeeklyEvent>(eProtocolCode.StageResultWeekly);
        stageResultWeeklyEvent.OnTransfer = OnTransferStageResultWeekly;
        stageResultWeeklyEvent.OnComplete = OnCompleteStageResultWeekly;

        stageResultWeeklyEvent.Transfer();
    }

    /// <summary>
    /// Builds the weekly result request. It matches the elite request except that no stage
    /// authorization number is set.
    /// </summary>
    private void OnTransferStageResultWeekly(PelveBex.EvilOfDarkness.Protocol.Game.StageResultWeekly.Request request)
    {
        CAutoLoginAccount autoAccount = new CAutoLoginAccount();
        if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE))
        {
            return;
        }

        request.authenticationNumber = UInt64.Parse(autoAccount.strAutoLoginNumber);
        request.characterId = myEntity.CharacterInfo.CharacterID;
        // The client's result is sent as a signed byte, and the server's own resultType replaces
        // m_resultType only after a successful reply.
        request.stageResult = (sbyte) m_resultType;
        request.stageCode = stage.GetGeneralTypeCode();
        // Play time is rounded up to whole seconds before it is sent.
        request.playSeconds = (int) Math.Ceiling(GamePlayTime);
    }

    /// <summary>
    /// Applies the weekly reply. Unlike the normal and elite handlers, it null-checks each worth
    /// result, handles runes by a table lookup, can show gold in the reward list, and reports
    /// rune-stone quest progress.
    /// </summary>
    private void OnCompleteStageResultWeekly(int result,
        PelveBex.EvilOfDarkness.Protocol.Game.StageResultWeekly.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        if (response != null)
        {
            CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            switch ((PelveBex.EvilOfDarkness.Define.Stage.eResult)m_resultType)
            {
                case PelveBex.EvilOfDarkness.Define.Stage.eResult.Success:
                    m_stageExp = (int)response.experience;
                    m_starGrade = response.clearGrade;
                    m_resultType = response.resultType;
                    // Admission and server time are stored before the level is computed here. The
                    // two steps touch different fields, so their order does not change the result.
                    charInfo.AdmissionRechargeDateTime = response.admissionRechargeDateTime;
                    EodGameManager.Get.ServerdateTime = response.nowTime;
                    charInfo.AddWorthesItemCount(eEquipType.Admission, response.admission, true);

                    if (charInfo.Level < 50)
                    {
                        m_characterLevel = EodDataManager.Get.GetCharacterNextLevel(m_stageExp);
                    }
                    else
                    {
                        m_characterLevel = EodDataManager.Get.GetCharacterGuardiansNextLevel(m_stageExp);
                    }

                    // Weekly drops are listed and can trigger chat notices, but no per-item
                    // analytics event is logged.
                    if (response.rewardEquipments != null)
                    {
                        foreach (var it in response.rewardEquipments)
                        {
                            ItemInfo info = new ItemInfo(it);
                            info.IsNewItem = true;
                            // The full ItemInfo built from the protocol equipment is listed as is,
                            // flagged as new.
                            m_rewardItemList.Add(info);
                            switch (info.EquipType)
                            {
                                case eEquipType.Weapon:
                                case eEquipType.Necklace:
                                case eEquipType.Helm:
                                case eEquipType.Armor:
                                case eEquipType.Shoulder:
                                case eEquipType.Magic:
                                case eEquipType.Gloves:
                                case eEquipType.Ring:
                                case eEquipType.Shoes:
                                    if (info.Grade >= EodGameManager.Get.NoticeItemGrade)
                                    {
                                        string strCurruntStageName =
                                            EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(stage.GetNameTextKey());
                                        EodChatServerManager.Get.SetNoticeMessageInfo(info, strCurruntStageName);
                                    }

                                    break;
                            }
                        }

                        EodQuestManager.Get.SetState(eQuestKindType.ItemGain, EodQuestEvent.eQuestState.Completed,
                            response.rewardEquipments.Length);
                    }

                    // Weekly worth rewards branch three ways. Gold goes to m_stageGold, other
                    // known worths go into the reward list, and codes with no returned info are
                    // looked up as runes.
                    if (response.rewardWorthes != null)
                    {
                        // Running total of amounts from Worth-division items, used only to decide
                        // whether to report rune-stone quest progress.
                        int nRuneStone = 0;
                        foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Worth worth in response.rewardWorthes)
                        {
                            // The info is null-checked here because a null return is handled as a
                            // rune in the else branch.
                            ItemInfo info = charInfo.AddWorthesItemCount(worth.worthCode, worth.amount, false);

                            if (info != null)
                            {
                                if (info.EquipType == eEquipType.Gold)
                                {
                                    m_stageGold = worth.amount;
                                    // Gold appears in the reward list only in WasherRoyale mode on
                                    // a Thursday by the game manager's day of week; otherwise it
                                    // is only stored in m_stageGold.
                                    if (EodSceneManager.Get.m_eInGameMode == eInGameMode.WasherRoyale &&
                                        EodGameManager.Get.GetDayOfWeek() == DayOfWeek.Thursday)
                                    {
                                        ItemInfo item = new ItemInfo();
                                        item.GeneralTypeCode = worth.worthCode;
                                        item.Count = worth.amount;
                                        item.EquipType = info.EquipType;
                                        m_rewardItemList.Add(item);
                                    }
                                }
                                else
                                {
                                    // The character's own item is flagged new, while the list gets
                                    // a separate entry holding just this reward's amount.
                                    info.IsNewItem = true;
                                    ItemInfo rewardItem = new ItemInfo();
                                    rewardItem.GeneralTypeCode = worth.worthCode;
                                    rewardItem.Count = worth.amount;
                                    rewardItem.EquipType = info.EquipType;
                                    m_rewardItemList.Add(rewardItem);
                                }

                                // Checked for gold and non-gold alike, so any Worth-division
                                // amount, gold included if its division is Worth, adds to the
                                // total.
                                if (info.Division == eItemDivision.Worth)
                                {
                                    nRuneStone += worth.amount;
                                }
                            }
                            else //룬스톤류는 룬만 처리하기 때문에 최초 획득하자마자 0개가 된다.
                            {
                                // With no ItemInfo from the character, the code is looked up in
                                // the static item table. Unknown codes and non-rune items are
                                // dropped silently.
                                PelveBex.EvilOfDarkness.GameDatascript.Item item =
                                    EodGameDatascriptManager.Get.ItemTable.GetData(worth.worthCode);
                                if (item != null)
                                {
                                    // Only rune entries are processed: their amount is added to
                                    // GameCashMoney and they are listed for the result screen.
                                    if (item.equipType == eEquipType.Rune)
                                    {
                                        // Runes are credited to GameCashMoney rather than to an
                                        // item count on the character.
                                        EodDataManager.Get.GameCashMoney += worth.amount;
                                        ItemInfo rewardItem = new ItemInfo();
                                        rewardItem.GeneralTypeCode = worth.worthCode;
                                        rewardItem.Count = worth.amount;
                                        rewardItem.EquipType = item.equipType;

                                        m_rewardItemList.Add(rewardItem);
                                    }
                                }
                            }
                        }

                        // Only whether any Worth-division amount was gained matters, and the quest
                        // state is sent with -1 instead of the amount. Rune amounts from the else
                        // branch do not add to nRuneStone.
                        if (nRuneStone != 0)
                        {
                            EodQuestManager.Get.SetState(eQuestKindType.RuneStoneGain, EodQuestEvent.eQuestState.Completed, -1);
                        }
                    }

                    CheckHotTimeEvent(response.playerNotice, response.playerCharacterNotice);

                    AnalyticsDungeonClearLog(stage.GetActNumber(), stage.GetStageNumberInAct(), GamePlayTime, (int)charInfo.Level, (int)charInfo.GuardianLevel);
                    AnalyticsDungeonClearRewardGoldLog(m_stageGold, (int)charInfo.Level, (int)charInfo.GuardianLevel);

                    PostProcessStageClear();
                    break;
                case PelveBex.EvilOfDarkness.Define.Stage.eResult.Fail:
                    AnalyticsDungeonFailedLog(stage.GetActNumber(), stage.GetStageNumberInAct().ToString(), GamePlayTime, (int)charInfo.Level, (int)charInfo.GuardianLevel);
                    EodSceneManager.Get.CurrentScene.SetFadeOutUI();
                    StartCoroutine(ProcessStageFail());
                    break;
                // An unrecognized client result shows the localized error text with the numeric
                // result code, and confirming it calls OnNetworkError.
                default:
                    string mesg = string.Format("{0} result : {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271), result);
                    EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, mesg, OnNetworkError);
                    break;
            }
        }
        else
        {
            string mesg = string.Format("{0} result : {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271), result);
            EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, mesg, OnNetworkError);
        }
    }

    /// <summary>
    /// Starts the guardian-raid result request. The reply is handled by
    /// OnCompleteStageResultGuardianRaid.
    /// </summary>
    private void SendNetworkStageResultGuardianRaid()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        stageResultGuardianRaidEvent =
            EodNetworkManager.Get.GetEventHandlerTest<StageResultGuardianRaidEvent>(eProtocolCode.StageResultGuardianRaid);
        stageResultGuardianRaidEvent.OnTransfer = OnTransferStageResultGuardianRaid;
        stageResultGuardianRaidEvent.OnComplete = OnCompleteStageResultGuardianRaid;

        stageResultGuardianRaidEvent.Transfer();
    }

    /// <summary>
    /// Builds the guardian-raid result request, adding the raid party from the friend list to the
    /// usual account, character, stage and time fields.
    /// </summary>
    private void OnTransferStageResultGuardianRaid(PelveBex.EvilOfDarkness.Protocol.Game.StageResultGuardianRaid.Request request)
    {
        CAutoLoginAccount autoAccount = new CAutoLoginAccount();
        if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE))
        {
            return;
        }
        
        request.authenticationNumber = UInt64.Parse(autoAccount.strAutoLoginNumber);
        request.characterId = myEntity.CharacterInfo.CharacterID;
        request.stageResult = (sbyte)m_resultType;
        request.stageCode = stage.GetGeneralTypeCode();
        request.playSeconds = (int)Math.Ceiling(GamePlayTime);

        // The guardian raid always sends 0 as the stage authorization number, unlike elite, which
        // sends the stored value.
        request.stageAuthNumber = 0;
        // The party is taken from the guardian raid friend list, which this code treats as the
        // party members other than the player.
        List<CharacterInfo> friendList = EodDataManager.Get.GetGuardianRaidFriendList();

        // With no friends, partyMembers is sent as null instead of an empty array.
        if (friendList.Count > 0)
        {
            int nCount = 0;
            // The array is sized to the friend count and filled in list order with each friend's
            // character ID.
            ulong[] nMyGuardianRaidPartyCharac = new ulong[friendList.Count];
            foreach (CharacterInfo it in friendList)
            {
                nMyGuardianRaidPartyCharac[nCount] = it.CharacterID;
                nCount += 1;
            }

            request.partyMembers = nMyGuardianRaidPartyCharac;
            // The play mode counts the player plus friends. Two friends give 3, and no friends
            // give 1 in the else branch.
            request.partyPlayMode = (sbyte)(friendList.Count + 1);
        }
        else
        {
            request.partyMembers = null;
            request.partyPlayMode = (sbyte)(friendList.Count + 1);
        }
    }

    /// <summary>
    /// Applies the guardian-raid reply. It follows the weekly handler, except that the star grade
    /// is fixed, gold never enters the reward list, and no chat notice depends on game mode.
    /// </summary>
    private void OnCompleteStageResultGuardianRaid(int result, PelveBex.EvilOfDarkness.Protocol.Game.StageResultGuardianRaid.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        if (response != null)
        {
            CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            switch ((PelveBex.EvilOfDarkness.Define.Stage.eResult)m_resultType)
            {
                case PelveBex.EvilOfDarkness.Define.Stage.eResult.Success:
                    m_stageExp = (int)response.experience;
                    m_resultType = response.resultType;
                    // The star grade is set to 3 instead of being read from the response.
                    m_starGrade = 3;

                    charInfo.AdmissionRechargeDateTime = response.admissionRechargeDateTime;
                    EodGameManager.Get.ServerdateTime = response.nowTime;
                    charInfo.AddWorthesItemCount(eEquipType.Admission, response.admission, true);

                    if (charInfo.Level < 50)
                    {
                        m_characterLevel = EodDataManager.Get.GetCharacterNextLevel(m_stageExp);
                    }
                    else
                    {
                        m_characterLevel = EodDataManager.Get.GetCharacterGuardiansNextLevel(m_stageExp);
                    }

                    // Raid drops are listed, flagged new and can trigger chat notices, but no
                    // per-item analytics event is logged.
                    if (response.rewardEquipments != null)
                    {
                        foreach (var it in response.rewardEquipments)
                        {
                            ItemInfo info = new ItemInfo(it);
                            info.IsNewItem = true;
                            m_rewardItemList.Add(info);
                            switch (info.EquipType)
                            {
                                case eEquipType.Weapon:
                                case eEquipType.Necklace:
                                case eEquipType.Helm:
                                case eEquipType.Armor:
                                case eEquipType.Shoulder:
                                case eEquipType.Magic:
                                case eEquipType.Gloves:
                                case eEquipType.Ring:
                                case eEquipType.Shoes:
                                    if (info.Grade >= EodGameManager.Get.NoticeItemGrade)
                                    {
                                        string strCurruntStageName =
                                            EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(stage.GetNameTextKey());
                                        EodChatServerManager.Get.SetNoticeMessageInfo(info, strCurruntStageName);
                                    }

                                    break;
                            }
                        }

                        EodQuestManager.Get.SetState(eQuestKindType.ItemGain, EodQuestEvent.eQuestState.Completed,
                            response.rewardEquipments.Length);
                    }

                    if (response.rewardWorthes != null)
                    {
                        int nRuneStone = 0;
                        foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Worth worth in response.rewardWorthes)
                        {
                            ItemInfo info = charInfo.AddWorthesItemCount(worth.worthCode, worth.amount, false);
                            // A null info means the code is not held as a character item, and the
                            // else branch then checks it as a rune.
                            if (info != null)
                            {
                                if (info.EquipType == eEquipType.Gold)
                                {
                                    // Gold is only stored in m_stageGold for the result screen and
                                    // analytics; it is not added to the reward list in raids.
                                    m_stageGold = worth.amount;
                                }
                                else
                                {
                                    info.IsNewItem = true;
                                    ItemInfo item = new ItemInfo();
                                    item.GeneralTypeCode = worth.worthCode;
                                    item.Count = worth.amount;
                                    item.EquipType = info.EquipType;
                                    m_rewardItemList.Add(item);
                                }

                                if (info.Division == eItemDivision.Worth)
                                {
                                    nRuneStone += worth.amount;
                                }
                            }
                            else //룬스톤류는 룬만 처리하기 때문에 최초 획득하자마자 0개가 된다.
                            {
                                // The same rune lookup as in the weekly handler: only items whose
                                // table entry is a Rune are credited to GameCashMoney and listed.
                                PelveBex.EvilOfDarkness.GameDatascript.Item item =
                                    EodGameDatascriptManager.Get.ItemTable.GetData(worth.worthCode);
                                if (item != null)
                                {
                                    if (item.equipType == eEquipType.Rune)
                                    {
                                        EodDataManager.Get.GameCashMoney += worth.amount;
                                        ItemInfo rewardItem = new ItemInfo();
                                        rewardItem.GeneralTypeCode = worth.worthCode;
                                        rewardItem.Count = worth.amount;
                                        rewardItem.EquipType = item.equipType;
                                        m_rewardItemList.Add(rewardItem);
                                    }
                                }
                            }
                        }

                        // Rune-stone quest progress is reported once, with -1, whenever any
                        // Worth-division amount was gained.
                        if (nRuneStone != 0)
                        {
                            EodQuestManager.Get.SetState(eQuestKindType.RuneStoneGain, EodQuestEvent.eQuestState.Completed, -1);
                        }
                    }

                    CheckHotTimeEvent(response.playerNotice, response.playerCharacterNotice);

                    AnalyticsDungeonClearLog(stage.GetActNumber(), stage.GetStageNumberInAct(), GamePlayTime, (int)charInfo.Level, (int)charInfo.GuardianLevel);
                    AnalyticsDungeonClearRewardGoldLog(m_stageGold, (int)charInfo.Level, (int)charInfo.GuardianLevel);

                    PostProcessStageClear();
                    break;
                case PelveBex.EvilOfDarkness.Define.Stage.eResult.Fail:
                    AnalyticsDungeonFailedLog(stage.GetActNumber(), stage.GetStageNumberInAct().ToString(), GamePlayTime, (int)charInfo.Level, (int)charInfo.GuardianLevel);
                    EodSceneManager.Get.CurrentScene.SetFadeOutUI();
                    StartCoroutine(ProcessStageFail());
                    break;
                // A client result other than Success or Fail shows the error box, and
                // OnNetworkError runs when it is confirmed.
                default:
                    string mesg = string.Format("{0} result : {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271), result);
                    EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, mesg, OnNetworkError);
                    break;
            }
        }
        else
        {
            string mesg = string.Format("{0} result : {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271), result);
            EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, mesg, OnNetworkError);
        }
    }

    /// <summary>
    /// Starts the rift-stage result request with the same waiting UI and handler setup as the other
    /// stage types.
    /// </summary>
    private void SendNetworkStageResultRift()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // The rift handler is fetched by its protocol code and kept in its own field while the
        // request is in flight.
        stageResultRiftEvent =
            EodNetworkManager.Get.GetEventHandlerTest<StageResultRiftEvent>(eProtocolCode.StageResultRift);
        stageResultRiftEvent.OnTransfer = OnTransferStageResultRift;
        stageResultRiftEvent.OnComplete = OnCompleteStageResultRift;

        // The waiting UI stays up until OnCompleteStageResultRift, which is wired above, handles
        // the reply.
        stageResultRiftEvent.Transfer();
    }
}
