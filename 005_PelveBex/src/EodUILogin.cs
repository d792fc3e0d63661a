using UnityEngine;
using System;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using PelveBex.EvilOfDarkness;
using static PelveBex.EvilOfDarkness.TableEnum;
using static PelveBex.EvilOfDarkness.Define.Character;


public sealed class EodUILogin : MonoBehaviour
{
    public GameObject rePasswordManager = null;
    public GameObject autoLoginManager  = null;

    //Login
    public UIInput inputEnterID       = null;
    public UIInput inputEnterPassword = null;
    public UIInput inputEnterEmail    = null;

    // 입력 문자열 체크
    public bool checkEnterIDAsciiCode        = true;
    public bool checkEnterPasswordAsciiCode  = true;
    public bool checkEnterRePasswordAsciiCode = true;

    public string strEnterID       = string.Empty;
    public string strEmailID       = string.Empty;
    public string strEnterPassword = string.Empty;
    public string strEnterRePassword = string.Empty;

    public UILabel labelTitle      = null;
    public UILabel labelIDDesc     = null;
    public UILabel labelPasswordDesc = null;
    public UILabel labelRePasswordDesc = null;

    public UIToggle m_ChecboxAutoLogin = null;
    public UILabel labelLog            = null;

    //google
    string userID;
    bool isGoogleLogin = false;
    //

    //Membership
    private bool isMembership = false;
    public TextAsset textIDAsset       = null;
    public TextAsset textPasswordAsset = null;
    public TextAsset textRePasswordAsset = null;
    public bool checkMembershipState = false;

    private string strAutoLoginUserID    = null;
    private string strAutoLoginAccountNumber = null;

    private CreateAccountEvent createAccountEvent = null;
    private LoginUserByInputEvent loginUserByInputEvent = null;

    private void Awake() 
    {
#if UNITY_ANDROID
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
#endif
    }

    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame

	void Update ()
    {
        if(inputEnterID.isSelected)
        {
            UpdataID();
        }

        if (inputEnterPassword.isSelected) 
        {
            UpdataPassward();
        }

        if (inputEnterEmail.isSelected) 
        {
            UpdataEmail();
        }
    }

    void UpdataID()
    {
        checkEnterIDAsciiCode = true;

        if(strEnterID != inputEnterID.value)
        {
            strEnterID = inputEnterID.value;
        }
    }

    void UpdataPassward()
    {
        checkEnterPasswordAsciiCode = true;

        strEnterPassword = inputEnterPassword.value;
    }

    void UpdataEmail()
    {
        checkEnterRePasswordAsciiCode = true;

        strEnterRePassword = inputEnterEmail.value;
    }

    public void Initialize()
    {
        InitializeText();

        checkEnterIDAsciiCode        = true;
        checkEnterPasswordAsciiCode  = true;
        checkEnterRePasswordAsciiCode = true;
        checkMembershipState         = false;

        strEnterID       = string.Empty;
        strEmailID       = string.Empty;
        strEnterPassword = string.Empty;
        strEnterRePassword = string.Empty;

        CheckFirstLoginState();
    }

