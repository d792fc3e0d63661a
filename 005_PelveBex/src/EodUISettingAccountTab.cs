/*
 * Drives the account tab of the settings screen. It shows the saved serial code, reflects Google
 * Play Games and Facebook sign-in state on two buttons, and links or unlinks the player's account
 * to an external id through the server. Click handlers fill the shared fields account, relate and
 * accountRelationType, and the network handlers read those fields later when they build requests,
 * so the fields must be set before a request goes out. A check-existence request may run first,
 * then a relate request whose reply rewrites the saved login and auto-login records. Google
 * sign-out instead deletes the saved login record and returns to the login scene.
 */
using System.Collections;
using UnityEngine;

using GooglePlayGames;
using Facebook.Unity;
using PelveBex.EvilOfDarkness;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.RelateAccount;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CheckAccountExistance;
using Result = PelveBex.EvilOfDarkness.Result;

// ############################################################################
public sealed class EodUISettingAccountTab : MonoBehaviour
{
    #region Property

    public EodUIButtonExtension buttonGoogleConnect;
    public EodUIButtonExtension buttonFacebookConnect;
    public UILabel labelSerialCodeValue;
    /// <summary>
    /// Shown while a Facebook login is in progress and hidden again in FacebookLoginResult.
    /// </summary>
    public GameObject spriteBackboard;

    #endregion

    #region Field

    /// <summary>
    /// Written only by the authentication callback in IE_LogIn and read by IE_StartService to
    /// choose between relating and reporting failure.
    /// </summary>
    private bool googleLoginSuccess = false;
    /// <summary>
    /// Fetched again on each send, with OnTransfer filling the outgoing request and OnComplete
    /// receiving the server reply.
    /// </summary>
    private CheckAccountExistanceEvent checkAccountExistanceEvent;
    private RelateAccountEvent relateAccountEvent;
    /// <summary>
    /// True when linking and false when unlinking. It is sent as request.relate, decides the Google
    /// button state on success and gates the success message. Only OnClickFacebookConnect assigns
    /// it.
    /// </summary>
    private bool relate = false;
    /// <summary>
    /// Platform the requests concern, cast to sbyte when sent. It starts as NONE and is set to
    /// FACEBOOK in OnClickFacebookConnect.
    /// </summary>
    private eAccountRelation accountRelationType = eAccountRelation.NONE;
    /// <summary>
    /// External id sent in both requests, taken from the typed virtual account, the Facebook UserID
    /// or the Play Games user id.
    /// </summary>
    private string account;

    /// <summary>
    /// Panel for typing an id by hand. It is hidden once the id is submitted.
    /// </summary>
    public GameObject virtualAccountCreator;
    public UIInput virtualinputAccount;
    #endregion

    #region UnityEngine

