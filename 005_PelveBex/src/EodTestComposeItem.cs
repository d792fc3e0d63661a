/*
 * Scripts a server test that ends in composing two equipment items: create or log in to an
 * account, rename, load the player, select a character, cheat-generate random ring items, read the
 * inventory, cheat-enhance the new items, set item worths, and compose the first two items. Each
 * step is a network event object whose preTransfer handler fills the request from this class's
 * fields and whose postComplete handler copies results back into those fields. The fields are the
 * only state passed between steps. Each request therefore depends on the earlier steps having
 * completed: user ID and authentication number come from account creation or login, the character
 * from selection, and the item IDs from generation.
 */
using System.Linq;
using static PelveBex.EvilOfDarkness.Define.Item;

public class EodTestComposeItem : EodTestBase
{
    PelveBex.EvilOfDarkness.Client.Test.NetworkEventCreateAccount netEventCreateAccountUser = null;
    public string account;
    PelveBex.EvilOfDarkness.Client.Test.NetworkEventLoginUserByInput netEventLoginByInput = null;
    ulong userID;
    ulong authenticationNumber;
    PelveBex.EvilOfDarkness.Client.Test.NetworkEventChangeNickname netEventChangeNickname = null;
    public string nickname;
    PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetPlayerData netEventGetPlayerData = null;
    /// <summary>
    /// -1 means no slot was set in the inspector; Start replaces it with 0, so slot 0's character
    /// is used by default.
    /// </summary>
    public int selectedCharacterSlot = -1;
    PelveBex.EvilOfDarkness.Protocol.Common.Data.Player player;
    PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter[] playerCharacters;
    PelveBex.EvilOfDarkness.Client.Test.NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter = null;
    /// <summary>
    /// Filled from the selection response and sent with the inventory, enhance, worth and compose
    /// requests; item generation uses selectedCharacter's ID instead.
    /// </summary>
    ulong characterID;
    PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter selectedCharacter;
    PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatGenerateRandomItemEquipment netEventGenerateRandomItem;
    /// <summary>
    /// Number of random items requested; Start raises it to at least 2 because composing reads the
    /// first two generated item IDs.
    /// </summary>
    public int generateCount;
    public PelveBex.EvilOfDarkness.Define.Item.eGrade generateGrade;
    /// <summary>
    /// Server-assigned IDs of the items made by the generate step; it is null until that step
    /// returns items, and it feeds both enhancing and composing.
    /// </summary>
    ulong[] generatedItems;
    PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetItemInventory netEventGetItemInventory;
    PelveBex.EvilOfDarkness.Protocol.Common.Data.EquipmentItem[] itemInventory;
    PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatEnhanceItemEquipment netEventEnhanceItem;
    public int enhanceLevel;
    PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatSetupItemWorth netEventSetupWorth;
    PelveBex.EvilOfDarkness.Client.Test.NetworkEventComposeItem netEventComposeItem;

    protected override void Start()
    {
        // The defaults only fill values left empty, so anything set in the inspector before Start
        // runs is kept.
        if (string.IsNullOrEmpty(account))
            account = "testcompose";
        if (string.IsNullOrEmpty(nickname))
            nickname = "아이템베이";
        if (selectedCharacterSlot == -1)
            selectedCharacterSlot = 0;

        // Mathf.Max clamps from below: a value of 0 or 1 becomes 2, and 5 stays 5. A negative
        // enhanceLevel likewise becomes 0.
        generateCount = UnityEngine.Mathf.Max(2, generateCount);
        enhanceLevel = UnityEngine.Mathf.Max(0, enhanceLevel);
    }

