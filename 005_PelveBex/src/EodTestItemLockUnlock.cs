/*
 * Runs a scripted server test on one character. It creates a temporary account, logs in, renames
 * the player, loads player data and selects a character, then uses a cheat request to generate one
 * random equipment item. It locks that item, reads the inventory, unlocks the item and reads the
 * inventory again. For each step, the preTransfer callback fills the outgoing event from this
 * component's fields and the postComplete callback copies the reply back into them. Those fields
 * are the only state passed between steps, so the steps must complete in the order they are
 * registered.
 */
using PelveBex.EvilOfDarkness.Client.Test;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.GenerateRandomItemEquipment;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetItemInventory;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData;
using static PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter;
using static PelveBex.EvilOfDarkness.Protocol.Game.ToggleLockItem;
using static PelveBex.Utility;
using System.Linq;
using UnityEngine;

public class EodTestItemLockUnlock : EodTestBase
{
    #region Create Temp Account

    private NetworkEventCreateAccount netEventCreateAccountUser;
    /// <summary>
    /// Name of the temporary account used by both account creation and login; Start fills in a
    /// default when it is left empty.
    /// </summary>
    public string account;
    #endregion


    #region LoginUserByInput

    private NetworkEventLoginUserByInput netEventLoginByInput;
    /// <summary>
    /// Written by both the create-account and the login replies, so the login values replace the
    /// creation values. Every later request sends this pair as its credentials.
    /// </summary>
    private ulong userID;
    private ulong authenticationNumber;
    #endregion

    #region ChangeNickname
    private NetworkEventChangeNickname netEventChangeNickname;
    public string nickname;
    #endregion


    #region GetPlayerData
    private NetworkEventGetPlayerData netEventGetPlayerData;
    private Player player;
    private PlayerCharacter[] playerCharacters;
    #endregion


    #region SelectPlayerCharacter
    private NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter;
    /// <summary>
    /// Index into playerCharacters for the character to select. If that slot is empty, the index is
    /// also cast to the character class to request.
    /// </summary>
    public int selectedCharacterSlot;
    private ulong characterID;
    private PlayerCharacter selectedCharacter;
    #endregion

    #region GenerateItem(Cheat)

    private NetworkEventCheatGenerateRandomItemEquipment netEventGenerateItem;
    public int[] generateItemCodes;
    /// <summary>
    /// Filled from the cheat reply. Element 0 is the item that both the lock and the unlock
    /// requests target, so the generate step must return at least one item.
    /// </summary>
    public EquipmentItem[] generatedItems;

    #endregion


    #region LockItem

    private NetworkEventToggleLockItem netEventLockItem;
    // lock item
    private ulong lockedItemID;
    #endregion


    #region GetItemInventory 
    private NetworkEventGetItemInventory netEventGetItemInventory;
    /// <summary>
    /// Overwritten by each inventory reply, so after the last step it holds the inventory read
    /// after unlocking.
    /// </summary>
    private EquipmentItem[] itemInventory;
    #endregion


    #region UnlockItem
    // unlock item
    private NetworkEventToggleLockItem netEventUnlockItem;

    private ulong UnlockedItemID;

    #endregion

    /// <summary>
    /// Fills defaults for any account or nickname left empty, so the test can run without
    /// configuring these fields first.
    /// </summary>
    protected override void Start()
    {
        if (string.IsNullOrEmpty(this.account))
            this.account = "testitemlock";
        if (string.IsNullOrEmpty(this.nickname))
            this.nickname = "불지옥맛";
    }

