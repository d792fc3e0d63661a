/*
 * Runs a login test against the game server: it creates an account, logs in by account name,
 * changes the nickname, fetches player data and logs in again with the stored credentials. Each
 * step is a network event object whose preTransfer delegate fills the request from this object's
 * fields and whose postComplete delegate copies the reply back. userID and authenticationNumber
 * are the shared state: only the create-account and login-by-input completions write them. The
 * nickname, player-data and automatic-login requests read them, so those requests carry 0 for both
 * until one of the first two has completed.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Client.Test;

public class EodTestLoginUser : EodTestBase
{
    NetworkEventCreateAccount netEventCreateAccountUser;
    public string account;

    NetworkEventLoginUserByInput netEventLoginByInput;

    /// <summary>
    /// Whichever of the two account completions ran last sets these, so a later login by input
    /// replaces the values from account creation.
    /// </summary>
    ulong userID;
    ulong authenticationNumber;

    NetworkEventChangeNickname netEventChangeNickname;
    public string nickname;

    NetworkEventGetPlayerData netEventGetPlayerData;
    Player player;
    PlayerCharacter[] playerCharacters;

    NetworkEventLoginUserByAuto netEventLoginByAuto;

    /// <summary>
    /// Default test values are set only when the public fields are null or empty, so values
    /// assigned beforehand are kept.
    /// </summary>
    protected override void Start()
    {
        if (string.IsNullOrEmpty(account))
        {
            account = "testlogin";
        }

        if (string.IsNullOrEmpty(nickname))
        {
            nickname = "폭행몬스터";
        }
    }

    /// <summary>
    /// Builds one event object per request, wires its two delegates and appends it to
    /// networkEventHandlers in this order: create account, login by input, change nickname, get
    /// player data, automatic login.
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

        // ConditionChangeNickname reads the nickname field at the moment it is invoked, not a
        // value captured at registration.
        netEventChangeNickname = new NetworkEventChangeNickname(this, ConditionChangeNickname);
        netEventChangeNickname.preTransfer = ChangeNicknamePreTransfer;
        netEventChangeNickname.postComplete = ChangeNicknamePostComplete;
        networkEventHandlers.Add(netEventChangeNickname);

        netEventGetPlayerData = new NetworkEventGetPlayerData(this);
        netEventGetPlayerData.preTransfer = GetPlayerDataPreTransfer;
        netEventGetPlayerData.postComplete = GetPlayerDataPostComplete;
        networkEventHandlers.Add(netEventGetPlayerData);

        netEventLoginByAuto = new NetworkEventLoginUserByAuto(this);
        netEventLoginByAuto.preTransfer = LoginUserByAuthPreTransfer;
        netEventLoginByAuto.postComplete = LoginUserByAuthPostComplete;
        networkEventHandlers.Add(netEventLoginByAuto);

        networkEventHandlers.Add(netEventChangeNickname);
        networkEventHandlers.Add(netEventGetPlayerData);
    }

    protected override void DoTest()
    {
        base.DoTest();
    }

    void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventCreateAccount;
        // The account name is the only input; the server's identifiers come back in the
        // post-complete step.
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

        // This overwrites any credentials from account creation, so the later requests use the
        // ones from this login.
        userID = thisEvent.userID;
        authenticationNumber = thisEvent.authenticationNumber;
    }

    void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventChangeNickname;

        // The stored credentials go with the requested nickname; if no login has completed, both
        // identifiers are 0.
        thisEvent.userID = userID;
        thisEvent.authenticationNumber = authenticationNumber;
        thisEvent.nickname = nickname;
    }

    void ChangeNicknamePostComplete(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventChangeNickname;
        // The field takes the nickname back from the event, so after completion it holds the value
        // the event reports, not just the one requested.
        nickname = thisEvent.nickname;
    }

    /// <summary>
    /// Returns true whenever a nickname is set, and false only for a null or empty nickname.
    /// </summary>
    bool ConditionChangeNickname(INetworkEvent eventHandler)
    {
        if (string.IsNullOrEmpty(nickname))
        {
            return false;
        }

        return true;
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
    
    void LoginUserByAuthPreTransfer(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventLoginUserByAuto;

        // Unlike the input login, this request sends no account name, only the stored userID and
        // authenticationNumber.
        thisEvent.userID = userID;
        thisEvent.authenticationNumber = authenticationNumber;
    }

    void LoginUserByAuthPostComplete(INetworkEvent networkEvent)
    {
        var thisEvent = networkEvent as NetworkEventLoginUserByAuto;
    }
}