    private void InitializeText()
    {
        labelTitle.text        = string.Empty;
        labelIDDesc.text       = string.Empty;
        labelPasswordDesc.text = string.Empty;
        labelRePasswordDesc.text = string.Empty;

        labelTitle.text        = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21071);
        labelIDDesc.text       = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21072);
        labelPasswordDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21073);
        labelRePasswordDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21075);
    }

    public void SetRegistryID(string strID)
    {
        string strUserID = "ID";
        strEnterID = strID;
        PlayerPrefs.SetString(strUserID, strEnterID);
    }

    public void SetRegistryPassword(string strPassword)
    {
        string strUserPassword = "Password";
        strEnterPassword = strPassword;
        PlayerPrefs.SetString(strUserPassword, strEnterPassword);
    }

    public string GetRegistryID()
    {
        strEnterID = string.Empty;

        strEnterID = PlayerPrefs.GetString("ID");
        return strEnterID;
    }

    public string GetRegistryPassword()
    {
        strEnterRePassword = string.Empty;

        strEnterRePassword = PlayerPrefs.GetString("Password");
        return strEnterRePassword;
    }

    public void SaveUserAccount()
    {
        CUserAccount logic_class = new CUserAccount();

        logic_class.strUserID = strEnterID;
        logic_class.strUserPassword = strEnterPassword;

        EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eAccountClass, logic_class, eClass.None);
    }

    public void SaveAutoLogin()
    {
        EodRegistManager.Get.SaveReg_Value(EodRegistManager.ERegID.eAutoLogin, true);
    }

    private void SaveAutoLoginAccount()
    {
        CAutoLoginAccount logic_class = new CAutoLoginAccount();

        logic_class.strUserID = strAutoLoginUserID;
        logic_class.strAutoLoginNumber = strAutoLoginAccountNumber;

        EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, logic_class, eClass.None);
    }

    public void CheckFirstLoginState()
    {
        CUserAccount LoadUserAccount = new CUserAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAccountClass, LoadUserAccount, eClass.None))
        {
            strEnterID = LoadUserAccount.strUserID;
            strEnterPassword = LoadUserAccount.strUserPassword;
            strEnterRePassword = strEnterPassword;

            this.inputEnterID.value = strEnterID;
            this.inputEnterPassword.value = strEnterPassword;
            m_ChecboxAutoLogin.value = false;
            checkMembershipState = true;

            NGUITools.SetActive(rePasswordManager, false);
            NGUITools.SetActive(autoLoginManager, true);
        }
        else
        {
            m_ChecboxAutoLogin.value = false;
            checkMembershipState = false;

            NGUITools.SetActive(rePasswordManager, true);
            NGUITools.SetActive(autoLoginManager, false);
        }
    }

    public bool CheckIDInputString(string str)
    {
        if (textIDAsset == null)
        {
            string path = "CheckData/IDCheckText";
            textIDAsset = Resources.Load(path) as TextAsset;
        }

        string strAscii = textIDAsset.text;

        for(int i = 0; i < str.Length; ++i)
        {
            char charValue = str[i];

            if(!strAscii.Contains(charValue))
            {
                return false;
            }
        }

        return true;
    }

    public bool CheckPassworkInputString(string str)
    {
        if (textPasswordAsset == null)
        {
            string path = "CheckData/PasswordCheckText";
            textPasswordAsset = Resources.Load(path) as TextAsset;
        }       

        string strAscii = textPasswordAsset.text;

        for(int i = 0; i < str.Length; ++i)
        {
            char charValue = str[i];

            if(!strAscii.Contains(charValue))
            {
                return false;
            }
        }

        return true;
    }

    public bool CheckRePassworkInputString(string str)
    {
        if (textRePasswordAsset == null)
        {
            string path = "CheckData/PasswordCheckText";
            textRePasswordAsset = Resources.Load(path) as TextAsset;
        }

        string strAscii = textRePasswordAsset.text;

        for (int i = 0; i < str.Length; ++i)
        {
            char charValue = str[i];

            if (!strAscii.Contains(charValue))
            {
                return false;
            }
        }

        return true;
    }

    private bool CheckEmailString(string strEnterEmail)
    {
        bool result = false;

        string strSource = strEnterEmail;
        string check1 = string.Empty;
        string check2 = string.Empty;

        string[] splitStrCrossLine = strSource.Split('@');
        if (splitStrCrossLine.Length > 1 && splitStrCrossLine.Length < 3)
        {
            if (splitStrCrossLine[1] != string.Empty)
            {
                string strEmailID = splitStrCrossLine[0];

                string[] splitStrDotLine = strEmailID.Split('.');
                if (splitStrDotLine.Length == 1)
                {
                    check2 = splitStrCrossLine[1];

                    string[] splitCheckDotLine = check2.Split('.');
                    if (splitCheckDotLine.Length > 1 && splitCheckDotLine.Length < 3)
                    {
                        if (splitCheckDotLine[1] != string.Empty)
                        {
                            this.strEmailID = splitStrDotLine[0];
                            result = true;
                            return result;
                        }
                    }
                }
            }
        }

        return result;
    }


    public void OnClickLogin()
    {
        isGoogleLogin = false;
        if (Input.touchCount > 1)
            return;

        checkEnterIDAsciiCode = CheckIDInputString(strEnterID);

        if (checkEnterIDAsciiCode)
        {
            if(strEnterID == string.Empty)
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(20), null, null, null);
                return;
            }
        }
        else
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21), null, null, null);
            return;
        }

        checkEnterPasswordAsciiCode = CheckPassworkInputString(strEnterPassword);

        if (strEnterPassword.Length > 12 || strEnterPassword.Length < 4)
        {
            if (strEnterPassword.Length == 0)
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(28), null, null, null);
                return;
            }

            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(22), null, null, null);
            return;
        }

        if (checkEnterPasswordAsciiCode)
        {
            if (strEnterPassword == string.Empty)
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(23), null, null, null);
                return;
            }
        }
        else
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(24), null, null, null);
            return;
        }

        if (checkEnterIDAsciiCode == true && checkEnterPasswordAsciiCode == true)
        {
            SendNetworkLoginUser();
        }
    }

    public void OnClickMembership()
    {
        isGoogleLogin = false;
        if (Input.touchCount > 1)
            return;

        checkEnterIDAsciiCode = CheckIDInputString(strEnterID);

        if (checkEnterIDAsciiCode)
        {
            if(strEnterID == string.Empty)
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(20), null, null, null);
                return;
            }
        }
        else
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21), null, null, null);
            return;
        }

        checkEnterPasswordAsciiCode = CheckPassworkInputString(strEnterPassword);

        if (strEnterPassword.Length > 12 || strEnterPassword.Length < 4)
        {
            if (strEnterPassword.Length == 0)
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(28), null, null, null);
                return;
            }

            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(22), null, null, null);
            return;
        }

        if (checkEnterPasswordAsciiCode)
        {
            if (strEnterPassword == string.Empty)
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(23), null, null, null);
                return;
            }
        }
        else
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(24), null, null, null);
            return;
        }

        if (strEnterPassword == strEnterRePassword)
        {
            checkEnterRePasswordAsciiCode = true;
        }
        else
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(154), null, null, null);
            return;
        }

        if (checkEnterIDAsciiCode == true && checkEnterPasswordAsciiCode == true)
        {
            SendNetworkCreateAccount();
        }
    }

    public void OnCheckboxAutoLogin()
    {
        if (Input.touchCount > 1)
            return;

        if (m_ChecboxAutoLogin.value)
        {
            SaveAutoLogin();
        }
        else
        {
            EodRegistManager.Get.DeleteReg(EodRegistManager.ERegID.eAutoLogin);
        }
    }

    private void SendNetworkCreateAccount()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);
        createAccountEvent = EodNetworkManager.Get.GetEventHandlerTest<CreateAccountEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CREATE_ACCOUNT_REQ);
        createAccountEvent.OnTransfer = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount.Request, PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount.Response>.CallbackTransfer(OnTransferCreateAccount);
        createAccountEvent.OnComplete = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount.Request, PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount.Response>.CallbackComplete(OnCompleteCreateAccount);
        createAccountEvent.Transfer();
    }

    void OnTransferCreateAccount(PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount.Request request)
    {
        if (null == request)
            return;

        if(isGoogleLogin)
        {
            request.account = userID;
            request.relationType = (sbyte)eAccountRelation.Google;
        }
        else
        {
            request.account = strEnterID;
            request.relationType = (sbyte)eAccountRelation.Custom;
        }

    }

    void OnCompleteCreateAccount(int result, PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.COMPLETE:
                {
                    if (null == response)
                        return;
                    PelveBex.EvilOfDarkness.Data.Account.DelectAllRegistry();

                    checkMembershipState = true;

                    NGUITools.SetActive(rePasswordManager, false);
                    NGUITools.SetActive(autoLoginManager, true);

                    SaveUserAccount();

                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
                        EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(31),
                        null, null, null);
                }
                break;

            case PelveBex.EvilOfDarkness.Result.Account.AUTHENTICATION_NUMBER_MISMATCH:
                {
                    //인증번호가 일치 하지 않음
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
                        EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(153),
                        null, null, null);
                }
                break;

            case PelveBex.EvilOfDarkness.Result.Account.PASSWORD_MISMATCH:
                {
                    //패스워드 불일치
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
                        EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(154),
                        null, null, null);
                }
                break;

            case PelveBex.EvilOfDarkness.Result.Account.ACCOUNT_ALREADY_USED:
                {
                    //이미 사용된 로그인 계정
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
                        EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(155),
                        null, null, null);
                }
                break;

            case PelveBex.EvilOfDarkness.Result.Account.NOT_REGISTERED_ACCOUNT:
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
                        EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21),
                        null, null, null);
                }
                break;

            case PelveBex.EvilOfDarkness.Result.Account.ACCOUNT_DELETED:
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
                        EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(155),
                        null, null, null);
                }
                break;

            default:
                {
                    PelveBex.EvilOfDarkness.Result.Common.IsValid(result);
                }
                break;
        }
    }

    void SendNetworkLoginUser()
    {

        EodUIManager.Get.CreateWaitingUI(true, true, true);
        loginUserByInputEvent = EodNetworkManager.Get.GetEventHandlerTest<LoginUserByInputEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.LOGIN_USER_BY_INPUT_REQ);
        loginUserByInputEvent.OnTransfer = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput.Request, PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput.Response>.CallbackTransfer(OnTransferLoginUserByInput);
        loginUserByInputEvent.OnComplete = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput.Request, PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput.Response>.CallbackComplete(OnCompleteLoginUserByInput);
        loginUserByInputEvent.Transfer();
    }

    void OnTransferLoginUserByInput(PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput.Request request)
    {
        if (null == request)
            return;

        if(isGoogleLogin)
        {
            request.account = userID;
            request.accountRelation = (sbyte)eAccountRelation.Google;

            request.deviceModel = SystemInfo.deviceModel;
            request.deviceOs = SystemInfo.operatingSystem;
            request.platformType = (sbyte)Application.platform;
        }
        else
        {
            request.account = strEnterID;
            request.accountRelation = (sbyte)eAccountRelation.Custom;

            request.deviceModel = SystemInfo.deviceModel;
            request.deviceOs = SystemInfo.operatingSystem;
            request.platformType = (sbyte)Application.platform;
        }
	}

    void OnCompleteLoginUserByInput(int result, PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.COMPLETE:
                {
                    if (null == response)
                        return;

                    checkMembershipState = false;
                    EodGameManager.Get.SetConnectedServerDateTime(response.currentServerDatetime);
                
                    strAutoLoginUserID        = ((0).ToString());
                    strAutoLoginAccountNumber = ((response.authenticationNumber).ToString());

                    EodDataManager.Get.Nickname = response.nickname;
                    SaveUserAccount();
                    SaveAutoLoginAccount();
                    EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.LOBBY, eInGameMode.Single);
                }
                break;

            case PelveBex.EvilOfDarkness.Result.Account.AUTHENTICATION_NUMBER_MISMATCH:
                {
                    //인증번호가 일치 하지 않음
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
                        EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(153),
                        null, null, null);
                }
                break;

            case PelveBex.EvilOfDarkness.Result.Account.PASSWORD_MISMATCH:
                {
                    //패스워드 불일치
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
                        EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(154),
                        null, null, null);
                }
                break;

            case PelveBex.EvilOfDarkness.Result.Account.ACCOUNT_ALREADY_USED:
                {
                    //이미 사용된 로그인 계정
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
                        EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(155),
                        null, null, null);
                }
                break;

            case PelveBex.EvilOfDarkness.Result.Account.NOT_REGISTERED_ACCOUNT:
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
                        EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21),
                        null, null, null);
                }
                break;

            case PelveBex.EvilOfDarkness.Result.Account.ACCOUNT_DELETED:
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
                        EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(155),
                        null, null, null);
                }
                break;

            default:
                {
                    PelveBex.EvilOfDarkness.Result.Common.IsValid(result);
                }
                break;
        }
    }
}
