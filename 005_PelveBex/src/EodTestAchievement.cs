/*
 * Drives an achievement test against the game server: each protocol step is a network event object
 * whose preTransfer callback copies this component's state into the request and whose postComplete
 * callback copies the response back. The create-account and login steps store the user ID and
 * authentication number that every later request carries. Player data supplies the character array
 * from which a slot is chosen, and selection stores the chosen character. The cheat setup stores
 * an achievement that the complete step then names. Steps that read selectedCharacter or
 * targetAchievement need the earlier steps to have completed first, or they dereference null.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Client.Test;

using eProtocolCode = PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode;


using Achievement = PelveBex.EvilOfDarkness.Protocol.Common.Data.Achievement;

using Player = PelveBex.EvilOfDarkness.Protocol.Common.Data.Player;
using PlayerCharacter = PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter;

/// <summary>
/// Public fields are the test's inputs; the private fields hold what the server responses return
/// and are shared between the callbacks.
/// </summary>
public class EodTestAchievement : EodTestBase
{
    NetworkEventCreateAccount netEventCreateAccountUser = null;
    public string account = null;

    NetworkEventLoginUserByInput netEventLoginByInput = null;

    /// <summary>
    /// Written by both the create-account and login completions, so whichever finishes last wins;
    /// read by every later request.
    /// </summary>
    ulong userID = 0UL;
    ulong authenticationNumber = 0UL;

    NetworkEventChangeNickname netEventChangeNickname = null;
    public string nickname = null;

    NetworkEventGetPlayerData netEventGetPlayerData = null;
    Player player = null;
    PlayerCharacter[] playerCharacters = null;

    NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter = null;
    /// <summary>
    /// Index into playerCharacters; it must be within the array's length or the select step throws
    /// IndexOutOfRangeException. When that slot is empty, the same number is also sent as the
    /// character class.
    /// </summary>
    public int selectedCharacterSlot = 0;

    ulong characterID = 0UL;
    PlayerCharacter selectedCharacter = null;

    NetworkEventCheatSetupAchievement netEventSetupAchievement;

    /// <summary>
    /// These six values are copied verbatim into the cheat setup request for the selected
    /// character.
    /// </summary>
    public eAchievementGroupHigh groupHigh;
    public eAchievementGroupMid groupMid;
    public int groupLow;
    public int grade;
    public eAchievementState state;
    public long record;

    Achievement targetAchievement = null;

    NetworkEventGetEnabledAchievements netEventGetAchievements = null;
    Achievement[] currentAchievements = null;

    NetworkEventCompleteAchievement netEventCompleteAchievement = null;

    protected override void Start()
    {
        // Defaults replace only null or empty values, so a value assigned beforehand is kept.
        if (string.IsNullOrEmpty(account))
        {
            account = "testachieve";
        }
        if (string.IsNullOrEmpty(nickname))
        {
            nickname = "석양이진다";
        }

    }

    /// <summary>
    /// Each event is built with this component as its owner and given its two callbacks. They are
    /// added to networkEventHandlers in the same order as their data dependencies: credentials,
    /// nickname, player data, selection, then the three achievement steps.
    /// </summary>
    protected override void RegisterEventHandlers()
    {
        netEventCreateAccountUser = new NetworkEventCreateAccount(this);
        netEventCreateAccountUser.preTransfer = CreateAccountUserPreTransfer;
        netEventCreateAccountUser.postComplete = CreateAccountUserPostComplete;
        networkEventHandlers.Add(netEventCreateAccountUser);

        netEventLoginByInput = new NetworkEventLoginUserByInput(this);
        netEventLoginByInput.preTransfer = LoginUserByInputPreTransfer;
        netEventLoginByInput.postComplete = LoginUserByInputPostComplete;
        networkEventHandlers.Add(netEventLoginByInput);

        netEventChangeNickname = new NetworkEventChangeNickname(this);
        netEventChangeNickname.preTransfer = ChangeNicknamePreTransfer;
        netEventChangeNickname.postComplete = ChangeNicknamePostComplete;
        networkEventHandlers.Add(netEventChangeNickname);

        netEventGetPlayerData = new NetworkEventGetPlayerData(this);
        netEventGetPlayerData.preTransfer = GetPlayerDataPreTransfer;
        netEventGetPlayerData.postComplete = GetPlayerDataPostComplete;
        networkEventHandlers.Add(netEventGetPlayerData);

        netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter(this);
        netEventSelectPlayerCharacter.preTransfer = SelectPlayerCharacterPreTransfer;
        netEventSelectPlayerCharacter.postComplete = SelectPlayerCharacterPostComplete;
        networkEventHandlers.Add(netEventSelectPlayerCharacter);

        netEventSetupAchievement = new NetworkEventCheatSetupAchievement(this);
        netEventSetupAchievement.preTransfer = SetupAchievementPreTransfer;
        netEventSetupAchievement.postComplete = SetupAchievementPostComplete;
        networkEventHandlers.Add(netEventSetupAchievement);

        netEventGetAchievements = new NetworkEventGetEnabledAchievements(this);
        netEventGetAchievements.preTransfer = GetEnabledAchievementsPreTransfer;
        netEventGetAchievements.postComplete = GetEnabledAchievementsPostComplete;
        networkEventHandlers.Add(netEventGetAchievements);

        netEventCompleteAchievement = new NetworkEventCompleteAchievement(this);
        netEventCompleteAchievement.preTransfer = GetCompleteAchievementPreTransfer;
        netEventCompleteAchievement.postComplete = GetCompleteAchievementPostComplete;
        networkEventHandlers.Add(netEventCompleteAchievement);
    }

    protected override void DoTest()
    {
        base.DoTest();
    }

    void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount networkEventProcess = networkEvent as NetworkEventCreateAccount;
        networkEventProcess.account = account;
    }

    /// <summary>
    /// Creating an account already yields credentials, so either this step or login is enough to
    /// fill userID and authenticationNumber.
    /// </summary>
    void CreateAccountUserPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount networkEventProcess = networkEvent as NetworkEventCreateAccount;
        userID = networkEventProcess.userID;
        authenticationNumber = networkEventProcess.authenticationNumber;
    }

    void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput networkEventProcess = networkEvent as NetworkEventLoginUserByInput;
        networkEventProcess.account = account;
    }

    void LoginUserByInputPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput networkEventProcess = networkEvent as NetworkEventLoginUserByInput;
        userID = networkEventProcess.userID;
        authenticationNumber = networkEventProcess.authenticationNumber;
    }

    void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname networkEventProcess = networkEvent as NetworkEventChangeNickname;
        networkEventProcess.userID = userID;
        networkEventProcess.authenticationNumber = authenticationNumber;
        networkEventProcess.nickname = nickname;
    }

    void ChangeNicknamePostComplete(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname networkEventProcess = networkEvent as NetworkEventChangeNickname;
        // Reads the nickname back from the event after the response, so the field holds whatever
        // the event reports rather than only the value that was requested.
        nickname = networkEventProcess.nickname;
    }

    void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData networkEventProcess = networkEvent as NetworkEventGetPlayerData;
        networkEventProcess.userID = userID;
        networkEventProcess.authenticationNumber = authenticationNumber;
    }

    void GetPlayerDataPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData networkEventProcess = networkEvent as NetworkEventGetPlayerData;
        player = networkEventProcess.Player;
        // Entries may be null for empty slots; the select step checks for that.
        playerCharacters = networkEventProcess.PlayerCharacters;
    }

    void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter networkEventProcess = networkEvent as NetworkEventSelectPlayerCharacter;
        networkEventProcess.userID = userID;
        networkEventProcess.authenticationNumber = authenticationNumber;
        // This local shadows the selectedCharacter field, which is set only from the response.
        // Indexing throws if player data has not arrived yet or if the slot index is out of range.
        PlayerCharacter selectedCharacter = playerCharacters[selectedCharacterSlot];
        if (null != selectedCharacter)
        {
            networkEventProcess.selectCharacterID = selectedCharacter.basicInfo.characterId;
            networkEventProcess.selectCharacterClass = (eCharacterClass)selectedCharacter.basicInfo.characterClass;
        }
        else
        {
            // An empty slot sends character ID 0 and reuses the slot number as the class; for
            // example, slot 2 sends (eCharacterClass)2.
            networkEventProcess.selectCharacterID = 0UL;
            networkEventProcess.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
        }
    }

    void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter networkEventProcess = networkEvent as NetworkEventSelectPlayerCharacter;
        characterID = networkEventProcess.selectCharacterID;
        // Stores the character returned by the server, which the setup, list and complete steps
        // all read.
        selectedCharacter = networkEventProcess.SelectedCharacter;
    }

    void SetupAchievementPreTransfer(INetworkEvent networkEvent)
    {
        var networkEventProcess = networkEvent as NetworkEventCheatSetupAchievement;

        networkEventProcess.userID = userID;
        networkEventProcess.authenticationNumber = authenticationNumber;

        // Reads the character stored on selection; without a completed select step this throws
        // NullReferenceException.
        networkEventProcess.characterID = selectedCharacter.basicInfo.characterId;
        networkEventProcess.groupHigh = groupHigh;
        networkEventProcess.groupMid = groupMid;
        networkEventProcess.groupLow = groupLow;
        networkEventProcess.grade = grade;
        networkEventProcess.state = state;
        networkEventProcess.record = record;

    }

    void SetupAchievementPostComplete(INetworkEvent networkEvent)
    {
        var networkEventProcess = networkEvent as NetworkEventCheatSetupAchievement;

        // Kept so that the complete step can send this achievement's typeCode.
        targetAchievement = networkEventProcess.RecievedAchievement;
    }

    void GetEnabledAchievementsPreTransfer(INetworkEvent networkEvent)
    {
        var networkEventProcess = networkEvent as NetworkEventGetEnabledAchievements;
        networkEventProcess.userID = userID;
        networkEventProcess.authenticationNumber = authenticationNumber;

        networkEventProcess.characterID = selectedCharacter.basicInfo.characterId;
    }

    void GetEnabledAchievementsPostComplete(INetworkEvent networkEvent)
    {
        var networkEventProcess = networkEvent as NetworkEventGetEnabledAchievements;
        // Replaced as a whole on each completion, not merged with the earlier list.
        currentAchievements = networkEventProcess.RecievedAchievements;
    }

    void GetCompleteAchievementPreTransfer(INetworkEvent networkEvent)
    {
        var networkEventProcess = networkEvent as NetworkEventCompleteAchievement;

        networkEventProcess.userID = userID;
        networkEventProcess.authenticationNumber = authenticationNumber;

        networkEventProcess.characterID = selectedCharacter.basicInfo.characterId;

        // Requires a completed setup step; otherwise targetAchievement is still null.
        networkEventProcess.achievementCode = targetAchievement.typeCode;
    }

    void GetCompleteAchievementPostComplete(INetworkEvent networkEvent)
    {
        var networkEventProcess = networkEvent as NetworkEventCompleteAchievement;
    }

}
