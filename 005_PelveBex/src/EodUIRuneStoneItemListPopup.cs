/*
 * Shows every rune stone defined in the item table as slots grouped into four tables by rune kind,
 * in either an inventory form or a jewelry box form. The setup method called decides which root
 * object is active, and it passes the form to each slot, which changes how slots react to clicks
 * and toggles. Slots report back through CreateDetailInfoPopup and m_SelectItemData.
 * SetRefreshItemSlot lets other popups redraw counts after the character's rune stock changes.
 */
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using System.Collections.Generic;
using UnityEngine;

public sealed class EodUIRuneStoneItemListPopup : EodUIBase
{
    public GameObject m_InvenToryFormRoot;
    public GameObject m_JewelryBoxFormRoot;
    public UILabel m_LabelTitleName;
    public UILabel m_LabelRuneStoneTip;
    public UILabel m_LabelBtnDetailInfo;
    public UILabel m_LabelCourageRune;
    public UILabel m_LabelGuardianRune;
    public UILabel m_LabelIntellectualRune;
    public UILabel m_LabelTalentRune;
    public UITable m_TableCourageRunes;
    public UITable m_TableGuardianRunes;
    public UITable m_TableIntellectualRunes;
    public UITable m_TableTalentRunes;
    private EodUIJewelryBoxWindow m_mainParent;
    /// <summary>
    /// Every slot created by CreateRuneStoneItemSlotList, kept so SetRefreshItemSlot can reach
    /// them.
    /// </summary>
    private List<EodUIRuneStoneItemSlot> m_jewelryItemSlot = new List<EodUIRuneStoneItemSlot>();

    private void Awake()
    {
    }

    /// <summary>
    /// Opens the detail popup as a child of this popup. Nothing happens when itemData is null or a
    /// popup with that key already exists, so repeated clicks do not stack popups. The state is
    /// entered before the popup is generated.
    /// </summary>
    public void CreateDetailInfoPopup(eStatePosition statePosition, PopupForm popupType, Item itemData)
    {
        if (itemData != null)
        {
            string key = "RuneStoneDetailInfoPopup";
            if (!EodUIManager.Get.ExistUIUnit(key))
            {
                EodStateManager.Get.InState(statePosition);
                EodUIRuneStoneDetailInfoPopup uiUnit = EodUIManager.Get.GenerateUIUnit(key, base.transform) as EodUIRuneStoneDetailInfoPopup;
                EodUIManager.Get.SetVisible(key, true);
                if (uiUnit != null)
                {
                    uiUnit.SetEodUIRuneStoneDetailInfoPopup(this, popupType, itemData);
                }
            }
        }
    }

    /// <summary>
    /// Instantiates one slot per rune stone item under the table that matches its equip type. Items
    /// whose equip type is not one of the four rune kinds are skipped. New slots are appended to
    /// m_jewelryItemSlot.
    /// </summary>
    public void CreateRuneStoneItemSlotList(PopupForm popupType)
    {
        // If the slot prefab cannot be created, no slots are added and the tables are not
        // repositioned.
        GameObject itemsPrefab = EodUIManager.Get.CreateSubUI("RuneStoneItemSlot");
        if (itemsPrefab != null)
        {
            List<Item> list = EodGameDatascriptManager.Get.ItemTable.AllItems.FindAll(delegate (Item target)
            {
                return target.targetInventoryType == eTargetInventoryType.RuneStone;
            });
            if (list != null)
            {
                foreach (Item item in list)
                {
                    GameObject go = null;
                    switch (item.equipType)
                    {
                        case eEquipType.Courage_Rune:
                            go = this.m_TableCourageRunes.gameObject;
                            break;

                        case eEquipType.Guardian_Rune:
                            go = this.m_TableGuardianRunes.gameObject;
                            break;

                        case eEquipType.Intellectual_Rune:
                            go = this.m_TableIntellectualRunes.gameObject;
                            break;

                        case eEquipType.Talent_Rune:
                            go = this.m_TableTalentRunes.gameObject;
                            break;
                    }
                    if (go != null)
                    {
                        GameObject child = NGUITools.AddChild(go, itemsPrefab);
                        EodUIRuneStoneItemSlot component = child.GetComponent<EodUIRuneStoneItemSlot>();
                        component.SetEodUIRuneStoneItemSlot(this, item, popupType);
                        this.m_jewelryItemSlot.Add(component);
                    }
                }
            }
            // Repositioning is requested once, after all children are added, so each table lays
            // them out together.
            this.m_TableCourageRunes.repositionNow = true;
            this.m_TableGuardianRunes.repositionNow = true;
            this.m_TableIntellectualRunes.repositionNow = true;
            this.m_TableTalentRunes.repositionNow = true;
        }
    }

