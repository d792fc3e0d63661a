/*
 * Fills the occupation-war result screen from a server response. SetOccupationResultInformation
 * sets the mode name, clear time, stage gold and level bar. SetOccupationResultRewardItem then
 * builds one reward row per party rank and adds up the bonus gold. Both calls share the result
 * fields, the two tweeners and m_listOccupationRankReward. SetVisible(true) runs Initialize, which
 * blanks the labels and zeroes result type, gold and bonus gold, so the window must be shown
 * before it is filled; showing it afterwards wipes what was set. The buttons either load the town
 * scene or raise the OnGoToTown, OnOccupationLobby and OnPartyRetry callbacks that the owner
 * assigns.
 */
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using UnityEngine;
using System;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using Action = System.Action;

public sealed class EodUIOccupationResult : EodUIBase
{
    /// <summary>
    /// Parent table for the rank reward rows. CreateOccupationRankReward adds the rows under it and
    /// sets repositionNow to lay them out again.
    /// </summary>
    public UITable m_ResultUITable;

	/// <summary>
	/// Counts the clear time up from 0 to the floored play time that SetStageClearTime sets.
	/// </summary>
	public TweenTimeFromSecond clearTimeTweener;

	/// <summary>
	/// Counts the gameplay gold up from 0 to m_stageGold.
	/// </summary>
	public TweenLabelCounter rewardMoneyTweener;

    StageGameResult resultData;

    /// <summary>
    /// Holds one row per entry of the response's partyRanks, in that order. The list is rebuilt on
    /// each CreateOccupationRankReward call, and rewards are matched to rows by m_RankType.
    /// </summary>
    public List<EodUIOccupationRankReward> m_listOccupationRankReward = new List<EodUIOccupationRankReward>();

    public GameObject m_btnGoToTown;
    public GameObject m_btnPartyRePlay;
    public GameObject m_btnOccupationLobby;

    public UILabel m_labelMainTitle;
    public UILabel m_labelOccupationModeDesc;
    public UILabel m_labelPlayTimeDesc;
    public UILabel m_labelOccupationReward;

    public UILabel m_labelBtnGoToTown;
    public UILabel m_labelBtnPartyReplay;
    public UILabel m_labelBtnOccupationLobby;

    public UILabel m_labelPlayTimeValue;
    public UILabel m_labelRewardGoldDesc;
    public UILabel m_labelRewardGoldValue;
    public UILabel m_labelRewardBonusGoldValue;

    // 레벨
    public UILabel m_labelLevelValue;
    public UILabel m_labelNowExpValue;
    public UILabel m_labelNextExpValue;

    public UISlider m_sliderCharacterLevel;
    public UISlider m_sliderGuardiansLevel;

	public OccupationStage m_OccupationStageTabel;

    /// <summary>
    /// Play time in whole seconds, which SetStageClearTime clamps to m_fLimitedTime.
    /// </summary>
    public float m_fPlayTime;
    public float m_fLimitedTime;
    public float m_fRateTime;

    public int m_resultType;

    public int m_stageExp;
    public int m_stageGold;
    /// <summary>
    /// Sum of the GOLD worth rewards over all rank rewards. Only Initialize resets it, so it keeps
    /// growing if rewards are applied twice without the window being shown again.
    /// </summary>
    public int m_bonustGold;
    public int m_nextLevel;
    public int m_nRemainedExp;

    /// <summary>
    /// Current experience and the amount needed for the next level, for the character or the
    /// guardian, whichever SetCharacterInfo picked.
    /// </summary>
    public long m_NowExp;
    public long m_LimitedExp;

    #region Delegates

    /// <summary>
    /// Raised by the matching click handlers; a callback left null is skipped.
    /// </summary>
    public Action OnGoToTown;
    public Action OnOccupationLobby;
    public Action OnPartyRetry;

    #endregion

    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Runs from SetVisible(true). It resets the result fields but not m_fPlayTime, the tweeners or
    /// the rank rows.
    /// </summary>
    public void Initialize()
    {
        InitializeText();

		m_resultType = -1;

		m_stageExp = 0;
		m_stageGold = 0;
        m_bonustGold = 0;

        m_nextLevel = 0;
		m_nRemainedExp = 0;
	}

