/*
 * Runs the transcendence ranking page of a ranking window: a total ranking filtered by class and a
 * party ranking, each shown in pages of 100 ranks. A tab click, page button or class pick clears
 * the slot objects, sets the ranking type and the page number held on the parent window, and
 * starts a coroutine. That coroutine sends a range request to the rank server, shows a waiting UI
 * and resends until a receive method sets its flag. The receive methods update the rank range and
 * page buttons, keep the returned list, build one slot per entry under the table and reset the
 * scroll panel. Update checks the panel's scroll position each frame to show or hide the page
 * buttons, while other replies fill the selected character's own record labels or open a rank user
 * view window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Data;
using WelraRel;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using GameDatascript = PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUITranscendenceRanking : MonoBehaviour
{
    /// <summary>
    /// The owning window, which stores the current total and party page numbers that this class
    /// reads and changes. Update dereferences it every frame, so SetTranscendenceRanking must
    /// assign it before the component updates.
    /// </summary>
    public EodUIRankingInfoWindow m_mainParent; 

    /// <summary>
    /// Inclusive rank bounds sent with each range request. SetRankUserRange derives them from the
    /// current page, so page 0 gives 1–100.
    /// </summary>
    public int m_baseMinRankNumber = 1;
    public int m_baseMaxRankNumber = 100;
    /// <summary>
    /// Class filter sent with total ranking requests. It starts from the selected character's class
    /// and is changed by the class popup buttons.
    /// </summary>
    public Character.eClass m_selectClassType = Character.eClass.NONE;

    public List<EodUITranscendenceRankingSlot> m_transcendenceRankingSlotList = new List<EodUITranscendenceRankingSlot>();
    public List<EodUITranscendencePartyRankingSlot> m_transcendencePartyRankingSlotList = new List<EodUITranscendencePartyRankingSlot>();
    /// <summary>
    /// Holds the last list handed to SetReceiveTranscendenceSoloRangeRank, which stores the
    /// received list object itself here rather than copying its entries.
    /// </summary>
    public LinkedList<WelraRel.TranscendUserData> m_transcendUserDataList = new LinkedList<WelraRel.TranscendUserData>();
    public LinkedList<WelraRel.TranscendPartyData> m_transcendPartyDataList = new LinkedList<WelraRel.TranscendPartyData>();
    public List<string> m_friendNameList = new List<string>();

    /// <summary>
    /// The latest own-record reply. SetStageGrade, SetLeagueRanking and SetClearTimeValue read it
    /// without a null check, so it must be set before any of them runs.
    /// </summary>
    public TranscendUserData m_rankTranscendUserData;

    public GameObject m_buttonTotalClassType;
    public GameObject m_characterPopupListObject;
	public GameObject m_buttonTopRank;
    public GameObject m_buttonBotRank;

    public UITable m_UItable;
    public UIPanel m_TranscendencePanel;
    public UIToggle m_totalRankingTab;
    public UIToggle m_partyRankingTab;
    public UILabel m_labelTotalRankingTab;
    public UILabel m_labelPartyRankingTab;
	public UILabel m_labelSelectClassType;
    public UILabel m_labelBtnBerserker;
    public UILabel m_labelBtnDemonHunter;   
    public UILabel m_labelBtnArchon;
    public UILabel m_labelBtnKnight;
	public UILabel m_labelStageGradeDesc;
    public UILabel m_labelLeagueRankingDesc;
    public UILabel m_labelClearTimeDesc;
    public UILabel m_labelStageGradeValue;
    public UILabel m_labelLeagueRankingValue;
    public UILabel m_labelClearTimeValue;

    public bool m_checkOpenCharacterPopupListObject = false;
    public bool m_checkTranscendenceGetMyRankingInfo = false;
    /// <summary>
    /// Set by SetReceiveUserRankingInfo to end the retry loop of the own-ranking coroutine.
    /// </summary>
    public bool m_checkTranscendenceMyRankingInfo = false;
    /// <summary>
    /// Set by SetReceiveTranscendenceSoloRangeRank to end the retry loop of the total ranking
    /// coroutine.
    /// </summary>
    public bool m_checkTotalRankingInfo = false;
    /// <summary>
    /// Works the other way round from the two flags above: the party coroutine sets it true and
    /// loops while it stays true, and SetReceiveTranscendencePartyRangeRank clears it.
    /// </summary>
    public bool m_checkPartyRankingInformation = false;
    public bool m_checkCreateTrancendenceUserRankState = false;
    /// <summary>
    /// Seconds since the last request in each coroutine. When a timer reaches its retry interval,
    /// the request is resent and the count restarts from 0.
    /// </summary>
    public float m_nowMyRaningInfoOverTime = 0f;
    public float m_nowTotalRaningInfoOverTime = 0f;
    public float m_nowPartyRankingInformationOverTime = 0f;
    /// <summary>
    /// Index into m_transcendenceRankingSlotList of the slot that SetReceiveUserRankingItemInfo
    /// notifies. A value of -1 means no slot is picked, and the list must hold this index whenever
    /// it is not empty.
    /// </summary>
    public int m_selectSlotIndex = -1;
    public int m_rankUserTotalCount = 0;

    /// <summary>
    /// Panel position and clip offset as they were in Awake. InitPanelPosition restores them to
    /// scroll back to the top of a new page.
    /// </summary>
    private Vector2 m_rankListPanelPosition;
    private Vector2 m_rankListPanelOffset;

    /// <summary>
    /// Chooses which page number and rank range the paging methods use. With eNone,
    /// SetRankUserRange and SetActiveBtnRange change nothing.
    /// </summary>
    public eRankingTypeState m_eRankingTypeState;
    public SpringPanel m_springTranscendenceSoloRankPanel;

    //----------------------------------------------------------------------------------------------------------------------------------------------------------
    //Method
    //----------------------------------------------------------------------------------------------------------------------------------------------------------

    void Awake()
    {
        // Taken in Awake, before any scrolling, so the saved values are the unscrolled start.
        m_rankListPanelPosition = m_TranscendencePanel.transform.localPosition;
        m_rankListPanelOffset = m_TranscendencePanel.clipOffset;
    }    

    void Start()
    {

    }

    void Update()
    {
        // Both checks run every frame whatever tab is open, and each reads its own page number and
        // slot list. After a tab switch only the active tab's slot list is rebuilt, so the other
        // tab's bottom-button check cannot pass.
        UpdateTotalRankRange();
        UpdatePartyRankRange();
    }

    /// <summary>
    /// Shows the top button when the panel is dragged to y &lt;= -82 while not on page 0. Shows the
    /// bottom button when the panel reaches y &gt;= 8734 while below page 4 and holding a full page
    /// of at least 100 slots. The hide thresholds (-62 and 8714) sit 20 units inside the show
    /// thresholds, so between -82 and -62, or between 8714 and 8734, a button keeps whatever state
    /// it already has.
    /// </summary>
    public void UpdateTotalRankRange()
    {
        if (m_TranscendencePanel.transform.localPosition.y <= -82f)
        {
            if(m_mainParent.m_nowSelectTotalRankGradeNumber > 0)
            {
                ActiveBtnTopRank(true);
            }            
        }
        else if (m_TranscendencePanel.transform.localPosition.y >= 8734f)
        {
            if (m_mainParent.m_nowSelectTotalRankGradeNumber < 4)
            {
                if(m_transcendenceRankingSlotList.Count >= 100)
                {
                    ActiveBtnBotRank(true);                    
                }                
            }
        }

        if (m_buttonTopRank.active == true)
        {
            if (m_TranscendencePanel.transform.localPosition.y >= -62f)
            {
                ActiveBtnTopRank(false);
            }
        }

        if (m_buttonBotRank.active == true)
        {
            if (m_TranscendencePanel.transform.localPosition.y <= 8714f)
            {
                ActiveBtnBotRank(false);
            }
        }
    }

    /// <summary>
    /// Applies the same thresholds as UpdateTotalRankRange to the party page number and the party
    /// slot list.
    /// </summary>
    public void UpdatePartyRankRange()
    {
        if (m_TranscendencePanel.transform.localPosition.y <= -82f)
        {
            if (m_mainParent.m_nowSelectPartyRankGradeNumber > 0)
            {
                ActiveBtnTopRank(true);
            }
        }
        else if (m_TranscendencePanel.transform.localPosition.y >= 8734f)
        {
            if (m_mainParent.m_nowSelectPartyRankGradeNumber < 4)
            {
                if (m_transcendencePartyRankingSlotList.Count >= 100)
                {
                    ActiveBtnBotRank(true);
                }
            }
        }

        if (m_buttonTopRank.active == true)
        {
            if (m_TranscendencePanel.transform.localPosition.y >= -62f)
            {
                ActiveBtnTopRank(false);
            }
        }

        if (m_buttonBotRank.active == true)
        {
            if (m_TranscendencePanel.transform.localPosition.y <= 8714f)
            {
                ActiveBtnBotRank(false);
            }
        }
    }

    /// <summary>
    /// Besides showing or hiding the class button, this closes the class popup and resets the total
    /// page to 0. Callers that want another page, such as OnClickTopRank, must set the page again
    /// afterwards.
    /// </summary>
    public void ActiveBtnTotalClassType(bool bCheck)
    {
        NGUITools.SetActive(m_buttonTotalClassType, bCheck);
        m_checkOpenCharacterPopupListObject = false;
        m_mainParent.m_nowSelectTotalRankGradeNumber = 0;
        InitTotalRankClassPopupList();
    }

    public void ActiveBtnTopRank(bool bCheck)
    {
        NGUITools.SetActive(m_buttonTopRank, bCheck);
    }

    public void ActiveBtnBotRank(bool bCheck)
    {
        NGUITools.SetActive(m_buttonBotRank, bCheck);
    }

    /// <summary>
    /// Resets text, page buttons, flags, rank range and ranking type, then turns on the total tab
    /// and takes the class filter from the selected character. Only the total page is reset,
    /// through ActiveBtnTotalClassType; the party page number on the parent keeps its value, and
    /// slot objects already built are not removed.
    /// </summary>
    public void Initialize()
    {
        InitializeText();

        ActiveBtnTotalClassType(false);
        ActiveBtnTopRank(false);
        ActiveBtnBotRank(false);

        InitTotalRankClassPopupList();

		m_rankTranscendUserData = null;
        m_springTranscendenceSoloRankPanel = null;
        m_checkOpenCharacterPopupListObject = false;
        m_checkTranscendenceGetMyRankingInfo = false;
        m_checkTranscendenceMyRankingInfo = false;
        m_checkTotalRankingInfo = false;
        m_checkPartyRankingInformation = false;
        m_checkCreateTrancendenceUserRankState = false;
        m_nowMyRaningInfoOverTime = 0f;
        m_nowTotalRaningInfoOverTime = 0f;
        m_nowPartyRankingInformationOverTime = 0f;
        m_selectSlotIndex = -1;
        m_rankUserTotalCount = 0;

        m_baseMinRankNumber = 1;
        m_baseMaxRankNumber = 100;

        m_eRankingTypeState = eRankingTypeState.eNone;

        m_totalRankingTab.startsActive = true;
        m_totalRankingTab.value = true;

        // If no character info is found, m_selectClassType keeps its previous value and the class
        // label stays empty from InitializeText.
        CharacterInfo a_charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (a_charInfo != null)
        {
            m_selectClassType = a_charInfo.ClassType;
            SetSelectClassName(m_selectClassType);
        }
    }

    private void InitializeText()
    {
		m_labelTotalRankingTab.text = string.Empty;
        m_labelPartyRankingTab.text = string.Empty;
		m_labelSelectClassType.text = string.Empty;
        m_labelBtnBerserker.text = string.Empty;
        m_labelBtnDemonHunter.text = string.Empty;
        m_labelBtnArchon.text = string.Empty;
        m_labelBtnKnight.text = string.Empty;
		m_labelStageGradeDesc.text = string.Empty;
        m_labelLeagueRankingDesc.text = string.Empty;
        m_labelClearTimeDesc.text = string.Empty;
        m_labelStageGradeValue.text = string.Empty;
        m_labelLeagueRankingValue.text = string.Empty;
        m_labelClearTimeValue.text = string.Empty;

        m_labelTotalRankingTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21129); // 통합 랭킹
        m_labelPartyRankingTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21328); // 파티 랭킹
        m_labelBtnBerserker.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1001);
        m_labelBtnDemonHunter.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1002);
        m_labelBtnArchon.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1003);
        m_labelBtnKnight.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1004);
		m_labelStageGradeDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21310);            //"현재 단계"
        m_labelLeagueRankingDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21329);    //"현재 그랑프리 랭킹"
        m_labelClearTimeDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21330);          //"마지막 완주 시간"

        // The value labels show "-" until an own-record reply fills them.
        m_labelStageGradeValue.text = "-";
        m_labelLeagueRankingValue.text = "-";
        m_labelClearTimeValue.text = "-";
    }

    /// <summary>
    /// Position and clip offset are restored together so the clipped area matches the panel after
    /// the jump. The SpringPanel is disabled so that a spring still running from the last drag does
    /// not move the panel away from the restored start.
    /// </summary>
    void InitPanelPosition()
    {
        m_TranscendencePanel.transform.localPosition = m_rankListPanelPosition;
        m_TranscendencePanel.clipOffset = m_rankListPanelOffset;

        SpringPanel springPanel = m_TranscendencePanel.GetComponent<SpringPanel>();
        m_springTranscendenceSoloRankPanel = m_TranscendencePanel.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            springPanel.enabled = false;
        }

        // Asks the table to lay out its children again on its next update.
        m_UItable.repositionNow = true;
    }

    public void InitTotalRankClassPopupList()
    {
        // Stops the tween first so it cannot move the popup away from the closed position set
        // next.
        m_characterPopupListObject.gameObject.GetComponent<TweenPosition>().enabled = false;
        // y 182 is the closed end point that SetTotalRankClassPopupList uses for eBack.
        m_characterPopupListObject.transform.localPosition = new Vector3(0.0f, 182.0f, 0.0f);
    }

    /// <summary>
    /// Destroys every slot object and empties the list, but keeps the received data list. Callers
    /// run this before a new request because the create methods append to the slot list.
    /// </summary>
    void DeleteItemTotalRankingSlot()
    {
        foreach (EodUITranscendenceRankingSlot trancendenceRankingSlot in m_transcendenceRankingSlotList)
        {
            Destroy(trancendenceRankingSlot.gameObject);
        }

        m_transcendenceRankingSlotList.Clear();
    }

    void DeleteItemPartyRankingSlot()
    {
        foreach (EodUITranscendencePartyRankingSlot trancendencePartyRankingSlot in m_transcendencePartyRankingSlotList)
        {
            Destroy(trancendencePartyRankingSlot.gameObject);
        }

        m_transcendencePartyRankingSlotList.Clear();
    }

    /// <summary>
    /// Entry point from the owning window. The parent is set first because Initialize and
    /// ActiveBtnTotalClassType write its page number.
    /// </summary>
    public void SetTranscendenceRanking(EodUIRankingInfoWindow pParent)
    {
        m_mainParent = pParent;

        Initialize();
    }

    /// <summary>
    /// Sends a nick-rank request for the selected character, then yields each frame and resends
    /// every 2 seconds until SetReceiveUserRankingInfo sets the flag, after which it removes the
    /// waiting UI. With no character info nothing is sent, and only the flag ends the loop.
    /// </summary>
    IEnumerator StartCroutineTranscendenceMyRanking()
    {
        m_checkTranscendenceMyRankingInfo = false;
        m_nowMyRaningInfoOverTime = 0.0f;

        EodUIManager.Get.CreateWaitingUI(true, true, true);
        CharacterInfo a_charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (a_charInfo != null)
        {
            EodRankServerManager.Get.CmdTranscendSoloNickRank(eRankUIStateType.eRangkinWindow, (int)a_charInfo.ClassType, a_charInfo.Name);
        }

        while (m_checkTranscendenceMyRankingInfo == false)
        {
            m_nowMyRaningInfoOverTime += Time.deltaTime;
            if (m_nowMyRaningInfoOverTime >= 2f)
            {
                m_nowMyRaningInfoOverTime = 0f;

                if (a_charInfo != null)
                {
                    EodRankServerManager.Get.CmdTranscendSoloNickRank(eRankUIStateType.eRangkinWindow, (int)a_charInfo.ClassType, a_charInfo.Name);
                }
            }

            // Yielding a value that is not a wait instruction resumes on the next frame, so each
            // pass adds one frame's deltaTime to the timer.
            yield return false;
        }

        m_checkTranscendenceMyRankingInfo = false;
        m_nowMyRaningInfoOverTime = 0.0f;

        EodUIManager.Get.RemoveWaitingUI();

        yield return true;
    }

    /// <summary>
    /// Follows the same pattern as the own-ranking loop. SetRankUserRange runs before the first
    /// request so the range matches the current page and ranking type. Resends every 2 seconds
    /// reuse that range and class filter until SetReceiveTranscendenceSoloRangeRank sets the flag.
    /// </summary>
    IEnumerator StartCroutineTotalRanking()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        m_checkTotalRankingInfo = false;
        m_nowTotalRaningInfoOverTime = 0f;

        CharacterInfo a_charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (a_charInfo != null)
        {
            SetRankUserRange();
            EodRankServerManager.Get.CmdTranscendSoloRangeRank(eRankUIStateType.eRangkinWindow, m_baseMinRankNumber, m_baseMaxRankNumber, (int)m_selectClassType, a_charInfo.Name);
        }

        while (m_checkTotalRankingInfo == false)
        {
            m_nowTotalRaningInfoOverTime += Time.deltaTime;
            if (m_nowTotalRaningInfoOverTime >= 2f)
            {
                m_nowTotalRaningInfoOverTime = 0f;

                if (a_charInfo != null)
                {
                    EodRankServerManager.Get.CmdTranscendSoloRangeRank(eRankUIStateType.eRangkinWindow, m_baseMinRankNumber, m_baseMaxRankNumber, (int)m_selectClassType, a_charInfo.Name);
                }
            }

            yield return false;
        }

        m_checkTotalRankingInfo = false;
        m_nowTotalRaningInfoOverTime = 0f;

        EodUIManager.Get.RemoveWaitingUI();

        yield return true;
    }    

    /// <summary>
    /// Party request loop. It sets its flag true first and loops while the flag stays true,
    /// resending every 1 second with an empty string and no class.
    /// SetReceiveTranscendencePartyRangeRank clears the flag to end the loop.
    /// </summary>
    IEnumerator StartCroutinePartyRankInfo()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        m_checkPartyRankingInformation = true;
        m_nowPartyRankingInformationOverTime = 0f;

        SetRankUserRange();
        EodRankServerManager.Get.CmdTranscendPartyRangeRank(string.Empty, m_baseMinRankNumber, m_baseMaxRankNumber);

        while (m_checkPartyRankingInformation == true)
        {
            m_nowPartyRankingInformationOverTime += Time.deltaTime;
            if (m_nowPartyRankingInformationOverTime >= 1f)
            {
                m_nowPartyRankingInformationOverTime = 0f;
                EodRankServerManager.Get.CmdTranscendPartyRangeRank(string.Empty, m_baseMinRankNumber, m_baseMaxRankNumber);
            }

            yield return false;
        }

        m_checkPartyRankingInformation = false;
        m_nowPartyRankingInformationOverTime = 0f;

        EodUIManager.Get.RemoveWaitingUI();

        yield return true;
    }

    /// <summary>
    /// Handles the own-record reply. It sets both own-ranking flags to end the waiting loop, then
    /// fills the three value labels from the record, or writes "-" in all three when the reply
    /// carries no record.
    /// </summary>
    public void SetReceiveUserRankingInfo(int nClass, string strNick, long rank, WelraRel.TranscendUserData mTranscendUserData)
    {
        m_checkTranscendenceGetMyRankingInfo = true;
        m_checkTranscendenceMyRankingInfo = true;
        m_nowTotalRaningInfoOverTime = 0f;

        if(mTranscendUserData != null)
        {
            m_rankTranscendUserData = mTranscendUserData;

            SetStageGrade();
            SetLeagueRanking();
            SetClearTimeValue();
        }
        else
        {
            m_labelStageGradeValue.text = "-";
            m_labelLeagueRankingValue.text = "-";
            m_labelClearTimeValue.text = "-";
        }        
    }

    /// <summary>
    /// Looks up the stage entry for the record's step. If an entry is found, its localized name is
    /// shown; if not, a localized format string with the raw step number filled in is shown
    /// instead.
    /// </summary>
    public void SetStageGrade()
    {
		m_labelStageGradeValue.text = "-";

		GameDatascript.TranscendentStage transcendentInfo = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(m_rankTranscendUserData.step);
		if( transcendentInfo != null )
		{
			m_labelStageGradeValue.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(transcendentInfo.nameTextKey);
		}
		else
		{
			m_labelStageGradeValue.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21331), 
			    m_rankTranscendUserData.step);
		}
    }

    public void SetLeagueRanking()
    {
		m_labelLeagueRankingValue.text = "-";

        // Writes rank_no directly followed by a localized suffix; for example, rank_no 37 gives
        // "37" followed by the suffix text.
        m_labelLeagueRankingValue.text = string.Format("{0}{1}", m_rankTranscendUserData.rank_no, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21137));
    }

    /// <summary>
    /// Splits play_time, given in milliseconds, into minutes, seconds and a fraction rounded to two
    /// decimals and shown in thousandths, so mil is always a multiple of 10. For example, 125340
    /// gives millf 125.34, mill 125, sec 5, minute 2, a fraction of 0.34 and mil 340. A value of
    /// zero or below leaves the label as "-".
    /// </summary>
    public void SetClearTimeValue()
    {
		m_labelClearTimeValue.text = "-";

        if (m_rankTranscendUserData.play_time > 0)
        {
            float millf = m_rankTranscendUserData.play_time / 1000.0f;
            int mill = m_rankTranscendUserData.play_time / 1000;
            int sec = mill % 60;
            int minute = mill / 60;
            // The float remainder can be slightly off, such as 125.34f % 125 coming out near
            // 0.33999, which the rounding to two places brings back to 0.34.
            float decimeter = millf % mill;
            int mil = (int)(System.Math.Round(decimeter, 2) * 1000f);
            m_labelClearTimeValue.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21332), minute, sec, mil);
        }
    }

    /// <summary>
    /// Handles a reply carrying another user's item data. It tells the selected slot the reply
    /// arrived, then, if the record has non-empty inven_data, deserializes it and opens the rank
    /// user view window unless one already exists, hiding this ranking window. A null record, or
    /// null or empty inven_data, only removes the waiting UI.
    /// </summary>
    public void SetReceiveUserRankingItemInfo(int nClass, string strNick, long rank, TranscendUserData mTranscendUserData)
    {
		if( m_transcendenceRankingSlotList.Count > 0 )
		{
			m_transcendenceRankingSlotList[m_selectSlotIndex].SetReceiveUserRankingItemInfo();
		}

        if (mTranscendUserData != null)
        {
            if (mTranscendUserData.inven_data != null)
            {
                if (mTranscendUserData.inven_data.Length != 0)
                {
                    RankUserInvenItemData userRankInvenItemData = (RankUserInvenItemData)EodNetworkManager.Get.Dserialize(mTranscendUserData.inven_data);
                    if (userRankInvenItemData != null)
                    {
                        if (EodUIManager.Get.ExistUIUnit("RankUserViewWindow") == false)
                        {
                            EodStateManager.Get.InState(eStatePosition.RankUserViewWindow);

                            EodUIRankUserViewWindow a_rankUserViewWindow = EodUIManager.Get.GenerateUIUnit("RankUserViewWindow", null) as EodUIRankUserViewWindow;
                            if (a_rankUserViewWindow != null)
                            {
                                // Transcend records carry no class, rank point or win/loss totals,
                                // so those fields are set to -1 when the record is copied into the
                                // shared ranking user data.
                                CRankingUserData a_rankingUserData = new CRankingUserData();
                                a_rankingUserData.nick = mTranscendUserData.nick;
                                a_rankingUserData.char_code = mTranscendUserData.char_code;
                                a_rankingUserData.class_type = -1;
                                a_rankingUserData.lv = mTranscendUserData.lv;
                                a_rankingUserData.gd_lv = mTranscendUserData.gd_lv;
                                a_rankingUserData.step = mTranscendUserData.step;
                                a_rankingUserData.play_time = mTranscendUserData.play_time;
                                a_rankingUserData.rank_no = mTranscendUserData.rank_no;
                                a_rankingUserData.rank_point = -1;
                                a_rankingUserData.win_tot = -1;
                                a_rankingUserData.loss_tot = -1;
                                a_rankingUserData.inven_data = mTranscendUserData.inven_data;

                                a_rankUserViewWindow.SetVisible(true);

                                a_rankUserViewWindow.SetRankUserViewWindow(eRankUIStateType.eRankingWindowShowEquipItem, a_rankingUserData, userRankInvenItemData);
                            }

                            m_mainParent.SetVisible(false);
                        }
                    }
                }
                else
                {
					EodUIManager.Get.RemoveWaitingUI();
                }
            }
            else
            {
				EodUIManager.Get.RemoveWaitingUI();
            }
        }
        else
        {
			EodUIManager.Get.RemoveWaitingUI();
        }
    }

    /// <summary>
    /// Hides both page buttons, then shows the top button only when a reply brought zero entries on
    /// a page above 0. For example, if page 3 returns nothing, the top button appears so the user
    /// can step back. A count above 0 leaves both buttons hidden until Update sees the panel
    /// dragged to an edge.
    /// </summary>
    public void SetActiveBtnRange(int nCount)
    {
        ActiveBtnTopRank(false);
        ActiveBtnBotRank(false);

        switch (m_eRankingTypeState)
        {
            case eRankingTypeState.eTotalRanking:
                {
                    if (m_mainParent.m_nowSelectTotalRankGradeNumber > 0)
                    {
                        if (nCount == 0)
                        {
                            ActiveBtnTopRank(true);
                        }
                    }
                }
                break;
            case eRankingTypeState.ePartyRanking:
                {
                    if (m_mainParent.m_nowSelectPartyRankGradeNumber > 0)
                    {
                        if (nCount == 0)
                        {
                            ActiveBtnTopRank(true);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Maps page n to ranks 1+100n through 100+100n; for example, page 2 gives 201–300.
    /// OnClickBotRank caps the page at 4, so the highest range it reaches is 401–500.
    /// </summary>
    public void SetRankUserRange()
    {
        switch (m_eRankingTypeState)
        {
            case eRankingTypeState.eTotalRanking:
                {
                    m_baseMinRankNumber = 1 + (m_mainParent.m_nowSelectTotalRankGradeNumber * 100);
                    m_baseMaxRankNumber = 100 + (m_mainParent.m_nowSelectTotalRankGradeNumber * 100);
                }
                break;
            case eRankingTypeState.ePartyRanking:
                {
                    m_baseMinRankNumber = 1 + (m_mainParent.m_nowSelectPartyRankGradeNumber * 100);
                    m_baseMaxRankNumber = 100 + (m_mainParent.m_nowSelectPartyRankGradeNumber * 100);
                }
                break;
        }
    }

    /// <summary>
    /// Updates the page buttons and range, ends the total loop, stores the list and builds the
    /// slots. A null list still ends the loop but builds nothing and leaves m_rankUserTotalCount
    /// unchanged. Slots already on screen are not removed here, so callers delete them before
    /// requesting.
    /// </summary>
    public void SetReceiveTranscendenceSoloRangeRank(int nClass, string strNick, long rank, LinkedList<WelraRel.TranscendUserData> TranscendUserDataList)
    {
        if (TranscendUserDataList != null)
        {
            SetActiveBtnRange(TranscendUserDataList.Count);
        }
        else
        {
            SetActiveBtnRange(0);
        }
        SetRankUserRange();
        // Empties the stored list before it is replaced; with a null reply the field keeps this
        // now empty list.
        m_transcendUserDataList.Clear();

        m_checkTotalRankingInfo = true;
        m_nowTotalRaningInfoOverTime = 0f;
        if (TranscendUserDataList != null)
        {
            m_rankUserTotalCount = TranscendUserDataList.Count;
            m_transcendUserDataList = TranscendUserDataList;

            CreateTranscendenceRankingSlot();
        }
    }

    /// <summary>
    /// Follows the same steps as the solo reply; setting the flag to false here is what ends the
    /// party loop.
    /// </summary>
    public void SetReceiveTranscendencePartyRangeRank(LinkedList<WelraRel.TranscendPartyData> mRanks)
    {
        if (mRanks != null)
        {
            SetActiveBtnRange(mRanks.Count);
        }
        else
        {
            SetActiveBtnRange(0);
        }
        SetRankUserRange();

        m_checkPartyRankingInformation = false;
        m_nowPartyRankingInformationOverTime = 0f;

        if (mRanks != null)
        {
            m_transcendPartyDataList = mRanks;
            CreateTranscendencePartyRankingSlot();
        }
    }

    /// <summary>
    /// Instantiates the slot template once per entry as a child of the table and gives each slot
    /// its list position i, which matches its index in m_transcendenceRankingSlotList. If the
    /// template cannot be created, the method returns before building anything or resetting the
    /// panel.
    /// </summary>
    public void CreateTranscendenceRankingSlot()
    {
		GameObject rankingSlot = EodUIManager.Get.CreateSubUI ("TranscendenceRankingSlot");

		if (rankingSlot == null)
		{
			return;
		}

		int i = 0;
		foreach(WelraRel.TranscendUserData tRankSlotInfo in m_transcendUserDataList)
        {
            GameObject obj = NGUITools.AddChild(m_UItable.gameObject, rankingSlot);

            EodUITranscendenceRankingSlot transcendRankSlot = obj.GetComponent<EodUITranscendenceRankingSlot>();
            transcendRankSlot.SetTranscendenceRankingSlot(this, i, tRankSlotInfo, m_eRankingTypeState);
            // Sets the local transform to identity so that only the table's layout decides where
            // the slot sits.
            transcendRankSlot.transform.localPosition = Vector3.zero;
            transcendRankSlot.transform.localRotation = Quaternion.identity;
            transcendRankSlot.transform.localScale = Vector3.one;

            m_transcendenceRankingSlotList.Add(transcendRankSlot);            
            m_UItable.repositionNow = true;

			i++;
		}

		m_UItable.repositionNow = true;
        // Resets the scroll after building so the new page starts from its top.
        InitPanelPosition();
	}    

    /// <summary>
    /// Same build steps as CreateTranscendenceRankingSlot for party entries, except that no index
    /// is passed to the slots.
    /// </summary>
    public void CreateTranscendencePartyRankingSlot()
    {
		GameObject rankingSlot = EodUIManager.Get.CreateSubUI ("TranscendencePartyRankingSlot");

		if (rankingSlot == null)
		{
			return;
		}

		foreach(WelraRel.TranscendPartyData tPartyRankSlotInfo in m_transcendPartyDataList)
		{
            GameObject obj = NGUITools.AddChild(m_UItable.gameObject, rankingSlot);

            EodUITranscendencePartyRankingSlot transcendPartyRankSlot = obj.GetComponent<EodUITranscendencePartyRankingSlot>();
            transcendPartyRankSlot.SetTranscendencePartyRankingSlot(this, tPartyRankSlotInfo);
            transcendPartyRankSlot.transform.localPosition = Vector3.zero;
            transcendPartyRankSlot.transform.localRotation = Quaternion.identity;
            transcendPartyRankSlot.transform.localScale = Vector3.one;

            m_transcendencePartyRankingSlotList.Add(transcendPartyRankSlot);            
            m_UItable.repositionNow = true;
        }

		m_UItable.repositionNow = true;
        InitPanelPosition();
	}

    /// <summary>
    /// Slides the class popup from closed y 182 to open y 0 for eFront, or back for eBack, over 0.5
    /// s. ResetToBeginning after PlayForward puts the tween back at its from point, so each slide
    /// starts from the end it names even if the last slide was still running. Any other value
    /// changes nothing.
    /// </summary>
    public void SetTotalRankClassPopupList(eDirectPositionType eType)
    {
        switch (eType)
        {
            case eDirectPositionType.eFront:
                {
                    m_characterPopupListObject.gameObject.GetComponent<TweenPosition>().enabled = true;
                    m_characterPopupListObject.gameObject.GetComponent<TweenPosition>().from = new Vector3(0.0f, 182.0f, 0.0f);
                    m_characterPopupListObject.gameObject.GetComponent<TweenPosition>().to = new Vector3(0.0f, 0.0f, 0.0f);
                    m_characterPopupListObject.gameObject.GetComponent<TweenPosition>().duration = 0.5f;
                    m_characterPopupListObject.gameObject.GetComponent<TweenPosition>().PlayForward();
                    m_characterPopupListObject.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
                }
                break;
            case eDirectPositionType.eBack:
                {
                    m_characterPopupListObject.gameObject.GetComponent<TweenPosition>().enabled = true;
                    m_characterPopupListObject.gameObject.GetComponent<TweenPosition>().from = new Vector3(0.0f, 0.0f, 0.0f);
                    m_characterPopupListObject.gameObject.GetComponent<TweenPosition>().to = new Vector3(0.0f, 182.0f, 0.0f);
                    m_characterPopupListObject.gameObject.GetComponent<TweenPosition>().duration = 0.5f;
                    m_characterPopupListObject.gameObject.GetComponent<TweenPosition>().PlayForward();
                    m_characterPopupListObject.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
                }
                break;
        }
    }

    /// <summary>
    /// Maps each class to the same text key its popup button label uses. eClass.NONE, or any class
    /// not listed, leaves the label empty.
    /// </summary>
    public void SetSelectClassName(Character.eClass selectClassType)
    {
        m_labelSelectClassType.text = string.Empty;

        switch (selectClassType)
        {
            case Character.eClass.BARSEKER:
                {
                    m_labelSelectClassType.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1001);
                }
                break;
            case Character.eClass.MUNDO:
                {
                    m_labelSelectClassType.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1002);
                }
                break;
            case Character.eClass.ARCHON:
                {
                    m_labelSelectClassType.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1003);
                }
                break;
            case Character.eClass.KNIGHT:
                {
                    m_labelSelectClassType.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(1004);
                }
                break;
        }
    }

    //----------------------------------------------------------------------------------------------------------------------------------------------------------
    //OnClick Event 
    //----------------------------------------------------------------------------------------------------------------------------------------------------------

	public void ClickTotalRankingTab()
	{
		// Ignores taps made with more than one finger down, as the other click handlers here do.
		if( Input.touchCount > 1 )
		{
			return;
		}

        // Returns unless this tab is now on, so only switching to it reloads the list.
        if(m_totalRankingTab.value == false)
        {
            return;
        }

        // Stops a total loop that is still waiting. Stopping by name works because the coroutine
        // is also started by name below.
        StopCoroutine("StartCroutineTotalRanking");
        CharacterInfo a_charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if(a_charInfo != null)
        {
            m_selectClassType = a_charInfo.ClassType;
            SetSelectClassName(m_selectClassType);
        }        

        ActiveBtnTotalClassType(true);
        DeleteItemTotalRankingSlot();
        DeleteItemPartyRankingSlot();

        // The state must be set before StartCoroutine: the coroutine runs up to its first yield
        // right away, and the SetRankUserRange call inside it reads this state.
        m_eRankingTypeState = eRankingTypeState.eTotalRanking;
        StartCoroutine("StartCroutineTotalRanking");
	}

    public void ClickPartyRankingTab()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        if (m_partyRankingTab.value == false)
        {
            return;
        }

		StopCoroutine("StartCroutinePartyRankInfo");
        CharacterInfo a_charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (a_charInfo != null)
        {
            m_selectClassType = a_charInfo.ClassType;
            SetSelectClassName(a_charInfo.ClassType);
        }
		// Hiding the class button also resets the total page to 0; the party page is left at its
		// current value.
		ActiveBtnTotalClassType(false);
        DeleteItemTotalRankingSlot();
        DeleteItemPartyRankingSlot();

        m_eRankingTypeState = eRankingTypeState.ePartyRanking;
        StartCoroutine("StartCroutinePartyRankInfo");
    }

    public void OnClickClose()
    {

    }

    public void OnClickTopRank()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        switch (m_eRankingTypeState)
        {
            case eRankingTypeState.eTotalRanking:
                {
                    // This steps back one page and reloads it. ActiveBtnTotalClassType resets the
                    // total page to 0, so the page stepped back to is set again after it; a class
                    // pick (which sets page 0 first) stays on page 0.
                    if (m_mainParent.m_nowSelectTotalRankGradeNumber >= 0)
                    {
                        DeleteItemTotalRankingSlot();
                        m_mainParent.m_nowSelectTotalRankGradeNumber -= 1;
                        int nPrevGradeNumber = Mathf.Max(m_mainParent.m_nowSelectTotalRankGradeNumber, 0);

                        ActiveBtnTotalClassType(true);
                        m_mainParent.m_nowSelectTotalRankGradeNumber = nPrevGradeNumber;
                        ActiveBtnTopRank(false);
                        ActiveBtnBotRank(false);
                        StartCoroutine("StartCroutineTotalRanking");
                    }
                }
                break;
            case eRankingTypeState.ePartyRanking:
                {
                    // Steps back one party page and reloads it; for example, page 2 becomes page 1
                    // and requests ranks 101–200.
                    if (m_mainParent.m_nowSelectPartyRankGradeNumber >= 0)
                    {
                        DeleteItemPartyRankingSlot();
                        m_mainParent.m_nowSelectPartyRankGradeNumber -= 1;

                        ActiveBtnTotalClassType(false);
                        ActiveBtnTopRank(false);
                        ActiveBtnBotRank(false);
                        StartCoroutine("StartCroutinePartyRankInfo");
                    }
                }
                break;
        }
    }

    public void OnClickBotRank()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        switch (m_eRankingTypeState)
        {
            case eRankingTypeState.eTotalRanking:
                {
                    // Pages stop at 4; for example, page 0 becomes page 1 and reloads ranks
                    // 101–200.
                    if (m_mainParent.m_nowSelectTotalRankGradeNumber < 4)
                    {
                        DeleteItemTotalRankingSlot();
                        m_mainParent.m_nowSelectTotalRankGradeNumber += 1;

                        ActiveBtnTopRank(false);
                        ActiveBtnBotRank(false);
                        StartCoroutine("StartCroutineTotalRanking");
                    }
                }
                break;
            case eRankingTypeState.ePartyRanking:
                {
                    if (m_mainParent.m_nowSelectPartyRankGradeNumber < 4)
                    {
                        DeleteItemPartyRankingSlot();
                        m_mainParent.m_nowSelectPartyRankGradeNumber += 1;

                        ActiveBtnTopRank(false);
                        ActiveBtnBotRank(false);
                        StartCoroutine("StartCroutinePartyRankInfo");
                    }
                }
                break;
        }
    }

    public void OnClickBtnSelectClass()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // The flag records which way the popup last slid, so each tap slides it the other way.
        if (m_checkOpenCharacterPopupListObject == false)
        {
            m_checkOpenCharacterPopupListObject = true;
            SetTotalRankClassPopupList(eDirectPositionType.eFront);
        }
        else
        {
            m_checkOpenCharacterPopupListObject = false;
            SetTotalRankClassPopupList(eDirectPositionType.eBack);
        }
    }

    public void OnClickBerserker()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Picking a class closes the popup and reloads through OnClickTopRank. The page is set to
        // 0 first, so with the total tab active that reload ends on page 0 for the new class.
        m_selectClassType = Character.eClass.BARSEKER;
        SetSelectClassName(m_selectClassType);

        m_checkOpenCharacterPopupListObject = false;
        SetTotalRankClassPopupList(eDirectPositionType.eBack);

        m_mainParent.m_nowSelectTotalRankGradeNumber = 0;
        OnClickTopRank();
    }

    public void OnClickDemonHunter()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Follows the same steps as OnClickBerserker for eClass.MUNDO, labeled with the text key
        // shared by the demon hunter button.
        m_selectClassType = Character.eClass.MUNDO;
        SetSelectClassName(m_selectClassType);

        m_checkOpenCharacterPopupListObject = false;
        SetTotalRankClassPopupList(eDirectPositionType.eBack);

        m_mainParent.m_nowSelectTotalRankGradeNumber = 0;
        OnClickTopRank();
    }

    public void OnClickArchon()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Follows the same steps as OnClickBerserker for eClass.ARCHON.
        m_selectClassType = Character.eClass.ARCHON;
        SetSelectClassName(m_selectClassType);

        m_checkOpenCharacterPopupListObject = false;
        SetTotalRankClassPopupList(eDirectPositionType.eBack);

        m_mainParent.m_nowSelectTotalRankGradeNumber = 0;
        OnClickTopRank();
    }

    public void OnClickKnight()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Follows the same steps as OnClickBerserker for eClass.KNIGHT.
        m_selectClassType = Character.eClass.KNIGHT;
        SetSelectClassName(m_selectClassType);

        m_checkOpenCharacterPopupListObject = false;
        SetTotalRankClassPopupList(eDirectPositionType.eBack);

        m_mainParent.m_nowSelectTotalRankGradeNumber = 0;
        OnClickTopRank();
    }
}
