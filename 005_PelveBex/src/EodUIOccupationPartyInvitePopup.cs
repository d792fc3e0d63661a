/*
 * Builds the party-invite list for an occupation match: a friend tab, a guild tab, or a nickname
 * search each fetches players from the game server and shows them as invite slots. Each request
 * goes through a network event handler. Its OnTransfer callback fills in the stored auto-login
 * number and the selected character, and its OnComplete callback copies every returned player
 * except the local one into m_listMatchingUserInfo. CreateMatchingUserListSlot then turns that
 * list into slots sorted by guardian level, and the handler clears the list again. Update copies
 * the search input while it is focused and, every 10 seconds, asks the chat server for the lobby
 * state of every listed player. SetUserLobbyState and SetChannelUserSateInfo push those answers
 * back into the matching slots.
 */
using System;
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Data;
using Newtonsoft.Json;
using Input = UnityEngine.Input;

public sealed class EodUIOccupationPartyInvitePopup : EodUIBase
{
    // Protocol results this popup tells apart: 0 is success, 5009 a missing player.
    enum eResult
    {
        OK = 0,
        PRESENTCE_NOT_FOUND_PRESENT = 5009,
    }

    /// <summary>
    /// Records which tab last requested the list; it stays eNone until a tab is switched on, and
    /// Initialize does not reset it.
    /// </summary>
    public enum eInviteUserType
    {
        eNone = -1,      // 없음
        eFriend,         // 친구
        eGuild,          // 길드
    }

    #region [Variable]

    /// <summary>
    /// Holds the search controls; Initialize makes them visible only when running in the editor.
    /// </summary>
    [Header("Object")]
	public GameObject m_serchObject;

    [Header("UIPanel")]
	public UIPanel m_userPanel;

    [Header("UITable")]
	public UITable m_inviteUserTable;

    [Header("UIToggle")]
	public UIToggle m_FriendTab;
    public UIToggle m_GuildTab;

    [Header("UIInput")]
	public UIInput m_inpuetSerchNickName;

    [Header("UILabel")]
	public UILabel m_labelMainTitle;
	public UILabel m_labelSerchInviteParty;
	public UILabel m_labelInputInviteUserNickNameDesc;
	public UILabel m_labelUserSerch;
	public UILabel m_labelBtnClose;
    public UILabel m_labelBtnChannelUserInvite;
	public UILabel m_labelBtnSelectUserInvite;
	public UILabel m_labelToggleFriend;
	public UILabel m_labelToggleGuild;

	// NickName serch 허용 문자 목록
	public TextAsset textSerchNickNamesset;
	/// <summary>
	/// Holds the result of the last allowed-character check; UpdataSerchNickName sets it to true
	/// while the field is edited and Initialize resets it to false.
	/// </summary>
	public bool m_checkSerchNickNameAsciiCode = false;

    /// <summary>
    /// Scroll position and clip offset captured in Awake, so that InitPanelPosition can scroll the
    /// list back to its first layout after each rebuild.
    /// </summary>
    Vector2 m_userInvitePanelPosition;
    Vector2 m_userInvitePanelOffset;

    public eInviteUserType m_eInviteUserType = eInviteUserType.eNone;

    /// <summary>
    /// Copy of the input field's text, kept up to date by UpdataSerchNickName; it is checked by
    /// OnClickSerchNickName and sent as the nickname in the search request.
    /// </summary>
    public string m_strSerchNickName = string.Empty;

	/// <summary>
	/// Scratch buffer shared by the three completion handlers: filled from a response, turned into
	/// slots, then cleared, so it is empty between responses.
	/// </summary>
	public List<CMatchingUserInfo> m_listMatchingUserInfo = new List<CMatchingUserInfo>();
    /// <summary>
    /// Read by OnClickSelectUserInvite, which forwards it only when it holds at least one name.
    /// </summary>
    public List<string> m_listMatchingUserNickName = new List<string>();

    /// <summary>
    /// Slots currently shown; DeleteUserListSlot destroys and empties them, and the lobby-state
    /// methods look slots up here by nickname.
    /// </summary>
    public List<EodUIOccupationInviteUserSlot> m_occupationUserList = new List<EodUIOccupationInviteUserSlot>();

