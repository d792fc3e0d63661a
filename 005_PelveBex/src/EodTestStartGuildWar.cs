/*
 * Drives a scripted client test that creates or logs into an account, sets a nickname, fetches
 * player data and selects a character. It does this by registering one network event per step with
 * the base test. Each event gets a pre-transfer callback that copies this object's fields into the
 * request and a post-complete callback that copies the response back. userID and
 * authenticationNumber come from account creation or login and are sent by every later step, so
 * those steps must complete first. The character array from the player-data step must arrive
 * before selection.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Client.Test;
using static PelveBex.EvilOfDarkness.Define.Character.Servant;
using PelveBex.EvilOfDarkness.Protocol.Cheat;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Game;

public class EodTestStartGuildWar : EodTestBase
{
    NetworkEventCreateAccount netEventCreateAccountUser = null;
    public string account = null;
    public string password = null;
    public string email = null;
    NetworkEventLoginUserByInput netEventLoginByInput = null;
    /// <summary>
    /// Stays at the invalid ID until account creation or login completes; the nickname, player-data
    /// and selection requests send whatever value is here at that time.
    /// </summary>
    ulong userID = PelveBex.EvilOfDarkness.Define.Player.InvalidID;
    ulong authenticationNumber = PelveBex.EvilOfDarkness.Define.Identifier.InvalidAuthenticationNumber;
    NetworkEventChangeNickname netEventChangeNickname = null;
    public string nickname = null;
    NetworkEventGetPlayerData netEventGetPlayerData = null;
    PelveBex.EvilOfDarkness.Protocol.Common.Data.Player player = null;
    PlayerCharacter[] playerCharacters = null;
    NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter = null;
    /// <summary>
    /// Index into the character array returned by the player-data step; it must lie within that
    /// array's bounds when selection runs.
    /// </summary>
    public int selectedCharacterSlot = 0;
    ulong characterID = PelveBex.EvilOfDarkness.Define.Character.InvalidID;
    PlayerCharacter selectedCharacter = null;
    public int enterStageCode = 0;

    /// <summary>
    /// Fills in defaults only for fields left empty, so values set on the component beforehand are
    /// kept; password and email get no default here.
    /// </summary>
    protected override void Start()
    {
        if (string.IsNullOrEmpty(account))
            account = "teststagegldwar";
        if (string.IsNullOrEmpty(nickname))
            nickname = "글래디에이터";
    }

    /// <summary>
    /// Each event has its two callbacks set before being appended to networkEventHandlers, and the
    /// five are appended in the order creation, login, nickname, player data, selection.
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
    }

    protected override void DoTest()
    {
        base.DoTest();
    }

    void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
    {
        // The as-cast yields null for any other event type, so each callback is attached only to
        // the event of its own type.
        var getEvent = (networkEvent as NetworkEventCreateAccount);
        // Only the account name is placed on the creation request; the password and email fields
        // are not copied.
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
        // Overwrites any identifiers stored by account creation, so whichever of the two completes
        // last decides the session sent afterwards.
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
        // Reads the nickname back from the event after completion, so the field ends up holding
        // the event's value rather than only what was sent.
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

        // Throws if player data has not arrived (array still null) or the slot is outside the
        // array. For example, a filled slot 1 sends that character's id and class, while an empty
        // slot 1 sends the invalid ID and casts the slot number 1 itself to eCharacterClass.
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
        // Keeps the ID and character object that the selection event holds after completion.
        this.characterID = getEvent.selectCharacterID;
        this.selectedCharacter = getEvent.SelectedCharacter;
    }
}
