/*
 * Drives the lobby notice badges for the selected character by switching inspector-assigned
 * GameObjects on and off. SetEodUILobbyNoticeStates copies the saved notice flags from the
 * character's noticeStateInfo into noticeMarks, then runs a fixed series of Update methods. Most
 * of these read character data, game tables or manager state and toggle one or more badges.
 * menuBundleIcon is shared by the guild, story and quest logic, and the story and quest updates
 * read each other's results through CheckNoticeList, CheckStoryNotice and CheckQuestNotice, so the
 * call order matters. The friend badge and the hot-time refresh are asynchronous: requests go out
 * through network event handlers, and their completion callbacks set the friend flags or write
 * server state back into the character.
 */
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetFriends;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetRequestFriends;
using PelveBex.EvilOfDarkness.Result;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.TimeUtility;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using eClass = PelveBex.EvilOfDarkness.Define.Character.eClass;
using Stage = PelveBex.EvilOfDarkness.GameDatascript.Stage;
using Player = PelveBex.EvilOfDarkness.Define.Player;

/// <summary>
/// Every lookup below uses List.Find on noticeType. Find returns the first match or null, so any
/// mark that the code dereferences without a null check must be present in the inspector lists.
/// </summary>
public sealed class EodUILobbyNoticeStates : MonoBehaviour
{
    /// <summary>
    /// Pairs a badge GameObject with an eNoticeState key. checkValue is an auto-property, so Unity
    /// does not serialize it; it holds only the runtime flag copied from saved data or set by an
    /// update.
    /// </summary>
    [Serializable]
    public sealed class NoticeMark
    {
        public GameObject spriteMark;
        public eNoticeState noticeType;
        public bool checkValue
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Same shape as NoticeMark, but keyed by eNoticeContents. In this class only the Story entry
    /// is read or written, through checkState.
    /// </summary>
    [Serializable]
    public sealed class CNoticeMarkInfo
    {
        public GameObject spriteMark;
        public eNoticeContents noticeType;
        public bool checkState
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Shared badge written by SetNoticeMarkDetail, UpdateStoryNotice and UpdateQuestNotice. Each
    /// writes it in turn, so whichever runs last decides its final state.
    /// </summary>
    public GameObject menuBundleIcon;

    public List<NoticeMark> noticeMarks = new List<NoticeMark>();
    public List<CNoticeMarkInfo> noticeContents = new List<CNoticeMarkInfo>();

    public GameObject m_TownMapMark;

    /// <summary>
    /// Set by OnCompleteGetFriends when at least one friend passes CheckTrophyState, and reset to
    /// false by UpdateFriendNotice before each refresh.
    /// </summary>
    public bool m_checkTrophyState = false;
    
    /// <summary>
    /// Set by OnCompleteGetRequestFriends when a successful response carries at least one pending
    /// request, and reset by UpdateFriendNotice.
    /// </summary>
    public bool m_checkAddFriendState = false;
    /// <summary>
    /// Handlers are kept in fields and replaced each time a request is sent; their callbacks are
    /// bound before Transfer is called.
    /// </summary>
    private GetFriendsEvent eventHandlerGetFriends;
    private GetRequestFriendsEvent eventHandlerGetRequestFriends;

    private CheckPlayingStatesEvent checkPlayingStates;

    /// <summary>
    /// Makes sure the friend count goes to AnalyticsManager only on the first friend list this
    /// component receives.
    /// </summary>
    private bool isThrowFriendNumber = false;

    private void Awake()
    {

    }

    private void Start()
    {

    }

    private void Update()
    {
     
	}

    /// <summary>
    /// 공지 알림 초기화
    /// </summary>
    public void SetEodUILobbyNoticeStates()
    {
        // Each mark looks up its saved entry by noticeType. A mark with no matching entry keeps
        // its previous checkValue and badge state.
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        foreach (NoticeMark notice in noticeMarks)
        {
            NoticeData noticeData = characterInfo.noticeStateInfo.noticeDatas.Find(target => target.noticeType == notice.noticeType);

            if (noticeData != null)
            {
                notice.checkValue = noticeData.checkValue;

                if (notice.spriteMark != null)
                {
                    notice.spriteMark.SetActive(notice.checkValue);
                }
            }
        }

        // Must run after the copy loop, because it reads the guild and guild-war checkValue flags
        // that were just copied in.
        SetNoticeMarkDetail();

        // Story runs before Quest. UpdateQuestNotice reads the Story checkState set here, and
        // UpdateStoryNotice reads the LOBBY_MAP_GUILD checkValue through CheckQuestNotice.
        UpdateStoryNotice();
        UpdateTownMapNotice();
        UpdateQuestNotice();
        UpdateSkillNotice();
        UpdateFriendNotice();
        UpdateGoodsShopFreeGacha();
        UpdateServant();
        UpdateJewelryBox();
        UpdateHotTimeEvent();
    }

