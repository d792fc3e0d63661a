/*
 * Transmutation panel: it keeps a selected item and a material group ID and lists the materials
 * that group needs as slot objects in a clipped, scrollable table. SetTransmutationManagerInfo
 * re-runs Initialize, which resets the group ID and maintain type, hides the result button, item
 * icon and rune-stone refund block, and shows the set-item maintain block.
 * SetSelectTransmutationItemInfo, called by the alchemy window, shows the button and icon for a
 * non-null item and rebuilds the material list, after which the panel's scroll returns to where it
 * stood in Awake.
 */
using System.Collections.Generic;  
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUITransmutationManager : UnityEngine.MonoBehaviour
{
    public EodUIAlchemyWindow m_mainParent;

    public UIPanel transmutationPanel;
    /// <summary>
    /// Holds the material slots; transmutationPanel clips and scrolls it.
    /// </summary>
    public UITable transmutationTable;

    public UnityEngine.GameObject m_btnTransmutationResult;

    public UnityEngine.GameObject m_blockEquipPartsMaintain;
    public UnityEngine.GameObject m_blockRuneStoneRefund;
    public UnityEngine.GameObject m_blockSetItemMaintain;

    public UILabel m_labelBtnTransmutation;
	
	public UILabel m_labelToggleEquipPartsMaintain;
	public UILabel m_labelToggleRuneStoneRefund;
	public UILabel m_labelToggleSetItemMaintain;

    public EodUIAlchemySelectInvenItem m_selectItemIcon;

    public ItemInfo m_itemInfo;

    /// <summary>
    /// Rebuilt from empty on each CreateTransmutationMaterialItem call.
    /// </summary>
    public List<EodUITransmutationMaterialItemSlot> m_transmutationMaterialItemSlotList;

    public eAlchemyMaintainType m_alchemyMaintainType = eAlchemyMaintainType.eNone;

    /// <summary>
    /// Position and clip offset saved in Awake, before any scrolling, and restored by
    /// InitTransmutationPanelPosition.
    /// </summary>
    private UnityEngine.Vector2 transmutationPanelPosition;
    private UnityEngine.Vector2 transmutationPanelOffset;

    /// <summary>
    /// Group passed to the material table lookup; 0 after Initialize.
    /// </summary>
    public int m_materialGroupID;

    //=========================================================

    void Awake()
    {
        transmutationPanelPosition = transmutationPanel.transform.localPosition;
        transmutationPanelOffset = transmutationPanel.clipOffset;
    }

    void Start()
    {
        
    }

    //=========================================================

    void Update()
    {
        
    }

    //=========================================================

    public void DeleteTransmutationMaterialItem()
    {
        // DestroyImmediate removes the slots at once, so the table doesn't lay them out with the
        // new ones.
        foreach (EodUITransmutationMaterialItemSlot element in m_transmutationMaterialItemSlotList)
        {
            UnityEngine.GameObject.DestroyImmediate(element.gameObject);
        }

        m_transmutationMaterialItemSlotList.Clear();
    }

    //=========================================================

    public void Initialize()
    {
        InitializeText();

        m_materialGroupID = 0;
        m_alchemyMaintainType = eAlchemyMaintainType.eNone;

        ActiveBtnTransmutationResult(false);

        ActiveSelectEquipItem(false);

        ActiveBtnTransmutationResult(false);
		ActiveRuneStoneRefundBlock(false);
		ActiveSetItemMaintainBlock(true);
    }

    private void InitializeText()
    {
        m_labelBtnTransmutation.text = string.Empty;
        m_labelToggleEquipPartsMaintain.text = string.Empty;
        m_labelToggleRuneStoneRefund.text = string.Empty;
        m_labelToggleSetItemMaintain.text = string.Empty;

        m_labelBtnTransmutation.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21477);
        m_labelToggleEquipPartsMaintain.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21480);
        m_labelToggleRuneStoneRefund.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21481);
        m_labelToggleSetItemMaintain.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21482);
    }

    /// <summary>
    /// Restores the scroll state saved in Awake: position and clip offset are set together, a
    /// SpringPanel still easing the panel is switched off so it can't move it again, and the table
    /// is re-laid out.
    /// </summary>
    private void InitTransmutationPanelPosition()
    {
        transmutationPanel.transform.localPosition = transmutationPanelPosition;
        transmutationPanel.clipOffset = transmutationPanelOffset;

        SpringPanel springPanel = transmutationPanel.GetComponent<SpringPanel>();
        if (null != springPanel)
        {
            springPanel.enabled = false;
        }

        transmutationTable.repositionNow = true;
    }

    /// <summary>
    /// Each Active... helper switches one object through NGUITools.SetActive.
    /// </summary>
    public void ActiveBtnTransmutationResult(bool bCheck)
    {
        NGUITools.SetActive(m_btnTransmutationResult, bCheck);
    }

    public void ActiveSelectEquipItem(bool bCheck)
    {
        NGUITools.SetActive(m_selectItemIcon.gameObject, bCheck);
    }

	public void ActiveEquipPartsMaintainBlock(bool bCheck)
    {
        NGUITools.SetActive(m_blockEquipPartsMaintain.gameObject, bCheck);
    }
	
	public void ActiveRuneStoneRefundBlock(bool bCheck)
    {
        NGUITools.SetActive(m_blockRuneStoneRefund.gameObject, bCheck);
    }
	
	public void ActiveSetItemMaintainBlock(bool bCheck)
    {
        NGUITools.SetActive(m_blockSetItemMaintain.gameObject, bCheck);
    }

    //=========================================================

    public void SetTransmutationManagerInfo()
    {
        Initialize();
    }

    public void SetSelectTransmutationItemInfo(ItemInfo itemInfo, int materialGroupID)
    {
        // Both values are stored even when the item is null; a null item hides the button and icon
        // but leaves existing material slots in place.
        m_itemInfo = itemInfo;
        m_materialGroupID = materialGroupID;

        if (m_itemInfo != null)
        {
            ActiveBtnTransmutationResult(true);

            ActiveSelectEquipItem(true);
            m_selectItemIcon.SetAlchemySelectInvenItem(m_itemInfo);
            // The list depends only on m_materialGroupID, which must be set above before this
            // call.
            CreateTransmutationMaterialItem();
        }
        else
        {
            ActiveBtnTransmutationResult(false);
            ActiveSelectEquipItem(false);
        }
    }

    public void CreateTransmutationMaterialItem()
    {
        DeleteTransmutationMaterialItem();

        // Rows for the group in table order; each row becomes one slot.
        List<AlchemyMaterial.Unit> needMaterialList = EodGameDatascriptManager.Get.AlchemyMaterialTable.GetListData(m_materialGroupID);

        UnityEngine.GameObject subUI = EodUIManager.Get.CreateSubUI("TransmutationMaterialItemSlot");

        // With no prefab the old slots are already gone and the list stays empty.
        if (subUI == null)
        {
            return;
        }

        for (int i = 0; i < needMaterialList.Count; i++)
        {
            // Each slot is parented to the table with a reset local transform so the table, not
            // the prefab, decides its place.
            UnityEngine.GameObject obj = NGUITools.AddChild(transmutationTable.gameObject, subUI);
            EodUITransmutationMaterialItemSlot slot = obj.GetComponent<EodUITransmutationMaterialItemSlot>();

            slot.SetTransmutationMaterialItemSlo(needMaterialList[i]);
            slot.transform.localPosition = UnityEngine.Vector3.zero;
            slot.transform.localRotation = UnityEngine.Quaternion.identity;
            slot.transform.localScale = UnityEngine.Vector3.one;
            m_transmutationMaterialItemSlotList.Add(slot);
            transmutationTable.repositionNow = true;
        }

        // Repositioning again after the loop also covers an empty list, where the loop body never
        // runs.
        transmutationTable.repositionNow = true;

        // The scroll reset comes last so the view starts from its saved position over the new
        // list.
        InitTransmutationPanelPosition();
    }

    //=========================================================

    public void OnClickClose()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
    }

    public void OnClickTransmutationResult()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
    }

    public void OnClickEquipPartsMaintain()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
    }

    public void OnClickRuneStoneRefund()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
    }

    public void OnClickSetItemMaintain()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
    }
}
