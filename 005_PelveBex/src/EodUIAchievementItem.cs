/*
 * Drives one row of the achievement and mission list. A setup call fills the labels and icons from
 * a data-table entry, either a Mission or an Achievement. SetMissionRecord then applies the
 * server's progress record and button state. Clicking the reward button sends a complete request
 * and redraws the row from the reply. missionPeriodType is the shared switch: None marks an
 * achievement row, and any other value marks a mission row. It picks the counter format and which
 * request a click sends. A setup overload must run before SetMissionRecord, because the record
 * path divides by the stored entry's clearValue.
 */
using System;
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Data.EodQuestEvent;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Client.Define;
using Achievement = PelveBex.EvilOfDarkness.GameDatascript.Achievement;
using Mission = PelveBex.EvilOfDarkness.GameDatascript.Mission;
using Item = PelveBex.EvilOfDarkness.GameDatascript.Item;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

/// <summary>
/// One instance is bound to one row. Its serialized UI references are wired in the inspector, and
/// its private fields remember which table entry and server record the row currently shows.
/// </summary>
public sealed class EodUIAchievementItem : MonoBehaviour
{
    public UILabel labelMissionName;
    public UILabel labelMissionContent;
    public UILabel labelMissionAchieveValue;
    public UILabel labelRewardItemCount;
    public UILabel labelBtnReward;

    public UITexture textureMissionIcon;
    public UITexture textureRewardIcon;
    public UITexture textureRewardBackIcon;
    public UISprite spriteButtonCover;
    public UISprite spriteRewardComplete;

    public BoxCollider colliderButton;

    public UISlider sliderMissionRecord;

    #region Private Values

    /// <summary>
    /// Network handlers are kept in fields after being fetched for a send, so the callbacks
    /// assigned to them stay attached until the reply arrives.
    /// </summary>
    private CompleteAchievementEvent completeAchievementEvent;
    private CompleteMissionEvent completeMissionEvent;

    /// <summary>
    /// generalTypeCode of whichever entry was set up last; the mission request sends it as
    /// missionCode.
    /// </summary>
    private int missionCode;
    /// <summary>
    /// Set to None for achievements and to the mission's own periodType otherwise.
    /// OnClickReceiveReward and SetMissionAchieveValue both branch on it.
    /// </summary>
    private eMissionPeriodType missionPeriodType;
    /// <summary>
    /// Table entries describe the goal (clearValue, reward, icons), and the response objects hold
    /// the server's live record and state for that goal.
    /// </summary>
    private Achievement achievementData;
    private PelveBex.EvilOfDarkness.Protocol.Common.Data.Achievement responseAchievement;
    private Mission missionData;
    private PelveBex.EvilOfDarkness.Protocol.Common.Data.Mission responseMission;

    /// <summary>
    /// The owning list view, passed in at setup; the mission completion path calls back into it to
    /// update accumulated records.
    /// </summary>
    private EodUIAchievement parent;


    #endregion

    #region Properties

    public int MissionCode
    {
        get { return missionCode; }
    }

    public Achievement AchievementData
    {
        get { return achievementData; }
    }

    public PelveBex.EvilOfDarkness.Protocol.Common.Data.Achievement ResponseAchievement
    {
        get { return responseAchievement; }
    }


    public Mission MissionData
    {
        get { return missionData; }
    }

    public PelveBex.EvilOfDarkness.Protocol.Common.Data.Mission ResponseMission
    {
        get { return responseMission; }
    }

    #endregion


    #region MonoBehaviour

    void Start()
    {

    }

    #endregion

    /// <summary>
    /// Assigns the fields even when missionData is null, but then leaves every label untouched.
    /// periodType is stored before SetMissionAchieveValue runs, because that method reads it to
    /// pick its format.
    /// </summary>
    public void SetEodUIAchievementItem(EodUIAchievement parent, Mission missionData)
    {
        this.missionData = missionData;
        this.parent = parent;

        if (missionData != null)
        {
            missionCode = missionData.generalTypeCode;
            missionPeriodType = missionData.periodType;

            SetMissionNameText(missionData.nameTextKey);
            SetMissionContentText(missionData.descriptionTextCode);
            // Progress starts at 0 here and is replaced once SetMissionRecord receives the server
            // record.
            SetMissionAchieveValue(0, missionData.clearValue);
            SetRewardItemCount(missionData.rewardCount, missionData.rewardTypeCode);

            SetMissionIconImage(missionData.iconImageCode);
            SetRewardImage(missionData.rewardTypeCode);
        }
    }

