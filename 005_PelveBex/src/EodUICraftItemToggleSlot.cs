/*
 * Shows one craft category as a toggle in the item craft window. Its label comes from the
 * CraftItem's craftButtonTextCode. The slot at index 0 starts active. When a toggle turns on, it
 * sends its craftButtonMenu value to the window's OnClickToggleSlot.
 */
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine;

public sealed class EodUICraftItemToggleSlot : MonoBehaviour
{
    public EodUIItemCraftWindow m_mainParent = null;

    public UILabel m_labelButtonName = null;
    public UIToggle m_toggleButton; 
    public CraftItem m_craftItem = null;

    public int m_buttonIndex;

    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void Initialize()
    {
        InitializeText();
    }

    private void InitializeText()
    {
        m_labelButtonName.text = string.Empty;
    }
    /// <summary>
    /// A null CraftItem leaves the label empty and the toggle not hooked up, so the slot never
    /// reports a selection.
    /// </summary>
    public void SetCraftItemToggleSlotSlot(int nIndex, EodUIItemCraftWindow pParent, CraftItem pCraftItem)
    {
        Initialize();

        m_buttonIndex = nIndex;
        m_mainParent = pParent;
        m_craftItem = pCraftItem;
        if (m_craftItem != null)
        {
            SetButtonName();
            SetToggleState();
        }
        else
        {
            // Error CraftItem Not Found.
        }
    }

    public void SetButtonName()
    {
        m_labelButtonName.text = string.Empty;

        m_labelButtonName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_craftItem.craftButtonTextCode);
    }

    public void SetToggleState()
    {
        // 젤 첫 버튼만 초기 체크처리 하도록 
        if (m_buttonIndex == 0)
        {
            m_toggleButton.startsActive = true;
        }

        EventDelegate.Add(m_toggleButton.onChange, OnClickSlot);
    }

    public void OnClickClose()
    {
        if (Input.touchCount > 1)
        {
            return;
        }
    }


    public void OnClickSlot()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Turning the toggle off is ignored, so only the category newly switched on is sent to the
        // window.
        if ( ! m_toggleButton.value)
        {
            return;
        }

        m_mainParent.OnClickToggleSlot(m_craftItem.craftButtonMenu);
    }
}
