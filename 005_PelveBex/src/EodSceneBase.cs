/*
 * Base class for scene roots that drives scene loading. It gives subclasses many virtual hooks
 * whose defaults do nothing or return null, zero, false or neutral values. Awake creates the
 * sequential task controller with OnLoadingComplete as its finish callback and restores any
 * ambient color stored for the scene type. StartLoad resets entity keys, shows the loading UI,
 * lets the subclass add tasks through InitSceneGamePlay and BuildTasks, then runs the tasks
 * alongside a coroutine that mirrors progress into the UI. When the tasks are done, that coroutine
 * hides the loading UI according to scene type and mode, records the ambient color and stores the
 * scene type on the game manager.
 */
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol.Common;
using static PelveBex.EvilOfDarkness.TableEnum;
using System.Collections;
using UnityEngine;


///첫 스테이지 진입시 Entity 생성되고
///이후 스테이지에서 Entity 생성되면 문제 발생.
///재진입시 이전의 Entity를 활용해서 문제 발생한거 같음.
///그래서 Entity의 주기를 Scene에 주어 Scene 과 함께
///Entity를 재생성 할수 있게 변경
public abstract class EodSceneBase : MonoBehaviour
{
    #region define
    public static class GameObjectName
    {
        public const string SceneLogo = "SceneLogo";
        public const string SceneIntro = "SceneIntro";
        public const string SceneCharacterSelect = "SceneCharacterSelect";
        public const string SceneLobby = "SceneLobby";
        public const string SceneGamePlay =  "SceneGamePlay";
        public const string MapRoot = "Map";
    }
    #endregion

    #region developer checker
    public eStageClearState eStageClearState = eStageClearState.eNone;
    public bool IsTranscendentTimeClear = true; // 클리어(true) or 실패(false) 체크용

    public bool m_checkSceneLoading = false; // 씬 로딩 완료 플래그

    public bool m_checkLobbyScenePingState = false; // 로비 채팅 핑 체크

    public bool m_checkChannelJointState = false; // 채널 갱신 이루어지고 있음

    /// <summary>
    /// The gauge is kept twice: the raw value and a packed copy that DataPacking makes whenever the
    /// setter runs.
    /// </summary>
    float m_fMonsterGage = 0f;
    float m_fMonsterGagePacking = 0f;
    public float MonsterGage
    {
        get
        {
            // Every read checks the raw value against its packed copy. A mismatch, such as a write
            // to m_fMonsterGage that bypasses the setter, makes the game manager quit the
            // application.
            if (DataPacking.IsHacking(m_fMonsterGage, m_fMonsterGagePacking))
                EodGameManager.Get.HackingQuitApplication(string.Empty);

            return m_fMonsterGage;
        }
        set
        {
            m_fMonsterGage = value;
            m_fMonsterGagePacking = DataPacking.Packing(m_fMonsterGage);
        }
    }
    #endregion

    /// <summary>
    /// Must run after Awake, which creates the loadingTaskController that this method clears and
    /// runs.
    /// </summary>
    public void StartLoad()
    {
        EodEntityManager.Get.InitEntityKey();

        m_checkSceneLoading = true; // 로딩 시작

        // Cleared here and set true again only by OnLoadingComplete, when the task controller
        // finishes.
        EodSceneManager.Get.isLoadingComplete = false;

        CreateLoadingUI();

        // Without a loading UI no tasks are queued or run, so isLoadingComplete stays false.
        if (loadingGUI == null)
        {
            return;
        }

        // Clearing first stops tasks from an earlier load from running again. InitSceneGamePlay
        // and then BuildTasks are called before the controller starts.
        loadingTaskController.ClearTask();
        InitSceneGamePlay();
        BuildTasks();

        // The two coroutines run together: Run works through the tasks while UpdateLoadingProgress
        // polls IsDone and Progress once per frame.
        StartCoroutine(loadingTaskController.Run());
        StartCoroutine(UpdateLoadingProgress());
    }

    public Type SceneType
    {
        get
        {
            return sceneType;
        }
        set
        {
            sceneType = value;
        }
    }

    /// <summary>
    /// Write-only. Setting it to false makes the finishing step fill and hide the loading UI for
    /// every scene type, GamePlay included.
    /// </summary>
    protected bool AutoHide
    {
        set
        {
            autoHide = value;
        }
    }

    protected SequencialTaskController loadingTaskController;
    protected EodUIBaseLoading loadingGUI;
    private Type sceneType;

    protected bool autoHide = true;

    protected virtual void Awake()
    {
        // Progress display starts enabled. Passing false stops progress being pushed to the UI,
        // while the tasks keep running.
        SetLoadingProgressUseState(true);

        EodCamera.Get.RemoveHideList();

        // The controller is built here, so StartLoad and AdditionalBuildTask depend on Awake
        // having run first.
        loadingTaskController = new SequencialTaskController(OnLoadingComplete);

        // Uses whatever sceneType holds at this point. Nothing is applied if the scene manager has
        // no stored color for it.
        LoadAmbientColor();
    }

