/*
 * Runs a scripted client test against the game server that logs in, picks or creates a character,
 * grants currency, creates one random equipment item and asks the server to enhance it.
 * RegisterEventHandlers builds one network event per step and attaches a preTransfer callback,
 * which fills the outgoing request from fields, and a postComplete callback, which copies response
 * data back into fields. Later steps read what earlier steps stored, such as the user ID,
 * authentication number, character ID, selected character and generated items. These fields only
 * hold usable values if the events complete in the order they are registered.
 */
using System;
using System.Linq;
using UnityEngine;
using PelveBex.EvilOfDarkness.Client.Test;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.Utility;

public class EodTestEnhanceItem : EodTestBase
{
    // 네트워크 응답
	NetworkEventCreateAccount netEventCreateAccountUser = null;
    // 계정 인풋
	public string account = null;
	
	/// <summary>
	/// Both the account-creation and login responses write userID and authenticationNumber, so
	/// whichever of those completes last supplies the credentials for every later request.
	/// </summary>
	NetworkEventLoginUserByInput netEventLoginByInput = null;
	ulong userID = 0;
	ulong authenticationNumber = 0;
	
	NetworkEventChangeNickname netEventChangeNickname = null;
    // 유저이름
	public string nickname = null;
	
	NetworkEventGetPlayerData netEventGetPlayerData = null;
	/// <summary>
	/// Filled from the player-data response; playerCharacters is indexed by selectedCharacterSlot
	/// when choosing a character.
	/// </summary>
	PelveBex.EvilOfDarkness.Protocol.Common.Data.Player player = null;
	PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter[] playerCharacters = null;
	
	NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter = null;
    // 생성할 슬롯번호 ( 캐릭터 클래스와 같은 의미임 )
	public int    selectedCharacterSlot = 0;
	/// <summary>
	/// Taken back from the select-character response, so it holds the server's ID even when a new
	/// character was created with a requested ID of 0.
	/// </summary>
	ulong characterID = 0;
	PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter selectedCharacter = null;
	PelveBex.EvilOfDarkness.Protocol.Common.Data.Material[] materials = null;
	
	NetworkEventCheatSetupItemWorth netEventSetupWorth = null;	
	/// <summary>
	/// Both amounts are computed in SetupWorthPreTransfer and sent as the cheat targets;
	/// essenceAmount persists across runs because it is only overwritten when a matching material
	/// is found.
	/// </summary>
	int gamePlayMoneyAmount = 0;
	int essenceAmount = 0;
	
	NetworkEventCheatGenerateRandomItemEquipment netEventGenerateRandomItem = null;
    int[] generateItemCodes = null;
	PelveBex.EvilOfDarkness.Protocol.Common.Data.EquipmentItem[] generatedItems = null;
	
	NetworkEventEnhanceItem netEventEnhanceItem = null;
    // 강화단계
	public int 	enhanceLevel = 0;
	
