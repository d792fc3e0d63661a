/*
 * Hosts the ranking window, which places one of three sub-panels (player-versus-player,
 * transcendence or guild ranking) under a main panel, chosen by which tab toggle is on.
 * SetRankingBaseState records a town type and checks the matching tab. SetVisible(true) runs
 * Initialize, which refreshes the labels and, only when no town type is recorded, destroys panels
 * and unchecks every tab. A tab click stores the chosen main tab type, and CreateSelectRankPopup
 * destroys all sub-panels before building the one for that type. Server ranking data reaches the
 * live sub-panel through the SetReceive methods and is dropped when that panel doesn't exist.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIRankingInfoWindow : EodUIBase
{
    /// <summary>
    /// Sub-panel instances made by the Create methods. At most one is non-null after
    /// CreateSelectRankPopup, because it destroys all three before building one.
    /// </summary>
    public EodUIPlayerVsPlayerRanking m_objectPlayerVsPlayerRanking = null;
    public EodUITranscendenceRanking m_objectTranscendenceRanking = null;
    
    public EodUIGuildRanking m_objectGuildRanking = null;

    public GameObject m_mainPanel = null;

    public UIToggle m_PvPTab = null;
    public UIToggle m_transcendenceDungeonTab = null;
    public UIToggle m_guildTab = null;

    public UILabel m_labelMainTitle = null;
    public UILabel m_labelPvPTab = null;
    public UILabel m_labelTranscendenceDungeonTab = null;
    public UILabel m_labelGuildTab = null;

    /// <summary>
    /// Town type handed in by SetRankingBaseState. While it is eNone, Initialize tears down panels
    /// and tabs; otherwise the earlier selection survives the window being shown again.
    /// </summary>
    public eTownTypeCode m_nowRankingType = eTownTypeCode.eNone;
    /// <summary>
    /// Main tab chosen by the last tab click. CreateSelectRankPopup builds a panel only for
    /// ePvP_Tab, eTranscendence_Tab or eGuild_Tab, so eNone leaves the main panel empty.
    /// </summary>
    public eRankMainTabType m_eRankMainTabType = eRankMainTabType.eNone;
    /// <summary>
    /// Both grade selections are reset to 0 by every Initialize call.
    /// </summary>
    public int m_nowSelectTotalRankGradeNumber = 0;
    public int m_nowSelectPartyRankGradeNumber = 0;
    ///////////////////////////////////////////////////////////////////////////////////////////////
    // 유니티 함수
    private void Awake()
    {

    }
    
    private void Start()
    {

    }
    
    private void Update()
    {

    }
    
    #region MainFunction
    /// <summary>
    /// Runs each time the window becomes visible. Labels are always refreshed, but sub-panels and
    /// tab state are torn down only in the eNone case, so a window opened through
    /// SetRankingBaseState keeps its checked tab.
    /// </summary>
    public void Initialize()
    {
        InitializeText();
        m_nowSelectTotalRankGradeNumber = 0;
        m_nowSelectPartyRankGradeNumber = 0;

        if (m_nowRankingType == eTownTypeCode.eNone)
        {
            // The player-versus-player and hard-dungeon panels are destroyed here, and the guild
            // panel reference is kept.
            DeletePlayerVsPlayerRanking();
            DeleteTranscendenceRanking();

            // Both startsActive and value are cleared, so each toggle is unchecked now and also
            // starts unchecked.
            m_PvPTab.startsActive = false;
            m_PvPTab.value = false;

            m_transcendenceDungeonTab.startsActive = false;
            m_transcendenceDungeonTab.value = false;

            m_guildTab.startsActive = false;
            m_guildTab.value = false;
            
            m_nowRankingType = eTownTypeCode.eNone;
            // With the main tab type cleared, a CreateSelectRankPopup call made before any tab
            // click creates nothing.
            m_eRankMainTabType = eRankMainTabType.eNone;
        }
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////
    // Text 초기화
    private void InitializeText()
    {
        // The labels are emptied and then filled from the text table for the current language,
        // once per Initialize call.
        m_labelMainTitle.text = string.Empty;
        m_labelPvPTab.text = string.Empty;
        m_labelTranscendenceDungeonTab.text = string.Empty;
        m_labelGuildTab.text = string.Empty;

        m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21327);
        m_labelPvPTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21030);
        m_labelTranscendenceDungeonTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(15001);
        m_labelGuildTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21204);
    }
    #endregion

    #region 순위 정보 삭제 Function
    /// <summary>
    /// Each Delete method destroys the sub-panel's whole GameObject and nulls the field. Repeat
    /// calls then do nothing, and the SetReceive methods stop forwarding to that panel.
    /// </summary>
    public void DeletePlayerVsPlayerRanking()
    {
        if (m_objectPlayerVsPlayerRanking != null)
        {
            Destroy(m_objectPlayerVsPlayerRanking.gameObject);
            m_objectPlayerVsPlayerRanking = null;
        }
    }
    
    public void DeleteTranscendenceRanking()
    {
        if (m_objectTranscendenceRanking != null)
        {
            Destroy(m_objectTranscendenceRanking.gameObject);
            m_objectTranscendenceRanking = null;
        }
    }

    public void DeleteGuildRanking()
    {
        if (m_objectGuildRanking != null)
        {
            Destroy(m_objectGuildRanking.gameObject);
            m_objectGuildRanking = null;
        }
    }

    #endregion

    #region SetVisible
    /// <summary>
    /// The base class handles showing and hiding. Only showing triggers Initialize, so hiding
    /// leaves panels and tabs as they are.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible)
        {
            Initialize();
        }
    }

    #endregion

    #region SetRankingBaseState
    /// <summary>
    /// All three toggles are unchecked first. Afterwards exactly one is checked for ePvP,
    /// eTranscendentDungeon or eGuild, and none is checked for any other town type.
    /// </summary>
    public void SetRankingBaseState(eTownTypeCode townTypeCode)
    {
        m_nowRankingType = townTypeCode;

        m_PvPTab.startsActive = false;
        m_PvPTab.value = false;
        
        m_transcendenceDungeonTab.startsActive = false;
        m_transcendenceDungeonTab.value = false;

        m_guildTab.startsActive = false;
        m_guildTab.value = false;

        switch (m_nowRankingType)
        {
            case eTownTypeCode.ePvP:
                {
                    m_PvPTab.startsActive = true;
                    m_PvPTab.value = true;
                }
                break;
            case eTownTypeCode.eTranscendentDungeon:
                {
                    m_transcendenceDungeonTab.startsActive = true;
                    m_transcendenceDungeonTab.value = true;
                }
                break;
            case eTownTypeCode.eGuild:
                {
                    m_guildTab.startsActive = true;
                    m_guildTab.value = true;
                }
                break;
        }
    }
    #endregion

    #region 수신받은 정보 셋팅
    /// <summary>
    /// Each SetReceive method forwards server data to the matching live sub-panel:
    /// player-versus-player data to m_objectPlayerVsPlayerRanking and transcendence data to
    /// m_objectTranscendenceRanking. If that panel hasn't been created, or a tab switch destroyed
    /// it, the data is discarded.
    /// </summary>
    public void SetReceiveMyRankingInfo(WelraRel.PvpUserData pRank)
    {
        if (m_objectPlayerVsPlayerRanking != null)
        {
            m_objectPlayerVsPlayerRanking.SetReceiveMyRankingInfo(pRank);
        }
        else
        {

        }
    }

    public void SetReceiveRankServerRankingUserInfoList(List<WelraRel.PvpUserData> pRankList)
    {
        if (m_objectPlayerVsPlayerRanking != null)
        {
            m_objectPlayerVsPlayerRanking.SetReceiveRankServerRankingUserInfoList(pRankList);
        }
        else
        {

        }
    }
    
    public void SetReceiveFriendRankingUserList(List<WelraRel.PvpUserData> pRankList)
    {
        if (m_objectPlayerVsPlayerRanking != null)
        {
            m_objectPlayerVsPlayerRanking.SetReceiveFriendRankingUserList(pRankList);
        }
        else
        {

        }
    }

    public void SetReceiveUserRankingInfo(int nClass, string strNick, long rank, WelraRel.TranscendUserData mTranscendUserData)
    {
        if (m_objectTranscendenceRanking != null)
        {
            m_objectTranscendenceRanking.SetReceiveUserRankingInfo(nClass, strNick, rank, mTranscendUserData);
        }
        else
        {

        }
    }

    public void SetReceiveFriendRankingItemInfo(WelraRel.PvpUserData pFriendData)
    {
        if (m_objectPlayerVsPlayerRanking != null)
        {
            m_objectPlayerVsPlayerRanking.SetReceiveFriendRankingItemInfo(pFriendData);
        }
        else
        {

        }
    }

    public void SetReceiveUserRankingItemInfo(int nClass, string strNick, long rank, WelraRel.TranscendUserData mTranscendUserData)
    {
        if (m_objectTranscendenceRanking != null)
        {
            m_objectTranscendenceRanking.SetReceiveUserRankingItemInfo(nClass, strNick, rank, mTranscendUserData);
        }
        else
        {

        }

    }

    public void SetReceiveTranscendenceSoloRangeRank(int nClass, string strNick, long rank, LinkedList<WelraRel.TranscendUserData> TranscendUserDataList)
    {
        if (m_objectTranscendenceRanking != null)
        {
            m_objectTranscendenceRanking.SetReceiveTranscendenceSoloRangeRank(nClass, strNick, rank, TranscendUserDataList);
        }
        else
        {

        }
    }
    
    public void SetReceiveTranscendencePartyRangeRank(LinkedList<WelraRel.TranscendPartyData> mRanks)
    {
        if (m_objectTranscendenceRanking != null)
        {
            m_objectTranscendenceRanking.SetReceiveTranscendencePartyRangeRank(mRanks);
        }
        else
        {

        }
    }
    #endregion

    #region 순위별 탭 생성 선택 Popup
    /// <summary>
    /// All three panels are destroyed before one is created. Only the current tab's panel stays
    /// alive, and whatever the previous panel had received is thrown away.
    /// </summary>
    public void CreateSelectRankPopup()
    {
        DeletePlayerVsPlayerRanking();
        DeleteTranscendenceRanking();
        DeleteGuildRanking();

        switch (m_eRankMainTabType)
        {
            case eRankMainTabType.ePvP_Tab:
                {
                    CreatePlayerVsPlayerRanking(); 
                }
                break;
            case eRankMainTabType.eTranscendence_Tab:
                {
                    CreateTranscendenceRanking();
                }
                break;
            case eRankMainTabType.eGuild_Tab:
                {
                    CreateGuildRanking();
                }
                break;
        }
    }

    /// <summary>
    /// CreateSubUI supplies the prefab by name, and NGUITools.AddChild instantiates it under the
    /// main panel. A null prefab returns early and leaves the field null, since
    /// CreateSelectRankPopup already cleared it.
    /// </summary>
    public void CreatePlayerVsPlayerRanking()
    {
        GameObject hObject = EodUIManager.Get.CreateSubUI("PlayerVsPlayerRanking");

        if (hObject == null)
        {
            return;
        }

        GameObject hChild = NGUITools.AddChild(m_mainPanel.gameObject, hObject);
        // The instance gets a back-reference to this window. Its transform is then reset so it
        // sits at the main panel's origin at unit scale.
        m_objectPlayerVsPlayerRanking = hChild.GetComponent<EodUIPlayerVsPlayerRanking>();
        m_objectPlayerVsPlayerRanking.SetPlayerVsPlsyerRankingInfo(this);

        m_objectPlayerVsPlayerRanking.transform.localPosition = Vector3.zero;
        m_objectPlayerVsPlayerRanking.transform.localRotation = Quaternion.identity;
        m_objectPlayerVsPlayerRanking.transform.localScale = Vector3.one;
    }
    
    public void CreateTranscendenceRanking()
    {
        GameObject hObject = EodUIManager.Get.CreateSubUI("TranscendenceRanking");

        if (hObject == null)
        {
            return;
        }

        GameObject hChild = NGUITools.AddChild(m_mainPanel.gameObject, hObject);
        m_objectTranscendenceRanking = hChild.GetComponent<EodUITranscendenceRanking>();
        m_objectTranscendenceRanking.SetTranscendenceRanking(this);

        m_objectTranscendenceRanking.transform.localPosition = Vector3.zero;
        m_objectTranscendenceRanking.transform.localRotation = Quaternion.identity;
        m_objectTranscendenceRanking.transform.localScale = Vector3.one;
    }

    public void CreateGuildRanking()
    {
        GameObject hObject = EodUIManager.Get.CreateSubUI("GuildRanking");

        if (hObject == null)
        {
            return;
        }

        GameObject hChild = NGUITools.AddChild(m_mainPanel.gameObject, hObject);
        m_objectGuildRanking = hChild.GetComponent<EodUIGuildRanking>();
        m_objectGuildRanking.SetGuildRanking(this);
    }

    #endregion

    #region 버튼 이벤트
    /// <summary>
    /// Multi-touch input is ignored. The handler also returns while its toggle is off, so only a
    /// checked tab rebuilds the panel.
    /// </summary>
    public void ClickPvPTab()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        if (m_PvPTab.value == false)
        {
            return;
        }

        m_eRankMainTabType = eRankMainTabType.ePvP_Tab;

        CreateSelectRankPopup();
    }
    
    public void ClickTranscendenceDungeonTab()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        if (m_transcendenceDungeonTab.value == false)
        {
            return;
        }

        m_eRankMainTabType = eRankMainTabType.eTranscendence_Tab;

        CreateSelectRankPopup();
    }

    public void ClickGuildTab()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        if (m_guildTab.value == false)
        {
            return;
        }

        m_eRankMainTabType = eRankMainTabType.eGuild_Tab;

        CreateSelectRankPopup();
    }

    public void OnClickClose()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Close leaves the current state through the state manager, while the back button only
        // removes this UI by its registered name.
        EodStateManager.Get.OutState();
    }

    public void OnClickGoToeBack()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        EodUIManager.Get.RemoveUI("RankingInfoWindow");
    }

    #endregion
}
