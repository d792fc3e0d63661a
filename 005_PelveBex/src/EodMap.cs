/*
 * Holds one loaded map. It keeps layer masks and static raycast helpers that snap points onto
 * terrain, onto Wall trigger colliders and into team zones. It also loads a stage trigger prefab
 * whose EodStageAreaContentBase then answers spawn, trigger and boss queries. LoadStageAreaContent
 * must run, and its coroutine must finish a frame later, before the load coroutines, the spawn
 * placement methods and the PlayTrigger setter run, because they dereference stageAreaContent
 * directly. Registered EodTriggerChecker objects carry trigger state that can be exported as
 * UsedTriggerStateNetData and applied back by index. The map also tracks spawned extra objects for
 * bulk destruction, and keeps one NavMeshPath that IsReachableDestination fills and GetPath reads.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;



public class EodMap : MonoBehaviour
{
    /// <summary>
    /// Names of the child objects the map looks up or creates under its own transform; LightsRoot
    /// matches the literal that ActiveMapLight searches for.
    /// </summary>
    public static class GameObjectName
    {
        public const string ContentRoot = "Content";
        public const string EtcRoot = "Etc";

        public const string LightsRoot = "Lights";
    }

    #region Fields
    /// <summary>
    /// 지형 레이어 Lauer.
    /// </summary>
    private static int terrainLayer;
    /// <summary>
    /// Collider 레이어.
    /// </summary>
    private static int triggerCollider;
    /// <summary>
    /// Parent of the map's lights; when unassigned, ActiveMapLight looks it up as the child named
    /// Lights.
    /// </summary>
    public Transform mapLight;

    /// <summary>
    /// These zone masks, like terrainLayer and triggerCollider, are static and set in Awake as 1
    /// shifted by the named layer's index, so the static raycast helpers work only after some
    /// EodMap has woken; before that each mask is 0 and every cast misses.
    /// </summary>
    private static int m_nBlueZone;
    private static int m_nRedZone;
    private static int m_nPvPZone;

    private Map mapData;
    private MapTrigger triggerData;

    private Transform contentRoot;
    private Transform etcRoot;
    /// <summary>
    /// 스테이지 구간에 대한 Content.
    /// 맵 정보에 따라 스테이지 구간당 하나의
    /// Content가 로딩된다.
    /// </summary>
    private EodStageAreaContentBase stageAreaContent;

    private Transform cachedTransform;
    #endregion

    #region Unity_Method


    [Header("Hdr Option")]
    public float _BloomIntensity;
    public float _BloomThreshold;
    #endregion

    #region Unity_Medthod
    /// <summary>
    /// 맵이 사용하는 레이어에
    /// 대한 처리.
    /// </summary>
    private void Awake()
    {
        //거리체크 때문에 지형레이어만 일단 체크해둠
        terrainLayer = 1 << LayerMask.NameToLayer("Terrain");
        //PvP 콜라이더 체크를 위해 사용
        triggerCollider = 1 << LayerMask.NameToLayer("Wall");
        //지역구분용 콜라이더 체크용
        m_nPvPZone = 1 << LayerMask.NameToLayer("PvPZone");
        m_nBlueZone = 1 << LayerMask.NameToLayer("BlueZone");
        m_nRedZone = 1 << LayerMask.NameToLayer("RedZone");

        cachedTransform = this.transform;

        // Created once and reused by every IsReachableDestination call, so GetPath always reflects
        // the most recent calculation.
        path = new NavMeshPath();
    }

    /// <summary>
    /// 캐시데이터를 해제 시킨다.
    /// </summary>
    private void OnDestroy()
    {
        // Only the checker list is emptied here; objects in lstEtcObj stay until
        // RemoveEctObjectAll is called.
        lstTriggerChecker.Clear();
    }

    /// <summary>
    /// Trigger Checker 저장 (맵 이동 시 사용하기 때문에 목록 저장)
    /// </summary>
    public void SetTriggerChecker( EodTriggerChecker pTriggerChecker )
    {
        // Null checkers are ignored, but duplicates are not filtered, so the same checker can be
        // registered twice.
        if (pTriggerChecker == null)
        {
            return;
        }
        lstTriggerChecker.Add(pTriggerChecker);
    }


    /// <summary>
    /// Applies the removal to the first trigger in the loaded content whose index matches; an
    /// unknown index does nothing, and the stage content must already be loaded.
    /// </summary>
    public void RemoveTriggerMonsterGenGroupIndex( int nTriggerIndex , int nRemoveGroupIndex )
    {
        // 여기서 호스트의 몬스터 지연 생성 부분을 상쇄시켜주면 됨.
        foreach(EodTrigger pTrigger in stageAreaContent.triggers)
        {
            if(pTrigger.m_nTriggerIndex == nTriggerIndex)
            {
                pTrigger.RemoveMonsterGenGroupIndex(nRemoveGroupIndex);
                break;
            }
        }
    }

    /// <summary>
    /// Casts down onto the Wall layer at vPos; if the hit collider's EodTriggerChecker reports its
    /// first entry, the matching registered checker runs its teleport collision handling. A checker
    /// that was never passed to SetTriggerChecker is not acted on.
    /// </summary>
    public void CheckPlayerTeleport( Vector3 vPos )
    {
        Vector3 pos = vPos;

        Transform hitTR = null;

        if (TryGetTriggerColliderPosition(pos , ref hitTR))
        {
            EodTriggerChecker hit = hitTR.GetComponent<EodTriggerChecker>();
            if (!hit.IsFirstIn())
            {
                return;
            }
            foreach (EodTriggerChecker pChecker in lstTriggerChecker)
            {
                if (pChecker == hit)
                {
                    pChecker.TeleportCrashCollider();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Matches on the owner trigger's index and returns the first match in registration order, or
    /// null when none matches.
    /// </summary>
    private EodTriggerChecker GetTriggerChecker( int nIndex )
    {
        foreach (EodTriggerChecker pChecker in lstTriggerChecker)
        {
            if (pChecker.OwnerTrigger.m_nTriggerIndex == nIndex)
            {
                return pChecker;
            }
        }
        return null;
    }

    /// <summary>
    /// Unlike GetTriggerChecker, this matches on the checker's own m_nTriggerIndex rather than its
    /// owner trigger's, and stops at the first match.
    /// </summary>
    public void NetTriggerEnter( int nKey )
    {
        if (lstTriggerChecker.Count <= 0)
        {
            return;
        }
        foreach (EodTriggerChecker pChecker in lstTriggerChecker)
        {
            if (pChecker.m_nTriggerIndex == nKey)
            {
                pChecker.NetTriggerEnter();
                break;
            }
        }
    }

    /// <summary>
    /// 사용된 트리거 상태 목록 얻기.
    /// </summary>
    public UsedTriggerStateNetData GetUsedTriggerState()
    {
        // Builds one CTriggerState per registered checker, in registration order, holding the
        // owner trigger's index, used state and remaining monster gen group indexes;
        // ReSetUsedTriggerState reads this same shape back.
        UsedTriggerStateNetData pUsedTriggerState = new UsedTriggerStateNetData();
        pUsedTriggerState.m_lstTriggerState = new List<CTriggerState>();
        foreach (EodTriggerChecker pChecker in lstTriggerChecker)
        {
            CTriggerState pState = new CTriggerState();
            pState.m_lstRemainMonsterGenGroupIndex = new List<int>();
            pState.m_nTriggerIndex = pChecker.OwnerTrigger.m_nTriggerIndex;
            pState.m_nTriggerState = pChecker.OwnerTrigger.UsedState;
            pState.m_lstRemainMonsterGenGroupIndex = pChecker.OwnerTrigger.RemainMosterGenGroupIndex();
            pUsedTriggerState.m_lstTriggerState.Add(pState);
        }
        return pUsedTriggerState;
    }

    /// <summary>
    /// 전달받은 트리거 상태로 다시 설정.
    /// </summary>
    public void ReSetUsedTriggerState( UsedTriggerStateNetData pUsedTriggerStateData )
    {
        // States whose trigger index has no registered checker are skipped; each match gets its
        // used state and its remaining monster gen group list restored.
        foreach (CTriggerState pState in pUsedTriggerStateData.m_lstTriggerState)
        {
            EodTriggerChecker pChecker = GetTriggerChecker(pState.m_nTriggerIndex);
            if (pChecker == null)
            {
                continue;
            }
            pChecker.NetActivateUsedState(pState.m_nTriggerState);
            pChecker.OwnerTrigger.NetReSetMonsterGenGroupIndex(pState.m_lstRemainMonsterGenGroupIndex);
        }
    }

    public void NetTriggerStateChange( int nKey, int nState )
    {
    }
    #endregion
    
    #region 랜덤으로 위치얻기

    /// <summary>
    /// Shared raycast result for the static helpers and GetTezmZone; every cast overwrites it, so
    /// it only holds the latest hit.
    /// </summary>
    private static RaycastHit hitInfo = new RaycastHit();

    public void SetShowMap( bool bShow ) {
        gameObject.SetActive(bShow);
    }

    /// <summary>
    /// Reactivates the map only if it was hidden, turning scene fog on at the same time; an already
    /// active map leaves fog as it is.
    /// </summary>
    public void ResetShowMap() {
        if(!gameObject.activeSelf) {
            gameObject.SetActive(true);
            RenderSettings.fog = true;
        }
    }

    public Transform EtcRoot() {
        return etcRoot;
    }

    /// <summary>
    /// Looks up the Lights child on first use; if none exists the call does nothing, otherwise the
    /// lights are toggled and the main light's shadows reapplied.
    /// </summary>
    public void ActiveMapLight( bool bCheck ) {
        if(mapLight == null) {
            mapLight = transform.FindChild("Lights");
            if(mapLight == null) {
                return;
            }
        }
        mapLight.gameObject.SetActive(bCheck);
        SetShadowOnOff();
    }

    /// <summary>
    /// Needs mapLight assigned. The main light is the child Light named main, searched only while
    /// the lights are active; the setting then maps On to hard shadows and Off to none, and any
    /// other setting or a missing main light leaves shadows unchanged.
    /// </summary>
    public void SetShadowOnOff() {
        Light mainLight = null;
        if( mapLight.gameObject.activeSelf ) {
            Light[] lightnig = mapLight.GetComponentsInChildren<Light>();
            for( int i = 0; i < lightnig.Length; ++i ) {
                if( lightnig[i].name == "main" ) {
                    mainLight = lightnig[i];
                    break;
                }
            }
        }
    
        EOptionShadowOnOff eShadow = EodGameSettings.Get.GetShadowOnOff();
        switch( eShadow ) {
            case EOptionShadowOnOff.On: {
                    if( mainLight != null ) {
                        mainLight.shadows = LightShadows.Hard;
                    }
                }
            break;
            case EOptionShadowOnOff.Off: {
                        if( mainLight != null ) {
                            mainLight.shadows = LightShadows.None;
                        }
                    }
            break;
        }
    }

    /// <summary>
    /// Returns a horizontal vector: Vector3.right turned by a random angle about the up axis and
    /// scaled by a random length in [min, max]; for example angle 0 and length 2 give (2, 0, 0).
    /// </summary>
    public static Vector3 GetRandomOffset( float min, float max )
    {
        // 거리.
        float offset = UnityEngine.Random.Range(min, max);
        // 방향.
        float angle = UnityEngine.Random.Range(0.0f, 360.0f);
        return Quaternion.AngleAxis(angle, Vector3.up) * Vector3.right * offset;
    }

    /// <summary>
    /// 범위에 따른 지형좌표 구하기.
    /// </summary>
    /// <param name="center"></param>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    public static Vector3 GetLandPositionByRange(Vector3 center, float min, float max )
    {
        // Tries up to five random points around center and returns the first that lands on
        // terrain; after the fifth miss it falls back to the terrain point under center, or center
        // itself when that also misses.
        int nLoopCharkCount = 0;
        while ( true )
        {
            nLoopCharkCount++;
            // 중심을 기준으로 min ~ max 사이의 좌표를 구한다.
            Vector3 offset = GetRandomOffset(min, max);
            Vector3 tempPosition = center + offset;
            
            if (TryGetLandPosition(ref tempPosition))
            {
                return tempPosition;
            }

            if(nLoopCharkCount >= 5)
            {
                break;
            }
        }
        return GetLandPosition(center);
    }

    /// <summary>
    /// On a hit this returns the shared hitInfo.point, which TryGetLandPosition has also written
    /// into position; on a miss the input comes back unchanged.
    /// </summary>
    public static Vector3 GetLandPosition(Vector3 position)
    {
        if (TryGetLandPosition(ref position))
        {
            return hitInfo.point;
        }
        return position;
    }

    public static  bool TryGetLandPosition( ref Vector3 position )
    {
        // Casts straight down from 1000 units above the point with unlimited length, testing only
        // the terrain mask, so terrain up to that height above the point is found.
        Vector3 start = position;
        start.y += 1000.0f;
        if(Physics.Raycast(start, Vector3.down, out hitInfo, Mathf.Infinity, terrainLayer))
        {
            position = hitInfo.point;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same downward cast as TryGetLandPosition but against the Wall mask, reporting the transform
    /// that was hit; hitTR keeps its incoming value on a miss.
    /// </summary>
    public static bool TryGetTriggerColliderPosition( Vector3 position, ref Transform hitTR )
    {
        Vector3 start = position;
        start.y += 1000.0f;
        if (Physics.Raycast(start, Vector3.down, out hitInfo, Mathf.Infinity, triggerCollider))
        {
            hitTR = hitInfo.transform;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 레이 캐스트 테스트 해서 어떤 팀 이냐를 구한다.
    /// </summary>
    /// <param name="position"></param>
    /// <returns></returns>
    public E_TeamZone GetTezmZone(Vector3 position)
    {
        // Zones are tested in the order PvP, blue, red, so a point over overlapping zones reports
        // the first that hits; no hit leaves eNoneZone.
        E_TeamZone etvTemp = E_TeamZone.eNoneZone;

        Vector3 start = position;
        start.y += 1000.0f;
        if (Physics.Raycast(start, Vector3.down, out hitInfo, Mathf.Infinity, m_nPvPZone))
        {
            etvTemp = E_TeamZone.ePvPZone;
        }
        else if (Physics.Raycast(start, Vector3.down, out hitInfo, Mathf.Infinity, m_nBlueZone))
        {
            etvTemp = E_TeamZone.eBlueZone;
        }
        else if (Physics.Raycast(start, Vector3.down, out hitInfo, Mathf.Infinity, m_nRedZone))
        {
            etvTemp = E_TeamZone.eRedZone;
        }

        return etvTemp;
    }
    #endregion

    #region Load_method
    
    /// <summary>
    /// Each loader runs the stage content's creation coroutine and resumes only when it finishes;
    /// stageAreaContent must already be loaded.
    /// </summary>
    public IEnumerator LoadMonsters()
    {
        yield return StartCoroutine(stageAreaContent.CreateMonstersOnTriggers());
    }

    public IEnumerator LoadPlayers()
    {
        yield return StartCoroutine(stageAreaContent.CreatePlayersOnTriggers());
    }

    public IEnumerator LoadGuardianRaidPlayers()
    {
        yield return StartCoroutine(stageAreaContent.CreateGuardianRaidPlayer());
    }

    /// <summary>
    /// StageAreaContent, EtcRoot를 로딩한다.
    /// </summary>
    public void LoadStageAreaContent()
    {
        // The roots must exist before CreateContent, since the loaded trigger prefab is parented
        // under contentRoot; the content itself only arrives after the coroutine's first frame.
        GenerateContentRoot();
        GenerateEtcRoot();

        CreateContent();
    }
    #endregion

    #region get method
    /// <summary>
    /// 엔티티에 대한 초기 포지션 처리.
    /// </summary>
    /// <param name="entity"></param>
    public void SetPosition(EodEntity entity , int spawnIndex )
    {
        // A missing spawn entry leaves the entity untouched. The randomised spawn point is dropped
        // onto terrain, and rotation copies the spawn transform's local Euler angles instead of
        // facing a path destination.
        EodPlayerGenInfo spawnningInfo = stageAreaContent.GetPlayerGenInfo(spawnIndex);
        if (spawnningInfo == null)
        {
            return;
        }

        // 일정 범위 내 지형좌표를 구해서 매핑한다.
        Vector3 position = spawnningInfo.RandomSpawnningPosition;
        position = GetLandPosition(position);

        entity.Position = position;
        entity.RotateToEulerAngles(spawnningInfo.transform.localRotation.eulerAngles);
    }

    public void SetTeamPosition( EodEntity entity, int spawnIndex )
    {
        // Spawn info is chosen by index and the entity's force, so each team uses its own spawn
        // set; rotation then follows SetEntityRotation.
        EodPlayerGenInfo spawnningInfo = stageAreaContent.GetPlayerTeamGenInfo(spawnIndex, entity.ForceType);
        if (spawnningInfo == null)
        {
            return;
        }

        // 일정 범위 내 지형좌표를 구해서 매핑한다.
        Vector3 position = spawnningInfo.RandomSpawnningPosition;
        position = GetLandPosition(position);

        entity.Position = position;

        SetEntityRotation(entity, spawnningInfo);
    }

    public void SetLobbyPosition(EodEntity entity)
    {
        int nSpawnIndex = 0;
        // The index is whatever GetPlayerGenInfoRandomCount returns rather than one given by the
        // caller; the rest matches SetTeamPosition's steps.
        nSpawnIndex = stageAreaContent.GetPlayerGenInfoRandomCount();

        EodPlayerGenInfo spawnningInfo = stageAreaContent.GetPlayerGenInfo(nSpawnIndex);
        if (spawnningInfo == null )
        {
            return;
        }

        // 일정 범위 내 지형좌표를 구해서 매핑한다.
        Vector3 position = spawnningInfo.RandomSpawnningPosition;
        position = GetLandPosition(position);

        entity.Position = position;
        SetEntityRotation(entity, spawnningInfo);
    }

    
    public void SetLobbyNpcPosition(EodEntity entity)
    {
        int nSpawnIndex = 0;
        // Same steps as SetLobbyPosition, using the NPC spawn list and the NPC rotation helper.
        nSpawnIndex = stageAreaContent.GetNpcGenInfoRandomCount();

        EodNpcGenInfo spawnningInfo = stageAreaContent.GetNpcGenInfo(nSpawnIndex);
        if (spawnningInfo == null)
        {
            return;
        }

        // 일정 범위 내 지형좌표를 구해서 매핑한다.
        Vector3 position = spawnningInfo.RandomSpawnningPosition;
        position = GetLandPosition(position);

        entity.Position = position;
        SetNpcEntityRotation(entity, spawnningInfo);
    }

    public int GetMaxSpwanPosition() {
        return stageAreaContent.GetMaxSpwanPositionCount();
        
    }

    /// <summary>
    /// 목적지가 있으면 목적지를 바라보고, 없으면 스폰 위치의 회전값을 따른다.
    /// </summary>
    private void SetEntityRotation( EodEntity entity, EodPlayerGenInfo spawnningInfo )
    {
        if (EodPathManager.Get.HasDestination)
        {
            entity.RotateToPosition(EodPathManager.Get.Destination);
        }
        else
        {
            entity.Rotation = spawnningInfo.transform.rotation;
        }
    }

    /// <summary>
    /// Same rule as SetEntityRotation, taking an EodNpcGenInfo instead.
    /// </summary>
    private void SetNpcEntityRotation( EodEntity entity, EodNpcGenInfo spawnningInfo )
    {
        if (EodPathManager.Get.HasDestination)
        {
            entity.RotateToPosition(EodPathManager.Get.Destination);
        }
        else
        {
            entity.Rotation = spawnningInfo.transform.rotation;
        }
    }
    #endregion

    #region Property
    public Map MapData
    {
        set
        {
            mapData = value;
        }
    }

    /// <summary>
    /// triggerData must be set before LoadStageAreaContent, because InitTriggerData picks the
    /// trigger file from its file name list.
    /// </summary>
    public MapTrigger TriggerData
    {
        set
        {
            triggerData = value;
        }
    }

    /// <summary>
    /// 맵 내 모든 트리거가 발동된 상황인지 확인
    /// </summary>
    public bool IsMapCompleted
    {
        get
        {
            // False until the stage content is loaded.
            if (stageAreaContent == null)
            {
                return false;
            }
            return stageAreaContent.IsCompletedAllTriggers;
        }
    }

    public void AllMonsterGenGroupReset()
    {
        if (stageAreaContent != null)
        {
            stageAreaContent.AllMonsterGenGroupReset();
        }
    }

    /// <summary>
    /// 현재 플레이트리거 얻기.
    /// </summary>
    public EodTrigger PlayTrigger
    {
        get
        {
            if (stageAreaContent == null)
            {
                return null;
            }
            return stageAreaContent.PlayTrigger;
        }

        set
        {
            // Unlike the getter, the setter assumes the stage content is loaded.
            stageAreaContent.PlayTrigger = value;
        }
    }

    public bool IsNotAliveNextMonster
    {
        get
        {
            // True when there is no content or no play trigger; otherwise the play trigger
            // decides.
            if (stageAreaContent == null)
            {
                return true;
            }
            if( stageAreaContent == null || stageAreaContent.PlayTrigger == null )
            {
                return true;
            }
            return stageAreaContent.PlayTrigger.IsNotAliveNextMonster();
        }
    }

    

    public bool IsLastTrigger
    {
        get
        {
            if( stageAreaContent == null || stageAreaContent.PlayTrigger == null )
            {
                return false;
            }

            bool bLastTrigger = false;
            // Reference comparison: true only when the current play trigger is the same object as
            // the content's last trigger.
            if ( stageAreaContent.PlayTrigger == stageAreaContent.LastTrigger)
            {
                bLastTrigger = true;
            }

            return bLastTrigger;
        }
    }

    #endregion

    public MonsterGenData BossMonsterGenData
    {
        get
        {
            if (stageAreaContent == null)
            {
                return null;
            }

            return stageAreaContent.BossMonsterGenData;
        }
    }

    public Vector3 GetNearBossCreatePosition(EodEntity entityPlayer)
    {
        // Vector3.zero is also the result when no content is loaded.
        Vector3 vCreatePosition = Vector3.zero;
        if (stageAreaContent == null)
        {
            return vCreatePosition;
        }

        vCreatePosition = stageAreaContent.GetNearBossCreatePosition(entityPlayer);

        return vCreatePosition;
    }

    #region private_method
    /// <summary>
    ///  맵 컨텐츠 루트를 생성한다.
    /// </summary>
    private void GenerateContentRoot()
    {
        // Reuses an existing Content child if there is one; otherwise creates it with an identity
        // local transform, so objects placed under it keep the map's coordinates.
        contentRoot = transform.FindChild(GameObjectName.ContentRoot);
        if (contentRoot == null)
        {
            GameObject content = new GameObject(GameObjectName.ContentRoot);
            content.transform.parent = transform;
            content.transform.localPosition = Vector3.zero;
            content.transform.localScale = Vector3.one;
            content.transform.localRotation = Quaternion.identity;

            contentRoot = content.transform;
        }
    }

    /// <summary>
    ///  맵 내 몬스터에 의한 끊임없는 객체 생성 방강 처리를 위함.
    /// </summary>
    private void GenerateEtcRoot()
    {
        // Same pattern for the Etc root, which EtcRoot exposes.
        etcRoot = transform.FindChild(GameObjectName.EtcRoot);
        if (etcRoot == null)
        {
            GameObject etc = new GameObject(GameObjectName.EtcRoot);
            etc.transform.parent = transform;
            etc.transform.localPosition = Vector3.zero;
            etc.transform.localScale = Vector3.one;
            etc.transform.localRotation = Quaternion.identity;

            etcRoot = etc.transform;
        }
    }

    /// <summary>
    /// 맵 구성에 따른 컨텐츠 생성.
    /// </summary>
    private void CreateContent()
    {
        StartCoroutine(InitTriggerData());
    }

    /// <summary>
    /// 트리거 리스트를 로딩한다.
    /// </summary>
    private IEnumerator InitTriggerData()
    {
        // 맵 컨텐츠를 프리팹으로 로딩한다.
        yield return null;

        // 트리거 데이터 중 맵 타입에 해당하는 리소스명 찾기.
        string strTriggerName = string.Empty;

        // The random index is drawn up front; the loop below takes one name and breaks, so its
        // body runs at most once.
        int nRandom = UnityEngine.Random.Range(0, triggerData.fileName.Count);

		foreach( string data in triggerData.fileName ) {
         // In this multiplayer mode the file index comes from the party manager instead of the
         // random draw.
         if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence) // 방장 지정 멀티 던전
         {
           strTriggerName = triggerData.fileName[EodPartyClientManager.Get.TranscnednceTriggerIndex];
         }
         else
         {
           strTriggerName = triggerData.fileName[nRandom];
         }
         break;
        }

        // 불러오기~
        string contentPath = "GameData/Trigger/" + strTriggerName;
        // The loaded object is parented under contentRoot and its EodStageAreaContentBase becomes
        // stageAreaContent; the path manager then receives the content's path list and waypoint
        // table.
        GameObject contentObject = EodResourceManager.Get.LoadGameData(contentPath);
        contentObject.transform.parent = contentRoot;

        stageAreaContent = contentObject.GetComponent<EodStageAreaContentBase>();
        EodPathManager.Get.PathList = stageAreaContent.GeneratePathDatas();
        EodPathManager.Get.WaypointTable = stageAreaContent.GenerateWaypointTable();

        yield return null;
    }

    public void ActiveTriggerCollider()
    {
        // Does nothing before the stage content is loaded.
        if (stageAreaContent != null)
        {
            stageAreaContent.ActiveTriggerCollider();
        }
    }
    #endregion

    /// <summary>
    /// Objects created at run time on the map, kept so RemoveEctObjectAll can destroy them
    /// together.
    /// </summary>
    List<GameObject> lstEtcObj = new List<GameObject>();
    /// <summary>
    /// 맵에서 동적으로 생성된 객체 관리.
    /// 몬스터 죽음 시 발생하는 Object등와 같은 객체 관리.
    /// </summary>
    /// <param name="pEtcObj"></param>

    List<EodTriggerChecker> lstTriggerChecker = new List<EodTriggerChecker>();
    
    /// <summary>
    /// Re-creates the list if it was nulled; objects are appended without a duplicate check.
    /// </summary>
    public void AddEctObject(GameObject pEtcObj)
    {
        // 초기화 될 경우를 대비.
        if (lstEtcObj == null)
        {
            lstEtcObj = new List<GameObject>();
        }
        lstEtcObj.Add(pEtcObj);
    }


    /// <summary>
    /// Removes only the first reference-equal entry and breaks at once, since continuing to
    /// enumerate a List after removing from it throws.
    /// </summary>
    public void RemoveEtc( GameObject pObj )
    {
        if (lstEtcObj.Count <= 0)
        {
            return;
        }
        foreach( GameObject pEtcObj in lstEtcObj )
        {
            if (pObj == pEtcObj)
            {
                lstEtcObj.Remove(pEtcObj);
                break;
            }
        }
    }

    /// <summary>
    /// Etc 객체 제거.
    /// </summary>
    public void RemoveEctObjectAll()
    {
        if (lstEtcObj.Count <= 0)
        {
            return;
        }

        // Each tracked object is destroyed before the list is cleared, and Unity carries out
        // Destroy at the end of the frame.
        foreach (GameObject pEtcObj in lstEtcObj)
        {
            GameObject.Destroy(pEtcObj);
        }
        lstEtcObj.Clear();
    }
    
    // 길찾기에 사용합니다.

    private NavMeshPath path;
    /// <summary>
    /// Calculates a path over all NavMesh areas (mask -1) into the shared path field and returns
    /// CalculatePath's result; call it before GetPath.
    /// </summary>
    public bool IsReachableDestination( Vector3 vNowPos , Vector3 vTargetPosition )
    {
        if(NavMesh.CalculatePath(vNowPos, vTargetPosition, -1, path))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Copies the corners of the path last calculated by IsReachableDestination into a new list, in
    /// path order.
    /// </summary>
    public List<Vector3> GetPath()
    {
        List<Vector3> listReturn = new List<Vector3>();

        foreach ( var Corner in path.corners)
        {
            listReturn.Add(Corner);
        }

        return listReturn;
    }
}
