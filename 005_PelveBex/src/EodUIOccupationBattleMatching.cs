/*
 * Drives the matching screen for an occupation-war team. Character slots show party members, the
 * leader gets a start button, and two timers run, one for the search and one for the entry
 * countdown. SetVisible(true) resets the screen, then SetOccupationBattleMatching sets the mode
 * and how many slots stay open. The leader's start click checks the team size, begins matching and
 * runs a search timer that gives up after 300 seconds. StartingInGame runs a six-second countdown
 * and sends the stage-entry request. A successful reply deducts the entry cost, a failed reply
 * cancels the countdown, and when the countdown ends the mode is stored and in-game play begins.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnterStageOccupationWar;

public sealed class EodUIOccupationBattleMatching : EodUIBase
{
    public GameObject m_btnGameStart;
    public GameObject m_trMatchSearching;
    public GameObject m_trGameStarting;

    public UILabel m_labelMainTitle;
    public UILabel m_labelMatChingWaitingDesc;
    public UILabel m_labelMatchSearchingTimeDesc;
    public UILabel m_labelCountDownAutoEntranceDesc;
    public UILabel m_labelCountDownNumber;
    public UILabel m_labelBtnGameStart;

    /// <summary>
    /// These three fields are set together by SetOccupationBattleMatching and cleared by
    /// Initialize. m_eOccupationWarMode decides the slot count, the title and the stageMode sent to
    /// the server.
    /// </summary>
    public eMatchingType m_eMatchingReaderType = eMatchingType.eNone;
    public eRoomMakeType m_MatchingRoomTyp = eRoomMakeType.eNone;
    public eOccupationWarMode m_eOccupationWarMode = eOccupationWarMode.None;

    /// <summary>
    /// True while the entry countdown in Update is running. Set by StartingInGame, cleared when it
    /// ends or when the entry request fails.
    /// </summary>
    bool m_bInGameStartingPlay = false;
    /// <summary>
    /// True while the match-search timer counts up. Set by OnClickGameStart or
    /// SubPlayerTimeCheckStateCounting, cleared on timeout or by StartingInGame.
    /// </summary>
    bool m_TimeCheckState = false;

    /// <summary>
    /// Guard that lets OnClickGameStart start matching only once. It is re-armed by Initialize or
    /// by a search timeout.
    /// </summary>
    bool m_checkGameStartState = true;
    /// <summary>
    /// Number of open player slots. Slots at or past this index are closed by
    /// SetCharacterInfoOpenState.
    /// </summary>
    public int m_characterInfoCount = 0;
    public List<EodUIOccupationCharacterInfo> m_listOccupationCharacterInfo = new List<EodUIOccupationCharacterInfo>();
    /// <summary>
    /// Elapsed search seconds, counting up to m_fMatchSearchingMaxTime (300 s), where Update
    /// abandons the search.
    /// </summary>
    public float m_fMatchSearchingTick = 0;
    public float m_fMatchSearchingMaxTime = 300.0f;
    /// <summary>
    /// Remaining entry-countdown seconds. It is reset to 6 whenever the countdown starts, finishes
    /// or fails.
    /// </summary>
    float m_fInGameCountingTick = 6.0f;
    public List<string> m_listSelectUserNickName = new List<string>();
    private System.DateTime matchingWaitTime;

    void Awake()
    {

    }
	//### START ###            
    void Start()
    {
    }

	/// <summary>
	/// Formats whole seconds as m:ss on the search label. 75 gives nMin 1 and nSec 15, shown as
	/// "1:15", and 5 gives "0:05". Minutes are not padded.
	/// </summary>
	void SetSearchingTime(int nTime)
	{
		int nMin = nTime / 60;
        int nSec = nTime % 60;
		
		string strMin = nMin.ToString();
		string strSec = "00";
		
		if(nSec.ToString().Length < 2)
		{
			strSec = "0" + nSec.ToString();
		}
		else
		{
			strSec = nSec.ToString();
		}
		
		string strTime = strMin + ":" + strSec;
		
        m_labelMatchSearchingTimeDesc.text = strTime;
    }

    /// <summary>
    /// Same m:ss formatting as SetSearchingTime, written to the countdown number label instead. For
    /// example, 5 shows "0:05".
    /// </summary>
    void SetInGameCountingTime(int nTime)
    {
        int nMin = nTime / 60;
        int nSec = nTime % 60;
		
		string strMin = nMin.ToString();
		string strSec = "00";
		
		if(nSec.ToString().Length < 2)
		{
			strSec = "0" + nSec.ToString();
		}
		else
		{
			strSec = nSec.ToString();
		}
		
		string strTime = strMin + ":" + strSec;
		
        m_labelCountDownNumber.text = strTime;
    }
	
	void Update()
	{
        if (m_TimeCheckState == true)
        {
            // The whole-second value is captured before adding frame time so the label is
            // refreshed only when a new second begins.
            int nOld = (int)m_fMatchSearchingTick;
            m_fMatchSearchingTick += Time.deltaTime;
            // On timeout the search is abandoned: the start button returns, the search panel
            // hides, the start guard is re-armed and the state is popped. The return skips the
            // countdown block for this frame.
            if (m_fMatchSearchingTick >= m_fMatchSearchingMaxTime)
            {
				m_TimeCheckState = false;
                m_checkGameStartState = true;
                m_fMatchSearchingTick = 0f;
                m_labelMatchSearchingTimeDesc.text = string.Empty;

                ActiveGameStartButton(true);
                ActiveMatchSearching(false);

                EodStateManager.Get.OutState();
                return;
			}
            else
            {
                int nNew = (int)m_fMatchSearchingTick;
                if(nOld != nNew)
                {
                    SetSearchingTime(nNew);
                }
            }
		}

        if(m_bInGameStartingPlay == true)
        {
            // OutStateStop is set again on every countdown frame, not only when the countdown
            // begins.
            EodStateManager.Get.OutStateStop = true;
            // Starting from 6.0, the first frame takes the value to about 5.98. nOld is 6 and nNew
            // is 5, so "0:05" is shown.
            int nOld = (int)m_fInGameCountingTick;
            m_fInGameCountingTick -= Time.deltaTime;
            int nNew = (int)m_fInGameCountingTick;
            if(nOld != nNew)
            {
                SetInGameCountingTime(nNew);
            }

            // At zero, the countdown resets for reuse and shows "0:00". The mode is copied into
            // the data manager before InitInGamePlay so game setup reads the current mode.
            if(m_fInGameCountingTick <= 0)
            {
                m_bInGameStartingPlay = false;
                m_fInGameCountingTick = 6.0f;
                SetInGameCountingTime(0);
                EodDataManager.Get.m_eOccupationWarMode = m_eOccupationWarMode;
                EodOccupationManager.Get.InitInGamePlay();
            }
		}	
	}

    /// <summary>
    /// Shows the start button with localized text, or hides it with its label emptied.
    /// </summary>
    public void ActiveGameStartButton(bool bCheck)
    {
        NGUITools.SetActive(m_btnGameStart, bCheck);
        if (bCheck)
        {
            m_labelBtnGameStart.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eLocalText.eLocalText_GameStart);
        }
        else
        {
            m_labelBtnGameStart.text = string.Empty;
        }
    }
    public void ActiveMatchSearching(bool bCheck)
    {
        NGUITools.SetActive(m_trMatchSearching, bCheck);
    }
    public void ActiveGameStartCountdownMain(bool bCheck)
    {
        NGUITools.SetActive(m_trGameStarting, bCheck);

    }

	/// <summary>
	/// Called on every SetVisible(true). It resets the labels and each slot, hides the lobby UI and
	/// clears the mode fields. It also hides the start button, the search panel and the countdown
	/// panel, hides user names and turns off the map light.
	/// </summary>
	public void Initialize()
	{
        InitializeText();
        InitCharacterInfoList();

        EodUILobby pLobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
        if(pLobbyUI != null)
        {
            pLobbyUI.VisibleStateLobbyUI(false);
        }

        m_eMatchingReaderType = eMatchingType.eNone;
        m_MatchingRoomTyp = eRoomMakeType.eNone;
        m_eOccupationWarMode = eOccupationWarMode.None;
        // Setting the count to zero does not close any slots here. Slots are closed only when
        // SetCharacterInfoOpenState runs.
        m_characterInfoCount = 0;

        m_checkGameStartState = true;

        ActiveGameStartButton(false);
        ActiveMatchSearching(false);
        ActiveGameStartCountdownMain(false);

        EodUserNameManager.Get.AllVisible(false);

        EodSceneManager.Get.CurrentScene.GetMap().ActiveMapLight(false);
	}
    private void InitializeText()
    {
        m_labelMainTitle.text = string.Empty;
        m_labelCountDownAutoEntranceDesc.text = string.Empty;
        m_labelMatChingWaitingDesc.text = string.Empty;
        m_labelCountDownNumber.text = string.Empty;
        m_labelBtnGameStart.text = string.Empty;
    }
    private void InitCharacterInfoList()
    {
        foreach (EodUIOccupationCharacterInfo characterInfo in m_listOccupationCharacterInfo)
        {
            characterInfo.Initialize();
        }
    }

    /// <summary>
    /// Each slot is asked to match the name. Every slot that returns an instance is marked as
    /// leader.
    /// </summary>
    public void IniFirstLeader(string strCheckName)
    {
        foreach (EodUIOccupationCharacterInfo characterInfo in m_listOccupationCharacterInfo)
        {
            EodUIOccupationCharacterInfo pUserInfo = characterInfo.GetCheckNameInstance(strCheckName);
            if (pUserInfo != null)
            {
                pUserInfo.SetLeader(strCheckName);
            }
        }
    }

    /// <summary>
    /// Enables invite buttons on slots 1 through nUserCount - 1, skipping slot 0. For nUserCount 3,
    /// slots 1 and 2 get buttons. The list must hold at least nUserCount entries.
    /// </summary>
    public void InitInviteState(int nUserCount)
    {
        for (int i = 1; i < nUserCount; ++i)
        {
            m_listOccupationCharacterInfo[i].m_BtnInvateUser.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same range as InitInviteState, but only slots with no player get an invite button.
    /// </summary>
    public void ShowInviteState(int nUserCount)
    {
        for (int i = 1; i < nUserCount; ++i)
        {
            if (m_listOccupationCharacterInfo[i].m_pUIPlayer == null)
            {
                m_listOccupationCharacterInfo[i].m_BtnInvateUser.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Returns early, without refreshing the title, if any slot already shows a player with the
    /// same name. Otherwise the player goes into the first empty slot, or nowhere when all slots
    /// are full.
    /// </summary>
    public void CreateOccupationUIPlayer(COccupationUserData pUserData, CharacterInfo pCharacterInfo)
    {
        foreach (EodUIOccupationCharacterInfo characterInfo in m_listOccupationCharacterInfo)
        {
            if(characterInfo.m_pUIPlayer != null)
            {
                if(characterInfo.m_pUIPlayer.CharacterInfo.Name == pUserData.strName)
                {
                    return;
                }
            }
        }
        int nEmptyEntityIndex = GetEmptyEntityIndex();
        if (nEmptyEntityIndex != -1)
        {
            m_listOccupationCharacterInfo[nEmptyEntityIndex].CreateOccupationUIPlayer(pCharacterInfo);
        }

        SetOccupationModeTitle();
    }
    /// <summary>
    /// Index of the first slot with no player, or -1 when every slot is occupied or the list is
    /// empty.
    /// </summary>
    int GetEmptyEntityIndex()
    {
        int nIndex = 0;
        foreach (EodUIOccupationCharacterInfo characterInfo in m_listOccupationCharacterInfo)
        {
            if (characterInfo.m_pUIPlayer == null)
            {
                return nIndex;
            }
            nIndex++;
        }
        return -1;
    }

    /// <summary>
    /// Every slot that recognizes the name removes its player, so duplicates across slots are all
    /// cleared.
    /// </summary>
    public void RemoveEntity(string strName)
    {
        foreach (EodUIOccupationCharacterInfo characterInfo in m_listOccupationCharacterInfo)
        {
            EodUIOccupationCharacterInfo pUserInfo = characterInfo.GetCheckNameInstance(strName);
            if (pUserInfo != null)
            {
                pUserInfo.RemoveEntity();
            }
        }
    }
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);
        if (visible)
        {
            Initialize();
        }
    }
    public void SetOccupationBattleMatching(eRoomMakeType eRoomMakeerType ,eMatchingType eMatchingLeaderType, eOccupationWarMode eOccupationMode)
    {
        m_MatchingRoomTyp = eRoomMakeerType;
        m_eMatchingReaderType = eMatchingLeaderType;
        m_eOccupationWarMode = eOccupationMode;


        // Modes outside these six leave m_characterInfoCount at its previous value, which is 0
        // right after Initialize.
        switch (m_eOccupationWarMode)
        {
            case eOccupationWarMode.TDM2S2:
            case eOccupationWarMode.TDM2S2_CHANGE:
                m_characterInfoCount = 2;
                break;
            case eOccupationWarMode.TDM3S2:
            case eOccupationWarMode.TDM3S2_CHANGE:
                m_characterInfoCount = 3;
                break;
            case eOccupationWarMode.TDM4S2:
            case eOccupationWarMode.TDM4S2_CHANGE:
                m_characterInfoCount = 4;
                break;
        }

        // The slot count is set before closing slots. For TDM3S2 the count is 3, so slots at index
        // 3 and later are closed.
        SetCharacterInfoOpenState();
        SetOccupationModeTitle();
    }

    //쌍팟방을 만들시 가입한 사용자에 따른 플레이어 슬릇 수정
    public void SetSubUserTeamType(int nType)
    {
        // Maps 2, 3 or 4 joined users to the matching non-CHANGE mode and mirrors it into the data
        // manager. Any other value keeps the current mode. Slot count and open slots are not
        // changed.
        switch(nType)
        {
            case 2:
                m_eOccupationWarMode = eOccupationWarMode.TDM2S2;
                EodDataManager.Get.m_eOccupationWarMode = m_eOccupationWarMode;
                break;
            case 3:
                m_eOccupationWarMode = eOccupationWarMode.TDM3S2;
                EodDataManager.Get.m_eOccupationWarMode = m_eOccupationWarMode;
                break;
            case 4:
                m_eOccupationWarMode = eOccupationWarMode.TDM4S2;
                EodDataManager.Get.m_eOccupationWarMode = m_eOccupationWarMode;
                break;
        }

        SetOccupationModeTitle();
    }

    /// <summary>
    /// Only closes slots at or beyond the count. Slots below it are left as they are and are not
    /// reopened here.
    /// </summary>
    public void SetCharacterInfoOpenState()
    {
        int nIndex = 0;
        foreach (EodUIOccupationCharacterInfo characterInfo in m_listOccupationCharacterInfo)
        {
            if (nIndex >= m_characterInfoCount)
            {
                characterInfo.SetCharacterInfoClose();
            }
            nIndex++;
        }
    }

    //공성전 : 초대 받은 사용자가 초대창 팝업 띄우기
    public void SetOtherUserInvatePopup()
    {
        // The popup state is pushed before the popup is shown and generated, and then the popup is
        // filled.
        EodStateManager.Get.InState(eStatePosition.OccupationPartyInvitePopup);

        EodUIManager.Get.SetVisible("OccupationPartyInvitePopup", true);
        EodUIOccupationPartyInvitePopup pOccupationPartyInvitePopup =
            EodUIManager.Get.GenerateUIUnit("OccupationPartyInvitePopup", null) as EodUIOccupationPartyInvitePopup;
        if (pOccupationPartyInvitePopup != null)
        {
            pOccupationPartyInvitePopup.SetOccupationPartyInvitePopup();
        }
    }

    //공성전 : 리더는 파티 초대를 선택했다.
    public void SetOccupationInvitPartyUser(List<string> strNickNameList)
    {
        // After the assignment the field refers to the caller's list, so a later Clear in this
        // class also empties the caller's list.
        m_listSelectUserNickName.Clear();
        m_listSelectUserNickName = strNickNameList;

        foreach (string strNickName in m_listSelectUserNickName)
        {
            // One occupation invite per selected nickname, sent through the chat server with this
            // player as sender.
            EodChatServerManager.Get.SetOccupationInvite(EodOccupationManager.Get.MyName, strNickName);
        }
        EodStateManager.Get.OutState();
    }

    public void SetOccupationInvitChannelAllUser()
    {
        // Selects the invite kind by whether a UI registered as "OccupationBattleMatching" exists.
        // If it does, an occupation invite is sent with an empty nickname; otherwise a party
        // invite is sent. The state is popped in both cases.
        m_listSelectUserNickName.Clear();

        //초대받는 사람이 누구인지(공성전숍으로 초대하는지 일반 로비로 초대하는지)
        EodUIOccupationBattleMatching pOccupationMatching = EodUIManager.Get.GetUIUnit("OccupationBattleMatching") as EodUIOccupationBattleMatching;
        if (pOccupationMatching != null)
        {
            EodChatServerManager.Get.SetOccupationInvite(EodOccupationManager.Get.MyName, string.Empty);
        }
        else
        {
            EodChatServerManager.Get.SetPartyInvite(EodOccupationManager.Get.MyName, string.Empty, 0);
        }
        EodStateManager.Get.OutState();
    }

    /// <summary>
    /// Only the leader gets the start button. Every slot is then told the leader's name so it can
    /// mark itself.
    /// </summary>
    public void SetLeaderInfo(bool bLeader, string strLeaderName)
    {
        if (bLeader)
        {
            ActiveGameStartButton(true);
        }
        else
        {
            ActiveGameStartButton(false);
        }

        foreach (EodUIOccupationCharacterInfo characterInfo in m_listOccupationCharacterInfo)
        {
            characterInfo.SetLeader(strLeaderName);
        }
    }
	
	/// <summary>
	/// Switches from searching to the entry countdown: it stops the search timer, shows the
	/// countdown panel, resets it to 6 s and then sends the stage-entry request.
	/// </summary>
	public void StartingInGame()
	{
        EodStateManager.Get.OutStateStop = true;

		ActiveGameStartCountdownMain(true);
		m_bInGameStartingPlay = true;
		ActiveMatchSearching(false);

        m_TimeCheckState = false;
		m_fInGameCountingTick = 6.0f;

        SendNetworkEnterStageOccupationWarEvent();
    }

    /// <summary>
    /// Shows the search panel and starts the search timer for a non-leader. Unlike
    /// OnClickGameStart, it does not reset the elapsed time or send a matching command.
    /// </summary>
    public void SubPlayerTimeCheckStateCounting()
    {
        ActiveMatchSearching(true);
        m_TimeCheckState = true;
	}

    public void SetOccupationModeTitle()
    {
        // Cleared first, so a mode outside the six cases leaves the title empty.
        m_labelMainTitle.text = string.Empty;

        switch (m_eOccupationWarMode)
        {
            case eOccupationWarMode.TDM2S2:
                m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eLocalText.eLocalText_2P);
                break;
            case eOccupationWarMode.TDM3S2:
                m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eLocalText.eLocalText_3P);
                break;
            case eOccupationWarMode.TDM4S2:
                m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eLocalText.eLocalText_4P);
                break;
            case eOccupationWarMode.TDM2S2_CHANGE:
                m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eLocalText.eLocalText_Change2P);
                break;
            case eOccupationWarMode.TDM3S2_CHANGE:
                m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eLocalText.eLocalText_Change3P);
                break;
            case eOccupationWarMode.TDM4S2_CHANGE:
                m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eLocalText.eLocalText_Change4P);
                break;
        }
    }

    public void OnClickBack() 
    {
        EodStateManager.Get.OutState();
    }

	public void OnClickClose() 
    {
        // Ignores presses made with more than one finger on the screen.
        if (Input.touchCount > 1) return;
        EodUIOccupationWarWindow pOccupationWarWindow =
            EodUIManager.Get.GenerateUIUnit("OccupationWarWindow", null) as EodUIOccupationWarWindow;
        if (pOccupationWarWindow != null)
        {
            pOccupationWarWindow.SetVisible(true);
        }

        // The wait time and failed-match analytics are logged before this UI is removed and the
        // team-leave request is sent.
        float diff = System.DateTime.Now.Subtract(matchingWaitTime).Seconds;
        AnalyticsManager.Instance.LogMatchFailedOccupation(diff);

        EodUIManager.Get.RemoveUI("OccupationBattleMatching");

        EodOccupationManager.Get.SetRqTeamLeave();
    }

    public void OnClickGameStart()		
    {
        if (Input.touchCount > 1) return;
        // Defaults to 2 players if the mode matches none of the cases below.
        int nCurModeCharCount = 2;
        int nMyTeamCount = EodOccupationManager.Get.GetMyTeamCount();
        switch (m_eOccupationWarMode)
        {
            case eOccupationWarMode.TDM2S2:
            case eOccupationWarMode.TDM2S2_CHANGE:
                nCurModeCharCount = 2;
                break;
            case eOccupationWarMode.TDM3S2:
            case eOccupationWarMode.TDM3S2_CHANGE:
                nCurModeCharCount = 3;
                break;
            case eOccupationWarMode.TDM4S2:
            case eOccupationWarMode.TDM4S2_CHANGE:
                nCurModeCharCount = 4;
                break;
        }
        // If the team has fewer members than the mode needs, the press does nothing. For TDM4S2
        // with 3 members, it returns.
        if ( nMyTeamCount < nCurModeCharCount)
        {
            return;
        }
		
		// Passes only once per search. It sets the elapsed time to "0:00", shows the search panel,
		// asks the occupation manager to start matching and hides the start button.
		if(m_checkGameStartState == true)
		{
			m_TimeCheckState = true;
			m_checkGameStartState = false;

            SetSearchingTime(0);
            ActiveMatchSearching(true);
            EodOccupationManager.Get.CmdOccupationMatchingStart();
            ActiveGameStartButton(false);
		}	
	}

    /// <summary>
    /// Sends test info for this player's entity key. It returns without sending if this player has
    /// no occupation user data.
    /// </summary>
    public void OnClickTest()
    {
        int nEntityKey = 0;
        COccupationUserData pUserData = EodOccupationManager.Get.GetOccupationUserData(EodOccupationManager.Get.MyName);
        if (pUserData != null)
        {
            nEntityKey = pUserData.m_nEntityKey;
        }
        else
        {
            return;
        }
        EodOccupationManager.Get.Send_TestInfo(EodOccupationManager.Get.MyName, nEntityKey);
    }

    //Occupation--------------------------
    private EnterStageOccupationWarEvent enterStageOccupationWarEvent = null;
    /// <summary>
    /// Shows a waiting UI, then attaches the transfer and completion callbacks before Transfer so
    /// both are in place when the request runs.
    /// </summary>
    public void SendNetworkEnterStageOccupationWarEvent()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        enterStageOccupationWarEvent = EodNetworkManager.Get.GetEventHandlerTest<EnterStageOccupationWarEvent>(eProtocolCode.EnterStageOccupationWar);
        enterStageOccupationWarEvent.OnTransfer = OnTransferEnterStageOccupation;
        enterStageOccupationWarEvent.OnComplete = OnCompleteEnterStageOccupation;
        enterStageOccupationWarEvent.Transfer();
    }
    /// <summary>
    /// Fills the request. The authentication number comes from the saved auto-login account if one
    /// loads, and UInt64.Parse throws on non-numeric text. The character id and stageMode come from
    /// the selected character. The mode is also mirrored into the data manager.
    /// </summary>
    private void OnTransferEnterStageOccupation(PelveBex.EvilOfDarkness.Protocol.Game.EnterStageOccupationWar.Request request)
    {
        CAutoLoginAccount autoLogInAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLogInAccount) == true)
        {
            request.authenticationNumber = System.UInt64.Parse(autoLogInAccount.strAutoLoginNumber);
        }
        else
        {
        }

        CharacterInfo pMyCharaterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (pMyCharaterInfo != null)
        {
            request.characterId = pMyCharaterInfo.CharacterID;
            request.stageMode = (sbyte)m_eOccupationWarMode;
            EodDataManager.Get.m_eOccupationWarMode = m_eOccupationWarMode;
        }
        else
        {
        }
    }
    /// <summary>
    /// On success, the entry cost for the current mode's stage row is subtracted from gold. An
    /// entryCostAmount of 100 becomes AddWorthesItemCount(Gold, -100). The waiting UI is removed
    /// both at entry and at exit.
    /// </summary>
    private void OnCompleteEnterStageOccupation(int result, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageOccupationWar.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.SUCCEED:
                if (response != null)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("response.admission : " + response.admission.ToString());
                    sb.AppendLine("response.seasonDefeatCount : " + response.seasonDefeatCount.ToString());
                    sb.AppendLine("response.seasonWinCount : " + response.seasonWinCount.ToString());

                    OccupationStage pInfo = EodGameDatascriptManager.Get.OccupationtStageTable.GetDataOccupationType((int)EodDataManager.Get.m_eOccupationWarMode);
                    CharacterInfo pMyCharaterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    int nUpdateCost = -1;
                    if (pMyCharaterInfo != null && pInfo != null)
                    {
                        nUpdateCost = (-1) * pInfo.entryCostAmount;
                        pMyCharaterInfo.AddWorthesItemCount(eEquipType.Gold, nUpdateCost);
                    }
                    else
                    { }
                }
                else
                {
                }
                break;

            default:
                // On failure the countdown is cancelled and its panel hidden, and OutStateStop is
                // cleared. The search timer is not restarted.
                m_bInGameStartingPlay = false;
                m_fInGameCountingTick = 6.0f;
                ActiveGameStartCountdownMain(false);
                EodStateManager.Get.OutStateStop = false;
                if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
                {

                }
                else
                {
                }
                break;
        }
        EodUIManager.Get.RemoveWaitingUI();
    }

}
