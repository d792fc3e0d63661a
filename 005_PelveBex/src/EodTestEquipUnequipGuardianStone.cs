/*
 * Runs a scripted client test against the game server in a fixed chain of requests. The chain
 * creates an account, logs in, sets a nickname, loads player data and selects a character, then
 * has a cheat request create guardian stones and equips and unequips the first of them. Each step
 * is a network event object. Its preTransfer handler copies fields of this component into the
 * request, and its postComplete handler copies results back into fields. Later steps read values
 * that earlier postComplete handlers wrote, so the order in which events are added to
 * networkEventHandlers matters.
 */
using UnityEngine;
using PelveBex;
using PelveBex.EvilOfDarkness.Client.Test;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using PelveBex.EvilOfDarkness.Protocol.Cheat;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

/// <summary>
/// The public fields are test inputs. Start fills in defaults for account, nickname and the stone
/// code list when they are left empty.
/// </summary>
public class EodTestEquipUnequipGuardianStone : EodTestBase
{
    // Event Handlers

    private NetworkEventCreateAccount netEventCreateAccountUser;
    public string account;

    private NetworkEventLoginUserByInput netEventLoginByInput;
    /// <summary>
    /// These start as the values returned by account creation, and login then overwrites them.
    /// Every later request sends them as its credentials.
    /// </summary>
    private ulong userID;
    private ulong authenticationNumber;

    private NetworkEventChangeNickname netEventChangeNickname;
    public string nickname;

    private NetworkEventGetPlayerData netEventGetPlayerData;
    private Player player;
    /// <summary>
    /// This is indexed directly by selectedCharacterSlot, so a null array or a slot outside its
    /// bounds fails in SelectPlayerCharacterPreTransfer.
    /// </summary>
    private PlayerCharacter[] playerCharacters;

    private NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter;
    /// <summary>
    /// This value picks an entry of playerCharacters. When that entry is null, the same number is
    /// also cast to eCharacterClass and sent as the class of a new character.
    /// </summary>
    public int selectedCharacterSlot;
    private ulong characterID;
    private PlayerCharacter selectedCharacter;

    private NetworkEventCheatGenerateGuardianStone netEventGenerateGuardianStone;
    public int[] generateGuardianStoneCodes;
    /// <summary>
    /// Only element 0 is used, by both the equip and the unequip request.
    /// </summary>
    private GuardianStone[] generatedGuardianStones;
    /// <summary>
    /// This is passed unchanged to the generate request. An int field left unset holds 0.
    /// </summary>
    public int enhanceLevel;

    private NetworkEventGetGuardianStones netEventGetGuardianStones;

    private NetworkEventToggleGuardianStone netEventEquipGuardianStone;

    private NetworkEventToggleGuardianStone netEventUnequipGuardianStone;

    protected override void Start()
    {
        // An account name that is null or empty gets a fixed default, so repeated runs reuse the
        // same account.
        if (string.IsNullOrEmpty(account))
            account = "testguardstone";

        if (string.IsNullOrEmpty(nickname))
            nickname = "믿으니까";

        // The default code list applies when the field is null or empty.
        if (generateGuardianStoneCodes == null || generateGuardianStoneCodes.Length == 0)
			generateGuardianStoneCodes = new int[]
			{
				150001401, 150001402, 150001403,
				150001404, 150001405, 150001406,
				150001407, 150001408, 150001409,
				150001410, 150001411, 150001412,
				150001413, 150001414, 150001415
			};
    }

