/*
 * Runs the tutorial flow for the selected character, from choosing which tutorials are still
 * pending to reporting finished ones to the server. StartTutorialData starts a coroutine that
 * waits for loading and the lobby. It then either marks everything complete, reports the all-clear
 * set, or builds the pending list through SetTutorialData. The head of m_tutorialDataList is
 * always the tutorial in progress, mirrored in m_nowProgressTutorialData and passed to the main
 * window and scene manager. Ending a tutorial saves its code on the character, optionally sends a
 * group to the server, and advances to the next entry or runs post-processing when the list
 * empties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness;

/// <summary>
///  튜토리얼 메니져 클래스
/// </summary>
public sealed class EodTutorialManager : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Cached main window, looked up in CreateTutorialMainUI and dropped by Initialize; null while
    /// no tutorial window exists.
    /// </summary>
    private EodUITutorialMainWindow m_tutorialMainWindow = null;

    /// <summary>
    /// Current tutorial, always the first element of m_tutorialDataList when set; several methods
    /// read its fields without a null check.
    /// </summary>
    public TutorialData m_nowProgressTutorialData = null;

    /// <summary>
    /// Set when CheckTutorialAllClear reports the character's completed-code count matches its
    /// level's tutorial count.
    /// </summary>
    private bool m_checkTutorialAllComplete = false;

    /// <summary>
    /// Gate read by StartTutorialData; while false, no tutorial coroutine is started.
    /// </summary>
    public bool m_checkTutorialStart = false;

    /// <summary>
    /// Set by SetTutorialPostProcessing once the pending list empties; it switches the network
    /// request to sending every remaining tutorial code.
    /// </summary>
    public bool m_checkAllClearTutorial = false;

    private CompleteTutorialEvent completeTutorialEvent;

    /// <summary>
    /// Pending tutorials in play order; the list is replaced by SetProgressTutorialData, and
    /// entries are removed from the front as each one ends.
    /// </summary>
    public List<TutorialData> m_tutorialDataList = new List<TutorialData>();

    /// <summary>
    /// Seconds the in-game delay waits before ending the tutorial; reset to 0.5 by
    /// SetInGameNextTutorialDelayProcess.
    /// </summary>
    private float m_fNextDelay = 0.5f;

    private bool m_bUseNextDelay = false;

    private float m_fDelayTick = 0.0f;

    public int m_nClearMonsterCount = 0;

    public bool m_bFirstSkillTargetTutorialStart = false;

    public bool CheckEnterLobby { get; set; }

    public bool CheckTutorialAllComplete
    {
        get
        {
            return m_checkTutorialAllComplete;
        }
        set
        {
            m_checkTutorialAllComplete = value;
        }
    }

    public bool CheckAllClearTutorial
    {
        get
        {
            return m_checkAllClearTutorial;
        }
        set
        {
            m_checkAllClearTutorial = value;
        }
    }

    public static EodTutorialManager Get
    {
        get
        {
            return EodGameManager.Get.TutorialManager;
        }
    }

    public static class GameObjectName
    {
        public const string Owner = "TutorialManager";
    }

    private void OnDestroy()
    {
    }

    private void Start()
    {

    }

    /// <summary>
    /// Counts scaled frame time while the delay is armed. For example, with a deltaTime of 0.2 the
    /// tick goes 0.2, 0.4, 0.6 and fires on the third frame. Because Time.deltaTime is scaled, the
    /// tick does not advance while timeScale is 0. After ending the tutorial, it freezes time and
    /// pauses entities.
    /// </summary>
    private void Update()
    {
        if (m_bUseNextDelay == true)
        {
            m_fDelayTick += UnityEngine.Time.deltaTime;
            if (m_fDelayTick >= m_fNextDelay)
            {
                m_bUseNextDelay = false;
                m_fDelayTick = 0.0f;
                // Must run before time is frozen; afterwards the game stays paused until other
                // code resets timeScale and PauseState.
                EndInGameTutorial();

                UnityEngine.Time.timeScale = 0.0f;
                EodEntityManager.Get.PauseState = true;
            }
        }
    }

    public void Initialize()
    {
        m_tutorialDataList.Clear();
        m_nowProgressTutorialData = null;
        m_tutorialMainWindow = null;
    }

    public void SetFirstSkillTargetTutorial(bool bStart)
    {
        m_bFirstSkillTargetTutorialStart = bStart;
    }

    public void StartTutorialData()
    {
        // 타이틀에서만 호출해야함 미리 한번 호출하면 다시 호출하지말자?
        if (m_checkTutorialStart == true)
        {
            // Started by name, so the coroutine method must keep exactly this name or nothing
            // runs.
            StartCoroutine("StartCoroutineTutorialStart");
        }
    }

    /// <summary>
    /// Yields one frame at a time until any loading screen is hidden, and then until
    /// CheckEnterLobby is set elsewhere. It consumes that flag so the next lobby entry must set it
    /// again.
    /// </summary>
    private IEnumerator StartCoroutineTutorialStart()
    {
        // 로딩UI가 
        if (EodUIManager.Get.ExistUIUnit("Loading") == true)
        {
            EodUILoading pUILoading = EodUIManager.Get.GetUIUnit("Loading") as EodUILoading;
            if (pUILoading != null)
            {
                while (pUILoading.Visible == true)
                {
                    yield return false;
                }
            }
        }

        //로비 열리기전까지 대기
        while (CheckEnterLobby == false)
        {
            yield return false;
        }

        CheckEnterLobby = false;

        // All-clear takes priority; otherwise a finished-but-unreported state sends the network
        // report, and only a partly done character gets a new pending list.
        if (CheckTutorialAllClear() == true)
        {
            CheckTutorialAllComplete = true;
        }
        else if (CheckAllClearTutorial == true)
        {
            SendNetworkCompleteTutorial();
        }
        else
        {
            SetTutorialData();
        }

        yield return true;
    }

    /// <summary>
    /// Returns the full tutorial table minus one entry per completed code. It removes by the first
    /// match and breaks at once, so removing inside the foreach never continues over the modified
    /// list. It returns an empty list when no character is found.
    /// </summary>
    public List<TutorialData> GetAllClearTutorialData()
    {
        List<TutorialData> resultList = new List<TutorialData>();
        TutorialDataTable tutorialDataTable = null;

        CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (character != null)
        {
            tutorialDataTable = EodGameDatascriptManager.Get.TutorialDataTable;
            resultList = tutorialDataTable.List;
            if (resultList.Count > 0)
            {
                foreach (int completeTutorialCode in character.TutorialCompleteCodeList)
                {
                    foreach (TutorialData data in resultList)
                    {
                        if (data.generalTypeCode == completeTutorialCode)
                        {
                            resultList.Remove(data);
                            break;
                        }
                    }
                }

            }
        }

        return resultList;
    }

    /// <summary>
    /// Clears the old list, window and current tutorial before rebuilding, so a tutorial left over
    /// from a previous run cannot stay current.
    /// </summary>
    public void SetTutorialData()
    {
        Initialize();
        SetProgressTutorialData();
    }

    /// <summary>
    /// Builds the pending list for the selected character. In gameplay it filters the table by
    /// level, state, act and stage of the current stage; elsewhere it filters by level only. One
    /// entry is dropped per completed code. When nothing is left, the existing list and window are
    /// left untouched and no tutorial becomes current.
    /// </summary>
    public void SetProgressTutorialData()
    {
        List<TutorialData> resultList = new List<TutorialData>();
        TutorialDataTable tutorialDataTable = null;

        CharacterInfo character = EodDataManager.Get.SelectedCharacter;
        if (character != null)
        {
            eStatePosition nowState = EodStateManager.Get.GetNowState();

            if (nowState == eStatePosition.InGamePlay)
            {
                // Defaults of 1 are overwritten straight away by the current stage's values.
                int actNumber = 1;
                int stageNumber = 1;

                actNumber = EodSceneManager.Get.CurrentScene.GetStage().GetActNumber();
                stageNumber = EodSceneManager.Get.CurrentScene.GetStage().GetStageNumberInAct();

                tutorialDataTable = EodGameDatascriptManager.Get.TutorialDataTable;
                resultList = tutorialDataTable.GetNowProgressTutorialList((int)character.Level, nowState, actNumber, stageNumber);
            }
            else
            {
                tutorialDataTable = EodGameDatascriptManager.Get.TutorialDataTable;
                resultList = tutorialDataTable.GetNowProgressTutorialByLevelList((int)character.Level);
            }


            foreach (int completeTutorialCode in character.TutorialCompleteCodeList)
            {
                foreach (TutorialData data in resultList)
                {
                    if (data.generalTypeCode == completeTutorialCode)
                    {
                        resultList.Remove(data);
                        break;
                    }
                }
            }
        }

        if (resultList.Count > 0)
        {
            m_tutorialDataList = resultList;
            CreateTutorialMainUI();
            SetNowProgressTutorial();
        }
    }

    /// <summary>
    /// Showing the window through SetVisible creates it when absent, so the lookup that follows
    /// finds a registered unit.
    /// </summary>
    public void CreateTutorialMainUI()
    {
        EodUIManager.Get.SetVisible("TutorialMainWindow", true);
        m_tutorialMainWindow = EodUIManager.Get.GetUIUnit("TutorialMainWindow") as EodUITutorialMainWindow;
    }

    /// <summary>
    /// Makes the list head current. Only in-game tutorials publish their code to the scene manager.
    /// The window, when open, is switched to this tutorial's type.
    /// </summary>
    public void SetNowProgressTutorial()
    {
        m_nowProgressTutorialData = null;

        if (m_tutorialDataList.Count > 0)
        {
            m_nowProgressTutorialData = m_tutorialDataList[0];

            if (m_nowProgressTutorialData.eUiStatePosition == eStatePosition.InGamePlay)
            {
                EodSceneManager.Get.m_progressTutorialCode = m_nowProgressTutorialData.generalTypeCode;
            }

            if (m_tutorialMainWindow != null)
            {
                if (m_nowProgressTutorialData != null)
                {
                    m_tutorialMainWindow.ActiveNowTutorialManager(m_nowProgressTutorialData.tutorialType);
                }
            }

        }
    }

    /// <summary>
    /// Used after a reset-group tutorial: it publishes the next code to the scene manager without
    /// touching the window, which the caller removes.
    /// </summary>
    public void SetInGameProgressTutorial()
    {
        m_nowProgressTutorialData = null;

        if (m_tutorialDataList.Count > 0)
        {
            m_nowProgressTutorialData = m_tutorialDataList[0];
            EodSceneManager.Get.m_progressTutorialCode = m_nowProgressTutorialData.generalTypeCode;
        }
    }

    public void SetTutorialMove()
    {
    }

    public void SetTutorialButton()
    {

    }

    /// <summary>
    /// Precondition: a tutorial is current, because it is saved and its group type is read before
    /// any null check. A reset-group tutorial removes the window even if more entries remain. Other
    /// groups either advance to the next entry or, when the list empties, clear state and run
    /// post-processing.
    /// </summary>
    public void EndNowProgressTutorial()
    {
        SaveCompleteTutorial();

        if (m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eResetTutorial)
        {
            m_tutorialDataList.Remove(m_nowProgressTutorialData);
            m_nowProgressTutorialData = null;
            SetInGameProgressTutorial();
            EodUIManager.Get.RemoveUI("TutorialMainWindow");
        }
        else
        {
            m_tutorialDataList.Remove(m_nowProgressTutorialData);
            m_nowProgressTutorialData = null;
            if (m_tutorialDataList.Count == 0)
            {
                Initialize();
                EodUIManager.Get.RemoveUI("TutorialMainWindow");
                SetTutorialPostProcessing();
            }
            else
            {
                SetNowProgressTutorial();
            }
        }
    }

    /// <summary>
    /// Runs once the last pending tutorial ends: it flags all-clear, lets an open lobby run its
    /// entry post-processing, and reinitializes quest data.
    /// </summary>
    private void SetTutorialPostProcessing()
    {
        Get.CheckAllClearTutorial = true;

        EodUILobby lobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
        if (lobbyUI != null)
        {
            lobbyUI.EnterLobbyPostProcessing();
        }

        // 튜토리얼 종료시 Quest 데이터 Reset
        EodQuestManager.Get.Initialize();
    }

    /// <summary>
    /// Only tutorials with a positive completeIndex are reported; others are saved locally by
    /// SaveCompleteTutorial alone.
    /// </summary>
    public void SendCompleteTutorialCode()
    {
        List<TutorialData> completeDataList = new List<TutorialData>();
        if (m_nowProgressTutorialData.completeIndex > 0)
        {
            SendNetworkCompleteTutorial();
        }
    }

    /// <summary>
    /// Records the current tutorial's code on the character and re-evaluates the all-complete flag;
    /// it does nothing when no character is selected.
    /// </summary>
    public void SaveCompleteTutorial()
    {
        CharacterInfo character = EodDataManager.Get.SelectedCharacter;
        if (character != null)
        {
            character.SetCompleteTutorialCode(m_nowProgressTutorialData.generalTypeCode);
            if (CheckTutorialAllClear() == true)
            {
                CheckTutorialAllComplete = true;
            }
        }
    }

    public string GetNowTutorialButtonName()
    {
        string buttonName = string.Empty;
        if (m_nowProgressTutorialData != null)
        {
            buttonName = m_nowProgressTutorialData.buttonName;
        }
        return buttonName;
    }

    public string GetNowTutorialUIKeyName()
    {
        string uKeyName = string.Empty;
        if (m_nowProgressTutorialData != null)
        {
            uKeyName = m_nowProgressTutorialData.uKeyName;
        }
        return uKeyName;
    }

    /// <summary>
    /// Returns -1 when no tutorial is current, the same value EndInGameTutorial writes to the scene
    /// manager.
    /// </summary>
    public int GetNowTutorialGeneralCode()
    {
        int tutorialGeneralCode = -1;
        if (m_nowProgressTutorialData != null)
        {
            tutorialGeneralCode = m_nowProgressTutorialData.generalTypeCode;
        }
        return tutorialGeneralCode;
    }

    public eTutorialGroutType GetNowTutorialGroutType()
    {
        eTutorialGroutType type = eTutorialGroutType.eNone;
        if (m_nowProgressTutorialData != null)
        {
            type = m_nowProgressTutorialData.tutorialGroutType;
        }
        return type;
    }

    public int GetNowTutorialItemConditionGeneralCode()
    {
        int generalCode = -1;
        if (m_nowProgressTutorialData != null)
        {
            generalCode = m_nowProgressTutorialData.itemConditionCode;
        }
        return generalCode;
    }

    public bool CheckNowProgressTutorial(int nCode)
    {
        bool bCheck = false;
        if (m_nowProgressTutorialData != null && m_nowProgressTutorialData.generalTypeCode == nCode)
        {
            bCheck = true;
        }

        return bCheck;
    }

    /// <summary>
    /// Compares only counts, not codes. For example, 6 tutorials available at the character's level
    /// and 6 completed codes give true. It is false when no character is selected.
    /// </summary>
    public bool CheckTutorialAllClear()
    {
        bool bGetResult = false;
        List<TutorialData> resultList = new List<TutorialData>();
        TutorialDataTable tutorialDataTable = null;

        CharacterInfo character = EodDataManager.Get.SelectedCharacter;
        if (character != null)
        {
            tutorialDataTable = EodGameDatascriptManager.Get.TutorialDataTable;
            resultList = tutorialDataTable.GetNowProgressTutorialByLevelList((int)character.Level);

            if (resultList.Count == character.TutorialCompleteCodeList.Count)
            {
                bGetResult = true;
            }
        }

        return bGetResult;
    }

    /// <summary>
    /// Callbacks are assigned before Transfer so they are in place when the event sends; the
    /// handler is kept in a field.
    /// </summary>
    public void SendNetworkCompleteTutorial()
    {
        completeTutorialEvent = EodNetworkManager.Get.GetEventHandlerTest<CompleteTutorialEvent>(eProtocolCode.CompleteTutorial);
        completeTutorialEvent.OnTransfer = OnTransferCompleteTutorial;
        completeTutorialEvent.OnComplete = OnCompleteCompleteTutorial;
        completeTutorialEvent.Transfer();
    }


    /// <summary>
    /// Fills the request with the auto-login number from the registry, parsed with ulong.Parse,
    /// which throws on non-numeric text. It also sets the character id. In all-clear mode it lists
    /// every tutorial the character has not completed; otherwise it lists the current tutorial's
    /// complete group. Because all-clear is tested first, the current tutorial is not read in that
    /// mode. An empty list leaves completeTutorials unset.
    /// </summary>
    private void OnTransferCompleteTutorial(CompleteTutorial.Request request)
    {
        CAutoLoginAccount cRegContents = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, cRegContents, eClass.E_INVALID) == true)
        {
            request.authenticationNumber = ulong.Parse(cRegContents.strAutoLoginNumber);
        }

        CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (character != null)
        {
            request.characterId = character.CharacterID;
            List<TutorialData> completeDataList = new List<TutorialData>();

            if (CheckAllClearTutorial == true)
            {
                completeDataList = GetAllClearTutorialData();

                if (completeDataList.Count > 0)
                {
                    int listCount = completeDataList.Count;
                    int[] intArray = new int[listCount];

                    for (int i = 0; i < listCount; i++)
                    {
                        intArray[i] = completeDataList[i].generalTypeCode;
                    }

                    request.completeTutorials = intArray;
                }
            }
            else if (m_nowProgressTutorialData.completeIndex > 0)
            {
                completeDataList = EodGameDatascriptManager.Get.TutorialDataTable.GetCompleteTutorialGroup(m_nowProgressTutorialData.completeIndex);

                if (completeDataList.Count > 0)
                {
                    int listCount = completeDataList.Count;
                    int[] intArray = new int[listCount];

                    for (int i = 0; i < listCount; i++)
                    {
                        intArray[i] = completeDataList[i].generalTypeCode;
                    }

                    request.completeTutorials = intArray;
                }
            }
        }
    }

    /// <summary>
    /// Result 0 with a response refreshes the character's notices and the lobby notice. Result 2001
    /// enters the OK-message state and shows localized text 176. Any other result is ignored.
    /// </summary>
    private void OnCompleteCompleteTutorial(int result, CompleteTutorial.Response response)
    {
        switch (result)
        {
            case 0:
                if (response != null)
                {
                    CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    character.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                    character.noticeStateInfo.UpdateLobbyNotice();
                }
                break;

            case 2001:
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(
                        EodUISystemMessage.eState.OK,
                        EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(176)
                        , null, null, null);
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Arms the Update timer. Calling it again while armed restarts the half-second wait from zero.
    /// </summary>
    public void SetInGameNextTutorialDelayProcess()
    {
        m_bUseNextDelay = true;
        m_fDelayTick = 0.0f;
        m_fNextDelay = 0.5f;
    }

    /// <summary>
    /// Order matters: the code must be sent before EndNowProgressTutorial, which clears the current
    /// tutorial that SendCompleteTutorialCode reads.
    /// </summary>
    public void EndInGameTutorial()
    {
        EodSceneManager.Get.m_progressTutorialCode = -1;
        Get.SendCompleteTutorialCode();
        Get.EndNowProgressTutorial();
    }
}
