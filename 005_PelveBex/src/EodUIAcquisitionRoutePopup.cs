/*
 * Lists the ways to obtain one crafting material as a scrollable table of slots.
 * SetAcquisitionRoutePopup resets the popup, looks up the material's item row and, when the row
 * exists, rebuilds the table. The rebuild destroys the previous slots, then clones one slot per
 * positive entry of the row's materialsGainRoot list and hands each slot this popup and the item
 * row. The panel position and clip offset captured in Awake are restored after every rebuild, so
 * the list always reopens scrolled to its start. SetStageMove forwards to the owning craft window.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using Item = PelveBex.EvilOfDarkness.GameDatascript.Item;

public sealed class EodUIAcquisitionRoutePopup : MonoBehaviour
{
    /// <summary>
    /// Starting local position and clip offset of the scroll panel, captured once in Awake and
    /// written back by InitAcquisitionRoutePanelPosition.
    /// </summary>
    Vector2 acquisitionRoutePanelPosition;
    Vector2 acquisitionRoutePanelOffset;
    public List<EodUIAcquisitionRouteSlot> m_acquisitionRouteList = new List<EodUIAcquisitionRouteSlot>();
    public EodUIItemCraftWindow m_mainParent;
    public UIPanel acquisitionRoutePanel;
    public UITable acquisitionRouteTable;
    public UILabel m_labelMainTitle;
    public Item m_itemData;
    public int m_materialItemCode;

    private void Awake()
    {
        // Awake runs before any rebuild, so these are the panel's unscrolled values from the
        // prefab.
        acquisitionRoutePanelPosition = acquisitionRoutePanel.transform.localPosition;
        acquisitionRoutePanelOffset = acquisitionRoutePanel.clipOffset;
    }

    private void Start()
    {

    }

    private void Update()
    {

    }

    public void DeleteAcquisitionRouteSlot()
    {
        foreach (var item in m_acquisitionRouteList)
        {
            // DestroyImmediate removes the old slots at once, so they are no longer children when
            // the table lays out the new slots in the same frame.
            DestroyImmediate(item.gameObject);
        }

        m_acquisitionRouteList.Clear();
    }

    public void Initialize()
    {
        InitializeText();
        m_materialItemCode = 0;
        m_itemData = null;
    }

    private void InitializeText()
    {
        m_labelMainTitle.text = string.Empty;

        m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57054);
    }

    /// <summary>
    /// Restoring the position alone is not enough: an active SpringPanel would keep animating the
    /// panel toward its last scroll target, so it is disabled first.
    /// </summary>
    private void InitAcquisitionRoutePanelPosition()
    {
        acquisitionRoutePanel.transform.localPosition = acquisitionRoutePanelPosition;
        acquisitionRoutePanel.clipOffset = acquisitionRoutePanelOffset;
        SpringPanel springPanel = acquisitionRoutePanel.GetComponent<SpringPanel>();

        if (springPanel != null)
        {
            springPanel.enabled = false;
        }

        acquisitionRouteTable.repositionNow = true;
    }

    public void SetAcquisitionRoutePopup(int materialItemCode)
    {
        Initialize();

        m_materialItemCode = materialItemCode;
        // When the item table has no row for the code, no slots are built and m_itemData stays
        // null.
        m_itemData = EodGameDatascriptManager.Get.ItemTable.GetData(materialItemCode);

        if (m_itemData != null)
        {
            CreateAcquisitionRouteSlot();
        }
    }

    public void SetStageMove()
    {
        m_mainParent.SetCraftMaterialStageMove();
    }

    void CreateAcquisitionRouteSlot()
    {
        DeleteAcquisitionRouteSlot();

        if (m_itemData != null)
        {
            // The sub-UI object is only a template; each route gets its own copy through
            // NGUITools.AddChild under the table.
            GameObject clone = EodUIManager.Get.CreateSubUI("AcquisitionRouteSlot");
            if (clone == null)
            {
                return;
            }

            // Entries of zero or less are skipped. For example, materialsGainRoot {3, 0, 7} yields
            // two slots, for routes 3 and 7, in that order.
            for (int i = 0; i < m_itemData.materialsGainRoot.Count; i++)
            {
                if (m_itemData.materialsGainRoot[i] > 0)
                {
                    GameObject obj = NGUITools.AddChild(acquisitionRouteTable.gameObject, clone);
                    EodUIAcquisitionRouteSlot acquisitionRouteSlot = obj.GetComponent<EodUIAcquisitionRouteSlot>();
                    acquisitionRouteSlot.SetAcquisitionRouteSlot(this, m_itemData.materialsGainRoot[i], m_itemData);
                    // The copied slot's transform is reset so the table's reposition starts from
                    // an identity local transform.
                    acquisitionRouteSlot.transform.localPosition = Vector3.zero;
                    acquisitionRouteSlot.transform.localRotation = Quaternion.identity;
                    acquisitionRouteSlot.transform.localScale = Vector3.one;
                    m_acquisitionRouteList.Add(acquisitionRouteSlot);
                    acquisitionRouteTable.repositionNow = true;
                }
            }

            acquisitionRouteTable.repositionNow = true;
            InitAcquisitionRoutePanelPosition();
        }
    }

    public void OnClickClose()
    {
        // A tap with more than one finger on screen is ignored, so a multi-touch gesture cannot
        // close the popup.
        if (Input.touchCount > 1)
        {
            return;
        }

        EodStateManager.Get.OutState();
    }
}
