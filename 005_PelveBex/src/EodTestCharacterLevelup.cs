/*
 * Drives a test client through a chain of network events: account creation or login, a nickname
 * change, fetching player data, selecting a character, then a cheat request that sets that
 * character's level and adds experience. Each event has a preTransfer handler that copies this
 * object's fields into the outgoing event, and a postComplete handler that copies the reply back
 * into fields. Those fields (user ID, authentication number, character list, character ID) are the
 * only link between steps, so each request needs the earlier replies to have completed first.
 * Start fills in defaults for the public settings before any request is built.
 */
using UnityEngine;
using System;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using PelveBex.EvilOfDarkness.Client.Test;


public class EodTestCharacterLevelup : EodTestBase
{
	//====================================================================================================
	// NetworkEvent
	//----------------------------------------------------------------------------------------------------
	private NetworkEventCreateAccount netEventCreateAccountUser = null;
	//====================================================================================================

	//====================================================================================================
	// Property
	//----------------------------------------------------------------------------------------------------
	public string account = null;
	//====================================================================================================


	//====================================================================================================
	// NetworkEvent
	//----------------------------------------------------------------------------------------------------
	private NetworkEventLoginUserByInput netEventLoginByInput = null;
	/// <summary>
	/// Filled by whichever of the create-account or login events completes last, then sent with
	/// every later request as the user's credentials.
	/// </summary>
	private ulong userID = 0;
	private ulong authenticationNumber = 0;
	//====================================================================================================


	//====================================================================================================
	// NetworkEvent
	//----------------------------------------------------------------------------------------------------
	private NetworkEventChangeNickname netEventChangeNickname = null;
	//====================================================================================================

	//====================================================================================================
	// Property
	//----------------------------------------------------------------------------------------------------
	public string nickname = null;
	//====================================================================================================


	//====================================================================================================
	// NetworkEvent
	//----------------------------------------------------------------------------------------------------
	private NetworkEventGetPlayerData netEventGetPlayerData = null;
	/// <summary>
	/// Filled by GetPlayerDataPostComplete; the player record is stored but not read again in this
	/// class.
	/// </summary>
	private PelveBex.EvilOfDarkness.Protocol.Common.Data.Player player = null;
	/// <summary>
	/// Stays null until GetPlayerDataPostComplete runs, so selecting a character before player data
	/// has arrived throws when it is indexed.
	/// </summary>
	private PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter[] playerCharacters = null;
	//====================================================================================================


	//====================================================================================================
	// NetworkEvent
	//----------------------------------------------------------------------------------------------------
	private NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter = null;
	/// <summary>
	/// Only read in this class, so the first character in the list (index 0) is the one selected.
	/// </summary>
	private int selectedCharacterSlot = 0;
	/// <summary>
	/// Copied from the select-character reply and sent as the target of the level cheat; it stays 0
	/// if selection never completes.
	/// </summary>
	private ulong characterID = 0;

	/// <summary>
	/// Holds the character returned by the server after selection. The local variable of the same
	/// name in SelectPlayerCharacterPreTransfer hides this field there.
	/// </summary>
	public PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter selectedCharacter = null;
	//====================================================================================================

	//====================================================================================================
	// NetworkEvent
	//----------------------------------------------------------------------------------------------------
	private NetworkEventCheatSetupCharacterLevel netEventCharacterLevelup = null;
	//====================================================================================================

	//====================================================================================================
	// Property
	//----------------------------------------------------------------------------------------------------
	public int forceSetupCharacterLevel = 0;
	/// <summary>
	/// A value of 0 or less here is replaced with a random amount in Start.
	/// </summary>
	public int forceAddCharacterExperience = 0;
	//====================================================================================================


	protected override void Start()
	{
		// An account name set in the inspector is kept; only a null or empty one is replaced.
		if (String.IsNullOrEmpty(this.account))
		{
			this.account = "testlevelup";
		}
		// The nickname is overwritten unconditionally, so any inspector value is discarded.
		this.nickname = "눈높이교육";

		// Clamps the requested level to at least 1, so 0 or a negative value becomes 1, while 5
		// stays 5.
		this.forceSetupCharacterLevel = Mathf.Max(1, forceSetupCharacterLevel);
		if (forceAddCharacterExperience <= 0)
		{
			// Unity's integer Random.Range excludes its upper bound, so the experience falls in
			// 100 to 999999.
			this.forceAddCharacterExperience = UnityEngine.Random.Range(100, 1000000);
		}
	}

	/// <summary>
	/// Each event is built with this object as its owner, given its pre- and post-handlers, and
	/// added to the base class's networkEventHandlers list.
	/// </summary>
	protected override void RegisterEventHandlers()
	{
		// Authentication
		//----------------------------------------------------------------------------------------------------
		netEventCreateAccountUser = new NetworkEventCreateAccount(this);
		// preTransfer fills the request before it is sent; postComplete reads the reply
		// afterwards.
		netEventCreateAccountUser.preTransfer += CreateAccountUserPreTransfer;
		netEventCreateAccountUser.postComplete += CreateAccountUserPostComplete;
		networkEventHandlers.Add(netEventCreateAccountUser);

		// Login writes the same credential fields as account creation, so either one supplies the
		// userID and authenticationNumber used later.
		netEventLoginByInput = new NetworkEventLoginUserByInput(this);
		netEventLoginByInput.preTransfer += LoginUserByInputPreTransfer;
		netEventLoginByInput.postComplete += LoginUserByInputPostComplete;
		networkEventHandlers.Add(netEventLoginByInput);

		// Game
		//----------------------------------------------------------------------------------------------------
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


		// Cheat
		//----------------------------------------------------------------------------------------------------
		netEventCharacterLevelup = new NetworkEventCheatSetupCharacterLevel(this);
		netEventCharacterLevelup.preTransfer += CheatSetupCharacterLevelPreTransfer;
		netEventCharacterLevelup.postComplete += CheatSetupCharacterLevelPostComplete;
		networkEventHandlers.Add(netEventCharacterLevelup);
		//----------------------------------------------------------------------------------------------------
	}