    /// <summary>
    /// Also called again from OnCompleteCompleteAchievement to redraw the row for the next tier in
    /// a chain. achievementData is assigned first because SetMissionAchieveValue reads its
    /// nextAchieveCode.
    /// </summary>
    public void SetEodUIAchievementItem(EodUIAchievement parent, Achievement achievementData)
    {
        this.achievementData = achievementData;
        this.parent = parent;

        if (achievementData != null)
        {
            missionCode = achievementData.generalTypeCode;
            missionPeriodType = eMissionPeriodType.None;

            SetMissionNameText(achievementData.nameTextKey);
            SetMissionContentText(achievementData.descriptionTextCode);
            SetMissionAchieveValue(0, achievementData.clearValue);
            SetRewardItemCount(achievementData.rewardCount, achievementData.rewardTypeCode);

            SetMissionIconImage(achievementData.iconImageCode);
            SetRewardImage(achievementData.rewardTypeCode);
        }
    }

    /// <summary>
    /// Needs the mission overload of setup to have run, since it reads missionData.clearValue. With
    /// record 3 and clearValue 10, the label reads "3 / 10" and the slider gets 3 / 10f = 0.3.
    /// </summary>
    public void SetMissionRecord(PelveBex.EvilOfDarkness.Protocol.Common.Data.Mission responseData)
    {
        responseMission = responseData;

        if (responseData != null)
        {
            SetMissionAchieveValue((int)responseData.record, missionData.clearValue);
            sliderMissionRecord.value = responseData.record / (float)missionData.clearValue;

            // The server's integer state is cast straight to eMissionState, so the two numberings
            // must match.
            SetButtonState((eMissionState)responseData.state);
        }
    }

    /// <summary>
    /// Achievement counterpart of the mission overload, using achievementData.clearValue and
    /// casting the state to eAchievementState.
    /// </summary>
    public void SetMissionRecord(PelveBex.EvilOfDarkness.Protocol.Common.Data.Achievement responseData)
    {
        responseAchievement = responseData;

        if (responseData != null)
        {
            SetMissionAchieveValue((int)responseData.record, achievementData.clearValue);
            sliderMissionRecord.value = responseData.record / (float)achievementData.clearValue;

            SetButtonState((eAchievementState)responseData.state);
        }
    }

    /// <summary>
    /// Only the Succeeded state, met but not yet claimed, enables the click collider and hides the
    /// cover. Completed (claimed) shows the completion sprite and the finished label.
    /// </summary>
    void SetButtonState(eMissionState missionState)
    {
        // Any state other than Succeeded, including in-progress and Completed, leaves the collider
        // disabled and the cover sprite shown, so the reward cannot be clicked.
        colliderButton.enabled = missionState == eMissionState.Succeeded ? true : false;
        spriteButtonCover.gameObject.SetActive(missionState == eMissionState.Succeeded ? false : true);
        spriteRewardComplete.gameObject.SetActive(missionState == eMissionState.Completed ? true : false);

        labelBtnReward.text = missionState == eMissionState.Completed ? "완료" : "보상 받기";
    }

    /// <summary>
    /// Applies the same three visibility rules and label choice as the mission overload, keyed on
    /// the achievement state enum.
    /// </summary>
    void SetButtonState(eAchievementState achievementState)
    {
        colliderButton.enabled = achievementState == eAchievementState.Succeeded ? true : false;
        spriteButtonCover.gameObject.SetActive(achievementState == eAchievementState.Succeeded ? false : true);
        spriteRewardComplete.gameObject.SetActive(achievementState == eAchievementState.Completed ? true : false);

        labelBtnReward.text = achievementState == eAchievementState.Completed ? "완료" : "보상 받기";
    }

    void SetMissionNameText(int nameKey)
    {
        labelMissionName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(nameKey);
    }

    void SetMissionContentText(int contentCode)
    {
        labelMissionContent.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(contentCode);
    }

    /// <summary>
    /// The counter shows the raw count when an achievement has a further tier, since progress keeps
    /// counting toward the next one: 15 of 10 prints "15 / 10". Final-tier achievements and every
    /// mission clamp the count to the total, so 15 of 10 prints "10 / 10".
    /// </summary>
    void SetMissionAchieveValue(int achieveCount, int totalCount)
    {
        if (missionPeriodType == eMissionPeriodType.None)
        {
            if (achievementData.nextAchieveCode > 0)
            {
                labelMissionAchieveValue.text = string.Format("{0} / {1}", achieveCount, totalCount);
            }
            else
            {
                labelMissionAchieveValue.text = string.Format("{0} / {1}", totalCount > achieveCount ? achieveCount : totalCount, totalCount);
            }
        }
        else
        {
            labelMissionAchieveValue.text = string.Format("{0} / {1}", totalCount > achieveCount ? achieveCount : totalCount, totalCount);
        }
    }

