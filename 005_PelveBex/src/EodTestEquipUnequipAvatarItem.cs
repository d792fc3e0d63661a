/*
 * Runs a scripted client test against the game server. It creates an account, logs in, changes the
 * nickname, loads player data, selects a character, buys an avatar item, lists the character's
 * avatar items, equips that item and then unequips it. RegisterEventHandlers builds one network
 * event per step and adds it to networkEventHandlers. Each event gets a preTransfer callback that
 * fills the request from this object's fields and a postComplete callback that copies results back
 * into them. The steps share userID, authenticationNumber, characterID and avatarItemCode, so each
 * request depends on fields written by earlier completions.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Client.Test;

using Protocol = PelveBex.EvilOfDarkness.Protocol;

// EodTestEquipUnequipAvatarItem
public class EodTestEquipUnequipAvatarItem : EodTestBase {

	private NetworkEventCreateAccount netEventCreateAccountUser;
	/// <summary>
	/// Account name sent by both the create-account and login requests. Start substitutes a default
	/// when it is left null or empty.
	/// </summary>
	public string account = null;

	private NetworkEventLoginUserByInput netEventLoginByInput;
	/// <summary>
	/// Written by whichever of the create-account or login completions runs last. Every later
	/// request sends it together with authenticationNumber.
	/// </summary>
	private ulong userID = 0;
	private ulong authenticationNumber = 0;

	private NetworkEventChangeNickname netEventChangeNickname;
	/// <summary>
	/// Sent by the nickname request, then overwritten with the value the completed event holds.
	/// </summary>
	public string nickname = null;

	private NetworkEventGetPlayerData netEventGetPlayerData;
	/// <summary>
	/// Filled by GetPlayerDataPostComplete. Only playerCharacters is read afterwards, indexed by
	/// selectedCharacterSlot.
	/// </summary>
	private PelveBex.EvilOfDarkness.Protocol.Common.Data.Player player;
	private PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter[] playerCharacters;

	private NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter;
	/// <summary>
	/// Index into playerCharacters. When that entry is null, the slot number itself is cast to
	/// eCharacterClass, so slot 2 requests class value 2 with character ID 0.
	/// </summary>
	public int selectedCharacterSlot = 0;
	/// <summary>
	/// Character ID read back from the select step. The buy, list, equip and unequip requests all
	/// send it.
	/// </summary>
	private ulong characterID = 0;
	private PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter selectedCharacter;

	private NetworkEventBuyAvatarItem netEventBuyAvatarItem;
	/// <summary>
	/// Item code that is bought, equipped and unequipped. The equip step also uses it as the key
	/// for the avatar table lookup.
	/// </summary>
	public int avatarItemCode = 0;

	private NetworkEventGetAvatarItems netEventGetAvatarItems;

	/// <summary>
	/// Equip and unequip use two separate instances of the same toggle event type, so each instance
	/// can carry its own callbacks.
	/// </summary>
	private NetworkEventToggleAvatarItem netEventEquipAvatarItem;
	/// <summary>
	/// Holds the slot value the equip event carries after completion.
	/// </summary>
	private eEquipType equipTypeAvatarItem = 0;

	private NetworkEventToggleAvatarItem netEventUnequipAvatarItem;

    //====================================================================================================
    // 함수 이름 : Start
    //====================================================================================================
    protected override void Start() {

		// Account
		if (string.IsNullOrEmpty(account)) {

			// Default account used when none is configured.
			account = "testavataritem";
		}

		// Nickname
		if (string.IsNullOrEmpty(nickname)) {

			// Default nickname used when none is configured.
			nickname = "나비족전사";
		}

		// AvatarItemCode
		if (!PelveBex.EvilOfDarkness.Define.GeneralTypeCode.IsValid(avatarItemCode)) {

			// Used when the configured code fails GeneralTypeCode.IsValid. Any code used here must
			// also exist in the avatar table, because the equip step reads its entry directly.
			avatarItemCode = 1010105;
		}
    }

	//====================================================================================================
	// 함수 이름 : RegisterEventHandlers
	//====================================================================================================
	protected override void RegisterEventHandlers () {

		// CreateAccountUser
		netEventCreateAccountUser = new NetworkEventCreateAccount(this);
		// The preTransfer hook writes the request fields and the postComplete hook reads the
		// response. The same pattern repeats for every step below.
		netEventCreateAccountUser.preTransfer = CreateAccountUserPreTransfer;
		netEventCreateAccountUser.postComplete = CreateAccountUserPostComplete;
		
		// Handlers are added in dependency order: credentials first, then player data, then
		// character selection, then everything that sends characterID.
		networkEventHandlers.Add(netEventCreateAccountUser);

		// LoginUserByInput
		netEventLoginByInput = new NetworkEventLoginUserByInput(this);
        // Login sends the same account name that creation used, so it targets the account made in
        // the previous step.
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
		// Selection reads playerCharacters, so it must come after the player-data step has
		// completed.
		netEventSelectPlayerCharacter.preTransfer = SelectPlayerCharacterPreTransfer;
		netEventSelectPlayerCharacter.postComplete = SelectPlayerCharacterPostComplete;
		
		networkEventHandlers.Add(netEventSelectPlayerCharacter);

		// BuyAvatarItem
		netEventBuyAvatarItem = new NetworkEventBuyAvatarItem(this);
		// Buying needs characterID from the select completion.
		netEventBuyAvatarItem.preTransfer = BuyAvatarItemPreTransfer;
		netEventBuyAvatarItem.postComplete = BuyAvatarItemPostComplete;
		
		networkEventHandlers.Add(netEventBuyAvatarItem);

		// GetAvatarItems
		netEventGetAvatarItems = new NetworkEventGetAvatarItems(this);
		netEventGetAvatarItems.preTransfer = GetAvatarItemsPreTransfer;
		netEventGetAvatarItems.postComplete = GetAvatarItemsPostComplete;
		
		networkEventHandlers.Add(netEventGetAvatarItems);

		// EquipAvatarItem
		netEventEquipAvatarItem = new NetworkEventToggleAvatarItem(this);
		// Equipping relies on avatarItemCode as left by the buy completion.
		netEventEquipAvatarItem.preTransfer = EquipAvatarItemPreTransfer;
		netEventEquipAvatarItem.postComplete = EquipAvatarItemPostComplete;
		
		networkEventHandlers.Add(netEventEquipAvatarItem);

		// UnequipAvatarItem
		netEventUnequipAvatarItem = new NetworkEventToggleAvatarItem(this);
		// Unequipping sends the same item code as equipping.
		netEventUnequipAvatarItem.preTransfer = UnequipAvatarItemPreTransfer;
		netEventUnequipAvatarItem.postComplete = UnequipAvatarItemPostComplete;
		
		networkEventHandlers.Add(netEventUnequipAvatarItem);

	}

	//====================================================================================================
	// 함수 이름 : DoTest
	//====================================================================================================
	protected override void DoTest () {
		// Adds nothing beyond the base implementation.
		base.DoTest();
	}
	
	//====================================================================================================
	// 함수 이름 : CreateAccountUserPreTransfer
	//====================================================================================================
	private void CreateAccountUserPreTransfer(INetworkEvent networkEvent) {

		NetworkEventCreateAccount netEventCreateAccout = networkEvent as NetworkEventCreateAccount;
		// Only the account name is sent. The user ID and authentication number come back on
		// completion.
		netEventCreateAccout.account = account;

    }

	//====================================================================================================
	// 함수 이름 : CreateAccountUserPostComplete
	//====================================================================================================
	private void CreateAccountUserPostComplete(INetworkEvent networkEvent) {

		NetworkEventCreateAccount netEventCreateAccout = networkEvent as NetworkEventCreateAccount;
		// Stores the credentials from account creation. A later login completion overwrites both.
		userID = netEventCreateAccout.userID;
		authenticationNumber = netEventCreateAccout.authenticationNumber;
	}

	//====================================================================================================
	// 함수 이름 : LoginUserByInputPreTransfer
	//====================================================================================================
	private void LoginUserByInputPreTransfer(INetworkEvent networkEvent) {

		NetworkEventLoginUserByInput netEventLoginUserByInput = networkEvent as NetworkEventLoginUserByInput;
		// Login is identified by account name alone in this request.
		netEventLoginUserByInput.account = account;

    }

	//====================================================================================================
	// 함수 이름 : LoginUserByInputPostComplete
	//====================================================================================================
	private void LoginUserByInputPostComplete(INetworkEvent networkEvent) {

		NetworkEventLoginUserByInput netEventLoginUserByInput = networkEvent as NetworkEventLoginUserByInput;
		// Replaces any credentials stored by account creation with the ones from this login.
		userID = netEventLoginUserByInput.userID;	
		authenticationNumber = netEventLoginUserByInput.authenticationNumber;	
	}

	//====================================================================================================
	// 함수 이름 : ChangeNicknamePreTransfer
	//====================================================================================================
	private void ChangeNicknamePreTransfer(INetworkEvent networkEvent) {

		NetworkEventChangeNickname netEventChangeNickname = networkEvent as NetworkEventChangeNickname;
		// Every authenticated request copies userID and authenticationNumber from fields written
		// by the create or login completion, so one of those must finish first.
		netEventChangeNickname.userID = userID;
		netEventChangeNickname.authenticationNumber = authenticationNumber;
		netEventChangeNickname.nickname = nickname;

    }

	//====================================================================================================
	// 함수 이름 : ChangeNicknamePostComplete
	//====================================================================================================
	private void ChangeNicknamePostComplete(INetworkEvent networkEvent) {
		
		NetworkEventChangeNickname netEventChangeNickname = networkEvent as NetworkEventChangeNickname;
		// Takes back whatever nickname the event holds after completion, so later reads see that
		// value rather than the one requested.
		nickname = netEventChangeNickname.nickname;
	}

	//====================================================================================================
	// 함수 이름 : GetPlayerDataPreTransfer
	//====================================================================================================
	private void GetPlayerDataPreTransfer(INetworkEvent networkEvent) {

		NetworkEventGetPlayerData netEventGetPlayerData = networkEvent as NetworkEventGetPlayerData;
		// Player data is requested with credentials only. No character is involved yet.
		netEventGetPlayerData.userID = userID;
		netEventGetPlayerData.authenticationNumber = authenticationNumber;

    }

	//====================================================================================================
	// 함수 이름 : GetPlayerDataPostComplete
	//====================================================================================================
	private void GetPlayerDataPostComplete(INetworkEvent networkEvent) {

		NetworkEventGetPlayerData netEventGetPlayerData = networkEvent as NetworkEventGetPlayerData;
		// Keeps the player record and its character array. SelectPlayerCharacterPreTransfer reads
		// the array next.
		player = netEventGetPlayerData.Player;
		playerCharacters = netEventGetPlayerData.PlayerCharacters;
	}

	//====================================================================================================
	// 함수 이름 : SelectPlayerCharacterPreTransfer
	//====================================================================================================
	private void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent) {

		NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter;
		netEventSelectPlayerCharacter.userID = userID;
		netEventSelectPlayerCharacter.authenticationNumber = authenticationNumber;
		
		// Requires GetPlayerData to have completed and selectedCharacterSlot to be a valid index
		// into the array. The entry itself may be null.
		PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter character = playerCharacters[selectedCharacterSlot];
		if (character != null) {

			// An existing character is selected by its ID and its stored class, which is cast to
			// eCharacterClass.
			netEventSelectPlayerCharacter.selectCharacterID = character.basicInfo.characterId;
			netEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)character.basicInfo.characterClass;
		}
		else {

			// For an empty slot the ID is 0 and the slot index stands in as the class. For
			// example, slot 1 requests class value 1.
			netEventSelectPlayerCharacter.selectCharacterID = 0;
			netEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
		}

    }

	//====================================================================================================
	// 함수 이름 : SelectPlayerCharacterPostComplete
	//====================================================================================================
	private void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent) {

		NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter;
		// Reads the ID back from the event rather than keeping the value that was sent. The buy,
		// list, equip and unequip requests all use this value.
		characterID = netEventSelectPlayerCharacter.selectCharacterID;
		selectedCharacter = netEventSelectPlayerCharacter.SelectedCharacter;
	}

	//====================================================================================================
	// 함수 이름 : BuyAvatarItemPreTransfer
	//====================================================================================================
	private void BuyAvatarItemPreTransfer(INetworkEvent networkEvent) {

		NetworkEventBuyAvatarItem netEventBuyAvatarItem = networkEvent as NetworkEventBuyAvatarItem;
		netEventBuyAvatarItem.userID = userID;
		netEventBuyAvatarItem.authenticationNumber = authenticationNumber;
		// The purchase is tied to the selected character through characterID.
		netEventBuyAvatarItem.characterID = characterID;
		netEventBuyAvatarItem.avatarItemCode = avatarItemCode;
    }

	//====================================================================================================
	// 함수 이름 : BuyAvatarItemPostComplete
	//====================================================================================================
	private void BuyAvatarItemPostComplete(INetworkEvent networkEvent) {

		NetworkEventBuyAvatarItem netEventBuyAvatarItem = networkEvent as NetworkEventBuyAvatarItem;
		// Copies back the code the event holds after completion. The equip and unequip requests
		// both send this value.
		avatarItemCode = netEventBuyAvatarItem.avatarItemCode;
    }

	//====================================================================================================
	// 함수 이름 : GetAvatarItemsPreTransfer
	//====================================================================================================
	private void GetAvatarItemsPreTransfer(INetworkEvent networkEvent) {

		NetworkEventGetAvatarItems netEventGetAvatarItems = networkEvent as NetworkEventGetAvatarItems;
		netEventGetAvatarItems.userID = userID;
		netEventGetAvatarItems.authenticationNumber = authenticationNumber;
		// Lists avatar items for the selected character, using the same credential and characterID
		// fields as the purchase.
		netEventGetAvatarItems.characterID = characterID;
    }

	//====================================================================================================
	// 함수 이름 : GetAvatarItemsPostComplete
	//====================================================================================================
	private void GetAvatarItemsPostComplete(INetworkEvent networkEvent) {

		NetworkEventGetAvatarItems netEventGetAvatarItems = networkEvent as NetworkEventGetAvatarItems;
    }

	//====================================================================================================
	// 함수 이름 : EquipAvatarItemPreTransfer
	//====================================================================================================
	private void EquipAvatarItemPreTransfer(INetworkEvent networkEvent) {

		NetworkEventToggleAvatarItem netEventEquipAvatarItem = networkEvent as NetworkEventToggleAvatarItem;
		netEventEquipAvatarItem.userID = userID;
		netEventEquipAvatarItem.authenticationNumber = authenticationNumber;
		netEventEquipAvatarItem.characterID = characterID;
		// The code sent here is the one left by the buy completion, or the Start default if that
		// value is unchanged.
		netEventEquipAvatarItem.avatarItemCode = avatarItemCode;

		// Avatar
		PelveBex.EvilOfDarkness.GameDatascript.Avatar avatar = EodGameDatascriptManager.Get.AvatarTable.GetData(avatarItemCode);
		// The table's equipType becomes the target slot. This nonzero slot is what separates this
		// request from the unequip request below.
		netEventEquipAvatarItem.equipAvatarSlot = avatar.equipType;
    }

	//====================================================================================================
	// 함수 이름 : EquipAvatarItemPostComplete
	//====================================================================================================
	private void EquipAvatarItemPostComplete(INetworkEvent networkEvent) {

		NetworkEventToggleAvatarItem netEventEquipAvatarItem = networkEvent as NetworkEventToggleAvatarItem;
		// Keeps the slot value the equip event ends with.
		equipTypeAvatarItem = netEventEquipAvatarItem.equipAvatarSlot;
    }

	//====================================================================================================
	// 함수 이름 : UnequipAvatarItemPreTransfer
	//====================================================================================================
	private void UnequipAvatarItemPreTransfer(INetworkEvent networkEvent) {

		NetworkEventToggleAvatarItem netEventUnequipAvatarItem = networkEvent as NetworkEventToggleAvatarItem;
		netEventUnequipAvatarItem.userID = userID;
		netEventUnequipAvatarItem.authenticationNumber = authenticationNumber;
		netEventUnequipAvatarItem.characterID = characterID;
		netEventUnequipAvatarItem.avatarItemCode = avatarItemCode;
		// Same request type and fields as the equip step, except that the slot is 0 instead of the
		// table's equipType.
		netEventUnequipAvatarItem.equipAvatarSlot = 0;
    }

	//====================================================================================================
	// 함수 이름 : UnequipAvatarItemPostComplete
	//====================================================================================================
	private void UnequipAvatarItemPostComplete(INetworkEvent networkEvent) {

		NetworkEventToggleAvatarItem netEventUnequipAvatarItem = networkEvent as NetworkEventToggleAvatarItem;
    }
}
