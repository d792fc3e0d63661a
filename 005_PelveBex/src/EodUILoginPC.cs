/*
 * Runs the PC login panel, which checks the typed ID and password and drives the account network
 * calls. Initailze shows the panel and, when an account is stored in the registry, fills the
 * inputs from it and hides the re-password field. The login and membership buttons check each
 * character against allowed-character text assets and require a password of 4 to 12 characters;
 * any failure opens an OK message and stops. Valid input goes to the Intro UI's server list. On
 * the network side, CheckAccountExistance leads to either LoginUserByInput or CreateAccount, and a
 * successful CreateAccount leads to a login. Each request shows a waiting UI that its completion
 * handler removes first.
 */
using UnityEngine;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Client.Define;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Result;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CheckAccountExistance;

public sealed class EodUILoginPC : MonoBehaviour
{
	/// <summary>
	/// Holds the re-password input; it is hidden when an account is stored and shown for a guest.
	/// </summary>
	public GameObject rePasswordManager;

	public UIInput inputEnterID;
	public UIInput inputEnterPassword;
	public UIInput inputEnterRePassword;

	/// <summary>
	/// Its text lists every character allowed in an ID; when the field is unassigned it is loaded
	/// from Resources on first use.
	/// </summary>
	public TextAsset textIDAsset;
	public TextAsset textPasswordAsset;
	public TextAsset textRePasswordAsset;

	/// <summary>
	/// Set true when a stored account is found or an account is created, and set false after a
	/// successful login.
	/// </summary>
	public bool checkMembershipState = false;

	/// <summary>
	/// Result of the last ID character check; it is used together with the password flag to decide
	/// whether the server list opens.
	/// </summary>
	public bool checkEnterIDAsciiCode = true;

	public bool checkEnterPasswordAsciiCode = true;

	public bool checkEnterRePasswordAsciiCode = true;
	
	#region MembershipNetworkEvent
	private CreateAccountEvent							createAccountEvent;
	private LoginUserByInputEvent						loginUserByInputEvent;
	private CheckAccountExistanceEvent					checkAccountExistanceEvent;
	#endregion

	#region Result Code
	/// <summary>
	/// These constants are matched against the result codes passed to the completion handlers; 0
	/// means success.
	/// </summary>
	private const int ResultNone						= 0;
	private const int ResultDuplicationAccount			= 1001;
	private const int ResultAccountNameLength			= 1011;
	private const int ResultAccountPasswordLength		= 1012;
	private const int ResultAccountNameContains			= 1021;
	private const int ResultAccountPasswordContains		= 1022;
	private const int ResultDisabledAccountUser			= 1026;
	#endregion

	#region Initialize
	/// <summary>
	/// Activates the panel before reading the registry, so the inputs it fills belong to a live
	/// object.
	/// </summary>
	public void Initailze()
	{
		gameObject.SetActive(true);

		CheckFirstLoginState();
	}

	/// <summary>
	/// Writes the current ID and password inputs into the registry under eAccountClass;
	/// CheckFirstLoginState reads this entry on the next start.
	/// </summary>
	public void SaveUserAccount()
	{
		CUserAccount userAccountInfo = new CUserAccount();


		userAccountInfo.strUserID = inputEnterID.value;
		userAccountInfo.strUserPassword = inputEnterPassword.value;

		
		EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eAccountClass, userAccountInfo, eClass.None);

		// Test 라인
		CUserAccount userAccountTest = new CUserAccount();

