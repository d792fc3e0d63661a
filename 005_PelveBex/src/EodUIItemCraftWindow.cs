/*
 * Drives the item crafting window: the player picks a craft group tab, then an entry in that
 * group's toggle list, then a craftable item, and the window builds material slots, works out how
 * many can be made and sends a craft request. The selected recipe in m_selectCraftItem and the
 * integer count fields are shared state that every calculation reads, and they are rebuilt in a
 * fixed order: material slots, possible count, chosen count, then price. OnClickMakeItem starts
 * both a server request and a minimum wait timer. The result popup appears only after
 * OnCompleteCraftItem has cleared the request flag and Update has seen the wait time elapse.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using Item = PelveBex.EvilOfDarkness.GameDatascript.Item;

/// <summary>
/// SetVisible is overridden, so each time the window is shown Initialize wipes the previous
/// selection and rebuilds the potion group list.
/// </summary>
public sealed class EodUIItemCraftWindow : EodUIBase
{
    /// <summary>
    /// Object holding the pooled material count display. SetCraftMaterialItemInfo shows it only for
    /// recipes whose need type is not 1, where materials are counted as one total instead of per
    /// slot.
    /// </summary>
    public UnityEngine.GameObject m_craftMaterialItemCountInfo;
    public EodUIPossesionMaterialPopup m_possesionMaterialPopup;
    public EodUIAcquisitionRoutePopup m_acquisitionRoutePopup;
    /// <summary>
    /// Each scroll panel is paired with the table that lays out its slots. The three pairs hold, in
    /// order, the group toggle slots, the craftable item buttons and the material slots.
    /// </summary>
    public UIPanel craftListPanel;
    public UITable craftListTable;
    public UIPanel craftBtnPanel;
    public UITable craftBtnTable;
    public UIPanel craftMaterialPanel;
    public UITable craftMaterialTable;
    /// <summary>
    /// Normalised 0 to 1 slider that CalculationPoint maps onto a craft count from 1 up to
    /// m_nowPossibleMakeItemCount.
    /// </summary>
    public UISlider m_sliderCraftItemCount;
    public UILabel m_mainTitle;
    public UILabel m_labelBtnMaterial;
    public UILabel m_labelsliderCraftItem;
    public UILabel m_labelPotionTab;
    public UILabel m_labelSealTab;
    public UILabel m_labelEssenceTab;
    public UILabel m_labelPetTab;
    public UILabel m_labelEventTab;
    public UILabel m_labelLorvitorSpellBookTab;
    public UILabel m_labelCreateRate;
    public UILabel m_labelCreateCount;
    public UILabel m_labelItemName;
    public UILabel m_labelItemDescriptionTitle;
    public UILabel m_labelMaterialInfoTitle;
    public UILabel m_labelMakePriceTitle;
    public UILabel m_labelItemDescription;
    public UILabel m_labelMakePrice;
    public UILabel m_labelCraftMaterialItemTotalCount;
    public UIToggle m_potionTab;
    public UIToggle m_sealTab;
    public UIToggle m_essenceTab;
    public UIToggle m_petTab;
    public UIToggle m_eventTab;
    public UIToggle m_lorvitorSpellBookTab;
    /// <summary>
    /// Recipe chosen through SetSelectCraftItem. Most calculations below dereference it, so they
    /// rely on a selection having been made. m_selectItemInfo is the item table row for that
    /// recipe's result item.
    /// </summary>
    public CraftItem m_selectCraftItem;
    public Item m_selectItemInfo;
    public UITexture m_ItemIcon;

    /// <summary>
    /// Group of the tab currently shown. Its integer value is passed to the craft table lookups in
    /// CreateGroupToggleSlot and CreateCraftItemButtonSlot.
    /// </summary>
    public eCraftGroupType m_eCraftGroupType = eCraftGroupType.ePotion;
    
    /// <summary>
    /// Slots created under the three tables. The Delete methods destroy every object in a list and
    /// then clear it, which keeps each list in step with its table's children.
    /// </summary>
    public List<EodUICraftItemToggleSlot> m_craftToggleList = new List<EodUICraftItemToggleSlot>();
    public List<EodUICraftItemButtonSlot> m_craftButtonList = new List<EodUICraftItemButtonSlot>();
    public List<EodUICraftMaterialItemSlot> m_craftMaterialList = new List<EodUICraftMaterialItemSlot>();
    
    /// <summary>
    /// Layout captured in Awake, so the Init*PanelPosition methods can scroll each panel back to
    /// its starting point after it is refilled.
    /// </summary>
    private Vector2 craftListPanelPosition;
    private Vector2 craftListPanelOffset;
    private Vector2 craftBtnPanelPosition;
    private Vector2 craftBtnPanelOffset;
    private Vector2 craftMaterialPanelPosition;
    private Vector2 craftMaterialPanelOffset;

    /// <summary>
    /// Owned amounts of all materials of the selected recipe, added together. It is filled only for
    /// need types other than 1.
    /// </summary>
    public int m_craftMaterialItemTotalCount;
    /// <summary>
    /// Sum of the per-craft amounts of every material. Both totals are zeroed in
    /// CreateCraftMaterialItemSlot before they are added up again.
    /// </summary>
    public int m_needMaterialItemTotalCount;
    /// <summary>
    /// Largest count the player can craft now, capped at the recipe's craftSetLimit.
    /// </summary>
    public int m_nowPossibleMakeItemCount;
    /// <summary>
    /// Count the slider currently selects, or 0 when nothing can be made. This is the count sent to
    /// the server and the one used for the price and material totals.
    /// </summary>
    public int m_nowCalculationMakeItemCount;
    /// <summary>
    /// Result values cached from a successful response, later handed to the result popup.
    /// </summary>
    public int m_resultCraftItemCode;
    public int m_resultCraftItemCount;
    public int m_successCraftItemCount;
    public int m_tryCraftItemCount;
    /// <summary>
    /// Both are set together in OnClickMakeItem. The first keeps the wait timer running in Update;
    /// the second stays true until the server reply arrives.
    /// </summary>
    public bool m_checkWaitCraftItem;
    public bool m_checkServerRequestCraftItem;
    public bool m_checkShowMateriialItem;
    /// <summary>
    /// Seconds elapsed since the craft request. The result popup waits until this reaches
    /// m_maxWaitCraftItemTime.
    /// </summary>
    public float m_nowWaitCraftItemTime;
    public float m_maxWaitCraftItemTime = 3.0f;
    
    CraftItemEvent craftItemEvent;

    #region Unity Function
    /// <summary>
    /// Records each panel's initial local position and clip offset. Awake runs before any list is
    /// built, so these are the unscrolled values that the Init*PanelPosition methods restore.
    /// </summary>
    void Awake()
    {
        this.craftListPanelPosition = this.craftListPanel.transform.localPosition;
        this.craftListPanelOffset = this.craftListPanel.clipOffset;
        this.craftBtnPanelPosition = this.craftBtnPanel.transform.localPosition;
        this.craftBtnPanelOffset = this.craftBtnPanel.clipOffset;
        this.craftMaterialPanelPosition = this.craftMaterialPanel.transform.localPosition;
        this.craftMaterialPanelOffset = this.craftMaterialPanel.clipOffset;
    }

    // Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The timer advances only while a craft is in progress; otherwise Update does nothing.
        if (this.m_checkWaitCraftItem == true)
        {
            this.UpdateWaiteCraftItem();
        }
	}
    #endregion

    #region Update Timer Function
    /// <summary>
    /// Keeps the wait popup up for at least m_maxWaitCraftItemTime seconds, and also until the
    /// server has replied. If the reply comes after 1.2 seconds, the popup closes once the timer
    /// reaches 3.0. If the reply comes after 4.5 seconds, the condition already holds on the next
    /// frame, because the timer keeps growing while it waits.
    /// </summary>
    void UpdateWaiteCraftItem()
    {
        this.m_nowWaitCraftItemTime += UnityEngine.Time.deltaTime;
        if (this.m_nowWaitCraftItemTime >= this.m_maxWaitCraftItemTime && this.m_checkServerRequestCraftItem == false)
        {
            // Rebuilds the material slots for the same recipe, so the owned counts and the
            // possible count reflect what the success handler subtracted and added. This also sets
            // the slider back to 0.
            this.ResetItemCraftWindow();

            // Clearing the flag and the timer stops Update from running this block again and
            // readies both for the next craft.
            this.m_checkWaitCraftItem = false;
            this.m_nowWaitCraftItemTime = 0.0f;

            // The wait popup is closed before the result state is entered and the result popup
            // shown.
            EodUICraftItemWaitPopup tempCraftItemWaitPopup = EodUIManager.Get.GetUIUnit("CraftItemWaitPopup") as EodUICraftItemWaitPopup;
            if (tempCraftItemWaitPopup != null)
            {
                tempCraftItemWaitPopup.OnClickCraftItemResultBack();
            }

            EodStateManager.Get.InState(eStatePosition.CraftItemResultPopup);
            EodUIManager.Get.SetVisible("CraftItemResultPopup", true);

            EodUICraftItemResultPopup tempCraftItemResultPopup = EodUIManager.Get.GetUIUnit("CraftItemResultPopup") as EodUICraftItemResultPopup;
            if (tempCraftItemResultPopup != null)
            {
                // Hands over the values cached in OnCompleteCraftItem. A failed result stops the
                // wait in OnCompleteCraftItem, so this point is reached only after a success.
                tempCraftItemResultPopup.SetCraftItemResultPopup(this.m_selectCraftItem, this.m_resultCraftItemCode, this.m_resultCraftItemCount, this.m_successCraftItemCount, this.m_tryCraftItemCount);
            }
        }
    }
    #endregion

    #region Public Function
    /// <summary>
    /// Puts the window back into its opening state. Labels are reset first, the popups hidden, the
    /// selection and the button and material slots removed, and every count zeroed, so no value
    /// from an earlier visit reaches the next calculation.
    /// </summary>
    public void Initialize()
    {
        this.InitializeText();

        this.ActivePossesionMaterialPopup(false);
        this.ActiveAcquisitionRoutePopup(false);

        this.m_sliderCraftItemCount.value = 0;

        this.m_selectCraftItem = null;
        this.m_selectItemInfo = null;
        // Toggle slots are not deleted here; CreateGroupToggleSlot removes them itself before it
        // builds a group list.
        this.DeleteCraftToggleBtnSlot();
        this.DeleteCraftMaterialItemSlot();

        this.m_craftMaterialItemTotalCount = 0;
        this.m_needMaterialItemTotalCount = 0;
        this.m_nowPossibleMakeItemCount = 0;
        this.m_nowCalculationMakeItemCount = 0;
        this.m_resultCraftItemCode = 0;
        this.m_resultCraftItemCount = 0;
        this.m_successCraftItemCount = 0;
        this.m_tryCraftItemCount = 0;
        this.m_eCraftGroupType = eCraftGroupType.ePotion;

        // If the potion tab is already on, the list is built right here. In the other branch this
        // method builds no list; ClickPotionTab builds it when it runs with the tab on.
        this.m_potionTab.startsActive = true;
        if (this.m_potionTab.value == true)
        {
            this.CreateGroupToggleSlot();
        }
        else
        {
            this.m_potionTab.value = true;
        }
        // The waiting and request flags are cleared so that the timer in Update stays idle after
        // the window is reopened.
        this.m_checkWaitCraftItem = false;
        this.m_checkServerRequestCraftItem = false;
        this.m_checkShowMateriialItem = false;

        this.SetCraftMaterialItemInfo(false);
    }
    #endregion

    #region Private Function
    /// <summary>
    /// Blanks every label, then fills the section titles, the window title and the tab names from
    /// the text table in the current language.
    /// </summary>
    private void InitializeText()
    {
        this.m_mainTitle.text = string.Empty;
        this.m_labelBtnMaterial.text = string.Empty;
        this.m_labelsliderCraftItem.text = string.Empty;

        this.m_labelItemName.text = string.Empty;
        this.m_labelItemDescriptionTitle.text = string.Empty;
        this.m_labelMaterialInfoTitle.text = string.Empty;
        this.m_labelMakePriceTitle.text = string.Empty;
        this.m_labelPotionTab.text = string.Empty;
        this.m_labelSealTab.text = string.Empty;
        this.m_labelEssenceTab.text = string.Empty;
        this.m_labelPetTab.text = string.Empty;
        this.m_labelEventTab.text = string.Empty;
        this.m_labelLorvitorSpellBookTab.text = string.Empty;
        this.m_labelCreateRate.text = string.Empty;
        this.m_labelCreateCount.text = string.Empty;
        this.m_labelItemDescription.text = string.Empty;
        this.m_labelMakePrice.text = string.Empty;
        this.m_labelCraftMaterialItemTotalCount.text = string.Empty;

        this.m_labelItemDescriptionTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21346);
        this.m_labelMaterialInfoTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21347);
        this.m_labelMakePriceTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21348);

        this.m_mainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21342);
        this.m_labelBtnMaterial.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21349);

        // Each tab takes its label from the first entry of its group. The potion, seal and lorvitor
        // spell book tabs are the only ones labelled here.
        CraftItem tempPotionCraftInfo = EodGameDatascriptManager.Get.CraftItemTable.GetByTagGroupList(1, 1);
        if (tempPotionCraftInfo != null)
        {
            //	제작 탭 이름
            this.m_labelPotionTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(tempPotionCraftInfo.craftTagTexCode);
        }
        else
        {
        }

        CraftItem tempSealCraftInfo = EodGameDatascriptManager.Get.CraftItemTable.GetByTagGroupList(2, 1);
        if (tempSealCraftInfo != null)
        {
            //	제작 탭 이름
            this.m_labelSealTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(tempSealCraftInfo.craftTagTexCode);
        }
        else
        {
        }

        CraftItem tempLorvitorSpellBookCraftInfo = EodGameDatascriptManager.Get.CraftItemTable.GetByTagGroupList(6, 1);
        if (tempLorvitorSpellBookCraftInfo != null)
        {
            //	제작 탭 이름
            this.m_labelLorvitorSpellBookTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(tempLorvitorSpellBookCraftInfo.craftTagTexCode);
        }
        else
        {
        }
    }
   
    /// <summary>
    /// Scrolls the list panel back to its Awake position by restoring both the transform and the
    /// clip offset, which move together when an NGUI panel scrolls. Disabling SpringPanel stops a
    /// running spring animation from pulling the panel elsewhere, and repositionNow asks the table
    /// to lay out its slots again.
    /// </summary>
    void InitCraftListPanelPosition()
    {
        this.craftListPanel.transform.localPosition = this.craftListPanelPosition;
        this.craftListPanel.clipOffset = this.craftListPanelOffset;

        SpringPanel springPanel = this.craftListPanel.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            springPanel.enabled = false;
        }
        this.craftListTable.repositionNow = true;
    }

    /// <summary>
    /// Same reset as InitCraftListPanelPosition, applied to the item button panel and its table.
    /// </summary>
    void InitCraftBtnPanelPosition()
    {
        this.craftBtnPanel.transform.localPosition = this.craftBtnPanelPosition;
        this.craftBtnPanel.clipOffset = this.craftBtnPanelOffset;

        SpringPanel springPanel = this.craftBtnPanel.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            springPanel.enabled = false;
        }
        this.craftBtnTable.repositionNow = true;
    }

    /// <summary>
    /// Same reset, applied to the material panel and its table.
    /// </summary>
    void InitCraftMaterialPanelPosition()
    {
        this.craftMaterialPanel.transform.localPosition = this.craftMaterialPanelPosition;
        this.craftMaterialPanel.clipOffset = this.craftMaterialPanelOffset;

        SpringPanel springPanel = this.craftMaterialPanel.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            springPanel.enabled = false;
        }
        this.craftMaterialTable.repositionNow = true;
    }

    public void ActivePossesionMaterialPopup(bool bCheck)
    {
        NGUITools.SetActive(m_possesionMaterialPopup.gameObject, bCheck);
    }

    public void ActiveAcquisitionRoutePopup(bool bCheck)
    {
        NGUITools.SetActive(m_acquisitionRoutePopup.gameObject, bCheck);
    }

    /// <summary>
    /// DestroyImmediate removes each slot object at once rather than at the end of the frame, so
    /// the old slots are gone before new ones are added under the same table. The list is then
    /// cleared so it holds no destroyed components.
    /// </summary>
    public void DeleteCraftToggleListSlot()
    {
        foreach (EodUICraftItemToggleSlot craftToggleSlot in this.m_craftToggleList)
        {
            UnityEngine.Object.DestroyImmediate(craftToggleSlot.gameObject);
        }
        this.m_craftToggleList.Clear();
    }

    /// <summary>
    /// Same pattern for the item button slots. Both Initialize and CreateCraftItemButtonSlot call
    /// it.
    /// </summary>
    public void DeleteCraftToggleBtnSlot()
    {
        foreach (EodUICraftItemButtonSlot craftButtonSlot in this.m_craftButtonList)
        {
            UnityEngine.Object.DestroyImmediate(craftButtonSlot.gameObject);
        }
        this.m_craftButtonList.Clear();
    }

    /// <summary>
    /// Same pattern for the material slots. It is called by Initialize and at the start of
    /// CreateCraftMaterialItemSlot.
    /// </summary>
    public void DeleteCraftMaterialItemSlot()
    {
        foreach (EodUICraftMaterialItemSlot craftMaterialItemSlot in this.m_craftMaterialList)
        {
            UnityEngine.Object.DestroyImmediate(craftMaterialItemSlot.gameObject);
        }
        this.m_craftMaterialList.Clear();
    }

    /// <summary>
    /// Showing the window always reinitialises it; hiding only passes through to the base class.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible == true)
        {
            this.Initialize();
        }
    }

    /// <summary>
    /// Replaces the toggle list with one slot per entry returned for the current group with tag 1.
    /// Each slot receives its index in the list, this window and its entry, and that index later
    /// comes back through OnClickToggleSlot. If the lookup returns null, the old slots are still
    /// removed and the list stays empty.
    /// </summary>
    public void CreateGroupToggleSlot()
    {
        this.DeleteCraftToggleListSlot();

        List<CraftItem> craftInfoList = EodGameDatascriptManager.Get.CraftItemTable.GetByGroupListFirst((int)this.m_eCraftGroupType, 1);

        if (craftInfoList != null)
        {
            // CreateSubUI supplies the template object that AddChild copies under the table for
            // each entry. If it fails, the method stops with the list already emptied.
            GameObject InitCraftItemToggleSlot = EodUIManager.Get.CreateSubUI("CraftItemToggleSlot");
            if (InitCraftItemToggleSlot == null)
            {
                Debug.LogError("**********[CraftItemToggleSlot] Resource Load Failed!!!");
                return;
            }

            for (int i=0; i<craftInfoList.Count; i++)
            {
                GameObject tabBtn = NGUITools.AddChild(this.craftListTable.gameObject, InitCraftItemToggleSlot);
                EodUICraftItemToggleSlot temp = tabBtn.GetComponent<EodUICraftItemToggleSlot>();
                temp.SetCraftItemToggleSlotSlot(i, this, craftInfoList[i]);

                // Resets each copy's transform so that the table alone decides where each slot
                // sits.
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localRotation = Quaternion.identity;
                temp.transform.localScale = Vector3.one;

                this.m_craftToggleList.Add(temp);
                this.craftListTable.repositionNow = true;
            }
            this.craftListTable.repositionNow = true;

            // Runs after filling, so the newly built list starts at the scroll position captured
            // in Awake.
            this.InitCraftListPanelPosition();
        }
    }

    /// <summary>
    /// Lists the craftable items for the current group and the toggle slot index passed in nSlot.
    /// The previous buttons are deleted first, and a null lookup leaves the button list empty. Each
    /// button receives its index, this window and its recipe.
    /// </summary>
    public void CreateCraftItemButtonSlot(int nSlot)
    {
        this.DeleteCraftToggleBtnSlot();

        List<CraftItem> craftInfoList = EodGameDatascriptManager.Get.CraftItemTable.GetByGroupList((int)this.m_eCraftGroupType, nSlot);

        if (craftInfoList != null)
        {
            GameObject InitCraftItemButtonSlot = EodUIManager.Get.CreateSubUI("CraftItemButtonSlot");
            if (InitCraftItemButtonSlot == null)
            {
                Debug.LogError("**********[CraftItemButtonSlot] Resource Load Failed!!!");
                return;
            }

            for (int i = 0; i < craftInfoList.Count; i++)
            {
                GameObject tabBtn = NGUITools.AddChild(this.craftBtnTable.gameObject, InitCraftItemButtonSlot);
                EodUICraftItemButtonSlot temp = tabBtn.GetComponent<EodUICraftItemButtonSlot>();
                temp.SetCraftItemButtonSlot(i, this, craftInfoList[i]);

                temp.transform.localPosition = Vector3.zero;
                temp.transform.localRotation = Quaternion.identity;
                temp.transform.localScale = Vector3.one;

                this.m_craftButtonList.Add(temp);
                this.craftBtnTable.repositionNow = true;
            }
            this.craftBtnTable.repositionNow = true;

            this.InitCraftBtnPanelPosition();
        }
    }

    /// <summary>
    /// Builds one material slot per row of the selected recipe's material group and then recomputes
    /// every count. Both totals and the slider are zeroed first, because the methods that fill the
    /// totals add onto them and would otherwise count the previous recipe again. m_selectCraftItem
    /// must already be set.
    /// </summary>
    void CreateCraftMaterialItemSlot()
    {
        this.DeleteCraftMaterialItemSlot();

        this.m_needMaterialItemTotalCount = 0;
        this.m_craftMaterialItemTotalCount = 0;
        this.m_sliderCraftItemCount.value = 0;

        List<CraftMaterial.Unit> craftMaterialList = EodGameDatascriptManager.Get.CraftMaterialTable.GetListData(this.m_selectCraftItem.craftMaterialGroupId);

        if (craftMaterialList != null)
        {
            GameObject InitCraftMaterialItemSlot = EodUIManager.Get.CreateSubUI("CraftMaterialItemSlot");
            if (InitCraftMaterialItemSlot == null)
            {
                Debug.LogError("**********[CraftMaterialItemSlot] Resource Load Failed!!!");
                return;
            }

            for (int i = 0; i < craftMaterialList.Count; i++)
            {
                GameObject tabBtn = NGUITools.AddChild(this.craftMaterialTable.gameObject, InitCraftMaterialItemSlot);
                EodUICraftMaterialItemSlot temp = tabBtn.GetComponent<EodUICraftMaterialItemSlot>();
                temp.SetCraftMaterialItemSlot(this, craftMaterialList[i], this.m_selectCraftItem.craftMateriaNeedType);

                temp.transform.localPosition = Vector3.zero;
                temp.transform.localRotation = Quaternion.identity;
                temp.transform.localScale = Vector3.one;

                this.m_craftMaterialList.Add(temp);
                this.craftMaterialTable.repositionNow = true;
            }

            // 요구 타입이 고정일 경우 요구 갯수를 보여줌
            if (this.m_selectCraftItem.craftMateriaNeedType == 1)
            {
                // With need type 1 each slot tracks its own material, so the pooled count display
                // is hidden.
                this.SetCraftMaterialItemInfo(false);
            }
            else
            {
                // Other need types pool the materials. The needed total and the owned total across
                // all materials are summed, and the label then compares them for the chosen count.
                this.SetCraftMaterialItemInfo(true);
                this.SetNeedMaterialItemTotalCount();

                for(int i=0; i<craftMaterialList.Count; i++)
                {
                    this.SetPoseesionCraftMaterialItemTotalCount(craftMaterialList[i].materialItemId);
                }

                this.SetCraftMaterialItemCountLabelState();
            }

            // Runs for both need types and continues through the slider calculation to the price,
            // so every display matches the new recipe.
            this.SetPossibleMakeItemCount();
            this.craftMaterialTable.repositionNow = true;

            this.InitCraftMaterialPanelPosition();
        }
    }

    /// <summary>
    /// Entry point when a craftable item is chosen. Material slots and counts are built first, then
    /// the rate and count labels, then the result item's name, description and icon, all taken from
    /// the item table row for resultItemId. A null recipe only stores the empty selection and logs.
    /// </summary>
    public void SetSelectCraftItem(CraftItem pCraftItem)
    {
        this.m_selectCraftItem = pCraftItem;

        if(m_selectCraftItem != null)
        {
            this.CreateCraftMaterialItemSlot();
            this.SetCreateRate();
            this.SetCreateCount();

            this.m_selectItemInfo = EodGameDatascriptManager.Get.ItemTable.GetData(this.m_selectCraftItem.resultItemId);

            if(this.m_selectItemInfo != null)
            {
                this.SetCraftItemName();
                this.SetCraftItemDesc();

                Image temp = EodGameDatascriptManager.Get.ImageTable.GetData(this.m_selectItemInfo.iconImageCode);
                if (temp != null)
                {
                    // The icon path joins the image row's folder and file name; SetItemImage then
                    // adds the GameData prefix.
                    this.SetItemImage(temp.filePath + temp.fileName);
                }
                else
                {
                    Debug.LogError("temp is null!!!");
                }
            }
            else
            {
                Debug.LogError("m_selectItemInfo was found!!!");
            }
        }
        else
        {
            Debug.LogError("m_selectCraftItem was found!!!");
        }
    }

    public void SetCraftItemDesc()
    {
        this.m_labelItemDescription.text = string.Empty;
        this.m_labelItemDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(this.m_selectItemInfo.descriptionTextCode);
    }

    public void SetCraftItemName()
    {
        this.m_labelItemName.text = string.Empty;
        this.m_labelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(this.m_selectItemInfo.nameTextKey);
    }

    /// <summary>
    /// The localised format string from the text table receives craftRate as its first argument.
    /// </summary>
    public void SetCreateRate()
    {
        this.m_labelCreateRate.text = string.Empty;
        this.m_labelCreateRate.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21344), this.m_selectCraftItem.craftRate);
    }

    /// <summary>
    /// The format string receives the minimum and the maximum result counts as its first and second
    /// arguments.
    /// </summary>
    public void SetCreateCount()
    {
        this.m_labelCreateCount.text = string.Empty;

        if (m_selectCraftItem == null)
        {
            Debug.LogError("m_selectCraftItem is null!!!");
        }

        this.m_labelCreateCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21345), this.m_selectCraftItem.resultItemCountMin, this.m_selectCraftItem.resultItemCountMax);
    }

    /// <summary>
    /// Shows the gold cost of the chosen count and colours it by whether the character's gold
    /// covers it. A count of 0 or 1 shows the cost of one craft; craftCost 200 with a count of 3
    /// shows 600. This runs after CalculationPoint, so the slider label colour set here replaces
    /// the one set there.
    /// </summary>
    public void SetCraftItemPrice()
    {
        this.m_labelMakePrice.text = string.Empty;

        int tempMakePrice = 0;

        if (this.m_selectCraftItem == null)
        {
            Debug.LogError("m_selectCraftItem is null!!!");
        }

        if (this.m_nowCalculationMakeItemCount <= 1)
        {
            tempMakePrice = this.m_selectCraftItem.craftCost;
            this.m_labelMakePrice.text = this.m_selectCraftItem.craftCost.ToString();
        }
        else
        {
            tempMakePrice = this.m_selectCraftItem.craftCost * this.m_nowCalculationMakeItemCount;
            this.m_labelMakePrice.text = tempMakePrice.ToString();
        }

        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (characterInfo != null)
        {
            if (characterInfo.GetWorthesItemCount(eEquipType.Gold) >= tempMakePrice)
            {
                this.m_labelMakePrice.color = EodDataManager.Get.GetLabelTextColor(2);
                this.m_labelsliderCraftItem.color = EodDataManager.Get.GetLabelTextColor(2);
            }
            else
            {
                this.m_labelMakePrice.color = EodDataManager.Get.GetLabelTextColor(1);
                this.m_labelsliderCraftItem.color = EodDataManager.Get.GetLabelTextColor(1);
            }
        }
        else
        {
            Debug.LogError("characterInfo is null!!!");
        }
    }

    /// <summary>
    /// Loads the icon as a texture from the GameData folder. When the load returns null,
    /// SetSpriteImage shows the icon from an atlas instead. When it succeeds, any sprite on the
    /// icon object is disabled so that only the texture draws.
    /// </summary>
    private void SetItemImage(string filePathName)
    {
        string completPath1 = "GameData/" + filePathName;

        Texture previewImage1 = EodResourceManager.Get.LoadTexture(completPath1);

        if (previewImage1 == null)
        {
            this.SetSpriteImage();
        }
        else
        {
            UISprite sprite = this.m_ItemIcon.GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.enabled = false;
            }
            this.m_ItemIcon.enabled = true;
            this.m_ItemIcon.mainTexture = previewImage1;
        }
    }

    /// <summary>
    /// Reads the same image row as SetSelectCraftItem: atlasName is loaded as a resource and
    /// fileName is used as the sprite name.
    /// </summary>
    private void SetSpriteImage()
    {
        // 이미지 파일이 없는 경우 UISprite 형태로 출력
        Image iconImage = EodGameDatascriptManager.Get.ImageTable.GetData(this.m_selectItemInfo.iconImageCode);
        if (iconImage != null)
        {
            // Shows a sprite in place of the texture widget, on the same object and at the same depth.
            // The texture widget is only hidden, so m_ItemIcon stays usable for later calls.
            UISprite image = this.m_ItemIcon.GetComponent<UISprite>();
            if (image == null)
            {
                image = this.m_ItemIcon.gameObject.AddComponent<UISprite>();
            }
            image.enabled = true;
            image.depth = this.m_ItemIcon.depth;
            this.m_ItemIcon.enabled = false;

            // Resources.Load returns null when nothing is found at that path; in that case the
            // sprite keeps whatever atlas it already had.
            GameObject atlas = UnityEngine.Resources.Load(iconImage.atlasName) as GameObject;
            if (atlas != null)
            {
                image.atlas = atlas.GetComponent<UIAtlas>();
                image.spriteName = iconImage.fileName;
            }
        }
        else
        {
            Debug.LogError("itemIconImage is null!!!");
        }
    }

    public void SetCraftMaterialItemInfo(bool bCheck)
    {
        NGUITools.SetActive(this.m_craftMaterialItemCountInfo, bCheck);
    }

    /// <summary>
    /// Adds each material's per-craft amount onto m_needMaterialItemTotalCount without resetting it
    /// first, so the caller must zero it. For amounts of 2 and 3 the total becomes 5.
    /// </summary>
    public void SetNeedMaterialItemTotalCount()
    {
        List<CraftMaterial.Unit> tempListData = EodGameDatascriptManager.Get.CraftMaterialTable.GetListData(this.m_selectCraftItem.craftMaterialGroupId);
        if (tempListData != null)
        {
            foreach (CraftMaterial.Unit craftMaterialItemInfo in tempListData)
            {
                this.m_needMaterialItemTotalCount += craftMaterialItemInfo.materialItemCount;
            }
        }
        else
        {
            Debug.LogError("tempListData is null!!!");
        }
    }

    /// <summary>
    /// Adds the owned count of one material to m_craftMaterialItemTotalCount and is called once per
    /// material, so three materials owned 4, 0 and 6 give 10. A material the character does not
    /// hold adds nothing.
    /// </summary>
    public void SetPoseesionCraftMaterialItemTotalCount(int materialItemId)
    {
        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        this.m_labelCraftMaterialItemTotalCount.text = "0";
        if (characterInfo != null)
        {
            PelveBex.EvilOfDarkness.Data.ItemInfo worthesItem = characterInfo.FindWorthes(materialItemId);
            if (worthesItem != null)
            {
                this.m_craftMaterialItemTotalCount += worthesItem.Count;
            }
        }
    }

    /// <summary>
    /// Shows the pooled amount that the chosen count needs and colours it by whether the owned
    /// total covers it. With 5 needed per craft and a count of 3 the label reads 15; owning 12
    /// selects colour 1, and owning 15 or more selects colour 2.
    /// </summary>
    public void SetCraftMaterialItemCountLabelState()
    {
        int tempMaterialCount = this.m_needMaterialItemTotalCount * this.m_nowCalculationMakeItemCount;
        this.m_labelCraftMaterialItemTotalCount.text = tempMaterialCount.ToString();

        if (this.m_craftMaterialItemTotalCount >= tempMaterialCount)
        {
            this.m_labelCraftMaterialItemTotalCount.color = EodDataManager.Get.GetLabelTextColor(2);
        }
        else
        {
            this.m_labelCraftMaterialItemTotalCount.color = EodDataManager.Get.GetLabelTextColor(1);
        }
    }

    /// <summary>
    /// Works out how many crafts the materials allow. Need type 1 takes the smallest count reported
    /// by any material slot, so slots allowing 5, 3 and 8 give 3, and no slots give 0. Other types
    /// divide the owned total by the needed total with integer division, so 25 owned against 4
    /// needed gives 6. The result is then capped and the slider recalculated.
    /// </summary>
    public void SetPossibleMakeItemCount()
    {
        if (this.m_selectCraftItem.craftMateriaNeedType == 1)
        {
            int tempCount = 0;
            int tempPossiblecount = 0;

            for (int i = 0; i < this.m_craftMaterialList.Count; i++ )
            {
                // The first slot seeds the minimum; each later slot can only lower it.
                if (i == 0)
                {
                    tempCount = this.m_craftMaterialList[i].GetPossesionMakeItemCount();
                    tempPossiblecount = tempCount;
                }
                else
                {
                    tempCount = this.m_craftMaterialList[i].GetPossesionMakeItemCount();
                }

                if (tempPossiblecount > tempCount)
                {
                    tempPossiblecount = tempCount;
                }
            }

            this.m_nowPossibleMakeItemCount = tempPossiblecount;
        }
        else
        {
            this.m_nowPossibleMakeItemCount = this.m_craftMaterialItemTotalCount / this.m_needMaterialItemTotalCount;
        }

        // With a craftSetLimit of 5, the 6 from the example above becomes 5.
        if (this.m_nowPossibleMakeItemCount > this.m_selectCraftItem.craftSetLimit)
        {
            this.m_nowPossibleMakeItemCount = this.m_selectCraftItem.craftSetLimit;
        }

        this.SkillPointSliderControl();
    }

    public void SetAcquisitionRouteInfo(int materialItemCode)
    {
        this.m_acquisitionRoutePopup.SetAcquisitionRoutePopup(materialItemCode);
    }

    /// <summary>
    /// Leaves the craft window, removing two states and the window itself, then moves to the
    /// content chosen by CraftMaterialStageMoveType.
    /// </summary>
    public void SetCraftMaterialStageMove()
    {
        EodStateManager.Get.RemoveTwoState();
        EodUIManager.Get.RemoveUI("ItemCraftWindow");

        this.SetCraftMaterialStageMoveState();
    }

    /// <summary>
    /// Maps the stored move type to an action. Types 3 to 8 send a ContentsGo event for the
    /// matching waypoint type through the player's own entity, and type 11 opens the goods shop on
    /// its guild coin list. Types 1, 2, 9 and 10, like any unlisted value, do nothing.
    /// </summary>
    public void SetCraftMaterialStageMoveState()
    {
        switch (EodDataManager.Get.CraftMaterialStageMoveType)
        {
            case 1:         //	스테이지
            break;

            case 2:     //	튜토리얼 던전
            break;

            case 3:             // 던전
            {
                var contentsGo = PelveBex.EvilOfDarkness.Client.Entity.ContentsGo.Create();
                contentsGo.type = EodWayPoint.eType.Dungeon;
                EodEntityManager.Get.MyEntity.SendEvent(contentsGo);
            }
            break;

            case 4:         // 정예 던전
            {
                var contentsGo = PelveBex.EvilOfDarkness.Client.Entity.ContentsGo.Create();
                contentsGo.type = EodWayPoint.eType.EliteDungeon;
                EodEntityManager.Get.MyEntity.SendEvent(contentsGo);
            }
            break;

            case 5:         // 주간 던전
            {
                var contentsGo = PelveBex.EvilOfDarkness.Client.Entity.ContentsGo.Create();
                contentsGo.type = EodWayPoint.eType.WeeklyDungeon;
                EodEntityManager.Get.MyEntity.SendEvent(contentsGo);
            }
            break;

            case 6:         // 균열 던전
            {
                var contentsGo = PelveBex.EvilOfDarkness.Client.Entity.ContentsGo.Create();
                contentsGo.type = EodWayPoint.eType.RiftDungeon;
                EodEntityManager.Get.MyEntity.SendEvent(contentsGo);
            }
            break;

            case 7:         // 초월자의 던전
            {
                var contentsGo = PelveBex.EvilOfDarkness.Client.Entity.ContentsGo.Create();
                contentsGo.type = EodWayPoint.eType.TranscenedenceDungeon;
                EodEntityManager.Get.MyEntity.SendEvent(contentsGo);
            }
            break;

            case 8:         //	PVP
            {
                var contentsGo = PelveBex.EvilOfDarkness.Client.Entity.ContentsGo.Create();
                contentsGo.type = EodWayPoint.eType.PVP;
                EodEntityManager.Get.MyEntity.SendEvent(contentsGo);
            }
            break;

            case 9:         // 인스턴스
            break;

            case 10:        // 기사단 인스턴스
            break;

            case 11:        // 상점에서 길드 코인 구매
            {
                // The shop state is entered before the shop is generated and shown; SetGoodsType
                // is called after SetVisible.
                EodStateManager.Get.InState(eStatePosition.GoodsShop);
                EodUIGoodsShop tempGoodShop = EodUIManager.Get.GenerateUIUnit("GoodsShop") as EodUIGoodsShop;
                if (tempGoodShop != null)
                {
                    tempGoodShop.SetVisible(true);
                    tempGoodShop.SetGoodsType(EodUIGoodsShop.eGoodsType.GuildCoin);
                }
            }
            break;
        }
    }

    /// <summary>
    /// Rebuilds only the material slots and counts for the current recipe; the labels and the
    /// toggle and button lists are left as they are.
    /// </summary>
    public void ResetItemCraftWindow()
    {
        this.CreateCraftMaterialItemSlot();
    }

    /// <summary>
    /// Recalculates the chosen count from the slider. It does nothing without a selected recipe,
    /// because the calculation reads that recipe's cost and material data.
    /// </summary>
    public void SkillPointSliderControl()
    {
        if (this.m_selectCraftItem == null)
        {
            return;
        }

        this.CalculationPoint();
    }

    /// <summary>
    /// Maps the slider onto a count from 1 to the possible count. With 5 possible, numberOfSteps
    /// becomes 5, so the slider snaps to 0, 0.25, 0.5, 0.75 and 1, and a value of 0.5 gives
    /// round(0.5 × 4) + 1 = 3. With 1 possible the count is 1 whatever the slider shows. With 0
    /// possible the slider is pinned at 0 and the count is 0, which CheckMaterialItemCount later
    /// rejects.
    /// </summary>
    void CalculationPoint()
    {
        int tempMakePrice = 0;
        this.m_nowCalculationMakeItemCount = 0;

        if (this.m_nowPossibleMakeItemCount == 0)
        {
            this.m_sliderCraftItemCount.value = 0;
            this.m_sliderCraftItemCount.numberOfSteps = 0;
            this.m_labelsliderCraftItem.text = m_nowCalculationMakeItemCount.ToString();
            this.m_labelsliderCraftItem.color = EodDataManager.Get.GetLabelTextColor(1);
        }
        else
        {
            tempMakePrice = this.m_nowPossibleMakeItemCount - 1;
            this.m_nowCalculationMakeItemCount = Mathf.RoundToInt((this.m_sliderCraftItemCount.value * tempMakePrice)) + 1;

            this.m_sliderCraftItemCount.numberOfSteps = tempMakePrice + 1;
            this.m_labelsliderCraftItem.text = m_nowCalculationMakeItemCount.ToString();
            this.m_labelsliderCraftItem.color = EodDataManager.Get.GetLabelTextColor(2);
        }

        // The material display is refreshed first and the price second, both for the new count.
        this.SetCalculationMakeItemCount();
        this.SetCraftItemPrice();
    }

    /// <summary>
    /// Pushes the chosen count to the material display. For need type 1 each slot updates its own
    /// needed amount; for other types the pooled label is recomputed.
    /// </summary>
    public void SetCalculationMakeItemCount()
    {
        if (this.m_selectCraftItem.craftMateriaNeedType == 1)
        {
            foreach (EodUICraftMaterialItemSlot temp in m_craftMaterialList)
            {
                temp.SetNeedMaterialItemSlotCount(this.m_nowCalculationMakeItemCount);
            }
        }
        else
        {
            this.SetCraftMaterialItemCountLabelState();
        }
    }

    /// <summary>
    /// Repeats the price calculation of SetCraftItemPrice, rewriting the price label, and returns
    /// true only when the character's gold is at least that price. It returns false when the
    /// character info cannot be found.
    /// </summary>
    public bool CheckGoldWorthes()
    {
        bool bResult = false;
        int tempMakePrice = 0;

        if (this.m_nowCalculationMakeItemCount <= 1)
        {
            tempMakePrice = this.m_selectCraftItem.craftCost;
            this.m_labelMakePrice.text = this.m_selectCraftItem.craftCost.ToString();
        }
        else
        {
            tempMakePrice = this.m_selectCraftItem.craftCost * this.m_nowCalculationMakeItemCount;
            this.m_labelMakePrice.text = tempMakePrice.ToString();
        }
        
        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (characterInfo != null)
        {
            if (characterInfo.GetWorthesItemCount(eEquipType.Gold) < tempMakePrice)
            {
                bResult = false;
            }
            else
            {
                bResult = true;
            }
        }
        else
        {
            Debug.LogError("characterInfo is null!!!");
        }
        return bResult;
    }

    /// <summary>
    /// True for any nonzero chosen count. CalculationPoint sets the count to 0 exactly when nothing
    /// can be made, so this blocks crafting in that case.
    /// </summary>
    public bool CheckMaterialItemCount()
    {
        bool bResult = false;

        if (this.m_nowCalculationMakeItemCount == 0)
        {
            bResult = false;
        }
        else
        {
            bResult = true;
        }

        return bResult;
    }
    #endregion

    #region Event Func
    /// <summary>
    /// Each tab handler ignores input while more than one touch is down and when its own tab is not
    /// on, so only the tab that ends up selected rebuilds the list. It then stores its group and
    /// rebuilds the toggle list.
    /// </summary>
    public void ClickPotionTab()
    {
        if (UnityEngine.Input.touchCount > 1)
            return;

        if(this.m_potionTab.value == false)
            return;

        this.m_eCraftGroupType = eCraftGroupType.ePotion;
        CreateGroupToggleSlot();
    }
    public void ClickSealTab()
    {
        if (UnityEngine.Input.touchCount > 1)
            return;

        if (this.m_sealTab.value == false)
            return;

        this.m_eCraftGroupType = eCraftGroupType.eSeal;
        CreateGroupToggleSlot();
    }
    public void ClickEssenceTab()
    {
        if (UnityEngine.Input.touchCount > 1)
            return;

        if (this.m_essenceTab.value == false)
            return;

        this.m_eCraftGroupType = eCraftGroupType.eEssence;
        CreateGroupToggleSlot();
    }
    public void ClickPetTab()
    {
        if (UnityEngine.Input.touchCount > 1)
            return;

        if (this.m_petTab.value == false)
            return;

        this.m_eCraftGroupType = eCraftGroupType.ePet;
        CreateGroupToggleSlot();
    }
    public void ClickEventTab()
    {
        if (UnityEngine.Input.touchCount > 1)
            return;

        if (this.m_eventTab.value == false)
            return;

        this.m_eCraftGroupType = eCraftGroupType.eEvent;
        CreateGroupToggleSlot();
    }
    public void ClickLorvitorSpellBookTab()
    {
        if (UnityEngine.Input.touchCount > 1)
            return;

        if (this.m_lorvitorSpellBookTab.value == false)
            return;

        this.m_eCraftGroupType = eCraftGroupType.eLorvitorSpellBook;
        CreateGroupToggleSlot();
    }
    /// <summary>
    /// Back leaves the current state through the state manager, whereas OnClickClose removes the
    /// window UI directly.
    /// </summary>
    public void OnClickCraftWindowBack()
    {
        if (UnityEngine.Input.touchCount > 1)
            return;

        EodStateManager.Get.OutState();
    }
    public void OnClickClose()
    {
        if (UnityEngine.Input.touchCount > 1)
            return;

        EodUIManager.Get.RemoveUI("ItemCraftWindow");
    }
    /// <summary>
    /// Called with the index a toggle slot was built with; that index picks the group entry whose
    /// items are listed.
    /// </summary>
    public void OnClickToggleSlot(int nSlot)
    {
        this.CreateCraftItemButtonSlot(nSlot);
    }
    /// <summary>
    /// Moves the slider one step down. With 5 possible crafts one step is 1/4 of the slider, which
    /// is one unit of count. The count itself changes when CalculationPoint next reads the slider.
    /// </summary>
    public void OnClickSkillPointMinus()
    {
        if (UnityEngine.Input.touchCount > 1)
            return;

        int tempCount = this.m_nowPossibleMakeItemCount - 1;
        this.m_sliderCraftItemCount.value -= (1.0f / tempCount);
    }
    /// <summary>
    /// Same step as the minus button, but upward.
    /// </summary>
    public void OnClickSkillPointPlus()
    {
        if (UnityEngine.Input.touchCount > 1)
            return;

        int tempCount = this.m_nowPossibleMakeItemCount - 1;
        this.m_sliderCraftItemCount.value += (1.0f / tempCount);
    }
    /// <summary>
    /// Checks gold first and the chosen count second; each failure shows an OK message and stops.
    /// When both pass, the two wait flags are set before the request goes out, so the timer in
    /// Update runs while the reply is pending, and the wait popup is shown.
    /// </summary>
    public void OnClickMakeItem()
    {
        if (UnityEngine.Input.touchCount > 1)
            return;

        if (this.m_selectCraftItem == null)
            return;

        if (!this.CheckGoldWorthes())
        {
            // 현재 보유한 골드가 부족합니다.
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(307), new System.Action(this.OnMessageOk));
            return;
        }

        if (!this.CheckMaterialItemCount())
        {
            // 제작 물품을 만들 수 있는 수량이 아닙니다.
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(308), new System.Action(this.OnMessageOk));
            return;
        }

        this.m_checkWaitCraftItem = true;
        this.m_checkServerRequestCraftItem = true;

        EodStateManager.Get.InState(eStatePosition.CraftItemWaitPopup);
        EodUIManager.Get.SetVisible("CraftItemWaitPopup", true);

        this.SendNetworkCraftItem();
    }

    /// <summary>
    /// Callback for the OK messages this window shows; it only writes a log line.
    /// </summary>
    public void OnMessageOk()
    {
        Debug.Log("** Message OK!!!");
    }

    /// <summary>
    /// Opens the owned materials popup once. While m_checkShowMateriialItem is true, further clicks
    /// are ignored, and Initialize is the only method in this class that clears it.
    /// </summary>
    public void OnClickShoMaterial()
    {
        if (!this.m_checkShowMateriialItem)
        {
            EodStateManager.Get.InState(eStatePosition.CraftMaterialPopup);
            this.m_checkShowMateriialItem = true;
            this.ActivePossesionMaterialPopup(true);
            this.m_possesionMaterialPopup.SetPossesionMaterialPopup();
        }
    }
    #endregion

    #region Protocol Function
    /// <summary>
    /// Shows the waiting UI, takes the event handler for the craft request protocol code, attaches
    /// the request filler and the reply handler, and then transfers. The callbacks are attached
    /// before Transfer so the request can be filled and the reply routed back to this window.
    /// </summary>
    private void SendNetworkCraftItem()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        craftItemEvent = EodNetworkManager.Get.GetEventHandlerTest<CraftItemEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CS_CRAFT_ITEM_REQ);
        craftItemEvent.OnTransfer = OnTransferCraftItem;
        craftItemEvent.OnComplete = OnCompleteCraftItem;
        craftItemEvent.Transfer();
    }

    /// <summary>
    /// Fills the outgoing request with the authentication number saved in the registry, the recipe
    /// id, the chosen count and the selected character's id. ulong.Parse throws if the stored
    /// string is not an unsigned 64-bit number. If the registry load fails, no field is set.
    /// </summary>
    void OnTransferCraftItem(PelveBex.EvilOfDarkness.Protocol.Game.CraftItem.Request request)
    {
        // 계정 정보를 가져온다.
        CAutoLoginAccount info = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, info) == true)
        {
            request.authenticationNumber = ulong.Parse(info.strAutoLoginNumber);
            request.craftId = this.m_selectCraftItem.craftId;
            request.craftCount = this.m_nowCalculationMakeItemCount;

            PelveBex.EvilOfDarkness.Data.CharacterInfo info1 = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (info1 != null)
            {
                request.characterId = info1.CharacterID;
            }
            else
            {
                Debug.LogError("info1 is null!!!");
            }
        }
        else
        {
            Debug.LogError("info is null!!!");
        }
    }

    /// <summary>
    /// Handles the server reply. For every result the request flag is cleared and the waiting UI
    /// removed, which lets the timer in Update finish a successful craft.
    /// </summary>
    void OnCompleteCraftItem(int result, PelveBex.EvilOfDarkness.Protocol.Game.CraftItem.Response response)
    {
        this.m_checkServerRequestCraftItem = false;
        EodUIManager.Get.RemoveWaitingUI();

        // Any result other than success stops the timer and closes the wait popup here, so Update
        // never shows the result popup for it.
        if (result != PelveBex.EvilOfDarkness.Result.eCode.SUCCESS)
        {
            this.m_checkWaitCraftItem = false;
            this.m_nowWaitCraftItemTime = 0.0f;

            EodUICraftItemWaitPopup tempCraftItemWaitPopup = EodUIManager.Get.GetUIUnit("CraftItemWaitPopup") as EodUICraftItemWaitPopup;
            if (tempCraftItemWaitPopup != null)
            {
                tempCraftItemWaitPopup.OnClickCraftItemResultBack();
            }
        }

        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.eCode.SUCCESS:
            {
                // Mirrors the craft in the local character data: the consumed materials are
                // subtracted, the result values are cached for the popup, the gold cost is
                // deducted and the crafted item is added.
                if (response != null)
                {
                    PelveBex.EvilOfDarkness.Data.CharacterInfo temp = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    if (temp != null)
                    {
                        if (response.consumedMaterials != null)
                        {
                            foreach (var consumedMaterial in response.consumedMaterials)
                            {
                                // Amounts are negated so that AddWorthesItemCount lowers each
                                // material by what the server consumed.
                                temp.AddWorthesItemCount(consumedMaterial.worth.worthCode, -consumedMaterial.worth.amount);
                            }
                        }

                        this.m_resultCraftItemCode = response.resultItemId;
                        this.m_resultCraftItemCount = response.resultItemCount;
                        this.m_successCraftItemCount = response.successCount;
                        // The tried count is read from m_nowCalculationMakeItemCount at the time
                        // the reply arrives.
                        this.m_tryCraftItemCount = this.m_nowCalculationMakeItemCount;

                        // Gold is charged for every attempt, not only for successes: 3 tries at a
                        // craftCost of 200 deduct 600.
                        int tempUsedGold = this.m_tryCraftItemCount * this.m_selectCraftItem.craftCost;
                        temp.AddWorthesItemCount(eEquipType.Gold, -tempUsedGold);

                        // 로비 UI 값 업데이트
                        var lobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                        // Asks the lobby to refresh its currency display after the gold change, if
                        // the lobby UI exists.
                        if (lobbyUI != null)
                            lobbyUI.UpdateGoodsTween();

                        PelveBex.EvilOfDarkness.Data.ItemInfo petItem = null;
                        Item tempItem = EodGameDatascriptManager.Get.ItemTable.GetData(this.m_resultCraftItemCode);

                        if (tempItem != null)
                        {
                            // Pet fusion items go to the pet item list, either increasing an
                            // existing entry or adding a new one built from the item table row.
                            // Every other equip type is added as a worthes item. If the item table
                            // has no row for the result, nothing is added.
                            switch (tempItem.equipType)
                            {
                                case eEquipType.PetFusion:      // 펫재료 아이템
                                    petItem = temp.FindPetItem(this.m_resultCraftItemCode);
                                    if (petItem != null)
                                    {
                                        petItem.Count += this.m_resultCraftItemCount;
                                    }
                                    else
                                    {
                                        petItem = new PelveBex.EvilOfDarkness.Data.ItemInfo();

                                        petItem.GeneralTypeCode = this.m_resultCraftItemCode;
                                        petItem.Count = this.m_resultCraftItemCount;
                                        petItem.IsEquipCheck = false;
                                        petItem.Grade = tempItem.itemGrade;
                                        petItem.ItemGrade = tempItem.grade;
                                        petItem.EquipType = tempItem.equipType;

                                        temp.PetItemList.Add(petItem);
                                    }
                                    break;
                                default:
                                    temp.AddWorthesItemCount(response.resultItemId, response.resultItemCount);
                                    break;
                            }
                        }

                        // Records the gold spent together with the character's level and guardian
                        // level.
                        AnalyticsManager.Instance.LogGoldToMake(tempUsedGold, temp.Level, temp.GuardianLevel);
                    }
                    else
                    {
                        Debug.LogError("characterInfo not found!!!");
                    }
                }
                else
                {
                    Debug.LogError("response is null!!!");
                }
                break;
            }

            // Each listed error code enters the OK message state and shows its own text; the wait
            // popup was already closed above.
            case PelveBex.EvilOfDarkness.Result.eCode.CRAFT_COUNT_ERROR:      // 제작물품을 만들수 없는 수량입니다.
            {
                // 제작물품을 만들수 없는 수량입니다.
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(315), new System.Action(this.OnMessageOk));
            }
            break;

            case PelveBex.EvilOfDarkness.Result.eCode.TOO_MANY_MATERIAL:      // 재료아이템을 제작 갯수만큼 소유하지 못했습니다.
            {
                // 재료아이템을 제작 갯수만큼 소유하지 못했습니다.
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(316), new System.Action(this.OnMessageOk));
            }
            break;

            case PelveBex.EvilOfDarkness.Result.eCode.NM_SUCCESS_RESULT:      // 성없이 결과 처리 되었습니다.
            {
                // 성없이 결과 처리 되었습니다.
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(317), new System.Action(this.OnMessageOk));
            }
            break;

            case PelveBex.EvilOfDarkness.Result.eCode.WORTHES_NOT_ENOUGH:     // 크라운 부족
            {
                // 제작에 필요한 뼈드래곤을 보유하고 있지 않습니다.
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(399), new System.Action(this.OnMessageOk));
            }
            break;

            // Result codes not listed here show no message.
            default:
            {
                if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))   return;
            }
            break;
        }
    }
    #endregion
}