    protected virtual void OnDestroy()
    {
    }

    /// <summary>
    /// Reuses an existing loading UI or else generates the Loading unit, then shows it at once with
    /// the fade-in skipped.
    /// </summary>
    protected virtual void CreateLoadingUI()
    {
        if (loadingGUI == null)
        {
            loadingGUI = EodUIManager.Get.GenerateUIUnit("Loading", null) as EodUIBaseLoading;
        }

        loadingGUI.IgnoreFadeIn();
        loadingGUI.SetVisible(true);
    }

    /// <summary>
    /// From here on the virtual members are defaults for scenes without the feature: getters return
    /// null, false, zero or eNone and setters do nothing, so callers can use any scene through this
    /// base type.
    /// </summary>
    public virtual EodEntity GetMyEntity()
    {
        return null;
    }

    public virtual void ChangeMyEntity(EodEntity _entity)
    {

    }




    public virtual bool IsStageCompleted()
    {
        return false;
    }

    public virtual bool IsInGameStarting() { return false; }
    public virtual void InitInGameStarting() { }

    public virtual EodTownNpcAIComponent GetTownNpcAI(EodWayPoint.eType type)
    {
        return null;
    }

    public virtual E_OccupationPlayState GetOccupationPlayState() { return E_OccupationPlayState.eNone; }
    public virtual void SetOccupationPlayState(E_OccupationPlayState eOccupationState) { }

    public virtual void SetPvPRankUpdate(bool bCheck) { }
    public virtual void SetPvPRankUpdateOverTime(bool bCheck) { }

    public virtual void SetPvPEntity(EodEntity pEntity) { }

    public virtual EodEntity GetPvPEntity() { return null; }

    public virtual void SetCheckRewardGuardianStone(bool bCheck) { }
    public virtual void SetCheckGuardianStoneUpgrade(bool bCheck) { }

    public virtual void SetFriendEntity(EodEntity FriendEntity) { }
    public virtual EodEntity GetFriendEntity() { return null; }

    public virtual void SetSommonEntity(EodEntity sommonEntity) { }
    public virtual EodEntity GetSommonEntity() { return null; }

    public virtual void SetFadeInUI() { }
    public virtual void SetFadeOutUI() { }


    public virtual void SetPvPTime() { }
    public virtual void SetNetworkClearStageRiftWaveEvent() { }
    public virtual void SetAllWaveCompleted() { }
    public virtual bool IsAllWaveCompleted() { return false;}

    public virtual void SetOccupationTime() { }

    public virtual void EndOccupation() { }


    public virtual void ClearingOccupationStart(bool bWin) { }

    public virtual void ShowPlayTimeUI(bool bActive = true) { }

    public virtual void SetPlayTime() { }

    public virtual void StartOccupationClearTimeCheck() { }
    protected virtual void InitSceneGamePlay() { }
    protected virtual void StartSceneGamePlay(bool bMultyRejoin) { }
    protected virtual void SetRiftWaveClear() { }
    protected virtual void BuildTasks()
    {
    }

    /// <summary>
    /// SceneManager쪽에 돌아다니는 태스크리스트를 체크해서 추가 태스크 추가.
    /// </summary>
    protected virtual void AdditionalBuildTask()
    {
        // Tasks queued on the scene manager are appended after the ones already added. The shared
        // list is then cleared so they run only in this load.
        foreach (IEnumerator task in EodSceneManager.Get.additionalTasks)
        {
            loadingTaskController.Add(task);
        }

        EodSceneManager.Get.additionalTasks.Clear();
    }

    /// <summary>
    /// This is the finish callback given to the task controller in Awake. An override that skips
    /// the base call leaves isLoadingComplete false.
    /// </summary>
    protected virtual void OnLoadingComplete()
    {
        EodSceneManager.Get.isLoadingComplete = true;
    }

    public virtual EodEntity GetLobbyEntity(string strNickName) { return null; }
    public virtual void ChannelChangeRemoveLobbyEntitys() { }
    public virtual void AddChannelUserInfo(CharacterItemData pUserData, string strNickName, Vector3 vPos) { }
    public virtual void SetChannelUserReceved() { }
    public virtual void CreateChannelUserInfo(CharacterItemData pUserData, string strNickName, Vector3 vPos, Vector3 vRotate) { }
    public virtual void RemoveLogOutUserInfo(string strNickName) { }
    public virtual void RemoveHideUserInfo(string strNickName) { }
    public virtual void ReceveUserMove(WelraRel.RP_SC_USER_MOVE rp) { }
    public virtual void RemoveSettingLobbyUserCount() { }

    /// <summary>
    /// RegisterAmbientColor stores a color only when the scene type has none yet. So every later
    /// load of that type restores the first color recorded.
    /// </summary>
    private void LoadAmbientColor()
    {
        if (EodSceneManager.Get.ExistAmbientLightColor(sceneType))
        {
            RenderSettings.ambientLight = EodSceneManager.Get.GetAmbientLightColor(sceneType);
        }
    }