    private void SetNoticeMarkDetail()
    {
        // These three marks are dereferenced without null checks, so GUILD, GUILD_WAR and
        // LOBBY_GUILD_SUBMENU entries must all exist in noticeMarks.
        NoticeMark guildNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.GUILD);
        NoticeMark guildWarNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.GUILD_WAR);
        NoticeMark guildSubMenuBackNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.LOBBY_GUILD_SUBMENU);

        if (guildNoticeMark.spriteMark != null)
        {
            // The guild and guild-war badges mirror each other. For example, GUILD false with
            // GUILD_WAR true turns both badges on, and turns on menuBundleIcon as well.
            guildNoticeMark.spriteMark.SetActive(guildNoticeMark.checkValue || guildWarNoticeMark.checkValue);
        }

        if (guildWarNoticeMark.spriteMark != null)
        {
            guildWarNoticeMark.spriteMark.SetActive(guildNoticeMark.checkValue || guildWarNoticeMark.checkValue);
        }

        menuBundleIcon.SetActive(guildNoticeMark.checkValue || guildWarNoticeMark.checkValue);

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        // The submenu badge lights when any item in ItemRack is new, or when any worth entry of
        // WORTH inventory type is new.
        bool isExistedItem = characterInfo.ItemRack.Exists(target => target.IsNewItem);
        bool isExistedWorth = characterInfo.Worthes.Exists(target => target.IsNewItem && target.eTargetInvenType == eTargetInventoryType.WORTH);

