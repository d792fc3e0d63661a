/*
 * Shows an incoming party invite for a transcendent or occupation match as a pop-up that slides
 * down, counts down from 60 and lets the player accept or refuse. Invites that arrive while one is
 * shown are queued as slot rows in a UI table, and each row runs its own countdown. When the shown
 * invite times out or is refused, the first queued row is promoted through ResetMatchingConsent,
 * which carries the row's remaining seconds over and deletes the row. A row whose own countdown
 * expires asks the pop-up to delete it. Accepting checks inventory space, entry stones and level
 * before handing off to the party or occupation manager, and SetVisible(true) must run first
 * because Initialize sets the slide positions and labels.
 */
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using Trace = PelveBex.Debugging.Trace;

public sealed class EodUIMatchingConsent : EodUIBase
{
    public UITable n_inviteUITable;

    public UILabel m_labelMainTitle;
    public UILabel m_labelPartyInviteDesc;
    public UILabel m_labelBtnCancel;
    public UILabel m_labelBtnConsent;
    public UILabel m_labelCountDown;
    public TweenPosition m_tweenPositionObject;

    /// <summary>
    /// Decides which message and which entry checks the shown invite uses; it is eNone after
    /// Initialize, which matches no case in SetMatchingInviteMessage or OnClickConsent.
    /// </summary>
    public eMatchingDungeonType m_matchingDungeonType;

    /// <summary>
    /// Direction of the last slide; OnFinishMatchingTimeOver removes the pop-up only when this is
    /// eBack, so it must be set before SetTweenPosition is called.
    /// </summary>
    public eDirectPositionType m_directPositionType;
    /// <summary>
    /// Set by SetOccupationWarMode and cast to int in OnClickConsent to find the occupation stage
    /// and its stone cost.
    /// </summary>
    public eOccupationWarMode m_eOccupationWarMode = eOccupationWarMode.eMax;

    public Vector3 m_vecTopPosition;
    public Vector3 m_vecDownPosition;

    public int m_stageAct = 0;
    public int m_stageGrade = 0;

    /// <summary>
    /// Fraction of a second gathered from Time.deltaTime; each time it reaches 1, one whole second
    /// is taken off and one tick runs.
    /// </summary>
    public float m_nowCountDownValue = 0f;
    /// <summary>
    /// Seconds left for the shown invite; InitCountDownState sets 60 and ResetMatchingConsent sets
    /// a queued row's remaining count.
    /// </summary>
    public int m_maxCountDownValue = 0;

    /// <summary>
    /// Next index handed to a new row; it is only incremented, so each row created by this pop-up
    /// gets a distinct index, which DeleteSlot matches on.
    /// </summary>
    public int m_slotCountIndex = 0;

    public bool m_checkCountDown = false;
    public string m_strInviteUserName;
    public bool m_bClickReturn = false;

    /// <summary>
    /// Queued invites in arrival order; index 0 is the one promoted next.
    /// </summary>
    public List<EodUIMatchingConsentSlot> m_listInviteSlot = new List<EodUIMatchingConsentSlot>();
    /// <summary>
    /// Set by the first invite; while true, further invites are queued rather than shown, and only
    /// Initialize sets it back to false.
    /// </summary>
    public bool m_checkInviteState = false;//true:초대중 false:대기

    /// <summary>
    /// Set by a row's delete coroutine; while true, the table is told to reposition every frame so
    /// the remaining rows close the gap.
    /// </summary>
    public bool m_UpdateReposition = false;

    private void Awake()
    {

    }

    private void Start()
    {

    }

    public void OnDestory()
    {

    }