	NetworkEventGetItemInventory netEventGetItemInventory = null;
	/// <summary>
	/// Holds the inventory returned by the final step.
	/// </summary>
	PelveBex.EvilOfDarkness.Protocol.Common.Data.EquipmentItem[] itemInventory = null;
    //----------------------------------------------------------------------------
    protected override void Start()
    {
        // Empty Inspector values fall back to fixed defaults so the test can run without setup.
        if (string.IsNullOrEmpty(account))
        {
        	account = "testitemmaster";
        }
        
        if (string.IsNullOrEmpty(nickname))
        {
        	nickname = "마이충";
        }

        // Clamps the requested enhancement level into 1..20: 0 becomes 1, 25 becomes 20, and 7
        // stays 7.
        enhanceLevel = Mathf.Max(enhanceLevel, 1);
        enhanceLevel = Mathf.Min(enhanceLevel, 20);
    }
    //----------------------------------------------------------------------------
    protected override void RegisterEventHandlers()
    {
    	// Each event is created, given its two callbacks and appended to networkEventHandlers; the
    	// appended order matches the data dependencies between steps.
    	netEventCreateAccountUser = new NetworkEventCreateAccount(this);
        netEventCreateAccountUser.preTransfer = CreateAccountUserPreTransfer;
        netEventCreateAccountUser.postComplete = CreateAccountUserPostComplete;
        networkEventHandlers.Add(netEventCreateAccountUser);
        
        netEventLoginByInput = new NetworkEventLoginUserByInput(this);
        netEventLoginByInput.preTransfer = LoginUserByInputPreTransfer;
        netEventLoginByInput.postComplete = LoginUserByInputPostComplete;
        networkEventHandlers.Add(netEventLoginByInput);
        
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
    
        netEventSetupWorth = new NetworkEventCheatSetupItemWorth(this);
        netEventSetupWorth.preTransfer = SetupWorthPreTransfer;
        netEventSetupWorth.postComplete = SetupWorthPostComplete; 
        networkEventHandlers.Add(netEventSetupWorth);
        
        netEventGenerateRandomItem = new NetworkEventCheatGenerateRandomItemEquipment(this);
        netEventGenerateRandomItem.preTransfer = GenerateRandomItemPreTransfer;
        netEventGenerateRandomItem.postComplete = GenerateRandomItemPostComplete; 
        networkEventHandlers.Add(netEventGenerateRandomItem);
        
        netEventEnhanceItem= new NetworkEventEnhanceItem(this);
        netEventEnhanceItem.preTransfer = EnhanceItemPreTransfer;
        netEventEnhanceItem.postComplete = EnhanceItemPostComplete; 
        networkEventHandlers.Add(netEventEnhanceItem);
        
        netEventGetItemInventory = new NetworkEventGetItemInventory(this);
        netEventGetItemInventory.preTransfer = GetItemInventoryPreTransfer;
        netEventGetItemInventory.postComplete = GetItemInventoryPostComplete; 
        networkEventHandlers.Add(netEventGetItemInventory);
    }
    //----------------------------------------------------------------------------
    protected override void DoTest()
    {
        // Adds nothing to the base test run.
        base.DoTest();
    }
    //----------------------------------------------------------------------------
    void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
    {
    	NetworkEventCreateAccount netEvent = networkEvent as NetworkEventCreateAccount;

        netEvent.account = account;
    }
    //----------------------------------------------------------------------------
    void CreateAccountUserPostComplete(INetworkEvent networkEvent)
    {
    	NetworkEventCreateAccount netEvent = networkEvent as NetworkEventCreateAccount;
    	
    	// These credentials are sent with every later request.
    	userID = netEvent.userID;
    	authenticationNumber = netEvent.authenticationNumber;
    }
    //----------------------------------------------------------------------------
    void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
    {
    	NetworkEventLoginUserByInput netEvent = networkEvent as NetworkEventLoginUserByInput;

        netEvent.account = account;
    }
    //----------------------------------------------------------------------------
    void LoginUserByInputPostComplete(INetworkEvent networkEvent)
    {
    	NetworkEventLoginUserByInput netEvent = networkEvent as NetworkEventLoginUserByInput;
    	// Overwrites any values stored by account creation.
    	userID = netEvent.userID;
    	authenticationNumber = netEvent.authenticationNumber;
    }
    //----------------------------------------------------------------------------
    void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
    {
    	NetworkEventChangeNickname netEvent = networkEvent as NetworkEventChangeNickname;

        // Uses the credentials from create-account or login and the nickname set in Start.
        netEvent.userID = userID;
        netEvent.authenticationNumber = authenticationNumber;
        netEvent.nickname = nickname;
    }
    //----------------------------------------------------------------------------
    void ChangeNicknamePostComplete(INetworkEvent networkEvent)
    {
    	NetworkEventChangeNickname netEvent = networkEvent as NetworkEventChangeNickname;
        
        // Reads the nickname back from the event after completion, so the field reflects what the
        // event holds afterward.
        nickname = netEvent.nickname;
    }
    //----------------------------------------------------------------------------
    void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
    {
    	NetworkEventGetPlayerData netEvent = networkEvent as NetworkEventGetPlayerData;
    	
    	netEvent.userID = userID;
    	netEvent.authenticationNumber = authenticationNumber;
    }
    //----------------------------------------------------------------------------
    void GetPlayerDataPostComplete(INetworkEvent networkEvent)
    {
    	NetworkEventGetPlayerData netEvent = networkEvent as NetworkEventGetPlayerData;
    	
    	// The character array is needed before SelectPlayerCharacterPreTransfer, which indexes
    	// into it.
    	player = netEvent.Player;
    	playerCharacters = netEvent.PlayerCharacters;
    }    
    //----------------------------------------------------------------------------
    void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
    {
    	NetworkEventSelectPlayerCharacter netEvent = networkEvent as NetworkEventSelectPlayerCharacter;
    	
    	netEvent.userID = userID;
    	netEvent.authenticationNumber = authenticationNumber;
    	 
        // The slot number doubles as the class value: an existing character in that slot is
        // selected by its ID, while an empty slot requests creation.
        var playerCharacter = playerCharacters[selectedCharacterSlot];
    	
    	if (playerCharacter != null)
    	{
    		// 기존에 생성되어 있는 캐릭터를 선택한다.
    		netEvent.selectCharacterID = playerCharacter.basicInfo.characterId;
    		netEvent.selectCharacterClass = (eCharacterClass)playerCharacter.basicInfo.characterClass;
    	}
    	else
    	{
    		// 캐릭터를 생성한다.
    		netEvent.selectCharacterID = 0;
	    	// A character ID of 0 with a class cast from the slot number asks for a new character;
	    	// slot 2, for example, requests class (eCharacterClass)2.
	    	netEvent.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
    	}
    }    
    //----------------------------------------------------------------------------
    void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
    {
    	NetworkEventSelectPlayerCharacter netEvent = networkEvent as NetworkEventSelectPlayerCharacter;
    	
    	// characterID, selectedCharacter and materials feed the cheat, item generation,
    	// enhancement and inventory requests.
    	characterID = netEvent.selectCharacterID;
    	selectedCharacter = netEvent.SelectedCharacter;
    	materials = netEvent.Materials;
    }    
    //----------------------------------------------------------------------------
    void GenerateRandomItemPreTransfer(INetworkEvent networkEvent)
    {
    	NetworkEventCheatGenerateRandomItemEquipment netEvent = networkEvent as NetworkEventCheatGenerateRandomItemEquipment;
    	
    	netEvent.userID = userID;
    	netEvent.authenticationNumber = authenticationNumber;
    	netEvent.characterID = characterID;
    	
    	// 캐릭터 클래스와 같은 장비를.
    	var equips = EodGameDatascriptManager.Get.ItemTable.AllItems.Where((target) => {
    		// Keeps only items whose required class equals the selected character's class, so
    		// selectedCharacter must already be set.
    		return (eCharacterClass)target.requiredClass == (eCharacterClass)selectedCharacter.basicInfo.characterClass;
    	}).ToList();
    	
    	// If no item matches, generateItemCodes is left untouched on the event.
    	if (equips.Count > 0)
    	{
	    	// 벨트는 없는 아이템이니 -1 처리, 0이 포함되어 있음
	    	int count = IndexInt.Last(equips.Count);
            // Unity's integer Random.Range excludes the upper bound, so rndIndex lies in [0,
            // count); with count 5 it picks 0 through 4.
            int rndIndex = UnityEngine.Random.Range(0, count);
            
            netEvent.generateItemCodes = new[]{equips[rndIndex].generalTypeCode};
    	}
    	
    	// Generated items start at grade 0 so the enhancement step begins from the base grade.
    	netEvent.enhanceGrade = 0;
    }
    //----------------------------------------------------------------------------
    void GenerateRandomItemPostComplete(INetworkEvent networkEvent)
    {
    	NetworkEventCheatGenerateRandomItemEquipment netEvent = networkEvent as NetworkEventCheatGenerateRandomItemEquipment;
    	
        // EnhanceItemPreTransfer reads the first element of this array.
        generatedItems = netEvent.GenerateItems;
    }    
    //----------------------------------------------------------------------------
    void SetupWorthPreTransfer(INetworkEvent networkEvent)
    {
    	NetworkEventCheatSetupItemWorth netEvent = networkEvent as NetworkEventCheatSetupItemWorth;
    	
    	netEvent.userID = userID;
    	netEvent.authenticationNumber = authenticationNumber;
    	netEvent.characterID = characterID;
    	
    	// Starts from the character's current game-play money and raises it only when low: 50000
    	// becomes 10000000, while 200000 is sent unchanged.
    	gamePlayMoneyAmount = selectedCharacter.worthCore.moneyGamePlay;
    	if (gamePlayMoneyAmount < 100000)
    	{
    		gamePlayMoneyAmount = 10000000;
    	}
    	
    	
    	// The money amount is keyed by the general type code of the Bag item type.
    	var bagItem = EodGameDatascriptManager.Get.ItemTable.GetItemType(eEquipType.Bag);
    	netEvent.SetWorth(bagItem.generalTypeCode, gamePlayMoneyAmount);
    	
    	int essenceCode = 150000101;// 에센스
    	var essenceItem = EodGameDatascriptManager.Get.ItemTable.GetData(essenceCode);
    	// Looks up the essence balance among the materials returned when the character was
    	// selected; if materials is null or has no entry with that worth code, essenceAmount keeps
    	// its previous value.
    	if (materials != null)
    	{
    		var material = materials.FirstOrDefault((target) => {
    			return target.worth.worthCode == essenceCode;
    		});
    		
    		if (material != null)
    		{
	    		essenceAmount = material.worth.amount;
    		}
    	}
    	
    	// A balance under 10 is raised to 10000, so a first run that found no essence (still 0)
    	// sends 10000, while a balance of 500 is sent as 500.
    	if (essenceAmount < 10)
    	{
    		essenceAmount = 10000;
        }
    	
    	netEvent.SetWorth(essenceCode, essenceAmount);
    }    
    //----------------------------------------------------------------------------
    void SetupWorthPostComplete(INetworkEvent networkEvent)
    {
    	// Reads nothing from the response, so no later step depends on this event's result.
    	NetworkEventCheatSetupItemWorth netEvent = networkEvent as NetworkEventCheatSetupItemWorth;
    }  
    //----------------------------------------------------------------------------
    void EnhanceItemPreTransfer(INetworkEvent networkEvent)
    {
    	NetworkEventEnhanceItem netEvent = networkEvent as NetworkEventEnhanceItem;

        netEvent.userID = userID;
        netEvent.authenticationNumber = authenticationNumber;
        netEvent.characterID = characterID;
        
        // Enhances the first generated item; if generation stored nothing, itemID is left as the
        // event already had it.
        if (generatedItems != null)
        {
            ulong itemID = generatedItems[0].itemId;
            netEvent.itemID = itemID;
        }
        // The clamped value from Start, always between 1 and 20.
        netEvent.enhanceLevel = enhanceLevel;
    }
    //----------------------------------------------------------------------------
    void EnhanceItemPostComplete(INetworkEvent networkEvent)
    {
    	// Stores nothing from the enhancement response; the next step reads the result back
    	// through the inventory query.
    	NetworkEventEnhanceItem netEvent = networkEvent as NetworkEventEnhanceItem;
    }
    //----------------------------------------------------------------------------
    void GetItemInventoryPreTransfer(INetworkEvent networkEvent)
    {
    	NetworkEventGetItemInventory netEvent = networkEvent as NetworkEventGetItemInventory;
    	
    	// Same credentials and character as the enhancement, so the inventory read reflects that
    	// character's items after the enhancement.
    	netEvent.userID = userID;
    	netEvent.authenticationNumber = authenticationNumber;
    	netEvent.characterID = characterID;
    }
    //----------------------------------------------------------------------------
    void GetItemInventoryPostComplete(INetworkEvent networkEvent)
    {
    	NetworkEventGetItemInventory netEvent = networkEvent as NetworkEventGetItemInventory;
    	
    	// The inventory is kept in a field as the last result of the test run.
    	itemInventory = netEvent.ItemInventory;
    }
}