        if (guildSubMenuBackNoticeMark.spriteMark != null)
        {
            guildSubMenuBackNoticeMark.spriteMark.SetActive(isExistedItem || isExistedWorth);
        }
    }

    public void UpdateStoryNotice()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo == null)
        {
            return;
        }
   
        // An act group qualifies if its previousActNumber is negative, or if it is strictly below
        // farPlayedActNormal. With farPlayedActNormal 3, groups with previousActNumber 0 to 2
        // qualify and 3 does not.
        List<StoryActGroupInfo> storyActGroupList = new List<StoryActGroupInfo>();
        List<StoryActGroupInfo> classStoryActGroups = EodGameDatascriptManager.Get.StoryActGroupInfoTable.Search(characterInfo.ClassType);
        foreach (StoryActGroupInfo storyActGroup in classStoryActGroups)
        {
            if (storyActGroup.previousActNumber < 0)
            {
                storyActGroupList.Add(storyActGroup);
            }
            else if (characterInfo.StageNormalInfoData.farPlayedActNormal > storyActGroup.previousActNumber)
            {
                storyActGroupList.Add(storyActGroup);
            }
         }

        // The Story entry is dereferenced inside the loop, so it must exist in noticeContents
        // whenever at least one act group qualifies.
        CNoticeMarkInfo noticeMarkInfo = noticeContents.Find(target => target.noticeType == eNoticeContents.Story);
      

        // If no act group qualifies, the loop never runs and the story badge, checkState and
        // menuBundleIcon keep their previous values.
        for (int i = 0; i < storyActGroupList.Count; i++)
        {
            // Act groups are judged in order. The first group with a playable cutscene lights the
            // badge and ends the search; a group without one clears it.
            if (CheckCompletedActSotory(storyActGroupList[i].storyCutSceneGroupId))
            {
                noticeMarkInfo.checkState = true;
                NGUITools.SetActive(menuBundleIcon, noticeMarkInfo.checkState);
                NGUITools.SetActive(noticeMarkInfo.spriteMark, noticeMarkInfo.checkState);
                break;
            }
            else
            {
                noticeMarkInfo.checkState = false;
                // menuBundleIcon is hidden only when neither the guild flags nor the
                // LOBBY_MAP_GUILD checkValue still need it; otherwise only the story badge is
                // hidden.
                if (!CheckNoticeList() && !CheckQuestNotice())
                {
                    NGUITools.SetActive(menuBundleIcon, false);
                    NGUITools.SetActive(noticeMarkInfo.spriteMark, false);
                }
                else
                {

                    NGUITools.SetActive(noticeMarkInfo.spriteMark, false);
                }
            }
        }
    }

    public void UpdateTownMapNotice()
    {
        // The town map badge is hidden first and turned back on only if a dungeon check reports a
        // notice. With no selected character it stays hidden.
        NGUITools.SetActive(m_TownMapMark, false);

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo == null)
        {
            return;
        }

        if (characterInfo.CheckWeeklyDungeonNotice() || characterInfo.CheckPvPDungeonNotice()
            || characterInfo.CheckRiftDungeonNotice() | characterInfo.CheckTranscendenceDungeonNotice()) NGUITools.SetActive(m_TownMapMark, true);
    }


    /// <summary>
    /// Only one path shows the quest badges: main quest data exists, CheckLastQuestDataUnit is
    /// true, QuestUnitData is set, and CheckQuestAcceptState returns false. That path turns on both
    /// menuBundleIcon and the LOBBY_MAP_GUILD badge. Every other path hides the LOBBY_MAP_GUILD
    /// badge, and hides menuBundleIcon only when neither the guild flags nor the Story checkState
    /// need it. This method changes sprites only, never checkValue, so CheckQuestNotice is not
    /// affected by it.
    /// </summary>
    public void UpdateQuestNotice()
    {
        if (EodQuestManager.Get.MainQuestData != null)
        {
            if (EodQuestManager.Get.CheckLastQuestDataUnit())
            {
                if (EodQuestManager.Get.QuestUnitData != null)
                {
                    //현재 수행해 하는 퀘스트 아이디 체크
                    if (CheckQuestAcceptState(EodQuestManager.Get.MainQuestData.questDataGroupId))
                    {
                        // The current unit is past the accept step, so no quest badge is shown.
                        if (!CheckNoticeList() && !CheckStoryNotice())
                        {
                            NGUITools.SetActive(menuBundleIcon, false);

                            NoticeMark mapGuildNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.LOBBY_MAP_GUILD);
                            if (mapGuildNoticeMark != null)
                            {
                                NGUITools.SetActive(mapGuildNoticeMark.spriteMark, false);
                            }
                        }
                        else
                        {
                            NoticeMark mapGuildNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.LOBBY_MAP_GUILD);
                            if (mapGuildNoticeMark != null)
                            {
                                NGUITools.SetActive(mapGuildNoticeMark.spriteMark, false);
                            }
                        }
                    }
                    else
                    {
                        // The current unit's type is AcceptQuest or None, so both badges are lit.
                        NGUITools.SetActive(menuBundleIcon, true);

                        NoticeMark mapGuildNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.LOBBY_MAP_GUILD);
                        if (mapGuildNoticeMark != null)
                        {
                            NGUITools.SetActive(mapGuildNoticeMark.spriteMark, true);
                        }

                    }
                }
                else
                {
                    // Quest data exists but there is no current unit, so the quest badge is
                    // hidden.
                    if (!CheckNoticeList() && !CheckStoryNotice())
                    {
                        NGUITools.SetActive(menuBundleIcon, false);

                        NoticeMark mapGuildNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.LOBBY_MAP_GUILD);
                        if (mapGuildNoticeMark != null)
                        {
                            NGUITools.SetActive(mapGuildNoticeMark.spriteMark, false);
                        }

                    }
                    else
                    {
                        NoticeMark mapGuildNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.LOBBY_MAP_GUILD);
                        if (mapGuildNoticeMark != null)
                        {
                            NGUITools.SetActive(mapGuildNoticeMark.spriteMark, false);
                        }

                    }
                }
            }
            else
            {
                // CheckLastQuestDataUnit returned false, so the quest badge is hidden.
                if (!CheckNoticeList() && !CheckStoryNotice())
                {
                    NGUITools.SetActive(menuBundleIcon, false);

                    NoticeMark mapGuildNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.LOBBY_MAP_GUILD);
                    if (mapGuildNoticeMark != null)
                    {
                        NGUITools.SetActive(mapGuildNoticeMark.spriteMark, false);
                    }
                }
                else
                {
                    NoticeMark mapGuildNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.LOBBY_MAP_GUILD);
                    if (mapGuildNoticeMark != null)
                    {
                        NGUITools.SetActive(mapGuildNoticeMark.spriteMark, false);
                    }
                }
            }
        }
        else
        {
            // There is no main quest, so the quest badge is hidden.
            if (!CheckNoticeList() && !CheckStoryNotice())
            {
                NGUITools.SetActive(menuBundleIcon, false);

                NoticeMark mapGuildNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.LOBBY_MAP_GUILD);
                if (mapGuildNoticeMark != null)
                {
                    NGUITools.SetActive(mapGuildNoticeMark.spriteMark, false);
                }
            }
            else
            {
                NoticeMark mapGuildNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.LOBBY_MAP_GUILD);
                if (mapGuildNoticeMark != null)
                {
                    NGUITools.SetActive(mapGuildNoticeMark.spriteMark, false);
                }
            }
        }
    }

    public void UpdateSkillNotice()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
        characterInfo.CalculateSkillPoint();

        // Counts active skills unlocked at the current level, capped at 8. For example, 10
        // unlocked becomes 8; with 6 equipped, 8 > 6 lights the badge.
        int myActiveSkillCount = characterInfo.ActiveSkillRack.FindAll(target => (target.OpenLevel <= characterInfo.Level) && (target.SkillType == PelveBex.EvilOfDarkness.TableEnum.eSkillType.ACTIVE)).Count;
        if (myActiveSkillCount > 8)
        {
            myActiveSkillCount = 8;
        }
        int myEquipActiveSkillCount = characterInfo.ActiveSkillRack.FindAll(target => (target.IsEquip) && (target.SkillType == PelveBex.EvilOfDarkness.TableEnum.eSkillType.ACTIVE)).Count;

        // LOBBY_HOME_SKILL_MENU must exist in noticeMarks. checkValue is only ever set to true
        // here; the else branch changes only the sprite.
        NoticeMark skillMenuNotice = noticeMarks.Find(target => target.noticeType == eNoticeState.LOBBY_HOME_SKILL_MENU);
        // The skill point values are cast to int before the comparison, so any fractional part is
        // truncated. A value such as 0.5 counts as 0.
        if ((int)characterInfo.CurrentNormalSkillPoint > 0 || (int)characterInfo.CurrentGuardianSkillPoint > 0 || myActiveSkillCount > myEquipActiveSkillCount)
        {
            skillMenuNotice.checkValue = true;
            skillMenuNotice.spriteMark.SetActive(true);
        }
        else
        {
            skillMenuNotice.spriteMark.SetActive(false);
        }
    }
    
    public void UpdateFriendNotice()
    {
      // Both flags are cleared before the two requests go out. SetFriendNoticeState runs after
      // each response and combines whatever flags have been set by then.
      m_checkTrophyState = false;
      m_checkAddFriendState = false;

        UpdateSendNetworkGetFriends();
        UpdateSendNetworkGetRequestFriends();
    }

    /// <summary>
    /// Writes the checkValue of the LOBBY_MAP_GUILD mark, which is the value CheckQuestNotice
    /// returns. It does not change any sprite.
    /// </summary>
    public void SetFriendTrophyState(bool bCheck)
    {
        NoticeMark mapGuildNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.LOBBY_MAP_GUILD);
        if (mapGuildNoticeMark != null)
        {
            mapGuildNoticeMark.checkValue = bCheck;
        }
    }

    /// <summary>
    /// The friend badge is shown if either the trophy flag or the pending-request flag is set, and
    /// hidden otherwise.
    /// </summary>
    public void SetFriendNoticeState()
    {
        if (m_checkTrophyState || m_checkAddFriendState)
        {
            NoticeMark lobbyFriendNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.LOBBY_FRIEND);
            if (lobbyFriendNoticeMark != null)
            {
                NGUITools.SetActive(lobbyFriendNoticeMark.spriteMark, true);
            }
        }
        else
        {
            NoticeMark lobbyFriendNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.LOBBY_FRIEND);
            if (lobbyFriendNoticeMark != null)
            {
                NGUITools.SetActive(lobbyFriendNoticeMark.spriteMark, false);
            }
        }
    }


    /// <summary>
    /// Returns false when the current unit's type is AcceptQuest or None, and true for any other
    /// type. QuestUnitData must be non-null; UpdateQuestNotice checks this before calling.
    /// </summary>
    public bool CheckQuestAcceptState(int questGroupID)
    {
        bool bAccepted = false;

        if (EodQuestManager.Get.QuestUnitData.questType == eQuestKindType.AcceptQuest ||
            EodQuestManager.Get.QuestUnitData.questType == eQuestKindType.None)
        {
            bAccepted = false;
        }
        else
        {
            bAccepted = true;
        }

        return bAccepted;
    }

    /// <summary>
    /// Returns true only when the LOBBY_MAP_GUILD mark exists and its checkValue is set.
    /// </summary>
    public bool CheckQuestNotice()
    {
        bool bResult = false;

        NoticeMark mapGuildNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.LOBBY_MAP_GUILD);
        if (mapGuildNoticeMark != null)
        {
            if(mapGuildNoticeMark.checkValue)
            {
                return true;
            }
        }

        return bResult;
    }

    /// <summary>
    /// Reports the Story checkState left by the last UpdateStoryNotice run, or false if there is no
    /// Story entry.
    /// </summary>
    public bool CheckStoryNotice()
    {
        bool bResult = false;

        CNoticeMarkInfo noticeMarkInfo = noticeContents.Find(target => target.noticeType == eNoticeContents.Story);
        if (noticeMarkInfo != null)
        {
            if (noticeMarkInfo.checkState)
            {
                return true;
            }
        }

        return bResult;
    }

    /// <summary>
    /// True when GUILD or GUILD_WAR checkValue is set. These are the same flags that light
    /// menuBundleIcon in SetNoticeMarkDetail.
    /// </summary>
    public bool CheckNoticeList()
    {
        bool bResult = false;

        NoticeMark guildNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.GUILD);
        if (guildNoticeMark != null)
        {
            if (guildNoticeMark.checkValue)
            {
                return true;
            }
        }

        NoticeMark guildWarNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.GUILD_WAR);
        if (guildWarNoticeMark != null)
        {
            if (guildWarNoticeMark.checkValue)
            {
                return true;
            }
        }

        return bResult;
    }

    /// <summary>
    /// Scans the cutscene group and returns true at the first cutscene that meets all three checks
    /// below. Cutscenes whose stageCode is not found in StageTable are skipped. A missing character
    /// or group yields false.
    /// </summary>
    public bool CheckCompletedActSotory(int storyCutSceneGroupId)
    {
        bool haveMoreStoryCutscene = false;

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            List<PelveBex.EvilOfDarkness.GameDatascript.StoryCutscene.Unit> storyCutsceneGroup = EodGameDatascriptManager.Get.StoryCutsceneTable.GetListData(storyCutSceneGroupId);
            if (storyCutsceneGroup != null)
            {
                foreach (var item in storyCutsceneGroup)
                {
                    bool cutscenePlayable_neededLevel = false;
                    bool cutscenePlayable_needSatge = false;
                    bool cutscenePlayable_IsNotPlayed = false;

                    Stage stageData = EodGameDatascriptManager.Get.StageTable.GetData(item.stageCode);
                    if (stageData != null)
                    {
                        // [1]. Check needCharLevel
                        if (characterInfo.Level >= item.needCharLevel)
                        {
                            cutscenePlayable_neededLevel = true;
                        }

                        // [2]. Check cleared needSatge
                        if (characterInfo.StageNormalInfoData.farPlayedActNormal == 0)
                        {
                            // A farPlayedActNormal of zero means the stage check never passes,
                            // whatever the cutscene's stage is.
                            cutscenePlayable_needSatge = false;
                        }
                        else
                        {
                            // Turns act and stage into one linear index. For example, farthest act
                            // 2 stage 7 gives (2-1)*10+7 = 17, and a cutscene at act 2 stage 5
                            // gives 15; since 17 >= 15, the check passes.
                            int myFarClearStage = (characterInfo.StageNormalInfoData.farPlayedActNormal - 1) * 10 + characterInfo.StageNormalInfoData.farPlayedStageNumberInActNormal;
                            int cutscenePlayStageData = (stageData.actNumber - 1) * 10 + stageData.stageNumberInAct;

                            if (myFarClearStage >= cutscenePlayStageData)
                            {
                                cutscenePlayable_needSatge = true;
                            }
                        }

                        // [3]. Check Not played Story cutscene
                        if (!characterInfo.CheckCompleteStorySceneCode(item.generalTypeCode))
                        {
                            cutscenePlayable_IsNotPlayed = true;
                        }

                        if (cutscenePlayable_neededLevel && cutscenePlayable_needSatge && cutscenePlayable_IsNotPlayed)
                        {
                            haveMoreStoryCutscene = true;
                            return haveMoreStoryCutscene;
                        }
                    }
                }
            }
        }

        return haveMoreStoryCutscene;
    }

    /// <summary>
    /// MySQL.DateTimeMinimum as the send time returns true straight away. Otherwise the gap from
    /// GetFriendLastLoginTime decides the result.
    /// </summary>
    public bool CheckTrophyState(DateTime trophySendDatatime)
    {
        bool bSendTrophy = false;
              
        DateTime nowDateTime = DateTime.Now;
        DateTime temp = trophySendDatatime;

        if (MySQL.DateTimeMinimum == temp)
        {
            bSendTrophy = true;
          
            return bSendTrophy;
        }

        TimeSpan lastLoginTimeGap = EodGameManager.Get.GetFriendLastLoginTime(temp);

        // A gap of a day or more allows sending. Under a day, only an Hours value of 23 passes:
        // 23h10m gives true and 22h59m gives false. A negative gap has Hours at or below zero, so
        // it gives false.
        if (lastLoginTimeGap.Days < 1) 
        {
            if (lastLoginTimeGap.Hours > 22) // 전날 10시 이상 시간이 지났으면 트로피 발송을 가능하도록 한다
            {
                bSendTrophy = true;
            }
            else
            {
                bSendTrophy = false; // 전날 10시 이전이면 트로피 발송을 가능하지 않도록 한다
            }
        }
        else // 하루 이상 차이 날 때는 보낼 수 있도록 트로피 발송을 허가 해준다.
        {
            bSendTrophy = true;
            return bSendTrophy;
        }

        return bSendTrophy;
    }

    /// <summary>
    /// Hides the EQUIP_SHOP badge, which must exist in noticeMarks, then checks the normal, special
    /// and admission free draws in that order. The first draw that is available lights the badge
    /// and returns.
    /// </summary>
    private void UpdateGoodsShopFreeGacha()
    {
        NoticeMark eqiupShopNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.EQUIP_SHOP);

        eqiupShopNoticeMark.spriteMark.SetActive(false);

        // 일반 무료 뽑기 갱신 시간 체크
        ShopBuyCount normalGacha = EodDataManager.Get.normalGachaRecord;
        ShopGacha normalGachaData = EodGameDatascriptManager.Get.ShopGachaTable.GetData(normalGacha.productCode);
        if (normalGachaData != null)
        {
            // A draw is available when its count is below freeGachaMaxCount and more than
            // freeGachaDelayTime seconds have passed since purchasedDateTime on the server clock.
            // For example, with a delay of 300, 301 seconds elapsed lights the badge and 300 does
            // not.
            if (normalGacha.count < normalGachaData.freeGachaMaxCount)
            {
                TimeSpan timeSpan = EodGameManager.Get.ServerdateTime.Subtract(normalGacha.purchasedDateTime);
                if (timeSpan.TotalSeconds > normalGachaData.freeGachaDelayTime)
                    {
                        eqiupShopNoticeMark.spriteMark.SetActive(true);
                        return;
                    }
            }
        }
        else
        {
            // A productCode with no row in its table also lights the badge and stops the remaining
            // checks.
            eqiupShopNoticeMark.spriteMark.SetActive(true);
            return;
        }

        // 특별 무료 뽑기 갱신 시간 체크
        ShopBuyCount specialGacha = EodDataManager.Get.specialGachaRecord;
        ShopGacha speicalGachaData = EodGameDatascriptManager.Get.ShopGachaTable.GetData(specialGacha.productCode);
        if (speicalGachaData != null)
        {
            if (specialGacha.count < speicalGachaData.freeGachaMaxCount)
            {
                TimeSpan timeSpan = EodGameManager.Get.ServerdateTime.Subtract(specialGacha.purchasedDateTime);
                if (timeSpan.TotalSeconds > speicalGachaData.freeGachaDelayTime)
                    {
                        eqiupShopNoticeMark.spriteMark.SetActive(true);
                        return;
                    }
            }
        }
        else
        {
            eqiupShopNoticeMark.spriteMark.SetActive(true);
            return;
        }

        // 특성 무료 경험치 뽑기 갱신 시간 체크
        ShopBuyCount freeAdmissionGacha = EodDataManager.Get.freeAdmissionRecord;
        ShopAdmissionBuy freeAdmissionGachaData = EodGameDatascriptManager.Get.ShopAdmissionBuyTable.GetData(freeAdmissionGacha.productCode);
        if (freeAdmissionGachaData != null)
        {
            if (freeAdmissionGacha.count < freeAdmissionGachaData.freeGachaMaxCount)
            {
                TimeSpan timeSpan = EodGameManager.Get.ServerdateTime.Subtract(freeAdmissionGacha.purchasedDateTime);
                if (timeSpan.TotalSeconds > freeAdmissionGachaData.freeGachaDelayTime)
                    {
                        eqiupShopNoticeMark.spriteMark.SetActive(true);
                        return;
                    }
            }
        }
        else
        {
            eqiupShopNoticeMark.spriteMark.SetActive(true);
            return;
        }
    }

    /// <summary>
    /// Two separate checks can light the SERVANT badge. Neither one turns it off after it has been
    /// lit.
    /// </summary>
    private void UpdateServant()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (characterInfo == null) return;

        NoticeMark cacheNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.SERVANT);
        cacheNoticeMark.spriteMark.SetActive(false); 

        foreach (ServantInfo item in characterInfo.ServantRack)
        {
            // Servants with fewer pieces than their summonCount are skipped, so every servant past
            // this line has at least summonCount pieces.
            if (item.PieceCount < item.ServantData.summonCount)
                continue;

            // Grades outside the five listed, or a missing table row, leave requireValue null and
            // skip the servant.
            DefaultValue requireValue = null;

            switch (item.eGrade)
            {
                case eSummonGrade.LEGEND: requireValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(DefeaultValue.PROTOCOL_S02_FIND_LEGEND); break;
                case eSummonGrade.EPIC: requireValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(DefeaultValue.PROTOCOL_S02_FIND_ENIQUE); break;
                case eSummonGrade.RARE: requireValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(DefeaultValue.PROTOCOL_S02_FIND_RARE); break;
                case eSummonGrade.NORMAL: requireValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(DefeaultValue.PROTOCOL_S02_FIND_NORMAL); break;
                case eSummonGrade.SILVER: requireValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(DefeaultValue.PROTOCOL_S02_FIND_SILVER); break;
            }

            if (requireValue == null)
                continue;

            // A summoned servant below its maxGrade lights the badge once its pieces reach the
            // threshold for its grade.
            if (item.IsSummonCheck)
            {
                if (item.eGrade < item.ServantData.maxGrade)
                {
                    if (item.PieceCount >= requireValue.value)
                    {
                        cacheNoticeMark.spriteMark.SetActive(true);
                        break;
                    }
                }
            }
            else
            {
                // Because of the skip at the top of the loop, this comparison always holds here.
                // Any unsummoned servant that gets past the grade lookup lights the badge.
                if (item.PieceCount >= item.ServantData.summonCount)
                {
                    cacheNoticeMark.spriteMark.SetActive(true);
                    break;
                }
            }
        }

        // The slot count starts at 1 and gains 1 for each level threshold the character has
        // reached, so it ranges from 1 to 3.
        int maxCheckValue = 1;
        DefaultValue secondCheckValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(DefeaultValue.PROTOCOL_S02_FIND_SECOND_LEVEL);

        if (secondCheckValue != null)
        {
            if (characterInfo.Level >= secondCheckValue.value)
            {
                maxCheckValue++;
            }
        }

        DefaultValue thirdCheckValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(DefeaultValue.PROTOCOL_S02_FIND_THIRD_LEVEL);

        if (thirdCheckValue != null)
        {
            if (characterInfo.Level >= thirdCheckValue.value)
            {
                maxCheckValue++;
            }
        }

        int equipCacheCount = characterInfo.ServantRack.FindAll(target => target.IsEquipCheck).Count;
        int researchCacheCount = characterInfo.ServantRack.FindAll(target => target.IsSummonCheck).Count;

        // The slot count is capped at the number of summoned servants. For example, 3 slots with 2
        // summoned becomes 2; with 1 equipped, 2 > 1 lights the badge.
        if (maxCheckValue > researchCacheCount)
        {
            maxCheckValue = researchCacheCount;
        }

        if (maxCheckValue > equipCacheCount)
        {
            cacheNoticeMark.spriteMark.SetActive(true);
        }
    }

    private void UpdateJewelryBox() {
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		// JEWELRY_BOX must exist in noticeMarks. The badge lights if any JEWELRY worth entry is
		// new, or else if any guardian stone is new.
		NoticeMark jewelryboxNotice = noticeMarks.Find(target => target.noticeType == eNoticeState.JEWELRY_BOX);
		jewelryboxNotice.spriteMark.SetActive( false );

        var worthInventory = characterInfo.Worthes.FindAll(
                target => target.eTargetInvenType == eTargetInventoryType.JEWELRY
            );


        if (worthInventory != null) {
			bool IsexistedNewItem = worthInventory.Exists( target => target.IsNewItem );
			if( IsexistedNewItem ) {
				jewelryboxNotice.spriteMark.SetActive( true );
				return;
			}
		}

		if( characterInfo.GuardianStones != null ) {
			bool IsexistedNewItem = characterInfo.GuardianStones.Exists( target => target.IsNewItem );

			if( IsexistedNewItem ) {
				jewelryboxNotice.spriteMark.SetActive( true );
				return;
			}
		}
	}
    
    private void UpdateHotTimeEvent()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo == null)
            return;

        // The server is asked for playing states only when the saved HOT_TIME_EVENT flag is set.
        // The result updates character data, not the badges directly.
        bool isNetworkEvent = characterInfo.noticeStateInfo.GetNoticeCheckValue(eNoticeState.HOT_TIME_EVENT);
                 
        if (isNetworkEvent == true) 
        {
            SendNetworkEventCheckPlayingStates();
        }
    }

    

    #region - NetworkEvent -

    /// <summary>
    /// 친구 목록 - Get Friends
    /// </summary>
    private void UpdateSendNetworkGetFriends()
    {
        // The friend badge is hidden before the request, so it stays hidden until a completion
        // callback recomputes it.
        NoticeMark lobbyFriendNoticeMark = noticeMarks.Find(target => target.noticeType == eNoticeState.LOBBY_FRIEND);
        if (lobbyFriendNoticeMark != null)
        {
            NGUITools.SetActive(lobbyFriendNoticeMark.spriteMark, false);
        }

        eventHandlerGetFriends = EodNetworkManager.Get.GetEventHandlerTest<GetFriendsEvent>(eProtocolCode.GET_FRIENDS);
        eventHandlerGetFriends.OnTransfer = OnTransferGetFriends;
        eventHandlerGetFriends.OnComplete = OnCompleteGetFriends;

        eventHandlerGetFriends.Transfer();
        eventHandlerGetFriends.Transfer();
    }

    /// <summary>
    /// Fills the request just before it is sent. The auth number comes from the saved auto-login
    /// registry entry, parsed with ulong.Parse, which throws on text that is not a valid unsigned
    /// number. characterId is filled only when a character is selected.
    /// </summary>
    private void OnTransferGetFriends(PelveBex.EvilOfDarkness.Protocol.Game.GetFriends.Request request)
    {
        // autologinAcounInfo 갱신
        CAutoLoginAccount autoLoginAccountInfo = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccountInfo, eClass.ALL) == true)
        {
            request.authenticationNumber = ulong.Parse(autoLoginAccountInfo.strAutoLoginNumber);
        }

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo == null)
        {
            return;
        }

        request.characterId = characterInfo.CharacterID;
    }

    /// <summary>
    /// Any non-null response clears m_firendInfoDataList first. If friends is null, the list is
    /// left empty.
    /// </summary>
    private void OnCompleteGetFriends(int result, PelveBex.EvilOfDarkness.Protocol.Game.GetFriends.Response response)
    {
        if (response != null)
        {
            EodDataManager.Get.m_firendInfoDataList.Clear();

            if (response.friends != null)
            {
                foreach (Friend friends in response.friends)
                {
                    CFriendInfoData data = new CFriendInfoData();

                    data.friendID = friends.friendUserId;
                    data.characterLevel = friends.playerCache.characterLevel;
                    data.strFriendName = friends.playerCache.nickname;
                    data.ClassType = (eClass)friends.playerCache.characterClass;
                    data.playerCache = friends.playerCache;

                    EodDataManager.Get.m_firendInfoDataList.Add(data);
                }

                // Stops at the first friend for whom CheckTrophyState is true. If none qualifies,
                // the flag ends false; with an empty array it keeps the false value set by
                // UpdateFriendNotice.
                foreach (Friend friends in response.friends)
                {
                    m_checkTrophyState = CheckTrophyState(friends.trophySendDatatime);

                    if (m_checkTrophyState == true)
                    {
                        break;
                    }
                }


                if (!isThrowFriendNumber)
                {
                    isThrowFriendNumber = true;
                    AnalyticsManager.Instance.SetFriendNumber(response.friends.Length);
                }

            }
        }

        // Runs even when the response is null, so the badge still reflects the current flags.
        SetFriendNoticeState();
        
    }



    /// <summary>
    /// 친구 신청 목록 - Get Request Friends
    /// </summary>
    private void UpdateSendNetworkGetRequestFriends()
    {

        eventHandlerGetRequestFriends = EodNetworkManager.Get.GetEventHandlerTest<GetRequestFriendsEvent>(eProtocolCode.GET_REQUEST_FRIENDS);
        eventHandlerGetRequestFriends.OnTransfer = OnTransferGetRequestFriends;
        eventHandlerGetRequestFriends.OnComplete = OnCompleteGetRequestFriends;

        eventHandlerGetRequestFriends.Transfer();
    }

    /// <summary>
    /// If the registry load fails or no character is selected, this returns with neither the auth
    /// number nor characterId filled.
    /// </summary>
    private void OnTransferGetRequestFriends(PelveBex.EvilOfDarkness.Protocol.Game.GetRequestFriends.Request request)
    {
        // autologinAcounInfo 갱신
        CAutoLoginAccount autoLoginAccountInfo = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccountInfo, eClass.ALL) == false)
        {
            return;
        }

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo == null)
        {
            return;
        }

        request.authenticationNumber = ulong.Parse(autoLoginAccountInfo.strAutoLoginNumber);
        request.characterId = characterInfo.CharacterID;
    }

    /// <summary>
    /// Only a result of 0 is examined. The flag is set inside the loop, so any non-empty
    /// requestFriends array sets it.
    /// </summary>
    private void OnCompleteGetRequestFriends(int result, PelveBex.EvilOfDarkness.Protocol.Game.GetRequestFriends.Response response)
    {
        if (result == 0)
        {
            StringBuilder builder = new StringBuilder();

            builder.AppendLine("********** 친구 신청 목록의 획득 성공! **********");
            builder.AppendLine("[친구 신청 목록] - Count : " + (response.requestFriends != null ? response.requestFriends.Length : 0));

            if (response.requestFriends != null)
            {
                int nIndex = 0;

                foreach (PlayerCache playerCache in response.requestFriends)
                {
                    m_checkAddFriendState = true;

                    builder.Append(string.Format("[{0}] ", nIndex++));
                    builder.AppendLine("<userId> : " + playerCache.userId + '\t' +
                                        "<nickname> : " + playerCache.nickname + '\t' +
                                        "<characterClass> : " + playerCache.characterClass + '\t' +
                                        "<characterLevel> : " + playerCache.characterLevel + '\t' +
                                        "<guardianLevel> : " + playerCache.guardianLevel + '\t' +
                                        "<guild> : " + playerCache.guild + '\t' +
                                        "<lastLoginDatetime> : " + playerCache.lastLoginDatetime + '\t' +
                                        "<lastPlayedCharacterId> : " + playerCache.lastPlayedCharacterId);
                }
            }
        }

        // Runs for every result, including failures, so the badge reflects the current flags.
        SetFriendNoticeState();
    }

    private void SendNetworkEventCheckPlayingStates()
    {
        checkPlayingStates = EodNetworkManager.Get.GetEventHandlerTest<CheckPlayingStatesEvent>(eProtocolCode.CHECK_PLAYING_STATES);
        checkPlayingStates.OnTransfer = OnTransferCheckPlayingStates;
        checkPlayingStates.OnComplete = OnCompleteCheckPlayingStates;
        checkPlayingStates.Transfer();
    }

    /// <summary>
    /// Fields are filled only if the registry load succeeds. characterId and both checked-notice
    /// fields are filled only if a character is also selected, and both notice fields are built
    /// from LOBBY_GUILD.
    /// </summary>
    private void OnTransferCheckPlayingStates(PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates.Request request)
    {
        // autologinAcounInfo 갱신
        CAutoLoginAccount autoLoginAccountInfo = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccountInfo, eClass.ALL) == true)
        {
            request.authenticationNumber = ulong.Parse(autoLoginAccountInfo.strAutoLoginNumber);

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;

                request.checkedPlayerNotice = Player.ToNoticeState(eNoticeState.LOBBY_GUILD);
                request.checkedCharacterNotice = Player.ToNoticeState(eNoticeState.LOBBY_GUILD);
            }
        }
    }

    /// <summary>
    /// Only result 0 with a response is handled. The server time is stored before the character
    /// lookup, so it is updated even when no character is selected.
    /// </summary>
    private void OnCompleteCheckPlayingStates(int result, PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates.Response response)
    {
        switch (result)
        {
            case 0:
                if (response != null)
                {
                    EodGameManager.Get.ServerdateTime = response.nowTime;
                    CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    if (characterInfo == null)
                    {
                        return;
                    }

                    // 이벤트 초기화
                    characterInfo.gameServiceInfo.SetEvent(response.gameServiceEvents);
					// Replaces the character's saved notice flags. Badges show them only the next
					// time SetEodUILobbyNoticeStates runs.
					characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                }
                break;
        }
    }

    #endregion
}