    /// <summary>
    /// Every event except the get-stones one is added right after its handlers are hooked up, which
    /// makes the list order the order the steps are written in.
    /// </summary>
    protected override void RegisterEventHandlers()
    {
        netEventCreateAccountUser = new NetworkEventCreateAccount(this);
        netEventCreateAccountUser.preTransfer += CreateAccountUserPreTransfer;
        netEventCreateAccountUser.postComplete += CreateAccountUserPostComplete;
        networkEventHandlers.Add(netEventCreateAccountUser);

        netEventLoginByInput = new NetworkEventLoginUserByInput(this);
        netEventLoginByInput.preTransfer += LoginUserByInputPreTransfer;
        netEventLoginByInput.postComplete += LoginUserByInputPostComplete;
        networkEventHandlers.Add(netEventLoginByInput);

        netEventChangeNickname = new NetworkEventChangeNickname(this);
        netEventChangeNickname.preTransfer += ChangeNicknamePreTransfer;
        netEventChangeNickname.postComplete += ChangeNicknamePostComplete;
        networkEventHandlers.Add(netEventChangeNickname);

        netEventGetPlayerData = new NetworkEventGetPlayerData(this);
        netEventGetPlayerData.preTransfer += GetPlayerDataPreTransfer;
        netEventGetPlayerData.postComplete += GetPlayerDataPostComplete;
        networkEventHandlers.Add(netEventGetPlayerData);

        netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter(this);
        netEventSelectPlayerCharacter.preTransfer += SelectPlayerCharacterPreTransfer;
        netEventSelectPlayerCharacter.postComplete += SelectPlayerCharacterPostComplete;
        networkEventHandlers.Add(netEventSelectPlayerCharacter);

        netEventGenerateGuardianStone = new NetworkEventCheatGenerateGuardianStone(this);
        netEventGenerateGuardianStone.preTransfer += GenerateGuardianStonePreTransfer;
        netEventGenerateGuardianStone.postComplete += GenerateGuardianStonePostComplete;
        networkEventHandlers.Add(netEventGenerateGuardianStone);

        // This event is created here but added to the list only after the equip event. It is then
        // added again after the unequip event, so the one instance appears twice: once after each
        // toggle.
        netEventGetGuardianStones = new NetworkEventGetGuardianStones(this);
        netEventGetGuardianStones.preTransfer += GetGuardianStonesPreTransfer;
        netEventGetGuardianStones.postComplete += GetGuardianStonesPostComplete;

        netEventEquipGuardianStone = new NetworkEventToggleGuardianStone(this);
        netEventEquipGuardianStone.preTransfer += EquipGuardianStonePreTransfer;
        netEventEquipGuardianStone.postComplete += EquipGuardianStonePostComplete;
        networkEventHandlers.Add(netEventEquipGuardianStone);
        networkEventHandlers.Add(netEventGetGuardianStones);

        netEventUnequipGuardianStone = new NetworkEventToggleGuardianStone(this);
        netEventUnequipGuardianStone.preTransfer += UnequipGuardianStonePreTransfer;
        netEventUnequipGuardianStone.postComplete += UnequipGuardianStonePostComplete;
        networkEventHandlers.Add(netEventUnequipGuardianStone);
        networkEventHandlers.Add(netEventGetGuardianStones);
    }

    /// <summary>
    /// Adds nothing to the base behaviour, which works on the networkEventHandlers list filled
    /// above.
    /// </summary>
    protected override void DoTest()
    {
        base.DoTest();
    }

    // Preprocess and Postprocess

