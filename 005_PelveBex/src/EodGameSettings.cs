/*
 * Holds the client's graphics, camera and gameplay tuning values and pushes them into the Unity
 * engine and other game managers. Awake sets the frame cap, disables screen sleep, records the
 * device resolution and seeds Unity's random generator. Initialize then loads quality, notice and
 * camera settings from the store behind EodRegistManager, in that order, and writes defaults back
 * for anything missing. Quality options live in four slots, one per quality level, and the
 * per-option getters, setters and SaveSettingRegistry choose the slot by the main object's current
 * level. The frame, screen, shadow, bloom and layer setters take effect at once but save nothing;
 * only the two Save methods write to the store.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using PelveBex.EvilOfDarkness.Client;

/// <summary>
/// A MonoBehaviour reached through the static Get property, which returns the instance
/// EodGameManager holds. Inspector values act as defaults until Initialize replaces them with
/// stored ones.
/// </summary>
public sealed class EodGameSettings : MonoBehaviour
{
    #region Constants
    /// <summary>
    /// Frame cap that SetFrameLevel uses for EOptionLevel.High; the Middle and Low caps, 45 and 30,
    /// are written inline there.
    /// </summary>
    public const int DefaultTargetFrameRate = 60;
    #endregion

    //-------------------------------------------
    public enum eAssemblyMode
    {
        /// <summary>
        /// Invalid is the first member and so the value 0, which an unset field of this type reads
        /// as.
        /// </summary>
        Invalid,
        Debug,
        Trace,
        Release,
    }

    public enum eProcessMode
    {
        Invalid,
        ClientServer,
        Independant,
    }

    public enum eResourceContainMode
    {
        Invalid,
        DownloadOnLine,
        IncludePackage,
    }

    //-------------------------------------------
    public static class GameObjectName
    {
        public const string Owner				= "GameSettings";
    }

    public static class LayerName
    {
        /// <summary>
        /// The first five names match Unity's built-in layers, including the space in Ignore
        /// Raycast; the remaining names are not built into Unity.
        /// </summary>
        public const string Default				= "Default";
        public const string TransparentFX		= "TransparentFX";
        public const string IgnoreRaycast		= "Ignore Raycast";
        public const string Water				= "Water";
        public const string UI					= "UI";
        public const string NGUI				= "NGUI";
        public const string UIEffect			= "UIEffect";

        public const string Player				= "Player";
        public const string Map					= "Map";
        public const string Effect				= "Effect";
        public const string Terrain				= "Terrain";
        public const string Wall				= "Wall";
        public const string PvPZone				= "PvPZone";
        public const string BlueZone			= "BlueZone";
        public const string RedZone				= "RedZone";
        public const string Monster				= "Monster";
        public const string Portal				= "Portal";
        public const string Trigger				= "Trigger";
        public const string NPC					= "NPC";
        public const string DropItem			= "DropItem";
        public const string Pet					= "Pet";
        public const string Translucency		= "Translucency";

        public const string NormalLow           = "NormalLow";
        public const string LowLow              = "LowLow";
    }

	//----------------
	// Setting In Inspector
	//----------------

    //품질설정

    public CSettingQualityMain m_pSettingQualityMain; 

    /// <summary>
    /// Four option slots, one for each quality level 0 to 3. LoadSettinRegInfo creates any slot
    /// that is null and replaces it with the stored copy when one exists.
    /// </summary>
    public CSettingQuality m_pSettingQuality0;

    public CSettingQuality m_pSettingQuality1;

    public CSettingQuality m_pSettingQuality2;

    public CSettingQuality m_pSettingQuality3;

    //로비 인원 체크
    private int m_nMaxLobbyUser = 30;
    /// <summary>
    /// Unity does not serialize a private field, so this stays null until LoadSettinRegInfo creates
    /// or loads it. MinLobbyUser dereferences it, so Initialize must run first.
    /// </summary>
    private CLobbyUserCount m_pLobbyUserCount;

    //공지 처리
    public CNoticeSettings m_pNoticeSettings;

	//----------------
	// Develop
	//----------------
	public int maximumFullscreenResolutionHeight;
	
    /// <summary>
    /// Frame cap passed to Application.targetFrameRate in Awake. SetFrameLevel later overwrites it
    /// with 60, 45 or 30 and applies it again.
    /// </summary>
    public int framePerSecondMax = 60;

    // 전체화면 상태 진입 전의 초기 화면 해상도
    private Resolution defaultDeviceFullscreenResolution;
    
    //현재 전체화면 해상도.
    public int LastHeight;

	/// <summary>
	/// Uses only inspector values. When LoadSettinRegInfo runs, SetFrameLevel and SetScreenLevel
	/// reapply the frame cap and the resolution from the stored slot.
	/// </summary>
	private void Awake()
	{
		// 60프레임 고정
		Application.targetFrameRate = framePerSecondMax;

		// 화면 off 타임아웃 설정
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Captured once, before any SetResolution call here. Every later rescale in
		// SetupFullscreenResolution starts from this size, so a new cap is never applied to a size
		// that an earlier cap already reduced.
		defaultDeviceFullscreenResolution = Screen.currentResolution;
		SetupFullscreenResolution();

		// Ticks is a long. Shifting left by 16 drops its top 16 bits, and the arithmetic shift
		// right by 48 keeps bits 32 to 47, sign-extended. The seed therefore lies in -32768..32767
		// and changes once every 2^32 ticks of 100 ns, about 430 seconds.
		UnityEngine.Random.seed = (int)((DateTime.Now.Ticks << 16) >> 48);
	}

    /// <summary>
    /// Quality settings are loaded and applied first, then notice settings, then the camera index.
    /// The quality step calls into EodCamera, EodSceneManager, EodEntityManager and possibly the
    /// data-script table, so these must be reachable when this method runs.
    /// </summary>
    public void Initialize()
    {
        LoadSettinRegInfo();
        LoadNoticeInfo();
        LoadCameraInfo();
    }

    /// <summary>
    /// 전체화면 크기 재조정.
    /// </summary>
    private void SetupFullscreenResolution()
    {
    	// A cap of zero or below means no rescale. The screen is left as it is, and LastHeight
    	// just mirrors the current height.
    	if (maximumFullscreenResolutionHeight <= 0)
    	{
		    LastHeight = Screen.height;
    		return;
    	}
    	
		// Example: a 2560x1440 device with a cap of 1080 gives 1080 / 1440 = 0.75. A 1280x720
		// device with the same cap gives 1.5 and takes the branch below.
		float fScaleRatio = maximumFullscreenResolutionHeight / (float)defaultDeviceFullscreenResolution.height;
		// A cap above the device height would exceed the device resolution, so the device
		// resolution is restored instead and never scaled beyond it.
		if (fScaleRatio > 1.0f)
		{
		    Screen.SetResolution(defaultDeviceFullscreenResolution.width, defaultDeviceFullscreenResolution.height, true);
		    LastHeight = defaultDeviceFullscreenResolution.height;
			return;
		}

		// Width and height scale by the same ratio, which keeps the aspect ratio. The casts
		// truncate, so 2560x1440 at 0.75 becomes 1920x1080. A ratio of exactly 1 also lands here
		// and sets the device size unchanged.
		int newWidth = (int)(defaultDeviceFullscreenResolution.width * fScaleRatio);
		int newheight = (int)(defaultDeviceFullscreenResolution.height * fScaleRatio);

        Screen.SetResolution(newWidth, newheight, true);

        // Records the cap itself rather than the truncated product computed above.
        LastHeight = maximumFullscreenResolutionHeight;
    }
	
    #region Options

    #region Log
    public EodGameSettings.eAssemblyMode assemblyMode;
    public EodGameSettings.eProcessMode processMode;
    public EodGameSettings.eResourceContainMode resourceContainMode;
    #endregion

    #region Cheat
    public bool useCheatCommand;
    #endregion

    #region Camera
    public CameraConfiguration cameraConfig;
    /// <summary>
    /// Camera choice kept in the store. 0 selects EodCamera's original configuration, and a value n
    /// from 1 to m_lstChangeCamera.Count selects m_lstChangeCamera[n - 1], so indexes run from 0 to
    /// Count inclusive.
    /// </summary>
    private int m_nCameraConfigIndex = 0;

    public List<CameraConfiguration> m_lstChangeCamera = new List<CameraConfiguration>();


    //매트리스 모드 진입 및 이탈
    public float m_fMatrixCameraLength = 13.0f;

    /// <summary>
    /// Camera distance restored when matrix mode ends. Only GetCameraConfig(true) with a list
    /// preset updates it; until then it stays at 11.
    /// </summary>
    private float m_fOriginalLength = 11.0f;

    /// <summary>
    /// Reads the stored index and fits it to the list. Nothing is applied to the camera here; the
    /// index takes effect when GetCameraConfig is next called.
    /// </summary>
    void LoadCameraInfo()
    {
        CCameraOptionInfo pCameraInfo = new CCameraOptionInfo();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eCameraOptionInfo, pCameraInfo))
        {
            //해당정보는 1.기본카메라,2.리스트에서 읽을수 있음
            m_nCameraConfigIndex = pCameraInfo.m_nCameraIndex;

            // With no alternative cameras only the original can be used, so the index is forced to
            // 0; this correction is not written back.
            if (m_lstChangeCamera == null || m_lstChangeCamera.Count == 0)
            {
                m_nCameraConfigIndex = 0;
            }
            else if (m_nCameraConfigIndex > m_lstChangeCamera.Count)
            {
                // An index above Count is clamped to the last entry and written back. For example,
                // 5 with three entries becomes 3.
                m_nCameraConfigIndex = m_lstChangeCamera.Count;
                SaveCameraOptionInfo();
            }

        }
        else
        {
            //카메라가 등록이 되어 있지 않음
            m_nCameraConfigIndex = 0;
            // When no entry is stored, the original camera is chosen and an entry is created for
            // it.
            SaveCameraOptionInfo();
        } 
    }

    /// <summary>
    /// Builds a fresh CCameraOptionInfo holding only the current index and saves it under
    /// eCameraOptionInfo.
    /// </summary>
    void SaveCameraOptionInfo()
    {
        CCameraOptionInfo pCameraInfo = new CCameraOptionInfo();

        pCameraInfo.m_nCameraIndex = m_nCameraConfigIndex;
        
        EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eCameraOptionInfo, pCameraInfo);

    }
    /// <summary>
    /// 해당 카메라를 셋팅
    /// </summary>
    public void SetCameraConfigIndex()
    {
        // A null list leaves both the index and the stored value untouched. An empty list is not
        // caught here: with Count 0 the index stays 0 and is saved.
        if (m_lstChangeCamera == null)
        {
            return;
        }

        int nCameraIndex = m_nCameraConfigIndex;

        // Steps to the next camera and wraps after the last one. With three list entries the index
        // cycles 0 → 1 → 2 → 3 → 0, where 0 is the original camera. A stored index above Count
        // also wraps to 0.
        if ((nCameraIndex + 1) <= m_lstChangeCamera.Count)
        {
            nCameraIndex++;
        }
        else
        {
            nCameraIndex = 0;
        }

        m_nCameraConfigIndex = nCameraIndex;

        if (nCameraIndex+1 > m_lstChangeCamera.Count)
        {
            SaveCameraOptionInfo();
            return;
        }


        m_nCameraConfigIndex = nCameraIndex;

        SaveCameraOptionInfo();

    }
    /// <summary>
    /// 현재 카메라 설정값
    /// </summary>
    public CameraConfiguration GetCameraConfig(bool bGetOriginal = false)
    {
        // In the lobby state the original configuration is returned before the index or the list
        // is consulted, so camera choices apply only outside the lobby.
        if (EodStateManager.Get.GetNowState() == eStatePosition.Lobby)
        {
            return EodCamera.Get.OriginalCameraConfig;
        }

        // With no alternative cameras, the inspector's cameraConfig is returned. This differs from
        // index 0 with a non-empty list, which gives the original configuration.
        if (m_lstChangeCamera == null || m_lstChangeCamera.Count <= 0)
        {
            return cameraConfig;
        }

        CameraConfiguration pConfig = null;

        // Index 0 returns the original configuration as it is. Neither the view-point copy below
        // nor the m_fOriginalLength update happens for it.
        if (m_nCameraConfigIndex == 0)
        {
            return EodCamera.Get.OriginalCameraConfig;
        }
        else
        {
            // List entries are numbered from 1, as SetCameraConfigIndex produces them.
            // CameraConfiguration is a reference type, so the assignments below change the stored
            // list entry itself.
            pConfig = m_lstChangeCamera[m_nCameraConfigIndex-1];
        }

        // The current camera's revise view point and yaw are copied into the chosen preset.
        // Switching presets therefore keeps the present view point and horizontal rotation instead
        // of the preset's own values.
        pConfig.cameraReviseViewPoint = EodCamera.Get.Configuration.cameraReviseViewPoint;
        //회전값이 0.9999가 날라 오기 때문에 서로 같이 계산을 하지 못하는 구조의 형태를 갖는다
        pConfig.cameraViewAngles.y = EodCamera.Get.Configuration.cameraViewAngles.y;

        // Only a call with true records the preset's maximum distance, which GetMatrixCameraConfig
        // later restores for any mode other than 0.
        if (bGetOriginal)
        {
            m_fOriginalLength = pConfig.cameraDistanceMax;
        }

        return pConfig;
    }
    /// <param name="nMode">0. 매트릭스 빌때 ,1. 돌아갈떄</param>
    public CameraConfiguration GetMatrixCameraConfig(int nMode) 
    {
        CameraConfiguration pConfig = null;

        // Mode 0 enters matrix mode. It records the current preset's distance, then sets the
        // maximum distance to m_fMatrixCameraLength (13 by default) on the returned object. For a
        // list preset that object is the stored entry, so the longer distance stays on the entry
        // until it is restored.
        if (nMode == 0)
        {
            pConfig = GetCameraConfig(true);
            pConfig.cameraDistanceMax = m_fMatrixCameraLength;
        }
        else
        {
            // Any mode other than 0 restores the distance that mode 0 last recorded, or 11 if none
            // was recorded. This call passes no true, so the record itself is not refreshed.
            pConfig = GetCameraConfig();
            pConfig.cameraDistanceMax = m_fOriginalLength;
        }
        
        return pConfig;

    }

    #endregion

    public float touchDownTimeForJoypad;

    #region GamePlay - Move
    public float senseEnemyRangeMyPC = 10.0f;
    public float senseEnemyRangeOtherPC = 15.0f;
    public float distanceForFollowMyCharacter = 15.0f; // 내 캐릭터 추적 거리
    public float jitterFromMyCharacter = 2.0f; // 내 캐릭터 90도 방향으로 흔들리는 정도
	public float minimumMoveLength = 0.75f;      // 클릭에 의한 이동 체크값
    public float minimunMoveLengthByJoypad = 1.0f; // 조이패드에 의한 이동 체크값
    public float minimumDistanceToTouchCoordForMove = 2.0f;  // 화면에 클릭한 점과의 최소 거리

    /// <summary>
    /// Returns whatever instance EodGameManager holds in GameSettings; nothing in this class sets
    /// that reference.
    /// </summary>
    public static EodGameSettings Get
    {
        get { return EodGameManager.Get.GameSettings; }
    }
    #endregion

    #region GamePlay - Berserk Mode
    public int needComboCountForBerserkMode = 10;
    public float berserkModeDuration = 5.0f;
    public float berserkModeCooldownTime = 10.0f;
    public float addMoveSpeedRatioForBerserkMode = 200.0f;
    public float addAttackSpeedRatioForBerserkMode = 200.0f;
    public float addAttackPowerRatioForBerserkMode = 200.0f;
    #endregion

    #region GamePlay - Shinning
    public float shinningDuration = 0.2f;
    #endregion

    #region GamePlay - Avatar
    public bool useAvatar = true;
    #endregion
    #endregion

    #region 품질 설정
    /// <summary>
    /// 품질 레벨을 얻어온다.
    /// </summary>
    public int GetQualityLevel()
    {
        return m_pSettingQualityMain.m_nQualityLevel;
    }

    /// <summary>
    /// 저사양 모드를 얻어온다. (1x2)
    /// </summary>
    public bool GetMemoryLowMode()
    {
        return m_pSettingQualityMain.m_bMemoryLowMode;
    }

    /// <summary>
    /// 프레임 설정을 얻어온다.
    /// </summary>
    public EOptionLevel GetFrameLevel()
    {
        EOptionLevel eLevel = EOptionLevel.High;

        // Every per-option getter follows this pattern. The current quality level picks slot 0 to
        // 3, and the stored int is cast back to the enum. A level outside 0..3 matches no case, so
        // the fallback High is returned.
        switch (m_pSettingQualityMain.m_nQualityLevel)
        {
            case 0:
                eLevel = (EOptionLevel)m_pSettingQuality0.m_eFrameLevel;
                break;
            case 1:
                eLevel = (EOptionLevel)m_pSettingQuality1.m_eFrameLevel;
                break;
            case 2:
                eLevel = (EOptionLevel)m_pSettingQuality2.m_eFrameLevel;
                break;
            case 3:
                eLevel = (EOptionLevel)m_pSettingQuality3.m_eFrameLevel;
                break;
        }

        return eLevel;
    }

    /// <summary>
    /// 화면 사이즈를 얻어온다.
    /// </summary>
    public EOptionLevel GetScreenLevel()
    {
        EOptionLevel eLevel = EOptionLevel.High;

        switch (m_pSettingQualityMain.m_nQualityLevel)
        {
            case 0:
                eLevel = (EOptionLevel)m_pSettingQuality0.m_eScreenLevel;
                break;
            case 1:
                eLevel = (EOptionLevel)m_pSettingQuality1.m_eScreenLevel;
                break;
            case 2:
                eLevel = (EOptionLevel)m_pSettingQuality2.m_eScreenLevel;
                break;
            case 3:
                eLevel = (EOptionLevel)m_pSettingQuality3.m_eScreenLevel;
                break;
        }

        return eLevel;
    }

    /// <summary>
    /// 그림자 설정을 얻어온다.
    /// </summary>
    public EOptionShadowOnOff GetShadowOnOff()
    {
        // On is the fallback for a level outside 0..3, as in the bloom and layer getters.
        EOptionShadowOnOff eActive = EOptionShadowOnOff.On;

        switch (m_pSettingQualityMain.m_nQualityLevel)
        {
            case 0:
                eActive = (EOptionShadowOnOff)m_pSettingQuality0.m_eShadowOnOff;
                break;
            case 1:
                eActive = (EOptionShadowOnOff)m_pSettingQuality1.m_eShadowOnOff;
                break;
            case 2:
                eActive = (EOptionShadowOnOff)m_pSettingQuality2.m_eShadowOnOff;
                break;
            case 3:
                eActive = (EOptionShadowOnOff)m_pSettingQuality3.m_eShadowOnOff;
                break;
        }

        return eActive;
    }

    /// <summary>
    /// 블룸 설정을 얻어온다.
    /// </summary>
    public EOptionBloomOnOff GetBloomOnOff()
    {
        EOptionBloomOnOff eActive = EOptionBloomOnOff.On;

        switch (m_pSettingQualityMain.m_nQualityLevel)
        {
            case 0:
                eActive = (EOptionBloomOnOff)m_pSettingQuality0.m_eBloomOnOff;
                break;
            case 1:
                eActive = (EOptionBloomOnOff)m_pSettingQuality1.m_eBloomOnOff;
                break;
            case 2:
                eActive = (EOptionBloomOnOff)m_pSettingQuality2.m_eBloomOnOff;
                break;
            case 3:
                eActive = (EOptionBloomOnOff)m_pSettingQuality3.m_eBloomOnOff;
                break;
        }

        return eActive; 
    }

    /// <summary>
    /// 레이어 제거 설정을 얻어온다.
    /// </summary>
    public EOptionLayerOnOff GetLayerOnOff()
    {
        EOptionLayerOnOff eActive = EOptionLayerOnOff.On;

        switch (m_pSettingQualityMain.m_nQualityLevel)
        {
            case 0:
                eActive = (EOptionLayerOnOff)m_pSettingQuality0.m_eLayerOnOff;
                break;
            case 1:
                eActive = (EOptionLayerOnOff)m_pSettingQuality1.m_eLayerOnOff;
                break;
            case 2:
                eActive = (EOptionLayerOnOff)m_pSettingQuality2.m_eLayerOnOff;
                break;
            case 3:
                eActive = (EOptionLayerOnOff)m_pSettingQuality3.m_eLayerOnOff;
                break;
        }

        return eActive; 
    }

    CSettingQuality GetSettingQualityLayerInfo()
    {
        CSettingQuality pInfo = null;

        // Returns the slot object for the current level, or null when the level is outside 0..3;
        // IsRemoveLayer checks for that null.
        switch (m_pSettingQualityMain.m_nQualityLevel)
        {
            case 0:
                pInfo = m_pSettingQuality0;
                break;
            case 1:
                pInfo = m_pSettingQuality1;
                break;
            case 2:
                pInfo = m_pSettingQuality2;
                break;
            case 3:
                pInfo = m_pSettingQuality3;
                break;
        }

        return pInfo;

    }

    /// <summary>
    /// 해당레이어 제거 여부
    /// </summary>
    public bool IsRemoveLayer(int nLayerLevel)
    {
        bool bRemove = false;

        // While layer removal is On for the slot, this returns false at once, whatever the
        // per-layer flags say. Only the Off state consults the flags.
        if (GetLayerOnOff() == EOptionLayerOnOff.On)
            return bRemove;

        CSettingQuality pInfo = GetSettingQualityLayerInfo();

        if (pInfo == null)
            return bRemove;

        // A layer is removed when its flag is false. With the flags that SetLayerOnOff writes for
        // Off, slots 0 and 1 remove only layer 1, and slots 2 and 3 remove all layers 0 to 9.
        // Layer numbers outside 0..9 are never removed.
        switch (nLayerLevel)
        {
            case 0:
                bRemove = !pInfo.m_bLayer0;
                break;
            case 1:
                bRemove = !pInfo.m_bLayer1;
                break;
            case 2:
                bRemove = !pInfo.m_bLayer2;
                break;
            case 3:
                bRemove = !pInfo.m_bLayer3;
                break;
            case 4:
                bRemove = !pInfo.m_bLayer4;
                break;
            case 5:
                bRemove = !pInfo.m_bLayer5;
                break;
            case 6:
                bRemove = !pInfo.m_bLayer6;
                break;
            case 7:
                bRemove = !pInfo.m_bLayer7;
                break;
            case 8:
                bRemove = !pInfo.m_bLayer8;
                break;
            case 9:
                bRemove = !pInfo.m_bLayer9;
                break;
        }

        return bRemove;
    }

    /// <summary>
    /// 품질설정 레벨 설정
    /// </summary>
    /// <param name="nLevel">0~3</param>
    public void SetQualityLevel(int nLevel)
    {
        // There is no range check. A level outside 0..3 makes the per-slot getters return their
        // fallbacks and makes the per-slot setters and SaveSettingRegistry do nothing. Persisting
        // the level needs SaveSettingMainRegistry.
        m_pSettingQualityMain.m_nQualityLevel = nLevel;
    }

    public void SetMemoryLowMode(bool bMode)
    {
        m_pSettingQualityMain.m_bMemoryLowMode = bMode;
    }

	/// <summary>
	/// 프레임 설정
	/// </summary>
    public void SetFrameLevel(EOptionLevel eLevel)
    {
        // Stores the level as an int in the current slot, then converts it to a frame cap below.
        switch (m_pSettingQualityMain.m_nQualityLevel)
        {
            case 0:
                m_pSettingQuality0.m_eFrameLevel = (int)eLevel;
                break;
            case 1:
                m_pSettingQuality1.m_eFrameLevel = (int)eLevel;
                break;
            case 2:
                m_pSettingQuality2.m_eFrameLevel = (int)eLevel;
                break;
            case 3:
                m_pSettingQuality3.m_eFrameLevel = (int)eLevel;
                break;
        }

        // A value other than High, Middle or Low leaves framePerSecondMax unchanged, and that
        // previous cap is applied again below.
        switch (eLevel)
        {
            case EOptionLevel.High:
                framePerSecondMax = DefaultTargetFrameRate;
                break;
            case EOptionLevel.Middle:
                framePerSecondMax = 45;
                break;
            case EOptionLevel.Low:
                framePerSecondMax = 30;
                break;
        }

        // Takes effect at once; the slot change stays in memory until SaveSettingRegistry runs.
        Application.targetFrameRate = framePerSecondMax;
    }

    /// <summary>
    /// 스크린 화면 크기 설정
    /// </summary>
    public void SetScreenLevel(EOptionLevel eLevel)
    {
        switch (m_pSettingQualityMain.m_nQualityLevel)
        {
            case 0:
                m_pSettingQuality0.m_eScreenLevel = (int)eLevel;
                break;
            case 1:
                m_pSettingQuality1.m_eScreenLevel = (int)eLevel;
                break;
            case 2:
                m_pSettingQuality2.m_eScreenLevel = (int)eLevel;
                break;
            case 3:
                m_pSettingQuality3.m_eScreenLevel = (int)eLevel;
                break;
        }

        // Each level maps to a height cap: High 1080, Middle 800, Low 640; any other value keeps
        // the previous cap. Example: on a 1280x720 device the High cap gives a ratio of 1.5, so
        // the native 1280x720 is kept and LastHeight becomes 720.
        switch (eLevel)
        {
            case EOptionLevel.High:
                maximumFullscreenResolutionHeight = 1080;
                break;
            case EOptionLevel.Middle:
                maximumFullscreenResolutionHeight = 800;
                break;
            case EOptionLevel.Low:
                maximumFullscreenResolutionHeight = 640;
                break;
        }

		// Rescales from the device size captured in Awake, not from the current screen, so moving
		// from Low back to High brings back the larger size.
		SetupFullscreenResolution();
    }

    /// <summary>
    /// 그림자 설정
    /// </summary>
    public void SetShadowOnOff(EOptionShadowOnOff eActive)
    {
        switch (m_pSettingQualityMain.m_nQualityLevel)
        {
            case 0:
                m_pSettingQuality0.m_eShadowOnOff = (int)eActive;
                break;
            case 1:
                m_pSettingQuality1.m_eShadowOnOff = (int)eActive;
                break;
            case 2:
                m_pSettingQuality2.m_eShadowOnOff = (int)eActive;
                break;
            case 3:
                m_pSettingQuality3.m_eShadowOnOff = (int)eActive;
                break;
        }
        
        // When a scene and its map exist, the map refreshes its shadows. That call takes no
        // argument, so the new value is written to the slot before it.
        if (EodSceneManager.Get.CurrentScene != null && EodSceneManager.Get.CurrentScene.GetMap() != null)
        {
            EodSceneManager.Get.CurrentScene.GetMap().SetShadowOnOff();
        }

        // Entity shadows are switched through EodEntityManager. A value other than On or Off
        // updates the slot and the map but not the entities.
        switch ( eActive )
        {
            case EOptionShadowOnOff.On:
                EodEntityManager.Get.SetActiveShadow( true );
                break;
            case EOptionShadowOnOff.Off:
                EodEntityManager.Get.SetActiveShadow( false );
                break;
        }
    }

    /// <summary>
    /// 블룸 설정
    /// </summary>
    public void SetBloomOnOff(EOptionBloomOnOff eActive)
    {
        switch (m_pSettingQualityMain.m_nQualityLevel)
        {
            case 0:
                m_pSettingQuality0.m_eBloomOnOff = (int)eActive;
                break;
            case 1:
                m_pSettingQuality1.m_eBloomOnOff = (int)eActive;
                break;
            case 2:
                m_pSettingQuality2.m_eBloomOnOff = (int)eActive;
                break;
            case 3:
                m_pSettingQuality3.m_eBloomOnOff = (int)eActive;
                break;
        }


        // Bloom is switched on the camera. As with shadows, a value other than On or Off is stored
        // but not applied.
        switch (eActive)
        {
            case EOptionBloomOnOff.On:
                EodCamera.Get.SetUseBloom(true);
                break;
            case EOptionBloomOnOff.Off:
                EodCamera.Get.SetUseBloom(false);
                break;
        }
    }

    /// <summary>
    /// 렌더링 레이어 제거 설정
    /// </summary>
    public void SetLayerOnOff(EOptionLayerOnOff eActive)
    {
        // Stores the on/off state, then rewrites the ten per-layer flags of the same slot, so each
        // call replaces any flag pattern loaded from the store.
        switch (m_pSettingQualityMain.m_nQualityLevel)
        {
            case 0:
                m_pSettingQuality0.m_eLayerOnOff = (int)eActive;
                break;
            case 1:
                m_pSettingQuality1.m_eLayerOnOff = (int)eActive;
                break;
            case 2:
                m_pSettingQuality2.m_eLayerOnOff = (int)eActive;
                break;
            case 3:
                m_pSettingQuality3.m_eLayerOnOff = (int)eActive;
                break;
        }

        // On sets all ten flags to true for every slot; IsRemoveLayer ignores the flags in that
        // state anyway.
        switch (eActive)
        {
            case EOptionLayerOnOff.On:
                {
                    switch (m_pSettingQualityMain.m_nQualityLevel)
                    {
                        case 0:
                            m_pSettingQuality0.m_bLayer0 = true;
                            m_pSettingQuality0.m_bLayer1 = true;
                            m_pSettingQuality0.m_bLayer2 = true;
                            m_pSettingQuality0.m_bLayer3 = true;
                            m_pSettingQuality0.m_bLayer4 = true;
                            m_pSettingQuality0.m_bLayer5 = true;
                            m_pSettingQuality0.m_bLayer6 = true;
                            m_pSettingQuality0.m_bLayer7 = true;
                            m_pSettingQuality0.m_bLayer8 = true;
                            m_pSettingQuality0.m_bLayer9 = true;
                            break;
                        case 1:
                            m_pSettingQuality1.m_bLayer0 = true;
                            m_pSettingQuality1.m_bLayer1 = true;
                            m_pSettingQuality1.m_bLayer2 = true;
                            m_pSettingQuality1.m_bLayer3 = true;
                            m_pSettingQuality1.m_bLayer4 = true;
                            m_pSettingQuality1.m_bLayer5 = true;
                            m_pSettingQuality1.m_bLayer6 = true;
                            m_pSettingQuality1.m_bLayer7 = true;
                            m_pSettingQuality1.m_bLayer8 = true;
                            m_pSettingQuality1.m_bLayer9 = true;
                            break;
                        case 2:
                            m_pSettingQuality2.m_bLayer0 = true;
                            m_pSettingQuality2.m_bLayer1 = true;
                            m_pSettingQuality2.m_bLayer2 = true;
                            m_pSettingQuality2.m_bLayer3 = true;
                            m_pSettingQuality2.m_bLayer4 = true;
                            m_pSettingQuality2.m_bLayer5 = true;
                            m_pSettingQuality2.m_bLayer6 = true;
                            m_pSettingQuality2.m_bLayer7 = true;
                            m_pSettingQuality2.m_bLayer8 = true;
                            m_pSettingQuality2.m_bLayer9 = true;
                            break;
                        case 3:
                            m_pSettingQuality3.m_bLayer0 = true;
                            m_pSettingQuality3.m_bLayer1 = true;
                            m_pSettingQuality3.m_bLayer2 = true;
                            m_pSettingQuality3.m_bLayer3 = true;
                            m_pSettingQuality3.m_bLayer4 = true;
                            m_pSettingQuality3.m_bLayer5 = true;
                            m_pSettingQuality3.m_bLayer6 = true;
                            m_pSettingQuality3.m_bLayer7 = true;
                            m_pSettingQuality3.m_bLayer8 = true;
                            m_pSettingQuality3.m_bLayer9 = true;
                            break;
                    }
                }
                break;
            case EOptionLayerOnOff.Off:
                {
                    // Off keeps layers 0 and 2 to 9 but drops layer 1 in slots 0 and 1, and clears
                    // all ten flags in slots 2 and 3, so slots 2 and 3 remove more layers.
                    switch (m_pSettingQualityMain.m_nQualityLevel)
                    {
                        case 0:
                            m_pSettingQuality0.m_bLayer0 = true;
                            m_pSettingQuality0.m_bLayer1 = false;
                            m_pSettingQuality0.m_bLayer2 = true;
                            m_pSettingQuality0.m_bLayer3 = true;
                            m_pSettingQuality0.m_bLayer4 = true;
                            m_pSettingQuality0.m_bLayer5 = true;
                            m_pSettingQuality0.m_bLayer6 = true;
                            m_pSettingQuality0.m_bLayer7 = true;
                            m_pSettingQuality0.m_bLayer8 = true;
                            m_pSettingQuality0.m_bLayer9 = true;
                            break;
                        case 1:
                            m_pSettingQuality1.m_bLayer0 = true;
                            m_pSettingQuality1.m_bLayer1 = false;
                            m_pSettingQuality1.m_bLayer2 = true;
                            m_pSettingQuality1.m_bLayer3 = true;
                            m_pSettingQuality1.m_bLayer4 = true;
                            m_pSettingQuality1.m_bLayer5 = true;
                            m_pSettingQuality1.m_bLayer6 = true;
                            m_pSettingQuality1.m_bLayer7 = true;
                            m_pSettingQuality1.m_bLayer8 = true;
                            m_pSettingQuality1.m_bLayer9 = true;
                            break;
                        case 2:
                            m_pSettingQuality2.m_bLayer0 = false;
                            m_pSettingQuality2.m_bLayer1 = false;
                            m_pSettingQuality2.m_bLayer2 = false;
                            m_pSettingQuality2.m_bLayer3 = false;
                            m_pSettingQuality2.m_bLayer4 = false;
                            m_pSettingQuality2.m_bLayer5 = false;
                            m_pSettingQuality2.m_bLayer6 = false;
                            m_pSettingQuality2.m_bLayer7 = false;
                            m_pSettingQuality2.m_bLayer8 = false;
                            m_pSettingQuality2.m_bLayer9 = false;
                            break;
                        case 3:
                            m_pSettingQuality3.m_bLayer0 = false;
                            m_pSettingQuality3.m_bLayer1 = false;
                            m_pSettingQuality3.m_bLayer2 = false;
                            m_pSettingQuality3.m_bLayer3 = false;
                            m_pSettingQuality3.m_bLayer4 = false;
                            m_pSettingQuality3.m_bLayer5 = false;
                            m_pSettingQuality3.m_bLayer6 = false;
                            m_pSettingQuality3.m_bLayer7 = false;
                            m_pSettingQuality3.m_bLayer8 = false;
                            m_pSettingQuality3.m_bLayer9 = false;
                            break;
                    }
                }
                break;
        }

        // Resets the camera's map culling mask after the flags are rewritten. This also runs when
        // the level matched no slot and no flags changed.
        EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Orginal);        
    }
        
    /// <summary>
    /// Must run before any getter or setter that touches m_pSettingQualityMain or a slot. It
    /// creates whatever is null and loads each object from the store. It seeds missing slots from
    /// the data-script table and saves them, then applies the current slot through the setters.
    /// </summary>
    void LoadSettinRegInfo()
    {
        #region 인스턴스 생성 
        //------------------------------------
        // 인스턴스 생성
        //------------------------------------
        if (m_pSettingQualityMain == null)
        {
            m_pSettingQualityMain = new CSettingQualityMain();
        }

        if (m_pSettingQuality0 == null)
        {
            m_pSettingQuality0 = new CSettingQuality();
        }

        if (m_pSettingQuality1 == null)
        {
            m_pSettingQuality1 = new CSettingQuality();
        }

        if (m_pSettingQuality2 == null)
        {
            m_pSettingQuality2 = new CSettingQuality();
        }

        if (m_pSettingQuality3 == null)
        {
            m_pSettingQuality3 = new CSettingQuality();
        }

        if (m_pLobbyUserCount == null)
        {
            m_pLobbyUserCount = new CLobbyUserCount();
        }
        #endregion 
        // Keeps the quality level chosen in the main settings, because the slot loading below
        // temporarily overwrites m_nQualityLevel.
        int nLevelSetting = 0;
        
        #region 품질설정
        // 품질 설정
        CSettingQualityMain pQualityMainInfo =new CSettingQualityMain();
        // A successful load replaces the inspector or newly created instance with the object
        // passed to the load call.
        if ( EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eSettingQualityMain, pQualityMainInfo) )
        {
            m_pSettingQualityMain = pQualityMainInfo;
            nLevelSetting = m_pSettingQualityMain.m_nQualityLevel;
        }
        else
        {
            // When no main entry is stored, the level the in-memory object already holds is kept,
            // and the object is written to the store.
            nLevelSetting = m_pSettingQualityMain.m_nQualityLevel;
            SaveSettingMainRegistry();
        }

        // 쿼리티 0
        CSettingQuality pSetting0 = new CSettingQuality();
        if ( EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eSettingQuality0, pSetting0) )
        {
            m_pSettingQuality0 = pSetting0;
        }
        else
        {
            // Points the level at this slot, because SetDatascriptInit and SaveSettingRegistry
            // both pick their slot from m_nQualityLevel. Slots 1 to 3 below use the same step.
            m_pSettingQualityMain.m_nQualityLevel = 0;

            // Fills the slot's five option values from the data-script row for this level; the
            // layer flags stay as constructed.
            SetDatascriptInit();

            // Saves only the slot selected by the level set above, together with the lobby count.
            SaveSettingRegistry();
        }

        // 쿼리티 1
        CSettingQuality pSetting1 = new CSettingQuality();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eSettingQuality1, pSetting1))
        {
            m_pSettingQuality1 = pSetting1;
        }
        else
        {
            m_pSettingQualityMain.m_nQualityLevel = 1;

            SetDatascriptInit();

            SaveSettingRegistry();
        }

        // 쿼리티 2
        CSettingQuality pSetting2 = new CSettingQuality();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eSettingQuality2, pSetting2))
        {
            m_pSettingQuality2 = pSetting2;
        }
        else
        {
            m_pSettingQualityMain.m_nQualityLevel = 2;

            SetDatascriptInit();

            SaveSettingRegistry();
        }

        // 쿼리티 3
        CSettingQuality pSetting3 = new CSettingQuality();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eSettingQuality3, pSetting3))
        {
            m_pSettingQuality3 = pSetting3;
        }
        else
        {
            m_pSettingQualityMain.m_nQualityLevel = 3;

            SetDatascriptInit();

            SaveSettingRegistry();
        }

        // Restores the level read at the start, so the setters below and all later calls act on
        // the chosen slot.
        m_pSettingQualityMain.m_nQualityLevel = nLevelSetting;

        // These two calls reassign values the main object already holds. The five calls that
        // follow push the slot's frame cap, resolution, shadows, bloom and layer flags into the
        // engine and the managers.
        SetQualityLevel(m_pSettingQualityMain.m_nQualityLevel);
        SetMemoryLowMode(m_pSettingQualityMain.m_bMemoryLowMode);
        switch (m_pSettingQualityMain.m_nQualityLevel)
        {
            case 0:
                SetFrameLevel((EOptionLevel)m_pSettingQuality0.m_eFrameLevel);
                SetScreenLevel((EOptionLevel)m_pSettingQuality0.m_eScreenLevel);
                SetShadowOnOff((EOptionShadowOnOff)m_pSettingQuality0.m_eShadowOnOff);
                SetBloomOnOff((EOptionBloomOnOff)m_pSettingQuality0.m_eBloomOnOff);
                SetLayerOnOff((EOptionLayerOnOff)m_pSettingQuality0.m_eLayerOnOff);
                break;
            case 1:
                SetFrameLevel((EOptionLevel)m_pSettingQuality1.m_eFrameLevel);
                SetScreenLevel((EOptionLevel)m_pSettingQuality1.m_eScreenLevel);
                SetShadowOnOff((EOptionShadowOnOff)m_pSettingQuality1.m_eShadowOnOff);
                SetBloomOnOff((EOptionBloomOnOff)m_pSettingQuality1.m_eBloomOnOff);
                SetLayerOnOff((EOptionLayerOnOff)m_pSettingQuality1.m_eLayerOnOff);
                break;
            case 2:
                SetFrameLevel((EOptionLevel)m_pSettingQuality2.m_eFrameLevel);
                SetScreenLevel((EOptionLevel)m_pSettingQuality2.m_eScreenLevel);
                SetShadowOnOff((EOptionShadowOnOff)m_pSettingQuality2.m_eShadowOnOff);
                SetBloomOnOff((EOptionBloomOnOff)m_pSettingQuality2.m_eBloomOnOff);
                SetLayerOnOff((EOptionLayerOnOff)m_pSettingQuality2.m_eLayerOnOff);
                break;
            case 3:
                SetFrameLevel((EOptionLevel)m_pSettingQuality3.m_eFrameLevel);
                SetScreenLevel((EOptionLevel)m_pSettingQuality3.m_eScreenLevel);
                SetShadowOnOff((EOptionShadowOnOff)m_pSettingQuality3.m_eShadowOnOff);
                SetBloomOnOff((EOptionBloomOnOff)m_pSettingQuality3.m_eBloomOnOff);
                SetLayerOnOff((EOptionLayerOnOff)m_pSettingQuality3.m_eLayerOnOff);
                break;
        }
        #endregion 

        #region 로비 인원 정보

        // Lobby count: when an entry is stored, the loaded object replaces the current one.
        CLobbyUserCount pUserCountInfo = new CLobbyUserCount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLobbyUserCount, pUserCountInfo))
        {
            m_pLobbyUserCount = pUserCountInfo;
        }
        else
        {
            // When no entry is stored, the count defaults to MaxLobbyUser, which is 30, and is
            // saved. SaveSettingRegistry also rewrites the slot for the current quality level.
            m_pLobbyUserCount.m_nLobbyUserCount = MaxLobbyUser;
         
            SaveSettingRegistry();
        }
        
        #endregion 
    }

    /// <summary>
    /// 품질설정(MAIN) 레지스토리 저장
    /// </summary>
    public void SaveSettingMainRegistry()
    {
        // Persists the main object with its chosen level and low-memory flag; SetQualityLevel and
        // SetMemoryLowMode do not call this.
        EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eSettingQualityMain, m_pSettingQualityMain);
    }

    /// <summary>
    /// 품질설정 레지스토리 저장
    /// </summary>
    public void SaveSettingRegistry()
    {
        // Saves only the slot for the current level, then the lobby count. A change to another
        // slot is saved only by calling this while that slot's level is current. A level outside
        // 0..3 saves just the lobby count.
        switch (m_pSettingQualityMain.m_nQualityLevel)
        {
            case 0:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eSettingQuality0, m_pSettingQuality0);
                break;
            case 1:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eSettingQuality1, m_pSettingQuality1);
                break;
            case 2:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eSettingQuality2, m_pSettingQuality2);
                break;
            case 3:
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eSettingQuality3, m_pSettingQuality3);
                break;
        }

        //로비 인원
        EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eLobbyUserCount, m_pLobbyUserCount);
    }

    void SetDatascriptInit()
    {
        // The row is looked up by the current quality level, which LoadSettinRegInfo points at the
        // slot being seeded. A missing row leaves the slot's values as constructed.
        PelveBex.EvilOfDarkness.GameDatascript.Setting pData = EodGameDatascriptManager.Get.SettingTable.GetData(m_pSettingQualityMain.m_nQualityLevel);

        if (pData == null)
            return;

        switch (m_pSettingQualityMain.m_nQualityLevel)
        {
            case 0:
                m_pSettingQuality0.m_eFrameLevel = (int)pData.frameLevel;
                m_pSettingQuality0.m_eScreenLevel = (int)pData.screenLevel;
                m_pSettingQuality0.m_eShadowOnOff = (int)pData.shadowOnOff;
                m_pSettingQuality0.m_eBloomOnOff = (int)pData.bloomOnOff;
                m_pSettingQuality0.m_eLayerOnOff = (int)pData.layerOnOff;
                break;
            case 1:
                m_pSettingQuality1.m_eFrameLevel = (int)pData.frameLevel;
                m_pSettingQuality1.m_eScreenLevel = (int)pData.screenLevel;
                m_pSettingQuality1.m_eShadowOnOff = (int)pData.shadowOnOff;
                m_pSettingQuality1.m_eBloomOnOff = (int)pData.bloomOnOff;
                m_pSettingQuality1.m_eLayerOnOff = (int)pData.layerOnOff;
                break;
            case 2:
                m_pSettingQuality2.m_eFrameLevel = (int)pData.frameLevel;
                m_pSettingQuality2.m_eScreenLevel = (int)pData.screenLevel;
                m_pSettingQuality2.m_eShadowOnOff = (int)pData.shadowOnOff;
                m_pSettingQuality2.m_eBloomOnOff = (int)pData.bloomOnOff;
                m_pSettingQuality2.m_eLayerOnOff = (int)pData.layerOnOff;
                break;
            case 3:
                m_pSettingQuality3.m_eFrameLevel = (int)pData.frameLevel;
                m_pSettingQuality3.m_eScreenLevel = (int)pData.screenLevel;
                m_pSettingQuality3.m_eShadowOnOff = (int)pData.shadowOnOff;
                m_pSettingQuality3.m_eBloomOnOff = (int)pData.bloomOnOff;
                m_pSettingQuality3.m_eLayerOnOff = (int)pData.layerOnOff;
                break;
        }

    }
    #endregion

    // 최대 로비 인원
    public int MaxLobbyUser
    {
        // Fixed at 30 with no setter; it is the lobby count written when none is stored.
        get { return m_nMaxLobbyUser; }
    }

    // 최소 로비 인원
    public int MinLobbyUser
    {
        // Reads and writes the lobby count object, which is null until LoadSettinRegInfo has run.
        // A new value is not saved until SaveSettingRegistry runs.
        get { return m_pLobbyUserCount.m_nLobbyUserCount; }
        set { m_pLobbyUserCount.m_nLobbyUserCount = value; }
    }

    public float _Base_Bloom_Lobby = 0.5f;
    public float _Base_Bloom_InGame = 1.0f;
    public float _Base_Bloom_LobbyThreshold = 0.2f;
    public float _Base_Bloom_InGamehreshold = 0.2f;

    void LoadNoticeInfo()
    {
        // 인스턴스 생성
        if (m_pNoticeSettings == null)
        {
            m_pNoticeSettings = new CNoticeSettings();
        }

        // The existing object is passed to the load and kept. When nothing is stored, its current
        // values are saved so that later loads find an entry.
        if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNoticeSettings, m_pNoticeSettings))
        {
            EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNoticeSettings, m_pNoticeSettings);
        }
    }

    public CNoticeSettings GetnoticeSettings()
    {
        if (m_pNoticeSettings == null)
        {
            // Loads on first use if Initialize has not run yet. LoadNoticeInfo creates the object
            // when it is null, so this never returns null.
            LoadNoticeInfo();
        }
        return m_pNoticeSettings;
    }
}
