/*
 * Drives a scripted client test that ends with buying skill enhancement points for a selected
 * character. It registers six network events with the base class: create account, log in, change
 * nickname, fetch player data, select a character and buy points. Each event gets a pre-transfer
 * callback that fills its request from fields and a post-complete callback that stores the reply.
 * Credentials from the account and login replies feed every later request. The player-data reply
 * supplies the character list that selection indexes, and the selection reply supplies the
 * characterID that the purchase sends.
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
using static PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

public class EodTestBuySkillEnhancePoint : EodTestBase
{
    NetworkEventCreateAccount netEventCreateAccountUser;

    public string account;

    NetworkEventLoginUserByInput netEventLoginByInput;

    /// <summary>
    /// Session credential sent by every request after the account step; the create-account and
    /// login replies both overwrite it, so the later of the two decides the value used.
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
    /// Index into playerCharacters; it must be within the array's bounds when the selection request
    /// is prepared.
    /// </summary>
    public int selectedCharacterSlot;

    /// <summary>
    /// Set by the selection reply and sent with the purchase; as a ulong it defaults to 0, so a
    /// purchase prepared before selection completes carries character ID 0.
    /// </summary>
    ulong characterID;
    PlayerCharacter selectedCharacter;

    NetworkEventBuySkillPoint netEventBuySkillEnhancePoint;
    /// <summary>
    /// Number of points requested in the single purchase; Start replaces zero or negative values.
    /// </summary>
    public int buySkillPoint;

    /// <summary>
    /// Applies defaults to unset inspector values: empty account and nickname get fixed test
    /// values, and buySkillPoint of 0 or -5 becomes 2 while 3 is kept.
    /// </summary>
    protected override void Start()
    {
        if (string.IsNullOrEmpty(account))
        {
            account = "testskillenhance";
        }

        if (string.IsNullOrEmpty(nickname))
        {
            nickname = "스킬테스터";
        }

        if(buySkillPoint <= 0)
        {
            buySkillPoint = 2;
        }
    }

    /// <summary>
    /// Callbacks are attached before each event is added, and the purchase is added last because it
    /// needs the credential and the characterID produced by the earlier steps.
    /// </summary>
    protected override void RegisterEventHandlers()
    {
        // CreateAccountUser
        netEventCreateAccountUser = new NetworkEventCreateAccount(this);
        netEventCreateAccountUser.preTransfer = CreateAccountUserPreTransfer;
        netEventCreateAccountUser.postComplete = CreateAccountUserPostComplete;
        networkEventHandlers.Add(netEventCreateAccountUser);

        // LoginUserByInput
        netEventLoginByInput = new NetworkEventLoginUserByInput(this);
        netEventLoginByInput.preTransfer = LoginUserByInputPreTransfer;
        netEventLoginByInput.postComplete = LoginUserByInputPostComplete;
        networkEventHandlers.Add(netEventLoginByInput);

        // ChangeNickname
        netEventChangeNickname = new NetworkEventChangeNickname(this);
        netEventChangeNickname.preTransfer = ChangeNicknamePreTransfer;
        netEventChangeNickname.postComplete = ChangeNicknamePostComplete;
        networkEventHandlers.Add(netEventChangeNickname);

        // GetPlayerData
        netEventGetPlayerData = new NetworkEventGetPlayerData(this);
        netEventGetPlayerData.preTransfer = GetPlayerDataPreTransfer;
        netEventGetPlayerData.postComplete = GetPlayerDataPostComplete;
        networkEventHandlers.Add(netEventGetPlayerData);

        // SelectPlayerCharacter
        netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter(this);
        netEventSelectPlayerCharacter.preTransfer = SelectPlayerCharacterPreTransfer;
        netEventSelectPlayerCharacter.postComplete = SelectPlayerCharacterPostComplete;
        networkEventHandlers.Add(netEventSelectPlayerCharacter);


        // BuySkillEnhancePoint
        netEventBuySkillEnhancePoint = new NetworkEventBuySkillPoint(this);
        netEventBuySkillEnhancePoint.preTransfer = BuySkillEnhancePointPreTransfer;
        netEventBuySkillEnhancePoint.postComplete = BuySkillEnhancePointPostComplete;
        networkEventHandlers.Add(netEventBuySkillEnhancePoint);
    }

    protected override void DoTest()
    {
        base.DoTest();
    }

    void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
    {
        // The as cast yields null for any other event type, which makes the assignment below throw
        // NullReferenceException.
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

        player = derivedNetworkEvent.Player;
        // SelectPlayerCharacterPreTransfer indexes this array directly, so it must be set here
        // first.
        playerCharacters = derivedNetworkEvent.PlayerCharacters;
    }

    void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter derivedNetworkEvent = networkEvent as NetworkEventSelectPlayerCharacter;

        derivedNetworkEvent.userID = userID;
        derivedNetworkEvent.authenticationNumber = authenticationNumber;

        // Throws if playerCharacters is still null or selectedCharacterSlot is negative or past
        // the array's end.
        PlayerCharacter playerCharacter = playerCharacters[selectedCharacterSlot];
        // An occupied slot sends that character's ID and class; an empty slot sends ID 0 with the
        // slot number cast to the class, so an empty slot 1 sends class value 1.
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

        // Taken from the event after completion rather than from the chosen slot, so the purchase
        // uses whatever ID the event holds once its reply is handled.
        characterID = derivedNetworkEvent.selectCharacterID;
        selectedCharacter = derivedNetworkEvent.SelectedCharacter;
    }

    /// <summary>
    /// Sends the session credential together with the selected character and the configured point
    /// count, so all three must already be set when this runs.
    /// </summary>
    void BuySkillEnhancePointPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventBuySkillPoint derivedNetworkEvent = networkEvent as NetworkEventBuySkillPoint;

        derivedNetworkEvent.userID = userID;
        derivedNetworkEvent.authenticationNumber = authenticationNumber;

        derivedNetworkEvent.characterID = characterID;
        derivedNetworkEvent.buySkillPoint = buySkillPoint;
    }

    void BuySkillEnhancePointPostComplete(INetworkEvent networkEvent)
    {
        // Casts the completed event but copies none of its values into this component's fields.
        NetworkEventBuySkillPoint derivedNetworkEvent = networkEvent as NetworkEventBuySkillPoint;
    }
}
