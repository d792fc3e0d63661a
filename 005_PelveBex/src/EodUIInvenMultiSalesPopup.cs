/*
 * Sells a batch of selected equipment through one server request. Grade slots receive
 * ItemDecompositionCount as their callback. Each call adds or subtracts the store sale prices of
 * the reported items, clamps the total at zero, updates the reward label and redraws the category
 * check marks. The sell button gathers the selections from every slot and runs the confirmation
 * chain. SendNetworkSellItemEquipment then attaches the transfer and complete handlers and sends
 * the request. On a zero result, the completion handler removes the sold items from the character,
 * adds the income and refreshes the lobby and inventory.
 */
using System;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common;
using static PelveBex.EvilOfDarkness.Protocol.Game.SellItemEquipment;
using UnityEngine;

/// <summary>
/// Popup for selling many equipment items in one request. Grade slots report selection changes
/// through a callback, and this class keeps the running sale total. Before sending, up to three
/// confirmations run in a fixed order: special (lorvitor) items, then enhanced items, then grade 5 or
/// higher.
/// </summary>
public sealed class EodUIInvenMultiSalesPopup : EodUIBase
{
    public EodUIItemInventory m_Parent;
    public List<EodUIInvenGradeSelectItemSlot> m_GradeItemSlots = new List<EodUIInvenGradeSelectItemSlot>();

    public UILabel m_LabelItemSalesTitle;
    public UILabel m_LabelItemCatagorySelect;
    public UILabel m_LabelItemGradeSelect;
    public UILabel m_LabelSalesTip;
    public UILabel m_LabelExceptLorvitorItem;
    public UILabel m_LabelBtnItemSales;
    public UILabel m_LabelBtnItemSalesReward;
    public UILabel m_LabelBtnBack;

    public UISprite m_SpriteWeaponCheckMark;
    public UISprite m_SpriteArmorCheckMark;
    public UISprite m_SpriteAccessoryCheckMark;

    public UIToggle m_ToggleWeapon;
    public UIToggle m_ToggleArmor;
    public UIToggle m_ToggleAccessory;
    public UIToggle m_ToggleExceptLorvitorItem;

    public UIPlaySound m_SoundSelling;

    /// <summary>
    /// Only ItemDecompositionCount changes this value; Initialize and InitializeText display it but
    /// do not reset it.
    /// </summary>
    private int m_ItemSalesReward;
    /// <summary>
    /// Holds the last category that SelectItemType passed to the slots.
    /// </summary>
    private TableEnum.eTargetInventoryType m_eCurrentCatagoryType;