    /// <summary>
    /// Each block builds one event, attaches its pre-transfer and post-complete handlers, and adds
    /// it to networkEventHandlers, so the list holds the events in the order the flow needs.
    /// </summary>
    protected override void RegisterEventHandlers()
    {
        #region 계정 생성
        netEventCreateAccountUser = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventCreateAccount(this);
        netEventCreateAccountUser.preTransfer += CreateAccountUserPreTransfer;
        netEventCreateAccountUser.postComplete += CreateAccountUserPostComplete;
        networkEventHandlers.Add(netEventCreateAccountUser);
        #endregion

        #region 계정 로그인
        netEventLoginByInput = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventLoginUserByInput(this);
        netEventLoginByInput.preTransfer += LoginUserByInputPreTransfer;
        netEventLoginByInput.postComplete += LoginUserByInputPostComplete;
        networkEventHandlers.Add(netEventLoginByInput);
        #endregion

        #region 닉네임 변경
        netEventChangeNickname = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventChangeNickname(this);
        netEventChangeNickname.preTransfer += ChangeNicknamePreTransfer;
        netEventChangeNickname.postComplete += ChangeNicknamePostComplete;
        networkEventHandlers.Add(netEventChangeNickname);
        #endregion

        #region 플레이어 정보 획득
        netEventGetPlayerData = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetPlayerData(this);
        netEventGetPlayerData.preTransfer += GetPlayerDataPreTransfer;
        netEventGetPlayerData.postComplete += GetPlayerDataPostComplete;
        networkEventHandlers.Add(netEventGetPlayerData);
        #endregion

        #region 캐릭터 선택
        netEventSelectPlayerCharacter = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventSelectPlayerCharacter(this);
        netEventSelectPlayerCharacter.preTransfer += SelectPlayerCharacterPreTransfer;
        netEventSelectPlayerCharacter.postComplete += SelectPlayerCharacterPostComplete;
        networkEventHandlers.Add(netEventSelectPlayerCharacter);
        #endregion

        #region 아이템 랜덤 획득
        netEventGenerateRandomItem = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatGenerateRandomItemEquipment(this);
        netEventGenerateRandomItem.preTransfer += GenerateItemPreTranfer;
        netEventGenerateRandomItem.postComplete += GenerateItemPostComplete;
        networkEventHandlers.Add(netEventGenerateRandomItem);
        #endregion

        #region 캐릭터 아이템 인벤토리 정보 획득
        netEventGetItemInventory = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetItemInventory(this);
        netEventGetItemInventory.preTransfer += GetItemInventoryPreTransfer;
        netEventGetItemInventory.postComplete += GetItemInventoryPostComplete;
        networkEventHandlers.Add(netEventGetItemInventory);
        #endregion

        #region 아이템 강화
        netEventEnhanceItem = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatEnhanceItemEquipment(this);
        netEventEnhanceItem.preTransfer += EnhanceItemPreTransfer;
        netEventEnhanceItem.postComplete += EnhanceItemPostComplete;
        networkEventHandlers.Add(netEventEnhanceItem);
        #endregion

        #region 아이템 가격설정
        netEventSetupWorth = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatSetupItemWorth(this);
        netEventSetupWorth.preTransfer += SetupWorthPreTransfer;
        netEventSetupWorth.postComplete += SetupWorthPostComplete;
        networkEventHandlers.Add(netEventSetupWorth);
        #endregion

        #region 아이템 합성
        netEventComposeItem = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventComposeItem(this);
        netEventComposeItem.preTransfer += ComposeItemPreTransfer;
        netEventComposeItem.postComplete += ComposeItemPostComplete;
        networkEventHandlers.Add(netEventComposeItem);
        #endregion
    }

    protected override void DoTest()
    {
        base.DoTest();
    }

