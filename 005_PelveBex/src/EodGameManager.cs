/*
 * Runs as the persistent root of the client. Awake registers the instance, keeps its object across
 * scene loads and binds manager components from named child objects. A coroutine then shows the
 * splash screen, initializes data, camera, chat, tutorial, sound, settings and HUD, and loads the
 * Logo scene. Once a server time arrives, Update advances a local copy of it one second at a time,
 * keeping a DateTime and separate year-to-second fields in step, which other methods read for
 * elapsed-time, calendar and town-rotation answers. Losing focus schedules local push
 * notifications from that clock, and regaining focus cancels them and asks the server for the time
 * again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using UnityEngine;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

using TableEnum = PelveBex.EvilOfDarkness.TableEnum;
using Data = PelveBex.EvilOfDarkness.Data;
using GameDatascript = PelveBex.EvilOfDarkness.GameDatascript;

/// <summary>
/// Reached through a static reference; the instance whose Awake ran last is the one Get and
/// GetInstance return.
/// </summary>
public sealed class EodGameManager : MonoBehaviour
{
	#region GameObject names
	public static class GameObjectName
	{
	    public const string Owner           = "GameManager";
	    public const string FPSCounter      = "FPSCounter";
	}
	#endregion
	#region Innser Type
	/// <summary>
	/// Inspector-editable developer switches; guiFPSCounter is hidden from the Inspector and filled
	/// at runtime by PrepareDeveloperTestOptions.
	/// </summary>
	[Serializable]
	public struct DeveloperTestOption
	{
		/// <summary>
		/// Switch on/off display the FPS
		/// </summary>
		public bool								displayFPSCounter;
		
		[HideInInspector] public FPSCounter		guiFPSCounter;
	    
	    /// <summary>
		/// 서버 환경 설정
		/// </summary>
		public eServiceRelease		connectToServerType;

		public eServiceLocation		serviceLocationType;

		public int					connectServiceRegion;

		public int					connectServiceNode;

		// 특정 지역의 게임서버로 접속하도록 강제 구성.. 개발용..
		public bool					forceConnectToGameServer;

		public int					forceConnectGameServerNumber;

		/// <summary>
		/// 메시지 안띄우기
		/// </summary>
		public bool muteNotify;
	}
	#endregion
	#region Public Field	
	#region Developer Options
	/// <summary>
	/// Serialized so values set on the scene object or prefab reach the running instance.
	/// </summary>
	[SerializeField] public DeveloperTestOption	developerTestOption;
	#endregion
	/// <summary>
	/// Read by LoggerState at the very start of Awake to switch the Unity logger on or off for the
	/// whole session.
	/// </summary>
	[SerializeField] public bool LogBuildMode = false;
	[SerializeField] public bool FacebookTestMod = false;
	[SerializeField] public bool MovieMode = false;
	[SerializeField] public int Language = 0;
	/// <summary>
	/// One-shot request: the next Update wipes the stored registry data and clears this flag, so
	/// ticking it in the Inspector runs the wipe once.
	/// </summary>
	[SerializeField] public bool DeleteAllRegistry = false;
	/// <summary>
	/// When false at Setup time, the account info is loaded from local storage into the data
	/// manager.
	/// </summary>
	public bool NetworkConnectionState;
	public eDataDownLoadType DataDownLoadType;
	public eDataDownLoadAddressType DataDownLoadAddressType;
	#endregion

	#region Private Field
	
	private static EodGameManager	singleton;
	
	private EodSceneManager			sceneManager;
    private EodUIManager			guiManager;
	private EodGameDatascriptManager gameDatascriptManager;
	private EodSoundManager			soundManager;
	private EodDataManager			dataManager;
	private EodChatServerManager	chatServerManager;
	private EodRankServerManager	rankServerManager;
	private EodNetworkCommon		networkCommon;
	private EodResourceManager		resourceManager;
	private EodBundleDownloadManager bundleDownloadManager;
	private EodCdnDownManager		cdnDownManager;
	private EodDeepLinkManager		deepLinkManager;
    private EodGameSettings			gameSettings;
    private EodInputManager			inputManager;
	private EodTaskManager			taskManager;
    private EodEntityManager		entityManager;
    private EodEffectManager		effectManager;
    private EodProjectileManager	projectileManager;
    private EodPhysicsManager		physicsManager;
	private EodRegistManager		registManager;
	private EodStateManager			stateManager;
	private EodLogManager			logManager;
	private EodPathManager			pathManager;
	private EodNetworkManager		networkManager;
	private EodNetReceveManager		netReceveManager;
	private EodPartyClientManager	partyClientManager;
    private EodOccupationManager    m_pOccupationManager;
    private EodCameraEffectManager  cameraEffectManager;
    private EodTutorialManager      tutorialManager;
	private EodQuestManager			questManager;
    private EodContinuousBattleManager continuousBattleManager;
    private EodAntiHack             antiHack;

	#endregion
	#region Tester field
	public bool							UseNewTown;
	/// <summary>
	/// Stays false until SetConnectedServerDateTime receives a server time; while false, Update
	/// does not advance the local clock.
	/// </summary>
	private bool						m_checkServerTimeStart;
	#endregion
	#region Property
	public bool		m_checkLobbyUserNameState;
	public bool CheckLobbyUserNameState
	{
		get { return m_checkLobbyUserNameState; }
		set { m_checkLobbyUserNameState = value; }
	}
	/// <summary>
	/// While true, Update counts real time in m_overChattingInputCountTime and clears this flag
	/// once that reaches 10 seconds.
	/// </summary>
	bool			m_checkOverChattingInputTime;
	public bool		CheckOverChattingInputTime
	{
		get{return m_checkOverChattingInputTime;}
		set{m_checkOverChattingInputTime = value;}
	}
	/// <summary>
	/// Fractional-second accumulator for UpdateNowTime; whole seconds are moved out of it into the
	/// server clock.
	/// </summary>
	public float	m_fEleapseTime;
	float			m_overChattingInputCountTime;
	public float	OverChattingInputCountTime
	{
		get{return m_overChattingInputCountTime;}
		set{m_overChattingInputCountTime = value;}
	}
	ulong			m_PvPAsyncAuthNumber			= 0;
	public ulong	PvPAsyncAuthNumber				{set{m_PvPAsyncAuthNumber = value;} get{return m_PvPAsyncAuthNumber;}}

	/// <summary>
	/// Broken-out copy of the server clock, kept in step by the ServerdateTime setter and by
	/// SetNowTime, and read by the elapsed-time and town-type methods.
	/// </summary>
	public int		m_NowYear;
	public int		m_NowMonth;
	public int		m_NowDay;
	public int		m_NowHour;
	public int		m_NowMinute;
	public int		m_NowSecond;

	public int		NowYear{ get{ return m_NowYear; } set{ m_NowYear = value; } }
	public int		NowMonth{ get{ return m_NowMonth; } set{ m_NowMonth = value; } }
	public int		NowDay{ get{ return m_NowDay; } set{ m_NowDay = value; } }
	public int		NowHour{ get{ return m_NowHour; } set{ m_NowHour = value; } }
	public int		NowMinute{ get{ return m_NowMinute; } set { m_NowMinute = value; } }
	public int		NowSecond{ get{ return m_NowSecond; } set { m_NowSecond = value; } }
	
	public TableEnum.Type	m_nowSceneType;
	private DateTime		m_serverdateTime;
	public DateTime			ServerdateTime
	{
		get{ return m_serverdateTime; }
		// Writing the clock also rewrites the six Now fields; assign through this property rather
		// than the backing field when those fields must follow.
		set									
		{
			m_NowYear		= value.Year;
			m_NowMonth		= value.Month;
			m_NowDay		= value.Day;
			
			m_NowHour		= value.Hour;
			m_NowMinute		= value.Minute;
			m_NowSecond		= value.Second;
			
			m_serverdateTime = value;
		}
	}
	private DateTime		m_testServerdateTime;
	/// <summary>
	/// Mirrors ServerdateTime for the GM test clock: assigning it rewrites the six m_TestNow
	/// fields.
	/// </summary>
	public DateTime			TestServerdateTime{get{return m_testServerdateTime;} set{
			m_TestNowYear				= value.Year;
			m_TestNowMonth				= value.Month;
			m_TestNowDay				= value.Day;
			
			m_TestNowHour				= value.Hour;
			m_TestNowMinute				= value.Minute;
			m_TestNowSecond				= value.Second;
			
			m_testServerdateTime		= value;
			
		}}
	
	/// <summary>
	/// One-shot flag: the next Update clears it and rebuilds TestServerdateTime from the six
	/// m_TestNow fields.
	/// </summary>
	public bool 					m_testServerTime;
	public int		 				m_TestNowYear;
	public int		 				m_TestNowMonth;
	public int		 				m_TestNowDay;
	public int		 				m_TestNowHour;
	public int		 				m_TestNowMinute;
	public int		 				m_TestNowSecond;
	public eMarketType				MarketType=eMarketType.NONE;

	/// <summary>
	/// Server time at connection as "year;month;day;hour;minute;second" with no zero padding,
	/// written by SetConnectedServerDateTime.
	/// </summary>
	public string 					m_strServerFirstTime;
	/// <summary>
	/// Same format, rewritten every frame by UpdateNowTime while the clock runs.
	/// </summary>
	public string 					m_strServerNowTime;

	public string					StrServerFirstTime
	{
		get{ return m_strServerFirstTime; }
		set{ m_strServerFirstTime = value; }
	}
	public string					StrServerNowTime
	{
		get{ return m_strServerNowTime; }
		set{ m_strServerNowTime = value; }
	}

	public bool						IsMapSceneInsert=true;
	
	/// <summary>
	/// Objects switched on or off together by SetActiveStartObject; the array must be assigned, or
	/// that loop throws.
	/// </summary>
	public UnityEngine.GameObject[]	m_StartObject;
	
	
    /// <summary>
    /// Creates the manager on demand. With no registered instance, it searches for an object named
    /// GameManager and, failing that, instantiates the GameManager prefab from Resources, relying
    /// on that instance's Awake to assign singleton before it is returned. If an object is found by
    /// name but its Awake has not run, the result is still null.
    /// </summary>
    public static EodGameManager Get
    {
        get
        {
            if (singleton == null)
            {
                GameObject gameObject = GameObject.Find("GameManager");

                if (gameObject == null)
                {
                    GameObject gamaManager = Resources.Load("GameManager", typeof(GameObject)) as GameObject;
                    gameObject = GameObject.Instantiate(gamaManager);
                }
            }
            return singleton;
        }
    }

	/// <summary>
	/// Non-creating accessor: returns the registered instance or null and never spawns a manager.
	/// </summary>
	public static EodGameManager GetInstance
	{
		get{
			if( singleton==null)return null;
			return singleton;
		}
	}

	private bool m_bCDN_Loaded = false;
	public bool CDN_Loaded
	{
		get{ return m_bCDN_Loaded; }
		set{ m_bCDN_Loaded = value; }
	}

    public int CharacterID {
        get;
        set;
    }
	#endregion
    #region Properties
	#region Manager
    public EodSceneManager SceneManager { get { return sceneManager; } }
    public EodUIManager UIManager { get { return guiManager; } }
	public EodGameDatascriptManager GameDatascriptManager { get { return gameDatascriptManager; } }
	public EodSoundManager SoundManager { get { return soundManager; } }
	public EodDataManager DataManager { get { return dataManager; } }
	public EodChatServerManager ChatServerManager { get { return chatServerManager; } }
	public EodRankServerManager RankServerManager { get { return rankServerManager; } }

	public EodNetworkCommon NetworkCommon { get { return networkCommon; } }
	public EodResourceManager ResourceManager { get { return resourceManager; } }
	public EodBundleDownloadManager BundleDownloadManager { get { return bundleDownloadManager; } }
	public EodCdnDownManager CdnDownManager { get { return cdnDownManager; } }
	public EodDeepLinkManager DeepLinkManager { get { return deepLinkManager; } }
    public EodGameSettings GameSettings { get { return gameSettings; } }
    public EodInputManager InputManager { get { return inputManager; } }
	public EodTaskManager TaskManager { get { return taskManager; } }
    public EodEntityManager EntityManager { get { return entityManager; } }
    public EodEffectManager EffectManager { get { return effectManager; } }
    public EodProjectileManager ProjectileManager { get { return projectileManager; } }
    public EodPhysicsManager PhyscisManager { get { return physicsManager; } }
	public EodRegistManager RegistManager { get { return registManager; } }
	public EodStateManager StateManager { get { return stateManager; } }
	public EodLogManager LogManager { get { return logManager; } }
	public EodPathManager PathManager { get { return pathManager; } }
	public EodNetworkManager NetworkManager { get { return networkManager; } }
	public EodNetReceveManager NetReceveManager { get { return netReceveManager; } }
	public EodPartyClientManager PartyClientManager { get { return partyClientManager; } }
	public EodOccupationManager OccupationManager { get { return m_pOccupationManager; } }
    public EodCameraEffectManager CameraEffectManager { get { return cameraEffectManager; } }
    public EodTutorialManager TutorialManager { get { return tutorialManager; } }
	public EodQuestManager QuestManager { get { return questManager; } }
    public EodContinuousBattleManager ContinuousBattleManager { get { return continuousBattleManager; } }
    public EodAntiHack AntiHack { get { return antiHack; } }
	#endregion
	#endregion
	#region GM Test Field
	public bool IsBetaZoneBuild = false;
	public bool IsGuestLogin;
	public bool useCheatEditor = false;
	public bool AndroidLoginTest;
	[SerializeField] 
	public bool IsCheckSpeedHack = true;
	#region GM_Command_Function
	
	public List<int> guardianStoneTest = new List<int>();
	
	public bool usePreconditionAbility = true;
	#endregion
	#endregion

    int m_noticeItemGrade = 4;
    public int NoticeItemGrade { get { return m_noticeItemGrade; } }

    #region MonoBehaviour methods
    #region Awake
    /// <summary>
    /// Order matters: logging is configured before anything can log, and the static reference is
    /// set before Initialize so code run from there can reach this instance through Get. The
    /// Analytics child is kept inactive until the splash sequence turns it back on.
    /// </summary>
    private void Awake()
    {
        LoggerState();
        singleton = this;
        // Keeps the manager and all its child managers alive across scene loads.
        DontDestroyOnLoad(gameObject);
		
        Initialize();
		
		Transform analytics = transform.FindChild("Analytics");
		if(analytics != null)
		{
			analytics.gameObject.SetActive(false);
		}

        StartCoroutine(SplashScreen());
    }
    #endregion
	
    // Use this for initialization
    void Start()
    {
    }

	private EodUISplashScreen	splashScreen;

	/// <summary>
	/// loading screen 과 game resource 을 제어한다.
	/// </summary>
	IEnumerator SplashScreen() {
		// Both splash steps are skipped when the asset fails to load; the UI camera is rendered
		// explicitly after each so the image is drawn before the video step starts.
		splashScreen = EodUISplashScreen.LoadAsset();
		if (splashScreen != null) {
			splashScreen.LoadMarketImage();
		}
		EodUIManager.Get.uiCamera.Render();
		if (splashScreen != null) {
			// Waits for the market video coroutine to finish before continuing.
			yield return splashScreen.LoadMarketVideo();
		}
		EodUIManager.Get.uiCamera.Render();

		// Analytics is re-enabled only after the splash steps, undoing the deactivation in Awake.
		Transform analytics = transform.FindChild("Analytics");
		if (analytics != null) {
			analytics.gameObject.SetActive(true);
		}

        // Continues straight into Setup within the same coroutine chain.
        yield return Setup();
    }

	/// <summary>
	/// 스크립트 초기화
	/// </summary>
	IEnumerator Setup() {
		//게임 데이터 초기화
		InitializeScript();

        // Baseline for GetPassTick: the current and previous marks start at the same moment, so
        // the first call measures time since this point.
        m_fStartingTime = Time.realtimeSinceStartup;
        m_fOldStartingTime = m_fStartingTime;

        // Runs after InitializeScript, so the game data tables are already loaded when these
        // managers start.
        DataManager.Initialize();
        EodCamera.Get.Initalize();

        ChatServerManager.Initialize();
        TutorialManager.Initialize();
        
        SoundManager.Initialize();
        GameSettings.Initialize();

        EodHUDDamageManager.Get.Initialize();

        if (!Get.NetworkConnectionState)
        {
            EodDataManager.Get.AccountInfo = Account.Load();
        }

		// The splash screen asset may not have loaded, so it is null-checked here as it was
		// in SplashScreen.
		if (splashScreen != null) {
			splashScreen.Delete();
		}
		// Hands control to the Logo scene in normal mode; the splash is deleted first so it does
		// not overlap it.
		SceneManager.LoadScene(TableEnum.Type.Logo, eInGameMode.normal);
		yield return null;
    }

    // Update is called once per frame
    void Update()
    {
		if( DeleteAllRegistry == true)
		{
			Account.DelectAllRegistry();
			DeleteAllRegistry = false;
		}
		if( m_checkServerTimeStart == true)
		{
			UpdateNowTime();
		}
		if( CheckOverChattingInputTime == true)//채팅을 어뷰징했을시 10초간 채팅을 차단
		{
			OverChattingInputCountTime += Time.deltaTime;
			if( OverChattingInputCountTime >= 10.0f)
			{
				OverChattingInputCountTime = 0.0f;
				CheckOverChattingInputTime = false;
			}
		}
		if( m_testServerTime)
		{
			m_testServerTime=false;
			UpdateTestServerTime();
		}
    }
	#region Server Time
	/// <summary>
	/// Advances the local server clock in whole seconds only. For example, frames of 0.4 s give
	/// 0.4, 0.8, then 1.2, which adds one second and leaves 0.2. At most one second is added per
	/// frame, so a 2.5 s hitch adds 1 s at once and the remaining 1.5 s over the next frames.
	/// </summary>
	public void UpdateNowTime()
	{
		m_fEleapseTime+=Time.deltaTime;
		if( m_fEleapseTime >= 1.0f)
		{
			m_fEleapseTime -= 1.0f;
			// Goes through the property setter so the six Now fields follow the new value.
			ServerdateTime = m_serverdateTime.AddSeconds(1);
		}
		// Rebuilt every frame from the Now fields; for example, hour 7, minute 5 and second 9 end
		// the string in "7;5;9".
		StrServerNowTime = string.Format("{0};{1};{2};{3};{4};{5}",NowYear,NowMonth,NowDay,NowHour,NowMinute,NowSecond);
	}
	#endregion
	#region GM TESTER FUNCTION
	/// <summary>
	/// The DateTime constructor throws ArgumentOutOfRangeException if the m_TestNow fields do not
	/// form a valid date, such as month 13 or day 31 in April.
	/// </summary>
	public void UpdateTestServerTime()
	{
		TestServerdateTime = new DateTime(m_TestNowYear, m_TestNowMonth, m_TestNowDay, m_TestNowHour, m_TestNowMinute, m_TestNowSecond);
	}
	#endregion

    /// <summary>
    /// Coroutines are stopped first so no splash or setup step keeps running while the managers are
    /// being cleared.
    /// </summary>
    private void OnApplicationQuit()
    {
        StopAllCoroutines();

        guiManager.Clear();
        entityManager.Clear();
        sceneManager.Clear();
        effectManager.Clear();
        projectileManager.Clear();
    }

    /// <summary>
    /// Returns early when analytics is absent, since both scheduling and cancelling pushes go
    /// through it.
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        if (AnalyticsManager.Instance == null)
            return;

        if (!focus)
        {           
            // With night notices switched off, server hours 0 through 7 count as night and
            // suppress both pushes. With them on, each push depends only on its own switch.
            bool bNight = false;
            if (EodGameSettings.Get.GetnoticeSettings().nightNotice == false)
            {
                if (ServerdateTime.Hour > 23 || ServerdateTime.Hour <= 7)
                    bNight = true;
            }

            if (EodGameSettings.Get.GetnoticeSettings().admissionNotice == true && bNight == false)
                LocalPushAdmissionRecharge();

            if (EodGameSettings.Get.GetnoticeSettings().freegachaNotice == true && bNight == false)
                LocalPushFreeGachaRecharge();
        }
        else
        {
            // Ids 1 and 2 are the ones used by the key and free-gacha pushes below, so returning
            // to the app cancels both pending reminders.
            AnalyticsManager.Instance.CancelNormalClientPushEvent(1);
            AnalyticsManager.Instance.CancelNormalClientPushEvent(2);

            EodDataManager dataMgr = EodDataManager.Get;
            if (dataMgr != null)
            {
                Data.CharacterInfo characterData = EodDataManager.Get.GetCharacterInfo();
                if (characterData != null)
                {
                    // Asks the server for the current time, so the local clock is corrected after
                    // the time spent away.
                    SendNetworkEventGetCurrentServerDatetime();
                }
            }
        }
    }

    /// <summary>
    /// Schedules push id 1 for when admission tickets reach their cap. It returns without
    /// scheduling when the level row is missing, when the held count already meets keySave, or when
    /// the next recharge moment is already past server time.
    /// </summary>
    private void LocalPushAdmissionRecharge()
    {
        if (AnalyticsManager.Instance == null)
            return;

        Data.CharacterInfo characterData = EodDataManager.Get.GetCharacterInfo();

        if (characterData != null)
        {
            GameDatascript.PlayerLevelExperience data = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData((int)characterData.Level);
            if (data != null)
            {
                int nItemCount = characterData.GetWorthesItemCount(eEquipType.admissionTicket);
                if (nItemCount >= data.keySave)
                    return;

                // Next single recharge moment: the last recharge time plus one regen period.
                DateTime admReChargeTime = characterData.AdmissionRechargeDateTime.AddSeconds(data.keyRegenTime);
                TimeSpan span = admReChargeTime.Subtract(ServerdateTime);
                if (0.0 > span.TotalSeconds)
                    return;

                int needCount = data.keySave - nItemCount;
                // Recharges still needed, rounded up because each one grants keyGift tickets.
                int useCount = (int)Math.Ceiling(needCount / (double)data.keyGift);
                // The first recharge arrives after span and each later one after a full period.
                // Example: keySave 10, count 4, keyGift 2, keyRegenTime 600, span 120 s gives need
                // 6, useCount 3, and pushTime 2 × 600 + 120 = 1320 s.
                int pushTime = (useCount - 1) * data.keyRegenTime + (int)span.TotalSeconds;

                AnalyticsManager.Instance.SetNormalClientPushEvent(pushTime, "열쇠 충전이 모두 완료되었습니다.", 1);
            }
        }
    }

    /// <summary>
    /// Schedules push id 2 for when the free-gacha delay of a fixed shop gacha entry ends, counted
    /// from the last special gacha purchase. Analytics is null-checked by the caller,
    /// OnApplicationFocus. Example: a delay of 3600 with the purchase 1000 s before server time
    /// gives a push in 2600 s. Nothing is scheduled if the entry is missing or the delay has
    /// passed.
    /// </summary>
    private void LocalPushFreeGachaRecharge()
    {
        Data.CharacterInfo characterData = EodDataManager.Get.GetCharacterInfo();

        if (characterData != null)
        {
            GameDatascript.ShopGacha data = EodGameDatascriptManager.Get.ShopGachaTable.GetData(210210102);
            if (data != null)
            {
                DateTime FreeGachaTime = EodDataManager.Get.specialGachaRecord.purchasedDateTime.AddSeconds(data.freeGachaDelayTime);
                TimeSpan span = FreeGachaTime.Subtract(ServerdateTime);
                if (0.0 > span.TotalSeconds)
                    return;

                AnalyticsManager.Instance.SetNormalClientPushEvent((int)span.TotalSeconds, "고급 무료 뽑기시간이 모두 완료되었습니다.", 2);
            }
        }
    }

	/// <summary>
	/// Freezes game time by setting timeScale to 0 and shows an OK popup with a table text followed
	/// by message. All three callbacks passed to the popup point at OnClickHackingPopupOK, so the
	/// popup leads only to process termination.
	/// </summary>
	public void HackingQuitApplication( string message = "")
	{
		EodStateManager.Get.InState(eStatePosition.OkMessageButton);
		EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(388) + message, OnClickHackingPopupOK, OnClickHackingPopupOK, OnClickHackingPopupOK);
		Time.timeScale = 0;
	}
	private void OnClickHackingPopupOK()
	{
		// Terminates the process directly rather than through Application.Quit, so Unity's quit
		// callbacks such as OnApplicationQuit get no chance to run.
		Process.GetCurrentProcess().Kill ();
	}

    private void OnDestroy()
    {
    }
    
    #endregion
    
    #region Initialize method
    /// <summary>
    /// Binds each manager field to the component on the child of the same name. Every child looked
    /// up here must exist and carry its component, otherwise GetComponent is called on null and
    /// Awake throws.
    /// </summary>
    private void Initialize()
    {
        gameDatascriptManager = transform.FindChild("GameDatascriptManager").GetComponent<EodGameDatascriptManager>();
        sceneManager = transform.FindChild("SceneManager").GetComponent<EodSceneManager>();
        guiManager = transform.FindChild("UIManager").GetComponent<EodUIManager>();
		soundManager = transform.FindChild("SoundManager").GetComponent<EodSoundManager>();
        dataManager = transform.FindChild("DataManager").GetComponent<EodDataManager>();
        chatServerManager = transform.FindChild("ChatServerManager").GetComponent<EodChatServerManager>();
		rankServerManager = transform.FindChild("RankServerManager").GetComponent<EodRankServerManager>();
		networkCommon = transform.FindChild("NetworkCommon").GetComponent<EodNetworkCommon>();
		resourceManager = transform.FindChild("ResourceManager").GetComponent<EodResourceManager>();
		bundleDownloadManager = transform.FindChild("BundleDownloadManager").GetComponent<EodBundleDownloadManager>();
		cdnDownManager = transform.FindChild("CdnDownManager").GetComponent<EodCdnDownManager>();
		deepLinkManager = transform.FindChild("DeepLinkManager").GetComponent<EodDeepLinkManager>();
        gameSettings = transform.FindChild("GameSettings").GetComponent<EodGameSettings>();
        inputManager = transform.FindChild("InputManager").GetComponent<EodInputManager>();
        entityManager = transform.FindChild("EntityManager").GetComponent<EodEntityManager>();
        effectManager = transform.FindChild("EffectManager").GetComponent<EodEffectManager>();
        projectileManager = transform.FindChild("ProjectileManager").GetComponent<EodProjectileManager>();
        physicsManager = transform.FindChild("PhysicsManager").GetComponent<EodPhysicsManager>();
        stateManager = transform.FindChild("StateManager").GetComponent<EodStateManager>();
        pathManager = transform.FindChild("PathManager").GetComponent<EodPathManager>();
        networkManager = transform.FindChild("NetworkManager").GetComponent<EodNetworkManager>();
        netReceveManager = transform.FindChild("NetReceveManager").GetComponent<EodNetReceveManager>();
        partyClientManager = transform.FindChild("PartyClientManager").GetComponent<EodPartyClientManager>();
        m_pOccupationManager = transform.FindChild("OccupationManager").GetComponent<EodOccupationManager>();
        registManager = transform.FindChild("RegistManager").GetComponent<EodRegistManager>();
		logManager = transform.FindChild("LogManager").GetComponent<EodLogManager>();
        cameraEffectManager = transform.FindChild("CameraEffectManager").GetComponent<EodCameraEffectManager>();
        tutorialManager = transform.FindChild("TutorialManager").GetComponent<EodTutorialManager>();
		questManager = transform.FindChild("QuestManager").GetComponent<EodQuestManager>();
        continuousBattleManager = transform.FindChild("ContinuousBattleManager").GetComponent<EodContinuousBattleManager>();
        antiHack = transform.FindChild("AntiHack").GetComponent<EodAntiHack>();
		
		chatServerManager.Initialize();
	}

	/// <summary>
	/// Called at the start of Setup; the data script manager is initialized and cleared, and only
	/// then are the tables loaded from Resources.
	/// </summary>
	public void InitializeScript()
	{
		GameDatascriptManager.Initialize();
		GameDatascriptManager.Clear();
		GameDatascriptManager.LoadFromResources();
	}
	
	/// <summary>
	/// Always returns an empty string.
	/// </summary>
	public string DataHash {
        get {
            return string.Empty;
        }
    }
    
    /// <summary>
    /// Returns the lowercase hex MD5 of the file, streamed from disk: 32 characters for the 16-byte
    /// digest, or an empty string when the file does not exist.
    /// </summary>
    private string GetHashByPath(string path)
    {
        if(File.Exists(path)==false) {
            return string.Empty;
        }

        StringBuilder sb = new StringBuilder();
        
        using (MD5 md5 = MD5.Create())
        {
            using (FileStream st = File.OpenRead(path))
            {
                byte[] array = md5.ComputeHash(st);

                for (int i = 0; i < array.Length; i++)
                {
                    // "x2" writes each byte as two lowercase hex digits, so byte 10 becomes "0a"
                    // and byte 255 becomes "ff".
                    sb.Append(array[i].ToString("x2"));
                }
            }
        }
        
        return sb.ToString();
    }
    #endregion
    
    void LoggerState()
    {
        UnityEngine.Debug.logger.logEnabled = LogBuildMode;
    }
	
	/// <summary>
	/// Sets every entry's active state; a null entry or an unassigned array throws.
	/// </summary>
	public void SetActiveStartObject(bool bActive)
	{
		for( int i = 0; i < m_StartObject.Length; i++)
		{
			m_StartObject[i].SetActive(bActive);
		}
	}
	
	/// <summary>
	/// Parses "year;month;day;hour;minute;second" into the Now fields without touching the
	/// DateTime. Fewer than six fields or a non-numeric field makes indexing or int.Parse throw.
	/// </summary>
	public void SetNowTime(string strTime)
	{
		string[]	strTimeHead;

		strTimeHead		= Regex.Split( strTime, ";" );

		NowYear			= int.Parse(strTimeHead[0]);
		NowMonth		= int.Parse(strTimeHead[1]);
		NowDay			= int.Parse(strTimeHead[2]);
		NowHour			= int.Parse(strTimeHead[3]);
		NowMinute		= int.Parse(strTimeHead[4]);
		NowSecond		= int.Parse(strTimeHead[5]);
	}
	
	/// <summary>
	/// Same parsing as SetNowTime, writing the GM test fields.
	/// </summary>
	public void SetTestNowTime(string strTime)
	{
		string[]	strTimeHead;
		
		strTimeHead		= Regex.Split( strTime, ";" );
		
		m_TestNowYear	= int.Parse(strTimeHead[0]);
		m_TestNowMonth	= int.Parse(strTimeHead[1]);
		m_TestNowDay	= int.Parse(strTimeHead[2]);
		m_TestNowHour	= int.Parse(strTimeHead[3]);
		m_TestNowMinute	= int.Parse(strTimeHead[4]);
		m_TestNowSecond	= int.Parse(strTimeHead[5]);
	}
	
	/// <summary>
	/// Days in a month: 31 or 30 by the calendar, February via GetDayByMonth, and 30 for any number
	/// outside 1 to 12.
	/// </summary>
	public int GetLastDay(int nYear , int nMonth)
	{
		int returnDay = 30;
		
		switch(nMonth)
		{
		case 1:
		case 3:
		case 5:
		case 7:
		case 8:
		case 10:
		case 12:
			returnDay = 31;
			break;
		case 2:
			returnDay = GetDayByMonth(nYear , nMonth);
			break;
		case 4:
		case 6:
		case 9:
		case 11:
			returnDay = 30;
			break;
		}
		
		return returnDay;
	}
	
	/// <summary>
	/// Gregorian leap rule for February: years divisible by 100 are leap only when also divisible
	/// by 400. Examples: 2000 gives 29, 1900 gives 28, 2024 gives 29, 2023 gives 28.
	/// </summary>
	private int GetDayByMonth(int nYear , int nMonth)
	{
		int returnDay = 28;		
		int nModulerMoth = nYear % 100;
		
		if( nModulerMoth == 0)
		{
			returnDay = 28;		
			nModulerMoth = nYear % 400;
			if( nModulerMoth == 0)
			{
				// A year divisible by 400 is always divisible by 4, so this branch yields 29.
				nModulerMoth = nYear % 4;
				if( nModulerMoth == 0)
				{
					returnDay = 29;		
				}
				else
				{
					returnDay = 28;		
				}
			}
		}
		else
		{
			nModulerMoth = nYear % 4;
			if( nModulerMoth == 0)
			{
				returnDay = 29;		
			}
			else
			{
				returnDay = 28;		
			}
		}
		return returnDay;
	}
	
	/// <summary>
	/// Maps the current server minute to a town type that repeats every hour: minutes 0–29 give 0,
	/// 30–39 give 1, 40–49 give 2, and 50–59 give 1 again. For example, minute 47 gives 2.
	/// </summary>
	public int GetTodayTownType()
	{
		int nTownType = 0;
		
		if( m_NowMinute >= 0 && m_NowMinute < 30 )
		{
			nTownType = 0;
		}
		else if( m_NowMinute >= 30 && m_NowMinute < 40 )
		{
			nTownType = 1;
		}
		else if( m_NowMinute >= 40 && m_NowMinute < 50 )
		{
			nTownType = 2;
		}
		else if( m_NowMinute >= 50 && m_NowMinute <= 59 )
		{
			nTownType = 1;
		}
		
		return nTownType;
	}

	#region Time Check Test
	/// <summary>
	/// Parses StrServerFirstTime and copies it into the Now fields, overwriting the running clock's
	/// fields with the connection time while the server DateTime stays unchanged. Both DateTimes
	/// below are built from those same values.
	/// </summary>
	public void TestRemainedTime()
	{
		
		string[]	strTime;

		strTime		= Regex.Split( StrServerFirstTime, ";" );

		int nFirstYear			= int.Parse(strTime[0]);
		int nFirstMonth			= int.Parse(strTime[1]);
		int nFirstDay			= int.Parse(strTime[2]);
		int nFirstHour			= int.Parse(strTime[3]);
		int nFirstMinute		= int.Parse(strTime[4]);
		int nFirstSecond		= int.Parse(strTime[5]);

		NowYear					= int.Parse(strTime[0]);
		NowMonth				= int.Parse(strTime[1]);
		NowDay					= int.Parse(strTime[2]);
		NowHour					= int.Parse(strTime[3]);
		NowMinute				= int.Parse(strTime[4]);
		NowSecond				= int.Parse(strTime[5]);
		
		int nNowYear			= NowYear;
		int nNowMonth			= NowMonth;
		int nNowDay				= NowDay;
		int nNowHour			= NowHour;
		int nNowMinute			= NowMinute;
		int nNowSecond			= NowSecond;
		
		DateTime dtFirstTime	= new DateTime( nFirstYear, nFirstMonth, nFirstDay, nFirstHour, nFirstMinute, nFirstSecond );
		DateTime dtNowTime		= new DateTime( nNowYear, nNowMonth, nNowDay, nNowHour, nNowMinute, nNowSecond );
		
		TimeSpan ts		= dtNowTime - dtFirstTime;
	}
	
	/// <summary>
	/// Time from the given moment to the Now fields at whole-second precision; the result is
	/// negative when the given time is later.
	/// </summary>
	public TimeSpan GetLastLoginTime(DateTime time)
	{
		DateTime		nLoginTime = time;
		
		DateTime		dtNowTime		= new DateTime( NowYear, NowMonth, NowDay, NowHour, NowMinute, NowSecond );
		
		TimeSpan ts		= dtNowTime - nLoginTime;
		
		return ts;
    }

	/// <summary>
	/// Computes the same span as GetLastLoginTime from the Now fields.
	/// </summary>
	public TimeSpan GetFriendLastLoginTime(DateTime time)
	{
		DateTime nLoginTime = time;

		DateTime dtNowTime = new DateTime(NowYear, NowMonth, NowDay, NowHour, NowMinute, NowSecond);

		TimeSpan ts = dtNowTime - nLoginTime;

		return ts;
	}

	/// <summary>
	/// Returns only the hours component of server time minus nextTime, not the total hours: a
	/// difference of 1 day 5 hours gives 5, and a negative difference gives zero or a negative
	/// value.
	/// </summary>
	public int GetOneDayHours(DateTime nextTime)
	{
		DateTime dtNowTime	= new DateTime( NowYear, NowMonth, NowDay, NowHour, NowMinute, NowSecond );

		TimeSpan span = m_serverdateTime - nextTime;

		return span.Hours;
	}

	/// <summary>
	/// Sets both backing DateTimes directly, then fills the Now and test fields by formatting the
	/// time and parsing it back, and finally lets Update start advancing the clock.
	/// </summary>
	public void SetConnectedServerDateTime(DateTime dataTime)
	{
		m_serverdateTime			= dataTime;
		m_testServerdateTime		= dataTime;
		StrServerFirstTime			= string.Format("{0};{1};{2};{3};{4};{5}", dataTime.Year, dataTime.Month, dataTime.Day, dataTime.Hour, dataTime.Minute, dataTime.Second);
		
		SetNowTime(StrServerFirstTime);
		SetTestNowTime(StrServerFirstTime);
		m_checkServerTimeStart		= true;
	}

	/// <summary>
	/// Taken from the server DateTime, which UpdateNowTime advances.
	/// </summary>
	public DayOfWeek GetDayOfWeek()
	{
		DayOfWeek day = m_serverdateTime.DayOfWeek;

		return day;
	}
	#endregion
	#region tick count function
	float			m_fStartingTime;
	float			m_fOldStartingTime;
	float			m_fResultStartingTime;
	
	/// <summary>
	/// Returns seconds of real time since the previous call, or since Setup for the first call.
	/// With bReset the previous mark is moved to now first, so the result is 0. Example: calls at
	/// 5.0 s and 7.5 s return 2.5 for the second call.
	/// </summary>
	public float	GetPassTick(bool bLog = false, bool bReset = false)
	{
		m_fStartingTime			= Time.realtimeSinceStartup;
		if( bReset)
		{
			m_fOldStartingTime	= m_fStartingTime;
		}
		m_fResultStartingTime	= m_fStartingTime - m_fOldStartingTime;
		
		m_fOldStartingTime		= m_fStartingTime;
		return m_fResultStartingTime;
	}
	#endregion

    /// <summary>
    /// Leaves the chat channel before quitting.
    /// </summary>
    public void QuitApplication()
    {
        EodChatServerManager.Get.CmdULeaveChannel();
        Application.Quit();
    }
    /// <summary>
    /// Only the OK button gets a callback; the other two are null.
    /// </summary>
    public void QuitApplicationQuestion()
    {
        EodStateManager.Get.InState(eStatePosition.OkMessageButton);

        EodUISystemMessage.Get.SetText(
            EodUISystemMessage.eState.OKCancel,
            "게임을 종료하시겠습니까?",
            QuitApplication,
            null,
            null);
    }

	#region network soruce
	/// <summary>
	/// Handler from the most recent request; each send replaces it and its callbacks.
	/// </summary>
	GetCurrentServerDatetimeEvent getCurrentServerDatetimeEvent;	

	/// <summary>
	/// Fetches the handler and attaches the fill and completion callbacks before Transfer is
	/// called, so both are in place when the request is built and answered.
	/// </summary>
	void SendNetworkEventGetCurrentServerDatetime( ) {
		getCurrentServerDatetimeEvent = EodNetworkManager.Get.GetEventHandlerTest<GetCurrentServerDatetimeEvent>( eProtocolCode.GetCurrentServerDatetime);

		getCurrentServerDatetimeEvent.OnTransfer			= OnTransferGetCurrentServerDatetime;
		getCurrentServerDatetimeEvent.OnComplete			= OnCompleteGetCurrentServerDatetime;

		getCurrentServerDatetimeEvent.Transfer();
	}

	/// <summary>
	/// Fills the request from the saved auto-login number and the selected character; if either is
	/// missing it returns and leaves the request fields unset. ulong.Parse throws if the stored
	/// number is not a plain unsigned integer.
	/// </summary>
	private void OnTransferGetCurrentServerDatetime(GetCurrentServerDatetime.Request request)
	{
		CAutoLoginAccount autologinaccount	= new CAutoLoginAccount();
		// Data not exist
		if( EodRegistManager.Get.LoadReg_Class( EodRegistManager.ERegID.eAutoLoginAccount, autologinaccount, eClass.NONE) == false)
		{
			return;
		}
		Data.CharacterInfo pSelectCharacterInfo	= EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID);
		if (pSelectCharacterInfo == null) {
			return;
		}

		request.authenticationNumber	= ulong.Parse( autologinaccount.strAutoLoginNumber);
		request.characterId				= pSelectCharacterInfo.CharacterID;
	}

	/// Called when the server event of GetCurrentServerDatetime.Request packet and GetCurrentServerDatetime.Response packet are completed.
	private void OnCompleteGetCurrentServerDatetime( int result, GetCurrentServerDatetime.Response response)
	{
		// On result 0 with a response, the clock is reset to the server value and restarted
		// through SetConnectedServerDateTime.
		if( result == 0) {
			if( response != null) {
				SetConnectedServerDateTime( response.currentServerDatetime);
			}
		}
	}	
	#endregion

	#region Test Functions

    /// <summary>
    /// Looks up the FPS counter child only when none is cached yet, keeping it in the option
    /// struct.
    /// </summary>
    private void PrepareDeveloperTestOptions()
    {
        if (developerTestOption.guiFPSCounter == null)
        {
			developerTestOption.guiFPSCounter = transform.FindChild("FPSCounter").GetComponent<FPSCounter>();
        }
    }

    /// <summary>
    /// Shows or hides the counter to match displayFPSCounter.
    /// </summary>
    private void UpdateCheckDisplayFPSCounterGUI() {
        if (developerTestOption.displayFPSCounter)
        {
            ShowFPSCounterGUI();
        }
        else {
            HideFPSCounterGUI();
        }
    }

    /// <summary>
    /// Activates the counter only when it is inactive; guiFPSCounter must already be filled by
    /// PrepareDeveloperTestOptions, or this line throws.
    /// </summary>
    private void ShowFPSCounterGUI() {
		if (developerTestOption.guiFPSCounter.gameObject.activeSelf) {
			return;
		}
		developerTestOption.guiFPSCounter.gameObject.SetActive(true);
    }

    private void HideFPSCounterGUI()
    {
    }
    #endregion
}
