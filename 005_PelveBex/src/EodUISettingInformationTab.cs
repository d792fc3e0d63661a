/*
 * Runs the information tab of the settings screen: the version label, the language choice,
 * shortcuts to the guidebook, the coupon window, a community home page and a video notice, and
 * account withdrawal. Withdrawal takes two steps. A confirm dialog triggers a DeleteAccount
 * request whose OnTransfer fills credentials from the saved auto-login record. Its OnComplete then
 * shows a farewell message that quits the application on OK.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using PelveBex.EvilOfDarkness;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.DeleteAccount;
using Result = PelveBex.EvilOfDarkness.Result;

// ############################################################################
public sealed class EodUISettingInformationTab : MonoBehaviour
{
    #region Property

    public UILabel labelVersionValue;

    public UIPopupList popupListSelectLanguage;
    #endregion

    #region Field

    DeleteAccountEvent deleteAccountEvent;

    #endregion

    #region UnityEngine

    void Start()
    {
        labelVersionValue.text = PelveBex.EvilOfDarkness.Version.Text; 
    }

    /// <summary>
    /// Compares the popup value exactly, case-sensitive, against three labels. Any other value
    /// leaves the language unchanged.
    /// </summary>
    public void OnClickItemSortPopupList()
    {
        if (popupListSelectLanguage.value.Equals("한국어"))
            EodGameManager.Get.Language = eLanguage.Korean;

        if (popupListSelectLanguage.value.Equals("English"))
            EodGameManager.Get.Language = eLanguage.English;

        if (popupListSelectLanguage.value.Equals("Chinese"))
            EodGameManager.Get.Language = eLanguage.Chinese;
    }

    #endregion

    #region Function
    public void OnClickGuidebook()
    {
        if (Input.touchCount > 1)
            return;

        // The result is cast with as, so a missing unit or a unit of another type opens nothing
        // and leaves the state unchanged. A guidebook that is found opens at category 1001001.
        EodUIGuidebook guidebook = EodUIManager.Get.GenerateUIUnit("Guidebook", null) as EodUIGuidebook;

        if (guidebook != null)
        {
            EodStateManager.Get.InState(eStatePosition.Guidebook);
            guidebook.SetVisible(true);
            guidebook.LinkGuideCatagory(1001001);
        }
    }

    public void OnClickCouponInput()
    {
        if (Input.touchCount > 1)
            return;

        EodStateManager.Get.InState(eStatePosition.CouponInputWindow);
        EodUIManager.Get.SetVisible("CouponInputWindow", true);
    }

	public void OnClickNaverCafe ()
	{
		if (Input.touchCount > 1)
			return;

		// Opens the GLink home page; there is no state change or message here.
		GLink.sharedInstance().executeHome (); 
	}

    public void OnClickVideo ()
    {
        if (Input.touchCount > 1)
            return;

        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
        // Shows table text 4 in a plain OK dialog.
        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(4));
    }

    public void OnClickGameWithdrawal()
    {
        if (Input.touchCount > 1)
            return;

        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
        // OK sends the delete request; no cancel handler is passed.
        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, "계정을 정말 탈퇴하시겠습니까?", SendNetworkEventDeleteAccount);
    }

    private void SendNetworkEventDeleteAccount()
    {
        EodUIManager.Get.CreateWaitingUI(true, true);
        this.deleteAccountEvent = EodNetworkManager.Get.GetEventHandlerTest<DeleteAccountEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.DeleteAccount);
        this.deleteAccountEvent.OnTransfer = this.OnTransferDeleteAccount;
        this.deleteAccountEvent.OnComplete = this.OnCompleteDeleteAccount;
        this.deleteAccountEvent.Transfer();
    }

    /// <summary>
    /// ulong.Parse throws if the stored number is not a valid unsigned number. When no record
    /// loads, the request stays empty. characterId is set only if the selected character's info is
    /// found.
    /// </summary>
    private void OnTransferDeleteAccount(PelveBex.EvilOfDarkness.Protocol.Authentication.DeleteAccount.Request request)
    {
        CAutoLoginAccount loginAccount = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, loginAccount))
        {
            request.authenticationNumber = ulong.Parse(loginAccount.strAutoLoginNumber);

            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
            }
        }
    }

    /// <summary>
    /// Only success with a non-null response is handled. Any other result just removes the waiting
    /// UI, with no message shown.
    /// </summary>
    private void OnCompleteDeleteAccount(int result, PelveBex.EvilOfDarkness.Protocol.Authentication.DeleteAccount.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case Result.Common.NONE:
                if (response != null)
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "계정이 정상적으로 탈퇴되었습니다. 게임을 종료합니다.", EodGameManager.Get.QuitApplication);
                }
                break;
        }
    }

    #endregion
}
