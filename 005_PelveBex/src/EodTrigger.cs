/*
 * Runs one scripted encounter zone. Awake gathers spawn points, player gen points and obstacles
 * from its child objects according to the current in-game mode. Activate then shows the obstacles
 * and starts that mode's spawning coroutine: monster modes release numbered gen groups one at a
 * time, rift stages spawn twenty generated monsters per wave at transcendence spawn points, and
 * the PvP and guild modes spawn players. Each frame, Update advances pending ActiveEntityEvent
 * entries and runs a two-phase completion check. A mode-specific poll watches entity counts and
 * hands over to an end phase, which waits on the same shared delay timer. The end phase marks the
 * trigger complete or prepares the next rift wave, then activates forceTargetTrigger so triggers
 * can chain.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using Random = UnityEngine.Random;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using Action = System.Action;
using GameDatascript = PelveBex.EvilOfDarkness.GameDatascript;

public class EodTrigger : MonoBehaviour
{
    private int m_nUsedState = 0;
    public static class E_TriggerState { public const int e_Playing = 2; } // UsedState values: 0 off, 1 used, 2 playing
    public int m_nTriggerIndex = 0;
    public EodTrigger forceTargetTrigger;
    /// <summary>
    /// Shared by every EodTrigger instance. MakeMonsterInfo post-increments it, so the first
    /// monster built gets InstanceID 1 and the counter moves to 2, and numbering continues across
    /// all triggers.
    /// </summary>
    public static ulong monsterTempID = 1;

    public bool CheckRiftStageWave {
        get { return checkRiftStageWave;}
        set { 
            checkRiftStageWave = value;
        }
    }

    /// <summary>
    /// Update_Check_RiftCompletion sets this true after advancing a wave. It then returns early
    /// every frame until the flag is set back to false through this setter; only after that does
    /// the rift end phase begin.
    /// </summary>
    public bool CheckRiftStageWaveNetwork {
        get { return checkRiftStageWaveNetwork; }
        set { 
            checkRiftStageWaveNetwork = value;
        }
    }

    public int UsedState
    {
        get { return m_nUsedState;}
        set { m_nUsedState = value; }
    }

    /// <summary>
    /// Invoked by Activate after the obstacles are shown and before any spawning coroutine starts;
    /// may be null.
    /// </summary>
    public Action OnActivate;

    private List<EodPlayerGenInfo> playerSpawnningInfos;
    public List<EodMonsterGenInfo> monsterSpawnningInfos;
    public List<EodTranscendenceMonsterGenInfo> transcendenceMonsterSpawnningInfos;
    private List<EodObstacle> obstacles;
    private Transform colliderNode = null;

    /// <summary>
    /// Gen group indices not yet released, kept in ascending order by FindMonsterSpawnningDatas.
    /// GroupMonsterActive consumes the front entry, and an empty list means every group has been
    /// released.
    /// </summary>
    public List<int> lstMonsterGenGroupIndex = new List<int>();
    private bool isCompleted = false;

    /// <summary>
    /// Rift spawn counters. createdMonsters ends CreateRiftMonsters at 20, transcendenceMakeCount
    /// is the next spawn-point index, and normalMonsterMakeCount counts NON_ELITE spawns, wrapping
    /// at 9. InitCreateCount zeroes all three.
    /// </summary>
    private int createdMonsters = 0;
    private int transcendenceMakeCount = 0;
    private int normalMonsterMakeCount = 0;

    /// <summary>
    /// Maps a gen group index to every EodMonsterGenInfo whose parent carries that index; rebuilt
    /// by FindMonsterSpawnningDatas.
    /// </summary>
    private Dictionary<int, List<EodMonsterGenInfo>> dicMonsterSpawnInfo = null;

    /// <summary>
    /// True while CreateRiftMonsters is still spawning. The rift completion check will not end a
    /// wave while it is set, even if no Red entity happens to be alive between spawns.
    /// </summary>
    private bool m_bMonsterCreating = false;

    /// <summary>
    /// Because the tick starts at 10 against a 15-second period, the first guardian-raid batch
    /// appears after 5 seconds of eligible frames, and later batches every 15 seconds.
    /// </summary>
    private float m_fGuardianRaidCreateMonstersTick = 10.0f;
    private float m_fGuardianRaidCheckTime = 15.0f;

    /// <summary>
    /// Generated spawn list. CreateRiftInfo fills it with one elite entry and nine NON_ELITE
    /// entries; CreateElitInfo fills it with three copies of one elite.
    /// </summary>
    private List<MonsterGenData>	genRiftDatas	= new List<MonsterGenData>();

    /// <summary>
    /// Set by CreateMonsters when a gen info requests a camera focus. GroupMonsterActive reads it,
    /// hands the focus entity and lastmonsteruitime to EodCamera, and then resets it.
    /// </summary>
    public bool			    useCameraEnterfocususe = false;
    private float lastmonsteruitime = 0.4f;
    private EodEntity cameraenterfocusmonsterentity = null;


    public List<ActiveEntityEvent> GetActiveEntityEvent()
    {
        return lstActiveEntityEvent;
    }

    /// <summary>
    /// Runs these steps in order: mark the trigger used, register it with the scene, show the
    /// obstacles, fire OnActivate, then start the spawning coroutine for the current mode. A mode
    /// not listed in the switch starts nothing, so no completion polling begins for it.
    /// </summary>
    public void Activate()
    {
        UsedState = 1;
        EodSceneManager.Get.CurrentScene.SetPlayTrigger(this);
        ActivateObstacles();

		if (OnActivate != null)
			OnActivate();

		switch (EodSceneManager.Get.m_eInGameMode)
		{
		case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.STAGE:
		case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.RAID:
		case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.BattleArea:
        case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.Achievement:
            StartCoroutine(ActivateMonsters());
			break;
        case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GuardianRaid:
            // Clears any earlier result so the guardian-raid completion check starts from scratch.
            // Rift mode gets the same reset inside CreateRiftMonsters.
            movenextline = false;
            StartCoroutine(ActivateMonsters());
            break;
        case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.RIFT_STAGE:
            // Builds the first ten spawn entries before the coroutine starts, because
            // CreateRiftMonsters reads genRiftDatas[0] on its first pass.
            CreateRiftInfo();
            StartCoroutine(ActivateRiftMonsters());
            break;
		case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.PVP_STAGE:
        case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GUILD_STAGE_4VS4:
            StartCoroutine(ActivatePlayers());
			break;
        case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GUILD_BOSS_STAGE:
			StartCoroutine(ActivatePlayers());
			break;
		}
    }

    /// <summary>
    /// Re-enables the EodTriggerChecker on the Collider child; does nothing when the trigger has no
    /// such child.
    /// </summary>
    public void ActiveCollider()
    {
        if (colliderNode != null)
        {
            colliderNode.GetComponent<EodTriggerChecker>().Activate(true);
        }
    }

    /// <summary>
    /// Spawns the monsters of every gen info in monsterSpawnningInfos, passing each one its
    /// position in the list. It also remembers the first spawned entity whose gen info requests a
    /// camera focus, so GroupMonsterActive can focus on it.
    /// </summary>
    public IEnumerator CreateMonsters(int nTriggerCount, int RandomMonsterLevelPartFirst, int RandomMonsterLevelPartSecond)
    {
        useCameraEnterfocususe = false;

		int nCountGenInfo = 0;
        foreach (var pData in monsterSpawnningInfos)
        {
            EodEntity firstmonsterentity = pData.CreateMonsters(this, nTriggerCount, nCountGenInfo, RandomMonsterLevelPartFirst, RandomMonsterLevelPartSecond);
            // BattleArea never gets a camera focus. Only the first qualifying gen info that
            // returns a non-null entity counts; later ones leave the focus target and
            // lastmonsteruitime unchanged.
            if (EodSceneManager.Get.m_eInGameMode != PelveBex.EvilOfDarkness.TableEnum.eInGameMode.BattleArea && useCameraEnterfocususe == false && pData.triggerentercamerafocususe == true && firstmonsterentity != null)
            {
                useCameraEnterfocususe = true;
                cameraenterfocusmonsterentity = firstmonsterentity;
                lastmonsteruitime = pData.LastMonsterUiTime;
            }

			nCountGenInfo++;
        }

        // The single yield comes after all the spawning, so every monster is created in the frame
        // the coroutine starts.
        yield return null;
    }

    /// <summary>
    /// Each player gen point creates its players with the method that matches the mode; in any
    /// other mode the loop creates nothing. It needs playerSpawnningInfos, which Awake fills only
    /// in the three player modes.
    /// </summary>
    public IEnumerator CreatePlayers()
    {
        foreach (var pData in playerSpawnningInfos)
        {
            switch (EodSceneManager.Get.m_eInGameMode)
            {
                case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.PVP_STAGE:
                    {
                        pData.CreatePlayers(pData.index);
                    }
                    break;
                case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GUILD_STAGE_4VS4:
                    {
                        pData.Create4Vs4Players(pData.index);
                    }
                    break;
                case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GUILD_BOSS_STAGE:
                    {
                        pData.CreatePVPStagePlayer(pData.index,pData.teamUseCount);
                    }
                    break;
            }
        }

        yield return null;
    }

    /// <summary>
    /// Zeroes the rift counters. CreateRiftMonsters calls it at the start of each wave so the
    /// spawn-point rotation and the 20-monster cap start over.
    /// </summary>
    public void InitCreateCount()
    {
        createdMonsters = 0;
        transcendenceMakeCount = 0;
        normalMonsterMakeCount = 0;
    }

    /// <summary>
    /// Spawns one rift monster every 0.5 seconds until 20 have been created. count indexes
    /// genRiftDatas: passes 0 to 9 use the ten entries from CreateRiftInfo, where entry 0 is the
    /// elite and entries 1 to 9 are NON_ELITE. When count reaches 10 the list is rebuilt with new
    /// random picks. A wave is therefore two elites and eighteen normal monsters when both grade
    /// lists are non-empty.
    /// </summary>
    public IEnumerator CreateRiftMonsters()
    {
        movenextline = false;
        bool bCheck = true;
        m_bMonsterCreating = true;

        int count = 0;

        InitCreateCount();

        EodSceneManager.Get.CurrentScene.eStageClearState = eStageClearState.eNone;

        while (bCheck)
        {
            // After ten spawns the list is regenerated and indexing starts again at 0. After the
            // twentieth spawn this also runs once more before the loop exits.
            if (count == 10)
            {
                CreateRiftInfo();
                count = 0;
            }

            // GetNextTranscendenceGetInfo increments createdMonsters, so this check sees 20 on the
            // pass after the twentieth spawn.
            if (createdMonsters >= 20)
            {
                bCheck = false;
                break;
            }

            // Chooses the spawn point and counts the monster in createdMonsters before the monster
            // is built.
            var transcendenceInfo = GetNextTranscendenceGetInfo();

            MonsterGenData data = genRiftDatas[count];

            // normalMonsterMakeCount wraps to 0 on reaching 9, so it stays within 0 to 8.
            // GetNextTranscendenceGetInfo reads it on the next pass.
            if (data.MonsterGrade == PelveBex.EvilOfDarkness.TableEnum.eMonsterGrade.NON_ELITE)
            {
                normalMonsterMakeCount++;
                if (normalMonsterMakeCount >= 9)
                    normalMonsterMakeCount = 0;
            }

            // The entity is built from the spawn-table code when one applies, while
            // common_monster_data below is looked up by data.gtc.
            var monsterCode = GetMonsterCode(data);

            CharacterInfo characterInfo = MakeMonsterInfo(monsterCode);

            // The stage's base monster level plus the number of rift waves added so far;
            // data.GetLevel turns it into this monster's level.
            int nMonsterLevel = PelveBex.EvilOfDarkness.Client.Stage.Singleton.GetMonsterLevel() + EodSceneManager.Get.CurrentScene.GetAddWave();

            characterInfo.Level = data.GetLevel(nMonsterLevel);
            PelveBex.EvilOfDarkness.GameDatascript.Monster common_monster_data = EodGameDatascriptManager.Get.MonsterTable.GetData(data.gtc);
            EodEntity monsterEntity = EntityBuilder.CreateMonster(null, characterInfo, common_monster_data, EodEntity.eForce.Red);
            monsterEntity.eGrade = common_monster_data.monsterGradeType;

            monsterEntity.name = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(common_monster_data.nameTextKey);
            monsterEntity.RotateToTarget(EodSceneManager.Get.CurrentScene.GetMyEntity());
            // Placed at a random land point within the chosen spawn point's radius.
            monsterEntity.Position = GetRandomLandPosition(transcendenceInfo.CashedTr, transcendenceInfo.radius);

            monsterEntity.ActivateEntityState(EodEntity.eState.Spawn);

            // Runs on the twentieth spawn. It clears m_bMonsterCreating so the completion check
            // can end the wave, and at an added-wave count of 4 it tells the scene that every wave
            // is done.
            if (createdMonsters >= 20)
            {
                m_bMonsterCreating = false;
                if (EodSceneManager.Get.CurrentScene.GetAddWave() == 4)
                    EodSceneManager.Get.CurrentScene.SetAllWaveCompleted();
            }

            ++count;
            // At 0.5 seconds per spawn, a wave of 20 monsters takes about 10 seconds.
            yield return new WaitForSeconds(0.5f);
        }

        genRiftDatas.Clear();
        yield return null;
    }

    /// <summary>
    /// Returns the next transcendence spawn point in rotation and counts one created monster. After
    /// a full pass the index restarts at 1 while normalMonsterMakeCount is below 9, otherwise at 0.
    /// With three points the order is 0, 1, 2, 1, 2, 1, 2 and so on.
    /// </summary>
    private EodTranscendenceMonsterGenInfo GetNextTranscendenceGetInfo()
    {
        var spawnInfoCount = transcendenceMonsterSpawnningInfos.Count;

        // With no spawn points it returns null without counting a monster.
        if (spawnInfoCount <= 0)
            return null;

        if (transcendenceMakeCount >= spawnInfoCount)
        {
            if (normalMonsterMakeCount < 9)
            {
                transcendenceMakeCount = 1;
            }
            else
            {
                transcendenceMakeCount = 0;
            }

        }

        var item = transcendenceMonsterSpawnningInfos[transcendenceMakeCount];
        transcendenceMakeCount++;

        ++createdMonsters;

        return item;
    }

    public bool IsTriggerCompleted
    {
        get { return isCompleted; }
        set { isCompleted = value; }
    }

    /// <summary>
    /// Reads colliderNode, so the trigger needs a Collider child found in Awake.
    /// </summary>
    public Vector3 ColliderPosition
    {
        get { return colliderNode.position; }
    }

    /// <summary>
    /// Runs before Activate and gathers everything the current in-game mode needs from the child
    /// hierarchy, so the mode must already be set when the trigger object awakes. GuardianRaid
    /// gathers both gen-group data and transcendence spawn points, because it uses group spawning
    /// plus timed random elites.
    /// </summary>
    void Awake()
    {
        lstActiveEntityEvent.Clear();
        isCompleted = false;

        FindCollider();


        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.STAGE:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.RAID:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.BattleArea:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.Achievement:
                FindMonsterSpawnningDatas();
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GuardianRaid:
                {
                    FindMonsterSpawnningDatas();
                    FindRiftMonsterSpawnningDatas();
                }
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.RIFT_STAGE:
                FindRiftMonsterSpawnningDatas();
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GUILD_BOSS_STAGE:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.PVP_STAGE:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GUILD_STAGE_4VS4:
                FindGuildPlayersSpawnningDatas();
                break;
		}

		FindObstacles();
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Pending ActiveEntityEvent entries. Each is updated every frame and dropped once its Actived
    /// flag is true, and every monster completion check waits until this list is empty.
    /// </summary>
    List<ActiveEntityEvent> lstActiveEntityEvent = new List<ActiveEntityEvent>();
    /// <summary>
    /// Empties both the pending gen groups and the pending entity events. After this,
    /// Update_Check_CommonCompletion goes straight to its finished branch once no Red entity is
    /// alive.
    /// </summary>
    public void ResetMonsterGenGroup()
    {
        lstMonsterGenGroupIndex.Clear();
        lstActiveEntityEvent.Clear();
    }

    /// <summary>
    /// Only the gen group list is examined; living entities are not counted.
    /// </summary>
    public bool IsNotAliveNextMonster()
    {
        bool bNeedNext = false;
        if (lstMonsterGenGroupIndex.Count == 0) //모두 소환된상태
        {
            bNeedNext = true;
        }
        return bNeedNext;
    }

    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    public List<int> RemainMosterGenGroupIndex()
    {
        return lstMonsterGenGroupIndex;
    }

    // 네트워크에서 다음 몬스터 소환 함수때 지역변수 동기화를 위해 호출함
    public void NetReSetMonsterGenGroupIndex(List<int> lstData)
    {
        // Stores the caller's list itself, so later changes made through either reference are seen
        // by both.
        lstMonsterGenGroupIndex = lstData;
    }

    #region rift
    /// <summary>
    /// Latched by the guardian-raid, rift and guild checks once their end condition holds. It is
    /// reset by Activate in guardian raid, by CreateRiftMonsters, and inside the guild checks.
    /// </summary>
    private bool movenextline = false;
    /// <summary>
    /// A single countdown shared by the polling phase and the end phase. InitDelay arms it, and
    /// IsDelayTime advances it by Time.deltaTime and disarms it when it runs out.
    /// </summary>
    private bool usedelaytime = false;
    private float delaytick = 0.0f;
    private float delaytimecheck = 0.0f;

    void InitDelay(float checktime)
    {
        usedelaytime = true;
        delaytick = 0.0f;
        delaytimecheck = checktime;
    }

    /// <summary>
    /// Returns true while the countdown is running. It adds the frame time before comparing, so a
    /// delay of 0 expires on the first call, and a 0.5-second delay at 60 frames per second expires
    /// on about the 30th call. Once disarmed it returns false without accumulating time.
    /// </summary>
    bool IsDelayTime()
    {
        if (usedelaytime == false)
            return false;

        delaytick += Time.deltaTime;

        if(delaytick >= delaytimecheck)
        {
            usedelaytime = false;
            delaytick = 0.0f;
            return false;
        }
        return true;
    }


    /// <summary>
    /// Two-phase completion state. updatecompletestart enables the mode check in UpdateCompletion;
    /// that check clears it and sets updatecompleteend to hand over to UpdateCompletionEnd.
    /// </summary>
    private bool updatecompletestart = false;
    private bool updatecompleteend = false;

    /// <summary>
    /// Starts completion polling behind a 2-second delay, which gives spawns time to appear before
    /// alive counts are read. All of its work happens before its only yield.
    /// </summary>
    IEnumerator CheckCompletion()
    {
        updatecompletestart = true;
        InitDelay(2.0f);
        yield return null;
    }


    /// <summary>
    /// Does the same as CheckCompletion; UpdateCompletion picks the rift check by mode.
    /// </summary>
    IEnumerator CheckCompletionRift()
    {
        updatecompletestart = true;
        InitDelay(2.0f);
        yield return null;
    }

    /// <summary>
    /// Does the same as CheckCompletion for the player modes.
    /// </summary>
    IEnumerator CheckCompletionGroupGuild()
    {
        updatecompletestart = true;
        InitDelay(2.0f);
        yield return null;
    }
    #endregion
    /// <summary>
    /// The order matters. Entity events are updated and removed first, so the completion checks see
    /// current counts, and the end phase can run in the same frame a check hands over to it.
    /// </summary>
    void Update()
    {
        UpdateMonsterActive();

        UpdateCompletion();

        UpdateCompletionEnd();
    }

    private void UpdateMonsterActive()
    {
        if (lstActiveEntityEvent == null)
            return;

        foreach (ActiveEntityEvent data in lstActiveEntityEvent)
        {
            data.Update(this);
        }

        // Finished events are removed in a second pass, because removing items from a List inside
        // its foreach throws InvalidOperationException.
        List<ActiveEntityEvent> removeactiveevent = GetRemoveActiveEntity();
        foreach (ActiveEntityEvent data in removeactiveevent)
        {
            lstActiveEntityEvent.Remove(data);
        }
    }

    /// <summary>
    /// Collects every event whose Actived flag is set into a new list.
    /// </summary>
    private List<ActiveEntityEvent> GetRemoveActiveEntity()
    {
        IEnumerable<ActiveEntityEvent> queryevent =
            from data in lstActiveEntityEvent
            where data.Actived == true
            select data;
        List<ActiveEntityEvent> removeentitys = queryevent.ToList<ActiveEntityEvent>();

        return removeentitys;
    }

    #region rift
    private bool checkRiftStageWave = false;
    private bool checkRiftStageWaveNetwork = false;
    #endregion
    /// <summary>
    /// Runs the check for the current mode only while the polling phase is on.
    /// </summary>
    private void UpdateCompletion()
    {
        if (updatecompletestart == false)
            return;


        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.STAGE:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.RAID:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.BattleArea:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.Achievement:
                Update_Check_CommonCompletion();
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GuardianRaid:
                {
                    Update_CreateGuardianRaidRandomMonsters();
                    Update_Check_GuardianRaidCompletion();
                }
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.RIFT_STAGE:
                Update_Check_RiftCompletion();
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.PVP_STAGE:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GUILD_BOSS_STAGE:
                Update_Check_GuildCompletion();
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GUILD_STAGE_4VS4:
                Update_Check_Guild4v4_CompletionEnd();
                break;
        }
    }

    /// <summary>
    /// Releases gen groups one after another and ends the trigger when none remain. In party play
    /// only the party master runs this check, so each group is released once and GroupMonsterActive
    /// sends the removal.
    /// </summary>
    private void Update_Check_CommonCompletion()
    {
        if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
        {
            if (EodPartyClientManager.Get.PartyMaster == false)
                return;
        }

        if (IsDelayTime())
            return;

        int aliveCount = 0;
        aliveCount = EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red);

        // While gen groups remain, the next group is spawned once all Red entities are dead and
        // none is still waiting to appear. The stage must not have failed, so no new group appears
        // after a defeat.
        if (lstMonsterGenGroupIndex.Count > 0)
        {
            if (aliveCount <= 0 && lstActiveEntityEvent.Count <= 0 && EodSceneManager.Get.CurrentScene.eStageClearState != eStageClearState.eFailed)
            {
                GroupMonsterActive();
            }
        }
        else if (aliveCount <= 0 && lstActiveEntityEvent.Count <= 0)
        {
            updatecompletestart = false;
            updatecompleteend = true;
            // A zero delay expires on the next IsDelayTime call. UpdateCompletionEnd makes that
            // call later in this same frame, so completion takes effect at once.
            InitDelay(0.0f);
        }
    }

    /// <summary>
    /// During an active guardian raid, every 15 seconds this rebuilds the elite list and tries to
    /// spawn one elite at each transcendence spawn point.
    /// </summary>
    private void Update_CreateGuardianRaidRandomMonsters()
    {
        // No extra monsters spawn before the raid starts or once it is clearing or cleared.
        if (EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eNone || EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eClearingEnd || EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eCleared)
            return;

        int nMaxAliveMonsterCount = 5;
        // 추가 몬스터 생성 

        m_fGuardianRaidCreateMonstersTick += Time.deltaTime;
        // Subtracting the period instead of zeroing keeps the overshoot, so a tick of 15.02
        // becomes 0.02.
        if (m_fGuardianRaidCreateMonstersTick >= m_fGuardianRaidCheckTime)
        {
            m_fGuardianRaidCreateMonstersTick -= m_fGuardianRaidCheckTime;

            CreateElitInfo();
            foreach (EodTranscendenceMonsterGenInfo pData in transcendenceMonsterSpawnningInfos)
            {
                // 1마리씩만 소환되도록.

                for(int i=0; i<1; ++i)
                {
                    // The cap of 5 is compared with GetEnemyCount for Blue before each spawn.
                    int aliveCount = EodEntityManager.Get.GetEnemyCount(EodEntity.eForce.Blue);
                    if (aliveCount >= nMaxAliveMonsterCount)
                        break;

                    var UserTransInfo = pData;

                    // genRiftDatas holds three identical elite entries from CreateElitInfo, so the
                    // random index picks one of three equal copies.
                    int nIndex = Random.Range(0, genRiftDatas.Count);

                    MonsterGenData data = genRiftDatas[nIndex];

                    var monsterCode = GetMonsterCode(data);

                    CharacterInfo characterInfo = MakeMonsterInfo(monsterCode);

                    // Unlike rift spawns, no wave bonus is added to this level.
                    int nMonsterLevel = PelveBex.EvilOfDarkness.Client.Stage.Singleton.GetMonsterLevel();
                    characterInfo.Level = data.GetLevel(nMonsterLevel);
                    PelveBex.EvilOfDarkness.GameDatascript.Monster common_monster_data = EodGameDatascriptManager.Get.MonsterTable.GetData(data.gtc);
                    EodEntity monsterEntity = EntityBuilder.CreateMonster(null, characterInfo, common_monster_data, EodEntity.eForce.Red);
                    monsterEntity.eGrade = common_monster_data.monsterGradeType;

                    monsterEntity.name = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(common_monster_data.nameTextKey);
                    monsterEntity.RotateToTarget(EodSceneManager.Get.CurrentScene.GetMyEntity());

                    Vector3 vMovePos = GetRandomLandPosition(UserTransInfo.CashedTr, UserTransInfo.radius);

                    monsterEntity.Position = vMovePos;
                    monsterEntity.ActivateEntityState(EodEntity.eState.Spawn);
                }
            }
        }
    }
    /// <summary>
    /// Polls every 0.5 seconds until no Red entity is alive and no entity event is pending, then
    /// enters the end phase behind a 5-second delay.
    /// </summary>
    private void Update_Check_GuardianRaidCompletion()
    {
        if (IsDelayTime())
            return;

        // IsDelayTime has just returned false and disarmed the timer, so this second call also
        // returns false without advancing anything.
        if (movenextline == false && !IsDelayTime())
        {
            // Re-arms the 0.5-second polling interval before the counts are read.
            InitDelay(0.5f);

            int aliveCount = 0;
            aliveCount = EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red);


            if (aliveCount <= 0 && lstActiveEntityEvent.Count <= 0)
            {
                movenextline = true;
            }
        }

        if (movenextline == false)
        {
            return;
        }

        updatecompletestart = false;
        updatecompleteend = true;
        InitDelay(5.0f);
    }

    /// <summary>
    /// Works like the guardian-raid check, but a wave ends only after CreateRiftMonsters has
    /// finished spawning. The check then advances the wave, notifies the network, and waits for
    /// CheckRiftStageWaveNetwork to be cleared before starting the end phase.
    /// </summary>
    private void Update_Check_RiftCompletion()
    {
        if (IsDelayTime())
            return;

        if (movenextline == false && !IsDelayTime())
        {
            InitDelay(0.5f);

            int aliveCount = 0;
            aliveCount = EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red);

            if (aliveCount <= 0 && m_bMonsterCreating == false && lstActiveEntityEvent.Count <= 0)
            {
                movenextline = true;
            }
        }

        if (movenextline == false)
        {
            return;
        }

        // Below five added waves the wave is advanced only once, guarded by the two flags, so
        // later frames do not add extra waves.
        if (EodSceneManager.Get.CurrentScene.GetAddWave() < 5)
        {
            if (CheckRiftStageWaveNetwork == false && checkRiftStageWave == false)
            {
                EodSceneManager.Get.CurrentScene.ClearShowNextWave();
                EodSceneManager.Get.CurrentScene.AddWave();
                CheckRiftStageWaveNetwork = true;
                checkRiftStageWave = true;
                EodSceneManager.Get.CurrentScene.SetNetworkClearStageRiftWaveEvent();
            }
        }

        // Returns here every frame until CheckRiftStageWaveNetwork is set to false through its
        // property.
        if (CheckRiftStageWaveNetwork)
            return;

        if (CheckRiftStageWaveNetwork == false)
        {
            checkRiftStageWave = false;
        }

        // The delay count UI starts only while more waves remain; UpdateCompletionEnd ends it.
        if (EodSceneManager.Get.CurrentScene.GetAddWave() < 5)
        {
            EodUICharMiniInfo pInfoUI = EodUIManager.Get.GenerateUIUnit("CharacterMiniInfo", null) as EodUICharMiniInfo;
            pInfoUI.StartDelayCount();
        }

        EodEntityManager.Get.RmoveOnwerTeamdOtherEntitys(EodSceneManager.Get.CurrentScene.GetMyEntity());

        updatecompletestart = false;
        updatecompleteend = true;
        InitDelay(5.0f);
    }


    /// <summary>
    /// Compares the living players of each side every 0.5 seconds. If no Red player is left, the
    /// end phase is latched. If no Blue player is left, the check sets eClearedDelay and stops all
    /// checks without an end phase, so isCompleted stays false. If both sides are empty in one
    /// poll, the Blue branch runs last and wins.
    /// </summary>
    private void Update_Check_GuildCompletion()
    {
        if (IsDelayTime())
            return;

        if (movenextline == false && !IsDelayTime())
        {
            InitDelay(0.5f);

            int leftUserEntityCount = 0;
            int rightUserEntityCount = 0;

            leftUserEntityCount = EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red, EClassKind.Player);
            rightUserEntityCount = EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Blue, EClassKind.Player);

            if (leftUserEntityCount <= 0)
            {
                movenextline = true;
                EodSceneManager.Get.CurrentScene.eStageClearState = eStageClearState.eClearedDelay;
            }

            if(rightUserEntityCount <= 0)
            {
                movenextline = false;
                updatecompletestart = false;
                updatecompleteend = false;
                EodSceneManager.Get.CurrentScene.eStageClearState = eStageClearState.eClearedDelay;
                return;
            }
        }

        if (movenextline == false)
        {
            return;
        }

        movenextline = false;
        updatecompletestart = false;
        updatecompleteend = true;
        // The end phase waits 0.5 seconds in GUILD_BOSS_STAGE and 3 seconds in PVP_STAGE.
        if (EodSceneManager.Get.m_eInGameMode == PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GUILD_BOSS_STAGE)
        {
            InitDelay(0.5f);
        }
        else
        {
            InitDelay(3.0f);
        }

    }

    /// <summary>
    /// Asks the scene every 0.5 seconds whether the stage is completed. If it is, this sets
    /// eClearedDelay and stops polling without entering the end phase, leaving isCompleted false.
    /// </summary>
    private void Update_Check_Guild4v4_CompletionEnd()
    {
        if (IsDelayTime())
            return;

        if (movenextline == false && !IsDelayTime())
        {
            InitDelay(0.5f);
            var result = EodSceneManager.Get.CurrentScene.IsStageCompleted();
            if (result)
            {
                movenextline = false;
                updatecompletestart = false;
                updatecompleteend = false;
                EodSceneManager.Get.CurrentScene.eStageClearState = eStageClearState.eClearedDelay;
                return;
            }
        }

        // Nothing in this method sets movenextline, so the end phase below runs only when the flag
        // is already true.
        if (movenextline == false)
        {
            return;
        }

        movenextline = false;
        updatecompletestart = false;
        updatecompleteend = true;
    }

    /// <summary>
    /// Runs once the end-phase delay expires. Non-rift modes mark the trigger complete, and the
    /// monster modes also hide the obstacles; rift mode prepares the next wave. Then
    /// forceTargetTrigger, if set, is activated.
    /// </summary>
    private void UpdateCompletionEnd()
    {
        if (updatecompleteend == false)
            return;

        if (IsDelayTime())
            return;

        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.STAGE:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GuardianRaid:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.RAID:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.BattleArea:
                case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.Achievement:
                isCompleted = true;
                HideObstatcles();
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.RIFT_STAGE:
                // While more waves remain and the stage is not cleared, this ends the delay UI,
                // re-arms the collider, repositions the player's entity and starts the wave count
                // display. isCompleted is never set in rift mode.
                if (EodSceneManager.Get.CurrentScene.GetAddWave() < 5)
                {
                    if (EodSceneManager.Get.CurrentScene.eStageClearState != eStageClearState.eCleared)
                    {
                        EodUICharMiniInfo pInfoUI = EodUIManager.Get.GenerateUIUnit("CharacterMiniInfo", null) as EodUICharMiniInfo;
                        pInfoUI.EndDelayCount();
                        if (colliderNode != null)
                        {
                            colliderNode.GetComponent<EodTriggerChecker>().Activate(true);
                        }
                        EodSceneManager.Get.CurrentScene.SetRepositionMyEneity();
                        EodSceneManager.Get.CurrentScene.StartShowWaveCount();
                        pInfoUI.SetStage();
                    }
                }
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.PVP_STAGE:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GUILD_BOSS_STAGE:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GUILD_STAGE_4VS4:
                isCompleted = true;
                break;
        }

        // Chains to the next trigger in every mode.
        if(forceTargetTrigger != null)
        {
            forceTargetTrigger.Activate();
        }

        updatecompleteend = false;
    }

    /// <summary>
    /// Finds the child named Collider and registers its EodTriggerChecker with the current map.
    /// Without that child, colliderNode stays null and the collider steps are skipped.
    /// </summary>
    private void FindCollider()
    {
        colliderNode = this.transform.FindChild(GameObjectName.Collider);

        if (colliderNode == null)
            return;

        if (EodSceneManager.Get.CurrentScene.GetMap() != null)
        {
            EodSceneManager.Get.CurrentScene.GetMap().SetTriggerChecker(colliderNode.GetComponent<EodTriggerChecker>());

        }
    }

    /// <summary>
    /// List.Remove drops the first matching index and does nothing if the index is absent.
    /// </summary>
    public void RemoveMonsterGenGroupIndex(int nIndex)
    {
        lstMonsterGenGroupIndex.Remove(nIndex);
    }

    /// <summary>
    /// Groups every EodMonsterGenInfo under this trigger by the number in its parent's name, and
    /// records the distinct group numbers in ascending order. Any previous lists are discarded
    /// first.
    /// </summary>
    void FindMonsterSpawnningDatas()
    {
        lstMonsterGenGroupIndex.Clear();
        if (dicMonsterSpawnInfo != null)
        {
            dicMonsterSpawnInfo.Clear();
            dicMonsterSpawnInfo = null;
        }
        if (monsterSpawnningInfos != null)
        {
            monsterSpawnningInfos.Clear();
            monsterSpawnningInfos = null;
        }

        dicMonsterSpawnInfo = new Dictionary<int, List<EodMonsterGenInfo>>();
        monsterSpawnningInfos = new List<EodMonsterGenInfo>();

        GetComponentsInChildren(monsterSpawnningInfos);

        foreach (EodMonsterGenInfo pGenInfo in monsterSpawnningInfos)
        {
            // The group number is the second underscore-separated part of the parent name: Gen_3
            // gives 3, Gen_3_b also gives 3, and a name with no underscore falls into group 1. A
            // non-numeric part makes int.Parse throw FormatException.
            string[] split = pGenInfo.transform.parent.name.Split('_');

            List<EodMonsterGenInfo> lstGenInfo = null;
            int nGenGroupIndex = 1;
            if (split.Length > 1)
                nGenGroupIndex = int.Parse(split[1]);

            // Each group number is recorded once, however many gen infos share it.
            if (IsMonsterGenIndex(nGenGroupIndex) == false)
            {
                lstMonsterGenGroupIndex.Add(nGenGroupIndex);
            }

            if (dicMonsterSpawnInfo.ContainsKey(nGenGroupIndex))
            {
                lstGenInfo = dicMonsterSpawnInfo[nGenGroupIndex];
            }
            else
            {
                lstGenInfo = new List<EodMonsterGenInfo>();
            }

            lstGenInfo.Add(pGenInfo);
            dicMonsterSpawnInfo[nGenGroupIndex] = lstGenInfo;
        }
        // Sorted ascending so GroupMonsterActive releases the lowest-numbered group first.
        lstMonsterGenGroupIndex.Sort((int a, int b) => a.CompareTo(b));
    }

    /// <summary>
    /// Collects the transcendence spawn points, resets each one and sorts them by index, which is
    /// the order GetNextTranscendenceGetInfo rotates through.
    /// </summary>
    void FindRiftMonsterSpawnningDatas()
    {
        transcendenceMonsterSpawnningInfos = new List<EodTranscendenceMonsterGenInfo>();
        transform.GetComponentsInChildren(transcendenceMonsterSpawnningInfos);
        foreach (var spawnInfo in transcendenceMonsterSpawnningInfos)
        {
            spawnInfo.Reset();
        }

        transcendenceMonsterSpawnningInfos.Sort((s1, s2) => s1.index.CompareTo(s2.index));
    }

    /// <summary>
    /// Collects the player gen points sorted by index; CreatePlayers and PlayersActive go through
    /// them in this order.
    /// </summary>
    void FindGuildPlayersSpawnningDatas()
    {
        if (playerSpawnningInfos != null)
        {
            playerSpawnningInfos.Clear();
            playerSpawnningInfos = null;
        }

        playerSpawnningInfos = new List<EodPlayerGenInfo>();

        transform.GetComponentsInChildren(playerSpawnningInfos);

        playerSpawnningInfos.Sort((s1, s2) => s1.index.CompareTo(s2.index));
    }

    bool IsMonsterGenIndex(int nCheckIndex)
    {
        foreach (int nIndex in lstMonsterGenGroupIndex)
        {
            if (nIndex == nCheckIndex)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Obstacles are collected once here; Activate shows them and the end phase hides them.
    /// </summary>
    void FindObstacles()
    {
        obstacles = new List<EodObstacle>();

        GetComponentsInChildren(obstacles);
    }

    /// <summary>
    /// Releases the first gen group at once, then starts completion polling, which releases the
    /// rest.
    /// </summary>
    IEnumerator ActivateMonsters()
    {
        GroupMonsterActive();

        StartCoroutine(CheckCompletion());
        yield return null;
    }

    IEnumerator ActivatePlayers()
    {
        PlayersActive();

        StartCoroutine(CheckCompletionGroupGuild());
        yield return null;
    }

    /// <summary>
    /// Spawning and completion polling run side by side; m_bMonsterCreating keeps the check from
    /// ending the wave early.
    /// </summary>
    IEnumerator ActivateRiftMonsters()
    {
        StartCoroutine(CreateRiftMonsters());
        StartCoroutine(CheckCompletionRift());

        yield return null;
    }

    /// <summary>
    /// Rebuilds genRiftDatas as three identical level-0 entries for one randomly chosen
    /// ELITE_MISSION monster. With no such monster the list stays empty.
    /// </summary>
    void CreateElitInfo()
    {
        if (genRiftDatas == null)
        {
            genRiftDatas = new List<MonsterGenData>();
        }

        genRiftDatas.Clear();

        List<GameDatascript.Monster> lstMonster = EodGameDatascriptManager.Get.MonsterTable.GetParticularGradeMonsters(PelveBex.EvilOfDarkness.TableEnum.eMonsterGrade.ELITE_MISSION);

        if (lstMonster.Count > 0)
        {
            // Random.Range with int arguments excludes the maximum. For 3 monsters it returns 0 to
            // 299, and dividing by 100 gives 0, 1 or 2 with equal chance.
            int nIndex = UnityEngine.Random.Range(0, lstMonster.Count * 100) / 100;
            GameDatascript.Monster monster = lstMonster[nIndex];
            for (int i = 0; i < 3; ++i)
            {
                MonsterGenData scenarioData = new MonsterGenData();
                scenarioData.MonsterGrade = monster.monsterGradeType;
                scenarioData.gtc = monster.generalTypeCode;
                scenarioData.count = 1;
                scenarioData.minLevel = 0;
                scenarioData.maxLevel = 0;
                scenarioData.minRadius = 0f;
                scenarioData.maxRadius = 1.5f;
                scenarioData.selectType = PelveBex.EvilOfDarkness.TableEnum.eLevelSelectType.EQUAL;
                scenarioData.value = 0;

                genRiftDatas.Add(scenarioData);
            }
        }

    }

    /// <summary>
    /// Rebuilds genRiftDatas as one random ELITE_MISSION entry followed by nine copies of one
    /// random NON_ELITE monster. CreateRiftMonsters relies on this order, taking the elite at index
    /// 0. A grade with no monsters adds no entries.
    /// </summary>
    void CreateRiftInfo()
    {
        if (genRiftDatas == null)
        {
            genRiftDatas = new List<MonsterGenData>();
        }

        genRiftDatas.Clear();

        List<GameDatascript.Monster> lstEliteMonsters         = EodGameDatascriptManager.Get.MonsterTable.GetParticularGradeMonsters(PelveBex.EvilOfDarkness.TableEnum.eMonsterGrade.ELITE_MISSION);
        List<GameDatascript.Monster> lstNonEliteMonsters = EodGameDatascriptManager.Get.MonsterTable.GetParticularGradeMonsters(PelveBex.EvilOfDarkness.TableEnum.eMonsterGrade.NON_ELITE);
        if (lstEliteMonsters.Count > 0)
        {
            int nIndex = UnityEngine.Random.Range(0, lstEliteMonsters.Count * 100) / 100;
            GameDatascript.Monster monster = lstEliteMonsters[nIndex];
            MonsterGenData scenarioData = new MonsterGenData();
            scenarioData.MonsterGrade = monster.monsterGradeType;
            scenarioData.gtc = monster.generalTypeCode;
            scenarioData.count = 1;
            scenarioData.minLevel = 0;
            scenarioData.maxLevel = 0;
            scenarioData.minRadius = 0f;
            scenarioData.maxRadius = 1.5f;
            scenarioData.selectType = PelveBex.EvilOfDarkness.TableEnum.eLevelSelectType.EQUAL;
            scenarioData.value = 0;

            genRiftDatas.Add(scenarioData);
        }

        if (lstNonEliteMonsters.Count > 0)
        {
            int nIndex = UnityEngine.Random.Range(0, lstNonEliteMonsters.Count * 100) / 100;
            GameDatascript.Monster monster = lstNonEliteMonsters[nIndex];
            for (int i = 0; i < 9; ++i)
            {
                MonsterGenData scenarioData = new MonsterGenData();
                scenarioData.MonsterGrade = monster.monsterGradeType;
                scenarioData.gtc = monster.generalTypeCode;
                scenarioData.count = 1;
                scenarioData.minLevel = 0;
                scenarioData.maxLevel = 0;
                scenarioData.minRadius = 0f;
                scenarioData.maxRadius = 1.5f;
                scenarioData.selectType = PelveBex.EvilOfDarkness.TableEnum.eLevelSelectType.EQUAL;
                scenarioData.value = 0;

                genRiftDatas.Add(scenarioData);
            }
        }
    }

    /// <summary>
    /// Releases the lowest-numbered remaining gen group by activating all its gen infos with their
    /// start times, then starts the camera focus if one was requested. In party play only the
    /// master does this, and it sends the released index together with m_nTriggerIndex.
    /// </summary>
    void GroupMonsterActive()
    {
        if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
        {
            if (EodPartyClientManager.Get.PartyMaster == false)
                return;
        }

        if (lstMonsterGenGroupIndex.Count > 0)
        {
            // The index is removed before activation, so the completion check cannot release the
            // same group twice.
            int genCode = lstMonsterGenGroupIndex[0];
            lstMonsterGenGroupIndex.Remove(genCode);
            if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
            {
                if (EodPartyClientManager.Get.PartyMaster)
                    EodPartyClientManager.Get.Send_TriggerRemoveMonsterGroupIndex(m_nTriggerIndex, genCode);
            }

            // A listed index with no gen infos is used up without spawning anything.
            if (dicMonsterSpawnInfo.ContainsKey(genCode))
            {
                List<EodMonsterGenInfo> lstEodMonsterGenInfo = dicMonsterSpawnInfo[genCode];
                foreach (EodMonsterGenInfo pInfo in lstEodMonsterGenInfo)
                {
                    pInfo.Activate(this, pInfo._GenStartTime, useCameraEnterfocususe);
                }
            }
        }

        if (useCameraEnterfocususe == true)
        {
            EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().IsMatrixEffecting();

            EodCamera.Get.InitInGameCameraEnterFocusInfo(cameraenterfocusmonsterentity, lastmonsteruitime);
            StartCoroutine(ProcessCameraEnterFocusStart());
        }
        // Cleared so the next group starts without a focus unless CreateMonsters requests one
        // again.
        useCameraEnterfocususe = false;
    }

    /// <summary>
    /// Enables joystick input for the 4.5-second focus, then stops input and disables the joystick
    /// again. Without a JoyStick UI unit, only the wait happens.
    /// </summary>
    IEnumerator ProcessCameraEnterFocusStart()
    {
        EodUIInputVirtualJoystick pUI = EodUIManager.Get.GetUIUnit("JoyStick") as EodUIInputVirtualJoystick;
        if (pUI != null)
        {
            pUI.SetEnableInput(true);
        }

        yield return new WaitForSeconds(4.5f);

        if (pUI != null)
        {
            EodInputManager.Get.InitInpuStop();
            pUI.SetEnableInput(false);
        }
    }

    void PlayersActive()
    {
        foreach (EodPlayerGenInfo pInfo in playerSpawnningInfos)
        {
            pInfo.Activate(this);
        }
    }

    void ActivateObstacles()
    {
        if (obstacles == null)
            return;

        obstacles.ForEach(obstacle => obstacle.gameObject.SetActive(true));
    }

    void DeactivateObstatcles()
    {
        if (obstacles == null)
            return;

        obstacles.ForEach(obstacle => obstacle.gameObject.SetActive(false));
    }

    /// <summary>
    /// Calls each obstacle's Hide rather than deactivating its GameObject; the monster-mode end
    /// phase uses this.
    /// </summary>
    private void HideObstatcles()
    {
        if (obstacles == null)
            return;

        obstacles.ForEach(obstacle => obstacle.Hide());
    }

    public static class GameObjectName
    {
        public const string Obstacles = "Obstacles";
        public const string Collider = "Collider";
    }

    #region CreateMonster
    /// <summary>
    /// Builds a new monster CharacterInfo with a fresh InstanceID, no experience or items, an
    /// INVALID class and the default skills for the type code.
    /// </summary>
    public CharacterInfo MakeMonsterInfo(int gtc)
    {
        CharacterInfo monsterInfo = new CharacterInfo();

        // Takes the counter's value before the increment and casts it to int.
        monsterInfo.InstanceID = (int)monsterTempID++;
        monsterInfo.GeneralTypeCode = gtc;
        monsterInfo.Experience = 0;
        monsterInfo.EquipItems = new List<ulong>();
        monsterInfo.ItemRack = new List<ItemInfo>();
        monsterInfo.ClassType = PelveBex.EvilOfDarkness.Define.Character.eClass.INVALID;
        PlayerDataGenerator.MakeDefaultSkills(monsterInfo, gtc, false);

        return monsterInfo;
    }

    /// <summary>
    /// Uses the monster code from MonsterSpawnTable when spawnCode is non-zero and the row exists;
    /// otherwise falls back to gtc.
    /// </summary>
    public int GetMonsterCode(MonsterGenData data)
    {
        MonsterSpawn monsterSpawn = null;
        if (data.spawnCode != 0)
        {
            monsterSpawn = EodGameDatascriptManager.Get.MonsterSpawnTable.GetData(data.spawnCode);
        }

        int monsterCode;
        if (monsterSpawn != null)
        {
            monsterCode = monsterSpawn.monsterCode;
        }
        else
        {
            monsterCode = data.gtc;
        }

        return monsterCode;
    }

    /// <summary>
    /// Tries up to 10 random points around the transform and returns the first one that EodMap
    /// accepts as land. If all ten fail, it returns EodMap's land position for the centre itself.
    /// </summary>
    public Vector3 GetRandomLandPosition(Transform cachedTransform, float radius)
    {
        int count = 0;

        while (true)
        {
            count++;
            // A point on the unit sphere, scaled by radius and flattened to y = 0, gives a
            // horizontal offset between 0 and radius long. For example, radius 2 and sphere point
            // (0.6, 0.8, 0) give (1.2, 0, 0).
            Vector3 spawnPosition = UnityEngine.Random.onUnitSphere * radius;
            spawnPosition.y = 0;
            spawnPosition = cachedTransform.position + spawnPosition;

            if (EodMap.TryGetLandPosition(ref spawnPosition) == true)
            {
                return spawnPosition;
            }

            if (count >= 10)
            {
                break;
            }
        }
        return EodMap.GetLandPosition(cachedTransform.position);
    }

    #endregion
}
