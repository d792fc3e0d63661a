/*
 * Drives one user through account creation, login, a nickname change, player data lookup,
 * character selection, a cheat level setup, and then guild creation and deletion, registered as
 * network events in that order. The events share state through userGuildMaster and guild. The
 * account steps fill userID and authenticationNumber, the player data step fills the character
 * list, and character selection fills selectedCharacterID. Each later request copies those values
 * in its pre-transfer callback, so a step sent before its predecessor completes carries whatever
 * values were there before. Start fills blank account, nickname and guild names with fixed
 * defaults and raises the requested level to at least 30.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PelveBex.EvilOfDarkness.Client.Test;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using UnityEngine;

public class EodTestCreateDeleteGuild : EodTestBase
{
    // 사용자 생성과 캐릭터 선택을 위한 이벤트 핸들러
    private NetworkEventCreateAccount netEventCreateAccountUser;
    private NetworkEventLoginUserByInput netEventLoginByInput;
    private NetworkEventChangeNickname netEventChangeNickname;
    private NetworkEventGetPlayerData netEventGetPlayerData;
    private NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter;

    // 사용자
    public UserData userGuildMaster;

    // 캐릭터 레벨 설정 파라메터
    private NetworkEventCheatSetupCharacterLevel netEventSetupCharacterLevel;
    public int forceSetupCharacterLevel = 0;                                // 캐릭터 레벨
    /// <summary>
    /// Passed unchanged to the cheat event; unlike forceSetupCharacterLevel, Start applies no
    /// minimum to it.
    /// </summary>
    public int forceAddCharacterExperience = 0;

    // 길드 생성 해제해체를 위한 이벤트 핸들러
    private NetworkEventCreateGuild netEventCreateGuild;
    private NetworkEventDeleteGuild netEventDeleteGuild;

    // 길드
    public GuildData guild;

    protected override void Awake()
    {

    }

    /// <summary>
    /// Creates missing data objects and fills only blank fields, so values already set are kept;
    /// nickname and guild name defaults are used later by the nickname and guild creation requests.
    /// </summary>
    protected override void Start()
    {
        if (userGuildMaster == null)
        {
            userGuildMaster = new UserData();
        }

        if (guild == null)
        {
            guild = new GuildData();
        }

        if (string.IsNullOrEmpty(userGuildMaster.account.account))
        {
            userGuildMaster.account.account = "testgendelguild";
        }

        if (string.IsNullOrEmpty(userGuildMaster.account.nickname))
        {
            userGuildMaster.account.nickname = "용돈이저그냐";
        }

        if (string.IsNullOrEmpty(guild.guildName))
        {
            guild.guildName = "무적의솔로부대";
        }

        // Raises the level to at least 30 with no upper limit: 0 becomes 30, while 45 stays 45.
        forceSetupCharacterLevel = Mathf.Max(forceSetupCharacterLevel, 30);
    }

    /// <summary>
    /// Only wires callbacks here; every value a request sends is read inside its pre-transfer
    /// callback when that callback runs, not at registration, so changes made by earlier steps are
    /// picked up.
    /// </summary>
    protected override void RegisterEventHandlers()
    {
        // 테스트용 사용자 계정 생성
        netEventCreateAccountUser = new NetworkEventCreateAccount(this);
        netEventCreateAccountUser.preTransfer = CreateAccountUserPreTransfer;
        netEventCreateAccountUser.postComplete = CreateAccountUserPostComplete;
        networkEventHandlers.Add(netEventCreateAccountUser);

        // 사용자 계정 로그인
        netEventLoginByInput = new NetworkEventLoginUserByInput(this);
        netEventLoginByInput.preTransfer = LoginUserByInputPreTransfer;
        netEventLoginByInput.postComplete = LoginUserByInputPostComplete;
        networkEventHandlers.Add(netEventLoginByInput);

        // 게임 데이터에 닉네임 출력
        netEventChangeNickname = new NetworkEventChangeNickname(this);
        netEventChangeNickname.preTransfer = ChangeNicknamePreTransfer;
        netEventChangeNickname.postComplete = ChangeNicknamePostComplete;
        networkEventHandlers.Add(netEventChangeNickname);

        // 게임 데이터 조회
        netEventGetPlayerData = new NetworkEventGetPlayerData(this);
        netEventGetPlayerData.preTransfer = GetPlayerDataPreTransfer;
        netEventGetPlayerData.postComplete = GetPlayerDataPostComplete;
        networkEventHandlers.Add(netEventGetPlayerData);

        // 사용자가 조작하는 캐릭터 정보 확보
        netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter(this);
        netEventSelectPlayerCharacter.preTransfer = SelectPlayerCharacterPreTransfer;
        netEventSelectPlayerCharacter.postComplete = SelectPlayerCharacterPostComplete;
        networkEventHandlers.Add(netEventSelectPlayerCharacter);

        // 캐릭터 레벨 설정
        netEventSetupCharacterLevel = new NetworkEventCheatSetupCharacterLevel(this);
        netEventSetupCharacterLevel.preTransfer = CheatSetupCharacterLevelPreTransfer;
        netEventSetupCharacterLevel.postComplete = CheatSetupCharacterLevelPostComplete;
        networkEventHandlers.Add(netEventSetupCharacterLevel);

        // 길드 생성 테스트
        netEventCreateGuild = new NetworkEventCreateGuild(this);
        netEventCreateGuild.preTransfer = CreateGuildPreTransfer;
        netEventCreateGuild.postComplete = CreateGuildPostComplete;
        networkEventHandlers.Add(netEventCreateGuild);

        // 길드 제거 테스트
        netEventDeleteGuild = new NetworkEventDeleteGuild(this);
        netEventDeleteGuild.preTransfer = DeleteGuildPreTransfer;
        netEventDeleteGuild.postComplete = DeleteGuildPostComplete;
        networkEventHandlers.Add(netEventDeleteGuild);
    }

    protected override void DoTest()
    {
        base.DoTest();
    }



    /// <summary>
    /// Sends only the account name; the ID and authentication number come back through the
    /// post-complete callback.
    /// </summary>
    private void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount createAccount = networkEvent as NetworkEventCreateAccount;
        createAccount.account = userGuildMaster.account.account;
    }

    /// <summary>
    /// Stores the new account's identifiers; once login completes, LoginUserByInputPostComplete
    /// overwrites both, so requests after that use the login's pair.
    /// </summary>
    private void CreateAccountUserPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount createAccount = networkEvent as NetworkEventCreateAccount;
        userGuildMaster.account.userID = createAccount.userID;
        userGuildMaster.account.authenticationNumber = createAccount.authenticationNumber;
    }

    private void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput loginUserByInput = networkEvent as NetworkEventLoginUserByInput;
        loginUserByInput.account = userGuildMaster.account.account;
    }

    /// <summary>
    /// Its userID and authenticationNumber are copied into every later request: nickname, player
    /// data, selection, cheat level, guild creation and deletion.
    /// </summary>
    private void LoginUserByInputPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput loginUserByInput = networkEvent as NetworkEventLoginUserByInput;
        userGuildMaster.account.userID = loginUserByInput.userID;
        userGuildMaster.account.authenticationNumber = loginUserByInput.authenticationNumber;
    }

    private void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname changeNickname = networkEvent as NetworkEventChangeNickname;
        changeNickname.userID = userGuildMaster.account.userID;
        changeNickname.authenticationNumber = userGuildMaster.account.authenticationNumber;
        changeNickname.nickname = userGuildMaster.account.nickname;
    }

    /// <summary>
    /// Copies back the nickname the event holds after completion, so the user's record ends with
    /// the event's value rather than the one sent.
    /// </summary>
    private void ChangeNicknamePostComplete(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname changeNickname = networkEvent as NetworkEventChangeNickname;
        userGuildMaster.account.nickname = changeNickname.nickname;
    }

    private void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData getPlayerData = networkEvent as NetworkEventGetPlayerData;
        getPlayerData.userID = userGuildMaster.account.userID;
        getPlayerData.authenticationNumber = userGuildMaster.account.authenticationNumber;
    }

    /// <summary>
    /// SelectPlayerCharacterPreTransfer indexes the character list stored here, so this step must
    /// complete before selection is sent.
    /// </summary>
    private void GetPlayerDataPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData getPlayerData = networkEvent as NetworkEventGetPlayerData;
        userGuildMaster.player.player = getPlayerData.Player;
        userGuildMaster.player.playerCharacters = getPlayerData.PlayerCharacters;
    }

    private void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter selectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter;
        selectPlayerCharacter.userID = userGuildMaster.account.userID;
        selectPlayerCharacter.authenticationNumber = userGuildMaster.account.authenticationNumber;
        // A slot outside the list throws here, and an empty entry falls through to the else branch
        // below.
        PlayerCharacter selectedCharacter = userGuildMaster.player.playerCharacters[userGuildMaster.player.selectedCharacterSlot];
        if (selectedCharacter != null)
        {
            selectPlayerCharacter.selectCharacterID = selectedCharacter.basicInfo.characterId;
            selectPlayerCharacter.selectCharacterClass = (eCharacterClass)selectedCharacter.basicInfo.characterClass;
        }
        else
        {
            // With no character in the slot, sends ID 0 and the slot number cast to
            // eCharacterClass, so slot 2 is sent as the class whose value is 2.
            selectPlayerCharacter.selectCharacterID = 0;
            selectPlayerCharacter.selectCharacterClass = (eCharacterClass)userGuildMaster.player.selectedCharacterSlot;
        }
    }

    private void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter selectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter;
        // Reads the ID back from the event instead of reusing the one sent; the cheat, guild
        // creation and guild deletion requests all send this value as characterID.
        userGuildMaster.player.selectedCharacterID = selectPlayerCharacter.selectCharacterID;
        userGuildMaster.player.selectedCharacter = selectPlayerCharacter.SelectedCharacter;
    }


    private void CheatSetupCharacterLevelPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCheatSetupCharacterLevel setupCharacterLevel = networkEvent as NetworkEventCheatSetupCharacterLevel;
        setupCharacterLevel.userID = userGuildMaster.account.userID;
        setupCharacterLevel.authenticationNumber = userGuildMaster.account.authenticationNumber;
        setupCharacterLevel.characterID = userGuildMaster.player.selectedCharacterID;
        // Already raised to at least 30 by Start.
        setupCharacterLevel.forceSetupCharacterLevel = forceSetupCharacterLevel;
        setupCharacterLevel.forceAddCharacterExperience = forceAddCharacterExperience;
    }

    private void CheatSetupCharacterLevelPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCheatSetupCharacterLevel setupCharacterLevel = networkEvent as NetworkEventCheatSetupCharacterLevel;
    }

    private void CreateGuildPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCreateGuild createGuild = networkEvent as NetworkEventCreateGuild;
        createGuild.userID = userGuildMaster.account.userID;
        createGuild.authenticationNumber = userGuildMaster.account.authenticationNumber;
        createGuild.characterID = userGuildMaster.player.selectedCharacterID;
        // guildName holds Start's default when none was set; guildMarkCode has no default, so it
        // keeps whatever the GuildData instance holds.
        createGuild.guildName = guild.guildName;
        createGuild.guildMarkCode = guild.guildMarkCode;
    }

    private void CreateGuildPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCreateGuild createGuild = networkEvent as NetworkEventCreateGuild;
        // Keeps the new guild's ID; ReceivedGuild must be present or this line throws.
        guild.guildId = createGuild.ReceivedGuild.guildId;
    }

    private void DeleteGuildPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventDeleteGuild deleteGuild = networkEvent as NetworkEventDeleteGuild;
        deleteGuild.userID = userGuildMaster.account.userID;
        deleteGuild.authenticationNumber = userGuildMaster.account.authenticationNumber;
        // Deletion sends only user, authentication and character identifiers; the guildId stored
        // after creation is not part of this request.
        deleteGuild.characterID = userGuildMaster.player.selectedCharacterID;
    }

    private void DeleteGuildPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventDeleteGuild deleteGuild = networkEvent as NetworkEventDeleteGuild;
    }
}