    private void RegisterAmbientColor()
    {
        if (!EodSceneManager.Get.ExistAmbientLightColor(sceneType))
        {
            EodSceneManager.Get.SetAmbientLightColor(sceneType, RenderSettings.ambientLight);
        }
    }

    private IEnumerator UpdateLoadingProgress()
    {
        while (!loadingTaskController.IsDone)
        {
            if (IsLoadingProgressUseState)
            {
                loadingGUI.SetProgress(loadingTaskController.Progress);
            }

            yield return null;
        }

        if (autoHide)
        {
            // With autoHide on, GamePlay is the special case. In rift-world mode the UI is filled
            // and hidden. In any other mode SetProgress gets a true second argument and
            // SetVisible(false) is not called here.
            switch (SceneType)
            {
                case Type.GamePlay:
                    if (EodSceneManager.Get.m_eInGameMode == eInGameMode.RiftWorldInGameMode)
                    {
                        loadingGUI.SetProgress(1.0f);
                        loadingGUI.SetVisible(false);
                    }
                    else
                    {
                        loadingGUI.SetProgress(1.0f, true);
                    }
                    break;

                default:
                    loadingGUI.SetProgress(1.0f);
                    loadingGUI.SetVisible(false);
                    break;
            }       

            RegisterAmbientColor();
        }
        else
        {
            // With autoHide off, the UI is filled and hidden whatever the scene type.
            loadingGUI.SetProgress(1.0f);
            loadingGUI.SetVisible(false);
            RegisterAmbientColor();
        }


        // The game manager's current scene type changes only when loading ends, not when it
        // starts.
        EodGameManager.Get.m_nowSceneType = SceneType;
    }

    public void SetLoadingProgressUseState(bool bUse)
    {
        IsLoadingProgressUseState = bUse;
    }
    private bool IsLoadingProgressUseState = true;

    /// <summary>
    /// Both default to a multiplier of 1, so values multiplied by them stay unchanged unless a
    /// scene overrides them.
    /// </summary>
    public virtual float GetAtkRatio()
    {
        return 1f;
    }

    public virtual float DefRatio()
    {
        return 1f;
    }

    public virtual void CheckLobbyScenePingState(bool value) { }

    // 채널 갱신 체크용
    public virtual void SetCheckChannelJointState(bool value) { }

    /// <summary>
    /// Returns the field directly. The base SetCheckChannelJointState does not change it.
    /// </summary>
    public virtual bool GetCheckChannelJointState() { return m_checkChannelJointState; }

    /// <summary>
    /// Does nothing until the entity manager has a MyEntity. Otherwise the equipment set is wrapped
    /// in an EquipItems event and sent to that entity.
    /// </summary>
    public virtual void SetMyEquipments(EquipmentSetInfo equipments)
    {
        if (EodEntityManager.Get.MyEntity == null)
        {
            return;
        }

        PelveBex.EvilOfDarkness.Client.Entity.EquipItems evt = PelveBex.EvilOfDarkness.Client.Entity.EquipItems.Create();
        evt.equipItemsInfo = equipments;

        EodEntityManager.Get.MyEntity.SendEvent(evt);
    }

    // 길드전 시 상대자에게 Set하기 위함.
    public virtual void SetRepositionMyEneity() { }

    public virtual void AddGuildFailedFunc( EodEntity eGuildEneity ) { }

    public virtual void PvPEnemyFailedFunc( EodEntity eGuildEneity ) { }

    public virtual void SetPvPEnemyFail() {}
    /// Wave관련
    public virtual int StartShowWaveCount() { return 0; }
    public virtual int ClearShowNextWave() { return 0; }
    public virtual void AddWave() { }
    public virtual int GetAddWave() { return 0; }
    public virtual void AllMonsterGenGroupReset(){}

    public virtual EodMap GetMap(){ return null;}
    public virtual PelveBex.EvilOfDarkness.Client.Stage GetStage(){ return null;}

    public virtual bool IsTranscendentOverTime() { return false; }
    public virtual void SetTranscendentOverTime()
    {

    }

    public virtual float GetGamePlayTime() { return 0f; }

    public virtual float GetRemainTime(){ return 0f;}

    // 무한의 신전 용
    public virtual int GetTranscendencePlayTime() { return 0; }
    public virtual void SetNetGamePlayTime(float fPlayTime) { }

    public virtual void SetNetGameClearTime(float fClearTime) { }

    /// <summary>
    /// 마을에 길드 이벤트가 있으므로, 네임을 숨겨주는 역할.
    /// </summary>
    public virtual void LobbyPlayersHideName() { }

    public virtual void SetUpdateChannelJoin() { }
    
    /// <summary>
    /// 씬마다 클리어 조건이 다르므로, 각 씬마다 구현할 가상함수
    ///</summary>
    public virtual eStageClearState IsStageClear(bool bIsMaxGage = false) { return eStageClearState.eNone; }

    public virtual void SetPlayTrigger(EodTrigger playtrigger) { }
}