    /// <summary>
    /// Account creation and login both end by storing userID and authenticationNumber, so whichever
    /// completes last supplies the credentials for every later request.
    /// </summary>
    void CreateAccountUserPreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventCreateAccount;
        _networkEvent.account = this.account;
    }

    void CreateAccountUserPostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventCreateAccount;
        userID = _networkEvent.userID;
        authenticationNumber = _networkEvent.authenticationNumber;
    }

    void LoginUserByInputPreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventLoginUserByInput;
        _networkEvent.account = this.account;
    }

    void LoginUserByInputPostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventLoginUserByInput;
        userID = _networkEvent.userID;
        authenticationNumber = _networkEvent.authenticationNumber;
    }

    void ChangeNicknamePreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventChangeNickname;
        _networkEvent.userID = userID;
        _networkEvent.authenticationNumber = authenticationNumber;
        _networkEvent.nickname = nickname;
    }

    /// <summary>
    /// The nickname field is overwritten with the value held by the event after completion, so
    /// later code sees that value rather than the inspector's.
    /// </summary>
    void ChangeNicknamePostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventChangeNickname;
        nickname = _networkEvent.nickname;
    }

    void GetPlayerDataPreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetPlayerData;
        _networkEvent.userID = userID;
        _networkEvent.authenticationNumber = authenticationNumber;
    }

    /// <summary>
    /// The playerCharacters array stored here is indexed by selectedCharacterSlot in the next step,
    /// so the slot must lie inside its length.
    /// </summary>
    void GetPlayerDataPostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetPlayerData;
        player = _networkEvent.Player;
        playerCharacters = _networkEvent.PlayerCharacters;
    }

    void SelectPlayerCharacterPreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventSelectPlayerCharacter;
        _networkEvent.userID = userID;
        _networkEvent.authenticationNumber = authenticationNumber;

        // A null entry marks an empty slot. In that case the request carries character ID 0 and
        // uses the slot number as the class, so an empty slot 2 sends (eCharacterClass)2.
        var character = playerCharacters[selectedCharacterSlot];
        if(character != null)
        {
            _networkEvent.selectCharacterID = character.basicInfo.characterId;
            _networkEvent.selectCharacterClass = (eCharacterClass)character.basicInfo.characterClass;
        }
        else
        {
            _networkEvent.selectCharacterID = 0;
            _networkEvent.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
        }        
    }

    /// <summary>
    /// characterID and selectedCharacter both come from the response, so the item steps act on the
    /// character the server actually selected.
    /// </summary>
    void SelectPlayerCharacterPostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventSelectPlayerCharacter;
        characterID = _networkEvent.selectCharacterID;
        selectedCharacter = _networkEvent.SelectedCharacter;
    }


    /// <summary>
    /// Builds the list of item codes to generate by picking randomly from the item table, sized by
    /// generateCount.
    /// </summary>
    void GenerateItemPreTranfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatGenerateRandomItemEquipment;
        _networkEvent.userID = userID;
        _networkEvent.authenticationNumber = authenticationNumber;
        // Takes the ID from selectedCharacter, the object stored by the previous step, not from
        // the characterID field.
        _networkEvent.characterID = selectedCharacter.basicInfo.characterId;

        // Keeps only rings whose required class matches the selected character's class byte and
        // whose grade is either generateGrade or None. A table with no matching entry leaves the
        // candidate list empty.
        var GenerateableItems = EodGameDatascriptManager.Get.ItemTable.AllItems.Where(target => ((byte)target.requiredClass == selectedCharacter.basicInfo.characterClass) && ((target.grade == generateGrade) || (target.grade == eGrade.None)) && (target.equipType == eEquipType.accRing)).ToList();

        // The capacity is only an initial size. The list ends with one code per step,
        // generateCount in all, whatever the candidate count.
        var generatedItemCodes = new System.Collections.Generic.List<int>(GenerateableItems.Count);

        var generatableCount = GenerateableItems.Count;
        for (var generatingStep=0; generatingStep<generateCount; generatingStep++)
        {
            var lastIndex = PelveBex.Utility.IndexInt.Last(generatableCount);
            // Unity's integer Random.Range excludes its upper bound, so the index lies from 0 up
            // to lastIndex minus 1. Picks are independent, so the same code can be drawn more than
            // once.
            var randomIndex = UnityEngine.Random.Range(0, lastIndex);

            var randomItem = GenerateableItems[randomIndex];
            generatedItemCodes.Add(randomItem.generalTypeCode);
        }

        // An empty code list is sent as null instead of an empty array.
        _networkEvent.generateItemCodes = generatedItemCodes.Count > 0 ? generatedItemCodes.ToArray() : null;
        _networkEvent.enhanceGrade = 0;//일단 생성시 0, 그 뒤 검증된 강화치로
    }

    void GenerateItemPostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatGenerateRandomItemEquipment;
        // When the response has no items, generatedItems keeps its earlier value, which is null on
        // a first run.
        if (_networkEvent.GenerateItems != null)
        {
            // Only the item IDs are kept, in response order. Index 0 and index 1 later become the
            // compositor and the compositee.
            var list = new System.Collections.Generic.List<ulong>(_networkEvent.GenerateItems.Length);
            foreach (var item in _networkEvent.GenerateItems)
                list.Add(item.itemId);
            generatedItems = list.ToArray();
        }
    }

    void GetItemInventoryPreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetItemInventory;
        _networkEvent.userID = userID;
        _networkEvent.authenticationNumber = authenticationNumber;
        _networkEvent.characterID = characterID;
    }

    /// <summary>
    /// The inventory is stored but no later step in this class reads it.
    /// </summary>
    void GetItemInventoryPostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetItemInventory;
        itemInventory = _networkEvent.ItemInventory;
    }

    void EnhanceItemPreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatEnhanceItemEquipment;
        _networkEvent.userID = userID;
        _networkEvent.authenticationNumber = authenticationNumber;
        _networkEvent.characterID = characterID;
        // The same generatedItems array is sent, so every generated item is targeted at
        // enhanceLevel, which Start clamps to zero or more.
        _networkEvent.targetItems = generatedItems;
        _networkEvent.enhanceLevel = enhanceLevel;        
    }

    /// <summary>
    /// Only the cast happens here; this step stores nothing for later steps.
    /// </summary>
    void EnhanceItemPostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatEnhanceItemEquipment;
    }
    
    /// <summary>
    /// Sets a worth for five hard-coded item codes before composing. Writing the same key twice
    /// would just assign it again.
    /// </summary>
    void SetupWorthPreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatSetupItemWorth;
        _networkEvent.userID = userID;
        _networkEvent.authenticationNumber = authenticationNumber;
        _networkEvent.characterID = characterID;
        _networkEvent.worthes[160001001] = 1000000;
        _networkEvent.worthes[160001002] = 100000;
        _networkEvent.worthes[160000601] = 10000;
        _networkEvent.worthes[160000602] = 10000;
        _networkEvent.worthes[160000603] = 10000;
    }

    /// <summary>
    /// No result is stored; the compose step does not depend on anything from this response.
    /// </summary>
    void SetupWorthPostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatSetupItemWorth;
    }

    /// <summary>
    /// Sends the first generated item as the compositor and the second as the compositee. This
    /// needs generatedItems to hold at least two IDs, which generateCount of 2 or more requests but
    /// the server response decides.
    /// </summary>
    void ComposeItemPreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventComposeItem;
        _networkEvent.userID = userID;
        _networkEvent.authenticationNumber = authenticationNumber;
        _networkEvent.characterID = characterID;
        _networkEvent.compositor = generatedItems[0];
        _networkEvent.compositee = generatedItems[1];
    }

    /// <summary>
    /// The compose result is only cast, not stored, so the test's outcome has to be read from the
    /// event itself.
    /// </summary>
    void ComposeItemPostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
    {
        var _networkEvent = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventComposeItem;
    }
}