    /// <summary>
    /// Adds one handler per step to networkEventHandlers. The list order is the order the test
    /// depends on, because each preTransfer reads fields that an earlier postComplete wrote.
    /// </summary>
    protected override void RegisterEventHandlers()
    {
        // CreateAccount
        this.netEventCreateAccountUser = new NetworkEventCreateAccount(this);
        this.netEventCreateAccountUser.preTransfer = this.CreateAccountUserPreTransfer;
        this.netEventCreateAccountUser.postComplete = this.CreateAccountUserPostComplete;
        this.networkEventHandlers.Add(this.netEventCreateAccountUser);
        // LoginUserByInput
        this.netEventLoginByInput = new NetworkEventLoginUserByInput(this);
        this.netEventLoginByInput.preTransfer = this.LoginUserByInputPreTransfer;
        this.netEventLoginByInput.postComplete = this.LoginUserByInputPostComplete;
        this.networkEventHandlers.Add(this.netEventLoginByInput);

        // ChangeNickname
        this.netEventChangeNickname = new NetworkEventChangeNickname(this);
        this.netEventChangeNickname.preTransfer = this.ChangeNicknamePreTransfer;
        this.netEventChangeNickname.postComplete = this.ChangeNicknamePostComplete;
        this.networkEventHandlers.Add(this.netEventChangeNickname);

        // GetPlayerData
        this.netEventGetPlayerData = new NetworkEventGetPlayerData(this);
        this.netEventGetPlayerData.preTransfer = this.GetPlayerDataPreTransfer;
        this.netEventGetPlayerData.postComplete = this.GetPlayerDataPostComplete;
        this.networkEventHandlers.Add(this.netEventGetPlayerData);

        // SelectPlayerCharacter
        this.netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter(this);
        this.netEventSelectPlayerCharacter.preTransfer = this.SelectPlayerCharacterPreTransfer;
        this.netEventSelectPlayerCharacter.postComplete = this.SelectPlayerCharacterPostComplete;
        this.networkEventHandlers.Add(this.netEventSelectPlayerCharacter);

        // GenerateItem (cheat)
        this.netEventGenerateItem = new NetworkEventCheatGenerateRandomItemEquipment(this);
        this.netEventGenerateItem.preTransfer = this.GenerateItemPreTransfer;
        this.netEventGenerateItem.postComplete = this.GenerateItemPostComplete;
        this.networkEventHandlers.Add(this.netEventGenerateItem);

        // LockItem
        this.netEventLockItem = new NetworkEventToggleLockItem(this);
        this.netEventLockItem.preTransfer = this.LockItemPreTransfer;
        this.netEventLockItem.postComplete = this.LockItemPostComplete;
        this.networkEventHandlers.Add(this.netEventLockItem);

        // GetItemInventory
        this.netEventGetItemInventory = new NetworkEventGetItemInventory(this);
        this.netEventGetItemInventory.preTransfer = this.GetItemInventoryPreTransfer;
        this.netEventGetItemInventory.postComplete = this.GetItemInventoryPostComplete;
        this.networkEventHandlers.Add(this.netEventGetItemInventory);

        // UnlockItem
        this.netEventUnlockItem = new NetworkEventToggleLockItem(this);
        this.netEventUnlockItem.preTransfer = this.UnlockItemPreTransfer;
        this.netEventUnlockItem.postComplete = this.UnlockItemPostComplete;
        this.networkEventHandlers.Add(this.netEventUnlockItem);

        // GetItemInventory
        this.networkEventHandlers.Add(this.netEventGetItemInventory);

    }


    /// <summary>
    /// Adds no steps of its own and defers entirely to the base test run.
    /// </summary>
    protected override void DoTest()
    {
        base.DoTest();
    }
    /// <summary>
    /// Description:
    /// - 테스트용 임시 유저 생성 서버에 계정 데이터
    /// Args / Rets:
    /// - None / None
    /// </summary>
    private void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
    {
        // Each callback casts the event it receives back to the type it was registered on. A
        // mismatched event would make the cast return null, and the next field access would throw.
        var evt = networkEvent as NetworkEventCreateAccount;
        evt.account = this.account;
    }

