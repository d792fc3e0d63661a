/*
 * Scripts a client-side server test in which one account founds a guild and another asks to join
 * it. Each server call is a network event object with two callbacks: preTransfer copies
 * credentials and ids from the shared UserData and GuildData fields into the request, and
 * postComplete copies the response back. RegisterEventHandlers appends these events to the
 * inherited networkEventHandlers list in a fixed order. Later requests read ids that earlier
 * responses wrote, so a login or create-account must precede any call that sends userID and
 * authenticationNumber. Awake must run first, because it fills default names and sizes the
 * per-member event arrays.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Test;

public class EodTestEnhanceGuildSkill : EodTestBase
{
	/// <summary>
	/// Events for the guild master's setup chain: create account, login, nickname, player data,
	/// character selection, level cheat and logout. All are created in MakeCharacterGuildMaster,
	/// and their callbacks read and write userGuildMaster only.
	/// </summary>
	NetworkEventCreateAccount netEventCreateAccountUserGuildMaster;
	NetworkEventLoginUserByInput netEventLoginByInputGuildMaster;
	NetworkEventChangeNickname netEventChangeNicknameGuildMaster;
	NetworkEventGetPlayerData netEventGetPlayerDataGuildMaster;
	NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacterGuildMaster;
	NetworkEventCheatSetupCharacterLevel netEventSetupCharacterLevelGuildMaster;
	NetworkEventLogout netEventLogoutMaster;
	/// <summary>
	/// The guild master's state. postComplete callbacks write the userID, authenticationNumber,
	/// player data and selected character here, and each later preTransfer that acts as the master
	/// reads them back.
	/// </summary>
	public	UserData userGuildMaster;

	/// <summary>
	/// Each array parallels userGuildMembers, so element i drives member i's chain. The arrays are
	/// allocated in Awake and filled in MakeCharacterGuildMember.
	/// </summary>
	NetworkEventCreateAccount[] netEventCreateAccountUserGuildMembers;
	NetworkEventLoginUserByInput[] netEventLoginByInputGuildMembers;
	NetworkEventChangeNickname[] netEventChangeNicknameGuildMembers;
	NetworkEventGetPlayerData[] netEventGetPlayerDataGuildMembers;
	NetworkEventSelectPlayerCharacter[] netEventSelectPlayerCharacterGuildMembers;
	NetworkEventCheatSetupCharacterLevel[] netEventSetupCharacterLevelGuildMembers;
	NetworkEventLogout[] netEventLogoutMembers;
	public	UserData[] userGuildMembers;

	/// <summary>
	/// Awake raises this to at least 30. Both values are copied unchanged into every level-cheat
	/// request, for the master and for every member.
	/// </summary>
	public int	forceSetupCharacterLevel = 0;
	public int	forceAddCharacterExperience = 0;

	/// <summary>
	/// Guild-level events. Each one sends the master's credentials and selected character, and the
	/// banish target is the first member.
	/// </summary>
	NetworkEventGetGuild netEventGetGuild;
	NetworkEventCreateGuild netEventCreateGuild;
	NetworkEventBanishGuildMember netEventBanishGuildMember;

	/// <summary>
	/// The join request is sent as the first member, and the master approves it through the
	/// ProcessJoinGuild event.
	/// </summary>
	NetworkEventRequestJoinGuild	netEventRequestJoinGuild;
	NetworkEventProcessJoinGuild	netEventPocessJoinGuild;

	/// <summary>
	/// The name and mark code are sent when the guild is created. The id comes from the create or
	/// get-guild response and is then read by the join request.
	/// </summary>
	public GuildData guild;

	/// <summary>
	/// Fills in defaults only where a value is missing, so names set in the inspector are kept.
	/// This must run before RegisterEventHandlers, which indexes the arrays sized here.
	/// </summary>
	protected override void Awake()
	{
		if (this.guild == null)
			this.guild = new GuildData();

		// A missing master is created fresh. An assigned one keeps its own account object.
		if (this.userGuildMaster == null)
		{
			// 길드장
			this.userGuildMaster = new UserData();
		}
		// A UserData is expected to have a non-null account, or these lines throw.
		if (string.IsNullOrEmpty(this.userGuildMaster.account.account))
			userGuildMaster.account.account = string.Format("testguildmaster");
		if (string.IsNullOrEmpty(this.userGuildMaster.account.nickname))
			userGuildMaster.account.nickname = string.Format("대남정보국장");

		// When no members are assigned, exactly one member is made. Each member left blank, made
		// here or assigned, gets its own numbered account name and nickname.
		if (this.userGuildMembers == null || this.userGuildMembers.Length == 0)
			this.userGuildMembers = new UserData[1];
		// Example: with two blank members, index 0 gets account suffix 1 and nickname suffix 0,
		// and index 1 gets suffixes 2 and 1.
		for (var i = 0; i < this.userGuildMembers.Length; i++)
		{
			var	userData = this.userGuildMembers[i];
			if (userData == null)
			{
				userData = new UserData();
				this.userGuildMembers[i] = userData;
			}
			if (string.IsNullOrEmpty(userData.account.account))
				userData.account.account = "testguildmember" + (i + 1);
			if (string.IsNullOrEmpty(userData.account.nickname))
				userData.account.nickname = "정보전사" + i;
		}

		// The per-member event arrays are sized here, to the member array, which holds at least one
		// member, so RegisterEventHandlers can read index 0.
		if (this.userGuildMembers.Length > 0)
		{
			this.netEventCreateAccountUserGuildMembers = new NetworkEventCreateAccount[this.userGuildMembers.Length];
			this.netEventLoginByInputGuildMembers = new NetworkEventLoginUserByInput[this.userGuildMembers.Length];
			this.netEventChangeNicknameGuildMembers = new NetworkEventChangeNickname[this.userGuildMembers.Length];
			this.netEventGetPlayerDataGuildMembers = new NetworkEventGetPlayerData[this.userGuildMembers.Length];
			this.netEventSelectPlayerCharacterGuildMembers = new NetworkEventSelectPlayerCharacter[this.userGuildMembers.Length];
			this.netEventSetupCharacterLevelGuildMembers = new NetworkEventCheatSetupCharacterLevel[this.userGuildMembers.Length];
			this.netEventLogoutMembers = new NetworkEventLogout[this.userGuildMembers.Length];
		}

		if (string.IsNullOrEmpty(this.guild.guildName))
			this.guild.guildName = "민족방위사령부";

		// Example: 0 becomes 30, and 45 stays 45. Values set below 30 are never sent.
		this.forceSetupCharacterLevel = Mathf.Max(this.forceSetupCharacterLevel, 30);
	}

	protected override void Start()
	{
	}

	/// <summary>
	/// The list ends up in this order: the master's full chain, each member's full chain, then the
	/// master logs in and selects a character again. Next come get guild, create guild and banish
	/// member, then member 0 logs in and sends the join request. Last, the master logs in once more
	/// and processes that request. A fresh login before each role switch refreshes the credentials
	/// that the following requests send.
	/// </summary>
	protected override void RegisterEventHandlers()
	{
		// 길드장
		this.MakeCharacterGuildMaster();

		// Awake always leaves this array non-null with at least one entry, so the loop builds a
		// chain for every member.
		if (this.userGuildMembers != null)
		{
			for (var i = 0; i < this.userGuildMembers.Length; i++)
				this.MakeCharacterGuildMember(i);
		}

		//-------------------------------------------------------------
		networkEventHandlers.Add(netEventLoginByInputGuildMaster);
		networkEventHandlers.Add(netEventGetPlayerDataGuildMaster);
		networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMaster);
		// 길드 정보 요청
		netEventGetGuild = new NetworkEventGetGuild(this);
		// The master's current guild is fetched before creation, so this.guild can take values
		// from an existing guild.
		netEventGetGuild.preTransfer = GetGuildPreTransfer;
		netEventGetGuild.postComplete = GetGuildPostComplete;
		networkEventHandlers.Add(netEventGetGuild);
		// 길드 생성
		netEventCreateGuild = new NetworkEventCreateGuild(this);
		netEventCreateGuild.preTransfer = CreateGuildPreTransfer;
		netEventCreateGuild.postComplete = CreateGuildPostComplete;
		networkEventHandlers.Add(netEventCreateGuild);
		// 길드원 강퇴
		netEventBanishGuildMember = new NetworkEventBanishGuildMember(this);
		netEventBanishGuildMember.preTransfer = BanishGuildMemberPreTransfer;
		netEventBanishGuildMember.postComplete = BanishGuildMemberPostComplete;
		networkEventHandlers.Add(netEventBanishGuildMember);

		// These reuse member 0's event objects, whose index of 0 makes the shared member callbacks
		// act on the first member.
		networkEventHandlers.Add(netEventLoginByInputGuildMembers[0]);
		networkEventHandlers.Add(netEventGetPlayerDataGuildMembers[0]);
		networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMembers[0]);

		//-------------------------------------------------------------
		// 길드 가입 요청
		this.netEventRequestJoinGuild = new NetworkEventRequestJoinGuild(this);
		this.netEventRequestJoinGuild.preTransfer = RequestJoinGuildPreTransfer;
		this.netEventRequestJoinGuild.postComplete = RequestJoinGuildPostComplete;
		this.networkEventHandlers.Add(this.netEventRequestJoinGuild);

		// The master logs back in after member 0's request so that the approval is sent with the
		// master's credentials.
		networkEventHandlers.Add(netEventLoginByInputGuildMaster);
		networkEventHandlers.Add(netEventGetPlayerDataGuildMaster);
		networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMaster);
		// 길드 가입 수락, 거절
		this.netEventPocessJoinGuild = new NetworkEventProcessJoinGuild(this);
		this.netEventPocessJoinGuild.preTransfer = ProcessJoinGuildPreTransfer;
		this.netEventPocessJoinGuild.postComplete = ProcessJoinGuildPostComplete;
		this.networkEventHandlers.Add(this.netEventPocessJoinGuild);
	}

	/// <summary>
	/// All sequencing lives in the list built by RegisterEventHandlers, and this defers to the base
	/// class.
	/// </summary>
	protected override void DoTest()
	{
		base.DoTest();
	}

	/// <summary>
	/// Builds and appends the master's seven events in dependency order. Create account or login
	/// supplies userID and authenticationNumber, player data supplies the character list, and
	/// selection supplies selectedCharacterID for the level cheat.
	/// </summary>
	void MakeCharacterGuildMaster()
	{
		// 계정 생성 및 캐릭터 셋업
		netEventCreateAccountUserGuildMaster = new NetworkEventCreateAccount(this);
		netEventCreateAccountUserGuildMaster.preTransfer = CreateAccountUserGuildMasterPreTransfer;
		netEventCreateAccountUserGuildMaster.postComplete = CreateAccountUserGuildMasterPostComplete;
		networkEventHandlers.Add(netEventCreateAccountUserGuildMaster);

		netEventLoginByInputGuildMaster = new NetworkEventLoginUserByInput(this);
		netEventLoginByInputGuildMaster.preTransfer = LoginUserByInputGuildMasterPreTransfer;
		netEventLoginByInputGuildMaster.postComplete = LoginUserByInputGuildMasterPostComplete;
		networkEventHandlers.Add(netEventLoginByInputGuildMaster);

		netEventChangeNicknameGuildMaster = new NetworkEventChangeNickname(this);
		netEventChangeNicknameGuildMaster.preTransfer = ChangeNicknameGuildMasterPreTransfer;
		netEventChangeNicknameGuildMaster.postComplete = ChangeNicknameGuildMasterPostComplete;
		networkEventHandlers.Add(netEventChangeNicknameGuildMaster);

		netEventGetPlayerDataGuildMaster = new NetworkEventGetPlayerData(this);
		netEventGetPlayerDataGuildMaster.preTransfer = GetPlayerDataGuildMasterPreTransfer;
		netEventGetPlayerDataGuildMaster.postComplete = GetPlayerDataGuildMasterPostComplete;
		networkEventHandlers.Add(netEventGetPlayerDataGuildMaster);

		netEventSelectPlayerCharacterGuildMaster = new NetworkEventSelectPlayerCharacter(this);
		netEventSelectPlayerCharacterGuildMaster.preTransfer = SelectPlayerCharacterGuildMasterPreTransfer;
		netEventSelectPlayerCharacterGuildMaster.postComplete = SelectPlayerCharacterGuildMasterPostComplete;
		networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMaster);

		netEventSetupCharacterLevelGuildMaster = new NetworkEventCheatSetupCharacterLevel(this);
		netEventSetupCharacterLevelGuildMaster.preTransfer = CheatSetupCharacterLevelGuildMasterPreTransfer;
		netEventSetupCharacterLevelGuildMaster.postComplete = CheatSetupCharacterLevelGuildMasterPostComplete;
		networkEventHandlers.Add(netEventSetupCharacterLevelGuildMaster);

		// The delegate returns false for any event it is given. This logout carries no index,
		// unlike the member version.
		this.netEventLogoutMaster = new NetworkEventLogout(this, delegate(INetworkEvent eventHandler)
			{
				return false;
			});
		networkEventHandlers.Add(this.netEventLogoutMaster);
	}

	/// <summary>
	/// Builds member index's chain with the same shared member callbacks. Stamping index on each
	/// event is what lets one callback serve every member, and this needs the arrays that Awake
	/// sized.
	/// </summary>
	void MakeCharacterGuildMember(int index)
	{
		// 계정 생성 및 캐릭터 셋업
		netEventCreateAccountUserGuildMembers[index] = new NetworkEventCreateAccount(this);
		netEventCreateAccountUserGuildMembers[index].preTransfer = CreateAccountUserGuildMemberPreTransfer;
		netEventCreateAccountUserGuildMembers[index].postComplete = CreateAccountUserGuildMemberPostComplete;
		// The member callbacks look up userGuildMembers[netEvent.index]. An event without this
		// stamp would act on member 0.
		netEventCreateAccountUserGuildMembers[index].index = index;
		networkEventHandlers.Add(netEventCreateAccountUserGuildMembers[index]);

		netEventLoginByInputGuildMembers[index] = new NetworkEventLoginUserByInput(this);
		netEventLoginByInputGuildMembers[index].preTransfer = LoginUserByInputGuildMemberPreTransfer;
		netEventLoginByInputGuildMembers[index].postComplete = LoginUserByInputGuildMemberPostComplete;
		netEventLoginByInputGuildMembers[index].index = index;
		networkEventHandlers.Add(netEventLoginByInputGuildMembers[index]);

		netEventChangeNicknameGuildMembers[index] = new NetworkEventChangeNickname(this);
		netEventChangeNicknameGuildMembers[index].preTransfer = ChangeNicknameGuildMemberPreTransfer;
		netEventChangeNicknameGuildMembers[index].postComplete = ChangeNicknameGuildMemberPostComplete;
		netEventChangeNicknameGuildMembers[index].index = index;
		networkEventHandlers.Add(netEventChangeNicknameGuildMembers[index]);

		netEventGetPlayerDataGuildMembers[index] = new NetworkEventGetPlayerData(this);
		netEventGetPlayerDataGuildMembers[index].preTransfer = GetPlayerDataGuildMemberPreTransfer;
		netEventGetPlayerDataGuildMembers[index].postComplete = GetPlayerDataGuildMemberPostComplete;
		netEventGetPlayerDataGuildMembers[index].index = index;
		networkEventHandlers.Add(netEventGetPlayerDataGuildMembers[index]);

		netEventSelectPlayerCharacterGuildMembers[index] = new NetworkEventSelectPlayerCharacter(this);
		netEventSelectPlayerCharacterGuildMembers[index].preTransfer = SelectPlayerCharacterGuildMemberPreTransfer;
		netEventSelectPlayerCharacterGuildMembers[index].postComplete = SelectPlayerCharacterGuildMemberPostComplete;
		netEventSelectPlayerCharacterGuildMembers[index].index = index;
		networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMembers[index]);

		netEventSetupCharacterLevelGuildMembers[index] = new NetworkEventCheatSetupCharacterLevel(this);
		netEventSetupCharacterLevelGuildMembers[index].preTransfer = CheatSetupCharacterLevelGuildMemberPreTransfer;
		netEventSetupCharacterLevelGuildMembers[index].postComplete = CheatSetupCharacterLevelGuildMemberPostComplete;
		netEventSetupCharacterLevelGuildMembers[index].index = index;
		networkEventHandlers.Add(netEventSetupCharacterLevelGuildMembers[index]);

		this.netEventLogoutMembers[index] = new NetworkEventLogout(this, index, delegate(INetworkEvent eventHandler)
			{
				return false;
			});
		networkEventHandlers.Add(this.netEventLogoutMembers[index]);
	}

	//---------------------------------------------------------------------------
	// 길드장
	void CreateAccountUserGuildMasterPreTransfer(INetworkEvent networkEvent)
	{
		// Each master callback is attached only to an event of the matching type, so the as-cast
		// yields the event itself.
		NetworkEventCreateAccount netEvent = networkEvent as NetworkEventCreateAccount;
		netEvent.account = this.userGuildMaster.account.account;
	}

	void CreateAccountUserGuildMasterPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount netEvent = networkEvent as NetworkEventCreateAccount;
		// These two values authenticate every later master request, and a later login overwrites
		// them.
		this.userGuildMaster.account.userID = netEvent.userID;
		this.userGuildMaster.account.authenticationNumber = netEvent.authenticationNumber;
	}

	void LoginUserByInputGuildMasterPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput netEvent = networkEvent as NetworkEventLoginUserByInput;
		netEvent.account = this.userGuildMaster.account.account;
	}

	/// <summary>
	/// Copies the credentials the login returns. These replace any values left by create-account or
	/// an earlier login.
	/// </summary>
	void LoginUserByInputGuildMasterPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput netEvent = networkEvent as NetworkEventLoginUserByInput;
		this.userGuildMaster.account.userID = netEvent.userID;
		this.userGuildMaster.account.authenticationNumber = netEvent.authenticationNumber;
	}

	void ChangeNicknameGuildMasterPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname netEvent = networkEvent as NetworkEventChangeNickname;
		netEvent.userID = this.userGuildMaster.account.userID;
		netEvent.authenticationNumber = this.userGuildMaster.account.authenticationNumber;
		// Sends the nickname chosen in Awake or in the inspector.
		netEvent.nickname = this.userGuildMaster.account.nickname;
	}

	void ChangeNicknameGuildMasterPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname netEvent = networkEvent as NetworkEventChangeNickname;
		// Keeps the nickname as the event holds it after completion.
		this.userGuildMaster.account.nickname = netEvent.nickname;
	}

	void GetPlayerDataGuildMasterPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData netEvent = networkEvent as NetworkEventGetPlayerData;
		netEvent.userID= this.userGuildMaster.account.userID;
		netEvent.authenticationNumber = this.userGuildMaster.account.authenticationNumber;
	}

	void GetPlayerDataGuildMasterPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData netEvent = networkEvent as NetworkEventGetPlayerData;
		// The character list stored here is indexed by selectedCharacterSlot when a character is
		// selected.
		this.userGuildMaster.player.player = netEvent.Player;
		this.userGuildMaster.player.playerCharacters = netEvent.PlayerCharacters;
	}

	void SelectPlayerCharacterGuildMasterPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter netEvent = networkEvent as NetworkEventSelectPlayerCharacter;
		netEvent.userID= this.userGuildMaster.account.userID;
		netEvent.authenticationNumber = this.userGuildMaster.account.authenticationNumber;
		// Example: when selectedCharacterSlot is 2 and that slot holds a character, its id and
		// class are sent. When the slot is null, the id sent is 0 and the class is the slot number
		// 2 cast to eCharacterClass.
		var playerCharacter = this.userGuildMaster.player.playerCharacters[this.userGuildMaster.player.selectedCharacterSlot];
		if (playerCharacter != null)
		{
			netEvent.selectCharacterID = playerCharacter.basicInfo.characterId;
			netEvent.selectCharacterClass = (eCharacterClass)playerCharacter.basicInfo.characterClass;
		}
		else
		{
			netEvent.selectCharacterID = 0;
			netEvent.selectCharacterClass = (eCharacterClass)this.userGuildMaster.player.selectedCharacterSlot;
		}
	}

	void SelectPlayerCharacterGuildMasterPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter netEvent = networkEvent as NetworkEventSelectPlayerCharacter;
		// selectedCharacterID is read by the level cheat, guild create, get, banish and
		// process-join requests.
		this.userGuildMaster.player.selectedCharacterID = netEvent.selectCharacterID;
		this.userGuildMaster.player.selectedCharacter = netEvent.SelectedCharacter;
	}

	void CheatSetupCharacterLevelGuildMasterPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCheatSetupCharacterLevel netEvent = networkEvent as NetworkEventCheatSetupCharacterLevel;
		netEvent.userID= this.userGuildMaster.account.userID;
		netEvent.authenticationNumber = this.userGuildMaster.account.authenticationNumber;
		netEvent.characterID = this.userGuildMaster.player.selectedCharacterID;
		// The level sent has already been clamped to at least 30 by Awake.
		netEvent.forceSetupCharacterLevel = this.forceSetupCharacterLevel;
		netEvent.forceAddCharacterExperience = this.forceAddCharacterExperience;
	}

	void CheatSetupCharacterLevelGuildMasterPostComplete(INetworkEvent networkEvent)
	{
		// The response is not recorded; the master's state is unchanged.
		NetworkEventCheatSetupCharacterLevel netEvent = networkEvent as NetworkEventCheatSetupCharacterLevel;
	}

	//---------------------------------------------------------------------------
	void CreateAccountUserGuildMemberPreTransfer(INetworkEvent networkEvent)
	{
		// The member callbacks mirror the master's, but each resolves its member through the
		// event's index field.
		NetworkEventCreateAccount netEvent = networkEvent as NetworkEventCreateAccount;
		var userData = this.userGuildMembers[netEvent.index];
		netEvent.account = userData.account.account;
	}

	void CreateAccountUserGuildMemberPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount netEvent = networkEvent as NetworkEventCreateAccount;
		var userData = this.userGuildMembers[netEvent.index];
		// Each member's own credentials are stored on its own UserData, so members never share an
		// authenticationNumber.
		userData.account.userID = netEvent.userID;
		userData.account.authenticationNumber = netEvent.authenticationNumber;
	}

	void LoginUserByInputGuildMemberPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput netEvent = networkEvent as NetworkEventLoginUserByInput;
		var userData = this.userGuildMembers[netEvent.index];
		netEvent.account = userData.account.account;
	}

	void LoginUserByInputGuildMemberPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput netEvent = networkEvent as NetworkEventLoginUserByInput;
		var userData = this.userGuildMembers[netEvent.index];
		userData.account.userID = netEvent.userID;
		// This login refreshes member credentials; for member 0 it runs again just before the join
		// request.
		userData.account.authenticationNumber = netEvent.authenticationNumber;
	}

	void ChangeNicknameGuildMemberPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname netEvent = networkEvent as NetworkEventChangeNickname;
		var userData = this.userGuildMembers[netEvent.index];
		netEvent.userID = userData.account.userID;
		netEvent.authenticationNumber = userData.account.authenticationNumber;
		// Nickname comes from Awake's numbered default unless one was assigned.
		netEvent.nickname = userData.account.nickname;
	}

	void ChangeNicknameGuildMemberPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname netEvent = networkEvent as NetworkEventChangeNickname;
		var userData = this.userGuildMembers[netEvent.index];
		userData.account.nickname = netEvent.nickname;
	}

	void GetPlayerDataGuildMemberPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData netEvent = networkEvent as NetworkEventGetPlayerData;
		var userData = this.userGuildMembers[netEvent.index];
		netEvent.userID= userData.account.userID;
		netEvent.authenticationNumber = userData.account.authenticationNumber;
	}

	void GetPlayerDataGuildMemberPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData netEvent = networkEvent as NetworkEventGetPlayerData;
		var userData = this.userGuildMembers[netEvent.index];
		userData.player.player = netEvent.Player;
		// Must complete before selection, which indexes this list by slot.
		userData.player.playerCharacters = netEvent.PlayerCharacters;
	}

	void SelectPlayerCharacterGuildMemberPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter netEvent = networkEvent as NetworkEventSelectPlayerCharacter;
		var userData = this.userGuildMembers[netEvent.index];
		netEvent.userID= userData.account.userID;
		netEvent.authenticationNumber = userData.account.authenticationNumber;
		// Same slot rule as the master: an empty slot sends id 0 and the slot number as the class.
		var playerCharacter = userData.player.playerCharacters[userData.player.selectedCharacterSlot];
		if (playerCharacter != null)
		{
			netEvent.selectCharacterID = playerCharacter.basicInfo.characterId;
			netEvent.selectCharacterClass = (eCharacterClass)playerCharacter.basicInfo.characterClass;
		}
		else
		{
			netEvent.selectCharacterID = 0;
			netEvent.selectCharacterClass = (eCharacterClass)userData.player.selectedCharacterSlot;
		}
	}

	void SelectPlayerCharacterGuildMemberPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter netEvent = networkEvent as NetworkEventSelectPlayerCharacter;
		var userData = this.userGuildMembers[netEvent.index];
		userData.player.selectedCharacterID = netEvent.selectCharacterID;
		// The stored id is what the join request and the master's process-join request send for
		// this member.
		userData.player.selectedCharacter = netEvent.SelectedCharacter;
	}

	void CheatSetupCharacterLevelGuildMemberPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCheatSetupCharacterLevel netEvent = networkEvent as NetworkEventCheatSetupCharacterLevel;
		var userData = this.userGuildMembers[netEvent.index];
		netEvent.userID= userData.account.userID;
		netEvent.authenticationNumber = userData.account.authenticationNumber;
		// Each member is levelled with the same forced level and added experience as the master.
		netEvent.characterID = userData.player.selectedCharacterID;
		netEvent.forceSetupCharacterLevel = this.forceSetupCharacterLevel;
		netEvent.forceAddCharacterExperience = this.forceAddCharacterExperience;
	}

	void CheatSetupCharacterLevelGuildMemberPostComplete(INetworkEvent networkEvent)
	{
		// As with the master, the cheat's response is not kept.
		NetworkEventCheatSetupCharacterLevel netEvent = networkEvent as NetworkEventCheatSetupCharacterLevel;
	}

	void GetGuildPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventGetGuild netEvent = networkEvent as NetworkEventGetGuild;
		// Acts as the master with the selected character, so it must follow the master's
		// selection.
		netEvent.userID= this.userGuildMaster.account.userID;
		netEvent.authenticationNumber = this.userGuildMaster.account.authenticationNumber;
		netEvent.characterId = this.userGuildMaster.player.selectedCharacterID;
	}

	void GetGuildPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventGetGuild netEvent = networkEvent as NetworkEventGetGuild;
		// A null guild in the response leaves this.guild untouched, so Awake's default name still
		// goes to the create request.
		if (netEvent.ReceivedGuild != null)
		{
			this.guild.guildId = netEvent.ReceivedGuild.guildId;
			this.guild.guildName = netEvent.ReceivedGuild.name;
			this.guild.guildMarkCode = netEvent.ReceivedGuild.markCode;
			if (netEvent.ReceivedGuild.members != null)
			{
				// The member list is reallocated to the received length and holds only user ids.
				// If the response has no member list, the previous array is kept.
				this.guild.guildMembers = new ulong[netEvent.ReceivedGuild.members.Length];
				for (int i = 0; i < netEvent.ReceivedGuild.members.Length; i++)
				{
					this.guild.guildMembers[i] = netEvent.ReceivedGuild.members[i].userId;
				}
			}
		}
	}

	private void CreateGuildPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCreateGuild netEvent = networkEvent as NetworkEventCreateGuild;
		netEvent.userID = this.userGuildMaster.account.userID;
		netEvent.authenticationNumber = this.userGuildMaster.account.authenticationNumber;
		netEvent.characterID = this.userGuildMaster.player.selectedCharacterID;
		// Sends the guild name from Awake or the get-guild response, together with whatever mark
		// code this.guild holds.
		netEvent.guildName = this.guild.guildName;
		netEvent.guildMarkCode = this.guild.guildMarkCode;
	}

	private void CreateGuildPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCreateGuild netEvent = networkEvent as NetworkEventCreateGuild;
		// A returned guild supplies the id. Otherwise the id comes from the master's player data,
		// so GetPlayerData must have filled player.player.
		if (netEvent.ReceivedGuild != null)
		{
			this.guild.guildId = netEvent.ReceivedGuild.guildId;
		}
		else
		{
			this.guild.guildId = this.userGuildMaster.player.player.guildId;
		}
	}

	private void BanishGuildMemberPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventBanishGuildMember netEvent = networkEvent as NetworkEventBanishGuildMember;
		netEvent.userID = this.userGuildMaster.account.userID;
		netEvent.authenticationNumber = this.userGuildMaster.account.authenticationNumber;
		netEvent.characterID = this.userGuildMaster.player.selectedCharacterID;
		// The target is member 0's account userID, not a character id.
		netEvent.targetGuildMemberID = this.userGuildMembers[0].account.userID;
	}

	private void BanishGuildMemberPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventBanishGuildMember netEvent = networkEvent as NetworkEventBanishGuildMember;
	}

	private void RequestJoinGuildPreTransfer(INetworkEvent networkEvent)
	{
		// Member 0 asks to join the guild whose id was set by the get or create response. It must
		// run after member 0 has logged in and selected a character.
		NetworkEventRequestJoinGuild netEvent = networkEvent as NetworkEventRequestJoinGuild;
		var user = this.userGuildMembers[0];
		netEvent.userID = user.account.userID;
		netEvent.authenticationNumber = user.account.authenticationNumber;
		netEvent.characterId = user.player.selectedCharacterID;
		// A guildId still at its default would be sent unchanged if neither guild response set
		// one.
		netEvent.guildId = this.guild.guildId;
	}

	private void RequestJoinGuildPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventRequestJoinGuild netEvent = networkEvent as NetworkEventRequestJoinGuild;
		// The member is looked up, but no response data is stored.
		var user = this.userGuildMembers[0];
	}

	// 가입 요청 처리 (승인, 방출)
	private void ProcessJoinGuildPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventProcessJoinGuild netEvent = networkEvent as NetworkEventProcessJoinGuild;
		netEvent.userID = this.userGuildMaster.account.userID;
		netEvent.authenticationNumber = this.userGuildMaster.account.authenticationNumber;
		netEvent.characterID = this.userGuildMaster.player.selectedCharacterID;
		// Identifies the applicant by member 0's selected character id, while banishing uses the
		// account userID.
		netEvent.targetCharacterId = this.userGuildMembers[0].player.selectedCharacterID;
		// Approval is always true, so this run only exercises acceptance.
		netEvent.approval = true;	
	}

	private void ProcessJoinGuildPostComplete(INetworkEvent networkEvent)
	{
		// The outcome is not recorded in this.guild, so guildMembers stays as the last get-guild
		// response left it.
		NetworkEventProcessJoinGuild netEvent = networkEvent as NetworkEventProcessJoinGuild;
	}
}