    /// <summary>
    /// A tick runs once per whole second: it shows the current value, then decrements. Starting
    /// from 60, the label reads 60 after one second and 0 after 61 seconds; the value then becomes
    /// -1 and the invite expires.
    /// </summary>
    private void Update()
    {
        if(m_UpdateReposition == true)
        {
            n_inviteUITable.repositionNow = true;
        }

        if(m_checkCountDown == true)
        {
            m_nowCountDownValue += Time.deltaTime;
            if(m_nowCountDownValue >= 1f)
            {
                m_nowCountDownValue -= 1f;
                SetCountDownValue(m_maxCountDownValue);
                m_maxCountDownValue -= 1;

                if(m_maxCountDownValue < 0)
                {
                    // The countdown is stopped here; if a row is promoted, ResetMatchingConsent
                    // restarts it with that row's remaining seconds, overwriting the 60 set by
                    // this call.
                    InitCountDownState();

                    if(m_listInviteSlot.Count > 0)
                    {
                        m_listInviteSlot[0].ChangeWaitInviteInfo();
                    }
                    else
                    {
                        // No queued invite: slide the pop-up back up; eBack is what lets
                        // OnFinishMatchingTimeOver remove it.
                        m_directPositionType = eDirectPositionType.eBack;
                        SetTweenPosition();                        
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets the shown-invite state and the slide endpoints; the tween stays disabled until
    /// SetTweenPosition enables it. Queued rows and the slot index are left as they are.
    /// </summary>
    public void Initialize()
    {
        InitializeText();

        m_matchingDungeonType = eMatchingDungeonType.eNone;
        m_directPositionType = eDirectPositionType.eFront;

        m_bClickReturn = false;
        m_checkInviteState = false;

        m_tweenPositionObject.enabled = false;

        InitCountDownState();

        m_strInviteUserName = "";

        m_vecTopPosition = new Vector3(0, 0, 0);
        // The slide runs between local (0,0,0) and (0,-250,0): downward on show, back up on close.
        m_vecDownPosition = new Vector3(0, -250, 0);
    }

    /// <summary>
    /// The description stays empty here and is filled by SetMatchingInviteMessage once an invite
    /// arrives.
    /// </summary>
    private void InitializeText()
    {
        m_labelMainTitle.text = string.Empty;
        m_labelPartyInviteDesc.text = string.Empty;
        m_labelBtnCancel.text = string.Empty;
        m_labelBtnConsent.text = string.Empty;
        m_labelCountDown.text = string.Empty;

        m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21291);
        m_labelPartyInviteDesc.text = string.Empty;
        m_labelBtnCancel.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21225);
        m_labelBtnConsent.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21224);
    }

    /// <summary>
    /// Stops the countdown and rearms it at 60 seconds without touching the label.
    /// </summary>
    public void InitCountDownState()
    {
        m_checkCountDown = false;
        m_nowCountDownValue = 0f;
        m_maxCountDownValue = 60;
    }
    #region ConsentSlot
    /// <summary>
    /// Finds the row with this index, starts its shrink-and-destroy coroutine and drops it from the
    /// list; an index with no match does nothing.
    /// </summary>
    public void DeleteSlot(int nSlotIndex)
    {
        foreach(EodUIMatchingConsentSlot confirmSlot in m_listInviteSlot)
        {
            if(confirmSlot.m_slotIndex == nSlotIndex)
            {
                confirmSlot.DeleteSlot();
                m_listInviteSlot.Remove(confirmSlot);
                // Break right after Remove, because continuing the foreach over a list that was
                // just changed would throw.
                break;
            }
        }
    }

    /// <summary>
    /// Compares only the queued rows' names, not the invite currently shown, so true means this
    /// user already waits in the queue.
    /// </summary>
    public bool CheckInviteUserName(string strUserName)
    {
        bool check = false;
        foreach(EodUIMatchingConsentSlot confirmSlot in m_listInviteSlot)
        {
            if(confirmSlot.m_strInviteUserName == strUserName)
            {
                check = true;
                return check;
            }
        }

        return check;
    }


    /// <summary>
    /// Builds a row under the table from the "MatchingConsentSlot" sub-UI; if that can't be
    /// created, the invite is dropped without a message.
    /// </summary>
    public void CreateMatchingConsentSlot(string strUserName, int nStageGrade, eMatchingDungeonType eDungeonType)
    {
        GameObject field = EodUIManager.Get.CreateSubUI("MatchingConsentSlot");
        if (field == null)
            return;

        // AddChild instantiates a copy of the returned object under the table; local position,
        // rotation and scale are then reset so the table can lay it out.
        GameObject t = NGUITools.AddChild(n_inviteUITable.gameObject, field);
        EodUIMatchingConsentSlot slot = t.GetComponent<EodUIMatchingConsentSlot>();

        slot.SetMachingConsentSlot(
        m_slotCountIndex, this, strUserName, nStageGrade, eDungeonType);

        slot.transform.localPosition = Vector3.zero;
        slot.transform.localRotation = Quaternion.identity;
        slot.transform.localScale = Vector3.one;

        slot.transform.parent = n_inviteUITable.transform;

        m_listInviteSlot.Add(slot);
        
        // Ask the table to lay out again so the new row is placed.
        n_inviteUITable.repositionNow = true;

        // Incremented after use, so rows get 0, 1, 2 and so on in creation order.
        m_slotCountIndex++;
    }
    #endregion
    /// <summary>
    /// Showing re-runs Initialize, so the shown-invite state from an earlier showing is cleared
    /// before the next invite arrives.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if(visible == true)
        {
            Initialize();
        }
    }
    
    /// <summary>
    /// Entry point for an incoming invite. The war mode is set for the invite shown; a queued
    /// invite leaves it, and gets its own when it moves into the pop-up.
    /// </summary>
    public void SetEodUIMatchingConsent(string strUserName, int nStageGrade, eMatchingDungeonType eDungeonType)
    {        
        // First invite: show it at once, start the countdown and slide the pop-up down.
        if(m_checkInviteState == false)//false일 상태 true되어 준다.
        {
            m_checkInviteState = true;

            m_checkCountDown = true;

            m_strInviteUserName = strUserName;
            m_stageGrade = nStageGrade;
            m_matchingDungeonType = eDungeonType;
            SetOccupationWarMode(eDungeonType);

            SetMatchingInviteMessage();

            m_directPositionType = eDirectPositionType.eFront;
            m_bClickReturn = false;
            SetTweenPosition();
        }
        else//true면 초대중이니 slot을 생성시킨다.
        {
            // Later invites: queue a row unless this user is already queued, so a repeat invite
            // from a queued user is ignored.
            if(CheckInviteUserName(strUserName) == false)
            {
                CreateMatchingConsentSlot(strUserName, nStageGrade, eDungeonType);
            }
        }
    }
        

    /// <summary>
    /// The war mode of the invite on screen: eMax unless this is an occupation invite and
    /// InviteTeamType is 2, 3 or 4.
    /// </summary>
    private void SetOccupationWarMode(eMatchingDungeonType eDungeonType)
    {
        m_eOccupationWarMode = eOccupationWarMode.eMax;
        if(eDungeonType == eMatchingDungeonType.eOccupationMatching)
        {
            // Any other team count leaves eMax, which OnClickConsent still passes to the stage
            // lookup.
            switch (EodOccupationManager.Get.InviteTeamType)
            {
                case 2:
                    {
                        m_eOccupationWarMode = eOccupationWarMode.e2Vs2;
                    }
                    break;
                case 3:
                    {
                        m_eOccupationWarMode = eOccupationWarMode.e3Vs3;
                    }
                    break;
                case 4:
                    {
                        m_eOccupationWarMode = eOccupationWarMode.e4Vs4;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Promotes a queued row into the pop-up: it takes over the row's remaining seconds, restarts
    /// the countdown from a zero fraction, rebuilds the war mode and message, then deletes the row;
    /// no slide is started here. For example, a row that has counted down to 37 makes the pop-up
    /// resume at 37.
    /// </summary>
    public void ResetMatchingConsent(int nSlotIndex, string strUserName, int nStageGrade, eMatchingDungeonType eDungeonType, int countDownValue)
    {
        m_maxCountDownValue = countDownValue;
        m_checkCountDown = true;
        m_nowCountDownValue = 0f;

        m_strInviteUserName = strUserName;
        m_stageGrade = nStageGrade;
        m_matchingDungeonType = eDungeonType;
        SetOccupationWarMode(eDungeonType);
               
        SetMatchingInviteMessage();

        DeleteSlot(nSlotIndex);
    }

    /// <summary>
    /// Cleared first, so an unknown type or a missing stage leaves the description empty. Both
    /// cases use one format text, with the inviter's name as the first argument and the dungeon
    /// text as the second.
    /// </summary>
    public void SetMatchingInviteMessage()
    {
        m_labelPartyInviteDesc.text = string.Empty;

        switch(m_matchingDungeonType)
        {
            case eMatchingDungeonType.eTranscendentMatching://초월의 결전
                {
                    TranscendentStage nowData = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(m_stageGrade);
                    if(nowData != null)
                    {
                        // The dungeon text for a transcendent invite is a fixed prefix text
                        // followed by the stage's own name text.
                        string strDungeonGrade = string.Format("{0}{1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21372), EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(nowData.nameTextKey));
                        m_labelPartyInviteDesc.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21302), m_strInviteUserName, strDungeonGrade);
                    }
                }
                break;
            case eMatchingDungeonType.eOccupationMatching://점령전
                {
                    string strDungeonBaseText = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21371);
                    m_labelPartyInviteDesc.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21302), m_strInviteUserName, strDungeonBaseText);
                }
                break;
        }
    }

    /// <summary>
    /// Both directions enable the tween and run it for 0.2 seconds between the same two points in
    /// opposite order; any other direction does nothing.
    /// </summary>
    public void SetTweenPosition()
    {
        switch(m_directPositionType)
        {
            case eDirectPositionType.eFront:
                {
                    m_tweenPositionObject.enabled = true;

                    m_tweenPositionObject.from = m_vecTopPosition;
                    m_tweenPositionObject.to = m_vecDownPosition;
                    m_tweenPositionObject.duration = 0.2f;

                    m_tweenPositionObject.PlayForward();
                    m_tweenPositionObject.ResetToBeginning();                    
                }
                break;
            case eDirectPositionType.eBack:
                {
                    m_tweenPositionObject.enabled = true;

                    m_tweenPositionObject.from = m_vecDownPosition;
                    m_tweenPositionObject.to = m_vecTopPosition;
                    m_tweenPositionObject.duration = 0.2f;

                    m_tweenPositionObject.PlayForward();
                    m_tweenPositionObject.ResetToBeginning();                    
                }
                break;
        }
    }

    public void SetCountDownValue(int nCount)
    {
        m_labelCountDown.text = nCount.ToString();
    }

    /// <summary>
    /// Does nothing unless the last slide was eBack, so a finished forward slide leaves the pop-up
    /// open.
    /// </summary>
    public void OnFinishMatchingTimeOver()
    {
        switch(m_directPositionType)
        {
            case eDirectPositionType.eBack:
                {
                    EodUIManager.Get.RemoveUI("MatchingConsent");
                }
                break;
        }
    }

    /// <summary>
    /// Ignored once m_bClickReturn is set. Otherwise it clears the party client's accept flag,
    /// stops the countdown and slides back without promoting any queued row.
    /// </summary>
    public void OnClickCancel()
    {
        if (m_bClickReturn == true)
            return;

        EodPartyClientManager.Get.InviteOkButtonClicing = false;
        InitCountDownState();
        m_directPositionType = eDirectPositionType.eBack;
        SetTweenPosition();
    }


    /// <summary>
    /// Refuse: the first queued invite replaces the shown one; with none queued this behaves like
    /// cancel.
    /// </summary>
    public void OnClickRepusal()
    {
        if(m_listInviteSlot.Count > 0)
        {
            m_listInviteSlot[0].ChangeWaitInviteInfo();
        }
        else
        {
            OnClickCancel();
        }
    }

    public void OnClickConsent()
    {
        // Ignore taps made with more than one finger.
        if (Input.touchCount > 1)
            return;

        CharacterInfo hero = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        // The inventory minimum is checked for every dungeon type, before any stone check.
        if (hero.CheckInventoryItemCount(CharacterInfo.InventoryCheckMinimum) == false)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(412));
            return;
        }

