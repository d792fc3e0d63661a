/*
 * Drives a scripted client test that sets up one guild master and one or more guild members on the
 * server, then runs guild operations between the master and the first member. Awake fills in
 * missing account names, nicknames, the guild name and the forced level, and sizes the per-member
 * handler arrays. RegisterEventHandlers builds network event objects and appends them to the
 * inherited networkEventHandlers list in the order the scenario needs. Each handler's preTransfer
 * reads request data from the shared userGuildMaster, userGuildMembers and guild fields, and its
 * postComplete writes server results back into those fields for later steps to read.
 */
using PelveBex.EvilOfDarkness.Client.Test;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using UnityEngine;

public class EodTestChangeGuildMemberGrade : EodTestBase
{
    #region Network Event Handlers of Testcases: Guild Master

    /// <summary>
    /// Handlers for the guild master's setup steps. They are built once in
    /// MakeCharacterGuildMaster, and the login, player-data and character-select instances are
    /// appended to the handler list again later to log the master back in.
    /// </summary>
    private NetworkEventCreateAccount netEventCreateAccountUserGuildMaster;

    private NetworkEventLoginUserByInput netEventLoginByInputGuildMaster;

    private NetworkEventChangeNickname netEventChangeNicknameGuildMaster;

    private NetworkEventGetPlayerData netEventGetPlayerDataGuildMaster;

    private NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacterGuildMaster;

    private NetworkEventCheatSetupCharacterLevel netEventSetupCharacterLevelGuildMaster;

    /// <summary>
    /// Named without "Guild" unlike its siblings; built with a delegate instead of the preTransfer
    /// and postComplete callbacks used by the other steps.
    /// </summary>
    private NetworkEventLogout netEventLogoutMaster;

    #endregion

    #region Network Event Handlers of Testcases: Guild Members

    /// <summary>
    /// Parallel arrays indexed like userGuildMembers. Awake sizes them and MakeCharacterGuildMember
    /// fills slot n. Each handler's index field holds n, so the member callbacks know which
    /// userGuildMembers entry to read or write.
    /// </summary>
    private NetworkEventCreateAccount[] netEventCreateAccountUserGuildMembers;

    private NetworkEventLoginUserByInput[] netEventLoginByInputGuildMembers;

    private NetworkEventChangeNickname[] netEventChangeNicknameGuildMembers;

    private NetworkEventGetPlayerData[] netEventGetPlayerDataGuildMembers;

    private NetworkEventSelectPlayerCharacter[] netEventSelectPlayerCharacterGuildMembers;

    private NetworkEventCheatSetupCharacterLevel[] netEventSetupCharacterLevelGuildMembers;

    private NetworkEventLogout[] netEventLogoutMembers;

    #endregion

    /// <summary>
    /// Account and player state for the master. Callbacks fill it step by step: create account or
    /// login stores userID and authenticationNumber, get-player-data stores the player and its
    /// characters, and select stores the selected character ID.
    /// </summary>
    public UserData userGuildMaster;

    /// <summary>
    /// Member state, read and written through each handler's index. Only entry 0 takes part in the
    /// banish, request-join and process-join steps.
    /// </summary>
    public UserData[] userGuildMembers;

    /// <summary>
    /// 강제 레벨
    /// </summary>
    public int forceSetupCharacterLevel;

    /// <summary>
    /// 강제 경험치
    /// </summary>
    public int forceAddCharacterExperience;

    #region Network Event Handlers of Testcases: Guilds

    /// <summary>
    /// Guild operation handlers, created in RegisterEventHandlers after the master and members have
    /// been set up.
    /// </summary>
    private NetworkEventGetGuild netEventGetGuild;

    private NetworkEventCreateGuild netEventCreateGuild;

    private NetworkEventBanishGuildMember netEventBanishGuildMember;

    private NetworkEventRequestJoinGuild netEventRequestJoinGuild;

    /// <summary>
    /// Field name is spelled "Pocess"; it holds the process-join handler that the master uses to
    /// answer member 0's join request.
    /// </summary>
    private NetworkEventProcessJoinGuild netEventPocessJoinGuild;

    #endregion

    /// <summary>
    /// 길드 정보
    /// </summary>
    public GuildData guild;

