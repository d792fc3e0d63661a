/*
 * Runs the elite-difficulty stage selection screen. It shows one act panel at a time, lets the
 * player move between acts by swiping or with buttons, and opens a stage information popup before
 * a stage is entered. An act change first stores the target act, then requests that act's elite
 * accomplishments from the server. The completion handler writes clear grades, open flags and play
 * counts into the selected character's stage data and redraws the act. Entering a stage sends an
 * enter request when connected, or loads the gameplay scene directly when not. Switching to normal
 * mode fetches normal accomplishments and hands control to the "StageSelect" UI.
 */
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.TableEnum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

/// <summary>
/// Screen component built on EodUIBase. Each time it becomes visible it re-initialises from the
/// selected character. Act changes only redraw once a server response arrives.
/// </summary>
public sealed class EodUIEliteStageSelect : EodUIBase
{
  /// <summary>
  /// Star accumulation widget. Both accomplishment handlers feed it the sum of normal and elite
  /// clear grades.
  /// </summary>
  public EodUIStarAccumulationReward m_starAccumulationReward;
  /// <summary>
  /// Swipe surface. A swipe that starts an act change hides it, and an accomplishments response
  /// shows it again, so one swipe moves at most one act per round trip.
  /// </summary>
  public GameObject m_DragPanel;
  public UILabel labelNormalStageDesc;
  public UILabel labelEliteStageDesc;
  public GameObject hotTimeEventRoot;
  /// <summary>
  /// Set once stage entry begins, either on the offline scene load or on a successful enter
  /// response. While set, OnEventChangeStage ignores further start requests. Every initialisation
  /// clears it.
  /// </summary>
  private bool StartGamePlay;
  /// <summary>
  /// Latch set when a drag triggers an act change and cleared only on press release, so a long drag
  /// cannot fire several act changes.
  /// </summary>
  private bool StagePanelPress;
  /// <summary>
  /// General type code of the stage being entered. It is reset to 0 on each OnEventChangeStage
  /// call, filled from the elite stage table, and sent as the request's stageCode.
  /// </summary>
  public int m_SelectStageGeneralTypeCode;
  /// <summary>
  /// Act and stage of the chosen stage item. Together they are the key for EliteStageTable lookups
  /// and the stage recorded as last played.
  /// </summary>
  private int m_NowAct;
  private int m_Nowstage;
  /// <summary>
  /// Set to 0 by the normal-mode handlers and to 1 by the elite-mode handlers.
  /// </summary>
  private int m_Difficulty;
  /// <summary>
  /// 1-based number of the act shown or being requested. SetAct reads list position m_ActNowCount -
  /// 1.
  /// </summary>
  public int m_ActNowCount;
  /// <summary>
  /// Count of entries in m_ObjActList, used as the upper bound for next-act moves.
  /// </summary>
  private int m_ActMaxCount;
  /// <summary>
  /// Act to fall back to when the elite accomplishments request completes without a response.
  /// </summary>
  public int m_ActBeforeCount;
  /// <summary>
  /// One entry per act. SetAct indexes it by position, so entry order must follow act numbers
  /// starting at 1.
  /// </summary>
  public List<EodUIEliteStageSelect.UIActToggleData> m_ObjActList = new List<EodUIEliteStageSelect.UIActToggleData>();
  public UIPlaySound m_SoundConsumeKey;
  private EnterStageEliteEvent enterStageEliteEvent;
  private GetStageNormalAccomplishmentsInActEvent getStageNormalAccomplishmentsInActEvent;
  private GetStageEliteAccomplishmentsInActEvent getStageEliteAccomplishmentsInActEvent;


  /// <summary>
  /// Cleared when the elite accomplishments request is sent and set in its post-transfer callback,
  /// so other code can poll whether that exchange finished.
  /// </summary>
  public bool IsProtocolComplete
  {
    get;
    set;
  }

  public bool CalledByServantUI
  {
    get;
    set;
  }

  public int NowAct
  {
    get
    {
      return this.m_NowAct;
    }
    set
    {
      this.m_NowAct = value;
    }
  }

  public int Nowstage
  {
    get
    {
      return this.m_Nowstage;
    }
    set
    {
      this.m_Nowstage = value;
    }
  }

  public int Difficulty
  {
    get
    {
      return this.m_Difficulty;
    }
    set
    {
      this.m_Difficulty = value;
    }
  }

  /// <summary>
  /// Wires the drag and press handlers once per component lifetime, before any visibility change.
  /// </summary>
  private void Awake()
  {
    this.SetDragPanel();
  }

  public void InitStarAccumulationReward(int nTotalStarCount, StageNormalActRecord actRecordNormal, StageEliteActRecord actRecordElite)
  {
    this.m_starAccumulationReward.SetStarAccumulationReward(nTotalStarCount, actRecordNormal, actRecordElite);
  }

