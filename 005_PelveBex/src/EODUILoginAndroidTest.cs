/*
 * Drives a login screen: Initailze loads the saved account record from the registry and then
 * either shows the screen so the player can pick a login type, or goes straight to the intro's
 * server list. Every network step follows the same pattern: get an event handler, set OnTransfer
 * to fill the request from the shared loginAccount, set OnComplete to handle the result, then call
 * Transfer. The steps chain as check existence, then relate or create, then login user. A
 * successful login persists the account and loads the in-game scene. Any nonzero result resets the
 * screen, re-enables both buttons and shows an error dialog with the code.
 */
using UnityEngine;
using System;
using PelveBex.EvilOfDarkness;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CheckAccountExistance;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.RelateAccount;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using TEnum = PelveBex.EvilOfDarkness.TableEnum;
using CheckAccountExistanceProtocol = PelveBex.EvilOfDarkness.Protocol.Authentication.CheckAccountExistance;
using CreateAccountProtocol = PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using LoginUserByInputProtocol = PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;
using RelateAccountProtocol = PelveBex.EvilOfDarkness.Protocol.Authentication.RelateAccount;

public sealed class EodUILoginAndroidTest : MonoBehaviour
{
	/*========================================================================================
	◇ 로그인 진행 상황에 대한 열거형 (EodUILoginAndroidTest.eLoginProcessState)
	-----------------------------------------------------------------------------------------
	** 설명 : 로그인 진행 상황에 대한 열거형
	========================================================================================*/
	public enum eLoginProcessState
	{
		SelectLoginType,		/// <summary> 로그인 타입 선택 시 </summary>
		StartGoogleLogin,		/// <summary> 구글 로그인 시 </summary>
		ReleatingGoogleAccount,	/// <summary> 계정 연동 시 </summary>
		StartGuestLogin,		/// <summary> 게스트 로그인 시 </summary>
		CheckRelateAccount,		/// <summary> 계정 유무 체크 </summary>
		CreateAccount,			/// <summary> 계정 생성 </summary>
		StartGameServerLogin,	/// <summary> 게임서버 접속 시 </summary>
		SuccessGoogleAccount,	/// <summary> 구글 정보 가져오기 성공 </summary>
		SuccessLogin,			/// <summary> 로그인 성공 </summary>
	}

    /// <summary>
    /// Their BoxColliders are disabled while a login request is pending and are re-enabled only by
    /// the failure handlers and by the relate-cancel handler.
    /// </summary>
    public EodUIButtonExtension buttonGoogle;					///< 구글 로그인 버튼
	public EodUIButtonExtension buttonGuest;					///< 게스트 로그인 버튼

	/// <summary>
	/// Shown only on the manual path; SetLoginProcessText hides it whenever isAutoLogin is true.
	/// </summary>
	public UILabel labelProgressState;							///< 로그인 현황 라벨
	/// <summary>
	/// In this class it is only ever hidden, on the manual path.
	/// </summary>
	public UILabel labelAutoLoginProgressState;					///< 자동 로그인 라벨

	/// <summary>
	/// Opened by the Google button; OnClickCreateVirtaulAccount closes it after saving the typed
	/// account.
	/// </summary>
	public GameObject virtualAccountCreator;					///< 가상 계정 아이디 만드는 ui
	/// <summary>
	/// Its label text becomes loginAccount.account when the create button is pressed.
	/// </summary>
	public UIInput virtualinputAccount;
	/// <summary>
	/// Re-laid out after the guest button is shown or hidden, so the icons close any gap.
	/// </summary>
	public UITable tableIcons;
	/// <summary>
	/// Set when Google is chosen while a saved guest (None) record exists.
	/// OnCompleteCheckAccountExistance reads it to choose relating over login or create. No shown
	/// code resets it to false.
	/// </summary>
	private bool relateNewAccount;
	/// <summary>
	/// Set when a saved non-None relation skips the screen. While it is true, progress text is
	/// computed but not displayed. ResetUI clears it.
	/// </summary>
	private bool isAutoLogin;									///< 로그인 상황
	/// <summary>
	/// Result of the registry load in Initailze; false means no saved account and forces the
	/// login-type selection.
	/// </summary>
	private bool existLoginRegistry;							///< 로그인 레지스트리 정보 유무

