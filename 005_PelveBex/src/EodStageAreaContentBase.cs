/*
 * Finds named child roots under this stage area and gathers the spawn, trigger, camera and
 * waypoint components below them, then answers spawn-position lookups, builds path and waypoint
 * data, and runs coroutines that create monsters and players through the triggers. FindBaseNodes
 * has to run before FindPlayerSpawns and FindStageAreaTriggers, because those two use the roots it
 * sets without null checks. The triggers list is shared by most members; its order fixes the index
 * each trigger gets and which one LastTrigger returns. FindCameraConfig writes straight into the
 * shared camera singleton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.GameDatascript;

public class EodStageAreaContentBase : MonoBehaviour
{
    /// <summary>
    /// Names of direct children looked up by FindChild; a child renamed in the scene is silently
    /// not found.
    /// </summary>
    public static class GameObjectName
    {
        public const string Player = "Players";
        public const string Npc = "Npcs";
        public const string Trigger = "Triggers";
        public const string CameraTrigger = "CameraTriggers";
        public const string CameraConfig = "CameraConfig";
        public const string Path = "Path";
        public const string WayPoint = "WayPoints";
    }

    private Transform				playerSpawnRoot;
    private Transform				npcSpawnRoot;
    private Transform				triggerRoot;
    private Transform				cameraTriggerRoot;

    /// <summary>
    /// Both lists stay null until FindPlayerSpawns runs, so the count and lookup methods throw if
    /// called earlier.
    /// </summary>
    private List<EodPlayerGenInfo>	playerSpawnningInfos;
    private List<EodNpcGenInfo>		npcSpawnninginfos;

    /// <summary>
    /// Filled in hierarchy order by FindStageAreaTriggers; that order gives each trigger its number
    /// in CreateMonstersOnTriggers and sets LastTrigger.
    /// </summary>
    public List<EodTrigger>					triggers;
    public List<EodTriggerTranscendent>     triggerTranscendent;
    /// <summary>
    /// Created only when transcendent triggers exist and null otherwise, a case
    /// GetNearBossCreatePosition handles.
    /// </summary>
    public List<EodBossCreatePosition>      lstBossCreatePosition;
    public List<EodCameraTriggerConfig>		camerTriggers;
    public EodTrigger						playtrigger;

    private EodPath					areaPath;						// 컨텐츠에서 만들어준 길
    private List<EodWayPoint>		wayPoints;						// 컨텐츠에서 만들어준 힌트 위치들

    // 2015-09-09 (수) 유니티 올린뒤 몬스터 랜점 생성 부분 공통으로 처리함.
    private int RandomMonsterLevelPartFirst = 1;
    /// <summary>
    /// Both stay 1 unless the elite dungeon mode redraws them in MakeRandomMonsterLevelPartValue.
    /// </summary>
    private int RandomMonsterLevelPartSecond = 1;


    public int GetMaxSpwanPositionCount()
    {
        return playerSpawnningInfos.Count;
    }

    /// <summary>
    /// Integer Random.Range excludes its max: with 4 infos this returns 0 to 3, and with none it
    /// returns 0.
    /// </summary>
    public int GetPlayerGenInfoRandomCount()
    {
        int min = 0;
        int max = playerSpawnningInfos.Count;
        return Random.Range(min, max);
    }

    /// <summary>
    /// Matches the info's own index field, not its list position, and returns null when none
    /// matches.
    /// </summary>
    public EodPlayerGenInfo GetPlayerGenInfo(int index)
    {
        return playerSpawnningInfos.Find((pos) =>
        {
            return pos.index == index;
        });
    }

    public EodPlayerGenInfo GetPlayerTeamGenInfo(int nIndex, EodEntity.eForce force)
    {
        return playerSpawnningInfos.Find((pos) =>
        {
            return pos.index == nIndex && pos.m_eTeamForce == force;
        });
    }

    public int GetMaxNpcSpwanPositionCount()
    {
        return npcSpawnninginfos.Count;
    }

    public int GetNpcGenInfoRandomCount()
    {
        int min = 0;
        int max = npcSpawnninginfos.Count;
        return Random.Range(min, max);
    }

    public EodNpcGenInfo GetNpcGenInfo(int index)
    {
        return npcSpawnninginfos.Find((pos) =>
        {
            return pos.index == index;
        });
    }

    /// <summary>
    /// The drawn number (0 to Count-1) is matched against the index field, so the result is null
    /// whenever no info carries that number, e.g. infos indexed 1 to 4 and a draw of 0.
    /// </summary>
    public EodPlayerGenInfo GetRandomPlayerGenInfo()
    {
        int min = 0;
        int max = playerSpawnningInfos.Count;
        int index = Random.Range(min, max);
        return GetPlayerGenInfo(index);
    }

    public Vector3 GetPlayerSpawnPosition(int index)
    {
        EodPlayerGenInfo generatorStageStartEntityInfo = playerSpawnningInfos.Find((spawnPositionInfo) =>
        {
            return (spawnPositionInfo.index == index);
        });

        if (generatorStageStartEntityInfo != null)
        {
            return generatorStageStartEntityInfo.transform.position;
        }

        return Vector3.zero;
    }

    /// <summary>
    /// onUnitSphere lies on the sphere's surface, so the offset is always exactly radius long and
    /// can point up or down; an unknown index gives Vector3.zero with no offset.
    /// </summary>
    public Vector3 GetRandomPlayerSpawnningPosition(int index, float radius)
    {
        EodPlayerGenInfo generatorStageStartEntityInfo = playerSpawnningInfos.Find((pos) =>
        {
            return (pos.index == index);
        });


        if (generatorStageStartEntityInfo == null)
        {
            return Vector3.zero;
        }

        Vector3 position = generatorStageStartEntityInfo.transform.position;
        return (position + (Random.onUnitSphere * radius));
    }

    /// <summary>
    /// Uses the designer-made path when it exists and has a list; otherwise builds one point per
    /// trigger.
    /// </summary>
    public List<PathData> GeneratePathDatas()
    {
        List<PathData> pathDatas = null;

        if ((areaPath == null) || (areaPath.PathList == null))
        {
            pathDatas = MakePathDatasByCollider();
        }
        else
        {
            pathDatas = areaPath.PathList;
        }

        return pathDatas;
    }

    /// <summary>
    /// Null when no WayPoints child was found; Dictionary.Add throws if two waypoints share a type.
    /// </summary>
    public Dictionary<EodWayPoint.eType, WayPointData> GenerateWaypointTable()
    {
        if (wayPoints == null)
        {
            return null;
        }

        Dictionary<EodWayPoint.eType, WayPointData> table = new Dictionary<EodWayPoint.eType, WayPointData>();

        wayPoints.ForEach(wayPoint =>
        {
            WayPointData data = new WayPointData();
            data.type = wayPoint.wayPointType;
            data.position = wayPoint.Position;
            data.radius = wayPoint.radius;
            table.Add(wayPoint.wayPointType, data);
        });

        return table;
    }

    /// <summary>
    /// Outside the elite dungeon the fields keep their earlier values, 1 at first.
    /// </summary>
    private void MakeRandomMonsterLevelPartValue()
    {
        if (EodSceneManager.Get.m_eInGameMode != eInGameMode.InGame_Elite_Dungeon)
        {
            return;
        }

        GetRandomMonsterLevelPartValue(out RandomMonsterLevelPartFirst, out RandomMonsterLevelPartSecond);
    }

    /// <summary>
    /// Picks two different values in 1..Max. With Max 3 and a first value of 2, the second is
    /// redrawn until it is 1 or 3. With Max 1 they can never differ, so the 1000-try cap ends the
    /// loop with both equal to 1.
    /// </summary>
    private void GetRandomMonsterLevelPartValue(out int nRandomFirst, out int nRandomSecond)
    {
        nRandomFirst = 1;
        nRandomSecond = 1;

        int MaxRandomMonsterLevelPart = EodGameDatascriptManager.Get.MonsterTable.MaxRandomMonsterLevelPart;
        nRandomFirst = Random.Range(1, (MaxRandomMonsterLevelPart + 1));

        int nLoopCount = 0;
        bool bOuter = true;
        while (bOuter)
        {
            if (nLoopCount >= 1000)
            {
                break;
            }

            nRandomSecond = Random.Range(1, (MaxRandomMonsterLevelPart + 1));
            if (nRandomFirst != nRandomSecond)
            {
                bOuter = false;
            }

            ++nLoopCount;
        }
    }

    /// <summary>
    /// Each trigger's CreateMonsters coroutine is started without waiting, so all triggers spawn at
    /// the same time with their list position and the same level pair; this coroutine ends after
    /// one frame, before the spawns finish.
    /// </summary>
    public IEnumerator CreateMonstersOnTriggers()
    {
        MakeRandomMonsterLevelPartValue();

        int nTriggerCount = 0;

        foreach (EodTrigger trigger in triggers)
        {
            StartCoroutine(trigger.CreateMonsters(nTriggerCount, RandomMonsterLevelPartFirst, RandomMonsterLevelPartSecond));
            ++nTriggerCount;
        }

        yield return null;
    }

    /// <summary>
    /// Unlike monster creation, this waits for each trigger's CreatePlayers to finish before
    /// starting the next one.
    /// </summary>
    public IEnumerator CreatePlayersOnTriggers()
    {
        foreach (EodTrigger trigger in triggers)
        {
            yield return StartCoroutine(trigger.CreatePlayers());
        }

        yield return null;
    }

    /// <summary>
    /// Skips the first spawn info and numbers the rest from 0: with four infos, the second, third
    /// and fourth get 0, 1 and 2.
    /// </summary>
    public IEnumerator CreateGuardianRaidPlayer()
    {
        int nCnt = 0;
        foreach (EodPlayerGenInfo pInfo in playerSpawnningInfos)
        {
            if(nCnt == 0)
            {
                ++nCnt;
                continue;
            }

            pInfo.CreateGuardianRaidPlayer(nCnt-1);
            ++nCnt;

        }
        yield return null;
    }

    /// <summary>
    /// Also true when the list is empty.
    /// </summary>
    public virtual bool IsCompletedAllTriggers
    {
        get
        {
            foreach (EodTrigger trigger in triggers)
            {
                if (trigger.IsTriggerCompleted == false)
                {
                    return false;
                }
            }

            return true;
        }
    }

    public void AllMonsterGenGroupReset()
    {
        foreach (EodTrigger trigger in triggers)
        {
            trigger.ResetMonsterGenGroup();
        }
    }

    public EodTrigger LastTrigger => triggers.Count > 0 ? triggers[triggers.Count - 1] : null;

    public virtual EodTrigger PlayTrigger { get => playtrigger; set => playtrigger = value; }

    public virtual void Awake()
    {

    }

    /// <summary>
    /// Started by method name, so renaming ActiveCollider breaks this call without a compile error.
    /// </summary>
    public void ActiveTriggerCollider()
    {
        StartCoroutine("ActiveCollider");
    }

    public IEnumerator ActiveCollider()
    {
        // LoadingUI에서 종료해줄 때 까지 여유를 둠.
        eInGameMode mode = EodSceneManager.Get.m_eInGameMode;

        // In the weekly dungeon the colliders are turned on at once, without the two-second wait.
        if (mode != eInGameMode.InGame_Weekly_Dungeon)
        {
            yield return new WaitForSeconds(2f);
        }

        triggers.ForEach(trigger => { trigger.ActiveCollider(); });

        yield return null;
    }

    #region private func

    /// <summary>
    /// Each trigger's OnActivate gets the point's OnArrived handler; every further call adds one
    /// more handler to each trigger.
    /// </summary>
    private List<PathData> MakePathDatasByCollider()
    {
        List<PathData> pathDatas = new List<PathData>();

        triggers.ForEach(trigger =>
        {
            PathData data = new PathData();
            data.position = trigger.ColliderPosition;
            pathDatas.Add(data);
            trigger.OnActivate += data.OnArrived;
        });

        return pathDatas;
    }

    #endregion

    #region Find

    /// <summary>
    /// Stops at the first missing root: without Players the other roots stay unset, and without
    /// Triggers the camera trigger root stays unset.
    /// </summary>
    public void FindBaseNodes()
    {
        playerSpawnRoot = transform.FindChild(GameObjectName.Player);

        if (playerSpawnRoot == null)
        {
            return;
        }

		npcSpawnRoot = transform.FindChild(GameObjectName.Npc);

        triggerRoot = transform.FindChild(GameObjectName.Trigger);

        if (triggerRoot == null)
        {
            return;
        }

		cameraTriggerRoot = transform.FindChild(GameObjectName.CameraTrigger);

        if(cameraTriggerRoot == null)
        {
            return;
        }
    }

    /// <summary>
    /// The Players root is required here; inactive children are included, and the Npcs root is
    /// optional.
    /// </summary>
    public void FindPlayerSpawns()
    {
        playerSpawnningInfos = new List<EodPlayerGenInfo>();
        playerSpawnRoot.GetComponentsInChildren(true, playerSpawnningInfos);

        npcSpawnninginfos = new List<EodNpcGenInfo>();
        if (npcSpawnRoot != null)
        {
            npcSpawnRoot.GetComponentsInChildren(true, npcSpawnninginfos);
        }
    }

    /// <summary>
    /// Unlike the player search, these calls leave out inactive triggers. Boss spawn positions are
    /// gathered only when at least one transcendent trigger exists.
    /// </summary>
    public void FindStageAreaTriggers()
    {
        triggers = new List<EodTrigger>();
        triggerRoot.GetComponentsInChildren(triggers);

        triggerTranscendent = new List<EodTriggerTranscendent>();
        triggerRoot.GetComponentsInChildren(triggerTranscendent);

        if (triggerTranscendent != null && 0 < triggerTranscendent.Count)
        {
            lstBossCreatePosition = new List<EodBossCreatePosition>();
            triggerRoot.GetComponentsInChildren(lstBossCreatePosition);
        }

        // Only the guardian raid sets the play trigger, to the first trigger; the other modes keep
        // whatever playtrigger already holds.
        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case eInGameMode.Ranking_Raid_Modle:
            case eInGameMode.InGame_Normal_Dungeon:
            case eInGameMode.InGame_Hero_Dungeon:
            case eInGameMode.Trancendence:
                break;
            case eInGameMode.GuardianRaid:
                {
                    if (triggers != null && triggers.Count > 0)
                    {
                        playtrigger = triggers[0];
                    }
                }
                break;
            case eInGameMode.InGame_Elite_Dungeon:
                break;
            case eInGameMode.InGame_Occupation_Dungeon:
            case eInGameMode.Rift:
                break;
            case eInGameMode.InGame_Weekly_Dungeon:
                break;
        }
    }

    public void FindCameraTriggerConfigs()
    {
        // Left as an empty list when there is no CameraTriggers child.
        camerTriggers = new List<EodCameraTriggerConfig>();

        if (cameraTriggerRoot != null)
        {
            cameraTriggerRoot.GetComponentsInChildren(camerTriggers);
        }
    }

    // 컨텐츠에서 만들어 넣어준 가이드 네비 용 길
    public void FindStageAreaPaths()
    {
        // areaPath stays null without a Path child or EodPath component, and GeneratePathDatas
        // then falls back to the trigger colliders.
        Transform tmpTransform = transform.FindChild(GameObjectName.Path);
        if (tmpTransform != null)
        {
            areaPath = tmpTransform.GetComponent<EodPath>();
        }
    }

    /// <summary>
    /// Three cases: no child uses the battle default; an enabled custom config becomes both current
    /// and original; anything else uses the settings' cameraConfig. In the last two cases the lobby
    /// blends to the original over 0.5 seconds, and elsewhere the camera blends to the battle
    /// default.
    /// </summary>
    public void FindCameraConfig()
    {
        Transform cameraConfig = transform.FindChild(GameObjectName.CameraConfig);

        if (cameraConfig == null)
        {
            // 설정이 없으면 전투용 기본 셋팅을 사용합니다.
            EodCamera.Get.Configuration = EodGameSettings.Get.GetCameraConfig(false);
            EodCamera.Get.OriginalCameraConfig = EodGameSettings.Get.GetCameraConfig(false);

            return;
        }

        EodStageAreaCameraConfig stageAreaCameraConfig = cameraConfig.GetComponent<EodStageAreaCameraConfig>();

        if ((stageAreaCameraConfig != null) && (stageAreaCameraConfig.cameraConfig != null) && (stageAreaCameraConfig.useCustomCameraView))
        {
            EodCamera.Get.Configuration = stageAreaCameraConfig.cameraConfig;
            EodCamera.Get.OriginalCameraConfig = stageAreaCameraConfig.cameraConfig;

            if (EodStateManager.Get.GetNowState() == eStatePosition.Lobby)
            {
                EodCamera.Get.SetChangeCameraConfig(EodCamera.Get.OriginalCameraConfig, 0.5f, false);
            }
            else
            {
                EodCamera.Get.SetChangeCameraConfig(EodGameSettings.Get.GetCameraConfig(false), 0.5f, false);
            }
        }
		else
        {
            EodCamera.Get.Configuration = EodGameSettings.Get.cameraConfig;
            EodCamera.Get.OriginalCameraConfig = EodGameSettings.Get.cameraConfig;

            if (EodStateManager.Get.GetNowState() == eStatePosition.Lobby)
            {
                EodCamera.Get.SetChangeCameraConfig(EodCamera.Get.OriginalCameraConfig, 0.5f, false);
            }
            else
            {
                EodCamera.Get.SetChangeCameraConfig(EodGameSettings.Get.GetCameraConfig(false), 0.5f, false);
            }
        }
    }

    // 컨텐츠에서 만들어 넣어준 힌트 위치용 웨이 포인트들
    public void FindWayPoints()
    {
        // Without a WayPoints child the list stays null, and GenerateWaypointTable then returns
        // null.
        Transform tmpTransform = transform.FindChild(GameObjectName.WayPoint);
        if (tmpTransform != null)
        {
            wayPoints = new List<EodWayPoint>();
            tmpTransform.GetComponentsInChildren(wayPoints);
        }
    }

    // 2016.3.3/ 12상 체크쿼터 몬스터를 로드하기 위해 몬스터 정보를 내보내줌.
    public MonsterGenData BossMonsterGenData
    {
        // Uses only the first transcendent trigger's boss data.
        get
        {
            if( null != triggerTranscendent && 0 < triggerTranscendent.Count )
            {
                return triggerTranscendent[0].BossGenData;
            }
            return null;
        }
    }

    /// <summary>
    /// Returns the boss position nearest the player, or the player's own position when no positions
    /// were collected. Because the test is &lt;=, a tie goes to the later entry, and positions
    /// farther than 1000000 are never chosen.
    /// </summary>
    public Vector3 GetNearBossCreatePosition(EodEntity entityPlayer)
    {
        Vector3 returnBossPosition = Vector3.zero;

        returnBossPosition = entityPlayer.Position;

        if(null == lstBossCreatePosition || 0 >= lstBossCreatePosition.Count)
        {
            return returnBossPosition;
        }

        float fMaxDist = 1000000.0f;
        foreach(EodBossCreatePosition bossPos in lstBossCreatePosition)
        {
            float fCurDist = Vector3.Distance(bossPos.BossPosition, entityPlayer.Position);
            if(fCurDist <= fMaxDist)
            {
                fMaxDist = fCurDist;
                returnBossPosition = bossPos.BossPosition;
            }
        }

        return returnBossPosition;
    }

	#endregion
}
