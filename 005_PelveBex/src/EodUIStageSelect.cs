/*
 * Drives the normal-mode stage selection screen: it shows one act at a time, lets the player page
 * between acts by button or swipe, and opens a stage information popup for a stage the player has
 * unlocked. Changing act sends a request for that act's normal accomplishments; the reply marks
 * stages open and cleared, unlocks the stage that follows each cleared one, refreshes the star
 * reward widget and then shows the act. Entering a stage sends an enter request; a successful
 * reply updates tickets, gold and last-played records, then loads the dungeon scene. Switching to
 * elite mode fetches elite accomplishments first, then hides this screen and shows the elite
 * selection screen. Tutorial steps raise one of two panels above the rest and complete the step
 * when the matching action is taken.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnterStageNormal;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetStageNormalAccomplishmentsInAct;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetStageEliteAccomplishmentsInAct;
using PelveBex.EvilOfDarkness.Client;

using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using Stage = PelveBex.EvilOfDarkness.GameDatascript.Stage;
using StageNormal = PelveBex.EvilOfDarkness.Protocol.Common.Data.StageNormal;


/// <summary>
/// Screen controller that shares act, stage, difficulty and tutorial state with the popups and
/// network callbacks it starts, so the order of calls matters: act fields are set before a request
/// is sent and read again in its callbacks.
/// </summary>
public sealed class EodUIStageSelect : EodUIBase
{
    public EodUIStarAccumulationReward m_starAccumulationReward;
    /// <summary>
    /// Panels that tutorial steps lift to m_tutorialPanelDepth; index 0 and index 1 are raised by
    /// the two stage-select tutorial groups, and the first panel's depth is taken as the shared
    /// base depth.
    /// </summary>
    public UIPanel[] m_tutorialStagePanel;

    public GameObject m_tutorialMainPanel;

    
    /// <summary>
    /// Set after a successful stage entry so OnEventChangeStage sends no second enter request;
    /// cleared again each time the screen is initialized.
    /// </summary>
    private bool StartGamePlay = false;
    /// <summary>
    /// Blocks further act swipes after one swipe has fired, until the press on the drag panel is
    /// released.
    /// </summary>
    private bool StagePanelPress = false;
    public GameObject m_DragPanel;

    /// <summary>
    /// Stage code of the stage being entered, looked up from the stage table and sent in the enter
    /// request.
    /// </summary>
    public int m_SelectStageGeneralTypeCode = 0;
    /// <summary>
    /// Act and stage number in that act of the stage picked on the map, both 1-based; used for the
    /// popup, the stage-table lookup and the last-played record.
    /// </summary>
    public int m_NowAct;
    public int m_Nowstage;
    /// <summary>
    /// 0 while normal mode is chosen and 1 after the elite accomplishments reply arrives.
    /// </summary>
    private int m_Difficulty = 0;
    public int NowAct
    {
        set
        {
            m_NowAct = value;
        }
        get
        {
            return m_NowAct;
        }
    }
    public int Nowstage
    {
        set
        {
            m_Nowstage = value;
        }
        get
        {
            return m_Nowstage;
        }
    }
    public int Difficulty
    {
        set
        {
            m_Difficulty = value;
        }
        get
        {
            return m_Difficulty;
        }
    }
    /// <summary>
    /// 1-based act currently shown or being requested; also the act number sent in the normal
    /// accomplishments request.
    /// </summary>
    public int m_ActNowCount;
    /// <summary>
    /// Number of acts, taken from the length of m_ObjActList, so swiping or the next button stops
    /// at the last configured act.
    /// </summary>
    public int m_ActMaxCount;
    /// <summary>
    /// Act to restore after the enter-stage reply, which copies it back into m_ActNowCount in every
    /// case.
    /// </summary>
    public int m_ActBeforeCount;

    public int m_basePanelDepth;
    public int m_tutorialPanelDepth;

    /// <summary>
    /// Tutorial general code that a stage click must match to complete the running tutorial step;
    /// -1 means no step is armed.
    /// </summary>
    public int m_progressTutorialCode;

    public UIPlaySound m_SoundConsumeKey;
    
    public GameObject hotTimeEventRoot;

    public UILabel labelNormalStageDesc;
    public UILabel labelEliteStageDesc;

    private EnterStageNormalEvent enterStageNormalEvent;
    private GetStageNormalAccomplishmentsInActEvent getStageNormalAccomplishmentsInActEvent;
    private GetStageEliteAccomplishmentsInActEvent getStageEliteAccomplishmentsInActEvent;

    /// <summary>
    /// Act roots with their act numbers; SetAct indexes this list by act number minus one, so
    /// entries are expected in act order starting at 1.
    /// </summary>
    public List<UIActToggleData> m_ObjActList = new List<UIActToggleData>();
    private void Awake()
    {
        // Press and drag handlers go on the drag panel once, when the component wakes, rather than
        // each time the screen opens.
        SetDragPanel();
    }

    private void Update()
    {
        
    }
    
    public void ActiveTutorialMainPanel(bool bCheck)
    {
        NGUITools.SetActive(m_tutorialMainPanel, bCheck);
    }
    
    /// <summary>
    /// Serialized pairing of one act's root object with its act number, so the inspector can list
    /// acts; ActNum defaults to 1.
    /// </summary>
    [Serializable]
    public class UIActToggleData
    {
        public GameObject ActObject;
        public int ActNum = 1;
    }
    
    /// <summary>
    /// Passes the combined normal and elite star total and both act records to the star reward
    /// widget.
    /// </summary>
    public void InitStarAccumulationReward(int nTotalStarCount, StageNormalActRecord actRecordNormal , StageEliteActRecord actRecordElite)
    {
        m_starAccumulationReward.SetStarAccumulationReward(nTotalStarCount, actRecordNormal, actRecordElite);            
    }

    /// <summary>
    /// Fills the normal and elite description labels with text for the current language, using the
    /// text keys 6028 and 6029.
    /// </summary>
    void InitializeText()
    {
        labelNormalStageDesc.text = string.Empty;
        labelEliteStageDesc.text = string.Empty;

        labelNormalStageDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6028);
        labelEliteStageDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6029);
    }

    /// <summary>
    /// Runs each time the screen becomes visible: it resets alpha, texts and tutorial depths,
    /// records the STAGE UI state, clears the entry and swipe guards, chooses the starting act and
    /// shows it, then builds the hot time event entries.
    /// </summary>
    private void InitializeStageSelect()
    {
        

        SetAlpha(1f);

        InitializeText();

        // Only the first panel is read, because the loop breaks at once; with an empty array
        // m_basePanelDepth keeps its old value.
        foreach (UIPanel panel in m_tutorialStagePanel)
        {
            m_basePanelDepth = panel.depth;
            break;
        }
      

        m_tutorialPanelDepth = 520;

        ActiveTutorialMainPanel(false);
        // Passing -1 disarms any tutorial step and puts every tutorial panel back to the base
        // depth.
        SetTutorialBasePanelDepth(-1);

        EodSceneManager.Get.eNowSceneUIState = eNowSceneUIState.STAGE;

        StartGamePlay = false;
        StagePanelPress = false;

        // The act must be chosen before SetStageSelectAct, which shows m_ActNowCount.
        InitBaseNormalStageAct();
        SetStageSelectAct();

        //핫타임 이벤트
        EodUIStageHotTimeEvent.GenerateHotTimeEvent(hotTimeEventRoot.transform);

    }
    /// <summary>
    /// Chooses the act to open on: right after a dungeon clear flagged by the quest manager it uses
    /// the main quest's act and clears the flag so the next opening falls back to the saved act;
    /// otherwise it uses the last played normal act, with 0 read as act 1. With no character info
    /// the act is left unchanged.
    /// </summary>
    public void InitBaseNormalStageAct()
    {
        CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (charInfo != null)
        {
            if(EodQuestManager.Get.IsProcessDungeonClear == true)
            {
                EodQuestManager.Get.IsProcessDungeonClear = false;
                if (EodQuestManager.Get.MainQuestData != null)
                {
                    m_ActNowCount = EodQuestManager.Get.MainQuestData.actNumber;                
                }
            }
            else
            {
                //저장된 액트
                m_ActNowCount = charInfo.StageNormalInfoData.lastPlayedActNormal == 0 ? 1 : charInfo.StageNormalInfoData.lastPlayedActNormal;

            }
        }
    }

    /// <summary>
    /// Stores the tutorial code that a stage click must match, then returns every tutorial panel to
    /// the base depth so none is raised.
    /// </summary>
    public void SetTutorialBasePanelDepth(int nCode )
    {

        // Overwritten at once by the next assignment, so the stored value is always nCode.
        m_progressTutorialCode = -1;

        m_progressTutorialCode = nCode;

       

        foreach (UIPanel panel in m_tutorialStagePanel)
        {
            panel.depth = m_basePanelDepth;
        }

    }

    /// <summary>
    /// Resets all tutorial panels to base depth, then raises exactly one: panel 0 for group
    /// eStageSelect_101, panel 1 for eStageSelect_102; any other group leaves all of them at base.
    /// </summary>
    public void SetNowProgressTutorialPanelDepth(eTutorialGroutType tutorialGroupType)
    {
        foreach (UIPanel panel in m_tutorialStagePanel)
        {
            panel.depth = m_basePanelDepth;
        }

        switch (tutorialGroupType)
        {
            case eTutorialGroutType.eStageSelect_101 :
                m_tutorialStagePanel[0].depth = m_tutorialPanelDepth;
                break;
            case eTutorialGroutType.eStageSelect_102 :
                m_tutorialStagePanel[1].depth = m_tutorialPanelDepth;
                break;
        }
    } 



    /// <summary>
    /// The act count is refreshed from the list before the act is shown, so m_ActMaxCount matches
    /// the configured acts.
    /// </summary>
    public void SetStageSelectAct()
    {
        m_ActMaxCount = m_ObjActList.Count;

        SetAct(m_ActNowCount);
    }

    public void SetDragPanel()
    {
        UIEventListener eventListener = UIEventListener.Get(m_DragPanel);
        eventListener.onPress = StagePressPlane;
        eventListener.onDrag = StageDragPlane;
    }

    /// <summary>
    /// Showing the screen always runs the full initialization; hiding only passes through to the
    /// base class.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible == true)
        {
            InitializeStageSelect();
        }
    }

    /// <summary>
    /// Shows the given act and makes it the rollback act too. ActNum must lie between 1 and the
    /// list count, because the list is indexed with ActNum - 1; for example act 3 sets up element
    /// 2.
    /// </summary>
    public void SetAct(int ActNum)
    {
		m_ActNowCount = ActNum;
		m_ActBeforeCount = m_ActNowCount;
               
        m_ObjActList[m_ActNowCount - 1].ActObject.GetComponent<EodUIStageAct>().SetStageAct();

        // All act roots are hidden first so exactly one act ends up active.
        m_ObjActList.ForEach(obj =>
        {
            NGUITools.SetActive(obj.ActObject, false);
        });

        UIActToggleData data = m_ObjActList.Find(act =>
        {
            return act.ActNum == ActNum;
        });
        // If no entry carries the act number, the first act root is shown instead.
        if (data != null)
        {
            NGUITools.SetActive(data.ActObject, true);
        }
        else
        {
            NGUITools.SetActive(m_ObjActList.First().ActObject, true);
        }
    }

    /// <summary>
    /// Only records the target act and asks the server for its accomplishments; the act is switched
    /// on screen in the reply handler.
    /// </summary>
    public void SetActChange(int ActNum)
    {
		m_ActNowCount = ActNum;

        SendNetworkGetStageNormalAccomplishmentsInAct();
    }

    /// <summary>
    /// Shows or hides the lobby's scene UI, fetching the lobby unit through the UI manager.
    /// </summary>
    private void SetLobbyUIState(bool visible)
    {
        EodUILobby lobbyUI = EodUIManager.Get.GenerateUIUnit("Lobby") as EodUILobby;
        if (lobbyUI != null)
        {
            lobbyUI.SetVisibleSceneUI(visible);
        }
    }

    /// <summary>
    /// Toggle callback: reads the toggle that fired and switches to normal difficulty only when it
    /// has become checked, so the callback for a toggle being unchecked does nothing.
    /// </summary>
    public void OnEventGeneralMode()
    {
        bool check = UIToggle.current.value;

        if (check == true)
        {
            m_Difficulty = 0;
        }
    }

    /// <summary>
    /// Toggle callback for elite mode: sets difficulty 1 only when the firing toggle is checked.
    /// </summary>
    public void OnEventEliteMode()
    {
        bool check = UIToggle.current.value;

        if (check == true)
        {
            m_Difficulty = 1;
        }
    }


    /// <summary>
    /// Opens the stage information popup for m_NowAct and m_Nowstage, pushes the info popup state
    /// and wires the popup's start button to OnEventChangeStage. The stage row is read from the
    /// stage table with 0 as the third key and passed to the popup as a NORMAL mode stage.
    /// </summary>
    public void ShowInfomationPopup(bool active)
    {
        EodUIStageInformationPopup informationPopup = EodUIManager.Get.GenerateUIUnit("StageInformationPopup") as EodUIStageInformationPopup;

        informationPopup.OnEventStartStage = OnEventChangeStage;

        if (informationPopup != null)
        {
            EodStateManager.Get.InState(eStatePosition.BaseStageInfoPopupState);

            informationPopup.SetVisible(active);

            informationPopup.InitDungeonState();

            Stage temp = EodGameDatascriptManager.Get.StageTable.GetData(m_NowAct, m_Nowstage, 0);
            if(temp != null)
            {
                informationPopup.SetDungeonStageInfo(eInGameMode.NORMAL , temp.generalTypeCode, temp.nameTextKey, temp.stageDescriptionKey,
                                                    temp.stageExp,temp.stageGold ,temp.rewardGeneralCode, -1, temp.entryCostAmount, temp.recommendAtk ,temp.addRewardGroupCode);
            }

        }
        else
        {
        }
    }

    /// <summary>
    /// Start button handler of the popup: looks the selected stage up again and sends the enter
    /// request with its stage code. When StartGamePlay is already set or the stage row is missing,
    /// no request is sent and the stage code stays 0.
    /// </summary>
    public void OnEventChangeStage()
    {
        m_SelectStageGeneralTypeCode = 0;

        if (StartGamePlay == false)
        {
            Stage stageData = EodGameDatascriptManager.Get.StageTable.GetData(m_NowAct, m_Nowstage, 0);
            if (stageData != null)
            {
                m_SelectStageGeneralTypeCode = stageData.generalTypeCode;
                SendNetworkEnterStageNormal();
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// Entry point used when a stage is chosen from outside the map, for instance by act 2, stage
    /// 4; it skips the open check that OnClickStageItem makes.
    /// </summary>
    public void SelectStageItem(int actNumber, int stageNumber)
    {
        m_NowAct = actNumber;
        m_Nowstage = stageNumber;

        ShowInfomationPopup(true);
    }

    /// <summary>
    /// On release of the drag panel the swipe guard is cleared so the next drag can change act
    /// again.
    /// </summary>
    void StagePressPlane(GameObject go, bool isPressed)
    {
        if (isPressed == false)
        {
            StagePanelPress = false;
        }
    }

    /// <summary>
    /// Turns a drag into an act change: a step with delta.x below -20 moves to the next act and one
    /// above 20 to the previous act, within 1 and m_ActMaxCount. The drag panel is disabled until
    /// the accomplishments reply turns it on again, and the swipe guard stops a long drag from
    /// skipping several acts.
    /// </summary>
    void StageDragPlane(GameObject go, Vector2 delta)
    {
        if (StagePanelPress == true)
            return;

        if (delta.x < -20.0f)
        {
            if (m_ActNowCount < m_ActMaxCount)
            {
                StagePanelPress = true;
                NGUITools.SetActive(m_DragPanel, false);

                m_ActBeforeCount = m_ActNowCount;
                SetActChange(m_ActNowCount + 1);
            }

        }
        if (delta.x > 20.0f)
        {
            if (m_ActNowCount > 1)
            { 
                StagePanelPress = true;
                NGUITools.SetActive(m_DragPanel, false);

                m_ActBeforeCount = m_ActNowCount;
                SetActChange(m_ActNowCount - 1);
            }

        }

    }

    /// <summary>
    /// Tells whether a normal stage is open for the selected character, returning false when the
    /// character or the stage record is missing.
    /// </summary>
    public bool CheckStageClear(int act, int stage)
    {
        bool result = false;

        CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (charInfo != null)
        {
            // Stages are numbered across acts in steps of ten: act 2, stage 3 gives (2 - 1) * 10 +
            // 3 = 13.
            int nNowStage = (act - 1) * 10 + stage;
            StageInfo stageInfo = charInfo.GetNormalStage(nNowStage);
            if (stageInfo != null)
            {
                result = stageInfo.isOpen;
            }
        }

        return result;
    }

    /// <summary>
    /// Loads the saved last-played normal stage for the selected character slot and returns whether
    /// loading succeeded; only slots 0 to 5 have registry keys, so any other slot returns false.
    /// </summary>
    public bool LoadLastPlayNormalStage()
    {
        bool result = false;
        CStagePlayData Data = new CStagePlayData();

        switch (EodDataManager.Get.SelectCharacterID)
        {
            case 0:
                result = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot0_Class, Data, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE);
                break;
            case 1:
                result = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot1_Class, Data, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE);
                break;
            case 2:
                result = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot2_Class, Data, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE);
                break;
            case 3:
                result = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot3_Class, Data, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE);
                break;
            case 4:
                result = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot4_Class, Data, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE);
                break;
            case 5:
                result = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot5_Class, Data, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE);
                break;
        }

        return result;
    }

    /// <summary>
    /// Same registry lookup as LoadLastPlayNormalStage but returns the data object; for a slot
    /// outside 0 to 5, or a failed load, the returned object is freshly constructed and not filled
    /// from the registry.
    /// </summary>
    public CStagePlayData LoadLastPlayNormalStageData()
    {
        CStagePlayData Data = new CStagePlayData();

        switch (EodDataManager.Get.SelectCharacterID)
        {
            case 0:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot0_Class, Data, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE);
                break;
            case 1:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot1_Class, Data, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE);
                break;
            case 2:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot2_Class, Data, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE);
                break;
            case 3:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot3_Class, Data, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE);
                break;
            case 4:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot4_Class, Data, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE);
                break;
            case 5:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot5_Class, Data, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE);
                break;
        }

        return Data;
    }

    /// <summary>
    /// Map stage click: ignored during multi-touch. A stage that is not open shows an OK message
    /// with text key 12; an open stage becomes the selection and opens the info popup.
    /// </summary>
    public void OnClickStageItem(GameObject target)
    {
        if (UnityEngine.Input.touchCount > 1)
            return;

        if (CheckStageClear(target.GetComponent<EodUIStageMapItem>().m_NowAct, target.GetComponent<EodUIStageMapItem>().m_NowStage) == false)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(12), null, null, null);

            return;
        }
        else
        {
            m_NowAct = target.GetComponent<EodUIStageMapItem>().m_NowAct;
            m_Nowstage = target.GetComponent<EodUIStageMapItem>().m_NowStage;

            ShowInfomationPopup(true);

            // If the running tutorial step is the one armed on this screen, the click completes
            // it: the tutorial overlay is hidden, depths are reset, the code is disarmed and the
            // step is reported and ended.
            if (EodTutorialManager.Get.m_nowProgressTutorialData != null)
            {
                if (EodTutorialManager.Get.GetNowTutorialGeneralCode() == m_progressTutorialCode)
                {
                    ActiveTutorialMainPanel(false);

                    SetTutorialBasePanelDepth(-1);

                    m_progressTutorialCode = -1;
                    EodTutorialManager.Get.SendCompleteTutorialCode();
                    EodTutorialManager.Get.EndNowProgressTutorial();
                }
            }
        }
    }

    /// <summary>
    /// Ignores multi-touch, then hides the screen; also called after a successful stage entry
    /// before the dungeon scene loads.
    /// </summary>
    private void OnClose()
    {
        if (UnityEngine.Input.touchCount > 1)
            return;

        SetVisible(false);
    }

    /// <summary>
    /// Back button: leaves the current state through the state manager instead of hiding the screen
    /// directly.
    /// </summary>
    private void OnClickBack()
    {
        if (UnityEngine.Input.touchCount > 1)
            return;

        EodStateManager.Get.OutState();
    }

    /// <summary>
    /// Returns to the lobby: records the LOBBY UI state, hides this screen and resets the lobby
    /// contents only when the lobby unit exists and is visible.
    /// </summary>
    public void StageUIBack()
    {
        EodSceneManager.Get.eNowSceneUIState = eNowSceneUIState.LOBBY;

        SetVisible(false);

        EodUILobby lobbyUI = EodUIManager.Get.GenerateUIUnit("Lobby") as EodUILobby;
        if (lobbyUI && lobbyUI.Visible)
        {
            lobbyUI.ContentsUIReset();
        }
    }

    /// <summary>
    /// Previous-act button: from act 1 it does nothing; otherwise it saves the current act for
    /// rollback and requests the act below.
    /// </summary>
    public void OnClickBeforeAct()
    {
        if (UnityEngine.Input.touchCount > 1)
            return;

            if (m_ActNowCount > 1)
            {
                m_ActBeforeCount = m_ActNowCount;
                SetActChange(m_ActNowCount -1);
            }
    }

    /// <summary>
    /// Next-act button: stops at m_ActMaxCount, so with 5 acts a press on act 5 does nothing.
    /// </summary>
    public void OnClickNextAct()
    {
        if (UnityEngine.Input.touchCount > 1)
            return;

            if (m_ActNowCount < m_ActMaxCount)
            {
                m_ActBeforeCount = m_ActNowCount;
                SetActChange(m_ActNowCount +1);
            }
    }

    /// <summary>
    /// Switches back to normal difficulty without any request.
    /// </summary>
    public void OnClickGeneralMode()
    {
        if (UnityEngine.Input.touchCount > 1)
            return;

        m_Difficulty = 0;
    }

    /// <summary>
    /// Does not change the difficulty here; the elite reply sets it to 1 and opens the elite
    /// screen.
    /// </summary>
    public void OnClickEliteMode()
    {
        if (UnityEngine.Input.touchCount > 1)
            return;

        SendNetworkGetStageEliteAccomplishmentsInAct();
    }

    /// <summary>
    /// Logs a dungeon start to analytics with difficulty fixed to NORMAL and a name built as
    /// act-stage, for example act 3 stage 7 gives "3-7". Logs nothing when the player entity does
    /// not exist yet, since power and stats are read from it.
    /// </summary>
    private void AnalyticsDungeonStartLog(int act, int stageInAct, int level, int guardianLevel)
    {
        string difficulty = "NORMAL";
        string dungeonName = string.Format("{0}-{1}", act, stageInAct);
       
        string classType = EodDataManager.Get.selectClassType.ToString();

        if (EodEntityManager.Get.MyEntity == null)
            return;

        EodAbilityStatus charAbility = EodEntityManager.Get.MyEntity.GetCombateAblility();

        int charPower = charAbility.GetBattlePower();
        int attackPower = (int)charAbility.GetAttackPow(true);
        int defencePower = (int)charAbility.GetDefensePower();
        int hp = (int)charAbility.GetHealthPoint();

        AnalyticsManager.Instance.LogStartDungeon(difficulty, dungeonName, classType, level, guardianLevel, charPower, attackPower, defencePower, hp);                                                       
    }

    /// <summary>
    /// Shows the waiting UI and sends the enter-stage request; the request body is filled in
    /// OnTransferEnterStageNormal and the reply handled in OnCompleteEnterStageNormal.
    /// </summary>
    private void SendNetworkEnterStageNormal()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        enterStageNormalEvent = EodNetworkManager.Get.GetEventHandlerTest<EnterStageNormalEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.EnterStageNormal);
        enterStageNormalEvent.OnTransfer = OnTransferEnterStageNormal;
        enterStageNormalEvent.OnComplete = OnCompleteEnterStageNormal;
        enterStageNormalEvent.Transfer();
    }

    /// <summary>
    /// Fills the enter request with the saved auto-login number, when one is stored, and the
    /// character, stage code and option flags. Each bonus ticket type that is active for normal
    /// mode adds that ticket's general type code to the list of applied effects.
    /// </summary>
    private void OnTransferEnterStageNormal(PelveBex.EvilOfDarkness.Protocol.Game.EnterStageNormal.Request request)
    {
        CAutoLoginAccount Account = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, Account, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE))
        {
            request.authenticationNumber = UInt64.Parse(Account.strAutoLoginNumber);
        }

        CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (charInfo != null)
        {
            request.characterId = charInfo.CharacterID;
            request.stageCode = m_SelectStageGeneralTypeCode;
            request.autoUsingSequalceSkill = EodDataManager.Get.GetAutoConnectionSkillState(eInGameMode.NORMAL);
            request.ignoreInventoryWarning = charInfo.IgnoreInventoryWarning();
        }

        List<int> list = new List<int>();

        if (EodDataManager.Get.CheckIncreaseTicket(eInGameMode.NORMAL, eBonusType.EXP) == true)
        {
            list.Add((int)charInfo.GetWorthesType(eEquipType.LifeTicketByExpDungeon3Get).GeneralTypeCode);
        }
        if (EodDataManager.Get.CheckIncreaseTicket(eInGameMode.NORMAL, eBonusType.GOLD) == true)
        {
            list.Add((int)charInfo.GetWorthesType(eEquipType.LifeTicketByGoldDungeon3Get).GeneralTypeCode);
        }
        if (EodDataManager.Get.CheckIncreaseTicket(eInGameMode.NORMAL, eBonusType.ITEM) == true)
        {
            list.Add((int)charInfo.GetWorthesType(eEquipType.LifeTicketByItemDungeon3Get).GeneralTypeCode);
        }

        request.applyEnchantedEffects = list.ToArray();
    }

    /// <summary>
    /// Handles the enter reply. Result 0 with a response starts the stage; 2061 shows the message
    /// with text key 232; any other result restores the previous act. The waiting UI is removed
    /// both at the start and at the end.
    /// </summary>
    private void OnCompleteEnterStageNormal(int result, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageNormal.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case 0:
                if (response != null)
                {
                    EodSpeechBubbleManager.Get.RemoveAllSpeechBubble();
                    // Set before the scene load so that a second press of the start button cannot
                    // send another enter request.
                    StartGamePlay = true;
                    EodUIStageInformationPopup informationPopup = EodUIManager.Get.GenerateUIUnit("StageInformationPopup") as EodUIStageInformationPopup;
                    if (informationPopup != null)
                    {
                        CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

                        if (charInfo != null)
                        {
                            // Completes the popup's tutorial step when its armed code matches the
                            // running tutorial.
                            if (EodTutorialManager.Get.m_nowProgressTutorialData != null)
                            {
                                if (EodTutorialManager.Get.GetNowTutorialGeneralCode() == informationPopup.m_progressTutorialCode)
                                {
                                    informationPopup.n_TutorialMainPanel.depth = informationPopup.m_tutorialPanelMaxDepth;

                                    informationPopup.SetTutorialButtonBase();

                                    EodTutorialManager.Get.SendCompleteTutorialCode();
                                    EodTutorialManager.Get.EndNowProgressTutorial();
                                }
                            }

                            // Stores the server's admission recharge time and current server time
                            // before the local counters change.
                            charInfo.AdmissionRechargeDateTime = response.admissionRechargeDateTime;
                            EodGameManager.Get.ServerdateTime = response.nowTime;

                            // If any bonus ticket is active, the ticket-use quest is marked
                            // completed.
                            if (EodDataManager.Get.CheckIncreaseTicket(eInGameMode.NORMAL, eBonusType.EXP) == true || EodDataManager.Get.CheckIncreaseTicket(eInGameMode.NORMAL, eBonusType.GOLD) == true || EodDataManager.Get.CheckIncreaseTicket(eInGameMode.NORMAL, eBonusType.ITEM) == true)
                            {
                                EodQuestManager.Get.SetState(eQuestKindType.IncreaseTicketUse, EodQuestEvent.eQuestState.Completed, -1);
                            }

                            // Admission is applied with the server's value and the true flag,
                            // while each active bonus ticket is reduced by one with the false
                            // flag.
                            charInfo.AddWorthesItemCount(eEquipType.AdmissionTicket, response.admission, true);

                            if (EodDataManager.Get.CheckIncreaseTicket(eInGameMode.NORMAL, eBonusType.EXP) == true)
                            {
                                charInfo.AddWorthesItemCount(eEquipType.LifeTicketByExpDungeon3Get, -1, false);
                            }
                            if (EodDataManager.Get.CheckIncreaseTicket(eInGameMode.NORMAL, eBonusType.GOLD) == true)
                            {
                                charInfo.AddWorthesItemCount(eEquipType.LifeTicketByGoldDungeon3Get, -1, false);
                            }
                            if (EodDataManager.Get.CheckIncreaseTicket(eInGameMode.NORMAL, eBonusType.ITEM) == true)
                            {
                                charInfo.AddWorthesItemCount(eEquipType.LifeTicketByItemDungeon3Get, -1, false);
                            }

                            // Saving the last played act and stage makes InitBaseNormalStageAct
                            // reopen this act next time.
                            charInfo.StageNormalInfoData.lastPlayedActNormal = m_NowAct;
                            charInfo.StageNormalInfoData.lastPlayedStageNumberInActNormal = m_Nowstage;

                            m_SoundConsumeKey.Play();

                            AnalyticsDungeonStartLog(m_NowAct, m_Nowstage, charInfo.Level, charInfo.GuardianLevel);

                            // With auto connection skills on for normal mode, the stage's
                            // auto-skill gold cost for the entered stage code is subtracted.
                            if (EodDataManager.Get.GetAutoConnectionSkillState(eInGameMode.NORMAL))
                            {
                                charInfo.AddWorthesItemCount(eEquipType.Gold, -EodDataManager.Get.GetStageAutoConnectingSkillGold(eInGameMode.NORMAL, m_SelectStageGeneralTypeCode), false);
                            }
                        }
                        else
                        {
                        }
                    }

                    // The selected stage code and the server's stage auth number are stored before
                    // the screen closes and the dungeon scene loads.
                    EodDataManager.Get.CurrentSelectedStageCode = m_SelectStageGeneralTypeCode;
                    EodDataManager.Get.m_nowStageAuthNumber = response.stageAuthNumber;
                    OnClose();
                    EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.Dungeon, eInGameMode.NORMAL);
                }
                break;
            case 2061:
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                string text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(232);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, text, null, null, null);
                break;
            // A failed entry returns to the act that was current before the request.
            default:
                m_ActNowCount = m_ActBeforeCount;

                break;
        }

        // Runs for every result, so m_ActNowCount always ends equal to m_ActBeforeCount after this
        // reply.
        m_ActNowCount = m_ActBeforeCount;
        EodUIManager.Get.RemoveWaitingUI();
    }


    /// <summary>
    /// Requests the normal accomplishments of act m_ActNowCount; the loading display can be
    /// requested by the caller but is off by default.
    /// </summary>
    public void SendNetworkGetStageNormalAccomplishmentsInAct(bool showLoadingUI = false)
    {
        EodUIManager.Get.CreateWaitingUI(showLoadingUI, true, true);

        getStageNormalAccomplishmentsInActEvent = EodNetworkManager.Get.GetEventHandlerTest<GetStageNormalAccomplishmentsInActEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GetStageNormalAccomplishmentsInAct);
        getStageNormalAccomplishmentsInActEvent.OnTransfer = OnTransferGetStageNormalAccomplishmentsInAct;
        getStageNormalAccomplishmentsInActEvent.OnComplete = OnCompleteGetStageNormalAccomplishmentsInAct;
        getStageNormalAccomplishmentsInActEvent.Transfer();
    }

    private void OnTransferGetStageNormalAccomplishmentsInAct(PelveBex.EvilOfDarkness.Protocol.Game.GetStageNormalAccomplishmentsInAct.Request request)
    {
        CAutoLoginAccount Account = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, Account, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE))
        {
            request.authenticationNumber = UInt64.Parse(Account.strAutoLoginNumber);
        }

        // Sent as a signed byte.
        request.actNumber = (sbyte)m_ActNowCount;

        CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (charInfo != null)
        {
            request.characterId = charInfo.CharacterID;
        }
        else
            return;
    }

    /// <summary>
    /// Applies the act's normal accomplishments. It shows the requested act and turns the drag
    /// panel back on, copies the act reward record to the character, refreshes stars and marks each
    /// listed stage open with its grade. Each cleared stage opens the stage after it. Finally it
    /// either reapplies the act on the visible screen or makes the screen visible, which runs the
    /// full initialization.
    /// </summary>
    private void OnCompleteGetStageNormalAccomplishmentsInAct(int result, PelveBex.EvilOfDarkness.Protocol.Game.GetStageNormalAccomplishmentsInAct.Response response)
    {
        if (response != null)
        {
            m_ObjActList.ForEach(obj =>
            {
                NGUITools.SetActive(obj.ActObject, false);
            });

            UIActToggleData data = m_ObjActList.Find(act =>
            {
                return act.ActNum == m_ActNowCount;
            });
            // The drag panel turns back on only when the act exists in the list.
            if (data != null)
            {
                NGUITools.SetActive(data.ActObject, true);
                NGUITools.SetActive(m_DragPanel, true);
            }

            StringBuilder sb = new StringBuilder();

            CharacterInfo charInfo = EodDataManager.Get.SelectedCharacter;
            if (charInfo != null)
            {
                sb.AppendLine("response.actRecordNormal.actClearRewardGrade : " + response.actRecordNormal.rewardedClearGrade);
                sb.AppendLine("response.actRecordNormal.actNumber : " + response.actRecordNormal.actNumber);
                sb.AppendLine("response.actRecordNormal.repeatCount : " + response.actRecordNormal.repeatCount);
                sb.AppendLine("response.actRecordNormal.ReceivedFirstReward : " + response.actRecordNormal.receivedFirstReward);

                charInfo.StageActRewardInfo.ActNo = response.actRecordNormal.actNumber;
                charInfo.StageActRewardInfo.RefeatCount = response.actRecordNormal.repeatCount;
                charInfo.StageActRewardInfo.actClearRewardGrade  = response.actRecordNormal.rewardedClearGrade;
                charInfo.StageActRewardInfo.ReceivedFirstReward = response.actRecordNormal.receivedFirstReward;

                // Star total is the sum of normal and elite clear grades; for example 24 normal
                // plus 6 elite gives 30.
                InitStarAccumulationReward(response.sumOfStageNormalClearGrades + response.sumOfStageEliteClearGrades, response.actRecordNormal, response.actRecordElite);

                if (response.accomplishments != null)
                {
                    foreach (StageNormal stageInfo in response.accomplishments)
                    {
                        sb.AppendLine("stageInfo.stageNumberInAct : " + stageInfo.stageNumberInAct);

                        StageInfo data1 = charInfo.FindNormalStage(stageInfo.actNumber, stageInfo.stageNumberInAct);

                        data1.clearGrade = stageInfo.clearGrade;
                        data1.isOpen = true;

						// A grade of 0 means not cleared, so nothing further is opened.
						if( stageInfo.clearGrade != 0 )
						{
							// Stage 10 or higher is the end of an act, so clearing it opens stage
							// 1 of the next act: clearing act 1 stage 10 opens act 2 stage 1,
							// while clearing act 1 stage 4 opens act 1 stage 5.
							if( stageInfo.stageNumberInAct >= 10 )
							{
								StageInfo data2 = charInfo.FindNormalStage(stageInfo.actNumber + 1, 1);
								if( data2 != null )
								{
									data2.isOpen = true;
								}
							}
							else
							{
								StageInfo data2 = charInfo.FindNormalStage(stageInfo.actNumber, stageInfo.stageNumberInAct + 1);
								if( data2 != null )
								{
									data2.isOpen = true;
								}
							}
						}
                    }
                }
            }

            // Already visible: re-show the act. Otherwise SetVisible(true) runs
            // InitializeStageSelect, which recomputes the act before showing it.
            if (visible == true)
            {
                SetStageSelectAct();
            }
            else
            {
                SetVisible(true);
            }
        }
        else
        {
        }

        EodUIManager.Get.RemoveWaitingUI();
    }

    /// <summary>
    /// Requests elite accomplishments without the loading display; the act sent is chosen in
    /// OnTransferGetStageEliteAccomplishmentsInAct.
    /// </summary>
    private void SendNetworkGetStageEliteAccomplishmentsInAct()
    {
        EodUIManager.Get.CreateWaitingUI(false, true, true);

        getStageEliteAccomplishmentsInActEvent = EodNetworkManager.Get.GetEventHandlerTest<GetStageEliteAccomplishmentsInActEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GetStageEliteAccomplishmentsInAct);
        getStageEliteAccomplishmentsInActEvent.OnTransfer = OnTransferGetStageEliteAccomplishmentsInAct;
        getStageEliteAccomplishmentsInActEvent.OnComplete = OnCompleteGetStageEliteAccomplishmentsInAct;
        getStageEliteAccomplishmentsInActEvent.Transfer();
    }

    /// <summary>
    /// Sends the character's last played elite act, with 0 read as act 1, rather than the act shown
    /// on this screen.
    /// </summary>
    private void OnTransferGetStageEliteAccomplishmentsInAct(PelveBex.EvilOfDarkness.Protocol.Game.GetStageEliteAccomplishmentsInAct.Request request)
    {
        CAutoLoginAccount Account = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, Account, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE))
        {
            request.authenticationNumber = UInt64.Parse(Account.strAutoLoginNumber);
        }

        CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (charInfo != null)
        {
            if (charInfo.StageEliteInfoData.lastPlayedActElite == 0)
            {
                request.actNumber = 1;
            }
            else
            {
                request.actNumber = (sbyte)charInfo.StageEliteInfoData.lastPlayedActElite;
            }
            request.characterId = charInfo.CharacterID;
        }
        else
            return;
    }

    /// <summary>
    /// Applies elite accomplishments and then switches to the elite screen. The reward record,
    /// stars and per-stage grades, play counts and reset counts come from the server; each cleared
    /// stage opens the next one, and stage 10 or higher opens stage 1 of the next act.
    /// </summary>
    private void OnCompleteGetStageEliteAccomplishmentsInAct(int result, PelveBex.EvilOfDarkness.Protocol.Game.GetStageEliteAccomplishmentsInAct.Response response)
    {
        if (response != null)
        {
            StringBuilder sb = new StringBuilder();

            CharacterInfo charInfo = EodDataManager.Get.SelectedCharacter;
            if (charInfo != null)
            {
                sb.AppendLine("response.actRecordElite.actClearRewardGrade : " + response.actRecordElite.rewardedClearGrade);
                sb.AppendLine("response.actRecordElite.actNumber : " + response.actRecordElite.actNumber);
                sb.AppendLine("response.actRecordElite.repeatCount : " + response.actRecordElite.repeatCount);
                sb.AppendLine("response.actRecordElite.receivedFirstReward : " + response.actRecordElite.receivedFirstReward);

                charInfo.StageActRewardInfo.ActNo = response.actRecordElite.actNumber;
                charInfo.StageActRewardInfo.RefeatCount = response.actRecordElite.repeatCount;
                charInfo.StageActRewardInfo.actClearRewardGrade = response.actRecordElite.rewardedClearGrade;
                charInfo.StageActRewardInfo.ReceivedFirstReward = response.actRecordElite.receivedFirstReward;

                InitStarAccumulationReward(response.sumOfStageNormalClearGrades + response.sumOfStageEliteClearGrades, response.actRecordNormal, response.actRecordElite);

                // Default value entry 1007001 gives the play count each elite stage is reset to
                // before server data is applied; when the entry is missing the play counts keep
                // their values, but reset counts still go to 0.
                PelveBex.EvilOfDarkness.GameDatascript.DefaultValue remainResetStateCount = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1007001);

                // All elite stages are reset first, so stages missing from the reply keep the
                // default play count and zero resets.
                foreach (StageInfo stageInfo in charInfo.EliteStageInfo)
                {
                    if (remainResetStateCount != null)
                        stageInfo.remainPlayCount = (int)remainResetStateCount.value;
                    stageInfo.resetCount = 0;
                }


                if (response.accomplishments != null)
                {
                    foreach (StageElite stageInfo in response.accomplishments)
                    {
                        sb.AppendLine("stageInfo.stageNumberInAct : " + stageInfo.stageNumberInAct);
                        sb.AppendLine("stageInfo.resetCount : " + stageInfo.resetCount);
                        sb.AppendLine("stageInfo.remainPlayCount : " + stageInfo.remainPlayCount);

                        // Stages the character has no record for are skipped.
                        StageInfo data = charInfo.FindEliteStage(stageInfo.actNumber, stageInfo.stageNumberInAct);
                        if (data != null)
                        {
                            data.clearGrade = stageInfo.clearGrade;
                            data.isOpen = true;
                            data.remainPlayCount = stageInfo.remainPlayCount;
                            data.resetCount = stageInfo.resetCount;

							if( stageInfo.clearGrade != 0 )
							{
								if( stageInfo.stageNumberInAct >= 10 )
								{
									StageInfo nextData = charInfo.FindEliteStage(stageInfo.actNumber + 1, 1);
									if( nextData != null )
									{
										nextData.isOpen = true;
									}
								}
								else
								{
									StageInfo nextData = charInfo.FindEliteStage(stageInfo.actNumber, stageInfo.stageNumberInAct + 1);
									if( nextData != null )
									{
										nextData.isOpen = true;
									}
								}
							}
                        }                        
                    }
                }
            }

            // Hides this screen, sets elite difficulty, pushes the elite window state and shows
            // the elite screen, then gives it the same star totals.
            SetVisible(false);

            m_Difficulty = 1;

            EodStateManager.Get.InState(eStatePosition.EliteStageWindow);
            EodUIManager.Get.SetVisible("EliteStageSelect", true);
            EodUIEliteStageSelect uiElite = EodUIManager.Get.GenerateUIUnit("EliteStageSelect") as EodUIEliteStageSelect;
            if (uiElite != null)
            {
                uiElite.InitStarAccumulationReward(response.sumOfStageNormalClearGrades + response.sumOfStageEliteClearGrades, response.actRecordNormal, response.actRecordElite);
            }
        }

        // The waiting UI is removed even when the response is null.
        EodUIManager.Get.RemoveWaitingUI();
    }
}
