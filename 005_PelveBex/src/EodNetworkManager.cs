/*
 * Keeps the client's addresses and connections for the authentication, game, chatting, party,
 * ranking and occupation-war servers, plus a map from protocol code to network event handler.
 * Initialize must run first: it builds the handler map by reflection, sets up the fixed local,
 * development and test game connections from the developer test options, and fills the
 * authentication URL. After login, ReceiveLoginInformation fills each server list and passes the
 * endpoints on to the party, ranking, chat and occupation managers. Each server kind keeps an
 * array plus a current index, and its property reads through a bounds-checked getter that returns
 * null instead of throwing. Serialize and Dserialize wrap BinaryFormatter and return null on any
 * failure.
 */
using System;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

using PelveBex;
using static PelveBex.EvilOfDarkness.Client.Define.Network;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class EodNetworkManager : MonoBehaviour
{
	public static class GameObjectName
	{
        public const string Owner = "NetworkManager";
	}

	private Dictionary<eProtocolCode, IEodNetworkEvent> eventHandlers = new Dictionary<eProtocolCode, IEodNetworkEvent>();

	/// <summary>
	/// The dictionary indexer throws KeyNotFoundException when no handler is registered for
	/// protocolCode. The cast throws InvalidCastException when T does not match the handler's type.
	/// </summary>
	public T GetEventHandlerTest<T>(eProtocolCode protocolCode)
	{
		return (T)((object)this.eventHandlers[protocolCode]);
	}
	
	/// <summary>
	/// Each server kind pairs an array, built by its Setup method, with a current index. The
	/// indexed getters treat that index as untrusted, so an out-of-range index yields a null
	/// connection rather than an exception.
	/// </summary>
	ServerConnection authenticationServer;
	ServerConnection[] gameServers;
	ServerConnection localGameServer;
	ServerConnection developerGameServer;
	ServerConnection testGameServer;
	int currentGameServerIndex;
	ServerConnection[] chattingServers;
	int currentChattingServerIndex;
	ServerConnection[] partyServers;
	int currentPartyServerIndex;
	ServerConnection[] occupationWarServers;
	int currentOccupationServerIndex;
	ServerConnection[] rankingServers;
	int currentRankingServerIndex;

	/// <summary>
	/// Returns null when the list has not been set up or when Utility.IsValidArrayIndex rejects
	/// index. The same pattern repeats for the chatting, party, occupation and ranking getters
	/// below.
	/// </summary>
	public ServerConnection GetGameServer(int index)
	{
		if (gameServers == null) {
			return null;
		}
		if (!Utility.IsValidArrayIndex(index, gameServers.Length)) {
			return null;
		}
		return gameServers.Length > 0 ? gameServers [index] : null;
	}

	/// <summary>
	/// Replaces the whole array, so any session keys held by the previous connections are dropped
	/// with them.
	/// </summary>
	public void SetupGameServers(NetworkAddress[] addresses)
	{
		gameServers = ServerConnection.ToServerConnection (addresses);
	}

	public ServerConnection GetChattingServer(int index)
	{
		if (chattingServers == null) {
			return null;
		}
		if (!Utility.IsValidArrayIndex(index, chattingServers.Length)) {
			return null;
		}
		return chattingServers.Length > 0 ? chattingServers [index] : null;
	}

	public void SetupChattingServers(NetworkAddress[] addresses)
	{
		chattingServers = ServerConnection.ToServerConnection (addresses);
	}

	public ServerConnection GetPartyServer(int index)
	{
		if (partyServers == null) {
			return null;
		}
		if (!Utility.IsValidArrayIndex(index, partyServers.Length)) {
			return null;
		}
		return partyServers.Length > 0 ? partyServers [index] : null;
	}

	public void SetupPartyServers(NetworkAddress[] addresses)
	{
		partyServers = ServerConnection.ToServerConnection (addresses);
	}

	public ServerConnection GetOccupationServer(int index) {
		if (occupationWarServers == null) {
			return null;
		}
		if (!Utility.IsValidArrayIndex(index, occupationWarServers.Length)) {
			return null;
		}
		return occupationWarServers.Length > 0 ? occupationWarServers [index] : null;
	}

	public void SetupOccupationServers(NetworkAddress[] addresses)
	{
		occupationWarServers = ServerConnection.ToServerConnection (addresses);
	}

	public ServerConnection GetRankingServer(int index)
	{
		if (rankingServers == null) {
			return null;
		}
		if (!Utility.IsValidArrayIndex(index, rankingServers.Length)) {
			return null;
		}
		return rankingServers.Length > 0 ? rankingServers [index] : null;
	}

	public void SetupRankingServers(NetworkAddress[] addresses)
	{
		rankingServers = ServerConnection.ToServerConnection (addresses);
	}

	/// <summary>
	/// Only the authentication and game connections lose their session keys. The chatting, party,
	/// ranking and occupation connections are left untouched.
	/// </summary>
	public void Logout()
	{
		if (authenticationServer != null) {
			authenticationServer.sessionKey = string.Empty; 
		}
		if (gameServers != null) {
			foreach (ServerConnection conn in gameServers) {
				conn.sessionKey = string.Empty;
			}
		}
	}

    /// <summary>
    /// The index is stored unchecked. If recommendGameServerIndex falls outside the new list,
    /// GameServer returns null until the index is changed.
    /// </summary>
    public void ReceiveLoginInformation(NetworkAddress[] gameServers,
        NetworkAddress[] partyServers,
        NetworkAddress[] occupationWarServers,
        NetworkAddress[] rankingServers,
        NetworkAddress[] chattingServers,
        int recommendGameServerIndex)
    {
        this.SetupGameServers(gameServers);
        this.CurrentGameServerIndex = recommendGameServerIndex;

        if (partyServers != null)
        {
            // The loop overwrites the same two manager fields on every pass, so only the last
            // entry's address and port remain. For three entries, the party manager ends up
            // holding the third.
            foreach (var info in partyServers)
            {
                EodPartyClientManager.Get.PartyServerIP = info.address;
                EodPartyClientManager.Get.PartyServerPort = info.port;
            }
        }
        this.SetupPartyServers(partyServers);
        this.CurrentPartyServerIndex = 0;

        if (rankingServers != null)
        {
            foreach (var info in rankingServers)
            {
                EodRankServerManager.Get.m_rankServerIP = info.address;
                EodRankServerManager.Get.m_rankServerPort = info.port;
            }
        }
        this.SetupRankingServers(rankingServers);
        this.CurrentRankingServerIndex = 0;

        if (chattingServers != null)
        {
            // SetChatMasterPing runs once per entry, each time right after that entry's endpoint
            // is written.
            foreach (var info in chattingServers)
            {
                EodChatServerManager.Get.m_strServerNumber = info.address;
                EodChatServerManager.Get.m_portNumber = info.port;
                EodChatServerManager.Get.SetChatMasterPing();
            }
        }
        this.SetupChattingServers(chattingServers);
        this.CurrentChattingServerIndex = 0;

        // Occupation endpoints go only to EodOccupationManager; the occupation-war array and its
        // index are not touched here.
        if (occupationWarServers != null)
        {
            foreach (var info in occupationWarServers)
            {
                EodOccupationManager.Get.OccupationServerIP = info.address;
                EodOccupationManager.Get.OccupationServerPort = info.port;
            }
        }
    }

    /// <summary>
    /// Resolved through EodGameManager on every access, so the result is null-safe only once that
    /// manager and its NetworkManager exist.
    /// </summary>
    public static EodNetworkManager Get
    {
        get { return EodGameManager.Get.NetworkManager; }
    }

	bool isReady;
    /// <summary>
    /// Becomes true only at the end of Initialize, after the handler map and all server URLs are in
    /// place.
    /// </summary>
    public bool IsReady
	{
		get { return this.isReady;}
	}

	public ServerConnection AuthenticationServer
	{
		get { return this.authenticationServer; }
		set { this.authenticationServer = value; }
	}

	/// <summary>
	/// LocalMachine and Development always use their fixed connections, whatever the login lists
	/// hold. Publish uses the test connection only when forceConnectToGameServer is set. Every
	/// other case, including QA, BalanceTest and unforced Publish, falls through to the list entry
	/// at currentGameServerIndex.
	/// </summary>
	public ServerConnection GameServer 
	{
		get 
		{
			switch (EodGameManager.Get.developerTestOption.connectToServerType)
			{
			case eServiceRelease.LocalMachine:
				return this.localGameServer;
			case eServiceRelease.Development:
				return this.developerGameServer;
			case eServiceRelease.Publish:
				if (EodGameManager.Get.developerTestOption.forceConnectToGameServer)
				{
					return this.testGameServer;
				}
				break;
			}
			return this.GetGameServer(currentGameServerIndex);
		}
	}

	public int GameServerCount
	{
		get 
		{
			return this.gameServers != null ? this.gameServers.Length : 0;
		}
	}

	public int CurrentGameServerIndex
	{
		get { return this.currentGameServerIndex; }
		set { this.currentGameServerIndex = value; }
	}

	public ServerConnection ChattingServer
	{
        get { return this.GetChattingServer(currentChattingServerIndex); }
	}

	public int CurrentChattingServerIndex
	{
		get { return this.currentChattingServerIndex; }
		set { this.currentChattingServerIndex = value; }
	}

	public ServerConnection PartyServer
	{
		get { return this.GetPartyServer(currentPartyServerIndex); }
	}

	public int CurrentPartyServerIndex
	{
		get { return this.currentPartyServerIndex; }
		set { this.currentPartyServerIndex = value; }
	}

	public ServerConnection OccupationServer
	{
		get { return this.GetOccupationServer(currentOccupationServerIndex); }
	}

	public int CurrentOccupationServerIndex
	{
		get { return this.currentOccupationServerIndex; }
		set { this.currentOccupationServerIndex = value; }
	}

	public ServerConnection RankingServer
	{
		get { return this.GetRankingServer(currentRankingServerIndex); }
	}

	public int CurrentRankingServerIndex
	{
		get { return this.currentRankingServerIndex; }
		set { this.currentRankingServerIndex = value; }
	}

	string sessionKey;

	/// <summary>
	/// Handlers are registered before any URL is built. The developer server is randomized unless
	/// forceToConnect is set, while the test server always uses the explicit gameServerNumber.
	/// </summary>
	public void Initialize()
	{
		this.AddAllEvents();

        int serviceRegion = EodGameManager.Get.developerTestOption.connectServiceRegion;
        int serviceNode = EodGameManager.Get.developerTestOption.connectServiceNode;
        int gameServerNumber = EodGameManager.Get.developerTestOption.forceConnectGameServerNumber;
        bool forceToConnect = EodGameManager.Get.developerTestOption.forceConnectToGameServer;
        this.localGameServer = new ServerConnection();
		this.localGameServer.url = "http://localhost:24514/Index";
		this.developerGameServer = new ServerConnection();
        this.developerGameServer.url = this.GetServerAddressGame(EodGameManager.Get.developerTestOption.connectToServerType, serviceRegion, serviceNode, gameServerNumber, !forceToConnect);
		this.testGameServer = new ServerConnection();
        this.testGameServer.url = Address.Game.GetAddress(serviceRegion, serviceNode, gameServerNumber);
        this.InitServerInfo();
        this.isReady = true;
    }

    /// <summary>
    /// Reuses an existing authentication connection and overwrites only its url, so any session key
    /// it holds is kept.
    /// </summary>
    public void InitServerInfo()
    {
        if (this.authenticationServer == null)
        {
            this.authenticationServer = new ServerConnection();
        }

        eServiceRelease serviceType = EodGameManager.Get.developerTestOption.connectToServerType;
        int serviceRegion = EodGameManager.Get.developerTestOption.connectServiceRegion;
        int serviceNode = EodGameManager.Get.developerTestOption.connectServiceNode;
        this.authenticationServer.url = this.GetServerAddressAuthentication(serviceType, serviceRegion, serviceNode);
    }

    private void Start()
    {
        
    }

    /// <summary>
    /// Clearing first lets a repeat call rebuild the map rather than throwing on its own earlier
    /// entries.
    /// </summary>
    private void AddAllEvents()
    {
        this.eventHandlers.Clear();

        Assembly assembly = typeof(IEodNetworkEvent).Assembly;
        // Takes every concrete type in the interface's assembly that implements IEodNetworkEvent.
        var types = assembly.GetTypes()
            .Where(type => type != typeof(IEodNetworkEvent) && type.IsAbstract == false && typeof(IEodNetworkEvent).IsAssignableFrom(type))
            .ToArray();

        foreach (var type in types)
        {
            // Each handler gets its own new GameObject named after its type. AddComponent(type)
            // requires the type to be a Component.
            var instance = new GameObject(type.Name); 
            var component = instance.AddComponent(type) as IEodNetworkEvent;

            // Two handler types that report the same ProtocolCode stop registration with an
            // exception. Handlers added before the clash stay in the map.
            if (this.eventHandlers.ContainsKey(component.ProtocolCode))
            {
                string message = string.Format("Network event object already exist! (ProtocolCode : {0}, Protocol Name : {1})", (int)component.ProtocolCode, component.ProtocolCode.ToString());
                throw new Exception(message);
            }

            this.eventHandlers.Add(component.ProtocolCode, component);
        }
    }

    /// <summary>
    /// For LocalMachine and BalanceTest the url argument is ignored and the built-in address for
    /// the configured type, region and node is used. Every other service type takes url exactly as
    /// given.
    /// </summary>
    public void SetServerAddressAuthentication(string url)
    {
        if (this.authenticationServer == null)
        {
            this.authenticationServer = new ServerConnection();
        }

        if (EodGameManager.Get.developerTestOption.connectToServerType == eServiceRelease.LocalMachine 
            || EodGameManager.Get.developerTestOption.connectToServerType == eServiceRelease.BalanceTest)
        {
            eServiceRelease serviceType = EodGameManager.Get.developerTestOption.connectToServerType;
            int serviceRegion = EodGameManager.Get.developerTestOption.connectServiceRegion;
            int serviceNode = EodGameManager.Get.developerTestOption.connectServiceNode;
            this.authenticationServer.url = GetServerAddressAuthentication(serviceType, serviceRegion, serviceNode);
        }
        else {
            this.authenticationServer.url = url;
        }
    }

    /// <summary>
    /// Service types not listed in the switch return an empty string. For Publish, region and node
    /// index a two-dimensional table, so out-of-range values throw IndexOutOfRangeException.
    /// </summary>
    private string GetServerAddressAuthentication(eServiceRelease serviceType, int serviceRegion, int serviceNode)
    {
        string serverAddress = string.Empty;
        switch (serviceType)
        {
            case eServiceRelease.LocalMachine: serverAddress = "http://localhost:60468/Index"; break;
            case eServiceRelease.Development: serverAddress = "http://dev.gamehost.example:7200/Authentication/Index"; break;
            case eServiceRelease.QA: serverAddress = "http://rc.gamehost.example:7200/Authentication/Index"; break;
            case eServiceRelease.Publish: serverAddress = Address.Authentication.Publish[serviceRegion, serviceNode]; break;
            case eServiceRelease.BalanceTest: serverAddress = "http://192.168.0.210:7200/Authentication/Index"; break;
        }
        return serverAddress;
    }

    /// <summary>
    /// LocalMachine, Development, QA and BalanceTest ignore region, node and number. For Publish, a
    /// randomize value of true discards serverNumber in favor of a randomly drawn index.
    /// </summary>
    private string GetServerAddressGame(eServiceRelease serviceType, int serviceRegion, int serviceNode, int serverNumber, bool randomize)
    {
        string serverAddress = string.Empty;
        switch (serviceType)
        {
            case eServiceRelease.LocalMachine: serverAddress = "http://localhost:24514/Index"; break;
            case eServiceRelease.Development: serverAddress = "http://dev.gamehost.example:7200/Game/Index"; break;
            case eServiceRelease.QA: serverAddress = "http://rc.gamehost.example:7200/Game/Index"; break;
            case eServiceRelease.Publish:
                int gameServerNumber = serverNumber;
                if (randomize)
                {
                    int maxGameServerCount = Address.Game.Publish.GetLength(1);
                    gameServerNumber = RandomGenerator.Range(0, maxGameServerCount, false);
                }
                else
                {
                    gameServerNumber = serverNumber;
                }
                serverAddress = Address.Game.Publish[serviceRegion, serviceNode, gameServerNumber];
                break;
            case eServiceRelease.BalanceTest: serverAddress = "http://192.168.0.210:7200/Game/Index"; break;
        }
        return serverAddress;
    }

    /// <summary>
    /// Does nothing with fewer than two servers, since no different index would exist.
    /// UnityEngine.Random.Range(int, int) excludes its upper bound, so each draw is a valid index.
    /// The loop redraws until the result differs from the current one; with three servers and
    /// current index 1, it ends on 0 or 2.
    /// </summary>
    public void ChangeCurrentGameServerIndex()
	{
		if (this.gameServers != null && this.gameServers.Length > 1)
		{
			int newIndex = this.CurrentGameServerIndex;
			while (newIndex == this.CurrentGameServerIndex)
			{
				newIndex = UnityEngine.Random.Range(0, this.gameServers.Length);
			}

			this.CurrentGameServerIndex = newIndex;
		}
	}

    public byte[] Serialize(object obj, bool bDebug = false)
    {
        try
        {
            // The MemoryStream wraps a fixed 102,400-byte array and cannot grow. Output larger
            // than that throws inside the try, and the method returns null.
            byte[] data = new byte[1024 * 100];
            MemoryStream ms = new MemoryStream(data);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(ms, obj);
            // Position equals the number of bytes written, so only that prefix is copied out. A
            // 300-byte payload yields a 300-byte array.
            byte[] newData = new byte[ms.Position];
            Array.Copy(data, newData, ms.Position);
            return newData;
        }
        catch (System.Exception)
        {
        }
        return null;
    }

    /// <summary>
    /// Any failure, such as null input, truncated data or an unknown type, returns null. A caller
    /// therefore cannot tell a failure apart from data that held a serialized null.
    /// </summary>
    public object Dserialize(byte[] data)
    {
        try
        {
            MemoryStream ms = new MemoryStream(data);
            BinaryFormatter bf = new BinaryFormatter();            
            object result = bf.Deserialize(ms);
            return result;
        }
        catch (System.Exception)
        {
        }
        return null;
    }
}