	/// <summary>
	/// Shared state for every request builder and every registry save in this class. Each step
	/// reads or updates relationType, account and serialCode.
	/// </summary>
	CLoginAccount loginAccount = new CLoginAccount();			///< 로그인 계정 정보

	/// <summary>
	/// The registry must be loaded first, because CheckLoginInformation branches on
	/// existLoginRegistry and loginAccount. Hiding the screen deactivates this component's own game
	/// object until a branch shows it again.
	/// </summary>
	public void Initailze()
	{
		existLoginRegistry = EodRegistManager.Get.LoadReg_Class (EodRegistManager.ERegID.eLoginAccount, loginAccount);

		SetVisibleLoginScreen(false);
		SetVisibleVirtualCreator (false);

		EnableGuestLogin ();

		CheckLoginInformation ();
	}

	/*========================================================================================
	◇ 로그인 정보 체크 (void CheckLoginInformation ())
	-----------------------------------------------------------------------------------------
	** 설명 : 로그인 정보 체크
	========================================================================================*/
	void CheckLoginInformation ()
	{
		// With no saved record, show the screen with the selection prompt and stop.
		if (!existLoginRegistry) {
			SetVisibleLoginScreen (true);
			SetLoginProcessText (eLoginProcessState.SelectLoginType);
			return;
		}

		// None shows the screen without setting a prompt. Google and any unlisted value set auto
		// login and open the server list. Facebook does nothing, so the screen stays hidden.
		switch ((eAccountRelation)loginAccount.relationType) {
		case eAccountRelation.None: 	SetVisibleLoginScreen (true);	break;
		case eAccountRelation.Google:	isAutoLogin = true; CreateServerListScreen();	break;
		case eAccountRelation.Facebook: break;
		default:						isAutoLogin = true;	CreateServerListScreen();	break;
		}
	}

	/*========================================================================================
	◇ 로그인 UI 활성화 설정 (void SetVisibleLoginScreen (bool visible))
	-----------------------------------------------------------------------------------------
	** 설명 : 로그인 UI 활성화 설정
	========================================================================================*/
	void SetVisibleLoginScreen (bool visible)
	{
		// Toggles this component's whole game object, not just a child panel.
		this.gameObject.SetActive (visible);
	}

	void SetVisibleVirtualCreator (bool visible)
	{
		virtualAccountCreator.SetActive (visible);
	}


	void EnableGuestLogin ()
	{
		// The guest button is visible only when EodGameManager allows guest login.
		buttonGuest.gameObject.SetActive (EodGameManager.Get.IsGuestLogin);
		tableIcons.repositionNow = true;
	}

	/*========================================================================================
	◇ 서버 리스트 만들기 (void CreateServerListScreen ())
	-----------------------------------------------------------------------------------------
	** 설명 : 서버 리스트 만들기
	========================================================================================*/
	void CreateServerListScreen ()
	{
		// If no unit named "Intro" exists, or it is not an EodUIIntro, the call does nothing.
		EodUIIntro intro = EodUIManager.Get.GetUIUnit("Intro") as EodUIIntro;
		if (intro != null) {
			intro.CreateServerList();
		}
	}

