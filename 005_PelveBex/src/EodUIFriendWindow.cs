/*
 * Drives the friend window's four tabbed panels: game friends, adding friends, Facebook
 * invitations and Facebook friends. Showing the window runs Initialize. Initialize shows the game
 * friend panel, clears both notice markers, then turns on any marker whose lobby notice state is
 * set. Each tab click destroys existing slots, records the tab in m_eFriendType, shows only that
 * panel and asks its manager to load. The two friend list properties pass updates between panels,
 * and going back or closing updates the lobby's friend notice or the attached notice states.
 */
using System.Collections.Generic;
using UnityEngine;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;

public sealed class EodUIFriendWindow : EodUIBase
{
    public EodUIGameFriendManager m_gameFriendManager;
    public EodUIAddFriendManager m_addFriendManager;
    public EodUIFacebookInvitationManager m_facebookInvitationManager;
    public EodUIFacebookFriendManager m_facebookFriendManager;

    public GameObject m_noticeFriendTrophy;
    public GameObject m_noticeFriendProposal;

    public UIToggle m_gameFriendTab;
    public UIToggle m_addFriendTab;
    public UIToggle m_facebookInvitationTab;
    public UIToggle m_facebookFriendTab;

    /// <summary>
    /// Looked up on the same GameObject in Awake; it may be null, which OnClose checks before use.
    /// </summary>
    EodUIFriendNoticeStates noticeStates;

    /// <summary>
    /// The currently selected tab, written by Initialize and by each tab click handler before the
    /// matching panel is shown.
    /// </summary>
    public eFriendType m_eFriendType;

    List<PlayerCache> facebookFriends;
    /// <summary>
    /// Setting this list makes the game friend panel refresh each of its slots' Facebook marks, so
    /// a new Facebook list shows up on game friend slots.
    /// </summary>
    public List<PlayerCache> FacebookFriends
    {
        get
        {
            return facebookFriends;
        }
        set
        {
            facebookFriends = value;
            m_gameFriendManager.SetFacebookFriendsUpdate();
        }
    }

    List<Friend> gameFriends;
    /// <summary>
    /// Assigned by the game friend panel when its friend list arrives; the setter then tells the
    /// Facebook friend panel that game friends changed.
    /// </summary>
    public List<Friend> GameFriends
    {
        get
        {
            return gameFriends;
        }
        set
        {
            gameFriends = value;
            m_facebookFriendManager.SetGameFriendsUpdate();
        }
    }

    void Awake()
    {
        noticeStates = GetComponent<EodUIFriendNoticeStates>();
    }

    void Start()
    {

    }