    /// <summary>
    /// All labels are blanked first, then four of them get localized text from the text table. The
    /// rest stay empty until the later Set calls fill them.
    /// </summary>
    private void InitializeText()
    {
        m_labelMainTitle.text = string.Empty;
        m_labelOccupationModeDesc.text = string.Empty;
        m_labelPlayTimeDesc.text = string.Empty;
        m_labelOccupationReward.text = string.Empty;
        m_labelBtnGoToTown.text = string.Empty;
        m_labelBtnPartyReplay.text = string.Empty;
        m_labelBtnOccupationLobby.text = string.Empty;
        m_labelPlayTimeValue.text = string.Empty;

        m_labelRewardGoldDesc.text = string.Empty;
        m_labelRewardGoldValue.text = string.Empty;
        m_labelRewardBonusGoldValue.text = string.Empty;

        m_labelLevelValue.text = string.Empty;
        m_labelNowExpValue.text = string.Empty;
        m_labelNextExpValue.text = string.Empty;


        m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)PelveBex.EvilOfDarkness.TableEnum.eString.OccupationModeGameClearTitle);
        m_labelPlayTimeDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)PelveBex.EvilOfDarkness.TableEnum.eString.StageTimeGoldBonus);
        m_labelRewardGoldDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)PelveBex.EvilOfDarkness.TableEnum.eString.StageResultHot);
        m_labelBtnGoToTown.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)PelveBex.EvilOfDarkness.TableEnum.eString.GotoTownGame);
    }

    private void DelectRewardItemList()
    {
        DeleteItemSlot();
    }

    private void DeleteItemSlot()
    {
        
    }

	/// <summary>
	/// Opening the window resets it through Initialize. Closing only hides it and keeps the last
	/// values.
	/// </summary>
	public override void SetVisible( bool visible )
    {
		base.SetVisible( visible );

        if( visible == true )
        {
            Initialize();
        }
    }

    public void SetResult(StageGameResult data)
    {
        this.resultData = data;
    }

    /// <summary>
    /// The result is stored in m_resultType, and the stage gold comes from
    /// response.rewardMoneyGamePlay. Both sliders are hidden, then one is shown by level: the
    /// character slider below 50, the guardian slider at 50 or above. With no character info both
    /// stay hidden, and gold and level are left unset. The mode name and clear time are skipped
    /// when the table has no stage row for the current m_eOccupationWarMode.
    /// </summary>
    public void SetOccupationResultInformation(int result, StageResultOccupationWar.Response response)
    {
        InitializeText();

        NGUITools.SetActive(m_sliderCharacterLevel.gameObject, false);
        NGUITools.SetActive(m_sliderGuardiansLevel.gameObject, false);

        PelveBex.EvilOfDarkness.Data.CharacterInfo feventCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (feventCharacterInfo != null)
        {
            if (feventCharacterInfo.Level < 50)
            {
                NGUITools.SetActive(m_sliderCharacterLevel.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(m_sliderGuardiansLevel.gameObject, true);
            }
        }

        m_resultType = result;

        m_stageGold = response.rewardMoneyGamePlay;

        m_OccupationStageTabel = EodGameDatascriptManager.Get.OccupationtStageTable.GetDataOccupationType((int)EodDataManager.Get.m_eOccupationWarMode);
        if (m_OccupationStageTabel != null)
        {
            SetOccupationStageName();
            SetStageClearTime();
        }

        if (feventCharacterInfo != null)
        {
            SetStageClearRewardGold(feventCharacterInfo);
            SetCharacterInfo(feventCharacterInfo);
        }
    }

    /// <summary>
    /// CreateOccupationRankReward must run first so that SetPartyPlayRankReward finds rows to fill.
    /// With null partyRanks the rows are cleared and the method returns before any reward, bonus
    /// gold or row title is set. Each worth reward is passed to AddWorthesItemCount, and when the
    /// item it returns is GOLD, the amount joins m_bonustGold. For example, gold worths of 100 and
    /// 50 show "(Bonus + 150)".
    /// </summary>
    public void SetOccupationResultRewardItem(StageResultOccupationWar.Response response)
    {
        CreateOccupationRankReward(response.partyRanks);

        if (response.partyRanks != null)
        {
            foreach (PartyPlayRank rankData in response.partyRanks)
            {
            }
        }
        else
        {
            return;
        }

        PelveBex.EvilOfDarkness.Data.CharacterInfo feventCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (feventCharacterInfo != null)
        {
            if (response.partyPlayRewards != null)
            {
                foreach (PartyPlayRankReward rewardData in response.partyPlayRewards)
                {
                    SetPartyPlayRankReward(rewardData);

                    if (rewardData.rewardEquipments != null)
                    {
                        foreach (EquipmentItem equipItem in rewardData.rewardEquipments)
                        {
                            Item itemTableInfo = EodGameDatascriptManager.Get.ItemTable.GetData(equipItem.itemCode);
                            if (itemTableInfo != null)
                            {
                                if (itemTableInfo.equipType != eEquipType.MATERIAL)
                                {
                                    ItemInfo itemInfo = new ItemInfo(equipItem, null, true);

                                    itemInfo.IsNewItem = true;
                                }
                            }
                        }
                    }

                    if (rewardData.rewardWorthes != null)
                    {
                        foreach (Worth worth in rewardData.rewardWorthes)
                        {
                            ItemInfo resultItem = feventCharacterInfo.AddWorthesItemCount(worth.worthCode, worth.amount, false);
                            if (resultItem.EquipType == eEquipType.GOLD)
                            {
                                m_bonustGold += worth.amount;
                            }
                        }
                    }
                }
            }

            SetBonusGold();

            SePartyPlaytRewardState();
        }
    }

    /// <summary>
    /// Rows that received no reward slot fall back to their rank title through InitRakTitle. This
    /// runs after all rewards are applied, so only rows left empty are reset.
    /// </summary>
    void SePartyPlaytRewardState()
    {
        foreach (EodUIOccupationRankReward rankReward in m_listOccupationRankReward)
        {
            if (rankReward.m_listOccupationRewardSlot.Count == 0)
            {
                rankReward.InitRakTitle();
            }
        }
    }

    /// <summary>
    /// A reward goes to every row whose m_RankType equals its rankType. If no row matches, the
    /// reward is dropped; if ranks repeat, each matching row gets it.
    /// </summary>
    private void SetPartyPlayRankReward(PartyPlayRankReward pReward)
    {
        foreach(EodUIOccupationRankReward rewardTitle in m_listOccupationRankReward)
        {
            if(rewardTitle.m_RankType == (int)pReward.rankType)
            {
                rewardTitle.SetOccupationRankRewardItem(pReward);
            }
        }
    }

    /// <summary>
    /// Does the same stage lookup as SetOccupationResultInformation but sets only the mode name,
    /// leaving it blank when the table has no row.
    /// </summary>
    private void SetOccupationModeName()
    {
        m_labelOccupationModeDesc.text = string.Empty;

        m_OccupationStageTabel = EodGameDatascriptManager.Get.OccupationtStageTable.GetDataOccupationType((int)EodDataManager.Get.m_eOccupationWarMode);
        if (m_OccupationStageTabel != null)
        {
            SetOccupationStageName();
        }
    }

    /// <summary>
    /// The label stays empty when no gold bonus was collected.
    /// </summary>
    private void SetBonusGold()
    {
        m_labelRewardBonusGoldValue.text = string.Empty;
        if (m_bonustGold > 0)
        {
            m_labelRewardBonusGoldValue.text = string.Format("(Bonus + {0})", m_bonustGold);
        }
    }

    private void SetOccupationStageName()
    {
        m_labelOccupationModeDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_OccupationStageTabel.nameTextKey);
    }

    public void SetStageClearTime()
    {
        // The current scene must be an EodSceneGamePlay; otherwise the as-cast yields null before
        // GamePlayTime is read.
        EodSceneGamePlay sceneGamePlay = EodSceneManager.Get.CurrentScene as EodSceneGamePlay;

        m_fPlayTime = Mathf.FloorToInt(sceneGamePlay.GamePlayTime);

        clearTimeTweener.from = 0;
        clearTimeTweener.to = (int)m_fPlayTime;

        m_fLimitedTime = GetLimitTime();

        // Example: 95.7 s played with a 90 s limit floors to 95, the tweener counts to 95, and
        // m_fPlayTime is clamped to 90. Only the field is clamped, not clearTimeTweener.to.
        if (m_fPlayTime > m_fLimitedTime)
        {
            m_fPlayTime = m_fLimitedTime;
        }        
    }

    /// <summary>
    /// Takes limitTimeSecond from the stage row, truncated toward zero to whole seconds. Callers
    /// reach this only after m_OccupationStageTabel was found.
    /// </summary>
    private int GetLimitTime()
    {
        int nLimitTime = (int)m_OccupationStageTabel.limitTimeSecond;

        return nLimitTime;
    }

    /// <summary>
    /// The counter runs from 0 to m_stageGold, so SetOccupationResultInformation stores the
    /// response gold before calling this.
    /// </summary>
    public void SetStageClearRewardGold(PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo)
    {
        rewardMoneyTweener.from = 0;

        float fValue = m_stageGold;
        rewardMoneyTweener.to = (int)fValue;
    }

    /// <summary>
    /// Repeats the slider choice of SetOccupationResultInformation and also fills the level label
    /// and experience bar. Below level 50 it uses the CHARACTER_LEVEL text with Level; otherwise it
    /// uses the GUARDIAN_LEVEL text with GuardianLevel.
    /// </summary>
    public void SetCharacterInfo(PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo)
    {
        NGUITools.SetActive(m_sliderCharacterLevel.gameObject, false);
        NGUITools.SetActive(m_sliderGuardiansLevel.gameObject, false);

        if (characterInfo.Level < 50)
        {
            NGUITools.SetActive(m_sliderCharacterLevel.gameObject, true);

            m_labelLevelValue.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)PelveBex.EvilOfDarkness.TableEnum.eString.CHARACTER_LEVEL), characterInfo.Level);
            SetCharacterExpInfo(characterInfo);
        }
        else
        {
            m_labelLevelValue.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)PelveBex.EvilOfDarkness.TableEnum.eString.GUARDIAN_LEVEL), characterInfo.GuardianLevel);
            NGUITools.SetActive(m_sliderGuardiansLevel.gameObject, true);
            SetGuardianExpInfo(characterInfo);
        }
    }

    /// <summary>
    /// The bar fill is Experience over needExperienceToNextLevel for the current level; for
    /// example, 30 of 120 gives 0.25 and "30 / 120". A level at or above the table's Count counts
    /// as the cap and shows a full bar. With no table row, the bar and label are left untouched.
    /// </summary>
    public void SetCharacterExpInfo(PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo)
    {
        PlayerLevelExperience playerLevelExperience = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData(characterInfo.Level);

		m_NowExp = characterInfo.Experience;
		m_LimitedExp = 0;

        if (playerLevelExperience != null)
        {
            m_LimitedExp = playerLevelExperience.needExperienceToNextLevel;

            // The float cast makes this a fractional division; dividing long by long would
            // truncate to 0.
            m_sliderCharacterLevel.value = m_NowExp / (float)m_LimitedExp;
            m_labelNowExpValue.text = string.Format("{0} / {1}", m_NowExp, m_LimitedExp);

            if (characterInfo.Level >= EodGameDatascriptManager.Get.PlayerLevelExperienceTable.Count)
            {
                // 최대레벨
                m_labelNowExpValue.text = string.Format("{0} / {1}", m_LimitedExp, m_LimitedExp);
                m_sliderCharacterLevel.value = 1.0f;
            }
        }
    }

    /// <summary>
    /// Works like the character bar but uses GuardianExperience, the guardian level row's
    /// gNeedNextExp, and the guardian table's Count as the cap.
    /// </summary>
    public void SetGuardianExpInfo(PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo)
    {
        CharacterGuardianLevel characterGuardianLevel = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetData(characterInfo.GuardianLevel);

		m_NowExp = characterInfo.GuardianExperience;
		m_LimitedExp = 0;

        if (characterGuardianLevel != null)
        {
            m_LimitedExp = characterGuardianLevel.gNeedNextExp;

            m_sliderGuardiansLevel.value = m_NowExp / (float)m_LimitedExp;

            m_labelNowExpValue.text = string.Format("{0} / {1}", m_NowExp, m_LimitedExp);

            if (characterInfo.GuardianLevel >= EodGameDatascriptManager.Get.CharacterGuardianLevelTable.Count)
            {
                // 최대레벨
                m_labelNowExpValue.text = string.Format("{0} / {1}", m_LimitedExp, m_LimitedExp);
                m_sliderGuardiansLevel.value = 1.0f;
            }
        }
    }

    /// <summary>
    /// One prefab is loaded and cloned per rank; nCount gives each row its index in the order of
    /// partyRanks. Earlier rows are destroyed and m_listOccupationRankReward is cleared before new rows are added.
    /// </summary>
    public void CreateOccupationRankReward(PartyPlayRank[] partyRanks)
    {
        // Old rows are destroyed before the list is cleared, so repeated calls do not stack rows
        // under the table.
        foreach (EodUIOccupationRankReward oldRow in m_listOccupationRankReward)
        {
            if (oldRow != null)
            {
                Destroy(oldRow.gameObject);
            }
        }
        m_listOccupationRankReward.Clear();

        if (partyRanks != null)
        {
            // The prefab is created once and cloned for every rank. If it cannot be created, the
            // old rows are already gone and the list stays empty.
            GameObject rewardTitleSlot = EodUIManager.Get.CreateSubUI("OccupationRankReward");
            if (rewardTitleSlot == null)
            {
                return;
            }

            int nCount = 0;
            foreach (PartyPlayRank item in partyRanks)
            {
                GameObject rewardTitle = NGUITools.AddChild(m_ResultUITable.gameObject, rewardTitleSlot);

                EodUIOccupationRankReward EodUIOccupationRankReward = rewardTitle.GetComponent<EodUIOccupationRankReward>();
                EodUIOccupationRankReward.SetOccupationRankReward(nCount, item);

                // Each clone's local transform is reset so every row starts at the table origin
                // before the table lays it out.
                EodUIOccupationRankReward.transform.localPosition = Vector3.zero;
                EodUIOccupationRankReward.transform.localRotation = Quaternion.identity;
                EodUIOccupationRankReward.transform.localScale = Vector3.one;

                m_listOccupationRankReward.Add(EodUIOccupationRankReward);

                m_ResultUITable.repositionNow = true;

                nCount++;
            }

            // Requests one more layout after the loop, which also covers an empty partyRanks
            // array.
            m_ResultUITable.repositionNow = true;
        }
    }

    public void OnClickClose()
    {
        // Taps made with more than one finger down are ignored, as in the other click handlers.
        if (Input.touchCount > 1)
            return;

        SetVisible(false);
    }

    public void OnClickGoToTown()
    {
        if (Input.touchCount > 1)
            return;

        // Team user data is removed before the main scene loads, and the OnGoToTown callback runs
        // only after the load call. The town loads in the lobby's mode, as the character window loads it: in the normal
        // stage's mode its mini info would look the occupation stage up among the normal stages.
        EodOccupationManager.Get.AllRemoveTeamUserData();

        EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.eMAIN, eInGameMode.LobbyMode);

        if (OnGoToTown != null)
        {
            OnGoToTown();
        }
    }

    /// <summary>
    /// Only raises OnOccupationLobby, so what the lobby button does depends on the owner's
    /// callback.
    /// </summary>
    public void OnClickOccupationLobby()
    {
        if (Input.touchCount > 1)
            return;

        if (OnOccupationLobby != null)
        {
            OnOccupationLobby();
        }
    }

    public void OnClickPartyRetry()
    {
        if (Input.touchCount > 1)
            return;

        if (OnPartyRetry != null)
        {
            OnPartyRetry();
        }
    }
}
