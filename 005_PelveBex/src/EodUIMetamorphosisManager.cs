/*
 * Metamorphosis panel of the alchemy window. Each SetMetamorphosisManagerInfo call re-runs
 * Initialize, which hides the selected-item icon, and SetSelectItemInfo stores an item and, when
 * it isn't null, hands it to that icon. The click handlers only drop multi-touch input.
 */
using PelveBex.EvilOfDarkness.Data;

public sealed class EodUIMetamorphosisManager : UnityEngine.MonoBehaviour
{
    public EodUIAlchemyWindow m_mainParent;
    /// <summary>
    /// Icon for the chosen item; hidden by Initialize through ActiveSelectEquipItem(false).
    /// </summary>
    public EodUIAlchemySelectInvenItem m_selectItemIcon;

    public ItemInfo m_itemInfo;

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
        ActiveSelectEquipItem(false);
    }

    private void InitializeText()
    {

    }

    //=========================================================

    public void ActiveSelectEquipItem(bool bCheck)
    {
        NGUITools.SetActive(m_selectItemIcon.gameObject, bCheck);
    }

    //=========================================================

    public void SetMetamorphosisManagerInfo()
    {
        Initialize();
    }

    public void SetSelectItemInfo(ItemInfo itemInfo)
    {

        // A null item clears m_itemInfo and leaves the icon as it was.
        m_itemInfo = itemInfo;

        if (m_itemInfo != null)
        {
            m_selectItemIcon.SetAlchemySelectInvenItem(m_itemInfo);         
        }
        else
        {
        }
    }

    //=========================================================

    public void OnClickClose()
    {
        // Each click handler here returns at once when more than one finger touches the screen and
        // has no other effect.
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
