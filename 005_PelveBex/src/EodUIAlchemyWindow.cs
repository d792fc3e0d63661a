/*
 * Runs a three-tab alchemy window in which each tab (Ductility, Metamorphosis, Conversion) maps to
 * an eAlchemyType and to one of three manager panels, and at most one panel is left active.
 * Showing the window runs Initialize, which resets the labels, the managers, the selection and the
 * spawned inventory object, then checks the Ductility tab and sets the transmutation type with
 * Weapon as the inventory category. A tab click sets m_eAlchemyType and calls SetAlchemyInfo,
 * which updates the title, switches panels and rebuilds the inventory object with this window and
 * the type. SetSelectAlchemyMainMaterialItem routes a chosen item to the manager for the current
 * type.
 */
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Data;

public sealed class EodUIAlchemyWindow : EodUIBase
{
    /// <summary>
    /// Panel for eTransmutation, switched by ActiveDuctilityManager; the Ductility tab and the
    /// transmutation type name the same mode.
    /// </summary>
    public EodUITransmutationManager m_transmutationManager;
    public EodUIMetamorphosisManager m_metamorphosisManager;
    public EodUIConversionManager m_conversionManager;
    /// <summary>
    /// Inventory object spawned under m_mainPanel by CreateAlchemyInventoryItem; null when none
    /// exists, and replaced rather than reused on each tab change.
    /// </summary>
    public EodUIAlchemyInventoryItem m_alchemyInventoryItem;

    public UnityEngine.GameObject m_mainPanel;

    public UIToggle m_tabDuctility;
    public UIToggle m_tabMetamorphosis;
    public UIToggle m_tabConversion;

    public UILabel m_labelNowAlchemyTitle;
    public UILabel m_labelBackButton;

    public UILabel m_labelTabDuctility;
    public UILabel m_labelTabMetamorphosis;
    public UILabel m_labelTabConversion;

    /// <summary>
    /// Mode of the window; it picks the title text, the active manager and where a selected item is
    /// sent. Initialize resets it to eTransmutation.
    /// </summary>
    public eAlchemyType m_eAlchemyType;
    public eTargetInventoryType m_eSelectInventoryType;

    /// <summary>
    /// Item last passed to SetSelectAlchemyMainMaterialItem; Initialize clears it.
    /// </summary>
    public ItemInfo m_selectItemInfo;

    //=========================================================

    void Awake()
    {
    }

    void Start()
    {
    }

    //=========================================================

    void Update()
    {

    }

    //=========================================================

    public void Initialize()
    {
        InitializeText();

        // Each manager's Set...ManagerInfo re-runs its own Initialize before its panel is hidden
        // below, so a panel shown later starts from reset settings.
        m_transmutationManager.SetTransmutationManagerInfo();
        m_metamorphosisManager.SetMetamorphosisManagerInfo();
        m_conversionManager.SetConversionManagerInfo();

        // Any inventory object left from an earlier opening is destroyed, so a tab click never
        // adds a second one to the panel.
        DeleteAlchemyInventoryItem();
        m_selectItemInfo = null;

        // All three panels are hidden here; SetSelectAlchemyManager later turns on the one for
        // m_eAlchemyType.
        ActiveDuctilityManager(false);
        ActiveMetamorphosisManager(false);
        ActiveConversionManager(false);

        // The Ductility tab is checked to match the type set below, also on a reopening after
        // the toggles have started, where a tab switched on runs its click handler.
        m_tabDuctility.value = true;
        m_tabMetamorphosis.value = false;
        m_tabConversion.value = false;

        // Set after the toggles; if checking the Ductility tab runs ClickTabDuctility, that
        // handler sets this same value, so both paths end on eTransmutation.
        m_eAlchemyType = eAlchemyType.eTransmutation;
        m_eSelectInventoryType = eTargetInventoryType.Weapon;
    }

