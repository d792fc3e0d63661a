/*
 * Runs the client side of a multiplayer party session. SetPlayerInfo resets the party lists,
 * serializes the selected character into matching data, configures an ExPartyClient and asks the
 * party server for its server list. When Update later sees m_bAutoMatchStartCheck, SetPartyJoinNew
 * picks create, invite, auto or rejoin from m_eMode. Each Send method serializes a data object
 * through EodNetworkManager and pushes it out with CmdPartyDataSend, which needs mRSampleClient to
 * exist. Rejoin state is stored under eTranscendencePartyPlayData:
 * SaveRegTrascendencePartyPlayData writes it, and StartRejoinPlay, OnMessageReFocusInGame and
 * CmdIngPartyJoin read it back. Update also runs three timers: the refocus timeout, the rejoin
 * fallback and the ping interval.
 */
using UnityEngine;
using System;
using System.Threading;
using System.Collections.Generic;
using System.Text;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using EodPartyClientServer;
using PelveBex.EvilOfDarkness.GameDatascript;

/// <summary>
/// The instance is reached through the static Get property, which returns EodGameManager's
/// PartyClientManager rather than a field of this class, so the game manager decides which
/// component is live.
/// </summary>
public class EodPartyClientManager : MonoBehaviour
{
	/// <summary>
	/// Default party server address. SetPlayerInfo passes it, through PartyServerIP and
	/// PartyServerPort, to CmdPartyServerList when it requests the server list.
	/// </summary>
	private string							m_strPartyServerIP = "203.0.113.10";
	private int								m_nPartyServerPort = 13000;
	/// <summary>
	/// Seconds between pings. m_fPingTick keeps growing even while PingStart is false, so if it has
	/// reached 25 when pinging starts, the first RqPing goes out on the next frame and the tick
	/// then restarts from 0.
	/// </summary>
	public float							m_fPingCheckTime = 10.0f;
	public ENetReJoinState					m_eNetReJoinState = ENetReJoinState.eFirst_Join;
	public bool 							m_bRejoinReady = false;
	public bool 							m_bInviteOkButtonClicing = false;
	/// <summary>
	/// The local player's entity key. AddPartyUser sets it to 1 for the master and 2 for anyone
	/// else, StartRejoinPlay restores it from saved data, and SaveRegTrascendencePartyPlayData
	/// writes it out.
	/// </summary>
	public int								m_nMyEntityKey = 1;
	public bool 							m_bPingStart = false;
	public float							m_fPingTick = 0;
	/// <summary>
	/// Refocus timer. Send_ReFocusQuest arms it and EndReFocusAllow disarms it; if 3 seconds pass
	/// with no answer, Update calls ReFocusInGame.
	/// </summary>
	private bool							m_bReFocusCheckStart = false;
	private float							m_fReFocusTick = 0;
	private float							m_fReFocusCheckTime = 3.0f;
	/// <summary>
	/// Join mode chosen in SetPlayerInfo. SetPartyJoinNew reads it to decide which join request to
	/// send.
	/// </summary>
	public EPartyRoomInfoMode				m_eMode;
	/// <summary>
	/// Network client. CmdSetUserInfo creates it on first use and OutStatePartyServer sets it back
	/// to null. Most Cmd methods dereference it without a check, so SetPlayerInfo must run before
	/// any join or send.
	/// </summary>
	public ExPartyClient					mRSampleClient;
	/// <summary>
	/// Written only by the PartyMastName setter, which compares the master's name with the selected
	/// character's name.
	/// </summary>
	public bool								m_bPartyMaster = false;

	/// <summary>
	/// Each value maps to one branch in SetPartyJoinNew: auto to CmdPartyJoinNew, create to
	/// CmdInvitePartyCreate, invite to CmdInvitePartyJoin and rejoin to CmdIngPartyJoin.
	/// </summary>
	public enum EPartyRoomInfoMode
	{
		eAutoMode,
		eCreateMode,
		eInviteRoomInMode,
		eReJoinMode,
	}
	
    /// <summary>
    /// The address is held as strings, so the port must be parsed to an int before use, as
    /// SetPlayerInfo does with the same literal values.
    /// </summary>
    public static class PartyAddress
    {
		public const string PartyUserIp = "127.0.0.1";
		public const string PartyUserPort = "8080";
    }

    public static class GameObjectName
    {
        public const string Owner = "PartyClientManager";
    }

	public delegate void LogDelegate(string str);
	
	/// <summary>
	/// Backed by m_nTranscendenceSceneIndex, which is -1 until a master picks a scene in
	/// AddPartyUser. The value is sent to others by SendNetTranscendedceSeceneIndex and saved for
	/// rejoin.
	/// </summary>
	public int TranscendenceSceneIndex
	{
		get{
			return m_nTranscendenceSceneIndex;
		}
		
		set{
			m_nTranscendenceSceneIndex = value;
		}
	}
	
	/// <summary>
	/// Index into the trigger file list of the chosen scene's first trigger code. It is chosen
	/// together with the scene index.
	/// </summary>
	public int TranscnednceTriggerIndex
	{
		get{
			return m_nTriggerIndex;
		}
		
		set{
			m_nTriggerIndex = value;
		}
	}
	
	public bool InGameUserLoaded{
		get{
			return  m_bInGameUserLoaded;
		}
		
		set{
			m_bInGameUserLoaded = value;
		}
	}
	
	
	public bool OtherUserNotInGameLeave{
		get{
			return  m_bOtherUserNotInGameLeave;
		}
		
		set{
			m_bOtherUserNotInGameLeave = value;
		}
	}
	
	public bool InGameReady{
		get{
			return  m_bInGameReady;
		}
		
		set{
			m_bInGameReady = value;
		}
	}
	
	public string TriggerName{
		get{
			return  m_strTriggerName;
		}
		
		set{
			m_strTriggerName = value;
		}
	}
	
	public bool RejoinPositionGet{
		get{
			return  m_bRejoinPositionGet;
		}
		
		set{
			m_bRejoinPositionGet = value;
		}
	}
	
	/// <summary>
	/// Position used when rejoining. RejoinPositionGet tells whether it has been received;
	/// StartRejoinPlay clears that flag.
	/// </summary>
	public Vector3 RejoinPositon{
		get{
			return  m_vRejoinPositon;
		}
		
		set{
			m_vRejoinPositon = value;
		}
	}

	public int InviteStageLevel
	{
		get
		{
			return m_nStageLevel;
		}

		set
		{
			m_nStageLevel = value;
		}
	}

	public string InviterName
	{
		get
		{
			return m_strInviterName;
		}

		set
		{
			m_strInviterName = value;
		}
	}

	public string InviteServerIP
	{
		get
		{
			return m_strServerIP;
		}


		set
		{
			m_strServerIP = value;
		}
	}

	public int InviteServerPort
	{
		get
		{
			return m_nServerPort;
		}

		set
		{
			m_nServerPort = value;
		}
	}
	
	public int InvitePartyNumber
	{
		get
		{
			return m_nPartyNumber;
		}

		set
		{
			m_nPartyNumber = value;
		}
	}


	public int InviteAuthKey
	{
		get
		{
			return m_nAuthKey;
		}

		set
		{
			m_nAuthKey = value;
		}
	}

	/// <summary>
	/// Setting a non-empty name recomputes m_bPartyMaster by comparing it with the selected
	/// character's name. When the local player becomes master, net move state is reset. Every party
	/// user's master flag is then rewritten and updatable players are reinitialized. An empty name,
	/// as InitPartyInfo sets, is only stored and leaves m_bPartyMaster as it was.
	/// </summary>
	public string PartyMastName
	{
		get
		{
			return m_strMasterName;
		}
		
		set
		{
			m_strMasterName = value;
			if(m_strMasterName != string.Empty )
			{
				CharacterInfo pMyPlayerInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
				// Without the selected character's info, the name is stored but neither the flags
				// nor the player update change.
				if(pMyPlayerInfo != null )
				{
					if(pMyPlayerInfo.Name == m_strMasterName)
					{
						m_bPartyMaster = true;
						EodEntityManager.Get.ReSetNetActMove();
					}
					else
					{
						m_bPartyMaster = false;
					}
					ChangePartyMaster(m_strMasterName);
					EodEntityManager.Get.InitUpdateAblePlayer();
				}
			}
		}
	}
	
	public bool PartyMaster
	{
		get
		{
			return  m_bPartyMaster;
		}
	}

	/// <summary>
	/// Goes through EodGameManager every call, so it returns whatever PartyClientManager the game
	/// manager currently holds.
	/// </summary>
	public static EodPartyClientManager Get
	{
		get
		{
			return EodGameManager.Get.PartyClientManager;
		}
	}
	
