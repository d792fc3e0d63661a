/*
 * Renders one guild member row: the class icon, the level and nickname with rank, the time since
 * last login or a lobby status text, and banish, view-equipment and attendance buttons. Which
 * buttons show depends on whether the row is the local player and on the local player's rank.
 * SetEodUIGuildMembershipSlot stores the member's PlayerCache and runs the display setters. That
 * same object is later read and changed by the network callbacks. Each button click fetches an
 * event handler, attaches an OnTransfer callback that fills the request and an OnComplete callback
 * that removes the waiting UI, then starts the transfer; success results are written into the
 * guild window's data, which is then refreshed.
 */
using UnityEngine;
using static PelveBex.EvilOfDarkness.Protocol.Game.ViewPlayerCharacter;
using static PelveBex.EvilOfDarkness.Protocol.Game.BanishGuildMember;
using static PelveBex.EvilOfDarkness.Protocol.Game.AttendGuild;

public sealed class EodUIGuildMembershipSlot : MonoBehaviour
{
    public EodUIButtonExtension buttonBanish;
    public EodUIButtonExtension buttonViewEquipItems;
    public EodUIButtonExtension buttonAttendance;

    public UISprite spriteThumbnailIcon;
    public UILabel labelCharacterInfo;
    public UILabel labelLastAccessTime;
    public UILabel m_labelGuildUser;
    public UILabel labelContribute;

    /// <summary>
    /// The member shown by this row. SetLobbyState and a successful attendance write back into it,
    /// and a successful banish removes it from the guild's member array by matching it with ==.
    /// </summary>
    PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache guildMemberData;

    /// <summary>
    /// Each handler field holds the handler from the most recent request of its kind and is
    /// reassigned on every send.
    /// </summary>
    BanishGuildMemberEvent banishGuildMemberEvent;
    AttendGuildEvent attendGuildEvent;
    ViewPlayerCharacterEvent viewPlayerCharacterEvent;
        
    /// <summary>
    /// Cleared by Init and filled from the member record in SetCharacterInfo, so it stays empty
    /// when the slot is given null data.
    /// </summary>
    public string m_strNickName;

    /// <summary>
    /// Holds the last value passed to SetLobbyState; nothing in this class reads it.
    /// </summary>
    public int m_userState;

    /// <summary>
    /// When true, the icon, the level and the profile opened by view-equipment use the
    /// representative-character fields instead of the current character fields.
    /// </summary>
    bool m_isShowRepresentChara;

    public void Init()
    {
        m_strNickName = string.Empty;

    }

    /// <summary>
    /// Entry point for filling the row. The flag is stored before the null check, so it stays set
    /// even when there is no data. Init then clears the nickname. With null data the method returns
    /// before any label or button is touched, so the row keeps whatever it showed before.
    /// </summary>
    public void SetEodUIGuildMembershipSlot(PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache guildMemberData, bool isRepresent = false)
    {
        m_isShowRepresentChara = isRepresent;
        Init();
        this.guildMemberData = guildMemberData;
        if (guildMemberData == null) return;

        SetThumnailImage();
        SetCharacterInfo();
        SetLastAccessTime();

        // A missing attendance button marks the guild-battle layout, where only the view-equipment
        // button is managed.
        if (buttonAttendance != null)
        {
            SetButtonState();
        }
        else
        {
            SetButtonStateGuildBattle();
        }
    }

    /// <summary>
    /// Optional label: prefabs without a contribution label simply ignore the value.
    /// </summary>
    public void SetContributePoint(uint point)
    {
        if (labelContribute != null)
        {
            labelContribute.text = point.ToString();
        }
    }

    void SetThumnailImage()
    {
        // The class number is cast directly to the eClass enum for the table lookup.
        sbyte classNo = m_isShowRepresentChara ? guildMemberData.representativeCharacterClass : guildMemberData.characterClass;

        PelveBex.EvilOfDarkness.GameDatascript.Character characterInfo
            = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass((PelveBex.EvilOfDarkness.Define.Character.eClass)classNo);
        // If the class has no table entry or no icon name, the sprite keeps its previous name
        // instead of being cleared.
        if (characterInfo != null && !string.IsNullOrEmpty(characterInfo.iconImageName))
        {
            spriteThumbnailIcon.spriteName = characterInfo.iconImageName;
        }
    }

