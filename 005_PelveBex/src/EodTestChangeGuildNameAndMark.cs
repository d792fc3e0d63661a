/*
 * Scripts a client-side guild test against the game server: it creates accounts for one guild
 * master and the configured members, logs each in, sets nicknames, loads player data, selects a
 * character and raises its level by cheat, and then runs a guild scenario. In that scenario the
 * master fetches or creates a guild and banishes member 0, member 0 logs back in and asks to join,
 * and the master logs back in and approves. Each request is a network event object whose
 * preTransfer delegate fills the request from the shared UserData and GuildData state, and whose
 * postComplete delegate copies the response back into that state. Handlers are appended to
 * networkEventHandlers in a fixed order, and each preTransfer reads values that an earlier
 * postComplete wrote. Changing the order can therefore send empty IDs or credentials.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Cheat;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Client.Test;

/// <summary>
/// Test driver whose public fields can be preset; Awake fills in any blank account names, nicknames
/// and guild name, and RegisterEventHandlers builds the request sequence from them.
/// </summary>
public class EodTestChangeGuildNameAndMark : EodTestBase
{	
	/// <summary>
	/// Master event instances are kept in fields so RegisterEventHandlers can append the same
	/// objects a second and third time; a repeated instance reads the master's state as it is when
	/// it runs.
	/// </summary>
	NetworkEventCreateAccount netEventCreateAccountUserGuildMaster;
	NetworkEventLoginUserByInput netEventLoginByInputGuildMaster;
	NetworkEventChangeNickname netEventChangeNicknameGuildMaster;
    NetworkEventGetPlayerData netEventGetPlayerDataGuildMaster;
    NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacterGuildMaster;
	NetworkEventCheatSetupCharacterLevel netEventSetupCharacterLevelGuildMaster;
	NetworkEventLogout netEventLogoutMaster;
	/// <summary>
	/// The master's account and player state, written by the master's postComplete handlers and
	/// read by every master-side request.
	/// </summary>
	public UserData userGuildMaster;

	/// <summary>
	/// One slot per entry in userGuildMembers, allocated in Awake and filled by
	/// MakeCharacterGuildMember; the slot index is also stored in each event's index field.
	/// </summary>
	NetworkEventCreateAccount[] netEventCreateAccountUserGuildMembers;
	NetworkEventLoginUserByInput[] netEventLoginByInputGuildMembers;
	NetworkEventChangeNickname[] netEventChangeNicknameGuildMembers;
	NetworkEventGetPlayerData[] netEventGetPlayerDataGuildMembers;
	NetworkEventSelectPlayerCharacter[] netEventSelectPlayerCharacterGuildMembers;
    NetworkEventCheatSetupCharacterLevel[] netEventSetupCharacterLevelGuildMembers;
	NetworkEventLogout[] netEventLogoutMembers;
    public UserData[] userGuildMembers;

    /// <summary>
    /// Both values go into every cheat-level request, for the master and for members alike; Awake
    /// raises the level to at least 30.
    /// </summary>
    public int forceSetupCharacterLevel;
    public int forceAddCharacterExperience;

	/// <summary>
	/// Guild events are created in RegisterEventHandlers; all of them act on the guild field and,
	/// except the join request, on the master's credentials.
	/// </summary>
	NetworkEventGetGuild netEventGetGuild;
	NetworkEventCreateGuild netEventCreateGuild;
	NetworkEventBanishGuildMember netEventBanishGuildMember;
	NetworkEventRequestJoinGuild netEventRequestJoinGuild;
	NetworkEventProcessJoinGuild netEventPocessJoinGuild;

	/// <summary>
	/// Guild state shared between the guild handlers; GetGuild and CreateGuild write it, and
	/// CreateGuild and RequestJoinGuild read it.
	/// </summary>
	public GuildData guild;

    protected override void Awake()
    {
		// Defaults are filled only where a value is missing, so values preset on the component are
		// kept.
		if (guild == null) guild = new GuildData();
		
		if (userGuildMaster == null)
        {
            userGuildMaster = new UserData();
        }
        if (string.IsNullOrEmpty (userGuildMaster.account.account)) userGuildMaster.account.account = "testguildmaster";	
        if (string.IsNullOrEmpty (userGuildMaster.account.nickname)) userGuildMaster.account.nickname = "대남정보국장";	

        // A null or empty member list becomes a one-slot array, so at least one member always
        // exists; the guild handlers and RegisterEventHandlers index member 0 without a check.
        if (userGuildMembers == null || userGuildMembers.Length == 0) userGuildMembers = new UserData[1];

		for (int i = 0; i < userGuildMembers.Length; ++i)
		{
			var user = userGuildMembers[i];

			// A null slot is replaced in the array itself, so every later userGuildMembers[index]
			// lookup finds an object.
			if (user == null) user = userGuildMembers[i] = new UserData();

			// Each member left blank, made here or assigned, gets its own numbered account name.
			// Nicknames differ by the appended index.
			if (string.IsNullOrEmpty (user.account.account)) user.account.account = "testguildmember" + (i + 1);	

			// For index 0 this gives account testguildmember1 but a nickname suffix of 0, so the
			// two numbers are one apart.
			if (string.IsNullOrEmpty (user.account.nickname)) user.account.nickname = "정보전사" + i;	
		}

		if (userGuildMembers.Length > 0)
		{
			// Every per-member event array gets the same length as userGuildMembers, so an index
			// valid for one is valid for all.
			netEventCreateAccountUserGuildMembers = new NetworkEventCreateAccount[userGuildMembers.Length];
			netEventLoginByInputGuildMembers = new NetworkEventLoginUserByInput[userGuildMembers.Length];
			netEventChangeNicknameGuildMembers = new NetworkEventChangeNickname[userGuildMembers.Length];
			netEventGetPlayerDataGuildMembers = new NetworkEventGetPlayerData[userGuildMembers.Length];
			netEventSelectPlayerCharacterGuildMembers = new NetworkEventSelectPlayerCharacter[userGuildMembers.Length];
			netEventSetupCharacterLevelGuildMembers = new NetworkEventCheatSetupCharacterLevel[userGuildMembers.Length];
			netEventLogoutMembers = new NetworkEventLogout[userGuildMembers.Length];
		}

		// This name is sent by CreateGuild unless GetGuild has already replaced it with the
		// server's guild name.
		if (string.IsNullOrEmpty (guild.guildName)) guild.guildName = "민족방위사령부";

		// Mathf.Max sets a floor rather than a default: an inspector value of 0 becomes 30, while
		// 45 stays 45.
		forceSetupCharacterLevel = Mathf.Max (forceSetupCharacterLevel, 30);
    }

    /// <summary>
    /// The override has no body and does not call base.Start, so no base Start logic runs for this
    /// test.
    /// </summary>
    protected override void Start()
    {
    }

    protected override void RegisterEventHandlers()
    {
		// Master setup is appended first, so the master's account exists before any member's
		// account.
		MakeCharacterGuildMaster();

		if (userGuildMembers != null)
		{
			for (int i = 0; i < userGuildMembers.Length; ++i)
			{
				MakeCharacterGuildMember(i);
			}
		}

		// The master's login, player data and character selection are appended again after all
		// member setups, reusing the instances built in MakeCharacterGuildMaster.
		networkEventHandlers.Add (netEventLoginByInputGuildMaster);
        networkEventHandlers.Add (netEventGetPlayerDataGuildMaster);
        networkEventHandlers.Add (netEventSelectPlayerCharacterGuildMaster);

		// GetGuild runs before CreateGuild, so a guild that the server already returns sets the
		// id, name and mark code that CreateGuild then sends.
		netEventGetGuild = new NetworkEventGetGuild(this);
		netEventGetGuild.preTransfer = GetGuildPreTransfer;
		netEventGetGuild.postComplete = GetGuildPostComplete;
		networkEventHandlers.Add(netEventGetGuild);

		netEventCreateGuild = new NetworkEventCreateGuild(this);
		netEventCreateGuild.preTransfer = CreateGuildPreTransfer;
		netEventCreateGuild.postComplete = CreateGuildPostComplete;
		networkEventHandlers.Add(netEventCreateGuild);

		// The banish target is member 0's userID, which that member's create or login response has
		// set by this point.
		netEventBanishGuildMember = new NetworkEventBanishGuildMember(this);
		netEventBanishGuildMember.preTransfer = BanishGuildMemberPreTransfer;
		netEventBanishGuildMember.postComplete = BanishGuildMemberPostComplete;
		networkEventHandlers.Add(netEventBanishGuildMember);

		// Only member 0 is logged in again; this relies on Awake guaranteeing that at least one
		// member slot exists.
		networkEventHandlers.Add (netEventLoginByInputGuildMembers[0]);
        networkEventHandlers.Add (netEventGetPlayerDataGuildMembers[0]);
        networkEventHandlers.Add (netEventSelectPlayerCharacterGuildMembers[0]);

		// The join request is sent with member 0's fresh credentials and the guild id stored by
		// the earlier guild handlers.
		netEventRequestJoinGuild = new NetworkEventRequestJoinGuild(this);
		netEventRequestJoinGuild.preTransfer = RequestJoinGuildPreTransfer;
		netEventRequestJoinGuild.postComplete = RequestJoinGuildPostComplete;
		networkEventHandlers.Add(netEventRequestJoinGuild);
		
		// The master signs in again after member 0's requests, so the approval below uses the
		// master's newest credentials.
		networkEventHandlers.Add (netEventLoginByInputGuildMaster);
        networkEventHandlers.Add (netEventGetPlayerDataGuildMaster);
        networkEventHandlers.Add (netEventSelectPlayerCharacterGuildMaster);

		// Appended last, so the approval comes after the join request from member 0.
		netEventPocessJoinGuild = new NetworkEventProcessJoinGuild(this);
		netEventPocessJoinGuild.preTransfer = ProcessJoinGuildPreTransfer;
		netEventPocessJoinGuild.postComplete = ProcessJoinGuildPostComplete;
		networkEventHandlers.Add(netEventPocessJoinGuild);
		
    }

    protected override void DoTest()
    {		
		// Adds nothing to the base test run; the scenario is defined entirely by the handler list.
		base.DoTest();
    }


	/// <summary>
	/// Appends the master's full setup chain in dependency order: account, login, nickname, player
	/// data, character select, then level cheat, followed by logout.
	/// </summary>
	void MakeCharacterGuildMaster()
	{
        netEventCreateAccountUserGuildMaster = new NetworkEventCreateAccount(this);
        netEventCreateAccountUserGuildMaster.preTransfer = CreateAccountUserGuildMasterPreTransfer;
        netEventCreateAccountUserGuildMaster.postComplete = CreateAccountUserGuildMasterPostComplete;
        networkEventHandlers.Add (netEventCreateAccountUserGuildMaster);

		netEventLoginByInputGuildMaster = new NetworkEventLoginUserByInput(this);
        netEventLoginByInputGuildMaster.preTransfer = LoginUserByInputGuildMasterPreTransfer;
        netEventLoginByInputGuildMaster.postComplete = LoginUserByInputGuildMasterPostComplete;
        networkEventHandlers.Add (netEventLoginByInputGuildMaster);

		netEventChangeNicknameGuildMaster = new NetworkEventChangeNickname(this);
        netEventChangeNicknameGuildMaster.preTransfer = ChangeNicknameGuildMasterPreTransfer;
        netEventChangeNicknameGuildMaster.postComplete = ChangeNicknameGuildMasterPostComplete;
        networkEventHandlers.Add (netEventChangeNicknameGuildMaster);		
        
        netEventGetPlayerDataGuildMaster = new NetworkEventGetPlayerData(this);
        netEventGetPlayerDataGuildMaster.preTransfer = GetPlayerDataGuildMasterPreTransfer;
        netEventGetPlayerDataGuildMaster.postComplete = GetPlayerDataGuildMasterPostComplete;
        networkEventHandlers.Add (netEventGetPlayerDataGuildMaster);
        
        netEventSelectPlayerCharacterGuildMaster = new NetworkEventSelectPlayerCharacter(this);
        netEventSelectPlayerCharacterGuildMaster.preTransfer = SelectPlayerCharacterGuildMasterPreTransfer;
        netEventSelectPlayerCharacterGuildMaster.postComplete = SelectPlayerCharacterGuildMasterPostComplete;
        networkEventHandlers.Add (netEventSelectPlayerCharacterGuildMaster);        
        
        netEventSetupCharacterLevelGuildMaster = new NetworkEventCheatSetupCharacterLevel(this);
        netEventSetupCharacterLevelGuildMaster.preTransfer = CheatSetupCharacterLevelGuildMasterPreTransfer;
        netEventSetupCharacterLevelGuildMaster.postComplete = CheatSetupCharacterLevelGuildMasterPostComplete;
        networkEventHandlers.Add (netEventSetupCharacterLevelGuildMaster);        
        
        // The logout callback returns false for every call.
        netEventLogoutMaster = new NetworkEventLogout(this, eventHandler => { return false; });
		networkEventHandlers.Add (netEventLogoutMaster);
	}    

	/// <summary>
	/// Builds the same chain for one member; each event's index field, or the logout constructor
	/// argument, routes its delegates to userGuildMembers[index].
	/// </summary>
	void MakeCharacterGuildMember(int index)
	{
        netEventCreateAccountUserGuildMembers[index] = new NetworkEventCreateAccount(this);
        netEventCreateAccountUserGuildMembers[index].preTransfer = CreateAccountUserGuildMemberPreTransfer;
        netEventCreateAccountUserGuildMembers[index].postComplete = CreateAccountUserGuildMemberPostComplete;
		// The shared member delegates read this index to find which UserData to fill or read.
		netEventCreateAccountUserGuildMembers[index].index = index;
        networkEventHandlers.Add (netEventCreateAccountUserGuildMembers[index]);

		netEventLoginByInputGuildMembers[index] = new NetworkEventLoginUserByInput(this);
		netEventLoginByInputGuildMembers[index].preTransfer = LoginUserByInputGuildMemberPreTransfer;
        netEventLoginByInputGuildMembers[index].postComplete = LoginUserByInputGuildMemberPostComplete;
		netEventLoginByInputGuildMembers[index].index = index;
		networkEventHandlers.Add (netEventLoginByInputGuildMembers[index]);

		netEventChangeNicknameGuildMembers[index] = new NetworkEventChangeNickname(this);
		netEventChangeNicknameGuildMembers[index].preTransfer = ChangeNicknameGuildMemberPreTransfer;
		netEventChangeNicknameGuildMembers[index].postComplete = ChangeNicknameGuildMemberPostComplete;
		netEventChangeNicknameGuildMembers[index].index = index;
		networkEventHandlers.Add (netEventChangeNicknameGuildMembers[index]);

		netEventGetPlayerDataGuildMembers[index] = new NetworkEventGetPlayerData(this);
		netEventGetPlayerDataGuildMembers[index].preTransfer = GetPlayerDataGuildMemberPreTransfer;
        netEventGetPlayerDataGuildMembers[index].postComplete = GetPlayerDataGuildMemberPostComplete;
		netEventGetPlayerDataGuildMembers[index].index = index;
		networkEventHandlers.Add (netEventGetPlayerDataGuildMembers[index]);

		netEventSelectPlayerCharacterGuildMembers[index] = new NetworkEventSelectPlayerCharacter(this);
		netEventSelectPlayerCharacterGuildMembers[index].preTransfer = SelectPlayerCharacterGuildMemberPreTransfer;
        netEventSelectPlayerCharacterGuildMembers[index].postComplete = SelectPlayerCharacterGuildMemberPostComplete;
		netEventSelectPlayerCharacterGuildMembers[index].index = index;
		networkEventHandlers.Add (netEventSelectPlayerCharacterGuildMembers[index]);

		netEventSetupCharacterLevelGuildMembers[index] = new NetworkEventCheatSetupCharacterLevel(this);
		netEventSetupCharacterLevelGuildMembers[index].preTransfer = CheatSetupCharacterLevelGuildMemberPreTransfer;
        netEventSetupCharacterLevelGuildMembers[index].postComplete = CheatSetupCharacterLevelGuildMemberPostComplete;
		netEventSetupCharacterLevelGuildMembers[index].index = index;
		networkEventHandlers.Add (netEventSetupCharacterLevelGuildMembers[index]);
		
        // Unlike the other member events, the logout receives its index through the constructor
        // rather than the index field.
        netEventLogoutMembers[index] = new NetworkEventLogout(this, index, eventHandler => { return false; });
		networkEventHandlers.Add (netEventLogoutMembers[index]);
	}


	void CreateAccountUserGuildMasterPreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventCreateAccount;

		netEvent.account = userGuildMaster.account.account;
	}

	/// <summary>
	/// The userID and authenticationNumber stored here are sent by every later master request until
	/// a login response replaces them.
	/// </summary>
	void CreateAccountUserGuildMasterPostComplete(INetworkEvent networkEvent)
	{        
		var netEvent = networkEvent as NetworkEventCreateAccount;

		userGuildMaster.account.userID = netEvent.userID;
		userGuildMaster.account.authenticationNumber = netEvent.authenticationNumber;
	}


	void LoginUserByInputGuildMasterPreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventLoginUserByInput;

		netEvent.account = userGuildMaster.account.account;
	}

	/// <summary>
	/// Login overwrites the credentials from account creation, so each re-login in the sequence
	/// refreshes what later requests send.
	/// </summary>
	void LoginUserByInputGuildMasterPostComplete(INetworkEvent networkEvent)
	{        
		var netEvent = networkEvent as NetworkEventLoginUserByInput;

		userGuildMaster.account.userID = netEvent.userID;
		userGuildMaster.account.authenticationNumber = netEvent.authenticationNumber;
	}


	void ChangeNicknameGuildMasterPreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventChangeNickname;

		netEvent.userID = userGuildMaster.account.userID;
		netEvent.authenticationNumber = userGuildMaster.account.authenticationNumber;
		netEvent.nickname = userGuildMaster.account.nickname;
	}

	void ChangeNicknameGuildMasterPostComplete(INetworkEvent networkEvent)
	{        
		var netEvent = networkEvent as NetworkEventChangeNickname;
		
		// The nickname the server returns is kept in place of the requested one.
		userGuildMaster.account.nickname = netEvent.nickname;
	}


	void GetPlayerDataGuildMasterPreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventGetPlayerData;

		netEvent.userID = userGuildMaster.account.userID;
		netEvent.authenticationNumber = userGuildMaster.account.authenticationNumber;
    }

    void GetPlayerDataGuildMasterPostComplete(INetworkEvent networkEvent)
	{        
		var netEvent = networkEvent as NetworkEventGetPlayerData;
		
		// playerCharacters must be filled here before SelectPlayerCharacter runs, because that
		// step indexes it by slot.
		userGuildMaster.player.player = netEvent.Player;
		userGuildMaster.player.playerCharacters = netEvent.PlayerCharacters;		
    }


    void SelectPlayerCharacterGuildMasterPreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventSelectPlayerCharacter;

		netEvent.userID = userGuildMaster.account.userID;
		netEvent.authenticationNumber = userGuildMaster.account.authenticationNumber;

		// Throws if playerCharacters is still null or if selectedCharacterSlot is out of its
		// range, so GetPlayerData has to complete first.
		var selected = userGuildMaster.player.playerCharacters[userGuildMaster.player.selectedCharacterSlot];

		if (selected != null)
		{
			netEvent.selectCharacterID = selected.basicInfo.characterId;
			netEvent.selectCharacterClass = (eCharacterClass)selected.basicInfo.characterClass;
		}
		else
		{
			// With an empty slot, the request carries character id 0 and the slot number cast to a
			// class; for example, an empty slot 2 sends class (eCharacterClass)2.
			netEvent.selectCharacterID = 0;
			netEvent.selectCharacterClass = (eCharacterClass)userGuildMaster.player.selectedCharacterSlot;
		}
    }

    void SelectPlayerCharacterGuildMasterPostComplete(INetworkEvent networkEvent)
	{        
		var netEvent = networkEvent as NetworkEventSelectPlayerCharacter;

		// The selected character id stored here is what the cheat, guild, join and approval
		// requests send as the acting character.
		userGuildMaster.player.selectedCharacterID = netEvent.selectCharacterID;
        userGuildMaster.player.selectedCharacter = netEvent.SelectedCharacter;
	}


	void CheatSetupCharacterLevelGuildMasterPreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventCheatSetupCharacterLevel;

		netEvent.userID = userGuildMaster.account.userID;
		netEvent.authenticationNumber = userGuildMaster.account.authenticationNumber;
		// Reads the id from the selection response, so this event must come after
		// SelectPlayerCharacter.
		netEvent.characterID = userGuildMaster.player.selectedCharacterID;
		netEvent.forceSetupCharacterLevel = forceSetupCharacterLevel;
        netEvent.forceAddCharacterExperience = forceAddCharacterExperience;
    }

    void CheatSetupCharacterLevelGuildMasterPostComplete(INetworkEvent networkEvent)
	{        
		// The response is not copied back into any shared state.
		var netEvent = networkEvent as NetworkEventCheatSetupCharacterLevel;
    }


    void CreateAccountUserGuildMemberPreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventCreateAccount;

		// The index set in MakeCharacterGuildMember picks the member; a wrong index would mix
		// credentials between members.
		var user = userGuildMembers[netEvent.index];

		netEvent.account = user.account.account;
	}

	void CreateAccountUserGuildMemberPostComplete(INetworkEvent networkEvent)
	{        
		var netEvent = networkEvent as NetworkEventCreateAccount;

		var user = userGuildMembers[netEvent.index];

		// These credentials are sent by every later request for this member, including member 0's
		// join request.
		user.account.userID = netEvent.userID;
		user.account.authenticationNumber = netEvent.authenticationNumber;
		
	}


	void LoginUserByInputGuildMemberPreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventLoginUserByInput;
		
		var user = userGuildMembers[netEvent.index];

		netEvent.account = user.account.account;
	}

	void LoginUserByInputGuildMemberPostComplete(INetworkEvent networkEvent)
	{        
		var netEvent = networkEvent as NetworkEventLoginUserByInput;
		
		var user = userGuildMembers[netEvent.index];

		user.account.userID = netEvent.userID;
		user.account.authenticationNumber = netEvent.authenticationNumber;
	}

	void ChangeNicknameGuildMemberPreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventChangeNickname;
				
		var user = userGuildMembers[netEvent.index];

		netEvent.userID = user.account.userID;
		netEvent.authenticationNumber = user.account.authenticationNumber;
		netEvent.nickname = user.account.nickname;
	}

	void ChangeNicknameGuildMemberPostComplete(INetworkEvent networkEvent)
	{        
		var netEvent = networkEvent as NetworkEventChangeNickname;
		
		var user = userGuildMembers[netEvent.index];
		
		user.account.nickname = netEvent.nickname;
	}


	void GetPlayerDataGuildMemberPreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventGetPlayerData;
		
		var user = userGuildMembers[netEvent.index];

		netEvent.userID = user.account.userID;
		netEvent.authenticationNumber = user.account.authenticationNumber;
    }

    void GetPlayerDataGuildMemberPostComplete(INetworkEvent networkEvent)
	{        
		var netEvent = networkEvent as NetworkEventGetPlayerData;
		
		var user = userGuildMembers[netEvent.index];
		
		user.player.player = netEvent.Player;
		user.player.playerCharacters = netEvent.PlayerCharacters;		
    }


    void SelectPlayerCharacterGuildMemberPreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventSelectPlayerCharacter;

		var user = userGuildMembers[netEvent.index];

		netEvent.userID = user.account.userID;
		netEvent.authenticationNumber = user.account.authenticationNumber;

		
		// The same precondition as for the master applies: this member's GetPlayerData must have
		// completed first.
		var selected = user.player.playerCharacters[user.player.selectedCharacterSlot];

		if (selected != null)
		{
			netEvent.selectCharacterID = selected.basicInfo.characterId;
			netEvent.selectCharacterClass = (eCharacterClass)selected.basicInfo.characterClass;
		}
		else
		{
			netEvent.selectCharacterID = 0;
			netEvent.selectCharacterClass = (eCharacterClass)user.player.selectedCharacterSlot;
		}
    }

    void SelectPlayerCharacterGuildMemberPostComplete(INetworkEvent networkEvent)
	{        
		var netEvent = networkEvent as NetworkEventSelectPlayerCharacter;

		var user = userGuildMembers[netEvent.index];

		user.player.selectedCharacterID = netEvent.selectCharacterID;
		user.player.selectedCharacter = netEvent.SelectedCharacter;		
	}


	void CheatSetupCharacterLevelGuildMemberPreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventCheatSetupCharacterLevel;

		var user = userGuildMembers[netEvent.index];

		netEvent.userID = user.account.userID;
		netEvent.authenticationNumber = user.account.authenticationNumber;
		// Both cheat values are shared fields, so every member's character gets the same level and
		// experience settings.
		netEvent.characterID = user.player.selectedCharacterID;
		netEvent.forceSetupCharacterLevel = forceSetupCharacterLevel;
        netEvent.forceAddCharacterExperience = forceAddCharacterExperience;
    }

    void CheatSetupCharacterLevelGuildMemberPostComplete(INetworkEvent networkEvent)
	{        
		var netEvent = networkEvent as NetworkEventCheatSetupCharacterLevel;
    }



	/// <summary>
	/// The query is made as the master's selected character.
	/// </summary>
	void GetGuildPreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventGetGuild;

		netEvent.userID = userGuildMaster.account.userID;
		netEvent.authenticationNumber = userGuildMaster.account.authenticationNumber;
		netEvent.characterId = userGuildMaster.player.selectedCharacterID;
    }

    void GetGuildPostComplete(INetworkEvent networkEvent)
	{        
		var netEvent = networkEvent as NetworkEventGetGuild;

		// A null guild leaves the guild field unchanged, so the default name from Awake is still
		// the one CreateGuild sends.
		if (netEvent.ReceivedGuild != null)
		{
			guild.guildId = netEvent.ReceivedGuild.guildId;
			guild.guildName = netEvent.ReceivedGuild.name;
			guild.guildMarkCode = netEvent.ReceivedGuild.markCode;

			// The member list is rebuilt only when the response has one; otherwise any earlier
			// list is kept.
			if (netEvent.ReceivedGuild.members != null)
			{
				// Only user ids are kept, one per received member, in the same order as the
				// response.
				guild.guildMembers = new ulong[netEvent.ReceivedGuild.members.Length];

				for (int i = 0; i < netEvent.ReceivedGuild.members.Length; ++i)
				{
					guild.guildMembers[i] = netEvent.ReceivedGuild.members[i].userId;
				}
			}
		}
	}


	void CreateGuildPreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventCreateGuild;

		netEvent.userID = userGuildMaster.account.userID;
		netEvent.authenticationNumber = userGuildMaster.account.authenticationNumber;
		netEvent.characterID = userGuildMaster.player.selectedCharacterID;
		// Sends whichever name and mark code are in the guild field now: either the defaults or
		// the values copied by GetGuild.
		netEvent.guildName = guild.guildName;
		netEvent.guildMarkCode = guild.guildMarkCode;
	}

	void CreateGuildPostComplete(INetworkEvent networkEvent)
	{        
		var netEvent = networkEvent as NetworkEventCreateGuild;

		// The id comes from the response when one is present.
		if (netEvent.ReceivedGuild != null)
		{
			guild.guildId = netEvent.ReceivedGuild.guildId;
		}
		else
		{
			// Without a returned guild, the id comes from the master's player record as last
			// loaded by GetPlayerData.
			guild.guildId = userGuildMaster.player.player.guildId;
		}
	}


	void BanishGuildMemberPreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventBanishGuildMember;

		netEvent.userID = userGuildMaster.account.userID;
		netEvent.authenticationNumber = userGuildMaster.account.authenticationNumber;
		netEvent.characterID = userGuildMaster.player.selectedCharacterID;
		// The target is identified by user id here, while the approval request identifies member 0
		// by character id.
		netEvent.targetGuildMemberID = userGuildMembers[0].account.userID;			
	}

	void BanishGuildMemberPostComplete(INetworkEvent networkEvent)
	{        
		var netEvent = networkEvent as NetworkEventBanishGuildMember;
	}


	void RequestJoinGuildPreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventRequestJoinGuild;

		// The join request always comes from member 0, whatever the length of the member list.
		var user = userGuildMembers[0];

		netEvent.userID = user.account.userID;
		netEvent.authenticationNumber = user.account.authenticationNumber;
		netEvent.characterId = user.player.selectedCharacterID;
        // guildId is whatever GetGuild or CreateGuild last stored.
        netEvent.guildId = guild.guildId;
    }

    void RequestJoinGuildPostComplete(INetworkEvent networkEvent)
	{        
		var netEvent = networkEvent as NetworkEventRequestJoinGuild;
		// The member is looked up, but nothing from the response is stored.
		var user = userGuildMembers[0];			
    }


    void ProcessJoinGuildPreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventProcessJoinGuild;

		netEvent.userID = userGuildMaster.account.userID;
		netEvent.authenticationNumber = userGuildMaster.account.authenticationNumber;
		netEvent.characterID = userGuildMaster.player.selectedCharacterID;
		// The approval names member 0's selected character, taken from that member's most recent
		// selection response.
		netEvent.targetCharacterId = userGuildMembers[0].player.selectedCharacterID;
		// The request always approves; it never rejects.
		netEvent.approval = true;
	}

	void ProcessJoinGuildPostComplete(INetworkEvent networkEvent)
	{        
		var netEvent = networkEvent as NetworkEventProcessJoinGuild;
	}
}
