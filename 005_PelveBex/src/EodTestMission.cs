/*
 * Runs a mission test against the game server. After account creation, login, nickname change and
 * player-data fetch, it selects a character, forces a mission into a given state through a cheat
 * request, fetches the enabled missions and completes the mission. Each step is a network event
 * whose preTransfer delegate copies fields into the request and whose postComplete delegate stores
 * the reply. Credentials come from account creation or login, the character list from player data,
 * and the selected character from the selection reply. The three mission requests dereference
 * selectedCharacter, so the selection must complete before any of them runs.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Client.Test;

public class EodTestMission : EodTestBase
{
    NetworkEventCreateAccount netEventCreateAccountUser;
    public string account;

    NetworkEventLoginUserByInput netEventLoginByInput;

    ulong userID;
    ulong authenticationNumber;

    NetworkEventChangeNickname netEventChangeNickname;
    public string nickname;

    NetworkEventGetPlayerData netEventGetPlayerData;
    Player player;
    PlayerCharacter[] playerCharacters;

    NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter;
    /// <summary>
    /// Index into playerCharacters; for an empty slot, the same number is also sent as the
    /// character class.
    /// </summary>
    public int selectedCharacterSlot;

    ulong characterID;
    PlayerCharacter selectedCharacter;

    NetworkEventCheatSetupMission netEventSetupMission;
    /// <summary>
    /// The cheat setup and the completion request both send this value, so completion targets the
    /// mission that was set up.
    /// </summary>
    public int missionCode;
    /// <summary>
    /// state and record are sent only by the cheat setup request.
    /// </summary>
    public eMissionState state;
    public long record;

    Mission targetMission;

    NetworkEventGetEnabledMissions netEventGetMissions;
    Mission[] currentMissions;

    NetworkEventCompleteMission netEventCompleteMission;

    /// <summary>
    /// Default test values are set only when the public fields are null or empty, so values
    /// assigned beforehand are kept.
    /// </summary>
    protected override void Start()
    {
        if (string.IsNullOrEmpty(account))
        {
            account = "testmission";
        }

        if (string.IsNullOrEmpty(nickname))
        {
            nickname = "류승룡기모찌";
        }
    }

    /// <summary>
    /// Registers eight events in the order their data depends on one another, from account creation
    /// to mission completion.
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

        // Unlike the login test, this nickname event gets no condition delegate.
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

        netEventSetupMission = new NetworkEventCheatSetupMission(this);
        netEventSetupMission.preTransfer = SetupMissionPreTransfer;
        netEventSetupMission.postComplete = SetupMissionPostComplete;
        networkEventHandlers.Add(netEventSetupMission);

        netEventGetMissions = new NetworkEventGetEnabledMissions(this);
        netEventGetMissions.preTransfer = GetEnabledMissionPreTransfer;
        netEventGetMissions.postComplete = GetEnabledMissionPostComplete;
        networkEventHandlers.Add(netEventGetMissions);

        netEventCompleteMission = new NetworkEventCompleteMission(this);
        netEventCompleteMission.preTransfer = CompleteMissionPreTransfer;
        netEventCompleteMission.postComplete = CompleteMissionPostComplete;
        networkEventHandlers.Add(netEventCompleteMission);
    }

    protected override void DoTest()
    {
        base.DoTest();
    }
    
    void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventCreateAccount;
        thisEvent.account = account;
    }

    void CreateAccountUserPostComplete(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventCreateAccount;
        userID = thisEvent.userID;
        authenticationNumber = thisEvent.authenticationNumber;
    }

    void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventLoginUserByInput;
        thisEvent.account = account;
    }

    void LoginUserByInputPostComplete(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventLoginUserByInput;

        userID = thisEvent.userID;
        authenticationNumber = thisEvent.authenticationNumber;
    }

    void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventChangeNickname;

        thisEvent.userID = userID;
        thisEvent.authenticationNumber = authenticationNumber;
        thisEvent.nickname = nickname;
    }

    void ChangeNicknamePostComplete(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventChangeNickname;
        nickname = thisEvent.nickname;
    }

    void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventGetPlayerData;

        thisEvent.userID = userID;
        thisEvent.authenticationNumber = authenticationNumber;
    }

    void GetPlayerDataPostComplete(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventGetPlayerData;

        player = thisEvent.Player;
        playerCharacters = thisEvent.PlayerCharacters;
    }

    /// <summary>
    /// Needs playerCharacters from the player-data reply and a selectedCharacterSlot within its
    /// bounds; otherwise the indexing throws. A filled slot sends that character's id and class. An
    /// empty (null) slot sends id 0 and casts the slot number to the class: for example, an empty
    /// slot 2 sends id 0 with (eCharacterClass)2.
    /// </summary>
    void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventSelectPlayerCharacter;

        thisEvent.userID = userID;
        thisEvent.authenticationNumber = authenticationNumber;

        PlayerCharacter pc = playerCharacters[selectedCharacterSlot];
        if (pc != null)
        {
            thisEvent.selectCharacterID = pc.basicInfo.characterId;
            thisEvent.selectCharacterClass = (eCharacterClass)pc.basicInfo.characterClass;
        }
        else
        {
            thisEvent.selectCharacterID = 0;
            thisEvent.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
        }
    }

    void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventSelectPlayerCharacter;

        // characterID is read from the request field as it stands after completion.
        // selectedCharacter is the reply's character object, which the three mission requests
        // read.
        characterID = thisEvent.selectCharacterID;
        selectedCharacter = thisEvent.SelectedCharacter;
    }

    /// <summary>
    /// Sends the public missionCode, state and record together with the credentials and the
    /// selected character's id.
    /// </summary>
    void SetupMissionPreTransfer(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventCheatSetupMission;
        thisEvent.userID = userID;
        thisEvent.authenticationNumber = authenticationNumber;
        // The id comes from the selected character object, not from characterID, though both are
        // set by the same selection completion.
        thisEvent.characterID = selectedCharacter.basicInfo.characterId;

        thisEvent.missionCode = missionCode;
        thisEvent.state = state;
        thisEvent.record = record;
    }

    void SetupMissionPostComplete(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventCheatSetupMission;

        targetMission = thisEvent.ReceivedMission;
    }

    void GetEnabledMissionPreTransfer(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventGetEnabledMissions;
        thisEvent.userID = userID;
        thisEvent.authenticationNumber = authenticationNumber;
        thisEvent.characterID = selectedCharacter.basicInfo.characterId;
    }

    void GetEnabledMissionPostComplete(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventGetEnabledMissions;

        // Each reply replaces the whole array, so it holds only the most recent fetch.
        currentMissions = thisEvent.ReceivedMissions;
    }

    /// <summary>
    /// Reuses missionCode from the setup step, so changing it between the two requests completes a
    /// different mission from the one set up.
    /// </summary>
    void CompleteMissionPreTransfer(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventCompleteMission;
        thisEvent.userID = userID;
        thisEvent.authenticationNumber = authenticationNumber;
        thisEvent.characterID = selectedCharacter.basicInfo.characterId;
        thisEvent.missionCode = missionCode;
    }

    void CompleteMissionPostComplete(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventCompleteMission;
    }
}
