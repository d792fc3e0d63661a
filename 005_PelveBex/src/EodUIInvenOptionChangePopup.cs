/*
 * Drives a popup for re-rolling an item's random options, built from one ItemInfo passed to
 * SetEodUIInvenOptionChangePopup, which must run before Refresh or any click handler because they
 * all read m_ItemInfo. The item's OptionChangeType picks the layout: Type1 lists the whole option
 * pool and offers gold and gem buttons, and Type2 shows the current target option, the server's
 * candidates and a select button. A slot selection arrives through SetSelectOptionSlot, which
 * stores the chosen option and uncovers the matching buttons. A gold or gem click checks resources
 * and sends an enchant request, and the select button sends an apply request. Each success
 * callback writes the server's state into m_ItemInfo and rebuilds the whole popup from it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PelveBex;
using eOptionChangeType = PelveBex.EvilOfDarkness.Define.Item.eOptionChangeType;

/// <summary>
/// Shared state: m_ItemInfo, m_SelectRandomOptionData and m_IsAdvancedOption are set by the UI
/// methods and read later by the network request and response callbacks.
/// </summary>
public sealed class EodUIInvenOptionChangePopup : EodUIBase
{
    /// <summary>
    /// Tells CreateOptionSlot which table a new slot goes under and which toggle group it joins,
    /// and tells SetSelectOptionSlot which buttons a selection unlocks.
    /// </summary>
    public enum eOptionSlotType
    {
        None,
        AssignedOption,
        ChangeOption,
    }

    public GameObject m_BottomUI;

    public GameObject m_ItemIconSpawn;

    public GameObject m_BtnOptionChangeByGold;
    public GameObject m_BtnOptionChangeByGem;
    public GameObject m_btnOptionSelect;
    /// <summary>
    /// The three cover objects sit over their buttons. Initialize turns them on and
    /// SetSelectOptionSlot turns them off, so a button cannot be pressed before an option has been
    /// chosen.
    /// </summary>
    public GameObject m_BtnCoverOptionChangeByGold;
    public GameObject m_BtnCoverOptionChangeByGem;
    public GameObject m_BtnCoverOptionSelect;
    public GameObject m_ServiceEventObject;

    public BoxCollider m_ColliderOptionChangeByGold;
    public BoxCollider m_ColliderOptionChangeByGem;

    public UILabel m_LabelTitleName;
    public UILabel m_LabelEssentialResource;
    public UILabel m_LabelOptionChange;
    public UILabel m_LabelBtnOptionSelect;
    public UILabel m_LabelOptionChangeGuide;
    public UILabel m_LabelOptionSelectGuide;
    public UILabel m_LabelOptionListDesc;
    public UILabel m_LabelBtnGoldCost;
    public UILabel m_LabelBtnGemCost;
    public UILabel m_LabelItemName;
    public UILabel m_LabelSelectOption;
    public UILabel m_LabelEventValue;

    public UITable m_UITableAssignedOption;
    public UITable m_UITableChangeOption;

    public UIGrid m_UITableEssentialResourcesTable;

    public UIPanel m_ChangeOptionsPanel;

    /// <summary>
    /// Filled index by index from the three-entry array built by MakeEssentialResources. The same
    /// count also bounds the local deduction loop in OnCompleteEnchantItem.
    /// </summary>
    public List<EodUIRuneStoneItemSlot> m_EssentialResources = new List<EodUIRuneStoneItemSlot>();

    private EodUIInvenItemIcon m_InvenItemIcon;
    private EodUIInvenSelectItemInfo m_Parent;
    private PelveBex.EvilOfDarkness.Data.ItemInfo m_ItemInfo;
    /// <summary>
    /// Null until the first call to SetSelectOptionSlot. Both OnTransfer callbacks read its
    /// optionDivision, so a request can only be built once a slot has been picked.
    /// </summary>
    private PelveBex.EvilOfDarkness.Data.OptionData m_SelectRandomOptionData;
    private List<EodUIInvenOptionChangeSlot> m_AssignedOptions = new List<EodUIInvenOptionChangeSlot>();
    private List<EodUIInvenOptionChangeSlot> m_ChangeOptions = new List<EodUIInvenOptionChangeSlot>();

    /// <summary>
    /// Records which payment path the last click took: true for gem, false for gold. OnConnectStore
    /// reads it to choose the shop tab, OnTransferEnchantItem sends it as isAdvanced, and
    /// OnCompleteEnchantItem uses it to decide which currency to deduct and log.
    /// </summary>
    private bool m_IsAdvancedOption;

    private Vector2 m_ChangeOptionsPanelPosition;
    private Vector2 m_ChangeOptionsPanelOffset;

    /// <summary>
    /// The two event handlers are kept in fields so the callbacks assigned to them stay attached
    /// while a request is in flight.
    /// </summary>
    private EnchantItemEvent enchantItemEvent;
    private ApplyEnchantOptionEvent applyEnchantOptionEvent;

    #region MonoBehaviour
    private void Awake()
    {
        // Records the panel's starting local position and clip offset once, when the component
        // wakes.
        m_ChangeOptionsPanelPosition = m_ChangeOptionsPanel.transform.localPosition;
        m_ChangeOptionsPanelOffset = m_ChangeOptionsPanel.clipOffset;
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
    #endregion



    #region Initialize
    /// <summary>
    /// Runs at the start of every SetEodUIInvenOptionChangePopup call, including the rebuilds after
    /// each server success. Because of this, a finished request always returns the popup to the
    /// "nothing selected" state, with every action button covered and its collider disabled.
    /// </summary>
    public void Initialize()
    {
        InitializeText();

        m_BtnCoverOptionChangeByGold.SetActive(true);
        m_BtnCoverOptionChangeByGem.SetActive(true);
        m_BtnCoverOptionSelect.SetActive(true);

        m_ColliderOptionChangeByGold.enabled = false;
        m_ColliderOptionChangeByGem.enabled = false;
        // The select button's collider is fetched from its GameObject here, while the gold and gem
        // buttons use colliders assigned in the Inspector. SetSelectOptionSlot re-enables it the
        // same way.
        m_btnOptionSelect.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Clears the static labels first, then fills most of them from the text table by numeric key.
    /// The option change guide label is only cleared here, and SetOptionChangeGuideText fills it
    /// later.
    /// </summary>
    private void InitializeText()
    {
        m_LabelTitleName.text = string.Empty;
        m_LabelEssentialResource.text = string.Empty;
        m_LabelOptionChange.text = string.Empty;
        m_LabelBtnOptionSelect.text = string.Empty;
        m_LabelOptionChangeGuide.text = string.Empty;
        m_LabelOptionListDesc.text = string.Empty;

        m_LabelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5116);
        m_LabelEssentialResource.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5117);
        m_LabelOptionChange.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5118);
        m_LabelBtnOptionSelect.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5119);
        m_LabelOptionListDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(161);
    }
    #endregion

    #region Set
    /// <summary>
    /// Stores the parent and item, then rebuilds every part of the popup from the item. With a null
    /// item, only the reset from Initialize takes effect. The order matters: HideBottomUI and
    /// SetOptionChangeGuideText read OptionChangeType and OptionChangeCount, which the success
    /// callbacks change before calling back in here.
    /// </summary>
    public void SetEodUIInvenOptionChangePopup(EodUIInvenSelectItemInfo parent, PelveBex.EvilOfDarkness.Data.ItemInfo itemInfo)
    {
        Initialize();

        m_ItemInfo = itemInfo;
        m_Parent = parent;

        if (m_ItemInfo != null)
        {
            SetSourceItemIcon();
            SetItemName();
            SetAssignedOption();
            SetChangeOption();
            SetEssentialResources();
            SetConsumeResources();
            SetButtonState();
            HideEssentialResourcesImage();
            SetOptionChangeGuideText();
            HideBottomUI();
            SetSerivceEvent();
        }
    }

    /// <summary>
    /// Redraws only the rune resource slots and the cost labels, for use when owned amounts change
    /// while the option lists stay as they are.
    /// </summary>
    public void Refresh()
    {
        SetEssentialResources();
        SetConsumeResources();
    }

    /// <summary>
    /// Shows the discount badge only when the item's random group has option change data and the
    /// character has an active EnchantCost_Negation event. The badge text uses the same discount
    /// formula as the gold click and the gold deduction.
    /// </summary>
    private void SetSerivceEvent()
    {
        var myCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        var gameServiceData = myCharacterInfo.gameServiceInfo.FindEvent(eGameServiceEventType.EnchantCost_Negation);

        var optionDataTable = EodGameDatascriptManager.Get.RandomOptionChangeTable.GetDataByRandomGroupID(m_ItemInfo.ItemData.randomOptionGroup);
        if ( null != optionDataTable )
        {
            if ( null != gameServiceData )
            {
                m_ServiceEventObject.SetActive(true);

                // The cost is scaled by one minus the ratio and then truncated by the int cast.
                // For example, if PercentToRatio returns 0.15 for a chargeCost of 1001, the value
                // is 0.85 and the cost is 850, since 850.85 is cut down.
                var value = 1 - MathUtility.PercentToRatio(gameServiceData.parameter);
                var cost =  (int)(optionDataTable.chargeCost * value);

                m_LabelEventValue.text = string.Format("이벤트 DC {0}%\n{1:#,##0}", gameServiceData.parameter, cost);
            }
            else
            {
                m_ServiceEventObject.SetActive(false);
            }
        }
        else
        {
            m_ServiceEventObject.SetActive(false);
        }
    }

    /// <summary>
    /// Creates the shared slot prefab, parents it under the table that matches slotType, and sets
    /// its toggle group. It returns null if the prefab cannot be created, and also for
    /// eOptionSlotType.None, because no case handles that value.
    /// </summary>
    private EodUIInvenOptionChangeSlot CreateOptionSlot(eOptionSlotType slotType)
    {
        var uiGameObject = EodUIManager.Get.CreateSubUI("InvenOptionChangeSlot");
        if (uiGameObject == null)
        {
            return null;
        }

        EodUIInvenOptionChangeSlot optionSlot = null;

        switch (slotType)
        {
            case eOptionSlotType.AssignedOption:
                var assignedOptionObject = NGUITools.AddChild(m_UITableAssignedOption.gameObject, uiGameObject);
                optionSlot = assignedOptionObject.GetComponent<EodUIInvenOptionChangeSlot>();
                optionSlot.SetToggleGroup(slotType);
                break;

            case eOptionSlotType.ChangeOption:
                var changeOptionObject = NGUITools.AddChild(m_UITableChangeOption.gameObject, uiGameObject);
                optionSlot = changeOptionObject.GetComponent<EodUIInvenOptionChangeSlot>();
                optionSlot.SetToggleGroup(slotType);
                break;
        }

        return optionSlot;
    }

    private void SetItemName()
    {
        m_LabelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_ItemInfo.ItemData.nameTextKey);
    }

    /// <summary>
    /// The icon is created only on the first call and reused after that. Creating it also disables
    /// the placeholder texture on the spawn point, so later rebuilds only pass the new item data to
    /// the existing icon.
    /// </summary>
    private void SetSourceItemIcon()
    {
        if (m_InvenItemIcon == null)
        {
            var uiGameObject = EodUIManager.Get.CreateSubUI("InvenItemIcon");
            if (uiGameObject == null)
            {
                return;
            }

            m_ItemIconSpawn.GetComponent<UITexture>().enabled = false;

            var iconGameObject = NGUITools.AddChild(m_ItemIconSpawn, uiGameObject);
            m_InvenItemIcon = iconGameObject.GetComponent<EodUIInvenItemIcon>();
            m_InvenItemIcon.SetEodUIInvenItemIcon(m_ItemInfo);
        }
        else
        {
            m_InvenItemIcon.SetEodUIInvenItemIcon(m_ItemInfo);
        }
    }

    /// <summary>
    /// Destroys the previous slots immediately, not at frame end, so the table repositions over the
    /// new children only. It then creates one slot per entry in RandomOptionList. Each slot is
    /// given the item's change type, target division and change count so it can mark itself against
    /// the current change target.
    /// </summary>
    private void SetAssignedOption()
    {
        foreach (var option in m_AssignedOptions)
        {
            DestroyImmediate(option.gameObject);
        }
        m_AssignedOptions.Clear();

        foreach (var option in m_ItemInfo.RandomOptionList)
        {
            var slot = CreateOptionSlot(eOptionSlotType.AssignedOption);
            slot.SetEodUIInvenOptionChangeSlot(this, option, eOptionSlotType.AssignedOption);
            slot.CompareTargetDivision(m_ItemInfo.OptionChangeType, (int)m_ItemInfo.OptionChangeTargetDivision, (int)m_ItemInfo.OptionChangeCount);
            m_AssignedOptions.Add(slot);
        }

        m_UITableAssignedOption.repositionNow = true;
    }

    /// <summary>
    /// Rebuilds the right-hand list. Type1 shows every option in the item's random group as a slot
    /// with its toggle disabled. Type2 shows the option being replaced, followed by the server's
    /// candidates. Any other type leaves the list empty. The scroll position is reset afterwards so
    /// a shorter list does not stay scrolled out of view.
    /// </summary>
    private void SetChangeOption()
    {
        foreach (var option in m_ChangeOptions)
        {
            DestroyImmediate(option.gameObject);
        }
        m_ChangeOptions.Clear();

        if (m_ItemInfo.OptionChangeType == eOptionChangeType.Type1)
        {
            var random = EodGameDatascriptManager.Get.OptionItemRandomTable.GetData(m_ItemInfo.ItemData.randomOptionGroup);
            if (random != null)
            {
                if (random.groupList != null)
                {
                    foreach (var option in random.groupList)
                    {
                        var slot = CreateOptionSlot(eOptionSlotType.ChangeOption);
                        slot.SetEodUIInvenOptionChangeSlot(this, option, eOptionSlotType.ChangeOption);
                        slot.SetToggleEnable(false);
                        m_ChangeOptions.Add(slot);
                    }
                }
            }
        }
        else if (m_ItemInfo.OptionChangeType == eOptionChangeType.Type2)
        {
            if (m_ItemInfo.RandomOptionList != null)
            {
                // Finds the current option whose division equals the item's change target. It is
                // listed first and tinted so it stands apart from the candidates below it.
                var option = m_ItemInfo.RandomOptionList.Find(
                    (target) => target.optionDivision == (int)m_ItemInfo.OptionChangeTargetDivision);

                if (option != null)
                {
                    var slot = CreateOptionSlot(eOptionSlotType.ChangeOption);
                    slot.SetEodUIInvenOptionChangeSlot(this, option, eOptionSlotType.ChangeOption);
                    slot.ChangeLabelColor("#B7BCF0");
                    m_ChangeOptions.Add(slot);
                }
            }

            if ( null != m_ItemInfo.OptionChangeNominates )
            {
                // Each candidate is copied into a fresh OptionData so its slot carries the same
                // division, data type and value fields as an assigned option.
                // OnTransferApplyEnchantOption compares these fields.
                foreach (var option in m_ItemInfo.OptionChangeNominates)
                {
                    var optionData = new PelveBex.EvilOfDarkness.Data.OptionData();
                    optionData.optionDivision = option.optionDivision;
                    optionData.dataType = option.dataType;
                    optionData.value = option.value;

                    var slot = CreateOptionSlot(eOptionSlotType.ChangeOption);
                    slot.SetEodUIInvenOptionChangeSlot(this, optionData, eOptionSlotType.ChangeOption);
                    m_ChangeOptions.Add(slot);
                }
            }
            // The writer effect is started only for Type2, so the candidates are revealed after
            // every slot exists.
            StartCoroutine(ChangeOptionsWriterEffect());
        }

        m_UITableChangeOption.repositionNow = true;

        InitPanelPosition();
    }

    private void InitPanelPosition()
    {
        UIScrollView scrollView = m_ChangeOptionsPanel.GetComponent<UIScrollView>();
        if ( null != scrollView )
        {
            scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Hides every option label first, so none of them is visible before its turn. It then waits on
    /// each slot's own writer coroutine in list order, so the labels type out one after another and
    /// not all at once.
    /// </summary>
    private IEnumerator ChangeOptionsWriterEffect()
    {
        foreach (var slot in m_ChangeOptions)
        {
            slot.m_LabelOption.enabled = false;
        }

        foreach (var slot in m_ChangeOptions)
        {
            yield return StartCoroutine(slot.AddWriterEffect());
        }
    }

    /// <summary>
    /// Leaves the slots unchanged when the item's group has no option change data. The table is
    /// still flagged to reposition.
    /// </summary>
    private void SetEssentialResources()
    {
        var resources = MakeEssentialResources();
        if (resources != null)
        {
            for (int i = 0; i < m_EssentialResources.Count; i++)
            {
                m_EssentialResources[i].SetEodUIRuneStoneItemSlot(resources[i]);
            }
        }

        m_UITableEssentialResourcesTable.repositionNow = true;
    }

    /// <summary>
    /// Returns three ItemInfo entries pairing each rune code from the option change table with its
    /// required count, or null when the item's random group has no entry in that table. The click
    /// handlers use this to check ownership, and SetEssentialResources uses it for display.
    /// </summary>
    private PelveBex.EvilOfDarkness.Data.ItemInfo[] MakeEssentialResources()
    {
        var optionItem = EodGameDatascriptManager.Get.RandomOptionChangeTable.GetDataByRandomGroupID(m_ItemInfo.ItemData.randomOptionGroup);
        if (optionItem != null)
        {
            var items = new PelveBex.EvilOfDarkness.Data.ItemInfo[3];
            items[0] = new PelveBex.EvilOfDarkness.Data.ItemInfo();
            items[1] = new PelveBex.EvilOfDarkness.Data.ItemInfo();
            items[2] = new PelveBex.EvilOfDarkness.Data.ItemInfo();

            items[0].GeneralTypeCode = optionItem.runeNeedItem1;
            items[1].GeneralTypeCode = optionItem.runeNeedItem2;
            items[2].GeneralTypeCode = optionItem.runeNeedItem3;

            items[0].Count = optionItem.runeItemCount1;
            items[1].Count = optionItem.runeItemCount2;
            items[2].Count = optionItem.runeItemCount3;

            return items;
        }

        return null;
    }

    /// <summary>
    /// Fills the two button cost labels from format strings in the text table. The gold label shows
    /// the undiscounted chargeCost, and the gem label shows gemItemCount1. If there is no table
    /// entry, the labels keep their previous text.
    /// </summary>
    private void SetConsumeResources()
    {
        var optionItem = EodGameDatascriptManager.Get.RandomOptionChangeTable.GetDataByRandomGroupID(m_ItemInfo.ItemData.randomOptionGroup);
        if (optionItem != null)
        {
            m_LabelBtnGoldCost.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5120), optionItem.chargeCost);
            m_LabelBtnGemCost.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5121), optionItem.gemItemCount1);
        }
    }

    /// <summary>
    /// BottomUI를 숨김 / 보임처리
    /// </summary>
    /// <param name="hide">false == show</param>
    private void HideBottomUI(bool hide = true)
    {
        // Only Type1 reacts to the change count. With changes remaining, the bottom UI shows; with
        // none left, it hides and the select prompt shows. Other types keep whatever state they
        // had unless hide is false.
        if (m_ItemInfo.OptionChangeType == eOptionChangeType.Type1)
        {
            if (m_ItemInfo.OptionChangeCount > 0)
            {
                m_BottomUI.SetActive(true);
                m_LabelSelectOption.gameObject.SetActive(false);
            }
            else
            {
                m_BottomUI.SetActive(false);
                m_LabelSelectOption.gameObject.SetActive(true);
            }
        }

        // A false argument overrides the result above, so any selection from SetSelectOptionSlot
        // always brings the bottom UI back.
        if (hide == false)
        {
            m_BottomUI.SetActive(true);
            m_LabelSelectOption.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Receives the option picked in a slot and remembers it for the next request. Picking an
    /// assigned option unlocks the gold and gem buttons, and picking a change option unlocks the
    /// select button.
    /// </summary>
    public void SetSelectOptionSlot(PelveBex.EvilOfDarkness.Data.OptionData optionData, eOptionSlotType optionType)
    {
        HideBottomUI(false);

        m_SelectRandomOptionData = optionData;

        // Switches the tooltip state to this popup's position when a slot is chosen.
        PelveBex.EvilOfDarkness.Data.ToolTipInfo.SetTooltipState(eStatePosition.InvenOptionChangePopup);

        if (optionType == eOptionSlotType.AssignedOption)
        {
            m_BtnCoverOptionChangeByGold.SetActive(false);
            m_BtnCoverOptionChangeByGem.SetActive(false);
            m_ColliderOptionChangeByGold.enabled = true;
            m_ColliderOptionChangeByGem.enabled = true;

            if (m_ItemInfo.OptionChangeType == eOptionChangeType.Type1)
            {
                // For Type1, the change list is reordered by renaming the slot objects and sorting
                // them alphabetically. Options the item already holds, other than the selected
                // one, are moved to the top and grayed out.
                m_UITableChangeOption.sorting = UITable.Sorting.Alphabetic;

                var assignedOptions = new List<EodUIInvenOptionChangeSlot>();
                // The selected option itself is skipped, so its division keeps normal color and
                // order in the change list. Every other assigned option looks up the change slot
                // with the same division.
                foreach (var assigned in m_AssignedOptions)
                {
                    if (assigned.OptionData == m_SelectRandomOptionData)
                    {
                        continue;
                    }

                    var group = m_ChangeOptions.Find(
                        (target) => target.OptionData.optionDivision == assigned.OptionData.optionDivision);

                    assignedOptions.Add(group);
                }

                for (int i = 0; i < m_ChangeOptions.Count; i++)
                {
                    // Every slot is renamed from its index plus two, so the first slot becomes
                    // "2.EodUIInvenOptionChangeSlot" and the third becomes
                    // "4.EodUIInvenOptionChangeSlot". Colors are reset to white before the matched
                    // slots are grayed.
                    m_ChangeOptions[i].gameObject.name = string.Format("{0}.EodUIInvenOptionChangeSlot", i + 2);
                    m_ChangeOptions[i].ChangeLabelColor(UnityEngine.Color.white);
                }

                foreach (var option in assignedOptions)
                {
                    // The matched slots all receive the same "1." prefix, so alphabetic sorting
                    // places them ahead of the numbered ones.
                    option.gameObject.name = string.Format("1.EodUIInvenOptionChangeSlot");
                    option.ChangeLabelColor(UnityEngine.Color.gray);
                }

                m_UITableChangeOption.repositionNow = true;

                InitPanelPosition();
            }
            else
            {
                // Type2 keeps the order in which SetChangeOption added the slots, so the current
                // option stays first.
                m_UITableChangeOption.sorting = UITable.Sorting.None;
                m_UITableChangeOption.repositionNow = true;

                InitPanelPosition();
            }
        }
        else
        {
            m_BtnCoverOptionSelect.SetActive(false);
            m_btnOptionSelect.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Hides all three buttons and then shows only the ones for the change type: Type2 shows only
    /// the select button, and any other type shows the gold and gem buttons.
    /// </summary>
    private void SetButtonState()
    {
        m_BtnOptionChangeByGold.SetActive(false);
        m_BtnOptionChangeByGem.SetActive(false);
        m_btnOptionSelect.SetActive(false);

        if (m_ItemInfo.OptionChangeType == eOptionChangeType.Type2)
        {
            m_btnOptionSelect.SetActive(true);
        }
        else
        {
            m_BtnOptionChangeByGold.SetActive(true);
            m_BtnOptionChangeByGem.SetActive(true);
        }
    }

    /// <summary>
    /// Type1 fills the change guide with one of two texts chosen by whether any changes remain, and
    /// clears the select guide. Any other type does the reverse.
    /// </summary>
    private void SetOptionChangeGuideText()
    {
        if (m_ItemInfo.OptionChangeType == eOptionChangeType.Type1)
        {
            if (m_ItemInfo.OptionChangeCount > 0)
            {
                m_LabelOptionChangeGuide.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(159);
            }
            else
            {
                m_LabelOptionChangeGuide.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(158);
            }

            m_LabelOptionSelectGuide.text = string.Empty;
        }
        else
        {
            m_LabelOptionChangeGuide.text = string.Empty;
            m_LabelOptionSelectGuide.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(160);
        }
    }

    /// <summary>
    /// The rune requirement label and table are hidden for Type2 and shown for every other type.
    /// </summary>
    private void HideEssentialResourcesImage()
    {
        m_LabelEssentialResource.gameObject.SetActive(m_ItemInfo.OptionChangeType == eOptionChangeType.Type2 ? false : true);
        m_UITableEssentialResourcesTable.gameObject.SetActive(m_ItemInfo.OptionChangeType == eOptionChangeType.Type2 ? false : true);
    }
    #endregion

    #region ButtonAction
    public void OnClickClose()
    {
        // Each click handler returns early while more than one finger is on the screen, so a
        // multi-touch gesture cannot trigger an action.
        if (Input.touchCount > 1)
        {
            return;
        }

        EodStateManager.Get.OutState();
    }

    /// <summary>
    /// Gold path: checks each required rune, then the discounted gold cost, and sends the enchant
    /// request only if both checks pass. If a check fails, it opens an OK/Cancel message whose
    /// callback opens the shop on the matching tab.
    /// </summary>
    public void OnClickOptionChangeByGold()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Set before any check so that, if a check fails, OnConnectStore opens the Gold tab.
        m_IsAdvancedOption = false;

        var essentialResources = MakeEssentialResources();
        var myCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (essentialResources != null)
        {
            foreach (var item in essentialResources)
            {
                // Entries whose ItemData is null are skipped, so an unused rune slot in the table
                // does not block the request. A rune that is not owned at all counts as short.
                if (item.ItemData != null)
                {
                    var info = myCharacterInfo.FindWorthes(item.GeneralTypeCode);
                    if (info == null || info.Count < item.Count)
                    {
                        var errorString = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(338);

                        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, errorString, OnConnectStoreRuneStone);
                        return;
                    }
                }
            }
        }

        var optionDataTable = EodGameDatascriptManager.Get.RandomOptionChangeTable.GetDataByRandomGroupID(m_ItemInfo.ItemData.randomOptionGroup);
        if ( null != optionDataTable )
        {
            var gameServiceData = myCharacterInfo.gameServiceInfo.FindEvent(eGameServiceEventType.EnchantCost_Negation);
            int cost = optionDataTable.chargeCost;
            if ( null != gameServiceData )
            {
                var value = 1 - MathUtility.PercentToRatio(gameServiceData.parameter);
                cost = (int)(optionDataTable.chargeCost * value);
            }

            // Compares the discounted cost with the gold owned. For example, a cost of 800 with
            // 799 gold owned fails and shows the message.
            if ( cost > myCharacterInfo.GetWorthesItemCount(eEquipType.GameMoney) )
            {
                var errorString = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(123);

                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, errorString, OnConnectStore);
                return;
            }
        }

        SendNetworkEventEnchantItem();
    }

    /// <summary>
    /// Gem path: the same rune check as the gold path, then a comparison of gemItemCount1 with the
    /// account's cash balance. No discount is applied to gems.
    /// </summary>
    public void OnClickOptionChangeByGem()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        m_IsAdvancedOption = true;

        var essentialResources = MakeEssentialResources();
        var myCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (essentialResources != null)
        {
            foreach (var item in essentialResources)
            {
                if (item.ItemData != null)
                {
                    var info = myCharacterInfo.FindWorthes(item.GeneralTypeCode);
                    if (info == null || info.Count < item.Count)
                    {
                        var errorString = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(338);

                        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, errorString, OnConnectStoreRuneStone);
                        return;
                    }
                }
            }
        }

        var optionDataTable = EodGameDatascriptManager.Get.RandomOptionChangeTable.GetDataByRandomGroupID(m_ItemInfo.ItemData.randomOptionGroup);
        // If there is no table entry, the gem check is skipped and the request is still sent.
        if (optionDataTable != null && optionDataTable.gemItemCount1 > EodDataManager.Get.GameCashMoney)
        {
            var errorString = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(337);

            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, errorString, OnConnectStore);
            return;
        }

        SendNetworkEventEnchantItem();
    }

    /// <summary>
    /// Opens the shop on the Cash or Gold tab according to the payment path of the last click.
    /// </summary>
    private void OnConnectStore()
    {
        var goodShop = EodUIManager.Get.GenerateUIUnit("GoodsShop") as EodUIGoodsShop;
        if (goodShop != null)
        {
            EodStateManager.Get.InState(eStatePosition.GoodsShop);
            goodShop.SetVisible(true);
            goodShop.SetGoodsType(m_IsAdvancedOption ? EodUIGoodsShop.eGoodsType.Cash : EodUIGoodsShop.eGoodsType.Gold);
        }
    }

    /// <summary>
    /// Called only after the rune shortage message, so it always opens the Runestone tab.
    /// </summary>
    private void OnConnectStoreRuneStone()
    {
        var goodShop = EodUIManager.Get.GenerateUIUnit("GoodsShop") as EodUIGoodsShop;
        if (goodShop != null)
        {
            EodStateManager.Get.InState(eStatePosition.GoodsShop);
            goodShop.SetVisible(true);
            goodShop.SetGoodsType(EodUIGoodsShop.eGoodsType.Runestone);
        }
    }

    /// <summary>
    /// Sends the apply request for the option in m_SelectRandomOptionData. Its button is uncovered
    /// only after a change slot has been selected.
    /// </summary>
    public void OnClickOptionSelect()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        SendNetworkEventApplyEnchantOption();
    }

    public void OnClickOptionDescription()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        EodUIManager.Get.SetVisible("InvenOptionDescriptionPopup", true);
        EodStateManager.Get.InState(eStatePosition.InvenOptionDescriptionPopup);
    }
    #endregion

    /// <summary>
    /// Shows a waiting overlay that both complete callbacks remove, then sets up the handler.
    /// OnTransfer fills the request before sending, and OnComplete receives the result.
    /// </summary>
    private void SendNetworkEventEnchantItem()
    {
        EodUIManager.Get.CreateWaitingUI(true);

        enchantItemEvent = EodNetworkManager.Get.GetEventHandlerTest<EnchantItemEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.Game_EnchantItem);
        enchantItemEvent.OnTransfer = OnTransferEnchantItem;
        enchantItemEvent.OnComplete = OnCompleteEnchantItem;
        enchantItemEvent.Transfer();
    }

    /// <summary>
    /// Fills the request only when the saved auto-login account loads and the character is found.
    /// Otherwise the request goes out with its fields unset. ulong.Parse throws if the stored
    /// number is not numeric.
    /// </summary>
    private void OnTransferEnchantItem(PelveBex.EvilOfDarkness.Protocol.Game.EnchantItem.Request request)
    {
        var loginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, loginAccount))
        {
            request.authenticationNumber = ulong.Parse(loginAccount.strAutoLoginNumber);

            var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
                request.isAdvanced = m_IsAdvancedOption;
                request.targetItemId = m_ItemInfo.ID;
                request.targetRandomOptionDivision = m_SelectRandomOptionData.optionDivision;
            }
        }
    }

    /// <summary>
    /// Only Success with a non-null response changes any state. Any other result just removes the
    /// waiting overlay.
    /// </summary>
    private void OnCompleteEnchantItem(int result, PelveBex.EvilOfDarkness.Protocol.Game.EnchantItem.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case (int)PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolResult.Success:
                if (response != null)
                {
                    // The server's change state replaces the item's own, which decides the layout
                    // and buttons when the popup is rebuilt below. An enchant usually moves the
                    // item into the Type2 layout with new candidates.
                    m_ItemInfo.OptionChangeCount = response.optionChangeCount;
                    m_ItemInfo.OptionChangeTargetDivision = response.optionChangeTarget;
                    m_ItemInfo.OptionChangeType = (eOptionChangeType)response.optionChangeType;

                    m_ItemInfo.OptionChangeNominates.Clear();
                    foreach (var option in response.optionChangeNominates)
                    {
                        var optionData = new PelveBex.EvilOfDarkness.Data.OptionData();
                        optionData.optionDivision = option.divisionCode;
                        optionData.value = option.value;
                        optionData.dataType = option.dataType;

                        m_ItemInfo.OptionChangeNominates.Add(optionData);
                    }

                    var myCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

                    var optionDataTable = EodGameDatascriptManager.Get.RandomOptionChangeTable.GetDataByRandomGroupID(m_ItemInfo.ItemData.randomOptionGroup);
                    if (optionDataTable != null)
                    {
                        var resourcesBase = new PelveBex.EvilOfDarkness.GameDatascript.Item[3];

                        resourcesBase[0] = EodGameDatascriptManager.Get.ItemTable.GetData(optionDataTable.runeNeedItem1);
                        resourcesBase[1] = EodGameDatascriptManager.Get.ItemTable.GetData(optionDataTable.runeNeedItem2);
                        resourcesBase[2] = EodGameDatascriptManager.Get.ItemTable.GetData(optionDataTable.runeNeedItem3);

                        var resourcesRequire = new int[3];
                        resourcesRequire[0] = optionDataTable.runeItemCount1;
                        resourcesRequire[1] = optionDataTable.runeItemCount2;
                        resourcesRequire[2] = optionDataTable.runeItemCount3;

                        // Deducts the spent runes locally, without a fresh inventory fetch. Table
                        // entries with no item data are skipped.
                        for (int i = 0; i < m_EssentialResources.Count; i++)
                        {
                            if (resourcesBase[i] == null)
                            {
                                continue;
                            }

                            var info = myCharacterInfo.FindWorthes(resourcesBase[i].generalTypeCode);
                            if (info != null)
                            {
                                info.Count -= resourcesRequire[i];
                            }
                        }

                        // The gem path subtracts gemItemCount1 from the cash balance. The gold
                        // path subtracts the discounted cost, worked out as on the click, so the
                        // local balance matches what the click checked.
                        if (m_IsAdvancedOption == true)
                        {
                            EodDataManager.Get.GameCashMoney -= optionDataTable.gemItemCount1;
                        }
                        else
                        {
                            var gameServiceData = myCharacterInfo.gameServiceInfo.FindEvent(eGameServiceEventType.EnchantCost_Negation);
                            int cost = optionDataTable.chargeCost;
                            if ( null != gameServiceData )
                            {
                                var value = 1 - MathUtility.PercentToRatio(gameServiceData.parameter);
                                cost = (int)(optionDataTable.chargeCost * value);
                            }

                            myCharacterInfo.AddWorthesItemCount(eEquipType.GameMoney, -cost);
                        }

                        // Other open screens that show these currencies are refreshed if they
                        // exist, so they pick up the deducted amounts.
                        var runeStoneItemListPopup = EodUIManager.Get.GetUIUnit("RuneStoneItemListPopup") as EodUIRuneStoneItemListPopup;
                        if (runeStoneItemListPopup != null)
                        {
                            runeStoneItemListPopup.SetRefreshItemSlot();
                        }

                        var lobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                        if (lobby != null)
                        {
                            lobby.UpdateGoodsTween();
                        }
                    }

                    // Rebuilding runs Initialize again, which re-covers the buttons and clears
                    // nothing but the UI. m_SelectRandomOptionData keeps the last pick until a new
                    // slot is selected.
                    SetEodUIInvenOptionChangePopup(m_Parent, m_ItemInfo);

                    // The general option change quest is always completed, together with the
                    // special or normal variant that matches the payment path.
                    EodQuestManager.Get.SetState(eQuestKindType.ItemOptionChange, PelveBex.EvilOfDarkness.Data.EodQuestEvent.eQuestState.Completed, -1);
                    if (m_IsAdvancedOption == true)
                    {
                        EodQuestManager.Get.SetState(eQuestKindType.ItemOptionSpecialChange, PelveBex.EvilOfDarkness.Data.EodQuestEvent.eQuestState.Completed, -1);
                    }
                    else
                    {
                        EodQuestManager.Get.SetState(eQuestKindType.ItemOptionNormalChange, PelveBex.EvilOfDarkness.Data.EodQuestEvent.eQuestState.Completed, -1);
                    }
                    

                    // Logs the gems or the discounted gold spent, using the same formula as the
                    // deduction above.
                    if (m_IsAdvancedOption == true)
                    {
                        AnalyticsManager.Instance.LogGemToItemOption(optionDataTable.gemItemCount1, myCharacterInfo.Level, myCharacterInfo.GuardianLevel);
                    }
                    else
                    {
                        var gameServiceData = myCharacterInfo.gameServiceInfo.FindEvent(eGameServiceEventType.EnchantCost_Negation);
                        int cost = optionDataTable.chargeCost;
                        if (null != gameServiceData)
                        {
                            var value = 1 - MathUtility.PercentToRatio(gameServiceData.parameter);
                            cost = (int)(optionDataTable.chargeCost * value);
                        }

                        AnalyticsManager.Instance.LogGoldToItemOption(cost, myCharacterInfo.Level, myCharacterInfo.GuardianLevel);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Same request pattern as SendNetworkEventEnchantItem, but for applying a chosen option.
    /// </summary>
    private void SendNetworkEventApplyEnchantOption()
    {
        EodUIManager.Get.CreateWaitingUI(true);

        applyEnchantOptionEvent = EodNetworkManager.Get.GetEventHandlerTest<ApplyEnchantOptionEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.Game_ApplyEnchantOption);
        applyEnchantOptionEvent.OnTransfer = OnTransferApplyEnchantOption;
        applyEnchantOptionEvent.OnComplete = OnCompleteApplyEnchantOption;
        applyEnchantOptionEvent.Transfer();
    }

    private void OnTransferApplyEnchantOption(PelveBex.EvilOfDarkness.Protocol.Game.ApplyEnchantOption.Request request)
    {
        var loginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, loginAccount))
        {
            request.authenticationNumber = ulong.Parse(loginAccount.strAutoLoginNumber);

            var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
                request.targetItemId = m_ItemInfo.ID;
                request.targetRandomOptionDivision = m_SelectRandomOptionData.optionDivision;
                // isChange is false only when some current option matches the selection in both
                // division and value, with the values compared as floats. Picking the option the
                // item already holds sends false, and picking a candidate sends true.
                request.isChange = m_ItemInfo.RandomOptionList.Exists(
                    (target) => target.optionDivision == m_SelectRandomOptionData.optionDivision && (float)target.value == (float)m_SelectRandomOptionData.value) == false;
            }
        }
    }

    /// <summary>
    /// Applies the server's result. The change state always comes from the response, while the
    /// candidate and random option lists are replaced only when the response carries them.
    /// </summary>
    private void OnCompleteApplyEnchantOption(int result, PelveBex.EvilOfDarkness.Protocol.Game.ApplyEnchantOption.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case (int)PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolResult.Success:
                if (response != null)
                {
                    m_ItemInfo.OptionChangeCount = response.optionChangeCount;
                    m_ItemInfo.OptionChangeTargetDivision = response.optionChangeTarget;
                    m_ItemInfo.OptionChangeType = (eOptionChangeType)response.optionChangeType;

                    if (response.optionChangeNominates != null)
                    {
                        m_ItemInfo.OptionChangeNominates.Clear();
                        foreach (var option in response.optionChangeNominates)
                        {
                            var optionData = new PelveBex.EvilOfDarkness.Data.OptionData();
                            optionData.optionDivision = option.divisionCode;
                            optionData.dataType = option.dataType;
                            optionData.value = option.value;

                            m_ItemInfo.OptionChangeNominates.Add(optionData);
                        }
                    }

                    // When new random options arrive, the item's assigned list is replaced in
                    // place, so the rebuilt popup and the inventory refresh below show the applied
                    // option.
                    if (response.randomOptions != null)
                    {
                        m_ItemInfo.RandomOptionList.Clear();
                        foreach (var option in response.randomOptions)
                        {
                            var optionData = new PelveBex.EvilOfDarkness.Data.OptionData();
                            optionData.optionDivision = option.divisionCode;
                            optionData.dataType = option.dataType;
                            optionData.value = option.value;

                            m_ItemInfo.RandomOptionList.Add(optionData);
                        }
                    }

                    SetEodUIInvenOptionChangePopup(m_Parent, m_ItemInfo);

                    // Refreshes the inventory slot for this item and the character stats if the
                    // inventory is open. For an equipped item, it also triggers the battle power
                    // change display.
                    var itemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                    if (itemInventory != null)
                    {
                        m_Parent.SetInvenItem(itemInventory, m_ItemInfo, m_Parent.m_SelectItemSlot);
                        itemInventory.m_InvenCharacterInfo.SetCharacterInformation();

                        if (m_ItemInfo.IsEquipCheck)
                        {
                            itemInventory.SetBattlePowerChanged(eCombatPowerChangeType.UNEQUIP_ITEM);
                        }
                    }
                }
                break;
        }
    }
}
