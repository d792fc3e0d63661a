/*
 * Drives a scripted server test in which a guild leader and a set of member accounts are created,
 * logged in, given nicknames and a selected character, and raised to a forced level, after which
 * the leader fetches or creates a guild, banishes member 0, member 0 asks to join and the leader
 * approves. Every step is a network event object whose preTransfer callback fills the request from
 * the shared UserData and GuildData fields and whose postComplete callback copies the reply back
 * into them. Later requests read IDs, authentication numbers and character IDs that earlier
 * replies wrote, so the order in which handlers are appended to networkEventHandlers is the test
 * script. Awake fills in missing names and sizes the per-member arrays that RegisterEventHandlers
 * then indexes into.
 */
using UnityEngine;

using PROTOCOL = PelveBex.EvilOfDarkness.Protocol;
using COMMON = PelveBex.EvilOfDarkness.Protocol.Common;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    /// <summary>
    /// A test component whose Awake, Start, RegisterEventHandlers and DoTest overrides configure
    /// the base test's handler list.
    /// </summary>
    public class EodTestChangeGuildCharacter : EodTestBase
    {
        /// <summary>
        /// The guild leader's own handler chain. Each object is reused when it is appended again
        /// later, so its callbacks keep writing to userGuildMaster.
        /// </summary>
        NetworkEventCreateAccount netEventCreateAccountUserGuildMaster;
        NetworkEventLoginUserByInput netEventLoginByInputGuildMaster;
        NetworkEventChangeNickname netEventChangeNicknameGuildMaster;
        NetworkEventGetPlayerData netEventGetPlayerDataGuildMaster;
        NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacterGuildMaster;
        NetworkEventCheatSetupCharacterLevel netEventSetupCharacterLevelGuildMaster;
        NetworkEventLogout netEventLogoutMaster;
        public UserData userGuildMaster;

        /// <summary>
        /// These arrays run parallel to userGuildMembers: slot i of each holds the handler for
        /// member i, and that handler's index field points its shared callbacks back at the same
        /// slot.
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
        /// Awake raises this to at least 20, and the same value goes into the level cheat request
        /// for the leader and for every member.
        /// </summary>
        public int forceSetupCharacterLevel;
        public int forceAddCharacterExperience;

        /// <summary>
        /// The guild requests only ever involve the leader and member 0; the other members get
        /// their setup chains but take no part in these steps.
        /// </summary>
        NetworkEventGetGuild netEventGetGuild;
        NetworkEventCreateGuild netEventCreateGuild;
        NetworkEventBanishGuildMember netEventBanishGuildMember;
        NetworkEventRequestJoinGuild netEventRequestJoinGuild;
        NetworkEventProcessJoinGuild netEventPocessJoinGuild;
        
        /// <summary>
        /// Shared guild state: GetGuild and CreateGuild replies write into it, and CreateGuild and
        /// RequestJoinGuild requests read from it.
        /// </summary>
        public GuildData guild;

        /// <summary>
        /// Fills in defaults only where a value is missing, so anything set in the inspector is
        /// kept; it also guarantees at least one member, which the [0] lookups further down depend
        /// on.
        /// </summary>
        protected override void Awake()
        {
            if(guild == null)
            {
                guild = new GuildData();
            }

            // A leader object is made only when none exists. A leader set in the inspector keeps
            // its own fields, and only empty ones get the defaults.
            if(userGuildMaster == null)
            {
                userGuildMaster = new UserData();
            }
            if(string.IsNullOrEmpty(userGuildMaster.account.account))
            {
                userGuildMaster.account.account = "testguildmaster";
            }

            if(string.IsNullOrEmpty(userGuildMaster.account.nickname))
            {
                userGuildMaster.account.nickname = "테스트길드마";
            }

            if(userGuildMembers == null || userGuildMembers.Length == 0)
            {
                // With no members configured, one member is created by default.
                userGuildMembers = new UserData[1];
            }
            // Every member left blank, made here or configured, gets its own numbered account name,
            // and the nickname gets the index as a suffix, so slot 0 is "testguildmember1" named
            // "테스트길드원0".
            for(int i = 0; i < userGuildMembers.Length; ++i)
            {
                UserData temp = userGuildMembers[i];
                if(temp == null)
                {
                    temp = new UserData();
                    userGuildMembers[i] = temp;
                }
                
                if(string.IsNullOrEmpty(temp.account.account))
                {
                    temp.account.account = "testguildmember" + (i + 1);
                }

                if(string.IsNullOrEmpty(temp.account.nickname))
                {
                    temp.account.nickname = "테스트길드원" + i.ToString();
                }
            }

            // Each per-member array gets the same length as userGuildMembers, so
            // MakeCharacterGuildMember(i) can write slot i for every configured member.
            if(userGuildMembers.Length > 0)
            {
                netEventCreateAccountUserGuildMembers = new NetworkEventCreateAccount[userGuildMembers.Length];
                netEventLoginByInputGuildMembers = new NetworkEventLoginUserByInput[userGuildMembers.Length];
                netEventChangeNicknameGuildMembers = new NetworkEventChangeNickname[userGuildMembers.Length];
                netEventGetPlayerDataGuildMembers = new NetworkEventGetPlayerData[userGuildMembers.Length];
                netEventSelectPlayerCharacterGuildMembers = new NetworkEventSelectPlayerCharacter[userGuildMembers.Length];
                netEventSetupCharacterLevelGuildMembers = new NetworkEventCheatSetupCharacterLevel[userGuildMembers.Length];

                netEventLogoutMembers = new NetworkEventLogout[userGuildMembers.Length];
            }

            // The guild name is defaulted only when blank; GetGuildPostComplete may later
            // overwrite it with the name the server returns.
            if(string.IsNullOrEmpty(guild.guildName))
                guild.guildName = "테스트길드";


            // A lower level, including the default 0, is raised to 20; for example 5 becomes 20,
            // while 35 is left at 35.
            if(forceSetupCharacterLevel < 20)
                forceSetupCharacterLevel = 20;
        }

        /// <summary>
        /// An empty override, so no base Start logic is invoked from this class.
        /// </summary>
        protected override void Start()
        {
        }


        /// <summary>
        /// Builds the whole script as a flat sequence: the leader's setup chain, each member's
        /// setup chain, then the guild steps with re-logins between them. Every guild request
        /// depends on credentials and character IDs written by a handler appended before it.
        /// </summary>
        protected override void RegisterEventHandlers()
        {
            // Both setup helpers append their own handlers immediately, so the leader's chain
            // comes first, followed by member 0's chain, member 1's chain and so on.
            MakeCharacterGuildMaster();
            if(userGuildMembers != null)
            {
                for(int i = 0; i < userGuildMembers.Length; ++i)
                {
                    MakeCharacterGuildMember(i);
                }
            }

            // The leader's setup chain ends with a logout, so the same login, player data and
            // character selection handlers are appended again. Running them a second time rewrites
            // userID, authenticationNumber and selectedCharacterID before any guild request reads
            // them.
            networkEventHandlers.Add(netEventLoginByInputGuildMaster);
            networkEventHandlers.Add(netEventGetPlayerDataGuildMaster);
            networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMaster);

            // GetGuild runs before CreateGuild, so if the reply carries a guild, its name and mark
            // code replace the local ones and are what CreateGuild then sends.
            netEventGetGuild = new NetworkEventGetGuild(this);
            netEventGetGuild.preTransfer = GetGuildPreTransfer;
            netEventGetGuild.postComplete = GetGuildPostComplete;
            networkEventHandlers.Add(netEventGetGuild);

            netEventCreateGuild = new NetworkEventCreateGuild(this);
            netEventCreateGuild.preTransfer = CreateGuildPreTransfer;
            netEventCreateGuild.postComplete = CreateGuildPostComplete;
            networkEventHandlers.Add(netEventCreateGuild);

            // The banish targets member 0's userID, read from the account fields written when
            // member 0 was created and logged in.
            netEventBanishGuildMember = new NetworkEventBanishGuildMember(this);
            netEventBanishGuildMember.preTransfer = BanishGuildMemberPreTransfer;
            netEventBanishGuildMember.postComplete = BanishGuildMemberPostComplete;
            networkEventHandlers.Add(netEventBanishGuildMember);

            // Member 0 logs in again and reselects a character, so RequestJoinGuild sends fresh
            // credentials together with member 0's selected character ID.
            networkEventHandlers.Add(netEventLoginByInputGuildMembers[0]);
            networkEventHandlers.Add(netEventGetPlayerDataGuildMembers[0]);
            networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMembers[0]);

            netEventRequestJoinGuild = new NetworkEventRequestJoinGuild(this);
            netEventRequestJoinGuild.preTransfer = RequestJoinGuildPreTransfer;
            netEventRequestJoinGuild.postComplete = RequestJoinGuildPostComplete;
            networkEventHandlers.Add(netEventRequestJoinGuild);

            // The leader signs back in before ProcessJoinGuild, so the approval is sent with the
            // leader's current credentials instead of the ones member 0's steps came after.
            networkEventHandlers.Add(netEventLoginByInputGuildMaster);
            networkEventHandlers.Add(netEventGetPlayerDataGuildMaster);
            networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMaster);

            netEventPocessJoinGuild = new NetworkEventProcessJoinGuild(this);
            netEventPocessJoinGuild.preTransfer = ProcessJoinGuildPreTransfer;
            netEventPocessJoinGuild.postComplete = ProcessJoinGuildPostComplete;
            networkEventHandlers.Add(netEventPocessJoinGuild);
        }

        protected override void DoTest()
        {
            base.DoTest();
        }

        /// <summary>
        /// Appends the leader's steps in dependency order: create gives the IDs, login refreshes
        /// them, nickname and player data use them, selection needs the character list from player
        /// data, and the level cheat needs the selected character ID.
        /// </summary>
        void MakeCharacterGuildMaster()
        {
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

            // The logout handler gets no pre or post callbacks; its delegate returns false for any
            // handler it is given.
            netEventLogoutMaster = new NetworkEventLogout(
                this,
                (eventHandler) =>
                {
                    return false;
                }
            );
            networkEventHandlers.Add(netEventLogoutMaster);    
        }
        /// <summary>
        /// Same chain as the leader's, but the callbacks are shared by every member, and the index
        /// stored on each handler tells them which userGuildMembers slot to read and write.
        /// </summary>
        void MakeCharacterGuildMember(int index)
        {
            netEventCreateAccountUserGuildMembers[index] = new NetworkEventCreateAccount(this);
            netEventCreateAccountUserGuildMembers[index].preTransfer = CreateAccountUserGuildMemberPreTransfer;
            netEventCreateAccountUserGuildMembers[index].postComplete = CreateAccountUserGuildMemberPostComplete;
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

            // The member logout takes the index through its constructor rather than through the
            // index field.
            netEventLogoutMembers[index] = new NetworkEventLogout(
                this,
                index,
                (eventHandler) =>
                {
                    return false;
                }
            );
            networkEventHandlers.Add(netEventLogoutMembers[index]);    
        }

        void CreateAccountUserGuildMasterPreTransfer(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventCreateAccount;
            reqProtocol.account = userGuildMaster.account.account;
        }

        /// <summary>
        /// The new account's userID and authentication number are stored here; every later request
        /// for the leader sends this pair.
        /// </summary>
        void CreateAccountUserGuildMasterPostComplete(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventCreateAccount;
            userGuildMaster.account.userID = reqProtocol.userID;
            userGuildMaster.account.authenticationNumber = reqProtocol.authenticationNumber;
        }

        void LoginUserByInputGuildMasterPreTransfer(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventLoginUserByInput;
            reqProtocol.account = userGuildMaster.account.account;
        }

        /// <summary>
        /// Login overwrites the pair written at account creation, so later requests always send the
        /// most recent one.
        /// </summary>
        void LoginUserByInputGuildMasterPostComplete(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventLoginUserByInput;
            userGuildMaster.account.userID = reqProtocol.userID;
            userGuildMaster.account.authenticationNumber = reqProtocol.authenticationNumber;
        }

        void ChangeNicknameGuildMasterPreTransfer(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventChangeNickname;
            reqProtocol.userID = userGuildMaster.account.userID;
            reqProtocol.authenticationNumber = userGuildMaster.account.authenticationNumber;
            reqProtocol.nickname = userGuildMaster.account.nickname;
        }

        void ChangeNicknameGuildMasterPostComplete(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventChangeNickname;
            userGuildMaster.account.nickname = reqProtocol.nickname;
        }

        void GetPlayerDataGuildMasterPreTransfer(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventGetPlayerData;
            reqProtocol.userID = userGuildMaster.account.userID;
            reqProtocol.authenticationNumber = userGuildMaster.account.authenticationNumber;
        }

        /// <summary>
        /// The stored character list is what SelectPlayerCharacterGuildMasterPreTransfer indexes
        /// with selectedCharacterSlot, so player data has to come back before selection runs.
        /// </summary>
        void GetPlayerDataGuildMasterPostComplete(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventGetPlayerData;
            userGuildMaster.player.player = reqProtocol.Player;
            userGuildMaster.player.playerCharacters = reqProtocol.PlayerCharacters;
        }

        void SelectPlayerCharacterGuildMasterPreTransfer(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventSelectPlayerCharacter;
            reqProtocol.userID = userGuildMaster.account.userID;
            reqProtocol.authenticationNumber = userGuildMaster.account.authenticationNumber;
            // An empty slot sends character ID 0 and uses the slot number itself as the class. For
            // example, with slot 2 empty the request carries ID 0 and class (eCharacterClass)2;
            // with a character in the slot, its own ID and class are sent.
            var temp = userGuildMaster.player.playerCharacters[userGuildMaster.player.selectedCharacterSlot];
            if(temp != null)
            {
                reqProtocol.selectCharacterID = temp.basicInfo.characterId;
                reqProtocol.selectCharacterClass = (eCharacterClass)temp.basicInfo.characterClass;
            }
            else
            {
                reqProtocol.selectCharacterID = 0;
                reqProtocol.selectCharacterClass = (eCharacterClass)userGuildMaster.player.selectedCharacterSlot;
            }
        }

        /// <summary>
        /// The ID and character from the reply become the selection that the level cheat and all
        /// guild requests send as the leader's character.
        /// </summary>
        void SelectPlayerCharacterGuildMasterPostComplete(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventSelectPlayerCharacter;
            userGuildMaster.player.selectedCharacterID = reqProtocol.selectCharacterID;
            userGuildMaster.player.selectedCharacter = reqProtocol.SelectedCharacter;
        }

        /// <summary>
        /// The level and experience values are the component's shared settings, so the leader and
        /// every member are pushed to the same forced level.
        /// </summary>
        void CheatSetupCharacterLevelGuildMasterPreTransfer(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventCheatSetupCharacterLevel;
            reqProtocol.userID = userGuildMaster.account.userID;
            reqProtocol.authenticationNumber = userGuildMaster.account.authenticationNumber;
            reqProtocol.characterID = userGuildMaster.player.selectedCharacterID;
            reqProtocol.forceSetupCharacterLevel = this.forceSetupCharacterLevel;
            reqProtocol.forceAddCharacterExperience = this.forceAddCharacterExperience;
        }

        void CheatSetupCharacterLevelGuildMasterPostComplete(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventCheatSetupCharacterLevel;
        }

        void CreateAccountUserGuildMemberPreTransfer(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventCreateAccount;
            // The handler's index selects the member, so one callback serves every member's
            // handler.
            var temp = userGuildMembers[reqProtocol.index];
            reqProtocol.account = temp.account.account;
        }

        void CreateAccountUserGuildMemberPostComplete(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventCreateAccount;
            var temp = userGuildMembers[reqProtocol.index];
            temp.account.userID = reqProtocol.userID;
            temp.account.authenticationNumber = reqProtocol.authenticationNumber;
        }

        void LoginUserByInputGuildMemberPreTransfer(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventLoginUserByInput;
            var temp = userGuildMembers[reqProtocol.index];
            reqProtocol.account = temp.account.account;
        }

        /// <summary>
        /// As for the leader, the login reply replaces the member's IDs written at creation.
        /// </summary>
        void LoginUserByInputGuildMemberPostComplete(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventLoginUserByInput;
            var temp = userGuildMembers[reqProtocol.index];
            temp.account.userID = reqProtocol.userID;
            temp.account.authenticationNumber = reqProtocol.authenticationNumber;
        }

        void ChangeNicknameGuildMemberPreTransfer(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventChangeNickname;
            var temp = userGuildMembers[reqProtocol.index];
            reqProtocol.userID = temp.account.userID;
            reqProtocol.authenticationNumber = temp.account.authenticationNumber;
            reqProtocol.nickname = temp.account.nickname;
        }

        void ChangeNicknameGuildMemberPostComplete(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventChangeNickname;
            var temp = userGuildMembers[reqProtocol.index];
            temp.account.nickname = reqProtocol.nickname;
        }

        void GetPlayerDataGuildMemberPreTransfer(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventGetPlayerData;
            var temp = userGuildMembers[reqProtocol.index];
            reqProtocol.userID = temp.account.userID;
            reqProtocol.authenticationNumber = temp.account.authenticationNumber;
        }

        void GetPlayerDataGuildMemberPostComplete(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventGetPlayerData;
            var temp = userGuildMembers[reqProtocol.index];
            temp.player.player = reqProtocol.Player;
            temp.player.playerCharacters = reqProtocol.PlayerCharacters;
        }

        /// <summary>
        /// Follows the same empty-slot rule as the leader's selection, applied to the member chosen
        /// by the handler's index.
        /// </summary>
        void SelectPlayerCharacterGuildMemberPreTransfer(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventSelectPlayerCharacter;
            var temp = userGuildMembers[reqProtocol.index];
            reqProtocol.userID = temp.account.userID;
            reqProtocol.authenticationNumber = temp.account.authenticationNumber;
            var temp2 = temp.player.playerCharacters[temp.player.selectedCharacterSlot];
            if(temp2 != null)
            {
                reqProtocol.selectCharacterID = temp2.basicInfo.characterId;
                reqProtocol.selectCharacterClass = (eCharacterClass)temp2.basicInfo.characterClass;
            }
            else
            {
                reqProtocol.selectCharacterID = 0;
                reqProtocol.selectCharacterClass = (eCharacterClass)temp.player.selectedCharacterSlot;
            }
        }

        /// <summary>
        /// The selected character ID stored here for member 0 is later sent by RequestJoinGuild and
        /// used by ProcessJoinGuild as the target.
        /// </summary>
        void SelectPlayerCharacterGuildMemberPostComplete(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventSelectPlayerCharacter;
            var temp = userGuildMembers[reqProtocol.index];
            temp.player.selectedCharacterID = reqProtocol.selectCharacterID;
            temp.player.selectedCharacter = reqProtocol.SelectedCharacter;
        }

        void CheatSetupCharacterLevelGuildMemberPreTransfer(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventCheatSetupCharacterLevel;
            var temp = userGuildMembers[reqProtocol.index];
            reqProtocol.userID = temp.account.userID;
            reqProtocol.authenticationNumber = temp.account.authenticationNumber;
            reqProtocol.characterID = temp.player.selectedCharacterID;
            reqProtocol.forceSetupCharacterLevel = this.forceSetupCharacterLevel;
            reqProtocol.forceAddCharacterExperience = this.forceAddCharacterExperience;
        }

        void CheatSetupCharacterLevelGuildMemberPostComplete(INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventCheatSetupCharacterLevel;
        }



        /// <summary>
        /// Sends the leader's credentials and selected character to ask for that character's guild.
        /// </summary>
        void GetGuildPreTransfer (INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventGetGuild;
            reqProtocol.userID = userGuildMaster.account.userID;
            reqProtocol.authenticationNumber = userGuildMaster.account.authenticationNumber;
            reqProtocol.characterId = userGuildMaster.player.selectedCharacterID;
        }
        void GetGuildPostComplete (INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventGetGuild;
            // With no guild in the reply, the local guild data is left unchanged, so CreateGuild
            // sends the inspector or default name.
            if(null != reqProtocol.ReceivedGuild)
            {
                guild.guildId = reqProtocol.ReceivedGuild.guildId;
                guild.guildName = reqProtocol.ReceivedGuild.name;
                guild.guildMarkCode = reqProtocol.ReceivedGuild.markCode;
                if(null != reqProtocol.ReceivedGuild.members)
                {
                    // The member list is rebuilt at the reply's length and holds only user IDs, in
                    // reply order; for instance, three members in the reply give a three-element
                    // array of their userIds. A null member list leaves the previous array in
                    // place.
                    guild.guildMembers = new ulong[reqProtocol.ReceivedGuild.members.Length];
                    for(int i = 0; i < reqProtocol.ReceivedGuild.members.Length; ++i)
                    {
                        guild.guildMembers[i] = reqProtocol.ReceivedGuild.members[i].userId;
                    }
                }
            }
        }
        void CreateGuildPreTransfer (INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventCreateGuild;
            reqProtocol.userID = userGuildMaster.account.userID;
            reqProtocol.authenticationNumber = userGuildMaster.account.authenticationNumber;
            reqProtocol.characterID = userGuildMaster.player.selectedCharacterID;
            reqProtocol.guildName = guild.guildName;
            reqProtocol.guildMarkCode = guild.guildMarkCode;
        }
        /// <summary>
        /// The guild ID comes from the reply when one is present; otherwise it is taken from the
        /// guildId in the player data fetched for the leader earlier, so a leader already in a
        /// guild still gives RequestJoinGuild an ID to send.
        /// </summary>
        void CreateGuildPostComplete (INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventCreateGuild;
            if(null != reqProtocol.ReceivedGuild)
            {
                guild.guildId = reqProtocol.ReceivedGuild.guildId;
            }
            else
            {
                guild.guildId = userGuildMaster.player.player.guildId;
            }
        }
        void BanishGuildMemberPreTransfer (INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventBanishGuildMember;
            reqProtocol.userID = userGuildMaster.account.userID;
            reqProtocol.authenticationNumber = userGuildMaster.account.authenticationNumber;
            reqProtocol.characterID = userGuildMaster.player.selectedCharacterID;
            reqProtocol.targetGuildMemberID = userGuildMembers[0].account.userID;
        }
        void BanishGuildMemberPostComplete (INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventBanishGuildMember;
        }
        /// <summary>
        /// Member 0 asks to join the guild whose ID was set by GetGuild or CreateGuild, using its
        /// own credentials and selected character.
        /// </summary>
        void RequestJoinGuildPreTransfer (INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventRequestJoinGuild;
            var temp = userGuildMembers[0];
            reqProtocol.userID = temp.account.userID;
            reqProtocol.authenticationNumber = temp.account.authenticationNumber;
            reqProtocol.characterId = temp.player.selectedCharacterID;
            reqProtocol.guildId = guild.guildId;
        }
        void RequestJoinGuildPostComplete (INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventRequestJoinGuild;
            var temp = userGuildMembers[0];
        }
        /// <summary>
        /// The leader answers member 0's request, naming member 0's selected character as the
        /// target, and the approval flag is always sent as true.
        /// </summary>
        void ProcessJoinGuildPreTransfer (INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventProcessJoinGuild;
            reqProtocol.userID = userGuildMaster.account.userID;
            reqProtocol.authenticationNumber = userGuildMaster.account.authenticationNumber;
            reqProtocol.characterID = userGuildMaster.player.selectedCharacterID;
            reqProtocol.targetCharacterId = userGuildMembers[0].player.selectedCharacterID;
            reqProtocol.approval = true;
        }
        void ProcessJoinGuildPostComplete (INetworkEvent networkEvent)
        {
            var reqProtocol = networkEvent as NetworkEventProcessJoinGuild;
        }
    }
}