    private void CreateAccountUserPostComplete(INetworkEvent networkEvent)
    {
        var evt = networkEvent as NetworkEventCreateAccount;
        // Stores the credentials from account creation so that login-independent steps have values
        // even before the login reply arrives.
        this.userID = evt.userID;
        this.authenticationNumber = evt.authenticationNumber;
    }
    /// <summary>
    /// Description:
    /// - 유저 로그인_input
    /// Args / Rets:
    /// - None / None
    /// </summary>
    private void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
    {
        var evt = networkEvent as NetworkEventLoginUserByInput;
        evt.account = this.account;
    }

    private void LoginUserByInputPostComplete(INetworkEvent networkEvent)
    {
        var evt = networkEvent as NetworkEventLoginUserByInput;
        // These login values overwrite the ones from account creation and are the credentials used
        // for the rest of the test.
        this.userID = evt.userID;
        this.authenticationNumber = evt.authenticationNumber;
    }
    /// <summary>
    /// Description:
    /// - 닉네임 변경
    /// Args / Rets:
    /// - None / None
    /// </summary>
    private void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
    {
        var evt = networkEvent as NetworkEventChangeNickname;
        evt.userID = this.userID;
        evt.authenticationNumber = this.authenticationNumber;
        // Sends the nickname from the inspector, or the default set in Start.
        evt.nickname = this.nickname;
    }

    private void ChangeNicknamePostComplete(INetworkEvent networkEvent)
    {
        var evt = networkEvent as NetworkEventChangeNickname;
        // Keeps the nickname echoed in the reply so the field matches what the server holds.
        this.nickname = evt.nickname;
    }
    /// <summary>
    /// Description:
    /// - 플레이어 데이터
    /// Args / Rets:
    /// - None / None
    /// </summary>
    private void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
    {
        var evt = networkEvent as NetworkEventGetPlayerData;
        evt.userID = this.userID;
        evt.authenticationNumber = this.authenticationNumber;
    }

    private void GetPlayerDataPostComplete(INetworkEvent networkEvent)
    {
        var evt = networkEvent as NetworkEventGetPlayerData;
        this.player = evt.Player;
        // Keeps the character array so the select step can index it by selectedCharacterSlot.
        this.playerCharacters = evt.PlayerCharacters;
    }
    /// <summary>
    /// Description:
    /// - 플레이어 캐릭터 선택
    /// Args / Rets:
    /// - None / None
    /// </summary>
    private void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
    {
        var evt = networkEvent as NetworkEventSelectPlayerCharacter;
        evt.userID = this.userID;
        evt.authenticationNumber = this.authenticationNumber;

        // Requires playerCharacters to be loaded and selectedCharacterSlot to be inside its
        // bounds; otherwise indexing throws before the null check runs.
        var playerCharacter = this.playerCharacters[this.selectedCharacterSlot];
        if (playerCharacter != null)
        {
            // For an occupied slot, sends the stored character's ID and class unchanged.
            evt.selectCharacterID = playerCharacter.basicInfo.characterId;
            evt.selectCharacterClass = (eCharacterClass)playerCharacter.basicInfo.characterClass;
        }
        else
        {
            // For an empty slot, sends ID 0 and uses the slot index as the class. For example, an
            // empty slot 2 sends (eCharacterClass)2.
            evt.selectCharacterID = 0;
            evt.selectCharacterClass = (eCharacterClass)this.selectedCharacterSlot;
        }
    }