        if (m_matchingDungeonType == eMatchingDungeonType.eTranscendentMatching)//초월의 결전
        {
            TranscendentStage stageData = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(m_stageGrade);
            int countValue = 1;
            // A missing stage returns here without showing any message.
            if (stageData != null)
            {
                countValue = stageData.entryCostAmount;
            }
            else
            {
                return;
            }
            
            int nNowItemCount = hero.GetWorthesItemCount(eEquipType.EQUIP_TRANSCENDENCE_STONE);
            if (nNowItemCount < countValue)
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(228));
                return;
            }

            // OnClickConsentStart is also passed to CheckInventoryOverflow as an argument; when
            // the check returns true, the start runs at once.
            if(hero.CheckInventoryOverflow(CharacterInfo.InventoryCheckMinimum, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(229), OnClickConsentStart) == true)
            {
                OnClickConsentStart();
            }
        }
        else if (m_matchingDungeonType == eMatchingDungeonType.eOccupationMatching)//점령전
        {
            // The stage is found by the war mode's integer value, so the mode set for this invite
            // decides the stone cost.
            OccupationStage stageData = EodGameDatascriptManager.Get.OccupationtStageTable.GetDataOccupationType((int)m_eOccupationWarMode);
            int countValue = 1;
            if (stageData != null)
            {
                countValue = stageData.entryCostAmount;
            }
            else
            {
                return;
            }

            int nNowItemCount = hero.GetWorthesItemCount(eEquipType.EQIUP_OCCUPATION_STONE);
            if (nNowItemCount < countValue)
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(236));
                return;
            }

            // Occupation also requires the entry level; this runs after the stone check, so a hero
            // lacking both sees the stone message.
            if(hero.Level < EodDataManager.Get.GetDungeonEntryLevel(TableEnum.eInGameMode.OCCUPATION))
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(333));
                return;
            }

            if (hero.CheckInventoryOverflow(CharacterInfo.InventoryCheckMinimum, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(229), OnClickConsentStart) == true)
            {
                OnClickConsentStart();
            }
        }
    }

    /// <summary>
    /// Final step once the checks pass; for transcendent invites the level-25 requirement is
    /// checked here rather than in OnClickConsent.
    /// </summary>
    public void OnClickConsentStart()
    {
        CharacterInfo hero = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if ((m_matchingDungeonType == eMatchingDungeonType.eTranscendentMatching) && (hero.Level < 25))
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(321));
            return;
        }

        // These two flags are set for every dungeon type before handing off to the party or
        // occupation manager.
        EodStateManager.Get.OutStateStop = true;
        EodPartyClientManager.Get.InviteOkButtonClicing = true;

        if (hero != null)
        {
            if (m_matchingDungeonType == eMatchingDungeonType.eTranscendentMatching)//초월의 결전
            {
                EodPartyClientManager.Get.SetPlayerInfo(hero.Name, EodPartyClientManager.EPartyRoomInfoMode.eInviteRoomInMode);
            }
            else if(m_matchingDungeonType == eMatchingDungeonType.eOccupationMatching)
            {
                // Occupation hand-off: the base user data is reset first, then the player info is
                // set.
                EodOccupationManager.Get.InitBaseMyUserData();
                EodOccupationManager.Get.SetPlayerInfo();
            }
        }
        else
        {
            Trace.LogWarning("EodLobbyMapStage hero null");
        }
    }
}

