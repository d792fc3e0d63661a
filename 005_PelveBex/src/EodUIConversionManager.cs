/*
 * Conversion panel of the alchemy window: SetConversionManagerInfo re-runs Initialize each time
 * the alchemy window resets or activates it, and SetSelectItemInfo stores the item it is given.
 */
using PelveBex.EvilOfDarkness.Data;

public sealed class EodUIConversionManager : UnityEngine.MonoBehaviour
{
    public EodUIAlchemyWindow m_mainParent;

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

        ActiveSelectRuneStoneItem(false);
    }

    private void InitializeText()
    {

    }

    //=========================================================

    public void ActiveSelectRuneStoneItem(bool bCheck)
    {
    }

    //=========================================================

    public void SetConversionManagerInfo()
    {
        Initialize();
    }

    public void SetSelectItemInfo(ItemInfo itemInfo)
    {
        // Stores the item as given, null included.
        m_itemInfo = itemInfo;

        if (m_itemInfo != null)
        {
        }
        else
        {
        }
    }

    //=========================================================

    public void OnClickClose()
    {
        // Returns early on multi-touch and has no other effect.
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
    }
}