    void Update()
    {

    }
    //----------------------------------------------------
    public void Initialize()
    {
        InitializeText();

        // Every open resets to the game friend tab, whichever tab was used last.
        m_eFriendType = eFriendType.eGameFriend;
        ActivTypeFriendInfoManager(m_eFriendType);

        // Both markers are cleared first because SetFriendWindowNoticeState only ever turns
        // markers on; together the two steps leave each marker matching the lobby state.
        ActiveNoticeFriendTrophy(false);
        ActiveNoticeFriendProposal(false);

        SetFriendWindowNoticeState();

        // Marks the game friend toggle as the one that starts selected.
        m_gameFriendTab.startsActive = true;

        // The Facebook friend list is requested only while the Facebook SDK reports a logged-in
        // user.
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            m_facebookFriendManager.GetFacebookFriends();
        }
    }

    void InitializeText()
    {
    }

    //----------------------------------------------------
    public void ActiveNoticeFriendTrophy(bool bCheck)
    {
        NGUITools.SetActive(m_noticeFriendTrophy, bCheck);
    }
    //------------------------------------------
    public void ActiveNoticeFriendProposal(bool bCheck)
    {
        NGUITools.SetActive(m_noticeFriendProposal, bCheck);
    }
    //----------------------------------------------------
    public void ActivTypeFriendInfoManager(eFriendType eType)
    {
        // All four panels are hidden before the chosen one is shown, so at most one is active; a
        // value outside the four cases leaves every panel hidden.
        NGUITools.SetActive(m_gameFriendManager.gameObject, false);
        NGUITools.SetActive(m_addFriendManager.gameObject, false);
        NGUITools.SetActive(m_facebookInvitationManager.gameObject, false);
        NGUITools.SetActive(m_facebookFriendManager.gameObject, false);

        switch (eType)
        {
            case eFriendType.eGameFriend: NGUITools.SetActive(m_gameFriendManager.gameObject, true); break;
            case eFriendType.eAddFriend: NGUITools.SetActive(m_addFriendManager.gameObject, true); break;
            case eFriendType.eFacebookInvitation: NGUITools.SetActive(m_facebookInvitationManager.gameObject, true); break;
            case eFriendType.eFacebookFriend: NGUITools.SetActive(m_facebookFriendManager.gameObject, true); break;
        }
    }
    //----------------------------------------------------
    public void DeleteAllManagerSlot()
    {
        // Destroys the game friend slots and the add-friend proposal and recommendation slots; the
        // Facebook panels are not cleared here.
        m_gameFriendManager.DeleteGameFriendSlot();

        m_addFriendManager.DeleteProposalFriendSlot();
        m_addFriendManager.DeleteRecommendationFriendSlot();
    }
    public override void SetVisible(bool visible)
    {
        // Each time the window is shown, Initialize runs again; hiding only runs the base
        // behaviour.
        base.SetVisible(visible);

        if (visible)
            Initialize();
    }
    //------------------------------------------
    //----------------------------------------------------
    public void SetFriendInfoManager(eFriendType eType)
    {
        // Asks the chosen panel's manager to load its content; for game friends this sends the
        // GetFriends request.
        switch (eType)
        {
            case eFriendType.eGameFriend: m_gameFriendManager.SetEodUIGameFriendManager(); break;
            case eFriendType.eAddFriend: m_addFriendManager.SetEodUIAddFriendManager(); break;
            case eFriendType.eFacebookInvitation: m_facebookInvitationManager.SetEodUIFacebookInvitationManager(); break;
            case eFriendType.eFacebookFriend: m_facebookFriendManager.SetEodUIFacebookFriendManager(); break;
        }
    }
    //----------------------------------------------------
    public void SetFriendAllNoticeState(bool bCheck)
    {
        // Gets the lobby UI by name and passes the flag to its friend trophy state; if the lobby
        // or its notice states component is missing, nothing happens.
        EodUILobby pUILobby = EodUIManager.Get.GenerateUIUnit("Lobby", null) as EodUILobby;

        if (pUILobby != null)
        {
            EodUILobbyNoticeStates pLobbyNoticeStates = pUILobby.GetComponent<EodUILobbyNoticeStates>();

            if (pLobbyNoticeStates != null)
            {
                pLobbyNoticeStates.SetFriendTrophyState(bCheck);
            }
        }   // end if
    }
    //------------------------------------------
    public void SetFriendWindowNoticeState()
    {
        EodUILobby pUILobby = EodUIManager.Get.GenerateUIUnit("Lobby", null) as EodUILobby;

        if (pUILobby != null)
        {
            EodUILobbyNoticeStates pLobbyNoticeStates = pUILobby.GetComponent<EodUILobbyNoticeStates>();

            if (pLobbyNoticeStates != null)
            {
                // Only true states are applied, so this method never hides a marker.
                if (pLobbyNoticeStates.m_checkTrophyState)
                {
                    ActiveNoticeFriendTrophy(pLobbyNoticeStates.m_checkTrophyState);
                }   // end if

                if (pLobbyNoticeStates.m_checkAddFriendState)
                {
                    ActiveNoticeFriendProposal(pLobbyNoticeStates.m_checkAddFriendState);
                }   // end if
            }   // end if
        }   // end if
    }
    //----------------------------------------------------
    public void ClickGameFriendTab()
    {
        // Taps made with more than one finger are ignored.
        if (Input.touchCount > 1)
        {
            return;
        }

        // Acts only when this tab's toggle is on, so a toggle being switched off does not reload
        // anything.
        if (!m_gameFriendTab.value)
        {
            return;
        }

        // Old slots are destroyed before the new panel loads, so slots from an earlier load do not
        // pile up in the grid.
        DeleteAllManagerSlot();

        m_eFriendType = eFriendType.eGameFriend;

        ActivTypeFriendInfoManager(m_eFriendType);

        SetFriendInfoManager(m_eFriendType);
    }
    //----------------------------------------------------
    public void ClickAddFriendTab()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        if (!m_addFriendTab.value)
        {
            return;
        }

        // Same order as the game friend tab: clear slots, record the tab, show its panel, then
        // load it.
        DeleteAllManagerSlot();

        m_eFriendType = eFriendType.eAddFriend;

        ActivTypeFriendInfoManager(m_eFriendType);

        SetFriendInfoManager(m_eFriendType);
    }
    //----------------------------------------------------
    public void ClickFacebookInvitationTab()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        if (!m_facebookInvitationTab.value)
        {
            return;
        }

        DeleteAllManagerSlot();

        m_eFriendType = eFriendType.eFacebookInvitation;

        ActivTypeFriendInfoManager(m_eFriendType);

        SetFriendInfoManager(m_eFriendType);
    }
    //----------------------------------------------------
    public void ClickFacebookFriendTab()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        if (!m_facebookFriendTab.value)
        {
            return;
        }

        DeleteAllManagerSlot();

        m_eFriendType = eFriendType.eFacebookFriend;

        ActivTypeFriendInfoManager(m_eFriendType);

        SetFriendInfoManager(m_eFriendType);
    }
    //----------------------------------------------------
    public void OnClickGoToBack()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Lets the lobby recompute its friend notice before this state is left.
        EodUILobby pUILobby = EodUIManager.Get.GenerateUIUnit("Lobby", null) as EodUILobby;

        if (pUILobby != null)
        {
            EodUILobbyNoticeStates pLobbyNoticeStates = pUILobby.GetComponent<EodUILobbyNoticeStates>();

            if (pLobbyNoticeStates != null)
            {
                pLobbyNoticeStates.UpdateFriendNotice();
            }   // end if
        }

        // OutState runs even when the lobby or its notice states component is not found.
        EodStateManager.Get.OutState();
    }

    public void OnClose()
    {
        if (noticeStates != null)
            noticeStates.CloseFriend();

        // Removes the UI registered as FriendWindow, the same name the game friend panel uses to
        // find this window.
        EodUIManager.Get.RemoveUI("FriendWindow");
    }

    public void OnClickCloseFriend()
    {
    }
}
