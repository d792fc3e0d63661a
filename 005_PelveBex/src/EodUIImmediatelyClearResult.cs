/*
 * Shows the gold and experience gained from an immediate clear and animates an experience bar from
 * the level before the reward to the level after it. SetEodUIImmediatelyClearResult stores the
 * rewards and the previous-experience snapshot. SetProgressClearResult then picks the character or
 * guardian track, sets the tweener's from and to as level plus fraction, and installs a level-up
 * callback. Next the tweener is rewound, and ProcessResultAnimation plays it and then notifies the
 * parent popup and shows its close button. Bar values must be set before the coroutine starts,
 * because it compares from and to right away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using TableEnum = PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodUIImmediatelyClearResult : MonoBehaviour
{
    /// <summary>
    /// A previous character level equal to this switches the bar to the guardian track; it also
    /// picks the label prefix and triggers the congratulation check.
    /// </summary>
    const int CHARACTER_MAX_LEVEL = 50;
    /// <summary>
    /// At this guardian level both the acquired and the bonus experience display as zero or empty.
    /// </summary>
    const int MAX_GUARDIAN_LEVEL = 2000;
    /// <summary>
    /// Turns percent table values into fractions, e.g. 15 * 0.01 = 0.15.
    /// </summary>
    const float DIVIDE_HUNDRED_VALUE = 0.01f;

    #region UI Widget To Edit
    public EodUIImmediatelyClearRewardPopup m_Parent;

    public UISlider m_ExpBar;
    public TweenSliderExp m_ExpTweener;

    public UILabel m_LabelCharacterLevel;
    public UILabel m_LabelAcquisitionGoldDesc;
    public UILabel m_LabelAcquisitionGoldValue;
    public UILabel m_LabelAcquisitionExpDesc;
    public UILabel m_LabelAcquisitionExpValue;
    public UILabel m_LabelBonusGoldValue;
    public UILabel m_LabelBonusExpValue;
    public UILabel m_LabelNowExp;
    public UILabel m_LabelNextExp;
    #endregion

    #region private Method
    int m_RewardExperience;
    int m_RewardGold;

    /// <summary>
    /// Total experience including bonus; the displayed bonus is this minus m_RewardExperience.
    /// </summary>
    long m_StageTotalExp;
    int m_RewardTotalGold;

    int m_StageBonusExp;

    int m_IncreaseExp;

    int m_TotalExp;
    long m_NowExp;

    long m_NextExp;

    int m_GoldTicketCount;
    int m_ExpTicketCount;
    #endregion

    #region Unity Framework Methods
    /// <summary>
    /// Snapshot of level and experience before the reward; it sets the bar's start point and
    /// chooses the track, so it must be non-null when the character info is found.
    /// </summary>
    PreviousExperienceInfo previousExperienceInfo = null;
    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }
    #endregion

    #region [EodUIImmediatelyClearResult Progress Method]

    /// <summary>
    /// Rewinds the tweener and disables it so the bar does not advance until ProcessResultAnimation
    /// calls PlayForward.
    /// </summary>
    void ResetProgressClearResult()
    {
        m_ExpTweener.ResetToBeginning();
        m_ExpTweener.enabled = false;
    }
    #endregion

    #region [EodUIImmediatelyClearResult Initiaize Method]

    /// <summary>
    /// Clears all labels, fills the two description labels and zeroes the experience counters.
    /// </summary>
    public void Initialize()
    {
        InitializeText();

        m_TotalExp = 0;
        m_NowExp = 0;
        m_NextExp = 0;
    }

    void InitializeText()
    {
        m_LabelCharacterLevel.text = string.Empty;
        m_LabelAcquisitionGoldDesc.text = string.Empty;
        m_LabelAcquisitionGoldValue.text = string.Empty;
        m_LabelAcquisitionExpDesc.text = string.Empty;
        m_LabelAcquisitionExpValue.text = string.Empty;
        m_LabelNowExp.text = string.Empty;
        m_LabelNextExp.text = string.Empty;

        m_LabelAcquisitionGoldDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6039); //획득 골드
        m_LabelAcquisitionExpDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6037); //획득 경험치
    }

    /// <summary>
    /// The coroutine runs synchronously up to its first yield, so when from is not below to, the
    /// parent's OnProgressEvenEnd and close button run inside StartCoroutine, before SetRewardGold
    /// fills the gold labels.
    /// </summary>
    public void SetEodUIImmediatelyClearResult(EodUIImmediatelyClearRewardPopup pParent,
                                              int rewardGold,
                                              int rewardExperience,
                                              int rewardTotalGold,
                                              long rewardTotalExperience,
                                              PreviousExperienceInfo previousExperienceInfo)
    {
        m_Parent = pParent;

        m_StageTotalExp = rewardTotalExperience;
        m_RewardExperience = rewardExperience; //경험치
        m_RewardTotalGold = rewardTotalGold;
        m_RewardGold = rewardGold; //골드
        this.previousExperienceInfo = previousExperienceInfo;
        SetProgressClearResult();
        ResetProgressClearResult();
        StartCoroutine(ProcessResultAnimation());
        SetRewardGold();
    }

    public void SetProgressClearResult()
    {
        // When no character info is found, neither track setter runs and from and to keep their
        // earlier values.
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (characterInfo != null)
        {
            // For example, a previous level of 50 uses guardian levels and experience, while 49
            // uses character levels even if the reward reaches 50.
            if (previousExperienceInfo.characterLevel == CHARACTER_MAX_LEVEL)
            {
                SetGuardianLevelExperience();
            }
            else
            {
                SetCharacterLevelExperience();
            }
        }

        bool levelup = false;
        // The tweener invokes this with the current bar value; casting truncates 12.7 to level 12
        // for the next-exp label. The prefix is chosen from the final character level, not from
        // the animated one.
        m_ExpTweener.levelUp = (level) =>
        {
            m_LabelNextExp.text = GetNextExpToLevel((int)level).ToString();
            if ((int)characterInfo.Level < CHARACTER_MAX_LEVEL)
            {
                m_LabelCharacterLevel.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6032), Mathf.FloorToInt(level));
            }
            else
            {
                m_LabelCharacterLevel.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21169), Mathf.FloorToInt(level));
            }
            // levelup is captured by the closure, so the effect and the analytics call happen only
            // on the first callback after each SetProgressClearResult.
            if (!levelup)
            {
                levelup = true;

                // 튜토리얼 이펙트는 하지 않는다.
                if (EodTutorialManager.Get.m_nowProgressTutorialData == null)
                {
                    EodUILevelupFX ui = EodUIManager.Get.GenerateUIUnit("LevelupFX", null) as EodUILevelupFX;

                    if (ui != null)
                    {
                        ui.SetVisible(true);
                        ui.SetEodUILevelupFX();
                    }
                }

                AnalyticsManager.Instance.LogLevel(characterInfo.ClassType.ToString(), (int)characterInfo.Level, (int)characterInfo.GuardianLevel);
            }
            // Shown only when the stored previous level was 49 and the level is now at least 50;
            // updating BeforeCharacterLevel on the next line stops later callbacks from showing it
            // again.
            if (EodDataManager.Get.BeforeCharacterLevel == (CHARACTER_MAX_LEVEL - 1) && (int)characterInfo.Level >= CHARACTER_MAX_LEVEL)
                EodUIManager.Get.SetVisible("CongratulationLeveUp", true);

            EodDataManager.Get.BeforeCharacterLevel = (int)characterInfo.Level;
        };
    }

    /// <summary>
    /// When from equals or exceeds to, nothing plays and the parent is notified at once; otherwise
    /// the wait lasts the tween duration in scaled time.
    /// </summary>
    IEnumerator ProcessResultAnimation()
    {
        if (m_ExpTweener.from < m_ExpTweener.to)
        {
            m_ExpTweener.PlayForward();

            yield return new WaitForSeconds(m_ExpTweener.duration);
        }

        m_Parent.OnProgressEvenEnd();

        m_Parent.ActiveCloseBtnObject(true);
    }

    private void SetCharacterLevelExperience()
    {
        m_LabelCharacterLevel.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6032), previousExperienceInfo.characterLevel);

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        PlayerLevelExperience beginning = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData(previousExperienceInfo.characterLevel);
        if (beginning != null)
        {
            // Level plus progress fraction, e.g. level 10 with 300 of 1000 needed gives 10.3;
            // dividing by a float keeps the fraction from truncating to 0.
            m_ExpTweener.from = previousExperienceInfo.characterLevel + (previousExperienceInfo.characterExperience / (float)beginning.needExperienceToNextLevel);
        }
        PlayerLevelExperience ending = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData((int)characterInfo.Level);
        if (ending != null)
        {
            // Ends the bar at the current level plus fraction; if the table has no row for that
            // level, to and the labels stay unchanged.
            m_ExpTweener.to = (float)characterInfo.Level + ((long)characterInfo.Experience / (float)ending.needExperienceToNextLevel);
            m_LabelNowExp.text = characterInfo.Experience.ToString();
            m_LabelNextExp.text = ending.needExperienceToNextLevel.ToString();

            // For example, a total of 1200 with a base of 1000 shows "1,000" and "(bonus +200)"; a
            // zero bonus leaves the bonus label empty.
            int bonusExp = (int)m_StageTotalExp - m_RewardExperience;
            m_LabelAcquisitionExpValue.text = string.Format("{0}", m_RewardExperience.ToString("#,##0"));
            m_LabelBonusExpValue.text = bonusExp == 0 ? string.Empty : string.Format("(bonus +{0})", bonusExp);
        }
    }

    private void SetGuardianLevelExperience()
    {
        m_LabelCharacterLevel.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21169), previousExperienceInfo.guardianLevel);

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        CharacterGuardianLevel beginning = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetData(previousExperienceInfo.guardianLevel);
        if (beginning != null)
        {
            // For example, guardian level 3 with 50 of 200 needed gives 3.25.
            m_ExpTweener.from = previousExperienceInfo.guardianLevel + ((float)previousExperienceInfo.guardianExperience / beginning.gNeedNextExp);
        }
        CharacterGuardianLevel ending = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetData((int)characterInfo.GuardianLevel);
        if (ending != null)
        {
            m_ExpTweener.to = (float)characterInfo.GuardianLevel + ((float)(long)characterInfo.GuardianExperience / ending.gNeedNextExp);
            m_LabelNowExp.text = characterInfo.GuardianExperience.ToString();
            m_LabelNextExp.text = ending.gNeedNextExp.ToString();

            // 로얄(최대 경지에 도달한) 가디언은 획득 경험치 및 보너스 경험치 표기하지 않는다.
            int bonusExp = (int)characterInfo.GuardianLevel == MAX_GUARDIAN_LEVEL ? 0 : (int)m_StageTotalExp - m_RewardExperience;
            m_LabelAcquisitionExpValue.text = (int)characterInfo.GuardianLevel == MAX_GUARDIAN_LEVEL ? "0" : string.Format("{0}", m_RewardExperience.ToString("#,##0"));
            m_LabelBonusExpValue.text = bonusExp == 0 ? string.Empty : string.Format("(bonus +{0})", bonusExp);
        }
    }

    private void SetRewardGold()
    {
        // For example, a reward of 500 with a total of 550 shows "500" and "(bonus +50)"; the
        // "#,##0" format adds group separators, so 12345 becomes "12,345".
        int bonusGold = m_RewardTotalGold - m_RewardGold;
        m_LabelAcquisitionGoldValue.text = string.Format("{0}", m_RewardGold.ToString("#,##0"));
        m_LabelBonusGoldValue.text = bonusGold == 0 ? string.Empty : string.Format("(bonus +{0})", bonusGold);
    }
    private void SetRewardExp(int rewardExperience)
    {
        // Formats the stage-table experience for the parent's stage with m_StageBonusExp.
        m_LabelAcquisitionExpValue.text = string.Format("{0} (bonus +{1})", GetStageExp(), m_StageBonusExp);
    }

    /// <summary>
    /// The table comes from the character's current level, not from the argument: below 50 the
    /// player level table is used, otherwise the guardian table; a missing row returns 0.
    /// </summary>
    public long GetNextExpToLevel(int level)
    {
        long neededExp = 0;

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if ((int)characterInfo.Level < CHARACTER_MAX_LEVEL)
        {
            PlayerLevelExperience playerLevelExperience = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData(level);
            if (null != playerLevelExperience)
            {
                neededExp = playerLevelExperience.needExperienceToNextLevel;
            }
        }
        else
        {
            CharacterGuardianLevel guardianLevel = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetData(level);
            if (null != guardianLevel)
            {
                neededExp = guardianLevel.gNeedNextExp;
            }
        }
        return neededExp;
    }

    private int GetStageExp()
    {
        int stageExp = 0;
        // Looks up the row for the parent's general type code in the table matching its stage
        // type; Occupation and any other mode give 0.
        switch (m_Parent.m_eStageType)
        {
            case TableEnum.eInGameMode.Normal:
                {
                    Stage data = EodGameDatascriptManager.Get.StageTable.GetData(m_Parent.m_GeneralTypeCode);

                    stageExp = data.stageExp;
                }
                break;
            case TableEnum.eInGameMode.Easy:
                {
                    EliteStage data = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_Parent.m_GeneralTypeCode);

                    stageExp = data.stageExp;
                }
                break;
            case TableEnum.eInGameMode.Rift:
                {
                    RiftStage data = EodGameDatascriptManager.Get.RiftStageTable.GetData(m_Parent.m_GeneralTypeCode);

                    stageExp = data.stageExp;
                }
                break;
            case TableEnum.eInGameMode.Weekend:
                {
                    WeeklyStage data = EodGameDatascriptManager.Get.WeeklyStageTable.GetData(m_Parent.m_GeneralTypeCode);

                    stageExp = data.stageExp;
                }
                break;
            case TableEnum.eInGameMode.Transcendence:
                {
                    TranscendentStage data = EodGameDatascriptManager.Get.TranscendentStageTable.GetData(m_Parent.m_GeneralTypeCode);

                    stageExp = data.stageExp;
                }
                break;
            case TableEnum.eInGameMode.Occupation:
                break;
            default:
                break;
        }
        return stageExp;
    }

    /// <summary>
    /// Only Normal and Easy can give a nonzero value, and only when eType matches the row's
    /// bonusType; Rift and Weekend reset eType to INVALID. With the default INVALID argument the
    /// result is always 0.
    /// </summary>
    private float GetBonusValue(eBonusType eType = eBonusType.INVALID)
    {
        float bonusValue = 0f;
        float compareValue = 0f;

        switch (m_Parent.m_eStageType)
        {
            case TableEnum.eInGameMode.Normal:
                {
                    Stage data = EodGameDatascriptManager.Get.StageTable.GetData(m_Parent.m_GeneralTypeCode);
                    if (eType == data.bonusType) bonusValue = data.bonusValue;
                }
                break;
            case TableEnum.eInGameMode.Easy:
                {
                    EliteStage data = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_Parent.m_GeneralTypeCode);
                    if (eType == data.bonusType) bonusValue = data.bonusValue;
                }
                break;
            case TableEnum.eInGameMode.Rift:
                {
                    RiftStage data = EodGameDatascriptManager.Get.RiftStageTable.GetData(m_Parent.m_GeneralTypeCode);
                    eType = eBonusType.INVALID;
                }
                break;
            case TableEnum.eInGameMode.Weekend:
                {
                    WeeklyStage data = EodGameDatascriptManager.Get.WeeklyStageTable.GetData(m_Parent.m_GeneralTypeCode);
                    eType = eBonusType.INVALID;
                }
                break;
            case TableEnum.eInGameMode.Transcendence:
                {
                    bonusValue = 0f;
                }
                break;
            case TableEnum.eInGameMode.Occupation:
                {
                    bonusValue = 0f;
                }
                break;
            default:
                break;
        }

        // GOLD_VALUE is returned as stored, while the percent types are scaled, so 20 becomes 0.2;
        // any other type returns 0.
        switch (eType)
        {
            case eBonusType.GOLD_VALUE: compareValue = bonusValue; break;
            case eBonusType.GOLD_PERCENT: compareValue = bonusValue * DIVIDE_HUNDRED_VALUE; break;
            case eBonusType.EXP_PERCENT: compareValue = bonusValue * DIVIDE_HUNDRED_VALUE; break;
        }

        return compareValue;
    }
    #endregion
}
