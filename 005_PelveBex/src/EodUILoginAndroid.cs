/*
 * Runs the Android login screen: it either resumes a stored Google relation on its own or lets the
 * player choose Google or guest sign-in, then walks a chain of server requests that ends in
 * character selection. Google sign-in activates Play Games, waits in a coroutine for the
 * authentication callback, stores the returned user id in the stored login-account record and
 * opens the intro's server list. The guest path and the server chain pick create-account, login,
 * existence check or relate-account from the stored relation type and from each response's result
 * code. Every network step follows one pattern: fetch an event from the network manager, set
 * OnTransfer to fill the request and OnComplete to handle the result, then call Transfer. Steps
 * share state through the stored login-account record, which each handler reloads from the
 * registry, changes and saves back, and through loginType, which sets the relation value every
 * request carries.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.RelateAccount;
using static PelveBex.EvilOfDarkness.TableEnum;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CheckAccountExistance;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;
using Facebook.Unity;
using PelveBex.EvilOfDarkness.Result;

using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.Define.Character;

/// <summary>
/// Keeps the login state across button clicks, coroutines and network callbacks; the two buttons'
/// BoxColliders are turned off while a chain is running and turned back on in the failure branches
/// that return to the selection screen.
/// </summary>
public sealed class EodUILoginAndroid : MonoBehaviour
{
    /// <summary>
    /// A cast of -1 to eClass, passed as the third argument to every registry load and save in this
    /// class so that all of them use the same value.
    /// </summary>
    private const global::PelveBex.EvilOfDarkness.Define.Character.eClass NoClass = (global::PelveBex.EvilOfDarkness.Define.Character.eClass)(-1);

    /// <summary>
    /// Result codes OnCompleteLoginUser treats on their own: the first shows a sanction message,
    /// the second starts account creation, which then logs in again.
    /// </summary>
    private const int ResultSanctionedAccount = 1026;
    private const int ResultInvalidAccount    = 1011;

    /// <summary>
    /// Hidden when Initailze resumes a Google login and shown when the player must choose a login
    /// type.
    /// </summary>
    public GameObject     mainObject;

    /// <summary>
    /// Their colliders serve as the input lock for the whole login chain.
    /// </summary>
    public UIButton       buttonGoogle;
    public UIButton       buttonGuest;
    /// <summary>
    /// labelProgressState shows the current step's text only outside auto-login;
    /// SetLoginProcessText only ever hides labelAutoLoginProgressState.
    /// </summary>
    public UILabel        labelProgressState;
    public UILabel        labelAutoLoginProgressState;

    public GameObject     guestIcon;

    public UITable        tableIcons;

    /// <summary>
    /// Read from PlayGamesPlatform after authentication; IE_StartService saves it as the stored
    /// record's account, and OnTransferCreateAccount sends it for Google accounts.
    /// </summary>
    private string        googleUserID;
    /// <summary>
    /// Set to true only in the IE_LogIn callback when authentication fails, and read by
    /// IE_StartService once that coroutine has returned.
    /// </summary>
    private bool          googleLoginFailed;

    /// <summary>
    /// eGoogle on the Google path and eNone on the guest path; sent as the relation in every
    /// request and written to the stored record after a successful login, which is what Initailze
    /// checks on the next launch.
    /// </summary>
    private eAccountRelation loginType = eAccountRelation.eNone;
    /// <summary>
    /// Set by OnClickGoogleLogin when a stored record exists with relation eNone, meaning a guest
    /// account is on the device; OnCompleteCheckAccountExistance uses it to choose relating over
    /// plain login or creation.
    /// </summary>
    private bool          relateNewAccount = false;
    /// <summary>
    /// True only while Initailze's automatic Google login runs; SetLoginProcessText hides the
    /// progress label while it is set, and ResetUI clears it.
    /// </summary>
    private bool          isAutoLogin = false;

    /// <summary>
    /// Each value selects one text id in SetLoginProcessText.
    /// </summary>
    public enum eLoginProcessState
    {
        SelectLoginType = 0,
        StartGoogleLogin,
        ReleatingGoogleAccount,
        StartGuestLogin,
        CheckRelateAccount,
        CreateAccount,
        StartGameServerLogin,
        SuccessGoogleAccount,
        SuccessLogin
    }

    /// <summary>
    /// Entry point: shows this object and loads the stored login record. Only a successful load
    /// whose relation is eGoogle starts the automatic path, which hides mainObject and signs in
    /// without a click; a missing record or a guest relation shows the selection screen. Example: a
    /// record saved after a guest login has relation eNone, so the player chooses again.
    /// </summary>
    public void Initailze()
    {
        gameObject.SetActive(true);

        CLoginAccount loginAccountInfo = new CLoginAccount();

        // The record object is filled in place; the returned flag alone decides whether its
        // relationType is used.
        bool bLoadReulst = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLoginAccount, loginAccountInfo, NoClass);

        if(bLoadReulst == true && loginAccountInfo.relationType == (sbyte)eAccountRelation.eGoogle)
        {
            isAutoLogin = true;
            mainObject.SetActive(false);
            loginType = eAccountRelation.eGoogle;

            GoogleLogIn();
        }
        else
        {

            // The guest icon follows IsGuestLogin, and repositionNow asks the UITable to lay out
            // its children again, since the icon's visibility has just changed.
            guestIcon.SetActive(EodGameManager.Get.IsGuestLogin);
            mainObject.SetActive(true);
            SetLoginProcessText(eLoginProcessState.SelectLoginType);
            tableIcons.repositionNow = true;
        }
    }

    /// <summary>
    /// Maps a step to a localized text by id; only SelectLoginType depends on another value,
    /// IsGuestLogin. The text is looked up even during auto-login, when it is not shown.
    /// </summary>
    private void SetLoginProcessText(eLoginProcessState state)
    {
        string strState = string.Empty;

        switch(state)
        {
            case eLoginProcessState.SelectLoginType:
                if (EodGameManager.Get.IsGuestLogin)
                {
                    strState = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(352);
                }
                else
                {
                    strState = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(353);
                }
                break;

            case eLoginProcessState.StartGoogleLogin:
                strState = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(354);
                break;

            case eLoginProcessState.ReleatingGoogleAccount:
                strState = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(355);
                break;

            case eLoginProcessState.StartGuestLogin:
                strState = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(356);
                break;

            case eLoginProcessState.CreateAccount:
                strState = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(357);
                break;

            case eLoginProcessState.CheckRelateAccount:
                strState = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(358);
                break;

            case eLoginProcessState.StartGameServerLogin:
                strState = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(359);
                break;

            case eLoginProcessState.SuccessGoogleAccount:
                strState = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(360);
                break;

            case eLoginProcessState.SuccessLogin:
                strState = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(361);
                break;
        }

        // During auto-login only the progress label is hidden and the other label is left as it
        // is; otherwise the auto-login label is hidden and the progress label shows the text.
        if(isAutoLogin == true)
        {
            labelProgressState.gameObject.SetActive(false);
        }
        else
        {
            labelAutoLoginProgressState.gameObject.SetActive(false);
            labelProgressState.gameObject.SetActive(true);
            labelProgressState.text = strState;
        }
    }

    /// <summary>
    /// Looks up the UI unit named "Intro" with an as-cast, so if that unit is missing or of another
    /// type no server list is created and the Google path stops here without a message.
    /// </summary>
    private void CreateServerListScreen()
    {
        EodUIIntro uiIntro = (EodUIManager.Get.GetUIUnit("Intro") as EodUIIntro);

        if(uiIntro != null)
        {
            uiIntro.CreateServerList();
        }
    }

    /// <summary>
    /// Returns to manual selection; isAutoLogin is cleared first so the following
    /// SetLoginProcessText call shows the progress label.
    /// </summary>
    private void ResetUI()
    {
        isAutoLogin = false;
        guestIcon.SetActive(EodGameManager.Get.IsGuestLogin);
        gameObject.SetActive(true);
        SetLoginProcessText(eLoginProcessState.SelectLoginType);
        tableIcons.repositionNow = true;
    }

    #region Google Login Process
    /// <summary>
    /// Activate makes Play Games the active Social platform, which IE_StartService and IE_LogIn
    /// reach through Social.localUser and which OnMessageRelateAccountCancel casts Social.Active
    /// to, so it must run before any of them.
    /// </summary>
    private void GoogleLogIn()
    {
        PlayGamesPlatform.Activate();
        StartCoroutine(IE_StartService());
    }

    /// <summary>
    /// If the local user is already authenticated it reads the id directly; otherwise it waits on
    /// IE_LogIn. Failure shows a message and unlocks the buttons; success writes googleUserID into
    /// the stored record's account and opens the server list.
    /// </summary>
    private IEnumerator IE_StartService()
    {
        EodLogManager.Get.LogToGUI("IE_StartService", this);

        if (Social.localUser.authenticated == false)
        {
            SetLoginProcessText(eLoginProcessState.ReleatingGoogleAccount);
            yield return StartCoroutine(IE_LogIn());
        }
        else
        {
            // Already signed in, for example on a second click after an earlier sign-in, so no
            // callback is awaited.
            googleUserID = PlayGamesPlatform.Instance.GetUserId();

            SetLoginProcessText(eLoginProcessState.SuccessGoogleAccount);
        }

        if (googleLoginFailed == true)
        {
            SetLoginProcessText(eLoginProcessState.SelectLoginType);

            // Every message box in this class is preceded by entering the OkMessageButton state.
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            // The OK callback is QuitApplication, so acknowledging this message closes the
            // application.
            EodUISystemMessage.Get.SetText
            (
                EodUISystemMessage.eState.OK
              , EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(349)
              , EodGameManager.Get.QuitApplication
              , null
              , null
            );

            buttonGoogle.GetComponent<BoxCollider>().enabled = true;
            buttonGuest.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            // The load's result is not checked: with nothing stored, a fresh record carrying only
            // the account is saved; otherwise the stored fields other than account are kept.
            CLoginAccount loginAccount = new CLoginAccount();

            EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLoginAccount, loginAccount, NoClass);

            loginAccount.account = googleUserID;

            EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLoginAccount, loginAccount, NoClass);

            CreateServerListScreen();
        }

        yield break;
    }

    /// <summary>
    /// Turns the callback-based Authenticate into a coroutine: the lambda sets the captured
    /// IsComplete, and the loop below polls it once per fixed update, so IE_StartService continues
    /// only after the callback has set googleUserID or googleLoginFailed.
    /// </summary>
    private IEnumerator IE_LogIn()
    {
        bool IsComplete = false;

        Social.localUser.Authenticate((bool success) => { 
            IsComplete = true; 
            if (success==true)
            {
                googleUserID = PlayGamesPlatform.Instance.GetUserId();

                SetLoginProcessText(eLoginProcessState.SuccessGoogleAccount);
            }
            else
    	    {
                googleLoginFailed = true;
            }
        });

        while (IsComplete == false)
        {
            // Resumes after the next physics step, so completion is noticed at most one fixed
            // update late.
            yield return new WaitForFixedUpdate();
        }

        yield return true;
    }

    /// <summary>
    /// Taps with more than one finger are ignored. A stored record with relation eNone marks this
    /// as relating an existing guest account to Google; a missing record leaves relateNewAccount
    /// unchanged.
    /// </summary>
    public void OnClickGoogleLogin()
    {
        if(Input.touchCount > 1)
        {
            return;
        }

        CLoginAccount loginAccountInfo = new CLoginAccount();

        if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLoginAccount, loginAccountInfo, NoClass) == true)
        {
            if(loginAccountInfo.relationType == (sbyte)eAccountRelation.eNone)
            {
                relateNewAccount = true;
            }
        }

        OnMessageGoogleLoginCallback();
    }

    /// <summary>
    /// Locks both buttons and sets loginType to eGoogle before signing in, so every later request
    /// on this path carries the Google relation.
    /// </summary>
    private void OnMessageGoogleLoginCallback()
    {
        buttonGoogle.GetComponent<BoxCollider>().enabled = false;
        buttonGuest.GetComponent<BoxCollider>().enabled = false;
        loginType = eAccountRelation.eGoogle;

        SetLoginProcessText(eLoginProcessState.StartGoogleLogin);

        GoogleLogIn();
    }

    #endregion // Google Login Process

    #region Guest Login Process

    /// <summary>
    /// Asks for confirmation first; only OK continues to OnMessageGuestLoginCallback, and cancel
    /// has no callback.
    /// </summary>
    public void OnClickGuestLogin()
    {
        if(Input.touchCount > 1)
        {
            return;
        }

        string text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(350);

        EodStateManager.Get.InState(eStatePosition.OkMessageButton);

        EodUISystemMessage.Get.SetText
        (
            EodUISystemMessage.eState.OKCancel
          , text
          , OnMessageGuestLoginCallback
          , null
          , null
        );
    }

    /// <summary>
    /// A stored record with relation eNone logs in with its stored account; a record with another
    /// relation, or no record, creates a new account. Example: a record related to Google sends
    /// CreateAccount with an empty account, and its success overwrites account with the new serial
    /// code.
    /// </summary>
    private void OnMessageGuestLoginCallback()
    {
        EodNetworkManager.Get.InitServerInfo(); // the authentication address, as the PC login sets it; no server list comes first on this path
        buttonGoogle.GetComponent<BoxCollider>().enabled = false;
        buttonGuest.GetComponent<BoxCollider>().enabled = false;
        loginType = eAccountRelation.eNone;

        SetLoginProcessText(eLoginProcessState.StartGuestLogin);
        CLoginAccount loginAccount = new CLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLoginAccount, loginAccount, NoClass) == true)
        {
            if (loginAccount.relationType == (sbyte)eAccountRelation.eNone)
            {
                SendNetworkLoginUser();
            }
            else
            {
                SendNetworkCreateAccount();
            }
        }
        else
        {
            SendNetworkCreateAccount();
        }
    }
    #endregion // Guest Login Process

    /// <summary>
    /// Cancel callback of the overwrite confirmation: signs out of Play Games so the next Google
    /// click authenticates again, then unlocks the buttons and returns to selection. The cast
    /// throws if Social.Active is not a PlayGamesPlatform, which GoogleLogIn's Activate ensures on
    /// this path.
    /// </summary>
    private void OnMessageRelateAccountCancel()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
        string text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(351);

        EodStateManager.Get.InState(eStatePosition.OkMessageButton);

        EodUISystemMessage.Get.SetText
        (
            EodUISystemMessage.eState.OK
          , text
          , null
          , null
          , null
        );

        buttonGoogle.GetComponent<BoxCollider>().enabled = true;
        buttonGuest.GetComponent<BoxCollider>().enabled = true;
        SetLoginProcessText(eLoginProcessState.SelectLoginType);
    }

    /// <summary>
    /// Writes a registry entry separate from the login record; OnTransferRelateAccount reads
    /// accountNumber back with ulong.Parse, so it must stay a decimal string.
    /// </summary>
    private void SaveAutoLoginAccount(string userID, string accountNumber)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        
        autoLoginAccount.strUserID = userID;
        autoLoginAccount.strAutoLoginNumber = accountNumber;

        EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount, NoClass);
    }

    #region CreateAccount
    /// <summary>
    /// Holds the event fetched for the latest request; each send replaces it.
    /// </summary>
    private CreateAccountEvent createAccountEvent;

    /// <summary>
    /// Both callbacks are set before Transfer, so they are in place when the request is built and
    /// when the answer arrives.
    /// </summary>
    private void SendNetworkCreateAccount()
    {
        EodLogManager.Get.LogToGUI("SendNetworkCreateAccount", this);

        EodLogManager.Get.LogToGUI("SendNetworkCreateAccount 2", this);

        createAccountEvent = EodNetworkManager.Get.GetEventHandlerTest<CreateAccountEvent>(eProtocolCode.CreateAccount);

        createAccountEvent.OnTransfer = OnTransferCreateAccount;
        createAccountEvent.OnComplete = OnCompleteCreateAccount;

        createAccountEvent.Transfer();
    }

    /// <summary>
    /// A null request is skipped without a text change. For Google the account is googleUserID; for
    /// a guest it is an empty string and the server's serial code becomes the account.
    /// </summary>
    private void OnTransferCreateAccount(PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount.Request request)
    {
        if (request != null)
        {
            request.account = (loginType == eAccountRelation.eGoogle) ? googleUserID : string.Empty;
            request.relationType = (sbyte)loginType;

            EodLogManager.Get.LogToGUI("request.account : " + request.account, this);
            EodLogManager.Get.LogToGUI("request.relationType : " + (eAccountRelation)request.relationType, this);

            SetLoginProcessText(eLoginProcessState.CreateAccount);
        }
    }

    /// <summary>
    /// On success the serial code is stored; a guest (eNone) also takes it as the account, while a
    /// Google record keeps the account IE_StartService saved. Example: a guest receives serial code
    /// S, the record stores S in both fields, the login sends S, and later guest clicks log in with
    /// S.
    /// </summary>
    private void OnCompleteCreateAccount(int result, PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount.Response response)
    {
        EodLogManager.Get.LogToGUI("OnCompleteCreateAccount", this);

        switch (result)
        {
            case 0:
                {
                    // With result 0 and a null response nothing further happens and the buttons
                    // stay locked.
                    if (response != null)
                    {
                        CLoginAccount loginAccount = new CLoginAccount();

                        EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLoginAccount, loginAccount, NoClass);

                        loginAccount.serialCode = response.serialCode;

                        loginAccount.account = (loginType == eAccountRelation.eNone) ? response.serialCode : loginAccount.account;

                        EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLoginAccount, loginAccount, NoClass);

                        EodLogManager.Get.LogToGUI("계정 생성 성공", this);

                        SendNetworkLoginUser();
                    }
                }
                break;

            // Any other result returns to selection and appends the code to the error text, for
            // example "\nErrorCode : 7" for result 7.
            default:
                {
                    ResetUI();

                    buttonGoogle.GetComponent<BoxCollider>().enabled = true;
                    buttonGuest.GetComponent<BoxCollider>().enabled = true;
                    SetLoginProcessText(eLoginProcessState.SelectLoginType);

                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText
                    (
                          EodUISystemMessage.eState.OK
                        , EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(153) + "\nErrorCode : " + result
                        , null
                        , null
                        , null
                    );
                }
                break;
        }
    }

    #endregion // CreateAccount

    #region LoginUser
    private LoginUserByInputEvent loginUserByInputEvent;

    /// <summary>
    /// Same pattern as SendNetworkCreateAccount; reached after creation, relating, an existing
    /// account or a stored guest record.
    /// </summary>
    private void SendNetworkLoginUser()
    {
        loginUserByInputEvent = EodNetworkManager.Get.GetEventHandlerTest<LoginUserByInputEvent>(eProtocolCode.LoginUserByInput);

        loginUserByInputEvent.OnTransfer = OnTransferLoginUser;
        loginUserByInputEvent.OnComplete = OnCompleteLoginUser;

        loginUserByInputEvent.Transfer();
    }

    /// <summary>
    /// Sends the stored account whatever path led here, with the load's result unchecked, plus
    /// loginType as the relation and the device model, OS and Application.platform cast to sbyte.
    /// </summary>
    private void OnTransferLoginUser(PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput.Request request)
    {
        if (request != null)
        {
            CLoginAccount loginAccount = new CLoginAccount();

            EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLoginAccount, loginAccount, NoClass);
            request.account = loginAccount.account;
            request.accountRelation = (sbyte)loginType;
            request.deviceModel = SystemInfo.deviceModel;
            request.deviceOs = SystemInfo.operatingSystem;
            request.platformType = (sbyte)Application.platform;

            EodLogManager.Get.LogToGUI("request.account : " + request.account.ToString(), this);
            EodLogManager.Get.LogToGUI("request.accountRelation : " + ((eAccountRelation)request.accountRelation).ToString(), this);

            SetLoginProcessText(eLoginProcessState.StartGameServerLogin);
        }
    }

    /// <summary>
    /// Success stores server time, server lists and nickname, updates the record, remembers the
    /// last server and the auto-login data, then loads character selection. ResultSanctionedAccount
    /// shows a ban message, ResultInvalidAccount creates a new account, and any other code resets
    /// the screen with an error.
    /// </summary>
    private void OnCompleteLoginUser(int result, PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput.Response response)
    {
        switch (result)
        {
            case 0:
                {
                    if (response != null)
                    {
                        SetLoginProcessText(eLoginProcessState.SuccessLogin);

                        EodGameManager.Get.SetConnectedServerDateTime(response.currentServerDatetime);

                        EodNetworkManager.Get.ReceiveLoginInformation(response.gameServers, response.partyServers, response.occupationWarServers, response.rankingServers, response.chattingServers, response.recommendGameServerIndex);

                        EodDataManager.Get.Nickname = response.nickname;
                        CLoginAccount loginAccount = new CLoginAccount();

                        // The serial code and relation are written back only if a record already
                        // exists; the relation stored here is what Initailze reads on the next
                        // launch.
                        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLoginAccount, loginAccount, NoClass) == true)
                        {
                            loginAccount.serialCode = response.serialCode;
                            // After a Google login this stores eGoogle, so the next launch signs
                            // in automatically; after a guest login it stores eNone.
                            loginAccount.relationType = (sbyte)loginType;
                            EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLoginAccount, loginAccount, NoClass);
                        }

                        EodRegistManager.Get.SaveReg_Value(EodRegistManager.ERegID.eLastLoginServer, EodDataManager.Get.m_LoginServerGTC);

                        // The user id is saved as "0" and the authentication number as its decimal
                        // string, the form OnTransferRelateAccount parses.
                        SaveAutoLoginAccount(0L.ToString(), response.authenticationNumber.ToString());

                        // The character window, as after the PC login (in the same mode): it selects the character the lobby is built for.
                        EodSceneManager.Get.LoadScene(global::PelveBex.EvilOfDarkness.TableEnum.Type.CharacterSelect, eInGameMode.Normal);
                    }
                }
                break;

            // Shows a message chosen by playerState: the first two penalties put the end date's
            // year, month and day into the {0}, {1} and {2} placeholders, the third has no date,
            // and any other state shows nothing.
            case ResultSanctionedAccount:
                {
                    if (response != null)
                    {
                        System.DateTime sanctionEndDatetime = response.SanctionEndDatetime;
                        ePlayerState playerState = (ePlayerState)response.playerState;

                        SetLoginProcessText(eLoginProcessState.SelectLoginType);

                        switch (playerState)
                        {
                            case ePlayerState.eTemporaryChargedPenalty1:
                                {
                                    string msg = string.Format
                                        (
                                            "해당 계정은 7일 정지 상태입니다.\n" +
                                            "{0}년{1}월{2}일 이후부터 접속 가능합니다.",
                                            sanctionEndDatetime.Year,
                                            sanctionEndDatetime.Month,
                                            sanctionEndDatetime.Day
                                        );

                                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                                    EodUISystemMessage.Get.SetText
                                    (
                                          EodUISystemMessage.eState.OK
                                        , msg
                                        , null
                                        , null
                                        , null
                                    );
                                }
                                break;

                            case ePlayerState.eTemporaryChargedPenalty2:
                                {
                                    string msg = string.Format
                                        (
                                            "해당 계정은 30일 정지 상태입니다.\n" +
                                            "{0}년{1}월{2}일 이후부터 접속 가능합니다.",
                                            sanctionEndDatetime.Year,
                                            sanctionEndDatetime.Month,
                                            sanctionEndDatetime.Day
                                        );

                                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                                    EodUISystemMessage.Get.SetText
                                    (
                                          EodUISystemMessage.eState.OK
                                        , msg
                                        , null
                                        , null
                                        , null
                                    );
                                }
                                break;

                            case ePlayerState.eTemporaryChargedPenalty3:
                                {
                                    string msg = string.Format
                                        (
                                            "해당 계정은 이용 제한 상태입니다.\n" +
                                            "고객센터에 문의해주세요."
                                        );

                                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                                    EodUISystemMessage.Get.SetText
                                    (
                                          EodUISystemMessage.eState.OK
                                        , msg
                                        , null
                                        , null
                                        , null
                                    );
                                }
                                break;
                        }
                    }
                }
                break;

            // A stored account the server rejects is replaced: creation saves a new serial code
            // (for a guest, as the account) and its success sends the login again with it.
            case ResultInvalidAccount:
                {
                    SendNetworkCreateAccount();
                }
                break;

            default:
                {
                    // Clears auto-login and re-enables the buttons before the error message, so
                    // after a failed automatic login the player can choose again.
                    ResetUI();

                    buttonGoogle.GetComponent<BoxCollider>().enabled = true;
                    buttonGuest.GetComponent<BoxCollider>().enabled = true;
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText
                    (
                          EodUISystemMessage.eState.OK
                        , EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(153) + "\nErrorCode : " + result
                        , null
                        , null
                        , null
                    );
                }
                break;
        }
    }
    #endregion // LoginUser

    #region 계정 유무 체크 이벤트

    private CheckAccountExistanceEvent checkAccountExistanceEvent;

    /// <summary>
    /// Shows a waiting UI that only OnCompleteCheckAccountExistance removes, then sends the
    /// existence check with the same callback pattern.
    /// </summary>
    public void SendNetworkEventCheckAccountExistance()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        checkAccountExistanceEvent = EodNetworkManager.Get.GetEventHandlerTest<CheckAccountExistanceEvent>(eProtocolCode.CheckAccountExistance);

        checkAccountExistanceEvent.OnTransfer = OnTransferCheckAccountExistance;
        checkAccountExistanceEvent.OnComplete = OnCompleteCheckAccountExistance;

        checkAccountExistanceEvent.Transfer();
    }

    /// <summary>
    /// The account and relation are copied only if the record loads; otherwise the request goes out
    /// with its fields unchanged, and the logs print those values.
    /// </summary>
    private void OnTransferCheckAccountExistance(PelveBex.EvilOfDarkness.Protocol.Authentication.CheckAccountExistance.Request request)
    {
        CLoginAccount loginAccountInfo = new CLoginAccount();

        if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLoginAccount, loginAccountInfo, NoClass) == true)
        {
            request.account = loginAccountInfo.account;
            request.relationType = (sbyte)loginType;
        }

        SetLoginProcessText(eLoginProcessState.CheckRelateAccount);

        EodLogManager.Get.LogToGUI("CheckAccountExistance", this);
        EodLogManager.Get.LogToGUI("request.account : " + request.account, this);
        EodLogManager.Get.LogToGUI("request.relationType : " + (eAccountRelation)request.relationType, this);
    }

    /// <summary>
    /// Decision table: existing account with relateNewAccount asks before overwriting (OK relates,
    /// Cancel signs out); existing account without it logs in; otherwise relating proceeds directly
    /// or a new account is created. A nonzero result or null response counts as not existing.
    /// </summary>
    private void OnCompleteCheckAccountExistance(int result, PelveBex.EvilOfDarkness.Protocol.Authentication.CheckAccountExistance.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        if (result == 0 && response != null && response.existance == true)
        {
            // exist
            if(relateNewAccount == true)
            {
                EodLogManager.Get.LogToGUI("해당 구글 정보가 이미 존재함", this);

                string str = "해당 구글 계정에 연동된 게임 데이터가 존재합니다.\n기존 데이터는 사라집니다.\n그래도 진행하시겠습니까?";

                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText
                (
                    EodUISystemMessage.eState.OKCancel
                  , str
                  , SendNetworkEventRelateAccount
                  , OnMessageRelateAccountCancel
                  , null
                );
            }
            else
            {
                SendNetworkLoginUser();
            }
        }
        else
        {
            if(relateNewAccount == true)
            {
                EodLogManager.Get.LogToGUI("해당 구글 계정 연동 시작", this);

                SendNetworkEventRelateAccount();
            }
            else
            {
                SendNetworkCreateAccount();
            }
        }
    }

    #endregion // 계정 유무 체크 이벤트

    #region Google 계정에 기존 데이터 연동

    private RelateAccountEvent relateAccountEvent;

    /// <summary>
    /// Like the existence check, it shows a waiting UI that only OnCompleteRelateAccount removes.
    /// </summary>
    private void SendNetworkEventRelateAccount()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        relateAccountEvent = EodNetworkManager.Get.GetEventHandlerTest<RelateAccountEvent>(eProtocolCode.RelateAccount);

        relateAccountEvent.OnTransfer = OnTransferRelateAccount;
        relateAccountEvent.OnComplete = OnCompleteRelateAccount;

        relateAccountEvent.Transfer();
    }

    /// <summary>
    /// The request is filled only when the auto-login entry loads; ulong.Parse throws on a value
    /// that is not a decimal number. relate is always true within that block, and account and
    /// relation come from the login record only when it loads.
    /// </summary>
    private void OnTransferRelateAccount(PelveBex.EvilOfDarkness.Protocol.Authentication.RelateAccount.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();

        if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount, NoClass) == true)
        {
            request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);

            CLoginAccount loginAccountInfo = new CLoginAccount();

            if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLoginAccount, loginAccountInfo, NoClass) == true)
            {
                request.account = loginAccountInfo.account;
                request.relationType = (sbyte)loginType;
            }

            request.relate = true;

            EodLogManager.Get.LogToGUI("request.account : " + request.account.ToString(), this);
            EodLogManager.Get.LogToGUI("request.relate : " + request.relate.ToString(), this);
            EodLogManager.Get.LogToGUI("request.relationType : " + request.relationType.ToString(), this);
        }
    }

    /// <summary>
    /// Success sends the login for the related account; with result 0 and a null response nothing
    /// follows. Any other result resets the screen, unlocks the buttons and shows the error with
    /// its code.
    /// </summary>
    private void OnCompleteRelateAccount(int result, PelveBex.EvilOfDarkness.Protocol.Authentication.RelateAccount.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        EodLogManager.Get.LogToGUI("OnCompleteRealteAccount Result : " + result.ToString(), this);

        switch (result)
        {
            case 0:
                {
                    if (response != null)
                    {
                        EodLogManager.Get.LogToGUI("OnCompleteRealteAccount Result : " + result.ToString(), this);

                        EodLogManager.Get.LogToGUI("새로운 계정에 연동 성공", this);

                        SendNetworkLoginUser();
                    }
                }
                break;

            default:
                {
                    ResetUI();

                    buttonGoogle.GetComponent<BoxCollider>().enabled = true;
                    buttonGuest.GetComponent<BoxCollider>().enabled = true;
                    SetLoginProcessText(eLoginProcessState.SelectLoginType);

                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText
                    (
                          EodUISystemMessage.eState.OK
                        , EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(153) + "\nErrorCode : " + result
                        , null
                        , null
                        , null
                    );
                }
                break;
        }
    }

    #endregion // Google 계정에 기존 데이터 연동
}
