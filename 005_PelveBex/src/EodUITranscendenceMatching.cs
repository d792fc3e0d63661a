/*
 * Drives the transcendence dungeon matching window. It sets up the two party slots, sends invites,
 * runs a start countdown and then asks the server to enter the stage. SetVisible(true) runs
 * Initialize, and SetEodUITranscendenceMatching then applies the leader, normal or auto setup and
 * fills the title. CreateMainPlayer and CreatePartyUserPlayer put arriving members into slot 0 and
 * slot 1. Once the countdown object is shown, Update ticks each second and at zero calls
 * StartStageRequest, which reads the entry cost and sends EnterStageTranscendence. The reply
 * either charges the costs and loads the stage, or shows an error. m_UsePartyDiconnect links the
 * start path to OnDestroy: once a start is sent, destroying the window no longer ends matching.
 */
using System;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnterStageTranscendence;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.TableEnum;
using static PelveBex.EvilOfDarkness.Define.Item;
using PelveBex.EvilOfDarkness.Data;

public sealed class EodUITranscendenceMatching : EodUIBase
{
    /// <summary>
    /// Slot filled by CreateMainPlayer with instance ID 0.
    /// </summary>
    public  EodUITranscendencePartyCharacterInfo   m_partyPlayerInfo;
    /// <summary>
    /// Slot filled by CreatePartyUserPlayer with instance ID 1; it also holds the invite button,
    /// the invite countdown and the leave button that the countdown hides.
    /// </summary>
    public  EodUITranscendencePartyCharacterInfo   m_partyUserInfo;

    public  UnityEngine.GameObject m_matChingWaiting; // 매칭 대기 텍스트

    public  UnityEngine.GameObject m_btnAutoMatching;
    public  UnityEngine.GameObject m_btnGameStart;

    public  UnityEngine.GameObject m_CountDownObjec;

    public  UILabel m_labelTranscendenceTitle;      // 초월한 어둠의 파편 던전 이름
    public  UILabel m_labelCountDownNumber;         // 카운트 다운 숫자
    public  UILabel m_labelCountDownDesc;           // 카운트 다운 설명
    public  UILabel m_labelBtnAutoMatching;
    public  UILabel m_labelBtnGameStart;
    public  UILabel m_labelMatchingWaiting;

    public  bool m_checkMatchingStart;      // 매칭 시작

    public  bool    m_checkCountDownStart;
    /// <summary>
    /// Seconds gathered since the last tick; Update takes 1.0 off each time it reaches 1 and keeps
    /// the remainder, so ticks stay one second apart on average.
    /// </summary>
    public  float   m_countDownNumber;      // 카운트 다운 진행값
    /// <summary>
    /// Next number the countdown will show; GetStartingCount exposes it so a party slot can refuse
    /// kicks near the end.
    /// </summary>
    public  int     m_maxCountDownNumber;   // 카운트 다운 최대값

    public  eMatchingType	m_nowMatchingType = eMatchingType.eNone;  // 매칭 타입   
    /// <summary>
    /// Nicknames last invited; SetTranscendenceInvitPartyUser replaces it with the caller's list.
    /// </summary>
    public  List<string>    m_listSelectUserNickName = new List<string>() ;  // 파티요청한 유저의 닉넴

    /// <summary>
    /// General type code of the selected grade; sent as request.stageCode and used to price the
    /// auto-skill gold on success.
    /// </summary>
    public  int m_GeneralTypeCode;           // 스테이지 일반 타입
    /// <summary>
    /// Entry cost read in StartStageRequest and subtracted from the held count when the reply
    /// succeeds.
    /// </summary>
    public  int m_EntranceRiftSontCount;   // 스테이지 입장료
    public UIPlaySound m_SoundConsumeRiftstone;