	/*========================================================================================
	◇ (void SetLoginProcessText (eLoginProcessState state))
	-----------------------------------------------------------------------------------------
	** 설명 : 로그인 현황 텍스트
	========================================================================================*/
	void SetLoginProcessText (eLoginProcessState state)
	{
		// Stays empty for any state without a case, and the label then shows an empty string.
		string strLoginProgress = string.Empty;

		switch (state)
		{
		// The selection prompt uses one of two text IDs, depending on whether guest login is
		// enabled.
		case eLoginProcessState.SelectLoginType:
			if (EodGameManager.Get.IsGuestLogin) {
				strLoginProgress = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(352);
			} else {
				strLoginProgress = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(353);
			}
			break;
		case eLoginProcessState.StartGoogleLogin:		strLoginProgress = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(354);	break;
		case eLoginProcessState.ReleatingGoogleAccount:	strLoginProgress = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(355);	break;
		case eLoginProcessState.StartGuestLogin:		strLoginProgress = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(356);	break;
		case eLoginProcessState.CreateAccount:			strLoginProgress = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(357);	break;
		case eLoginProcessState.CheckRelateAccount:		strLoginProgress = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(358);	break;
		case eLoginProcessState.StartGameServerLogin:	strLoginProgress = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(359);	break;
		case eLoginProcessState.SuccessGoogleAccount: 	strLoginProgress = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(360);	break;
		case eLoginProcessState.SuccessLogin:			strLoginProgress = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(361);	break;
		}

		// Auto login hides the progress label, so the looked-up text is discarded.
		if (isAutoLogin) {
			labelProgressState.gameObject.SetActive(false);
		} else {
			labelAutoLoginProgressState.gameObject.SetActive(false);
			labelProgressState.gameObject.SetActive (true);
			labelProgressState.text = strLoginProgress;
		}
	}

	void ResetUI ()
	{
		// The flag is cleared before SetLoginProcessText, so the prompt label is actually shown.
		isAutoLogin = false;
		SetVisibleLoginScreen (true);
		SetLoginProcessText (eLoginProcessState.SelectLoginType);
	}

	#region Google Login
	/// <summary>
	/// Only opens the virtual account panel; the account name comes from its input.
	/// </summary>
	void GoogleLogIn ()
	{
		virtualAccountCreator.SetActive (true);
	}

	public void OnClickGoogleLogin ()
	{
		// Ignores the tap while more than one finger is down, as OnClickGuestLogin also does.
		if (Input.touchCount > 1)
			return;

		// A saved guest account choosing Google is treated as a request to link that account.
		if (existLoginRegistry && loginAccount.relationType == (int)eAccountRelation.None) {
			relateNewAccount = true;
		}

		OnMessageGoogleLoginCallback ();
	}

	void OnMessageGoogleLoginCallback ()
	{
		// Both buttons are disabled to block repeat taps. The virtual account path never
		// re-enables them.
		buttonGoogle.BoxCollider.enabled = false;
		buttonGuest.BoxCollider.enabled = false;

		// Set before the panel opens, so the record saved from the panel carries the Google
		// relation.
		loginAccount.relationType = (int)eAccountRelation.Google;

		SetLoginProcessText (eLoginProcessState.StartGoogleLogin);

		GoogleLogIn ();
	}
	#endregion

	#region Guest Login
	public void OnClickGuestLogin ()
	{
		if (Input.touchCount > 1)
			return;

		// The OK/Cancel dialog calls OnMessageGuestLoginCallback only on OK.
		string msg = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (350);
		EodStateManager.Get.InState (eStatePosition.OkMessageButton);
		EodUISystemMessage.Get.SetText (EodUISystemMessage.eState.OKCancel, msg, OnMessageGuestLoginCallback);

	}

	void OnMessageGuestLoginCallback ()
	{
		buttonGoogle.BoxCollider.enabled = false;
		buttonGuest.BoxCollider.enabled = false;
		SetLoginProcessText (eLoginProcessState.StartGuestLogin);

		// A saved guest record logs in with its stored account. Otherwise (no record, or another
		// relation) a new guest account is created. Both branches leave relationType as None.
		if (existLoginRegistry && loginAccount.relationType == (int)eAccountRelation.None) {
			loginAccount.relationType = (int)eAccountRelation.None;
			SendNetworkLoginUser ();
		} else {
			loginAccount.relationType = (int)eAccountRelation.None;
			SendNetworkCreateAccount ();
		}
	}
	#endregion Guest Login

