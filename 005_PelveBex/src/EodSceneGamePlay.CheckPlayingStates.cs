/*
 * Asks the server for the current play state of the selected character and applies the answer to
 * that character's data. The send method fetches a typed event handler, attaches the transfer and
 * completion callbacks, and then transfers. The transfer callback fills the request from the
 * stored auto-login account and the selected character. The completion callback runs only on
 * result 0 with a non-null response. It then stores the server time and updates the character's
 * admission data, service events and notice state.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;

public sealed partial class EodSceneGamePlay : EodSceneStage
{
    void SendNetworkEventCheckPlayingStates()
    {
        // The handler is kept in a field, and both callbacks are attached before Transfer so that
        // the request fill and the response handling both run.
        checkPlayingStates = EodNetworkManager.Get.GetEventHandlerTest<CheckPlayingStatesEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GamePlayingStateCheck_Req);
        checkPlayingStates.OnTransfer = OnTransferCheckPlayingStates;
        checkPlayingStates.OnComplete = OnCompleteCheckPlayingStates;

        checkPlayingStates.Transfer();
    }
    void OnTransferCheckPlayingStates(PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        // If no auto-login account is stored, no request fields are set here.
        bool result = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount, eClass.NONE);
        if(result == true)    {
            // ulong.Parse throws if the stored number is not a valid unsigned integer.
            request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);

            PelveBex.EvilOfDarkness.Data.CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (character != null)
            {
                request.characterId = character.CharacterID;

                // Both notice states are always sent as NONE.
                request.checkedPlayerNotice = PelveBex.EvilOfDarkness.Define.Player.ToNoticeState(eNoticeState.NONE);
                request.checkedCharacterNotice = PelveBex.EvilOfDarkness.Define.Player.ToNoticeState(eNoticeState.NONE);
            }
        }

    }
    void OnCompleteCheckPlayingStates(int result, PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates.Response response)
    {
        switch(result)
        {
            // Any non-zero result returns before any data is touched.
            case 0:
                break;
            default:
                return;
        }

        if (response != null)
        {
            // The server time is stored even when the selected character cannot be found.
            EodGameManager.Get.ServerdateTime = response.nowTime;

            PelveBex.EvilOfDarkness.Data.CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (character != null)
            {
                // The recharge time and the later updates apply only when the selected character
                // exists locally.
                character.AdmissionRechargeDateTime = response.admissionRechargeDateTime;

                EodGameManager.Get.ServerdateTime = response.nowTime;

                // The server's admission count replaces the selected character's admission
                // tickets.
                character.AddWorthesItemCount(eEquipType.AdmissionTicket, response.admission, true);

                character.gameServiceInfo.SetEvent(response.gameServiceEvents);

                character.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
            }
        }
    }
}