    /// <summary>
    /// True until StartStageRequest runs; while true, destroying this screen ends matching, so
    /// leaving the window before the stage starts also drops the party.
    /// </summary>
    private bool m_UsePartyDiconnect = true;
    /// <summary>
    /// Set by Initialize; OnClickClose logs the whole seconds elapsed since then.
    /// </summary>
    private DateTime matchingWaitTime;

    #region Unity Method

    private void Awake()
    {
        // Reset for each instance so OnDestroy ends matching unless a stage start has been sent.
        m_UsePartyDiconnect = true;
    }

    private void Start()
    {
    }

    private void OnDestroy()
    {
        // False only after StartStageRequest, so a window destroyed after a start was sent does
        // not call EndMatching.
        if (m_UsePartyDiconnect == true)
        {
            EodPartyClientManager.Get.EndMatching();
        }
    }

    public int GetStartingCount()
    {
        // OnClicOutParty in the party slot refuses a kick once this is 1 or less.
        return m_maxCountDownNumber;
    }

    private void Update()
    {
        if (m_checkCountDownStart == true)
        {
            // Starting from 5 after ActiveCountDownObject(true), each full second shows the
            // current number and then decrements: 5, 4, 3, 2, 1, and the tick that shows 0 starts
            // the stage, about six seconds in all.
            m_countDownNumber += UnityEngine.Time.deltaTime;	
			
		    if( m_countDownNumber >= 1.0f )
		    {
				m_countDownNumber = m_countDownNumber - 1.0f;

                SetCountDownLabel(m_maxCountDownNumber);

                // 매칭 카운트다운
                if (m_maxCountDownNumber == 0)
                {
                    // At zero the countdown stops, party flags are cleared and the stage request
                    // goes out; the decrement below still runs after this branch, so
                    // GetStartingCount then returns 4.
                    m_checkCountDownStart = false;
                    m_countDownNumber = 0.0f;
                    m_maxCountDownNumber = 5;

                    ActiveCountDownObject(false);
                    EodPartyClientManager.Get.InGameUserLoaded       = false;
                    EodPartyClientManager.Get.OtherUserNotInGameLeave = false;
                    EodPartyClientManager.Get.InGameReady            = false;

                    EodStateManager.Get.OutStateStop = false;
                    EodPartyClientManager.Get.NetReJoinState = ENetReJoinState.eFirst_Join;
                    StartStageRequest();
                }
                else if (m_maxCountDownNumber == 1)
                {
                    // On the tick that shows 1, slot 1's leave button is hidden and OutStateStop
                    // is set; the zero branch clears OutStateStop again.
                    m_partyUserInfo.ActiveBtnOutParty(false);

                    // 나가기 요청 정지
                    EodStateManager.Get.OutStateStop = true;
                }

                m_maxCountDownNumber--;
         	}
        }
    }

    #endregion
    #region Unity Callback Method

    /// <summary>
    /// 초기화
    /// </summary>
    public void Initialize()
    {
        // Runs each time the window is shown; the lobby UI and map light it turns off are restored
        // by OnClickClose when matching is abandoned.
        InitializeText();

         m_checkMatchingStart = false;
        m_checkCountDownStart = false;

        m_countDownNumber       = 0.0f;
        m_maxCountDownNumber    = 5;

        ActivePartyPlayerInfo(true);
        ActivePartyUserInfo(true);

        ActiveMatChingWaiting(false);

        ActiveCountDownObject(false);

        ActiveBtnAutoMatching(false);
        ActiveBtnGameStart(false);

        SetLobbyUIState(false);
        SetCharMiniInfoUIState(false);

        matchingWaitTime = DateTime.Now;

        EodSceneManager.Get.CurrentScene.GetMap().ActiveMapLight(false);
    }