    private void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
    {
        var evt = networkEvent as NetworkEventSelectPlayerCharacter;
        // These two values are used by all remaining requests: characterID identifies the
        // character, and selectedCharacter's class filters the items that can be generated.
        this.characterID = evt.selectCharacterID;
        this.selectedCharacter = evt.SelectedCharacter;
    }
    /// <summary>
    /// Description:
    /// - generate item for lock item (cheat)
    /// Args / Rets:
    /// - None / None
    /// </summary>
    private void GenerateItemPreTransfer(INetworkEvent networkEvent)
    {
        var evt = networkEvent as NetworkEventCheatGenerateRandomItemEquipment;
        evt.userID = this.userID;
        evt.authenticationNumber = this.authenticationNumber;
        evt.characterID = this.characterID;

        // Keeps only table items whose required class equals the selected character's class. This
        // step needs the select step's reply to have set selectedCharacter.
        var items = EodGameDatascriptManager.Get.ItemTable.AllItems.Where(target => (int)target.requiredClass == this.selectedCharacter.basicInfo.characterClass).ToList();
        // If no item matches, generateItemCodes is left as it already was on the event.
        if (items.Count > 0)
        {
            int lastIndex = IndexInt.Last(items.Count);

            // Unity's integer Random.Range excludes its upper bound, so the index is drawn from 0
            // up to lastIndex minus one. The chosen item's general type code becomes the only code
            // requested.
            int randomIndex = Random.Range(0, lastIndex);
            evt.generateItemCodes = new int[] { items[randomIndex].generalTypeCode };
        }
        // Requests the item at enhancement grade 0 whether or not an item code was chosen.
        evt.enhanceGrade = 0;
    }

    private void GenerateItemPostComplete(INetworkEvent networkEvent)
    {
        var evt = networkEvent as NetworkEventCheatGenerateRandomItemEquipment;

        // Stores the items the server created; the lock and unlock steps read element 0 from this
        // array.
        this.generatedItems = evt.GenerateItems;
    }
    /// <summary>
    /// Description:
    /// - get item inventory for lock item
    /// Args / Rets:
    /// - None / None
    /// </summary>
    private void GetItemInventoryPreTransfer(INetworkEvent networkEvent)
    {
        var evt = networkEvent as NetworkEventGetItemInventory;

        evt.userID = this.userID;
        evt.authenticationNumber = this.authenticationNumber;
        // Sends the same credentials and character ID as the lock requests, so the inventory
        // returned belongs to the character whose item was toggled.
        evt.characterID = this.characterID;
    }

    private void GetItemInventoryPostComplete(INetworkEvent networkEvent)
    {
        var evt = networkEvent as NetworkEventGetItemInventory;
        this.itemInventory = evt.ItemInventory;

    }

    /// <summary>
    /// Description:
    /// - lock item
    /// Args / Rets:
    /// - None / None
    /// </summary>
    private void LockItemPreTransfer(INetworkEvent networkEvent)
    {
        var evt = networkEvent as NetworkEventToggleLockItem;
        evt.userID = this.userID;
        evt.authenticationNumber = this.authenticationNumber;
        evt.characterID = this.characterID;
        // Targets the first generated item, so this throws if generation returned no items.
        evt.itemID = this.generatedItems[0].itemId;
        // Setting isLock to true is the only difference between this request and the unlock
        // request.
        evt.isLock = true;

    }

    private void LockItemPostComplete(INetworkEvent networkEvent)
    {
        var evt = networkEvent as NetworkEventToggleLockItem;

    }

    /// <summary>
    /// Description:
    /// - unlock item
    /// Args / Rets:
    /// - None / None
    /// </summary>
    private void UnlockItemPreTransfer(INetworkEvent networkEvent)
    {
        var evt = networkEvent as NetworkEventToggleLockItem;
        evt.userID = this.userID;
        evt.authenticationNumber = this.authenticationNumber;
        evt.characterID = this.characterID;
        // Targets the same item that the lock step locked, so the unlock reverses that earlier
        // change.
        evt.itemID = this.generatedItems[0].itemId;
        // Clearing isLock asks the server to unlock the item, and the inventory read registered
        // after this step fetches the item's state once more.
        evt.isLock = false;
    }

    private void UnlockItemPostComplete(INetworkEvent networkEvent)
    {
        var evt = networkEvent as NetworkEventToggleLockItem;
    }
}