    /// <summary>
    /// Runs before RegisterEventHandlers uses the arrays it sizes. It fills only empty values, so
    /// anything set on the component beforehand is kept.
    /// </summary>
    protected override void Awake()
    {
        if (guild == null)
        {
            guild = new GuildData();
        }
        #region Initialize of guild master data
        if (userGuildMaster == null)
        {
            userGuildMaster = new UserData();
        }
        // These defaults apply only to empty values. A master assigned in the inspector keeps its
        // own non-empty account and nickname values.
        if (string.IsNullOrEmpty(userGuildMaster.account.account))
        {
            userGuildMaster.account.account = "testguildmaster";
        }
        if (string.IsNullOrEmpty(userGuildMaster.account.nickname))
        {
            userGuildMaster.account.nickname = "대남정보국장";
        }
        #endregion

        #region Initialize of gulid member datas
        // A null or empty member array becomes one slot. The loop below then creates that member,
        // so member 0 always exists for the guild steps.
        if (userGuildMembers == null || userGuildMembers.Length == 0)
        {
            userGuildMembers = new UserData[1];
        }
        for (int n = 0; n < userGuildMembers.Length; ++n)
        {
            var user = userGuildMembers[n];
            if (user == null)
            {
                user = new UserData();
                userGuildMembers[n] = user;
            }
            // Every member left blank, made here or assigned, gets its own numbered account name,
            // so index 0 gets "testguildmember1".
            if (string.IsNullOrEmpty(user.account.account))
            {
                user.account.account = "testguildmember" + (n + 1);
            }
            // Nicknames use n rather than n + 1, so member 0 gets account "testguildmember1" with
            // the nickname suffix 0, and member 1 gets "testguildmember2" with suffix 1.
            if (string.IsNullOrEmpty(user.account.nickname))
            {
                user.account.nickname = "정보전사" + n;
            }
        }
        // The per-member handler arrays are sized to the member array, which holds at least one
        // member, so RegisterEventHandlers can read index 0.
        if (userGuildMembers.Length > 0)
        {
            // The arrays are reallocated on every Awake, and the slots stay null until
            // MakeCharacterGuildMember fills them.
            netEventCreateAccountUserGuildMembers = new NetworkEventCreateAccount[userGuildMembers.Length];
            netEventLoginByInputGuildMembers = new NetworkEventLoginUserByInput[userGuildMembers.Length];
            netEventChangeNicknameGuildMembers = new NetworkEventChangeNickname[userGuildMembers.Length];
            netEventGetPlayerDataGuildMembers = new NetworkEventGetPlayerData[userGuildMembers.Length];
            netEventSelectPlayerCharacterGuildMembers = new NetworkEventSelectPlayerCharacter[userGuildMembers.Length];
            netEventSetupCharacterLevelGuildMembers = new NetworkEventCheatSetupCharacterLevel[userGuildMembers.Length];
            netEventLogoutMembers = new NetworkEventLogout[userGuildMembers.Length];
        }
        #endregion

        if (string.IsNullOrEmpty(guild.guildName))
        {
            guild.guildName = "민족방위사령부";
        }

        // Raises the level to at least 30 but leaves higher values alone: 0 or 12 becomes 30, and
        // 45 stays 45. forceAddCharacterExperience is not clamped.
        forceSetupCharacterLevel = Mathf.Max(forceSetupCharacterLevel, 30);
    }

    /// <summary>
    /// Overrides Start with an empty body and does not call base.Start, so no start-up logic runs
    /// for this class.
    /// </summary>
    protected override void Start()
    {

    }

    /// <summary>
    /// Builds the whole scenario as an ordered list. Because each preTransfer reads what an earlier
    /// postComplete stored, moving an entry can send an empty userID, authentication number or
    /// character ID. The order is master setup, member setup, master login, get guild, create
    /// guild, banish member 0, member 0 login, join request, master login, then approval.
    /// </summary>
    protected override void RegisterEventHandlers()
    {
        #region Registers of guild master.
        // Must run first, because the later master re-login entries reuse the handler instances
        // this call assigns to the fields.
        MakeCharacterGuildMaster();
        #endregion

        #region Registers of guild members.
        // Awake guarantees at least one member, so this loop always fills index 0, which the
        // entries below read.
        if (userGuildMembers != null)
        {
            for (int n = 0; n < userGuildMembers.Length; ++n)
            {
                MakeCharacterGuildMember(n);
            }
        }
        #endregion

        #region Login of guild master again.
        // The master logs in again after the members' steps, so the master's userID and
        // authenticationNumber are refreshed before the guild requests use them.
        networkEventHandlers.Add(netEventLoginByInputGuildMaster);
        networkEventHandlers.Add(netEventGetPlayerDataGuildMaster);
        networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMaster);
        #endregion

