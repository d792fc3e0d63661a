/*
 * Scripts a guild join scenario against the game server, with one guild master account and one or
 * more member accounts. Awake fills default names and sizes the per-member handler arrays.
 * RegisterEventHandlers then appends handlers to networkEventHandlers in scenario order: accounts
 * are set up, the master creates and reads a guild, each member asks to join, and the master
 * approves member 0. Every handler gets a preTransfer callback that copies values from UserData or
 * GuildData into the request, and a postComplete callback that writes the reply back. That shared
 * state carries authentication numbers, character IDs and the guild ID from one step to the next.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Client.Test;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetGuild;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupCharacterLevel;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;

using static PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname;
using static PelveBex.EvilOfDarkness.Protocol.Game.CreateGuild;
using static PelveBex.EvilOfDarkness.Protocol.Game.BanishGuildMember;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter;
using static PelveBex.EvilOfDarkness.Protocol.Game.RequestJoinGuild;
using static PelveBex.EvilOfDarkness.Protocol.Game.ProcessJoinGuild;

/// <summary>
/// Test case built on EodTestBase. Awake must run before RegisterEventHandlers, because
/// MakeCharacterGuildMember writes into arrays that Awake allocates.
/// </summary>
public class EodTestJoinAndLeaveGuild : EodTestBase
{
    /// <summary>
    /// Handlers for the master's account, login, nickname, player data, character selection, level
    /// cheat and logout. Each instance is kept in a field so that RegisterEventHandlers can add the
    /// same object to the list again later.
    /// </summary>
    NetworkEventCreateAccount  netEventCreateAccountUserGuildMaster;
    NetworkEventLoginUserByInput  netEventLoginByInputGuildMaster;
    NetworkEventChangeNickname  netEventChangeNicknameGuildMaster;
    NetworkEventGetPlayerData  netEventGetPlayerDataGuildMaster;
    NetworkEventSelectPlayerCharacter  netEventSelectPlayerCharacterGuildMaster;
    NetworkEventCheatSetupCharacterLevel  netEventSetupCharacterLevelGuildMaster;
    NetworkEventLogout  netEventLogoutMaster;

    /// <summary>
    /// Master's account, player and selected-character state. Every master callback reads this, and
    /// the guild callbacks read it as well.
    /// </summary>
    public UserData userGuildMaster;
    
    /// <summary>
    /// Arrays parallel to userGuildMembers. Slot i holds member i's handler, and that handler's
    /// index field is set to i so its callbacks can find the same UserData.
    /// </summary>
    NetworkEventCreateAccount[] netEventCreateAccountUserGuildMembers;
    NetworkEventLoginUserByInput[] netEventLoginByInputGuildMembers;
    NetworkEventChangeNickname[] netEventChangeNicknameGuildMembers;
    NetworkEventGetPlayerData[] netEventGetPlayerDataGuildMembers;
    NetworkEventSelectPlayerCharacter[] netEventSelectPlayerCharacterGuildMembers;
    NetworkEventCheatSetupCharacterLevel[] netEventSetupCharacterLevelGuildMembers;
    NetworkEventLogout[] netEventLogoutMembers;

    /// <summary>
    /// Member accounts. A null array becomes one default member in Awake. An array of length zero
    /// leaves the handler arrays above null.
    /// </summary>
    public UserData[] userGuildMembers;

    /// <summary>
    /// Level sent by both cheat callbacks. Awake raises it to at least 20.
    /// </summary>
    public int forceSetupCharacterLevel = 0;
    /// <summary>
    /// Experience value passed unchanged to the level cheat for the master and for every member.
    /// </summary>
    public int forceAddCharacterExperience = 0;

    /// <summary>
    /// Guild handlers. Unlike the account handlers, these are created in RegisterEventHandlers
    /// rather than in the Make methods.
    /// </summary>
    NetworkEventGetGuild  netEventGetGuild;
    NetworkEventCreateGuild netEventCreateGuild;
    NetworkEventBanishGuildMember  netEventBanishGuildMember;
    /// <summary>
    /// Reassigned on each pass of the member loop, so it ends up holding the last member's
    /// instance. Every instance is still in the list.
    /// </summary>
    NetworkEventRequestJoinGuild  netEventRequestJoinGuild;
    /// <summary>
    /// Approval handler, built with index 0, so it always targets the first member.
    /// </summary>
    NetworkEventProcessJoinGuild netEventPocessJoinGuild;
    
    /// <summary>
    /// Shared guild state. CreateGuild and GetGuild fill in its ID, name, mark and members, and
    /// RequestJoinGuild reads the ID from it.
    /// </summary>
    public GuildData guild;

    /// <summary>
    /// Fills defaults and allocates the member handler arrays. It does not call base.Awake.
    /// </summary>
    protected override void Awake()
    {
        if (guild == null)
        {
            guild = new GuildData();
        }
        // An empty account or nickname gets its default, also on a master assigned from outside.
        if (userGuildMaster == null)
        {
            userGuildMaster = new UserData();
        }
        if (string.IsNullOrEmpty(userGuildMaster.account.account))
        {
            userGuildMaster.account.account = "testguildmaster";
        }
        if (string.IsNullOrEmpty(userGuildMaster.account.nickname))
        {
            userGuildMaster.account.nickname = "nox길드마스터";
        }
        // The default array is made only when nothing was assigned, for example from the Inspector.
        // A member array set there keeps its own entries, and empty names in every member, made
        // here or assigned, are filled, each with its own numbered account name.
        if (userGuildMembers == null)
        {
            userGuildMembers = new UserData[1] { new UserData() };
        }
        for (int i = 0; i < userGuildMembers.Length; ++i)
        {
            UserData userGuildMember = userGuildMembers[i];
            if (string.IsNullOrEmpty(userGuildMember.account.account))
            {
                // Account numbers start at 1 and nickname suffixes start at 0. For example, member
                // i = 0 gets account "testguildmember1" and a nickname ending in 0.
                userGuildMember.account.account = "testguildmember" + (i + 1);
            }
            if (string.IsNullOrEmpty(userGuildMember.account.nickname))
            {
                userGuildMember.account.nickname = "nox길드멤버" + i;
            }
        }
        // With zero members the handler arrays stay null. The member loops in
        // RegisterEventHandlers then run no passes.
        if (userGuildMembers.Length > 0)
        {
            netEventCreateAccountUserGuildMembers = new NetworkEventCreateAccount[userGuildMembers.Length];
            netEventLoginByInputGuildMembers = new NetworkEventLoginUserByInput[userGuildMembers.Length];
            netEventChangeNicknameGuildMembers = new NetworkEventChangeNickname[userGuildMembers.Length];
            netEventGetPlayerDataGuildMembers = new NetworkEventGetPlayerData[userGuildMembers.Length];
            netEventSelectPlayerCharacterGuildMembers = new NetworkEventSelectPlayerCharacter[userGuildMembers.Length];
            netEventSetupCharacterLevelGuildMembers = new NetworkEventCheatSetupCharacterLevel[userGuildMembers.Length];
            netEventLogoutMembers = new NetworkEventLogout[userGuildMembers.Length];
        }
        if (string.IsNullOrEmpty(guild.guildName))
        {
            guild.guildName = "테스트길드임당";
        }
        // Worked examples: a value of 0 becomes 20, and a value of 35 stays 35.
        forceSetupCharacterLevel = Mathf.Max(forceSetupCharacterLevel, 20);

    }

    /// <summary>
    /// Overrides the base Start with an empty body, and base.Start is not called from here.
    /// </summary>
    protected override void Start()
    {
    }

    /// <summary>
    /// Builds the whole scenario as one list. The resulting order is: master setup, then each
    /// member's setup, then master login and guild creation, guild read and banish, then each
    /// member's login, join request and logout, and finally master login, approval of member 0 and
    /// master logout.
    /// </summary>
    protected override void RegisterEventHandlers()
    {
        // Adds the master's seven setup handlers, from account creation through logout, ahead of
        // any member's handlers.
        MakeCharacterGuildMaster();
        if (userGuildMembers != null)
        {
            for (int i = 0; i < userGuildMembers.Length; ++i)
            {
                MakeCharacterGuildMember(i);
            }
        }

        // Adds the same master handler instances a second time. Their callbacks read the current
        // userGuildMaster fields when they run, so they pick up the latest authentication number.
        networkEventHandlers.Add(netEventLoginByInputGuildMaster);
        networkEventHandlers.Add(netEventGetPlayerDataGuildMaster);
        networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMaster);

        // The guild is created with the master's authentication number and selected character ID,
        // so it must follow the master's login and character selection in the list.
        netEventCreateGuild = new NetworkEventCreateGuild(this);
        netEventCreateGuild.preTransfer = CreateGuildPreTransfer;
        netEventCreateGuild.postComplete = CreateGuildPostComplete;
        networkEventHandlers.Add(netEventCreateGuild);

        netEventGetGuild = new NetworkEventGetGuild(this);
        netEventGetGuild.preTransfer = GetGuildPreTransfer;
        netEventGetGuild.postComplete = GetGuildPostComplete;
        networkEventHandlers.Add(netEventGetGuild);

        // Index 0 makes the banish callback read userGuildMembers[0]. This step needs at least one
        // member.
        netEventBanishGuildMember = new NetworkEventBanishGuildMember(this, 0);
        netEventBanishGuildMember.preTransfer = BanishGuildMemberPreTransfer;
        netEventBanishGuildMember.postComplete = BanishGuildMemberPostComplete;
        networkEventHandlers.Add(netEventBanishGuildMember);

        // Each member logs in again, reloads player data, reselects a character, requests to join
        // and logs out. These are the instances created in MakeCharacterGuildMember, now added a
        // second time.
        for (int guildMemberIndex = 0; guildMemberIndex < userGuildMembers.Length; ++guildMemberIndex)
        {
            networkEventHandlers.Add(netEventLoginByInputGuildMembers[guildMemberIndex]);
            networkEventHandlers.Add(netEventGetPlayerDataGuildMembers[guildMemberIndex]);
            networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMembers[guildMemberIndex]);

            // A separate join request instance per member. Its index tells
            // RequestJoinGuildPreTransfer which member's credentials and character to send.
            netEventRequestJoinGuild = new NetworkEventRequestJoinGuild(this, guildMemberIndex);
            netEventRequestJoinGuild.preTransfer = RequestJoinGuildPreTransfer;
            netEventRequestJoinGuild.postComplete = RequestJoinGuildPostComplete;
            networkEventHandlers.Add(netEventRequestJoinGuild);
            
            networkEventHandlers.Add(netEventLogoutMembers[guildMemberIndex]);
        }

        // The master logs back in after the members are done. This refreshes the authentication
        // number and selected character that the approval step sends.
        networkEventHandlers.Add(netEventLoginByInputGuildMaster);
        networkEventHandlers.Add(netEventGetPlayerDataGuildMaster);
        networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMaster);

        // Approves member 0's join only. Other members' requests get no handler here.
        netEventPocessJoinGuild = new NetworkEventProcessJoinGuild(this, 0);
        netEventPocessJoinGuild.preTransfer = ProcessJoinGuildPreTransfer;
        netEventPocessJoinGuild.postComplete = ProcessJoinGuildPostComplete;
        networkEventHandlers.Add(netEventPocessJoinGuild);
        

        networkEventHandlers.Add(netEventLogoutMaster);
    }

    protected override void DoTest()
    {
        base.DoTest();
        
    }

    /// <summary>
    /// Creates the master's handlers in a fixed order and appends each one to the list as it is
    /// made.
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

        // The transferCondition delegate returns false for every handler passed to it.
        netEventLogoutMaster = new NetworkEventLogout(this,
            transferCondition: (INetworkEvent eventHandler) =>
            {
                return false;
            });
        networkEventHandlers.Add(netEventLogoutMaster);
    }
    /// <summary>
    /// Same sequence as the master's, but for member index. Each handler's index field is set
    /// before it is added, because the member callbacks look up userGuildMembers[index].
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

        // The member logout takes the index as a constructor argument instead of through the index
        // field, and it has the same transferCondition, which always returns false.
        netEventLogoutMembers[index] = new NetworkEventLogout(this, index,
            transferCondition: (INetworkEvent eventHandler) =>
            {
                return false;
            });
        networkEventHandlers.Add(netEventLogoutMembers[index]);
    }

    /// <summary>
    /// Registers the master account with the configured account name and a fixed account type.
    /// </summary>
    void CreateAccountUserGuildMasterPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount netEventCreateAccount = networkEvent as NetworkEventCreateAccount;
        netEventCreateAccount.account = userGuildMaster.account.account;
        netEventCreateAccount.accountType = eAccountRelation.E_A_PELVEBEX_FORM;
    }
    /// <summary>
    /// Saves the authentication number that the later master requests send. A successful login
    /// replaces it again.
    /// </summary>
    void CreateAccountUserGuildMasterPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount netEventCreateAccount = networkEvent as NetworkEventCreateAccount;
        userGuildMaster.account.authenticationNumber = netEventCreateAccount.authenticationNumber;
    }
    void LoginUserByInputGuildMasterPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput netEventLoginByInput = networkEvent as NetworkEventLoginUserByInput;
        netEventLoginByInput.account = userGuildMaster.account.account;
    }
    /// <summary>
    /// Overwrites the stored authentication number with the one the login returned.
    /// </summary>
    void LoginUserByInputGuildMasterPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput netEventLoginByInput = networkEvent as NetworkEventLoginUserByInput;
        userGuildMaster.account.authenticationNumber = netEventLoginByInput.authenticationNumber;
    }
    /// <summary>
    /// Sends the master's current nickname, which is the default from Awake unless one was
    /// assigned.
    /// </summary>
    void ChangeNicknameGuildMasterPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname netEventLoginByInput = networkEvent as NetworkEventChangeNickname;
        netEventLoginByInput.authenticationNumber = userGuildMaster.account.authenticationNumber;
        netEventLoginByInput.nickname = userGuildMaster.account.nickname;
    }
    /// <summary>
    /// Stores the nickname the handler reports back, so the local value follows the reply.
    /// </summary>
    void ChangeNicknameGuildMasterPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname netEventLoginByInput = networkEvent as NetworkEventChangeNickname;
        userGuildMaster.account.nickname = netEventLoginByInput.nickname;
    }
    void GetPlayerDataGuildMasterPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData netEventGetPlayerData = networkEvent as NetworkEventGetPlayerData;
        netEventGetPlayerData.authenticationNumber = userGuildMaster.account.authenticationNumber;
    }
    /// <summary>
    /// Stores the player record and character list. SelectPlayerCharacterGuildMasterPreTransfer
    /// indexes that list, so this step must come before selection.
    /// </summary>
    void GetPlayerDataGuildMasterPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData netEventGetPlayerData = networkEvent as NetworkEventGetPlayerData;
        userGuildMaster.player.player = netEventGetPlayerData.Player;
        userGuildMaster.player.playerCharacters = netEventGetPlayerData.PlayerCharacters;
    }
    /// <summary>
    /// Picks the character at the selected slot. If that slot is null, it sends ID 0 and casts the
    /// slot number to a class; for example, an empty slot 2 gives ID 0 and class
    /// (eCharacterClass)2.
    /// </summary>
    void SelectPlayerCharacterGuildMasterPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter;
        netEventSelectPlayerCharacter.authenticationNumber = userGuildMaster.account.authenticationNumber;
        PlayerCharacter playerCharacter = userGuildMaster.player.playerCharacters[userGuildMaster.player.selectedCharacterSlot];
        if (playerCharacter != null)
        {
            netEventSelectPlayerCharacter.selectCharacterID = playerCharacter.basicInfo.characterId;
            netEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)playerCharacter.basicInfo.characterClass;
        }
        else
        {
            netEventSelectPlayerCharacter.selectCharacterID = 0;
            netEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)userGuildMaster.player.selectedCharacterSlot;
        }
    }
    /// <summary>
    /// Records the selected ID and character. The level cheat, guild creation, guild read, banish
    /// and approval steps all read selectedCharacterID.
    /// </summary>
    void SelectPlayerCharacterGuildMasterPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter;
        userGuildMaster.player.selectedCharacterID = netEventSelectPlayerCharacter.selectCharacterID;
        userGuildMaster.player.selectedCharacter = netEventSelectPlayerCharacter.SelectedCharacter;
    }
    /// <summary>
    /// Sends the master's selected character along with the level and experience fields set up in
    /// Awake.
    /// </summary>
    void CheatSetupCharacterLevelGuildMasterPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCheatSetupCharacterLevel netEventSetupCharacterLevel = networkEvent as NetworkEventCheatSetupCharacterLevel;
        netEventSetupCharacterLevel.authenticationNumber = userGuildMaster.account.authenticationNumber;
        netEventSetupCharacterLevel.characterID = userGuildMaster.player.selectedCharacterID;
        netEventSetupCharacterLevel.forceSetupCharacterLevel = forceSetupCharacterLevel;
        netEventSetupCharacterLevel.forceAddCharacterExperience = forceAddCharacterExperience;

    }
    /// <summary>
    /// Nothing from the reply is stored.
    /// </summary>
    void CheatSetupCharacterLevelGuildMasterPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCheatSetupCharacterLevel netEventSetupCharacterLevel = networkEvent as NetworkEventCheatSetupCharacterLevel;
    }

    /// <summary>
    /// Looks up the member by the handler's index, then registers that account with the same
    /// account type as the master.
    /// </summary>
    void CreateAccountUserGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount netEventCreateAccount = networkEvent as NetworkEventCreateAccount;
        UserData userData = userGuildMembers[netEventCreateAccount.index];
        netEventCreateAccount.account = userData.account.account;
        netEventCreateAccount.accountType = eAccountRelation.E_A_PELVEBEX_FORM;
    }
    /// <summary>
    /// The member's authentication number is written to the UserData at the same index, so members
    /// never share one.
    /// </summary>
    void CreateAccountUserGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount netEventCreateAccount = networkEvent as NetworkEventCreateAccount;
        UserData userData = userGuildMembers[netEventCreateAccount.index];
        userData.account.authenticationNumber = netEventCreateAccount.authenticationNumber;
    }
    /// <summary>
    /// Member login. It sends only the account name from the indexed UserData.
    /// </summary>
    void LoginUserByInputGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput netEventLoginByInput = networkEvent as NetworkEventLoginUserByInput;
        UserData userData = userGuildMembers[netEventLoginByInput.index];
        netEventLoginByInput.account = userData.account.account;
    }
    /// <summary>
    /// Replaces the member's stored authentication number. The join request later sends this value.
    /// </summary>
    void LoginUserByInputGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput netEventLoginByInput = networkEvent as NetworkEventLoginUserByInput;
        UserData userData = userGuildMembers[netEventLoginByInput.index];
        userData.account.authenticationNumber = netEventLoginByInput.authenticationNumber;
    }
    /// <summary>
    /// Sends the member's own authentication number and nickname, both read through the handler's
    /// index.
    /// </summary>
    void ChangeNicknameGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname netEventLoginByInput = networkEvent as NetworkEventChangeNickname;
        UserData userData = userGuildMembers[netEventLoginByInput.index];
        netEventLoginByInput.authenticationNumber = userData.account.authenticationNumber;
        netEventLoginByInput.nickname = userData.account.nickname;
    }
    /// <summary>
    /// Stores the nickname the handler reports back into the indexed member.
    /// </summary>
    void ChangeNicknameGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname netEventLoginByInput = networkEvent as NetworkEventChangeNickname;
        UserData userData = userGuildMembers[netEventLoginByInput.index];
        userData.account.nickname = netEventLoginByInput.nickname;
    }
    /// <summary>
    /// Requests the member's player data with the member's current authentication number.
    /// </summary>
    void GetPlayerDataGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData netEventGetPlayerData = networkEvent as NetworkEventGetPlayerData;
        UserData userData = userGuildMembers[netEventGetPlayerData.index];
        netEventGetPlayerData.authenticationNumber = userData.account.authenticationNumber;
    }
    /// <summary>
    /// Fills the member's character list. SelectPlayerCharacterGuildMemberPreTransfer indexes into
    /// it.
    /// </summary>
    void GetPlayerDataGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData netEventGetPlayerData = networkEvent as NetworkEventGetPlayerData;
        UserData userData = userGuildMembers[netEventGetPlayerData.index];
        userData.player.player = netEventGetPlayerData.Player;
        userData.player.playerCharacters = netEventGetPlayerData.PlayerCharacters;
    }
    /// <summary>
    /// Same slot rule as the master's selection: a null slot sends ID 0 and the slot number cast to
    /// a class.
    /// </summary>
    void SelectPlayerCharacterGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter;
        UserData userData = userGuildMembers[netEventSelectPlayerCharacter.index];
        netEventSelectPlayerCharacter.authenticationNumber = userData.account.authenticationNumber;
        PlayerCharacter playerCharacter = userData.player.playerCharacters[userData.player.selectedCharacterSlot];
        if (playerCharacter != null)
        {
            netEventSelectPlayerCharacter.selectCharacterID = playerCharacter.basicInfo.characterId;
            netEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)playerCharacter.basicInfo.characterClass;
        }
        else
        {
            netEventSelectPlayerCharacter.selectCharacterID = 0;
            netEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)userData.player.selectedCharacterSlot;
        }
    }
    /// <summary>
    /// The member's selectedCharacterID stored here is what the join request and the master's
    /// approval send.
    /// </summary>
    void SelectPlayerCharacterGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter;
        UserData userData = userGuildMembers[netEventSelectPlayerCharacter.index];
        userData.player.selectedCharacterID = netEventSelectPlayerCharacter.selectCharacterID;
        userData.player.selectedCharacter = netEventSelectPlayerCharacter.SelectedCharacter;
    }
    /// <summary>
    /// Level cheat for the indexed member's selected character, using the same level and experience
    /// values as the master.
    /// </summary>
    void CheatSetupCharacterLevelGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCheatSetupCharacterLevel netEventSetupCharacterLevel = networkEvent as NetworkEventCheatSetupCharacterLevel;
        UserData userData = userGuildMembers[netEventSetupCharacterLevel.index];
        netEventSetupCharacterLevel.authenticationNumber = userData.account.authenticationNumber;
        netEventSetupCharacterLevel.characterID = userData.player.selectedCharacterID;
        netEventSetupCharacterLevel.forceSetupCharacterLevel = forceSetupCharacterLevel;
        netEventSetupCharacterLevel.forceAddCharacterExperience = forceAddCharacterExperience;

    }
    /// <summary>
    /// Nothing from the reply is stored.
    /// </summary>
    void CheatSetupCharacterLevelGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCheatSetupCharacterLevel netEventSetupCharacterLevel = networkEvent as NetworkEventCheatSetupCharacterLevel;
    }

    /// <summary>
    /// Sends the name and mark from the shared guild object. The name is the Awake default unless
    /// one was assigned.
    /// </summary>
    void CreateGuildPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCreateGuild netCreateGuild = networkEvent as NetworkEventCreateGuild;
        netCreateGuild.authenticationNumber = userGuildMaster.account.authenticationNumber;
        netCreateGuild.characterID = userGuildMaster.player.selectedCharacterID;
        netCreateGuild.guildName = guild.guildName;
        netCreateGuild.guildMarkCode = guild.guildMarkCode;
    }
    /// <summary>
    /// On a guild reply, copies ID, name and mark into the shared guild and the master's player
    /// record. With no reply, it falls back to the guild ID already on the master's player record.
    /// </summary>
    void CreateGuildPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCreateGuild netCreateGuild = networkEvent as NetworkEventCreateGuild;
        if (netCreateGuild.ReceivedGuild != null)
        {
            guild.guildId = netCreateGuild.ReceivedGuild.guildId;
            guild.guildName = netCreateGuild.ReceivedGuild.name;
            guild.guildMarkCode = netCreateGuild.ReceivedGuild.markCode;
            userGuildMaster.player.player.guildId = netCreateGuild.ReceivedGuild.guildId;
            userGuildMaster.player.player.guildName = netCreateGuild.ReceivedGuild.name;
        }
        else
        {
            guild.guildId = userGuildMaster.player.player.guildId;
        }
    }
    /// <summary>
    /// Reads the guild by the ID stored on the master's player record. CreateGuildPostComplete sets
    /// that ID when a guild comes back.
    /// </summary>
    void GetGuildPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventGetGuild netEventGetGuild = networkEvent as NetworkEventGetGuild;
        netEventGetGuild.authenticationNumber = userGuildMaster.account.authenticationNumber;
        netEventGetGuild.characterId = userGuildMaster.player.selectedCharacterID;
        netEventGetGuild.guildId = userGuildMaster.player.player.guildId;
    }
    /// <summary>
    /// On a reply, refreshes the shared guild and the master's guild fields. Otherwise nothing
    /// changes.
    /// </summary>
    void GetGuildPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventGetGuild netEventGetGuild = networkEvent as NetworkEventGetGuild;
        if (netEventGetGuild.ReceivedGuild != null)
        {
            guild.guildId = netEventGetGuild.ReceivedGuild.guildId;
            guild.guildName = netEventGetGuild.ReceivedGuild.name;
            guild.guildMarkCode = netEventGetGuild.ReceivedGuild.markCode;
            userGuildMaster.player.player.guildId = netEventGetGuild.ReceivedGuild.guildId;
            userGuildMaster.player.player.guildName = netEventGetGuild.ReceivedGuild.name;
            // Rebuilds guildMembers as a list of user IDs in reply order, for example three
            // members give a length-3 array. When members is null, the previous array is kept.
            if (netEventGetGuild.ReceivedGuild.members != null)
            {
                guild.guildMembers = new ulong[netEventGetGuild.ReceivedGuild.members.Length];
                for(int i = 0; i < netEventGetGuild.ReceivedGuild.members.Length; ++i)
                {
                    guild.guildMembers[i] = netEventGetGuild.ReceivedGuild.members[i].userId;
                }
            }
        }
    }
    /// <summary>
    /// Sent as the master, with the master's credentials and character. The target is the userID of
    /// the member at this handler's index.
    /// </summary>
    void BanishGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventBanishGuildMember netEventBanishGuildMember = networkEvent as NetworkEventBanishGuildMember;
        UserData userData = userGuildMembers[netEventBanishGuildMember.index];
        netEventBanishGuildMember.authenticationNumber = userGuildMaster.account.authenticationNumber;
        netEventBanishGuildMember.characterID = userGuildMaster.player.selectedCharacterID;
        netEventBanishGuildMember.targetGuildMemberID = userData.account.userID;
    }

    /// <summary>
    /// Nothing from the reply is stored.
    /// </summary>
    void BanishGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventBanishGuildMember netEventBanishGuildMember = networkEvent as NetworkEventBanishGuildMember;
    }

    /// <summary>
    /// Each member requests the guild ID held in the shared guild object. That ID is only filled
    /// after the create or read steps complete.
    /// </summary>
    void RequestJoinGuildPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventRequestJoinGuild netEventRequestJoinGuild = networkEvent as NetworkEventRequestJoinGuild;
        UserData userData = userGuildMembers[netEventRequestJoinGuild.index];
        netEventRequestJoinGuild.authenticationNumber = userData.account.authenticationNumber;
        netEventRequestJoinGuild.characterId = userData.player.selectedCharacterID;
        netEventRequestJoinGuild.guildId = guild.guildId;
    }
    /// <summary>
    /// Nothing from the reply is stored.
    /// </summary>
    void RequestJoinGuildPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventRequestJoinGuild netEventRequestJoinGuild = networkEvent as NetworkEventRequestJoinGuild;
    }
    /// <summary>
    /// Sent with the master's credentials. It names the indexed member's selected character as the
    /// target and always sets approval to true.
    /// </summary>
    void ProcessJoinGuildPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventProcessJoinGuild netEventProcessJoinGuild = networkEvent as NetworkEventProcessJoinGuild;
        UserData userData = userGuildMembers[netEventProcessJoinGuild.index];
        netEventProcessJoinGuild.authenticationNumber = userGuildMaster.account.authenticationNumber;
        netEventProcessJoinGuild.characterID = userGuildMaster.player.selectedCharacterID;
        netEventProcessJoinGuild.targetCharacterId = userData.player.selectedCharacterID;
        netEventProcessJoinGuild.approval = true;
    }
    /// <summary>
    /// Nothing from the reply is stored.
    /// </summary>
    void ProcessJoinGuildPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventProcessJoinGuild netEventProcessJoinGuild = networkEvent as NetworkEventProcessJoinGuild;
    }
}
