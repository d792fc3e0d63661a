/*
 * Drives a scripted client run against the game server that ends in a skill list request for one
 * character. RegisterEventHandlers builds one network event per protocol step and gives each a
 * preTransfer callback, which copies this object's stored state into the request, and a
 * postComplete callback, which copies reply values back into fields. It appends the events to
 * networkEventHandlers in this order: create account, log in, change nickname, get player data,
 * select character, get skills. Later requests read userID, authenticationNumber, playerCharacters
 * and characterID, and only earlier replies fill those in, so the order of the list carries the
 * dependencies.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client.Test;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData;
using static PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter;

using static PelveBex.EvilOfDarkness.Protocol.Game.GetSkills;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;

public class EodTestGetSkills : EodTestBase
{
    // CreateAccount
    NetworkEventCreateAccount netEventCreateAccountUser;
    /// <summary>
    /// Account name sent by both the create-account and the login requests; Start fills in a
    /// default only when it is null or empty.
    /// </summary>
    public string account;

    // LoginUser
    NetworkEventLoginUserByInput netEventLoginByInput;
    /// <summary>
    /// Written by both the create-account and the login replies, so whichever completes later
    /// decides the value; every later request sends it together with authenticationNumber.
    /// </summary>
    ulong userID;
    ulong authenticationNumber;

    // ChangeNickname
    NetworkEventChangeNickname netEventChangeNickname;
    /// <summary>
    /// Requested nickname; ChangeNicknamePostComplete overwrites it with the name the event holds
    /// after completion.
    /// </summary>
    public string nickname;

    // GetPlayerData
    NetworkEventGetPlayerData netEventGetPlayerData;
    Player player;
    /// <summary>
    /// Filled from the GetPlayerData reply and indexed by selectedCharacterSlot, where a null entry
    /// is treated as an empty slot.
    /// </summary>
    PlayerCharacter[] playerCharacters;

    // SelectCharacter
    NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter;
    /// <summary>
    /// Index into playerCharacters, so it must be below that array's length; for an empty slot the
    /// same number is also sent as the character class.
    /// </summary>
    public int selectedCharacterSlot = 0;
    /// <summary>
    /// Read back from the select event after completion, so it holds whatever selectCharacterID the
    /// event ends with; GetSkillsPreTransfer sends it as the character to query.
    /// </summary>
    ulong characterID;
    PlayerCharacter selectedCharacter;

    NetworkEventGetSkills netEventGetSkills;

    public EodTestGetSkills() { }

    /// <summary>
    /// Defaults are applied only to fields left null or empty, so values assigned before Start runs
    /// are kept.
    /// </summary>
    protected override void Start()
    {
        if (string.IsNullOrEmpty(account))
        {
            account = "testgetskills";
        }

        if (string.IsNullOrEmpty(nickname))
        {
            nickname = "넌이미죽어있다";
        }
    }

    /// <summary>
    /// Each callback casts the event back to its own type, and that cast matches because each pair
    /// is attached only to the event of that type.
    /// </summary>
    protected override void RegisterEventHandlers()
    {
        // CreateAccount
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

        netEventGetSkills = new NetworkEventGetSkills(this);
        netEventGetSkills.preTransfer = GetSkillsPreTransfer;
        netEventGetSkills.postComplete = GetSkillsPostComplete;
        networkEventHandlers.Add(netEventGetSkills);
    }

    /// <summary>
    /// Adds nothing to the base run.
    /// </summary>
    protected override void DoTest()
    {
        base.DoTest();
    }

    void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount eventHandler = networkEvent as NetworkEventCreateAccount;
        eventHandler.account = account;
    }

    void CreateAccountUserPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount eventHandler = networkEvent as NetworkEventCreateAccount;
        userID = eventHandler.userID;
        authenticationNumber = eventHandler.authenticationNumber;
    }

    void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput eventHandler = networkEvent as NetworkEventLoginUserByInput;
        eventHandler.account = account;
    }

    void LoginUserByInputPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput eventHandler = networkEvent as NetworkEventLoginUserByInput;
        userID = eventHandler.userID;
        authenticationNumber = eventHandler.authenticationNumber;
    }

    /// <summary>
    /// Needs userID and authenticationNumber from an earlier create or login reply; until one
    /// arrives both fields are still 0.
    /// </summary>
    void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname eventHandler = networkEvent as NetworkEventChangeNickname;
        eventHandler.userID = userID;
        eventHandler.authenticationNumber = authenticationNumber;
        eventHandler.nickname = nickname;
    }

    void ChangeNicknamePostComplete(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname eventHandler = networkEvent as NetworkEventChangeNickname;
        nickname = eventHandler.nickname;
    }

    void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData eventHandler = networkEvent as NetworkEventGetPlayerData;
        eventHandler.userID = userID;
        eventHandler.authenticationNumber = authenticationNumber;
    }

    void GetPlayerDataPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData eventHandler = networkEvent as NetworkEventGetPlayerData;
        player = eventHandler.Player;
        playerCharacters = eventHandler.PlayerCharacters;
    }

    void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter eventHandler = networkEvent as NetworkEventSelectPlayerCharacter;

        eventHandler.userID = userID;
        eventHandler.authenticationNumber = authenticationNumber;

        // Requires GetPlayerData to have completed, since playerCharacters stays null until then,
        // and selectedCharacterSlot must lie inside the array.
        PlayerCharacter character = playerCharacters[selectedCharacterSlot];
        if (character != null)
        {
            eventHandler.selectCharacterID = character.basicInfo.characterId;
            eventHandler.selectCharacterClass = (eCharacterClass)character.basicInfo.characterClass;
        }
        else
        {
            // 캐릭터 생성 요청
            eventHandler.selectCharacterID = 0;
            // The slot number doubles as the class, so for example an empty slot 2 asks for
            // eCharacterClass value 2.
            eventHandler.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
        }
    }

    void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter eventHandler = networkEvent as NetworkEventSelectPlayerCharacter;
        characterID = eventHandler.selectCharacterID;
        selectedCharacter = eventHandler.SelectedCharacter;
    }

    void GetSkillsPreTransfer(INetworkEvent networkEvent)
    {
        // characterID comes from SelectPlayerCharacterPostComplete, so the select step must finish
        // first or 0 is sent.
        NetworkEventGetSkills eventHandler = networkEvent as NetworkEventGetSkills;
        eventHandler.userID = userID;
        eventHandler.authenticationNumber = authenticationNumber;
        eventHandler.characterID = characterID;
    }

    void GetSkillsPostComplete(INetworkEvent networkEvent)
    {
        // Keeps nothing from the reply in this class.
        NetworkEventGetSkills eventHandler = networkEvent as NetworkEventGetSkills;
    }
}