        #region Registers of guild master.
        // 로그인 이후에
        netEventGetGuild = new NetworkEventGetGuild(this);
        // 길드 정보 조회이므로 요청 데이터를 세팅해야 한다.
        netEventGetGuild.preTransfer = GetGuildPreTransfer;
        // 성공 또는 실패한 이후 결과 데이터 처리
        netEventGetGuild.postComplete = GetGuildPostComplete;
        // Get guild comes before create guild. If it returns a guild, its ID, name and mark code
        // replace the values that CreateGuildPreTransfer will send.
        networkEventHandlers.Add(netEventGetGuild);

        // 길드 생성
        netEventCreateGuild = new NetworkEventCreateGuild(this);
        // 길드 생성이므로 요청 데이터를 세팅해야 한다.
        netEventCreateGuild.preTransfer = CreateGuildPreTransfer;
        // 성공 또는 실패한 이후 결과 데이터 처리
        netEventCreateGuild.postComplete = CreateGuildPostComplete;
        // Sends the guild name from Awake or from the get-guild result, and stores the resulting
        // guild ID for the join request.
        networkEventHandlers.Add(netEventCreateGuild);

        // 길드에서 강제 탈퇴
        netEventBanishGuildMember = new NetworkEventBanishGuildMember(this);
        // 길드원 탈퇴이므로 요청 데이터를 세팅해야 한다.
        netEventBanishGuildMember.preTransfer = BanishGuildMemberPreTransfer;
        // 성공 또는 실패한 이후 결과 데이터 처리
        netEventBanishGuildMember.postComplete = BanishGuildMemberPostComplete;
        // Removes member 0 from the guild, using the userID stored by that member's earlier login.
        networkEventHandlers.Add(netEventBanishGuildMember);
        #endregion