    void SetCharacterInfo()
    {
        int characterLevel = m_isShowRepresentChara ? guildMemberData.representativeCharacterLevel : guildMemberData.characterLevel;
        int guardianLevel = guildMemberData.guardianLevel;

        m_strNickName = guildMemberData.nickname;

        string strGuildMembership = string.Empty;

        // Rank text comes from the text table by id. Any value outside the three known ranks falls
        // back to the same text as Common.
        switch ((eGuildMembership)guildMemberData.guildMembership)
        {
            case eGuildMembership.GuildMaster:
                strGuildMembership = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72039);
                break;
            case eGuildMembership.Officer:
                strGuildMembership = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72040);
                break;
            case eGuildMembership.Common:
                strGuildMembership = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72041);
                break;
            default:
                strGuildMembership = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72041);
                break;
        }

        // Example: character level 45 and guardian level 3 give "Lv.45 (GD Lv.3)" and a line
        // break, followed by the nickname and the bracketed rank.
        string characterLebel = string.Format("Lv.{0} (GD Lv.{1})\n", characterLevel, guardianLevel);
        // NGUI color tags color the nickname and the rank differently; [-] ends the color run.
        string strGuildInfo = string.Format("[FFaF2F]{0}[73D2F9FF]({1})[-]", m_strNickName, strGuildMembership);

        labelCharacterInfo.text = characterLebel + strGuildInfo;
    }

    void SetLastAccessTime()
    {
        // The local player's own row always shows the minutes-ago text with 0 rather than a
        // computed gap.
        if (guildMemberData.userId == EodDataManager.Get.PlayerID)
        {
            labelLastAccessTime.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72038), 0);
            return;
        }

        System.DateTime serverTime = EodGameManager.Get.ServerdateTime;
        System.DateTime lastAccess = guildMemberData.lastLoginDatetime;
        // The gap is measured against the server clock, not the device clock.
        System.TimeSpan diffTime = serverTime.Subtract(lastAccess);

        // These are TimeSpan components, not totals. For example, a gap of 2 days, 3 hours and 15
        // minutes gives day 2, hour 3 and min 15, so the day text is chosen with (2, 3). A
        // 45-minute gap falls through to the minutes text with 45.
        int day = diffTime.Days;
        int hour = diffTime.Hours;
        int min = diffTime.Minutes;

        if (day > 0)
        {
            labelLastAccessTime.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72036), day, hour);
            return;
        }
        else if (hour > 0)
        {
            labelLastAccessTime.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72037), hour, min);
            return;
        }
        labelLastAccessTime.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72038), min);
    }
    
    /// <summary>
    /// Both buttons are hidden first, so each branch below only switches on what it needs.
    /// </summary>
    void SetButtonState()
    {
        buttonBanish.gameObject.SetActive(false);
        buttonViewEquipItems.gameObject.SetActive(false);

        // Only calendar dates are compared. Attending yesterday at 23:59 and checking today at
        // 00:01 gives Days = 1, which counts as not yet attended today.
        System.TimeSpan timeSpan = EodGameManager.Get.ServerdateTime.Date.Subtract(guildMemberData.guildAttendanceDateTime.Date);
        // For another member's row, the attendance button is always inactive and its text only
        // reports that member's status.
        if (guildMemberData.userId != EodDataManager.Get.PlayerID)
        {
            buttonViewEquipItems.gameObject.SetActive(true);

            // Banish appears only when the local player's stored rank is GuildMaster.
            if(EodDataManager.Get.m_GuildMembership == eGuildMembership.GuildMaster) // 길마일 경우에만 보임
                buttonBanish.gameObject.SetActive(true);
            buttonAttendance.Active(false);

            if (timeSpan.Days > 0)
            {
                buttonAttendance.Text = "미출석";
            }
            else
            {
                buttonAttendance.Text = "출석완료";
            }
        }
        else
        {
            // On the player's own row, the attendance button is active only while today's
            // attendance is still outstanding. Banish and view-equipment stay hidden.
            if (timeSpan.Days > 0)
            {
                buttonAttendance.Text = "출석하기";
                buttonAttendance.Active(true);
            }
            else
            {
                buttonAttendance.Text = "출석완료";
                buttonAttendance.Active(false);
            }
        }
    }

    /// <summary>
    /// In the guild-battle layout, the own row hides view-equipment and every other row shows it.
    /// </summary>
    void SetButtonStateGuildBattle()
    {
        if (guildMemberData.userId != EodDataManager.Get.PlayerID)
        {
            buttonViewEquipItems.gameObject.SetActive(true);
        }
        else
        {
            buttonViewEquipItems.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// States 2 to 10 each stamp the member's last login with the current server time and show a
    /// matching status text. Any other value recomputes the normal elapsed-time text. Because of
    /// the stamp, calling SetLobbyState(2) and later SetLobbyState(0) shows the time elapsed since
    /// that first call.
    /// </summary>
    public void SetLobbyState(int nState)
    {
        m_userState = nState;
        switch (nState)
        {
            case 2:
                guildMemberData.lastLoginDatetime = EodGameManager.Get.ServerdateTime;
                labelLastAccessTime.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21402);
                break;
            case 3:
                guildMemberData.lastLoginDatetime = EodGameManager.Get.ServerdateTime;
                labelLastAccessTime.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21404);
                break;
            case 4:
                guildMemberData.lastLoginDatetime = EodGameManager.Get.ServerdateTime;
                labelLastAccessTime.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21405);
                break;
            case 5:
                guildMemberData.lastLoginDatetime = EodGameManager.Get.ServerdateTime;
                labelLastAccessTime.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21406);
                break;
            case 6:
                guildMemberData.lastLoginDatetime = EodGameManager.Get.ServerdateTime;
                labelLastAccessTime.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21407);
                break;
            case 7:
                guildMemberData.lastLoginDatetime = EodGameManager.Get.ServerdateTime;
                labelLastAccessTime.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21408);
                break;
            case 8:
                guildMemberData.lastLoginDatetime = EodGameManager.Get.ServerdateTime;
                labelLastAccessTime.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21409);
                break;
            case 9:
                guildMemberData.lastLoginDatetime = EodGameManager.Get.ServerdateTime;
                labelLastAccessTime.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21410);
                break;
            case 10:
                guildMemberData.lastLoginDatetime = EodGameManager.Get.ServerdateTime;
                labelLastAccessTime.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21411);
                break;
            default:
                SetLastAccessTime();
                break;
        }
    }

    public void OnClickBanish()
    {
        // Clicks made while more than one finger is touching are ignored. The same guard is used
        // by every click handler here.
        if (Input.touchCount > 1)
        {
            return;
        }

        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
        // Only the OK choice of the confirmation dialog sends the banish request.
        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, "정말 추방하시겠습니까?", SendNetworkEventBanishGuildMember);
    }

    public void OnClickViewEquipItems()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        SendNetworkViewPlayerCharacter();
    }

    public void OnClickAttendance()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        SendNetworkEventAttendGuild();
    }

    /// <summary>
    /// The waiting UI shown here is removed in OnCompleteBanishGuildMember, whatever the result.
    /// The callbacks are assigned before Transfer so they are in place when it runs.
    /// </summary>
    void SendNetworkEventBanishGuildMember()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        banishGuildMemberEvent = EodNetworkManager.Get.GetEventHandlerTest<BanishGuildMemberEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.BanishGuildMember);
        banishGuildMemberEvent.OnTransfer = OnTransferBanishGuildMember;
        banishGuildMemberEvent.OnComplete = OnCompleteBanishGuildMember;
        banishGuildMemberEvent.Transfer();
    }

    /// <summary>
    /// The request is filled only when the auto-login account loads from the registry. The target
    /// is sent as the member's userId, and the ids are set only if the selected character is found.
    /// </summary>
    void OnTransferBanishGuildMember(PelveBex.EvilOfDarkness.Protocol.Game.BanishGuildMember.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount) == true)
        {
            request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);

            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
                request.guildMemberId = guildMemberData.userId;
            }
        }
    }

    void OnCompleteBanishGuildMember(int result, PelveBex.EvilOfDarkness.Protocol.Game.BanishGuildMember.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        switch (result)
        {
            // Only Success changes data. The member array is copied into a list, this row's record
            // is removed, and the array is replaced. The guild window is refreshed even when no
            // match was found.
            case PelveBex.EvilOfDarkness.Result.Common.Success:
                EodUIGuild Guild = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
                if(Guild != null)
                {
                    System.Collections.Generic.List<PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache> buffMemberList
                        = new System.Collections.Generic.List<PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache>(Guild.GuildData.members);

                    var findData = buffMemberList.Find(target => target == guildMemberData);
                    if (findData != null)
                    {
                        buffMemberList.Remove(findData);
                        Guild.GuildData.members = buffMemberList.ToArray();
                    }

                    Guild.RefreshGuildInfo(Guild.GuildData);

                }
                break;
        }
    }

    void SendNetworkEventAttendGuild()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // Same send pattern as banish. The request carries no target because attendance is
        // recorded for the local player's selected character.
        attendGuildEvent = EodNetworkManager.Get.GetEventHandlerTest<AttendGuildEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.AttendGuild);
        attendGuildEvent.OnTransfer = OnTransferAttendGuild;
        attendGuildEvent.OnComplete = OnCompleteAttendGuild;
        attendGuildEvent.Transfer();
    }

    void OnTransferAttendGuild(PelveBex.EvilOfDarkness.Protocol.Game.AttendGuild.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount) == true)
        {
            request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);

            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
            }
        }
    }

    void OnCompleteAttendGuild(int result, PelveBex.EvilOfDarkness.Protocol.Game.AttendGuild.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.Success:
                if (response != null)
                {
                    // Stamping today's server time makes the SetButtonState call that follows see
                    // Days = 0 and switch to the attended state.
                    guildMemberData.guildAttendanceDateTime = EodGameManager.Get.ServerdateTime;

                    SetButtonState();

                    EodUIGuild Guild = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
                    if(Guild != null)
                    {
                        // The guild's level and experience from the response are copied into the
                        // window's data before it redraws.
                        Guild.GuildData.level = response.guildLevel;
                        Guild.GuildData.experience = response.guildExperience;

                        Guild.RefreshGuildInfo(Guild.GuildData);
                    }
                }
                break;
        }
    }

    void SendNetworkViewPlayerCharacter()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        viewPlayerCharacterEvent = EodNetworkManager.Get.GetEventHandlerTest<ViewPlayerCharacterEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.ViewPlayerCharacter);
        viewPlayerCharacterEvent.OnTransfer = OnTransferViewPlayerCharacter;
        viewPlayerCharacterEvent.OnComplete = OnCompleteViewPlayerCharacter;
        viewPlayerCharacterEvent.Transfer();
    }

    /// <summary>
    /// Unlike the other request builders, the character id and the target userId are set even when
    /// the auto-login account fails to load.
    /// </summary>
    void OnTransferViewPlayerCharacter(PelveBex.EvilOfDarkness.Protocol.Game.ViewPlayerCharacter.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount) == true)
        {
            request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);
        }

        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            request.characterId = characterInfo.CharacterID;
        }

        request.otherUserId = guildMemberData.userId;
    }

    /// <summary>
    /// The result code is not checked. The window opens whenever the response and its character
    /// list are non-null.
    /// </summary>
    void OnCompleteViewPlayerCharacter(int result, PelveBex.EvilOfDarkness.Protocol.Game.ViewPlayerCharacter.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        if (response != null)
        {
            if (response.otherPlayerCharacters != null)
            {
                EodUIFriendViewWindow viewWindow = EodUIManager.Get.GenerateUIUnit("FriendViewWindow") as EodUIFriendViewWindow;
                if (viewWindow != null)
                {
                    EodStateManager.Get.InState(eStatePosition.FriendViewWindow);
                    viewWindow.SetVisible(true);
                    PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache userInfo = null;

                    //저장된 캐릭터 정보가 대표 캐릭터라면 대표 캐릭터 정보로 셋팅해준다
                    if (m_isShowRepresentChara)
                    {
                        // In representative mode, the fourth, sixth and seventh constructor
                        // arguments get the representative id, level and class instead of the
                        // last-played values, so the window shows the representative character.
                        userInfo = new PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache(
                            guildMemberData.userId,
                            guildMemberData.nickname,
                            guildMemberData.guardianLevel,
                            guildMemberData.representativeCharacterId,
                            guildMemberData.lastLoginDatetime,
                            guildMemberData.representativeCharacterLevel,
                            guildMemberData.representativeCharacterClass,
                            guildMemberData.representativeCharacterId,
                            guildMemberData.representativeCharacterLevel,
                            guildMemberData.representativeCharacterClass,
                            guildMemberData.guild,
                            guildMemberData.guildAttendanceDateTime);
                    }
                    else //마지막 플레이 캐릭터로 셋팅해준다
                    {
                        userInfo = new PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache(
                            guildMemberData.userId,
                            guildMemberData.nickname,
                            guildMemberData.guardianLevel,
                            guildMemberData.lastPlayedCharacterId,
                            guildMemberData.lastLoginDatetime,
                            guildMemberData.characterLevel,
                            guildMemberData.characterClass,
                            guildMemberData.representativeCharacterId,
                            guildMemberData.representativeCharacterLevel,
                            guildMemberData.representativeCharacterClass,
                            guildMemberData.guild,
                            guildMemberData.guildAttendanceDateTime);
                    }

                    viewWindow.SetEodUIFriendViewWindow(EodUIFriendViewWindow.eUserType.GuildMember, response.otherPlayerCharacters, userInfo, response.guildName, true);
                }
            }
        }
    }
}
