/*
 * Holds one socket's option data for a given item and can spawn a small success effect over
 * itself. SetRuneStoneSocketSlot stores the slot index and item and pulls that socket's option
 * data.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Data;
public sealed class EodUIRuneStoneSocketSlot : MonoBehaviour
{

    public UILabel m_LabelSocketOptionName = null;
    public UILabel m_LabelSocketOptionValue = null;
    public UISprite m_SpritRuneStoneIcon = null;
    
    //============================ 
    private ItemInfo m_ItemInfo = null;
    OptionData m_OptionData = null;
    int m_SlotIndex = 0;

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
    }

    void InitializeText()
    {
    }

    public void CreateRuneStonRegistrationSuccessFx()
    {
        GameObject pEffectPopupPrefab = null;

        string EffectPopupPrefab = "GameData/UI/EodUIRegistrationResult_Small_FX";
       
        // Resources.Load looks the path up under a Resources folder. The effect is added as a
        // child at the local origin and no reference is kept; if the prefab is missing nothing
        // happens.
        pEffectPopupPrefab = Resources.Load(EffectPopupPrefab) as GameObject;
        if (pEffectPopupPrefab != null)
        {
            GameObject CreateRegistrationResultPopup = NGUITools.AddChild(this.gameObject, pEffectPopupPrefab);

            CreateRegistrationResultPopup.transform.localPosition = Vector3.zero;
            CreateRegistrationResultPopup.transform.localRotation = Quaternion.identity;
            CreateRegistrationResultPopup.transform.localScale = Vector3.one;

        }
        else
        {
        }
    }

    public void SetRuneStoneSocketSlot(int nSlot, ItemInfo pItemInfo )
    {
        Initialize();
        m_SlotIndex = nSlot;
        m_ItemInfo = pItemInfo;

        // With a null item the option data from any earlier call is kept.
        if (m_ItemInfo != null)
        {
            m_OptionData = m_ItemInfo.GetSocketOptionData(nSlot);
        }
        else
        {
        }

    }
   

}
