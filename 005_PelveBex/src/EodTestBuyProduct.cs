/*
 * Drives a scripted client test against the game server from a Unity component. It registers five
 * network events with the base class: create account, log in, change nickname, fetch player data
 * and select a character. Each event gets a pre-transfer callback that fills the outgoing request
 * and a post-complete callback that copies the reply into fields. The account and login replies
 * set userID and authenticationNumber, which every later request sends, and the player-data reply
 * fills playerCharacters, which the character selection indexes. Later pre-transfer callbacks
 * therefore read values that are only meaningful once the earlier post-complete callbacks have
 * run.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Client.Test;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData;
using static PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

public class EodTestBuyProduct : EodTestBase
{
    NetworkEventCreateAccount netEventCreateAccountUser;

    public string account;

    NetworkEventLoginUserByInput netEventLoginByInput;

    /// <summary>
    /// Session credential shared by every request after the account step; both the create-account
    /// and login replies overwrite it, so the last of those to complete sets what later requests
    /// send.
    /// </summary>
    ulong userID;
    ulong authenticationNumber;

    NetworkEventChangeNickname netEventChangeNickname;
    public string nickname;

    NetworkEventGetPlayerData netEventGetPlayerData;

    Player player;
    PlayerCharacter[] playerCharacters;

    NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter;
    /// <summary>
    /// Index into playerCharacters set in the inspector; it must fall within the array's length or
    /// the selection request throws before anything is sent.
    /// </summary>
    public int selectedCharacterSlot;

    ulong characterID;
    PlayerCharacter selectedCharacter;

    /// <summary>
    /// Fills inspector fields left empty with defaults, so an unconfigured component still has an
    /// account name and nickname to send.
    /// </summary>
    protected override void Start()
    {
        if (string.IsNullOrEmpty(account))
        {
            account = "testbuyproduct";
        }

        if (string.IsNullOrEmpty(nickname))
        {
            nickname = "파송송계란탁";
        }
    }

    /// <summary>
    /// Each event gets both callbacks before it is added to networkEventHandlers, and the five
    /// events are added in the order their data depends on one another: credentials first, then
    /// player data, then selection.
    /// </summary>
    protected override void RegisterEventHandlers()
    {
        // CreateAccountUser
        netEventCreateAccountUser = new NetworkEventCreateAccount(this as IEodTestBase);
        netEventCreateAccountUser.preTransfer = CreateAccountUserPreTransfer;
        netEventCreateAccountUser.postComplete = CreateAccountUserPostComplete;
        networkEventHandlers.Add(netEventCreateAccountUser);

        // LoginUserByInput
        netEventLoginByInput = new NetworkEventLoginUserByInput(this as IEodTestBase);
        netEventLoginByInput.preTransfer = LoginUserByInputPreTransfer;
        netEventLoginByInput.postComplete = LoginUserByInputPostComplete;
        networkEventHandlers.Add(netEventLoginByInput);

        // ChangeNickname
        netEventChangeNickname = new NetworkEventChangeNickname(this as IEodTestBase);
        netEventChangeNickname.preTransfer = ChangeNicknamePreTransfer;
        netEventChangeNickname.postComplete = ChangeNicknamePostComplete;
        networkEventHandlers.Add(netEventChangeNickname);

        // GetPlayerData
        netEventGetPlayerData = new NetworkEventGetPlayerData(this as IEodTestBase);
        netEventGetPlayerData.preTransfer = GetPlayerDataPreTransfer;
        netEventGetPlayerData.postComplete = GetPlayerDataPostComplete;
        networkEventHandlers.Add(netEventGetPlayerData);

        // SelectPlayerCharacter
        netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter(this as IEodTestBase);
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
        // The as cast yields null for any other event type, and the assignment below would then
        // throw NullReferenceException.
        NetworkEventCreateAccount derivedNetworkEvent = networkEvent as NetworkEventCreateAccount;
        derivedNetworkEvent.account = account;
    }

    void CreateAccountUserPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount derivedNetworkEvent = networkEvent as NetworkEventCreateAccount;

        userID = derivedNetworkEvent.userID;
        authenticationNumber = derivedNetworkEvent.authenticationNumber;
    }

    void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput derivedNetworkEvent = networkEvent as NetworkEventLoginUserByInput;
        derivedNetworkEvent.account = account;
    }

    void LoginUserByInputPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput derivedNetworkEvent = networkEvent as NetworkEventLoginUserByInput;

        userID = derivedNetworkEvent.userID;
        authenticationNumber = derivedNetworkEvent.authenticationNumber;
    }

    void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname derivedNetworkEvent = networkEvent as NetworkEventChangeNickname;

        derivedNetworkEvent.userID = userID;
        derivedNetworkEvent.authenticationNumber = authenticationNumber;
        derivedNetworkEvent.nickname = nickname;
    }

    void ChangeNicknamePostComplete(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname derivedNetworkEvent = networkEvent as NetworkEventChangeNickname;

        nickname = derivedNetworkEvent.nickname;
    }

    void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData derivedNetworkEvent = networkEvent as NetworkEventGetPlayerData;

        derivedNetworkEvent.userID = userID;
        derivedNetworkEvent.authenticationNumber = authenticationNumber;
    }

    void GetPlayerDataPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData derivedNetworkEvent = networkEvent as NetworkEventGetPlayerData;

        // playerCharacters must be filled here before SelectPlayerCharacterPreTransfer runs, since
        // that method indexes the array directly.
        player = derivedNetworkEvent.Player;
        playerCharacters = derivedNetworkEvent.PlayerCharacters;
    }

    void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter derivedNetworkEvent = networkEvent as NetworkEventSelectPlayerCharacter;

        derivedNetworkEvent.userID = userID;
        derivedNetworkEvent.authenticationNumber = authenticationNumber;

        // A null array, meaning player data has not been received yet, or a slot outside the
        // array's length throws here.
        PlayerCharacter playerCharacter = playerCharacters[selectedCharacterSlot];
        // An occupied slot sends its existing character's ID and class; an empty slot sends ID 0
        // and reuses the slot number as the class value, so an empty slot 2 sends class value 2.
        if (playerCharacter != null)
        {
            derivedNetworkEvent.selectCharacterID = playerCharacter.basicInfo.characterId;
            derivedNetworkEvent.selectCharacterClass = (eCharacterClass)playerCharacter.basicInfo.characterClass;
        }
        else
        {
            derivedNetworkEvent.selectCharacterID = 0;
            derivedNetworkEvent.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
        }
    }

    void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter derivedNetworkEvent = networkEvent as NetworkEventSelectPlayerCharacter;

        // Read back from the event after completion instead of from the chosen slot, so the stored
        // ID is whatever the event holds once its reply has been handled.
        characterID = derivedNetworkEvent.selectCharacterID;
        selectedCharacter = derivedNetworkEvent.SelectedCharacter;
    }
}
