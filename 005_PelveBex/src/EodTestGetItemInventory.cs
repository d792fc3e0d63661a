/*
 * Runs a scripted client session that creates an account and logs in, sets a nickname, loads the
 * player's characters, selects one, and then requests that character's item inventory. Each step
 * is a network event. Its pre-transfer callback fills the request from this object's fields, and
 * its post-complete callback copies results back. This carries userID and authenticationNumber
 * from account creation or login, and characterID from character selection, forward into later
 * requests. The handlers are registered in step order, and each relies on fields that earlier
 * steps wrote.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client.Test;
using PelveBex.EvilOfDarkness.Protocol;
using CreateAccountProtocol = PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using LoginUserByInputProtocol = PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using ChangeNicknameProtocol = PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname;
using GetItemInventoryProtocol = PelveBex.EvilOfDarkness.Protocol.Game.GetItemInventory;
using GetPlayerDataProtocol = PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData;
using SelectPlayerCharacterProtocol = PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter;

/// <summary>
/// Follows the same session steps as the servant test but ends with a single inventory request
/// whose response is not stored.
/// </summary>
public class EodTestGetItemInventory : EodTestBase
{
	private NetworkEventCreateAccount netEventCreateAccountUser = null;
	/// <summary>
	/// Account name sent by both the create-account and login requests; Start replaces an empty
	/// value.
	/// </summary>
	public string account = null;

	private NetworkEventLoginUserByInput netEventLoginByInput = null;
	/// <summary>
	/// Both the create-account and login callbacks write this, so whichever completes last supplies
	/// the value every later request sends.
	/// </summary>
	private ulong userID = 0L;
	private ulong authenticationNumber = 0L;

	private NetworkEventChangeNickname netEventChangeNickname = null;
	public string nickname = null;

	private NetworkEventGetPlayerData netEventGetPlayerData = null;
	private Player player = null;
	/// <summary>
	/// Must be filled by the player-data step before the select request indexes it.
	/// </summary>
	private PlayerCharacter[] playerCharacters = null;

	private NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter = null;
	/// <summary>
	/// Index into playerCharacters; cast to eCharacterClass when that entry is null.
	/// </summary>
	public int selectedCharacterSlot = 0;
	/// <summary>
	/// Read back from the select event and sent with the inventory request.
	/// </summary>
	private ulong characterID = 0L;
	private PlayerCharacter selectedCharacter = null;

	private NetworkEventGetItemInventory netEventGetItemInventory = null;

	protected override void Start()
	{
		// Defaults apply only when the inspector value is empty, so a value set in the inspector
		// is kept.
		if (string.IsNullOrEmpty(account))
			account = "testgetinven";
	
		if (string.IsNullOrEmpty(nickname))
			nickname = "김정은";
	} // method end

	/// <summary>
	/// Adds one event per step in this order. Later pre-transfer callbacks read fields that earlier
	/// post-complete callbacks write, so moving the inventory block above selection would send
	/// characterID 0.
	/// </summary>
	protected override void RegisterEventHandlers()
	{
		netEventCreateAccountUser = new NetworkEventCreateAccount(this);
		netEventCreateAccountUser.preTransfer = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<CreateAccountProtocol.Request, CreateAccountProtocol.Response>.TransferCallback(CreateAccountUserPreTransfer);
		netEventCreateAccountUser.postComplete = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<CreateAccountProtocol.Request, CreateAccountProtocol.Response>.CompleteCallback(CreateAccountUserPostComplete);
		networkEventHandlers.Add(netEventCreateAccountUser);

		netEventLoginByInput = new NetworkEventLoginUserByInput(this);
		netEventLoginByInput.preTransfer = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<LoginUserByInputProtocol.Request, LoginUserByInputProtocol.Response>.TransferCallback(LoginUserByInputPreTransfer);
		netEventLoginByInput.postComplete = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<LoginUserByInputProtocol.Request, LoginUserByInputProtocol.Response>.CompleteCallback(LoginUserByInputPostComplete);
		networkEventHandlers.Add(netEventLoginByInput);

		netEventChangeNickname = new NetworkEventChangeNickname(this);
		netEventChangeNickname.preTransfer = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<ChangeNicknameProtocol.Request, ChangeNicknameProtocol.Response>.TransferCallback(ChangeNicknamePreTransfer);
		netEventChangeNickname.postComplete = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<ChangeNicknameProtocol.Request, ChangeNicknameProtocol.Response>.CompleteCallback(ChangeNicknamePostComplete);
		networkEventHandlers.Add(netEventChangeNickname);

		netEventGetPlayerData = new NetworkEventGetPlayerData(this);
		netEventGetPlayerData.preTransfer = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<GetPlayerDataProtocol.Request, GetPlayerDataProtocol.Response>.TransferCallback(GetPlayerDataPreTransfer);
		netEventGetPlayerData.postComplete = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<GetPlayerDataProtocol.Request, GetPlayerDataProtocol.Response>.CompleteCallback(GetPlayerDataPostComplete);
		networkEventHandlers.Add(netEventGetPlayerData);

		netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter(this);
		netEventSelectPlayerCharacter.preTransfer = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<SelectPlayerCharacterProtocol.Request, SelectPlayerCharacterProtocol.Response>.TransferCallback(SelectPlayerCharacterPreTransfer);
		netEventSelectPlayerCharacter.postComplete = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<SelectPlayerCharacterProtocol.Request, SelectPlayerCharacterProtocol.Response>.CompleteCallback(SelectPlayerCharacterPostComplete);
		networkEventHandlers.Add(netEventSelectPlayerCharacter);

		netEventGetItemInventory = new NetworkEventGetItemInventory(this);
		netEventGetItemInventory.preTransfer = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<GetItemInventoryProtocol.Request, GetItemInventoryProtocol.Response>.TransferCallback(GetItemInventoryPreTransfer);
		netEventGetItemInventory.postComplete = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<GetItemInventoryProtocol.Request, GetItemInventoryProtocol.Response>.CompleteCallback(GetItemInventoryPostComplete);
		networkEventHandlers.Add(netEventGetItemInventory);
	} // method end

	/// <summary>
	/// Delegates entirely to EodTestBase.DoTest; this class contributes only its handler list and
	/// callbacks.
	/// </summary>
	protected override void DoTest()
	{
		base.DoTest();
	} // method end

	void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
	{
		// Callbacks cast with 'as', so an event of another type yields null and the next
		// assignment throws.
		NetworkEventCreateAccount ne = networkEvent as NetworkEventCreateAccount;
		ne.account = account;
	} // method end

	void CreateAccountUserPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount ne = networkEvent as NetworkEventCreateAccount;
		userID = ne.userID;
		authenticationNumber = ne.authenticationNumber;
	} // method end

	void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput ne = networkEvent as NetworkEventLoginUserByInput;
		ne.account = account;
	} // method end

	void LoginUserByInputPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput ne = networkEvent as NetworkEventLoginUserByInput;
		// Overwrites the values from account creation, so the later of the two steps supplies the
		// credentials.
		userID = ne.userID;
		authenticationNumber = ne.authenticationNumber;
	} // method end

	void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname ne = networkEvent as NetworkEventChangeNickname;
		ne.userID = userID;
		ne.authenticationNumber = authenticationNumber;

		ne.nickname = nickname;
	} // method end

	void ChangeNicknamePostComplete(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname ne = networkEvent as NetworkEventChangeNickname;
		// Keeps whatever nickname the event holds after completion rather than the value that was
		// requested.
		nickname = ne.nickname;
	} // method end

	void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData ne = networkEvent as NetworkEventGetPlayerData;
		ne.userID = userID;
		ne.authenticationNumber = authenticationNumber;
	} // method end

	void GetPlayerDataPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData ne = networkEvent as NetworkEventGetPlayerData;
		player = ne.Player;
		playerCharacters = ne.PlayerCharacters;
	} // method end

	void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter ne = networkEvent as NetworkEventSelectPlayerCharacter;
		ne.userID = userID;
		ne.authenticationNumber = authenticationNumber;

		// Throws if playerCharacters is still null or the slot is past its end; only a null entry
		// is handled below.
		PlayerCharacter character = playerCharacters[selectedCharacterSlot];
		if (character != null)
		{
			ne.selectCharacterID = character.basicInfo.characterId;
			ne.selectCharacterClass = (eCharacterClass)character.basicInfo.characterClass;
		}
		else
		{
			// With an empty slot, ID 0 is sent and the slot number becomes the class; for example,
			// slot 1 sends class value 1.
			ne.selectCharacterID = 0L;
			ne.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
		}
	} // method end

	void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter ne = networkEvent as NetworkEventSelectPlayerCharacter;
		// Taken from the event after completion rather than from playerCharacters, so the
		// inventory request uses whatever ID the event carries back.
		characterID = ne.selectCharacterID;
		selectedCharacter = ne.SelectedCharacter;
	} // method end

	void GetItemInventoryPreTransfer(INetworkEvent networkEvent)
	{
		// Needs login credentials and a selected character, so it relies on every earlier step
		// having completed.
		NetworkEventGetItemInventory ne = networkEvent as NetworkEventGetItemInventory;
		ne.userID = userID;
		ne.authenticationNumber = authenticationNumber;
		ne.characterID = characterID;
	} // method end

	/// <summary>
	/// Nothing from the inventory response is copied into this object's fields.
	/// </summary>
	void GetItemInventoryPostComplete(INetworkEvent networkEvent)
	{
	} // method end
} // class end