		if( EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAccountClass, userAccountTest, eClass.None) )
		{
		}
	}

	/// <summary>
	/// Stores the user ID and the server's authentication number as the auto-login entry.
	/// </summary>
	private void SaveAutoLoginAccount(string userID, string accountNumber)
	{		
		CAutoLoginAccount autoLoginInfo = new CAutoLoginAccount();
		autoLoginInfo.strUserID = userID;
		autoLoginInfo.strAutoLoginNumber = accountNumber;		
		EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginInfo, eClass.None);
	}

	public void CheckFirstLoginState()
	{
		CUserAccount userAccountTest = new CUserAccount();
		// Whether the load succeeds decides the mode: a stored account fills both inputs and hides
		// the re-password field, and a missing one leaves the inputs as they are.
		if( EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAccountClass, userAccountTest, eClass.None) )
		{
			// Membership State

			inputEnterID.value = userAccountTest.strUserID;
			inputEnterPassword.value = userAccountTest.strUserPassword;

			checkMembershipState = true;

			NGUITools.SetActive( rePasswordManager, false );

			return;
		}else{
			// Guest State
			checkMembershipState = false;

			NGUITools.SetActive( rePasswordManager, true );
		}
	}
	#endregion // Initialize

	#region Check String
	/// <summary>
	/// Returns true only when every character of str occurs somewhere in the asset text, so an
	/// empty string passes; callers therefore test for an empty ID separately.
	/// </summary>
	public bool CheckIDInputString(string str)
	{
		if(textIDAsset == null)
		{
			string pPath = "CheckData/IDCheckText";
			textIDAsset = Resources.Load(pPath) as TextAsset;
		}
	
		string containsCheckText = textIDAsset.text;

		
		for(int cnt=0; cnt < str.Length; cnt++)
		{
			char pChar = str[cnt];

			// Each character is searched for as a one-character substring, so the text's order and
			// layout make no difference.
			bool contain =  containsCheckText.Contains(pChar.ToString());
			if( !contain )
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Uses the same per-character rule as the ID check, with its own asset, so an empty password
	/// also returns true.
	/// </summary>
	public bool CheckPassworkInputString(string str)
	{
		if(textPasswordAsset == null)
		{
			string pPath = "CheckData/PasswordCheckText";
			textPasswordAsset = Resources.Load(pPath) as TextAsset;
		}
		
		string containsCheckText = textPasswordAsset.text;
		
		
		for(int cnt=0; cnt < str.Length; cnt++)
		{
			char pChar = str[cnt];
			
			bool contain =  containsCheckText.Contains(pChar.ToString());
			if( !contain )
			{
				return false;
			}
		}
		return true;
	}
	#endregion
	
	#region ButtonEvent
	public void OnClickLogin()
	{
		// Taps with more than one touch are ignored so a multi-finger touch cannot start the flow.
		if (Input.touchCount > 1) { return; }

		// Server info is reset before any check, so it happens even when validation then fails.
		EodNetworkManager.Get.InitServerInfo();

		// A bad character shows message 21; an ID with no characters passes this check and gets
		// message 20 instead.
		checkEnterIDAsciiCode = CheckIDInputString(inputEnterID.value);
		if(checkEnterIDAsciiCode == true)
		{
			if(inputEnterID.value == string.Empty)
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(20));
				return;
			}
		}else{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21));
			return;
		}

		
		checkEnterPasswordAsciiCode = CheckPassworkInputString(inputEnterPassword.value);	
		// Accepted lengths are 4 to 12 inclusive; for example, 0 characters shows message 28, and
		// 3 or 13 characters show message 22.
		if(inputEnterPassword.value.Length > 12 || inputEnterPassword.value.Length < 4)
		{
			if (inputEnterPassword.value.Length == 0) {
				EodStateManager.Get.InState (eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText (EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (28));
				return;
			} else {
				EodStateManager.Get.InState (eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText (EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (22));
				return;
			}
		}
		else if(checkEnterPasswordAsciiCode == true)
		{
			if(inputEnterPassword.value == string.Empty)
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(23));
				return;
			}
		}
		else
		{
			// Reached when the length is fine but a character is not in the password asset;
			// message 24 is shown.
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(24));
			return;
		}

		// Both flags were set by checks that already returned on failure, so reaching this point
		// with valid input always opens the server list.
		if(checkEnterIDAsciiCode && checkEnterPasswordAsciiCode)
		{
			CreateServerListScreen();
		}
	}

	/// <summary>
	/// Asks the Intro UI for its server list; nothing happens if that UI is missing or is not an
	/// EodUIIntro.
	/// </summary>
	void CreateServerListScreen()
	{
		EodUIIntro introUi = EodUIManager.Get.GetUIUnit("Intro") as EodUIIntro;
		if( introUi != null)
		{
			introUi.CreateServerList();
		}
	}

	/// <summary>
	/// Uses the same ID and password checks, in the same order and with the same messages, as
	/// OnClickLogin.
	/// </summary>
	public void OnClickMembership()
	{
		if (Input.touchCount > 1) { return; }

		checkEnterIDAsciiCode = CheckIDInputString(inputEnterID.value);
		if(checkEnterIDAsciiCode == true)
		{
			if(inputEnterID.value == string.Empty)
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(20));
				return;
			}
		}else{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21));
			return;
		}
		
		
		checkEnterPasswordAsciiCode = CheckPassworkInputString(inputEnterPassword.value);	
		if(inputEnterPassword.value.Length > 12 || inputEnterPassword.value.Length < 4)
		{
			if (inputEnterPassword.value.Length == 0) {
				EodStateManager.Get.InState (eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText (EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (28));
				return;
			} else {
				EodStateManager.Get.InState (eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText (EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (22));
				return;
			}
		}
		else if(checkEnterPasswordAsciiCode == true)
		{
			if(inputEnterPassword.value == string.Empty)
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(23));
				return;
			}
		}
		else
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(24));
			return;
		}
		
		// A matching re-password sets its flag to true; a mismatch leaves the flag at its previous
		// value, and the step below does not read it.
		if(inputEnterPassword.value == inputEnterRePassword.value)
		{
			checkEnterRePasswordAsciiCode = true;
		}

		if(checkEnterIDAsciiCode && checkEnterPasswordAsciiCode)
		{
			CreateServerListScreen();
		}
	}
	#endregion
	
	#region //=== Network ====================

	#region Request Account CreateAccount
	/// <summary>
	/// The handler's OnTransfer fills the request and OnComplete receives the result; both are
	/// assigned before Transfer is called.
	/// </summary>
	private void SendNetworkCreateAccount()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		
		createAccountEvent 					= EodNetworkManager.Get.GetEventHandlerTest<CreateAccountEvent>(eProtocolCode.CreateAccount);
		createAccountEvent.OnTransfer		= OnTransferCreateAccount;	
		createAccountEvent.OnComplete		= OnCompleteCreateAccount;
		createAccountEvent.Transfer();
	}
	
	private void OnTransferCreateAccount(PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount.Request request)
	{		
		if(request != null)
		{
			request.account 				= inputEnterID.value;
			// The same relation value of 1 is sent by all three account requests in this class.
			request.relationType 			= 1;
		}
	}
	
	private void OnCompleteCreateAccount(int result, PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		
		switch (result)
		{
		case ResultNone:
		{
			if(response != null)
			{
				// On success all stored account data is cleared first, then the new ID and
				// password are saved, so the stored account is always the one just created.
				PelveBex.EvilOfDarkness.Data.Account.DelectAllRegistry();

				checkMembershipState = true;
				
				NGUITools.SetActive( rePasswordManager, false );
				
				SaveUserAccount();

				CTranscendencePartyPlayData myTranscendencePartyData = new CTranscendencePartyPlayData();						
				// Party play data, last life and revive count are deleted here so values from an
				// earlier account are not reused.
				EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eTranscendencePartyPlayData, myTranscendencePartyData, eClass.None);	

				CPlayerLastLife myLastLifeTime = new CPlayerLastLife();						
				EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eMainPlayerLastLife, myLastLifeTime, eClass.None);	

				CMyLastReviveCount myReviveCount = new CMyLastReviveCount();						
				EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eMainPlayerLastReviveCount, myReviveCount, eClass.None);

				// The new account is logged in straight away with the same ID input.
				SendNetworkLoginUser();
			}
		}
			break;
		case ResultDuplicationAccount:
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(153));
		}
			break;
		case ResultAccountNameLength:
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(154));
		}
			break;
		case ResultAccountPasswordLength:
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(155));
		}
			break;
		case ResultAccountNameContains:
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21));
		}
			break;
		// A password-content error shows message 155, the same text used for a password-length
		// error.
		case ResultAccountPasswordContains:
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(155));
		}
			break;
		// Any other result code removes the waiting UI and shows nothing.
		default:
			break;
		}
	}	
	#endregion
	
	#region Request Account LoginUserByInput	
	public void SendNetworkLoginUser()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		
		loginUserByInputEvent 					= EodNetworkManager.Get.GetEventHandlerTest<LoginUserByInputEvent>(eProtocolCode.LoginUserByInput);
		loginUserByInputEvent.OnTransfer		= OnTransferLoginUserByInput;
		loginUserByInputEvent.OnComplete		= OnCompleteLoginUserByInput;
		loginUserByInputEvent.Transfer();
	}
	
	private void OnTransferLoginUserByInput(PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput.Request request)
	{
		if( request != null )
		{
			request.account 			= inputEnterID.value;
			request.accountRelation 	= 1;
			// Device model, OS string and Unity's platform enum cast to sbyte are sent with the
			// login.
			request.deviceModel 		= SystemInfo.deviceModel;
			request.deviceOs 			= SystemInfo.operatingSystem;
			request.platformType 		= (sbyte)Application.platform;

		}
	}
	
	private void OnCompleteLoginUserByInput(int result, PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		
		switch (result)
		{
		case ResultNone:
		{
			if( response != null )
			{
				checkMembershipState = false;
				// The server time is recorded before the server lists and nickname are stored.
				EodGameManager.Get.SetConnectedServerDateTime( response.currentServerDatetime );
				
				// Passes every server list from the response, plus the recommended game server
				// index.
				EodNetworkManager.Get.ReceiveLoginInformation( 	response.gameServers, 
				                                              	response.partyServers, 
				                                              	response.occupationWarServers, 
				                                              	response.rankingServers, 
				                                              	response.chattingServers,
				                                              	response.recommendGameServerIndex
				                                            );

				
				EodDataManager.Get.Nickname = response.nickname;

				// Saves the login server code as the last-used server in the registry.
				EodRegistManager.Get.SaveReg_Value(EodRegistManager.ERegID.eLastLoginServer, EodDataManager.Get.m_LoginServerGTC);

				SaveUserAccount();
				
				// No character is selected yet, so the auto-login entry stores "0" as its user ID
				// together with the authentication number.
				ulong characterGTC = 0;
				
				SaveAutoLoginAccount( characterGTC.ToString(), response.authenticationNumber.ToString() );
				// Loads the character select scene in normal mode after the account data has been
				// saved.
				EodSceneManager.Get.LoadScene( Type.CharacterSelect, eInGameMode.Normal );
				
			}
		}
			break;
		case ResultDisabledAccountUser: // Sanction
		{
			if( response != null )
			{
				// The sanction end date's year, month and day are formatted into the 7-day and
				// 30-day messages.
				System.DateTime sanctionTime = response.SanctionEndDatetime;

				ePlayerState accountState = (ePlayerState)response.playerState;
				// Player states other than the three sanction types show no message.
				switch(accountState)
				{
				case ePlayerState.SevenSanction :
				{
					string resultStr = string.Format("해당 계정은 7일 정지 상태입니다.\n{0}년{1}월{2}일 이후부터 접속 가능합니다.",sanctionTime.Year,sanctionTime.Month,sanctionTime.Day);
					EodStateManager.Get.InState(eStatePosition.OkMessageButton);
					EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, resultStr);
				}
					break;
				case ePlayerState.ThirtySanction :
				{
					string resultStr = string.Format("해당 계정은 30일 정지 상태입니다.\n{0}년{1}월{2}일 이후부터 접속 가능합니다.",sanctionTime.Year,sanctionTime.Month,sanctionTime.Day);
					EodStateManager.Get.InState(eStatePosition.OkMessageButton);
					EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, resultStr);
				}
					break;
				case ePlayerState.EternalSanction :
				{
					string resultStr = string.Format("해당 계정은 영구 정지 상태입니다.\n고객센터에 문의해주세요.",sanctionTime.Year,sanctionTime.Month,sanctionTime.Day);
					EodStateManager.Get.InState(eStatePosition.OkMessageButton);
					EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, resultStr);
				}
					break;
				}
			}
		}
			break;
		default:
		{
			// Any unsuccessful login first hides the Intro server list, if that UI exists, before
			// mapping the code to a message.
			EodUIIntro introUi = EodUIManager.Get.GetUIUnit("Intro") as EodUIIntro;

			if(introUi != null)
			{
				introUi.m_serverListManager.SetActive(false);
			}

			switch (result)
			{
			case ResultDuplicationAccount:
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(153));
			}
			break;
			case ResultAccountNameLength:
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(154));
			}
			break;
			case ResultAccountPasswordLength:
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(155));
			}
			break;
			case ResultAccountNameContains:
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21));
			}
			break;
			case ResultAccountPasswordContains:
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(155));
			}
			break;
			default:
			break;
			}
		}
			break;
		}
	}	
	#endregion
	
	#region Request Account CheckAccountExistance
	public void SendNetworkEventCheckAccountExistance()   
	{		
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		
		checkAccountExistanceEvent 	= EodNetworkManager.Get.GetEventHandlerTest<CheckAccountExistanceEvent>(eProtocolCode.CheckAccountExistance);
		checkAccountExistanceEvent.OnTransfer	= OnTransferCheckAccountExistance;
		checkAccountExistanceEvent.OnComplete	= OnCompleteCheckAccountExistance;
		checkAccountExistanceEvent.Transfer();
	}
	
	private void OnTransferCheckAccountExistance(PelveBex.EvilOfDarkness.Protocol.Authentication.CheckAccountExistance.Request request)
	{
		request.account			 			= inputEnterID.value;
		request.relationType 				= 1;
	}
	
	private void OnCompleteCheckAccountExistance(int result, PelveBex.EvilOfDarkness.Protocol.Authentication.CheckAccountExistance.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		
		// Only a success result whose response reports that the account exists leads to a login; a
		// failed call or a missing response leads to account creation.
		if (result == ResultNone && response != null && response.existance == true) {
			SendNetworkLoginUser ();
		} else {
			SendNetworkCreateAccount ();
		}
		
	}	
	#endregion

	#endregion // Network
}