    /// <summary>
    /// The default text uses thousands grouping, so 12500 prints "x12,500". For a Lotto item it is
    /// replaced by the item's localized name on one line and an ungrouped "x12500" on the next.
    /// </summary>
    void SetRewardItemCount(int rewardItemCount, int rewardTypeCode)
    {
        labelRewardItemCount.text = string.Format("x{0:#,##0}", rewardItemCount);

        // If rewardTypeCode is not in the item table, the plain count text set above is kept.
        Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(rewardTypeCode);
        if(itemData != null)
        {
            if(itemData.equipType == eEquipType.Lotto)
            {
                labelRewardItemCount.text = string.Format("{0}\nx{1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey), rewardItemCount);
            }
        }
    }

    void SetMissionIconImage(int imageCode)
    {
        textureMissionIcon.mainTexture = EodUIBase.GetTexture(imageCode);
    }

    /// <summary>
    /// The icon comes from the item entry. Only Lotto items also get a grade-specific background,
    /// loaded from "GameData/Image/" plus the name chosen for that grade. For other items, and for
    /// unknown codes, textureRewardBackIcon keeps whatever texture it already had.
    /// </summary>
    void SetRewardImage(int rewardTypeCode)
    {
        Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(rewardTypeCode);

        if(itemData != null)
        {
            textureRewardIcon.mainTexture = EodUIBase.GetTexture(itemData);

            if (itemData.equipType == eEquipType.Lotto)
            {
                string sharedImagePath = "GameData/";
                string imagePath = "Image/";
                string imageName = BackgroundGradeName.GetLottoBackgroundName(itemData.grade);

                textureRewardBackIcon.mainTexture = EodResourceManager.Get.LoadTexture(sharedImagePath + imagePath + imageName);
            }
        }
    }

    /// <summary>
    /// Sends an analytics event with the claimed tier's rewardCount and the selected character's
    /// level and guardian level. Which event is sent depends on the high-level group (missionType)
    /// and subMissionType. Combinations not matched here send nothing, and so does the LOTTOCHAR
    /// group. Mission rows skip this entirely because achievementData is only checked for null.
    /// </summary>
    void AnalyticsAchievementLog()
    {
        CharacterInfo Info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if(this.achievementData != null)
        {
            switch((eAchievementGroupHigh)this.achievementData.missionType)
            {
                case eAchievementGroupHigh.COLOSSEUM:
                    {
                        if(this.achievementData.subMissionType == 6)
                        {
                            AnalyticsManager.Instance.LogColosseumGetGem(this.achievementData.rewardCount, (int)Info.Level, (int)Info.GuardianLevel);
                        }
                    }
                    break;
                // UPGRADE and LIMITUPGRADE map sub-types 1 and 2 to the same two gold events.
                case eAchievementGroupHigh.UPGRADE:
                    {
                        if(this.achievementData.subMissionType == 1)
                        {
                            AnalyticsManager.Instance.LogItemUpgradeGetGold(this.achievementData.rewardCount, (int)Info.Level, (int)Info.GuardianLevel);
                        }
                        if(this.achievementData.subMissionType == 2)
                        {
                            AnalyticsManager.Instance.LogRunestoneGetGold(this.achievementData.rewardCount, (int)Info.Level, (int)Info.GuardianLevel);
                        }
                    }
                    break;
                case eAchievementGroupHigh.LIMITUPGRADE:
                    {
                        if(this.achievementData.subMissionType == 1)
                        {
                            AnalyticsManager.Instance.LogItemUpgradeGetGold(this.achievementData.rewardCount, (int)Info.Level, (int)Info.GuardianLevel);
                        }
                        if(this.achievementData.subMissionType == 2)
                        {
                            AnalyticsManager.Instance.LogRunestoneGetGold(this.achievementData.rewardCount, (int)Info.Level, (int)Info.GuardianLevel);
                        }
                    }
                    break;
                case eAchievementGroupHigh.COUNT_SUM:
                    {
                        if(this.achievementData.subMissionType == 1)
                        {
                            AnalyticsManager.Instance.LogLevelGetGem(this.achievementData.rewardCount, (int)Info.Level, (int)Info.GuardianLevel);
                        }
                        else if(this.achievementData.subMissionType == 2)
                        {
                            AnalyticsManager.Instance.LogGuardianLevelGetGem(this.achievementData.rewardCount, (int)Info.Level, (int)Info.GuardianLevel);
                        }
                    }
                    break;
                case eAchievementGroupHigh.GUARDIAN:
                    {
                        if(this.achievementData.subMissionType == 2)
                        {
                            AnalyticsManager.Instance.LogGuardstoneGetGold(this.achievementData.rewardCount, (int)Info.Level, (int)Info.GuardianLevel);
                        }
                    }
                    break;
                case eAchievementGroupHigh.EVOLUTION:
                    {
                        if(this.achievementData.subMissionType == 1)
                        {
                            AnalyticsManager.Instance.LogGuardstoneGetGold(this.achievementData.rewardCount, (int)Info.Level, (int)Info.GuardianLevel);
                        }
                    }
                    break;
                case eAchievementGroupHigh.LOTTOCHAR:
                    {
                    }
                    break;
                // Sub-type 1 of CRACK reuses the colosseum gem event.
                case eAchievementGroupHigh.CRACK:
                    {
                        if(this.achievementData.subMissionType == 1)
                        {
                            AnalyticsManager.Instance.LogColosseumGetGem(this.achievementData.rewardCount, (int)Info.Level, (int)Info.GuardianLevel);
                        }
                        else if(this.achievementData.subMissionType == 2)
                        {
                            AnalyticsManager.Instance.LogCrackDungeonGetGem(this.achievementData.rewardCount, (int)Info.Level, (int)Info.GuardianLevel);
                        }
                    }
                    break;
            }
        }
    }

    #region Callback

    /// <summary>
    /// Reachable only while the collider is enabled, that is, in the Succeeded state. The stored
    /// period type picks the achievement or the mission request.
    /// </summary>
    public void OnClickReceiveReward()
    {
        if (missionPeriodType == eMissionPeriodType.None)
        {
            SendNetworkEventCompleteAchievement();
        }
        else
        {
            SendNetworkEventCompleteMission();
        }
    }

    #endregion

    #region Network

    /// <summary>
    /// Shows the blocking waiting UI, then attaches OnTransfer (fills the request) and OnComplete
    /// (handles the reply) before Transfer, so both are in place when the request goes out.
    /// OnComplete removes the waiting UI.
    /// </summary>
    private void SendNetworkEventCompleteAchievement()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        completeAchievementEvent = EodNetworkManager.Get.GetEventHandlerTest<CompleteAchievementEvent>(eProtocolCode.COMPLETE_ACHIEVEMENT_REQUEST);
        completeAchievementEvent.OnTransfer = OnTransferCompleteAchievement;
        completeAchievementEvent.OnComplete = OnCompleteCompleteAchievement;
        completeAchievementEvent.Transfer();
    }