    /// <summary>
    /// Seconds accumulated since the last lobby-state poll.
    /// </summary>
    private float m_userLobbyStateTime = 0.0f;
    /// <summary>
    /// Whether the nickname input was focused on the previous frame; comparing it with the current
    /// focus detects the frame on which the field loses focus.
    /// </summary>
    public bool m_checkInpuSerchState = false;

    /// <summary>
    /// Event handlers are kept in fields so that the callbacks assigned to them stay attached while
    /// the request is in flight.
    /// </summary>
    private GetFriendsEvent eventHandlerGetFriends = null;  // 친구목록
    private GetGuildEvent getGuildEvent = null;             // 길드정보
    private SearchFriendEvent eventHandlerSearchFriend = null;   // 친구 nickName serch
    #endregion

    #region [Unity Function]

    void Awake()
    {
        // Captured before any scrolling so the stored values are the panel's starting layout.
        m_userInvitePanelPosition = m_userPanel.transform.localPosition;
        m_userInvitePanelOffset = m_userPanel.clipOffset;
    }

    void Start()
    {
    }

    void Update()
    {
        // While the field is focused its text is copied each frame. On the first unfocused frame
        // the flag drops, the text is copied one last time, and on devices the search is sent; in
        // the editor the visible search button is used instead.
        if (m_inpuetSerchNickName.isSelected)
        {
            if (m_checkInpuSerchState == false)
                m_checkInpuSerchState = true;

            UpdataSerchNickName();
        }
        else
        {
            if(m_checkInpuSerchState == true)
            {
                m_checkInpuSerchState = false;

                UpdataSerchNickName();

                //네트워크 검색 요청 (모바일)
                if(!Application.isEditor)
                {
                    OnClickSerchNickName();
                }
            }
           

        }

        // 유저 로비 상태 갱신 타임(10초)
        m_userLobbyStateTime += Time.deltaTime;
        // Resets to zero rather than subtracting 10, so any overshoot is dropped. For example, at
        // 0.016 s per frame the poll runs roughly every 625 frames.
        if( m_userLobbyStateTime >= 10.0f )
        {
            m_userLobbyStateTime = 0.0f;
            UpdateUserLobbyState();
        }
    }

    /// <summary>
    /// Marks the input as accepted for now; OnClickSerchNickName recomputes the flag with the real
    /// character check before searching.
    /// </summary>
    void UpdataSerchNickName()
    {
        m_checkSerchNickNameAsciiCode = true;

        if (m_strSerchNickName != m_inpuetSerchNickName.value)
        {
            m_strSerchNickName = m_inpuetSerchNickName.value;
        }
    }

    /// <summary>
    /// Sends the nicknames of the current slots in slot order; with no slots, a zero-length array
    /// is sent.
    /// </summary>
    void UpdateUserLobbyState()
    {
        string[] nickname = new string[m_occupationUserList.Count];

        for (int i = 0; i < m_occupationUserList.Count; i++)
        {
            nickname[i] = m_occupationUserList[i].m_strNickName;        
        }

        SendChatServerUserState(nickname);
    }

    #endregion

    #region [Initialize]

    /// <summary>
    /// Runs each time the popup is shown, through SetVisible(true) or
    /// SetOccupationPartyInvitePopup; it selects the friend tab as the default and clears the
    /// search and poll state.
    /// </summary>
    public void Initialize()
	{
		InitializeText();
        ActiveSerchObject(UnityEngine.Application.isEditor);

        m_FriendTab.value = true;
        m_FriendTab.startsActive = true;

        m_checkSerchNickNameAsciiCode = false;
        m_checkInpuSerchState = false;
        m_strSerchNickName = string.Empty;
        m_userLobbyStateTime = 0.0f;
    }