    /// <summary>
    /// Fetched again on each send; its OnTransfer and OnComplete handlers point back to this popup.
    /// </summary>
    private SellItemEquipmentEvent sellItemEquipmentEvent;

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// NGUI에서 지원한 Visible 토글 제어 화면 제어 진입 진출을 위해서만 지원해야한다.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        // Every show runs Initialize again, which turns the lorvitor toggle back on and hides all
        // three check marks; hiding does nothing beyond the base call.
        if (visible)
        {
            Initialize();
        }
    }

    public void Initialize()
    {
        InitializeText();

        // Excluding lorvitor items is the default every time the popup is initialized.
        m_ToggleExceptLorvitorItem.value = true;
        // The check marks start hidden, and SetCatagoryCheckMark shows them again whenever a slot
        // reports a selection change.
        NGUITools.SetActive(m_SpriteWeaponCheckMark.gameObject, false);
        NGUITools.SetActive(m_SpriteArmorCheckMark.gameObject, false);
        NGUITools.SetActive(m_SpriteAccessoryCheckMark.gameObject, false);
    }

    private void InitializeText()
    {
        // Shows the raw number without the thousands grouping that ItemDecompositionCount applies,
        // e.g. 12345 here but 12,345 after the next count change.
        m_LabelBtnItemSalesReward.text = m_ItemSalesReward.ToString();
        m_LabelItemSalesTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5091);
        m_LabelItemCatagorySelect.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5086);
        m_LabelItemGradeSelect.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5087);
        m_LabelSalesTip.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(105);
        m_LabelBtnItemSales.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5092);
        m_LabelBtnBack.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5036);
        m_LabelExceptLorvitorItem.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5122);
    }

    /// <summary>
    /// 창 닫기
    /// </summary>
    public void OnClose()
    {
        SetVisible(false);
    }

    public void SetEodUIInvenMultiDecompositionPopup(EodUIItemInventory parent,
        TableEnum.eTargetInventoryType invenType)
    {
        m_Parent = parent;

        Initialize();

        // Every slot gets the same callback, so a selection change in any slot feeds the one
        // shared total.
        foreach (var item in m_GradeItemSlots)
        {
            item.SetEodUIInvenGradeSelectItemSlot(ItemDecompositionCount);
        }

        // Only these three types pre-select a category toggle; any other value leaves all toggles
        // as they were.
        switch (invenType)
        {
            case TableEnum.eTargetInventoryType.Weapon:
                m_ToggleWeapon.value = true;
                break;
            case TableEnum.eTargetInventoryType.Armor:
                m_ToggleArmor.value = true;
                break;
            case TableEnum.eTargetInventoryType.Accessory:
                m_ToggleAccessory.value = true;
                break;
        }
    }

    /// <summary>
    /// Passes the lorvitor exclusion setting on to every grade slot.
    /// </summary>
    public void OnToggleExceptLorvitorItem()
    {
        foreach (var item in m_GradeItemSlots)
        {
            item.SetWhetherExceptLorvitorItemOrNot(m_ToggleExceptLorvitorItem.value);
        }
    }

    public void OnClickCatagoryToggles()
    {
        // Ignores presses made while more than one finger is on the screen; the sale, close and
        // guide handlers use the same guard.
        if (Input.touchCount > 1)
        {
            return;
        }

        // These are separate ifs, so if several toggles are on, each is applied in turn and
        // Accessory, checked last, ends up as the current category.
        if (m_ToggleWeapon.value)
        {
            SelectItemType(TableEnum.eTargetInventoryType.Weapon);
        }
        if (m_ToggleArmor.value)
        {
            SelectItemType(TableEnum.eTargetInventoryType.Armor);
        }
        if (m_ToggleAccessory.value)
        {
            SelectItemType(TableEnum.eTargetInventoryType.Accessory);
        }
    }

    private void SelectItemType(TableEnum.eTargetInventoryType invenType)
    {
        m_eCurrentCatagoryType = invenType;

        foreach (var item in m_GradeItemSlots)
        {
            item.SelectItemType(invenType);
        }
    }

    /// <summary>
    /// sign is multiplied into each price, e.g. items priced 300 and 200 with sign 1 raise 0 to
    /// 500, and then the 300 item with sign -1 brings it to 200.
    /// </summary>
    private void ItemDecompositionCount(List<ItemInfo> items, int sign)
    {
        foreach (var item in items)
        {
            var data = EodGameDatascriptManager.Get.ItemTable.GetData((int)item.GeneralTypeCode);
            m_ItemSalesReward += data.storeSalePrice * sign;
        }

        // Clamps at zero, so a removal larger than the current total shows 0 rather than a
        // negative reward.
        if (m_ItemSalesReward < 0)
        {
            m_ItemSalesReward = 0;
        }

        // The format groups thousands and prints 0 for zero, e.g. 1234567 becomes 1,234,567 in a
        // culture that uses commas.
        m_LabelBtnItemSalesReward.text = string.Format("{0:#,##0}", m_ItemSalesReward);

        SetCatagoryCheckMark();
    }

    private void SetCatagoryCheckMark()
    {
        // A category's mark shows when at least one slot reports that category as toggled; a null
        // from Find means no slot does.
        var weaponbool = m_GradeItemSlots.Find(target =>
        {
            var realBool = true;
            return target.GetWhetherToggledOrNot(TableEnum.eTargetInventoryType.Weapon) == realBool;
        });
        m_SpriteWeaponCheckMark.gameObject.SetActive(weaponbool != null ? true : false);

        var armorbool = m_GradeItemSlots.Find(target =>
        {
            var realBool = true;
            return target.GetWhetherToggledOrNot(TableEnum.eTargetInventoryType.Armor) == realBool;
        });
        m_SpriteArmorCheckMark.gameObject.SetActive(armorbool != null ? true : false);

        var accessorybool = m_GradeItemSlots.Find(target =>
        {
            var realBool = true;
            return target.GetWhetherToggledOrNot(TableEnum.eTargetInventoryType.Accessory) == realBool;
        });
        m_SpriteAccessoryCheckMark.gameObject.SetActive(accessorybool != null ? true : false);
    }

    public void OnClickItemSales()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        var items = new List<ItemInfo>();

        // Selections are collected from the slots in list order; an empty result shows a single OK
        // message and stops before any confirmation.
        m_GradeItemSlots.ForEach(target => { items.AddRange(target.GetAllSelectedSlot()); });

        if (items.Count == 0)
        {
            var noSelectionMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(220);

            EodStateManager.Get.InState(eStatePosition.OkMessageButton);

            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, noSelectionMessage);
            return;
        }
        // Step 1: if any item is a lorvitor item, ask for confirmation. OK continues to the enhance
        // check.
        if (items.Exists(target =>
        {
            var isLorvitorItem = true;
            return target.ItemData.lorvitorItem == isLorvitorItem;
        }))
        {
            string text;

            text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(222);

            EodStateManager.Get.InState(eStatePosition.OkMessageButton);

            // OK passes control to the next check through the callback; returning here keeps the
            // chain from running the next step directly as well.
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, text,
                OnMessageItemEnhanceLevelCheck);

            return;
        }

        OnMessageItemEnhanceLevelCheck();
    }

    private void OnMessageItemEnhanceLevelCheck()
    {
        var items = new List<ItemInfo>();

        // Rebuilds the selection list because the callback takes no arguments; the check uses
        // whatever the slots hold when OK is pressed.
        m_GradeItemSlots.ForEach(target => { items.AddRange(target.GetAllSelectedSlot()); });

        // Any item with an EnhanceLevel above zero triggers the prompt, and OK moves on to the
        // grade check.
        if (items.Exists(target => (int)target.EnhanceLevel > 0))
        {
            string text;

            text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(108);

            EodStateManager.Get.InState(eStatePosition.OkMessageButton);

            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, text,
                OnMessageItemGradeCheck);

            return;
        }

        OnMessageItemGradeCheck();
    }

    private void OnMessageItemGradeCheck()
    {
        var items = new List<ItemInfo>();

        m_GradeItemSlots.ForEach(target => { items.AddRange(target.GetAllSelectedSlot()); });

        // The grade is compared as an int, so 5 and above prompts, and OK sends the request.
        if (items.Exists(target => (int)target.ItemGrade >= 5))
        {
            string text;

            text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(109);

            EodStateManager.Get.InState(eStatePosition.OkMessageButton);

            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, text,
                SendNetworkSellItemEquipment);

            return;
        }

        SendNetworkSellItemEquipment();
    }

    public void OnClickClose()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Close leaves the current UI state instead of calling OnClose; SuccessEquipmentItemSell
        // exits the same way.
        EodStateManager.Get.OutState();
    }

    public void OnClickGuide()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        var guide = EodUIManager.Get.GenerateUIUnit("Guidebook") as EodUIGuidebook;
        // If the Guidebook unit cannot be created or is of another type, the click does nothing.
        if (guide != null)
        {
            EodStateManager.Get.InState(eStatePosition.Guidebook);
            guide.SetVisible(true);
            guide.LinkGuideCatagory(1004009);
        }
    }

    private void SuccessEquipmentItemSell()
    {
        m_SoundSelling.Play();

        var lobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
        if (lobby != null)
        {
            lobby.UpdateGoodsTween();
        }

        var inven = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
        if (inven != null)
        {
            inven.InventorySlotRefresh();
        }

        EodStateManager.Get.OutState();
    }

    private void SendNetworkSellItemEquipment()
    {
        //서버에 정보 보내기
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // A fresh handler is fetched and both callbacks are assigned before Transfer, so this
        // popup both fills the request and handles its result.
        sellItemEquipmentEvent =
            EodNetworkManager.Get.GetEventHandlerTest<SellItemEquipmentEvent>(
                PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.SellItemEquipment);
        sellItemEquipmentEvent.OnTransfer = OnTransferSellItemEquipment;
        sellItemEquipmentEvent.OnComplete = OnCompleteSellItemEquipment;

        sellItemEquipmentEvent.Transfer();
    }

    private void OnTransferSellItemEquipment(Request request)
    {
        var loginAccount = new CAutoLoginAccount();

        // The request fields are set only when the saved auto-login account loads; otherwise only
        // an error is logged.
        if (
            EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, loginAccount,
                PelveBex.EvilOfDarkness.Define.Character.eClass.None))
        {
            // UInt64.Parse throws if the stored string is not a plain unsigned integer.
            request.authenticationNumber = UInt64.Parse(loginAccount.strAutoLoginNumber);

            var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            var items = new List<ItemInfo>();

            // Selections are gathered again at transfer time, and their IDs are copied in slot
            // order into an array sized to the item count.
            m_GradeItemSlots.ForEach(target => { items.AddRange(target.GetAllSelectedSlot()); });

            request.characterId = characterInfo.CharacterID;
            request.sellItems = new ulong[items.Count];

            for (int i = 0; i < items.Count; i++)
            {
                request.sellItems[i] = items[i].ID;
            }
        }
        else
        {
            Debug.LogError("authenticationNumber 값을 가져오는중 에러가 발생했습니다.");
        }
    }

    private void OnCompleteSellItemEquipment(int result, PelveBex.EvilOfDarkness.Protocol.Game.SellItemEquipment.Response response)
    {
        // The waiting UI is removed for every result before the result is examined.
        EodUIManager.Get.RemoveWaitingUI();

        // Only result 0 has a case; any other code just leaves the waiting UI closed.
        switch (result)
        {
            case 0:
                {
                    if (response == null)
                    {
                        Debug.LogError("Response Is NUll");
                        return;
                    }

                    var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

                    // The character's items change only when the server reports sold items and
                    // positive income; sold IDs not found on the character are logged and skipped.
                    if (response.sellItems != null && response.income > 0)
                    {
                        foreach (var item in response.sellItems)
                        {
                            var itemInfo = characterInfo.FindItem(item);

                            if (itemInfo != null)
                            {
                                characterInfo.ItemRack.Remove(itemInfo);
                            }
                            else
                            {
                                Debug.LogError("itemInfo is null");
                            }
                        }

                        if (response.income > 0)
                        {
                            // Income is added as the NX worth type and logged for analytics
                            // together with the character's level and guardian level.
                            characterInfo.AddWorthesItemCount(eEquipType.NX, response.income);
                            AnalyticsManager.Instance.LogSellItemGetGold(response.income, (int)characterInfo.Level, (int)characterInfo.GuardianLevel);
                        }


                        // Plays the sale sound, refreshes the lobby goods and the inventory slots
                        // and leaves the state; the notice mark refresh follows.
                        SuccessEquipmentItemSell();

                        var inven = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                        if (inven != null)
                        {
                            inven.RefreshNoticeMark();
                        }
                    }
                    break;
                }
        }
    }    
}