	#region virtual login 190124
	/// <summary>
	/// Saves the typed account, with whatever relationType is current, to the registry, then opens
	/// the server list. No network request is made here.
	/// </summary>
	public void OnClickCreateVirtaulAccount ()
	{
		loginAccount.account = virtualinputAccount.label.text;
		EodRegistManager.Get.SaveReg_Class (EodRegistManager.ERegID.eLoginAccount, loginAccount);
		SetVisibleVirtualCreator (false);
		CreateServerListScreen ();
	}
	#endregion virtual login

	/// <summary>
	/// Cancel handler of the relate confirmation: restores the prompt, shows a fixed notice and
	/// unlocks both buttons.
	/// </summary>
	void OnMessageRelateAccountCancel ()
	{
		SetLoginProcessText (eLoginProcessState.SelectLoginType);
		
		string msg = "계정 연동을 취소하였습니다.";
		EodStateManager.Get.InState (eStatePosition.OkMessageButton);
		EodUISystemMessage.Get.SetText (EodUISystemMessage.eState.OK, msg, null);

		buttonGoogle.BoxCollider.enabled = true;
		buttonGuest.BoxCollider.enabled = true;
	}

	/// <summary>
	/// Both values are stored as strings; OnTransferRelateAccount parses the number back with
	/// ulong.Parse.
	/// </summary>
	void SaveAutoLoginAccount (string userID, string accountNumber)
	{
		CAutoLoginAccount autoLogin = new CAutoLoginAccount ();
		autoLogin.strUserID = userID;
		autoLogin.strAutoLoginNumber = accountNumber;

		EodRegistManager.Get.SaveReg_Class (EodRegistManager.ERegID.eAutoLoginAccount, autoLogin);
	}

	#region 계정 생성
	/// <summary>
	/// Kept in a field so the handler and its callbacks stay referenced while the request is
	/// pending.
	/// </summary>
	CreateAccountEvent createAccountEvent;

	/*========================================================================================
	◇ 계정 생성 네트워크 이벤트 (void SendNetworkCreateAccount ())
	-----------------------------------------------------------------------------------------
	** 설명 : 계정 생성 네트워크 이벤트 송수신
	========================================================================================*/
	void SendNetworkCreateAccount ()
	{
		// Callbacks are assigned before Transfer so both are in place when the exchange runs.
		createAccountEvent = EodNetworkManager.Get.GetEventHandlerTest<CreateAccountEvent> (eProtocolCode.MessengerToLoginForCreateAccount);
		createAccountEvent.OnTransfer = OnTransferCreateAccount;
		createAccountEvent.OnComplete = OnCompleteCreateAccount;

		createAccountEvent.Transfer ();
	}

	void OnTransferCreateAccount (CreateAccountProtocol.Request request)
	{
		if (request != null) {
			// Guest creation sends an empty account; other relations send the stored account.
			request.account = loginAccount.relationType == (int)eAccountRelation.None ? string.Empty : loginAccount.account;
			request.relationType = (sbyte)loginAccount.relationType;

			SetLoginProcessText (eLoginProcessState.CreateAccount);
		}
	}

