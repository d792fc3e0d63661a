/*
 * Runs a client test that logs a player in and selects a character, then sets that character's
 * servants and item stock through cheat requests before asking the server to summon one servant.
 * Each step is a network event registered with the base test. Its pre-transfer callback copies
 * fields of this object into the request, and its post-complete callback copies results back.
 * Login or account creation yields userID and authenticationNumber, and selection yields
 * characterID. Every servant, cheat and summon request sends all three, so those steps must finish
 * first. summonServantCode ties the item-stock cheat to the summon request, since both use the
 * same servant code.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Client.Test;
using static PelveBex.EvilOfDarkness.Define.Character.Servant;
using PelveBex.EvilOfDarkness.Protocol.Cheat;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Game;

public class EodTestSummonServant : EodTestBase
{
    NetworkEventCreateAccount netEventCreateAccountUser = null;
    public string account = null;
    public string password = null;
    public string email = null;
    NetworkEventLoginUserByInput netEventLoginByInput = null;
    /// <summary>
    /// Starts invalid; creation or login replaces it, and every later request sends it together
    /// with authenticationNumber.
    /// </summary>
    ulong userID = PelveBex.EvilOfDarkness.Define.Player.InvalidID;
    ulong authenticationNumber = PelveBex.EvilOfDarkness.Define.Identifier.InvalidAuthenticationNumber;
    NetworkEventChangeNickname netEventChangeNickname = null;
    public string nickname = null;
    NetworkEventGetPlayerData netEventGetPlayerData = null;
    PelveBex.EvilOfDarkness.Protocol.Common.Data.Player player = null;
    /// <summary>
    /// Filled by the player-data step; selection indexes it with selectedCharacterSlot.
    /// </summary>
    PlayerCharacter[] playerCharacters = null;
    NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter = null;
    public int selectedCharacterSlot = 0;
    /// <summary>
    /// Invalid until selection completes; every servant-related request sends this value as
    /// characterID.
    /// </summary>
    ulong characterID = PelveBex.EvilOfDarkness.Define.Character.InvalidID;
    PlayerCharacter selectedCharacter = null;

    NetworkEventGetServants netEventGetServants = null;
    /// <summary>
    /// Replaced wholesale by each completed servant-list request.
    /// </summary>
    Servant[] currentServants = null;

    NetworkEventCheatSetupServant netEventSetupServant = null;
    [SerializeField]
    public Servant[] setupServants = null;
    /// <summary>
    /// Passed unchanged to the setup cheat to say how setupServants are applied; defaults to Reset.
    /// </summary>
    public PelveBex.EvilOfDarkness.Define.Character.Servant.SetupType setupType = PelveBex.EvilOfDarkness.Define.Character.Servant.SetupType.Reset;

    NetworkEventCheatSetupItemWorth netEventSetupWorth = null;

    public int summonServantCode = 0;
    NetworkEventSummonServant netEventSummonServant = null;

    /// <summary>
    /// Defaults apply only to fields that are empty or invalid, so values set on the component are
    /// kept.
    /// </summary>
    protected override void Start()
    {
        if (string.IsNullOrEmpty(account))
            account = "testsummonsrv";
        if (string.IsNullOrEmpty(this.password))
            this.password = "TEST_PASSWORD_PLACEHOLDER";
        if (string.IsNullOrEmpty(this.email))
            this.email = "testsummonsrv@mail.example";
        if (string.IsNullOrEmpty(nickname))
            nickname = "몬스터뒷다리";
        // The fallback depends on GeneralTypeCode.IsValid rather than a comparison with zero, so
        // any code that check rejects is replaced.
        if (false == GeneralTypeCode.IsValid(this.summonServantCode))
            this.summonServantCode = 100701001;
    }

    /// <summary>
    /// Registers nine events, appending each to networkEventHandlers after its two callbacks are
    /// set; the servant, cheat and summon events follow the five login and selection events.
    /// </summary>
    protected override void RegisterEventHandlers()
    {
        // 계정 생성 네트워크 이벤트 넣어 둠
        netEventCreateAccountUser = new NetworkEventCreateAccount(this);
        netEventCreateAccountUser.preTransfer = CreateAccountUserPreTransfer;
        netEventCreateAccountUser.postComplete = CreateAccountUserPostComplete;
        networkEventHandlers.Add(netEventCreateAccountUser);

        // 계정 입력 로그인 이벤트 넣어 둠
        netEventLoginByInput = new NetworkEventLoginUserByInput(this);
        netEventLoginByInput.preTransfer = LoginUserByInputPreTransfer;
        netEventLoginByInput.postComplete = LoginUserByInputPostComplete;
        networkEventHandlers.Add(netEventLoginByInput);

        // 닉네임 변경 이벤트 넣어 둠
        netEventChangeNickname = new NetworkEventChangeNickname(this);
        netEventChangeNickname.preTransfer = ChangeNicknamePreTransfer;
        netEventChangeNickname.postComplete = ChangeNicknamePostComplete;
        networkEventHandlers.Add(netEventChangeNickname);

        // 게임 플레이어 데이터 얻는 이벤트 넣어 둠
        netEventGetPlayerData = new NetworkEventGetPlayerData(this);
        netEventGetPlayerData.preTransfer = GetPlayerDataPreTransfer;
        netEventGetPlayerData.postComplete = GetPlayerDataPostComplete;
        networkEventHandlers.Add(netEventGetPlayerData);

        // 게임 캐릭터 선택 이벤트 넣어 둠
        netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter(this);
        netEventSelectPlayerCharacter.preTransfer = SelectPlayerCharacterPreTransfer;
        netEventSelectPlayerCharacter.postComplete = SelectPlayerCharacterPostComplete;
        networkEventHandlers.Add(netEventSelectPlayerCharacter);

        // 서번트 정보 얻기 이벤트 넣어 둠
        netEventGetServants = new NetworkEventGetServants(this);
        netEventGetServants.preTransfer = GetServantsPreTransfer;
        netEventGetServants.postComplete = GetServantsPostComplete;
        networkEventHandlers.Add(netEventGetServants);

        // 서번트 세팅 이벤트 넣어 둠
        netEventSetupServant = new NetworkEventCheatSetupServant(this);
        netEventSetupServant.preTransfer = SetupServantPreTransfer;
        netEventSetupServant.postComplete = SetupServantPostComplete;
        networkEventHandlers.Add(netEventSetupServant);

        // 아이템재고 세팅 이벤트 넣어 둠
        netEventSetupWorth = new NetworkEventCheatSetupItemWorth(this);
        netEventSetupWorth.preTransfer = SetupWorthPreTransfer;
        netEventSetupWorth.postComplete = SetupWorthPostComplete;
        networkEventHandlers.Add(netEventSetupWorth);

        // 서번트 소환 이벤트 넣어 둠
        netEventSummonServant = new NetworkEventSummonServant(this);
        netEventSummonServant.preTransfer = SummonServantPreTransfer;
        netEventSummonServant.postComplete = SummonServantPostComplete;
        networkEventHandlers.Add(netEventSummonServant);
    }

    protected override void DoTest()
    {
        base.DoTest();
    }

    void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
    {
        var getEvent = (networkEvent as NetworkEventCreateAccount);
        // Only the account name goes on the creation request; the password and email defaulted in
        // Start are not copied here.
        getEvent.account = this.account;
    }
    void CreateAccountUserPostComplete(INetworkEvent networkEvent)
    {
        var getEvent = (networkEvent as NetworkEventCreateAccount);
        this.userID = getEvent.userID;
        this.authenticationNumber = getEvent.authenticationNumber;
    }
    void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
    {
        var getEvent = (networkEvent as NetworkEventLoginUserByInput);
        getEvent.account = this.account;
        getEvent.password = this.password;
    }
    void LoginUserByInputPostComplete(INetworkEvent networkEvent)
    {
        var getEvent = (networkEvent as NetworkEventLoginUserByInput);
        // Overwrites any identifiers stored by account creation with those from this login.
        this.userID = getEvent.userID;
        this.authenticationNumber = getEvent.authenticationNumber;
    }
    void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
    {
        var getEvent = (networkEvent as NetworkEventChangeNickname);
        getEvent.userID = this.userID;
        getEvent.authenticationNumber = this.authenticationNumber;
        getEvent.nickname = this.nickname;
    }
    void ChangeNicknamePostComplete(INetworkEvent networkEvent)
    {
        var getEvent = (networkEvent as NetworkEventChangeNickname);
        // Copies the nickname held by the event after completion back into this field.
        this.nickname = getEvent.nickname;
    }
    void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
    {
        var getEvent = (networkEvent as NetworkEventGetPlayerData);
        getEvent.userID = this.userID;
        getEvent.authenticationNumber = this.authenticationNumber;
    }
    void GetPlayerDataPostComplete(INetworkEvent networkEvent)
    {
        var getEvent = (networkEvent as NetworkEventGetPlayerData);
        this.player = getEvent.Player;
        this.playerCharacters = getEvent.PlayerCharacters;
    }
    void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
    {
        var getEvent = (networkEvent as NetworkEventSelectPlayerCharacter);
        getEvent.userID = this.userID;
        getEvent.authenticationNumber = this.authenticationNumber;

        // Needs the player-data step to have filled playerCharacters and the slot to be in range,
        // or this throws. An empty slot sends the invalid ID with the slot number cast to
        // eCharacterClass, so slot 0 becomes class value 0.
        var tryPlayerCharacter = this.playerCharacters[this.selectedCharacterSlot];
        if (tryPlayerCharacter != null)
        {
            getEvent.selectCharacterID = tryPlayerCharacter.basicInfo.characterId;
            getEvent.selectCharacterClass = (eCharacterClass)tryPlayerCharacter.basicInfo.characterClass;
        }
        else
        {
            getEvent.selectCharacterID = PelveBex.EvilOfDarkness.Define.Character.InvalidID;
            getEvent.selectCharacterClass = (eCharacterClass)this.selectedCharacterSlot;
        }
    }
    void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
    {
        var getEvent = (networkEvent as NetworkEventSelectPlayerCharacter);
        this.characterID = getEvent.selectCharacterID;
        this.selectedCharacter = getEvent.SelectedCharacter;
    }
    void GetServantsPreTransfer(INetworkEvent networkEvent)
    {
        var getEvent = (networkEvent as NetworkEventGetServants);
        getEvent.userID = this.userID;
        getEvent.authenticationNumber = this.authenticationNumber;
        // The list is requested for the character chosen in the selection step.
        getEvent.characterID = this.characterID;
    }
    void GetServantsPostComplete(INetworkEvent networkEvent)
    {
        var getEvent = (networkEvent as NetworkEventGetServants);
        this.currentServants = getEvent.Servants;
    }
    void SetupServantPreTransfer(INetworkEvent networkEvent)
    {
        var getEvent = networkEvent as NetworkEventCheatSetupServant;
        // The cheat targets the character chosen in the selection step, identified by the login's
        // credentials.
        getEvent.userID = this.userID;
        getEvent.authenticationNumber = this.authenticationNumber;
        getEvent.characterID = this.characterID;
        // A null setupServants skips the loop, so the request carries only the identifiers and
        // setupType.
        if (null != this.setupServants)
        {
            foreach (var servant in this.setupServants)
            {
                getEvent.SetServant(servant);
            }
        }
        getEvent.setupType = this.setupType;
    }
    void SetupServantPostComplete(INetworkEvent networkEvent)
    {
        // The response is not copied into this object's state.
        var getEvent = networkEvent as NetworkEventCheatSetupServant;
    }
    void SetupWorthPreTransfer(INetworkEvent networkEvent)
    {
        var getEvent = networkEvent as NetworkEventCheatSetupItemWorth;
        getEvent.userID = this.userID;
        getEvent.authenticationNumber = this.authenticationNumber;
        getEvent.characterID = this.characterID;
        // With a valid code, the servant's table row supplies both the piece item type and the
        // amount to grant. For example, if the row for code C had pieceTypeCode P and summonCount
        // 30, the request would carry one entry adding 30 of P. An invalid code sends the request
        // with no worth entries.
        if(GeneralTypeCode.IsValid(this.summonServantCode))
        {
            var servantData = EodGameDatascriptManager.Get.ServantTable.GetData(
                this.summonServantCode);
            getEvent.AddWorth(servantData.pieceTypeCode, servantData.summonCount);
        }
    }
    void SetupWorthPostComplete(INetworkEvent networkEvent)
    {
        var getEvent = networkEvent as NetworkEventCheatSetupItemWorth;
    }
    void SummonServantPreTransfer(INetworkEvent networkEvent)
    {
        var getEvent = networkEvent as NetworkEventSummonServant;
        getEvent.userID = this.userID;
        getEvent.authenticationNumber = this.authenticationNumber;
        getEvent.characterID = this.characterID;
        // Summons the same servant code whose pieces the stock cheat granted.
        getEvent.servantCode = this.summonServantCode;
    }
    void SummonServantPostComplete(INetworkEvent networkEvent)
    {
        // Completion leaves this object's state unchanged.
        var getEvent = networkEvent as NetworkEventSummonServant;
    }
}