    /// <summary>
    /// Loads the saved login record into a new CLoginAccount. When the load fails, the serial label
    /// keeps its scene text.
    /// </summary>
    void Start()
    {
        CLoginAccount account = new CLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLoginAccount, account))
            labelSerialCodeValue.text = account.serialCode.ToString();

        // Button state starts from the live Play Games authentication.
        GoogleConnectState(PlayGamesPlatform.Instance.IsAuthenticated());

        // In AndroidLoginTest mode the saved record overrides the live state. For example, a saved
        // relationType of NONE shows the button as not connected even if Play Games is
        // authenticated.
        if (EodGameManager.Get.AndroidLoginTest)
            GoogleConnectState(account.relationType == (sbyte)eAccountRelation.GOOGLE);
    }

    /// <summary>
    /// Runs on every enable rather than once, so the Facebook button is refreshed each time the tab
    /// is shown.
    /// </summary>
    void OnEnable()
    {
        FacebookConnectState(FB.IsLoggedIn);
    }

    #endregion
    #region Function

    /// <summary>
    /// The button is clickable except on the Eod3TestRelease server, and label and colour follow
    /// isConnect. OnCompleteRelateAccount re-enables the collider afterwards on every reply,
    /// whatever this method set.
    /// </summary>
    void GoogleConnectState(bool isConnect)
    {
        if (EodGameManager.Get.developerTestOption.connectToServerType == eServiceRelease.Eod3TestRelease)
        {
            buttonGoogleConnect.BoxCollider.enabled = false;
        }
        else
        {
            buttonGoogleConnect.BoxCollider.enabled = true;
        }

        if (isConnect)
        {
            buttonGoogleConnect.buttonLabel.text = "연결됨";
            buttonGoogleConnect.ActiveOnlyColor(true);
        }
        else
        {
            buttonGoogleConnect.buttonLabel.text = "연결되지 않음";
            buttonGoogleConnect.ActiveOnlyColor(false);
        }
    }

    /// <summary>
    /// The Facebook button is always clickable; only its label and ActiveOnlyColor change with
    /// isConnect.
    /// </summary>
    void FacebookConnectState(bool isConnect)
    {
        buttonFacebookConnect.BoxCollider.enabled = true;

        if (isConnect)
        {
            buttonFacebookConnect.buttonLabel.text = "연결됨";
            buttonFacebookConnect.ActiveOnlyColor(true);
        }
        else
        {
            buttonFacebookConnect.buttonLabel.text = "연결되지 않음";
            buttonFacebookConnect.ActiveOnlyColor(false);
        }
    }


    #endregion

    #region 구글 로그인 & 계정 연동

    /// <summary>
    /// Ignores taps made with more than one finger. This button only offers sign-out; on the
    /// Eod3TestRelease server it does nothing.
    /// </summary>
    public void OnClickGoogleConnect()
    {
        if (Input.touchCount > 1)
            return;

        //정식
        if (EodGameManager.Get.developerTestOption.connectToServerType != eServiceRelease.Eod3TestRelease)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            // OK runs OnDisConnectGoogleAccount; no cancel handler is passed.
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, "구글 계정을 로그아웃 하시겠습니까?", OnDisConnectGoogleAccount);
        }
    }

    /// <summary>
    /// Signs out only when authenticated, but deletes the saved login record either way, so the
    /// next login starts without it. OnConfirmLogout is passed both as the OK handler and as the
    /// fifth argument.
    /// </summary>
    void OnDisConnectGoogleAccount()
    {
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.SignOut();
        }

        CLoginAccount linearAccount = new CLoginAccount();
        EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLoginAccount, linearAccount);

        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "로그아웃 되었습니다. 다시 로그인해주세요.", OnConfirmLogout, null, OnConfirmLogout);
    }

    /// <summary>
    /// Stops the chat server, resets camera culling and sets fog to black, then loads the Login
    /// scene with no in-game mode.
    /// </summary>
    void OnConfirmLogout()
    {
        // chat server 종료
        EodChatServerManager.Get.SetApplicationQuit();

        EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Orginal);
        RenderSettings.fogColor = Color.black;
        EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.Login, PelveBex.EvilOfDarkness.TableEnum.eInGameMode.None);
    }

   

    /// <summary>
    /// Stores the typed text as the account and starts the existence check. accountRelationType is
    /// not changed here, so the request carries whatever value was last set.
    /// </summary>
    public void OnClickCreateVirtaulAccount()
    {
        account = virtualinputAccount.label.text;
        virtualAccountCreator.SetActive(false);
        SendNetworkEventCheckAccountExistance();
    }

    /// <summary>
    /// Cancel path of the overwrite confirmation. The cast of Social.Active to PlayGamesPlatform
    /// throws InvalidCastException if another platform is active. Both buttons become clickable
    /// again.
    /// </summary>
    void OnMessageRelateAccountCancel()
    {
        if (EodGameManager.Get.AndroidLoginTest == false)
            ((PlayGamesPlatform)Social.Active).SignOut();

        string msg = "계정 연동을 취소하였습니다.";
        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, msg);

        buttonGoogleConnect.BoxCollider.enabled = true;
        buttonFacebookConnect.BoxCollider.enabled = true;
    }

    #endregion

    #region 페이스북 로그인 & 계정 연동

    public void OnClickFacebookConnect()
    {
        if (Input.touchCount > 1)
            return;

        // Set before either branch, so the relate request and OnCompleteRelateAccount both see
        // FACEBOOK.
        accountRelationType = eAccountRelation.FACEBOOK;
        //페이스북 로그인
        if (!FB.IsLoggedIn)
        {
            EodLogManager.Get.LogToGUI("페이스북 로그인 시도", this);
            spriteBackboard.SetActive(true);
            relate = true;
            // Login runs asynchronously, and FacebookLoginResult receives the outcome. relate is
            // true because a successful login leads to a link request.
            SingletonCommon<EodFacebookManager>.Instance.FBLogin(FacebookLoginResult);
        }

        //페이스북 로그아웃
        else
        {
            EodLogManager.Get.LogToGUI("페이스북 로그아웃 시도", this);

            relate = false;
            // The id is read before LogOutFB so the unlink request names the account being
            // dropped.
            account = SingletonCommon<EodFacebookManager>.Instance.UserID;
            SingletonCommon<EodFacebookManager>.Instance.LogOutFB();

            // The unlink request is sent only if the logout has already taken effect here.
            // Otherwise nothing is sent and the button state is unchanged.
            if (!FB.IsLoggedIn)
                SendNetworkEventRelateAccount();
        }
    }

    /// <summary>
    /// Hides the backboard first on every outcome.
    /// </summary>
    private void FacebookLoginResult(eFBLoginResult result)
    {
        spriteBackboard.SetActive(false);
        EodLogManager.Get.LogToGUI("페이스북 로그인 결과 : " + result.ToString(), this);

        switch (result)
        {
            // Complete and IsLoggedIn both count as success and go straight to the relate request,
            // with no existence check.
            case eFBLoginResult.Complete:
            case eFBLoginResult.IsLoggedIn:
                account = SingletonCommon<EodFacebookManager>.Instance.UserID;
                EodLogManager.Get.LogToGUI("페이스북 로그인 성공" + account.ToString(), this);
                SendNetworkEventRelateAccount();
                break;
            case eFBLoginResult.Cancelled:
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "페이스북 로그인을 취소하였습니다.");
                break;
            // Any result other than success or Cancelled gets the generic failure message.
            default:
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "페이스북 로그인에 실패하였습니다.");
                break;
        }
    }

    /// <summary>
    /// Activates Play Games before the coroutine uses PlayGamesPlatform.Instance.
    /// </summary>
    private void GoogleLogIn()
    {
        PlayGamesPlatform.Activate();
        StartCoroutine(IE_StartService());
    }

    /// <summary>
    /// Waits for IE_LogIn only when not already authenticated. googleLoginSuccess is written only
    /// inside IE_LogIn, so in the already-authenticated case the branch below uses the value left
    /// from earlier, which is false if IE_LogIn never ran.
    /// </summary>
    IEnumerator IE_StartService()
    {
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
        {
            yield return StartCoroutine(IE_LogIn());
        }

        yield return true;

        // relate account with google id
        if (googleLoginSuccess)
        {
            SendNetworkEventRelateAccount();
        }
        else
        {
            // The failure path shows a message and re-enables both buttons, since no reply handler
            // will do so.
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "구글 계정 연동에 실패하였습니다. 잠시 후 다시시도해주세요.");
            buttonGoogleConnect.BoxCollider.enabled = true;
            buttonFacebookConnect.BoxCollider.enabled = true;

        }
    }


    /// <summary>
    /// Turns the callback-based Authenticate into a coroutine. A local flag captured by the lambda
    /// is polled once per fixed update, with no time limit.
    /// </summary>
    IEnumerator IE_LogIn()
    {
        bool IsComplete = false;

        Social.localUser.Authenticate((bool success) =>
        {
            IsComplete = true;

            // login success
            if (success)
            {
                googleLoginSuccess = true;
                // On success, the Play Games user id becomes the account sent in the relate
                // request.
                account = PlayGamesPlatform.Instance.GetUserId();
            }
            else
            {
                googleLoginSuccess = false;
            }
        });

        while (!IsComplete)
            yield return new WaitForFixedUpdate();

        yield return true;
    }

    private void SendNetworkEventCheckAccountExistance()
    {
        // The waiting UI shown here is removed in OnCompleteCheckAccountExistance. Both callbacks
        // are assigned before Transfer, so the request is filled when it is sent.
        EodUIManager.Get.CreateWaitingUI(true, true);
        this.checkAccountExistanceEvent = EodNetworkManager.Get.GetEventHandlerTest<CheckAccountExistanceEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CheckAccountExistance);
        this.checkAccountExistanceEvent.OnTransfer = this.OnTransferCheckAccountExistance;
        this.checkAccountExistanceEvent.OnComplete = this.OnCompleteCheckAccountExistance;
        this.checkAccountExistanceEvent.Transfer();
    }

    /// <summary>
    /// Copies the shared account and platform type into the request at send time.
    /// </summary>
    private void OnTransferCheckAccountExistance(PelveBex.EvilOfDarkness.Protocol.Authentication.CheckAccountExistance.Request request)
    {
        request.account = account;
        request.relationType = (sbyte)accountRelationType;

        EodLogManager.Get.LogToGUI("CheckAccountExistance");
        EodLogManager.Get.LogToGUI("request.account : " + request.account);
        EodLogManager.Get.LogToGUI("request.relationType : " + ((eAccountRelation)request.relationType).ToString());
    }

    private void OnCompleteCheckAccountExistance(int result, PelveBex.EvilOfDarkness.Protocol.Authentication.CheckAccountExistance.Response response)
    {
        // Removes the waiting UI before any branch, so each outcome ends with it gone.
        EodUIManager.Get.RemoveWaitingUI();

        // Asks for confirmation only when the call succeeded and the server reports existing data
        // for this id. Any failure or null response shows an error and relates nothing.
        if (result != 0 /*Result.Common.NONE */ || response == null)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(153) + "\nErrorCode : " + result);
            buttonGoogleConnect.BoxCollider.enabled = true;
            buttonFacebookConnect.BoxCollider.enabled = true;
        }
        else if (result == 0 /*Result.Common.NONE */ && response != null && response.existance)
        {
            EodLogManager.Get.LogToGUI("해당 구글 계정이 이미 존재함.", this);
            string message = "해당 구글 계정에 연동된 게임 데이터가 존재합니다.\n기존 데이터는 사라집니다.\n그래도 진행하시겠습니까?";
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);           
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, message, SendNetworkEventRelateAccount, OnMessageRelateAccountCancel);           
        }
        else
        {
            // No existing data, so the relate request is sent right away.
            EodLogManager.Get.LogToGUI("해당 구글 계정 연동 시작");
            SendNetworkEventRelateAccount();
        }
    }

    private void SendNetworkEventRelateAccount()
    {
        // Same send pattern as the existence check; the waiting UI is removed in
        // OnCompleteRelateAccount.
        EodUIManager.Get.CreateWaitingUI(true, true);
        this.relateAccountEvent = EodNetworkManager.Get.GetEventHandlerTest<RelateAccountEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.RelateAccount);
        this.relateAccountEvent.OnTransfer = this.OnTransferRelateAccount;
        this.relateAccountEvent.OnComplete = this.OnCompleteRelateAccount;
        this.relateAccountEvent.Transfer();
    }

    /// <summary>
    /// Takes the authentication number from the saved auto-login record. ulong.Parse throws if that
    /// string is not a valid unsigned number. When no record loads, the request fields are left
    /// unset.
    /// </summary>
    private void OnTransferRelateAccount(PelveBex.EvilOfDarkness.Protocol.Authentication.RelateAccount.Request request)
    {
        CAutoLoginAccount loginAccount = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, loginAccount))
        {
            request.authenticationNumber = ulong.Parse(loginAccount.strAutoLoginNumber);

            request.relate = relate;

            request.account = account;
            request.relationType = (sbyte)accountRelationType;

            EodLogManager.Get.LogToGUI("request.account : " + request.account.ToString());
            EodLogManager.Get.LogToGUI("request.relate : " + request.relate.ToString());
            EodLogManager.Get.LogToGUI("request.relationType : " + request.relationType.ToString());
        }
    }

    /// <summary>
    /// A success result with a non-null response updates the button state and the saved records.
    /// Any other result shows an error. Both buttons are re-enabled at the end either way.
    /// </summary>
    private void OnCompleteRelateAccount(int result, PelveBex.EvilOfDarkness.Protocol.Authentication.RelateAccount.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        EodLogManager.Get.LogToGUI("OnCompleteRealteAccount Result : " + result.ToString(), this);

        switch (result)
        {
            case Result.Common.NONE:
                if (response != null)
                {
                    // The Facebook button follows the live FB.IsLoggedIn rather than relate.
                    if (accountRelationType == eAccountRelation.FACEBOOK)
                        FacebookConnectState(FB.IsLoggedIn);

                    if (accountRelationType == eAccountRelation.GOOGLE)
                    {
                        GoogleConnectState(relate);

                        // Unlinking signs out and rewrites the login record to NONE with the
                        // serial code as the account, so login falls back to the serial.
                        if (relate == false)
                        {
                            ((PlayGamesPlatform)Social.Active).SignOut();

                            CLoginAccount linearAccount = new CLoginAccount();
                            if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLoginAccount, linearAccount))
                            {
                                linearAccount.relationType = (sbyte)eAccountRelation.NONE;
                                linearAccount.account = linearAccount.serialCode;
                                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLoginAccount, linearAccount);
                            }
                        }
                        else
                        {
                            // Linking stores GOOGLE and the external id in the login record.
                            CLoginAccount linearAccount = new CLoginAccount();
                            if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLoginAccount, linearAccount))
                            {
                                linearAccount.relationType = (sbyte)eAccountRelation.GOOGLE;
                                linearAccount.account = account;
                                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLoginAccount, linearAccount);
                            }
                        }
                    }

                    // set auto login number
                    CAutoLoginAccount loginAccount = new CAutoLoginAccount();
                    // The old auto-login record is deleted and replaced on every successful reply:
                    // the user id is stored as "0" and the number is the one the server returned.
                    EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, loginAccount);
                    loginAccount.strUserID = 0.ToString();
                    loginAccount.strAutoLoginNumber = response.authenticationNumber.ToString();
                    EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, loginAccount);

                    // The success message appears only when linking and names the enum value, for
                    // example "FACEBOOK".
                    if (relate)
                    {
                        EodStateManager.Get.InState(eStatePosition.OkMessageButton); 
                        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, string.Format("{0} 로그인에 성공하였습니다.", accountRelationType.ToString()));
                    }
                         
                }
                break;

            // Any nonzero result shows table text 153 followed by the code, for example
            // "\nErrorCode : 5". Nothing is saved.
            default:
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(153) + "\nErrorCode : " + result);
                }
                break;
        }

        // Runs after every reply, including success with a null response.
        buttonGoogleConnect.BoxCollider.enabled = true;
        buttonFacebookConnect.BoxCollider.enabled = true;

    }

    #endregion
}
