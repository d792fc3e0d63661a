/*
 * Runs the local player's side of the occupation team battle over an ExOccupationClient. It copies
 * the selected character's equipped gear and skills into a user-data record, turns that record
 * into JSON, serializes it, LZ4-compresses it and registers it with the client. The client then
 * connects to the occupation server for a server list and reconnects to the listed server to
 * create or join a team. Two name-keyed dictionaries hold every known team member's user data and
 * a CharacterInfo rebuilt from it, and leaving the team clears both. In-game events are packed
 * into small objects, with positions and rates multiplied by 100 and stored as integers, and sent
 * through CmdSendPlayData. Application pause drives a rejoin path from a saved registry record,
 * and Update pings the server at a fixed interval while PingPlay is set.
 */
using WelraRel;
using EodOccupationClientServer;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Compress;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using System;
using System.Collections.Generic;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

/// <summary>
/// Other code reaches this component through the static Get property, which returns the instance
/// held by EodGameManager, so Get only works once that manager exists.
/// </summary>
public class EodOccupationManager : MonoBehaviour
{
    public static class GameObjectName
    {
        public const string Owner = "OccupationManager";
    }

    public static class OccupationAddress
    {
        public const string OccupationIp = "127.0.0.1";

        public const string OccupationPort = "8080";
    }

    /// <summary>
    /// SetPlayerInfo sets this to true, and EndMatching (and so OnApplicationQuit) tears nothing
    /// down unless it is true.
    /// </summary>
    public bool m_bMatchMakeStart;

    /// <summary>
    /// Endpoint that SetPlayerInfo connects to in order to request the occupation server list, read
    /// and written through OccupationServerIP and OccupationServerPort.
    /// </summary>
    private string m_strOccupationServerIP = "203.0.113.10";

    private int m_nOccupationServerPort = 34000;

    private string m_strMyName = string.Empty;

    /// <summary>
    /// Team type code. SetRejoinSetMode maps 2, 3 and 4 to the 1vs1, 2vs2 and 3vs3 war modes.
    /// </summary>
    private int m_nTeamType = 2;

    private int m_nCreateRoomTeamNo;

    private bool m_bPingPlay;

    /// <summary>
    /// Seconds accumulated since the last ping. It starts equal to m_fPingCheck, so the first
    /// Update after PingPlay turns on sends a ping at once instead of waiting ten seconds.
    /// </summary>
    private float m_fPingTick = 10f;

    /// <summary>
    /// Ping interval in seconds that Update compares against m_fPingTick.
    /// </summary>
    private float m_fPingCheck = 10f;

    private bool m_bMyCreateRoom;

    public ENetReJoinState OccupationRejoinState;

    /// <summary>
    /// The local player's own record. It must be created by InitBaseMyUserData (or
    /// RejoinBaseMyUserData) before SetPlayerInfo, which writes into it without a null check.
    /// </summary>
    private COccupationUserData m_pInvenData;

    /// <summary>
    /// Created lazily in CmdSetUserInfo and set to null again by OutStateOccupationServer.
    /// SetCmdOccupationTeamJoin, SetCmdOccupationTeamCreate and Update call it without a check, so
    /// SetPlayerInfo has to have run first.
    /// </summary>
    public ExOccupationClient mRSampleClient;

    public string mServerIP = string.Empty;

    public int mServerPort;

    /// <summary>
    /// Every known team member's data, keyed by player name. The Add methods fill it together with
    /// m_dicOccupationCharacterInfo, so a name in one normally has an entry in the other.
    /// </summary>
    public Dictionary<string, COccupationUserData> m_dicOccupationUserData = new Dictionary<string, COccupationUserData>();

    /// <summary>
    /// CharacterInfo rebuilt by CreateCharacterInfo for each name in m_dicOccupationUserData.
    /// CreatePlayerEntity indexes it directly and relies on the two staying in step.
    /// </summary>
    public Dictionary<string, CharacterInfo> m_dicOccupationCharacterInfo = new Dictionary<string, CharacterInfo>();

    /// <summary>
    /// Invitation target server, team and inviter. They are exposed through the Invite* and
    /// InviterName properties, and no method in this class reads them.
    /// </summary>
    public string m_strServerIP = string.Empty;

    public int m_nServerPort;

    public int m_nInviteRoomTeamNumber;

    public int m_nInviteTeamType = 2;

    public string m_strInviterName = string.Empty;

    public static EodOccupationManager Get
    {
        get
        {
            // Reads the instance from EodGameManager on every call rather than caching it.
            return EodGameManager.Get.OccupationManager;
        }
    }

    public bool PingPlay
    {
        get
        {
            return m_bPingPlay;
        }
        set
        {
            m_bPingPlay = value;
        }
    }

    public bool MyCreateRoom
    {
        get
        {
            return m_bMyCreateRoom;
        }
        set
        {
            m_bMyCreateRoom = value;
        }
    }

    public int CreateRoomTeamNo
    {
        get
        {
            return m_nCreateRoomTeamNo;
        }
        set
        {
            m_nCreateRoomTeamNo = value;
        }
    }

    public string InviteServerIP
    {
        get
        {
            return m_strServerIP;
        }
        set
        {
            m_strServerIP = value;
        }
    }

    public int InviteServerPort
    {
        get
        {
            return m_nServerPort;
        }
        set
        {
            m_nServerPort = value;
        }
    }

    public int InviteRoomTeamNumber
    {
        get
        {
            return m_nInviteRoomTeamNumber;
        }
        set
        {
            m_nInviteRoomTeamNumber = value;
        }
    }

    public int InviteTeamType
    {
        get
        {
            return m_nInviteTeamType;
        }
        set
        {
            m_nInviteTeamType = value;
        }
    }

    public string InviterName
    {
        get
        {
            return m_strInviterName;
        }
        set
        {
            m_strInviterName = value;
        }
    }

    /// <summary>
    /// Leaves the team and closes the connection on quit, but only once matchmaking has started.
    /// </summary>
    private void OnApplicationQuit()
    {
        EndMatching();
    }

    /// <summary>
    /// Unconditional version of EndMatching that also drops the client, so the next CmdSetUserInfo
    /// builds a new one.
    /// </summary>
    public void OutStateOccupationServer()
    {
        // PingPlay is cleared before the client is nulled below, so Update never calls RqPing on a
        // null client from this path.
        PingPlay = false;
        MyCreateRoom = false;
        // The leave request goes out while the connection is still open; CmdDisconnectServer then
        // calls End on it.
        SetRqTeamLeave();
        CmdDisconnectServer();
        AllRemoveTeamUserData();
        mRSampleClient = null;
    }

