/*
 * Debug panel that sets how far the selected character has progressed through normal and elite
 * dungeon stages. Start fills both act popups with the values 1 up to the act number of the stage
 * table's last row. Each cheat button sends a request whose act and stage-in-act come from the
 * matching labels. On success, the same label values are written into the local character's normal
 * or elite stage data, so the client copy matches what was sent and is not read from the response.
 */
using PelveBex;
using UnityEngine;

using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;


public sealed class EodUICheatDungeon : MonoBehaviour
{
    // Dungeon
    public UILabel labelNormalAct;
    public UILabel labelNormalStageInAct;
    public UILabel labelEliteAct;
    public UILabel labelEliteStageInAct;

    public UIPopupList popupListNormalAct;
    public UIPopupList popupListNormalStageInAct;
    public UIPopupList popupListEliteAct;
    public UIPopupList popupLIstEliteStageInAct;
    
    
    #region Event

    private CheatSetupStageEliteAccomplishmentEvent cheatSetupStageEliteAccomplishmentEvent = null;
    private CheatSetupStageNormalAccomplishmentEvent cheatSetupStageNormalAccomplishmentEvent = null;

    #endregion
    
    #region Dungeon
    
    void Start()
    {
        Stage stage = EodGameDatascriptManager.Get.StageTable.GetDataLast();
        // If no last stage is returned, the popups keep whatever items they already had.
        if (stage != null)
        {
            // Clearing first keeps entries from being repeated; only the two act popups are filled
            // here.
            popupListNormalAct.items.Clear();
            popupListEliteAct.items.Clear();
            // Acts run from 1 to actNumber inclusive: an actNumber of 5 adds "1" through "5".
            for (int i = 1; i < stage.actNumber + 1; i++)
            {
                popupListNormalAct.AddItem(i.ToString());
                popupListEliteAct.AddItem(i.ToString());
            }
        }
    }
    
    public void OnClickNormalDungeonCheat()
    {
        SendNetworkCheatSetupStageNormalAccomplishment();
    }
    
    public void OnClickEliteDungeonCheat()
    {
        SendNetworkCheatSetupStageEliteAccomplishment();
    }
    
    private void SendNetworkCheatSetupStageNormalAccomplishment()
    {
        // The waiting UI shown here is removed in OnCompleteCheatSetupStageNormalAccomplishment.
        EodUIManager.Get.CreateWaitingUI(true, true, true);
        
        cheatSetupStageNormalAccomplishmentEvent = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupStageNormalAccomplishmentEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CheatSetupStageNormalAccomplishment);
        cheatSetupStageNormalAccomplishmentEvent.OnTransfer = OnTransferCheatSetupStageNormalAccomplishment;
        cheatSetupStageNormalAccomplishmentEvent.OnComplete = OnCompleteCheatSetupStageNormalAccomplishment;
        cheatSetupStageNormalAccomplishmentEvent.Transfer();
    }
    
    private void OnTransferCheatSetupStageNormalAccomplishment(PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageNormalAccomplishment.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        // The request is filled only when the stored auto-login account loads.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
        {
            request.authenticationNumber = System.UInt64.Parse(autoLoginAccount.strAutoLoginNumber);
            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            
            request.characterId = characterInfo.CharacterID;
            // Convert.ToSByte accepts values from -128 to 127 and throws on text that is not a
            // number, so the labels must hold small integers.
            request.farPlayedAct = System.Convert.ToSByte(labelNormalAct.text);
            request.farPlayedStageInAct = System.Convert.ToSByte(labelNormalStageInAct.text);
        }
    }

    private void OnCompleteCheatSetupStageNormalAccomplishment(int result, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageNormalAccomplishment.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.Success:
                if (response != null)
                {
                    {
                        // The response is only checked for null; the values stored locally are
                        // read again from the labels.
                        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();

                        characterInfo.StageNormalInfoData.farPlayedActNormal = System.Convert.ToSByte(labelNormalAct.text);
                        characterInfo.StageNormalInfoData.farPlayedStageNumberInActNormal = System.Convert.ToSByte(labelNormalStageInAct.text);
                    }
                }

                break;

            default:
                PelveBex.EvilOfDarkness.Result.Common.IsValid(result);
                break;
        }
    }
    
    void SendNetworkCheatSetupStageEliteAccomplishment()
    {
        // The waiting UI shown here is removed in OnCompleteCheatSetupStageEliteAccomplishment.
        EodUIManager.Get.CreateWaitingUI(true, true, true);
        
        cheatSetupStageEliteAccomplishmentEvent = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupStageEliteAccomplishmentEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CheatSetupStageEliteAccomplishment);
        cheatSetupStageEliteAccomplishmentEvent.OnTransfer = OnTransferCheatSetupStageEliteAccomplishment;
        cheatSetupStageEliteAccomplishmentEvent.OnComplete = OnCompleteCheatSetupStageEliteAccomplishment;
        cheatSetupStageEliteAccomplishmentEvent.Transfer();
    }
    
    void OnTransferCheatSetupStageEliteAccomplishment(PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageEliteAccomplishment.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
        {
            request.authenticationNumber = System.UInt64.Parse(autoLoginAccount.strAutoLoginNumber);
            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            
            request.characterId = characterInfo.CharacterID;
            // Same conversion as the normal request, reading the elite labels instead.
            request.farPlayedAct = System.Convert.ToSByte(labelEliteAct.text);
            request.farPlayedStageInAct = System.Convert.ToSByte(labelEliteStageInAct.text);
        }
    }

    void OnCompleteCheatSetupStageEliteAccomplishment(int result, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageEliteAccomplishment.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.Success:
                if (response != null)
                {
                    {
                        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();

                        // Writes the elite fields of the local stage data, in the same way as the
                        // normal handler.
                        characterInfo.StageEliteInfoData.farPlayedActElite = System.Convert.ToSByte(labelEliteAct.text);
                        characterInfo.StageEliteInfoData.farPlayedStageNumberInActElite = System.Convert.ToSByte(labelEliteStageInAct.text);
                    }
                }

                break;

            default:
                PelveBex.EvilOfDarkness.Result.Common.IsValid(result);
                break;
        }
    }
    
    #endregion
}
