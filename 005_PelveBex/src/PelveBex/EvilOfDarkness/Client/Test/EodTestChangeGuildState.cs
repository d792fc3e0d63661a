/*
 * Runs a scripted guild scenario against the game server with one guild master account and one or
 * more member accounts. Awake fills in default names, a guild name and a minimum cheat level, and
 * sizes the per-member event arrays. RegisterEventHandlers then appends network events to
 * networkEventHandlers in scenario order. Each event's preTransfer copies credentials and
 * character or guild ids from the shared UserData and GuildData fields into the request. Its
 * postComplete writes the reply back into those fields, so every step relies on earlier entries in
 * the list having set userID, authenticationNumber, selectedCharacterID and guildId.
 */
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname;
using static PelveBex.EvilOfDarkness.Protocol.Game.CreateGuild;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetGuild;
using static PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter;
using static PelveBex.EvilOfDarkness.Protocol.Game.BanishGuildMember;
using static PelveBex.EvilOfDarkness.Protocol.Game.RequestJoinGuild;
using static PelveBex.EvilOfDarkness.Protocol.Game.ProcessJoinGuild;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	/// <summary>
	/// Unity component built on EodTestBase. Its public UserData, GuildData and cheat-level fields
	/// can be set before Awake, and Awake replaces only the values that are null or empty.
	/// </summary>
	public class EodTestChangeGuildState : EodTestBase {
		// <EventHandlers>
		private NetworkEventCreateAccount netEventCreateAccountUserGuildMaster;

		/// <summary>
		/// RegisterEventHandlers adds this one instance to the list three times, so every
		/// occurrence shares the same object and the same master callbacks.
		/// </summary>
		private NetworkEventLoginUserByInput netEventLoginByInputGuildMaster;

		private NetworkEventChangeNickname netEventChangeNicknameGuildMaster;

		private NetworkEventGetPlayerData netEventGetPlayerDataGuildMaster;

		private NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacterGuildMaster;

		private NetworkEventCheatSetupCharacterLevel netEventSetupCharacterLevelGuildMaster;

		private NetworkEventLogout netEventLogoutMaster;
		// </EventHandlers>

		// <UserData>
		public UserData userGuildMaster;
		// </UserData>

		// <EventHandlers>
		private NetworkEventCreateAccount[] netEventCreateAccountUserGuildMembers;

		/// <summary>
		/// Indexed like userGuildMembers. Each element stores its own index, so the shared member
		/// callbacks look up the matching UserData slot.
		/// </summary>
		private NetworkEventLoginUserByInput[] netEventLoginByInputGuildMembers;

		private NetworkEventChangeNickname[] netEventChangeNicknameGuildMembers;

		private NetworkEventGetPlayerData[] netEventGetPlayerDataGuildMembers;

		private NetworkEventSelectPlayerCharacter[] netEventSelectPlayerCharacterGuildMembers;

		private NetworkEventCheatSetupCharacterLevel[] netEventSetupCharacterLevelGuildMembers;

		private NetworkEventLogout[] netEventLogoutMembers;
		// </EventHandlers>

		// <UserData>
		public UserData[] userGuildMembers;
		// </UserData>

		// <NetworkEventCheatSetupCharacterLevel>
		public int forceSetupCharacterLevel;
		/// <summary>
		/// Sent unchanged with every cheat request; Awake raises only forceSetupCharacterLevel.
		/// </summary>
		public int forceAddCharacterExperience;
		// </NetworkEventCheatSetupCharacterLevel>

		// <GuildData>
		public GuildData guild;

		// <EventHandlers>
		private NetworkEventGetGuild netEventGetGuild;

		private NetworkEventCreateGuild netEventCreateGuild;

		private NetworkEventBanishGuildMember netEventBanishGuildMember;

		private NetworkEventRequestJoinGuild netEventRequestJoinGuild;

		/// <summary>
		/// This event is added to the list last. Its preTransfer makes the master approve the join
		/// request of userGuildMembers[0].
		/// </summary>
		private NetworkEventProcessJoinGuild netEventPocessJoinGuild;
		// </EventHandlers>
		// </GuildData>

		// Use this for initialization
		protected override void Awake() {
			// Every default below applies only to a null or empty value, so names and objects set
			// before Awake are kept. For example, an account already named "gm1" is not renamed.
			if (this.guild == null) {
				guild = new GuildData();
			}

			// The master's account and nickname defaults are single fixed strings, while members
			// get numbered ones in the loop below.
			if (userGuildMaster == null) {
				userGuildMaster = new UserData();
			}

			if (string.IsNullOrEmpty(userGuildMaster.account.account)) {
				userGuildMaster.account.account = "testguildmaster";
			}

			if (string.IsNullOrEmpty(userGuildMaster.account.nickname)) {
				userGuildMaster.account.nickname = "대남정보국장";
			}

			// An array already assigned, for example from the Inspector, keeps its members, and only
			// their empty names are filled. A null or empty array is replaced with one default member.
			if (userGuildMembers == null || userGuildMembers.Length == 0) {
				// 0 또는 1이 들어올 수 있게 함.
				userGuildMembers = new UserData[1];
			}

			// A slot left null inside an existing array gets a new UserData here before its names
			// are filled. The callbacks later index this array without null checks.
			for (int i = 0; i < userGuildMembers.Length; i++) {
				UserData userT = userGuildMembers[i];

				if (userT == null) {
					userT = new UserData();
					userGuildMembers[i] = userT;
				}

				// Each slot that reaches this default gets its own account, numbered from 1, and
				// the nickname below is made distinct by its index, e.g. slot 0 ends in "0".
				if (string.IsNullOrEmpty(userT.account.account)) {
					userT.account.account = "testguildmember" + (i + 1);
				}

				if (string.IsNullOrEmpty(userT.account.nickname)) {
					userT.account.nickname = "정보전사" + i;
				}
			}

			// The per-member event arrays are sized to the members, of which there is at least one,
			// since RegisterEventHandlers reads slot 0 of them.
			if (userGuildMembers.Length > 0) {
				this.netEventCreateAccountUserGuildMembers = new NetworkEventCreateAccount[userGuildMembers.Length];

				this.netEventLoginByInputGuildMembers = new NetworkEventLoginUserByInput[userGuildMembers.Length];

				this.netEventChangeNicknameGuildMembers = new NetworkEventChangeNickname[userGuildMembers.Length];

				this.netEventGetPlayerDataGuildMembers = new NetworkEventGetPlayerData[userGuildMembers.Length];

				this.netEventSelectPlayerCharacterGuildMembers = new NetworkEventSelectPlayerCharacter[userGuildMembers.Length];

				this.netEventSetupCharacterLevelGuildMembers = new NetworkEventCheatSetupCharacterLevel[userGuildMembers.Length];

				this.netEventLogoutMembers = new NetworkEventLogout[userGuildMembers.Length];
			}

			// This name is sent by CreateGuildPreTransfer unless GetGuildPostComplete has
			// overwritten it with a guild returned by the server.
			if (string.IsNullOrEmpty(guild.guildName)) {
				guild.guildName = "민족방위사령부";
			}

			// The level sent by the cheat requests is never below 30. An unset 0 or an Inspector
			// value of 10 becomes 30, and 45 stays 45.
			forceSetupCharacterLevel = Mathf.Max(forceSetupCharacterLevel, 30);
		}

		// Use this for initialization
		protected override void Start() {
		}

		/// <summary>
		/// Builds the complete ordered scenario. The per-member arrays must already exist, which
		/// requires Awake to have run first.
		/// </summary>
		protected override void RegisterEventHandlers() {
			MakeCharacterGuildMaster();
			// Each Make call appends that user's whole chain. The list therefore begins with the
			// master's chain, followed by each member's chain in index order, before any guild
			// step.
			if (userGuildMembers != null) {
				for (int i = 0; i < userGuildMembers.Length; i++) {
					MakeCharacterGuildMember(i);
				}
			}

			// EventHandlers
			this.networkEventHandlers.Add(this.netEventLoginByInputGuildMaster);
			// Together with the line above, the master's login, player data and character
			// selection events appear again after all the account chains. The guild steps that
			// follow then read the master's userID, authenticationNumber and selectedCharacterID
			// as set by these events.
			this.networkEventHandlers.Add(this.netEventGetPlayerDataGuildMaster);
			this.networkEventHandlers.Add(this.netEventSelectPlayerCharacterGuildMaster);

			// GetGuild comes before CreateGuild, so an existing guild's id and name can be stored
			// in guild before creation is attempted.
			this.netEventGetGuild = new NetworkEventGetGuild(this);
			this.netEventGetGuild.preTransfer = GetGuildPreTransfer;
			this.netEventGetGuild.postComplete = GetGuildPostComplete;
			this.networkEventHandlers.Add(this.netEventGetGuild);

			this.netEventCreateGuild = new NetworkEventCreateGuild(this);
			this.netEventCreateGuild.preTransfer = CreateGuildPreTransfer;
			this.netEventCreateGuild.postComplete = CreateGuildPostComplete;
			this.networkEventHandlers.Add(this.netEventCreateGuild);

			// The master banishes userGuildMembers[0] here, before that member's join request is
			// queued below.
			this.netEventBanishGuildMember = new NetworkEventBanishGuildMember(this);
			this.netEventBanishGuildMember.preTransfer = BanishGuildMemberPreTransfer;
			this.netEventBanishGuildMember.postComplete = BanishGuildMemberPostComplete;
			this.networkEventHandlers.Add(this.netEventBanishGuildMember);

			// Only member slot 0 is used by the guild steps. These reads need the member arrays to
			// hold at least one element, which Awake provides.
			this.networkEventHandlers.Add(this.netEventLoginByInputGuildMembers[0]);
			this.networkEventHandlers.Add(this.netEventGetPlayerDataGuildMembers[0]);
			this.networkEventHandlers.Add(this.netEventSelectPlayerCharacterGuildMembers[0]);

			// The member asks to join using guild.guildId, which GetGuild or CreateGuild filled
			// earlier in the list.
			this.netEventRequestJoinGuild = new NetworkEventRequestJoinGuild(this);
			this.netEventRequestJoinGuild.preTransfer = RequestJoinGuildPreTransfer;
			this.netEventRequestJoinGuild.postComplete = RequestJoinGuildPostComplete;
			this.networkEventHandlers.Add(this.netEventRequestJoinGuild);

			// The master's session events are queued again so that ProcessJoinGuild is sent with
			// the master's credentials after the member's request.
			this.networkEventHandlers.Add(this.netEventLoginByInputGuildMaster);
			this.networkEventHandlers.Add(this.netEventGetPlayerDataGuildMaster);
			this.networkEventHandlers.Add(this.netEventSelectPlayerCharacterGuildMaster);

			this.netEventPocessJoinGuild = new NetworkEventProcessJoinGuild(this);
			this.netEventPocessJoinGuild.preTransfer = ProcessJoinGuildPreTransfer;
			this.netEventPocessJoinGuild.postComplete = ProcessJoinGuildPostComplete;
			this.networkEventHandlers.Add(this.netEventPocessJoinGuild);
		}

		protected override void DoTest() {
			base.DoTest();
		}

		/// <summary>
		/// Appends the master's chain in this order: create account, login, nickname change, player
		/// data, character selection, level cheat, logout. Later events in the chain read the
		/// values stored by earlier ones.
		/// </summary>
		void MakeCharacterGuildMaster() {
			// EventHandlers
			this.netEventCreateAccountUserGuildMaster = new NetworkEventCreateAccount(this);
			// The master events set no index, because their callbacks read userGuildMaster
			// directly.
			this.netEventCreateAccountUserGuildMaster.preTransfer = CreateAccountUserGuildMasterPreTransfer;
			this.netEventCreateAccountUserGuildMaster.postComplete = CreateAccountUserGuildMasterPostComplete;
			this.networkEventHandlers.Add(this.netEventCreateAccountUserGuildMaster);

			this.netEventLoginByInputGuildMaster = new NetworkEventLoginUserByInput(this);
			this.netEventLoginByInputGuildMaster.preTransfer = LoginUserByInputGuildMasterPreTransfer;
			this.netEventLoginByInputGuildMaster.postComplete = LoginUserByInputGuildMasterPostComplete;
			this.networkEventHandlers.Add(this.netEventLoginByInputGuildMaster);

			this.netEventChangeNicknameGuildMaster = new NetworkEventChangeNickname(this);
			this.netEventChangeNicknameGuildMaster.preTransfer = ChangeNicknameGuildMasterPreTransfer;
			this.netEventChangeNicknameGuildMaster.postComplete = ChangeNicknameGuildMasterPostComplete;
			this.networkEventHandlers.Add(this.netEventChangeNicknameGuildMaster);

			this.netEventGetPlayerDataGuildMaster = new NetworkEventGetPlayerData(this);
			this.netEventGetPlayerDataGuildMaster.preTransfer = GetPlayerDataGuildMasterPreTransfer;
			this.netEventGetPlayerDataGuildMaster.postComplete = GetPlayerDataGuildMasterPostComplete;
			this.networkEventHandlers.Add(this.netEventGetPlayerDataGuildMaster);

			this.netEventSelectPlayerCharacterGuildMaster = new NetworkEventSelectPlayerCharacter(this);
			this.netEventSelectPlayerCharacterGuildMaster.preTransfer = SelectPlayerCharacterGuildMasterPreTransfer;
			this.netEventSelectPlayerCharacterGuildMaster.postComplete = SelectPlayerCharacterGuildMasterPostComplete;
			this.networkEventHandlers.Add(this.netEventSelectPlayerCharacterGuildMaster);

			this.netEventSetupCharacterLevelGuildMaster = new NetworkEventCheatSetupCharacterLevel(this);
			this.netEventSetupCharacterLevelGuildMaster.preTransfer = CheatSetupCharacterLevelGuildMasterPreTransfer;
			this.netEventSetupCharacterLevelGuildMaster.postComplete = CheatSetupCharacterLevelGuildMasterPostComplete;
			this.networkEventHandlers.Add(this.netEventSetupCharacterLevelGuildMaster);

			// Always at the end
			this.netEventLogoutMaster = new NetworkEventLogout(this, (INetworkEvent eventHandler) => {
				return false;
			});
			this.networkEventHandlers.Add(this.netEventLogoutMaster);
		}

		/// <summary>
		/// Appends the same seven-step chain for one member. index must lie within the arrays sized
		/// in Awake, or the element assignments throw.
		/// </summary>
		void MakeCharacterGuildMember(int index) {
			// EventHandlers
			this.netEventCreateAccountUserGuildMembers[index] = new NetworkEventCreateAccount(this);
			this.netEventCreateAccountUserGuildMembers[index].preTransfer = CreateAccountUserGuildMemberPreTransfer;
			this.netEventCreateAccountUserGuildMembers[index].postComplete = CreateAccountUserGuildMemberPostComplete;
			// For example, index 1 makes every preTransfer and postComplete of this chain read and
			// write userGuildMembers[1].
			this.netEventCreateAccountUserGuildMembers[index].index = index;
			this.networkEventHandlers.Add(this.netEventCreateAccountUserGuildMembers[index]);

			this.netEventLoginByInputGuildMembers[index] = new NetworkEventLoginUserByInput(this);
			this.netEventLoginByInputGuildMembers[index].preTransfer = LoginUserByInputGuildMemberPreTransfer;
			this.netEventLoginByInputGuildMembers[index].postComplete = LoginUserByInputGuildMemberPostComplete;
			this.netEventLoginByInputGuildMembers[index].index = index;
			this.networkEventHandlers.Add(this.netEventLoginByInputGuildMembers[index]);

			this.netEventChangeNicknameGuildMembers[index] = new NetworkEventChangeNickname(this);
			this.netEventChangeNicknameGuildMembers[index].preTransfer = ChangeNicknameGuildMemberPreTransfer;
			this.netEventChangeNicknameGuildMembers[index].postComplete = ChangeNicknameGuildMemberPostComplete;
			this.netEventChangeNicknameGuildMembers[index].index = index;
			this.networkEventHandlers.Add(this.netEventChangeNicknameGuildMembers[index]);

			this.netEventGetPlayerDataGuildMembers[index] = new NetworkEventGetPlayerData(this);
			this.netEventGetPlayerDataGuildMembers[index].preTransfer = GetPlayerDataGuildMemberPreTransfer;
			this.netEventGetPlayerDataGuildMembers[index].postComplete = GetPlayerDataGuildMemberPostComplete;
			this.netEventGetPlayerDataGuildMembers[index].index = index;
			this.networkEventHandlers.Add(this.netEventGetPlayerDataGuildMembers[index]);

			this.netEventSelectPlayerCharacterGuildMembers[index] = new NetworkEventSelectPlayerCharacter(this);
			this.netEventSelectPlayerCharacterGuildMembers[index].preTransfer = SelectPlayerCharacterGuildMemberPreTransfer;
			this.netEventSelectPlayerCharacterGuildMembers[index].postComplete = SelectPlayerCharacterGuildMemberPostComplete;
			this.netEventSelectPlayerCharacterGuildMembers[index].index = index;
			this.networkEventHandlers.Add(this.netEventSelectPlayerCharacterGuildMembers[index]);

			this.netEventSetupCharacterLevelGuildMembers[index] = new NetworkEventCheatSetupCharacterLevel(this);
			this.netEventSetupCharacterLevelGuildMembers[index].preTransfer = CheatSetupCharacterLevelGuildMemberPreTransfer;
			this.netEventSetupCharacterLevelGuildMembers[index].postComplete = CheatSetupCharacterLevelGuildMemberPostComplete;
			this.netEventSetupCharacterLevelGuildMembers[index].index = index;
			this.networkEventHandlers.Add(this.netEventSetupCharacterLevelGuildMembers[index]);

			// Always at the end
			this.netEventLogoutMembers[index] = new NetworkEventLogout(this, index, (INetworkEvent eventHandler) => {
				return false;
			});
			this.networkEventHandlers.Add(this.netEventLogoutMembers[index]);
		}

		//////////////////////////////////////////////////////////////////////////////
		// CreateAccount

		void CreateAccountUserGuildMasterPreTransfer(INetworkEvent networkEvent) {
			NetworkEventCreateAccount nEvent = (NetworkEventCreateAccount)networkEvent;

			// Only the account name is sent. The server's reply supplies the credentials stored in
			// postComplete.
			nEvent.account = this.userGuildMaster.account.account;
		}

		void CreateAccountUserGuildMasterPostComplete(INetworkEvent networkEvent) {
			NetworkEventCreateAccount nEvent = (NetworkEventCreateAccount)networkEvent;

			// These two values are copied into the request of every later master event.
			this.userGuildMaster.account.userID = nEvent.userID;
			this.userGuildMaster.account.authenticationNumber = nEvent.authenticationNumber;
		}


		//////////////////////////////////////////////////////////////////////////////
		// LoginUserByInput

		void LoginUserByInputGuildMasterPreTransfer(INetworkEvent networkEvent) {
			NetworkEventLoginUserByInput nEvent = (NetworkEventLoginUserByInput)networkEvent;

			nEvent.account = this.userGuildMaster.account.account;
		}

		void LoginUserByInputGuildMasterPostComplete(INetworkEvent networkEvent) {
			NetworkEventLoginUserByInput nEvent = (NetworkEventLoginUserByInput)networkEvent;

			// Logging in overwrites the userID and authenticationNumber stored by CreateAccount,
			// so later steps use the latest values.
			this.userGuildMaster.account.userID = nEvent.userID;
			this.userGuildMaster.account.authenticationNumber = nEvent.authenticationNumber;
		}


		//////////////////////////////////////////////////////////////////////////////
		// ChangeNickname

		void ChangeNicknameGuildMasterPreTransfer(INetworkEvent networkEvent) {
			NetworkEventChangeNickname nEvent = (NetworkEventChangeNickname)networkEvent;

			nEvent.userID = this.userGuildMaster.account.userID;
			nEvent.authenticationNumber = this.userGuildMaster.account.authenticationNumber;
			// The nickname is the one chosen in Awake or set beforehand.
			nEvent.nickname = this.userGuildMaster.account.nickname;
		}

		void ChangeNicknameGuildMasterPostComplete(INetworkEvent networkEvent) {
			NetworkEventChangeNickname nEvent = (NetworkEventChangeNickname)networkEvent;

			// The event's nickname value is written back, so the stored nickname follows the event
			// after the exchange.
			this.userGuildMaster.account.nickname = nEvent.nickname;
		}


		//////////////////////////////////////////////////////////////////////////////
		// GetPlayerData

		void GetPlayerDataGuildMasterPreTransfer(INetworkEvent networkEvent) {
			NetworkEventGetPlayerData nEvent = (NetworkEventGetPlayerData)networkEvent;

			nEvent.userID = this.userGuildMaster.account.userID;
			nEvent.authenticationNumber = this.userGuildMaster.account.authenticationNumber;
		}

		void GetPlayerDataGuildMasterPostComplete(INetworkEvent networkEvent) {
			NetworkEventGetPlayerData nEvent = (NetworkEventGetPlayerData)networkEvent;

			// Stores the player record and the character array. SelectPlayerCharacter indexes this
			// array, and CreateGuild can fall back to this record's guildId.
			this.userGuildMaster.player.player = nEvent.Player;
			this.userGuildMaster.player.playerCharacters = nEvent.PlayerCharacters;
		}

		//////////////////////////////////////////////////////////////////////////////
		// SelectPlayerCharacter

		void SelectPlayerCharacterGuildMasterPreTransfer(INetworkEvent networkEvent) {
			NetworkEventSelectPlayerCharacter nEvent = (NetworkEventSelectPlayerCharacter)networkEvent;

			nEvent.userID = this.userGuildMaster.account.userID;
			nEvent.authenticationNumber = this.userGuildMaster.account.authenticationNumber;

			// Requires GetPlayerData to have filled playerCharacters. A null array, or a
			// selectedCharacterSlot outside it, throws here.
			PlayerCharacter pc = this.userGuildMaster.player.playerCharacters[this.userGuildMaster.player.selectedCharacterSlot];
			if (pc != null) {
				nEvent.selectCharacterID = pc.basicInfo.characterId;
				nEvent.selectCharacterClass = (eCharacterClass)pc.basicInfo.characterClass;
			} else {
				nEvent.selectCharacterID = 0;
				nEvent.selectCharacterClass = (eCharacterClass)this.userGuildMaster.player.selectedCharacterSlot;
			}
		}

		void SelectPlayerCharacterGuildMasterPostComplete(INetworkEvent networkEvent) {
			NetworkEventSelectPlayerCharacter nEvent = (NetworkEventSelectPlayerCharacter)networkEvent;

			// selectedCharacterID becomes the character id that the cheat, guild and join requests
			// send.
			this.userGuildMaster.player.selectedCharacterID = nEvent.selectCharacterID;
			this.userGuildMaster.player.selectedCharacter = nEvent.SelectedCharacter;
		}


		//////////////////////////////////////////////////////////////////////////////
		// CheatSetupCharacterLevel

		void CheatSetupCharacterLevelGuildMasterPreTransfer(INetworkEvent networkEvent) {
			NetworkEventCheatSetupCharacterLevel nEvent = (NetworkEventCheatSetupCharacterLevel)networkEvent;

			nEvent.userID = this.userGuildMaster.account.userID;
			nEvent.authenticationNumber = this.userGuildMaster.account.authenticationNumber;
			// This uses the character id stored by SelectPlayerCharacterGuildMasterPostComplete,
			// so the level cheat applies to the selected character.
			nEvent.characterID = this.userGuildMaster.player.selectedCharacterID;

			nEvent.forceSetupCharacterLevel = this.forceSetupCharacterLevel;
			// Both values come from this component, so the master and every member get the same
			// level and experience.
			nEvent.forceAddCharacterExperience = this.forceAddCharacterExperience;
		}

		void CheatSetupCharacterLevelGuildMasterPostComplete(INetworkEvent networkEvent) {
			NetworkEventCheatSetupCharacterLevel nEvent = (NetworkEventCheatSetupCharacterLevel)networkEvent;
		}


		//////////////////////////////////////////////////////////////////////////////
		// CreateAccount
		void CreateAccountUserGuildMemberPreTransfer(INetworkEvent networkEvent) {
			NetworkEventCreateAccount nEvent = (NetworkEventCreateAccount)networkEvent;

			// nEvent.index was set in MakeCharacterGuildMember, which ties this request to that
			// member's UserData.
			UserData userT = this.userGuildMembers[nEvent.index];

			nEvent.account = userT.account.account;
		}

		void CreateAccountUserGuildMemberPostComplete(INetworkEvent networkEvent) {
			NetworkEventCreateAccount nEvent = (NetworkEventCreateAccount)networkEvent;

			UserData userT = this.userGuildMembers[nEvent.index];

			// Stored per member, so each member's later requests carry its own credentials.
			userT.account.userID = nEvent.userID;
			userT.account.authenticationNumber = nEvent.authenticationNumber;
		}


		//////////////////////////////////////////////////////////////////////////////
		// LoginUserByInput

		void LoginUserByInputGuildMemberPreTransfer(INetworkEvent networkEvent) {
			NetworkEventLoginUserByInput nEvent = (NetworkEventLoginUserByInput)networkEvent;

			UserData userT = this.userGuildMembers[nEvent.index];

			nEvent.account = userT.account.account;
		}

		void LoginUserByInputGuildMemberPostComplete(INetworkEvent networkEvent) {
			NetworkEventLoginUserByInput nEvent = (NetworkEventLoginUserByInput)networkEvent;

			UserData userT = this.userGuildMembers[nEvent.index];

			// Replaces the credentials from CreateAccount for this member only. For member 0, this
			// also happens again at its second login before the join request.
			userT.account.userID = nEvent.userID;
			userT.account.authenticationNumber = nEvent.authenticationNumber;
		}

		//////////////////////////////////////////////////////////////////////////////
		// ChangeNickname

		void ChangeNicknameGuildMemberPreTransfer(INetworkEvent networkEvent) {
			NetworkEventChangeNickname nEvent = (NetworkEventChangeNickname)networkEvent;

			UserData userT = this.userGuildMembers[nEvent.index];

			nEvent.userID = userT.account.userID;
			nEvent.authenticationNumber = userT.account.authenticationNumber;
			// The default nickname for slot i ends in i, so members do not share a nickname unless
			// they were given one beforehand.
			nEvent.nickname = userT.account.nickname;
		}

		void ChangeNicknameGuildMemberPostComplete(INetworkEvent networkEvent) {
			NetworkEventChangeNickname nEvent = (NetworkEventChangeNickname)networkEvent;

			UserData userT = this.userGuildMembers[nEvent.index];

			// Updates only the member that matches nEvent.index.
			userT.account.nickname = nEvent.nickname;
		}

		//////////////////////////////////////////////////////////////////////////////
		// GetPlayerData

		void GetPlayerDataGuildMemberPreTransfer(INetworkEvent networkEvent) {
			NetworkEventGetPlayerData nEvent = (NetworkEventGetPlayerData)networkEvent;

			UserData userT = this.userGuildMembers[nEvent.index];

			nEvent.userID = userT.account.userID;
			nEvent.authenticationNumber = userT.account.authenticationNumber;
		}

		void GetPlayerDataGuildMemberPostComplete(INetworkEvent networkEvent) {
			NetworkEventGetPlayerData nEvent = (NetworkEventGetPlayerData)networkEvent;

			UserData userT = this.userGuildMembers[nEvent.index];

			userT.player.player = nEvent.Player;
			// The member's playerCharacters array is read by the next member selection step.
			userT.player.playerCharacters = nEvent.PlayerCharacters;
		}

		//////////////////////////////////////////////////////////////////////////////
		// SelectPlayerCharacter

		void SelectPlayerCharacterGuildMemberPreTransfer(INetworkEvent networkEvent) {
			NetworkEventSelectPlayerCharacter nEvent = (NetworkEventSelectPlayerCharacter)networkEvent;

			UserData userT = this.userGuildMembers[nEvent.index];

			nEvent.userID = userT.account.userID;
			nEvent.authenticationNumber = userT.account.authenticationNumber;

			// Same rule as for the master: the slot must exist in playerCharacters. An empty slot
			// sends id 0 and a class cast from the slot number.
			PlayerCharacter pc = userT.player.playerCharacters[userT.player.selectedCharacterSlot];
			if (pc != null) {
				nEvent.selectCharacterID = pc.basicInfo.characterId;
				nEvent.selectCharacterClass = (eCharacterClass)pc.basicInfo.characterClass;
			} else {
				nEvent.selectCharacterID = 0;
				nEvent.selectCharacterClass = (eCharacterClass)userT.player.selectedCharacterSlot;
			}
		}

		void SelectPlayerCharacterGuildMemberPostComplete(INetworkEvent networkEvent) {
			NetworkEventSelectPlayerCharacter nEvent = (NetworkEventSelectPlayerCharacter)networkEvent;

			UserData userT = this.userGuildMembers[nEvent.index];

			// For member 0, this id becomes targetCharacterId in ProcessJoinGuildPreTransfer.
			userT.player.selectedCharacterID = nEvent.selectCharacterID;
			userT.player.selectedCharacter = nEvent.SelectedCharacter;
		}

		//////////////////////////////////////////////////////////////////////////////
		// CheatSetupCharacterLevel

		void CheatSetupCharacterLevelGuildMemberPreTransfer(INetworkEvent networkEvent) {
			NetworkEventCheatSetupCharacterLevel nEvent = (NetworkEventCheatSetupCharacterLevel)networkEvent;

			UserData userT = this.userGuildMembers[nEvent.index];

			nEvent.userID = userT.account.userID;
			nEvent.authenticationNumber = userT.account.authenticationNumber;
			// Each member's cheat targets its own selected character, while the level and
			// experience values are shared.
			nEvent.characterID = userT.player.selectedCharacterID;

			nEvent.forceSetupCharacterLevel = this.forceSetupCharacterLevel;
			nEvent.forceAddCharacterExperience = this.forceAddCharacterExperience;
		}

		void CheatSetupCharacterLevelGuildMemberPostComplete(INetworkEvent networkEvent) {
			NetworkEventCheatSetupCharacterLevel nEvent = (NetworkEventCheatSetupCharacterLevel)networkEvent;
		}

		////////////////////////////////////////////////////////////////////////////////
		// 기본적인 Guild Api test 흐름.
		// 		0) Init Creat account etc.
		//		1) 길드 마스터 길드 정보 조회
		//		2) 길드 마스터 길드 생성
		//		3) 길드 마스터 멤버 1 추방
		//		4) 멤버 1 접속
		//		5) 멤버 1 길드 가입 요청
		//		6) 길드 마스터 접속
		//		7) 길드 마스터 길드 가입 승인

		void GetGuildPreTransfer(INetworkEvent networkEvent) {
			NetworkEventGetGuild nEvent = (NetworkEventGetGuild)networkEvent;

			// GetGuild identifies the master by account credentials and by the selected character
			// id.
			nEvent.userID = userGuildMaster.account.userID;
			nEvent.authenticationNumber = userGuildMaster.account.authenticationNumber;

			nEvent.characterId = this.userGuildMaster.player.selectedCharacterID;
		}

		void GetGuildPostComplete(INetworkEvent networkEvent) {
			NetworkEventGetGuild nEvent = (NetworkEventGetGuild)networkEvent;

			// With no guild in the reply, guild keeps its values, so CreateGuild sends the name
			// from Awake or the one set beforehand.
			if (nEvent.ReceivedGuild != null) {
				this.guild.guildId = nEvent.ReceivedGuild.guildId;
				this.guild.guildName = nEvent.ReceivedGuild.name;
				this.guild.guildMarkCode = nEvent.ReceivedGuild.markCode;

				if (nEvent.ReceivedGuild.members != null) {
					// The member list is rebuilt from user ids. For a reply with three members,
					// guildMembers becomes a new ulong[3] in reply order. A null members array
					// leaves the previous list in place.
					this.guild.guildMembers = new ulong[nEvent.ReceivedGuild.members.Length];
					for (int i = 0; i < nEvent.ReceivedGuild.members.Length; i++) {
						this.guild.guildMembers[i] = nEvent.ReceivedGuild.members[i].userId;
					}
				}
			}
		}

		void CreateGuildPreTransfer(INetworkEvent networkEvent) {
			NetworkEventCreateGuild nEvent = (NetworkEventCreateGuild)networkEvent;

			nEvent.userID = userGuildMaster.account.userID;
			nEvent.authenticationNumber = userGuildMaster.account.authenticationNumber;

			nEvent.characterID = this.userGuildMaster.player.selectedCharacterID;

			// The name and mark code are whatever guild holds after GetGuild, or its defaults.
			nEvent.guildName = guild.guildName;
			nEvent.guildMarkCode = guild.guildMarkCode;
		}

		void CreateGuildPostComplete(INetworkEvent networkEvent) {
			NetworkEventCreateGuild nEvent = (NetworkEventCreateGuild)networkEvent;

			// The id from the reply takes precedence. Without one, the id comes from the master's
			// player record, which was last stored by GetPlayerDataGuildMasterPostComplete.
			if (nEvent.ReceivedGuild != null) {
				this.guild.guildId = nEvent.ReceivedGuild.guildId;
			} else {
				this.guild.guildId = this.userGuildMaster.player.player.guildId;
			}
		}

		void BanishGuildMemberPreTransfer(INetworkEvent networkEvent) {
			NetworkEventBanishGuildMember nEvent = (NetworkEventBanishGuildMember)networkEvent;

			nEvent.userID = userGuildMaster.account.userID;
			nEvent.authenticationNumber = userGuildMaster.account.authenticationNumber;

			nEvent.characterID = this.userGuildMaster.player.selectedCharacterID;
			// The target is the member's account userID, set by its CreateAccount and login
			// events, not a character id.
			nEvent.targetGuildMemberID = userGuildMembers[0].account.userID;
		}

		void BanishGuildMemberPostComplete(INetworkEvent networkEvent) {
			NetworkEventBanishGuildMember nEvent = (NetworkEventBanishGuildMember)networkEvent;
		}

		void RequestJoinGuildPreTransfer(INetworkEvent networkEvent) {
			NetworkEventRequestJoinGuild nEvent = (NetworkEventRequestJoinGuild)networkEvent;

			// The join request is sent with member 0's credentials, which its second login
			// refreshed.
			nEvent.userID = userGuildMembers[0].account.userID;
			nEvent.authenticationNumber = userGuildMembers[0].account.authenticationNumber;

			nEvent.characterId = userGuildMembers[0].player.selectedCharacterID;
			// This is the guild id stored by GetGuildPostComplete or CreateGuildPostComplete.
			nEvent.guildId = guild.guildId;
		}

		void RequestJoinGuildPostComplete(INetworkEvent networkEvent) {
			NetworkEventRequestJoinGuild nEvent = (NetworkEventRequestJoinGuild)networkEvent;

			UserData userT = userGuildMembers[0];
		}

		void ProcessJoinGuildPreTransfer(INetworkEvent networkEvent) {
			NetworkEventProcessJoinGuild nEvent = (NetworkEventProcessJoinGuild)networkEvent;

			nEvent.userID = userGuildMaster.account.userID;
			nEvent.authenticationNumber = userGuildMaster.account.authenticationNumber;

			nEvent.characterID = this.userGuildMaster.player.selectedCharacterID;
			// The master names the applicant by member 0's selected character id, unlike the
			// banish request, which uses the member's userID.
			nEvent.targetCharacterId = this.userGuildMembers[0].player.selectedCharacterID;
			// The join request is always approved in this scenario.
			nEvent.approval = true;
		}

		void ProcessJoinGuildPostComplete(INetworkEvent networkEvent) {
			NetworkEventProcessJoinGuild nEvent = (NetworkEventProcessJoinGuild)networkEvent;
		}
	}
}