  /// <summary>
  /// Fills both mode description labels from the text table in the current language.
  /// </summary>
  private void InitializeText()
  {
    this.labelNormalStageDesc.text = string.Empty;
    this.labelEliteStageDesc.text = string.Empty;
    this.labelNormalStageDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6028);
    this.labelEliteStageDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6029);
  }

  /// <summary>
  /// Resets per-visit state and picks the starting act. A pending dungeon clear is consumed and
  /// takes the act from main quest data. Otherwise the last played elite act is used, with 0
  /// meaning act 1. Without character info, m_ActNowCount keeps its previous value.
  /// </summary>
  private void InitializeEliteStageSelect()
  {
    this.SetAlpha(1f);
    this.InitializeText();
    EodSceneManager.Get.eNowSceneUIState = eNowSceneUIState.EliteDungeonStageUIState;
    this.StartGamePlay = false;
    this.StagePanelPress = false;
    CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
    if (characterInfo != null)
    {
      if (EodQuestManager.Get.IsProcessDungeonClear)
      {
        EodQuestManager.Get.IsProcessDungeonClear = false;
        if (EodQuestManager.Get.MainQuestData != null)
          this.m_ActNowCount = EodQuestManager.Get.MainQuestData.actNumber;
      }
      else
        this.m_ActNowCount = characterInfo.StageEliteInfoData.lastPlayedActElite == 0 ? 1 : characterInfo.StageEliteInfoData.lastPlayedActElite;
    }
    // Keeps the fallback act equal to the starting act, so a failed first request restores this
    // act.
    this.m_ActBeforeCount = this.m_ActNowCount;
    this.SetStageSelectAct();
    // Builds the hot time event display under its root each time the screen is shown.
    EodUIStageHotTimeEvent.GenerateHotTimeEvent(this.hotTimeEventRoot.transform);
  }

  /// <summary>
  /// Recomputes the act bound from the list before drawing, so act moves stay within the configured
  /// panels.
  /// </summary>
  public void SetStageSelectAct()
  {
    this.m_ActMaxCount = this.m_ObjActList.Count;
    this.SetAct(this.m_ActNowCount);
  }

  public void SetDragPanel()
  {
    UIEventListener uiEventListener = UIEventListener.Get(this.m_DragPanel);
    uiEventListener.onPress = new UIEventListener.BoolDelegate(this.StagePressPlane);
    uiEventListener.onDrag = new UIEventListener.VectorDelegate(this.StageDragPlane);
  }

  public override void SetVisible(bool visible)
  {
    base.SetVisible(visible);
    if (!visible)
      return;
    this.InitializeEliteStageSelect();
  }

  /// <summary>
  /// Draws one act. ActNum must be between 1 and the list count because the list is indexed
  /// directly. For example, ActNum 3 calls SetStageAct on list position 2, hides every panel, then
  /// shows the entry whose ActNum is 3, or the first entry if none matches.
  /// </summary>
  public void SetAct(int ActNum)
  {
    this.m_ActNowCount = ActNum;
    this.m_ActBeforeCount = this.m_ActNowCount;
    this.m_ObjActList[this.m_ActNowCount - 1].ActObject.GetComponent<EodUIStageAct>().SetStageAct();
    this.m_ObjActList.ForEach((obj => NGUITools.SetActive(obj.ActObject, false)));
    EodUIEliteStageSelect.UIActToggleData uiActToggleData = this.m_ObjActList.Find((act => act.ActNum == ActNum));
    if (uiActToggleData != null)
      NGUITools.SetActive(uiActToggleData.ActObject, true);
    else
      NGUITools.SetActive(this.m_ObjActList.First<EodUIEliteStageSelect.UIActToggleData>().ActObject, true);
  }

  /// <summary>
  /// Only stores the target act and sends the request. The visible act changes when
  /// OnCompleteGetStageEliteAccomplishmentsInAct runs. The waiting UI is requested without the
  /// loading display.
  /// </summary>
  public void SetActChange(int ActNum)
  {
    this.m_ActNowCount = ActNum;
    this.SendNetworkGetStageEliteAccomplishmentsInAct(false);
  }

  /// <summary>
  /// Toggle callback. UIToggle.current.value is false for the toggle being switched off, so only
  /// the newly selected toggle acts. It sets normal difficulty, shows "StageSelect", then hides
  /// this screen.
  /// </summary>
  public void OnEventGeneralMode()
  {
    if (!UIToggle.current.value)
      return;
    this.m_Difficulty = 0;
    EodUIManager.Get.SetVisible("StageSelect", true);
    this.OnClose();
  }

  /// <summary>
  /// Same pattern for the elite toggle. It sets difficulty 1, shows "EliteStageSelect", then calls
  /// OnClose.
  /// </summary>
  public void OnEventEliteMode()
  {
    if (!UIToggle.current.value)
      return;
    this.m_Difficulty = 1;
    EodUIManager.Get.SetVisible("EliteStageSelect", true);
    this.OnClose();
  }

  /// <summary>
  /// Gets the shared info popup, routes its start action to OnEventChangeStage, and enters the info
  /// popup state only if it is not already on the state stack. It then fills the popup from the
  /// elite table row for the current act and stage. If no row exists, the popup is shown without
  /// stage details.
  /// </summary>
  public void ShowInfomationPopup(bool active)
  {
    EodUIStageInformationPopup uiStageInformationPopup = EodUIManager.Get.GenerateUIUnit("StageInformationPopup", null) as EodUIStageInformationPopup;
    uiStageInformationPopup.OnEventStartStage = new Action(this.OnEventChangeStage);
    if (uiStageInformationPopup != null)
    {
      if (!EodStateManager.Get.ContainState(eStatePosition.EliteBaseStageInfoPopupState))
        EodStateManager.Get.InState(eStatePosition.EliteBaseStageInfoPopupState);
      uiStageInformationPopup.SetVisible(active);
      uiStageInformationPopup.InitDungeonState();
      PelveBex.EvilOfDarkness.GameDatascript.EliteStage data = EodGameDatascriptManager.Get.EliteStageTable.GetData(this.m_NowAct, this.m_Nowstage, 0);
      if (data != null)
        uiStageInformationPopup.SetDungeonStageInfo(eInGameMode.eEliteStage, data.generalTypeCode, data.nameTextKey, data.stageDescriptionKey, data.stageExp, data.stageGold, data.rewardGeneralCode, data.rewardGeneralCode1, data.entryCostAmount, data.recommendAtk, data.addRewardGroupCode);
    }
  }

  /// <summary>
  /// Starts the selected stage. Offline, it loads the gameplay scene straight away. Online, it
  /// sends an enter request and leaves the scene load to the response. Nothing happens if stage
  /// entry has already begun or the table has no row.
  /// </summary>
  public void OnEventChangeStage()
  {
    this.m_SelectStageGeneralTypeCode = 0;
    if (this.StartGamePlay)
      return;
    PelveBex.EvilOfDarkness.GameDatascript.EliteStage data = EodGameDatascriptManager.Get.EliteStageTable.GetData(this.m_NowAct, this.m_Nowstage, 0);
    if (data != null)
    {
      this.m_SelectStageGeneralTypeCode = data.generalTypeCode;
      if (!EodGameManager.Get.NetworkConnectionState)
      {
        // Set before the scene load so any repeated start call returns early.
        this.StartGamePlay = true;
        EodDataManager.Get.CurrentSelectedStageCode = data.generalTypeCode;
        EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.GamePlay, eInGameMode.eEliteStage);
        this.OnClose();
      }
      else
        this.SendNetworkEnterStageElite();
    }
  }

  /// <summary>
  /// Selects a stage and opens its popup without the open and level checks that OnClickStageItem
  /// applies.
  /// </summary>
  public void SelectStageItem(int actNumber, int stageNumber)
  {
    this.m_NowAct = actNumber;
    this.m_Nowstage = stageNumber;
    this.ShowInfomationPopup(true);
  }

  /// <summary>
  /// Only the release clears the drag latch, which re-arms act changes for the next drag.
  /// </summary>
  private void StagePressPlane(GameObject go, bool isPressed)
  {
    if (isPressed)
      return;
    this.StagePanelPress = false;
  }

  /// <summary>
  /// Swipe handling with a 20-unit threshold. For example, at act 2 of 5, delta.x of -25 requests
  /// act 3, delta.x of 25 requests act 1, and delta.x of 15 does nothing. Act 1 and the last act
  /// are hard bounds.
  /// </summary>
  private void StageDragPlane(GameObject go, Vector2 delta)
  {
    if (this.StagePanelPress)
      return;
    if (delta.x < -20.0 && this.m_ActNowCount < this.m_ActMaxCount)
    {
      this.StagePanelPress = true;
      NGUITools.SetActive(this.m_DragPanel, false);
      this.m_ActBeforeCount = this.m_ActNowCount;
      this.SetActChange(this.m_ActNowCount + 1);
    }
    // A delta below -20 can never exceed 20, so at most one of the two branches fires per call.
    if (delta.x <= 20.0 || this.m_ActNowCount <= 1)
      return;
    this.StagePanelPress = true;
    NGUITools.SetActive(this.m_DragPanel, false);
    this.m_ActBeforeCount = this.m_ActNowCount;
    this.SetActChange(this.m_ActNowCount - 1);
  }

  /// <summary>
  /// Returns the elite stage's open flag rather than its clear grade. The stage index assumes 10
  /// stages per act, so act 2 stage 3 gives (2 - 1) * 10 + 3 = 13. Returns false when the character
  /// or stage is missing.
  /// </summary>
  public bool CheckStageClear(int act, int stage)
  {
    bool flag = false;
    CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
    if (characterInfo != null)
    {
      PelveBex.EvilOfDarkness.Data.StageInfo eliteStage = characterInfo.GetEliteStage((act - 1) * 10 + stage);
      if (eliteStage != null)
        flag = eliteStage.isOpen;
    }
    return flag;
  }

  /// <summary>
  /// Chooses the registry slot from the selected character id 0 to 5. Any other id returns false
  /// without reading. Only the success flag of the load is returned, not the filled data.
  /// </summary>
  public bool LoadLastPlayEliteStage()
  {
    bool flag = false;
    CStagePlayData data = new CStagePlayData();
    switch (EodDataManager.Get.SelectCharacterID)
    {
      case 0:
        flag = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot0_Class, data, eClass.None);
        break;
      case 1:
        flag = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot1_Class, data, eClass.None);
        break;
      case 2:
        flag = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot2_Class, data, eClass.None);
        break;
      case 3:
        flag = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot3_Class, data, eClass.None);
        break;
      case 4:
        flag = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot4_Class, data, eClass.None);
        break;
      case 5:
        flag = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot5_Class, data, eClass.None);
        break;
    }
    return flag;
  }

  /// <summary>
  /// Same slot choice as above, but returns the data object itself. For ids outside 0 to 5, the
  /// object comes back as newly constructed.
  /// </summary>
  public CStagePlayData LoadLastPlayEliteStageData()
  {
    CStagePlayData data = new CStagePlayData();
    switch (EodDataManager.Get.SelectCharacterID)
    {
      case 0:
        EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot0_Class, data, eClass.None);
        break;
      case 1:
        EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot1_Class, data, eClass.None);
        break;
      case 2:
        EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot2_Class, data, eClass.None);
        break;
      case 3:
        EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot3_Class, data, eClass.None);
        break;
      case 4:
        EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot4_Class, data, eClass.None);
        break;
      case 5:
        EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot5_Class, data, eClass.None);
        break;
    }
    return data;
  }

  /// <summary>
  /// Two gates apply before the popup opens. First the stage must be open, then the character level
  /// must reach the elite entry level. Each failure pushes the OK message state and shows its own
  /// text. A missing character skips the level gate.
  /// </summary>
  public void OnClickStageItem(GameObject target)
  {
    if (!this.CheckStageClear(target.GetComponent<EodUIStageMapItem>().m_NowAct, target.GetComponent<EodUIStageMapItem>().m_NowStage))
    {
      EodStateManager.Get.InState(eStatePosition.OkMessageButton);
      EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(12), null, null, null);
    }
    else
    {
      CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
      if (characterInfo != null && (int) characterInfo.Level < EodDataManager.Get.GetDungeonEntryLevel(eInGameMode.eEliteStage))
      {
        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(291), null, null, null);
      }
      else
      {
        this.m_NowAct = target.GetComponent<EodUIStageMapItem>().m_NowAct;
        this.m_Nowstage = target.GetComponent<EodUIStageMapItem>().m_NowStage;
        this.ShowInfomationPopup(true);
      }
    }
  }

  public void OnClose()
  {
    this.SetVisible(false);
  }

  /// <summary>
  /// Pops the top UI state instead of closing this screen directly.
  /// </summary>
  private void OnClickBack()
  {
    EodStateManager.Get.OutState();
  }

  /// <summary>
  /// Switches the scene UI state back to normal dungeon and hides this screen. It pops a state only
  /// when the current state is NormalStageWindow.
  /// </summary>
  public void EliteStageSeletBack()
  {
    EodSceneManager.Get.eNowSceneUIState = eNowSceneUIState.NormalDungeonStageUIState;
    this.SetVisible(false);
    if (EodStateManager.Get.GetNowState() != eStatePosition.NormalStageWindow)
      return;
    EodStateManager.Get.OutState();
  }

  /// <summary>
  /// Ignores multi-touch input. Act 1 is the lower bound, and the current act is saved as the
  /// fallback before requesting the previous act.
  /// </summary>
  public void OnClickBeforeAct()
  {
    if (Input.touchCount > 1)
      return;
    if (this.m_ActNowCount > 1)
    {
      this.m_ActBeforeCount = this.m_ActNowCount;
      this.SetActChange(this.m_ActNowCount - 1);
    }
  }

  /// <summary>
  /// Mirror of OnClickBeforeAct, bounded above by the number of act panels.
  /// </summary>
  public void OnClickNextAct()
  {
    if (Input.touchCount > 1)
      return;
    if (this.m_ActNowCount < this.m_ActMaxCount)
    {
      this.m_ActBeforeCount = this.m_ActNowCount;
      this.SetActChange(this.m_ActNowCount + 1);
    }
  }

  /// <summary>
  /// Multi-touch is ignored. The switch to normal mode happens only in the response handler, after
  /// accomplishments arrive.
  /// </summary>
  public void OnClickGeneralMode()
  {
    if (Input.touchCount > 1)
      return;
    this.SendNetworkGetStageNormalAccomplishmentsInAct();
  }

  /// <summary>
  /// Builds the stage label as "act-stage", so act 3 stage 7 gives "3-7". It logs nothing if the
  /// player entity does not exist yet. The DP value comes from attack power and EP from defense
  /// power.
  /// </summary>
  private void AnalyticsDungeonStartLog(int act, int stageInAct, int level, int guardianLevel)
  {
    string difficulty = "ELITE";
    string stage = string.Format("{0}-{1}", act, stageInAct);
    string currentClassType = EodDataManager.Get.selectClassType.ToString();
    if (EodEntityManager.Get.MyEntity == null)
      return;
    EodAbilityStatus combateAblility = EodEntityManager.Get.MyEntity.GetCombateAblility();
    int characterCP = combateAblility.GetBattlePower();
    int characterDP = (int) combateAblility.GetAttackPow(true);
    int characterEP = (int) combateAblility.GetDefensePower();
    int characterHP = (int) combateAblility.GetHealthPoint();
    AnalyticsManager.Instance.LogStartDungeon(difficulty, stage, currentClassType, level, guardianLevel, characterCP, characterDP, characterEP, characterHP);
  }

  /// <summary>
  /// Only records elite difficulty and makes no server call.
  /// </summary>
  public void OnClickEliteMode()
  {
    if (Input.touchCount > 1)
      return;
    this.m_Difficulty = 1;
  }

  /// <summary>
  /// The waiting UI is shown before sending. OnCompleteEnterStageElite removes it after handling
  /// any result. The transfer callback fills the request.
  /// </summary>
  private void SendNetworkEnterStageElite()
  {
    EodUIManager.Get.CreateWaitingUI(true, true, true);
    this.enterStageEliteEvent = EodNetworkManager.Get.GetEventHandlerTest<EnterStageEliteEvent>(eProtocolCode.EnterStageElite);
    this.enterStageEliteEvent.OnTransfer = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnterStageElite.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageElite.Response>.CallbackTransfer(this.OnTransferEnterStageElite);
    this.enterStageEliteEvent.OnComplete = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnterStageElite.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageElite.Response>.CallbackComplete(this.OnCompleteEnterStageElite);
    this.enterStageEliteEvent.Transfer();
  }

  /// <summary>
  /// ulong.Parse throws if the stored auto-login number is not numeric. When the auto-login record
  /// fails to load, authenticationNumber keeps its default value.
  /// </summary>
  private void OnTransferEnterStageElite(PelveBex.EvilOfDarkness.Protocol.Game.EnterStageElite.Request request)
  {
    CAutoLoginAccount account = new CAutoLoginAccount();
    if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account, eClass.None))
      request.authenticationNumber = ulong.Parse(account.strAutoLoginNumber);
    CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
    if (characterInfo != null)
    {
      request.stageCode = this.m_SelectStageGeneralTypeCode;
      request.characterId = characterInfo.CharacterID;
      request.autoUsingSequalceSkill = EodDataManager.Get.GetAutoConnectionSkillState(eInGameMode.eEliteStage);
      request.ignoreInventoryWarning = characterInfo.IgnoreInventoryWarning();
    }
    List<int> intList = new List<int>();
    // Adds one code per enabled growth ticket bonus, in the order Elite, Evol, Reinforce. With
    // only Elite and Reinforce enabled, the array holds two codes. The completion handler later
    // deducts the same tickets.
    if (EodDataManager.Get.CheckIncreaseTicket(eInGameMode.eEliteStage, eBonusType.Elite, false))
      intList.Add((int) characterInfo.GetWorthesType(eEquipType.GrowthTicket_Elite).GeneralTypeCode);
    if (EodDataManager.Get.CheckIncreaseTicket(eInGameMode.eEliteStage, eBonusType.Evol, false))
      intList.Add((int) characterInfo.GetWorthesType(eEquipType.GrowthTicket_Evol).GeneralTypeCode);
    if (EodDataManager.Get.CheckIncreaseTicket(eInGameMode.eEliteStage, eBonusType.Reinforce, false))
      intList.Add((int) characterInfo.GetWorthesType(eEquipType.GrowthTicket_Reinforce).GeneralTypeCode);
    request.applyEnchantedEffects = intList.ToArray();
  }

  /// <summary>
  /// Result 0 with a response commits the entry and loads the gameplay scene. Two specific result
  /// codes show their own OK messages. Any other result only removes the waiting UI.
  /// </summary>
  private void OnCompleteEnterStageElite(int result, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageElite.Response response)
  {
    switch (result)
    {
      case 0:
        if (response == null)
          break;
        EodSpeechBubbleManager.Get.RemoveAllSpeechBubble();
        this.StartGamePlay = true;
        EodUIStageInformationPopup uiStageInformationPopup = EodUIManager.Get.GenerateUIUnit("StageInformationPopup", null) as EodUIStageInformationPopup;
        if (uiStageInformationPopup != null)
        {
          CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
          if (characterInfo != null)
          {
            characterInfo.AdmissionRechargeDateTime = response.admissionRechargeDateTime;
            EodGameManager.Get.ServerdateTime = response.nowTime;
            // Applies the admission amount returned by the server to the ticket count. The sign
            // and size come from the response.
            characterInfo.AddWorthesItemCount(eEquipType.Ticket, response.admission, true);
            this.m_SoundConsumeKey.Play();
            // Completes the ticket-use quest if any bonus ticket was enabled, then deducts one of
            // each enabled ticket, matching the codes sent in the request.
            if (EodDataManager.Get.CheckIncreaseTicket(eInGameMode.eEliteStage, eBonusType.Elite, false) || EodDataManager.Get.CheckIncreaseTicket(eInGameMode.eEliteStage, eBonusType.Evol, false) || EodDataManager.Get.CheckIncreaseTicket(eInGameMode.eEliteStage, eBonusType.Reinforce, false))
              EodQuestManager.Get.SetState(eQuestKindType.IncreaseTicketUse, EodQuestEvent.eQuestState.Completed, -1);
            if (EodDataManager.Get.CheckIncreaseTicket(eInGameMode.eEliteStage, eBonusType.Elite, false))
              characterInfo.AddWorthesItemCount(eEquipType.GrowthTicket_Elite, -1, false);
            if (EodDataManager.Get.CheckIncreaseTicket(eInGameMode.eEliteStage, eBonusType.Evol, false))
              characterInfo.AddWorthesItemCount(eEquipType.GrowthTicket_Evol, -1, false);
            if (EodDataManager.Get.CheckIncreaseTicket(eInGameMode.eEliteStage, eBonusType.Reinforce, false))
              characterInfo.AddWorthesItemCount(eEquipType.GrowthTicket_Reinforce, -1, false);
            // Recording the last played act makes the next initialisation open on this act.
            characterInfo.StageEliteInfoData.lastPlayedActElite = this.m_NowAct;
            characterInfo.StageEliteInfoData.lastPlayedStageNumberInActElite = this.m_Nowstage;
            PelveBex.EvilOfDarkness.Data.StageInfo stageInfo = characterInfo.FindEliteStage(this.NowAct, this.Nowstage);
            // Lowers the local remaining play count so the map reflects this entry without a
            // refetch.
            if (stageInfo != null)
              --stageInfo.remainPlayCount;
            this.AnalyticsDungeonStartLog(this.m_NowAct, this.m_Nowstage, (int) characterInfo.Level, (int) characterInfo.GuardianLevel);
          }
        }
        // Stage code and stage auth number are stored before the scene load so the gameplay scene
        // can read them.
        EodDataManager.Get.CurrentSelectedStageCode = this.m_SelectStageGeneralTypeCode;
        EodDataManager.Get.m_nowStageAuthNumber = response.stageAuthNumber;
        this.OnClose();
        EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.GamePlay, eInGameMode.eEliteStage);
        break;
      case 2342:
        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(244), null, null, null);
        break;
      case 2061:
        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
        string text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(232);
        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, text, null, null, null);
        break;
    }
    EodUIManager.Get.RemoveWaitingUI();
  }

  /// <summary>
  /// Fetches normal accomplishments for the mode switch. The waiting UI is requested without the
  /// loading display.
  /// </summary>
  private void SendNetworkGetStageNormalAccomplishmentsInAct()
  {
    EodUIManager.Get.CreateWaitingUI(false, true, true);
    this.getStageNormalAccomplishmentsInActEvent = EodNetworkManager.Get.GetEventHandlerTest<GetStageNormalAccomplishmentsInActEvent>(eProtocolCode.GetStageNormalAccomplishmentsInAct);
    this.getStageNormalAccomplishmentsInActEvent.OnTransfer = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetStageNormalAccomplishmentsInAct.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetStageNormalAccomplishmentsInAct.Response>.CallbackTransfer(this.OnTransferGetStageNormalAccomplishmentsInAct);
    this.getStageNormalAccomplishmentsInActEvent.OnComplete = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetStageNormalAccomplishmentsInAct.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetStageNormalAccomplishmentsInAct.Response>.CallbackComplete(this.OnCompleteGetStageNormalAccomplishmentsInAct);
    this.getStageNormalAccomplishmentsInActEvent.Transfer();
  }

  /// <summary>
  /// Requests the last played normal act, with 0 mapped to act 1 and the value cast to sbyte.
  /// </summary>
  private void OnTransferGetStageNormalAccomplishmentsInAct(PelveBex.EvilOfDarkness.Protocol.Game.GetStageNormalAccomplishmentsInAct.Request request)
  {
    CAutoLoginAccount account = new CAutoLoginAccount();
    if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account, eClass.None))
      request.authenticationNumber = ulong.Parse(account.strAutoLoginNumber);
    CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
    if (characterInfo != null)
    {
      request.characterId = characterInfo.CharacterID;
      if (characterInfo.StageNormalInfoData.lastPlayedActNormal == 0)
        request.actNumber = 1;
      else
        request.actNumber = (sbyte) characterInfo.StageNormalInfoData.lastPlayedActNormal;
    }
  }

  /// <summary>
  /// With a response, it stores the act reward record and feeds the star widget the summed grades.
  /// Each returned stage is marked open with its grade. A cleared stage opens the next one: stage
  /// 10 or higher opens stage 1 of the next act, so act 2 stage 10 opens act 3 stage 1. It then
  /// hides this screen and shows "StageSelect" with the same totals.
  /// </summary>
  private void OnCompleteGetStageNormalAccomplishmentsInAct(int result, PelveBex.EvilOfDarkness.Protocol.Game.GetStageNormalAccomplishmentsInAct.Response response)
  {
    if (response != null)
    {
      this.m_ObjActList.ForEach((obj => NGUITools.SetActive(obj.ActObject, false)));
      EodUIEliteStageSelect.UIActToggleData uiActToggleData = this.m_ObjActList.Find((act => act.ActNum == this.m_ActNowCount));
      if (uiActToggleData != null)
      {
        NGUITools.SetActive(uiActToggleData.ActObject, true);
        NGUITools.SetActive(this.m_DragPanel, true);
      }
      CharacterInfo selectedCharacter = EodDataManager.Get.SelectedCharacter;
      StringBuilder stringBuilder = new StringBuilder();
      if (selectedCharacter != null)
      {
        stringBuilder.AppendLine("response.actRecordNormal.actClearRewardGrade : " + response.actRecordNormal.rewardedClearGrade);
        stringBuilder.AppendLine("response.actRecordNormal.actNumber : " + response.actRecordNormal.actNumber);
        stringBuilder.AppendLine("response.actRecordNormal.repeatCount : " + response.actRecordNormal.repeatCount);
        stringBuilder.AppendLine("response.actRecordNormal.ReceivedFirstReward : " + response.actRecordNormal.receivedFirstReward);
        selectedCharacter.StageActRewardInfo.ActNo = response.actRecordNormal.actNumber;
        selectedCharacter.StageActRewardInfo.RefeatCount = response.actRecordNormal.repeatCount;
        selectedCharacter.StageActRewardInfo.actClearRewardGrade = response.actRecordNormal.rewardedClearGrade;
        selectedCharacter.StageActRewardInfo.ReceivedFirstReward = response.actRecordNormal.receivedFirstReward;
        this.InitStarAccumulationReward(response.sumOfStageNormalClearGrades + response.sumOfStageEliteClearGrades, response.actRecordNormal, response.actRecordElite);
        if (response.accomplishments != null)
        {
          foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.StageNormal accomplishment in response.accomplishments)
          {
            stringBuilder.AppendLine("stageInfo.stageNumberInAct : " + accomplishment.stageNumberInAct);
            PelveBex.EvilOfDarkness.Data.StageInfo stageInfo1 = selectedCharacter.FindNormalStage(accomplishment.actNumber, accomplishment.stageNumberInAct);
            stageInfo1.clearGrade = accomplishment.clearGrade;
            stageInfo1.isOpen = true;
            if (accomplishment.clearGrade != 0)
            {
              if (accomplishment.stageNumberInAct >= 10)
              {
                PelveBex.EvilOfDarkness.Data.StageInfo stageInfo2 = selectedCharacter.FindNormalStage(accomplishment.actNumber + 1, 1);
                if (stageInfo2 != null)
                  stageInfo2.isOpen = true;
              }
              else
              {
                PelveBex.EvilOfDarkness.Data.StageInfo stageInfo2 = selectedCharacter.FindNormalStage(accomplishment.actNumber, accomplishment.stageNumberInAct + 1);
                if (stageInfo2 != null)
                  stageInfo2.isOpen = true;
              }
            }
          }
        }
      }
      this.SetVisible(false);
      this.m_Difficulty = 0;
      // Pushing NormalStageWindow is what lets EliteStageSeletBack pop this state later.
      EodStateManager.Get.InState(eStatePosition.NormalStageWindow);
      EodUIManager.Get.SetVisible("StageSelect", true);
      EodUIStageSelect uiStageSelect = EodUIManager.Get.GenerateUIUnit("StageSelect", null) as EodUIStageSelect;
      if (uiStageSelect != null)
        uiStageSelect.InitStarAccumulationReward(response.sumOfStageNormalClearGrades + response.sumOfStageEliteClearGrades, response.actRecordNormal, response.actRecordElite);
    }
    EodUIManager.Get.RemoveWaitingUI();
  }

  /// <summary>
  /// Resets IsProtocolComplete, creates the waiting UI with showLoadingUI as its first argument,
  /// and registers transfer, completion and post-transfer callbacks before sending.
  /// </summary>
  public void SendNetworkGetStageEliteAccomplishmentsInAct(bool showLoadingUI = false)
  {
    this.IsProtocolComplete = false;
    EodUIManager.Get.CreateWaitingUI(showLoadingUI, true, true);
    this.getStageEliteAccomplishmentsInActEvent = EodNetworkManager.Get.GetEventHandlerTest<GetStageEliteAccomplishmentsInActEvent>(eProtocolCode.GetStageEliteAccomplishmentsInAct);
    this.getStageEliteAccomplishmentsInActEvent.OnTransfer = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetStageEliteAccomplishmentsInAct.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetStageEliteAccomplishmentsInAct.Response>.CallbackTransfer(this.OnTransferGetStageEliteAccomplishmentsInAct);
    this.getStageEliteAccomplishmentsInActEvent.OnComplete = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetStageEliteAccomplishmentsInAct.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetStageEliteAccomplishmentsInAct.Response>.CallbackComplete(this.OnCompleteGetStageEliteAccomplishmentsInAct);
    this.getStageEliteAccomplishmentsInActEvent.OnPostTransfer = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetStageEliteAccomplishmentsInAct.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetStageEliteAccomplishmentsInAct.Response>.CallbackPostTransfer(this.OnPostTransfer);
    this.getStageEliteAccomplishmentsInActEvent.Transfer();
  }

  private void OnTransferGetStageEliteAccomplishmentsInAct(
    PelveBex.EvilOfDarkness.Protocol.Game.GetStageEliteAccomplishmentsInAct.Request request)
  {
    CAutoLoginAccount account = new CAutoLoginAccount();
    if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account, eClass.None))
      request.authenticationNumber = ulong.Parse(account.strAutoLoginNumber);
    // Uses the act already stored by SetActChange, cast to sbyte.
    request.actNumber = (sbyte) this.m_ActNowCount;
    CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
    if (characterInfo != null)
      request.characterId = characterInfo.CharacterID;
  }

  /// <summary>
  /// Like the normal handler, but also copies remaining play count and reset count, and uses the
  /// same open-next-stage rule. If visible, it redraws the requested act. Otherwise
  /// SetVisible(true) runs the full initialisation, which picks the act from quest or last played
  /// data. A null response restores the previous act.
  /// </summary>
  private void OnCompleteGetStageEliteAccomplishmentsInAct(int result, PelveBex.EvilOfDarkness.Protocol.Game.GetStageEliteAccomplishmentsInAct.Response response)
  {
    if (response != null)
    {
      this.m_ObjActList.ForEach((obj => NGUITools.SetActive(obj.ActObject, false)));
      EodUIEliteStageSelect.UIActToggleData uiActToggleData = this.m_ObjActList.Find((act => act.ActNum == this.m_ActNowCount));
      if (uiActToggleData != null)
      {
        NGUITools.SetActive(uiActToggleData.ActObject, true);
        NGUITools.SetActive(this.m_DragPanel, true);
      }
      StringBuilder stringBuilder = new StringBuilder();
      CharacterInfo selectedCharacter = EodDataManager.Get.SelectedCharacter;
      if (selectedCharacter != null)
      {
        stringBuilder.AppendLine("response.actRecordElite.actClearRewardGrade : " + response.actRecordElite.rewardedClearGrade);
        stringBuilder.AppendLine("response.actRecordElite.actNumber : " + response.actRecordElite.actNumber);
        stringBuilder.AppendLine("response.actRecordElite.repeatCount : " + response.actRecordElite.repeatCount);
        stringBuilder.AppendLine("response.actRecordElite.receivedFirstReward : " + response.actRecordElite.receivedFirstReward);
        selectedCharacter.StageActRewardInfo.ActNo = response.actRecordElite.actNumber;
        selectedCharacter.StageActRewardInfo.RefeatCount = response.actRecordElite.repeatCount;
        selectedCharacter.StageActRewardInfo.actClearRewardGrade = response.actRecordElite.rewardedClearGrade;
        selectedCharacter.StageActRewardInfo.ReceivedFirstReward = response.actRecordElite.receivedFirstReward;
        this.InitStarAccumulationReward(response.sumOfStageNormalClearGrades + response.sumOfStageEliteClearGrades, response.actRecordNormal, response.actRecordElite);
        if (response.accomplishments != null)
        {
          foreach (StageElite accomplishment in response.accomplishments)
          {
            stringBuilder.AppendLine("stageInfo.stageNumberInAct : " + accomplishment.stageNumberInAct);
            PelveBex.EvilOfDarkness.Data.StageInfo stageInfo1 = selectedCharacter.FindEliteStage(accomplishment.actNumber, accomplishment.stageNumberInAct);
            stageInfo1.clearGrade = accomplishment.clearGrade;
            stageInfo1.isOpen = true;
            stageInfo1.remainPlayCount = accomplishment.remainPlayCount;
            stageInfo1.resetCount = accomplishment.resetCount;
            if (accomplishment.clearGrade != 0)
            {
              if (accomplishment.stageNumberInAct >= 10)
              {
                PelveBex.EvilOfDarkness.Data.StageInfo stageInfo2 = selectedCharacter.FindEliteStage(accomplishment.actNumber + 1, 1);
                if (stageInfo2 != null)
                  stageInfo2.isOpen = true;
              }
              else
              {
                PelveBex.EvilOfDarkness.Data.StageInfo stageInfo2 = selectedCharacter.FindEliteStage(accomplishment.actNumber, accomplishment.stageNumberInAct + 1);
                if (stageInfo2 != null)
                  stageInfo2.isOpen = true;
              }
            }
          }
        }
      }
      if (this.visible)
        this.SetStageSelectAct();
      else
        this.SetVisible(true);
    }
    else
      this.m_ActNowCount = this.m_ActBeforeCount;
    EodUIManager.Get.RemoveWaitingUI();
  }

  /// <summary>
  /// Runs after the elite accomplishments exchange and marks it complete for pollers of
  /// IsProtocolComplete.
  /// </summary>
  private void OnPostTransfer()
  {
    this.IsProtocolComplete = true;
  }

  /// <summary>
  /// Serializable so acts can be set up in the inspector. SetAct and both completion handlers match
  /// entries by ActNum, which defaults to 1.
  /// </summary>
  [Serializable]
  public class UIActToggleData
  {
    public GameObject ActObject;
    public int ActNum = 1;
  }
}