	public string PartyServerIP
	{
		get
		{
			return m_strPartyServerIP;
		}
		
		set
		{
			m_strPartyServerIP = value;
		}
	}
	
	
	public int PartyServerPort
	{
		get
		{
			return m_nPartyServerPort;
		}
		
		set
		{
			m_nPartyServerPort = value;
		}
	}
	
	public ENetReJoinState NetReJoinState
	{
		get
		{
			return  m_eNetReJoinState;
		}

		set
		{
			m_eNetReJoinState = value;
		}
	}
	
	public bool RejoinReady
	{
		get
		{
			return  m_bRejoinReady;
		}

		set
		{
			m_bRejoinReady = value;
		}
	}

	public bool PingStart
	{
		get
		{
			return  m_bPingStart;
		}

		set
		{
			m_bPingStart = value;
		}
	}
	
	public bool InviteOkButtonClicing
	{
		get
		{
			return m_bInviteOkButtonClicing;
		}
		
		set
		{
			m_bInviteOkButtonClicing = value;
		}
	}
	
	/// <summary>
	/// Unity passes true when the app goes to the background and false when it returns. Both cases
	/// are handled in InOutProcess.
	/// </summary>
	private void OnApplicationPause( bool paused )
	{
		InOutProcess(paused);
	}
	

	/// <summary>
	/// Focus changes are ignored; only pause and resume drive the leave and return logic.
	/// </summary>
	public void OnApplicationFocus(bool focused)
    {
    }
	
	/// <summary>
	/// A true argument is the pause path and a false argument is the resume path. Both paths act
	/// only in transcendence multiplayer mode.
	/// </summary>
	private void InOutProcess(bool bpaused)
	{
		if(bpaused == true)
		{
			// Outside transcendence multiplayer mode, pausing does nothing here.
			if(EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
			{
				// If the matching UI exists, the player is still on the matching screen, so
				// pausing leaves matching. Otherwise the player is in game, and the other members
				// are told that this player went out.
				EodUITranscendenceMatching pUI = (EodUITranscendenceMatching)EodUIManager.Get.GetUIUnit("TranscendenceMatching");
				if(pUI != null)
				{
					// 조각초대 팝업창 상태 이면
					if( EodStateManager.Get.GetNowState() == eStatePosition.TranscendencePartyInvitePopup )
					{
						// 방나가기
						EodStateManager.Get.OutState();
					}

					// This pops the matching screen. When the invite popup is on top, that popup
					// is popped first, so two OutState calls happen.
					EodStateManager.Get.OutState();
					
					// Ends matching only if it was started, because EndMatching checks
					// m_bMatchMakeStart.
					EndMatching();
				}
				else
				{
					
					EodEntity pMyPlayerEntity = EodSceneManager.Get.CurrentScene.GetMyEntity();
					
					string strMasName = string.Empty;
					
					// A master hands over the role before going out. The first other user in the
					// list becomes master locally, and that name goes into the packet so others
					// can apply it. If the player is alone or not the master, strMasName stays
					// empty.
					if(PartyMaster == true)
					{
						if(pMyPlayerEntity != null )
						{
							List<CharacterMatchingData> pAnotherUserList = GetListAnOtherUser(pMyPlayerEntity.Name);
							if(pAnotherUserList.Count > 0 )
							{
								PartyMastName = pAnotherUserList[0].strName;
								strMasName = PartyMastName;
							}
						}
					}
					
					// Sends the local entity key together with the new master name, which is empty
					// when no handover happened.
					Send_OutFocus(pMyPlayerEntity._EntityKey, strMasName );
				}
			}
		}
		else
		{
			if(EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
			{
				// On resume, a return request is sent only while the stage is not completed and
				// the current scene is an in-game scene.
				if(EodSceneManager.Get.CurrentScene.IsStageCompleted() == false)
				{
					if( EodSceneManager.Get.CurrentScene != null)
					{
						// 인게임에 있을떄 복귀안내
						if(EodSceneManager.Get.CurrentScene.SceneType == TableEnum.Type.Ingame )
						{
							// This also starts the 3-second refocus timer that Update checks.
							Send_ReFocusQuest();
						}
					}
				}
			}
		}

	}
	
	/// <summary>
	/// Like EndMatching, but it runs whether or not matching was started, and it drops the client,
	/// so the next SetPlayerInfo builds a fresh ExPartyClient.
	/// </summary>
	public void OutStatePartyServer()
	{
		PingStart = false;
		CmdPartyLeave();
		CmdDisconnectServer();
		m_bMatchMakeStart = false;
		mRSampleClient =null;
	}
	

	/// <summary>
	/// Quitting sends a party leave and a disconnect only if matching is active.
	/// </summary>
	void OnApplicationQuit()
	{
		EndMatching();
	}
	
	/// <summary>
	/// Rebuilds rejoin state from saved data and restarts the join flow in eReJoinMode, so a later
	/// SetPartyJoinNew goes to CmdIngPartyJoin. If the load fails, the name stays empty and the
	/// keys and indices take the defaults of a new CTranscendencePartyPlayData, and the flow still
	/// proceeds.
	/// </summary>
	public void StartRejoinPlay()
	{
		string strPlayerName = string.Empty;
		
		CTranscendencePartyPlayData Data = new CTranscendencePartyPlayData();
		
		if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eTranscendencePartyPlayData, Data, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE) == true)
		{
			strPlayerName = Data.strPlayerName;
		}
		
		EodUIManager.Get.SetVisible("Loading", true);
		
		EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eMulty_Transcendence;

		Get.NetReJoinState = ENetReJoinState.eRePlay_Join;
		Get.RejoinPositionGet = false;

		Get.m_nMyEntityKey = Data.m_nEntityKey;
		Get.TranscendenceSceneIndex = Data.m_nSceneRamdomIndex;
		Get.TranscnednceTriggerIndex = Data.m_nTriggerIndex;

		SetPlayerInfo(strPlayerName, EPartyRoomInfoMode.eReJoinMode );
	}
	