    public void Initialize()
    {
        this.InitializeText();
    }

    private void InitializeText()
    {
        this.m_LabelTitleName.text = string.Empty;
        this.m_LabelRuneStoneTip.text = string.Empty;
        this.m_LabelBtnDetailInfo.text = string.Empty;
        this.m_LabelCourageRune.text = string.Empty;
        this.m_LabelGuardianRune.text = string.Empty;
        this.m_LabelIntellectualRune.text = string.Empty;
        this.m_LabelTalentRune.text = string.Empty;
        this.m_LabelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0x527a);
        this.m_LabelRuneStoneTip.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0xa5);
        this.m_LabelBtnDetailInfo.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0xdead);
        this.m_LabelCourageRune.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0x526b);
        this.m_LabelGuardianRune.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0x526c);
        this.m_LabelIntellectualRune.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0x526d);
        this.m_LabelTalentRune.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0x526e);
    }

    /// <summary>
    /// Notifies the inventory first, then whichever item info view exists, preferring the selected
    /// view over the equipped one.
    /// </summary>
    public void OnClickClose()
    {
        EodUIItemInventory uIUnit = EodUIManager.Get.GenerateUIUnit("ItemInventory", null) as EodUIItemInventory;
        if (uIUnit != null)
        {
            uIUnit.OnCloseRuneStoneItemListPopup();
            if (uIUnit.m_InvenSelectItemInfo != null)
            {
                uIUnit.m_InvenSelectItemInfo.OnCloseRuneStoneItemListPopup();
            }
            else if (uIUnit.m_InvenEquipItemInfo != null)
            {
                uIUnit.m_InvenEquipItemInfo.OnCloseRuneStoneItemListPopup();
            }
        }
    }

    /// <summary>
    /// Uses the rune last toggled on in jewelry box form. If none has been toggled,
    /// m_SelectItemData is null and CreateDetailInfoPopup does nothing.
    /// </summary>
    public void OnClickDetailInfo()
    {
        this.CreateDetailInfoPopup(eStatePosition.RuneStoneDetailInfoInJewelryBoxPopup, PopupForm.JewelryBox, this.m_SelectItemData);
    }

    public void OnClose()
    {
    }

    public void OnEventItemSlot(int nSlot)
    {
    }

    /// <summary>
    /// Inventory form: slots open the detail popup when clicked.
    /// </summary>
    public void SetEodUIJewelryItemListPopup(EodUIInvenSelectItemInfo parent)
    {
        this.Initialize();
        this.m_InvenToryFormRoot.SetActive(true);
        this.m_JewelryBoxFormRoot.SetActive(false);
        this.CreateRuneStoneItemSlotList(PopupForm.Inventory);
    }

    /// <summary>
    /// Jewelry box form: a slot toggled on opens the select info popup and records its rune for the
    /// detail button.
    /// </summary>
    public void SetEodUIRuneStoneItemListPopup(EodUIJewelryBoxWindow parent)
    {
        this.m_mainParent = parent;
        this.Initialize();
        this.m_InvenToryFormRoot.SetActive(false);
        this.m_JewelryBoxFormRoot.SetActive(true);
        this.CreateRuneStoneItemSlotList(PopupForm.JewelryBox);
    }

    /// <summary>
    /// Recounts and re-marks every slot from current character data. The equip popup calls this
    /// after a rune stone is consumed.
    /// </summary>
    public void SetRefreshItemSlot()
    {
        foreach (EodUIRuneStoneItemSlot slot in this.m_jewelryItemSlot)
        {
            slot.SetRefreshSlot();
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Set by a slot toggled on in jewelry box form and read by OnClickDetailInfo.
    /// </summary>
    public Item m_SelectItemData { get; set; }

    /// <summary>
    /// Chooses which root object is shown and how each slot reacts to input.
    /// </summary>
    public enum PopupForm
    {
        None,
        JewelryBox,
        Inventory
    }
}