    public void EndMatching()
    {
        // Without this flag the method does nothing, so a player who never matched sends no leave
        // request.
        if (m_bMatchMakeStart)
        {
            PingPlay = false;
            MyCreateRoom = false;
            SetRqTeamLeave();
            CmdDisconnectServer();
            AllRemoveTeamUserData();
        }
    }

    private void Start()
    {
    }

    public string OccupationServerIP
    {
        get
        {
            return m_strOccupationServerIP;
        }
        set
        {
            m_strOccupationServerIP = value;
        }
    }

    public int OccupationServerPort
    {
        get
        {
            return m_nOccupationServerPort;
        }
        set
        {
            m_nOccupationServerPort = value;
        }
    }

    public string MyName
    {
        get
        {
            return m_strMyName;
        }
        set
        {
            m_strMyName = value;
        }
    }

    public int TeamType
    {
        get
        {
            return m_nTeamType;
        }
        set
        {
            m_nTeamType = value;
        }
    }

    /// <summary>
    /// Unity passes true when the application is paused and false when it resumes, and InOutProcess
    /// branches on that.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        InOutProcess(paused);
    }

    public void OnApplicationFocus(bool focused)
    {
    }

    /// <summary>
    /// Returns an empty string when no client exists.
    /// </summary>
    public string GetPartyIP()
    {
        if (mRSampleClient == null)
        {
            return string.Empty;
        }
        return mRSampleClient.mOccupationServerIp;
    }

    /// <summary>
    /// Returns 0 when no client exists.
    /// </summary>
    public int GetPartyPort()
    {
        if (mRSampleClient == null)
        {
            return 0;
        }
        return mRSampleClient.mOccupationServerPort;
    }

    /// <summary>
    /// On resume, ends matching, and also leaves the current state when the matching window is
    /// open. On pause, if a saved team record exists and either occupation mode is active or the
    /// war window is open, it marks a replay rejoin and prompts the player.
    /// </summary>
    private void InOutProcess(bool bpaused)
    {
        if (!bpaused)
        {
            // The matching window being open decides whether the current UI state is exited as
            // well, or whether coroutines are stopped instead.
            EodUIOccupationBattleMatching eodUIOccupationBattleMatching = EodUIManager.Get.GetUIUnit("OccupationBattleMatching") as EodUIOccupationBattleMatching;
            if (eodUIOccupationBattleMatching != null)
            {
                EodStateManager.Get.OutState();
                EndMatching();
            }
            else
            {
                EndMatching();
                StopAllCoroutines();
            }
        }
        else if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode)
        {
            // A record is only loaded to check that one exists; the prompt's callback reloads it
            // before using it.
            COccupationTeamData cOccupationTeamData = new COccupationTeamData();
            if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eOccupationTeamData, cOccupationTeamData, Character.eClass.InValid))
            {
                Get.OccupationRejoinState = ENetReJoinState.eRePlay_Join;
                ReFocusInGame();
            }
        }
        else
        {
            // Outside occupation mode, a rejoin is offered only while the war window is open.
            EodUIOccupationWarWindow eodUIOccupationWarWindow = EodUIManager.Get.GetUIUnit("OccupationWarWindow") as EodUIOccupationWarWindow;
            if (eodUIOccupationWarWindow != null)
            {
                COccupationTeamData cOccupationTeamData2 = new COccupationTeamData();
                if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eOccupationTeamData, cOccupationTeamData2, Character.eClass.InValid))
                {
                    Get.OccupationRejoinState = ENetReJoinState.eRePlay_Join;
                    ReFocusInGame();
                }
            }
        }
    }

    /// <summary>
    /// Shows an OK system message that does not change the UI state; pressing OK runs
    /// OnOccupationReFocusInGame.
    /// </summary>
    private void ReFocusInGame()
    {
        string text = "진행중이던 점령전 모드에 접속합니다.";
        EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, text, OnOccupationReFocusInGame);
    }

    /// <summary>
    /// Hides the prompt, reloads the saved team record, restores the stage code and rejoins the
    /// saved party. Nothing happens if the record is missing.
    /// </summary>
    private void OnOccupationReFocusInGame()
    {
        EodUISystemMessage eodUISystemMessage = EodUIManager.Get.GetUIUnit("SystemMessage") as EodUISystemMessage;
        if (eodUISystemMessage != null)
        {
            eodUISystemMessage.OnHide();
        }
        COccupationTeamData cOccupationTeamData = new COccupationTeamData();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eOccupationTeamData, cOccupationTeamData, Character.eClass.InValid))
        {
            EodDataManager.Get.CurrentSelectedStageCode = cOccupationTeamData.m_nCurrentSelectedStageCode;
            SetReJoinOccupationTeam(cOccupationTeamData);
        }
    }

    /// <summary>
    /// Only acts in occupation mode. It deletes the saved team record if one loads, passing a fresh
    /// object to the delete call, and then clears both team dictionaries whether or not a record
    /// existed.
    /// </summary>
    public void RemoveRegistryOuucpationData()
    {
        if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode)
        {
            COccupationTeamData cOccupationTeamData = new COccupationTeamData();
            if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eOccupationTeamData, cOccupationTeamData, Character.eClass.InValid))
            {
                COccupationTeamData pClass = new COccupationTeamData();
                EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eOccupationTeamData, pClass, Character.eClass.InValid);
            }
            Get.AllRemoveTeamUserData();
        }
    }

    /// <summary>
    /// Example: team type 3 sets EOM_2VS2. Any value other than 2, 3 or 4 leaves
    /// m_eOccupationWarMode unchanged.
    /// </summary>
    private void SetRejoinSetMode(int nTeamType)
    {
        switch (nTeamType)
        {
            case 2:
                EodDataManager.Get.m_eOccupationWarMode = eOccupationWarMode.EOM_1VS1;
                break;
            case 3:
                EodDataManager.Get.m_eOccupationWarMode = eOccupationWarMode.EOM_2VS2;
                break;
            case 4:
                EodDataManager.Get.m_eOccupationWarMode = eOccupationWarMode.EOM_3VS3;
                break;
        }
    }

    /// <summary>
    /// Swaps in a new empty record, so gear appended to the previous record by SetPlayerInfo is
    /// discarded.
    /// </summary>
    public void InitBaseMyUserData()
    {
        if (m_pInvenData != null)
        {
            m_pInvenData = null;
        }
        m_pInvenData = new COccupationUserData();
    }

    /// <summary>
    /// Starts from a fresh record and copies the party, team, leader flag, entity key and team type
    /// from the saved rejoin data.
    /// </summary>
    public void RejoinBaseMyUserData(COccupationTeamData pOccupationTeamData)
    {
        InitBaseMyUserData();
        m_pInvenData.m_nPartyNo = pOccupationTeamData.m_nPartyNo;
        m_pInvenData.m_nTeamNo = pOccupationTeamData.m_nTeam;
        m_pInvenData.m_bPartyMaster = pOccupationTeamData.m_bPartyMaster;
        m_pInvenData.m_nEntityKey = pOccupationTeamData.m_nEntityKey;
        TeamType = pOccupationTeamData.m_nTeamType;
    }

    /// <summary>
    /// Requires m_pInvenData and a CharacterInfo for the selected character. Only equipped avatars,
    /// items, stones and skills are copied, while every set-item effect is copied. Calling it twice
    /// on the same record appends the equipped entries a second time.
    /// </summary>
    public void SetPlayerInfo()
    {
        m_bMatchMakeStart = true;
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        string name = characterInfo.Name;
        m_pInvenData.strName = characterInfo.Name;
        // The instance id is always sent as 0.
        m_pInvenData.m_nInstaceID = 0;
        m_pInvenData.CharacterGeneralTypeCode = characterInfo.GeneralTypeCode;
        m_pInvenData.m_nLevel = characterInfo.Level;
        m_pInvenData.m_nGuardianLevel = characterInfo.GuardianLevel;
        foreach (AvatarInfo item in characterInfo.AvatarRack)
        {
            if (item.IsEquipCheck)
            {
                m_pInvenData.AvatarRack.Add(item);
            }
        }
        foreach (ItemInfo itemInfo in characterInfo.ItemRack)
        {
            if (itemInfo.IsEquipCheck)
            {
                m_pInvenData.ItemRack.Add(itemInfo);
            }
        }
        foreach (ItemInfo guardianStone in characterInfo.GuardianStones)
        {
            if (guardianStone.IsEquipCheck)
            {
                m_pInvenData.GuardianStones.Add(guardianStone);
            }
        }
        foreach (SkillInfo activeSkill in characterInfo.ActiveSkillRack)
        {
            if (activeSkill.IsEquip)
            {
                m_pInvenData.ActiveSkillRack.Add(activeSkill);
            }
        }
        foreach (SkillInfo passiveSkill in characterInfo.PassiveSkillRack)
        {
            if (passiveSkill.IsEquip)
            {
                m_pInvenData.PassiveSkillRack.Add(passiveSkill);
            }
        }
        foreach (SkillInfo guardianSkill in characterInfo.GuardianSkillRack)
        {
            if (guardianSkill.IsEquip)
            {
                m_pInvenData.GuardianSkillRack.Add(guardianSkill);
            }
        }
        foreach (OptionData optionData in characterInfo.SetItemEffectRack)
        {
            m_pInvenData.SetItemEffectRack.Add(optionData);
        }
        // JsonUtility writes only fields that Unity can serialize. The result is serialized to
        // bytes and then LZ4-compressed, so a reader must decompress before parsing.
        string data = JsonUtility.ToJson(m_pInvenData);
        byte[] array = EodNetworkManager.Get.Serialize(data);
        array = LZ4Compressor.Compress(array);
        // Registers the player name and the compressed blob, together with a fixed game server
        // endpoint and user key, on the client, creating the client if needed.
        CmdSetUserInfo("127.0.0.1", int.Parse("8080"), 1234L, name, array);
        // Connects to the occupation server and asks for the list. SetCmdOccupationTeamJoin and
        // SetCmdOccupationTeamCreate later read GetOccupationServerInfo from this client and do
        // nothing when it returns null.
        CmdOccupationServerList(OccupationServerIP, m_nOccupationServerPort);
        // Runs after serialization, so the leader flag that AddMyOccupationData resets does not
        // change the bytes already handed to the client.
        AddMyOccupationData(m_pInvenData);
    }

    /// <summary>
    /// The only place the client is created. An existing client is reused and only its user info is
    /// replaced.
    /// </summary>
    private void CmdSetUserInfo(string game_server_ip, int game_server_port, long user_key, string user_nick, byte[] user_data)
    {
        if (mRSampleClient == null)
        {
            mRSampleClient = new ExOccupationClient();
        }
        mRSampleClient.SetUserInfo(game_server_ip, game_server_port, user_key, user_nick, user_data);
    }

    /// <summary>
    /// End is called before Begin so that any earlier connection is closed before the client
    /// reconnects to the list server.
    /// </summary>
    private void CmdOccupationServerList(string ip, int port)
    {
        if (mRSampleClient != null)
        {
            mRSampleClient.End();
            mRSampleClient.Begin(ip, port);
            mRSampleClient.RqOccupationServerList();
        }
    }

    /// <summary>
    /// With no CharacterInfo for the selected character, the saved record is deleted and no rejoin
    /// happens. Otherwise the order matters: SetPlayerInfo creates and connects the client before
    /// SetCmdOccupationTeamJoin uses it.
    /// </summary>
    public void SetReJoinOccupationTeam(COccupationTeamData pOccupationTeamData)
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo == null)
        {
            COccupationTeamData pClass = new COccupationTeamData();
            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eOccupationTeamData, pClass, Character.eClass.InValid);
        }
        else
        {
            // The selected character takes the name from the saved record, so the name sent by
            // SetPlayerInfo matches the one the party knows.
            characterInfo.Name = pOccupationTeamData.m_strName;
            RejoinBaseMyUserData(pOccupationTeamData);
            SetPlayerInfo();
            EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eOccupationMode;
            SetRejoinSetMode(pOccupationTeamData.m_nTeamType);
            SetCmdOccupationTeamJoin(pOccupationTeamData.m_nPartyNo, pOccupationTeamData.m_nTeamType);
        }
    }

    /// <summary>
    /// TeamType is stored even when no server info is available, in which case no join is sent. A
    /// join request that returns false makes the character select window handle the failed rejoin,
    /// if that window is open.
    /// </summary>
    public void SetCmdOccupationTeamJoin(int nPartyNo, int nTeamType)
    {
        int no = nPartyNo;
        int type = nTeamType;
        TeamType = nTeamType;
        OccupationServerInfo occupationServerInfo = mRSampleClient.GetOccupationServerInfo();
        if (occupationServerInfo != null)
        {
            // Reconnects from the list server to the chosen occupation server before sending the
            // join request.
            mRSampleClient.End();
            mRSampleClient.Begin(occupationServerInfo.mIP, occupationServerInfo.mPort);
            EodLogManager.Get.LogToGUI("mRSampleClient.Begin(info.mIP, info.mPort);", this);
            EodLogManager.Get.LogToGUI("mRSampleClient.mSocket -----> " + mRSampleClient.mSocket, this);
            bool bJoin = mRSampleClient.RqOccupationTeamJoin(no, type);
            if (!bJoin)
            {
                EodUICharacterSelect eodUICharacterSelect = EodUIManager.Get.GetUIUnit("SelectCharacter") as EodUICharacterSelect;
                if (eodUICharacterSelect != null)
                {
                    eodUICharacterSelect.RejoinOccupationFailNetSeletPlayerCharacter();
                }
            }
        }
    }

    /// <summary>
    /// Unlike the join path, TeamType is only stored when a server is available.
    /// </summary>
    public void SetCmdOccupationTeamCreate(int nType)
    {
        OccupationServerInfo occupationServerInfo = mRSampleClient.GetOccupationServerInfo();
        if (occupationServerInfo != null)
        {
            TeamType = nType;
            mRSampleClient.End();
            mRSampleClient.Begin(occupationServerInfo.mIP, occupationServerInfo.mPort);
            mRSampleClient.RqOccupationTeamCreate(nType);
        }
    }

    public void SetOccupationKill(string strDeadName)
    {
        if (mRSampleClient != null)
        {
            mRSampleClient.RqOccupationKill(strDeadName);
        }
    }

    /// <summary>
    /// Only the party leader assigns keys. The base is 100000 for team 1 and 200000 for any other
    /// team. The leader gets the base itself, and the others get base+1, base+2 and so on in
    /// dictionary enumeration order. Example: a team-2 leader with two members sends 200000, 200001
    /// and 200002.
    /// </summary>
    public void Send_MakeEntityKey()
    {
        COccupationUserData occupationUserData = GetOccupationUserData(MyName);
        if (occupationUserData != null && occupationUserData.m_bPartyMaster)
        {
            int nBaseKey = 100000;
            nBaseKey = ((occupationUserData.m_nTeamNo != 1) ? 200000 : 100000);
            List<COccupationUserData> listOccupationUserData = GetListOccupationUserData(occupationUserData.m_nTeamNo);
            int nIndex = 1;
            foreach (COccupationUserData item in listOccupationUserData)
            {
                int nEntityKey = 0;
                if (item.strName == MyName)
                {
                    nEntityKey = nBaseKey;
                    // Only the leader's own key is stored locally; the other members' keys are
                    // only sent.
                    item.m_nEntityKey = nEntityKey;
                }
                else
                {
                    nEntityKey = nBaseKey + nIndex++;
                }
                Send_EntityKeyInfo(item.strName, nEntityKey);
            }
        }
    }

    public void AllRemoveTeamUserData()
    {
        m_dicOccupationUserData.Clear();
        m_dicOccupationCharacterInfo.Clear();
    }

    /// <summary>
    /// The player's own entry is never removed here. For anyone else, both dictionaries are pruned
    /// and the matching window drops the entity, disables the start and searching controls and
    /// redraws the invite slots for the current team type.
    /// </summary>
    public void RemoveTeamUserData(string strName)
    {
        if (strName != MyName)
        {
            if (m_dicOccupationUserData.ContainsKey(strName))
            {
                m_dicOccupationUserData.Remove(strName);
            }
            if (m_dicOccupationCharacterInfo.ContainsKey(strName))
            {
                m_dicOccupationCharacterInfo.Remove(strName);
            }
            EodUIOccupationBattleMatching eodUIOccupationBattleMatching = EodUIManager.Get.GetUIUnit("OccupationBattleMatching") as EodUIOccupationBattleMatching;
            if (eodUIOccupationBattleMatching != null)
            {
                eodUIOccupationBattleMatching.RemoveEntity(strName);
                eodUIOccupationBattleMatching.ActiveGameStartButton(false);
                eodUIOccupationBattleMatching.ActiveMatchSearching(false);
                eodUIOccupationBattleMatching.ShowInviteState(Get.TeamType);
            }
        }
    }

    /// <summary>
    /// Team 0 maps to Blue and 1 to Red, and any other value falls back to Blue. SetForceTeam uses
    /// a different mapping (1 to Blue), so the two are not interchangeable.
    /// </summary>
    public EodEntity.eForce GetTeamForce(int nTeam)
    {
        EodEntity.eForce result = EodEntity.eForce.Blue;
        switch (nTeam)
        {
            case 0:
                result = EodEntity.eForce.Blue;
                break;
            case 1:
                result = EodEntity.eForce.Red;
                break;
        }
        return result;
    }

    /// <summary>
    /// Within the given party exactly the named player is flagged as leader; players in other
    /// parties are left untouched. The window is told whether the leader is the local player.
    /// </summary>
    public void SetPartyLeader(int nPartyNo, string strLeaderName)
    {
        foreach (COccupationUserData value in m_dicOccupationUserData.Values)
        {
            if (value.m_nPartyNo == nPartyNo)
            {
                if (value.strName == strLeaderName)
                {
                    value.m_bPartyMaster = true;
                }
                else
                {
                    value.m_bPartyMaster = false;
                }
            }
        }
        bool bSet = false;
        if (strLeaderName == m_strMyName)
        {
            bSet = true;
        }
        EodUIOccupationBattleMatching eodUIOccupationBattleMatching = EodUIManager.Get.GetUIUnit("OccupationBattleMatching") as EodUIOccupationBattleMatching;
        if (eodUIOccupationBattleMatching != null)
        {
            eodUIOccupationBattleMatching.SetLeaderInfo(bSet, strLeaderName);
        }
    }

    /// <summary>
    /// Only sets the flag and never clears it on other players, so earlier leaders keep theirs.
    /// </summary>
    public void SetTeamLeader(string strLeaderName)
    {
        foreach (COccupationUserData value in m_dicOccupationUserData.Values)
        {
            if (value.strName == strLeaderName)
            {
                value.m_bPartyMaster = true;
            }
        }
    }

    /// <summary>
    /// Rebuilds a CharacterInfo from received user data, casting the stored class integer to
    /// Character.eClass. An existing entry with the same name is overwritten.
    /// </summary>
    private void CreateCharacterInfo(COccupationUserData pUserData)
    {
        CharacterInfo characterInfo = new CharacterInfo();
        characterInfo.ClassType = (Character.eClass)pUserData.m_eClassType;
        characterInfo.GeneralTypeCode = pUserData.CharacterGeneralTypeCode;
        characterInfo.Name = pUserData.strName;
        characterInfo.Level = pUserData.m_nLevel;
        characterInfo.GuardianLevel = pUserData.m_nGuardianLevel;
        foreach (AvatarInfo item in pUserData.AvatarRack)
        {
            characterInfo.AvatarRack.Add(item);
        }
        foreach (ItemInfo itemInfo in pUserData.ItemRack)
        {
            characterInfo.ItemRack.Add(itemInfo);
        }
        foreach (ItemInfo guardianStone in pUserData.GuardianStones)
        {
            characterInfo.GuardianStones.Add(guardianStone);
        }
        foreach (SkillInfo activeSkill in pUserData.ActiveSkillRack)
        {
            characterInfo.ActiveSkillRack.Add(activeSkill);
        }
        foreach (SkillInfo passiveSkill in pUserData.PassiveSkillRack)
        {
            characterInfo.PassiveSkillRack.Add(passiveSkill);
        }
        foreach (SkillInfo guardianSkill in pUserData.GuardianSkillRack)
        {
            characterInfo.GuardianSkillRack.Add(guardianSkill);
        }
        foreach (OptionData optionData in pUserData.SetItemEffectRack)
        {
            characterInfo.SetItemEffectRack.Add(optionData);
        }
        m_dicOccupationCharacterInfo[pUserData.strName] = characterInfo;
    }

    /// <summary>
    /// Players count as teammates when their m_eForce values match. The result is false if either
    /// name is unknown.
    /// </summary>
    public bool IsMyTeam(string strCreateUserName)
    {
        bool result = false;
        COccupationUserData occupationUserData = GetOccupationUserData(MyName);
        COccupationUserData occupationUserData2 = GetOccupationUserData(strCreateUserName);
        if (occupationUserData != null && occupationUserData2 != null && occupationUserData.m_eForce == occupationUserData2.m_eForce)
        {
            result = true;
        }
        return result;
    }

    public COccupationUserData GetOccupationUserData(string strName)
    {
        if (!m_dicOccupationUserData.ContainsKey(strName))
        {
            return null;
        }
        return m_dicOccupationUserData[strName];
    }

    public CharacterInfo GetCharacterInfo(string strName)
    {
        if (!m_dicOccupationCharacterInfo.ContainsKey(strName))
        {
            return null;
        }
        return m_dicOccupationCharacterInfo[strName];
    }

    /// <summary>
    /// Filters by team number, not by force, and returns an empty list when nobody matches.
    /// </summary>
    public List<COccupationUserData> GetListOccupationUserData(int nTeamNo)
    {
        List<COccupationUserData> list = new List<COccupationUserData>();
        foreach (COccupationUserData value in m_dicOccupationUserData.Values)
        {
            if (value.m_nTeamNo == nTeamNo)
            {
                list.Add(value);
            }
        }
        return list;
    }

    /// <summary>
    /// Counts every player whose force equals the local player's, including the local player.
    /// Example: with entries Blue (the local player), Blue and Red, the result is 2. It returns 0
    /// when the player's own entry is missing.
    /// </summary>
    public int GetMyTeamCount()
    {
        COccupationUserData occupationUserData = GetOccupationUserData(MyName);
        if (occupationUserData == null)
        {
            return 0;
        }
        int num = 0;
        foreach (COccupationUserData value in m_dicOccupationUserData.Values)
        {
            if (value.m_eForce == occupationUserData.m_eForce)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Puts the player's own record back after the dictionaries were cleared. It has no effect if
    /// the name is still present or no record was built.
    /// </summary>
    public void ReSetMyInfo()
    {
        if (m_pInvenData != null)
        {
            AddMyOccupationData(m_pInvenData);
        }
    }

    /// <summary>
    /// The first insert of the player's own record clears its leader flag and builds its
    /// CharacterInfo, but no UI entity is created for it.
    /// </summary>
    public void AddMyOccupationData(COccupationUserData pUserData)
    {
        if (!m_dicOccupationUserData.ContainsKey(pUserData.strName))
        {
            pUserData.m_bPartyMaster = false;
            m_dicOccupationUserData[pUserData.strName] = pUserData;
            CreateCharacterInfo(pUserData);
        }
    }

    /// <summary>
    /// Team 1 becomes Blue and every other team number becomes Red.
    /// </summary>
    public void SetForceTeam(COccupationUserData pUserData)
    {
        if (pUserData.m_nTeamNo == 1)
        {
            pUserData.m_eForce = (int)EodEntity.eForce.Blue;
        }
        else
        {
            pUserData.m_eForce = (int)EodEntity.eForce.Red;
        }
    }

    /// <summary>
    /// A new name gets its data, a CharacterInfo and, by default, a UI entity. A known name only
    /// has its user data replaced; its CharacterInfo is kept and no UI is created.
    /// </summary>
    public void AddOccupationUserData(COccupationUserData pUserData, bool bCreateEntity = true)
    {
        if (!m_dicOccupationUserData.ContainsKey(pUserData.strName))
        {
            m_dicOccupationUserData[pUserData.strName] = pUserData;
            CreateCharacterInfo(pUserData);
            if (bCreateEntity)
            {
                CreatePlayerEntity(pUserData.strName);
            }
        }
        else
        {
            m_dicOccupationUserData[pUserData.strName] = pUserData;
        }
    }

    public void CreatePlayerEntity(string strName)
    {
        if (m_dicOccupationUserData.ContainsKey(strName))
        {
            COccupationUserData pUserData = m_dicOccupationUserData[strName];
            // Indexed without a check, so a user entry without a CharacterInfo throws
            // KeyNotFoundException.
            CharacterInfo pCharacterInfo = m_dicOccupationCharacterInfo[strName];
            EodUIOccupationBattleMatching eodUIOccupationBattleMatching = EodUIManager.Get.GetUIUnit("OccupationBattleMatching") as EodUIOccupationBattleMatching;
            if (eodUIOccupationBattleMatching != null)
            {
                eodUIOccupationBattleMatching.CreateOccupationUIPlayer(pUserData, pCharacterInfo);
            }
        }
    }

    public void InitLeaderSetting()
    {
        EodUIOccupationBattleMatching eodUIOccupationBattleMatching = EodUIManager.Get.GetUIUnit("OccupationBattleMatching") as EodUIOccupationBattleMatching;
        if (eodUIOccupationBattleMatching != null)
        {
            eodUIOccupationBattleMatching.IniFirstLeader(MyName);
        }
    }

    /// <summary>
    /// This and the following Cmd wrappers send nothing when no client exists.
    /// </summary>
    public void CmdOccupationMatchingStart()
    {
        if (mRSampleClient != null)
        {
            mRSampleClient.RqOccupationMatchingStart();
        }
    }

    public void SetRqTeamLeave()
    {
        if (mRSampleClient != null)
        {
            mRSampleClient.RqTeamLeave();
        }
    }

    private void CmdDisconnectServer()
    {
        if (mRSampleClient != null)
        {
            mRSampleClient.End();
        }
    }

    /// <summary>
    /// The network mode is set before the scene loads so that the loaded scene sees occupation
    /// mode.
    /// </summary>
    public void InitInGamePlay()
    {
        EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eOccupationMode;
        EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.LocalField, PelveBex.EvilOfDarkness.TableEnum.eInGameMode.OccupationMode);
    }

    /// <summary>
    /// Logs on both branches so a missing client shows up in the on-screen log.
    /// </summary>
    public void CmdRqOccupationReadyComplete()
    {
        if (mRSampleClient != null)
        {
            EodLogManager.Get.LogToGUI("mRSampleClient.RqOccupationReadyComplete()", this);
            mRSampleClient.RqOccupationReadyComplete();
        }
        else
        {
            EodLogManager.Get.LogToGUI("CmdRqOccupationReadyComplete()::mRSampleClient == null", this);
        }
    }

    public void CmdRqOccupationCountdownComplete()
    {
        if (mRSampleClient != null)
        {
            EodLogManager.Get.LogToGUI("mRSampleClient.RqOccupationCountdownComplete()", this);
            mRSampleClient.RqOccupationCountdownComplete();
        }
        else
        {
            EodLogManager.Get.LogToGUI("CmdRqOccupationCountdownComplete()::mRSampleClient == null", this);
        }
    }

    public void CmdOccupationState(int state)
    {
        if (mRSampleClient != null)
        {
            mRSampleClient.RqOccupationState(state);
        }
    }

    /// <summary>
    /// Every Send_* method goes through here. Data is dropped without notice when no client exists.
    /// </summary>
    private void CmdSendPlayData(int enum_value, byte[] data)
    {
        if (mRSampleClient != null)
        {
            mRSampleClient.RqSendPlayData(ref data, enum_value);
        }
    }

    public void Send_TestInfo(string strUserName, int nMakeEntityKey)
    {
        ENet_OccupationData enum_value = ENet_OccupationData.eSend_Test;
        Send_EntityBaseData obj = new Send_EntityBaseData();
        obj.m_strUserName = strUserName;
        obj.m_nEntityKey = nMakeEntityKey;
        byte[] array = EodNetworkManager.Get.Serialize(obj);
        CmdSendPlayData((int)enum_value, array);
    }

    public void Send_EntityKeyInfo(string strUserName, int nMakeEntityKey)
    {
        ENet_OccupationData enum_value = ENet_OccupationData.eSend_MakeEntityKey;
        Send_EntityBaseData obj = new Send_EntityBaseData();
        obj.m_strUserName = strUserName;
        obj.m_nEntityKey = nMakeEntityKey;
        EodLogManager.Get.LogToGUI("Send_EntityKeyInfo(string strUserName, int nMakeEntityKey)" + nMakeEntityKey, this);
        byte[] array = EodNetworkManager.Get.Serialize(obj);
        CmdSendPlayData((int)enum_value, array);
    }

    /// <summary>
    /// Positions and Euler angles are multiplied by 100 and truncated toward zero. For example, x =
    /// 1.234 becomes 123 and -0.567 becomes -56. Life is sent only when answering a rejoin;
    /// otherwise -1 marks it as absent.
    /// </summary>
    public void Send_CreatePlayer(EodEntity pEntity, bool bRejoinAnswer = false)
    {
        EodLogManager.Get.LogToGUI("Send_CreatePlayer()::pEntity.Name = " + pEntity.Name, this);
        EodLogManager.Get.LogToGUI("pEntity._EntityKey = " + pEntity._EntityKey, this);
        ENet_OccupationData enum_value = ENet_OccupationData.eSend_CreatePlayer;
        Send_CreatePlayerData obj = new Send_CreatePlayerData();
        obj.m_strUserName = pEntity.Name;
        obj.m_nMakeEntityKey = pEntity._EntityKey;
        Vector3 eulerAngles = pEntity.Rotation.eulerAngles;
        obj.m_PosX = (int)(pEntity.Position.x * 100f);
        obj.m_PosY = (int)(pEntity.Position.y * 100f);
        obj.m_PosZ = (int)(pEntity.Position.z * 100f);
        obj.m_RotateX = (int)(eulerAngles.x * 100f);
        obj.m_RotateY = (int)(eulerAngles.y * 100f);
        obj.m_RotateZ = (int)(eulerAngles.z * 100f);
        if (bRejoinAnswer)
        {
            obj.m_fLife = pEntity.GetCombateAblility().Life;
        }
        else
        {
            obj.m_fLife = -1f;
        }
        obj.m_bRejoinAnswer = bRejoinAnswer;
        byte[] array = EodNetworkManager.Get.Serialize(obj);
        CmdSendPlayData((int)enum_value, array);
    }

    public void Send_QuestPlayerInfo(string strMyName)
    {
        ENet_OccupationData enum_value = ENet_OccupationData.eSend_QuestPlayerInfo;
        Send_EntityBaseData obj = new Send_EntityBaseData();
        obj.m_strUserName = strMyName;
        byte[] array = EodNetworkManager.Get.Serialize(obj);
        CmdSendPlayData((int)enum_value, array);
    }

    public void Send_QuestGamePlayTime()
    {
        ENet_OccupationData enum_value = ENet_OccupationData.eSend_QuestGamePlayTime;
        Send_EntityBaseData obj = new Send_EntityBaseData();
        byte[] array = EodNetworkManager.Get.Serialize(obj);
        CmdSendPlayData((int)enum_value, array);
    }

    public void Send_AnswerGamePlayTime(float fPlayTime)
    {
        ENet_OccupationData enum_value = ENet_OccupationData.eSend_AnswerGamePlayTime;
        Send_GamePlayTime obj = new Send_GamePlayTime();
        obj.m_fPlayTime = fPlayTime;
        byte[] array = EodNetworkManager.Get.Serialize(obj);
        CmdSendPlayData((int)enum_value, array);
    }

    /// <summary>
    /// A null entity is logged and nothing is sent. Keys below 100000 are logged but still sent.
    /// The direction is the Y Euler angle times 100, so 270.5 degrees becomes 27050. Any nonzero
    /// skill code sends a move speed of -1 instead of the real speed. A bombbit key of -1 marks a
    /// player move.
    /// </summary>
    public void SendNetEntityActMove(EodEntity pEntity, int nIndex, int nSkillCode = 0, bool bDirectMove = true)
    {
        ENet_OccupationData enum_value = ENet_OccupationData.eSend_EntityActMove;
        Send_EntityActMoveData obj = new Send_EntityActMoveData();
        if (pEntity != null)
        {
            obj.m_nEntityKey = pEntity._EntityKey;
            obj.m_nBombbitEntityKey = -1;
            if (pEntity._EntityKey < 100000)
            {
                EodLogManager.Get.LogToGUI("Error - SendNetEntityActMove()::pEntity._EntityKey < 100000", this);
            }
            obj.m_PosX = (int)(pEntity.Position.x * 100f);
            obj.m_PosY = (int)(pEntity.Position.y * 100f);
            obj.m_PosZ = (int)(pEntity.Position.z * 100f);
            float y = pEntity.Rotation.eulerAngles.y;
            obj.m_nDirect = (int)(y * 100f);
            if (nSkillCode != 0)
            {
                obj.m_nMoveSpeed = -1;
            }
            else
            {
                obj.m_nMoveSpeed = (int)(pEntity.GetCombateAblility().MoveSpeedPerSec * 100f);
            }
            // Ratios are sent as percentages, so 1.0 becomes 100 and 1.25 becomes 125.
            obj.m_nMoveSpeedRatio = (int)(pEntity.GetCombateAblility().MoveSpeedRatio * 100f);
            obj.m_nAttackSpeedRatio = (int)(pEntity.GetCombateAblility().AttackRatio * 100f);
            obj.m_nActionCode = nSkillCode;
            obj.m_nPacktetIndex = nIndex;
            obj.m_bDirectMove = bDirectMove;
            byte[] array = EodNetworkManager.Get.Serialize(obj);
            CmdSendPlayData((int)enum_value, array);
        }
        else
        {
            EodLogManager.Get.LogToGUI("Error - SendNetEntityActMove()::pEntity == null", this);
        }
    }

    /// <summary>
    /// pDefenderEntity must not be null; the servant owner key is read from it.
    /// </summary>
    public void Send_DamageNetUIData(int nServantKey, EodEntity pDefenderEntity, int nDamage, float fMaxLife, float fLife, bool bCritical, bool bNormalColor)
    {
        ENet_OccupationData enum_value = ENet_OccupationData.eSend_DamageUIData;
        Send_DamageUIData obj = new Send_DamageUIData();
        obj.m_nEntityKey = pDefenderEntity._EntityKey;
        obj.m_nServantOwnerKey = pDefenderEntity.m_pOwnerPlayerEntityKey;
        obj.m_nServantCountIndex = nServantKey;
        obj.m_nDamaged = nDamage;
        obj.m_fMaxLife = fMaxLife;
        obj.m_fLife = fLife;
        obj.m_bIsCritical = bCritical;
        obj.m_bIsNormalColor = bNormalColor;
        byte[] array = EodNetworkManager.Get.Serialize(obj);
        CmdSendPlayData((int)enum_value, array);
    }

    public void SendNetLifeChange(int nEntityKey, float fNowLife, float fMaxLife)
    {
        ENet_OccupationData enum_value = ENet_OccupationData.eSend_LifeChangeData;
        Send_HpRegenData obj = new Send_HpRegenData();
        obj.m_nEntityKey = nEntityKey;
        obj.m_fMaxLife = fMaxLife;
        obj.m_fNowLife = fNowLife;
        byte[] array = EodNetworkManager.Get.Serialize(obj);
        CmdSendPlayData((int)enum_value, array);
    }

    /// <summary>
    /// All three vectors and the half height are multiplied by 100 and truncated to integers, as in
    /// the other sends.
    /// </summary>
    public void Send_EntityNetDieData(int nDieEntityKey, int nAttackerEntityKey, Vector3 vMonsterPos, Vector3 vRight, Vector3 vLeft, float fMonsterHalfHeight, bool bMultyPlayer)
    {
        ENet_OccupationData enum_value = ENet_OccupationData.eSend_EntityDieData;
        Send_PlayerDieData obj = new Send_PlayerDieData();
        obj.m_nDieEntityKey = nDieEntityKey;
        obj.m_nAttackerEntityKey = nAttackerEntityKey;
        obj.m_nMonsterPosX = (int)(vMonsterPos.x * 100f);
        obj.m_nMonsterPosY = (int)(vMonsterPos.y * 100f);
        obj.m_nMonsterPosZ = (int)(vMonsterPos.z * 100f);
        obj.m_nRightX = (int)(vRight.x * 100f);
        obj.m_nRightY = (int)(vRight.y * 100f);
        obj.m_nRightZ = (int)(vRight.z * 100f);
        obj.m_nLeftX = (int)(vLeft.x * 100f);
        obj.m_nLeftY = (int)(vLeft.y * 100f);
        obj.m_nLeftZ = (int)(vLeft.z * 100f);
        obj.m_nMonsterHalfHeight = (int)(fMonsterHalfHeight * 100f);
        obj.m_bMultyPlayer = bMultyPlayer;
        byte[] array = EodNetworkManager.Get.Serialize(obj);
        CmdSendPlayData((int)enum_value, array);
    }

    public void SendNetReviveStart(int nEntitykey)
    {
        EodLogManager.Get.LogToGUI("SendNetReviveStart()::nEntitykey = " + nEntitykey, this);
        ENet_OccupationData enum_value = ENet_OccupationData.eSend_ReviveStartData;
        SendReviveData obj = new SendReviveData();
        obj.m_nEntityKey = nEntitykey;
        byte[] array = EodNetworkManager.Get.Serialize(obj);
        CmdSendPlayData((int)enum_value, array);
    }

    public void SendNetOptionCreate(int nEntityKey, int nBaseOption, float fDuration, float fValue)
    {
        ENet_OccupationData enum_value = ENet_OccupationData.eSend_OptionCreate;
        OptionCreateNetData obj = new OptionCreateNetData();
        obj.m_nEntityKey = nEntityKey;
        obj.m_nBaseOption = nBaseOption;
        obj.m_fDuration = fDuration;
        obj.m_fValue = fValue;
        byte[] array = EodNetworkManager.Get.Serialize(obj);
        CmdSendPlayData((int)enum_value, array);
    }

    public void SendNetEffectCreate(string strPrefab, int nEntityKey, float fDuration, bool bOwnerDieCheck = true)
    {
        ENet_OccupationData enum_value = ENet_OccupationData.eSend_EffectCreate;
        Send_EffectCreateData obj = new Send_EffectCreateData();
        obj.m_strEffectPrefab = strPrefab;
        obj.m_nEntityKey = nEntityKey;
        obj.m_fDuration = fDuration;
        obj.m_bOwnerDieCheck = bOwnerDieCheck;
        byte[] array = EodNetworkManager.Get.Serialize(obj);
        CmdSendPlayData((int)enum_value, array);
    }

    public void SendRemoveNetEffect(int nEntitykey)
    {
        ENet_OccupationData enum_value = ENet_OccupationData.eSend_RemoveEffect;
        Send_EntityBaseData obj = new Send_EntityBaseData();
        obj.m_nEntityKey = nEntitykey;
        byte[] array = EodNetworkManager.Get.Serialize(obj);
        CmdSendPlayData((int)enum_value, array);
    }

    public void SendNetBombbitCreate(int nOwnerKey, int nBombbitKey, string strPrefab, Vector3 vPosition, string strBombEffectName, float fDamageRange)
    {
        ENet_OccupationData enum_value = ENet_OccupationData.eSend_BombbitCreateData;
        Send_BombbitCreateData obj = new Send_BombbitCreateData();
        obj.m_nOwnerKey = nOwnerKey;
        obj.m_nBombbitKey = nBombbitKey;
        obj.m_strPrefab = strPrefab;
        obj.m_nPosX = (int)(vPosition.x * 100f);
        obj.m_nPosY = (int)(vPosition.y * 100f);
        obj.m_nPosZ = (int)(vPosition.z * 100f);
        obj.m_strBombEffectName = strBombEffectName;
        obj.m_fBombDamageRange = fDamageRange;
        byte[] array = EodNetworkManager.Get.Serialize(obj);
        CmdSendPlayData((int)enum_value, array);
    }

    /// <summary>
    /// Shares the player move message type, but m_nEntityKey carries the owner key and
    /// m_nBombbitEntityKey the bombbit. The ratios are fixed at 100 (meaning 1.0) and the packet
    /// index at -1, and m_bDirectMove keeps its default. A null bombbit sends nothing and logs
    /// nothing.
    /// </summary>
    public void SendNetBombbitEntityActMove(int nOwnerKey, EodBombbitEntity pEntity, int nIndex, int nActCode)
    {
        ENet_OccupationData enum_value = ENet_OccupationData.eSend_EntityActMove;
        Send_EntityActMoveData obj = new Send_EntityActMoveData();
        if (pEntity != null)
        {
            obj.m_nEntityKey = nOwnerKey;
            obj.m_nBombbitEntityKey = pEntity.m_nEntityKey;
            obj.m_PosX = (int)(pEntity.transform.position.x * 100f);
            obj.m_PosY = (int)(pEntity.transform.position.y * 100f);
            obj.m_PosZ = (int)(pEntity.transform.position.z * 100f);
            float y = pEntity.transform.rotation.eulerAngles.y;
            obj.m_nDirect = (int)(y * 100f);
            // The speed comes from the bombbit's table value multiplied by 100, not from combat
            // ability.
            obj.m_nMoveSpeed = (int)(pEntity.BombbitTable.moveSpeed * 100f);
            obj.m_nMoveSpeedRatio = 100;
            obj.m_nAttackSpeedRatio = 100;
            obj.m_nActionCode = nActCode;
            obj.m_nPacktetIndex = -1;
            byte[] array = EodNetworkManager.Get.Serialize(obj);
            CmdSendPlayData((int)enum_value, array);
        }
    }

    /// <summary>
    /// The caller builds the payload, which is serialized as given.
    /// </summary>
    public void SendNetOptionBuffData(Send_OptionBuffData pData)
    {
        ENet_OccupationData enum_value = ENet_OccupationData.eSend_OptionBuffData;
        byte[] array = EodNetworkManager.Get.Serialize(pData);
        CmdSendPlayData((int)enum_value, array);
    }

    public void SendNetAddLife(int nEntityKey, float fAddLife)
    {
        ENet_OccupationData enum_value = ENet_OccupationData.eSend_AddLife;
        Send_AddLifeBuffData obj = new Send_AddLifeBuffData();
        obj.m_nEntityKey = nEntityKey;
        obj.m_fAddLife = fAddLife;
        byte[] array = EodNetworkManager.Get.Serialize(obj);
        CmdSendPlayData((int)enum_value, array);
    }

    /// <summary>
    /// While PingPlay is true, delta time accumulates and a ping goes out once it reaches
    /// m_fPingCheck. The counter resets to 0 rather than subtracting, so the overshoot is dropped.
    /// With a 10-second interval at 60 fps, that is about one ping every 600 frames.
    /// </summary>
    private void Update()
    {
        if (m_bPingPlay)
        {
            m_fPingTick += Time.deltaTime;
            if (m_fPingTick >= m_fPingCheck)
            {
                m_fPingTick = 0f;
                mRSampleClient.RqPing();
            }
        }
    }
}
