/*
 * Shows one socket of the selected item in the registration result view. It reads that socket's
 * option data from the item reached through m_Parent.m_Parent.SelectitemInfo and shows the value
 * as a percentage. A blind sprite and a select button are toggled to show the outcome.
 * SetRuneStoneRegistrationSocketSlot must run first, because SetSocketOptionValue reads the
 * m_OptionData it loads.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Data;
public sealed class EodUIRuneStoneRegistrationSocketSlot : MonoBehaviour
{
    public EodUIRegistrationResultPopup m_Parent = null;
    public GameObject m_SpriteBlind = null;
    public GameObject m_BtnRuneStoneSelect = null;

    public UILabel m_LabelSocketOptionName = null;
    public UILabel m_LabelSocketOptionValue = null;
    public UILabel m_LabelBtnSelectSocket = null;
    public UISprite m_SpritRuneStoneIcon = null;
    
    //============================ 
    OptionData m_OptionData = null;
    int m_SlotIndex = 0;
    //============================================
    public int SlotIndex
    {
        get { return m_SlotIndex; }
        set { m_SlotIndex = value; }
    }
    //============================================
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Initialize()
    {
        InitializeText();
        ActiveRuneStoneSlotBlind(false);
        ActiveRuneStoneSelectButton(true);
    }

    void InitializeText()
    {
        m_LabelSocketOptionName.text = string.Empty;
        m_LabelSocketOptionValue.text = string.Empty;
        m_LabelBtnSelectSocket.text = string.Empty;
        m_LabelBtnSelectSocket.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21113);
        
    }

    public void ActiveRuneStoneSlotBlind(bool bCheck)
    {
        NGUITools.SetActive(m_SpriteBlind, bCheck);
    }

    public void ActiveRuneStoneSelectButton(bool bCheck)
    {
        NGUITools.SetActive(m_BtnRuneStoneSelect, bCheck);
    }


    /// <summary>
    /// Each call first hides the blind and shows the select button again, then loads this socket's
    /// option data if an item is selected.
    /// </summary>
    public void SetRuneStoneRegistrationSocketSlot( int nSlot )
    {
        Initialize();
        m_SlotIndex = nSlot;

        if (m_Parent.m_Parent.SelectitemInfo != null )
        {
            m_OptionData = m_Parent.m_Parent.SelectitemInfo.GetSocketOptionData(nSlot);
            SetSocketOptionValue();
        }
       

    }
    /// <summary>
    /// Reloads the option data and value label only; the slot index, blind and button are left as
    /// they are.
    /// </summary>
    public void ResetRuneStoneRegistrationSocketSlot(int nSlot)
    {
        if (m_Parent.m_Parent.SelectitemInfo != null)
        {
            m_OptionData = m_Parent.m_Parent.SelectitemInfo.GetSocketOptionData(nSlot);
            SetSocketOptionValue();
        }
    }

    public  void SetSocketOptionValue()
    {
        m_LabelSocketOptionValue.text = string.Empty;
        // The value label stays empty unless generalCode is above 0; for example, a value of 12 is
        // shown as "12%".
        if (m_OptionData.generalCode > 0)
        {           
            m_LabelSocketOptionValue.text = string.Format("{0}%", m_OptionData.value);
        }
    }

    /// <summary>
    /// The socket that was selected keeps its blind hidden and every other socket is blinded. The
    /// select button is hidden in both cases.
    /// </summary>
    public void SetRuneStoneRegistrationResult( bool bSelectCheck)
    {
        ActiveRuneStoneSlotBlind(false);
        if (bSelectCheck )
        {
            ActiveRuneStoneSlotBlind(false);          
        }
        else
        {
            ActiveRuneStoneSlotBlind(true);
        }
        ActiveRuneStoneSelectButton(false);
    }
    public void OnClose()
    {

    }

    public void OnClickSelectSocket()
    {
        if( EodGameManager.Get.NetworkConnectionState )
        {
        }
    }
}
