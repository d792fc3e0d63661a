/*
 * Runs a scripted client test against the game server. It creates or logs into an account, changes
 * the nickname, loads player data and selects a character. It then uses cheat events to generate
 * equipment for that character's class and sells it, and to set a worth value of 10000 for one
 * item code before selling 100 of it. Each step is a network event whose preTransfer callback
 * fills the request from this object's fields and whose postComplete callback copies the reply
 * back. Credentials, the selected character and the generated items flow from earlier replies into
 * later requests.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client.Test;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using PelveBex.EvilOfDarkness.Protocol.Cheat;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Client;
using System.Linq;

public class EodTestSellItem : EodTestBase
{
	NetworkEventCreateAccount netEventCreateAccountUser;
	/// <summary>
	/// Inspector value. Start replaces it with a default only when it is null or empty.
	/// </summary>
	public string account;

	NetworkEventLoginUserByInput netEventLoginByInput;
	/// <summary>
	/// Set by both the create-account and login replies, so whichever completes later supplies the
	/// credentials that every later request sends.
	/// </summary>
	private ulong userID;
	private ulong authenticationNumber;

	NetworkEventChangeNickname netEventChangeNickname;
	public string nickname;

	NetworkEventGetPlayerData netEventGetPlayerData;
	private Player player;
	private PlayerCharacter[] playerCharacters;

	NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter;
	/// <summary>
	/// Index into playerCharacters. When that slot holds no character, the same number is reused as
	/// the class of a new selection.
	/// </summary>
	public int selectedCharacterSlot;
	private ulong characterID;
	private PlayerCharacter selectedCharacter;

	NetworkEventCheatGenerateRandomItemEquipment netEventGenerateRandomItem;
	/// <summary>
	/// Number of independent random draws, so the same item code can appear more than once.
	/// </summary>
	public int generateItemCount;
	private EquipmentItem[] generatedItems;

	NetworkEventSellItemEquipment netEventSellItemEquipment;
	private ulong[] sellItemEquipments;

	NetworkEventCheatSetupItemWorth netEventGenerateWorth;

	NetworkEventSellItemWorth netEventSellItemWorth;
	private ulong[] sellItemWorthes;

	/// <summary>
	/// Fills defaults only for empty fields, so values set in the inspector are kept.
	/// </summary>
	protected override void Start()
	{
		if (string.IsNullOrEmpty (account)) {
			this.account = "testsellitem";
		}
		if (string.IsNullOrEmpty (nickname)) {
			this.nickname = "패리스힐튼";
		}
	}

	/// <summary>
	/// Each block creates one event, binds its request and reply callbacks and appends it to
	/// networkEventHandlers. The Add order puts every event after the ones whose replies fill the
	/// fields it reads: credentials, then characters, then character ID, then generated items.
	/// </summary>
	protected override void RegisterEventHandlers()
	{
		// AccountUser생성
		{
			netEventCreateAccountUser = new NetworkEventCreateAccount (this);
			netEventCreateAccountUser.preTransfer = CreateAccountUserPreTransfer;
			netEventCreateAccountUser.postComplete = CreateAccountUserPostComplete;
			networkEventHandlers.Add (netEventCreateAccountUser);
		}

		// AccountUser 로그인
		{
			netEventLoginByInput = new NetworkEventLoginUserByInput (this);
			netEventLoginByInput.preTransfer = LoginUserByInputPreTransfer;
			netEventLoginByInput.postComplete = LoginUserByInputPostComplete;
			networkEventHandlers.Add (netEventLoginByInput);
		}

		// Nickname변경
		{
			netEventChangeNickname = new NetworkEventChangeNickname (this);
			netEventChangeNickname.preTransfer = ChangeNicknamePreTransfer;
			netEventChangeNickname.postComplete = ChangeNicknamePostComplete;
			networkEventHandlers.Add (netEventChangeNickname);
		}

		// GetPlayerData
		{
			netEventGetPlayerData = new NetworkEventGetPlayerData (this);
			netEventGetPlayerData.preTransfer = GetPlayerDataPreTransfer;
			netEventGetPlayerData.postComplete = GetPlayerDataPostComplete;
			networkEventHandlers.Add (netEventGetPlayerData);
		}

		// SelectCharacter
		{
			netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter (this);
			netEventSelectPlayerCharacter.preTransfer = SelectPlayerCharacterPreTransfer;
			netEventSelectPlayerCharacter.postComplete = SelectPlayerCharacterPostComplete;
			networkEventHandlers.Add (netEventSelectPlayerCharacter);
		}

		// GenerateItemEquipment
		{
			netEventGenerateRandomItem = new NetworkEventCheatGenerateRandomItemEquipment (this);
			netEventGenerateRandomItem.preTransfer = GenerateItemEquipmentPreTransfer;
			netEventGenerateRandomItem.postComplete = GenerateItemEquipmentPostComplete;
			networkEventHandlers.Add (netEventGenerateRandomItem);
		}

		// SellItemEquipment
		{
			netEventSellItemEquipment = new NetworkEventSellItemEquipment (this);
			netEventSellItemEquipment.preTransfer = SellItemEquipmentPreTransfer;
			netEventSellItemEquipment.postComplete = SellItemEquipmentPostComplete;
			networkEventHandlers.Add (netEventSellItemEquipment);
		}

		// GenerateItemWorth
		{
			netEventGenerateWorth = new NetworkEventCheatSetupItemWorth (this);
			netEventGenerateWorth.preTransfer = GenerateItemWorthPreTransfer;
			netEventGenerateWorth.postComplete = GenerateItemWorthPostComplete;
			networkEventHandlers.Add (netEventGenerateWorth);
		}

		// SellItemWorth
		{
			netEventSellItemWorth = new NetworkEventSellItemWorth (this);
			netEventSellItemWorth.preTransfer = SellItemWorthPreTransfer;
			netEventSellItemWorth.postComplete = SellItemWorthPostComplete;
			networkEventHandlers.Add (netEventSellItemWorth);
		}
	}

	protected override void DoTest()
	{
		base.DoTest ();
	}

	private void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount t = networkEvent as NetworkEventCreateAccount;
		t.account = this.account;
	}

	/// <summary>
	/// Stores the new account's credentials for every request that follows.
	/// </summary>
	private void CreateAccountUserPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount t = networkEvent as NetworkEventCreateAccount;
		this.userID = t.userID;
		this.authenticationNumber = t.authenticationNumber;
	}

	private void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput t = networkEvent as NetworkEventLoginUserByInput;
		t.account = this.account;
	}

	/// <summary>
	/// Overwrites the same fields that account creation set.
	/// </summary>
	private void LoginUserByInputPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput t = networkEvent as NetworkEventLoginUserByInput;
		this.userID = t.userID;
		this.authenticationNumber = t.authenticationNumber;
	}

	private void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname t = networkEvent as NetworkEventChangeNickname;
		t.userID = this.userID;
		t.authenticationNumber = this.authenticationNumber;
		t.nickname = this.nickname;
	}

	/// <summary>
	/// Keeps the nickname from the reply rather than the one that was sent.
	/// </summary>
	private void ChangeNicknamePostComplete(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname t = networkEvent as NetworkEventChangeNickname;
		this.nickname = t.nickname;
	}

	private void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData t = networkEvent as NetworkEventGetPlayerData;
		t.userID = this.userID;
		t.authenticationNumber = this.authenticationNumber;
	}

	/// <summary>
	/// playerCharacters is read by slot in SelectPlayerCharacterPreTransfer.
	/// </summary>
	private void GetPlayerDataPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData t = networkEvent as NetworkEventGetPlayerData;
		this.player = t.Player;
		this.playerCharacters = t.PlayerCharacters;
	}

	private void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter t = networkEvent as NetworkEventSelectPlayerCharacter;
		t.userID = this.userID;
		t.authenticationNumber = this.authenticationNumber;

		// selectedCharacterSlot must be inside the array bounds. A null entry is treated as an
		// empty slot.
		PlayerCharacter character = this.playerCharacters [this.selectedCharacterSlot];
		if (character != null) {
			t.selectCharacterID = character.basicInfo.characterId;
			t.selectCharacterClass = (eCharacterClass)character.basicInfo.characterClass;
		} else {
			t.selectCharacterID = 0;
			t.selectCharacterClass = (eCharacterClass)this.selectedCharacterSlot;
		}
	}

	/// <summary>
	/// selectedCharacter supplies the class filter for item generation, and characterID goes into
	/// every item request.
	/// </summary>
	private void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter t = networkEvent as NetworkEventSelectPlayerCharacter;
		this.characterID = t.selectCharacterID;
		this.selectedCharacter = t.SelectedCharacter;
	}

	private void GenerateItemEquipmentPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCheatGenerateRandomItemEquipment t = networkEvent as NetworkEventCheatGenerateRandomItemEquipment;
		t.userID = this.userID;
		t.authenticationNumber = this.authenticationNumber;
		t.characterID = this.characterID;

		// Keeps only items whose requiredClass, as an int, equals the selected character's class.
		// This needs SelectPlayerCharacterPostComplete to have set selectedCharacter.
		List<Item> items = EodGameDatascriptManager.Get.ItemTable.AllItems.Where (target => (int)target.requiredClass == this.selectedCharacter.basicInfo.characterClass).ToList ();
		List<int> codes = new List<int> (items.Count);
		int remainItemCount = items.Count;
		// UnityEngine.Random.Range with int arguments excludes the upper bound. If lastIndex is 5,
		// for example, itemIndex is one of 0 to 4.
		for (int i = 0; i < this.generateItemCount; ++i) {
			int lastIndex = PelveBex.Utility.IndexInt.Last (remainItemCount);
			int itemIndex = UnityEngine.Random.Range (0, lastIndex);
			Item generateItem = items [itemIndex];
			codes.Add (generateItem.generalTypeCode);
		}
		// When no codes were picked, such as when generateItemCount is 0, null is sent instead of
		// an empty array.
		t.generateItemCodes = codes.Count > 0 ? codes.ToArray () : null;
		t.enhanceGrade = 0;
	}

	private void GenerateItemEquipmentPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCheatGenerateRandomItemEquipment t = networkEvent as NetworkEventCheatGenerateRandomItemEquipment;
		// These server-created items carry the itemId values the equipment sale needs.
		this.generatedItems = t.GenerateItems;
	}

	private void SellItemEquipmentPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventSellItemEquipment t = networkEvent as NetworkEventSellItemEquipment;
		t.userID = this.userID;
		t.authenticationNumber = this.authenticationNumber;
		t.characterID = this.characterID;

		// If generation returned no items, sellItems is left as the event's default.
		if (this.generatedItems != null) {
			// Sells by instance itemId, not by the generalTypeCode used when generating.
			t.sellItems = this.generatedItems.Select (target => target.itemId).ToArray ();
		}
	}

	/// <summary>
	/// The reply is cast but nothing from it is stored. The same holds for the two reply callbacks
	/// below.
	/// </summary>
	private void SellItemEquipmentPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventSellItemEquipment t = networkEvent as NetworkEventSellItemEquipment;
	}

	private void GenerateItemWorthPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCheatSetupItemWorth t = networkEvent as NetworkEventCheatSetupItemWorth;
		t.userID = this.userID;
		t.authenticationNumber = this.authenticationNumber;
		t.characterID = this.characterID;

		// Sets a worth of 10000 for this item code. SellItemWorthPreTransfer sells the same code,
		// so the two literals must change together.
		t.worthes[160000601] = 10000;
	}

	private void GenerateItemWorthPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCheatSetupItemWorth t = networkEvent as NetworkEventCheatSetupItemWorth;
	}

	private void SellItemWorthPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventSellItemWorth t = networkEvent as NetworkEventSellItemWorth;
		t.userID = this.userID;
		t.authenticationNumber = this.authenticationNumber;
		t.characterID = this.characterID;
		// Sells 100 of the worth set up in GenerateItemWorthPreTransfer.
		t.sellItemCode = 160000601;
		t.sellAmount = 100;
	}

	private void SellItemWorthPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventSellItemWorth t = networkEvent as NetworkEventSellItemWorth;
	}
}
