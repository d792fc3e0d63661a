/*
 * Drives an NGUI window of missions and achievements. When it becomes visible it fills localized
 * labels and builds one slot per mission row and per deduplicated achievement group on first use;
 * on later opens it rebinds the existing slots instead. It then requests the player's enabled
 * achievements and missions from the server. The two response handlers bind server records to
 * slots, move Succeeded entries to the front (and Completed missions to the end), and rename slot
 * GameObjects with zero-padded indexes so the UITables' alphabetic sorting follows list order. The
 * four slot lists are the shared state that creation, refresh, sorting, notice flags and local
 * record updates all read or reorder, and the window stays inactive from Initialize until the
 * missions response handler reactivates it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ProtocolCommon = PelveBex.EvilOfDarkness.Protocol.Common;
using ProtocolGame = PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIAchievement : EodUIBase
{
    public UILabel labelTitle;
    public UILabel labelMissionDesc;
    public UILabel labelAdventureDesc;
    public UILabel labelCollectionDesc;
    public UIPanel panelMissionItems;
    public UITable tableDailyMission;
    public UITable tableWeeklyMission;
    public UITable tableMonthlyMission;
    public UITable tableAchievementMission;

    /// <summary>
    /// Set only after CreateMissionSlot finishes. While it is false, each Initialize builds slots;
    /// once it is true, Initialize only rebinds them through RefreshMissionSlot.
    /// </summary>
    private bool isCreateMissionSlot = false;
    /// <summary>
    /// Looked up on the same GameObject in Awake and may be null, so every notice method checks it
    /// before use.
    /// </summary>
    private EodUIAchievementNoticeStates noticeStates;

    /// <summary>
    /// Slot lists per period. SetMissionSlotSorting rewrites their order after each missions
    /// response, and RefreshMissionSlot rebinds slots by position in that current order.
    /// </summary>
    private List<EodUIAchievementItem> dailyMissions = new List<EodUIAchievementItem>();
    private List<EodUIAchievementItem> weeklyMissions = new List<EodUIAchievementItem>();
    private List<EodUIAchievementItem> monthlyMissions = new List<EodUIAchievementItem>();
    /// <summary>
    /// Holds one slot per distinct (missionType, subMissionType, clearType) group. After each
    /// achievements response the list is reordered so Succeeded slots come first.
    /// </summary>
    private List<EodUIAchievementItem> achievements = new List<EodUIAchievementItem>();

    /// <summary>
    /// Last event handler obtained for each request; its callbacks are assigned before Transfer is
    /// called.
    /// </summary>
    private GetEnabledAchievementsEvent getEnabledAchievementsEvent;
    private GetEnabledMissionsEvent getEnabledMissionsEvent;

    /// <summary>
    /// Captured in Awake before any scrolling. Used to snap the scroll panel back to its start on
    /// refresh and on tab switches.
    /// </summary>
    private Vector2 panelInitialPosition;
    private Vector2 panelInitialOffset;

    void Awake()
    {
        panelInitialPosition = panelMissionItems.transform.localPosition;
        panelInitialOffset = panelMissionItems.clipOffset;

        noticeStates = GetComponent<EodUIAchievementNoticeStates>();
    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Showing the window runs the full Initialize sequence each time; hiding does nothing beyond
    /// the base class.
    /// </summary>
    public override void SetVisible(bool Visible)
    {
        base.SetVisible(Visible);

        if(Visible == true)
        {
            Initialize();
        }
        else
        {
            
        }
    }

    public void Initialize()
    {
        InitializeText();

        // Keeps the window hidden until OnCompleteGetEnabledMissions reactivates it, so slots are
        // not shown before server records arrive.
        base.gameObject.SetActive(false);

        if (isCreateMissionSlot == false)
        {
            CreateMissionSlot();
        }
        else
        {
            RefreshMissionSlot();
        }

        // Both requests go out on every open, so server state replaces whatever the slots were
        // bound to just above.
        SendNetworkEventGetEnabledAchievements();
        SendNetworkEventGetEnabledMissions();
    }

    public void InitializeText()
    {
        labelTitle.text = string.Empty;
        labelMissionDesc.text = string.Empty;
        labelAdventureDesc.text = string.Empty;
        labelCollectionDesc.text = string.Empty;

        labelTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(eText.UI_Mission);
        labelMissionDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(eText.PresentBoxDesc_3);
        labelAdventureDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(eText.PresentBoxDesc_4);
        labelCollectionDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(eText.PresentBoxDesc_5);
    }

    private void CreateMissionSlot()
    {
        List<Mission> missions = EodGameDatascriptManager.Get.MissionTable.GetDataList();
        List<Achievement> achievementDatas = EodGameDatascriptManager.Get.AchievementTable.GetDataList();

        // If the slot prefab cannot be created, this returns before isCreateMissionSlot is set, so
        // the next Initialize tries again.
        GameObject slotPrefab = EodUIManager.Get.CreateSubUI("AchievementItem");
        if (slotPrefab == null)
        {
            return;
        }

        // Each mission row gets a slot under the table for its period; rows with any other period
        // type get none.
        for(int i = 0; i < missions.Count; ++i)
        {
            switch(missions[i].periodType)
            {
                case eMissionPeriodType.Daily:
                {
                    GameObject slotObj = NGUITools.AddChild(tableDailyMission.gameObject, slotPrefab);
                    EodUIAchievementItem missionSlot = slotObj.GetComponent<EodUIAchievementItem>();
                    missionSlot.SetEodUIAchievementItem(this, missions[i]);
                    dailyMissions.Add(missionSlot);
                    break;
                }
                case eMissionPeriodType.Weekly:
                {
                    GameObject slotObj = NGUITools.AddChild(tableWeeklyMission.gameObject, slotPrefab);
                    EodUIAchievementItem missionSlot = slotObj.GetComponent<EodUIAchievementItem>();
                    missionSlot.SetEodUIAchievementItem(this, missions[i]);
                    weeklyMissions.Add(missionSlot);
                    break;
                }
                case eMissionPeriodType.Monthly:
                {
                    GameObject slotObj = NGUITools.AddChild(tableMonthlyMission.gameObject, slotPrefab);
                    EodUIAchievementItem missionSlot = slotObj.GetComponent<EodUIAchievementItem>();
                    missionSlot.SetEodUIAchievementItem(this, missions[i]);
                    monthlyMissions.Add(missionSlot);
                    break;
                }
            }
        }

        // Asks each UITable to lay out its new children again.
        tableDailyMission.repositionNow = true;
        tableWeeklyMission.repositionNow = true;
        tableMonthlyMission.repositionNow = true;

        // Keeps only the first achievement row in table order for each (missionType,
        // subMissionType, clearType) triple. For example, three rows sharing one triple produce a
        // single slot bound to the first of them. The achievements response later rebinds that
        // slot to whichever row of the group the server reports.
        List<Achievement> displayedAchievements = new List<Achievement>();

        for(int i = 0; i < achievementDatas.Count; i++)
        {
            if (displayedAchievements.Exists(target => target.missionType == achievementDatas[i].missionType && 
                                                        target.subMissionType == achievementDatas[i].subMissionType && 
                                                        target.clearType == achievementDatas[i].clearType))
            {
                continue;
            }

            displayedAchievements.Add(achievementDatas[i]);
        }

        foreach(var displayedAchievement in displayedAchievements)
        {
            GameObject gameObject = NGUITools.AddChild(tableAchievementMission.gameObject, slotPrefab);
            EodUIAchievementItem achievementSlot = gameObject.GetComponent<EodUIAchievementItem>();
            achievementSlot.SetEodUIAchievementItem(this, displayedAchievement);
            achievements.Add(achievementSlot);
        }

        tableAchievementMission.repositionNow = true;

        isCreateMissionSlot = true;
    }

    /// <summary>
    /// Rebinds existing slots without creating or destroying any. Mission slot i in each period
    /// list gets the i-th row of that period from the table, so each period's row list must hold at
    /// least as many rows as there are slots.
    /// </summary>
    private void RefreshMissionSlot()
    {
        List<Mission> dailyMissions = EodGameDatascriptManager.Get.MissionTable.GetDataListByPeriodType(eMissionPeriodType.Daily);
        List<Mission> weeklyMissions = EodGameDatascriptManager.Get.MissionTable.GetDataListByPeriodType(eMissionPeriodType.Weekly);
        List<Mission> monthlyMissions = EodGameDatascriptManager.Get.MissionTable.GetDataListByPeriodType(eMissionPeriodType.Monthly);
        List<Achievement> achievementDatas = EodGameDatascriptManager.Get.AchievementTable.GetDataList();

        // The locals above share the field names. "this." selects the slot lists, while bare names
        // refer to the table rows.
        for (int i = 0; i < this.dailyMissions.Count; ++i)
        {
            this.dailyMissions[i].SetEodUIAchievementItem(this, dailyMissions[i]);
        }

        for (int i = 0; i < this.weeklyMissions.Count; ++i)
        {
            this.weeklyMissions[i].SetEodUIAchievementItem(this, weeklyMissions[i]);
        }

        for (int i = 0; i < this.monthlyMissions.Count; ++i)
        {
            this.monthlyMissions[i].SetEodUIAchievementItem(this, monthlyMissions[i]);
        }

        // Repeats the grouping from CreateMissionSlot so each slot returns to the first row of its
        // group before the server response is applied. The indexes line up only when the table
        // yields as many groups as there are slots.
        List<Achievement> displayedAchievements = new List<Achievement>();

        for (int i = 0; i < achievementDatas.Count; i++)
        {
            if (displayedAchievements.Exists(target => target.missionType == achievementDatas[i].missionType &&
                                                        target.subMissionType == achievementDatas[i].subMissionType &&
                                                        target.clearType == achievementDatas[i].clearType))
            {
                continue;
            }

            displayedAchievements.Add(achievementDatas[i]);
        }

        for (int i = 0; i < achievements.Count; i++)
        {
            achievements[i].SetEodUIAchievementItem(this, displayedAchievements[i]);
        }

        // Scrolls back to the start and disables the SpringPanel. A running spring motion would
        // otherwise keep moving the panel away from the reset position.
        panelMissionItems.transform.localPosition = panelInitialPosition;
        panelMissionItems.clipOffset = panelInitialOffset;

        SpringPanel springPanel = panelMissionItems.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            springPanel.enabled = false;
        }
        
        tableAchievementMission.repositionNow = true;
    }

    /// <summary>
    /// A period is flagged when any of its slots has a server record in the Succeeded state; slots
    /// without a record never raise the flag.
    /// </summary>
    public void SetMissionNotice()
    {
        bool isDailyMissionReceptible = dailyMissions.Exists(target => target.ResponseMission != null && target.ResponseMission.state == (sbyte)eMissionState.Succeeded);
        bool isWeeklyMissionReceptible = weeklyMissions.Exists(target => target.ResponseMission != null && target.ResponseMission.state == (sbyte)eMissionState.Succeeded);
        bool isMonthlyMissionReceptible = monthlyMissions.Exists(target => target.ResponseMission != null && target.ResponseMission.state == (sbyte)eMissionState.Succeeded);

        if(noticeStates != null)
        {
            noticeStates.SetAchievementNotice(EodUIAchievementNoticeStates.eAchievementNotice.Daily, isDailyMissionReceptible);
            noticeStates.SetAchievementNotice(EodUIAchievementNoticeStates.eAchievementNotice.Weekly, isWeeklyMissionReceptible);
            noticeStates.SetAchievementNotice(EodUIAchievementNoticeStates.eAchievementNotice.Monthly, isMonthlyMissionReceptible);
        }
    }

    /// <summary>
    /// Same rule as SetMissionNotice, applied to achievement slots and their achievement state.
    /// </summary>
    public void SetAchievementNotice()
    {
        bool isAchievementRecptible = achievements.Exists(target => target.ResponseAchievement != null && target.ResponseAchievement.state == (sbyte)eAchievementState.Succeeded);

        if(noticeStates != null)
        {
            noticeStates.SetAchievementNotice(EodUIAchievementNoticeStates.eAchievementNotice.Achievement, isAchievementRecptible);
        }
    }

    /// <summary>
    /// Collapses all four checks into one flag that is true if any mission or achievement slot is
    /// still Succeeded. CloseAchievement receives this flag as the remaining-notice state.
    /// </summary>
    private void CheckNoticeBeforeClosing()
    {
        bool isDailyMissionReceptible = dailyMissions.Exists(target => target.ResponseMission != null && target.ResponseMission.state == (sbyte)eMissionState.Succeeded);
        bool isWeeklyMissionReceptible = weeklyMissions.Exists(target => target.ResponseMission != null && target.ResponseMission.state == (sbyte)eMissionState.Succeeded);
        bool isMonthlyMissionReceptible = monthlyMissions.Exists(target => target.ResponseMission != null && target.ResponseMission.state == (sbyte)eMissionState.Succeeded);
        bool isAchievementReceptible = achievements.Exists(target => target.ResponseAchievement != null && target.ResponseAchievement.state == (sbyte)eAchievementState.Succeeded);

        bool isAchievementNoticingRemained = isDailyMissionReceptible || isWeeklyMissionReceptible || isMonthlyMissionReceptible || isAchievementReceptible;

        if(noticeStates != null)
        {
            noticeStates.CloseAchievement(isAchievementNoticingRemained);
        }
    }

    /// <summary>
    /// Only the toggle turning on resets the scroll; the one turning off is ignored, so each tab
    /// switch resets once.
    /// </summary>
    public void OnToggleMissionTabs(UIToggle toggle)
    {
        if (toggle.value == true)
        {
            panelMissionItems.transform.localPosition = panelInitialPosition;
            panelMissionItems.clipOffset = panelInitialOffset;

            SpringPanel springPanel = panelMissionItems.GetComponent<SpringPanel>();
            if (springPanel != null)
            {
                springPanel.enabled = false;
            }
        }
    }

    public void OnClickClose()
    {
        // Leaves the current state through the state manager; unlike AchievementModeBack, it does
        // not run CheckNoticeBeforeClosing.
        EodStateManager.Get.OutState();
    }

    public void OnClickGuide()
    {
        // Ignores the tap while more than one touch is down.
        if(Input.touchCount > 1)
        {
            return;
        }

        // If the guidebook UI cannot be created or is not an EodUIGuidebook, nothing happens.
        // Otherwise the guidebook state is entered before the guidebook is shown and linked to a
        // category.
        EodUIGuidebook guidebook = EodUIManager.Get.GenerateUIUnit("Guidebook") as EodUIGuidebook;

        if(guidebook != null)
        {
            EodStateManager.Get.InState(eStatePosition.Guidebook);
            guidebook.SetVisible(true);

            guidebook.LinkGuideCatagory(1010002);
        }
    }

    public void AchievementModeBack()
    {
        // Notices are computed from the slot lists before hiding, while the lists still hold the
        // latest server states.
        CheckNoticeBeforeClosing();
        SetVisible(false);
    }

    /// <summary>
    /// Reorders the passed list in place: Succeeded slots move to the front and Completed slots to
    /// the end, and each group keeps its relative order. For example, [A Completed, B other, C
    /// Succeeded] becomes [C, B, A].
    /// </summary>
    private void SetMissionSlotSorting(List<EodUIAchievementItem> missions)
    {
        List<EodUIAchievementItem> succeededMissions = new List<EodUIAchievementItem>();
        missions.ForEach(target => { if (target.ResponseMission != null && target.ResponseMission.state == (sbyte)eMissionState.Succeeded) succeededMissions.Add(target); });
        succeededMissions.ForEach(target => missions.Remove(target));
        missions.InsertRange(0, succeededMissions);

        List<EodUIAchievementItem> completedMissions = new List<EodUIAchievementItem>();
        missions.ForEach(target => { if (target.ResponseMission != null && target.ResponseMission.state == (sbyte)eMissionState.Completed) completedMissions.Add(target); });
        completedMissions.ForEach(target => missions.Remove(target));
        missions.InsertRange(missions.Count, completedMissions);

        // Renames GameObjects with the index padded to two digits (0 gives "00. missionItemSlot",
        // 12 gives "12. missionItemSlot"). This lets the table's Alphabetic sorting, set by the
        // caller, lay the slots out in list order.
        for (int i = 0; i < missions.Count; i++)
        {
            missions[i].gameObject.name = string.Format("{0:0#}. missionItemSlot", i);
        }
    }

    /// <summary>
    /// Applies one locally counted progress step to a single AddFriend slot, without a server round
    /// trip. Which list and subMissionType are searched depends on missionData's period and type,
    /// as chosen in the branches below.
    /// </summary>
    public void UpdateAccumulatedMissionRecord(Mission missionData)
    {
        switch(missionData.periodType)
        {
            case eMissionPeriodType.Daily:
            {
                // A daily AddFriend mission steps the weekly AddFriend subtype 1 slot; any other
                // daily mission steps the daily one.
                if(missionData.missionType == (int)eMissionType.AddFriend)
                {
                    EodUIAchievementItem missionItem = weeklyMissions.Find(target => target.MissionData.missionType == (int)eMissionType.AddFriend && target.MissionData.subMissionType == 1);

                    if(missionItem != null && missionItem.ResponseMission != null)
                    {
                        // A matching slot with no server record yet has a null
                        // ResponseMission and is skipped.
                        missionItem.ResponseMission.record += 1;
                        // State becomes Succeeded only when the record equals clearValue exactly.
                        // For example, record 4 with clearValue 5 becomes 5 and Succeeded, while
                        // any other result keeps the previous state.
                        missionItem.ResponseMission.state = missionItem.ResponseMission.record == missionItem.MissionData.clearValue ? (sbyte)(eMissionState.Succeeded) : missionItem.ResponseMission.state;
                        // The same record object is passed back so the slot redraws its record and
                        // state.
                        missionItem.SetMissionRecord(missionItem.ResponseMission);
                    }
                }
                else
                {
                    EodUIAchievementItem missionItem = dailyMissions.Find(target => target.MissionData.missionType == (int)eMissionType.AddFriend && target.MissionData.subMissionType == 1);

                    if (missionItem != null && missionItem.ResponseMission != null)
                    {
                        missionItem.ResponseMission.record += 1;
                        missionItem.ResponseMission.state = missionItem.ResponseMission.record == missionItem.MissionData.clearValue ? (sbyte)(eMissionState.Succeeded) : missionItem.ResponseMission.state;
                        missionItem.SetMissionRecord(missionItem.ResponseMission);
                    }
                }

                break;
            }

            case eMissionPeriodType.Weekly:
            {
                // A weekly AddFriend subtype 2 mission steps the monthly AddFriend subtype 2 slot;
                // any other weekly mission steps the weekly one.
                if(missionData.missionType == (int)eMissionType.AddFriend && missionData.subMissionType == 2)
                {
                    EodUIAchievementItem missionItem = monthlyMissions.Find(target => target.MissionData.missionType == (int)eMissionType.AddFriend && target.MissionData.subMissionType == 2);

                    if (missionItem != null && missionItem.ResponseMission != null)
                    {
                        missionItem.ResponseMission.record += 1;
                        missionItem.ResponseMission.state = missionItem.ResponseMission.record == missionItem.MissionData.clearValue ? (sbyte)(eMissionState.Succeeded) : missionItem.ResponseMission.state;
                        missionItem.SetMissionRecord(missionItem.ResponseMission);
                    }
                }
                else
                {
                    EodUIAchievementItem missionItem = weeklyMissions.Find(target => target.MissionData.missionType == (int)eMissionType.AddFriend && target.MissionData.subMissionType == 2);

                    if (missionItem != null && missionItem.ResponseMission != null)
                    {
                        missionItem.ResponseMission.record += 1;
                        missionItem.ResponseMission.state = missionItem.ResponseMission.record == missionItem.MissionData.clearValue ? (sbyte)(eMissionState.Succeeded) : missionItem.ResponseMission.state;
                        missionItem.SetMissionRecord(missionItem.ResponseMission);
                    }
                }

                break;
            }

            case eMissionPeriodType.Monthly:
            {
                // Any monthly mission other than AddFriend subtype 2 steps the daily AddFriend
                // subtype 2 slot; a monthly AddFriend subtype 2 mission changes nothing.
                if (!(missionData.missionType == (int)eMissionType.AddFriend && missionData.subMissionType == 2))
                {
                    EodUIAchievementItem missionItem = dailyMissions.Find(target => target.MissionData.missionType == (int)eMissionType.AddFriend && target.MissionData.subMissionType == 2);

                    if (missionItem != null && missionItem.ResponseMission != null)
                    {
                        missionItem.ResponseMission.record += 1;
                        missionItem.ResponseMission.state = missionItem.ResponseMission.record == missionItem.MissionData.clearValue ? (sbyte)(eMissionState.Succeeded) : missionItem.ResponseMission.state;
                        missionItem.SetMissionRecord(missionItem.ResponseMission);
                    }
                }

                break;
            }
        }
    }

    private void SendNetworkEventGetEnabledAchievements()
    {
        // The waiting UI shown here is removed only at the end of OnCompleteGetEnabledMissions.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        getEnabledAchievementsEvent = EodNetworkManager.Get.GetEventHandlerTest<GetEnabledAchievementsEvent>(ProtocolCommon.Define.eProtocolCode.GetEnabledAchievements_RequestCode);
        // Callbacks are attached before Transfer, so both the request fill-in and the response
        // handling run through this window.
        getEnabledAchievementsEvent.OnTransfer = new NetworkEvent<ProtocolGame.GetEnabledAchievements.Request, ProtocolGame.GetEnabledAchievements.Response>.CallbackTransfer(OnTransferGetEnabledAchievements);
        getEnabledAchievementsEvent.OnComplete = new NetworkEvent<ProtocolGame.GetEnabledAchievements.Request, ProtocolGame.GetEnabledAchievements.Response>.CallbackComplete(OnCompleteGetEnabledAchievements);
        getEnabledAchievementsEvent.Transfer();
    }

    private void OnTransferGetEnabledAchievements(ProtocolGame.GetEnabledAchievements.Request request)
    {
        // Fills the request from the saved auto-login record. The stored number string is parsed
        // as UInt64, and the selected character's ID is added when that character is found. If no
        // record loads, the request fields are left untouched.
        CAutoLoginAccount checkAutoLoginID = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, checkAutoLoginID) == true)
        {
            request.authenticationNumber = UInt64.Parse(checkAutoLoginID.strAutoLoginNumber);
            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
            }
        }
        else
        {
            
        }
    }

    private void OnCompleteGetEnabledAchievements(int result, ProtocolGame.GetEnabledAchievements.Response response)
    {
        // A non-zero result leaves slots, ordering and notices unchanged.
        if (result != 0)
        {
            if (!PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
            {
                
            }
        }
        else
        {
            if (response != null)
            {
                // Player-wide and character achievements are merged into one list; either array
                // may be null and is then skipped.
                List<ProtocolCommon.Data.Achievement> responseAchievements = new List<ProtocolCommon.Data.Achievement>();

                if(response.playerAchievements != null)
                {
                    foreach(var playerAchievement in response.playerAchievements)
                    {
                        responseAchievements.Add(playerAchievement);
                    }
                }

                if(response.characterAchievements != null)
                {
                    foreach(var characterAchievement in response.characterAchievements)
                    {
                        responseAchievements.Add(characterAchievement);
                    }
                }

                // Maps each server typeCode to its table row; codes with no row are dropped.
                List<PelveBex.EvilOfDarkness.GameDatascript.Achievement> targetAchievementDatas = new List<PelveBex.EvilOfDarkness.GameDatascript.Achievement>();

                foreach(var responseAchievement in responseAchievements)
                {
                    var target = EodGameDatascriptManager.Get.AchievementTable.GetData(responseAchievement.typeCode);

                    if(target != null)
                    {
                        targetAchievementDatas.Add(target);
                    }
                }

                // Each slot takes the first server row sharing its group triple, which may differ
                // from the row it was bound to. It also receives the response entry whose typeCode
                // equals that row's generalTypeCode, or null when none matches. Slots with no
                // group match keep their current binding and record.
                foreach(var slot in achievements)
                {
                    var data = targetAchievementDatas.Find(target => target.missionType == slot.AchievementData.missionType &&
                                                                     target.subMissionType == slot.AchievementData.subMissionType &&
                                                                     target.clearType == slot.AchievementData.clearType);

                    if(data != null)
                    {
                        slot.SetEodUIAchievementItem(this, data);
                        slot.SetMissionRecord(responseAchievements.FirstOrDefault(target => target.typeCode == data.generalTypeCode));
                    }
                }

                // Succeeded achievements move to the front in their existing order; unlike
                // missions, nothing is pushed to the end.
                List<EodUIAchievementItem> succeededAchievements = new List<EodUIAchievementItem>();
                achievements.ForEach(target => { if (target.ResponseAchievement != null && target.ResponseAchievement.state == (sbyte)eAchievementState.Succeeded) succeededAchievements.Add(target); });
                succeededAchievements.ForEach(target => achievements.Remove(target));
                achievements.InsertRange(0, succeededAchievements);

                for (int i = 0; i < achievements.Count; i++)
                {
                    // Zero-padded names make the Alphabetic table sorting follow the reordered
                    // list.
                    achievements[i].gameObject.name = string.Format("{0:0#}.AchievementItemSlot", i);
                }

                tableAchievementMission.sorting = UITable.Sorting.Alphabetic;
                tableAchievementMission.repositionNow = true;

                SetAchievementNotice();
            }
        }
    }

    private void SendNetworkEventGetEnabledMissions()
    {
        getEnabledMissionsEvent = EodNetworkManager.Get.GetEventHandlerTest<GetEnabledMissionsEvent>(ProtocolCommon.Define.eProtocolCode.GetEnabledMissions_RequestCode);
        getEnabledMissionsEvent.OnTransfer = new NetworkEvent<ProtocolGame.GetEnabledMissions.Request, ProtocolGame.GetEnabledMissions.Response>.CallbackTransfer(OnTransferGetEnabledMissions);
        getEnabledMissionsEvent.OnComplete = new NetworkEvent<ProtocolGame.GetEnabledMissions.Request, ProtocolGame.GetEnabledMissions.Response>.CallbackComplete(OnCompleteGetEnabledMissions);
        getEnabledMissionsEvent.Transfer();
    }

    private void OnTransferGetEnabledMissions(ProtocolGame.GetEnabledMissions.Request request)
    {
        // Filled the same way as the achievements request.
        CAutoLoginAccount checkAutoLoginID = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, checkAutoLoginID) == true)
        {
            request.authenticationNumber = UInt64.Parse(checkAutoLoginID.strAutoLoginNumber);
            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
            }
        }
        else
        {
            
        }
    }

    private void OnCompleteGetEnabledMissions(int result, ProtocolGame.GetEnabledMissions.Response response)
    {
        // On failure nothing is bound, but the closing steps after this block still run.
        if(result != 0)
        {
            if(!PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
            {
                
            }
        }
        else
        {
            if(response != null)
            {
                if(response.missions != null)
                {
                    foreach(var mission in response.missions)
                    {
                        // Each server mission is looked up by MissionCode in the daily slots, then
                        // weekly, then monthly. The first match receives it, and codes with no
                        // slot are ignored.
                        EodUIAchievementItem missionSlot = dailyMissions.Find(target => target.MissionCode == mission.typeCode);

                        if(missionSlot != null)
                        {
                            missionSlot.SetMissionRecord(mission);
                        }
                        else
                        {
                            missionSlot = weeklyMissions.Find(target => target.MissionCode == mission.typeCode);

                            if(missionSlot != null)
                            {
                                missionSlot.SetMissionRecord(mission);
                            }
                            else
                            {
                                missionSlot = monthlyMissions.Find(target => target.MissionCode == mission.typeCode);

                                if(missionSlot != null)
                                {
                                    missionSlot.SetMissionRecord(mission);
                                }
                                else
                                {
                                    
                                }
                            }
                        }
                    }

                    // Sorting, table layout and notices run only when the missions array is
                    // present.
                    SetMissionSlotSorting(dailyMissions);
                    SetMissionSlotSorting(weeklyMissions);
                    SetMissionSlotSorting(monthlyMissions);

                    tableDailyMission.sorting = UITable.Sorting.Alphabetic;
                    tableWeeklyMission.sorting = UITable.Sorting.Alphabetic;
                    tableMonthlyMission.sorting = UITable.Sorting.Alphabetic;

                    tableDailyMission.repositionNow = true;
                    tableWeeklyMission.repositionNow = true;
                    tableMonthlyMission.repositionNow = true;

                    SetMissionNotice();
                }
                else
                {
                    
                }
            }
            else
            {
                
            }
        }

        // Runs for every result, success or failure: it enters AchievementMode, removes the
        // waiting UI and makes the window visible again.
        EodStateManager.Get.InState(eStatePosition.AchievementMode);
        EodUIManager.Get.RemoveWaitingUI();
        base.gameObject.SetActive(true);
    }
}