    /// <summary>
    /// Request fields are filled only when the saved auto-login entry loads and the selected
    /// character exists; otherwise they keep their defaults. UInt64.Parse throws if the stored
    /// number is not a valid unsigned integer.
    /// </summary>
    private void OnTransferCompleteAchievement(PelveBex.EvilOfDarkness.Protocol.Game.CompleteAchievement.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount, eClass.None) == true)
        {
            request.authenticationNumber = UInt64.Parse(autoLoginAccount.strAutoLoginNumber);

            CharacterInfo characterData = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterData != null)
            {
                request.characterId = characterData.CharacterID;
                request.achievementCode = achievementData.generalTypeCode;
            }
        }
    }

    /// <summary>
    /// The waiting UI is removed before the result is checked, so it closes on every result;
    /// non-success results change nothing else.
    /// </summary>
    private void OnCompleteCompleteAchievement(int result, PelveBex.EvilOfDarkness.Protocol.Game.CompleteAchievement.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.SUCCESS:
                {
                    if (response != null)
                    {
                        if (response.achievement != null)
                        {
                            CharacterInfo cInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

                            // Logged before achievementData advances below, so the event reports
                            // the tier just claimed rather than the next one.
                            AnalyticsAchievementLog();

                            cInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);


                            // For a chained tier, the row switches to the next table entry only
                            // when its missionType, subMissionType and clearType all match the
                            // claimed one; otherwise the row keeps the claimed tier. After a
                            // switch, the reply's typeCode is rewritten and its state is
                            // recomputed locally from the carried record. Against a next
                            // clearValue of 100, a record of 120 gives state 2 and a record of 80
                            // gives state 1.
                            if (achievementData.nextAchieveCode != 0)
                            {
                                // This entry is used without a null check, so nextAchieveCode must
                                // exist in the achievement table.
                                Achievement achievement = EodGameDatascriptManager.Get.AchievementTable.GetData(achievementData.nextAchieveCode);

                                if (achievementData.missionType == achievement.missionType && achievementData.subMissionType == achievement.subMissionType && achievementData.clearType == achievement.clearType)
                                {
                                    achievementData = achievement;
                                    // Re-running setup resets the counter to "0 / clearValue" and
                                    // reloads the name and icons for the new tier;
                                    // SetMissionRecord below then writes the real record over it.
                                    SetEodUIAchievementItem(parent, achievementData);

                                    response.achievement.typeCode = achievementData.generalTypeCode;

                                    if (response.achievement.record >= achievementData.clearValue)
                                    {
                                        //  보상 수령 가능
                                        response.achievement.state = 2;
                                    }
                                    else
                                    {
                                        //  진행중
                                        response.achievement.state = 1;
                                    }
                                }
                            }


                            SetMissionRecord(response.achievement);

                            // The list view is looked up by its registered UI name and only
                            // refreshed if it is currently found.
                            EodUIAchievement eodUIAchieve = EodUIManager.Get.GetUIUnit("Achievement") as EodUIAchievement;
                            if (eodUIAchieve != null)
                            {
                                eodUIAchieve.SetAchievementNotice();
                            }

                            //  임무 수행 체크
                            EodQuestManager.Get.SetState(eQuestKindType.AchievementComplete, EodQuestEvent.eQuestState.Completed);
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Same send sequence as the achievement request, using the mission protocol code and handlers.
    /// </summary>
    private void SendNetworkEventCompleteMission()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        completeMissionEvent = EodNetworkManager.Get.GetEventHandlerTest<CompleteMissionEvent>(eProtocolCode.COMPLETE_MISSION_REQUEST);
        completeMissionEvent.OnTransfer = OnTransferCompleteMission;
        completeMissionEvent.OnComplete = OnCompleteCompleteMission;
        completeMissionEvent.Transfer();
    }

    /// <summary>
    /// Identical to the achievement transfer except that it sends the stored missionCode.
    /// </summary>
    private void OnTransferCompleteMission(PelveBex.EvilOfDarkness.Protocol.Game.CompleteMission.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount, eClass.None) == true)
        {
            request.authenticationNumber = UInt64.Parse(autoLoginAccount.strAutoLoginNumber);

            CharacterInfo characterData = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterData != null)
            {
                request.characterId = characterData.CharacterID;
                request.missionCode = missionCode;
            }
        }
    }

    /// <summary>
    /// On success this applies the returned mission record, then asks the parent to update
    /// accumulated records for this mission. It refreshes the list's notice state and marks the
    /// achievement-complete quest step. Other results only close the waiting UI.
    /// </summary>
    private void OnCompleteCompleteMission(int result, PelveBex.EvilOfDarkness.Protocol.Game.CompleteMission.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.SUCCESS:
                {
                    if (response != null)
                    {
                        if (response.mission != null)
                        {
                            SetMissionRecord(response.mission);

                            parent.UpdateAccumulatedMissionRecord(missionData);

                            EodUIAchievement eodUIAchieve = EodUIManager.Get.GetUIUnit("Achievement") as EodUIAchievement;
                            if (eodUIAchieve != null)
                            {
                                eodUIAchieve.SetMissionNotice();
                            }

                            //  임무 수행 체크
                            EodQuestManager.Get.SetState(eQuestKindType.AchievementComplete, EodQuestEvent.eQuestState.Completed);

                            CharacterInfo Info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                            // Only gem rewards are logged, and only for daily or weekly missions;
                            // other period types and reward types send no analytics event.
                            if(missionData != null && missionData.equipType == eEquipType.Gem)
                            {
                                //  일일 미션
                                if(missionData.periodType == eMissionPeriodType.Daily)
                                {
                                    AnalyticsManager.Instance.LogDayGetGem(missionData.rewardCount, (int)Info.Level, (int)Info.GuardianLevel);
                                }
                                //  주간 미션
                                else if(MissionData.periodType == eMissionPeriodType.Weekly)
                                {
                                    AnalyticsManager.Instance.LogWeekGetGem(MissionData.rewardCount, (int)Info.Level, (int)Info.GuardianLevel);
                                }
                            }
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    #endregion
}
