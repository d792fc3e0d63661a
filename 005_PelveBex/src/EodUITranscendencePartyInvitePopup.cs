/*
 * Party-invite popup for the transcendent dungeon. It lists friends, guild members or one searched
 * user as slots, and passes chosen nicknames on to the TranscendenceMatching UI. A tab switch
 * clears the slots and sends GetFriends or GetGuild. A nickname search first checks each character
 * against a text asset, then sends SearchFriend. Each completion handler fills
 * m_listMatchingUserInfo, builds slots from it and clears it again, so that list only holds data
 * while one response is being handled. Update mirrors the search input and, every ten seconds,
 * asks the chat server for the lobby state of the listed nicknames; SetUserLobbyState and
 * SetChannelUserSateInfo apply states to slots by nickname.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;

public sealed class EodUITranscendencePartyInvitePopup : EodUIBase
{
    /// <summary>
    /// Source of the current slots, set by the tab handlers. OnClickSelectUserInvite turns it into
    /// 1 for friend, 2 for guild and 0 otherwise.
    /// </summary>
    public eInviteUserType m_eInviteUserType = eInviteUserType.eNone;

    public GameObject m_serchObject;
    public UIPanel m_userPanel;
    public UITable m_inviteUserTable;
    public UIToggle m_FriendTab;
    public UIToggle m_GuildTab;

    public UIInput m_inpuetSerchNickName;

    public UILabel m_labelMainTitle;
    public UILabel m_labelSerchInviteParty;
    public UILabel m_labelInputInviteUserNickNameDesc;
    public UILabel m_labelUserSerch;
    public UILabel m_labelBtnClose;
    public UILabel m_labelBtnChannelUserInvite;
    public UILabel m_labelBtnSelectUserInvite;
    public UILabel m_labelToggleFriend;
    public UILabel m_labelToggleGuild;

    public UILabel m_labelUserInvitePopupTitle;
    public UILabel m_labelUserInvitePopupDesc;
    public UILabel m_labelUserInvitePopupBtnCancel;
    public UILabel m_labelUserInvitePopupBtnPartyInvite;

    /// <summary>
    /// Text whose characters are the only ones allowed in a searched nickname; loaded from
    /// Resources on the first check if none is assigned.
    /// </summary>
    public TextAsset textSerchNickNamesset;
    /// <summary>
    /// Result of the character check; UpdataSerchNickName sets it to true while typing, and
    /// OnClickSerchNickName overwrites it with the real result.
    /// </summary>
    public bool m_checkSerchNickNameAsciiCode;

    public string m_strSerchNickName = string.Empty;
    /// <summary>
    /// Panel position and clip offset captured in Awake so InitPanelPosition can return the list to
    /// its starting scroll after a rebuild.
    /// </summary>
    private UnityEngine.Vector2 m_userInvitePanelPosition;
    private UnityEngine.Vector2 m_userInvitePanelOffset;
    /// <summary>
    /// Seconds accumulated since the last lobby-state request; reset to zero at ten seconds and in
    /// Initialize.
    /// </summary>
    private float m_userLobbyStateTime = 0.0f;
    /// <summary>
    /// True while the search input was focused on the previous frame; the frame focus is lost is
    /// detected when this is still true.
    /// </summary>
    public bool m_checkInpuSerchState = false;

    private GetFriendsEvent eventHandlerGetFriends = null;
    private GetGuildEvent getGuildEvent = null;
    /// <summary>
    /// Scratch list of users from the latest response; CreateMatchingUserListSlot reads it, then
    /// the caller clears it.
    /// </summary>
    public List<CMatchingUserInfo> m_listMatchingUserInfo = new List<CMatchingUserInfo>();
    /// <summary>
    /// Nicknames handed to the matching UI by OnClickSelectUserInvite; that button does nothing
    /// while this list is empty.
    /// </summary>
    public List<string> m_listMatchingUserNickName = new List<string>();
    /// <summary>
    /// Slot components currently shown, in table order; DeleteUserListSlot destroys their objects
    /// and empties it.
    /// </summary>
    public List<EodUITranscendenceInviteUserSlot> m_transcendenceUserList = new List<EodUITranscendenceInviteUserSlot>();
    private SearchFriendEvent eventHandlerSearchFriend = null;

    private void Awake()
    {
        // Taken before any scrolling so the saved values are the panel's resting position.
        m_userInvitePanelPosition = m_userPanel.transform.localPosition;
        m_userInvitePanelOffset = m_userPanel.clipOffset;
    }

    private void Start()
    {
    }

    private void Update()
    {
        // While the input has focus, its text is copied into m_strSerchNickName every frame.
        if(m_inpuetSerchNickName.isSelected == true)
        {
            if(m_checkInpuSerchState == false)
            {
                m_checkInpuSerchState = true;
            }

            UpdataSerchNickName();
        }
        else
        {
            // On the first frame after focus is lost, the text is copied once more and, outside
            // the editor, the search runs, so leaving the field acts as submitting it.
            if(m_checkInpuSerchState == true)
            {
                m_checkInpuSerchState = false;
                UpdataSerchNickName();

                if(Application.isEditor == false)
                {
                    OnClickSerchNickName();
                }
            }
        }

        m_userLobbyStateTime += Time.deltaTime;
        // At 60 fps about 600 frames reach 10 seconds. The timer is reset to 0 instead of reduced
        // by 10, so any overshoot past 10 is dropped.
        if(10.0f <= m_userLobbyStateTime)
        {
            m_userLobbyStateTime = 0.0f;
            UpdateUserLobbyState();
        }
    }

    private void UpdataSerchNickName()
    {
        // Marks the check as passed while typing; the real check runs only in
        // OnClickSerchNickName.
        m_checkSerchNickNameAsciiCode = true;
        if(m_strSerchNickName != m_inpuetSerchNickName.value)
        {
            m_strSerchNickName = m_inpuetSerchNickName.value;
        }
    }

    private void UpdateUserLobbyState()
    {
        // Nicknames are collected in slot order; with no slots, an empty array is still sent to
        // the chat server.
        string[] m_strUserName = new string[m_transcendenceUserList.Count];
        for(int i = 0; i < m_transcendenceUserList.Count; ++i)
        {
            m_strUserName[i] = m_transcendenceUserList[i].m_strNickName;
        }
        SendChatServerUserState(m_strUserName);
    }

    /// <summary>
    /// Runs each time the popup is shown. It reloads the labels, shows the search area only in the
    /// editor, selects the friend tab and resets the search and timer state.
    /// </summary>
    public void Initialize()
    {
        InitializeText();

        if(Application.isEditor == true)
        {
            ActiveSerchObject(true);
        }
        else
        {
            ActiveSerchObject(false);
        }

        m_FriendTab.value = true;
        m_FriendTab.startsActive = true;
        m_checkSerchNickNameAsciiCode = false;
        m_checkInpuSerchState = false;
        m_strSerchNickName = string.Empty;
        m_userLobbyStateTime = 0.0f;
    }

    private void InitializeText()
    {
        // Every label is cleared before being refilled from the current language's text table by
        // fixed IDs; the main title, popup title and party-invite button share one ID.
        m_labelMainTitle.text = string.Empty;
        m_labelSerchInviteParty.text = string.Empty;
        m_labelInputInviteUserNickNameDesc.text = string.Empty;
        m_labelUserSerch.text = string.Empty;
        m_labelBtnClose.text = string.Empty;
        m_labelBtnSelectUserInvite.text = string.Empty;
        m_labelToggleFriend.text = string.Empty;
        m_labelToggleGuild.text = string.Empty;

        m_labelUserInvitePopupTitle.text = string.Empty;
        m_labelUserInvitePopupDesc.text = string.Empty;
        m_labelUserInvitePopupBtnCancel.text = string.Empty;
        m_labelBtnChannelUserInvite.text = string.Empty;
        m_labelUserInvitePopupBtnPartyInvite.text = string.Empty;

        m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21291);
        m_labelSerchInviteParty.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21292);
        m_labelInputInviteUserNickNameDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21293);
        m_labelUserSerch.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21278);
        m_labelBtnClose.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21294);
        m_labelBtnChannelUserInvite.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21304);
        m_labelBtnSelectUserInvite.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21305);
        m_labelToggleFriend.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21024);
        m_labelToggleGuild.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21204);

        m_labelUserInvitePopupTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21291);
        m_labelUserInvitePopupDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(247);
        m_labelUserInvitePopupBtnCancel.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21086);
        m_labelUserInvitePopupBtnPartyInvite.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21291);
    }

    private void InitPanelPosition()
    {
        m_userPanel.transform.localPosition = m_userInvitePanelPosition;
        m_userPanel.clipOffset = m_userInvitePanelOffset;
        // Disabling an existing SpringPanel stops any running scroll animation from moving the
        // panel away from the restored position again.
        SpringPanel springPanel = m_userPanel.GetComponent<SpringPanel>();

        if(springPanel != null)
        {
            springPanel.enabled = false;
        }

        // Asks the table to lay out its children again on its next update.
        m_inviteUserTable.repositionNow = true;
    }

    public void ActiveSerchObject(bool bCheck)
    {
        NGUITools.SetActive(m_serchObject, bCheck);
    }

    private void DeleteUserListSlot()
    {
        foreach(EodUITranscendenceInviteUserSlot target in m_transcendenceUserList)
        {
            // DestroyImmediate removes each object at once, unlike Destroy, which waits for the
            // end of the frame; so the old slots are gone before new ones are added.
            UnityEngine.Object.DestroyImmediate(target.gameObject);
        }
        m_transcendenceUserList.Clear();
    }

    public void CreateMatchingUserListSlot()
    {
        // Old slots are removed first, even if the prefab lookup below fails and the method
        // returns with no slots.
        DeleteUserListSlot();

        GameObject prefabObject = EodUIManager.Get.CreateSubUI("TranscendenceInviteUserSlot");
        if(prefabObject == null)
        {
            return;
        }

        // Highest guardian level first; for example, levels 3, 9, 5 give slots 9, 5, 3.
        // OrderByDescending is stable, so equal levels keep the server's order.
        m_listMatchingUserInfo = m_listMatchingUserInfo.OrderByDescending(target => target.guardianLevel).ToList();
        for(int i = 0; i < m_listMatchingUserInfo.Count; ++i)
        {
            GameObject instance = NGUITools.AddChild(m_inviteUserTable.gameObject, prefabObject);
            EodUITranscendenceInviteUserSlot transcendenceInviteUserSlot = instance.GetComponent<EodUITranscendenceInviteUserSlot>();
            transcendenceInviteUserSlot.SetEodUITranscendenceInviteUserSlot(this, m_listMatchingUserInfo[i]);
            // The transform is reset after AddChild so each slot starts at the table origin with
            // no rotation and unit scale before the table repositions it.
            transcendenceInviteUserSlot.transform.localPosition = Vector3.zero;
            transcendenceInviteUserSlot.transform.localRotation = Quaternion.identity;
            transcendenceInviteUserSlot.transform.localScale = Vector3.one;

            m_transcendenceUserList.Add(transcendenceInviteUserSlot);
        }

        m_inviteUserTable.repositionNow = true;
        // The table reposition is requested and the scroll is reset so the rebuilt list starts at
        // the top.
        InitPanelPosition();
    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        // Only showing the popup resets it; hiding leaves the state as it is.
        if(visible == true)
        {
            Initialize();
        }
    }

    public void SetTranscendencePartyInvitePopup()
    {
        Initialize();
    }

    public void SetUserLobbyState(string strName, int nState)
    {
        // Every slot with this nickname gets the state, so duplicate names all update.
        foreach(EodUITranscendenceInviteUserSlot target in m_transcendenceUserList)
        {
            if(target.m_strNickName == strName)
            {
                target.SetLobbyState(nState);
            }
        }
    }

    /// <summary>
    /// Sets the select-invite button label to one of two texts, depending on whether at least one
    /// slot is marked for invitation; the scan stops at the first marked slot.
    /// </summary>
    public void SelectUserInviteState()
    {
        bool checkInvite = false;
        foreach(EodUITranscendenceInviteUserSlot target in m_transcendenceUserList)
        {
            if(target.m_checkSelectInvite == true)
            {
                checkInvite = true;
                break;
            }
        }
        if(checkInvite == true)
        {
            m_labelBtnSelectUserInvite.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21384);
        }
        else
        {
            m_labelBtnSelectUserInvite.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21305);
        }
    }

    public void SetChannelUserSateInfo(string strUserName, int userState)
    {
        // Stores the state on the first slot with this name and stops; later duplicates are left
        // unchanged.
        foreach(EodUITranscendenceInviteUserSlot target in m_transcendenceUserList)
        {
            if(target.m_strNickName == strUserName)
            {
                target.m_userState = userState;
                target.SetLobbyState(userState);
                break;
            }
        }
    }

    /// <summary>
    /// Returns true only if each character of str occurs somewhere in the asset text. For example,
    /// with asset text "abc", "ab" passes and "ad" fails at 'd'. An empty string passes.
    /// </summary>
    public bool CheckSerchNickNameInputString(string str)
    {
        if(textSerchNickNamesset == null)
        {
            string FullName = "CheckData/IDCheckText";
            textSerchNickNamesset = UnityEngine.Resources.Load(FullName) as TextAsset;
        }

        string checkString = textSerchNickNamesset.text;

        for(int i = 0; i < str.Length; ++i)
        {
            char splitText = str[i];

            if(checkString.Contains(splitText) == false)
            {
                return false;
            }
        }

        return true;
    }

    public void OnToggleFriendTab()
    {
        // Multi-touch input is ignored here and in the other click handlers.
        if(Input.touchCount > 1)
        {
            return;
        }

        // The handler returns when the toggle has just been turned off, so only selecting this tab
        // reloads the list.
        if(m_FriendTab.value == false)
        {
            return;
        }

        m_eInviteUserType = eInviteUserType.eFriend;

        // The old slots are cleared before the request, so the list stays empty while the waiting
        // UI is shown.
        DeleteUserListSlot();
        SendNetworkGetFriends();
    }

    public void OnToggleGuildTab()
    {
        if(Input.touchCount > 1)
        {
            return;
        }

        if(m_GuildTab.value == false)
        {
            return;
        }

        m_eInviteUserType = eInviteUserType.eGuild;

        DeleteUserListSlot();
        SendNetworkEventGetGuild();
    }

    public void OnClickPartyInviteBack()
    {
        if(Input.touchCount > 1)
        {
            return;
        }

        // Back leaves the current state through the state manager, while OnClickClose removes this
        // UI directly.
        EodStateManager.Get.OutState();
    }

    public void OnClickClose()
    {
        if(Input.touchCount > 1)
        {
            return;
        }

        EodUIManager.Get.RemoveUI("TranscendencePartyInvitePopup");
    }

    public void OnClickChannelUserInvite()
    {
        if(Input.touchCount > 1)
        {
            return;
        }

        // The "as" cast leaves null when the generated unit is not an EodUITranscendenceMatching,
        // and then nothing happens.
        EodUITranscendenceMatching transcendenceMatching = EodUIManager.Get.GenerateUIUnit("TranscendenceMatching") as EodUITranscendenceMatching;
        if(transcendenceMatching != null)
        {
            transcendenceMatching.SetTranscendenceInvitChannelAllUser();
        }
    }

    public void OnClickSelectUserInvite()
    {
        if(Input.touchCount > 1)
        {
            return;
        }

        // The type code sent with the nicknames is 1 for friend, 2 for guild and 0 otherwise.
        if(m_listMatchingUserNickName.Count > 0)
        {
            EodUITranscendenceMatching transcendenceMatching = EodUIManager.Get.GenerateUIUnit("TranscendenceMatching") as EodUITranscendenceMatching;
            if(transcendenceMatching != null)
            {
                int invitFriendType = 0;
                if(m_eInviteUserType == eInviteUserType.eFriend)
                {
                    invitFriendType = 1;
                }
                else if(m_eInviteUserType == eInviteUserType.eGuild)
                {
                    invitFriendType = 2;
                }
                transcendenceMatching.SetTranscendenceInvitPartyUser(m_listMatchingUserNickName, invitFriendType);
            }
        }
    }

    public void OnClickSerchNickName()
    {
        if(Input.touchCount > 1)
        {
            return;
        }

        // A name with any character missing from the allowed text shows an OK message. A name that
        // passes but is empty returns silently. The player's own nickname shows a different
        // message instead of a search. Any other name sends SearchFriend.
        m_checkSerchNickNameAsciiCode = CheckSerchNickNameInputString(m_strSerchNickName);

        // 아스키 코드가 검사를 통과했으면
        if(m_checkSerchNickNameAsciiCode == true)
        {
            if(m_strSerchNickName == string.Empty)
            {
                return;
            }

            if(EodDataManager.Get.Nickname == m_strSerchNickName)
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(253));
            }
            else
            {
                SendNetworkSearchFriend();
            }
        }
        else
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(168));
        }
    }

    public void SendChatServerUserState(string[] strUserName)
    {
        // The town type is set on the chat manager before the request, which sends the player's
        // own nickname together with the target names.
        EodChatServerManager.Get.PartyInviteTownType = eTownTypeCode.eTranscendentDungeon;
        EodChatServerManager.Get.CmdUserState(EodDataManager.Get.Nickname, strUserName);
    }

    #region GetGuild

    private void SendNetworkEventGetGuild()
    {
        // The waiting UI shown here is removed at the start of OnCompleteGetGuild, whatever the
        // result.
        EodUIManager.Get.CreateWaitingUI(true, true);

        getGuildEvent = EodNetworkManager.Get.GetEventHandlerTest<GetGuildEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GetGuild);
        getGuildEvent.OnTransfer = new NetworkEvent<
            PelveBex.EvilOfDarkness.Protocol.Game.GetGuild.Request,
            PelveBex.EvilOfDarkness.Protocol.Game.GetGuild.Response>.CallbackTransfer(OnTransferGetGuild);
        getGuildEvent.OnComplete = new NetworkEvent<
            PelveBex.EvilOfDarkness.Protocol.Game.GetGuild.Request,
            PelveBex.EvilOfDarkness.Protocol.Game.GetGuild.Response>.CallbackComplete(OnCompleteGetGuild);
        getGuildEvent.Transfer();
    }

    private void OnTransferGetGuild(PelveBex.EvilOfDarkness.Protocol.Game.GetGuild.Request request)
    {
        // 자동로그인 정보
        CAutoLoginAccount autoLoginAccout = new CAutoLoginAccount();
        // All fields are set only when the auto-login account loads; the character and guild IDs
        // also need a selected character.
        if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccout) == true)
        {
            request.authenticationNumber = System.UInt64.Parse(autoLoginAccout.strAutoLoginNumber);
            PelveBex.EvilOfDarkness.Data.CharacterInfo eodCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if(eodCharacterInfo != null)
            {
                request.characterId = eodCharacterInfo.CharacterID;
                request.guildId = EodDataManager.Get.m_GuildID;
            }
        }
    }

    private void OnCompleteGetGuild(int result, PelveBex.EvilOfDarkness.Protocol.Game.GetGuild.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        // On Success with a guild, every member except the player goes into the scratch list; then
        // the slots are built and the list is cleared.
        switch(result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.eCode.Success:
                if(response != null)
                {
                    if(response.guild != null)
                    {
                        if(response.guild != null)
                        {
                            if(response.guild.members != null)
                            {
                                foreach(PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache member in response.guild.members)
                                {
                                    CMatchingUserInfo userInfo = new CMatchingUserInfo();
                                    userInfo.strNickName = member.nickname;
                                    userInfo.characterClass = member.characterClass;
                                    userInfo.characterLevel = member.characterLevel;
                                    userInfo.guardianLevel = member.guardianLevel;
                                    userInfo.guildCode = member.guild;
                                    // Comparing by nickname keeps the player out of their own
                                    // invite list.
                                    if(userInfo.strNickName != EodDataManager.Get.Nickname)
                                    {
                                        m_listMatchingUserInfo.Add(userInfo);
                                    }
                                }
                            }

                            if(response.guild.requestPlayers != null)
                            {
                                if(UnityEngine.Debug.logger.logEnabled == true)
                                {
                                    StringBuilder sb = new StringBuilder();
                                    foreach(PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache requestPlayer in response.guild.requestPlayers)
                                    {
                                        sb.AppendLine("requestPlayer.nickname : " + requestPlayer.nickname);
                                    }
                                }
                            }
                        }

                        // No lobby-state request follows here, so guild slots get states only when
                        // the ten-second timer in Update fires.
                        CreateMatchingUserListSlot();
                        m_listMatchingUserInfo.Clear();
                    }
                }
                break;
            default:
                break;
        }
    }

    #endregion // GetGuild

    #region GetFriends

    private void SendNetworkGetFriends()
    {
        EodUIManager.Get.CreateWaitingUI(true, true);

        eventHandlerGetFriends = EodNetworkManager.Get.GetEventHandlerTest<GetFriendsEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GetFriends);
        eventHandlerGetFriends.OnTransfer = new NetworkEvent<
            PelveBex.EvilOfDarkness.Protocol.Game.GetFriends.Request,
            PelveBex.EvilOfDarkness.Protocol.Game.GetFriends.Response>.CallbackTransfer(OnTransferGetFriends);
        eventHandlerGetFriends.OnComplete = new NetworkEvent<
            PelveBex.EvilOfDarkness.Protocol.Game.GetFriends.Request,
            PelveBex.EvilOfDarkness.Protocol.Game.GetFriends.Response>.CallbackComplete(OnCompleteGetFriends);
        eventHandlerGetFriends.Transfer();
    }

    private void OnTransferGetFriends(PelveBex.EvilOfDarkness.Protocol.Game.GetFriends.Request request)
    {
        // 자동로그인 정보
        CAutoLoginAccount autoLoginAccout = new CAutoLoginAccount();
        // Unlike GetGuild, the character ID is set even when the auto-login account fails to load.
        if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccout) == true)
        {
            request.authenticationNumber = System.UInt64.Parse(autoLoginAccout.strAutoLoginNumber);
        }

        PelveBex.EvilOfDarkness.Data.CharacterInfo eodCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if(eodCharacterInfo != null)
        {
            request.characterId = eodCharacterInfo.CharacterID;
        }
    }

    private void OnCompleteGetFriends(int result, PelveBex.EvilOfDarkness.Protocol.Game.GetFriends.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        // The result code is not read; a non-null response with a friend list is enough to rebuild
        // the slots.
        if(response != null)
        {
            if(response.friends != null)
            {
                foreach(PelveBex.EvilOfDarkness.Protocol.Common.Data.Friend friendData in response.friends)
                {
                    CMatchingUserInfo userInfo = new CMatchingUserInfo();
                    userInfo.strNickName = friendData.playerCache.nickname;
                    userInfo.characterClass = friendData.playerCache.characterClass;
                    userInfo.characterLevel = friendData.playerCache.characterLevel;
                    userInfo.guardianLevel = friendData.playerCache.guardianLevel;
                    userInfo.guildCode = friendData.playerCache.guild;
                    if(userInfo.strNickName != EodDataManager.Get.Nickname)
                    {
                        m_listMatchingUserInfo.Add(userInfo);
                    }
                }

                CreateMatchingUserListSlot();
                // The chat request is skipped when no entry other than the player remains.
                if(m_listMatchingUserInfo.Count > 0)
                {
                    // All remaining nicknames go to the chat server in one request, so friend
                    // slots get lobby states right away instead of waiting for the timer.
                    string[] strUserName = new string[m_listMatchingUserInfo.Count];

                    for(int i = 0; i < m_listMatchingUserInfo.Count; ++i)
                    {
                        strUserName[i] = m_listMatchingUserInfo[i].strNickName;
                    }
                    SendChatServerUserState(strUserName);
                }

                m_listMatchingUserInfo.Clear();
            }
        }
    }

    #endregion // GetFriend

    #region SearchFriend

    private void SendNetworkSearchFriend()
    {
        // The waiting UI is removed at the start of OnCompleteSearchFriend in every case.
        EodUIManager.Get.CreateWaitingUI(true, true);

        eventHandlerSearchFriend = EodNetworkManager.Get.GetEventHandlerTest<SearchFriendEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.SearchFriend);
        eventHandlerSearchFriend.OnTransfer = new NetworkEvent<
            PelveBex.EvilOfDarkness.Protocol.Game.SearchFriend.Request,
            PelveBex.EvilOfDarkness.Protocol.Game.SearchFriend.Response>.CallbackTransfer(OnTransferSearchFriend);
        eventHandlerSearchFriend.OnComplete = new NetworkEvent<
            PelveBex.EvilOfDarkness.Protocol.Game.SearchFriend.Request,
            PelveBex.EvilOfDarkness.Protocol.Game.SearchFriend.Response>.CallbackComplete(OnCompleteSearchFriend);
        eventHandlerSearchFriend.Transfer();
    }

    private void OnTransferSearchFriend(PelveBex.EvilOfDarkness.Protocol.Game.SearchFriend.Request request)
    {
        // 자동로그인 정보
        CAutoLoginAccount autoLoginAccout = new CAutoLoginAccount();
        if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccout) == true)
        {
            request.authenticationNumber = System.UInt64.Parse(autoLoginAccout.strAutoLoginNumber);
        }

        PelveBex.EvilOfDarkness.Data.CharacterInfo eodCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if(eodCharacterInfo != null)
        {
            request.characterId = eodCharacterInfo.CharacterID;
        }

        // The nickname comes from the value captured off the input field, not from a fresh read of
        // it.
        request.nickname = m_strSerchNickName;
    }

    private void OnCompleteSearchFriend(int result, PelveBex.EvilOfDarkness.Protocol.Game.SearchFriend.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        // A response with a player cache replaces all slots with that single user; if the user is
        // the player, the list ends up empty. A null response shows an OK message chosen by result
        // code instead.
        if(response != null)
        {
            PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache userPlayerCacher = response.playerCache;
            if(userPlayerCacher != null)
            {
                DeleteUserListSlot();

                CMatchingUserInfo userInfo = new CMatchingUserInfo();
                userInfo.strNickName = userPlayerCacher.nickname;
                userInfo.characterClass = userPlayerCacher.characterClass;
                userInfo.characterLevel = userPlayerCacher.characterLevel;
                userInfo.guardianLevel = userPlayerCacher.guardianLevel;
                userInfo.guildCode = userPlayerCacher.guild;

                if(userInfo.strNickName != EodDataManager.Get.Nickname)
                {
                    m_listMatchingUserInfo.Add(userInfo);
                }

                CreateMatchingUserListSlot();
                if(m_listMatchingUserInfo.Count > 0)
                {
                    string[] strUserName = new string[m_listMatchingUserInfo.Count];

                    for(int i = 0; i < m_listMatchingUserInfo.Count; ++i)
                    {
                        strUserName[i] = m_listMatchingUserInfo[i].strNickName;
                    }
                    SendChatServerUserState(strUserName);
                }

                m_listMatchingUserInfo.Clear();
            }
        }
        else
        {
            switch(result)
            {
                // This code shows the same text as searching for one's own nickname; every other
                // failure shows one general text.
                case PelveBex.EvilOfDarkness.Result.Game.SearchFriend.eResultCode.E_DATABASE_GET_CACHE_CHARACTER:
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(253));
                    break;
                default:
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(193));
                    break;
            }
        }
    }

    #endregion // SearchFriend
}