	/// <summary>
	/// Rejoin fallback timer. CmdIngPartyJoin arms it and InitRejoinInviteDelay disarms it. After
	/// 10 seconds, Update drops the saved state and shows a message whose OK ends the party game.
	/// </summary>
	bool m_bRejoinInviteDelayCheck = false;
	float m_bRejoinInviteDelayTick = 0;
	/// <summary>
	/// Shows message text 269 with an OK button that runs OnMessageReFocusInGame. Update calls this
	/// when the refocus timer expires.
	/// </summary>
	private void ReFocusInGame()
	{
		EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(269), OnMessageReFocusInGame, null, null );
	}

	/// <summary>
	/// Shows message text 270; its OK runs OnMessageDestroyGame, which deletes saved state and
	/// returns to the lobby.
	/// </summary>
	public void DestroyedParttyGame()
	{
		EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(270), OnMessageDestroyGame, null, null );
	}


	
	
	/// <summary>
	/// Hides the message, then restores the chat flag and stage selection from saved data before
	/// StartRejoinPlay, which loads the same data again. Without saved data, nothing happens after
	/// hiding.
	/// </summary>
	void OnMessageReFocusInGame()
	{
		EodUISystemMessage pUI = (EodUISystemMessage)EodUIManager.Get.GetUIUnit("SystemMessage");
		if(pUI != null)
		{
			pUI.OnHide();
		}
		
		CTranscendencePartyPlayData Data = new CTranscendencePartyPlayData();

		if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eTranscendencePartyPlayData, Data, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE) == true)
		{
			EodChatServerManager.Get.m_checkFirstChatServerList = true;
			EodDataManager.Get.m_LastSelectTranscendenceStage = Data.m_nLastSelectTranscendenceStage;
			EodDataManager.Get.CurrentSelectedStageCode = Data.m_nCurrentSelectedStageCode;

			StartRejoinPlay();
		}
		
	}

	/// <summary>
	/// Disarms the 10-second rejoin fallback so Update does not end the party game.
	/// </summary>
	public void InitRejoinInviteDelay()
	{
		m_bRejoinInviteDelayCheck = false;
		m_bRejoinInviteDelayTick = 0;
	}
	
	/// <summary>
	/// The saved state is deleted before the lobby loads. RemoveRegistryTranscendencePartyPlay
	/// deletes only while the mode is still multiplayer, so this order matters.
	/// </summary>
	void OnMessageDestroyGame()
	{
		EodUISystemMessage pUIEodUISystemMessage = (EodUISystemMessage)EodUIManager.Get.GetUIUnit("SystemMessage");
		if(pUIEodUISystemMessage != null)
		{
			pUIEodUISystemMessage.OnHide();
		}
		
		RemoveRegistryTranscendencePartyPlay();
		
		EodSceneManager.Get.LoadScene(TableEnum.Type.Lobby, TableEnum.eInGameMode.Normal);
	}
	
	/// <summary>
	/// The OK handler for the rejoin timeout. Update has already deleted the saved state while the
	/// mode was still multiplayer; this method then leaves the party and switches to single normal
	/// mode.
	/// </summary>
	void OnMessageEndPartyGame()
	{
		EodUISystemMessage pUIEodUISystemMessage = (EodUISystemMessage)EodUIManager.Get.GetUIUnit("SystemMessage");
		if(pUIEodUISystemMessage != null)
		{
			pUIEodUISystemMessage.OnHide();
		}
		
		Get.EndMatching();
		
		Get.NetReJoinState = ENetReJoinState.eFirst_Join;
		EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eSingle_Normal;
	}
	
	public void Update()
	{
		// Refocus timeout: with the default 3 seconds, ReFocusInGame fires on the first frame
		// where the accumulated time reaches 3. The flag is cleared first so the message shows
		// once.
		if(m_bReFocusCheckStart == true)
		{
			m_fReFocusTick += Time.deltaTime;
			if(m_fReFocusTick >= m_fReFocusCheckTime)
			{
				m_bReFocusCheckStart = false;
				m_fReFocusTick = 0;
				ReFocusInGame();
			}
		}
		
		// Rejoin fallback with a fixed 10-second limit, separate from the refocus check time.
		if(m_bRejoinInviteDelayCheck == true)
		{
			m_bRejoinInviteDelayTick += Time.deltaTime;
			if(m_bRejoinInviteDelayTick >= 10)
			{
				m_bRejoinInviteDelayCheck = false;
				m_bRejoinInviteDelayTick = 0;
				
				//조각상태 삭제
				RemoveRegistryTranscendencePartyPlay();
				
				// Hides the loading screen and removes the waiting UI before showing message text
				// 330, whose OK runs OnMessageEndPartyGame.
				EodUIManager.Get.SetVisible("Loading", false);
				EodUIManager.Get.RemoveUI("Waiting");
				
				string strMassage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(330);
				EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, strMassage, OnMessageEndPartyGame, null, null );
			}
		}

		// One-shot flag: it is cleared before SetPartyJoinNew, so each time it is set, exactly one
		// join request goes out.
		if(m_bAutoMatchStartCheck == true)
		{
			m_bAutoMatchStartCheck = false;
			// 조각상태 세팅
			SetPartyJoinNew();
		}

		// Pings only when PingStart is set, a client exists and the interval has passed. The tick
		// resets only when a ping is sent.
		m_fPingTick += Time.deltaTime;
		if(PingStart == true && mRSampleClient != null && m_fPingTick >= m_fPingCheckTime)
		{
			m_fPingTick = 0;
			mRSampleClient.RqPing();
		}
	}


	/// <summary>
	/// Stores invite details, read back through InviteStageLevel and InviterName.
	/// </summary>
	public void InitInviteInfo(int nStageLv, string strInviterName)
	{
		m_nStageLevel = nStageLv;
		m_strInviterName = strInviterName;
	}

	/// <summary>
	/// Stores where an invited party lives. SetPartyJoinNew reads these through the Invite
	/// properties in eInviteRoomInMode. SaveRegTrascendencePartyPlayData saves the auth key from
	/// here, not from the client.
	/// </summary>
	public void InitInviterServerInfo(string strServerIP, int nServerPort, int nPartyNumber, int nAuthKey)
	{
		m_strServerIP = strServerIP;
		m_nServerPort = nServerPort;
		m_nPartyNumber = nPartyNumber;
		m_nAuthKey = nAuthKey;
	}


	public int GetPartyUserCount()
	{
		return m_lstPartyUsers.Count;
	}

	/// <summary>
	/// These getters return an empty string or 0 when there is no client, so a save made then
	/// records no address.
	/// </summary>
	public string GetPartyIP()
	{
		if (mRSampleClient == null)
			return string.Empty;
		
		return mRSampleClient.mPartyServerIp;
	}
	
	public int GetPartyPort()
	{
		if (mRSampleClient == null)
			return 0;
		
		return mRSampleClient.mPartyServerPort;
	}

	public int GetPartyNumber()
	{
		if (mRSampleClient == null)
			return 0;
		
		return mRSampleClient.mPartyNo;
	}

	public string GetGameServerIP()
	{
		if (mRSampleClient == null)
			return string.Empty;
		
		return mRSampleClient.mGameServerIp;
	}
	
	public int GetGameServerPort()
	{
		if (mRSampleClient == null)
			return 0;
		
		return mRSampleClient.mGameServerPort;
	}

	public void InitPartEntityKey()
	{
		m_nPartyEntityKey = 1;
	}
	

	/// <summary>
	/// Post-increment. After InitPartEntityKey the first call returns 1 and the next returns 2;
	/// before any init the field starts at 0, so the first call returns 0.
	/// </summary>
	public int GetPartEntityKey()
	{
		return m_nPartyEntityKey++;
	}
	
	public void InitTriggerKey()
	{
		m_nTriggerKey = 1;
	}
	
	/// <summary>
	/// Same pattern as the entity keys: after InitTriggerKey the calls yield 1, 2, 3 and so on.
	/// </summary>
	public int GetTriggerKey()
	{
		return m_nTriggerKey++;
	}

	public LinkedList<Thread> mLoopThreads = new LinkedList<Thread>();
	public bool mLoopThreadEnd = true;
	public string mLoopThreadIp;
	public int mLoopThreadPort;
	public string mLoopUserName;
	/// <summary>
	/// Set by SetPlayerInfo and cleared by EndMatching and OutStatePartyServer; it stops
	/// EndMatching from sending a second leave.
	/// </summary>
	public bool m_bMatchMakeStart = false;
	/// <summary>
	/// This class only clears this public flag, in Update, right before calling SetPartyJoinNew.
	/// </summary>
	public bool m_bAutoMatchStartCheck = false;
	public bool m_bAutoMatchReady = false;

	
	/// <summary>
	/// Assigned as the client's log delegate. The body is empty, so client log messages go nowhere.
	/// </summary>
	public void AddLog(string str)
	{
	}
	
	/// <summary>
	/// The client is created once and reused. User info is applied to it on every call, replacing
	/// the previous values.
	/// </summary>
	private void CmdSetUserInfo(string game_server_ip, int game_server_port, long user_key, string user_nick, int user_step,byte[] user_data)
	{

		if (mRSampleClient == null)
		{
			mRSampleClient = new ExPartyClient();
			mRSampleClient.mLogDelegate = AddLog;
		}

		mRSampleClient.SetUserInfo(game_server_ip, game_server_port, user_key, user_nick, user_step, user_data);
	}
	
	/// <summary>
	/// End comes before Begin so any earlier connection closes before connecting to the given
	/// server. The list request is sent on the new connection.
	/// </summary>
	private void CmdPartyServerList(string ip, int port)
	{
		mRSampleClient.End();
		mRSampleClient.Begin(ip, port);
		mRSampleClient.RqPartyServerList();
	}
	
	/// <summary>
	/// Finds the party server for the stage step. If there is none, it returns without
	/// disconnecting. Otherwise it reconnects there and asks to join with fixed zero arguments and
	/// the step.
	/// </summary>
	private void CmdPartyJoinNew(int new_party_step)
	{
		
		WelraRel.PartyServerInfo pPartyServerInfo = mRSampleClient.GetPartyServerInfo(new_party_step);
		if (pPartyServerInfo == null)
			return;
		
		mRSampleClient.End();
		mRSampleClient.Begin(pPartyServerInfo.mIP, pPartyServerInfo.mPort);
		
		bool result = mRSampleClient.RqPartyJoin("0", 0, 0, new_party_step);
		if (result == false)
			return;
		
	}
	
	private void CmdPartyReadyComplete()
	{
		mRSampleClient.RqPartyReadyComplete();

	}

	private void CmdPartyKick(string strKickUserName)
	{
		bool result = mRSampleClient.RqPartyKick(strKickUserName);
		if (result == false)
			return;
	}

	
	
	/// <summary>
	/// Null-guarded, so EndMatching and OutStatePartyServer can call it after the client is gone.
	/// </summary>
	private void CmdPartyLeave()
	{
		if (mRSampleClient != null)
		{
			mRSampleClient.RqPartyLeave();
		}
	}
	
	private void CmdDisconnectServer()
	{
		if (mRSampleClient != null)
		{
			mRSampleClient.End();
		}
	}
	
	/// <summary>
	/// Every Send method ends here. The type code goes with the payload, and there is no null check
	/// on the client.
	/// </summary>
	private void CmdPartyDataSend(int enum_value, byte[] data)
	{
		mRSampleClient.RqPartySendData(ref data, enum_value);
	}

	/// <summary>
	/// Same lookup and reconnect as CmdPartyJoinNew, but it asks to create an invite party for the
	/// step. A failed request is sent to the empty AddLog.
	/// </summary>
	private void CmdInvitePartyCreate(int party_step)
	{  
		WelraRel.PartyServerInfo pPartyServerInfo = mRSampleClient.GetPartyServerInfo(party_step);
		if (pPartyServerInfo == null)
			return;
		
		mRSampleClient.End();
		mRSampleClient.Begin(pPartyServerInfo.mIP, pPartyServerInfo.mPort);
		
		bool result = mRSampleClient.RqInvitePartyCreate("0", 0, party_step);
		if (result == false)
		{
			AddLog("<<< CmdPartyCreate, false");
			return;
		}
	}

	/// <summary>
	/// Connects directly to the address from the invite, using it for both Begin and the join
	/// request.
	/// </summary>
	private void CmdInvitePartyJoin(string game_server_ip, int game_server_port, int party_no, int auth_key)
	{
		mRSampleClient.End();
		mRSampleClient.Begin(game_server_ip, game_server_port);
		
		bool result = mRSampleClient.RqInvitePartyJoin(game_server_ip, game_server_port, party_no, auth_key);
		if (result == false)
		{
			return;
		}
	}
	

	
	private void CmdIngPartyJoin()
	{
		// The fallback timer is armed before the saved data loads, so if the load fails and the
		// method returns, Update still ends the attempt after 10 seconds.
		m_bRejoinInviteDelayCheck = true;
		m_bRejoinInviteDelayTick = 0;
		EodUIManager.Get.SetVisible("Loading", false);

		CTranscendencePartyPlayData Data = new CTranscendencePartyPlayData();

		if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eTranscendencePartyPlayData, Data, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE) == false)
		{
			return;
		}

		// Reconnects to the party server saved in the registry, then rejoins the running party
		// with the saved game server, party number and auth key.
		mRSampleClient.End();
		mRSampleClient.Begin(Data.party_server_ip, Data.party_server_port);
		
		bool result = mRSampleClient.RqIngPartyJoin(Data.game_server_ip, Data.game_server_port, Data.party_no, Data.auth_key);
		if (result == false)
		{
			return;
		}
	}

	private void CmdPartyClear( int nBossEntityKey )
	{
		bool result = mRSampleClient.RqPartyClear(nBossEntityKey);
		if (result == false)
		{
			return;
		}
	}


	/// <summary>
	/// Setting PartyMastName to empty goes through the setter, which only stores it, so
	/// m_bPartyMaster is not reset here.
	/// </summary>
	private void InitPartyInfo()
	{
		m_lstPartyUsers.Clear();
		m_lstChracterInfo.Clear();
		PartyMastName = string.Empty;
	}

	/// <summary>
	/// Users in arrival order. GetListAnOtherUser and the master handover in InOutProcess depend on
	/// this order.
	/// </summary>
	public List<CharacterMatchingData> m_lstPartyUsers = new List<CharacterMatchingData>();
	public List<CharacterInfo> m_lstChracterInfo = new List<CharacterInfo>();
	private string m_strMasterName = string.Empty;
	private int m_nStageLevel = 1;
	private string m_strInviterName = string.Empty;
	private string m_strServerIP = string.Empty;
	private int m_nServerPort;
	private int m_nPartyNumber;
	private int m_nAuthKey;
	private int m_nPartyEntityKey = 0;
	/// <summary>
	/// -1 means no scene has been chosen yet. AddPartyUser also leaves it unchanged when the
	/// challenger area list is empty.
	/// </summary>
	public int m_nTranscendenceSceneIndex = -1;
	private int m_nTriggerKey = 0;
	public int m_nTriggerIndex = 0;
	private string m_strTriggerName = string.Empty;
	private bool m_bInGameUserLoaded = false;
	private bool m_bOtherUserNotInGameLeave = false;
	private bool m_bInGameReady = false;
	private bool 	m_bRejoinPositionGet = false;
	private bool	m_bEndRejoinGetEntityKey = false;
	private Vector3 m_vRejoinPositon = Vector3.zero;


	#region REG

	/// <summary>
	/// Saves everything a later rejoin needs: live party and game server addresses from the client,
	/// the stored auth key, the local entity key, scene and trigger indices, stage selection and
	/// login server. If the client is null, the addresses are saved as an empty string and port 0.
	/// </summary>
	public void SaveRegTrascendencePartyPlayData(string strName)
	{
		CTranscendencePartyPlayData Data = new CTranscendencePartyPlayData();
		
		Data.strPlayerName = strName;
		Data.game_server_ip = GetGameServerIP();
		Data.game_server_port = GetGameServerPort();
		Data.party_no = GetPartyNumber();
		Data.auth_key = InviteAuthKey;
		Data.party_server_ip = GetPartyIP();
		Data.party_server_port = GetPartyPort();
		Data.m_nEntityKey = m_nMyEntityKey;
		Data.m_nSceneRamdomIndex = TranscendenceSceneIndex;
		Data.m_nLastSelectTranscendenceStage = EodDataManager.Get.m_LastSelectTranscendenceStage;
		Data.m_nCurrentSelectedStageCode = EodDataManager.Get.CurrentSelectedStageCode;
		Data.m_nTriggerIndex = TranscnednceTriggerIndex;
		Data.m_nServerIndex = EodDataManager.Get.m_LoginServerGTC;
		
		EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eTranscendencePartyPlayData, Data, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE);
		
	}

	#endregion

	#region PartyFunction

	#region Start
	public void SetPlayerInfo(string strNickName, EPartyRoomInfoMode eMode)
	{
		// Set before any network work begins.
		EodStateManager.Get.OutStateStop = true;
		
		m_eMode = eMode;
		m_bMatchMakeStart = true;
		
		InitPartyInfo();
		
		// Fallback payload, sent when the selected character's info is missing.
		byte[] userData = System.Text.Encoding.UTF8.GetBytes("None_Data");

		CharacterInfo pMyPlayerInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if(pMyPlayerInfo != null)
		{
			CharacterMatchingData Data = new CharacterMatchingData();
			Data.strName = strNickName;
			Data.m_nLevel = (int)pMyPlayerInfo.Level;
			Data.m_nGuardianLevel = (int)pMyPlayerInfo.GuardianLevel;
			Data.CharacterGeneralTypeCode = pMyPlayerInfo.GeneralTypeCode;

			// Only equipped items go into the matching data, copying code, equip type, grade and
			// equip flag.
			foreach(ItemInfo pInfo in pMyPlayerInfo.ItemRack)
			{
				if(pInfo.IsEquipCheck == false)
				{
					continue;
				}
				CharacterDataInfo pMatchingInfo = new CharacterDataInfo();

				pMatchingInfo.GeneralTypeCode = (int)pInfo.GeneralTypeCode; 
				pMatchingInfo.EquipType = pInfo.EquipType; 
				pMatchingInfo.ItemGrade = pInfo.ItemGrade; 
				pMatchingInfo.IsEquipCheck = pInfo.IsEquipCheck;

				Data.ItemRack.Add(pMatchingInfo);
			}

			foreach(AvatarInfo pInfo in pMyPlayerInfo.AvatarRack)
			{
				if(pInfo.IsEquipCheck == false)
				{
					continue;
				}
				CharacterDataInfo pMatchingInfo = new CharacterDataInfo();

				pMatchingInfo.GeneralTypeCode = pInfo.GeneralTypeCode; 
				pMatchingInfo.EquipType = pInfo.EquipType; 
				// Avatars carry no grade, so 0 is stored.
				pMatchingInfo.ItemGrade = 0; 
				pMatchingInfo.IsEquipCheck = pInfo.IsEquipCheck;
				
				Data.AvatarRack.Add(pMatchingInfo);
			}
			
			foreach(SkillInfo pInfo in pMyPlayerInfo.ActiveSkillRack)
			{
				// Only equipped active skills are added.
				if(pInfo.IsEquip == true)
				{
					Data.ActiveSkillRack.Add(pInfo);
				}
			}
			
			// The serialized character becomes the user data that CmdSetUserInfo hands to the
			// client.
			userData = EodNetworkManager.Get.Serialize(Data, false);
		}
		
		
		long user_key = 1234;
		string user_nick = strNickName;
		// The game server values passed here are fixed literals, and the port string is parsed to
		// 8080.
		CmdSetUserInfo("127.0.0.1", System.Int32.Parse("8080"), user_key, user_nick, 1, userData);
		
		// Only the server list is requested here. The actual join waits for SetPartyJoinNew.
		CmdPartyServerList(PartyServerIP, PartyServerPort);
	}

	public void SetPartyJoinNew()
	{
		// There is no default branch, so any other mode sends nothing. Create and auto both use
		// m_LastSelectTranscendenceStage as the party step.
		switch(m_eMode)
		{
		case EPartyRoomInfoMode.eCreateMode:
			CmdInvitePartyCreate(EodDataManager.Get.m_LastSelectTranscendenceStage);
			break;
		case EPartyRoomInfoMode.eInviteRoomInMode:
			CmdInvitePartyJoin(Get.InviteServerIP, Get.InviteServerPort, Get.InvitePartyNumber, Get.InviteAuthKey);
			break;

		case EPartyRoomInfoMode.eAutoMode:
			CmdPartyJoinNew(EodDataManager.Get.m_LastSelectTranscendenceStage);
			break;

		case EPartyRoomInfoMode.eReJoinMode:
			CmdIngPartyJoin();
			break;
		}
	}

	#endregion

	#region Out
	/// <summary>
	/// The m_bMatchMakeStart guard makes repeated calls, such as pause followed by quit, send a
	/// single leave. Unlike OutStatePartyServer, it keeps the client object.
	/// </summary>
	public void EndMatching()
	{
		if (m_bMatchMakeStart == true)
		{
			PingStart = false;
			CmdPartyLeave();
			CmdDisconnectServer();
			m_bMatchMakeStart = false;
		}
	}
	
	public void SetPartyLeave()
	{
		CmdPartyLeave();
	}
	
	public void SetDisconectServer()
	{
		CmdDisconnectServer();
	}

	#endregion

	/// <summary>
	/// Adds the user with no master flag update and no UI work, unlike AddPartyUser.
	/// </summary>
	public void AddRejoinPartyUser( CharacterMatchingData pPartyUserData )
	{
		m_lstPartyUsers.Add(pPartyUserData);
	}


	/// <summary>
	/// Adds a joining user, marks it as master if its name matches PartyMastName, and builds its
	/// matching UI. The local player decides its own entity key and, as master, the scene.
	/// </summary>
	public void AddPartyUser( CharacterMatchingData pPartyUserData )
	{
		CharacterInfo pInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		// Without the selected character's info, the user is not added at all.
		if(pInfo == null)
		{
			return;
		}

		if(pPartyUserData.strName == PartyMastName)
		{
			pPartyUserData.m_bPartyMaster = true;
		}
		else
		{
			pPartyUserData.m_bPartyMaster = false;
		}
		
		m_lstPartyUsers.Add(pPartyUserData);
		
		EodUITranscendenceMatching pUI = (EodUITranscendenceMatching)EodUIManager.Get.GetUIUnit("TranscendenceMatching");
		// Without the matching UI the user is still listed, but no player is created and no scene
		// index is sent.
		if (pUI != null)
		{
			if(pInfo.Name == pPartyUserData.strName)
			{
				pUI.CreateMainPlayer(pPartyUserData, pPartyUserData.m_bPartyMaster);
				// The master picks the scene. Random.Range with ints excludes the maximum, so 4
				// challenger areas give an index from 0 to 3. The trigger index is then drawn from
				// 0 to one less than the file count of that area's first trigger code.
				if(pInfo.Name == PartyMastName)
				{
					m_nMyEntityKey = 1;
					
					List<StageArea> pChallnageList = EodGameDatascriptManager.Get.StageAreaTable.GetAreasInStage(TableEnum.eInGameMode.TranscendenceChallenger);
					  
					int nStartValue = 0;
					int nEndValue = pChallnageList.Count;
					if(nEndValue>0)
					{
						TranscendenceSceneIndex = UnityEngine.Random.Range(nStartValue, nEndValue);
						MapTrigger pTrigger = EodGameDatascriptManager.Get.MapTriggerTable.GetData(pChallnageList[TranscendenceSceneIndex].triggerCode[0]);
						TranscnednceTriggerIndex = UnityEngine.Random.Range(0,pTrigger.fileName.Count);
					}
				}
				else
				{
					m_nMyEntityKey = 2;
				}
			}
			else
			{
				pUI.CreatePartyUserPlayer(pPartyUserData, pPartyUserData.m_bPartyMaster);
				// When another user joins and the local player is master, the chosen scene is
				// broadcast so the new user loads the same scene and trigger.
				if(m_bPartyMaster == true )
				{
					Get.SendNetTranscendedceSeceneIndex();
				}
			}
		}
	}

	public List<CharacterMatchingData> GetPartyUserDataList()
	{
		return m_lstPartyUsers;
	}

	/// <summary>
	/// Returns the first user whose name matches, or null if none does.
	/// </summary>
	public CharacterMatchingData GetPartyUserData(string strName)
	{
		CharacterMatchingData pData = null;
		
		foreach(CharacterMatchingData pMyData in m_lstPartyUsers)
		{
			if(pMyData.strName == strName)
			{
				pData = pMyData;
				break;
			}
		}

		return pData;
	}

	/// <summary>
	/// The break stops after the first match, so the list holds at most one entry. For users A, B,
	/// C and name A the result is [B]; for name B it is [A].
	/// </summary>
	public List<CharacterMatchingData> GetListAnOtherUser(string strName)
	{
		List<CharacterMatchingData> pAnoterList = new List<CharacterMatchingData>();
		
		foreach(CharacterMatchingData pMyData in m_lstPartyUsers)
		{
			if(pMyData.strName != strName)
			{
				pAnoterList.Add(pMyData);
				break;
			}
		}
		
		return pAnoterList;
	}

	/// <summary>
	/// Only users with the given name are flagged as master. If no name matches, every flag becomes
	/// false.
	/// </summary>
	public void ChangePartyMaster( string strMaster )
	{
		foreach(CharacterMatchingData pMyData in m_lstPartyUsers)
		{
			if(pMyData.strName == strMaster)
			{
				pMyData.m_bPartyMaster = true;
			}
			else
			{
				pMyData.m_bPartyMaster = false;
			}
		}
	}

	
	public void RemovePartyUserData(CharacterMatchingData pData)
	{
		m_lstPartyUsers.Remove(pData);
	}

	
	public void SetPartyKick(string strUser)
	{
		CmdPartyKick(strUser);
	}
	
	#endregion

	//진행중 파티조각상태 삭제


	public void RemoveRegistryTranscendencePartyPlay()
	{
		// Deletes only in transcendence multiplayer mode. It removes the rejoin data, the last
		// life and the last revive count.
		if(EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence )
		{
			CTranscendencePartyPlayData Data = new CTranscendencePartyPlayData();
			EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eTranscendencePartyPlayData, Data, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE);


			CPlayerLastLife pPlayerLifeData = new CPlayerLastLife();
			EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eMainPlayerLastLife, pPlayerLifeData, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE);
			
			CMyLastReviveCount pPlayerLastReviveCount = new CMyLastReviveCount();
			EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eMainPlayerLastReviveCount, pPlayerLastReviveCount, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE);
		}
	}

	#region NetData

	/// <summary>
	/// Carries the local entity key and the new master name, which InOutProcess fills only when it
	/// hands over the master role.
	/// </summary>
	private void Send_OutFocus(int nEntitykey, string strMasterName)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_OutFocus;
		BaseStringNetData pData = new BaseStringNetData();
		pData.m_nEntityKey = nEntitykey;
		pData.m_strData = strMasterName;
		
		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}

	private void Send_ReFocusQuest()
	{
		// Starts the 3-second refocus timer. If EndReFocusAllow does not run in time, Update shows
		// the return message.
		m_bReFocusCheckStart = true;
		m_fReFocusTick = 0;

		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_ReFocusQuest;
		BaseIntNetData pData = new BaseIntNetData();
		
		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}

	/// <summary>
	/// Sends the local player's position scaled by 100 and truncated toward zero, so x = -3.456
	/// becomes -345.
	/// </summary>
	public void Send_ReFocusAllow()
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_ReFocusAllow;
		ActiveEntityNetData pBaseNetData = new ActiveEntityNetData();
		
		EodEntity pMyPlayer = EodSceneManager.Get.CurrentScene.GetMyEntity();
		
		Vector3 LocalPosition = Vector3.zero;

		LocalPosition = pMyPlayer.Position;
		
		pBaseNetData.m_nEntityKey = pMyPlayer._EntityKey;
		pBaseNetData.m_nPosX = (int)(LocalPosition.x*100);
		pBaseNetData.m_nPosY = (int)(LocalPosition.y*100);
		pBaseNetData.m_nPosZ = (int)(LocalPosition.z*100);
		
		byte[] data = EodNetworkManager.Get.Serialize(pBaseNetData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}

	public void Send_ReFocusSucces(int nEntityKey)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_ReFocusSucces;
		BaseIntNetData pData = new BaseIntNetData();
		pData.m_nEntityKey = nEntityKey;
		
		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}

	/// <summary>
	/// Stops the refocus timer so ReFocusInGame does not fire, moves the local player to the
	/// received position, then confirms with its entity key.
	/// </summary>
	public void EndReFocusAllow(Vector3 vPosition)
	{
		m_bReFocusCheckStart = false;
		m_fReFocusTick = 0;

		EodEntity pMyPlayer = EodSceneManager.Get.CurrentScene.GetMyEntity();
		pMyPlayer.Position = vPosition;

		Send_ReFocusSucces(pMyPlayer._EntityKey);
	}
	
	/// <summary>
	/// Together with SendNetPartyManagerUserInfo and SendNetEndPartyManagerUserInfo, this forms a
	/// request, then one packet per user, then an end marker.
	/// </summary>
	public void SendNetRequestPartyManagerUserInfo()
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_RequestPartyManagerUserInfo;
		BaseNetData pBaseNetData = new BaseNetData();
		
		byte[] data = EodNetworkManager.Get.Serialize(pBaseNetData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}

	public void SendNetPartyManagerUserInfo(CharacterMatchingData pUserData)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_PartyManagerUserInfo;
		
		byte[] data = EodNetworkManager.Get.Serialize(pUserData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}

	public void SendNetEndPartyManagerUserInfo()
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_EndPartyManagerUserInfo;
		BaseNetData pBaseNetData = new BaseNetData();
		
		byte[] data = EodNetworkManager.Get.Serialize(pBaseNetData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}

	public void SendNetRequestOtherCreatePlyerInfo(string strName)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_RequestOtherCreatePlyerInfo;
		BaseNetData pBaseNetData = new BaseNetData();
		pBaseNetData.m_strData = strName;
		
		byte[] data = EodNetworkManager.Get.Serialize(pBaseNetData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}

	/// <summary>
	/// Sends nothing if the local player is not in the party list. Rotation is sent as Euler
	/// degrees times 100, so 270.5 becomes 27050.
	/// </summary>
	public void SendNetPlayerCreate( int nEntityKey )
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_CreatePlayerInfo;
		
		EodEntity pMyPlayer = EodSceneManager.Get.CurrentScene.GetMyEntity();

		CharacterInfo pMainPlayerInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		// Looks up the party entry by the selected character's name, so that name must match the
		// nickname given to SetPlayerInfo.
		CharacterMatchingData pUserData = GetPartyUserData(pMainPlayerInfo.Name);
		if(pUserData == null)
			return;

		CharacterNetCreateData pCreateData = new CharacterNetCreateData();

		Vector3 LocalRotation = pMyPlayer.Rotation.eulerAngles;

		pCreateData.strName = pUserData.strName;
		pCreateData.strTitle = pMainPlayerInfo.Title;
		pCreateData.m_nTitleColor = (int)pMainPlayerInfo.TitleColorType;
		pCreateData.m_bPartyMaster = pUserData.m_bPartyMaster;
		pCreateData.m_nEntityKey = nEntityKey;
		pCreateData.CharacterGeneralTypeCode = pUserData.CharacterGeneralTypeCode;
		pCreateData.m_nLevel = pUserData.m_nLevel;
		pCreateData.m_nGuardianLevel = pUserData.m_nGuardianLevel;
		
		pCreateData.m_PosX =(int)(pMyPlayer.Position.x*100);
		pCreateData.m_PosY =(int)(pMyPlayer.Position.y*100);
		pCreateData.m_PosZ =(int)(pMyPlayer.Position.z*100);
		pCreateData.m_RotateX = (int)(LocalRotation.x*100);
		pCreateData.m_RotateY = (int)(LocalRotation.y*100);
		pCreateData.m_RotateZ = (int)(LocalRotation.z*100);
		
		pCreateData.AvatarRack = pUserData.AvatarRack;
		pCreateData.ItemRack = pUserData.ItemRack;
		
		foreach(SkillInfo pInfo in pMainPlayerInfo.ActiveSkillRack)
		{
			if(pInfo.IsEquip == true)
			{
				pCreateData.ActiveSkillRack.Add(pInfo);
			}
		}
		
		byte[] data = EodNetworkManager.Get.Serialize(pCreateData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}

	/// <summary>
	/// The requester's name goes in m_strData so the master can place that entity in
	/// SendNetAnswerMasterPosition.
	/// </summary>
	public void SendNetRequestMasterPosition(string strMyName)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_RequestMasterPosition;
		BaseNetData pBaseNetData = new BaseNetData();
		pBaseNetData.m_strData = strMyName;
		
		byte[] data = EodNetworkManager.Get.Serialize(pBaseNetData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}

	/// <summary>
	/// Besides sending the master's position, this puts the requesting player's entity at the same
	/// spot locally, activates its object and sets it to Idle.
	/// </summary>
	public void SendNetAnswerMasterPosition(string strRequestEntityName)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_AnswerMasterPosition;
		ActiveEntityNetData pBaseNetData = new ActiveEntityNetData();
		
		EodEntity pMyPlayer = EodSceneManager.Get.CurrentScene.GetMyEntity();
		
		Vector3 LocalPosition = Vector3.zero;

		LocalPosition = pMyPlayer.Position;
		
		
		pBaseNetData.m_nEntityKey = pMyPlayer._EntityKey;
		pBaseNetData.m_nPosX = (int)(LocalPosition.x*100);
		pBaseNetData.m_nPosY = (int)(LocalPosition.y*100);
		pBaseNetData.m_nPosZ = (int)(LocalPosition.z*100);
		
		byte[] data = EodNetworkManager.Get.Serialize(pBaseNetData, false);
		
		CmdPartyDataSend((int)eEnum, data);
		
		EodEntity pNotLiveEntity = EodEntityManager.Get.GetKeyNameEntity(strRequestEntityName);
		pNotLiveEntity.Position = LocalPosition;
		pNotLiveEntity.gameObject.active = true;
		pNotLiveEntity.ChangeState(EodEntity.eState.Idle);
	}
	
	/// <summary>
	/// The master calls this from AddPartyUser. It carries the scene, the trigger index and the
	/// stage, so other members build the same map.
	/// </summary>
	public void SendNetTranscendedceSeceneIndex()
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_TranscendenceSceneIndexInfo;
		TranscendenceNetSceneIndexData pBaseNetData = new TranscendenceNetSceneIndexData();
		pBaseNetData.m_nSceneIndex = TranscendenceSceneIndex;
		pBaseNetData.m_nTriggerIndex = TranscnednceTriggerIndex;
		pBaseNetData.m_nLastSelectTranscendenceStage = EodDataManager.Get.m_LastSelectTranscendenceStage;
		
		byte[] data = EodNetworkManager.Get.Serialize(pBaseNetData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}
	
	public void SendNettInGameReadyCheck()
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_InGameReadyCheckInfo;
		BaseNetData pBaseNetData = new BaseNetData();
		pBaseNetData.m_nData =0;

		byte[] data = EodNetworkManager.Get.Serialize(pBaseNetData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}
	
	public void SendNetInGameReadyAnswer()
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_InGameReadyAnswerInfo;
		BaseNetData pBaseNetData = new BaseNetData();
		pBaseNetData.m_nData = 0;

		byte[] data = EodNetworkManager.Get.Serialize(pBaseNetData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}
	
	public void SendNetPartyReadyComplete()
	{
		 CmdPartyReadyComplete();
	}
	
	/// <summary>
	/// The user name goes in m_strData and the assigned key in m_nData.
	/// </summary>
	public void SendNetEntityKey( string strUserName, int nKey)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_EntityKeyInfo;
		BaseNetData pBaseNetData = new BaseNetData();
		pBaseNetData.m_nData = nKey;
		pBaseNetData.m_strData = strUserName;
		
		byte[] data = EodNetworkManager.Get.Serialize(pBaseNetData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}
	
	public void SendNetTriggerEnter(int nKey)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_TriggerEnter;
		BaseNetData pBaseNetData = new BaseNetData();
		pBaseNetData.m_nData = nKey;
		
		byte[] data = EodNetworkManager.Get.Serialize(pBaseNetData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}
	
	public void SendNetRequestRejoinTriggerUsedState()
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_RequestRejoinTriggerUsedState;
		BaseNetData pBaseNetData = new BaseNetData();
		
		byte[] data = EodNetworkManager.Get.Serialize(pBaseNetData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}
	
	/// <summary>
	/// Sends the map's used-trigger state directly in answer to
	/// SendNetRequestRejoinTriggerUsedState.
	/// </summary>
	public void SendNetAnswerRejoinTriggerUsedState()
	{
		CmdPartyDataSend((int)WelraRel.E_PARTYDATA.eSend_AnswerRejoinTriggerUsedState, EodNetworkManager.Get.Serialize(EodSceneManager.Get.CurrentScene.GetMap().GetUsedTriggerState(), false));
	}

	/// <summary>
	/// Sends one packet per monster state, not one combined packet.
	/// </summary>
	public void SendNetMonsterActiveState()
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_MonsterActiveState;
		List<MonsterActiveStateNetData> pMonsterNetActiveStateDataList= EodEntityManager.Get.GetMonsterActiveStateNetData();
		
		foreach(MonsterActiveStateNetData pMonsterActiveStateData in pMonsterNetActiveStateDataList)
		{
			byte[] data = EodNetworkManager.Get.Serialize(pMonsterActiveStateData, false);
			
			CmdPartyDataSend((int)eEnum, data);
		}
	}
	
	public void SendNetEndMonsterActiveState()
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_EndMonsterActiveState;
		
		BaseNetData pBaseNetData = new BaseNetData();
		// EndPlayTime
		pBaseNetData.m_fDataSub = EodSceneManager.Get.CurrentScene.GetGamePlayTime();
		pBaseNetData.m_fData = EodSceneManager.Get.CurrentScene.MonsterGage;
		
		byte[] data = EodNetworkManager.Get.Serialize(pBaseNetData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}
	
	
	public void SendNetActivateEntity(int nKey, Vector3 vPosition)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_ActivateEntity;
		ActiveEntityNetData pData = new ActiveEntityNetData();
		pData.m_nEntityKey = nKey;
		pData.m_nPosX = (int)(vPosition.x * 100);
		pData.m_nPosY = (int)(vPosition.y * 100);
		pData.m_nPosZ = (int)(vPosition.z * 100);
		
		
		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}

	
	/// <summary>
	/// Each entry is serialized and sent as its own packet with action code 0. Positions,
	/// direction, speed and ratios are scaled by 100.
	/// </summary>
	public void SendNetMonsterMove(List<CNetActMoveInfo> lstNetActMove)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_EntityActMoveList;
		
		EntityActMoveNetListData pEntityActMoveNetListData = new EntityActMoveNetListData();
		
		pEntityActMoveNetListData.lstData = new List<EntityActMoveNetData>();
		
		foreach( CNetActMoveInfo pCNetActMoveInfo in lstNetActMove)
		{
			EntityActMoveNetData pData = new EntityActMoveNetData();
			pData.m_nEntityKey = pCNetActMoveInfo.m_pEntity._EntityKey;
			
			pData.m_PosX  = (int)(pCNetActMoveInfo.m_pEntity.Position.x * 100);
			pData.m_PosY = (int)(pCNetActMoveInfo.m_pEntity.Position.y * 100);
			pData.m_PosZ = (int)(pCNetActMoveInfo.m_pEntity.Position.z * 100);
			float fDirect = pCNetActMoveInfo.m_pEntity.Rotation.eulerAngles.y;
			
			pData.m_nDirect = (int)(fDirect * 100);
			pData.m_nMoveSpeed = (int)(pCNetActMoveInfo.m_pEntity.GetCombateAblility().MoveSpeedPerSec *100);
			pData.m_nMoveSpeedRatio = (int)(pCNetActMoveInfo.m_pEntity.GetCombateAblility().MoveSpeedRatio * 100);
			pData.m_nAttackSpeedRatio = (int)(pCNetActMoveInfo.m_pEntity.GetCombateAblility().AttackRatio * 100);
			
			pData.m_nActionCode = 0;
			pData.m_nPacktetIndex = pCNetActMoveInfo.m_nIndex;
			pEntityActMoveNetListData.lstData.Add(pData);

			byte[] data = EodNetworkManager.Get.Serialize(pData, false);
			
			CmdPartyDataSend((int)eEnum, data);
		}
	}
	
	/// <summary>
	/// A null entity sends nothing. A nonzero skill code sends -1 as the move speed; otherwise the
	/// speed per second is scaled by 100, so 3.5 becomes 350.
	/// </summary>
	public void SendNetEntityActMove(EodEntity pEntity, int nIndex, int nSkillCode = 0)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_EntityActMove;
		
		EntityActMoveNetData pData = new EntityActMoveNetData();
		
		if(pEntity != null )
		{
			pData.m_nEntityKey = pEntity._EntityKey;
			pData.m_nBombbitEntityKey = -1;

			pData.m_PosX  = (int)(pEntity.Position.x * 100);
			pData.m_PosY = (int)(pEntity.Position.y * 100);
			pData.m_PosZ = (int)(pEntity.Position.z * 100);
			float fDirect = pEntity.Rotation.eulerAngles.y;
			
			pData.m_nDirect = (int)(fDirect * 100);
			if(nSkillCode != 0 )
			{
				pData.m_nMoveSpeed = -1;
			}
			else
			{
				pData.m_nMoveSpeed = (int)(pEntity.GetCombateAblility().MoveSpeedPerSec *100);
			}
			pData.m_nMoveSpeedRatio = (int)(pEntity.GetCombateAblility().MoveSpeedRatio * 100);
			pData.m_nAttackSpeedRatio = (int)(pEntity.GetCombateAblility().AttackRatio * 100);
			
			pData.m_nActionCode = nSkillCode;
			pData.m_nPacktetIndex = nIndex;
			
			byte[] data = EodNetworkManager.Get.Serialize(pData, false);
			
			CmdPartyDataSend((int)eEnum, data);
		}
	}
	
	/// <summary>
	/// Uses the same message type as entity moves, with the owner's key as the entity key and the
	/// bombbit key in its own field. Ratios are fixed at 100, and the packet index is -1.
	/// </summary>
	public void SendNetBombbitEntityActMove(int nOwnerKey, EodBombbitEntity pEntity, int nIndex, int nActCode)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_EntityActMove;
		
		EntityActMoveNetData pData = new EntityActMoveNetData();
		
		if(pEntity != null )
		{
			pData.m_nEntityKey = nOwnerKey;
			pData.m_nBombbitEntityKey = pEntity.m_nEntityKey;
			
			pData.m_PosX  = (int)(pEntity.transform.position.x * 100);
			pData.m_PosY = (int)(pEntity.transform.position.y * 100);
			pData.m_PosZ = (int)(pEntity.transform.position.z * 100);
			float fDirect = pEntity.transform.rotation.eulerAngles.y;
			
			pData.m_nDirect = (int)(fDirect * 100);
			pData.m_nMoveSpeed = (int)(pEntity.BombbitTable.moveSpeed *100);
			pData.m_nMoveSpeedRatio = 100;
			pData.m_nAttackSpeedRatio = 100;
			
			pData.m_nActionCode = nActCode;
			pData.m_nPacktetIndex = -1;

			byte[] data = EodNetworkManager.Get.Serialize(pData, false);
			
			CmdPartyDataSend((int)eEnum, data);
		}
	}

	/// <summary>
	/// m_nData holds the entity key, m_fData the max life and m_fDataSub the current life.
	/// </summary>
	public void SendNetLifeChange( int nEntityKey, float fNowLife, float fMaxLife )
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_LifeChangeData;
		
		BaseNetData pData = new BaseNetData();
		pData.m_nData = nEntityKey;
		pData.m_fData = fMaxLife;
		pData.m_fDataSub = fNowLife;

		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}
	
	public void Send_DamageNetUIData(int nServantKey, EodEntity pDefenderEntity, int nDamage, float fMaxLife, float fLife, bool bCritical = false, bool bNormalColor = false )
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_DamageUIData;
		
		DamageNetUIData pData = new DamageNetUIData();
		pData.m_nEntityKey = pDefenderEntity._EntityKey;
		pData.m_nServantOwnerKey = pDefenderEntity.m_pOwnerPlayerEntityKey;
		pData.m_nServantCountIndex = nServantKey;			//소환수 카운트 인덱스
		pData.m_nDamaged = nDamage;
		pData.m_fMaxLife = fMaxLife;
		pData.m_fLife = fLife;
		pData.m_bIsCritical = bCritical;
		pData.m_bIsNormalColor = bNormalColor;
		
		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);


		// For a player defender, the last life is also saved for rejoin. A life of 0 is stored as
		// the max, so 0 with a max of 500 saves 500, and 123.9 saves 123.
		if(pDefenderEntity.ClassKind == EClassKind.Player )
		{
			if(fLife == 0.0f)
			{
				fLife = fMaxLife;
			}

			CPlayerLastLife PlayerLastLife = new CPlayerLastLife();

			PlayerLastLife.nLastLife = (int)fLife;

			EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eMainPlayerLastLife, PlayerLastLife, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE);
		}
	}
	
	/// <summary>
	/// Every vector is scaled by 100 and truncated. The current monster gauge is added from the
	/// scene.
	/// </summary>
	public void Send_EntityNetDieData(int nDieEntityKey, int nAttackerEntityKey, Vector3 vMonsterPos, Vector3 vRight, Vector3 vLeft, float fMonsterHalfHeight, bool bMultyPlayer)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_EntityDieData;
		
		EntityNetDieData pData = new EntityNetDieData();
		pData.m_nDieEntityKey = nDieEntityKey;
		pData.m_nAttackerEntityKey = nAttackerEntityKey;
		pData.m_nMonsterPosX = (int)(vMonsterPos.x * 100);
		pData.m_nMonsterPosY = (int)(vMonsterPos.y * 100);
		pData.m_nMonsterPosZ = (int)(vMonsterPos.z * 100);
		pData.m_nRightX = (int)(vRight.x * 100);
		pData.m_nRightY = (int)(vRight.y * 100);
		pData.m_nRightZ = (int)(vRight.z * 100);
		pData.m_nLeftX = (int)(vLeft.x * 100);
		pData.m_nLeftY = (int)(vLeft.y * 100);
		pData.m_nLeftZ = (int)(vLeft.z * 100);
		
		pData.m_nMonsterHalfHeight = (int)(fMonsterHalfHeight * 100);
		
		pData.m_bMultyPlayer = bMultyPlayer;

		pData.m_fMonsterGage = EodSceneManager.Get.CurrentScene.MonsterGage;
		
		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}

	public void Send_Pary_Clear( int nBosEntityKey )
	{
		CmdPartyClear(nBosEntityKey);
	}

	// 게임오버
	public void Send_EndGameNetOverTime( int nDieEntityKey )
	{
		// Only the dying entity's key is filled in; the string field keeps its default.
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_EndGameNetOverTime;
		
		BaseStringNetData pData = new BaseStringNetData();
		pData.m_nEntityKey = nDieEntityKey;
		
		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}

	public void SendNetBossCreate(int nEntityKey, Vector3 vPosition )
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_BossCreate;
		
		ActiveEntityNetData pData = new ActiveEntityNetData();
		
		EodEntity pMyEntity = EodSceneManager.Get.CurrentScene.GetMyEntity();
		
		pData.m_nEntityKey = nEntityKey;
		pData.m_nPosX = (int)(vPosition.x * 100);
		pData.m_nPosY = (int)(vPosition.y * 100);
		pData.m_nPosZ = (int)(vPosition.z * 100);
		
		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}

	public void Send_TriggerRemoveMonsterGroupIndex(int nTriggerIndex, int nMonsterGroupIndex)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_RemoveMonsterGroupIndexData;
		
		RemoveMonsterGroupIndexNetData pData = new RemoveMonsterGroupIndexNetData();
		pData.m_nTriggerIndex = nTriggerIndex;
		pData.m_nRemoveMonsterGroupIndex = nMonsterGroupIndex;
		
		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}
	
	public void SendNetOptionBuffData(OptionBuffNetData pData)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_OptionBuffData;
		
		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}
	
	public void SendNetAddLife(int nEntityKey, float fAddLife)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_AddLife;
		
		BaseFloatNetData pData = new BaseFloatNetData();
		pData.m_nEntityKey = nEntityKey;
		pData.m_fData = fAddLife;
		
		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}
	
	public void SendNetBombbitCreate(int nOwnerKey, int nBombbitKey, string strPrefab, Vector3 vPosition,
	                                        string strBombEffectName, float fDamageRange)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_BombbitCreateData;
		
		BombbitCreateNetData pData = new BombbitCreateNetData();
		pData.m_nOwnerKey = nOwnerKey;
		pData.m_nBombbitKey = nBombbitKey;
		pData.m_strPrefab= strPrefab;
		pData.m_nPosX = (int)(vPosition.x * 100);
		pData.m_nPosY = (int)(vPosition.y * 100);
		pData.m_nPosZ = (int)(vPosition.z * 100);
		pData.m_strBombEffectName = strBombEffectName;
		pData.m_fBombDamageRange = fDamageRange;
		
		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}

	public void SendNetReviveStart(int nEntitykey)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_ReviveStartData;
		
		BaseIntNetData pData = new BaseIntNetData();
		pData.m_nEntityKey = nEntitykey;

		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}
	
	public void SendNetMatrixModeStart(int nLevel)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_MatrixModeStart;
		
		BaseIntNetData pData = new BaseIntNetData();
		pData.m_nData = nLevel;
		
		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}
	
	public void SendNetOptionCreate(int nEntityKey, int nBaseOption, float fDuration, float fValue)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_OptionCreate;
		
		OptionCreateNetData pData = new OptionCreateNetData();
		pData.m_nEntityKey = nEntityKey;
		pData.m_nBaseOption = nBaseOption;
		pData.m_fDuration = fDuration;
		pData.m_fValue = fValue;
		
		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}
	
	public void SendNetEffectCreate( string strPrefab, int nEntityKey, float fDuration, bool bOwnerDieCheck = true )
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_EffectCreate;
		
		BaseNetData pData = new BaseNetData();
		pData.m_strData = strPrefab;
		
		pData.m_nData = nEntityKey;
		pData.m_fData = fDuration;
		pData.m_bData = bOwnerDieCheck;

		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}
	
	public void SendRemoveNetEffect( int nEntitykey )
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_RemoveEffect;
		
		BaseIntNetData pData = new BaseIntNetData();
		pData.m_nEntityKey = nEntitykey;

		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}

	public void SendNetSetClearTime( float fTime )
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_SetClearTime;
		
		BaseFloatNetData pData = new BaseFloatNetData();
		pData.m_fData = fTime;

		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}
	
	/// <summary>
	/// The entity key goes into m_nEntityCode. The position is scaled by 100 like the other
	/// packets.
	/// </summary>
	public void SendNetServantCreate(int nOwnerIndex, int nServantCode, int nEntityKey, int nCountIndex, Vector3 vPosition, int nLevel, int nForceType, float fLife)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_ServantCreate;
		ServantCreateNetData pData = new ServantCreateNetData();
		
		pData.m_nOwnerIndex =nOwnerIndex;
		pData.m_nServantCode =nServantCode;
		pData.m_nEntityCode = nEntityKey;
		pData.m_nCountIndex = nCountIndex;
		pData.m_nPosX = (int)(vPosition.x * 100);
		pData.m_nPosY = (int)(vPosition.y * 100);
		pData.m_nPosZ = (int)(vPosition.z * 100);
		pData.m_nLevel =nLevel;
		pData.m_nForceType = nForceType;
		pData.m_fLife = fLife;

		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}
	
	/// <summary>
	/// The servant's key goes in m_nEntityKey and the leader's key in m_nData.
	/// </summary>
	public void SendNetServantRemove(int nLeaderEntityKey, int nEntityKey)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_ServantRemove;
		
		BaseIntNetData pData = new BaseIntNetData();

		pData.m_nEntityKey = nEntityKey;
		pData.m_nData = nLeaderEntityKey;
		
		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}

	public void SendNetRequestServantLifeinfo(int nOwnerEntityKey, int nServentCountIndex)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_RequestServantLifeinfo;
		
		ServantLifeNetData pData = new ServantLifeNetData();

		pData.m_nOwnerEntityKey = nOwnerEntityKey;
		pData.m_nServantIndex = nServentCountIndex;
		
		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}
	
	/// <summary>
	/// Carries only the servant index and life; the owner key keeps its default.
	/// </summary>
	public void SendNetAnswerServantLifeinfo(int nServentCountIndex, float fLife)
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_AnswerServantLifeinfo;
		
		ServantLifeNetData pData = new ServantLifeNetData();
		
		pData.m_nServantIndex = nServentCountIndex;
		pData.m_fLife =fLife;
		
		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}

	public void SendNetRequestIsServantAlive()
	{
		WelraRel.E_PARTYDATA eEnum = WelraRel.E_PARTYDATA.eSend_RequestIsServantAlive;
		
		BaseIntNetData pData = new BaseIntNetData();
		
		byte[] data = EodNetworkManager.Get.Serialize(pData, false);
		
		CmdPartyDataSend((int)eEnum, data);
	}

	#endregion

	int data_serial = 1;


	
}