    /// <summary>
    /// Text 초기화
    /// </summary>
    private void InitializeText()
    {
        // Labels are blanked first, then the two button labels and the waiting label are filled
        // for the current language; the title and countdown labels stay empty until
        // SetTranscendenceStageGrade and SetCountDownLabel fill them.
        m_labelTranscendenceTitle.text  = string.Empty;

        m_labelCountDownNumber.text     = string.Empty;
        m_labelCountDownDesc.text       = string.Empty;

        m_labelBtnGameStart.text        =  string.Empty;
        m_labelBtnAutoMatching.text     =  string.Empty;
        m_labelMatchingWaiting.text     =  string.Empty;
            
        m_labelBtnGameStart.text        = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21284); // 게임 시작
        m_labelBtnAutoMatching.text     = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21285); // 자동 매칭
        m_labelMatchingWaiting.text     = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21301); // 매칭 대기
    }

    /// <summary>
    /// 매칭 대기 텍스트 상태 설정
    /// </summary>
    /// <param name="bCheck"></param>
    public void ActiveMatChingWaiting(bool bCheck)
    {
        NGUITools.SetActive(this.m_matChingWaiting, bCheck);
    }

    /// <summary>
    /// 파티장 상태 설정
    /// </summary>
    /// <param name="bCheck"></param>
    public void ActivePartyPlayerInfo(bool bCheck)
    {
        NGUITools.SetActive(m_partyPlayerInfo.gameObject, bCheck);
    }

    /// <summary>
    /// 파티유저 상태 설정
    /// </summary>
    /// <param name="bCheck"></param>
    public void ActivePartyUserInfo(bool bCheck)
    {
        NGUITools.SetActive(m_partyUserInfo.gameObject, bCheck);
    }

    /// <summary>
    /// 카운트 오브젝트 상태 설정
    /// </summary>
    /// <param name="bCheck"></param>
    public void ActiveCountDownObject(bool bCheck)
    {
        NGUITools.SetActive(this.m_CountDownObjec, bCheck);

        // Showing the countdown restarts it at 5 and turns on Update's ticking; hiding it only
        // stops the ticking and leaves the count where it was.
        if (bCheck == true)     InitCountDownInfo();
        else                    m_checkCountDownStart = false;
    }

    /// <summary>
    /// 게임 시작 버튼 상태 설정
    /// </summary>
    /// <param name="bCheck"></param>
    public void ActiveBtnGameStart(bool bCheck)
    {
        NGUITools.SetActive(this.m_btnGameStart, bCheck);
    }

    /// <summary>
    /// 자동 매칭 버튼 상태 설정
    /// </summary>
    /// <param name="bCheck"></param>
    public void ActiveBtnAutoMatching(bool bCheck)
    {
        NGUITools.SetActive(this.m_btnAutoMatching, bCheck);
    }

    /// <summary>
    /// 매칭 윈도우 상태 설정
    /// </summary>
    /// <param name="visible"></param>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        // Initialize runs only on show, so hiding keeps the current labels and counts.
        if( visible == true )	Initialize();
    }


    /// <summary>
    /// 로비 UI 상태 설정
    /// </summary>
    /// <param name="visible"></param>
    private void SetLobbyUIState(bool visible)
    {
        EodUILobby    LobbyUI  = EodUIManager.Get.GenerateUIUnit("Lobby")               as EodUILobby;        
        // Scene UI is hidden in both cases; only the lobby buttons follow the argument.
        if( LobbyUI != null )   LobbyUI.SetVisibleSceneUI(false);
        if( LobbyUI != null )   LobbyUI.SetVisibleLobbyButtonUI(visible);
    }

    private void SetCharMiniInfoUIState(bool visible)
    {
        EodUICharMiniInfo charMiniInfo = EodUIManager.Get.GenerateUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
        if (charMiniInfo != null) charMiniInfo.SetVisibleSceneUI(visible);
    }

    #endregion
    #region Matching Method.

    /// <summary>
    /// 초기 선택된 유저 타입에 따라 UI 상태 설정
    /// </summary>
    /// <param name="eType"></param>
    public void SetEodUITranscendenceMatching(eMatchingType eType)
    {
        // The type must be stored before SetMatchingTypeState, which switches on it.
        m_nowMatchingType = eType;

        SetMatchingTypeState();
        SetTranscendenceStageGrade();
    }

    /// <summary>
    /// 선택된 초월한 파편 던전에 등급 설정.
    /// </summary>
    public void SetTranscendenceStageGrade()
    {
        // Looked up by the last selected grade; when nothing matches, the title and
        // m_GeneralTypeCode keep their earlier values.
        TranscendentStage       stageTrandData      = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel( EodDataManager.Get.m_LastSelectTranscendenceStage );

        if (stageTrandData != null)
        {
            // 제목 이름 설정
            m_GeneralTypeCode = stageTrandData.generalTypeCode;
            string      strTitle           = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(stageTrandData.nameTextKey);

            // Text 21282 is a format string that gets the stage name as {0}.
            m_labelTranscendenceTitle.text  = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21282), strTitle);
        }
    }

    /// <summary>
    /// eMatchingType 에 따라 UI 상태 변경.
    /// </summary>
    public void SetMatchingTypeState()
    {
        ActiveBtnAutoMatching(false);
        ActiveBtnGameStart(false);

        // Both slots are reset to eNone first, which reruns their Initialize and hides leader
        // titles and invite buttons; roles come back later through SetPartyMaster when members are
        // created.
        m_partyPlayerInfo.SetEodUITranscendencePartyCharacterInfo(eMatchingType.eNone);
        m_partyUserInfo.SetEodUITranscendencePartyCharacterInfo(eMatchingType.eNone);

        // Each case needs the selected character and ends matching when it is missing; a type with
        // no case, such as eNone, keeps only the resets above.
        switch( m_nowMatchingType )
        {
            case eMatchingType.eLeader:  // 리더만 초대모드
                ActiveBtnAutoMatching(false);
                ActiveBtnGameStart(false);

                ActiveMatChingWaiting(false);

                CharacterInfo   leaderCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                if (leaderCharacterInfo != null)    EodPartyClientManager.Get.SetPlayerInfo(leaderCharacterInfo.Name, EodPartyClientManager.EPartyRoomInfoMode.eCreateMode);
                else                                EodPartyClientManager.Get.EndMatching();
                break;

            case eMatchingType.eNormal:  // 일반 매칭 모드
                ActiveBtnAutoMatching(false);
                ActiveBtnGameStart(false);

                ActiveMatChingWaiting(false);

                PelveBex.EvilOfDarkness.Data.CharacterInfo normalCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                // Normal mode only sets the network game mode; unlike the leader and auto cases,
                // it does not register the player name with the party manager.
                if (normalCharacterInfo != null)    EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eMulty_Transcendence; 
                else                                EodPartyClientManager.Get.EndMatching();

                break;

            case eMatchingType.eAuto:    // 자동 매칭 모드
                ActiveBtnAutoMatching(false);
                ActiveBtnGameStart(false);

                // Only auto mode shows the waiting text; the two Create methods hide it once the
                // party counts two members.
                ActiveMatChingWaiting(true);

                PelveBex.EvilOfDarkness.Data.CharacterInfo autoCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                if (autoCharacterInfo != null) EodPartyClientManager.Get.SetPlayerInfo(autoCharacterInfo.Name, EodPartyClientManager.EPartyRoomInfoMode.eAutoMode);
                else EodPartyClientManager.Get.EndMatching();

                break;
        }      
    }

    /// <summary>
    /// 게스트 초대 팝업.
    /// </summary>
    public void SetShowSubPlayerInviteButton()
    {
        m_partyUserInfo.ActiveBtnInvateUser(true);
    }

    /// <summary>
    /// 매칭 카운트 다운 초기화.
    /// </summary>
    private void InitCountDownInfo()
    {
        // Arms Update's countdown at 5; called only from ActiveCountDownObject(true).
        m_checkCountDownStart = true;
        m_maxCountDownNumber = 5;
    }

    /// <summary>
    /// 매칭 카운트 숫자 설정.
    /// </summary>
    /// <param name="nCountDown"></param>
    public void SetCountDownLabel(int nCountDown)
    {
        // Called with the number before Update decrements it, so the label reads 5 down to 0.
        m_labelCountDownNumber.text = nCountDown.ToString();   
        m_labelCountDownDesc.text   = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21283); // 매칭 중...
    }

    #endregion
    #region Invit Method.

    /// <summary>
    /// 초대 팝업.
    /// </summary>
    public void SetOtherUserInvatePopup()
    {
        // Enters the popup state before showing the popup; both invite senders call OutState after
        // sending.
        EodStateManager.Get.InState(eStatePosition.TranscendencePartyInvitePopup);
        EodUIManager.Get.SetVisible("TranscendencePartyInvitePopup", true);

        EodUITranscendencePartyInvitePopup uiTranscendencePartyInvitePopup = EodUIManager.Get.GenerateUIUnit("TranscendencePartyInvitePopup") as EodUITranscendencePartyInvitePopup;
        if (uiTranscendencePartyInvitePopup != null) uiTranscendencePartyInvitePopup.SetTranscendencePartyInvitePopup();
    }

    /// <summary>
    /// 초대된 유저 정보 설정.
    /// </summary>
    /// <param name="strNickNameList"></param>
    /// <param name="nGroup"></param>
    public void SetTranscendenceInvitPartyUser(List<string> strNickNameList, int nGroup)
    {
        // Starts slot 1's 60-second invite countdown before any invite goes out.
        m_partyUserInfo.SetMatchingInvitingState();

        m_listSelectUserNickName.Clear();
        // The caller's list reference is stored, not copied, so later changes by the caller show
        // up here.
        m_listSelectUserNickName = strNickNameList;

        foreach (string nickName in m_listSelectUserNickName)
        {
            // One invite per nickname, each sent under the party master's name with the same
            // group.
            EodChatServerManager.Get.SetPartyInvite(EodPartyClientManager.Get.PartyMastName, nickName, nGroup);
        }

        EodStateManager.Get.OutState();
    }

    /// <summary>
    /// 친구와 같이하기
    /// </summary>
    public void SetTranscendenceInvitChannelAllUser()
    {
        m_partyUserInfo.SetMatchingInvitingState();

        m_listSelectUserNickName.Clear();
        // A single invite call with string.Empty and default(int) as nickname and group, instead
        // of one call per name.
        EodChatServerManager.Get.SetPartyInvite(EodPartyClientManager.Get.PartyMastName, string.Empty, default(int));
        EodStateManager.Get.OutState();
    }

    /// <summary>
    /// 리더(자신) 파티 정보.
    /// </summary>
    /// <param name="pPartyUserData"></param>
    /// <param name="bPartyMaster"></param>
    public void CreateMainPlayer(CharacterMatchingData pPartyUserData, bool bPartyMaster)        
    {
        // The role is set before CreateUIPlayer because SetPartyMaster reruns the slot's
        // Initialize, which would blank the name and level labels that CreateUIPlayer fills.
        SetPartyMaster(m_partyPlayerInfo, bPartyMaster);

        // Instance ID 0 never gets the leave button; CreateUIPlayer shows it only for a nonzero ID
        // whose data is not the master.
        m_partyPlayerInfo.CreateUIPlayer(pPartyUserData, 0);

        // The waiting text hides once the party manager counts two or more members.
        if (EodPartyClientManager.Get.GetPartyUserCount() >= 2)
        {
            ActiveMatChingWaiting(false);            
        }
    }

    /// <summary>
    /// 리더를 제외한 파티원 초기화.
    /// </summary>
    /// <param name="pPartyUserData"></param>
    /// <param name="bPartyMaster"></param>
    public void CreatePartyUserPlayer(CharacterMatchingData pPartyUserData, bool bPartyMaster)
    {
        // Same order as CreateMainPlayer, with instance ID 1, so a non-master member gets the
        // leave button.
        SetPartyMaster(m_partyUserInfo, bPartyMaster);

        m_partyUserInfo.CreateUIPlayer(pPartyUserData, 1);

        if (EodPartyClientManager.Get.GetPartyUserCount() >= 2)
        {
            ActiveMatChingWaiting(false);
        }
    }

    /// <summary>
    /// 파티장 여부에 따라 매칭 타입 설정.
    /// </summary>
    /// <param name="pData"></param>
    /// <param name="bPartyMaster"></param>
    private void SetPartyMaster(EodUITranscendencePartyCharacterInfo pData, bool bPartyMaster)
    {
        eMatchingType matchingType = eMatchingType.eNone;
        // The master gets eLeader, which shows the leader title and invite button; anyone else
        // gets eNone, which hides both. CreateUIPlayer later hides the invite button again when
        // character info is found.
        if (bPartyMaster == true)   matchingType = eMatchingType.eLeader;

        pData.SetEodUITranscendencePartyCharacterInfo(matchingType);
    }

    /// <summary>
    /// 이탈된 유저 데이터를 지운다.
    /// </summary>
    /// <param name="strUserName"></param>
    /// <param name="strNewPartyMaster"></param>
    public void LeavePlayer(string strUserName, string strNewPartyMaster)
    {
        // 파티리스트에서 삭제
        CharacterMatchingData userData = EodPartyClientManager.Get.GetPartyUserData(strUserName);
        // An unknown name changes neither the party list nor the UI.
        if (userData == null) return;
        EodPartyClientManager.Get.RemovePartyUserData(userData);

        // UI 정보 삭제
        m_partyPlayerInfo.LeavePartyUser(strUserName, strNewPartyMaster);
        // Both slots are told; each acts only when its own entity's name matches the leaver or the
        // new master.
        m_partyUserInfo.LeavePartyUser(strUserName, strNewPartyMaster);

        // 새로운 파티장에 파티장이라는 정보 추가.
        CharacterMatchingData newPartyMasterData = EodPartyClientManager.Get.GetPartyUserData(strNewPartyMaster);
        // When the new master is not in the party list, the method stops here and skips the
        // countdown stop and the notice.
        if (newPartyMasterData == null) return;

        newPartyMasterData.m_bPartyMaster = true;

        // Hiding the countdown stops any start that was counting down with the departed member.
        ActiveCountDownObject(false);

        // Notify
        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(367), null, null, null);
    }

    #endregion
    #region Transcendence Stage Method.

    /// <summary>
    /// 파티스테이지 시작
    /// </summary>
    public void PartyStartStage()
    {
        // Ignored while more than one finger touches the screen, as in the other click handlers.
        if (UnityEngine.Input.touchCount > 1) return;

        StartStageRequest();
    }

    /// <summary>
    /// Sends the stage request; the countdown calls this directly.
    /// </summary>
    private void StartStageRequest()
    {

        // Cleared before anything else, so from here on OnDestroy does not call EndMatching.
        m_UsePartyDiconnect = false;

        //Lobby Constant 초월한 어둠에 입장료를 받는다.
        TranscendentStage stageTrandData = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(EodDataManager.Get.m_LastSelectTranscendenceStage);
        // The cost stays 0 when the grade has no stage data.
        m_EntranceRiftSontCount = 0;
        if (stageTrandData != null)
        {
            m_EntranceRiftSontCount = stageTrandData.entryCostAmount;
            m_GeneralTypeCode = stageTrandData.generalTypeCode;
        }

        OnMessageStartStage();
    }

    /// <summary>
    /// StartStageMsg
    /// </summary>
    private void OnMessageStartStage()
    {
        TranscendentStage stageTrandData = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(EodDataManager.Get.m_LastSelectTranscendenceStage);
        // With no stage data for the grade, no request is sent.
        if (stageTrandData != null)
        {
            // Stored before the request; a successful reply replaces it with the selected grade.
            EodDataManager.Get.CurrentSelectedStageCode = stageTrandData.stageNumberInAct;
            
            SendNetworkEnterStageTranscendent();
        }
    }

    /// <summary>
    /// Held in a field so the handler and its two callbacks stay referenced by this window until
    /// the reply.
    /// </summary>
    private EnterStageTranscendenceEvent enterStageTranscendenceEvent;

    /// <summary>
    /// 네트워크 전송 UID 받아옴.
    /// </summary>
    private void SendNetworkEnterStageTranscendent()
    {
        // The waiting UI stays up until OnCompleteEnterStageTranscendenceParty removes it,
        // whatever the outcome.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        enterStageTranscendenceEvent = EodNetworkManager.Get.GetEventHandlerTest <EnterStageTranscendenceEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.EnterStageTranscendence);
        // Both callbacks are set before Transfer(): OnTransfer fills the request, and OnComplete
        // receives the result code and response.
        enterStageTranscendenceEvent.OnTransfer = new NetworkEvent<Request, Response>.CallbackTransfer(OnTransferEnterStageTranscendenceParty);
        enterStageTranscendenceEvent.OnComplete = new NetworkEvent<Request, Response>.CallbackComplete(OnCompleteEnterStageTranscendenceParty);
        enterStageTranscendenceEvent.Transfer();
    }

    /// <summary>
    /// 네트워크 전송
    /// </summary>
    /// <param name="request"></param>
    private void OnTransferEnterStageTranscendenceParty(PelveBex.EvilOfDarkness.Protocol.Game.EnterStageTranscendence.Request request)
    {
        CAutoLoginAccount AutoLoginAccount = new CAutoLoginAccount();
        // If the stored auto-login account cannot be loaded, or no character is selected, the
        // request fields are left unset.
        if (false == EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, AutoLoginAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.eClassNone)) return;

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo == null) return;

        // UInt64.Parse throws FormatException or OverflowException when the stored number is not a
        // valid unsigned 64-bit value.
        request.authenticationNumber    = UInt64.Parse(AutoLoginAccount.strAutoLoginNumber);
        request.characterId             = characterInfo.CharacterID;
        // m_GeneralTypeCode was refreshed in StartStageRequest just before sending.
        request.stageCode               = m_GeneralTypeCode;
        request.autoUsingSequalceSkill  = EodDataManager.Get.GetAutoConnectionSkillState(eInGameMode.eInGameMode_Transcendence);
        request.partyPlayMode           = 2;
        request.stageAuthNumber         = 0;
    }

    /// <summary>
    /// 네트워크 결과 수신
    /// </summary>
    /// <param name="result"></param>
    /// <param name="response"></param>
    private void OnCompleteEnterStageTranscendenceParty(int result, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageTranscendence.Response response)
    {
        // Removed first, on success and on failure alike.
        EodUIManager.Get.RemoveWaitingUI();

        // A non-null response is treated as success; otherwise only the result code is used.
        if (response != null)
        {
            EodSpeechBubbleManager.Get.RemoveAllSpeechBubble();
            
            // 캐릭터 정보
            CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (charInfo != null)
            {
                // 왜곡의 한조각 소모
                ItemInfo currencyItem = null;
                currencyItem = charInfo.GetWorthesType(eEquipType.rift);
                // Subtracts the entry cost read in StartStageRequest; for a cost of 3 and 10 held, 7
                // are left.
                if (currencyItem != null)   currencyItem.Count -= this.m_EntranceRiftSontCount;
            }

            // This and later lines use charInfo only when it was found above.
            if (charInfo != null) charInfo.StageTranscendenceInfoData.lastPlayedStageGradeTranscendence = EodDataManager.Get.m_LastSelectTranscendenceStage;
            // Replaces the stage number set in OnMessageStartStage with the selected grade before
            // the scene loads.
            EodDataManager.Get.CurrentSelectedStageCode = EodDataManager.Get.m_LastSelectTranscendenceStage;

            // 자동 골드 소모
            if(charInfo != null && EodDataManager.Get.GetAutoConnectionSkillState(eInGameMode.eInGameMode_Transcendence))
            {
                // The gold price depends on mode and general type code and is added as a negative
                // count; a price of 500 lowers gold by 500.
                charInfo.AddWorthesItemCount(eEquipType.gold, -EodDataManager.Get.GetStageAutoConnectingSkillGold(eInGameMode.eInGameMode_Transcendence, m_GeneralTypeCode), false);
            }

            if (charInfo != null) EodPartyClientManager.Get.SaveRegTrascendencePartyPlayData(charInfo.Name);

            // The scene load comes before OnClose; m_UsePartyDiconnect is already false, so
            // destroying this window afterwards does not end matching.
            EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.eTYPE_STAGE, eInGameMode.eInGameMode_Transcendence);

            OnClose();
        }
        else
        {
            switch( result )
            {
                // Both known failure codes and any other code go on to the message below, which
                // shows the code.
                case (int) PelveBex.EvilOfDarkness.Protocol.Common.Define.eResultCode.RESULT_ERROR_CANT_ENTER_DIFFICULTY_TRANSCENDENCE:
                    // 그레이드 지원이 않됩니다. Failed to preferment to the grade.
                    break;
                case (int) PelveBex.EvilOfDarkness.Protocol.Common.Define.eResultCode.RESULT_ERROR_LIMITED_DIFF_LEVEL_TRANSCENDENCE:
                    // 속해 있는 파티 원들의 난이도치가 너무 차이납니다. They are party members difficulty than too.
                    break;
                default:
                    break;
            }

            // For result 12 the message is the text for key 271 followed by " result : 12".
            string message = string.Format("{0} result : {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271), result);
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message, null, null, null);
        }
    }

    #endregion

    /// <summary>
    /// 뒤로가기 버튼 처리.
    /// </summary>
    public void OnClickBack()
    {
        // Back only leaves the current state; unlike OnClickClose, it neither ends matching nor
        // removes the window.
        EodStateManager.Get.OutState();
    }

    /// <summary>
    /// 닫기 버튼 처리.
    /// </summary>
    public void OnClose()
    {
        // Used after a successful entry: it marks the lobby as the scene UI state and hides the
        // window without ending matching.
        EodSceneManager.Get.eNowSceneUIState = eNowSceneUIState.eNowSceneUIState_Lobby;
        SetVisible(false);
    }

    /// <summary>
    /// 닫기 버튼 처리.
    /// </summary>
    public void OnClickClose()
    {
        if (UnityEngine.Input.touchCount > 1)     return;

        // Matching ends before the window is removed.
        EodPartyClientManager.Get.EndMatching();

        // When the current state is the dungeon window, that window and the lobby buttons are
        // shown again; otherwise only the map light that Initialize turned off is restored.
        if (EodStateManager.Get.GetNowState() == eStatePosition.TranscendentStageWindow)   
        {
            EodUIManager.Get.SetVisible("TranscendentDungeon", true);
            SetLobbyUIState(true);
        }
        else
        {
            EodSceneManager.Get.CurrentScene.GetMap().ActiveMapLight(true);
        }

        // Whole seconds since Initialize; the cast truncates, so 90.8 seconds logs 90.
        var passedSecond = (int)DateTime.Now.Subtract(matchingWaitTime).TotalSeconds;
        AnalyticsManager.Instance.LogMatchFailedTrancendence(passedSecond);

        EodUIManager.Get.RemoveUI("TranscendenceMatching");
    }

    /// <summary>
    /// 게임 시작 버튼 처리.
    /// </summary>
    public void OnClickGameStart()
    {
        if (UnityEngine.Input.touchCount > 1)     return;
    }

    /// <summary>
    /// 자동 매칭 버튼 처리.
    /// </summary>
    public void OnClickAutoMatching()
    {
        if (UnityEngine.Input.touchCount > 1)     return;
    }
}