	protected override void DoTest()
	{
		base.DoTest();
	}


	//====================================================================================================
	// Authentication
	//----------------------------------------------------------------------------------------------------
	private void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
	{
		// The cast relies on this handler being attached only to a NetworkEventCreateAccount; any
		// other event type would make netEvent null and the assignment below throw.
		NetworkEventCreateAccount netEvent = networkEvent as NetworkEventCreateAccount;

		netEvent.account = this.account;
	}

	private void CreateAccountUserPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount netEvent = networkEvent as NetworkEventCreateAccount;

		// Stores the new account's credentials for every later request.
		this.userID = netEvent.userID;
		this.authenticationNumber = netEvent.authenticationNumber;
	}

	private void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput netEvent = networkEvent as NetworkEventLoginUserByInput;

		netEvent.account = this.account;
	}

	private void LoginUserByInputPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput netEvent = networkEvent as NetworkEventLoginUserByInput;

		// Overwrites any credentials from account creation with the ones from this login.
		this.userID = netEvent.userID;
		this.authenticationNumber = netEvent.authenticationNumber;
	}
	//----------------------------------------------------------------------------------------------------

	//====================================================================================================
	// Game
	//----------------------------------------------------------------------------------------------------
	private void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname netEvent = networkEvent as NetworkEventChangeNickname;

		// Nickname, player-data, select and cheat requests all need the user ID and authentication
		// number from a completed create or login.
		netEvent.userID = this.userID;
		netEvent.authenticationNumber = this.authenticationNumber;
		netEvent.nickname = this.nickname;
	}

	private void ChangeNicknamePostComplete(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname netEvent = networkEvent as NetworkEventChangeNickname;

		// Keeps the nickname as returned in the reply, which can differ from the one sent.
		this.nickname = netEvent.nickname;
	}


	private void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData netEvent = networkEvent as NetworkEventGetPlayerData;

		netEvent.userID = this.userID;
		netEvent.authenticationNumber = this.authenticationNumber;
	}

	private void GetPlayerDataPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData netEvent = networkEvent as NetworkEventGetPlayerData;

		// These arrays feed SelectPlayerCharacterPreTransfer, which indexes playerCharacters by
		// selectedCharacterSlot.
		this.player = netEvent.Player;
		this.playerCharacters = netEvent.PlayerCharacters;
	}


	private void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter netEvent = networkEvent as NetworkEventSelectPlayerCharacter;

		netEvent.userID = this.userID;
		netEvent.authenticationNumber = this.authenticationNumber;

		// The index is not range-checked, so an empty character array throws here.
		var selectedCharacter = playerCharacters[selectedCharacterSlot];
		if (selectedCharacter != null)
		{
			// An existing character is selected by its own ID and class.
			netEvent.selectCharacterID = selectedCharacter.basicInfo.characterId;
			netEvent.selectCharacterClass = (eCharacterClass)selectedCharacter.basicInfo.characterClass;
		}
		else
		{
			// For an empty slot, ID 0 is sent and the slot number itself is cast to the class;
			// with slot 0 this sends (eCharacterClass)0.
			netEvent.selectCharacterID = 0;
			netEvent.selectCharacterClass = (eCharacterClass)this.selectedCharacterSlot;
		}
	}

	private void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter netEvent = networkEvent as NetworkEventSelectPlayerCharacter;

		// Reads the ID from the event after completion, so a reply that changes it, such as for an
		// empty slot sent as 0, is what the cheat request targets.
		this.characterID = netEvent.selectCharacterID;
		this.selectedCharacter = netEvent.SelectedCharacter;
	}
	//----------------------------------------------------------------------------------------------------

	//====================================================================================================
	// Cheat
	//----------------------------------------------------------------------------------------------------
	private void CheatSetupCharacterLevelPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCheatSetupCharacterLevel netEvent = networkEvent as NetworkEventCheatSetupCharacterLevel;

		// Every value comes from earlier replies or Start, so this request is only meaningful
		// after login and character selection have completed.
		netEvent.userID = this.userID;
		netEvent.authenticationNumber = this.authenticationNumber;
		netEvent.characterID = this.characterID;
		// Already clamped to at least 1 in Start.
		netEvent.forceSetupCharacterLevel = this.forceSetupCharacterLevel;

		// Sent together with the level; from Start it is either the inspector value when positive
		// or a random amount of 100 to 999999.
		netEvent.forceAddCharacterExperience = this.forceAddCharacterExperience;
	}

	private void CheatSetupCharacterLevelPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCheatSetupCharacterLevel netEvent = networkEvent as NetworkEventCheatSetupCharacterLevel;
	}
	//----------------------------------------------------------------------------------------------------
}