/// <summary>
/// Row for one queued invite, holding its own copy of the invite data and its own 60-second
/// countdown.
/// </summary>
public sealed class EodUIMatchingConsentSlot : MonoBehaviour
{
    /// <summary>
    /// Set by SetMachingConsentSlot; the countdown expiry and both promote paths call back through
    /// it.
    /// </summary>
    private EodUIMatchingConsent m_mainParent;

    public UILabel m_labelBtnConsent;
    public UILabel m_labelWaitCountdown;

    public eMatchingDungeonType m_matchingDungeonType;

    public int m_slotIndex = 0;
    public int m_stageAct = 0;
    public int m_stageGrade = 0;

    public float m_nowCountDownValue = 0f;
    public int m_maxCountDownValue = 60;

    public bool m_checkCountDown = false;
    public string m_strInviteUserName;

    /// <summary>
    /// Seconds spent shrinking, and then waiting, before the row is destroyed.
    /// </summary>
    private float deleteTime = 0.2f;

    private void Awake()
    {

    }

    private void Start()
    {

    }

    /// <summary>
    /// Same tick as the pop-up: show, then decrement; after the tick that shows 0, the row asks the
    /// pop-up to delete it by index.
    /// </summary>
    private void Update()
    {
        if (m_checkCountDown == true)
        {
            m_nowCountDownValue += Time.deltaTime;
            if (m_nowCountDownValue >= 1f)
            {
                m_nowCountDownValue -= 1f;
                SetWaitCountdown(m_maxCountDownValue);

                m_maxCountDownValue -= 1;
                if (m_maxCountDownValue < 0)
                {
                    InitCountDownState();

                    m_mainParent.DeleteSlot(m_slotIndex);
                }
            }
        }
    }

