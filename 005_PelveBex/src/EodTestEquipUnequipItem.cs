/*
 * Runs a scripted client test that takes one account through creation, login, nickname change,
 * character selection and item generation, and then equips and unequips an item. Each step is a
 * network event object. Its preTransfer hook copies the test's current fields into the request,
 * and its postComplete hook copies the reply back into fields. Those fields are the state the
 * steps share: the user ID and authentication number go into every later request, the character ID
 * goes into the item requests, and the generated items feed equip and unequip. Executing the
 * registered events is left to the base class.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using Facebook.Unity;
using PelveBex.EvilOfDarkness.Client.Test;

public class EodTestEquipUnequipItem : EodTestBase
{
	private NetworkEventCreateAccount netEventCreateAccountUser;
	public string account;
	private NetworkEventLoginUserByInput netEventLoginByInput;
	/// <summary>
	/// Both the create-account and login replies write this pair, so whichever completes last sets
	/// the values that every other request sends.
	/// </summary>
	private ulong userID;
	private ulong authenticationNumber;
	private NetworkEventChangeNickname netEventChangeNickname;
	public string nickname;
	private NetworkEventGetPlayerData netEventGetPlayerData;
	private Player player;
	/// <summary>
	/// Indexed by selectedCharacterSlot during selection. A null entry means that slot has no
	/// character yet.
	/// </summary>
	private PlayerCharacter[] playerCharacters;
	private NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter;
	/// <summary>
	/// Index into playerCharacters. When that slot is empty, the same number is also cast to
	/// eCharacterClass as the class to request.
	/// </summary>
	public int selectedCharacterSlot;
	/// <summary>
	/// Filled by the selection step and sent with the item generation, inventory, equip and unequip
	/// requests.
	/// </summary>
	private ulong characterID;
	private PlayerCharacter selectedCharacter;
	private NetworkEventCheatGenerateRandomItemEquipment netEventGenerateRandomItem;
	/// <summary>
	/// Item codes sent to the cheat generator. Start supplies a single default code when the
	/// inspector leaves this empty.
	/// </summary>
	public int[] generateItemCodes;
	/// <summary>
	/// Only element 0 is read, as the item to equip and then unequip.
	/// </summary>
	private EquipmentItem[] generatedItems;
	private NetworkEventGetItemInventory netEventGetItemInventory;
	/// <summary>
	/// Equip and unequip are two separate instances of one event type; their preTransfer hooks
	/// differ only in the equip flag.
	/// </summary>
	private NetworkEventToggleItem netEventEquipItem;
	private NetworkEventToggleItem netEventUnequipItem;

	protected override void Start()
	{
		// Defaults apply only when the inspector left a value unset. An empty generateItemCodes
		// array counts as unset.
		if(string.IsNullOrEmpty(account))
		{
            account = "testgetinven";
		}
		if(string.IsNullOrEmpty(nickname))
		{
			nickname = "김정은";
		}
		if(generateItemCodes is null || generateItemCodes.Length == 0)
		{
            generateItemCodes = new int[] { 151501003 };
        }
	}
	/// <summary>
	/// Builds one event object per step, attaches its two hooks, and adds it to
	/// networkEventHandlers, the list the base class works from.
	/// </summary>
	protected override void RegisterEventHandlers()
	{
		// 계정 생성
		netEventCreateAccountUser = new NetworkEventCreateAccount(this);
        netEventCreateAccountUser.preTransfer = CreateAccountUserPreTransfer;
		netEventCreateAccountUser.postComplete = CreateAccountUserPostComplete;
		networkEventHandlers.Add(netEventCreateAccountUser);
		// 로그인
		netEventLoginByInput = new NetworkEventLoginUserByInput(this);
        netEventLoginByInput.preTransfer = LoginUserByInputPreTransfer;
		netEventLoginByInput.postComplete = LoginUserByInputPostComplete;
		networkEventHandlers.Add(netEventLoginByInput);
		// 닉네임 변경
		netEventChangeNickname = new NetworkEventChangeNickname(this);
        netEventChangeNickname.preTransfer = ChangeNicknamePreTransfer;
		netEventChangeNickname.postComplete = ChangeNicknamePostComplete;
		networkEventHandlers.Add(netEventChangeNickname);
		// 플레이어 데이터 얻어오기
		netEventGetPlayerData = new NetworkEventGetPlayerData(this);
        netEventGetPlayerData.preTransfer = GetPlayerDataPreTransfer;
		netEventGetPlayerData.postComplete = GetPlayerDataPostComplete;
		networkEventHandlers.Add(netEventGetPlayerData);
		// 캐릭터 선택
		netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter(this);
        netEventSelectPlayerCharacter.preTransfer = SelectPlayerCharacterPreTransfer;
		netEventSelectPlayerCharacter.postComplete = SelectPlayerCharacterPostComplete;
		networkEventHandlers.Add(netEventSelectPlayerCharacter);
		// 아이템 생성
		netEventGenerateRandomItem = new NetworkEventCheatGenerateRandomItemEquipment(this);
		netEventGenerateRandomItem.preTransfer = CheatGenerateRandomItemPreTransfer;
		netEventGenerateRandomItem.postComplete = CheatGenerateRandomItemPostComplete;
		networkEventHandlers.Add(netEventGenerateRandomItem);
		// 인벤토리 얻기
		netEventGetItemInventory = new NetworkEventGetItemInventory(this);
		netEventGetItemInventory.preTransfer = GetItemInventoryPreTransfer;
		netEventGetItemInventory.postComplete = GetItemInventoryPostComplete;
		networkEventHandlers.Add(netEventGetItemInventory);
		// 아이템 장착
		netEventEquipItem = new NetworkEventToggleItem(this);
		netEventEquipItem.preTransfer = EquipItemPreTransfer;
		netEventEquipItem.postComplete = EquipItemPostComplete;
		networkEventHandlers.Add(netEventEquipItem);
		// 아이템 해제
		netEventUnequipItem = new NetworkEventToggleItem(this);
		netEventUnequipItem.preTransfer = UnequipItemPreTransfer;
		netEventUnequipItem.postComplete = UnequipItemPostComplete;
		networkEventHandlers.Add(netEventUnequipItem);
	}
	/// <summary>
	/// Adds nothing to the base run. How and when the registered events fire is decided by the base
	/// class.
	/// </summary>
	protected override void DoTest()
	{
			base.DoTest();
	}
	//================================================================================
	// 계정 생성
	//================================================================================
	void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
	{
        NetworkEventCreateAccount netEvent = networkEvent as NetworkEventCreateAccount;
		// The account name is the only field this test sets on the create request.
		netEvent.account = account;
    }
    void CreateAccountUserPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount netEvent = networkEvent as NetworkEventCreateAccount;
		// The new user's identity is kept so that the later requests can authenticate.
		userID = netEvent.userID;
		authenticationNumber = netEvent.authenticationNumber;
    }
	//================================================================================
	// 로그인
	//================================================================================
	void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
	{
        NetworkEventLoginUserByInput netEvent = networkEvent as NetworkEventLoginUserByInput;
		netEvent.account = account;
    }
    void LoginUserByInputPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput netEvent = networkEvent as NetworkEventLoginUserByInput;
		// Replaces the pair stored by account creation, so requests after login carry the login
		// session's values.
		userID = netEvent.userID;
		authenticationNumber = netEvent.authenticationNumber;
    }
	//================================================================================
	// 닉네임 변경
	//================================================================================
	void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
	{
        NetworkEventChangeNickname netEvent = networkEvent as NetworkEventChangeNickname;
		netEvent.userID = userID;
		netEvent.authenticationNumber = authenticationNumber;
		// Sends the current nickname, which is the inspector value or the default from Start.
		netEvent.nickname = nickname;
    }
    void ChangeNicknamePostComplete(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname netEvent = networkEvent as NetworkEventChangeNickname;
		// Keeps the nickname as the event holds it after completion rather than the value that was
		// requested.
		nickname = netEvent.nickname;
    }
	//================================================================================
	// 플레이어 데이터 얻어오기
	//================================================================================
	void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
	{
        NetworkEventGetPlayerData netEvent = networkEvent as NetworkEventGetPlayerData;
		netEvent.userID = userID;
		netEvent.authenticationNumber = authenticationNumber;
    }
    void GetPlayerDataPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData netEvent = networkEvent as NetworkEventGetPlayerData;
		player = netEvent.Player;
		// This array is what the selection step indexes with selectedCharacterSlot.
		playerCharacters = netEvent.PlayerCharacters;
    }
	//================================================================================
	// 캐릭터 선택
	//================================================================================
	void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
	{
        NetworkEventSelectPlayerCharacter netEvent = networkEvent as NetworkEventSelectPlayerCharacter;
		netEvent.userID = userID;
		netEvent.authenticationNumber = authenticationNumber;
		PlayerCharacter basicCharacter = playerCharacters[selectedCharacterSlot];
		// An empty slot sends character ID 0 with the slot number as the class. For example, an
		// empty slot 2 sends ID 0 and (eCharacterClass)2. A filled slot sends that character's own
		// ID and class.
		if(basicCharacter is null)
		{
			netEvent.selectCharacterID = 0;
			netEvent.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
		}
		else
        {
			netEvent.selectCharacterID = basicCharacter.basicInfo.characterId;
			netEvent.selectCharacterClass = (eCharacterClass)basicCharacter.basicInfo.characterClass;
		}
    }
    void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter netEvent = networkEvent as NetworkEventSelectPlayerCharacter;
		// Read back from the event after completion, so characterID holds whatever value the
		// selection step left in selectCharacterID.
		characterID = netEvent.selectCharacterID;
		selectedCharacter = netEvent.SelectedCharacter;
    }
	//================================================================================
	// 아이템 생성
	//================================================================================
	void CheatGenerateRandomItemPreTransfer(INetworkEvent networkEvent)
	{
        NetworkEventCheatGenerateRandomItemEquipment netEvent = networkEvent as NetworkEventCheatGenerateRandomItemEquipment;
		netEvent.userID = userID;
		netEvent.authenticationNumber = authenticationNumber;
		// Generated items are tied to the character chosen in the selection step, so that step's
		// characterID must already be set.
		netEvent.characterID = characterID;
		netEvent.generateItemCodes = generateItemCodes;
		// The enhance grade is fixed at 0; only the item codes vary between runs.
		netEvent.enhanceGrade = 0;
    }
    void CheatGenerateRandomItemPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCheatGenerateRandomItemEquipment netEvent = networkEvent as NetworkEventCheatGenerateRandomItemEquipment;
		// Stored for the equip and unequip steps, which both read element 0.
		generatedItems = netEvent.GenerateItems;
    }
	//================================================================================
	// 인벤토리 얻기
	//================================================================================
	void GetItemInventoryPreTransfer(INetworkEvent networkEvent)
	{
        NetworkEventGetItemInventory netEvent = networkEvent as NetworkEventGetItemInventory;
		netEvent.userID = userID;
		netEvent.authenticationNumber = authenticationNumber;
		// Uses the same user, session and character as the generation step, so the inventory
		// request concerns the character that just received the items.
		netEvent.characterID = characterID;
    }
    void GetItemInventoryPostComplete(INetworkEvent networkEvent)
    {
        // Nothing from the inventory reply is copied into this test's fields.
        NetworkEventGetItemInventory netEvent = networkEvent as NetworkEventGetItemInventory;
    }
	//================================================================================
	// 아이템 장착
	//================================================================================
	void EquipItemPreTransfer(INetworkEvent networkEvent)
	{
        NetworkEventToggleItem netEvent = networkEvent as NetworkEventToggleItem;
		netEvent.userID = userID;
		netEvent.authenticationNumber = authenticationNumber;
		netEvent.characterID = characterID;
		// Equip and unequip both target generatedItems[0], so the unequip step acts on the same
		// item this step equips.
		netEvent.itemID = generatedItems[0].itemId;
		netEvent.equip = true;
    }
    void EquipItemPostComplete(INetworkEvent networkEvent)
    {
        // The equip reply leaves the test's fields unchanged.
        NetworkEventToggleItem netEvent = networkEvent as NetworkEventToggleItem;
    }
	//================================================================================
	// 아이템 해제
	//================================================================================
	void UnequipItemPreTransfer(INetworkEvent networkEvent)
	{
        NetworkEventToggleItem netEvent = networkEvent as NetworkEventToggleItem;
		netEvent.userID = userID;
		netEvent.authenticationNumber = authenticationNumber;
		netEvent.characterID = characterID;
		netEvent.itemID = generatedItems[0].itemId;
		// Sends the same request as equip, with the flag cleared.
		netEvent.equip = false;
    }
    void UnequipItemPostComplete(INetworkEvent networkEvent)
    {
        // As with equip, nothing from this reply is stored.
        NetworkEventToggleItem netEvent = networkEvent as NetworkEventToggleItem;
    }
}