	void OnCompleteCreateAccount (int result, CreateAccountProtocol.Response response)
	{
		switch (result)
		{
		// On success the account proceeds only with a non-null response; otherwise nothing further
		// happens.
		case 0:
			if (response != null) {
				loginAccount.serialCode = response.serialCode;
				// For a guest the server's serial code also becomes the account, so the following
				// login sends it. For example, serialCode "S" gives account "S".
				loginAccount.account = loginAccount.relationType == (int)eAccountRelation.None ? response.serialCode : loginAccount.account;
				EodRegistManager.Get.SaveReg_Class (EodRegistManager.ERegID.eLoginAccount, loginAccount);

				SendNetworkLoginUser ();
			}
			break;

		default:
			// Returns to the selection screen, unlocks the buttons and shows text 153 plus
			// "ErrorCode : " and the result.
			ResetUI ();
			buttonGoogle.GetComponent<BoxCollider>().enabled = true;
			buttonGuest.GetComponent<BoxCollider>().enabled = true;
			SetLoginProcessText (eLoginProcessState.SelectLoginType);

			EodStateManager.Get.InState (eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText (EodUISystemMessage.eState.OK,
			                                EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (153) + "\nErrorCode : " + result);
			break;
		}
	}
	#endregion

	#region 일반 로그인
	LoginUserByInputEvent loginUserByInputEvent;

	/*========================================================================================
	◇ 게임 로그인 네트워크 이벤트 (void SendNetworkLoginUser ())
	-----------------------------------------------------------------------------------------
	** 설명 : 게임 로그인 네트워크 이벤트 송수신
	========================================================================================*/
	void SendNetworkLoginUser ()
	{
		loginUserByInputEvent = EodNetworkManager.Get.GetEventHandlerTest<LoginUserByInputEvent> (eProtocolCode.MessengerToLoginForLoginUserByInput);
		loginUserByInputEvent.OnTransfer = OnTransferLoginUser;
		loginUserByInputEvent.OnComplete = OnCompleteLoginUser;

		loginUserByInputEvent.Transfer ();
	}

	void OnTransferLoginUser (LoginUserByInputProtocol.Request request)
	{
		if (request != null) {
			request.account = loginAccount.account;
			request.accountRelation = (sbyte)loginAccount.relationType;
			request.deviceModel = SystemInfo.deviceModel;
			request.deviceOs = SystemInfo.operatingSystem;
			// The Unity RuntimePlatform value is narrowed to sbyte for the protocol.
			request.platformType = (sbyte)Application.platform;

			SetLoginProcessText (eLoginProcessState.StartGameServerLogin);
		}
	}

	void OnCompleteLoginUser (int result, LoginUserByInputProtocol.Response response)
	{
		switch (result)
		{
		case 0:
			if (response != null)
			{
				SetLoginProcessText (eLoginProcessState.SuccessLogin);
				// Server time, server lists and nickname are stored first, then the record is
				// persisted, and the scene is loaded last.
				EodGameManager.Get.SetConnectedServerDateTime(response.currentServerDatetime);
				EodNetworkManager.Get.ReceiveLoginInformation (response.gameServers,
                                                               response.partyServers,
                                                               response.occupationWarServers,
                                                               response.rankingServers,
                                                               response.chattingServers,
                                                               response.recommendGameServerIndex);
				EodDataManager.Get.Nickname = response.nickname;

				loginAccount.serialCode = response.serialCode;
				EodRegistManager.Get.SaveReg_Class (EodRegistManager.ERegID.eLoginAccount, loginAccount);
				// Stores the login server value held by EodDataManager as the last used server.
				EodRegistManager.Get.SaveReg_Value (EodRegistManager.ERegID.eLastLoginServer, EodDataManager.Get.m_LoginServerGTC);

				// The user ID is always saved as "0"; the authentication number is kept for later
				// relate requests.
				SaveAutoLoginAccount(0.ToString (), response.authenticationNumber.ToString ());
				EodSceneManager.Get.LoadScene (TEnum.Type.InGameNormal, TEnum.eInGameMode.Normal);
			}
			break;
			
		default:
			// Same failure handling as account creation, except the prompt is not set a second
			// time.
			ResetUI ();
			buttonGoogle.GetComponent<BoxCollider>().enabled = true;
			buttonGuest.GetComponent<BoxCollider>().enabled = true;
			EodStateManager.Get.InState (eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText (EodUISystemMessage.eState.OK,
			                                EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (153) + "\nErrorCode : " + result);
			break;
		}
	}
	#endregion

	CheckAccountExistanceEvent checkAccountExistanceEvent;

	public void SendNetworkEventCheckAccountExistance ()
	{
		// The waiting UI is removed in OnCompleteCheckAccountExistance.
		EodUIManager.Get.CreateWaitingUI (true, true, true);
		
		checkAccountExistanceEvent = EodNetworkManager.Get.GetEventHandlerTest<CheckAccountExistanceEvent> (eProtocolCode.MessengerToLoginForCheckAccountExistance);
		checkAccountExistanceEvent.OnTransfer = OnTransferCheckAccountExistance;
		checkAccountExistanceEvent.OnComplete = OnCompleteCheckAccountExistance;
		
		checkAccountExistanceEvent.Transfer ();
	}

	void OnTransferCheckAccountExistance (CheckAccountExistanceProtocol.Request request)
	{
		// Unlike the other transfer callbacks, this one does not check request for null before
		// writing to it.
		request.account = loginAccount.account;
		request.relationType = (sbyte)loginAccount.relationType;
		
		SetLoginProcessText (eLoginProcessState.CheckRelateAccount);
	}

	void OnCompleteCheckAccountExistance (int result, CheckAccountExistanceProtocol.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI ();

		// Exists and relating asks for confirmation: OK relates, Cancel calls
		// OnMessageRelateAccountCancel. Exists and not relating logs in. A missing account or a
		// nonzero result relates when relating, otherwise creates an account.
		if (result == 0 && response != null && response.existance) {
			if (relateNewAccount)
			{
				EodLogManager.Get.LogToGUI("해당 구글 정보가 이미 존재함");
				string msg = "해당 구글 계정에 연동된 게임 데이터가 존재합니다.\n기존 데이터는 사라집니다.\n그래도 진행하시겠습니까?";
				EodStateManager.Get.InState (eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText (EodUISystemMessage.eState.OKCancel, msg, SendNetworkEventRelateAccount, OnMessageRelateAccountCancel);
			}
			else
			{
				SendNetworkLoginUser();
			}
		} else {
			if (relateNewAccount)
			{
				EodLogManager.Get.LogToGUI("해당 구글 계정 연동 시작", this);
				SendNetworkEventRelateAccount ();
			}
			else
			{
				SendNetworkCreateAccount ();
			}
		}
	}


	#region 계정 연동


	RelateAccountEvent relateAccountEvent;

	/// <summary>
	/// The waiting UI is removed in OnCompleteRelateAccount.
	/// </summary>
	void SendNetworkEventRelateAccount ()
	{
		EodUIManager.Get.CreateWaitingUI (true, true, true);
		
		relateAccountEvent = EodNetworkManager.Get.GetEventHandlerTest<RelateAccountEvent> (eProtocolCode.MessengerToLoginRelateAccount);
		relateAccountEvent.OnTransfer = OnTransferRelateAccount;
		relateAccountEvent.OnComplete = OnCompleteRelateAccount;
		
		relateAccountEvent.Transfer ();
	}

	void OnTransferRelateAccount (RelateAccountProtocol.Request request)
	{
		CAutoLoginAccount autoLogin = new CAutoLoginAccount ();
		// The request is filled only when an auto-login record can be loaded; otherwise it is sent
		// as it was handed over.
		if (EodRegistManager.Get.LoadReg_Class (EodRegistManager.ERegID.eAutoLoginAccount, autoLogin)) {
			// ulong.Parse throws if the stored number is not a valid unsigned integer.
			request.authenticationNumber = ulong.Parse (autoLogin.strAutoLoginNumber);
			request.account = loginAccount.account;
			request.relationType = (sbyte)loginAccount.relationType;
			request.relate = true;
			
			SetLoginProcessText (eLoginProcessState.CheckRelateAccount);
		}
	}

	void OnCompleteRelateAccount (int result, RelateAccountProtocol.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI ();

		EodLogManager.Get.LogToGUI("OnCompleteRealteAccount Result : " + result.ToString(), this);

		switch (result)
		{
		// A successful relate continues to a normal login with the current loginAccount.
		case 0:	
			if (response != null)
			{
				SendNetworkLoginUser ();
			}
			break;
			
		default:
			// Failure resets the screen, unlocks the buttons and shows text 153 with the error
			// code.
			ResetUI ();
			buttonGoogle.GetComponent<BoxCollider>().enabled = true;
			buttonGuest.GetComponent<BoxCollider>().enabled = true;
			EodStateManager.Get.InState (eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, 
			                             EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(153) + "\nErrorCode : " + result);
			break;
		}
	}
	#endregion
}
