/*
 * Drives a scripted client run that logs in and selects a character. It then sends a cheat request
 * carrying a guardian level and experience amount, enhances one guardian skill, and reads player
 * data and skills back. RegisterEventHandlers builds one network event per step, attaches
 * preTransfer callbacks that copy stored state into each request and postComplete callbacks that
 * store reply values, and appends the events to networkEventHandlers. Early replies write the
 * shared fields userID, authenticationNumber, playerCharacters, characterID and selectedCharacter,
 * and later requests read them, so the list order carries the dependencies. The same GetPlayerData
 * event sits in the list twice: once before character selection and once after the skill
 * enhancement.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Client.Test;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData;
using static PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnhanceSkill;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetSkills;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;

using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupGuardianLevel;

public class EodTestGuardianSkillLevelup : EodTestBase
{
    // CreateAccount
    NetworkEventCreateAccount netEventCreateAccountUser;
    public string account;
    /// <summary>
    /// Sent only with the login request; the create-account request here carries the account name
    /// alone.
    /// </summary>
    public string password;
    public string email;

    // LoginUser
    NetworkEventLoginUserByInput netEventLoginByInput;
    /// <summary>
    /// Written by both the create-account and the login replies, so whichever completes later
    /// decides the value used by every later request.
    /// </summary>
    ulong userID;
    ulong authenticationNumber;

    // ChangeNickname
    NetworkEventChangeNickname netEventChangeNickname;
    public string nickname;

    // GetPlayerData
    NetworkEventGetPlayerData netEventGetPlayerData;
    /// <summary>
    /// Written by GetPlayerDataPostComplete each time that event completes, so its second place in
    /// the list overwrites this field and playerCharacters.
    /// </summary>
    PelveBex.EvilOfDarkness.Protocol.Common.Data.Player player;
    PlayerCharacter[] playerCharacters;

    // SelectCharacter
    NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter;
    /// <summary>
    /// Index into playerCharacters, so it must be below that array's length; for an empty slot the
    /// same number is also sent as the character class.
    /// </summary>
    public int selectedCharacterSlot = 0;
    ulong characterID;
    /// <summary>
    /// Set by SelectPlayerCharacterPostComplete; GuardianSkillLevelupPreTransfer reads its class,
    /// so it must be non-null by then.
    /// </summary>
    PlayerCharacter selectedCharacter;

    NetworkEventCheatSetupGuardianLevel netEventGuardianLevelup;
    /// <summary>
    /// Sent unchanged as the forced guardian level; Start applies no default, so an unset value
    /// goes out as 0.
    /// </summary>
    public int forceSetupGuardianLevel;
    /// <summary>
    /// Sent as the cheat request's forceAddGuardianExperience.
    /// </summary>
    public int forceAddCharacterExperience;

    NetworkEventEnhanceSkill netEventGuardianSkillLevelup;

    NetworkEventGetSkills netEventGetSkills;

    public EodTestGuardianSkillLevelup() { }

    protected override void Start()
    {
        if (string.IsNullOrEmpty(account))
        {
            account = "testgskill";
        }

        if (string.IsNullOrEmpty(nickname))
        {
            nickname = "가디언꽃게랑";
        }

        // Values of 0 or below are replaced by a random amount; Unity's integer Random.Range
        // excludes its upper bound, so the result lies between 100000 and 99999999.
        if (forceAddCharacterExperience <= 0)
        {
            forceAddCharacterExperience = Random.Range(100000, 100000000);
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

        // CheatSetupGuardianLevel
        netEventGuardianLevelup = new NetworkEventCheatSetupGuardianLevel(this);
        netEventGuardianLevelup.preTransfer = CheatSetupGuardianLevelPreTransfer;
        netEventGuardianLevelup.postComplete = CheatSetupGuardianLevelPostComplete;
        networkEventHandlers.Add(netEventGuardianLevelup);

        netEventGuardianSkillLevelup = new NetworkEventEnhanceSkill(this);
        netEventGuardianSkillLevelup.preTransfer = GuardianSkillLevelupPreTransfer;
        netEventGuardianSkillLevelup.postComplete = GuardianSkillLevelupPostComplete;
        networkEventHandlers.Add(netEventGuardianSkillLevelup);

        // Adds the existing GetPlayerData instance, with the same callbacks, a second time,
        // placing a fresh read of player data after the cheat and skill steps.
        networkEventHandlers.Add(netEventGetPlayerData);

        netEventGetSkills = new NetworkEventGetSkills(this);
        netEventGetSkills.preTransfer = GetSkillsPreTransfer;
        netEventGetSkills.postComplete = GetSkillsPostComplete;
        networkEventHandlers.Add(netEventGetSkills);
    }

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
        eventHandler.password = password;
    }

    void LoginUserByInputPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput eventHandler = networkEvent as NetworkEventLoginUserByInput;
        userID = eventHandler.userID;
        authenticationNumber = eventHandler.authenticationNumber;
    }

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

    void CheatSetupGuardianLevelPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCheatSetupGuardianLevel eventHandler = networkEvent as NetworkEventCheatSetupGuardianLevel;
        eventHandler.userID = userID;
        eventHandler.authenticationNumber = authenticationNumber;
        // Targets the character chosen in the select step; if that step has not completed,
        // characterID is still 0.
        eventHandler.characterID = characterID;
        eventHandler.forceSetupGuardianLevel = forceSetupGuardianLevel;
        eventHandler.forceAddGuardianExperience = forceAddCharacterExperience;
    }

    void CheatSetupGuardianLevelPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCheatSetupGuardianLevel eventHandler = networkEvent as NetworkEventCheatSetupGuardianLevel;
    }

    void GuardianSkillLevelupPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventEnhanceSkill eventHandler = networkEvent as NetworkEventEnhanceSkill;
        eventHandler.userID = userID;
        eventHandler.authenticationNumber = authenticationNumber;
        eventHandler.characterID = characterID;

        // Converts the stored integer class to Define.Character.eClass so it can key the table
        // lookup; for example, a characterClass of 1 becomes eClass value 1.
        PelveBex.EvilOfDarkness.Define.Character.eClass myClass = (PelveBex.EvilOfDarkness.Define.Character.eClass)selectedCharacter.basicInfo.characterClass;

        // The candidate skills come from the locally loaded game data table for this class and the
        // Guardian group, not from a server reply.
        List<SkillType> skillTypes = EodGameDatascriptManager.Get.SkillTypeTable.GetCharacterClassSkillsInGroup(myClass, PelveBex.EvilOfDarkness.TableEnum.eSkillType.Guardian);

        // idx is a new local set to 0 on every call, so the request always carries the first skill
        // in the list, and that list needs at least one entry.
        int idx = 0;
        if (idx >= skillTypes.Count)
        {
            idx = 0;
        }
        eventHandler.skillCode = skillTypes[idx++].skillCode;
    }

    /// <summary>
    /// Keeps nothing from the reply in this class.
    /// </summary>
    void GuardianSkillLevelupPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventEnhanceSkill eventHandler = networkEvent as NetworkEventEnhanceSkill;
    }

    /// <summary>
    /// Sends the same session and character as the enhance request, and it follows that request in
    /// the list.
    /// </summary>
    void GetSkillsPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventGetSkills eventHandler = networkEvent as NetworkEventGetSkills;
        eventHandler.userID = userID;
        eventHandler.authenticationNumber = authenticationNumber;
        eventHandler.characterID = characterID;
    }

    void GetSkillsPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventGetSkills eventHandler = networkEvent as NetworkEventGetSkills;
    }
}
