/*
 * Shows the end-of-stage result screen: clear time, star rank, gold, experience and reward items,
 * plus which follow-up buttons are offered. A caller stores the server figures with
 * SetStageResultInformation, which fills labels, sets tween ranges and starts
 * ProcessResultAnimation; reward items come separately through SetStageResultRewardItem, and their
 * slots are built on a later Update. While computing experience, the code writes the new level and
 * experience onto the selected character's info. If a level-up opens new active skills, it sends
 * one equip request per free slot over the network, waiting for each reply before the next. Button
 * handlers only forward to the OnConfirm, OnStageSelect, OnRetry and OnNextStage delegates that
 * the owner assigns.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common;
using static PelveBex.EvilOfDarkness.Protocol.Game.ToggleSkill;
using static PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using Action = System.Action;
using Skill = PelveBex.EvilOfDarkness.GameDatascript.Skill;
using Stage = PelveBex.EvilOfDarkness.GameDatascript.Stage;



/// <summary>
/// Result popup driven from outside: the owner must call SetStageResultInformation (and optionally
/// SetStageResultRewardItem and SetResultQuest) and assign the four Action callbacks before the
/// player can leave the screen.
/// </summary>
public sealed class EodUIStageClearResult : EodUIBase
{  
    /// <summary>
    /// Tutorial overlay toggled by ActiveTutorialMainPanel; hidden by InitTutorial and shown by
    /// SetTutorialProgress.
    /// </summary>
    public GameObject m_tutorialMainPanel;
    public GameObject m_tutorialSelectObject;
    /// <summary>
    /// Quest-complete banner; its TweenScale is switched off when hidden and replayed when
    /// SetQuestComplete shows it.
    /// </summary>
    public GameObject m_questCompleteObject;
    /// <summary>
    /// Every object in this array is shown or hidden together by ActiveQuestCompleteBlock.
    /// </summary>
    public GameObject[] m_questCompleteBlock;
    /// <summary>
    /// Panel whose depth InitTutorial records and SetTutorialProgress raises to m_tutorialMaxDepth.
    /// </summary>
    public UIPanel m_tutorialGotoTownBtnPanell;
    
    /// <summary>
    /// Parent for the spawned reward-item slots; repositionNow is set after they are added so the
    /// table lays them out again.
    /// </summary>
    public UITable m_UITable;
    /// <summary>
    /// Exactly one of this bar and m_guardiansExpBar is shown, picked by IsGuardianCharacter, and
    /// only when a character info exists.
    /// </summary>
    public UISlider m_ExpBar;
    public UISlider m_guardiansExpBar;
    public GameObject m_BtnEditGameEnd;

    [SerializeField]
    private TweenTimeFromSecond clearTimeTweener;
    [SerializeField]
    private TweenLabelCounter rageModeTweener;
    [SerializeField]
    private GameObject[] rankObject;
    /// <summary>
    /// Live reward-slot components; DeleteItemSlot destroys their GameObjects and empties the list
    /// before new ones are added.
    /// </summary>
    public List<EodUIClearRewardItemSlot> m_EodUIClearRewardItemSlotList;
    [SerializeField]
    private TweenSliderExp expTweener;
    [SerializeField]
    private TweenSliderExp guardiansExpTweener;
    [SerializeField]
    private TweenLabelCounter rewardMoneyTweener;

    public GameObject buttonRoot;
    public GameObject nextButton;
    public GameObject m_BtnRetry;
    public GameObject m_BtnGotoTown;
    public GameObject m_BtnStageSelect;
    /// <summary>
    /// Retry cost icons: SetRetryIcon shows the key icon in every mode except TranscendentStage,
    /// where the rift-stone icon shows instead.
    /// </summary>
    public GameObject m_RetryKeyIcon;
    public GameObject m_RetryRiftStoneIcon;

    [SerializeField]
    private UILabel levelLabel;
    public UILabel m_LabelNowExp;
    public UILabel m_LabelNextExp;
    
    public UILabel labelNowStage;
    public UILabel labelTitle;
    public UILabel labelClearTimeDesc;
    public UILabel labelGoldDesc;
    public UILabel labelGoTownDesc;
    public UILabel labelReplayDesc;
    public UILabel labelGotoNextStageDesc;
    public UILabel m_LabelBonusGold;
    public UILabel m_LabelAcquireExp;
    public UILabel m_LabelBonusExp;
    public UILabel m_labelResultRewardFail;

    /// <summary>
    /// Play time in whole seconds, clamped to m_fLimitedTime after the clear-time tween target is
    /// set.
    /// </summary>
    public float m_fPlayTime;
    public float m_fLimitedTime;
    /// <summary>
    /// Used only by SetPlayTimeGrade: one third of the limit time, the width of each star band.
    /// </summary>
    public float m_fRateTime;
    /// <summary>
    /// Star count from the server, stored on the character's stage record and used to pick how many
    /// rank objects are shown.
    /// </summary>
    public int m_starGrade;
    public int m_resultType;
    /// <summary>
    /// Total experience and gold from the server; subtracting the table values from GetStageExp and
    /// GetStageGold gives the bonus labels.
    /// </summary>
    public int m_stageExp;
    public int m_stageGold;
    public int m_nextLevel;
    /// <summary>
    /// Tutorial depths: the base is the panel depth captured in InitTutorial, the max is the depth
    /// SetTutorialProgress applies.
    /// </summary>
    public int m_nRemainedExp;

    public int m_tutorialBaseDepth;
    public int m_tutorialMaxDepth;

    /// <summary>
    /// Stored by SetResult and SetHasNextStage respectively.
    /// </summary>
    private StageGameResult resultData;
    private bool hasNextStage;
    /// <summary>
    /// Set by DelectRewardItemList after old slots are destroyed; Update clears it and builds the
    /// new slots in its next pass.
    /// </summary>
    private bool m_checkDeleteRewardItem = false;
    /// <summary>
    /// Raised by either level-up tween callback; ProcessResultAnimation reads it after the stars
    /// finish to log analytics and show the level-up effect.
    /// </summary>
    private bool isLevelup = false;
    /// <summary>
    /// While true, OnClickNextStage ignores taps; SetResultQuest sets it and
    /// SetStageResultInformation clears it.
    /// </summary>
    private bool m_checkQuestComplete = false;   

    /// <summary>
    /// Stars to reveal, filled by SetStageClearGrade or SetPlayTimeGrade; Add appends to whatever
    /// the list already holds.
    /// </summary>
    private List<GameObject> m_RankObjectList = new List<GameObject>();
    public List<ItemInfo> m_RewardItemList = new List<ItemInfo>();
    public List<CRewardItemData> m_RewardItemDataList = new List<CRewardItemData>();

    /// <summary>
    /// Callbacks set by the owner; each OnClick handler invokes its own one if it is non-null.
    /// OnRetry is also handed to the continuous-battle manager.
    /// </summary>
    public Action OnConfirm;
    public Action OnStageSelect;
    public Action OnRetry;
    public Action OnNextStage;

    /// <summary>
    /// Shared between the SendManySkills coroutine and the ToggleSkill callbacks: the coroutine
    /// sets slot, lane and skill before each send, OnTransferSelectSkill copies them into the
    /// request, and OnCompleteSelectSkill clears isConnectSkill so the coroutine can move on.
    /// </summary>
    private int slotIndex;
    private int slotLane;
    private Skill newSkill;
    private bool isConnectSkill;
    /// <summary>
    /// Handlers kept from the last GetEventHandlerTest call so their OnTransfer and OnComplete
    /// hooks stay assigned while a request is in flight.
    /// </summary>
    private SaveCombatPowerEvent saveCombatPowerEvent;
    private ToggleSkillEvent toggleSkillEvent;

    public void ActiveTutorialMainPanel(bool bCheck)
    {
        NGUITools.SetActive(m_tutorialMainPanel, bCheck);
    }

    public void ActiveTutorialSelectObject(bool bCheck)
    {
        NGUITools.SetActive(m_tutorialSelectObject, bCheck);
    }

    /// <summary>
    /// Shows or hides every object in m_questCompleteBlock at once.
    /// </summary>
    public void ActiveQuestCompleteBlock(bool bCheck)
    {
        foreach (var objBlock in m_questCompleteBlock)
        {
            NGUITools.SetActive(objBlock, bCheck);
        }
    }

    /// <summary>
    /// Hides the quest-complete banner and stops its scale tween, so a reused screen does not show
    /// the banner left over from a previous result.
    /// </summary>
    public void ActiveQuestComplete()
    {
        m_questCompleteObject.gameObject.GetComponent<TweenScale>().enabled = false;
        NGUITools.SetActive(m_questCompleteObject, false);
    }

    /// <summary>
    /// Enables the scale tween, starts it forward, rewinds it to the start, then activates the
    /// banner so the tween plays from its first frame.
    /// </summary>
    public void SetQuestComplete()
    {
        m_questCompleteObject.gameObject.GetComponent<TweenScale>().enabled = true;
        m_questCompleteObject.gameObject.GetComponent<TweenScale>().PlayForward();
        m_questCompleteObject.gameObject.GetComponent<TweenScale>().ResetToBeginning();
        NGUITools.SetActive(m_questCompleteObject, true);
    }

    /// <summary>
    /// Blocks the next-stage button and, after one second, shows the banner through Invoke; the
    /// string must match the SetQuestComplete method name or nothing is shown.
    /// </summary>
    public void SetResultQuest()
    {
        m_checkQuestComplete = true;

        ActiveQuestCompleteBlock(true);
        Invoke("SetQuestComplete", 1.0f);
    }

    public void SetResult(StageGameResult data)
    {
        resultData = data;
    }

    public void SetHasNextStage(bool flag)
    {
        hasNextStage = flag;
    }

    void Start()
    {

    }

    /// <summary>
    /// Runs deferred slot creation once per request, and keeps ending the in-game tutorial on every
    /// frame while the current tutorial's group type is eInGameEndState.
    /// </summary>
    void Update()
    {
        // Slot creation is split from DelectRewardItemList so it happens in an Update pass after
        // the old slot objects were handed to Destroy.
        if (m_checkDeleteRewardItem == true)
        {
            m_checkDeleteRewardItem = false;
            CreateStageClearRewardItemSlot();
        }
        if (EodTutorialManager.Get.m_nowProgressTutorialData != null)
        {
            if (EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eInGameEndState)
            {
                EodTutorialManager.Get.EndInGameTutorial();
            }
        }
    }

    /// <summary>
    /// Destroys the GameObject of every tracked reward slot, then empties the list so no destroyed
    /// component is used again.
    /// </summary>
    void DeleteItemSlot()
    {
        foreach (var slotInfo in m_EodUIClearRewardItemSlotList)
        {
            Destroy(slotInfo.gameObject);
        }
        m_EodUIClearRewardItemSlotList.Clear();
    }

   

    /// <summary>
    /// Blanks every label first so a label whose text-table lookup is skipped does not keep text
    /// from a previous result, then fills the fixed captions from the text table in the current
    /// language.
    /// </summary>
    public void InitText()
    {
        labelTitle.text = string.Empty;
        labelClearTimeDesc.text = string.Empty;
        labelGoldDesc.text = string.Empty;
        levelLabel.text = string.Empty;
        labelGoTownDesc.text = string.Empty;
        labelReplayDesc.text = string.Empty;
        labelGotoNextStageDesc.text = string.Empty;
        m_LabelBonusGold.text = string.Empty;
        m_LabelBonusExp.text = string.Empty;
        m_LabelAcquireExp.text = string.Empty;
        m_labelResultRewardFail.text = string.Empty;

        labelTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6030);
        labelClearTimeDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6031);
        labelGoldDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21009);
        labelGoTownDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6033);
        labelReplayDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6034);
        labelGotoNextStageDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6035);


    }

    /// <summary>
    /// Records the go-to-town panel's starting depth, sets the depth SetTutorialProgress will use,
    /// and hides both tutorial objects.
    /// </summary>
    public void InitTutorial()
    {
        // 튜토리얼용 초기 뎁스를 저장
        m_tutorialBaseDepth = m_tutorialGotoTownBtnPanell.depth;

        // 최대 값을 정해온다.
        m_tutorialMaxDepth = 530;

        // 패널 숨기기
        ActiveTutorialMainPanel(false);
        ActiveTutorialSelectObject(false);
    }

    /// <summary>
    /// Moves the go-to-town panel up to m_tutorialMaxDepth; in NGUI a higher panel depth draws over
    /// lower ones, so the button sits above the rest of the popup while the tutorial overlay shows.
    /// </summary>
    public void SetTutorialProgress()
    {
        m_tutorialGotoTownBtnPanell.depth = m_tutorialMaxDepth;
        ActiveTutorialMainPanel(true);
        ActiveTutorialSelectObject(true);

    }

    /// <summary>
    /// Entry point. Order matters: labels and overlays are reset first, the server figures are
    /// stored in fields next, because SetResultRewardFail, the experience setup and the gold setup
    /// read them, and the coroutine starts last, after every tween has its from and to values.
    /// </summary>
    public void SetStageResultInformation(int result, int starGrade, int stageExp, int gameMoney, int nextLevel)
    {
        InitText();
        InitTutorial();
        m_checkQuestComplete = false;
        ActiveQuestCompleteBlock(false);

        // Both bars are hidden, then one is shown again only when the selected character's info
        // exists.
        NGUITools.SetActive(m_ExpBar.gameObject, false);
        NGUITools.SetActive(m_guardiansExpBar.gameObject, false);

        ActiveQuestComplete();


        CharacterInfo characterInfo;
        characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (characterInfo != null)
        {
            if (EodDataManager.Get.IsGuardianCharacter)
            {
                NGUITools.SetActive(m_guardiansExpBar.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(m_ExpBar.gameObject, true);
            }
        }



        if (UnityEngine.Application.isEditor)
        {
            NGUITools.SetActive(m_BtnEditGameEnd, false);
        }
        else
        {
            NGUITools.SetActive(m_BtnEditGameEnd, false);
        }


        m_starGrade = starGrade;
        m_resultType = result;
        m_stageExp = stageExp;
        m_stageGold = gameMoney;
        m_nextLevel = nextLevel;

        // Runs regardless of character info; these steps read only the mode, the stage tables, the
        // play scene and the stored fields.
        SetRetryIcon();
        SetResultRewardFail();
        SetStageButtonState();
        SetNowStage();
        SetStageClearTime();
        SetStageClearGrade();

        // A guardian character runs only the guardian bar; otherwise the normal bar runs, and it
        // may switch to the guardian bar itself on reaching level 50.
        if (EodDataManager.Get.IsGuardianCharacter)
        {
            SetCharacterGuardiansLevelandExperience();
            SetGuardiansLevelUpTween();
        }
        else
        {
            SetCharacterLevelandExperience();
            SetLevelUpTween();
        }

        // Stage progress, star grade, gold tween and last-played registry save all need the
        // character info, so they are skipped when it is null.
        if (characterInfo != null)
        {
            SetStageClear(characterInfo);
            SetStageStarGrade(characterInfo);
            SetStageClearRewardGold(characterInfo);
            SetLastClearStage();
        }

        StartCoroutine(ProcessResultAnimation());
    }

    /// <summary>
    /// Shows the reward-failure text only when the result code is 2 and the mode is
    /// TranscendentStage; every other case leaves the label empty.
    /// </summary>
    public void SetResultRewardFail()
    {
        m_labelResultRewardFail.text = string.Empty;

        //보상수령 실패
        if(m_resultType == 2 && EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.TranscendentStage)
        {
            m_labelResultRewardFail.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(376);
        }
    }

    void SetRetryIcon()
    {
        m_RetryKeyIcon.gameObject.SetActive(EodSceneManager.Get.m_eInGameMode != TableEnum.eInGameMode.TranscendentStage);
        m_RetryRiftStoneIcon.gameObject.SetActive(EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.TranscendentStage);
    }

    /// <summary>
    /// Rewinds and enables the normal experience tween and installs its levelUp callback, which
    /// refreshes the level and next-experience labels for the level value it receives.
    /// </summary>
    public void SetLevelUpTween()
    {
        expTweener.ResetToBeginning();
        expTweener.enabled = true;
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();

        expTweener.levelUp = (level) =>
        {
            m_LabelNextExp.text = GetNextExpToLevel((int)level).ToString();
            levelLabel.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6032), Mathf.FloorToInt(level));
            // At level 50 the normal bar is hidden, the guardian bar is shown and its level,
            // experience and tween are set up, so the animation continues on the guardian track.
            if (Mathf.FloorToInt(level) == 50)
            {
                expTweener.gameObject.SetActive(false);
                guardiansExpTweener.gameObject.SetActive(true);
                SetCharacterGuardiansLevelandExperience();
                SetGuardiansLevelUpTween();
            }
            isLevelup = true;
        };
    }

    /// <summary>
    /// Same as SetLevelUpTween for the guardian bar, reading required experience from the guardian
    /// level table; it has no level-50 switch.
    /// </summary>
    public void SetGuardiansLevelUpTween()
    {
        guardiansExpTweener.ResetToBeginning();
        guardiansExpTweener.enabled = true;
        guardiansExpTweener.levelUp = (level) =>
        {
            m_LabelNextExp.text = GetGuardiansNextExpToLevel((int)level).ToString();
            levelLabel.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21169), Mathf.FloorToInt(level));
            isLevelup = true;
        };

    }

    /// <summary>
    /// 클래스 레벨 및 경험치 바 애니메이션 작업. 
    /// 참고로 from ~ to는 레벨과 레벨 + (0.0이상 1.0이하) 구현. 
    /// UISlider.value는 0.0이상 1.0이하.
    /// </summary>
    void SetCharacterLevelandExperience()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();

        levelLabel.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6032), characterInfo.Level);
        m_LabelNextExp.text = GetNextExpToLevel((int)characterInfo.Level).ToString();

        // Snapshots of the starting level and experience are taken before the loop changes
        // characterInfo; the from value and CheckSkillOpen need the old figures.
        long nLeftGetExp = (long)characterInfo.Experience + m_stageExp;
        int nBeforLevel = (int)characterInfo.Level;
        long nBeforeExp = (long)characterInfo.Experience;

        // Each pass spends one level's requirement; the loop ends when the rest is below the
        // requirement or the table has no row for the current level.
        while (true)
        {
            PlayerLevelExperience levelExpData = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData((int)characterInfo.Level);
            if (levelExpData != null)
            {
                if (nLeftGetExp >= levelExpData.needExperienceToNextLevel)
                {
                    characterInfo.Level++;
                    nLeftGetExp -= levelExpData.needExperienceToNextLevel;
                }
                else
                {
                    // Leftover experience is kept unless the level reached is 50, where it is
                    // stored as 0.
                    characterInfo.Experience = (int)characterInfo.Level != 50 ? (ObscuredLong)nLeftGetExp : 0;
                    break;
                }
            }
            else
            {
                break;
            }
        }

        PlayerLevelExperience beforePlayerLevelExp = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData(nBeforLevel);
        if (beforePlayerLevelExp != null)
        {
            // from is the old level plus the filled fraction, e.g. 5 + 80/100 = 5.8; it stays
            // unchanged if the table has no row for the old level.
            expTweener.from = nBeforLevel + (float)nBeforeExp / beforePlayerLevelExp.needExperienceToNextLevel;
        }

        PlayerLevelExperience lastPlayerLevelExp = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData((int)characterInfo.Level);
        if (lastPlayerLevelExp != null)
        {
            expTweener.to = (float)characterInfo.Level + ((float)(long)characterInfo.Experience / lastPlayerLevelExp.needExperienceToNextLevel);
        }

        // 남은 경험치가 0보다 크고 만렙일 경우 각성 상태라고 본다.
        if ((int)characterInfo.Level == 50 && nLeftGetExp > 0)
        {
            characterInfo.GuardianLevel = (ObscuredInt)((int)characterInfo.GuardianLevel > 0 ? (int)characterInfo.GuardianLevel : 1);// 최초 기본 레벨 1
            long guardianExp = (long)characterInfo.GuardianExperience;
        }

        if (lastPlayerLevelExp != null)
        {
            m_LabelNowExp.text = characterInfo.Experience.ToString();
            m_LabelNextExp.text = lastPlayerLevelExp.needExperienceToNextLevel.ToString();
            // Bonus is the server total minus the table value, e.g. 120 from the server and 100 in
            // the table shows "(bonus +20)"; a difference of 0 leaves the label empty.
            int etcPlusExp = m_stageExp - GetStageExp();
            m_LabelAcquireExp.text = GetStageExp().ToString();
            m_LabelBonusExp.text = etcPlusExp == 0 ? string.Empty : string.Format("(bonus +{0})", etcPlusExp);
        }

        // Passes the level from before this stage so only skills whose open level was crossed in
        // this result are considered.
        CheckSkillOpen(nBeforLevel);
    }

	/// <summary>
	/// 보호자 레벨 및 경험치 바 애니메이션 작업. 
	/// 참고로 from ~ to는 레벨과 레벨 + (0.0이상 1.0이하) 구현. 
	/// UISlider.value는 0.0이상 1.0이하.
	/// </summary>
    void SetCharacterGuardiansLevelandExperience()
    {


        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();

        levelLabel.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21169), characterInfo.GuardianLevel);

        long nLeftGetExp = (long)characterInfo.GuardianExperience + m_stageExp;
        int nBeforLevel = (int)characterInfo.GuardianLevel;
        long nBeforeExp = (long)characterInfo.GuardianExperience;


        while (true)
        {

            CharacterGuardianLevel levelExpData = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetData((int)characterInfo.GuardianLevel);

            if (levelExpData != null)
            {
                if (nLeftGetExp >= levelExpData.gNeedNextExp)
                {
                    characterInfo.GuardianLevel++;
                    nLeftGetExp -= levelExpData.gNeedNextExp;
                }
                else
                {
                    // At guardian level 2000 the stored experience is 0 whatever remains in
                    // nLeftGetExp.
                    characterInfo.GuardianExperience = (int)characterInfo.GuardianLevel != 2000 ? (ObscuredLong)nLeftGetExp : 0;
                    break;
                }
            }
            else
            {
                break;
            }
        }

        CharacterGuardianLevel originlLevelExpData = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetData(nBeforLevel);

        if (originlLevelExpData != null)
        {
            guardiansExpTweener.from = nBeforLevel + (float)nBeforeExp / originlLevelExpData.gNeedNextExp;
        }

        CharacterGuardianLevel currentlLevelExpData = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetData((int)characterInfo.GuardianLevel);
        if (currentlLevelExpData != null)
        {
            guardiansExpTweener.to = (float)characterInfo.GuardianLevel + ((float)(long)characterInfo.GuardianExperience / currentlLevelExpData.gNeedNextExp);
        }

        // 경험치 텍스트를 출력.
        if (currentlLevelExpData != null)
        {
            m_LabelNowExp.text = characterInfo.GuardianExperience.ToString();
            m_LabelNextExp.text = currentlLevelExpData.gNeedNextExp.ToString();
            // At level 2000 the acquired label reads "0" and no bonus is shown, since no
            // experience is kept there.
            int etcPlusExp = (int)characterInfo.GuardianLevel == 2000 ? 0 : m_stageExp - GetStageExp();
            m_LabelAcquireExp.text = (int)characterInfo.GuardianLevel == 2000 ? "0" : GetStageExp().ToString();
            m_LabelBonusExp.text = etcPlusExp == 0 ? string.Empty : string.Format("(bonus +{0})", etcPlusExp);
        }
    }

    /// <summary>
    /// Keeps the list reference and rebuilds slots only when it has items; an empty list leaves any
    /// existing slots on screen untouched.
    /// </summary>
    public void SetStageResultRewardItem(List<ItemInfo> rewardItemList)
    {
        m_RewardItemList = rewardItemList;

        if (m_RewardItemList.Count > 0)
        {
            DelectRewardItemList();
        }
    }

    /// <summary>
    /// Clear-time tween counts from 0 to the floored play time in seconds; the play scene must be
    /// an EodSceneGamePlay, since GamePlayTime is read from that cast.
    /// </summary>
    public void SetStageClearTime()
    {
        EodSceneGamePlay currentScene = EodSceneManager.Get.CurrentScene as EodSceneGamePlay;

        clearTimeTweener.from = 0;
        m_fPlayTime = Mathf.FloorToInt(currentScene.GamePlayTime);
        clearTimeTweener.to = (int)m_fPlayTime;

        // The clamp runs after the tween target is set, so only m_fPlayTime is capped at the
        // stage's limit time while the counter still shows the real time.
        m_fLimitedTime = GetLimitTime();
        if (m_fPlayTime > m_fLimitedTime)
        {
            m_fPlayTime = m_fLimitedTime;
        }
    }

    /// <summary>
    /// Queues the first m_starGrade star objects for the reveal in ProcessResultAnimation; a grade
    /// of 0 queues none.
    /// </summary>
    public void SetStageClearGrade()
    {
        for (int i = 0; i < m_starGrade; i++)
        {
            m_RankObjectList.Add(rankObject[i]);
        }
    }

    /// <summary>
    /// Tweens gold from 0 to the table gold for the stage, except in WeeklyDungeon on Thursday,
    /// where it tweens to the full server gold in the m_stageGold field. The local variable shadows
    /// that field, so `this.` is needed to read the server figure.
    /// </summary>
    public void SetStageClearRewardGold(CharacterInfo characterInfo)
    {
        rewardMoneyTweener.from = 0;
        int m_stageGold = GetStageGold();

        if (EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.WeeklyDungeon && EodGameManager.Get.GetDayOfWeek() == System.DayOfWeek.Thursday)
            m_stageGold = this.m_stageGold;



        rewardMoneyTweener.to = m_stageGold;

        // The bonus label is written only when the gold tween finishes, so it appears after the
        // count-up rather than before it.
        rewardMoneyTweener.AddOnFinished(OnFinishedRewardMoneyTween);

    }

    /// <summary>
    /// Bonus gold is the server gold minus the table gold; a difference of 0, or the Thursday
    /// WeeklyDungeon case whose tween already shows the full amount, leaves the label empty.
    /// </summary>
    void OnFinishedRewardMoneyTween()
    {
        int etcPlusGold = m_stageGold - GetStageGold();
        m_LabelBonusGold.text = etcPlusGold == 0 ? string.Empty : string.Format("(bonus +{0})", etcPlusGold);

        if (EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.WeeklyDungeon && EodGameManager.Get.GetDayOfWeek() == System.DayOfWeek.Thursday)
        {
            m_LabelBonusGold.text = string.Empty;
        }


    }

    /// <summary>
    /// Only normal and elite stages record a last-played stage; other modes save nothing.
    /// </summary>
    public void SetLastClearStage()
    {
        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case TableEnum.eInGameMode.NomalStage:
                SaveLastPlayNormalStage();
                break;
            case TableEnum.eInGameMode.EliteStage:
                SaveLastPlayEliteStage();
                break;
        }
    }

    /// <summary>
    /// Derives the star count from play time instead of the server grade: the limit is split into
    /// three bands. Example: limit 180 gives a rate of 60; a play time of 70 gives 1.16, floored to
    /// 1, so 3 - 1 = 2 stars. A play time clamped to the limit gives 3 - 3 = 0 stars.
    /// </summary>
    void SetPlayTimeGrade()
    {
        EodSceneGamePlay currentScene = EodSceneManager.Get.CurrentScene as EodSceneGamePlay;

        clearTimeTweener.from = 0;
        m_fPlayTime = Mathf.FloorToInt(currentScene.GamePlayTime);
        clearTimeTweener.to = (int)m_fPlayTime;


        float tmpTime = 0;
        m_fLimitedTime = GetLimitTime();
        if (m_fPlayTime > m_fLimitedTime)
        {
            m_fPlayTime = m_fLimitedTime;
        }

        m_fRateTime = m_fLimitedTime / 3;


        tmpTime = m_fPlayTime / m_fRateTime;

        m_starGrade = 3 - Mathf.FloorToInt(tmpTime);


        for (int i = 0; i < m_starGrade; i++)
        {
            m_RankObjectList.Add(rankObject[i]);
        }
    }

    /// <summary>
    /// Destroys the current slots at once and leaves creation of the new ones to Update through the
    /// flag.
    /// </summary>
    void DelectRewardItemList()
    {
        DeleteItemSlot();

        m_checkDeleteRewardItem = true;
    }

    /// <summary>
    /// Spawns one slot per reward item under m_UITable, using the "ClearRewardItem" sub-UI as the
    /// template for each child, and stops without changes if that template cannot be created.
    /// </summary>
    void CreateStageClearRewardItemSlot()
    {
        GameObject clearRewardItemSlot = EodUIManager.Get.CreateSubUI("ClearRewardItem");

        if (clearRewardItemSlot == null)
        {
            return;
        }

        // With a bonus ticket active, one item is flagged as the bonus. Its index is the count of
        // artifact, sub-mission and event items minus one, applied to the full list: three items
        // with two of those types flags index 1, and none of those types flags index 0.
        bool bBonusReward = EodDataManager.Get.CheckIncreaseTicket(EodSceneManager.Get.m_eInGameMode, eBonusType.Item);

        List<ItemInfo> tmpItemInfoList = m_RewardItemList.FindAll(target =>
        {
            return ((target.eTargetInvenType == TableEnum.eTargetInventoryType.ArtifactInventory) ||
                    (target.eTargetInvenType == TableEnum.eTargetInventoryType.SubMissionInventory) ||
                    (target.eTargetInvenType == TableEnum.eTargetInventoryType.EventInventory));
        });
        int number = 0;
        if (tmpItemInfoList != null && tmpItemInfoList.Count > 0)
            number = tmpItemInfoList.Count - 1;



        for (int i = 0; i < m_RewardItemList.Count; i++)
        {
            if (bBonusReward && number == i)
            {
                m_RewardItemList[i].BonusCheck = true;
            }
            GameObject tmpRewardItemSlot = NGUITools.AddChild(m_UITable.gameObject, clearRewardItemSlot);
            EodUIClearRewardItemSlot newSlotRewardItem = tmpRewardItemSlot.GetComponent<EodUIClearRewardItemSlot>();
            newSlotRewardItem.SetClearRewardItem(i, m_RewardItemList[i]);

            // NGUITools.AddChild parents the copy, and the local transform is then reset so each
            // slot starts at the table origin before the table repositions it.
            newSlotRewardItem.transform.localPosition = Vector3.zero;
            newSlotRewardItem.transform.localRotation = Quaternion.identity;
            newSlotRewardItem.transform.localScale = Vector3.one;

            m_EodUIClearRewardItemSlotList.Add(newSlotRewardItem);
        }

        // 끝나고 다시 그리드 위치 조정
        m_UITable.repositionNow = true;
    }

    /// <summary>
    /// Chooses next-stage and retry visibility by mode: normal and elite hide next on their final
    /// stage; weekly and rift allow only retry; challenge, defence, transcendent and guardian
    /// defence allow retry only in single normal network mode; guardian raid allows neither; other
    /// modes show both.
    /// </summary>
    void SetStageButtonState()
    {
        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case TableEnum.eInGameMode.NomalStage:
            case TableEnum.eInGameMode.EliteStage:
                {
                    if (CheckFinalStage())
                    {
                        NGUITools.SetActive(nextButton, false);
                    }
                    else
                    {
                        NGUITools.SetActive(nextButton, true);
                    }
                    NGUITools.SetActive(m_BtnRetry, true);
                }
                break;
            case TableEnum.eInGameMode.WeeklyDungeon:
            case TableEnum.eInGameMode.RiftStage:
                {
                    NGUITools.SetActive(nextButton, false);
                    NGUITools.SetActive(m_BtnRetry, true);
                }
                break;

            case TableEnum.eInGameMode.ChallengeWeekStage:
            case TableEnum.eInGameMode.DefenceStage:
            case TableEnum.eInGameMode.TranscendentStage:
            case TableEnum.eInGameMode.GuardianDefence:
                {
                    NGUITools.SetActive(nextButton, false);
                    NGUITools.SetActive(m_BtnRetry, false);    // 리트라이 비활성

                    if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eSingle_Normal)
                    {
                        NGUITools.SetActive(m_BtnRetry, true);
                    }
                }
                break;
            case TableEnum.eInGameMode.GuardianRaid:
                {
                    NGUITools.SetActive(nextButton, false);
                    NGUITools.SetActive(m_BtnRetry, false);
                }
                break;
            default:
                {
                    NGUITools.SetActive(nextButton, true);
                    NGUITools.SetActive(m_BtnRetry, true);
                }
                break;
        }
    }

    /// <summary>
    /// Writes the stage caption for each mode; guardian raid and modes not listed leave it empty.
    /// The table rows are used without null checks, so the selected stage code must exist in the
    /// mode's table.
    /// </summary>
    void SetNowStage()
    {
        labelNowStage.text = string.Empty;
        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case TableEnum.eInGameMode.NomalStage:
                {
                    Stage stage = EodGameDatascriptManager.Get.StageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    labelNowStage.text = string.Format("{0} {1}-{2}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6026), stage.actNumber, stage.stageNumberInAct);
                }
                break;
            case TableEnum.eInGameMode.EliteStage:
                {
                    EliteStage stage = EodGameDatascriptManager.Get.EliteStageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    labelNowStage.text = string.Format("{0} {1}-{2}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6026), stage.actNumber, stage.stageNumberInAct);
                }
                break;
            case TableEnum.eInGameMode.RiftStage:
                {
                    // Rift caption reads the table row for the wave count minus one, while the
                    // shown wave number is GetAddWave plus one, e.g. 0 shows "Wave 1".
                    int beforeWaveLevel = EodSceneManager.Get.CurrentScene.GetStage().WaveCount - 1;
                    RiftStage riftStage = EodGameDatascriptManager.Get.RiftStageTable.GetDataByWaveLevel(beforeWaveLevel);

                    string riftStageName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(riftStage.nameTextKey);
                    labelNowStage.text = string.Format("{0} - Wave {1}", riftStageName, EodSceneManager.Get.CurrentScene.GetAddWave() + 1);
                }
                
				break;
            
                case TableEnum.eInGameMode.WeeklyDungeon:
                {
                    WeeklyStage stage = EodGameDatascriptManager.Get.WeeklyStageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    labelNowStage.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6026), stage.stageNumberInAct);
                }
                break;

            case TableEnum.eInGameMode.TranscendentStage:
                {
                    TranscendentStage stage = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(EodDataManager.Get.CurrentSelectedStageCode);
                    labelNowStage.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6027), stage.stageNumberInAct);
                }
                break;
			case TableEnum.eInGameMode.GuardianRaid:
			{
					break;
			}
        }
    }

    /// <summary>
    /// Returns the experience the table needs to leave a level, or 0 when the level has no row.
    /// </summary>
    public long GetNextExpToLevel(int level)
    {
        long nextExp = 0;
        PlayerLevelExperience levelExp = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData(level);
        if (levelExp != null)
        {
            nextExp = levelExp.needExperienceToNextLevel;
        }
        return nextExp;
    }

	/// <summary>
	/// Guardian version of GetNextExpToLevel; a missing row gives 0.
	/// </summary>
	public long GetGuardiansNextExpToLevel(int level)
	{
		long nextExp = 0;
		CharacterGuardianLevel levelExp = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetData(level);
		if (levelExp != null)
		{
			nextExp = levelExp.gNeedNextExp;
		}
		return nextExp;
	}

    /// <summary>
    /// Unlocks the stage after the cleared one. The flat index assumes ten stages per act: act 2
    /// stage 3 gives (2 - 1) * 10 + 3 = 13, so index 14 is opened. Other modes change nothing.
    /// </summary>
    void SetStageClear(CharacterInfo characterInfo)
    {
        int actNumber = 0;
        int stageNumberInAct = 0;
        int stageNumber = 0;
        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case TableEnum.eInGameMode.NomalStage:
                {
                    Stage stage = EodGameDatascriptManager.Get.StageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    actNumber = stage.actNumber;
                    stageNumberInAct = stage.stageNumberInAct;
                    stageNumber = ((actNumber - 1) * 10) + stageNumberInAct;
                    if (characterInfo != null)
                    {
                        characterInfo.SetNormalStageOpenState(stageNumber + 1);
                    }
                }
                break;
            case TableEnum.eInGameMode.EliteStage:
                {
                    EliteStage stage = EodGameDatascriptManager.Get.EliteStageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    actNumber = stage.actNumber;
                    stageNumberInAct = stage.stageNumberInAct;
                    stageNumber = ((actNumber - 1) * 10) + stageNumberInAct;
                    if ( characterInfo != null)
                    {
                        characterInfo.SetEliteStageOpenState(stageNumber + 1);
                    }
                }
                break;
            
        }
    }

    /// <summary>
    /// Stores the star grade under the same flat index as SetStageClear, sets the last-played act
    /// and stage, and updates the farthest-played record for normal or elite mode.
    /// </summary>
    void SetStageStarGrade(CharacterInfo characterInfo)
    {
        int actNumber = 0;
        int stageNumberInAct = 0;
        int stageNumber = 0;
        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case TableEnum.eInGameMode.NomalStage:
                {
                    Stage stage = EodGameDatascriptManager.Get.StageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    actNumber = stage.actNumber;
                    stageNumberInAct = stage.stageNumberInAct;
                    stageNumber = ((actNumber - 1) * 10) + stageNumberInAct;
                    if (characterInfo != null)
                    {
                        characterInfo.SetNormalStageClearGradeState(stageNumber, m_starGrade);
                        characterInfo.StageNormalInfoData.lastPlayedActNormal = actNumber;
                        characterInfo.StageNormalInfoData.lastPlayedStageNumberInActNormal = stageNumberInAct;
                        // Within the farthest act, the farthest stage only moves forward; a replay
                        // of an earlier act leaves the record as it is.
                        if (characterInfo.StageNormalInfoData.farPlayedActNormal >= actNumber)
                        {
                            if (characterInfo.StageNormalInfoData.farPlayedActNormal >= actNumber &&
                                characterInfo.StageNormalInfoData.farPlayedStageNumberInActNormal < stageNumberInAct &&
                                characterInfo.StageNormalInfoData.farPlayedActNormal == actNumber)
                            {
                                characterInfo.StageNormalInfoData.farPlayedStageNumberInActNormal = stageNumberInAct;
                            }
                        }
                        else
                        {
                            characterInfo.StageNormalInfoData.farPlayedActNormal = actNumber;
                            if (characterInfo.StageNormalInfoData.farPlayedStageNumberInActNormal == 10)
                            {
                                characterInfo.StageNormalInfoData.farPlayedStageNumberInActNormal = 1;
                            }
                        }
                    }
                }
                break;
            case TableEnum.eInGameMode.EliteStage:
                {
                    EliteStage stage = EodGameDatascriptManager.Get.EliteStageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    actNumber = stage.actNumber;
                    stageNumberInAct = stage.stageNumberInAct;
                    stageNumber = ((actNumber - 1) * 10) + stageNumberInAct;

                    if ( characterInfo != null)
                    {
                        characterInfo.SetEliteStageClearGradeState(stageNumber, m_starGrade);
                        characterInfo.StageEliteInfoData.lastPlayedActElite = actNumber;
                        characterInfo.StageEliteInfoData.lastPlayedStageNumberInActElite = stageNumberInAct;
                        if (characterInfo.StageEliteInfoData.farPlayedActElite >= actNumber)
                        {
                            if (characterInfo.StageEliteInfoData.farPlayedActElite >= actNumber &&
                                characterInfo.StageEliteInfoData.farPlayedStageNumberInActElite < stageNumberInAct &&
                                characterInfo.StageEliteInfoData.farPlayedActElite == actNumber)
                            {
                                characterInfo.StageEliteInfoData.farPlayedStageNumberInActElite = stageNumberInAct;
                            }
                        }
                        else
                        {
                            characterInfo.StageEliteInfoData.farPlayedActElite = actNumber;
                            if (characterInfo.StageEliteInfoData.farPlayedStageNumberInActElite == 10)
                            {
                                characterInfo.StageEliteInfoData.farPlayedStageNumberInActElite = 1;
                            }
                        }
                    }
                }
                break;
            
        }
    }

    /// <summary>
    /// A stage counts as final only when its row exists and nextStageCode is 0; other modes and
    /// missing rows return false, which keeps the next button visible for normal and elite.
    /// </summary>
    bool CheckFinalStage()
    {
        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case TableEnum.eInGameMode.NomalStage:
                {
                    Stage stage = EodGameDatascriptManager.Get.StageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    if (stage != null && stage.nextStageCode == 0)
                    {
                        return true;
                    }

                }
                break;
            case TableEnum.eInGameMode.EliteStage:
                {
                    EliteStage stage = EodGameDatascriptManager.Get.EliteStageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    if (stage != null && stage.nextStageCode == 0)
                    {
                        return true;
                    }
                }
                break;
            
        }

        return false;
    }

    /// <summary>
    /// Looks up the time limit in seconds from the current mode's table; modes not listed return 0.
    /// </summary>
    int GetLimitTime()
    {
        int limitTime = 0;
        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case TableEnum.eInGameMode.NomalStage:
                {
                    Stage stage = EodGameDatascriptManager.Get.StageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    limitTime = (int)stage.limitTimeSecond;
                }
                break;
            case TableEnum.eInGameMode.EliteStage:
                {
                    EliteStage stage = EodGameDatascriptManager.Get.EliteStageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    limitTime = (int)stage.limitTimeSecond;
                }
                break;
            case TableEnum.eInGameMode.RiftStage:
                {
                    RiftStage stage = EodGameDatascriptManager.Get.RiftStageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    limitTime = (int)stage.limitTimeSecond;
                }
                break;
            case TableEnum.eInGameMode.WeeklyDungeon:
                {
                    WeeklyStage stage = EodGameDatascriptManager.Get.WeeklyStageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    limitTime = (int)stage.limitTimeSecond;
                }
                break;
            case TableEnum.eInGameMode.TranscendentStage:
                {
                    TranscendentStage stage = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(EodDataManager.Get.CurrentSelectedStageCode);
                    limitTime = (int)stage.limitTimeSecond;
                }
                break;
            case TableEnum.eInGameMode.GuardianRaid:
                {
                    GuardianRaid stage = EodGameDatascriptManager.Get.GuardianRaidTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    limitTime = (int)stage.limitTimeSecond;
                }
                break;



            
        }
        return limitTime;
    }

	/// <summary>
	/// Stage 데이터 대입시 기획된 대입값 분기점 찾아서 대입해 주기.
	/// 하드 코딩 방식.
	/// </summary>
    int GetStageExp()
    {
        int exp = 0;
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
        if(characterInfo == null)
        {
            return 0;
        }

        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case TableEnum.eInGameMode.NomalStage:
                {

                    Stage stage = EodGameDatascriptManager.Get.StageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    if (stage != null)
                    {
						exp = EodDataManager.Get.IsGuardianCharacter ? stage.guardianExp : stage.stageExp;
                    }
                }
                break;
            case TableEnum.eInGameMode.EliteStage:
                {
                    EliteStage stage = EodGameDatascriptManager.Get.EliteStageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    if (stage != null)
                    {
						exp = EodDataManager.Get.IsGuardianCharacter ? stage.guardianExp : stage.stageExp;
                    }
                }
                break;
            case TableEnum.eInGameMode.RiftStage:
                {
                    RiftStage stage = EodGameDatascriptManager.Get.RiftStageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    if (stage != null)
                    {
						exp = EodDataManager.Get.IsGuardianCharacter ? stage.guardianExp : stage.stageExp;
                    }
                }
                break;
       

            case TableEnum.eInGameMode.WeeklyDungeon:
                {
                    WeeklyStage stage = EodGameDatascriptManager.Get.WeeklyStageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    if (stage != null)
                    {
						exp = EodDataManager.Get.IsGuardianCharacter ? stage.guardianExp : stage.stageExp;
                    }
                }
                break;
            case TableEnum.eInGameMode.TranscendentStage:
                {
                    TranscendentStage stage = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(EodDataManager.Get.CurrentSelectedStageCode);
                    if (stage != null)
                    {
						exp = EodDataManager.Get.IsGuardianCharacter ? stage.guardianExp : stage.stageExp;
                    }
                }
                break;
            case TableEnum.eInGameMode.GuardianRaid:
                {
                    GuardianRaid stage = EodGameDatascriptManager.Get.GuardianRaidTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    if (stage != null)
                    {
                        exp = EodDataManager.Get.IsGuardianCharacter ? stage.guardianExp : stage.stageExp;
                    }
                }
                break;
            default: 
                break;
        }
        return exp;
    }

    /// <summary>
    /// Table gold for the current stage, 0 for a missing row or unlisted mode; the server total
    /// minus this value is the gold bonus.
    /// </summary>
    int GetStageGold()
    {
        int gold = 0;
        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case TableEnum.eInGameMode.NomalStage:
                {
                    Stage stage = EodGameDatascriptManager.Get.StageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    if (stage != null)
                    {
                        gold = stage.stageGold;
                    }
                }
                break;
            case TableEnum.eInGameMode.EliteStage:
                {
                    EliteStage stage = EodGameDatascriptManager.Get.EliteStageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    if (stage != null)
                    {
                        gold = stage.stageGold;
                    }
                }
                break;
            case TableEnum.eInGameMode.RiftStage:
                {
                    RiftStage stage = EodGameDatascriptManager.Get.RiftStageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    if (stage != null)
                    {
                        gold = stage.stageGold;
                    }
                }
                break;
         

            case TableEnum.eInGameMode.WeeklyDungeon:
                {
                    WeeklyStage stage = EodGameDatascriptManager.Get.WeeklyStageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    if (stage != null)
                    {
                        gold = stage.stageGold;
                    }
                }
                break;
            case TableEnum.eInGameMode.TranscendentStage:
                {
                    TranscendentStage stage = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(EodDataManager.Get.CurrentSelectedStageCode);
                    if (stage != null)
                    {
                        gold = stage.stageGold;
                    }
                }
                break;
            case TableEnum.eInGameMode.GuardianRaid:
                {
                    GuardianRaid stage = EodGameDatascriptManager.Get.GuardianRaidTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
                    if (stage != null)
                    {
                        gold = stage.stageGold;
                    }
                }
                break;

            default: 
                break;
        }
        return gold;
    }

    /// <summary>
    /// Rewinds and disables every tweener and hides all star objects, returning the popup to its
    /// pre-animation state.
    /// </summary>
    public void Reset()
    {
        clearTimeTweener.ResetToBeginning();
        clearTimeTweener.enabled = false;
        rageModeTweener.ResetToBeginning();
        rageModeTweener.enabled = false;
        expTweener.ResetToBeginning();
        expTweener.enabled = false;
        guardiansExpTweener.ResetToBeginning();
        guardiansExpTweener.enabled = false;
        rewardMoneyTweener.ResetToBeginning();
        rewardMoneyTweener.enabled = false;

        for (int i = 0; i < rankObject.Length; i++)
        {
            NGUITools.SetActive(rankObject[i], false);
        }
    }

    void RankAnimation()
    {
        
    }

    /// <summary>
    /// Drives the reveal. Button colliders are disabled first so no button can be tapped
    /// mid-animation, and re-enabled at the very end; the gold tween is not awaited, only the
    /// clear-time tween's duration.
    /// </summary>
    IEnumerator ProcessResultAnimation()
    {
        nextButton.GetComponent<BoxCollider>().enabled = false;
        m_BtnRetry.GetComponent<BoxCollider>().enabled = false;
        m_BtnGotoTown.GetComponent<BoxCollider>().enabled = false;
        m_BtnStageSelect.GetComponent<BoxCollider>().enabled = false;

        rewardMoneyTweener.PlayForward();
        clearTimeTweener.PlayForward();

        yield return new WaitForSeconds(clearTimeTweener.duration);

        // Stars appear in order; for each one with an Animator, the loop waits until layer 0's
        // normalized time reaches 1, then disables the Animator so it stays on its last pose.
        foreach (var oneObj in m_RankObjectList)
        {
            NGUITools.SetActive(oneObj, true);
            Animator rankAnimator = oneObj.GetComponentInChildren<Animator>();
            if (rankAnimator != null)
            {
                while (rankAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
                {
                    yield return null;
                }
                rankAnimator.enabled = false;
            }
        }

		// In continuous battle, the manager is moved to its result state and given OnRetry as the
		// action to run next.
		if (EodContinuousBattleManager.Get.IsContinuousBattle)
		{
			EodContinuousBattleManager.Get.SetState(EodContinuousBattleManager.eContinuousBattleState.BattleResult, OnRetry);
		}

		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        // Level-up is logged for analytics every time, but the level-up effect is shown only after
        // all tutorials are cleared.
        if (isLevelup)
        {
            AnalyticsManager.Instance.LogLevel(characterInfo.ClassType.ToString(), (int)characterInfo.Level, (int)characterInfo.GuardianLevel);
			if (EodTutorialManager.Get.CheckAllClearTutorial)
			{
				EodUILevelupFX levelupFx = EodUIManager.Get.GenerateUIUnit("LevelupFX") as EodUILevelupFX;
				if (levelupFx != null)
				{
					levelupFx.SetVisible(true);
					levelupFx.SetEodUILevelupFX();
				}
			}
        }

        


        // The congratulation popup shows only when the stored previous level is 49 and the new
        // level is 50 or more; the stored level is then updated so it will not show again.
        if (EodDataManager.Get.BeforeCharacterLevel == 49 && (int)characterInfo.Level >= 50)
        {
            EodUIManager.Get.SetVisible("CongratulationLeveUp", true);
        }
        EodDataManager.Get.BeforeCharacterLevel = (int)characterInfo.Level;

        nextButton.GetComponent<BoxCollider>().enabled = true;
        m_BtnRetry.GetComponent<BoxCollider>().enabled = true;
        m_BtnGotoTown.GetComponent<BoxCollider>().enabled = true;
        m_BtnStageSelect.GetComponent<BoxCollider>().enabled = true;
    }

    #region 결과창 최종 클리어 스테이지 임시 저장
    /// <summary>
    /// Saves the played normal stage's act and stage number under a registry key chosen by the
    /// selected character ID; IDs 0 to 5 each have a key, any other ID saves nothing.
    /// </summary>
    public void SaveLastPlayNormalStage()
    {
        Stage stage = EodGameDatascriptManager.Get.StageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
        CStagePlayData StagePlayData = new CStagePlayData();
        StagePlayData.UserID = EodDataManager.Get.SelectCharacterID;
        StagePlayData.StageActNo = stage.actNumber;
        StagePlayData.StageNo = stage.stageNumberInAct;

        switch (EodDataManager.Get.SelectCharacterID)
        {
            case 0:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot0_Class, StagePlayData);
                break;
            case 1:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot1_Class, StagePlayData);
                break;
            case 2:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot2_Class, StagePlayData);
                break;
            case 3:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot3_Class, StagePlayData);
                break;
            case 4:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot4_Class, StagePlayData);
                break;
            case 5:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot5_Class, StagePlayData);
                break;
        }
    }
    /// <summary>
    /// Elite counterpart of SaveLastPlayNormalStage, with its own registry keys per character ID 0
    /// to 5.
    /// </summary>
    public void SaveLastPlayEliteStage()
    {
        EliteStage stage = EodGameDatascriptManager.Get.EliteStageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
        CStagePlayData StagePlayData = new CStagePlayData();
        StagePlayData.UserID = EodDataManager.Get.SelectCharacterID;
        StagePlayData.StageActNo = stage.actNumber;
        StagePlayData.StageNo = stage.stageNumberInAct;

        switch (EodDataManager.Get.SelectCharacterID)
        {
            case 0:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot0_Class, StagePlayData);
                break;
            case 1:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot1_Class, StagePlayData);
                break;
            case 2:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot2_Class, StagePlayData);
                break;
            case 3:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot3_Class, StagePlayData);
                break;
            case 4:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot4_Class, StagePlayData);
                break;
            case 5:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot5_Class, StagePlayData);
                break;
        }
    }
    #endregion

    /// <summary>
    /// Taps made with more than one finger on screen are ignored by every click handler here.
    /// </summary>
    public void OnClickConfirm()
    {
        if (Input.touchCount > 1)
            return;

        if (OnConfirm != null)
        {
            OnConfirm();
        }
    }

    public void OnClickStageSelect()
    {
        if (Input.touchCount > 1)
            return;

        if (OnStageSelect != null)
        {
            OnStageSelect();
        }
    }

    public void OnClickRetry()
    {
        if (Input.touchCount > 1)
            return;

        if (OnRetry != null)
        {
            OnRetry();
        }
    }

    public void OnClickNextStage()
    {
        if (Input.touchCount > 1)
            return;
        
		// Next-stage is blocked while the quest-complete display is active.
		if (m_checkQuestComplete == true)
		{
			return;
		}
        
        if (OnNextStage != null)
        {
            OnNextStage();
        }
    }

    public void OnClickTestEditGameEnd()
    {
        if (Input.touchCount > 1)
            return;
    }
    
    #region [1] 캐릭터 스킬 최대전투력 변경 요청 및 응답 처리
    /// <summary>
    /// Shows a waiting UI, hooks the request builder and completion handler onto the combat-power
    /// event, then sends; the waiting UI is removed only in OnCompleteChangeCombatPower.
    /// </summary>
    void SendNetworkChangeCombatPower()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        saveCombatPowerEvent = EodNetworkManager.Get.GetEventHandlerTest<SaveCombatPowerEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.Code5028);
        saveCombatPowerEvent.OnTransfer = OnTransferChangeCombatPower;
        saveCombatPowerEvent.OnComplete = OnCompleteChangeCombatPower;

        saveCombatPowerEvent.Transfer();
    }

    /// <summary>
    /// Fills the request only when the stored auto-login account loads; ulong.Parse throws if the
    /// stored number is not a valid unsigned integer. Character ID and combat power are added only
    /// when their sources exist.
    /// </summary>
    void OnTransferChangeCombatPower(PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower.Request request)
    {
        CAutoLoginAccount tmpAutoLoginAccountRegAsset;
        tmpAutoLoginAccountRegAsset = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, tmpAutoLoginAccountRegAsset))
        {
            request.authenticationNumber = ulong.Parse(tmpAutoLoginAccountRegAsset.strAutoLoginNumber);
            
            CharacterInfo tmpCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if( tmpCharacterInfo != null)
            {
                request.characterId = tmpCharacterInfo.CharacterID;
            }

            if (EodSceneManager.Get.CurrentScene.GetMyEntity() != null && EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility() != null)
            {
                request.combatPower = EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().GetBattlePower();
            }

            request.needUpdates = 1; //BOOL
        }
    }

    void OnCompleteChangeCombatPower(int result, PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
    }
    #endregion

    #region 레벨업 체크 스킬 오픈여부
    /// <summary>
    /// Only when the starting level is 10 or below, collects the class's active skills whose open
    /// level lies in (beforeLevel, current level]. Example: from 8 to 11, skills opening at 9, 10
    /// and 11 qualify. Does nothing if none qualify.
    /// </summary>
    void CheckSkillOpen(int beforeLevel)
    {
        if (10 < beforeLevel)
            return;

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo == null)
            return;

        //해당 클래스의 스킬
        List<Skill> skillTableList = EodGameDatascriptManager.Get.SkillTable.GetSkillsInGroup(characterInfo.GeneralTypeCode, TableEnum.eSkillType.ActiveSkill);
     
        List<Skill> openSkillList = skillTableList.FindAll(i=> beforeLevel < i.openLevel && i.openLevel <= (int)characterInfo.Level);

        if (openSkillList == null || openSkillList.Count <= 0)
            return;

        StartCoroutine(SendManySkills(openSkillList));


    }

    /// <summary>
    /// Scans lanes 1 and 2, slots 0 to 3, and for each empty slot equips the next new skill,
    /// waiting for the server reply before looking at the next slot. It stops when the skills run
    /// out; skills beyond the free slots are not sent.
    /// </summary>
    IEnumerator SendManySkills(List<Skill> newSkills)
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        int idxSkill = 0;

        // The loop counters are the class fields, because OnTransferSelectSkill reads slotIndex
        // and slotLane when the request is built.
        for (slotLane = 1; slotLane <= 2; slotLane++)
        {
            for (slotIndex = 0; slotIndex < 4; slotIndex++)
            {
                if (newSkills.Count <= idxSkill)
                    break;

                SkillInfo skill = characterInfo.FindEquipSkillInfo(slotIndex, slotLane);

                if (skill == null)
                {
                    newSkill = newSkills[idxSkill];                   
                    SendNetworkSelectSkill();

                    // The flag is set after the send, and the coroutine then waits frames until
                    // OnCompleteSelectSkill clears it, so only one toggle request is in flight at
                    // a time.
                    isConnectSkill = true;
                    idxSkill++;

                    while (isConnectSkill)
                    {
                        yield return null;
                    }
                }
            }
        }
    }

    #region 패시브 온오프 변경
    /// <summary>
    /// Shows the waiting UI and sends a ToggleSkill request built from the current newSkill,
    /// slotIndex and slotLane fields.
    /// </summary>
    public void SendNetworkSelectSkill()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);
        toggleSkillEvent = EodNetworkManager.Get.GetEventHandlerTest<ToggleSkillEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.Code5302);
        toggleSkillEvent.OnTransfer = OnTransferSelectSkill;
        toggleSkillEvent.OnComplete = OnCompleteSelectSkill;

        toggleSkillEvent.Transfer();
    }

    /// <summary>
    /// Builds the request only when the stored auto-login account loads; the skill code comes from
    /// newSkill and the slot and lane are narrowed to sbyte.
    /// </summary>
    void OnTransferSelectSkill(PelveBex.EvilOfDarkness.Protocol.Game.ToggleSkill.Request request)
    {
        CAutoLoginAccount tmpAutoLoginAccountRegAsset;
        tmpAutoLoginAccountRegAsset = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, tmpAutoLoginAccountRegAsset))
        {
            request.authenticationNumber = ulong.Parse(tmpAutoLoginAccountRegAsset.strAutoLoginNumber);

            //캐릭터 아이디
            CharacterInfo tmpCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            request.characterId = tmpCharacterInfo.CharacterID;

            request.slotIndex   = (sbyte)slotIndex;
            request.skillLane   = (sbyte)slotLane;
            request.skillCode = newSkill.generalTypeCode;
        }
    }

    /// <summary>
    /// Always removes the waiting UI and releases SendManySkills, even when the response is null,
    /// so a failed reply does not stall the coroutine.
    /// </summary>
    private void OnCompleteSelectSkill(int result, PelveBex.EvilOfDarkness.Protocol.Game.ToggleSkill.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        isConnectSkill = false;

        if (response != null)
        {
            CharacterInfo tmpCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            SkillInfo tmpSkillInfo = tmpCharacterInfo.FindActiveSkillByCode(response.skillCode);

            if (tmpSkillInfo != null)
            {
                tmpSkillInfo.SkillLaneIndex     = response.slotIndex;
                tmpSkillInfo.SkillEquipeLane    = response.skillLane;

                // The skill counts as equipped only when the reply gives a non-zero lane and a
                // slot index other than -1.
                if ((response.skillLane != 0) && (response.slotIndex != -1))
                {
                    tmpSkillInfo.IsEquip = true;
                }
                else
                {
                    tmpSkillInfo.IsEquip = false;
                }
            }


            // 스킬 창 등록 / 합성 퀘스트 체크
            EodQuestManager.Get.SetState(eQuestKindType.SkillRegistration, EodQuestEvent.eQuestState.Completed);
        }
    }
    #endregion
    #endregion
}
