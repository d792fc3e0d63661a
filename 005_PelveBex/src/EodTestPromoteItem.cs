/*
 * Drives a scripted client test against the game server that ends with promoting an equipment
 * item. Each network event gets a pre-transfer callback that copies this object's fields into the
 * request and a post-complete callback that stores the reply. The events are added to
 * networkEventHandlers in dependency order: account creation, login, nickname change, player data,
 * character selection, cheat currency setup, random weapon generation, inventory fetch, cheat
 * enhancement, then promotion. The userID and authenticationNumber captured at account creation or
 * login go out with every later request, and the generated item ids feed both enhancement and
 * promotion.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using PelveBex.EvilOfDarkness.Client.Test;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname;
using static PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.GenerateRandomItemEquipment;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupItemWorth;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupEnhanceItemEquipment;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetItemInventory;
using static PelveBex.EvilOfDarkness.Protocol.Game.PromoteItem;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Define.Item;
using static PelveBex.Utility;

/// <summary>
/// The public fields are inspector inputs that shape the requests; the private fields carry server
/// results from one step into the request of a later step.
/// </summary>
public class EodTestPromoteItem : EodTestBase
{
	//----------------------------------------------------------
	// 인스펙터용 변수.

	// 이벤트 핸들러 목록.
	NetworkEventCreateAccount netEventCreateAccountUser;
	/// <summary>
	/// Account name sent by both account creation and login; Start supplies a fixed default when it
	/// is left empty.
	/// </summary>
	public string account;

	NetworkEventLoginUserByInput netEventLoginByInput;
	/// <summary>
	/// Written by both the account-creation and the login completion, so whichever finishes last
	/// supplies the credentials sent afterwards.
	/// </summary>
	ulong userID;
	ulong authenticationNumber;

	NetworkEventChangeNickname netEventChangeNickname;
	public string nickname;

	NetworkEventGetPlayerData netEventGetPlayerData;
	Player player = null;
	/// <summary>
	/// Indexed by selectedCharacterSlot during character selection; a null entry is treated as an
	/// empty slot.
	/// </summary>
	PlayerCharacter[] playerCharacters = null;

	NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter;
	/// <summary>
	/// Slot index into playerCharacters; when that slot is empty, the slot number itself is cast to
	/// the character class to request.
	/// </summary>
	public int selectedCharacterSlot;
	ulong characterID;
	/// <summary>
	/// Supplies the class and id used to filter and generate items, while characterID is what the
	/// currency, inventory, enhance and promote requests send.
	/// </summary>
	PlayerCharacter selectedCharacter;

	NetworkEventCheatSetupItemWorth	netEventSetupWorth;

	NetworkEventCheatGenerateRandomItemEquipment netEventGenerateRandomItem;
	public int generateCount;
	/// <summary>
	/// Items of this grade or of GENERAL grade are both eligible for generation.
	/// </summary>
	public eGrade generateGrade;
	/// <summary>
	/// Server-assigned ids of the items created by the generation cheat, in reply order;
	/// enhancement targets all of them and promotion only the first.
	/// </summary>
	ulong[] generatedItems;

	NetworkEventGetItemInventory netEventGetItemInventory;
	EquipmentItem[] itemInventory;

	NetworkEventCheatEnhanceItemEquipment netEventEnhanceItem;

	NetworkEventPromoteItem netEventProtmoteItem;

	protected override void Start()
	{
		//---------------------------------------------------------------------------
		// 인풋이 정해지지 않은 경우 강제로 수정.
		if (string.IsNullOrEmpty(account)) account = "testitempromo";
		if (string.IsNullOrEmpty(nickname)) nickname = "빡빡이";
		// Only -1 is replaced; any other slot value is kept exactly as entered.
		if (selectedCharacterSlot == -1) selectedCharacterSlot = 0;
		// Clamps the count to at least one, e.g. 0 becomes 1 while 5 stays 5, so generation always
		// asks for one or more items.
		generateCount = Mathf.Max(1, generateCount);
	}

	protected override void RegisterEventHandlers()
	{
		//---------------------------------------------------------------------------
		netEventCreateAccountUser = new NetworkEventCreateAccount(this);
		// Every event is wired the same way: preTransfer fills the outgoing request, postComplete
		// copies results back, and the event is appended to networkEventHandlers, in an order
		// where each step follows the steps whose results it reads.
		netEventCreateAccountUser.preTransfer = CreateAccountUserPreTransfer;
		netEventCreateAccountUser.postComplete = CreateAccountUserPostComplete;
		networkEventHandlers.Add(netEventCreateAccountUser);

		//---------------------------------------------------------------------------
		netEventLoginByInput = new NetworkEventLoginUserByInput(this);
		netEventLoginByInput.preTransfer = LoginUserByInputPreTransfer;
		netEventLoginByInput.postComplete = LoginUserByInputPostComplete;
		networkEventHandlers.Add(netEventLoginByInput);

		//---------------------------------------------------------------------------
		netEventChangeNickname = new NetworkEventChangeNickname(this);
		netEventChangeNickname.preTransfer = ChangeNicknamePreTransfer;
		netEventChangeNickname.postComplete = ChangeNicknamePostComplete;
		networkEventHandlers.Add(netEventChangeNickname);

		//---------------------------------------------------------------------------
		netEventGetPlayerData = new NetworkEventGetPlayerData(this);
		netEventGetPlayerData.preTransfer = GetPlayerDataPreTransfer;
		netEventGetPlayerData.postComplete = GetPlayerDataPostComplete;
		networkEventHandlers.Add(netEventGetPlayerData);

		//---------------------------------------------------------------------------
		netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter(this);
		netEventSelectPlayerCharacter.preTransfer = SelectPlayerCharacterPreTransfer;
		netEventSelectPlayerCharacter.postComplete = SelectPlayerCharacterPostComplete;
		networkEventHandlers.Add(netEventSelectPlayerCharacter);

		//---------------------------------------------------------------------------
		netEventSetupWorth = new NetworkEventCheatSetupItemWorth(this);
		netEventSetupWorth.preTransfer = SetupWorthPreTransfer;
		netEventSetupWorth.postComplete = SetupWorthPostComplete;
		networkEventHandlers.Add(netEventSetupWorth);

		//---------------------------------------------------------------------------
		netEventGenerateRandomItem = new NetworkEventCheatGenerateRandomItemEquipment(this);
		netEventGenerateRandomItem.preTransfer = GenerateItemPreTranfer;
		netEventGenerateRandomItem.postComplete = GenerateItemPostComplete;
		networkEventHandlers.Add(netEventGenerateRandomItem);


		//---------------------------------------------------------------------------
		netEventGetItemInventory = new NetworkEventGetItemInventory(this);
		netEventGetItemInventory.preTransfer = GetItemInventoryPreTransfer;
		netEventGetItemInventory.postComplete = GetItemInventoryPostComplete;
		networkEventHandlers.Add(netEventGetItemInventory);

		//---------------------------------------------------------------------------
		netEventEnhanceItem = new NetworkEventCheatEnhanceItemEquipment(this);
		netEventEnhanceItem.preTransfer = EnhanceItemPreTransfer;
		netEventEnhanceItem.postComplete = EnhanceItemPostComplete;
		networkEventHandlers.Add(netEventEnhanceItem);


		//---------------------------------------------------------------------------
		netEventProtmoteItem = new NetworkEventPromoteItem(this);
		// Appended last because its request reads generatedItems, which only the generation step
		// fills.
		netEventProtmoteItem.preTransfer = PromoteItemPreTransfer;
		netEventProtmoteItem.postComplete = PromoteItemPostComplete;
		networkEventHandlers.Add(netEventProtmoteItem);
	}

	protected override void DoTest()
	{
		base.DoTest();
	}

	void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount concreteEvent = networkEvent as NetworkEventCreateAccount;
		concreteEvent.account = account;
	}

	void CreateAccountUserPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount concreteEvent = networkEvent as NetworkEventCreateAccount;

		// These two values authenticate every later request.
		userID = concreteEvent.userID;
		authenticationNumber = concreteEvent.authenticationNumber;
	}

	void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput concreteEvent = networkEvent as NetworkEventLoginUserByInput;
		concreteEvent.account = account;
	}

	void LoginUserByInputPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput concreteEvent = networkEvent as NetworkEventLoginUserByInput;
		userID = concreteEvent.userID;
		authenticationNumber = concreteEvent.authenticationNumber;
	}

	void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname concreteEvent = networkEvent as NetworkEventChangeNickname;
		// The nickname request is authenticated with the id and number captured at account
		// creation or login.
		concreteEvent.userID = this.userID;
		concreteEvent.authenticationNumber = this.authenticationNumber;
		concreteEvent.nickname = this.nickname;
	}

	void ChangeNicknamePostComplete(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname concreteEvent = networkEvent as NetworkEventChangeNickname;
		// Keeps the nickname as it stands on the event after completion, so later reads of the
		// field see that value.
		nickname = concreteEvent.nickname;
	}

	void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData concreteEvent = networkEvent as NetworkEventGetPlayerData;
		concreteEvent.userID = this.userID;
		concreteEvent.authenticationNumber = this.authenticationNumber;
	}

	void GetPlayerDataPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData concreteEvent = networkEvent as NetworkEventGetPlayerData;
		player = concreteEvent.Player;
		// The character array is kept so selection can pick the entry at selectedCharacterSlot.
		playerCharacters = concreteEvent.PlayerCharacters;
	}

	void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter concreteEvent = networkEvent as NetworkEventSelectPlayerCharacter;
		concreteEvent.userID = this.userID;
		concreteEvent.authenticationNumber = this.authenticationNumber;
		PlayerCharacter targetCharacter = playerCharacters[selectedCharacterSlot];
		// An existing character is selected by its own id and stored class value.
		if (targetCharacter != null)
		{
			concreteEvent.selectCharacterID = targetCharacter.basicInfo.characterId;
			concreteEvent.selectCharacterClass = (eCharacterClass)targetCharacter.basicInfo.characterClass;
		}
		else 
		{
			// With no character in the slot, id 0 is sent and the slot number stands in for the
			// class, e.g. an empty slot 2 requests class value 2 with id 0.
			concreteEvent.selectCharacterID = 0;
			concreteEvent.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
		}
	}

	void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter concreteEvent = networkEvent as NetworkEventSelectPlayerCharacter;
		// characterID is read back from the event after completion and becomes the character id
		// sent by the currency, inventory, enhance and promote requests.
		characterID = concreteEvent.selectCharacterID;
		selectedCharacter = concreteEvent.SelectedCharacter;
	}

	void SetupWorthPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCheatSetupItemWorth concreteEvent = networkEvent as NetworkEventCheatSetupItemWorth;
		concreteEvent.userID = this.userID;
		concreteEvent.authenticationNumber = this.authenticationNumber;
		// Depends on characterID from character selection, so this step has to run after it.
		concreteEvent.characterID = this.characterID;

		// 강화 레벨 10단계까지 금액을 늘려두자.
		concreteEvent.worthes[(int)eWorthType.ENHANCE10_SILVER] = 10000;
		// Only these three worth slots are written; every other entry keeps whatever the event
		// already holds.
		concreteEvent.worthes[(int)eWorthType.ENHANCE10_GOLD] = 10000;
		concreteEvent.worthes[(int)eWorthType.ENHANCE10_PLATINUM] = 10000;
	}

	void SetupWorthPostComplete(INetworkEvent networkEvent)
	{
		// Nothing is read back from this reply.
		NetworkEventCheatSetupItemWorth concreteEvent = networkEvent as NetworkEventCheatSetupItemWorth;
	}

	void GenerateItemPreTranfer(INetworkEvent networkEvent)
	{
		NetworkEventCheatGenerateRandomItemEquipment concreteEvent = networkEvent as NetworkEventCheatGenerateRandomItemEquipment;
		concreteEvent.userID = this.userID;
		concreteEvent.authenticationNumber = this.authenticationNumber;
		// Uses selectedCharacter rather than characterID, so the selection reply must already be
		// stored.
		concreteEvent.characterID = selectedCharacter.basicInfo.characterId;

		// Builds the candidate list from the item table: weapons whose required class matches the
		// selected character and whose grade is generateGrade or GENERAL.
		List<PelveBex.EvilOfDarkness.GameDatascript.Item> itemSheet = EodGameDatascriptManager.Get.ItemTable.AllItems
			.Where(target => {
				// requiredClass is cast to int because the character's class is stored as an int.
				bool isClassMatch = (int)target.requiredClass == selectedCharacter.basicInfo.characterClass;
				bool isGradeMatch = target.grade == generateGrade || target.grade == eGrade.GENERAL;
				bool isWeapon = target.equipType == eEquipType.WEAPON;

				return isClassMatch && isGradeMatch && isWeapon;
			})
			.ToList();

		List<int> generateItemCodes = new List<int>(itemSheet.Count); // 최대 사이즈로 우선 잡는다 . 어차피 인덱스를 가지고 뽑을 거니까.
		int itemNumber = itemSheet.Count;
		// Each pass picks one candidate independently, so the same item code can appear more than
		// once; the list capacity is only a starting size and grows if generateCount exceeds it.
		for (int generateItemLoop = 0; generateItemLoop < generateCount; generateItemLoop++)
		{
			int itemIndex = IndexInt.Last(itemNumber);

			// With int arguments, Unity's Random.Range returns a value from 0 up to but not
			// including itemIndex.
			int randomItemIndex = Random.Range(0, itemIndex);
			PelveBex.EvilOfDarkness.GameDatascript.Item targetItem = itemSheet[randomItemIndex];
			// Only the item's generalTypeCode is sent, not the table entry itself.
			generateItemCodes.Add(targetItem.generalTypeCode);
		}

		// The null branch applies only when generateCount is below 1, which the clamp in Start
		// prevents once it has run.
		concreteEvent.generateItemCodes = generateItemCodes.Count > 0 ? generateItemCodes.ToArray() : null;
		concreteEvent.enhanceGrade = 0;			// 0으로 지정해서 일반으로 생성.
	}

	void GenerateItemPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCheatGenerateRandomItemEquipment concreteEvent = networkEvent as NetworkEventCheatGenerateRandomItemEquipment;
		// When the reply has no items, generatedItems keeps its previous value, which is null
		// until a generation reply with items has been stored.
		if (concreteEvent.GenerateItems != null)
		{
			List<ulong> generatedItemIDs = new List<ulong>(concreteEvent.GenerateItems.Length);
			foreach (EquipmentItem generateItem in concreteEvent.GenerateItems)
			{
				// Only each item's server id is kept; enhancement and promotion refer to items by
				// id.
				generatedItemIDs.Add(generateItem.itemId);
			}
			generatedItems = generatedItemIDs.ToArray();
		}
	}

	void GetItemInventoryPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventGetItemInventory concreteEvent = networkEvent as NetworkEventGetItemInventory;
		concreteEvent.userID = this.userID;
		concreteEvent.authenticationNumber = this.authenticationNumber;
		// The inventory is requested for the character picked during selection.
		concreteEvent.characterID = this.characterID;
	}

	void GetItemInventoryPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventGetItemInventory concreteEvent = networkEvent as NetworkEventGetItemInventory;
		// Stores the fetched inventory; no later step in this test reads it.
		itemInventory = concreteEvent.ItemInventory;
	}
	
	void EnhanceItemPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCheatEnhanceItemEquipment concreteEvent = networkEvent as NetworkEventCheatEnhanceItemEquipment;
		concreteEvent.userID = this.userID;
		concreteEvent.authenticationNumber = this.authenticationNumber;
		concreteEvent.characterID = this.characterID;
		// Hands over the generatedItems array itself, so every generated item is a target.
		concreteEvent.targetItems = generatedItems;
		concreteEvent.enhanceLevel = 20;			// 20으로 달성을 시도해본다.
	}

	void EnhanceItemPostComplete(INetworkEvent networkEvent)
	{
		// Nothing is read back from this reply.
		NetworkEventEnhanceItem concreteEvent = networkEvent as NetworkEventEnhanceItem;
	}

	void PromoteItemPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventPromoteItem concreteEvent = networkEvent as NetworkEventPromoteItem;
		concreteEvent.userID = this.userID;
		concreteEvent.authenticationNumber = this.authenticationNumber;
		concreteEvent.characterID = this.characterID;
		// Needs at least one generated id; only the first one is promoted, after the enhancement
		// step has been requested for all of them.
		concreteEvent.targetItemID = generatedItems[0];
	}

	void PromoteItemPostComplete(INetworkEvent networkEvent)
	{
		// Nothing is read back from the promotion reply.
		NetworkEventPromoteItem concreteEvent = networkEvent as NetworkEventPromoteItem;
	}
}