    /// <summary>
    /// Labels are blanked, then filled from the text table for the current language; the title
    /// starts with the Ductility tab's text key, matching the eTransmutation type Initialize
    /// selects.
    /// </summary>
    private void InitializeText()
    {
        m_labelTabDuctility.text = string.Empty;
        m_labelTabMetamorphosis.text = string.Empty;
        m_labelTabConversion.text = string.Empty;

        m_labelNowAlchemyTitle.text = string.Empty;
        m_labelBackButton.text = string.Empty;

        m_labelTabDuctility.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21452);
        m_labelTabMetamorphosis.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21453);
        m_labelTabConversion.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21454);

        m_labelNowAlchemyTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21452);
        m_labelBackButton.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21451);
    }

    /// <summary>
    /// Each Active...Manager helper switches one manager's GameObject through NGUITools.SetActive.
    /// </summary>
    public void ActiveDuctilityManager(bool bCheck)
    {
        NGUITools.SetActive(m_transmutationManager.gameObject, bCheck);
    }

    public void ActiveMetamorphosisManager(bool bCheck)
    {
        NGUITools.SetActive(m_metamorphosisManager.gameObject, bCheck);
    }

    public void ActiveConversionManager(bool bCheck)
    {
        NGUITools.SetActive(m_conversionManager.gameObject, bCheck);
    }

    /// <summary>
    /// Does nothing when no object exists, so it can be called repeatedly. Unity's Destroy takes
    /// effect at the end of the frame, while the field is cleared at once.
    /// </summary>
    public void DeleteAlchemyInventoryItem()
    {
        if (m_alchemyInventoryItem != null)
        {
            UnityEngine.GameObject.Destroy(m_alchemyInventoryItem.gameObject);
            m_alchemyInventoryItem = null;
        }
    }

    /// <summary>
    /// Only showing resets the window; hiding passes to the base class and leaves the state as it
    /// was.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible == true)
        {
            Initialize();
        }
    }

    //=========================================================

    public void SetAlchemyInfo()
    {
        // Order is title, then panel switch, then a new inventory object built with the current
        // m_eAlchemyType.
        SetAlchemyTitle();
        SetSelectAlchemyManager();

        CreateAlchemyInventoryItem();
    }

    public void SetAlchemyTitle()
    {
        // A value outside the three cases leaves the title unchanged.
        switch (m_eAlchemyType)
        {
            case eAlchemyType.eTransmutation:
                {
                    m_labelNowAlchemyTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21452);
                }
                break;
            case eAlchemyType.eMetamorphosis:
                {
                    m_labelNowAlchemyTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21453);
                }
                break;
            case eAlchemyType.eConversion:
                {
                    m_labelNowAlchemyTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21454);
                }
                break;
        }
    }

    public void SetSelectAlchemyManager()
    {
        // Hiding all panels first leaves exactly one on after the switch for a known type, and
        // none for any other value.
        ActiveDuctilityManager(false);
        ActiveMetamorphosisManager(false);
        ActiveConversionManager(false);

        switch (m_eAlchemyType)
        {
            case eAlchemyType.eTransmutation:
                {
                    ActiveDuctilityManager(true);
                    // Re-initializing on activation resets the manager's group ID, maintain type
                    // and visible controls.
                    m_transmutationManager.SetTransmutationManagerInfo();
                }
                break;
            case eAlchemyType.eMetamorphosis :
                {
                    ActiveMetamorphosisManager(true);
                    m_metamorphosisManager.SetMetamorphosisManagerInfo();
                }
                break;
            case eAlchemyType.eConversion:
                {
                    ActiveConversionManager(true);
                    m_conversionManager.SetConversionManagerInfo();
                }
                break;
        }
    }

    /// <summary>
    /// Stores the choice, then acts by type: transmutation receives the item and materialGroupID;
    /// for metamorphosis and conversion the panel is switched on and re-initialized, and neither
    /// the item nor the group ID is passed on. A null item only replaces the stored selection.
    /// </summary>
    public void SetSelectAlchemyMainMaterialItem(ItemInfo selectItemInfo, int materialGroupID)
    {
        m_selectItemInfo = selectItemInfo;
        
        if (m_selectItemInfo != null)
        {
            switch (m_eAlchemyType)
            {
                case eAlchemyType.eTransmutation:
                    {
                        m_transmutationManager.SetSelectTransmutationItemInfo(selectItemInfo, materialGroupID);
                    }
                    break;
                case eAlchemyType.eMetamorphosis:
                    {
                        ActiveMetamorphosisManager(true);
                        m_metamorphosisManager.SetMetamorphosisManagerInfo();
                    }
                    break;
                case eAlchemyType.eConversion:
                    {
                        ActiveConversionManager(true);
                        m_conversionManager.SetConversionManagerInfo();
                    }
                    break;
            }
        }
        else
        {
        }
    }

    //=========================================================

    public void CreateAlchemyInventoryItem()
    {
        // Removing the previous object first means repeated tab clicks don't stack inventory
        // objects under the panel.
        DeleteAlchemyInventoryItem();

        // If the sub-UI can't be created the method returns with m_alchemyInventoryItem left null
        // by the delete above.
        UnityEngine.GameObject subUI = EodUIManager.Get.CreateSubUI("AlchemyInventoryItem");

        if (subUI == null)
        {
            return;
        }

        UnityEngine.GameObject obj = NGUITools.AddChild(m_mainPanel.gameObject, subUI);
        m_alchemyInventoryItem = obj.GetComponent<EodUIAlchemyInventoryItem>();

        m_alchemyInventoryItem.SetAlchemyInventoryItemInfo(this, m_eAlchemyType);
        // The local transform is reset so the object sits at the panel's origin with unit scale,
        // whatever the prefab carried.
        m_alchemyInventoryItem.transform.localPosition = UnityEngine.Vector3.zero;
        m_alchemyInventoryItem.transform.localRotation = UnityEngine.Quaternion.identity;
        m_alchemyInventoryItem.transform.localScale = UnityEngine.Vector3.one;
    }
    
    //=========================================================

    public void ClickTabDuctility()
    {
        // Returns unless this tab is now checked, so a call made while the tab is being switched
        // off changes nothing.
        if (m_tabDuctility.value == false)
        {
            return;
        }

        m_eAlchemyType = eAlchemyType.eTransmutation;

        SetAlchemyInfo();
    }

    /// <summary>
    /// Same guard and flow as ClickTabDuctility, for eMetamorphosis.
    /// </summary>
    public void ClickTabMetamorphosis()
    {
        if (m_tabMetamorphosis.value == false)
        {
            return;
        }

        m_eAlchemyType = eAlchemyType.eMetamorphosis;

        SetAlchemyInfo();
    }

    /// <summary>
    /// Same guard and flow as ClickTabDuctility, for eConversion.
    /// </summary>
    public void ClickTabConversion()
    {
        if (m_tabConversion.value == false)
        {
            return;
        }

        m_eAlchemyType = eAlchemyType.eConversion;

        SetAlchemyInfo();
    }

    public void OnClickAlchemyWindowBack()
    {
        // Ignored while more than one finger is on the screen; otherwise the state manager's
        // OutState leaves the current state.
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }

        EodStateManager.Get.OutState();
    }

    public void OnClickClose()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }

        // Unlike the back button, closing removes the UI by its "AlchemyWindow" name through the
        // UI manager.
        EodUIManager.Get.RemoveUI("AlchemyWindow");
    }
}
