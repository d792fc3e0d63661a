/*
 * Lets the player type a coupon code and redeem it through the game server's UseCoupon exchange.
 * Tapping OK or submitting the input field sends the request, and Cancel leaves the current state.
 * The request is filled at transfer time from the stored auto-login account and the selected
 * character. On success the reply shows a message and refreshes lobby notices; any other result
 * hands the typed code to AnalyticsManager.InputCouponNumber, whose two callbacks show their own
 * messages. A waiting UI is raised before each send and removed when the reply arrives.
 */
using UnityEngine;

using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

using PelveBex.EvilOfDarkness.Result;
using static PelveBex.EvilOfDarkness.Protocol.Game.UseCoupon;

public sealed class EodUICouponInputWindow : EodUIBase
{
    /// <summary>
    /// Its label text is read twice: upper-cased for the server request, and exactly as typed for
    /// the analytics fallback.
    /// </summary>
    public UIInput inputCoupon;

    /// <summary>
    /// Re-requested from EodNetworkManager on every send, with both callbacks set before Transfer.
    /// </summary>
    private UseCouponEvent useCouponEvent;

    /// <summary>
    /// Initialize runs after the base call and only when the window is shown; hiding does nothing
    /// extra.
    /// </summary>
    public override void SetVisible(bool visible) {
        base.SetVisible(visible);

        if (visible) {
            Initialize();
        }
    }

    private void Initialize() {

    }

    public void OnClickOK() {
        // 멀티 터치 방식으로 같은 창 여러번 열리는 현상 방지 
        if (Input.touchCount > 1) {
            return;
        }

        SendNetworkEventUseCoupon();
    }

    public void OnClickCancel() {
        // 멀티 터치 방식으로 같은 창 여러번 열리는 현상 방지 
        if (Input.touchCount > 1) {
            return;
        }

        EodStateManager.Get.OutState();
    }

    /// <summary>
    /// Submitting from the input field does not check the touch count the way OK does.
    /// </summary>
    public void OnSubmitCouponInput() {
        SendNetworkEventUseCoupon();
    }

    /// <summary>
    /// The waiting UI goes up before Transfer and is removed only in OnCompleteUseCoupon.
    /// </summary>
    private void SendNetworkEventUseCoupon() {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        useCouponEvent = EodNetworkManager.Get.GetEventHandlerTest<UseCouponEvent>(eProtocolCode.UseCoupon);
        useCouponEvent.OnTransfer = OnTransferUseCoupon;
        useCouponEvent.OnComplete = OnCompleteUseCoupon;
        useCouponEvent.Transfer();
    }

    /// <summary>
    /// Filled by the handler before sending. If the auto-login record cannot be loaded, the request
    /// is left untouched. If no character matches SelectCharacterID, the ID and serial are not set.
    /// ulong.Parse throws on a stored number that is not numeric. Example: typing "ab12cd" sends
    /// the serial "AB12CD".
    /// </summary>
    private void OnTransferUseCoupon(Request request) {
        CAutoLoginAccount autoLoginData = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginData, eClass.None)) {
            request.authenticationNumber = ulong.Parse(autoLoginData.strAutoLoginNumber);

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null) {
                request.characterId = characterInfo.CharacterID;
                request.serialNumber = inputCoupon.label.text.ToUpper();
            }
        }
        else {
        }
    }

    /// <summary>
    /// GAME_SUCCESS shows text 257. Every other result falls through to the analytics path, where
    /// success also shows 257 and failure shows 258.
    /// </summary>
    private void OnCompleteUseCoupon(int result, Response response) {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result) {
            case eGameResultCode.GAME_SUCCESS:
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(257), null, null, null);

                    if (response != null) {
                        // Uses the parameterless GetCharacterInfo, whereas the transfer step looks
                        // the character up by SelectCharacterID.
                        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
                        characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                        characterInfo.noticeStateInfo.UpdateLobbyNotice();
                    }
                }
                break;
            default:
                AnalyticsManager.Instance.InputCouponNumber(inputCoupon.label.text, OnSendCouponSucceed, OnSendCouponFailed);
                if (Common.IsValid(result)) {

                }
                break;
        }
    }

    /// <summary>
    /// Shows the same text as a server success, then flags the MailBox notice so the lobby badge
    /// updates. Nothing is flagged if the character or that notice is missing.
    /// </summary>
    private void OnSendCouponSucceed(string msg, int itemKey, string itemName, long quantity) {
        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(257), null, null, null);

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
        if (characterInfo != null) {
            NoticeData noticeData = characterInfo.noticeStateInfo.GetNoticeData(eNoticeState.MailBox);
            if (noticeData != null) {
                noticeData.checkValue = true;
                characterInfo.noticeStateInfo.UpdateLobbyNotice();
            }
        }
    }
    private void OnSendCouponFailed(string msg) {
        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(258), null, null, null);
    }
}
