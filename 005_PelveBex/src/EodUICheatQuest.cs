/*
 * Lists every quest title as a slot and lets the tester reset quest progress or move it to a
 * chosen quest through cheat requests to the server. A slot click calls SetSelectQuest, which
 * remembers the clicked quest and sends the quest listed just before it as the setup target. After
 * a successful reset, or a successful setup with a clicked quest, the quest window's
 * complete-stamp reservation is cleared. EodQuestManager is then reinitialized so the local quest
 * state is rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;

using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Cheat;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;

public sealed class EodUICheatQuest : MonoBehaviour
{
    public UITable tableQuests;

    /// <summary>
    /// This is the entry before the clicked one in mainQuestDatas; its group id and code are what
    /// the setup request sends.
    /// </summary>
    QuestTitleInfo selectedMainQuestData;
    /// <summary>
    /// The clicked quest. It is used for the success message and as the condition for
    /// reinitializing after setup.
    /// </summary>
    QuestTitleInfo currentMainQuestData;
    /// <summary>
    /// Kept from Awake so SetSelectQuest can find a clicked entry's position.
    /// </summary>
    List<QuestTitleInfo> mainQuestDatas;
    CheatResetQuestEvent cheatResetQuestEvent;
    CheatSetupQuestEvent cheatSetupQuestEvent;

    void Awake()
    {
        GameObject questSlot = EodResourceManager.Get.GetResData("GameData/UI/Cheat/EodUICheatQuestSlot", eResFileType.Prefab, false) as GameObject;
        if (questSlot == null)
            return;

        mainQuestDatas = EodGameDatascriptManager.Get.QuestTitleInfoTable.GetDataList();
        foreach (QuestTitleInfo main in mainQuestDatas)
        {
            GameObject slotObject = NGUITools.AddChild(tableQuests.gameObject, questSlot);
            EodUICheatQuestSlot slot = slotObject.GetComponent<EodUICheatQuestSlot>();
            slot.SetEodUICheatQuestSlot(this, main);
        }
        tableQuests.repositionNow = true;
    }

	public void SetSelectQuest(QuestTitleInfo questMainData)
    {
        currentMainQuestData = questMainData;
        // IndexOf gives the clicked entry's position in the list built in Awake, or -1 if it is
        // absent.
        int index = mainQuestDatas.IndexOf(questMainData);
        // Example: clicking the third entry gives index 2, so the entry at index 1 becomes the
        // setup target. The request is sent only when GeneralTypeCode.IsNone returns false for
        // index - 1 and that entry is not null.
        if (GeneralTypeCode.IsNone(index - 1) == false)
        {
            selectedMainQuestData = mainQuestDatas[index - 1];
            if (selectedMainQuestData != null)
				SendNetworkCheatSetupQuest();
        }
    }

    /*----------------------------------------------------------------------------------------------------------
        [UI OnClick] 퀘스트 설정을 초기화
      ----------------------------------------------------------------------------------------------------------*/
    public void OnClickReset()
    {
        SendNetworkCheatResetQuest();
    }

    #region USER METHODS

    /// <summary>
    /// Uses the same send pattern as the mission cheat: show the waiting UI, fetch the handler,
    /// attach the callbacks, then call Transfer.
    /// </summary>
    void SendNetworkCheatResetQuest()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        cheatResetQuestEvent = EodNetworkManager.Get.GetEventHandlerTest<CheatResetQuestEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.Game_Cheat_ResetQuest_Req);
        cheatResetQuestEvent.OnTransfer = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.ResetQuest.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.ResetQuest.Response>.CallbackTransfer(OnTransferCheatResetQuest);
        cheatResetQuestEvent.OnComplete = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.ResetQuest.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.ResetQuest.Response>.CallbackComplete(OnCompleteCheatResetQuest);
        cheatResetQuestEvent.Transfer();
    }

    /// <summary>
    /// The reset request carries only the account number and the selected character id.
    /// </summary>
    void OnTransferCheatResetQuest(PelveBex.EvilOfDarkness.Protocol.Cheat.ResetQuest.Request request)
    {
        CAutoLoginAccount loginData = new CAutoLoginAccount();
        // On a failed registry load, the method returns with no request fields set.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, loginData) == false)
            return;

        request.authenticationNumber = ulong.Parse(loginData.strAutoLoginNumber);

		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		request.characterId = characterInfo.CharacterID;

    }

    void OnCompleteCheatResetQuest(int result, PelveBex.EvilOfDarkness.Protocol.Cheat.ResetQuest.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.Success:
                {
					// The quest window is touched only if the UI manager currently returns it.
					EodUIQuestMainWindow questWindow = EodUIManager.Get.GetUIUnit("QuestMainWindow") as EodUIQuestMainWindow;
					if(questWindow != null)
					{
						questWindow.ReserveCompleteStamp = false;
					}

					// Rebuilds the local quest state after the server reset.
					EodQuestManager.Get.Initialize();
				}
                break;
            default:
                // Both remaining branches end without further handling.
                if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result) == true)
                {
                    return;
                }
                break;
        }
    }

    void SendNetworkCheatSetupQuest()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        cheatSetupQuestEvent = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupQuestEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.Game_Cheat_SetupQuest_Req);
        cheatSetupQuestEvent.OnTransfer = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.SetupQuest.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupQuest.Response>.CallbackTransfer(OnTransferCheatSetupQuest);
        cheatSetupQuestEvent.OnComplete = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.SetupQuest.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupQuest.Response>.CallbackComplete(OnCompleteCheatSetupQuest);
        cheatSetupQuestEvent.Transfer();
    }
    void OnTransferCheatSetupQuest(PelveBex.EvilOfDarkness.Protocol.Cheat.SetupQuest.Request request)
    {
        CAutoLoginAccount loginData = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, loginData) == false)
            return;

        request.authenticationNumber = ulong.Parse(loginData.strAutoLoginNumber);

		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		request.characterId = characterInfo.CharacterID;
        // Uses the entry before the clicked one, as chosen in SetSelectQuest.
        request.questGroupId = selectedMainQuestData.questDataGroupId;
        request.questGtc = selectedMainQuestData.generalTypeCode;
    }

    void OnCompleteCheatSetupQuest(int result, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupQuest.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        string message;
        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.Success:
                {
                    // Without a clicked quest there is nothing to name, so both the message and
                    // the reinitialization are skipped.
                    if(currentMainQuestData!=null)
                    {
                        message = string.Format("'{0}' 퀘스트부터 시작!", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (currentMainQuestData.textQuestTitleCode));
                        // Puts the state manager in the OK-message state before the system message
                        // is shown.
                        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message, null, null, null);

						EodUIQuestMainWindow questWindow = EodUIManager.Get.GetUIUnit("QuestMainWindow") as EodUIQuestMainWindow;
						if(questWindow != null)
						{
							questWindow.ReserveCompleteStamp = false;
						}

						EodQuestManager.Get.Initialize();
                    }
                }
                break;
            default:
                if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result) == true)
                {
                    return;
                }
                break;
        }
    }


    #endregion
}
