/*
 * Runs the lobby (town) scene: it loads the town map, spawns the local player, shows the lobby UI
 * and joins the chat, rank, quest and guild services through a list of loading tasks. It then
 * shows other channel users as lobby entities. Spawned users live in lst_LobbyPlayers, keyed by
 * name and capped by m_nMaxUserCount. Every known user's data stays in m_dic_AllChannelUserInfo,
 * so a hidden or unspawned user can be spawned again when a move packet for it arrives.
 * m_dicUpdateCreateUserInfo holds users still waiting to be spawned; CreateUsers drains it a few
 * at a time, and only for users near the local player. On a channel change all entities are
 * released and respawned from m_lstChannelUserInfo once SetChannelUserReceved is called; equipment
 * changes and a leftover store purchase are also handled here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Threading;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Entity;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using Newtonsoft.Json;
using eUI = PelveBex.EvilOfDarkness.Client.Define.UISetKeyName;


/// <summary>
/// Overrides the EodSceneBase hooks that other code reaches through
/// EodSceneManager.Get.CurrentScene, such as the channel user calls and the move packets.
/// </summary>
public sealed class EodSceneLobby : EodSceneBase
{
    private List<BundleSceneData> listSceneAllData = new List<BundleSceneData>();
    
	/// <summary>
	/// Set by LoadTownMap from the "Map" object of the loaded scene and destroyed by
	/// ReleaseCurrentMap; LoadMyCharacter and OnLoadingComplete use it, so they depend on
	/// LoadTownMap having succeeded first.
	/// </summary>
	private EodMap map;
	/// <summary>
	/// Created by LoadMyCharacter; IsInRangeEntity measures spawn distance from it, and GetMyEntity
	/// returns it.
	/// </summary>
	public EodEntity myEntity;

    private Town m_TownData;
	private MapTrigger m_TriggerData;
    /// <summary>
    /// Running counter handed to SetLobbyPlayerIndex and incremented after each spawn, so each
    /// lobby entity of this scene gets a new index. Removing a player does not lower it.
    /// </summary>
    public int m_nLobbyUserIndex;
    /// <summary>
    /// Spawned other players, stored under the entity's character name and looked up by nickname in
    /// the channel handlers.
    /// </summary>
    public Dictionary<string, EodEntity> lst_LobbyPlayers = new Dictionary<string, EodEntity>();

    private bool m_bDelayUserCreateFirst;
    private float m_fDelayUserCreateFirstTick;
    /// <summary>
    /// Seconds CreateUsers waits before it starts spawning pending users.
    /// </summary>
    public float m_fDelayUserCreateFirstCheckTime = 2.0f;

    private Thread m_pMainThread;

    /// <summary>
    /// Snapshot of one other user: character data, nickname, position and Euler rotation. Packets
    /// fill only the yaw (y) of the rotation.
    /// </summary>
    public sealed class CChannelUserInfo
	{
        public int userState;
		public CharacterItemData m_ChannelCharacterData;
		public string m_NickName = string.Empty;
		public Vector3 m_vPosition = Vector3.zero;
		public Vector3 m_vRotate = Vector3.zero;
	}

    /// <summary>
    /// Buffer filled by AddChannelUserInfo during a channel change; CreateLobbyChannelPlayer spawns
    /// from it and then clears it.
    /// </summary>
    public List<CChannelUserInfo> m_lstChannelUserInfo = new List<CChannelUserInfo>();
    /// <summary>
    /// Gate for CreateLobbyChannelPlayer, which waits frame by frame until this becomes true.
    /// </summary>
    private bool m_ChannelUserReceved = false;

    /// <summary>
    /// Users waiting to be spawned by CreateUsers. An entry is removed when the user is spawned,
    /// logs out, is hidden or is respawned by a move packet.
    /// </summary>
    private Dictionary<string, CChannelUserInfo> m_dicUpdateCreateUserInfo = new Dictionary<string, CChannelUserInfo>();
    /// <summary>
    /// Every user seen in the channel. An existing entry is not replaced, so the first data seen
    /// for a nickname is kept. Hidden users stay here, which lets IsReCreateUser spawn them again.
    /// </summary>
    private Dictionary<string, CChannelUserInfo> m_dic_AllChannelUserInfo = new Dictionary<string, CChannelUserInfo>();
    public bool useRandomCharacterCreation = true;

    /// <summary>
    /// Limit on EodEntityManager's character count, checked by GenerateRandomPlayer before it adds
    /// another random player.
    /// </summary>
    public int maxCharacterCount = 40;
    /// <summary>
    /// Cap on spawned lobby players. Start and RemoveSettingLobbyUserCount overwrite it with
    /// MinLobbyUser - 1, so 30 applies only before Start runs.
    /// </summary>
    private int m_nMaxUserCount = 30;
    public float randomPlayerCreationDelay = 3.0f;
    public float randomDelaySize = 2.0f;
    public int firstCreationCount = 8;

    /// <summary>
    /// Set by ChannelChangeRemoveLobbyEntitys; it makes CreateChannelChangeOtherUser start the
    /// respawn coroutine and selects the channel-change spawn, and is cleared when that coroutine
    /// ends.
    /// </summary>
    private bool m_bChannelChange = false;

    /// <summary>
    /// True when BuildTasks queued ChannelUserJoin; OnLoadingComplete then skips UserStateRoutine.
    /// </summary>
    private bool m_bChannelConnectType = false;
    public int maxDogNpcCount = 3;

    private int m_nUserMoveIndex = 0;
    /// <summary>
    /// Town NPC AIs under the map, collected by LoadTownMap; stays null until that task has run.
    /// </summary>
    private List<EodTownNpcAIComponent> m_lstTownNpcAi;

    public float m_maxLobbySceneLoadingTime = 20.0f;
    /// <summary>
    /// Seconds counted by Update while the lobby ping flag is set; it is not reset here, so past 2
    /// seconds the lobby state is sent again on every frame while the flag stays set.
    /// </summary>
    public float m_nowLobbySceneLoadingTime = 0.0f;
    public float m_fDelayCreateUserCheckTime = 0.5f;
    private float m_fDelayCreateUserTick = 0.2f;
    /// <summary>
    /// Largest number of pending users that GetTowUserInfo takes in one batch.
    /// </summary>
    public int m_nNowCreateCount = 2;

    public Queue<int> threadInfoQueue = new Queue<int>();

    /// <summary>
    /// Static queue, so it is shared by all instances. GetTowUserInfoTest fills it and ThreadProc
    /// drains it under a lock on the queue itself.
    /// </summary>
    static Queue<CChannelUserInfo> m_queUserInfo = new Queue<CChannelUserInfo>();

    private bool bWhile = false;

    /// <summary>
    /// Destroys the map object before the base teardown runs.
    /// </summary>
    protected override void OnDestroy()
    {
        ReleaseCurrentMap();

        base.OnDestroy();
    }

    private void ClearChannelUserInfo()
    {
       
    }

    /// <summary>
    /// Aborts any worker thread that is still running, then starts a new one on ThreadProc.
    /// </summary>
    private void CreateThredTest()
    {
        if (m_pMainThread != null)
        {
            m_pMainThread.Abort();
            m_pMainThread = null;
        }

        m_pMainThread = new Thread(ThreadProc);
        m_pMainThread.Start();
    }

    /// <summary>
    /// Dequeues users under the lock and spawns each through CreateChannelUserInfo, stopping once
    /// the queue reports empty after a pass.
    /// </summary>
    void ThreadProc()
    {
        bWhile = true;

        while (bWhile)
        {
            lock (m_queUserInfo)
            {
                CChannelUserInfo pUserInfo = m_queUserInfo.Dequeue();
                if (pUserInfo != null)
                {
                    CreateChannelUserInfo(pUserInfo.m_ChannelCharacterData, pUserInfo.m_NickName, pUserInfo.m_vPosition, pUserInfo.m_vRotate);
                }
            }

            if (m_queUserInfo.Count == 0)
                bWhile = false;
        }

        m_pMainThread.Abort();
        m_pMainThread = null;
    }
    
    /// <summary>
    /// True when the position lies within 15 units of the local player; false while myEntity is
    /// null. For example, with the player at the origin, (9,0,12) is exactly 15 away and counts,
    /// while (12,0,12), about 16.97 away, does not.
    /// </summary>
    private bool IsInRangeEntity(Vector3 pUser)
    {
        bool bResult = false;
        if (myEntity == null)
            return bResult;

        if ((myEntity.Position - pUser).magnitude <= 15.0f)
            bResult = true;

        return bResult;
    }

    /// <summary>
    /// Takes pending users in dictionary order and keeps the first m_nNowCreateCount that are in
    /// range; out-of-range users stay pending. With a count of 2 and pending users A (far), B
    /// (near) and C (near), it returns B and C and leaves A.
    /// </summary>
    private List<CChannelUserInfo> GetTowUserInfo()
    {
        List<CChannelUserInfo> lstTowCountUser = new List<CChannelUserInfo>();
        int nCnt = 0;
        foreach (CChannelUserInfo pUser in m_dicUpdateCreateUserInfo.Values)
        {
            if (nCnt >= m_nNowCreateCount)
                break;

            if(IsInRangeEntity(pUser.m_vPosition))
            {
                lstTowCountUser.Add(pUser);
                nCnt++;
            }
        }

        // Removal happens after the loop because a Dictionary cannot be changed while it is being
        // enumerated.
        foreach (CChannelUserInfo pUser in lstTowCountUser)
        {
            m_dicUpdateCreateUserInfo.Remove(pUser.m_NickName);
        }
        return lstTowCountUser;
    }

    /// <summary>
    /// Same selection as GetTowUserInfo, but the chosen users are also queued for the worker
    /// thread, and nothing is chosen while that queue still holds entries.
    /// </summary>
    private List<CChannelUserInfo> GetTowUserInfoTest()
    {
        List<CChannelUserInfo> lstTowCountUser = new List<CChannelUserInfo>();

        if (m_queUserInfo.Count > 0)
            return lstTowCountUser;

        int nCnt = 0;
        foreach (CChannelUserInfo pUser in m_dicUpdateCreateUserInfo.Values)
        {
            if (nCnt >= m_nNowCreateCount)
                break;

            if (IsInRangeEntity(pUser.m_vPosition))
            {
                m_queUserInfo.Enqueue(pUser);
                lstTowCountUser.Add(pUser);
                nCnt++;
            }
        }

        foreach (CChannelUserInfo pUser in lstTowCountUser)
        {
            m_dicUpdateCreateUserInfo.Remove(pUser.m_NickName);
        }
        return lstTowCountUser;
    }

    /// <summary>
    /// After the first delay, spawns pending users in batches and yields a frame after each spawn
    /// and after each batch. If no pending user is in range, the batch is empty and the loop
    /// retries on the next frame, so the coroutine runs until every pending user has been spawned
    /// or removed.
    /// </summary>
    private IEnumerator CreateUsers()
    {
        yield return new WaitForSeconds(m_fDelayUserCreateFirstCheckTime);

        while(m_dicUpdateCreateUserInfo.Count > 0)
        {
            List<CChannelUserInfo> lstTowCountUser = GetTowUserInfo();
            
            foreach (CChannelUserInfo pUser in lstTowCountUser)
            {
                CreateChannelUserInfo(pUser.m_ChannelCharacterData, pUser.m_NickName, pUser.m_vPosition, pUser.m_vRotate);
                yield return true;
            }

            yield return true;
        }

        yield return true;
    }
    
    /// <summary>
    /// Hides the dungeon entrance UI when the path manager finds no waypoint for the local player's
    /// current position.
    /// </summary>
    public void Update()
    {
        if (EodEntityManager.Get.MyEntity != null)
        {
            WayPointData wayPoint = EodPathManager.Get.InitAlivePointOutCheck(EodEntityManager.Get.MyEntity.Position);
            if (wayPoint == null)
            {
                EodUIDungeonEntrance pUIDungeonTW = EodUIManager.Get.GetUIUnit(eUI.DungeonEntrance) as EodUIDungeonEntrance;
                if (pUIDungeonTW != null)
                {
                    if (pUIDungeonTW.Visible)
                    {
                        pUIDungeonTW.SetVisible(false);
                    }
                }
            }
        }

        // Set while UserStateRoutine waits for the user state reply; after 2 seconds the Lobby
        // state is sent again.
        if (m_checkLobbyScenePingState)
        {
            m_nowLobbySceneLoadingTime += Time.deltaTime;

            if (m_nowLobbySceneLoadingTime >= 2.0f)
            {
                EodChatServerManager.Get.CmdSetUserState(UserState.Lobby);
            }
        }
    }

    public override EodEntity GetMyEntity()
    {
        return myEntity;
    }
    
    /// <summary>
    /// Returns the first town NPC AI bound to the given waypoint type, or null if none matches; it
    /// needs LoadTownMap to have filled the list.
    /// </summary>
    public override EodTownNpcAIComponent GetTownNpcAI(EodWayPoint.eType type)
    {
        foreach (var pTownNpcAI in m_lstTownNpcAi)
        {
            if (pTownNpcAI.m_eWayPointType == type)
                return pTownNpcAI;
        }
        return null;
    }


    /// <summary>
    /// Instantiates the lobby prefab under the parent at local zero and returns its EodSceneLobby
    /// component, or null if the prefab lacks one; input is stopped only when the component is
    /// found.
    /// </summary>
    public static EodSceneLobby Create(Transform parent)
	{
		GameObject pPrefab = EodGameManager.Get.ResourceManager.GetResData("GameData/Scene/EodLobbyScene", eResFileType.Prefab, false) as GameObject;

		GameObject obj = GameObject.Instantiate(pPrefab);
		obj.name = @"SceneLobby";
		obj.transform.parent = parent;
		obj.transform.localPosition = Vector3.zero;

		EodSceneLobby comp = obj.GetComponent<EodSceneLobby>();
		if (comp == null) return null;

        EodInputManager.Get.InitInpuStop();

        return comp;
	} 

	/// <summary>
	/// Prepares for a channel change: the received flag is cleared so the respawn coroutine waits
	/// for the new channel's list, and every spawned player is released before the lookups are
	/// emptied.
	/// </summary>
	public override void ChannelChangeRemoveLobbyEntitys()
	{
		m_ChannelUserReceved = false;
		m_bChannelChange = true;

		foreach (EodEntity pUser in lst_LobbyPlayers.Values)
		{
			pUser.ReleaseEntity();
		}

		m_lstChannelUserInfo.Clear();

		lst_LobbyPlayers.Clear();
		m_dic_AllChannelUserInfo.Clear();
	}

    /// <summary>
    /// Only buffers the user, with no rotation; CreateLobbyChannelPlayer spawns it after
    /// SetChannelUserReceved.
    /// </summary>
    public override void AddChannelUserInfo(CharacterItemData pUserData, string strNickName, Vector3 vPos)
	{
		CChannelUserInfo pChannelInfo = new CChannelUserInfo();
		pChannelInfo.m_NickName = strNickName;
		pChannelInfo.m_vPosition = vPos;
        pChannelInfo.m_ChannelCharacterData = pUserData;
		m_lstChannelUserInfo.Add(pChannelInfo);
	}

	/// <summary>
	/// Opens the gate that CreateLobbyChannelPlayer waits on; the respawn starts only if a channel
	/// change is pending.
	/// </summary>
	public override void SetChannelUserReceved()
	{
		m_ChannelUserReceved = true;
        CreateChannelChangeOtherUser();
	}

	public override void CheckLobbyScenePingState(bool bValue)
	{
		m_checkLobbyScenePingState = bValue;
	}

	public override void SetCheckChannelJointState(bool bValue)
	{
		m_checkChannelJointState = bValue;
	}

	public override bool GetCheckChannelJointState()
	{
		return m_checkChannelJointState;
	}

    /// <summary>
    /// Records the user in m_dic_AllChannelUserInfo before the cap and duplicate checks, so a user
    /// skipped for the cap can still be spawned later by a move packet. The spawned entity gets the
    /// next lobby index, the packet position and rotation.
    /// </summary>
    public override void CreateChannelUserInfo(CharacterItemData pUserData, string strNickName, Vector3 vPos, Vector3 vRotate)
	{
		CChannelUserInfo pChannelInfo = new CChannelUserInfo();
		pChannelInfo.m_NickName = strNickName;
		pChannelInfo.m_vPosition = vPos;
        pChannelInfo.m_vRotate = vRotate;
        pChannelInfo.m_ChannelCharacterData = pUserData;

        // Drops any pending entry so CreateUsers does not spawn the same user a second time.
        if (m_dicUpdateCreateUserInfo.ContainsKey(pChannelInfo.m_NickName))
            m_dicUpdateCreateUserInfo.Remove(pChannelInfo.m_NickName);

        if(!m_dic_AllChannelUserInfo.ContainsKey(pChannelInfo.m_NickName))
            m_dic_AllChannelUserInfo[pChannelInfo.m_NickName] = pChannelInfo;

        if (lst_LobbyPlayers.Count >= m_nMaxUserCount)
            return;

        if (lst_LobbyPlayers.ContainsKey(strNickName))
			return;

        EodEntity entity = EntityBuilder.CreateLobbyNetworkPlayer(pChannelInfo, "GameData/Entity/LobbyOtherPlayer");
        if (entity == null)
            return;

        // Guardian level comes from the channel data because the builder does not set it here.
        entity.CharacterInfo.GuardianLevel = pChannelInfo.m_ChannelCharacterData.m_nGuardianLevel;

        entity.SetLobbyPlayerIndex(m_nLobbyUserIndex);
        entity.Position = pChannelInfo.m_vPosition;
        entity.ActivateLobbySpawn(EodEntity.eState.Spawn);
        entity.RotateToEulerAngles(vRotate);
        
        lst_LobbyPlayers[entity.CharacterInfo.Name] = entity;

        m_nLobbyUserIndex++;
	}

    /// <summary>
    /// Forgets a logged-out user everywhere, unlike RemoveHideUserInfo, so later move packets for
    /// that name cannot spawn it again.
    /// </summary>
    public override void RemoveLogOutUserInfo(string strNickName)
    {
        if (m_dicUpdateCreateUserInfo.ContainsKey(strNickName))
            m_dicUpdateCreateUserInfo.Remove(strNickName);

        if (m_dic_AllChannelUserInfo.ContainsKey(strNickName))
            m_dic_AllChannelUserInfo.Remove(strNickName);

        if (!lst_LobbyPlayers.ContainsKey(strNickName))
            return;

        EodEntity entity = lst_LobbyPlayers[strNickName];
        entity.ReleaseEntity();
        lst_LobbyPlayers.Remove(strNickName);
    }

    /// <summary>
    /// Despawns the user but keeps it in m_dic_AllChannelUserInfo, so IsReCreateUser can spawn it
    /// again when it moves.
    /// </summary>
    public override void RemoveHideUserInfo(string strNickName)
    {
        if (m_dicUpdateCreateUserInfo.ContainsKey(strNickName))
            m_dicUpdateCreateUserInfo.Remove(strNickName);

        if (!lst_LobbyPlayers.ContainsKey(strNickName))
            return;

        EodEntity entity = lst_LobbyPlayers[strNickName];
        entity.ReleaseEntity();
        lst_LobbyPlayers.Remove(strNickName);
    }

    /// <summary>
    /// Applies a move packet to a spawned player, first spawning it through IsReCreateUser if
    /// needed; packets for users who cannot be spawned are dropped.
    /// </summary>
    public override void ReceveUserMove(WelraRel.RP_SC_USER_MOVE rp)
	{
        if (!IsReCreateUser(rp.mNick, rp.mIndex))
            return;

		// IsReCreateUser returned true, so the entry exists at this point.
		EodEntity pUser = lst_LobbyPlayers[rp.mNick];

		Vector3 vPos = Vector3.zero;
		// Packet values are hundredths: mX = 12345 becomes 123.45, and mDirect = 9000 becomes a
		// yaw of 90 degrees.
		vPos.x = (float)rp.mX / 100;
        vPos.y = (float)rp.mY / 100;
        vPos.z = (float)rp.mZ / 100;

		Vector3 vRotate = Vector3.zero;
        vRotate.y = (float)rp.mDirect / 100;

        float fSpeed = (float)rp.mSpeed / 100;
        float fActSpeed = (float)rp.mAtkSpeed / 100;

        pUser.InitUserMovePacket(rp.mIndex, vPos, vRotate, fSpeed, fActSpeed, rp.mActCode, 1.0f, true);
	}

    /// <summary>
    /// Resets the cap from the game settings and hides every player past it, in dictionary
    /// enumeration order. With MinLobbyUser 11 the cap is 10, so of 14 players the 11th to 14th
    /// enumerated are hidden.
    /// </summary>
    public override void RemoveSettingLobbyUserCount()
    {
        int nMaxUserCount = EodGameSettings.Get.MinLobbyUser - 1;
        m_nMaxUserCount = nMaxUserCount;

        // Names are collected first because RemoveHideUserInfo removes from lst_LobbyPlayers,
        // which is being enumerated.
        List<string> lstName = new List<string>();
        if (lst_LobbyPlayers.Count > nMaxUserCount)
        {
            int nCnt = 0;
            foreach (EodEntity pUser in lst_LobbyPlayers.Values)
            {
                nCnt++;
                if (nCnt <= nMaxUserCount)
                    continue;

                lstName.Add(pUser.Name);
            }

        }

        if (lstName.Count > 0)
        {
            foreach (string strName in lstName)
            {
                RemoveHideUserInfo(strName);
            }
        }
    }

    /// <summary>
    /// Returns true for a user who is already spawned. Otherwise it spawns the user from
    /// m_dic_AllChannelUserInfo, but only when the cap is not reached, the user is known and nIndex
    /// is above zero. With a cap of 10 and 10 players spawned, it returns false and the move is
    /// ignored.
    /// </summary>
    private bool IsReCreateUser(string strNickName, int nIndex)
    {
        bool bResult = false;


        if (!lst_LobbyPlayers.ContainsKey(strNickName))
        {
            if (m_nMaxUserCount > lst_LobbyPlayers.Count)
            {
                if (m_dic_AllChannelUserInfo.ContainsKey(strNickName) && nIndex > 0)
                {
                    if (m_dicUpdateCreateUserInfo.ContainsKey(strNickName))
                        m_dicUpdateCreateUserInfo.Remove(strNickName);

                    bResult = true;
                    EodEntity entity = EntityBuilder.CreateLobbyNetworkPlayer(m_dic_AllChannelUserInfo[strNickName], "GameData/Entity/LobbyOtherPlayer");
                    // A failed build returns false even though bResult was already set.
                    if (entity == null)
                        return false;

                    entity.SetLobbyPlayerIndex(m_nLobbyUserIndex);
                    entity.Position = m_dic_AllChannelUserInfo[strNickName].m_vPosition;
                    entity.ActivateLobbySpawn(EodEntity.eState.Spawn);
                    // New entities take the global name visibility setting.
                    entity.SetLobbyPlayerActive(EodGameManager.Get.CheckLobbyUserNameState);
                    

                    lst_LobbyPlayers[entity.CharacterInfo.Name] = entity;
                    m_nLobbyUserIndex++;
                }
            }
        }
        else
        {
            bResult = true;
        }

        return bResult;
    }
	#region Coroutine : CreateChannelChangeOtherUser()

	/// <summary>
	/// Starts the respawn by method name, which works only while the name matches
	/// CreateLobbyChannelPlayer, and puts the local player back into the Spawn state.
	/// </summary>
	public void CreateChannelChangeOtherUser()
	{
		if (m_bChannelChange)
		{
			StartCoroutine("CreateLobbyChannelPlayer");
            EodSceneManager.Get.CurrentScene.GetMyEntity().ChangeState(EodEntity.eState.Spawn, false);
		}
	}

	/// <summary>
	/// Waits each frame until the new channel's list has arrived, then spawns from the buffer up to
	/// the cap. Users over the cap are still recorded in m_dic_AllChannelUserInfo for later
	/// respawn.
	/// </summary>
	private IEnumerator CreateLobbyChannelPlayer()
	{
		while (m_ChannelUserReceved == false)
		{
			yield return false;
		}

		if (m_lstChannelUserInfo.Count > 0)
		{
			foreach (CChannelUserInfo pChannelUserInfo in m_lstChannelUserInfo)
			{
				if (!m_dic_AllChannelUserInfo.ContainsKey(pChannelUserInfo.m_NickName))
					m_dic_AllChannelUserInfo[pChannelUserInfo.m_NickName] = pChannelUserInfo;

                if (lst_LobbyPlayers.Count >= m_nMaxUserCount)
                    continue;

                EodEntity entity = EntityBuilder.CreateLobbyNetworkPlayer(pChannelUserInfo, "GameData/Entity/LobbyOtherPlayer");
                if (entity == null)
                    continue;

                entity.CharacterInfo.GuardianLevel = pChannelUserInfo.m_ChannelCharacterData.m_nGuardianLevel;

                entity.SetLobbyPlayerIndex(m_nLobbyUserIndex);
                entity.Position = pChannelUserInfo.m_vPosition;
                // When reached from CreateChannelChangeOtherUser, the flag is still set, so the
                // channel-change spawn and a status reset are used.
                if (!m_bChannelChange)
                {
                    entity.ActivateLobbySpawn(EodEntity.eState.Spawn);
                }
                else
                {
                    entity.ActivateChannelChangeSpawn();
                    entity.GetComponent<EodEntityCombatComponent>().InitGameStatus();
                }
                entity.SetLobbyPlayerActive(EodGameManager.Get.CheckLobbyUserNameState);


                lst_LobbyPlayers[entity.CharacterInfo.Name] = entity;
                m_nLobbyUserIndex++;
			}

			// The buffer is cleared so a later channel change starts from its own list.
			m_lstChannelUserInfo.Clear();
		}

		m_bChannelChange = false;

		yield return null;
	}
	#endregion

	#region GetLobbyActivePlayers
    /// <summary>
    /// Lists the lobby players whose active flag equals bCheck; ToList copies them so callers get a
    /// fixed list.
    /// </summary>
    private List<EodEntity> GetLobbyActivePlayers(bool bCheck)
    {
        IEnumerable<EodEntity> query = from data in lst_LobbyPlayers.Values
                                       where data.GetLobbyPlayerActive() == bCheck
                                       select data;

        List<EodEntity> lstPlayers = query.ToList<EodEntity>();

        return lstPlayers;
    }

	#endregion GetLobbyActivePlayers

	#region Coroutine : GenerateRandomPlayer()

	/// <summary>
	/// Endless loop that adds a random lobby player after a jittered delay: with 3 and 2 the wait
	/// falls between 1 and 5 seconds. An iteration is skipped when the character limit is reached,
	/// creation is off or the game is not in the Lobby state.
	/// </summary>
	private IEnumerator GenerateRandomPlayer()
	{
		while (true)
		{
			float duration = randomPlayerCreationDelay + UnityEngine.Random.Range(-randomDelaySize, randomDelaySize);
			yield return new WaitForSeconds(duration);

			if (EodEntityManager.Get.CharacterCount >= maxCharacterCount) continue;
			if (false == useRandomCharacterCreation) continue;
			if (EodStateManager.Get.GetNowState() != eStatePosition.Lobby) continue;

			EodEntity entity = EntityBuilder.CreateLobbyOtherPlayer();
			map.SetLobbyPosition(entity);

            // The half-second wait after positioning comes before the spawn state is set.
            yield return new WaitForSeconds(0.5f);
            entity.ActivateLobbySpawn(EodEntity.eState.Spawn);
		}
	}

	#endregion


	#region LoadLobby

    /// <summary>
    /// Resets input, network mode and rejoin flags left from earlier scenes, sets the player cap,
    /// picks one of two town codes and then starts loading.
    /// </summary>
    private void Start()
    {
        EodInputManager.Get.EnableMoveInput = false;
        EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eSingle_Normal;
        EodPartyClientManager.Get.NetReJoinState = ENetReJoinState.eFirst_Join;
        EodPartyClientManager.Get.RejoinPositionGet = false;
        EodOccupationManager.Get.PingPlay = false;
        EodOccupationManager.Get.OccupationRejoinState = ENetReJoinState.eFirst_Join;

        m_nMaxUserCount = EodGameSettings.Get.MinLobbyUser - 1;
        if (EodGameManager.Get.UseNewTown)
        {
            LoadTown(120200002);
        }
        else
        {
            LoadTown(120200001);
        }
        StartLoad();
    }

	/// <summary>
	/// Adds the tasks in this order. LoadMyCharacter reads map and m_lstTownNpcAi, which
	/// LoadTownMap sets, and ActivateMyCharacter uses the entity LoadMyCharacter creates.
	/// </summary>
	protected override void BuildTasks()
	{
		base.BuildTasks();
        EodStateManager.Get.InitLobbyJoin();
        EodTutorialManager.Get.StartTutorialData();

        loadingTaskController.Add(LoadTownMap());
        loadingTaskController.Add(LoadMyCharacter());
        loadingTaskController.Add(LoadLobbyUI());
        loadingTaskController.Add(ActivateMyCharacter());
        loadingTaskController.Add(LoadStageSelectUI());
        loadingTaskController.Add(LoadEliteStageSelectUI());
        loadingTaskController.Add(LoadQuest());
        loadingTaskController.Add(LoadGuildData());

        // The channel join task is added only for the occupation-war lobby scene or when the state
        // is OkMessageButton; the same flag later keeps UserStateRoutine from starting.
        if (EodGameManager.Get.m_nowSceneType == PelveBex.EvilOfDarkness.TableEnum.Type.SceneLobbyForOccupationWar || EodStateManager.Get.GetNowState() == eStatePosition.OkMessageButton)
        {
            m_bChannelConnectType = true;

            loadingTaskController.Add(ChannelUserJoin());
        }
        else
        {
            m_bChannelConnectType = false;
        }
        base.AdditionalBuildTask();
	}
    /// <summary>
    /// Looks up the town row first because its triggerCode selects the trigger row.
    /// </summary>
    void LoadTown(int typeCode)
    {
        m_TownData = EodGameDatascriptManager.Get.TownTable.GetData(typeCode);
        m_TriggerData = EodGameDatascriptManager.Get.MapTriggerTable.GetData(m_TownData.triggerCode);
    }

    /// <summary>
    /// Starts the rank join and, without a queued channel join, the user state routine. It marks
    /// channel users as received, which starts the respawn after a channel change. Movement input
    /// is enabled only after the base completion has run.
    /// </summary>
    protected override void OnLoadingComplete()
    {
        StartCoroutine(RankServerJoin());
        if (!m_bChannelConnectType)
        {
            StartCoroutine(UserStateRoutine());
        }

        EodSceneManager.Get.CurrentScene.SetChannelUserReceved();
		EodCamera.Get.InitFirstPositon();

        base.OnLoadingComplete();

        EodSoundManager.Get.PlayBGM(m_TownData.bgmIndex);
        EodInputManager.Get.EnableMoveInput = true;
        EodContinuousBattleManager.Get.Clear();

        EnterLobbyNetworkEvent();

        map.ActiveMapLight(true);
	}

    /// <summary>
    /// Chooses the map by indexing the town's mapCode with today's town type, then loads its scene
    /// asynchronously and checks it on each fixed update. A missing map row ends the task early and
    /// leaves map unset.
    /// </summary>
    IEnumerator LoadTownMap()
	{
        int nMapIndex = EodGameManager.Get.GetTodayTownType();
        int nMapCode = m_TownData.mapCode[nMapIndex];
        Map mapData = EodGameDatascriptManager.Get.MapTable.GetData(nMapCode);
        if (mapData == null)
        {
            yield break;
        }

        AssetBundle assetData = null;


        // The asset bundle is opened only when the map is not already in the scene and data is not
        // loaded from local resources.
        if (!EodGameManager.Get.IsMapSceneInsert)
        {
            if (EodGameManager.Get.DataDownLoadType != eDataDownLoadType.LocalResourceLoad)
            {
                // For a map file X this builds "GameData/Map/X/X".
                string strMapDataPath = string.Format("{0}{1}/{2}", "GameData/Map/", mapData.fileName, mapData.fileName);
                string strMapFullPath = EodBundleDownloadManager.Get.GetBundleFileSavePath(strMapDataPath);
                assetData = EodBundleDownloadManager.Get.Load_AssetBundle(strMapFullPath);
            }
        }
        

        var asyc = SceneManager.LoadSceneAsync(mapData.fileName);
		while (!asyc.isDone) 
		{
			yield return new WaitForFixedUpdate();
		}

        // Unload(false) frees the bundle itself and keeps the assets already loaded from it.
        if (assetData != null)
            assetData.Unload(false);

        // The Lobby state is set before the map lookup, so it holds even when no EodMap is found.
        EodStateManager.Get.InState(eStatePosition.Lobby);
		GameObject mapRoot = GameObject.Find("Map");
		map = mapRoot.GetComponent<EodMap>();
		if (map == null) {
			yield break;
		}

		map.MapData = mapData;
		map.TriggerData = m_TriggerData;
		map.LoadStageAreaContent();

        EodCamera.Get.SetBloomIntensity(true, map._BloomIntensity, map._BloomThreshold);


        // A fresh list is filled from every NPC AI under the map.
        m_lstTownNpcAi = new List<EodTownNpcAIComponent>();
        map.GetComponentsInChildren<EodTownNpcAIComponent>(m_lstTownNpcAi);
    }

	/// <summary>
	/// Shows the lobby UI units one per frame, with the joystick and chat last.
	/// </summary>
	IEnumerator LoadLobbyUI()
	{
		EodUIManager.Get.SetVisible(eUI.Lobby, true);
		yield return null;
		
		EodUIManager.Get.SetVisible(eUI.CharacterMiniInfo, true);
		yield return null;
		
		EodUIManager.Get.SetVisible(eUI.NoticeMassage, true);
        yield return null;

        EodUIManager.Get.GenerateUIUnit(eUI.JoyStick);

        EodUIManager.Get.SetVisible(eUI.Chatting, true);
	}

	/// <summary>
	/// Creates the local player and places it at a random spawn point. With 4 spawn points nMax is
	/// 400; a roll of 257 gives index 2, and each index has an equal share of rolls. A stored last
	/// lobby position replaces that point only if a land position can be found for it.
	/// </summary>
	public IEnumerator LoadMyCharacter()
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        myEntity = EntityBuilder.CreateLobbyPlayer(characterInfo);
        myEntity.Name = EodDataManager.Get.Nickname;
        myEntity.m_userState = UserState.Lobby;
        yield return null;

        int nMax = map.GetMaxSpwanPosition() * 100;
        int nRate = UnityEngine.Random.Range(0, nMax);
        int nSpawnIndex = nRate / 100;

        map.SetPosition(myEntity, nSpawnIndex);

        Vector3 vRotate = Vector3.zero;
        vRotate.y = 90.0f;

        myEntity.RotateToEulerAngles(vRotate);

        if (EodSceneManager.Get.LastLobbyPositon != Vector3.zero)
        {
            Vector3 vCheckPos = EodSceneManager.Get.LastLobbyPositon;
            if (EodMap.TryGetLandPosition(ref vCheckPos))
            {
                // The stored position is applied as saved; vCheckPos is used only for the land
                // check.
                myEntity.transform.position = EodSceneManager.Get.LastLobbyPositon;
            }
        }


        // One of the three flags that ChannelUserJoin waits on.
        EodChatServerManager.Get.m_checkCreateLobbyCharacter = true;

        // Binds each NPC AI to the new player and to the waypoint of its type, when one exists.
        foreach (var pTownNpcAI in m_lstTownNpcAi)
        {
            pTownNpcAI.SetMyEntity(myEntity);
            WayPointData wayPoint = EodPathManager.Get.GetWaypoint(pTownNpcAI.m_eWayPointType);
            if (wayPoint != null)
                wayPoint.TownNpcAI = pTownNpcAI;
        }
    }

    #endregion // LoadLobby
    #region Channel
    /// <summary>
    /// Requests the channel join and waits until the server list, the lobby character and the
    /// selected character are all ready. It then clears those flags for the next join, marks the
    /// channel server join for update and sends an initial character move.
    /// </summary>
    private IEnumerator ChannelUserJoin()
    {
        m_checkLobbyScenePingState = false;
        // When the first server list was already received, the list flag is set here so the wait
        // does not block on it.
        if (!EodChatServerManager.Get.m_checkFirstChatServerList)
            EodChatServerManager.Get.m_checkChatServerList = true;

        EodChatServerManager.Get.m_checkChatServerJoinSuccess = false;
		EodChatServerManager.Get.SetStartChannelJoin();
		
		while (EodChatServerManager.Get.m_checkChatServerList == false ||
			   EodChatServerManager.Get.m_checkCreateLobbyCharacter == false ||
			   EodChatServerManager.Get.m_checkCompleteSelectPlayerCharacter == false)
		{
			yield return null;
		}

		EodChatServerManager.Get.m_checkChatServerList = false;
		EodChatServerManager.Get.m_checkChatServerListOverTime = false;

		EodChatServerManager.Get.m_checkCreateLobbyCharacter = false;

		EodChatServerManager.Get.m_checkUpdateChannelServerJoin = true;
		EodChatServerManager.Get.m_checkCompleteSelectPlayerCharacter = false;
		EodChatServerManager.Get.m_checkCompleteSelectPlayerCharacterOverTime = false;

        EodChatServerManager.Get.SetCharacterMove(0);

		yield return null;
	}

    /// <summary>
    /// Clears the join flag, requests the rank server join and waits each frame until the flag is
    /// set again, then clears it.
    /// </summary>
    public IEnumerator RankServerJoin()
    {
        EodRankServerManager.Get.m_checkLobbyRankServerJoin = false;
        EodRankServerManager.Get.SetRankServerJoin();      

        while (EodRankServerManager.Get.m_checkLobbyRankServerJoin == false)
        {
            yield return null;
        }

        EodRankServerManager.Get.m_checkLobbyRankServerJoin = false;

        yield return null;
    }

    public IEnumerator ChangeItemParts()
    {
        yield return null;
    }
	#region CreateChannelOther
	/// <summary>
	/// Waits one frame before putting the local player into the Spawn state.
	/// </summary>
	private IEnumerator ActivateMyCharacter()
	{
		yield return null;
		myEntity.ActivateEntityState(EodEntity.eState.Spawn);
	}

	/// <summary>
	/// Adds firstCreationCount random players at spawn point 0, one per second, each switched to
	/// Idle after its wait; nothing is added when random creation is off.
	/// </summary>
	private IEnumerator CreateAlreadyLoginedCharacters()
	{
        if (useRandomCharacterCreation == false)
            yield break;
        
		for (int i = 0; i < firstCreationCount; ++i)
		{
			EodEntity entity = EntityBuilder.CreateLobbyOtherPlayer();
			map.SetPosition(entity, 0);
			yield return new WaitForSeconds(1.0f);
			entity.ActivateEntityState(EodEntity.eState.Idle);
			
			yield return null;
		}
	}
	#endregion

    /// <summary>
    /// Checks the spawned players first, then the local player by character name; null when neither
    /// matches.
    /// </summary>
    public override EodEntity GetLobbyEntity(string strNickName)
    {
        if (lst_LobbyPlayers.ContainsKey(strNickName))
            return lst_LobbyPlayers[strNickName];

        if (GetMyEntity() != null && GetMyEntity().CharacterInfo.Name == strNickName)
            return GetMyEntity();

        return null;
    }

    /// <summary>
    /// Skips quest loading while an unfinished tutorial is running; otherwise waits for the quest
    /// protocol to complete.
    /// </summary>
    private IEnumerator LoadQuest()
    {
        if (EodTutorialManager.Get.m_checkTutorialStart == true && EodTutorialManager.Get.CheckAllClearTutorial == false)
            yield break;

        EodQuestManager.Get.Initialize();
        while (EodQuestManager.Get.IsProtocolComplete == false)
        {
            yield return null;
        }


    }

    #region LoadGuild

    /// <summary>
    /// Waits for the membership check, and for the guild data too when the player has a valid guild
    /// ID.
    /// </summary>
    IEnumerator LoadGuildData()
    {
        EodDataManager.Get.guildInfo.SendNetworkEventCheckGuildMembership();
        while (EodDataManager.Get.guildInfo.IsProtocolCompleteCheckGuildMembershipEvent == false)
        {
            yield return null;
        }
        
        if (Guild.IsValidID(EodDataManager.Get.m_GuildID))
        {
            while (EodDataManager.Get.guildInfo.IsProtocolCompleteGetGuildEvent == false)
            {
                yield return null;
            }
        }
    }



    #endregion LoadGuild

    /// <summary>
    /// When the chat master ping has gone 10 seconds or more, it restarts the channel join.
    /// Otherwise it sends the Lobby state and waits for the reply, keeping the ping flag set so
    /// Update resends it. If no channel join has started meanwhile, it fills the pending users from
    /// the chat list and starts CreateUsers.
    /// </summary>
    private IEnumerator UserStateRoutine()
    {
        if (EodChatServerManager.Get.m_chattingMasterPingScript.m_nowSendChattingMasterPingTime >= 10.0f)
		{
            EodChatServerManager.Get.m_checkUpdateChannelServerJoin = false;
			EodChatServerManager.Get.m_chattingMasterPingScript.m_checkSendChattingMasterPing = false;
			StartCoroutine(ChannelUserJoin());

		}

		else
		{
			EodChatServerManager.Get.m_checkUserStateConnect = false;
			EodChatServerManager.Get.CmdSetUserState(UserState.Lobby);
			
			while (!EodChatServerManager.Get.m_checkUserStateConnect)
			{
                m_checkLobbyScenePingState = true;
				yield return null;
			}

			if (!EodSceneManager.Get.CurrentScene.GetCheckChannelJointState())
            {
                m_checkLobbyScenePingState = false;

                System.Collections.Generic.List<WelraRel.ChatUserInfo> pChatUserInfoList = EodChatServerManager.Get.GetChatUserInfo();
                m_bDelayUserCreateFirst = true;
                m_dicUpdateCreateUserInfo.Clear();
                m_fDelayUserCreateFirstTick = 0.0f;

                int nCnt = 0;

                foreach (WelraRel.ChatUserInfo ui in pChatUserInfoList)
                {
                    // Entries that do not deserialize to CharacterItemData are skipped.
                    var pCharacterItemData = EodNetworkManager.Get.Dserialize(ui.mData) as CharacterItemData;
                    if (null != pCharacterItemData)
                    {
                        Vector3 vPos = Vector3.zero;
                        vPos.x = (float)ui.mX / 100;
                        vPos.y = (float)ui.mY / 100;
                        vPos.z = (float)ui.mZ / 100;

                        Vector3 vRotate = Vector3.zero;
                        vRotate.y = (float)ui.mDirect / 100;

                        int nCharacterGeneralTypeCode = pCharacterItemData.CharacterGeneralTypeCode;

                        CChannelUserInfo pChannelUser = new CChannelUserInfo();
                        pChannelUser.m_NickName = ui.mNick;
                        pChannelUser.m_vPosition = vPos;
                        pChannelUser.m_vRotate = vRotate;
                        pChannelUser.m_ChannelCharacterData = pCharacterItemData;

                        // A repeated nickname keeps its latest entry here but its first entry in
                        // m_dic_AllChannelUserInfo.
                        m_dicUpdateCreateUserInfo[ui.mNick] = pChannelUser;

                        if (!m_dic_AllChannelUserInfo.ContainsKey(pChannelUser.m_NickName))
                            m_dic_AllChannelUserInfo[pChannelUser.m_NickName] = pChannelUser;
                    }
                }

                // Setting the three flags ChannelUserJoin waits on means a later join does not
                // wait for them.
                EodChatServerManager.Get.m_checkChatServerList = true;
                EodChatServerManager.Get.m_checkCreateLobbyCharacter = true;
                EodChatServerManager.Get.m_checkCompleteSelectPlayerCharacter = true;
                StartCoroutine(CreateUsers());
            }
		}

		yield return null;
	}

    /// <summary>
    /// Ends the wait in UserStateRoutine, marks the channel join so that routine does not fill the
    /// pending list, and starts ChannelUserJoin.
    /// </summary>
    public override void SetUpdateChannelJoin()
    {
        EodChatServerManager.Get.m_checkUserStateConnect = true;
        EodSceneManager.Get.CurrentScene.SetCheckChannelJointState(true);
        SetStartCoroutineChannelUserJoin();
    }   

    private void SetStartCoroutineChannelUserJoin()
    {
        StartCoroutine(ChannelUserJoin());
    }

    #region LoadUI

    /// <summary>
    /// Creates the stage select UI now and leaves it hidden until opened.
    /// </summary>
    IEnumerator LoadStageSelectUI()
    {
        EodUIStageSelect ui = EodUIManager.Get.GenerateUIUnit(eUI.StageSelect) as EodUIStageSelect;
        if (ui != null)
        {
            ui.SetVisible(false);
        }
        yield return null;
    }

    IEnumerator LoadEliteStageSelectUI()
    {
        EodUIEliteStageSelect ui = EodUIManager.Get.GenerateUIUnit(eUI.EliteStageSelect) as EodUIEliteStageSelect;
        if (ui != null)
        {
            ui.SetVisible(false);
        }
        yield return null;
    }
    #endregion LoadUI
    #endregion // Channel
    public override EodMap GetMap()
	{
		return map;
	}
	#region LobbyPlayerNameState

	public override void LobbyPlayersHideName()
    {
        List<EodEntity> lstLobbyPlayers = GetLobbyActivePlayers(true);
		
        if (lstLobbyPlayers == null)
            return;

        foreach (EodEntity pPlayer in lstLobbyPlayers)
        {
            EodUserNameManager.Get.Visible(true, pPlayer._UseNameID);
        }
    }
	#endregion
	#region ReleaseCurrentMap

	/// <summary>
	/// Destroys the map object and clears the reference so GetMap returns null afterwards.
	/// </summary>
	private void ReleaseCurrentMap()
	{
		
		
		if (map != null)
		{
			GameObject.Destroy(map.gameObject);
			map = null;
		}

        
	}
	#endregion

    /// <summary>
    /// Builds an equipment set from the equipped items, leaving 0 in empty slots, and sends it to
    /// the local entity as an EquipItems event. If two equipped items share a slot, the later one
    /// in the rack wins.
    /// </summary>
    public IEnumerator ChangeCharacterEquipItem()
    {
        if (EodEntityManager.Get.MyEntity == null)
            yield return null;

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo == null)
        {
            yield return null;
            yield break;
        }

        EquipmentSetInfo pEquipInfo = new EquipmentSetInfo();


        pEquipInfo.head = 0;
        pEquipInfo.body = 0;
        pEquipInfo.weapon = 0;
		pEquipInfo.subWeapon = 0;
		pEquipInfo.special = 0;
        
        PelveBex.EvilOfDarkness.GameDatascript.Character characterData = EodGameDatascriptManager.Get.CharacterTable.GetData(characterInfo.GeneralTypeCode);

        List<ItemInfo> listItemRack = null;

        listItemRack = characterInfo.ItemRack.Where(n => n.IsEquipCheck == true).ToList<ItemInfo>();

        listItemRack.ForEach(itemRack =>
        {
            switch (itemRack.EquipType)
            {
                case eEquipType.Head:     pEquipInfo.head = itemRack.PartModelCode;     break;
                case eEquipType.Body:     pEquipInfo.body = itemRack.PartModelCode;     break;
                case eEquipType.Weapon:
                    {
                        pEquipInfo.weapon = itemRack.PartModelCode;
                        // Magician and Negora classes also show the weapon model as their sub
                        // weapon.
                        if (characterData.classType == PelveBex.EvilOfDarkness.Define.Character.eClass.Magician || characterData.classType == PelveBex.EvilOfDarkness.Define.Character.eClass.Negora)
                            pEquipInfo.subWeapon = itemRack.PartModelCode;
                    }                                                                   break;
                case eEquipType.Special:  pEquipInfo.special = itemRack.PartModelCode;  break;
            }
        });

        PelveBex.EvilOfDarkness.Client.Entity.EquipItems entityEvent = PelveBex.EvilOfDarkness.Client.Entity.EquipItems.Create();
        entityEvent.equipItemsInfo = pEquipInfo;
        EodEntityManager.Get.MyEntity.SendEvent(entityEvent);
		
        yield return null;
    }

	/// <summary>
	/// Builds the equipment set from equipped avatar parts first. If no avatar weapon is equipped,
	/// the equipped item weapon is used instead; a character with only a sword item gets the sword,
	/// and an avatar weapon overrides it.
	/// </summary>
	public IEnumerator ChangeCharacterEquipItemAvatar()
	{
		if (EodEntityManager.Get.MyEntity == null)
			yield return null;

		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo == null)
		{
			yield return null;
			yield break;
		}

        EquipmentSetInfo pEquipInfo = new EquipmentSetInfo();


		pEquipInfo.head = 0;
		pEquipInfo.body = 0;
		pEquipInfo.weapon = 0;
		pEquipInfo.subWeapon = 0;
		pEquipInfo.special = 0;


        PelveBex.EvilOfDarkness.GameDatascript.Character characterData = EodGameDatascriptManager.Get.CharacterTable.GetData(characterInfo.GeneralTypeCode);

		List<AvatarInfo> listAvatarRack = characterInfo.AvatarRack.Where(n => n.IsEquipCheck == true).ToList<AvatarInfo>();

		foreach (AvatarInfo pAvatar in listAvatarRack)
		{
			switch (pAvatar.EquipType)
			{
				case eEquipType.Head:
					pEquipInfo.head = pAvatar.PartModelCode;
					break;

                case eEquipType.Body:
                    pEquipInfo.body = pAvatar.PartModelCode;
                    break;

                case eEquipType.Special:
                    pEquipInfo.special = pAvatar.PartModelCode;
                    break;

                case eEquipType.Weapon:
                    {
                        pEquipInfo.weapon = pAvatar.PartModelCode;
                        if (characterData.classType == PelveBex.EvilOfDarkness.Define.Character.eClass.Magician || characterData.classType == PelveBex.EvilOfDarkness.Define.Character.eClass.Negora)
                            pEquipInfo.subWeapon = pAvatar.PartModelCode;
                    }
                    break;
			}
		}


        List<ItemInfo> listItemRack = null;

        listItemRack = characterInfo.ItemRack.Where(n => n.IsEquipCheck == true && n.EquipType == eEquipType.Weapon).ToList<ItemInfo>();

        if (pEquipInfo.weapon == 0)
        {
            listItemRack.ForEach(itemRack =>
            {
                switch (itemRack.EquipType)
                {
                    case eEquipType.Weapon:
                        {
                            pEquipInfo.weapon = itemRack.PartModelCode;
                            if (characterData.classType == PelveBex.EvilOfDarkness.Define.Character.eClass.Magician || characterData.classType == PelveBex.EvilOfDarkness.Define.Character.eClass.Negora)
                                pEquipInfo.subWeapon = itemRack.PartModelCode;
                        }
                        break;
                }
            });
        }

		PelveBex.EvilOfDarkness.Client.Entity.EquipItems entityEvent = PelveBex.EvilOfDarkness.Client.Entity.EquipItems.Create();
		entityEvent.equipItemsInfo = pEquipInfo;
		EodEntityManager.Get.MyEntity.SendEvent(entityEvent);

		yield return null;
	}

    /// <summary>
    /// Logs the entry, then, if the lobby UI exists, sends the enter-lobby and shop buy-count
    /// requests and checks for an unfinished store purchase.
    /// </summary>
    public void EnterLobbyNetworkEvent()
    {
        EodLogManager.Get.LogToGUI("EnterLobbyNetworkEvent()", this);

        EodUILobby pUILobby = EodUIManager.Get.GetUIUnit(eUI.Lobby) as EodUILobby;
        if (pUILobby != null)
        {
            // 모바일 마켓 결제요청 정보가 남아있으면 확인해서 가라
            pUILobby.SendNetworkEventEnterLobby();
            pUILobby.SendNetworkEventGetShopBuyCounts();
            CheckPurchaseData();
        }
    }
    
    /// <summary>
    /// Acts only when a saved purchase is flagged; the stored payment data is read from IapManager
    /// and reset there before it is handled.
    /// </summary>
    void CheckPurchaseData()
    {
        PurchaseData pPurchaseData = EodDataManager.Get.LoadPurchaseData();
        if (pPurchaseData != null && pPurchaseData.isPurchase)
        {
            string _json = IapManager.Instance.CallOldPayment();
            IapManager.Instance.ResetOldPayment();
            OnMarketPurchaseResult(_json, pPurchaseData);
        }
    }

    /// <summary>
    /// An empty result shows an OK message; otherwise a failed-purchase process requests the
    /// payment again. Both branches clear the saved purchase record, so it is handled only once.
    /// </summary>
    void OnMarketPurchaseResult(string tid, PurchaseData data)
    {
        if (string.IsNullOrEmpty(tid))
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            string text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(374);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, text);

            EodDataManager.Get.SavePurchaseData(false, 0, eProductType.None);
        }
        else
        {
            EodFailedPurchaseProcess pProcess = new EodFailedPurchaseProcess((eProductType)data.productType, data.generalTypeCode, tid);
            pProcess.RequestPayment();

            EodDataManager.Get.SavePurchaseData(false, 0, eProductType.None);
        }
    }
}