    /// <summary>
    /// Blanks every label, then fills it with the current-language text for its table id.
    /// </summary>
    private void InitializeText()
	{
		m_labelMainTitle.text = string.Empty;
		m_labelSerchInviteParty.text = string.Empty;
		m_labelInputInviteUserNickNameDesc.text = string.Empty;
        m_labelUserSerch.text = string.Empty;
		m_labelBtnClose.text = string.Empty;
		m_labelBtnSelectUserInvite.text = string.Empty;
		m_labelToggleFriend.text = string.Empty;
		m_labelToggleGuild.text = string.Empty;
        m_labelBtnChannelUserInvite.text = string.Empty;

		m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21291); /*초대 유저 선택*/
		m_labelSerchInviteParty.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21292); /*커뮤니티 검색*/
		m_labelInputInviteUserNickNameDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21293); /*초대할 커뮤니티 유저닉네임 검색*/
		m_labelUserSerch.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21278); /*검색*/
		m_labelBtnClose.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21294); /*닫기*/
        m_labelBtnChannelUserInvite.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21304); /*채널 유저 초대*/
		m_labelBtnSelectUserInvite.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21305); /*초대*/
		m_labelToggleFriend.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21024); /*친구*/
		m_labelToggleGuild.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21204); /*길드*/
    }

    /// <summary>
    /// Puts the scroll panel back at the position and clip offset saved in Awake. Disabling the
    /// SpringPanel stops any running spring motion so it cannot move the panel away from the
    /// restored spot.
    /// </summary>
    private void InitPanelPosition()
    {
        m_userPanel.transform.localPosition = m_userInvitePanelPosition;
        m_userPanel.clipOffset = m_userInvitePanelOffset;

        SpringPanel scroll_sp = m_userPanel.GetComponent<SpringPanel>();
        if (scroll_sp != null)
        {
            scroll_sp.enabled = false;
        }

        m_inviteUserTable.repositionNow = true;
    }
    #endregion

    #region [Create.Button Process]

    //-------------------------------------------------------------------------------------------------------
    public void ActiveSerchObject(bool bCheck)
    {
        NGUITools.SetActive(m_serchObject, bCheck);
    }
    #endregion

    #region [MatchingUserList]

    /// <summary>
    /// DestroyImmediate removes the slot objects in the same frame, so a table rebuilt right
    /// afterwards does not lay out the old children.
    /// </summary>
    void DeleteUserListSlot()
    {
        foreach (EodUIOccupationInviteUserSlot delSlot in m_occupationUserList)
        {
            DestroyImmediate(delSlot.gameObject);
        }

        m_occupationUserList.Clear();
    }

    /// <summary>
    /// Rebuilds the slots from m_listMatchingUserInfo. The old slots are removed first, so if the
    /// template cannot be created the list is left empty. Entries are sorted by guardianLevel,
    /// highest first, with ties kept in arrival order; for example, levels 3, 7, 5 become 7, 5, 3.
    /// </summary>
    public void CreateMatchingUserListSlot()
    {
        DeleteUserListSlot();

        GameObject userSlotObj = EodUIManager.Get.CreateSubUI("OccupationInviteUserSlot");
        if (userSlotObj == null)
        {
            return;
        }

        m_listMatchingUserInfo = m_listMatchingUserInfo.OrderByDescending(target => target.guardianLevel).ToList();

        for (int i = 0; i < m_listMatchingUserInfo.Count; i++)
        {
            // Each slot is a copy of the template under the table; its transform is reset so the
            // table controls its placement.
            GameObject sltObj = NGUITools.AddChild(m_inviteUserTable.gameObject, userSlotObj);

            EodUIOccupationInviteUserSlot slt = sltObj.GetComponent<EodUIOccupationInviteUserSlot>();
            slt.SetEodUIOccupationInviteUserSlot(this, m_listMatchingUserInfo[i]);

            slt.transform.localPosition = Vector3.zero;
            slt.transform.localRotation = Quaternion.identity;
            slt.transform.localScale = Vector3.one;

            m_occupationUserList.Add(slt);
        }
        // Asks the table to lay out the new slots, then scrolls the panel back to the top.
        m_inviteUserTable.repositionNow = true;

        InitPanelPosition();
    }
    #endregion

    #region [Set State]

    /// <summary>
    /// Every show re-runs Initialize; hiding only calls the base class.
    /// </summary>
    public override void SetVisible( bool visible )
    {
        base.SetVisible(visible);

        if(visible)
        {
            Initialize();
        }
    }

    public void SetOccupationPartyInvitePopup()
    {
        Initialize();
    }

    /// <summary>
    /// Updates every slot whose nickname matches, unlike SetChannelUserSateInfo, which stops at the
    /// first match and also stores the state on the slot.
    /// </summary>
    public void SetUserLobbyState(string strName, int nState)
    {
        foreach (EodUIOccupationInviteUserSlot slt in m_occupationUserList)
        {
            if(slt.m_strNickName == strName)
            {
                slt.SetLobbyState(nState);
            }
        }
    }

    /// <summary>
    /// The invite button label shows text 21384 as soon as any slot is checked, and text 21305 when
    /// none is.
    /// </summary>
    public void SelectUserInviteState()
    {
        bool bCheck = false;

        foreach (EodUIOccupationInviteUserSlot slt in m_occupationUserList)
        {
            if(slt.m_checkSelectInvite == true )
            {
                bCheck = true;
                break;
            }
        }

        if (bCheck)
        {
            m_labelBtnSelectUserInvite.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21384); /*초대목록취소*/
        }
        else
        {
            m_labelBtnSelectUserInvite.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21305); /*초대*/
        }
    }

    public void SetChannelUserSateInfo(string strUserName, int userState)
    {
        foreach (EodUIOccupationInviteUserSlot slt in m_occupationUserList)
        {
            if (slt.m_strNickName == strUserName)
            {
                slt.m_userState = userState;
                slt.SetLobbyState(userState);
                break;
            }
        }
    }

    /// <summary>
    /// Returns true only if every character of str occurs somewhere in the allowed-character text.
    /// An empty string passes, so callers check for emptiness separately. For example, with 'a'
    /// allowed but 'b' not, "ab" fails at index 1.
    /// </summary>
    public bool CheckSerchNickNameInputString(string str)
    {
        // 닉네임 검색 허용 문자 테이블 불러오기
        // Resources 폴더 ( 마스크 리소스는 이곳에다 갖다놓음 ) // Assets/Resources/..
        if (textSerchNickNamesset == null)
        {
            // The text asset is loaded from Resources on first use and cached in the field, so
            // later checks reuse it.
            string path = "CheckData/IDCheckText";                                  // text 텍스트 허용 문자 FilePath
            textSerchNickNamesset = Resources.Load(path) as TextAsset;              // Resources.Load(path) 의 반환값 오브젝트형 return되어 형변환을 해줘야함
        }

        string strTextData = textSerchNickNamesset.text;

        bool bCheck = false;

        for (int i = 0; i < str.Length; ++i)                                        // 입력 글자가 모두 허용 문자 목록에 있는지 검사
        {
            char input = str[i];

            // Uses the LINQ Contains over the characters of the allowed text, so each check is a
            // linear scan.
            if (strTextData.Contains<char>(input) == false)
            {
                bCheck = false;
                return bCheck;
            }
        }

        bCheck = true;

        return bCheck;
    }
    #endregion

    #region [Click Process]

    //-------------------------------------------------------------------------------------------------------
    // 그룹초대 팝업창(친구 toggle)
    public void OnToggleFriendTab()
    {
        // 터치 2개 이상 방지
        if (Input.touchCount > 1) return;

        // The toggle callback also fires when the tab is switched off; only the tab being switched
        // on triggers a fetch.
        if (m_FriendTab.value == false)
            return;

        m_eInviteUserType = eInviteUserType.eFriend;

        // Old slots are cleared right away so the previous tab's players are not shown while the
        // request is pending.
        DeleteUserListSlot();
        SendNetworkGetFriends();
    }

    //-------------------------------------------------------------------------------------------------------
    // 그룹초대 팝업창(길드 toggle)
    public void OnToggleGuildTab()
    {
        // 터치 2개 이상 방지
        if (Input.touchCount > 1) return;

        if (m_GuildTab.value == false)
            return;

        m_eInviteUserType = eInviteUserType.eGuild;

        DeleteUserListSlot();
        SendNetworkEventGetGuild();
    }

    //-------------------------------------------------------------------------------------------------------
    // 이전버튼
    public void OnClickPartyInviteBack()
	{
        // 터치 2개 이상 방지
        if (Input.touchCount > 1)
        {
            return;
        }

        // Leaves the current state through the state manager instead of removing the popup by name
        // as OnClickClose does.
        EodStateManager.Get.OutState();
    }

    //-------------------------------------------------------------------------------------------------------
    // 닫기버튼
    public void OnClickClose()
	{
        // 터치 2개 이상 방지
        if (Input.touchCount > 1)
        {
            return;
        }

        EodUIManager.Get.RemoveUI("OccupationPartyInvitePopup");
	}

    //-------------------------------------------------------------------------------------------------------
    // 채널유저 초대 버튼
    public void OnClickChannelUserInvite()
    {
        // 터치 2개 이상 방지
        if (Input.touchCount > 1)
        {
            return;
        }

        // The cast yields null when the generated unit is not an EodUIOccupationBattleMatching,
        // and the call is then skipped.
        EodUIOccupationBattleMatching sc = EodUIManager.Get.GenerateUIUnit("OccupationBattleMatching") as EodUIOccupationBattleMatching;
        if (sc != null)
        {
            sc.SetOccupationInvitChannelAllUser();
        }
    }

    //-------------------------------------------------------------------------------------------------------
    // 체크한 유저 멤버 초대 버튼
    public void OnClickSelectUserInvite()
	{
        // 터치 2개 이상 방지
        if (Input.touchCount > 1)
        {
            return;
        }

        if (m_listMatchingUserNickName.Count > 0)
        {
            // 체크한 유저 query 채팅
            EodUIOccupationBattleMatching sc = EodUIManager.Get.GenerateUIUnit("OccupationBattleMatching") as EodUIOccupationBattleMatching;
            if (sc != null)
            {
                sc.SetOccupationInvitPartyUser(m_listMatchingUserNickName);
            }
        }
	}

    //-------------------------------------------------------------------------------------------------------
    // nickname serch
    public void OnClickSerchNickName()
    {
        // 터치 2개 이상 방지
        if (Input.touchCount > 1)
        {
            return;
        }

        // 닉네임 허용 문자 검사
        m_checkSerchNickNameAsciiCode = CheckSerchNickNameInputString(m_strSerchNickName);

        // Checks run in this order: allowed characters, then empty text, then the player's own
        // nickname, which shows message 253 instead of searching. A failed character check shows
        // message 168.
        if (m_checkSerchNickNameAsciiCode == true)
        {
            if (m_strSerchNickName == string.Empty)
                return;

            if (EodDataManager.Get.Nickname == m_strSerchNickName)
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);

                //텍스트 변경
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
                    EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(253)
                    , null, null, null);
            }
            else
            {
                SendNetworkSearchFriend();
            }
        }
        else
        {
            // 닉네임 리스트 확인 후 사용해주세요.

            EodStateManager.Get.InState(eStatePosition.OkMessageButton);

            //텍스트 변경
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
                EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(168)
                , null, null, null);
        }
    }
    #endregion

    #region [Partner Link]
    // 채팅 로비서버 유저 state query
    public void SendChatServerUserState(string[] strUserName)
    {
        // The town type is set before the state query is sent.
        EodChatServerManager.Get.PartyInviteTownType = eTownTypeCode.eChallengeDungeon;
        EodChatServerManager.Get.CmdUserState(EodDataManager.Get.Nickname, strUserName);
    }

    // send network get guild
    void SendNetworkEventGetGuild()
    {
        // The waiting UI stays up until the matching OnComplete callback removes it.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // Both callbacks are assigned before Transfer, which starts the request.
        getGuildEvent = EodNetworkManager.Get.GetEventHandlerTest<GetGuildEvent>(eProtocolCode.GET_GUILD);
        getGuildEvent.OnTransfer = OnTransferGetGuild;
        getGuildEvent.OnComplete = OnCompleteGetGuild;
        getGuildEvent.Transfer();
    }

    /// <summary>
    /// Fills the guild request from the stored auto-login account. ulong.Parse throws if the stored
    /// number is not numeric. The character and guild ids are set only when the account loads and
    /// the selected character is found.
    /// </summary>
    void OnTransferGetGuild(GetGuild.Request request)
    {
        CAutoLoginAccount tempAutoLoginAccoount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, tempAutoLoginAccoount))
        {
            request.authenticationNumber = ulong.Parse(tempAutoLoginAccoount.strAutoLoginNumber);

            PelveBex.EvilOfDarkness.Data.CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (character != null)
            {
                request.characterId = character.CharacterID;
                request.guildId = EodDataManager.Get.m_GuildID;
            }
        }
        else
        {
            Argument.LogError();
        }
    }

    /// <summary>
    /// The waiting UI is removed first, whatever the result. Only the OK result builds slots; any
    /// other result leaves the list empty.
    /// </summary>
    void OnCompleteGetGuild(int result, GetGuild.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch ((eResult)result)
        {
            case eResult.OK:
                if (response != null)
                {
                    if (response.guild != null)
                    {
                        if(response.guild != null)
                        {
                            // null 체크 추가
                            if (response.guild.members != null)
                            {
                                foreach (PlayerCache playerCache in response.guild.members)
                                {
                                    CMatchingUserInfo userInfo = new CMatchingUserInfo();
                                    userInfo.strNickName = playerCache.nickname;
                                    userInfo.characterClass = playerCache.characterClass;
                                    userInfo.characterLevel = playerCache.characterLevel;
                                    userInfo.guardianLevel = playerCache.guardianLevel;
                                    userInfo.guildCode = playerCache.guild;

                                    // The local player is left out of the invite list.
                                    if(userInfo.strNickName != EodDataManager.Get.Nickname)
                                        m_listMatchingUserInfo.Add(userInfo);
                                }
                            }

                            if (response.guild.requestPlayers != null)
                            {
                                // Pending join requests are walked only when Unity logging is
                                // enabled, and they are never added to the invite list.
                                if (UnityEngine.Debug.logger.logEnabled)
                                {
                                    StringBuilder sb = new StringBuilder();
                                    foreach (PlayerCache requestPlayer in response.guild.requestPlayers)
                                    {
                                        sb.AppendLine("requestPlayer.nickname : " + requestPlayer.nickname);
                                    }
                                }
                            }
                        }                      

                        // Unlike the friend and search paths, no lobby-state query is sent here;
                        // the 10-second poll in Update fills in the guild slots later.
                        CreateMatchingUserListSlot();
                        // Clearing after the build leaves the buffer empty for the next response.
                        m_listMatchingUserInfo.Clear();
                    }
                }
                else
                {
                    Argument.LogError();
                }
                break;

            default:
                // 서버응답 실패
                break;
        }
    }
    // end. send network get guild

    // send network get friends
    private void SendNetworkGetFriends()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        eventHandlerGetFriends = EodNetworkManager.Get.GetEventHandlerTest<GetFriendsEvent>(eProtocolCode.GET_FRIENDS);
        eventHandlerGetFriends.OnTransfer = OnTransferGetFriends;
        eventHandlerGetFriends.OnComplete = OnCompleteGetFriends;
        eventHandlerGetFriends.Transfer();
    }

    /// <summary>
    /// Unlike the guild request, the character id is set even when the account fails to load; each
    /// missing piece is logged separately.
    /// </summary>
    private void OnTransferGetFriends(GetFriends.Request request)
    {

        CAutoLoginAccount tempAutoLoginAccoount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, tempAutoLoginAccoount))
        {
            request.authenticationNumber = ulong.Parse(tempAutoLoginAccoount.strAutoLoginNumber);
        }
        else
        {
            Argument.LogError();
        }

        PelveBex.EvilOfDarkness.Data.CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (character != null)
        {
            request.characterId = character.CharacterID;
        }
        else
        {
            Argument.LogError();
        }
    }

    /// <summary>
    /// The result code is not checked: a non-null response with a friend list is enough to build
    /// slots.
    /// </summary>
    private void OnCompleteGetFriends(int result, GetFriends.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        if (response != null)
        {
            if (response.friends != null)
            {
                foreach (Friend friend in response.friends)
                {
                    CMatchingUserInfo userInfo = new CMatchingUserInfo();
                    userInfo.strNickName = friend.playerCache.nickname;
                    userInfo.characterClass = friend.playerCache.characterClass;
                    userInfo.characterLevel = friend.playerCache.characterLevel;
                    userInfo.guardianLevel = friend.playerCache.guardianLevel;
                    userInfo.guildCode = friend.playerCache.guild;

                    if (userInfo.strNickName != EodDataManager.Get.Nickname)
                        m_listMatchingUserInfo.Add(userInfo);
                }

                CreateMatchingUserListSlot();

                // 채팅서버에 유저state query 
                if(m_listMatchingUserInfo.Count > 0)
                {
                    string[] nickName = new string[m_listMatchingUserInfo.Count];

                    for (int i=0; i < m_listMatchingUserInfo.Count; i++)
                    {
                        nickName[i] = m_listMatchingUserInfo[i].strNickName;
                    }

                    
                    SendChatServerUserState(nickName);
                }
                m_listMatchingUserInfo.Clear();
            }
        }
        else
        {
            Argument.LogError();
        }
    }

    // end. send network get friends

    // send network Search Friends nickname
    private void SendNetworkSearchFriend()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        eventHandlerSearchFriend = EodNetworkManager.Get.GetEventHandlerTest<SearchFriendEvent>(eProtocolCode.SEARCH_FRIEND);
        eventHandlerSearchFriend.OnTransfer = OnTransferSearchFriend;
        eventHandlerSearchFriend.OnComplete = OnCompleteSearchFriend;
        eventHandlerSearchFriend.Transfer();
    }

    /// <summary>
    /// Sends the stored auto-login number, the selected character, and the nickname last copied
    /// from the input field.
    /// </summary>
    private void OnTransferSearchFriend(SearchFriend.Request request)
    {
        CAutoLoginAccount tempAutoLoginAccoount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, tempAutoLoginAccoount))
        {
            request.authenticationNumber = ulong.Parse(tempAutoLoginAccoount.strAutoLoginNumber);
        }
        else
        {
            Argument.LogError();
        }

        PelveBex.EvilOfDarkness.Data.CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (character != null)
        {
            request.characterId = character.CharacterID;
        }
        else
        {
            Argument.LogError();
        }

        request.nickname = m_strSerchNickName;
    }

    /// <summary>
    /// A response with a player replaces the current slots with that single player and queries that
    /// player's lobby state. A response without a player changes nothing. A null response shows
    /// message 253 for result 5009 and message 193 for any other result.
    /// </summary>
    private void OnCompleteSearchFriend(int result, SearchFriend.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        if (response != null)
        {
            if (response.playerCache != null)
            {
                DeleteUserListSlot();

                CMatchingUserInfo userInfo = new CMatchingUserInfo();
                userInfo.strNickName = response.playerCache.nickname;
                userInfo.characterClass = response.playerCache.characterClass;
                userInfo.characterLevel = response.playerCache.characterLevel;
                userInfo.guardianLevel = response.playerCache.guardianLevel;
                userInfo.guildCode = response.playerCache.guild;

                // Searching for yourself therefore leaves the list empty, and no state query is
                // sent.
                if (userInfo.strNickName != EodDataManager.Get.Nickname)
                    m_listMatchingUserInfo.Add(userInfo);

                CreateMatchingUserListSlot();

                // 채팅서버에 유저state query 
                if (m_listMatchingUserInfo.Count > 0)
                {
                    string[] nickName = new string[m_listMatchingUserInfo.Count];

                    for (int i = 0; i < m_listMatchingUserInfo.Count; i++)
                    {
                        nickName[i] = m_listMatchingUserInfo[i].strNickName;
                    }

                    SendChatServerUserState(nickName);
                }

                m_listMatchingUserInfo.Clear();
            }
        }
        else
        {
            switch ((eResult)result)
            {
                case eResult.PRESENTCE_NOT_FOUND_PRESENT:  // 5009
                    // 데이터 없음.
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);

                    //텍스트 변경
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
                        EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(253)
                        , null, null, null);
                    break;

                default:
                    // 데이터 없음.
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);

                    //텍스트 변경
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
                        EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(193)
                        , null, null, null);
                    break;
            }
        }
    }

    // end. send network Search Friends nickname
    #endregion
}
