/*
 * Drives the rift stage selection screen: each time it is shown it reads the selected character's
 * rift counters and the data tables, works out an entry wave from character level and guardian
 * level, and fills labels, the reward panel, the entry cost and the auto-skill price from the rift
 * stage found for that wave. SetRiftStageInformation sets EnterWaveStep and SelectStageCode, and
 * the later setters, the start buttons and the enter request all read them, so it must run first.
 * Button handlers ignore multi-touch, check counts and costs locally, then send one of three
 * requests through network event handlers whose transfer callback fills the request and whose
 * complete callback copies server counters back into CharacterInfo. The accomplishment request
 * refreshes those counters and then shows the screen, and the checkbox handlers store their
 * choices through EodRegistManager.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnterStageRift;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetStageRiftAccomplishment;
using static PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageRift;
using static PelveBex.EvilOfDarkness.TableEnum;
using System.Text;
using Protocol = PelveBex.EvilOfDarkness.Protocol;
using Result = PelveBex.EvilOfDarkness.Result;
using Common = PelveBex.EvilOfDarkness.Result.Common;
using UnityEngine;

public sealed class EodUIRiftStageSelect : EodUIBase
{
    /// <summary>
    /// Set false when the accomplishment request is sent and true by its OnPostTransfer callback,
    /// so callers can poll whether that request has finished.
    /// </summary>
    public bool IsProtocolComplete { get; set; }

    /// <summary>
    /// Confirmation popup for a gem-paid reset of the entry count, opened only after both reset
    /// checks in OnClickInitialize pass.
    /// </summary>
    public GameObject m_RiftStageInitLimitCountPopup;
    /// <summary>
    /// Shown only while the selected character has an EXP service event; SetSerivceEvent turns it
    /// on or off.
    /// </summary>
    public GameObject m_ServiceEventObject;
    /// <summary>
    /// Reward panel that follows this screen's visibility and is filled from the reward codes of
    /// the rift stage chosen for the computed wave.
    /// </summary>
    public EodUIRewardItem m_RewardItemObject;

    public UILabel m_LabelTitle;
    public UILabel m_LabelRiftDungeonDesc;
    /// <summary>
    /// Shows RiftPlayCountMax minus RiftRemainPlayCount over RiftPlayCountMax, written by
    /// SetTodayEntranceCount.
    /// </summary>
    public UILabel m_LabelEntranceCount;
    public UILabel m_LabelEntryCostAmount;
    /// <summary>
    /// Always copies the text of m_LabelEntryCostAmount, so both show the same cost or are both
    /// empty.
    /// </summary>
    public UILabel m_LabelContinuousBattleEntryCostAmount;
    public UILabel m_LabelBtnInitialize;
    public UILabel m_LabelRiftDungeonTitleName;
    public UILabel m_LabelRiftDungeonDescription;
    public UILabel labelEntranceCountInitTitle;
    public UILabel labelEntranceCountInitDesc;
    /// <summary>
    /// Gem price of the next reset, base value times (reset count + 1), written by
    /// SetRiftStageLimitCountInitPrice.
    /// </summary>
    public UILabel labelGemPrice;
    public UILabel labelTodayInitCountDesc;
    public UILabel labelBtnEntranceCountInitOK;
    public UILabel labelBtnEntranceCountInitCancel;
    public UILabel m_LabelItemDoubleTicketCount;
    public UILabel m_LabelExpDoubleTicketCount;
    public UILabel m_LabelGoldDoubleTicketCount;
    public UILabel m_LabelEventValue;
    /// <summary>
    /// Gold price of the auto connecting skill, coloured white or red by whether the character's
    /// gold covers it.
    /// </summary>
    public UILabel m_labelAutoConnectingSkillPrice;
    /// <summary>
    /// The three ticket toggles fall back to off when switched on without a matching ticket; their
    /// final state is saved per ticket type for rift mode.
    /// </summary>
    public UIToggle m_CheckboxItemDouble;
    public UIToggle m_CheckboxExpDouble;
    public UIToggle m_CheckboxGoldDouble;
    public UIToggle m_CheckboxAutoSkill;

    public GameObject hotTimeEventRoot;

    /// <summary>
    /// Of these four callbacks, only OnAutoSkill is raised in this class, after the auto-skill
    /// choice has been saved.
    /// </summary>
    public System.Action<bool> OnItemDouble;
    public System.Action<bool> OnExpDouble;
    public System.Action<bool> OnGoldDouble;
    public System.Action<bool> OnAutoSkill;

    /// <summary>
    /// generalTypeCode of the rift stage found for EnterWaveStep; Initialize resets it to 0, so it
    /// stays 0 when no stage matches the wave.
    /// </summary>
    private int m_SelectStageCode;
    /// <summary>
    /// Wave level computed from character and guardian level; it is the key for
    /// RiftStageTable.GetDataByWaveLevel in every lookup here.
    /// </summary>
    private int m_EnterWaveStep;

    public int SelectStageCode
    {
        get { return m_SelectStageCode; }
        set { m_SelectStageCode = value; }
    }

    public int EnterWaveStep
    {
        get { return m_EnterWaveStep; }
        set { m_EnterWaveStep = value; }
    }

    /// <summary>
    /// Played when the server accepts the enter request and the admission item has been counted.
    /// </summary>
    public UIPlaySound m_SoundConsumeKey;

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
    /// Showing the screen runs a full Initialize every time; hiding only hides the base and the
    /// reward panel and changes no data.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        m_RewardItemObject.SetVisible(visible);

        if (visible)
        {
            Initialize();
        }
    }

    /// <summary>
    /// The popup is toggled with NGUITools.SetActive; OK and Cancel both close it before anything
    /// else runs.
    /// </summary>
    public void ActiveRiftStageInitLimitCountPopup(bool bCheck)
    {
        NGUITools.SetActive(m_RiftStageInitLimitCountPopup.gameObject, bCheck);
    }

    /// <summary>
    /// Order matters: InitText blanks the labels the setters refill, and SetRiftStageInformation
    /// must precede the stage name, cost, auto-skill and price setters because they read
    /// EnterWaveStep and SelectStageCode.
    /// </summary>
    private void Initialize()
    {
        SetAlpha(1f);

        // Marks the scene UI state as lobby while this screen is open; OnClose puts it back to
        // None.
        EodSceneManager.Get.eNowSceneUIState = TableEnum.eNowSceneUIState.LobbyUI;

        CharacterInfo characterInfo = EodDataManager.Get.SelectedCharacter;
        if (characterInfo != null)
        {
            InitText();
            ActiveRiftStageInitLimitCountPopup(false);
            // Cleared before the stage lookup so a failed lookup leaves 0 rather than the code of
            // a stage picked earlier.
            SelectStageCode = 0;
            
            SetTodayInitCount();
            SetTodayEntranceCount();
            SetRiftStageInformation();
            SetRiftStageName();
            SetEntryCostAmountCount();
            SetCheckboxAutoConnectionSkill();
            SetAutoConnectingSkillPrice();
            SetSerivceEvent();
        }
        else
        {
            // Without a selected character the labels keep whatever they showed before, but
            // hot-time events below are still generated.
            Debug.Log(StringManager.GetString(eText.Debug_DataLoadFail));
        }

        EodUIStageHotTimeEvent.GenerateHotTimeEvent(hotTimeEventRoot.transform);
    }

    /// <summary>
    /// Called after a successful reset; it redraws only the count labels, the service event and
    /// hot-time events, leaving stage, cost and reward as they were.
    /// </summary>
    private void Refresh()
    {
        SetTodayInitCount();
        SetTodayEntranceCount();
        SetSerivceEvent();
        EodUIStageHotTimeEvent.GenerateHotTimeEvent(hotTimeEventRoot.transform);
    }

    private void InitRewardItemInfo(int nStageGeneralCode, int nOtherGeneralCode, int addRewardGroupCode)
    {
        m_RewardItemObject.Initialize(nStageGeneralCode, nOtherGeneralCode, addRewardGroupCode);
    }

    /// <summary>
    /// Blanks the labels filled later by data, loads the fixed titles and button texts by text key
    /// in the current language, then computes the reset gem price last.
    /// </summary>
    public void InitText()
    {
        m_LabelRiftDungeonDesc.text = string.Empty;
        m_LabelEntryCostAmount.text = string.Empty;

        labelEntranceCountInitTitle.text = string.Empty;
        labelEntranceCountInitDesc.text = string.Empty;

        labelBtnEntranceCountInitOK.text = string.Empty;
        labelBtnEntranceCountInitCancel.text = string.Empty;

        labelTodayInitCountDesc.text = string.Empty;

        m_labelAutoConnectingSkillPrice.text = string.Empty;

        m_LabelTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(12001);//"크랙 던전";
        m_LabelBtnInitialize.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6015);//초기화;
        m_LabelRiftDungeonTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(12002); //운명의 수호자;
        m_LabelRiftDungeonDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(12003);//운명의 수호자;
        labelEntranceCountInitTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(239);//입장횟수 초기화;
        labelEntranceCountInitDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(148);//보석을 사용하여 입장 횟수를 초기화 합니다.;
        labelBtnEntranceCountInitOK.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21085);//보석상점;
        labelBtnEntranceCountInitCancel.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21086);//아니오;

        SetRiftStageLimitCountInitPrice();
    }

    /// <summary>
    /// Looks up an EXP-type service event on the selected character; when one exists its parameter
    /// is shown in the event label, otherwise the event object is hidden.
    /// </summary>
    private void SetSerivceEvent()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        GameServiceData gameServiceInfo = characterInfo.gameServiceInfo.FindEvent(eGameServiceEventType.EXP);
        if (gameServiceInfo != null)
        {
            m_ServiceEventObject.SetActive(true);
            m_LabelEventValue.text = string.Format("이벤트   +{0}", gameServiceInfo.parameter);
        }
        else
        {
            m_ServiceEventObject.SetActive(false);
        }
    }

    /// <summary>
    /// Formats text 21185 with today's reset count and the limit from default value 1014013, the
    /// same limit CheckRiftStageEntranceInit enforces; with no such row the label stays empty.
    /// </summary>
    public void SetTodayInitCount()
    {
        labelTodayInitCountDesc.text = string.Empty;

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        DefaultValue defData = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014013);
        if (defData != null)
        {
            labelTodayInitCountDesc.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21185), characterInfo.RiftResetCount, defData.value); //입장횟수 초기화 오늘 1 / 2회
        }


    }

    /// <summary>
    /// The number shown is max minus remaining, clamped at 0: max 5 and remaining 2 shows 3/5,
    /// while remaining 7 against max 5 would give -2 and shows 0/5.
    /// </summary>
    public void SetTodayEntranceCount()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        int count = characterInfo.RiftPlayCountMax - characterInfo.RiftRemainPlayCount;
        m_LabelEntranceCount.text = string.Format("{0} {1}/{2}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6016), count < 0 ? 0 : count, characterInfo.RiftPlayCountMax); //입장 가능
    }

    /// <summary>
    /// Turns character level and guardian level into a wave level, finds the rift stage for that
    /// wave and fills SelectStageCode and the reward panel;
    /// OnTransferGetStageRiftAccomplishmentEvent repeats the same formula for the request, so both
    /// must change together.
    /// </summary>
    public void SetRiftStageInformation()
    {
        CharacterInfo myCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        DefaultValue defaultValue1  = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1000001);

        float nGuardianLevel        = myCharacterInfo.GuardianLevel;
        float nLevel                = 0f;
        float level                 = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1000001).value;
        float level1                = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1000002).value;


        if (myCharacterInfo != null)
        {
            // Without character info the level stays 0, which makes the level term (0 - 19) * 50
            // strongly negative.
            nLevel 					= myCharacterInfo.Level;
        }

        // Guardian level is raised to at least 1 before use.
        if (nGuardianLevel < 1)
        {
            nGuardianLevel			= 1;
        }

        //운명의 수호자가 50 이상인데 캐릭터 레벨이 50 대를 찍지 않았을때 50 이상으로 계산함.
        if (nGuardianLevel >= 1 && myCharacterInfo.Level < 50)
        {
            // After the clamp above the first condition always holds, so any character below level
            // 50 uses guardian level 1 and guardian level only counts from character level 50 on.
            nGuardianLevel = 1;
        }

        // With divisor 100 and multiplier 1 from the table, level 30 and guardian 1 give (1 + 11 *
        // 50) / 100 = 5.51; level 19 gives 1 / 100 = 0.01.
        float fEnterWaveStep        = (nGuardianLevel + (nLevel - 19) * 50) / level * level1;
        // Rounds up to a whole step: 5.51 becomes 6 and 0.01 becomes 1.
        float fEnterWaveStep2		= Mathf.CeilToInt(fEnterWaveStep);
        // Step n maps to wave 5n - 4, so step 6 gives wave 26 and step 1 gives wave 1; waves move
        // in blocks of five.
        EnterWaveStep               = (int)((fEnterWaveStep2 - 1) * 5 + 1);

        // On a miss only a log is written, so SelectStageCode keeps its earlier value and the
        // reward panel is not refreshed.
        RiftStage riftStage         = EodGameDatascriptManager.Get.RiftStageTable.GetDataByWaveLevel(EnterWaveStep);
        if (riftStage != null)
        {
            SelectStageCode         = riftStage.generalTypeCode;
            InitRewardItemInfo(riftStage.rewardGeneralCode, riftStage.rewardGeneralCode1, riftStage.addRewardGroupCode);
        }
        else
        {
            Debug.Log(StringManager.GetString(eText.Debug_DataLoadFail));
        }
    }

    /// <summary>
    /// Shows the name text of the stage for EnterWaveStep; the label stays empty when no stage
    /// matches.
    /// </summary>
    public void SetRiftStageName()
    {
        m_LabelRiftDungeonDesc.text = string.Empty;

        RiftStage riftStage = EodGameDatascriptManager.Get.RiftStageTable.GetDataByWaveLevel(EnterWaveStep);
        if (riftStage != null)
        {
            m_LabelRiftDungeonDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(riftStage.nameTextKey);
        }
        else
        {
            Debug.Log(StringManager.GetString(eText.Debug_DataLoadFail));
        }
    }

    /// <summary>
    /// Positive costs get a minus sign and others are shown as they are: 3 shows -3, 0 shows 0;
    /// with no matching stage both cost labels end up empty.
    /// </summary>
    public void SetEntryCostAmountCount()
    {
        m_LabelEntryCostAmount.text = string.Empty;

        RiftStage riftStage = EodGameDatascriptManager.Get.RiftStageTable.GetDataByWaveLevel(EnterWaveStep);
        if (riftStage != null)
        {
            if (riftStage.entryCostAmount > 0)
            {
                m_LabelEntryCostAmount.text = string.Format("-{0}", riftStage.entryCostAmount);
            }
            else
            {
                m_LabelEntryCostAmount.text = string.Format("{0}", riftStage.entryCostAmount);
            }
        }

        m_LabelContinuousBattleEntryCostAmount.text = m_LabelEntryCostAmount.text;
    }

    /// <summary>
    /// Price is base value 1000010 times (reset count + 1): base 50 with one reset done shows 100,
    /// which is what OnCompleteResetPlayCountStageRiftEvent deducts after the server raises the
    /// count to 2.
    /// </summary>
    public void SetRiftStageLimitCountInitPrice()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        DefaultValue defData = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1000010);
        if (defData != null)
        {
            labelGemPrice.text = ((int)defData.value * (characterInfo.RiftResetCount + 1)).ToString();
        }
    }

    /// <summary>
    /// Reads the stored auto-skill state for rift mode and the selected stage, so SelectStageCode
    /// must already be set.
    /// </summary>
    public void SetCheckboxAutoConnectionSkill()
    {
        m_CheckboxAutoSkill.value = EodDataManager.Get.CheckAutoConnectionSkill(eInGameMode.Rift, SelectStageCode);
    }

    /// <summary>
    /// Gold 900 against a price of 1000 shows 1000 in red; gold equal to the price counts as enough
    /// and shows white.
    /// </summary>
    private void SetAutoConnectingSkillPrice()
    {
        m_labelAutoConnectingSkillPrice.text = string.Empty;

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            int nHaveGold = characterInfo.GetWorthesItemCount(eEquipType.Gold);
            int nPrice = EodDataManager.Get.GetStageAutoConnectingSkillGold(eInGameMode.Rift, SelectStageCode);

            m_labelAutoConnectingSkillPrice.text = nPrice.ToString();

            if (nHaveGold >= nPrice)
            {
                m_labelAutoConnectingSkillPrice.color = EodDataManager.Get.GetLabelTextColor((int)eEodUILabelColor.White);
            }
            else
            {
                m_labelAutoConnectingSkillPrice.color = EodDataManager.Get.GetLabelTextColor((int)eEodUILabelColor.Red);
            }
        }
    }

    /// <summary>
    /// Loads the rift auto-skill record, changes only bAutoSkill and saves it back, so its other
    /// fields are kept.
    /// </summary>
    public void SaveAutoConnectionSkillReg(bool bCheck)
    {
        CStageConsumItemState state = new CStageConsumItemState();
        EodRegistManager.ERegID nRegId = EodDataManager.Get.GetAutoConnectionSkillRegistID(eInGameMode.Rift);
        EodRegistManager.Get.LoadReg_Class(nRegId, state);
        state.bAutoSkill = bCheck;
        EodRegistManager.Get.SaveReg_Class(nRegId, state);
    }

    /// <summary>
    /// Picks the normal-stage slot record by character id 0 to 5 and updates its bAutoSkill the
    /// same load-change-save way; any other id changes nothing.
    /// </summary>
    public void SaveAutoSkillReg(bool bCheck)
    {
        CStageConsumItemState state = new CStageConsumItemState();

        switch (EodDataManager.Get.SelectCharacterID)
        {
            case 0:
                {
                    EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot0_Class, state);
                    state.bAutoSkill = bCheck;
                    EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot0_Class, state);
                }
                break;
            case 1:
                {
                    EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot1_Class, state);
                    state.bAutoSkill = bCheck;
                    EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot1_Class, state);
                }
                break;
            case 2:
                {
                    EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot2_Class, state);
                    state.bAutoSkill = bCheck;
                    EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot2_Class, state);
                }
                break;
            case 3:
                {
                    EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot3_Class, state);
                    state.bAutoSkill = bCheck;
                    EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot3_Class, state);
                }
                break;
            case 4:
                {
                    EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot4_Class, state);
                    state.bAutoSkill = bCheck;
                    EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot4_Class, state);
                }
                break;
            case 5:
                {
                    EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot5_Class, state);
                    state.bAutoSkill = bCheck;
                    EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot5_Class, state);
                }
                break;
        }
    }

    /// <summary>
    /// Loads the rift ticket record, sets the flag for one of the three ticket types and saves; any
    /// other type saves the record unchanged.
    /// </summary>
    public void SaveIncreaseTicketReg(eEquipType eItemType, bool bCheck)
    {
        CStageConsumItemState state = new CStageConsumItemState();
        EodRegistManager.ERegID nRegId = EodDataManager.Get.GetIncreaseItemRegistID(eInGameMode.Rift);
        EodRegistManager.Get.LoadReg_Class(nRegId, state);
        switch (eItemType)
        {
            case eEquipType.IncreaseItemTicket: state.bItem = bCheck; break;
            case eEquipType.IncreaseExpTicket: state.bExp = bCheck; break;
            case eEquipType.IncreaseGoldTicket: state.bGold = bCheck; break;
        }
        EodRegistManager.Get.SaveReg_Class(nRegId, state);
    }

    /// <summary>
    /// True when no plays remain or no character is found; false while RiftRemainPlayCount is above
    /// 0, because a reset is refused while entries are left.
    /// </summary>
    public bool CheckRiftStageEntranceInitState()
    {
        bool bCheck = true;
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            //입장 횟수가 남아 있다면 초기화 할 수 없습니다.
            if (characterInfo.RiftRemainPlayCount > 0)
            {
                bCheck = false;
            }
        }

        return bCheck;
    }

    /// <summary>
    /// False only when the reset count has reached the limit in default value 1014013, e.g. limit 2
    /// and 2 resets done; a missing character or row lets the reset go ahead.
    /// </summary>
    public bool CheckRiftStageEntranceInit()
    {
        bool bCheck = true;
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            DefaultValue defData = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014013);
            if (defData != null)
            {
                if (characterInfo.RiftResetCount >= (int)defData.value)
                {
                    bCheck = false;
                }
            }
        }

        return bCheck;
    }

    #region UI Delegate Method
    public void OnCheckboxItemDouble()
    {
        // Each UI handler returns at once while more than one finger is on the screen, so
        // multi-touch presses do nothing.
        if (Input.touchCount > 1) return;

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        // Turning the toggle on without at least one item ticket flips it back to off before the
        // state is saved.
        if (m_CheckboxItemDouble.value && characterInfo.GetWorthesItemCount(eEquipType.IncreaseItemTicket) < 1)
        {
            m_CheckboxItemDouble.value = false;
        }

        SaveIncreaseTicketReg(eEquipType.IncreaseItemTicket, m_CheckboxItemDouble.value);
    }

    public void OnCheckboxExpDouble()
    {
        if (Input.touchCount > 1) return;

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (m_CheckboxExpDouble.value && characterInfo.GetWorthesItemCount(eEquipType.IncreaseExpTicket) < 1)
        {
            m_CheckboxExpDouble.value = false;
        }

        SaveIncreaseTicketReg(eEquipType.IncreaseExpTicket, m_CheckboxExpDouble.value);
    }

    public void OnCheckboxGoldDouble()
    {
        if (Input.touchCount > 1) return;

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (m_CheckboxGoldDouble.value && characterInfo.GetWorthesItemCount(eEquipType.IncreaseGoldTicket) < 1)
        {
            m_CheckboxGoldDouble.value = false;
        }

        SaveIncreaseTicketReg(eEquipType.IncreaseGoldTicket, m_CheckboxGoldDouble.value);
    }

    public void OnCheckboxAutoConnectionSkill()
    {
        if (Input.touchCount > 1) return;

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        // The toggle falls back to off when the character's gold is below the auto-skill price for
        // rift mode and the selected stage.
        if (m_CheckboxAutoSkill.value && characterInfo.GetWorthesItemCount(eEquipType.Gold)
            < EodDataManager.Get.GetStageAutoConnectingSkillGold(eInGameMode.Rift, SelectStageCode))
        {
            m_CheckboxAutoSkill.value = false;
        }

        SaveAutoConnectionSkillReg(m_CheckboxAutoSkill.value);

        if (OnAutoSkill != null)
        {
            OnAutoSkill(m_CheckboxAutoSkill.value);
        }
    }

    /// <summary>
    /// Resets the scene UI state set in Initialize and hides the screen and reward panel.
    /// </summary>
    public void OnClose()
    {
        EodSceneManager.Get.eNowSceneUIState = TableEnum.eNowSceneUIState.None;

        SetVisible(false);
    }

    private void OnClickGoToBack()
    {
        // Leaves the current state on EodStateManager instead of closing through OnClose.
        EodStateManager.Get.OutState();
    }

    public void OnClickGuide()
    {
        if (Input.touchCount > 1) return;

        EodUIGuidebook guidebook = EodUIManager.Get.GenerateUIUnit("Guidebook") as EodUIGuidebook;
        if (guidebook != null)
        {
            // The guidebook state is entered before the guidebook is shown and linked to category
            // 1003004.
            EodStateManager.Get.InState(eStatePosition.Guidebook);
            guidebook.SetVisible(true);
            guidebook.LinkGuideCatagory(1003004);
        }
    }

    /// <summary>
    /// Resets the lobby's content only when the lobby UI unit exists and is visible, then closes
    /// this screen.
    /// </summary>
    public void RiftStageUIBack()
    {
        var lobbyUI = EodUIManager.Get.GenerateUIUnit("Lobby") as EodUILobby;

        if (lobbyUI && lobbyUI.Visible)
        {
            lobbyUI.ContentsUIReset();
        }

        OnClose();
    }

    /// <summary>
    /// Checks run in order: entry cost against GetEntryCostCount, remaining plays, then inventory
    /// overflow; the first failure shows a message and stops, and a missing stage skips the cost
    /// check.
    /// </summary>
    public void OnClickStartStage()
    {
        if (Input.touchCount > 1) return;

        RiftStage riftStage = EodGameDatascriptManager.Get.RiftStageTable.GetDataByWaveLevel(EnterWaveStep);
        if (riftStage != null)
        {
            if (EodSceneManager.Get.GetEntryCostCount() < riftStage.entryCostAmount)
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(7),//입장 소모 재화가 부족합니다.
                                               null, null, null);
                return;
            }
        }

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        // Only a count of exactly 0 is blocked here; the server answers NotEnoughAdmission for
        // other refusals.
        if (characterInfo.RiftRemainPlayCount == 0)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(240),//입장 가능 횟수가 없습니다.
                                           null, null, null);
            return;
        }

        // 배낭 가방이 허용 범위보다 많을때, 에러 메시지 보여주고 받을 것인지 여부
        string sMsg = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(229);
        // When CheckInventoryOverflow returns true the stage is entered at once; otherwise
        // OnMessageStartStage is handed to it as the callback for its message path.
        if (characterInfo.CheckInventoryOverflow(CharacterInfo.InventoryCheckMinimum, sMsg, OnMessageStartStage))
        {
            OnMessageStartStage();
        }
    }

    /// <summary>
    /// Looks the stage up by SelectStageCode rather than by wave, records it as the current stage
    /// and sends the enter request; it also serves as the continuous battle callback.
    /// </summary>
    private void OnMessageStartStage()
    {
        RiftStage riftStage = EodGameDatascriptManager.Get.RiftStageTable.GetData(SelectStageCode);
        if (riftStage != null)
        {
            EodDataManager.Get.CurrentSelectedStageCode = riftStage.generalTypeCode;

            SendNetworkEnterStageRift();
        }
        else
        {
            Debug.Log(StringManager.GetString(eText.Debug_DataLoadFail));
        }
    }

    public void OnClickContinuousBattle()
    {
        if (Input.touchCount > 1) return;

        // Hands stage, mode and OnMessageStartStage to the continuous battle manager, which
        // decides when entry is requested.
        EodContinuousBattleManager.Get.StartGamePlay(SelectStageCode, eInGameMode.Rift, OnMessageStartStage);
    }

    public void OnClickInitialize()
    {
        if (Input.touchCount > 1) return;

        // A reset needs zero remaining plays first, then a daily reset left; each failure shows
        // its own message.
        if (!CheckRiftStageEntranceInitState())
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(243),//입장 횟수가 남아 있어서 초기화 할 수 없어요.
                                           null, null, null);
            return;
        }

        if (!CheckRiftStageEntranceInit())
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(242),//오늘 초기화 가능 횟수를 모두 소진했어요.
                                           null, null, null);
            return;
        }

        ActiveRiftStageInitLimitCountPopup(true);
        // The price is recomputed while the popup opens so it reflects the current reset count.
        SetRiftStageLimitCountInitPrice();
    }

    public void OnClickInitEntranceCountOk()
    {
        if (Input.touchCount > 1) return;

        ActiveRiftStageInitLimitCountPopup(false);

        // The popup closes before the request goes out; the result arrives in
        // OnCompleteResetPlayCountStageRiftEvent.
        SendNetworkResetPlayCountStageRiftEvent();
    }

    public void OnClickInitEntranceCountCancel()
    {
        if (Input.touchCount > 1) return;

        ActiveRiftStageInitLimitCountPopup(false);
    }

    /// <summary>
    /// Opens the goods shop on its gem tab; used as the confirm callback when a reset fails for
    /// lack of gems.
    /// </summary>
    private void OnConnectStore()
    {
        EodUIGoodsShop goodsShopUI = EodUIManager.Get.GenerateUIUnit("GoodsShop") as EodUIGoodsShop;
        if (goodsShopUI != null)
        {
            EodStateManager.Get.InState(eStatePosition.GoodsShop);
            goodsShopUI.SetVisible(true);
            goodsShopUI.SetGoodsType(EodUIGoodsShop.eGoodsType.Gem);
        }
    }

    #endregion

    #region Server
    /// <summary>
    /// Logs a rift dungeon start with class and the player's battle stats cast to int; nothing is
    /// logged while the player entity is null.
    /// </summary>
    private void AnalyticsDungeonStartLog(int act, int level, int guardianLevel)
    {
        string type = "RIFT";
        string act_str = act.ToString();
        string cls = EodDataManager.Get.selectClassType.ToString();

        if (EodEntityManager.Get.MyEntity == null)
        {
            return;
        }
        
        EodAbilityStatus player_ability = EodEntityManager.Get.MyEntity.GetCombateAblility();
        int power = player_ability.GetBattlePower();
        int atk = (int)player_ability.GetAttackPow(true);
        int def = (int)player_ability.GetDefensePower();
        int hp = (int)player_ability.GetHealthPoint();        

        AnalyticsManager.Instance.LogStartDungeon(type, act_str, cls, level, guardianLevel, power, atk, def, hp);
    }

    /// <summary>
    /// Handler for the enter request, replaced on each send.
    /// </summary>
    EnterStageRiftEvent enterStageRiftEvent;
    /// <summary>
    /// Shows the waiting UI, takes the handler for the enter protocol code, binds the fill and
    /// result callbacks, then Transfer sends it.
    /// </summary>
    private void SendNetworkEnterStageRift()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        enterStageRiftEvent = EodNetworkManager.Get.GetEventHandlerTest<EnterStageRiftEvent>(Protocol.Common.Define.eProtocolCode.S_C_ENTER_GAME_STAGE6_REQ_REQ);
        enterStageRiftEvent.OnTransfer = OnTransferEnterStageRift;
        enterStageRiftEvent.OnComplete = OnCompleteEnterStageRift;

        enterStageRiftEvent.Transfer();
    }

    /// <summary>
    /// Returns early, leaving the request fields unfilled, when the login record can't be loaded or
    /// no character is found.
    /// </summary>
    private void OnTransferEnterStageRift(Protocol.Game.EnterStageRift.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        if (false == EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
        {
            Debug.Log(StringManager.GetString(eText.Debug_DataLoadFail));
            return;
        }

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (characterInfo == null)
        {
            return;
        }

        // ulong.Parse throws if the stored login number is not a valid unsigned integer.
        request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);
        request.characterId = characterInfo.CharacterID;
        request.stageCode = SelectStageCode;
        request.autoUsingSequalceSkill = EodDataManager.Get.GetAutoConnectionSkillState(eInGameMode.Rift);
        request.ignoreInventoryWarning = characterInfo.IgnoreInventoryWarning();
        // Rift entry here is always single-player and sends 0 as the stage auth number.
        request.partyPlayMode = (int)PartyPlayMode.SINGLE;
        request.stageAuthNumber = 0;
    }

    /// <summary>
    /// On success it stores the wave auth number and new counters, counts the admission item, plays
    /// the sound, logs analytics, deducts auto-skill gold, then loads the dungeon scene and closes;
    /// known failures show a message.
    /// </summary>
    private void OnCompleteEnterStageRift(int result, Protocol.Game.EnterStageRift.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case Common.SUCCESS:
                {
                    if (response != null)
                    {
                        EodSpeechBubbleManager.Get.RemoveAllSpeechBubble();

                        CharacterInfo characterInfo           = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                        if (characterInfo != null)
                        {
                            EodDataManager.Get.m_nowRiftDungeonWaveAuthNumber           = response.waveAuthNumber;
                            // Max is the larger of remaining and server max: remaining 6 and max 5
                            // stores 6, so remaining never exceeds the shown max.
                            characterInfo.RiftPlayCountMax            = response.remainPlayCount > response.playCountMax ? response.remainPlayCount : response.playCountMax;
                            characterInfo.RiftRemainPlayCount         = response.remainPlayCount;
                            characterInfo.AdmissionRechargeDateTime   = response.admissionRechargeDateTime;
                            EodGameManager.Get.ServerdateTime                           = response.nowTime;
                            characterInfo.AddWorthesItemCount(eEquipType.RiftStoneConsume, response.admission, true);//크랙 던전  입장권;
                            
                            m_SoundConsumeKey.Play();

                            RiftStage riftStage = EodGameDatascriptManager.Get.RiftStageTable.GetData(SelectStageCode);
                            if (riftStage != null)
                            {
                                AnalyticsDungeonStartLog(riftStage.grade
                                    , (int)characterInfo.Level
                                    , (int)characterInfo.GuardianLevel);
                            }

                            if (EodDataManager.Get.GetAutoConnectionSkillState(eInGameMode.Rift))
                            {
                                // Auto-skill gold is deducted locally by passing the negative
                                // price for the stage code returned by the server.
                                characterInfo.AddWorthesItemCount(eEquipType.Gold, -EodDataManager.Get.GetStageAutoConnectingSkillGold(eInGameMode.Rift, response.stageCode), false);
                            }

                            //씬에 데이타 설정.
                            EodDataManager.Get.CurrentSelectedStageCode = SelectStageCode;

                            //DungeonScene으로 변경
                            EodSceneManager.Get.LoadScene(TableEnum.Type.Dungeon, eInGameMode.Rift);
                        
                            OnClose();
						}
						else
						{
							Debug.Log(StringManager.GetString(eText.Debug_DataLoadFail));
						}
                    }
                    break;
                }
            case Result.Game.NotEnoughAdmission:
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(240),//입장 가능 횟수가 없습니다.
                                                   null, null, null);
                }
                break;
            case Result.Game.InventoryFull:
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    string sMsg = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(232);//소지할 수 있는 아이템 수를 초과 하였습니다.;
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, sMsg,
                                                   null, null, null);
                }
                break;
            default:
                {
                    // Other result codes only log, and only when Result.Common.IsValid rejects the
                    // code.
                    if (!Result.Common.IsValid(result))
                    {
                        Debug.Log(StringManager.GetString(eText.Debug_ProtocolFail));
                    }
                }
                break;
        }

        EodUIManager.Get.RemoveWaitingUI();
    }

    /// <summary>
    /// Handler for the reset request, replaced on each send.
    /// </summary>
    ResetPlayCountStageRiftEvent resetPlayCountStageRiftEvent;
    private void SendNetworkResetPlayCountStageRiftEvent()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        resetPlayCountStageRiftEvent = EodNetworkManager.Get.GetEventHandlerTest<ResetPlayCountStageRiftEvent>(Protocol.Common.Define.eProtocolCode.S_C_RESET_ENTER_GAME_STAGE6_REQ_SEQ);
        resetPlayCountStageRiftEvent.OnTransfer  = OnTransferResetPlayCountStageRiftEvent;
        resetPlayCountStageRiftEvent.OnComplete  = OnCompleteResetPlayCountStageRiftEvent;

        resetPlayCountStageRiftEvent.Transfer();
    }

    /// <summary>
    /// Unlike the enter request, a failed login load or a missing character is logged and the other
    /// field is still filled.
    /// </summary>
    private void OnTransferResetPlayCountStageRiftEvent(Protocol.Game.ResetPlayCountStageRift.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
        {
            request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);
        }
        else
        {
            Debug.Log(StringManager.GetString(eText.Debug_DataLoadFail));
        }

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            request.characterId = characterInfo.CharacterID;
        }
        else
        {
            Debug.Log(StringManager.GetString(eText.Debug_DataLoadFail));
        }
    }

    /// <summary>
    /// Branches on whether a response arrived rather than on result; with a response the counters
    /// are copied, rift stones added, gems deducted and the screen refreshed, and without one the
    /// error code picks the message.
    /// </summary>
    private void OnCompleteResetPlayCountStageRiftEvent(int result, Protocol.Game.ResetPlayCountStageRift.Response response)
    {
        if (response != null)
        {
            StringBuilder stringBuilder   = new StringBuilder();
            stringBuilder.AppendLine("response.playCountMax : " + response.playCountMax);
            stringBuilder.AppendLine("response.remainPlayCount : " + response.remainPlayCount);
            stringBuilder.AppendLine("response.resetCount : " + response.resetCount);
            stringBuilder.AppendLine("response.addRewardRiftStoneCount : " + response.addRewardRiftStoneCount);

            CharacterInfo characterInfo       = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                // Same rule as the enter response: the stored max is never below the remaining
                // count.
                characterInfo.RiftPlayCountMax         = response.remainPlayCount > response.playCountMax ? response.remainPlayCount : response.playCountMax;
                characterInfo.RiftRemainPlayCount      = response.remainPlayCount;
                characterInfo.RiftResetCount           = response.resetCount;

                if (response.addRewardRiftStoneCount > 0)
                {
                    characterInfo.AddWorthesItemCount(eEquipType.RiftStone, response.addRewardRiftStoneCount, false);//크랙 던전  입장권;
                }

                DefaultValue defData = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1000010);
                if (defData != null)
                {
                    // Deducts base times the new reset count: base 50 and reset count 2 takes 100
                    // gems, the price the popup showed before the reset.
                    characterInfo.AddWorthesItemCount(eEquipType.Diamond, -((int)defData.value * (int)characterInfo.RiftResetCount), false);

                    AnalyticsManager.Instance.LogGemToResetCrack((int)defData.value * (int)characterInfo.RiftResetCount, (int)characterInfo.Level, (int)characterInfo.GuardianLevel);
                }

	            // Refreshes the displayed currency amounts after the item counts above have
	            // changed.
	            EodDataManager.Get.UpdateWorthesTween();

	            // Refresh
	            Refresh();
			}
			else
			{
				Debug.Log(StringManager.GetString(eText.Debug_DataLoadFail));
			}
        }
        else
        {
            // Only NotEnoughAdmission and GemNotEnough show a message here; any other code shows
            // nothing.
            switch (result)
            {
                case Result.Game.NotEnoughAdmission:
                    {
                        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(240),//입장 가능 횟수가 없습니다.
                                                       null, null, null);
                    }
                    break;
                case Result.Game.GemNotEnough:
                    {
                        // The offer to open the gem shop appears only when no in-game mode is
                        // active; otherwise a plain notice is shown.
                        if(EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.None)
                        {
                            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(337),//보석이 부족합니다.보석 상점으로 이동 하기 하시겠습니까?
                                                    OnConnectStore, null, null);
                        }
                        else
                        {
                            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(245),//보석이 부족합니다.
                                                    null, null, null);
                        }
                        break;
                    }
            }
        }

        // The waiting UI is removed on every path.
        EodUIManager.Get.RemoveWaitingUI();
    }

    /// <summary>
    /// Handler for the accomplishment request, replaced on each send.
    /// </summary>
    GetStageRiftAccomplishmentEvent getStageRiftAccomplishmentEvent;
    /// <summary>
    /// Clears IsProtocolComplete, shows the waiting UI and sends the request; its success path
    /// calls SetVisible(true), so this is the way to open the screen with fresh counters.
    /// </summary>
    public void SendNetworkGetStageRiftAccomplishmentEvent()
    {
        IsProtocolComplete = false;

        EodUIManager.Get.CreateWaitingUI(true, true, true);

        getStageRiftAccomplishmentEvent = EodNetworkManager.Get.GetEventHandlerTest<GetStageRiftAccomplishmentEvent>(Protocol.Common.Define.eProtocolCode.S_C_GET_ENTER_GAME_STAGE6_REQ_SEQ);
        getStageRiftAccomplishmentEvent.OnTransfer      = OnTransferGetStageRiftAccomplishmentEvent;
        getStageRiftAccomplishmentEvent.OnComplete      = OnCompleteGetStageRiftAccomplishmentEvent;
        getStageRiftAccomplishmentEvent.OnPostTransfer  = OnPostTransfer;

        getStageRiftAccomplishmentEvent.Transfer();
    }

    /// <summary>
    /// Fills login number and character id, logging any that can't be found, then sends as
    /// stageGrade the same wave value SetRiftStageInformation computes.
    /// </summary>
    private void OnTransferGetStageRiftAccomplishmentEvent(Protocol.Game.GetStageRiftAccomplishment.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
        {
            request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);
        }
        else
        {
            Debug.Log(StringManager.GetString(eText.Debug_DataLoadFail));
        }

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            request.characterId = characterInfo.CharacterID;
        }
        else
        {
            Debug.Log(StringManager.GetString(eText.Debug_DataLoadFail));
        }

        DefaultValue defaultValue1  = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1000001);

        float nGuardianLevel        = characterInfo.GuardianLevel;
        float level 				= 0f;
		float divisor               = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1000001).value;               //나누기;
		float multiplier            = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1000002).value;             //곱하기로 함.;


        if (characterInfo != null)
        {
            level = (int)characterInfo.Level;
        }

        if (nGuardianLevel < 1)
        {
            nGuardianLevel			= 1;
        }

        //운명의 수호자가 50 이상인데 캐릭터 레벨이 50 대를 찍지 않았을때 50 이상으로 계산함.
        if (nGuardianLevel >= 1 && characterInfo.Level < 50)
        {
            nGuardianLevel = 1;
        }

        // Same formula as SetRiftStageInformation: with divisor 100, multiplier 1, level 30 and
        // guardian 1 the stage grade is 5.51, rounded up to 6 and sent as 26.
        float stageGrade            = (nGuardianLevel + (level - 19) * 50) / divisor * multiplier;
        float stageGrade2			= Mathf.CeilToInt(stageGrade);
		int stageGrade3 			= (int)((stageGrade2 - 1) * 5 + 1);

		request.stageGrade = stageGrade3;
    }

    /// <summary>
    /// On success it updates the notices and rift counters, then shows the screen, whose Initialize
    /// draws it from those counters; a missing character gets a message and other codes only drop
    /// the waiting UI.
    /// </summary>
    private void OnCompleteGetStageRiftAccomplishmentEvent(int result, Protocol.Game.GetStageRiftAccomplishment.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case Common.SUCCESS:
                {
                    if (response != null)
                    {
                        StringBuilder stringBuilder = new StringBuilder();
                        stringBuilder.AppendLine("response.playCountMax : " + response.playCountMax);
                        stringBuilder.AppendLine("response.remainPlayCount : " + response.remainPlayCount);
                        stringBuilder.AppendLine("response.resetCount : " + response.resetCount);

                        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
                        characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                        characterInfo.noticeStateInfo.UpdateLobbyNotice();
                        characterInfo.RiftRemainPlayCount = response.remainPlayCount;
                        // Max is kept at least as large as the remaining count, as in the other
                        // two responses.
                        characterInfo.RiftPlayCountMax = response.remainPlayCount > response.playCountMax ? response.remainPlayCount : response.playCountMax;
                        characterInfo.RiftResetCount = response.resetCount;

                        SetVisible(true);
                    }
                    else
                    {
                        Debug.Log(StringManager.GetString(eText.Debug_DataLoadFail));
                    }
                }
                break;
            case (int)Result.Game.eCode.CHARACTER_INFO_NOT_FOUND:
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(176),
                                                   null, null, null);
                }
                break;
        }
    }

    /// <summary>
    /// Runs after the accomplishment transfer and marks it finished for anyone polling
    /// IsProtocolComplete.
    /// </summary>
    private void OnPostTransfer()
    {
        IsProtocolComplete = true;
    }
    #endregion
}