    private void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount netEvent = networkEvent as NetworkEventCreateAccount;
        netEvent.account = account;
    }

    private void CreateAccountUserPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount netEvent = networkEvent as NetworkEventCreateAccount;
        // These values only hold until login completes and replaces them.
        userID = netEvent.userID;
        authenticationNumber = netEvent.authenticationNumber;
    }

    private void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput netEvent = networkEvent as NetworkEventLoginUserByInput;
        netEvent.account = account;
    }

    private void LoginUserByInputPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput netEvent = networkEvent as NetworkEventLoginUserByInput;
        // Every request after this reads these two fields, so they must be set before the nickname
        // step begins.
        userID = netEvent.userID;
        authenticationNumber = netEvent.authenticationNumber;
    }

    private void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname netEvent = networkEvent as NetworkEventChangeNickname;
        netEvent.userID = userID;
        netEvent.authenticationNumber = authenticationNumber;
        netEvent.nickname = nickname;
    }

    private void ChangeNicknamePostComplete(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname netEvent = networkEvent as NetworkEventChangeNickname;
        // Reads the nickname back from the event after completion, so the field holds whatever the
        // event left there.
        nickname = netEvent.nickname;
    }

    private void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData netEvent = networkEvent as NetworkEventGetPlayerData;
        netEvent.userID = userID;
        netEvent.authenticationNumber = authenticationNumber;
    }

    private void GetPlayerDataPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData netEvent = networkEvent as NetworkEventGetPlayerData;
        // Only playerCharacters is read again later, by character selection.
        player = netEvent.Player;
        playerCharacters = netEvent.PlayerCharacters;
    }

    private void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter netEvent = networkEvent as NetworkEventSelectPlayerCharacter;
        netEvent.userID = userID;
        netEvent.authenticationNumber = authenticationNumber;

        // A null entry stands for an empty slot, and the else branch handles it.
        PlayerCharacter targetCharacter = playerCharacters[selectedCharacterSlot];
        if (targetCharacter != null)
        {
            netEvent.selectCharacterID = targetCharacter.basicInfo.characterId;
            netEvent.selectCharacterClass = (eCharacterClass)targetCharacter.basicInfo.characterClass;
        }
        else
        {
            // For an empty slot, an ID of 0 is sent and the slot number doubles as the class. For
            // example, slot 2 sends (eCharacterClass)2.
            netEvent.selectCharacterID = 0;
            netEvent.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
        }
    }

    private void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter netEvent = networkEvent as NetworkEventSelectPlayerCharacter;
        // Reads the ID back from the event rather than from the target character. For an empty
        // slot, it holds whatever the event contains after completion, starting from the 0 set
        // above.
        characterID = netEvent.selectCharacterID;
        selectedCharacter = netEvent.SelectedCharacter;
    }

    private void GenerateGuardianStonePreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCheatGenerateGuardianStone netEvent = networkEvent as NetworkEventCheatGenerateGuardianStone;
        netEvent.userID = userID;
        netEvent.authenticationNumber = authenticationNumber;
        netEvent.characterID = characterID;
        // These are the codes chosen in Start, or the default list if none were set.
        netEvent.guardianStoneCodes = generateGuardianStoneCodes;
        netEvent.enhanceLevel = enhanceLevel;
    }

    private void GenerateGuardianStonePostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCheatGenerateGuardianStone netEvent = networkEvent as NetworkEventCheatGenerateGuardianStone;
        // The result must hold at least one stone, or the equip step fails when it reads element
        // 0.
        generatedGuardianStones = netEvent.GeneratedGuardianStones;
    }

    private void GetGuardianStonesPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventGetGuardianStones netEvent = networkEvent as NetworkEventGetGuardianStones;
        netEvent.userID = userID;
        netEvent.authenticationNumber = authenticationNumber;
        netEvent.characterID = characterID;
    }

    private void GetGuardianStonesPostComplete(INetworkEvent networkEvent)
    {
        // The fetched stones are never read, so this step only makes the request.
        NetworkEventGetGuardianStones netEvent = networkEvent as NetworkEventGetGuardianStones;
        
    }

    private void EquipGuardianStonePreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventToggleGuardianStone netEvent = networkEvent as NetworkEventToggleGuardianStone;
        netEvent.userID = userID;
        netEvent.authenticationNumber = authenticationNumber;
        netEvent.characterID = characterID;
        // Requires GenerateGuardianStonePostComplete to have stored a non-empty array first; if it
        // has not, this line throws.
        netEvent.guardianStoneCode = generatedGuardianStones[0].typeCode;
        // The target slot is chosen at random on each run, so the slot used by equip can change
        // from run to run.
        netEvent.slotIndex = RandomGenerator.Range(0, 2);
    }

    private void EquipGuardianStonePostComplete(INetworkEvent networkEvent)
    {
        // Nothing is read from the reply here.
        NetworkEventToggleGuardianStone netEvent = networkEvent as NetworkEventToggleGuardianStone;
    }

    private void UnequipGuardianStonePreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventToggleGuardianStone netEvent = networkEvent as NetworkEventToggleGuardianStone;
        netEvent.userID = userID;
        netEvent.authenticationNumber = authenticationNumber;
        netEvent.characterID = characterID;
        netEvent.guardianStoneCode = generatedGuardianStones[0].typeCode;
        // This uses the same event type and stone code as equip. A slotIndex of -1 is the only
        // difference between this request and equip.
        netEvent.slotIndex = -1;
    }

    private void UnequipGuardianStonePostComplete(INetworkEvent networkEvent)
    {
        // As with equip, the reply is not inspected.
        NetworkEventToggleGuardianStone netEvent = networkEvent as NetworkEventToggleGuardianStone;
    }
}