        #region Registers of the target who will be banished from guild and will be a guild member again and request join to the guild.
        // 타겟플레이어 로그인
        networkEventHandlers.Add(netEventLoginByInputGuildMembers[0]);
        // Member 0's login, player lookup and character select run again, reusing the same handler
        // instances, so its credentials and selected character ID are current before the join
        // request.
        networkEventHandlers.Add(netEventGetPlayerDataGuildMembers[0]);
        networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMembers[0]);

        // 길드 입문 요청
        netEventRequestJoinGuild = new NetworkEventRequestJoinGuild(this);
        // 길드 입문 요청이므로 요청 데이터를 세팅해야 한다.
        netEventRequestJoinGuild.preTransfer = RequestJoinGuildPreTransfer;
        // 성공 또는 실패한 이후 결과 데이터 처리
        netEventRequestJoinGuild.postComplete = RequestJoinGuildPostComplete;
        // Member 0 asks to join guild.guildId, which the create-guild step stored.
        networkEventHandlers.Add(netEventRequestJoinGuild);

        // 길드장 재로그인
        networkEventHandlers.Add(netEventLoginByInputGuildMaster);
        // The master logs back in before the approval, because the previous requests ran under
        // member 0's credentials.
        networkEventHandlers.Add(netEventGetPlayerDataGuildMaster);
        networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMaster);

        // 길드 입문 결정 처리
        netEventPocessJoinGuild = new NetworkEventProcessJoinGuild(this);
        // 길드 입문 결정이므로 요청 데이터를 세팅해야 한다.
        netEventPocessJoinGuild.preTransfer = ProcessJoinGuildPreTransfer;
        // 성공 또는 실패한 이후 결과 데이터 처리
        netEventPocessJoinGuild.postComplete = ProcessJoinGuildPostComplete;
        // Last step: the master approves member 0's join request.
        networkEventHandlers.Add(netEventPocessJoinGuild);
        #endregion
    }

    /// <summary>
    /// Adds nothing to the base test run.
    /// </summary>
    protected override void DoTest()
    {
        base.DoTest();
    }

    #region Methods of guild master
    /// <summary>
    /// Appends the master's steps in dependency order: create account, login, change nickname, get
    /// player data, select character, cheat level, logout. Each step after account creation sends
    /// the userID and authenticationNumber stored by the one before.
    /// </summary>
    private void MakeCharacterGuildMaster()
    {
        // 계정생성생성
        netEventCreateAccountUserGuildMaster = new NetworkEventCreateAccount(this);
        // 계정 생성은 계정 명 정보가 필요하다.
        netEventCreateAccountUserGuildMaster.preTransfer = CreateAccountUserGuildMasterPreTransfer;
        // 계정 생성의 결과 처리하여 추가 처리에 사용한다.
        netEventCreateAccountUserGuildMaster.postComplete = CreateAccountUserGuildMasterPostComplete;
        networkEventHandlers.Add(netEventCreateAccountUserGuildMaster);

        // 로그인
        netEventLoginByInputGuildMaster = new NetworkEventLoginUserByInput(this);
        // 로그인은 계정 명 정보가 필요하다.
        netEventLoginByInputGuildMaster.preTransfer = LoginUserByInputGuildMasterPreTransfer;
        // 로그인의 결과 처리하여 추가 처리에 사용한다.
        netEventLoginByInputGuildMaster.postComplete = LoginUserByInputGuildMasterPostComplete;
        // Login runs right after account creation and writes userID and authenticationNumber
        // again, replacing the values the creation step stored.
        networkEventHandlers.Add(netEventLoginByInputGuildMaster);

        // 별명변경
        netEventChangeNicknameGuildMaster = new NetworkEventChangeNickname(this);
        // 별명변경은 User ID 와 인증 번호가 필요하다.
        netEventChangeNicknameGuildMaster.preTransfer = ChangeNicknameGuildMasterPreTransfer;
        // 별명변경의 결과 처리하여 추가 처리에 사용한다.
        netEventChangeNicknameGuildMaster.postComplete = ChangeNicknameGuildMasterPostComplete;
        networkEventHandlers.Add(netEventChangeNicknameGuildMaster);

        // 플레이어 조회
        netEventGetPlayerDataGuildMaster = new NetworkEventGetPlayerData(this);
        // 캐릭터 정보 조회시에는 User ID 와 인증 번호가 필요하다.
        netEventGetPlayerDataGuildMaster.preTransfer = GetPlayerDataGuildMasterPreTransfer;
        // 캐릭터 정보 조회 결과 처리하여 추가 처리에 사용한다.
        netEventGetPlayerDataGuildMaster.postComplete = GetPlayerDataGuildMasterPostComplete;
        networkEventHandlers.Add(netEventGetPlayerDataGuildMaster);

        // 캐릭터 선택
        netEventSelectPlayerCharacterGuildMaster = new NetworkEventSelectPlayerCharacter(this);
        // 캐릭터 선택시에는 User ID 와 인증 번호가 필요하다. 캐릭터 선택을 위해서는 Player 를 먼저 조회해야 하며 Character가 미리 생성되어 있거나 새로
        // 생성하게 할 수 있지만 강제로 캐릭터를 세팅하고 싶어서 사용하는 것이다.
        netEventSelectPlayerCharacterGuildMaster.preTransfer = SelectPlayerCharacterGuildMasterPreTransfer;
        // 캐릭터 선택의 결과 처리하여 추가 처리에 사용한다.
        netEventSelectPlayerCharacterGuildMaster.postComplete = SelectPlayerCharacterGuildMasterPostComplete;
        networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMaster);

        // 강제 레벨업
        netEventSetupCharacterLevelGuildMaster = new NetworkEventCheatSetupCharacterLevel(this);
        // 강제 레벨업은 User ID 와 인증 번호가 필요하다.
        netEventSetupCharacterLevelGuildMaster.preTransfer = CheatSetupCharacterLevelGuildMasterPreTransfer;
        // 강제 레벨업 결과 처리하여 추가 처리에 사용한다.
        netEventSetupCharacterLevelGuildMaster.postComplete = CheatSetupCharacterLevelGuildMasterPostComplete;
        networkEventHandlers.Add(netEventSetupCharacterLevelGuildMaster);

        // 로그아웃
        netEventLogoutMaster = new NetworkEventLogout(this,
            delegate (INetworkEvent eventHandler)
            {
                // This delegate returns false for any event passed in. The logout gets no
                // preTransfer or postComplete callbacks, so it stores no result in the user data.
                return false;
            });
        networkEventHandlers.Add(netEventLogoutMaster);
    }
    #endregion

    #region Methods of guild member
    /// <summary>
    /// Same chain as the master, but each handler gets index so that the shared member callbacks
    /// can find userGuildMembers[index]. The arrays must already be sized by Awake, or the slot
    /// assignments throw.
    /// </summary>
    private void MakeCharacterGuildMember(int index)
    {

        // 계정생성생성
        netEventCreateAccountUserGuildMembers[index] = new NetworkEventCreateAccount(this);
        // 계정 생성은 계정 명 정보가 필요하다.
        netEventCreateAccountUserGuildMembers[index].preTransfer = CreateAccountUserGuildMemberPreTransfer;
        // 계정 생성의 결과 처리하여 추가 처리에 사용한다.
        netEventCreateAccountUserGuildMembers[index].postComplete = CreateAccountUserGuildMemberPostComplete;
        // The index must be set before the handler runs; the callbacks use it to read
        // userGuildMembers[index].
        netEventCreateAccountUserGuildMembers[index].index = index;
        networkEventHandlers.Add(netEventCreateAccountUserGuildMembers[index]);

        // 로그인
        netEventLoginByInputGuildMembers[index] = new NetworkEventLoginUserByInput(this);
        // 로그인은 계정 명 정보가 필요하다.
        netEventLoginByInputGuildMembers[index].preTransfer = LoginUserByInputGuildMemberPreTransfer;
        // 로그인의 결과 처리하여 추가 처리에 사용한다.
        netEventLoginByInputGuildMembers[index].postComplete = LoginUserByInputGuildMemberPostComplete;
        netEventLoginByInputGuildMembers[index].index = index;
        networkEventHandlers.Add(netEventLoginByInputGuildMembers[index]);

        // 별명변경
        netEventChangeNicknameGuildMembers[index] = new NetworkEventChangeNickname(this);
        // 별명변경은 User ID 와 인증 번호가 필요하다.
        netEventChangeNicknameGuildMembers[index].preTransfer = ChangeNicknameGuildMemberPreTransfer;
        // 별명변경의 결과 처리하여 추가 처리에 사용한다.
        netEventChangeNicknameGuildMembers[index].postComplete = ChangeNicknameGuildMemberPostComplete;
        netEventChangeNicknameGuildMembers[index].index = index;
        networkEventHandlers.Add(netEventChangeNicknameGuildMembers[index]);

        // 플레이어 조회
        netEventGetPlayerDataGuildMembers[index] = new NetworkEventGetPlayerData(this);
        // 캐릭터 정보 조회시에는 User ID 와 인증 번호가 필요하다.
        netEventGetPlayerDataGuildMembers[index].preTransfer = GetPlayerDataGuildMemberPreTransfer;
        // 캐릭터 정보 조회 결과 처리하여 추가 처리에 사용한다.
        netEventGetPlayerDataGuildMembers[index].postComplete = GetPlayerDataGuildMemberPostComplete;
        netEventGetPlayerDataGuildMembers[index].index = index;
        networkEventHandlers.Add(netEventGetPlayerDataGuildMembers[index]);

        // 캐릭터 선택
        netEventSelectPlayerCharacterGuildMembers[index] = new NetworkEventSelectPlayerCharacter(this);
        // 캐릭터 선택시에는 User ID 와 인증 번호가 필요하다. 캐릭터 선택을 위해서는 Player 를 먼저 조회해야 하며 Character가 미리 생성되어 있거나 새로
        // 생성하게 할 수 있지만 강제로 캐릭터를 세팅하고 싶어서 사용하는 것이다.
        netEventSelectPlayerCharacterGuildMembers[index].preTransfer = SelectPlayerCharacterGuildMemberPreTransfer;
        // 캐릭터 선택의 결과 처리하여 추가 처리에 사용한다.
        netEventSelectPlayerCharacterGuildMembers[index].postComplete = SelectPlayerCharacterGuildMemberPostComplete;
        netEventSelectPlayerCharacterGuildMembers[index].index = index;
        networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMembers[index]);

        // 강제 레벨업
        netEventSetupCharacterLevelGuildMembers[index] = new NetworkEventCheatSetupCharacterLevel(this);
        // 강제 레벨업은 User ID 와 인증 번호가 필요하다.
        netEventSetupCharacterLevelGuildMembers[index].preTransfer = CheatSetupCharacterLevelGuildMemberPreTransfer;
        // 강제 레벨업 결과 처리하여 추가 처리에 사용한다.
        netEventSetupCharacterLevelGuildMembers[index].postComplete = CheatSetupCharacterLevelGuildMemberPostComplete;
        netEventSetupCharacterLevelGuildMembers[index].index = index;
        networkEventHandlers.Add(netEventSetupCharacterLevelGuildMembers[index]);

        // This constructor overload takes the member index directly instead of setting the index
        // field afterwards.
        netEventLogoutMembers[index] = new NetworkEventLogout(this, index,
            delegate (INetworkEvent eventHandler)
            {
                return false;
            });
        networkEventHandlers.Add(netEventLogoutMembers[index]);
    }
    #endregion

    #region Events of guild master
    /// <summary>
    /// Sends only the account name. For the master that is "testguildmaster" unless it was set
    /// beforehand.
    /// </summary>
    private void CreateAccountUserGuildMasterPreTransfer(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventCreateAccount;
        eventHandler.account = userGuildMaster.account.account;
    }

    // 계정 생성의 결과 User ID 와 인증번호를 획득하여 User 데이터에 저장해서 추가 처리와 로그 출력에 사용한다.
    private void CreateAccountUserGuildMasterPostComplete(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventCreateAccount;
        // Stores the credentials that the nickname, player-data, select and cheat requests send
        // next.
        userGuildMaster.account.userID = eventHandler.userID;
        userGuildMaster.account.authenticationNumber = eventHandler.authenticationNumber;
    }

    private void LoginUserByInputGuildMasterPreTransfer(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventLoginUserByInput;
        eventHandler.account = userGuildMaster.account.account;
    }

    // 로그인의 결과 User ID 와 인증번호를 획득하여 User 데이터에 저장해서 추가 처리와 로그 출력에 사용한다.
    private void LoginUserByInputGuildMasterPostComplete(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventLoginUserByInput;
        userGuildMaster.account.userID = eventHandler.userID;
        userGuildMaster.account.authenticationNumber = eventHandler.authenticationNumber;
    }

    private void ChangeNicknameGuildMasterPreTransfer(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventChangeNickname;
        // Sends the nickname from Awake; the postComplete then stores whatever nickname the event
        // holds after completion.
        eventHandler.userID = userGuildMaster.account.userID;
        eventHandler.authenticationNumber = userGuildMaster.account.authenticationNumber;
        eventHandler.nickname = userGuildMaster.account.nickname;
    }

    // 별명변경의 결과 별명을 획득하여 User 데이터에 저장한다.
    private void ChangeNicknameGuildMasterPostComplete(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventChangeNickname;
        userGuildMaster.account.nickname = eventHandler.nickname;
    }

    private void GetPlayerDataGuildMasterPreTransfer(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventGetPlayerData;
        eventHandler.userID = userGuildMaster.account.userID;
        eventHandler.authenticationNumber = userGuildMaster.account.authenticationNumber;
    }

    private void GetPlayerDataGuildMasterPostComplete(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventGetPlayerData;
        // Player and playerCharacters are stored for the select step, which indexes
        // playerCharacters by selectedCharacterSlot. CreateGuildPostComplete also reads
        // player.guildId as a fallback.
        userGuildMaster.player.player = eventHandler.Player;
        userGuildMaster.player.playerCharacters = eventHandler.PlayerCharacters;
    }

    private void SelectPlayerCharacterGuildMasterPreTransfer(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventSelectPlayerCharacter;
        eventHandler.userID = userGuildMaster.account.userID;
        eventHandler.authenticationNumber = userGuildMaster.account.authenticationNumber;
        // Reads the character in the selected slot. If that slot is null, the request sends
        // character ID 0 and takes the class from the slot number: slot 2 empty sends
        // (eCharacterClass)2.
        PlayerCharacter playerCharacter = userGuildMaster.player.playerCharacters[userGuildMaster.player.selectedCharacterSlot];
        if (playerCharacter != null)
        {
            eventHandler.selectCharacterID = playerCharacter.basicInfo.characterId;
            eventHandler.selectCharacterClass = (eCharacterClass)playerCharacter.basicInfo.characterClass;
        } else {
            eventHandler.selectCharacterID = 0;
            eventHandler.selectCharacterClass = (eCharacterClass)userGuildMaster.player.selectedCharacterSlot;
        }
    }

    private void SelectPlayerCharacterGuildMasterPostComplete(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventSelectPlayerCharacter;
        // Stores the selected character ID that the cheat-level, guild and join requests send as
        // the acting character.
        userGuildMaster.player.selectedCharacterID = eventHandler.selectCharacterID;
        userGuildMaster.player.selectedCharacter = eventHandler.SelectedCharacter;
    }

    private void CheatSetupCharacterLevelGuildMasterPreTransfer(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventCheatSetupCharacterLevel;
        eventHandler.userID = userGuildMaster.account.userID;
        eventHandler.authenticationNumber = userGuildMaster.account.authenticationNumber;
        // Targets the character chosen by the select step, raised to the level clamped in Awake,
        // which is at least 30.
        eventHandler.characterID = userGuildMaster.player.selectedCharacterID;
        eventHandler.forceSetupCharacterLevel = forceSetupCharacterLevel;
        eventHandler.forceAddCharacterExperience = forceAddCharacterExperience;
    }

    private void CheatSetupCharacterLevelGuildMasterPostComplete(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventCheatSetupCharacterLevel;
    }
    #endregion

    #region Events of guild members
    private void CreateAccountUserGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventCreateAccount;
        // The index set in MakeCharacterGuildMember chooses the member; handler n always works on
        // userGuildMembers[n].
        var user = userGuildMembers[eventHandler.index];
        eventHandler.account = user.account.account;
    }

    // 계정 생성의 결과 User ID 와 인증번호를 획득하여 User 데이터에 저장해서 추가 처리와 로그 출력에 사용한다.
    private void CreateAccountUserGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventCreateAccount;
        var user = userGuildMembers[eventHandler.index];
        // Overwritten by the member's login postComplete, which runs next in the same chain.
        user.account.userID = eventHandler.userID;
        user.account.authenticationNumber = eventHandler.authenticationNumber;
    }

    private void LoginUserByInputGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventLoginUserByInput;
        var user = userGuildMembers[eventHandler.index];
        eventHandler.account = user.account.account;
    }

    // 로그인의 결과 User ID 와 인증번호를 획득하여 User 데이터에 저장해서 추가 처리와 로그 출력에 사용한다.
    private void LoginUserByInputGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventLoginUserByInput;
        var user = userGuildMembers[eventHandler.index];
        user.account.userID = eventHandler.userID;
        user.account.authenticationNumber = eventHandler.authenticationNumber;
    }

    private void ChangeNicknameGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventChangeNickname;
        var user = userGuildMembers[eventHandler.index];
        eventHandler.userID = user.account.userID;
        eventHandler.authenticationNumber = user.account.authenticationNumber;
        eventHandler.nickname = user.account.nickname;
    }

    // 별명변경의 결과 별명을 획득하여 User 데이터에 저장한다.
    private void ChangeNicknameGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventChangeNickname;
        var user = userGuildMembers[eventHandler.index];
        // Keeps the nickname held by the event after completion in place of the Awake default.
        user.account.nickname = eventHandler.nickname;
    }

    private void GetPlayerDataGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventGetPlayerData;
        var user = userGuildMembers[eventHandler.index];
        eventHandler.userID = user.account.userID;
        eventHandler.authenticationNumber = user.account.authenticationNumber;
    }

    private void GetPlayerDataGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventGetPlayerData;
        var user = userGuildMembers[eventHandler.index];
        // Stores data for the select step below; it reads user.player.playerCharacters at
        // selectedCharacterSlot.
        user.player.player = eventHandler.Player;
        user.player.playerCharacters = eventHandler.PlayerCharacters;
    }

    private void SelectPlayerCharacterGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventSelectPlayerCharacter;
        var user = userGuildMembers[eventHandler.index];
        eventHandler.userID = user.account.userID;
        eventHandler.authenticationNumber = user.account.authenticationNumber;
        // Same slot rule as the master: a filled slot sends its character ID and class, and an
        // empty slot sends ID 0 and casts the slot number to the class.
        PlayerCharacter playerCharacter = user.player.playerCharacters[user.player.selectedCharacterSlot];
        if (playerCharacter != null)
        {
            eventHandler.selectCharacterID = playerCharacter.basicInfo.characterId;
            eventHandler.selectCharacterClass = (eCharacterClass)playerCharacter.basicInfo.characterClass;
        }
        else
        {
            eventHandler.selectCharacterID = 0;
            eventHandler.selectCharacterClass = (eCharacterClass)user.player.selectedCharacterSlot;
        }
    }

    private void SelectPlayerCharacterGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventSelectPlayerCharacter;
        var user = userGuildMembers[eventHandler.index];
        // The join request and the approval both read this value for member 0, and member 0's
        // login chain runs again before them.
        user.player.selectedCharacterID = eventHandler.selectCharacterID;
        user.player.selectedCharacter = eventHandler.SelectedCharacter;
    }

    private void CheatSetupCharacterLevelGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventCheatSetupCharacterLevel;
        var user = userGuildMembers[eventHandler.index];
        // Each member uses the same shared forced level and experience values as the master.
        eventHandler.userID = user.account.userID;
        eventHandler.authenticationNumber = user.account.authenticationNumber;
        eventHandler.characterID = user.player.selectedCharacterID;
        eventHandler.forceSetupCharacterLevel = forceSetupCharacterLevel;
        eventHandler.forceAddCharacterExperience = forceAddCharacterExperience;
    }

    private void CheatSetupCharacterLevelGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventCheatSetupCharacterLevel;
    }
    #endregion

    #region Events of game contents
    private void GetGuildPreTransfer(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventGetGuild;
        eventHandler.userID = userGuildMaster.account.userID;
        eventHandler.authenticationNumber = userGuildMaster.account.authenticationNumber;
        // Uses the master's current credentials and selected character; these come from the master
        // re-login that precedes this entry.
        eventHandler.characterId = userGuildMaster.player.selectedCharacterID;
    }

    private void GetGuildPostComplete(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventGetGuild;
        // When no guild is received, the guild field keeps its current values, including the name
        // from Awake.
        if (eventHandler.ReceivedGuild != null)
        {
            guild.guildId = eventHandler.ReceivedGuild.guildId;
            guild.guildName = eventHandler.ReceivedGuild.name;
            guild.guildMarkCode = eventHandler.ReceivedGuild.markCode;
            // Replaces the member list with the received members' user IDs in order. When members
            // is null, the previous guildMembers array stays as it was.
            if (eventHandler.ReceivedGuild.members != null)
            {
                guild.guildMembers = new ulong[eventHandler.ReceivedGuild.members.Length];
                for (int n = 0; n < eventHandler.ReceivedGuild.members.Length; ++n)
                {
                    guild.guildMembers[n] = eventHandler.ReceivedGuild.members[n].userId;
                }
            }
        }
    }

    private void CreateGuildPreTransfer(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventCreateGuild;
        eventHandler.userID = userGuildMaster.account.userID;
        eventHandler.authenticationNumber = userGuildMaster.account.authenticationNumber;
        eventHandler.characterID = userGuildMaster.player.selectedCharacterID;
        // Name and mark code come from Awake or from the preceding get-guild result, whichever
        // wrote last.
        eventHandler.guildName = guild.guildName;
        eventHandler.guildMarkCode = guild.guildMarkCode;
    }

    private void CreateGuildPostComplete(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventCreateGuild;
        // Prefers the guild ID returned by the request. Without one it falls back to the guildId
        // on the master's player data from the last get-player-data step.
        if (eventHandler.ReceivedGuild != null)
        {
            guild.guildId = eventHandler.ReceivedGuild.guildId;
        }
        else
        {
            guild.guildId = userGuildMaster.player.player.guildId;
        }
    }

    /// <summary>
    /// The master banishes member 0; the target is identified by account userID, not by character
    /// ID.
    /// </summary>
    private void BanishGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventBanishGuildMember;
        eventHandler.userID = userGuildMaster.account.userID;
        eventHandler.authenticationNumber = userGuildMaster.account.authenticationNumber;
        eventHandler.characterID = userGuildMaster.player.selectedCharacterID;
        eventHandler.targetGuildMemberID = userGuildMembers[0].account.userID;
    }

    private void BanishGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventBanishGuildMember;
    }

    /// <summary>
    /// Sends member 0's credentials and character with the guild ID stored by the get-guild or
    /// create-guild step.
    /// </summary>
    private void RequestJoinGuildPreTransfer(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventRequestJoinGuild;
        var user = userGuildMembers[0];
        eventHandler.userID = user.account.userID;
        eventHandler.authenticationNumber = user.account.authenticationNumber;
        eventHandler.characterId = user.player.selectedCharacterID;
        eventHandler.guildId = guild.guildId;
    }

    private void RequestJoinGuildPostComplete(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventRequestJoinGuild;
        var user = userGuildMembers[0];
    }

    /// <summary>
    /// The master answers member 0's request. The target is member 0's selected character ID,
    /// unlike the banish, which uses the userID.
    /// </summary>
    private void ProcessJoinGuildPreTransfer(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventProcessJoinGuild;
        eventHandler.userID = userGuildMaster.account.userID;
        eventHandler.authenticationNumber = userGuildMaster.account.authenticationNumber;
        eventHandler.characterID = userGuildMaster.player.selectedCharacterID;
        eventHandler.targetCharacterId = userGuildMembers[0].player.selectedCharacterID;
        // Always approves, so the scenario ends with member 0 back in the guild if the server
        // accepts it.
        eventHandler.approval = true;
    }

    private void ProcessJoinGuildPostComplete(INetworkEvent networkEvent)
    {
        var eventHandler = networkEvent as NetworkEventProcessJoinGuild;
    }
    #endregion
}