    public void DeleteSlot()
    {
        // The coroutine is started by name, so renaming DeleteNowSlot breaks this lookup at run
        // time without a compile error.
        StartCoroutine("DeleteNowSlot");
    }

    /// <summary>
    /// Shrinks the row's height to zero over deleteTime, waits that long, then destroys the row and
    /// flags the pop-up to keep repositioning the table.
    /// </summary>
    public IEnumerator DeleteNowSlot()
    {
        TweenScale.Begin(gameObject, deleteTime, new Vector3(1, 0, 1));
        yield return new WaitForSeconds(deleteTime);
        Destroy(gameObject);

        m_mainParent.m_UpdateReposition = true;
        yield return null;
        m_mainParent.m_UpdateReposition = true;
    }

    public void Initialize()
    {
        InitializeText();
        InitCountDownState();
    }

    private void InitializeText()
    {
        m_labelBtnConsent.text = string.Empty;
        m_labelWaitCountdown.text = string.Empty;

        m_labelBtnConsent.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21355);
    }

    public void InitCountDownState()
    {
        m_checkCountDown = false;
        m_nowCountDownValue = 0f;
        m_maxCountDownValue = 60;
    }

    public void SetMachingConsentSlot(int nSlot, EodUIMatchingConsent pParent, string strUserName, int nStageGrade, eMatchingDungeonType eDungeonType)
    {
        // Initialize runs first so the countdown is rearmed at 60 before it is started at the end.
        Initialize();

        m_slotIndex = nSlot;
        m_mainParent = pParent;
        
        m_strInviteUserName = strUserName;
        m_stageGrade = nStageGrade;
        m_matchingDungeonType = eDungeonType;

        m_checkCountDown = true;
    }

    public void SetWaitCountdown(int nCount)
    {
        m_labelWaitCountdown.text = nCount.ToString();
    }

    /// <summary>
    /// Hands the remaining seconds to the pop-up so the promoted invite keeps the time it had left.
    /// </summary>
    public void ChangeWaitInviteInfo()
    {
        m_mainParent.ResetMatchingConsent(m_slotIndex, m_strInviteUserName, m_stageGrade, m_matchingDungeonType, m_maxCountDownValue);
    }

    public void OnClickClose()
    {
        if (Input.touchCount > 1)
            return;
    }

    /// <summary>
    /// Tapping a row promotes it at once, the same way the pop-up's timeout path does.
    /// </summary>
    public void OnClickWaitInvite()
    {
        if (Input.touchCount > 1)
            return;

        m_mainParent.ResetMatchingConsent(m_slotIndex, m_strInviteUserName, m_stageGrade, m_matchingDungeonType, m_maxCountDownValue);
    }
}
