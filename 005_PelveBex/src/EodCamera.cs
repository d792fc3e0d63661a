/*
 * Drives a Unity follow camera as a component reachable through the static Get. Each LateUpdate it
 * rotates the transform, then places it according to the current eMode, then hides
 * Translucency-layer objects between the camera and the target, then advances a vignette pulse
 * timer. In Normal mode the camera sits behind a lagging look-at point at a distance that eases
 * between configurations. The scripted modes (monster focus, stage clear, result, guild target)
 * ease their own look point, distance and rotation through getters that change state each time
 * they are read. CameraAction hands the camera to an attached CameraEventManager, and
 * CameraEventStop hands it back with the event's final distance and position; shake, bloom and
 * culling helpers work on the same shared fields such as shakeOffset and mainCamera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelveBex;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.GameDatascript;

using UnityStandardAssets.ImageEffects;



public class EodCamera : MonoBehaviour
{
    public enum EFrustumCheck
    {
        All,
        XPlane,
        YPlane,
        ZPlane,
    }

    public static class GameObjectName
    {
        public const string CameraGamePlayMain = "GamePlayCamera";
        public const string CameraGamePlayGUI = "1. UI Camera";
        public const string StageEffectManager = "StageEffect";
    }

    /// <summary>
    /// Culling mask saved from mainCamera by Initalize. SetMapCullingMask builds its Orginal and
    /// DarkMap masks from it, so Initalize must run first or both masks start from an empty mask.
    /// </summary>
    private int _OrignalMask = 0;


    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Get returns null before Awake and after the camera
    /// is destroyed.
    /// </summary>
    static EodCamera singleton;

    public EodEntity followingTarget;
    public CameraConfiguration configuration;
    private CameraConfiguration originalConfiguration;

    /// <summary>
    /// Added to the final position by every mode that places the camera. Only the Shake coroutine
    /// writes it, and it is zeroed when a shake ends.
    /// </summary>
    private Vector3 shakeOffset = Vector3.zero;

    private float distanceToFollowingTarget; //final used dist
    private float distanceZoomIn;

    public float rotationSpeed = 3f;



    private bool touchFirst = false;
    private float touchLength = 0f;

    private float delayTimeToDistance = 0f;



    /// <summary>
    /// Selects which branch UpdateCameraRotation and UpdateCameraPosition run each frame.
    /// CameraAction runs neither branch and leaves the transform to the camera event.
    /// </summary>
    public enum eMode
    {
        Normal,
        Result,
        TriggerMonsterEnterFocus,
        TriggerMonsterReturnFocus,
        StageClearEnterFoucus,
        GuildTargMove,
		CameraAction,
    }



    /// <summary>
    /// Assigning this field directly skips SetupCameraDistanceByCameraMode; only the Mode property
    /// runs it.
    /// </summary>
    public EodCamera.eMode mode = EodCamera.eMode.Normal;

    /// <summary>
    /// originRotation is the resting rotation built from Configuration.cameraViewAngles, which
    /// Normal, GuildTargMove and TriggerMonsterReturnFocus slerp back to. targetRotation is the
    /// Result-mode goal set by InitStageClearFocusInfo.
    /// </summary>
    private Quaternion originRotation;
    private Quaternion targetRotation;

    /// <summary>
    /// Seconds that RotateCamera holds a manual rotation before Normal, Result and GuildTargMove
    /// start easing back.
    /// </summary>
    public float delayTimeForRotation = 5f;
    private float remainTimeToStartRotation;



    private bool cameraenterfocususe = false;
    private EodEntity cameraenterfocusmonsterentity;
    private bool monsternameeffectui = false;
    /// <summary>
    /// Full length of the focus move and the eased progress along it. The Look*Position getters
    /// move the progress toward the full length by a fraction each frame.
    /// </summary>
    private float direccameraentermovelength = 0.0f;
    private float cameraentermovelengthchangee = 0.0f;

    private Quaternion cameraenterfocusrotation = new Quaternion();
    public Camera mainCamera = null;
    public Camera effectCamera = null;


    /// <summary>
    /// Distance the focus modes use in place of the Normal eased distance, and the distance it
    /// eases toward.
    /// </summary>
    private float distancetocameraentermonster = 0.0f;
    private float distancetocameraenterobject = 0.0f;



    
    /// <summary>
    /// Countdown for the focus sequence: 4 s on entering, 2 s on returning, or 0.8 s for stage
    /// clear, as set by the Init methods.
    /// </summary>
    private float remaintimeToCameraenterrotation = 4.0f;


    public bool m_bLastMonsterCameraPlaying = false;

    /// <summary>
    /// directcameraenter is a unit direction. cameraenterendpos is the eased focus look point,
    /// which SetCameraMode(Result) and LookCameraBackEnterPosition start from.
    /// </summary>
    private Vector3 directcameraenter = Vector3.zero;
    private Vector3 cameraentermovepos = Vector3.zero;
    private Vector3 cameraenterendpos = Vector3.zero;
    private Vector3 cameraobjectpos = Vector3.zero;

    private float cameraenterrotatespeed = 2.0f;
    private float endCameraRotateSpeed = 0.5f;
    private float cameraentermovespeed = 3.8f;
    
    private Vector3 firstplayerpos = Vector3.zero;
    private float lastmonsteruitime = 0.4f;
    private bool lastmonsterrotateright = false;
    private Vector3 clearmonsterpos = Vector3.zero;



    /// <summary>
    /// Target position as last seen by Normal placement. GuildTargMove pans this point toward the
    /// new target.
    /// </summary>
    private Vector3 lastfollowtargetpos = Vector3.zero;

    /// <summary>
    /// Set while a Shake coroutine runs. When _OldContinue is also set, ShakeCamera refuses new
    /// shakes.
    /// </summary>
    private bool _CameraShaking = false;
    private bool _OldContinue = false;


    /// <summary>
    /// Translucency-layer objects whose mesh renderers were switched off because they blocked the
    /// view of the target.
    /// </summary>
    List<GameObject> hideList = new List<GameObject>();

    public static EodCamera Get
    {
        get { return singleton; }
    }

    public Quaternion OrigniRotation
    {
        get
        {
            return originRotation;
        }
    }

    public bool LastMonsterCameraPlaying
    {
        get { return m_bLastMonsterCameraPlaying; }
        set
        {
            m_bLastMonsterCameraPlaying = value;
        }
    }

    /// <summary>
    /// Forces the vignette pulse off at start, whatever value _UseVigentt was given in the
    /// inspector.
    /// </summary>
    void Start()
    {
        _UseVigentt = false;

        if (effectCamera == null)
            return;
    }

    /// <summary>
    /// Must run before SetMapCullingMask so the saved mask holds the camera's configured layers.
    /// </summary>
    public void Initalize()
    {
        _OrignalMask = mainCamera.cullingMask;
    }

    /// <summary>
    /// Enables or disables Bloom, then always reapplies values through the lobby branch of
    /// SetBloomIntensity. It uses the current map's bloom settings when a scene and map exist, and
    /// otherwise 0.3 intensity and 0.85 threshold. A map value of 0 falls through to the lobby base
    /// values. When bloom is turned off that call changes nothing, because SetBloomIntensity checks
    /// enabled.
    /// </summary>
    public void SetUseBloom(bool bUse)
    {
        if (mainCamera.transform.GetComponent<Bloom>() != null)
        {
            mainCamera.transform.GetComponent<Bloom>().enabled = bUse;

            float intensity = 0.3f;
            float threshold = 0.85f;

            if (EodSceneManager.Get.CurrentScene != null &&
                EodSceneManager.Get.CurrentScene.GetMap() != null)
            {
                intensity = EodSceneManager.Get.CurrentScene.GetMap()._BloomIntensity;
                threshold = EodSceneManager.Get.CurrentScene.GetMap()._BloomThreshold;
            }

            EodCamera.Get.SetBloomIntensity(true, intensity, threshold);
        }
    }

    /// <summary>
    /// Changes settings only while Bloom is attached and enabled. An argument of exactly 0 means
    /// the EodGameSettings base value for the lobby or in-game, so a real zero intensity or
    /// threshold cannot be set through this method.
    /// </summary>
    public void SetBloomIntensity(bool bLobby, float fIntensity = 0, float fThreshold = 0)
    {
        if (mainCamera.transform.GetComponent<Bloom>() != null &&
            mainCamera.transform.GetComponent<Bloom>().enabled == true)
        {
            if (bLobby == true)
            {
                if (fIntensity != 0f)
                    mainCamera.transform.GetComponent<Bloom>().bloomIntensity = fIntensity;
                else
                    mainCamera.transform.GetComponent<Bloom>().bloomIntensity = EodGameSettings.Get._Base_Bloom_Lobby;

                if (fThreshold != 0f)
                    mainCamera.transform.GetComponent<Bloom>().bloomThreshold = fThreshold;
                else
                    mainCamera.transform.GetComponent<Bloom>().bloomThreshold = EodGameSettings.Get._Base_Bloom_LobbyThreshold;
            }
            else
            {
                if (fIntensity != 0f)
                    mainCamera.transform.GetComponent<Bloom>().bloomIntensity = fIntensity;
                else
                    mainCamera.transform.GetComponent<Bloom>().bloomIntensity = EodGameSettings.Get._Base_Bloom_InGame;

                if (fThreshold != 0f)
                    mainCamera.transform.GetComponent<Bloom>().bloomThreshold = fThreshold;
                else
                    mainCamera.transform.GetComponent<Bloom>().bloomThreshold = EodGameSettings.Get._Base_Bloom_InGamehreshold;
            }
        }
    }
        
    /// <summary>
    /// Turns the vignette pulse on or off. When turning it on, it also calls Init on an EodVortex
    /// on the main camera if one is attached; turning it off leaves the vortex as it is.
    /// </summary>
    public void SetTimeControlBlue(bool useBlur = false)
    {
        _UseVigentt = useBlur;

        if (mainCamera.transform.GetComponent<EodVortex>() != null)
        {
            if (useBlur == true)
            {
                mainCamera.transform.GetComponent<EodVortex>().Init();
            }
        }
    }

    private float _VignetteCheckTime = 0.0f;
    private VignetteAndChromaticAberration _Vignette = null;
    public float _VignetteTimeScale = 1.0f;
    public bool _UseVigentt = true;
    private bool _VignetteTimeDirect = true;
    public float _VignetteScale = 5.0f;

    /// <summary>
    /// Ping-pongs _VignetteCheckTime between 0 and 1 at _VignetteTimeScale per second, reflecting
    /// any overshoot. At 0.95 with a step of 0.1 the time reaches 1.05, the direction flips and it
    /// becomes 0.95. The timer resets to 0 whenever the pulse is off or no vignette component is
    /// held, and chromatic aberration is kept at 0.
    /// </summary>
    private void Update_Vignette()
    {
        if (_UseVigentt == false || _Vignette == null)
        {
            _VignetteCheckTime = 0.0f;
            return;
        }

        float delta = _VignetteTimeScale;

        if (_VignetteTimeDirect == true)
        {
            _VignetteCheckTime += Time.deltaTime * delta;
            if (_VignetteCheckTime >= 1.0f)
            {
                _VignetteTimeDirect = false;
                _VignetteCheckTime = 1.0f - (_VignetteCheckTime - 1.0f);
            }
        }
        else
        {
            _VignetteCheckTime -= Time.deltaTime * delta;
            if (_VignetteCheckTime <= 0.0f)
            {
                _VignetteTimeDirect = true;
                _VignetteCheckTime = 0.0f - _VignetteCheckTime;
            }
        }

        float vig = _VignetteScale;

        _Vignette.chromaticAberration = 0.0f;
    }

    private float _MyEnityAnimationSpeedPer = 1f;
    /// <summary>
    /// Stored animation speed multiplier; CreateCameraTrigger overwrites it with the entity's
    /// AttackRatio times TimeCtrlSpeed.
    /// </summary>
    public void SetMyEntityAniSpeed(float fAniSpeedPer)
    {
        _MyEnityAnimationSpeedPer = fAniSpeedPer;
    }
    public float GetMyEntityAniSpeed()
    {
        return _MyEnityAnimationSpeedPer;
    }

    public enum eCulMode 
    {
        Nothing,
        Orginal,
        DarkMap,
    }
    
    /// <summary>
    /// Builds the main camera's culling mask for a map mode. nEtcAdd collects the map layers, and
    /// nRemoveLayer holds NormalLow and/or LowLow when the game settings ask to drop them. Nothing
    /// clears the mask and turns fog off. Orginal adds the map layers to the saved mask, drops the
    /// removed layers and turns fog on.
    /// </summary>
    public void SetMapCullingMask(eCulMode cullingMode)
    {
        int nRemoveLayer = 0;
        if (EodGameSettings.Get.IsRemoveLayer(0))
            nRemoveLayer = 1 << LayerMask.NameToLayer("NormalLow");
        if (EodGameSettings.Get.IsRemoveLayer(1))
            nRemoveLayer |= 1 << LayerMask.NameToLayer("LowLow");

        int nEtcAdd = 0;
        nEtcAdd = 1 << LayerMask.NameToLayer("Terrain") | 1 << LayerMask.NameToLayer("Default") | 1 << LayerMask.NameToLayer("Translucency");
        nEtcAdd = nEtcAdd | 1 << LayerMask.NameToLayer("NormalLow") | 1 << LayerMask.NameToLayer("LowLow");
        nEtcAdd = nEtcAdd | 1 << LayerMask.NameToLayer("PvPZone") | 1 << LayerMask.NameToLayer("BlueZone") | 1 << LayerMask.NameToLayer("RedZone");

        if (eCulMode.Nothing == cullingMode)
        {
            int nDark = 0;
            mainCamera.cullingMask = nDark;
            RenderSettings.fog = false;
        }
        else if (eCulMode.Orginal == cullingMode)
        {
            // The subtraction acts as a bit clear here because nRemoveLayer only holds the
            // NormalLow and LowLow bits, which the OR with nEtcAdd has just set. Subtracting a bit
            // that is set removes exactly that bit with no borrow.
            int nOrignal = (_OrignalMask | nEtcAdd) - nRemoveLayer;
            mainCamera.cullingMask = nOrignal;
            RenderSettings.fog = true;
        }
        else if (eCulMode.DarkMap == cullingMode)
        {
            // A mask clear: only the bits of nEtcAdd and nRemoveLayer are removed, and other
            // layers are kept as they are.
            int nDark = _OrignalMask & ~(nEtcAdd | nRemoveLayer);
            mainCamera.cullingMask = nDark;
            RenderSettings.fog = false;
        }
    }

    private CameraEventManager _CameraEventManager = null;

    /// <summary>
    /// Starts a camera event loaded from GameData/CameraTrigger/ plus the given name. The current
    /// distance and look-at point are saved first, then any running event is stopped, and that stop
    /// can replace them with the old event's final values, so a new event picks up where the old
    /// one left off. On success the event object is parented to the camera and given the saved
    /// values. Mode is set through the field, so SetupCameraDistanceByCameraMode does not run. A
    /// following target is needed because LookAtPosition reads it.
    /// </summary>
    public void CreateCameraTrigger(EodEntity pMyEntity, string strFileName)
    {
        if (strFileName == string.Empty)
            return;

        _LastDistance = DistanceToFollowingTarget;
        _LastPos = this.LookAtPosition;
        
        CameraEventStop();
        
        string strPath = "GameData/CameraTrigger/" + strFileName;
        GameObject go = EodCameraEffectManager.Get.GetEffect(strFileName, strPath);
        if (go != null)
        {
            // Restores the return time saved by the Configuration setter, undoing any temporary
            // value from SetChangeCameraConfig.
            _DistanceReturnTime = _OriginalReturnTime;
            _MyEnityAnimationSpeedPer = pMyEntity.GetCombateAblility().AttackRatio * pMyEntity.GetCombateAblility().TimeCtrlSpeed;

            go.transform.parent = this.transform;

            _CameraEventManager = go.GetComponent<CameraEventManager>();
            _CameraEventManager.SetCamera(this);
            _CameraEventManager.InitStart();
            _CameraEventManager.SetLastDistance(_LastDistance);
            _CameraEventManager.SetLastPos(_LastPos);

            mode = EodCamera.eMode.CameraAction;
        }
    }
    
    /// <summary>
    /// While _FirstPositionSet is true, _LastPos may lag behind the look-at point; while it is
    /// false, UpdatePos snaps _LastPos to the target each frame.
    /// </summary>
    bool _FirstPositionSet;
    float _LastDistance = 0;
    float _PlayTime = 0f;
    /// <summary>
    /// _ResultLerp is the eased distance Normal placement uses, and _PlayTime is its 0 to 1
    /// progress from _LastDistance.
    /// </summary>
    float _ResultLerp = 0f;
    float _OriginalReturnTime = 0f;
    float _NormalModeReturnTime = 0f;
    /// <summary>
    /// Seconds the distance ease takes. The setters that assign it keep it within 0 to 5.
    /// </summary>
    public float _DistanceReturnTime = 0.1f;
    public float m_fAddReturnRotateSpeed = 0.0f;
    private CReturnCameraData _ReturnCamdraData = null;



    Vector3 _LastPos = Vector3.zero;

    /// <summary>
    /// Restarts the distance ease from fLastDistance.
    /// </summary>
    public void SetLastDistance(float fLastDistance)
    {
        _PlayTime = 0f;
        _LastDistance = fLastDistance;
    }

    /// <summary>
    /// Sets the lagging look point and turns lagging on. UpdatePos then eases from vLastPos toward
    /// the target, or snaps to it if no return data is set.
    /// </summary>
    public void SetLastPos(Vector3 vLastPos)
    {
        _FirstPositionSet = true;
        _LastPos = vLastPos;
    }
    
    /// <summary>
    /// Drops the event reference without the cleanup CameraEventStop does, so the culling mask,
    /// mode, saved distance and saved position stay as they are.
    /// </summary>
    public void ResetCameraEvent()
    {
        _CameraEventManager = null;
    }

    /// <summary>
    /// With return data set, UpdatePos eases the lagging look point at its speed and
    /// CheckReturnMaxMaintain caps the lag. With null, the look point snaps.
    /// </summary>
    public void SetOwnerPosReturnSpeed(CReturnCameraData pReturnCameraData)
    {
        _ReturnCamdraData = pReturnCameraData;
    }

    /// <summary>
    /// Caps how far the lagging look point may trail the current look-at point at
    /// _MaxMaintainLength by pulling it along the line between them. With the look-at at (10,0,0),
    /// _LastPos at (0,0,0) and a limit of 4, _LastPos becomes (6,0,0). _ReturnCamdraData must be
    /// set before this runs.
    /// </summary>
    public void CheckReturnMaxMaintain()
    {
        Vector3 vDirection = this.LookAtPosition - _LastPos;

        Vector3 vReverseDirection = -vDirection;
        vReverseDirection.Normalize();

        if (vDirection.magnitude > _ReturnCamdraData._MaxMaintainLength)
        {
            vReverseDirection *= _ReturnCamdraData._MaxMaintainLength;

            _LastPos = this.LookAtPosition + vReverseDirection;
        }
    }

    /// <summary>
    /// Ends a running event. It restores the Orginal culling mask, takes the event's final distance
    /// and position as the start of the ease back, returns the event object to
    /// EodCameraEffectManager and switches to Normal. Switching through Mode resets the target
    /// distance to Configuration.cameraDistanceMax, so UpdateDistance then eases from the event's
    /// distance to that value. Does nothing if no event is running.
    /// </summary>
    public void CameraEventStop()
    {
        if (_CameraEventManager != null)
        {
            SetMapCullingMask(eCulMode.Orginal);
            _LastDistance = _CameraEventManager.GetActionLastDistance(_LastDistance);
            _LastPos = _CameraEventManager.GetActionLastPos(_LastPos);

            EodCameraEffectManager.Get.AttatchEffect(_CameraEventManager);
            _CameraEventManager = null;

            this.Mode = EodCamera.eMode.Normal;
        }
    }

    public bool IsCameraEvent()
    {
        if (_CameraEventManager != null)
            return true;

        return false;
    }









    //CameraEffect
    public void RotateCamera(Quaternion rotation)
    {
        // Applies the rotation at once and delays the ease back to originRotation by
        // delayTimeForRotation seconds in Normal, Result and GuildTargMove.
        remainTimeToStartRotation = delayTimeForRotation;
        this.transform.rotation = rotation;
    }

    /// <summary>
    /// Ignores null data, and ignores any new shake while a shake marked continueShake is running.
    /// Otherwise it starts another Shake coroutine, which can run alongside an earlier one, with
    /// both writing shakeOffset.
    /// </summary>
    public void ShakeCamera(CameraShake data)
    {
        if (data == null)
            return;

        if (_CameraShaking && _OldContinue)
            return;

        StartCoroutine(Shake(data));
    }


    /// <summary>
    /// The getter falls back to EodGameSettings.cameraConfig while no configuration is assigned.
    /// The setter snaps rather than eases: Mode = Normal moves the target distance to the new
    /// cameraDistanceMax, and only then is that value copied into _LastDistance, so no distance
    /// ease happens. The view rotation is also applied immediately. _OriginalReturnTime is saved
    /// before _DistanceReturnTime is clamped to 0 to 5, so it keeps the unclamped value.
    /// </summary>
    public CameraConfiguration Configuration
    {
        get
        {
            if (configuration == null)
            {
                return EodGameSettings.Get.cameraConfig;
            }

            return configuration;
        }
        set
        {
            configuration = value;
            Mode = EodCamera.eMode.Normal;
            _PlayTime = 0f;
            _LastDistance = distanceToFollowingTarget;
            originRotation = Quaternion.Euler(Configuration.cameraViewAngles);
            this.transform.rotation = originRotation;

            _OriginalReturnTime = _DistanceReturnTime ;

            if (_DistanceReturnTime < 0)
            {
                _DistanceReturnTime = 0;
            }
            else if (_DistanceReturnTime > 5)
            {
                _DistanceReturnTime = 5;
            }
        }
    }

    /// <summary>
    /// Switches configuration with an eased transition. _LastDistance takes the old target distance
    /// before Mode = Normal sets the new cameraDistanceMax, so the distance eases between the two.
    /// originRotation changes, but the transform is left for the rotation update to slerp. A
    /// half-finished ease is mirrored: a _PlayTime of 0.3 becomes 0.7. fReturnTime, clamped to 0 to
    /// 5, sets the ease length and also starts a countdown after which UpdateDistance restores
    /// _OriginalReturnTime.
    /// </summary>
    public void SetChangeCameraConfig(CameraConfiguration changeConfig, float fReturnTime, bool bReturnTime = false)
    {
        _LastDistance = distanceToFollowingTarget;
        configuration = changeConfig;
        Mode = EodCamera.eMode.Normal;
        if( _PlayTime > 1f )
            _PlayTime = 1f;
        if (_PlayTime != 0)
        {
            _PlayTime = 1f - _PlayTime;
        }

        originRotation = Quaternion.Euler(Configuration.cameraViewAngles);
        
        _NormalModeReturnTime = fReturnTime;

        _DistanceReturnTime = fReturnTime ;

        if (_DistanceReturnTime < 0)
        {
            _DistanceReturnTime = 0;
        }
        else if (_DistanceReturnTime > 5)
        {
            _DistanceReturnTime = 5;
        }
    }

    /// <summary>
    /// Extra speed added to the base factor of 5 in OnOrignalRotate. It is cleared once the
    /// rotation reaches originRotation.
    /// </summary>
    public void SetReturnRotateCamera(float fAddSpeed)
    {
        m_fAddReturnRotateSpeed = fAddSpeed;
    }



    public CameraConfiguration OriginalCameraConfig
    {
        get
        {
            return originalConfiguration;
        }
        set
        {
            originalConfiguration = value;
        }
    }

    public float OriginalReturnTime
    {
        get
        {
            return _OriginalReturnTime;
        }
    }

    public float NowResultLerp
    {
        get
        {
            return _ResultLerp;
        }
    }

    public eMode GetMode
    {
        get { return mode; }
    }

    /// <summary>
    /// Setting the mode resets the target distance whenever the new mode is Normal, even if the
    /// camera was already in Normal.
    /// </summary>
    public EodCamera.eMode Mode
    {
        get
        {
            return mode;
        }
        set
        {
            mode = value;
            SetupCameraDistanceByCameraMode();
        }
    }

    public EodEntity FollowingTarget
    {
        get
        {
            return followingTarget;
        }
        set
        {
            followingTarget = value;
        }
    }

    /// <summary>
    /// Turns lagging off so UpdatePos snaps the look point to the target each frame.
    /// </summary>
    public void InitFirstPositon()
    {
        _FirstPositionSet = false;
    }

    /// <summary>
    /// Freezes the lagging look point at the current look-at point. From then on UpdatePos eases it
    /// toward the moving target.
    /// </summary>
    public void SetTargetLastPosition()
    {
        _FirstPositionSet = true;
        _LastPos = this.LookAtPosition;
    }

    /// <summary>
    /// Points the camera at a new entity and pans there. GuildTargMove eases lastfollowtargetpos
    /// from the old target's last position toward the new one at 15 units per second, then drops
    /// back to Normal.
    /// </summary>
    public EodEntity GuildTarget
    {
        get
        {
            return followingTarget;
        }
        set
        {
            followingTarget = value;

            Mode = EodCamera.eMode.GuildTargMove;

            cameraentermovespeed = 15f;
        }
    }

    /// <summary>
    /// The setter clamps to the min and max of the assigned configuration field, not to the
    /// fallback that Configuration returns.
    /// </summary>
    public float DistanceToFollowingTarget
    {
        get
        {
            return distanceToFollowingTarget;
        }
        set
        {
            distanceToFollowingTarget = Mathf.Clamp(value, configuration.cameraDistanceMin, configuration.cameraDistanceMax);
        }
    }

    /// <summary>
    /// Zoom added to the distance in every placement, kept within -3 to 3.
    /// </summary>
    public float DistanceZoomIn
    {
        get
        {
            return distanceZoomIn;
        }
        set
        {
            distanceZoomIn = Mathf.Clamp(value, -3f, 3f);
        }
    }



    public Vector3 ShakeOffset
    {
        get
        {
            return shakeOffset;
        }
    }

    public bool CameraShaking
    {
        set
        {
            _CameraShaking = value;
        }
    }

    public bool OldContinueShake
    {
        set
        {
            _OldContinue = value;
        }
    }


    void Awake()
    {
        singleton = this;
    }

    /// <summary>
    /// Rotation is updated before position because every placement offsets along the new -forward.
    /// The cover check then casts from the final position.
    /// </summary>
    void LateUpdate()
    {
        UpdateCameraRotation();
        UpdateCameraPosition();

        CheckBlocksCoveringTarget();

        Update_Vignette();
    }

    void OnDestroy()
    {
        singleton = null;
    }

    /// <summary>
    /// Slerps toward originRotation by deltaTime times (5 + m_fAddReturnRotateSpeed), with the
    /// factor floored at 1; an extra speed of -6 gives 1. This is skipped in the lobby unless
    /// bAlwase is set. It returns true only on a frame that finds the rotation already equal to
    /// originRotation under Unity's quaternion comparison, and that frame also clears the extra
    /// speed.
    /// </summary>
    private bool OnOrignalRotate(bool bAlwase = false)
    {
        if (!bAlwase)
        {
            if (EodStateManager.Get.GetNowState() == eStatePosition.Lobby)
            {
                return false;
            }
        }

        bool bFinish = false;
        Quaternion rotation = this.transform.rotation;
        if (originRotation != rotation)
        {
            float fMultiplRatio = 5.0f;
            fMultiplRatio = fMultiplRatio + m_fAddReturnRotateSpeed;
            if (fMultiplRatio <= 1f)
                fMultiplRatio = 1f;

            float fTime = Time.deltaTime * fMultiplRatio;
            rotation = Quaternion.Slerp(rotation, originRotation, fTime);
            this.transform.rotation = rotation;
        }
        else
        {
            m_fAddReturnRotateSpeed = 0.0f;
            bFinish = true;
        }

        return bFinish;
    }

    /// <summary>
    /// Slerps toward targetRotation with a factor of deltaTime, and returns true once the two
    /// compare equal.
    /// </summary>
    private bool OnResultRotate()
    {
        bool bFinish = false;
        Quaternion rotation = this.transform.rotation;
        if (targetRotation != rotation)
        {
            float fTime = Time.deltaTime * 1f;
            rotation = Quaternion.Slerp(rotation, targetRotation, fTime);
            this.transform.rotation = rotation;
        }
        else
        {
            bFinish = true;
        }

        return bFinish;
    }

    /// <summary>
    /// Sets the mode through Mode. For Result it sets the move speed to 2.2 and, only when coming
    /// from another mode, aims the focus move from cameraenterendpos to the target's mid-height.
    /// Progress restarts at 0 and the distance eases toward 4. Repeated Result calls keep the move
    /// that is in progress.
    /// </summary>
    public void SetCameraMode(EodCamera.eMode resetMode)
    {
        EodCamera.eMode prevMode = mode;

        Mode = resetMode;

        switch (mode)
        {
            case EodCamera.eMode.Normal:
                break;
            case EodCamera.eMode.Result:
                {
                    cameraentermovespeed = 2.2f; 

                    if (prevMode != EodCamera.eMode.Result)
                    {
                        Vector3 targetpos = followingTarget.transform.position;
                        targetpos.y += followingTarget.ModelHalfHeight;

                        directcameraenter = targetpos - cameraenterendpos;
                        direccameraentermovelength = directcameraenter.magnitude;

                        directcameraenter.Normalize();

                        cameraentermovelengthchangee = 0.0f;
                        distancetocameraenterobject = 4f;
                    }
                }
                break;
            default:
                break;
        }
    }

    private void UpdateCameraRotation()
    {
        switch (mode)
        {
            case EodCamera.eMode.Normal:
                // Counts down the delay set by RotateCamera before easing back to the view
                // rotation.
                if (remainTimeToStartRotation <= 0)
                {
                    remainTimeToStartRotation = 0;
                    OnOrignalRotate(false);
                }
                else
                {
                    remainTimeToStartRotation -= Time.deltaTime;
                }

                break;
            case EodCamera.eMode.Result:
                if (remainTimeToStartRotation <= 0)
                {
                    remainTimeToStartRotation = 0;
                    OnResultRotate();
                }
                else
                {
                    remainTimeToStartRotation -= Time.deltaTime;
                }

                break;
            // Enter focus counts down while turning toward the monster. When the countdown expires
            // it switches to the return leg and hides the last-monster UI. It also turns off
            // camera-enter focus on the entity manager and the player's UseCameraEnterAI, and
            // reverses the move direction so LookCameraBackEnterPosition travels back.
            case EodCamera.eMode.TriggerMonsterEnterFocus:

                remaintimeToCameraenterrotation -= Time.deltaTime;

                if (remaintimeToCameraenterrotation <= 0f)
                {
                    Mode = EodCamera.eMode.TriggerMonsterReturnFocus;

                    remaintimeToCameraenterrotation = 0f;

                    LastMonsterCameraPlaying = false;

                    EodEntityManager.Get.SetCameraEnterFocus(false);
                    EodSceneManager.Get.CurrentScene.GetMyEntity().UseCameraEnterAI(false);

                    EodUILastMonster uilastmonster = EodUIManager.Get.GetUIUnit("LastMonster") as EodUILastMonster;
                    if (uilastmonster != null)
                    {
                        uilastmonster.SetVisible(false);
                    }
                    EodSceneManager.Get.CurrentScene.SetFadeInUI();

                    // Resets progress to 0 with a 2 s countdown and speed 4.5 for the return leg.
                    // The direction is flipped afterwards so the back move heads toward the
                    // player.
                    InitTriggerMonsterEnterInfo(false);

                    directcameraenter *= -1f;

                    directcameraenter.Normalize();
                }
                else
                {
                    // Shows the monster's grade and name once, when the countdown drops below
                    // GetLastUITime.
                    if (!monsternameeffectui && remaintimeToCameraenterrotation < GetLastUITime())
                    {
                        monsternameeffectui = true;
                        EodUILastMonster lastmonster = EodUIManager.Get.GenerateUIUnit("LastMonster", null) as EodUILastMonster;
                        if (lastmonster != null)
                        {
                            lastmonster.monstergrade.text = cameraenterfocusmonsterentity.eGrade.ToString();
                            lastmonster.monstername.text = cameraenterfocusmonsterentity.Name;
                            lastmonster.SetVisible(true);
                        }
                    }
                }

                // Runs on every frame of enter focus, including the frame that switches mode.
                Quaternion rotation = this.transform.rotation;

                if (cameraenterfocusrotation != rotation)
                {
                    float fTime = Time.deltaTime * cameraenterrotatespeed;
                    rotation = Quaternion.Slerp(rotation, cameraenterfocusrotation, fTime);
                    this.transform.rotation = rotation;
                }

                break;
            // The return leg ends here when the rotation is back at originRotation, or in
            // UpdateCameraPosition when its 2 s countdown runs out, whichever comes first.
            case EodCamera.eMode.TriggerMonsterReturnFocus:
                if (OnOrignalRotate(true))
                {
                    Mode = EodCamera.eMode.Normal;
                }

                break;
            // Uses Lerp at endCameraRotateSpeed rather than cameraenterrotatespeed.
            case EodCamera.eMode.StageClearEnterFoucus:
                Quaternion rotation2 = this.transform.rotation;
            
                if (cameraenterfocusrotation != rotation2)
                {
                    float fTime = Time.deltaTime * endCameraRotateSpeed;
                    rotation2 = Quaternion.Lerp(rotation2, cameraenterfocusrotation, fTime);
                    this.transform.rotation = rotation2;
                }
                break;
            case EodCamera.eMode.GuildTargMove:
                if (remainTimeToStartRotation <= 0)
                {
                    remainTimeToStartRotation = 0;
                    OnOrignalRotate(false);
                }
                else
                {
                    remainTimeToStartRotation -= Time.deltaTime;
                }
                break;
            case EodCamera.eMode.CameraAction:
                break;
        }
    }

    /// <summary>
    /// Eases _ResultLerp from _LastDistance to the target distance over _DistanceReturnTime
    /// seconds. Going from 10 to 14 over 0.5 s with 0.1 s frames, _PlayTime grows 0.2 per frame and
    /// _ResultLerp reads 10.8, 11.6 and so on until _PlayTime reaches 1 and the target becomes the
    /// new start. A return time of 0 makes the step infinite, so the lerp lands on the target in
    /// one frame.
    /// </summary>
    void UpdateDistance()
    {
        // Counts down the temporary return time from SetChangeCameraConfig and restores the
        // original once it drops below 0.
        if (_NormalModeReturnTime > 0f)
        {
            _NormalModeReturnTime -= Time.deltaTime;
            if (_NormalModeReturnTime < 0f)
            {
                _NormalModeReturnTime = 0f;

                _DistanceReturnTime = _OriginalReturnTime;
            }
        }

        if (_LastDistance != distanceToFollowingTarget)
        {
            _PlayTime += Time.deltaTime / _DistanceReturnTime;
            _ResultLerp = Mathf.Lerp(_LastDistance, distanceToFollowingTarget, _PlayTime);
            if (_ResultLerp == distanceToFollowingTarget)
            {
                _LastDistance = distanceToFollowingTarget;
                _PlayTime = 0;
            }
        }
        else
        {
            _ResultLerp = distanceToFollowingTarget;
            _PlayTime = 0f;
        }
    }

    /// <summary>
    /// Moves the lagging look point _LastPos. With lagging off it simply follows LookAtPosition.
    /// With return data it steps toward the target at _OwnerPosReturnSpeed per second: 3 units
    /// behind at speed 10 with 0.1 s frames moves 1 unit per frame. A step that would reach or pass
    /// the target snaps instead and turns lagging off. Without return data it snaps at once.
    /// </summary>
    void UpdatePos()
    {
        if (_FirstPositionSet == false)
        {
            _LastPos = this.LookAtPosition;
            return;
        }
        
        if (_LastPos != this.LookAtPosition)
        {
            Vector3 vDirection = this.LookAtPosition - _LastPos;
            if (vDirection.magnitude > 0f)
            {
                if (_ReturnCamdraData != null)
                {
                    float fLastMag = vDirection.magnitude;
                    Vector3 vNormalize = vDirection;
                    vNormalize.Normalize();

                    Vector3 vMoveDistance = vNormalize * _ReturnCamdraData._OwnerPosReturnSpeed * Time.deltaTime;
                    if (vMoveDistance.magnitude < fLastMag)
                    {
                        _LastPos += vMoveDistance;
                    }
                    else
                    {
                        _LastPos = this.LookAtPosition;
                        _FirstPositionSet = false;
                    }

                    CheckReturnMaxMaintain();
                }
                else
                {
                    this._FirstPositionSet = false;
                    _LastPos = this.LookAtPosition;
                }
            }
        }
    }

    /// <summary>
    /// Places the camera the way Normal mode does, using _ResultLerp and _LastPos as they stand
    /// without advancing UpdateDistance or UpdatePos. Needs a following target.
    /// </summary>
    public void UpdateEventCameraPosion()
    {
        Vector3 vReverseDirection = -this.transform.forward;

        Vector3 vMoveDistance = vReverseDirection * (_ResultLerp + distanceZoomIn);
        this.transform.position = _LastPos + vMoveDistance + shakeOffset;
        lastfollowtargetpos = followingTarget.transform.position;
    }

    /// <summary>
    /// Each branch puts the camera at a look point, minus forward times (distance + zoom), plus the
    /// shake offset. The Look* getters used here advance their eases as a side effect, so each one
    /// is read once per frame.
    /// </summary>
    private void UpdateCameraPosition()
    {
        if (followingTarget == null)
            return;

        switch (mode)
        {


            case EodCamera.eMode.Normal:
                {
                    if (LastMonsterCameraPlaying)
                        LastMonsterCameraPlaying = false;

                    UpdateDistance();
                    UpdatePos();

                    Vector3 vReverseDirection = -this.transform.forward;

                    Vector3 vMoveDistance = vReverseDirection * (_ResultLerp + this.distanceZoomIn);
                    this.transform.position = _LastPos + vMoveDistance + shakeOffset;
                    lastfollowtargetpos = followingTarget.transform.position;
                }
                break;
            // Result uses the eased focus distance and LookResultPosition, and leaves _LastPos
            // untouched.
            case EodCamera.eMode.Result:
                
                Vector3 vReverseMove = -this.transform.forward;

                Vector3 vMoveResult = vReverseMove * (distancetocameraentermonster + distanceZoomIn);
                this.transform.position = LookResultPosition + vMoveResult + shakeOffset;

                break;
            case EodCamera.eMode.TriggerMonsterEnterFocus:

                Vector3 vReverseEnter = -this.transform.forward;

                Vector3 vMoveEnter = vReverseEnter * (distancetocameraentermonster + distanceZoomIn);
                _LastPos = LookTargetPosition;
                this.transform.position = _LastPos + vMoveEnter + shakeOffset;

                break;
            // The 2 s return countdown runs here, separate from the rotation case.
            case EodCamera.eMode.TriggerMonsterReturnFocus:

                remaintimeToCameraenterrotation -= Time.deltaTime;

                if (remaintimeToCameraenterrotation <= 0.0f)
                {
                    Mode = EodCamera.eMode.Normal;
                }
                    
                Vector3 vReverseBack = -this.transform.forward;

                Vector3 vMoveBack = vReverseBack * (distancetocameraentermonster + distanceZoomIn);
                
                _LastPos = LookCameraBackEnterPosition;
                this.transform.position = _LastPos + vMoveBack + shakeOffset;
                
                break;
            case EodCamera.eMode.StageClearEnterFoucus:
                Vector3 vReverseClear = -this.transform.forward;

                Vector3 vMoveClear = vReverseClear * (distancetocameraentermonster + distanceZoomIn);
                _LastPos = LookTargetPosition;
                this.transform.position = _LastPos + vMoveClear + shakeOffset;
                break;
            // Uses the target distance directly rather than the eased _ResultLerp.
            // LookGuildTargetPosition may switch to Normal while it is being read.
            case EodCamera.eMode.GuildTargMove:
                Vector3 vReverseDirection2 = -this.transform.forward;

                Vector3 vMoveDistance2 = vReverseDirection2 * (distanceToFollowingTarget + distanceZoomIn);
                _LastPos = LookGuildTargetPosition;
                this.transform.position = _LastPos + vMoveDistance2 + shakeOffset;
                break;
            case EodCamera.eMode.CameraAction:
                break;
        }
    }

    private void SetupCameraDistanceByCameraMode()
    {
        switch (mode)
        {
            case EodCamera.eMode.Normal:
                // Reads Configuration, so with no configuration assigned the game's default
                // camera config is used.
                distanceToFollowingTarget = Configuration.cameraDistanceMax;
                break;
        }
    }

    /// <summary>
    /// Plays data.loopCount passes of data.duration seconds each, with 0 counting as 1. On each
    /// tick of data.shakeTick seconds (the first frame always ticks) it picks a new offset along
    /// the camera's right or up axis, with a random sign and a size between the current shakeIn and
    /// shake values. Other directions leave the offset as it was. Unless the shake is static, both
    /// bounds shrink on tick frames only. Values reset at each pass, and at the end the offset
    /// returns to zero and both shake flags clear.
    /// </summary>
    IEnumerator Shake(CameraShake data)
    {
        _CameraShaking = true;
        _OldContinue = data.continueShake;

        float elapsed = 0f;

        // Per-second decay rates set so that each value would reach zero over one duration if it
        // shrank every frame.
        float shakeInSpeed = data.shakeIn / data.duration;
        float shakeSpeed = data.shake / data.duration;
        float pumpSpeed = data.pump / data.duration;

        int loopCount = data.loopCount;
        if (loopCount == 0)
            loopCount = 1;
        float fChecTick = data.shakeTick;

        float fTimeTick = fChecTick;

        bool bUsetTick = false;
        while (loopCount > 0)
        {
            elapsed = 0f;

            float sakeInValue = data.shakeIn;
            float shakeValue = data.shake;
            float pumpValue = data.pump;
            while (elapsed <= data.duration)
            {
                elapsed += Time.deltaTime;

                if (shakeValue > 0.0f)
                {
                    fTimeTick += Time.deltaTime;
                    if (fTimeTick >= fChecTick)
                    {
                        fTimeTick -= fChecTick;
                        bUsetTick = true;
                    }
                    if (bUsetTick == true)
                    {
                        bUsetTick = false;

                        int nRand = UnityEngine.Random.Range(0, 2);
                        float fAccount = 1.0f;
                        if (nRand == 0)
                            fAccount = -1.0f;
                        float randomShake = UnityEngine.Random.Range(sakeInValue, shakeValue) * fAccount;

                        if (data.direction == TableEnum.eDirection.Husizontaily)
                        {
                            shakeOffset = transform.right * randomShake;
                        }
                        else if (data.direction == TableEnum.eDirection.Vertical)
                        {
                            shakeOffset = transform.up * randomShake;
                        }

                        if (data.isStaticShake == false)
                        {
                            sakeInValue -= Time.deltaTime * shakeInSpeed;
                            shakeValue -= Time.deltaTime * shakeSpeed;

                            if (sakeInValue <= 0f)
                                sakeInValue = 0;
                        }
                    }
                }

                // Pump adds a random forward offset within plus or minus pumpValue onto the
                // current offset every frame, so these forward offsets add up between shake ticks.
                // Unless the pump is static, it shrinks by pump/duration per second.
                if (pumpValue > 0.0f)
                {
                    float randomPump = UnityEngine.Random.Range(-pumpValue, pumpValue);
                    shakeOffset += transform.forward * randomPump;

                    if (data.isStaticPump == false)
                        pumpValue -= Time.deltaTime * pumpSpeed;
                }

                yield return null;
            }

            loopCount--;

            yield return null;
        }

        _CameraShaking = false;
        _OldContinue = false;
        shakeOffset = Vector3.zero;
    }

    private void UpdateCameraZoomIn()
    {
    }

    /// <summary>
    /// Runs during gameplay only. It casts from the camera along its forward, for the distance to
    /// the target, against the Translucency layer. The nearest hit has its renderers switched off
    /// and they stay off; only a frame with no hit at all turns every hidden object back on.
    /// </summary>
    void CheckBlocksCoveringTarget()
    {
        if (EodStateManager.Get.GetNowState() != eStatePosition.InGamePlay)
            return;

        if (followingTarget == null)
            return;

        float distance = Vector3.Distance(followingTarget.Position, this.transform.position);

        int layerMask = 1 << LayerMask.NameToLayer("Translucency");
        RaycastHit rayInfo = new RaycastHit();
        if (Physics.Raycast(transform.position, transform.forward, out rayInfo, distance, layerMask))
        {
            GameObject color = rayInfo.collider.gameObject;
            AddHideList(color);
        }
        else
        {
            ClearHideList();
        }
    }

    /// <summary>
    /// Duplicates are ignored, so each object is switched off once.
    /// </summary>
    void AddHideList(GameObject pillar)
    {
        if (hideList.Contains(pillar))
            return;

        hideList.Add(pillar);

        OnObjectRenderOff(pillar);
    }

    /// <summary>
    /// Forgets the hidden objects without turning their renderers back on.
    /// </summary>
    public void RemoveHideList()
    {
        hideList.Clear();
    }

    void ClearHideList()
    {
        if (hideList.Count > 0)
        {
            hideList.ForEach((GameObject pillar) =>
            {
                OnObjectRenderOn(pillar);
            });

            hideList.Clear();
        }
    }

    public float pillarAlpha = 0.5f;

    /// <summary>
    /// Alpha helpers: full opacity to show, pillarAlpha to fade.
    /// </summary>
    void OnPillarShow(GameObject pillar)
    {
        UnityUtility.SetAlphaMeshRenderer(pillar, 1.0f);
    }

    void OnPillarHide(GameObject pillar)
    {
        UnityUtility.SetAlphaMeshRenderer(pillar, pillarAlpha);
    }

    void OnObjectRenderOn(GameObject pillar)
    {
        UnityUtility.SetMeshRedererOnOff(pillar, true);
    }

    void OnObjectRenderOff(GameObject pillar)
    {
        UnityUtility.SetMeshRedererOnOff(pillar, false);
    }

    /// <summary>
    /// The target's camera focus point shifted by the configuration's view offset; this is the
    /// point Normal mode looks at.
    /// </summary>
    private Vector3 LookAtPosition
    {
        get
        {
            return followingTarget.CameraFocusPosition + Configuration.cameraReviseViewPoint;
        }
    }

    /// <summary>
    /// Each read moves two eases by cameraentermovespeed * deltaTime of their remaining gap:
    /// progress toward the full move length, and focus distance toward the object's distance. At
    /// speed 3.8 with 0.02 s frames, each read covers 7.6% of what remains. The look point is
    /// firstplayerpos plus the direction times the progress.
    /// </summary>
    private Vector3 LookTargetPosition
    {
        get
        {
            cameraentermovelengthchangee = Mathf.Lerp(cameraentermovelengthchangee, direccameraentermovelength, cameraentermovespeed * Time.deltaTime);

            distancetocameraentermonster = Mathf.Lerp(distancetocameraentermonster, distancetocameraenterobject, cameraentermovespeed * Time.deltaTime);
            cameraentermovepos = directcameraenter * cameraentermovelengthchangee;
            cameraenterendpos = firstplayerpos + cameraentermovepos;

            return cameraenterendpos;
        }
    }

    /// <summary>
    /// Return-leg look point. It moves from cameraenterendpos plus the view offset along the
    /// reversed direction while the distance eases back to distanceToFollowingTarget. Once the
    /// progress covers the remaining gap to the target's focus point, the normal look-at point is
    /// returned instead.
    /// </summary>
    private Vector3 LookCameraBackEnterPosition
    {
        get
        {
            cameraentermovelengthchangee = Mathf.Lerp(cameraentermovelengthchangee, direccameraentermovelength, cameraentermovespeed * Time.deltaTime);

            distancetocameraentermonster = Mathf.Lerp(distancetocameraentermonster, distanceToFollowingTarget, cameraentermovespeed * Time.deltaTime);
            cameraentermovepos = directcameraenter * cameraentermovelengthchangee;

            Vector3 camerabackpos = cameraenterendpos + Configuration.cameraReviseViewPoint + cameraentermovepos;

            Vector3 distance = followingTarget.CameraFocusPosition - camerabackpos;

            if (cameraentermovelengthchangee >= distance.magnitude)
            {
                return followingTarget.CameraFocusPosition + Configuration.cameraReviseViewPoint;
            }

            return camerabackpos;
        }
    }

    /// <summary>
    /// Result look point: cameraenterendpos stays fixed and the eased progress is added along the
    /// direction SetCameraMode chose.
    /// </summary>
    private Vector3 LookResultPosition
    {
        get
        {
            cameraentermovelengthchangee = Mathf.Lerp(cameraentermovelengthchangee, direccameraentermovelength, cameraentermovespeed * Time.deltaTime);

            distancetocameraentermonster = Mathf.Lerp(distancetocameraentermonster, distancetocameraenterobject, cameraentermovespeed * Time.deltaTime);
            cameraentermovepos = directcameraenter * cameraentermovelengthchangee;

            return (cameraenterendpos + cameraentermovepos);
        }
    }

    /// <summary>
    /// Pans lastfollowtargetpos toward the target at cameraentermovespeed units per second, never
    /// overshooting; 3 units away at 15 per second with 0.1 s frames moves 1.5. A read that finds
    /// no gap switches to Normal. The returned point adds the target's focus offset and the view
    /// offset.
    /// </summary>
    private Vector3 LookGuildTargetPosition
    {
        get
        {
            Vector3 vGuildTargetPos = followingTarget.transform.position;
            Vector3 vMyDirection = vGuildTargetPos - lastfollowtargetpos;
            float fDirLength = vMyDirection.magnitude;
            if (fDirLength > 0f)
            {
                vMyDirection.Normalize();
                cameraentermovelengthchangee = cameraentermovespeed * Time.deltaTime;
                cameraentermovepos = vMyDirection * cameraentermovelengthchangee;

                float fMoveLength = cameraentermovepos.magnitude;
                if (fMoveLength > fDirLength)
                {
                    cameraentermovepos = vMyDirection * fDirLength;
                }

                lastfollowtargetpos += cameraentermovepos;
            }
            else
            {
                Mode = EodCamera.eMode.Normal;
            }
            return (lastfollowtargetpos + followingTarget.CameraFocusOffset + Configuration.cameraReviseViewPoint);
        }
    }

    /// <summary>
    /// Shared reset for the focus legs. Entering uses a 4 s countdown and speed 3.8; returning uses
    /// 2 s and 4.5. Both restart progress at 0, set the turn speed to 0.5 and cancel any
    /// RotateCamera delay.
    /// </summary>
    private void InitTriggerMonsterEnterInfo(bool entercamera = true)
    {
        remainTimeToStartRotation = 0f;
        cameraenterrotatespeed = 0.5f;
        cameraentermovelengthchangee = 0f;
        

        if (entercamera)
        {
            remaintimeToCameraenterrotation = 4f;
            cameraentermovespeed = 3.8f;
        }
        else
        {
            remaintimeToCameraenterrotation = 2f;
            cameraentermovespeed = 4.5f;
        }
    }

    /// <summary>
    /// Starts the last-monster focus. It stops any event, records the player's look point as the
    /// start, and aims the move at the monster's mid-height with the full length as the goal. The
    /// turn direction has its height removed, so the camera only yaws toward the monster. The focus
    /// distance eases from the current distance toward the monster's CameraEnterPos.z. Setting Mode
    /// here leaves the distance alone because only Normal resets it, and move input is disabled.
    /// </summary>
    public void InitInGameCameraEnterFocusInfo(EodEntity cameraenterfocusmonster, float lastmonsteruicreatetime)
    {
        CameraEventStop();

        InitTriggerMonsterEnterInfo(true);

        firstplayerpos = followingTarget.CameraFocusPosition + Configuration.cameraReviseViewPoint;

        EodSceneManager.Get.CurrentScene.GetMyEntity().UseCameraEnterAI(true);

        lastmonsteruitime = lastmonsteruicreatetime;

        cameraenterfocususe = true;
        monsternameeffectui = false;

        cameraenterfocusmonsterentity = cameraenterfocusmonster;

        distancetocameraentermonster = distanceToFollowingTarget;
        distancetocameraenterobject = cameraenterfocusmonster.CameraEnterPos.z;

        Vector3 direct = cameraenterfocusmonsterentity.transform.position - followingTarget.transform.position;
        direct.y = 0f;
        direct.Normalize();

        Vector3 destpos = cameraenterfocusmonsterentity.transform.position;
        destpos.y += cameraenterfocusmonsterentity.ModelHalfHeight;

        directcameraenter = destpos - followingTarget.transform.position;
        direccameraentermovelength = directcameraenter.magnitude;
        directcameraenter.Normalize();

        cameraentermovepos = Vector3.zero;

        cameraenterfocusrotation.SetLookRotation(direct, new Vector3(0f, 1f, 0f));
        Mode = EodCamera.eMode.TriggerMonsterEnterFocus;
        LastMonsterCameraPlaying = true;

        EodInputManager.Get.EnableMoveInput = false;
        EodInputManager.Get.InitInpuStop();
    }


    /// <summary>
    /// Starts the stage-clear focus. It disables the joystick and move input, aims the move at the
    /// monster's mid-height, and sets the Result turn goal to the player's facing turned 180
    /// degrees. Distance starts at 8 and eases toward fFocusLength, or 6 when that is 0, at speed
    /// 15. The countdown works out to 4 / (1 / 0.2) = 0.8 s.
    /// </summary>
    public void InitStageClearFocusInfo(Vector3 vMonsterPos, Vector3 vMonsterR, Vector3 vMonsterL, float fMonsterHalfHeight, float fFocusLength)
    {
        CameraEventStop();

        EodUIInputVirtualJoystick inputjoystick = EodUIManager.Get.GetUIUnit("JoyStick") as EodUIInputVirtualJoystick;
        if (inputjoystick != null)
        {
            inputjoystick.SetEnableInput(false);
        }

        firstplayerpos = followingTarget.CameraFocusPosition + Configuration.cameraReviseViewPoint;

        targetRotation = Quaternion.Euler(followingTarget.transform.eulerAngles);
        Vector3 vlastroatation = targetRotation.eulerAngles;
        vlastroatation.y += 180;
        targetRotation.eulerAngles = vlastroatation;

        cameraentermovelengthchangee = 0.0f;

        Vector3 destpos = vMonsterPos;
        destpos.y += fMonsterHalfHeight;

        directcameraenter = destpos - followingTarget.transform.position;
        direccameraentermovelength = directcameraenter.magnitude;
        
        directcameraenter.Normalize();

        cameraentermovepos = Vector3.zero;

        clearmonsterpos = vMonsterPos;
        clearmonsterpos.y = fMonsterHalfHeight;

        lastmonsterrotateright = false;

        cameraenterrotatespeed = 4.0f;

        distancetocameraentermonster = 8f;
        cameraentermovespeed = 15.0f;
        distancetocameraenterobject = fFocusLength;
        if (fFocusLength == 0)
            distancetocameraenterobject = 6f;

        float distancedivide = 0.2f;
        float focusrotationspeed = 1 / distancedivide;
        float rotationendwaittime = 4.0f / focusrotationspeed;

        remaintimeToCameraenterrotation = rotationendwaittime;

        bool isnearright = IsNearRightVector(vMonsterPos, vMonsterR, vMonsterL);

        Vector3 changedirection = Vector3.zero;

        Vector3 angles = Vector3.zero;

        float clearfocusrotationy = 30f;

        // Looks back along the nearer side vector, tilted by setting its y to 0.3 before
        // normalizing, then subtracts 30 degrees of yaw.
        if (isnearright)
        {
            vMonsterR.y = 0.3f;
            vMonsterR.Normalize();
            changedirection = -vMonsterR;
            changedirection.Normalize();

            cameraenterfocusrotation.SetLookRotation(changedirection, new Vector3(0f, 1f, 0f));
            angles = cameraenterfocusrotation.eulerAngles;
            angles.y += -clearfocusrotationy;
            cameraenterfocusrotation.eulerAngles = angles;
        }
        else
        {
            vMonsterL.y = 0.3f;
            vMonsterL.Normalize();
            changedirection = -vMonsterL;
            changedirection.Normalize();

            cameraenterfocusrotation.SetLookRotation(changedirection, new Vector3(0f, 1f, 0f));
            angles = cameraenterfocusrotation.eulerAngles;
            angles.y += -clearfocusrotationy;
            cameraenterfocusrotation.eulerAngles = angles;
        }

        Mode = EodCamera.eMode.StageClearEnterFoucus;

        EodInputManager.Get.EnableMoveInput = false;
        EodInputManager.Get.InitInpuStop();
    }

    /// <summary>
    /// Flattens player and monster onto the ground plane and compares the yaw of the rotation from
    /// the monster-to-player direction to each side vector. Yaws over 180 have 180 subtracted, so
    /// 270 counts as 90 and 190 as 10. The smaller value wins, and ties go to the right.
    /// </summary>
    private bool IsNearRightVector(Vector3 monsterpos, Vector3 vMonsterR, Vector3 vMonsterL)
    {
        //Check Left Right Monster Caemra Angle

        Vector3 playerpos = EodSceneManager.Get.CurrentScene.GetMyEntity().transform.position;

        playerpos.y = 0;
        monsterpos.y = 0;

        Vector3 compare = playerpos - monsterpos;

        compare.Normalize();

        Quaternion rotationr = Quaternion.FromToRotation(compare, vMonsterR);
        Quaternion rotationl = Quaternion.FromToRotation(compare, vMonsterL);

        float fRotationR = rotationr.eulerAngles.y;
        float fRotationL = rotationl.eulerAngles.y;

        if (fRotationR > 180)
            fRotationR -= 180;
        if (fRotationL > 180)
            fRotationL -= 180;

        bool isnearright = false;

        if (fRotationR <= fRotationL)
        {
            isnearright = true;
        }


        return isnearright;
    }

    /// <summary>
    /// Countdown value at which the UI appears: 4 minus the requested delay. A delay of 0.4 gives
    /// 3.6, which is 0.4 s into the 4 s enter focus. A negative delay gives 0 and a delay above 4
    /// gives a negative value; in either case the UI never shows, because the countdown switches
    /// legs on reaching 0.
    /// </summary>
    private float GetLastUITime()
    {
        float lastuitime = 4f - lastmonsteruitime;

        if (lastmonsteruitime < 0f)
            lastuitime = 0f;

        return lastuitime;
    }
    
    /// <summary>
    /// Uses Camera.main's viewport: inside means x and y within 0 to 1 and z not negative, that is,
    /// in front of the camera.
    /// </summary>
    public bool IsInFrustum(Vector3 vObjPosition, EFrustumCheck FrustumCheckEnum = EFrustumCheck.All)
    {
        Vector3 screenPos = Camera.main.WorldToViewportPoint(vObjPosition);
        bool bInside = true;

        if (screenPos.x < 0)
        {
            bInside = false;
        }
        if (screenPos.x > 1)
        {
            bInside = false;
        }

        if (screenPos.y < 0)
        {
            bInside = false;
        }
        if (screenPos.y > 1)
        {
            bInside = false;
        }
        if (screenPos.z < 0)
        {
            bInside = false;
        }

        return bInside;
    }
}
