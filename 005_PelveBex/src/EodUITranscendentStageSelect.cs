using System.Collections;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Result;
using static PelveBex.EvilOfDarkness.TableEnum;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUITranscendentStageSelect : EodUIBase
{
    public GameObject m_ButtonSingleGameStart;
    public GameObject m_ButtonContinuousGameStart;
    public GameObject m_ButtonPartyMatching;
    public GameObject m_ButtonAutoMatching;
    public EodUIRewardItem m_RewardItemObject;
    public EodUITranscendentStageGradeManager m_TranscendentStageGradeManager;

    // Stage Info
    public UILabel m_LabelTitle;
    public UILabel m_LabelTranscendentDescTitle;
    public UILabel m_LabelTranscendentStageListTitle;
    public UILabel m_LabelChallengeRewardTitle;
    public UILabel m_LabelTranscendentDungeonDesc;
    public UILabel m_LabelTranscendentDungeonEntranceDesc;
    public UILabel m_LabelBtnGameStart;
    public UILabel m_LabelBtnPartyMatching;
    public UILabel m_LabelBtnAutoMatching;
    public UILabel m_LabelIncreaseTicket;
    public UILabel m_LabelUsedRiftStoneCount;
    public UILabel m_labelBtnShowRanking;
    public UILabel m_labelAutoConnectSkillPrice;
    public UIToggle m_CheckboxAutoSkill;
    public System.Action<bool> OnAutoSkill;

    public GameObject hotTimeEventRoot;

    private int m_CharacterLevel;
    public bool m_ignoreCharacterLevel;
    public int m_GeneralTypeCode;
    public int m_EnterStageGrade;
    public int m_EntranceRiftSontCount;
    private EnterStageTranscendenceEvent enterStageTranscendenceEvent;

    public UIPlaySound m_SoundConsumeRiftstone;

    public int GeneralTypeCode
    {
        get { return m_GeneralTypeCode; }
        set { m_GeneralTypeCode = value; }
    }

    public int EnterStageGrade
    {
        get { return m_EnterStageGrade; }
        set { m_EnterStageGrade = value; }
    }

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    protected void OnDestroy()
    {
    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        // 보상 아이템 셋 비지블.
        m_RewardItemObject.SetVisible(visible);

        if (visible)
        {
            Initialize();
        }
    }

    private void Initialize()
    {
        m_ignoreCharacterLevel = false;
        EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eSingle_Normal;
        EodSceneManager.Get.eNowSceneUIState = PelveBex.EvilOfDarkness.TableEnum.eNowSceneUIState.eNowSceneUIState_StageSelect;
        CharacterInfo _SelectCharacter = EodDataManager.Get.SelectedCharacter;

        if (_SelectCharacter != null)
        {
            m_CharacterLevel = _SelectCharacter.Level;
            InitText();
            GeneralTypeCode = 0;
            EnterStageGrade = 1;
            EodDataManager.Get.m_LastSelectTranscendenceStage = EnterStageGrade;
            m_EntranceRiftSontCount = 1;

            SetTranscendentStageGradeManager();
            SetTranscendentStageInformation();
            SetUsedRiftSoneCount();
            SetTranscendentStageEntranceLevelState();
            SetCheckboxAutoConnectionSkill();
            SetAutoConnectingSkillPrice();
            SetButtonPosition();
        }

        EodUIStageHotTimeEvent.GenerateHotTimeEvent(hotTimeEventRoot.transform);
    }

    // 선택된 스테이지 보상 아이템 렌더링.
    private void InitRewardItemInfo(int nStageGeneralCode, int nOtherGeneralCode, int addRewardGroupCode)
    {
        m_RewardItemObject.Initialize(nStageGeneralCode, nOtherGeneralCode, addRewardGroupCode);
    }

    public void InitText()
    {
        m_LabelTitle.text = string.Empty;
        m_LabelTranscendentDescTitle.text = string.Empty;
        m_LabelTranscendentStageListTitle.text = string.Empty;
        m_LabelChallengeRewardTitle.text= string.Empty;
        m_LabelTranscendentDungeonDesc.text = string.Empty;
        m_LabelTranscendentDungeonEntranceDesc.text = string.Empty;
        m_LabelBtnGameStart.text = string.Empty;
        m_LabelBtnPartyMatching.text = string.Empty;
        m_LabelBtnAutoMatching.text = string.Empty;
        m_LabelIncreaseTicket.text = string.Empty;
        m_LabelIncreaseTicket.text = string.Empty;
        m_LabelUsedRiftStoneCount.text = string.Empty;
        m_labelBtnShowRanking.text = string.Empty;
        m_labelAutoConnectSkillPrice.text = string.Empty;

        m_LabelTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(15001);
        m_LabelTranscendentDescTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(15024);
        m_LabelTranscendentStageListTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(15026);
        m_LabelChallengeRewardTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(15021);
        m_LabelTranscendentDungeonEntranceDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(15022);
        m_LabelTranscendentDungeonDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(15020);
        m_LabelBtnGameStart.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21298);
        m_LabelBtnPartyMatching.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21299);
        m_LabelBtnAutoMatching.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21285);
        m_LabelIncreaseTicket.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(15023);
        m_LabelIncreaseTicket.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(15025);
        m_labelBtnShowRanking.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21333);
    }

    // 초월자 스테이지 초월난이도 슬롯 매니저 세팅.
    public void SetTranscendentStageGradeManager()
    {
        m_TranscendentStageGradeManager.SetEodUITranscendentStageGradeManager();
    }

    public void SetTranscendentStageInformation()
    {
        TranscendentStage _StageDataInfo = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(EnterStageGrade);

        if (_StageDataInfo != null)
        {
            GeneralTypeCode = _StageDataInfo.generalTypeCode;

        }
    }

    // 선택된 스테이지 정보 총괄
    public void SetSelectStageInfoRewardItem(int nGeneralTypeCode, int nSelectStageGrade, int nStageRewardCode, int nOtherGeneralCode, int addRewardGroupCode)
    {
        GeneralTypeCode = nGeneralTypeCode;
        EnterStageGrade = nSelectStageGrade;
        EodDataManager.Get.m_LastSelectTranscendenceStage = EnterStageGrade;
        SetCheckboxAutoConnectionSkill();
        SetAutoConnectingSkillPrice();

        InitRewardItemInfo(nStageRewardCode, nOtherGeneralCode, addRewardGroupCode);
    }

    public void SetUsedRiftSoneCount()
    {
        TranscendentStage _StageDataInfo = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(EnterStageGrade);

        if (_StageDataInfo != null)
        {
            m_EntranceRiftSontCount = _StageDataInfo.entryCostAmount;
            m_LabelUsedRiftStoneCount.text = string.Format("-{0}", m_EntranceRiftSontCount);
            
        }
    }

    public void SetTranscendentStageEntranceLevelState()
    {
        var _SelectCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (_SelectCharacter != null)
        {
            if (_SelectCharacter.CheckTranscendenceDungeonNotice())
            {
                _SelectCharacter.BeforeLevel = 0;
            }
        }
    }

    private void SaveRegistrySelectStageGrade()
    {
        var _SelectCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (_SelectCharacter != null)
        {
            _SelectCharacter.StageTranscendenceInfoData.lastPlayedStageGradeTranscendence = EnterStageGrade;
        }
    }

    private void SetAutoConnectingSkillPrice()
    {
        m_labelAutoConnectSkillPrice.text = string.Empty;
        var _SelectCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (_SelectCharacter != null)
        {
            var iOwnGoldCount = _SelectCharacter.GetWorthesItemCount(eEquipType.Worthes_Gold);
            var iGravityCoreCount = EodDataManager.Get.GetStageAutoConnectingSkillGold(eInGameMode.Transcendence, m_GeneralTypeCode);
            m_labelAutoConnectSkillPrice.text = iGravityCoreCount.ToString();

            if(iOwnGoldCount >= iGravityCoreCount)
            {
                m_labelAutoConnectSkillPrice.color = EodDataManager.Get.GetLabelTextColor(LabelTextColor.ORANE);
            }
            else
            {
                m_labelAutoConnectSkillPrice.color = EodDataManager.Get.GetLabelTextColor(LabelTextColor.RED);
            }
        }
    }

    public void SaveAutoSkillReg(bool bCheck)
    {
        var nowClassState = new CStageConsumItemState();

        switch (EodDataManager.Get.SelectCharacterID)
        {
            case 0:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot0_Class, nowClassState, eClass.NoClass);
                nowClassState.bAutoSkill = bCheck;
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot0_Class, nowClassState, eClass.NoClass);
                break;
            case 1:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot1_Class, nowClassState, eClass.NoClass);
                nowClassState.bAutoSkill = bCheck;
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot1_Class, nowClassState, eClass.NoClass);
                break;
            case 2:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot2_Class, nowClassState, eClass.NoClass);
                nowClassState.bAutoSkill = bCheck;
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot2_Class, nowClassState, eClass.NoClass);
                break;
            case 3:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot3_Class, nowClassState, eClass.NoClass);
                nowClassState.bAutoSkill = bCheck;
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot3_Class, nowClassState, eClass.NoClass);
                break;
            case 4:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot4_Class, nowClassState, eClass.NoClass);
                nowClassState.bAutoSkill = bCheck;
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot4_Class, nowClassState, eClass.NoClass);
                break;
            case 5:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot5_Class, nowClassState, eClass.NoClass);
                nowClassState.bAutoSkill = bCheck;
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot5_Class, nowClassState, eClass.NoClass);
                break;
        }
    }

    private void SetButtonPosition()
    {
        if (EodSceneManager.Get.CurrentScene.SceneType == Type.Lobby) // opened in the town: the lobby is loaded in LobbyMode from the character window, None after a stage, Normal after a party
            return;

        m_ButtonPartyMatching.SetActive(false);
        m_ButtonAutoMatching.SetActive(false);

        m_CheckboxAutoSkill.transform.localPosition = new Vector2(m_CheckboxAutoSkill.transform.localPosition.x,m_ButtonPartyMatching.transform.localPosition.y);

        m_ButtonSingleGameStart.transform.localPosition = new Vector2(m_ButtonSingleGameStart.transform.localPosition.x, m_ButtonPartyMatching.transform.localPosition.y);
        m_ButtonContinuousGameStart.transform.localPosition = new Vector2(m_ButtonContinuousGameStart.transform.localPosition.x, m_ButtonPartyMatching.transform.localPosition.y);
    }

    private IEnumerator StartCroutineCloseTranscendentStageSelect()
    {
        EodSceneManager.Get.CurrentScene.m_checkSceneLoading = false;

        while (EodSceneManager.Get.CurrentScene.m_checkSceneLoading == false)
        {
            yield return false;
        }

        OnClose();
    }

    public void SaveAutoConnectionSkillReg(bool bCheck)
    {
        var nowClassState = new CStageConsumItemState();
        var regId = EodDataManager.Get.GetAutoConnectionSkillRegistID(eInGameMode.Transcendence);
        EodRegistManager.Get.LoadReg_Class(regId, nowClassState, eClass.NoClass);
        nowClassState.bAutoSkill = bCheck;
        EodRegistManager.Get.SaveReg_Class(regId, nowClassState, eClass.NoClass);
    }

    public void SetCheckboxAutoConnectionSkill()
    {
        var bAutoConnectionSkill = EodDataManager.Get.CheckAutoConnectionSkill(eInGameMode.Transcendence, m_GeneralTypeCode);
        m_CheckboxAutoSkill.value = bAutoConnectionSkill;
    }

    public void OnCheckboxAutoConnectionSkill()
    {
        if (Input.touchCount > 1)
            return;
        var _SelectCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (m_CheckboxAutoSkill.value == true)
        {
            if(_SelectCharacter.GetWorthesItemCount(eEquipType.Worthes_Gold) < EodDataManager.Get.GetStageAutoConnectingSkillGold(eInGameMode.Transcendence, m_GeneralTypeCode))
            {
                m_CheckboxAutoSkill.value = false;
            }
        }
        SaveAutoConnectionSkillReg(m_CheckboxAutoSkill.value);

        if (OnAutoSkill != null)
            OnAutoSkill(m_CheckboxAutoSkill.value);
    }

    // 파티플레이 메뉴에서 시작
    public void PartyStartStage()
    {
        if (Input.touchCount > 1)
            return;
        var _SelectCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (_SelectCharacter.GetWorthesItemCount(eEquipType.Worthes_RiftStone) < m_EntranceRiftSontCount)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0228));
            return;
        }

        var _warning = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0229);
        var _isOverflow = _SelectCharacter.CheckInventoryOverflow(CharacterInfo.InventoryCheckMinimum, _warning, OnMessageStartStage);

        if(_isOverflow)
            OnMessageStartStage();
    }

    public void OnClose()
    {
        SetVisible(false);
    }

    public void OnClickGoToBack()
    {
        if (Input.touchCount > 1)
            return;

        EodStateManager.Get.OutState();
    }

    public void OnClickGuide()
    {
        if (Input.touchCount > 1)
            return;

        EodUIGuidebook _Guidebook = EodUIManager.Get.GenerateUIUnit("Guidebook") as EodUIGuidebook;
        if (_Guidebook != null)
        {
            EodStateManager.Get.InState(eStatePosition.Guidebook);
            _Guidebook.SetVisible(true);
            _Guidebook.LinkGuideCatagory(1003005);
        }
    }

    public void TransendentStageUIBack()
    {
        EodSceneManager.Get.CurrentScene.GetMap().ActiveMapLight(true);
        OnClose();
    }

    public void OnClickEntrance()
    {
        if (Input.touchCount > 1)
            return;
    }

    public void OnClickTotalRanking()
    {
        if (Input.touchCount > 1)
            return;
    }

    // 초월자 스테이지 일반 플레이 시작
    public void OnClickStartStage()
    {
        if (Input.touchCount > 1)
            return;

        EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eSingle_Normal;
        var _SelectCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (_SelectCharacter.GetWorthesItemCount(eEquipType.Worthes_RiftStone) < m_EntranceRiftSontCount)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0228));
            return;
        }

        if (EodSceneManager.Get.CurrentScene.SceneType == Type.Lobby)
        {
            var _warning = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0229);
            var _isOverflow = _SelectCharacter.CheckInventoryOverflow(CharacterInfo.InventoryCheckMinimum, _warning, OnMessageStartStage);

            if (_isOverflow)
                OnMessageStartStage();
        }
        else
        {
            if (_SelectCharacter.IgnoreInventoryWarning())
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                var _message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(232);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, _message);
            }
            else
            {
                OnMessageStartStage();
            }
        }
    }

    public void OnClickContinuousBattle()
    {
        if (Input.touchCount > 1)
            return;

        EodUITranscendenceContinuousBattle _EodUiTranscendentContinuousBattle = EodUIManager.Get.GenerateUIUnit("TranscendenceContinuousBattle", transform) as EodUITranscendenceContinuousBattle;

        if (_EodUiTranscendentContinuousBattle != null)
        {
            EodStateManager.Get.InState(eStatePosition.TranscendenceContinuousBattle);
            _EodUiTranscendentContinuousBattle.SetEodUITranscendenceContinuousBattle(EodDataManager.Get.m_LastSelectTranscendenceStage, eInGameMode.Transcendence, OnMessageStartStage);
        }
    }

    public void OnClickPartyMatching()
    {
        if (Input.touchCount > 1)
            return;
        var _SelectCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (_SelectCharacter.GetWorthesItemCount(eEquipType.Worthes_RiftStone) < m_EntranceRiftSontCount && !m_ignoreCharacterLevel)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0228));

            return;
        }

        var canEnter = _SelectCharacter.CheckInventoryItemCount(CharacterInfo.InventoryCheckMinimum);
        if (canEnter == false)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0412)); // 인벤토리에 빈공간이 부족합니다.
            return;
        }

        OnClickPartyMatchingStart();
    }

    public void OnClickPartyMatchingStart()
    {
#if UNITY_ANDROID || UNITY_IPHONE
        EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eMulty_Transcendence;
        if (EodStateManager.Get.GetNowState() == eStatePosition.TranscendentStageWindow)
        {
            EodUIManager.Get.SetVisible("TranscendentDungeon", false);
        }
        EodStateManager.Get.InState(eStatePosition.TranscendenceMatching);
        EodUIManager.Get.SetVisible("TranscendenceMatching", true);

        EodUITranscendenceMatching _TranscendenceMatching = EodUIManager.Get.GenerateUIUnit("TranscendenceMatching") as EodUITranscendenceMatching;
        if (_TranscendenceMatching != null)
        {
            _TranscendenceMatching.SetEodUITranscendenceMatching(eMatchingType.eLeader);
        }
#endif
    }

    // 초월자 스테이지 자동 매칭 시작 전에 ON
    public void OnClickAutoMatching()
    {
        if (Input.touchCount > 1)
            return;
        var _SelectCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (_SelectCharacter.GetWorthesItemCount(eEquipType.Worthes_RiftStone) < m_EntranceRiftSontCount)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0228));

            return;
        }

        var canEnter = _SelectCharacter.CheckInventoryItemCount(CharacterInfo.InventoryCheckMinimum);
        if (canEnter == false)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0412)); // 인벤토리에 빈공간이 부족합니다.
            return;
        }

        OnClickAutoMatchingStart();
    }

    public void OnClickAutoMatchingStart()
    {
#if UNITY_ANDROID || UNITY_IPHONE
        EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eMulty_Transcendence;
        if (EodStateManager.Get.GetNowState() == eStatePosition.TranscendentStageWindow)
        {
            EodUIManager.Get.SetVisible("TranscendentDungeon", false);
        }
        EodStateManager.Get.InState(eStatePosition.TranscendenceMatching);
        EodUIManager.Get.SetVisible("TranscendenceMatching", true);

        EodUITranscendenceMatching _TranscendenceMatching = EodUIManager.Get.GenerateUIUnit("TranscendenceMatching") as EodUITranscendenceMatching;
        if (_TranscendenceMatching != null)
        {
            _TranscendenceMatching.SetEodUITranscendenceMatching(eMatchingType.eAuto);
        }
#endif
    }

    public void OnClickNewPartyJoin()
    {
        EodPartyClientManager.Get.SetPartyJoinNew();
    }

    public void OnClickDisconectParty()
    {
        EodPartyClientManager.Get.SetPartyLeave();
    }

    public void OnClickDisconectSever()
    {
        EodPartyClientManager.Get.SetDisconectServer();
    }

    private void OnMessageStartStage()
    {
        if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
        {
            EnterStageGrade = EodDataManager.Get.m_LastSelectTranscendenceStage;
        }

        TranscendentStage _StageDataInfo = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(EnterStageGrade);

        if (_StageDataInfo != null)
        {
            EodDataManager.Get.CurrentSelectedStageCode = _StageDataInfo.stageNumberInAct;
           SendNetworkEnterStageTranscendent();
        }
    }

    public void OnClickInitialize()
    {
        if (Input.touchCount > 1)
            return;
    }

    public void OnClickInitialize(GameObject target)
    {
        if (Input.touchCount > 1)
            return;
    }

    // 초월자 스테이지 랭킹 보기
    public void OnClickShowRanking()
    {
        if (Input.touchCount > 1)
            return;

        EodStateManager.Get.InState(eStatePosition.RankingInfoWindowToTranscendence);

        EodUIManager.Get.SetVisible("RankingInfoWindow", true);

        EodUIRankingInfoWindow _EodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit("RankingInfoWindow") as EodUIRankingInfoWindow;
        if(_EodUIRankingInfoWindow != null)
        {
            _EodUIRankingInfoWindow.SetRankingBaseState(eTownTypeCode.eTranscendentDungeon);
        }

        OnClose();
        EodUILobby _lobby = EodUIManager.Get.GenerateUIUnit("Lobby") as EodUILobby;
        if (_lobby != null)
        {
            _lobby.VisibleStateLobbyUI(false);
        }
    }

    // 스테이지 시작(Analytics)
    private void AnalyticsDungeonStartLog(int act, int stageInAct, int level, int guardianLevel)
    {
        var stageCategory = "TRANSCENDENCE";
        var stageLevel = string.Format("{0}-{1}", act, stageInAct);
        if (act == 0) stageLevel = stageInAct.ToString();

        var classType = EodDataManager.Get.selectClassType.ToString();

        if (EodEntityManager.Get.MyEntity == null)
            return;

        EodAbilityStatus status = EodEntityManager.Get.MyEntity.GetCombateAblility();
        int battlePower = status.GetBattlePower();
        int attackPoint = (int)status.GetAttackPow();
        int defensePoint = (int)status.GetDefensePower();
        int healthPoint = (int)status.GetHealthPoint();

        AnalyticsManager.Instance.LogStartDungeon(stageCategory, stageLevel, classType, level, guardianLevel, battlePower, attackPoint, defensePoint, healthPoint);
    }

    private void SendNetworkEnterStageTranscendent()
    {
        EodUIManager.Get.CreateWaitingUI();

        enterStageTranscendenceEvent = EodNetworkManager.Get.GetEventHandlerTest<EnterStageTranscendenceEvent>(eProtocolCode.EnterStageTranscendence);
        enterStageTranscendenceEvent.OnTransfer = OnTransferEnterStageTranscendence;
        enterStageTranscendenceEvent.OnComplete = OnCompleteEnterStageTranscendence;
        enterStageTranscendenceEvent.Transfer();
    }

    private void OnTransferEnterStageTranscendence(EnterStageTranscendence.Request request)
    {
        var accountInfo = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, accountInfo, eClass.NoClass) == false)
        {
            return;
        }

        CharacterInfo _SelectCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if(_SelectCharacter == null)
        {
            return;
        }

        request.authenticationNumber = ulong.Parse(accountInfo.strAutoLoginNumber);
        request.characterId = _SelectCharacter.CharacterID;
        request.stageCode = GeneralTypeCode;
        request.autoUsingSequalceSkill = EodDataManager.Get.GetAutoConnectionSkillState(eInGameMode.Transcendence);
        request.ignoreInventoryWarning = _SelectCharacter.IgnoreInventoryWarning();

        if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
        {
            request.partyPlayMode = (int)ePartyPlayMode.Party;
        }
        else
        {
            request.partyPlayMode = (int)ePartyPlayMode.Solo;
        }

        request.stageAuthNumber = 0;

    }

    private void OnCompleteEnterStageTranscendence(int result, EnterStageTranscendence.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case 0:
                if (response != null)
                {
                    EodSpeechBubbleManager.Get.RemoveAllSpeechBubble();

                    CharacterInfo info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    if (info != null)
                    {
                        PelveBex.EvilOfDarkness.Data.ItemInfo _kItem = null;

                        // 리프트 스톤 아이템 정보 참조.
                        _kItem = info.GetWorthesType(eEquipType.Worthes_RiftStone);
                        if (_kItem != null)
                        {
                            _kItem.Count -= m_EntranceRiftSontCount;
                        }
                    }
                    m_SoundConsumeRiftstone.Play();
                    EodDataManager.Get.CurrentSelectedStageCode = EnterStageGrade;
                    info.StageTranscendenceInfoData.lastPlayedStageGradeTranscendence = EnterStageGrade;

                    if (EodDataManager.Get.GetAutoConnectionSkillState(eInGameMode.Transcendence))
                    {
                        info.AddWorthesItemCount(eEquipType.Worthes_Gold, -EodDataManager.Get.GetStageAutoConnectingSkillGold(eInGameMode.Transcendence, GeneralTypeCode));
                    }

                    var _tsBaseInfo = EodGameDatascriptManager.Get.TranscendentStageTable.GetData(GeneralTypeCode);
                    if (_tsBaseInfo != null)
                    {
                        AnalyticsDungeonStartLog(0, _tsBaseInfo.stageNumberInAct, info.Level, info.GuardianLevel);
                    }
                    EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.EnterTheStage, eInGameMode.Transcendence);

                    OnClose();
                }
                break;
            case 2061:
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    var _message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0232);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, _message);
                }
                break;
            default:
                PelveBex.EvilOfDarkness.Result.Common.IsValid(result);
                break;
        }
    }
}
