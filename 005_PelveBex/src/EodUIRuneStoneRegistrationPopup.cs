/*
 * Drives a rune stone registration panel with four category tables (bravery, guard, wisdom,
 * talent). Each table holds six grade slots, and the panel also owns child popups for choosing a
 * rune option, choosing the item to register, and showing the result. The selection it works on
 * lives on the parent inventory in SelectRuneStoneData and SelectItemInfo. Slots and popups read
 * and write that shared state. SetRuneStoneRegistrationPopup is the entry point: it assigns
 * m_Parent, resets text and popups, stores the local item, builds or refreshes the slots, restores
 * any rune stone already chosen, and fills the item registration popup.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Data;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using Item = PelveBex.EvilOfDarkness.GameDatascript.Item;
using eGrade = PelveBex.EvilOfDarkness.Define.Item.eGrade;

public sealed class EodUIRuneStoneRegistrationPopup : MonoBehaviour
{
    /// <summary>
    /// Inventory that owns the shared selection. Initialize, CreateRuneStonRegistrationSuccessFx
    /// and the Set methods read through it without a null check, so it must be assigned before they
    /// run.
    /// </summary>
    public EodUIItemInventory           m_Parent                            = null;
    public EodUISelectRuneStoneOptionPopup        m_SelectRuneStoneOptionPopup       = null;
    public EodUISelectItemRegistrationPopup        m_SelectItemRegistrationPopup       = null;
    /// <summary>
    /// Assigned by CreateRegistrationResultPopup and destroyed by
    /// ActiveRegistrationResultPopup(false).
    /// </summary>
    public EodUIRegistrationResultPopup m_RegistrationResultPopup           = null;

    public UITable m_BraveryRuneStoneTable = null;  //용기
    public UITable m_GuardRuneStoneTable = null;  //보호
    public UITable m_WisdomRuneStoneTable = null;  //지혜
    public UITable m_TalentRuneStoneTable = null;  //재능

    /// <summary>
    /// These lists own the spawned slot objects for each category. CreateAllRuneStoneSlot fills an
    /// empty list with six slots and refreshes a non-empty one in place. DeleteAllRuneStoneSlot
    /// destroys the slots and empties the list.
    /// </summary>
    public List<EodUIRuneStoneSlot> m_BraveryRuneStoneSlotList = new List<EodUIRuneStoneSlot>();
    public List<EodUIRuneStoneSlot> m_GuardRuneStoneSlotList = new List<EodUIRuneStoneSlot>();
    public List<EodUIRuneStoneSlot> m_WisdomRuneStoneSlotList = new List<EodUIRuneStoneSlot>();
    public List<EodUIRuneStoneSlot> m_TalentRuneStoneSlotList = new List<EodUIRuneStoneSlot>();

    public UILabel m_LabelMainTitle        = null;
    public UILabel m_LabelBraveryRuneStonTitle        = null;
    public UILabel m_LabelGuardRuneStonTitle        = null;
    public UILabel m_LabelWisdomRuneStoneTitle        = null;
    public UILabel m_LabelTalentRuneStoneTitle        = null;
    public UILabel m_LabelRuneStoneOptionDesc        = null;
    
    /// <summary>
    /// Local item selection, kept apart from m_Parent.SelectItemInfo. Initialize clears it and
    /// SetSelectItemInfo replaces it.
    /// </summary>
    ItemInfo  m_SelectitemInfo = null;
    //========================================================
    public ItemInfo SelectitemInfo
    {
        get { return m_SelectitemInfo; }
        set { m_SelectitemInfo = value; }
    }
    //========================================================
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

	// Update is called once per frame
	void Update () {

	}

    //=========================================
    public void DeleteAllRuneStoneSlot()
    {
        /////용기

        foreach (EodUIRuneStoneSlot BraveryRuneStoneSlot in m_BraveryRuneStoneSlotList)
        {
            // Unity defers Destroy until the end of the frame. Clearing the list afterwards lets
            // the next CreateAllRuneStoneSlot see Count 0 and build a fresh set.
            Destroy(BraveryRuneStoneSlot.gameObject);
        }
        m_BraveryRuneStoneSlotList.Clear();


        /////보호
        foreach (EodUIRuneStoneSlot GuardRuneStoneSlot in m_GuardRuneStoneSlotList)
        {
            Destroy(GuardRuneStoneSlot.gameObject);
        }
        m_GuardRuneStoneSlotList.Clear();


        /////지혜
        foreach (EodUIRuneStoneSlot WisdomRuneStoneSlot in m_WisdomRuneStoneSlotList)
        {
            Destroy(WisdomRuneStoneSlot.gameObject);
        }
        m_WisdomRuneStoneSlotList.Clear();


        /////재능

        foreach (EodUIRuneStoneSlot TalentRuneStoneSlot in m_TalentRuneStoneSlotList)
        {
            Destroy(TalentRuneStoneSlot.gameObject);
        }
        m_TalentRuneStoneSlotList.Clear();
    }
    //=========================================
    public void Initialize()
    {
        InitializeText();
        m_SelectitemInfo = null;

        if (m_Parent.SelectRuneStoneData != null)
        {
            ActiveSelectRuneStoneOptionPopup(true);
        }
        else
        {
            ActiveSelectRuneStoneOptionPopup(false);
        }
        ActiveSelectItemRegistrationPopup(false);
    }

    void InitializeText()
    {
        m_LabelMainTitle.text = string.Empty;
        m_LabelBraveryRuneStonTitle.text = string.Empty;
        m_LabelGuardRuneStonTitle.text = string.Empty;
        m_LabelWisdomRuneStoneTitle.text = string.Empty;
        m_LabelTalentRuneStoneTitle.text = string.Empty;
        m_LabelRuneStoneOptionDesc.text = string.Empty;

        // Each title is looked up by numeric text key in the current language, overwriting the
        // empty strings set above.
        m_LabelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21114);
        m_LabelBraveryRuneStonTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21099);
        m_LabelGuardRuneStonTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21100);
        m_LabelWisdomRuneStoneTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21101);
        m_LabelTalentRuneStoneTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21102);
        m_LabelRuneStoneOptionDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21098);
    }

    //========================================
    public void CreateAllRuneStoneSlot()
    {
        if (m_BraveryRuneStoneSlotList.Count > 0)
        {
            int n = 0;
            foreach (EodUIRuneStoneSlot BraveryRuneStoneSlot in m_BraveryRuneStoneSlotList)
            {
                BraveryRuneStoneSlot.SetRuneStoneSlot(this, n, eEquipType.BraveryRuneStone);
                n++;
            }
        }
        else
        {
            // The returned object serves as the template for AddChild. If it is null the whole
            // method returns, so any later category still empty stays unbuilt in this call.
            GameObject RuneStoneSlotPrefab = EodUIManager.Get.CreateSubUI("RuneStoneSlot");
            if (RuneStoneSlotPrefab == null)
            {
                return;
            }

            for (int i = 0; i < 6; ++i)
            {
                GameObject CreateRuneStoneSlot = NGUITools.AddChild(m_BraveryRuneStoneTable.gameObject, RuneStoneSlotPrefab);
                EodUIRuneStoneSlot RuneStoneSlot = CreateRuneStoneSlot.GetComponent<EodUIRuneStoneSlot>();
                RuneStoneSlot.SetRuneStoneSlot(this, i, eEquipType.BraveryRuneStone);

                // Resets the local transform so the table alone decides where the slot sits.
                RuneStoneSlot.transform.localPosition = Vector3.zero;
                RuneStoneSlot.transform.localRotation = Quaternion.identity;
                RuneStoneSlot.transform.localScale = Vector3.one;
                m_BraveryRuneStoneSlotList.Add(RuneStoneSlot);

                m_BraveryRuneStoneTable.repositionNow = true;
            }
            // Sets UITable.repositionNow so the table lays out its new children on its next
            // update.
            m_BraveryRuneStoneTable.repositionNow = true;
        }

        if (m_GuardRuneStoneSlotList.Count > 0)
        {
            int n = 0;
            foreach (EodUIRuneStoneSlot GuardRuneStoneSlot in m_GuardRuneStoneSlotList)
            {
                GuardRuneStoneSlot.SetRuneStoneSlot(this, n, eEquipType.GuardRuneStone);
                n++;
            }
        }
        else
        {
            // A null template here returns before the wisdom and talent categories are handled.
            GameObject RuneStoneSlotPrefab = EodUIManager.Get.CreateSubUI("RuneStoneSlot");
            if (RuneStoneSlotPrefab == null)
            {
                return;
            }

            for (int i = 0; i < 6; ++i)
            {
                GameObject CreateRuneStoneSlot = NGUITools.AddChild(m_GuardRuneStoneTable.gameObject, RuneStoneSlotPrefab);
                EodUIRuneStoneSlot RuneStoneSlot = CreateRuneStoneSlot.GetComponent<EodUIRuneStoneSlot>();
                RuneStoneSlot.SetRuneStoneSlot(this, i, eEquipType.GuardRuneStone);

                RuneStoneSlot.transform.localPosition = Vector3.zero;
                RuneStoneSlot.transform.localRotation = Quaternion.identity;
                RuneStoneSlot.transform.localScale = Vector3.one;
                m_GuardRuneStoneSlotList.Add(RuneStoneSlot);

                m_GuardRuneStoneTable.repositionNow = true;
            }
            m_GuardRuneStoneTable.repositionNow = true;
        }

        if (m_WisdomRuneStoneSlotList.Count > 0)
        {
            int n = 0;
            foreach (EodUIRuneStoneSlot WisdomRuneStoneSlot in m_WisdomRuneStoneSlotList)
            {
                WisdomRuneStoneSlot.SetRuneStoneSlot(this, n, eEquipType.WisdomRuneStone);
                n++;
            }
        }
        else
        {
            GameObject RuneStoneSlotPrefab = EodUIManager.Get.CreateSubUI("RuneStoneSlot");
            if (RuneStoneSlotPrefab == null)
            {
                return;
            }

            for (int i = 0; i < 6; ++i)
            {
                GameObject CreateRuneStoneSlot = NGUITools.AddChild(m_WisdomRuneStoneTable.gameObject, RuneStoneSlotPrefab);
                EodUIRuneStoneSlot RuneStoneSlot = CreateRuneStoneSlot.GetComponent<EodUIRuneStoneSlot>();
                RuneStoneSlot.SetRuneStoneSlot(this, i, eEquipType.WisdomRuneStone);

                RuneStoneSlot.transform.localPosition = Vector3.zero;
                RuneStoneSlot.transform.localRotation = Quaternion.identity;
                RuneStoneSlot.transform.localScale = Vector3.one;
                m_WisdomRuneStoneSlotList.Add(RuneStoneSlot);

                m_WisdomRuneStoneTable.repositionNow = true;
            }
            m_WisdomRuneStoneTable.repositionNow = true;
        }

        if (m_TalentRuneStoneSlotList.Count > 0)
        {
            int n = 0;
            foreach (EodUIRuneStoneSlot TalentRuneStoneSlot in m_TalentRuneStoneSlotList)
            {
                TalentRuneStoneSlot.SetRuneStoneSlot(this, n, eEquipType.TalentRuneStone);
                n++;
            }
        }
        else
        {
            GameObject RuneStoneSlotPrefab = EodUIManager.Get.CreateSubUI("RuneStoneSlot");
            if (RuneStoneSlotPrefab == null)
            {
                return;
            }

            for (int i = 0; i < 6; ++i)
            {
                GameObject CreateRuneStoneSlot = NGUITools.AddChild(m_TalentRuneStoneTable.gameObject, RuneStoneSlotPrefab);
                EodUIRuneStoneSlot RuneStoneSlot = CreateRuneStoneSlot.GetComponent<EodUIRuneStoneSlot>();
                RuneStoneSlot.SetRuneStoneSlot(this, i, eEquipType.TalentRuneStone);

                RuneStoneSlot.transform.localPosition = Vector3.zero;
                RuneStoneSlot.transform.localRotation = Quaternion.identity;
                RuneStoneSlot.transform.localScale = Vector3.one;
                m_TalentRuneStoneSlotList.Add(RuneStoneSlot);

                m_TalentRuneStoneTable.repositionNow = true;
            }
            m_TalentRuneStoneTable.repositionNow = true;
        }
    }

    //========================================

    public void CreateRuneStonRegistrationSuccessFx(int nSelectSlot)
    {

        if (m_Parent.SelectItemInfo != null)
        {
            m_SelectItemRegistrationPopup.CreateRuneStonRegistrationSuccessFx(nSelectSlot);
        }
        else
        {
        }

    }
  
    public void ActiveSelectRuneStoneOptionPopup(bool bCheck)
    {
        //장착룬 타입 선택
        NGUITools.SetActive(m_SelectRuneStoneOptionPopup.gameObject, bCheck);
    }

    public void ActiveSelectItemRegistrationPopup(bool bCheck)
    {
        //장착할 아이템 선택
        NGUITools.SetActive(m_SelectItemRegistrationPopup.gameObject, bCheck);
    }

    /// <summary>
    /// Only false has an effect, destroying the result popup's game object; true does nothing here.
    /// </summary>
    public void ActiveRegistrationResultPopup(bool bCheck)
    {
        if (!bCheck)
        {
            Destroy(m_RegistrationResultPopup.gameObject);
        }
    }

    public void OutState_OnClickRuneStoneRegistrationClose()
    {
    }

    /// <summary>
    /// Order matters here. m_Parent must be set before Initialize reads it, and Initialize hides
    /// the item popup before the local item decides whether to reopen it. Slots must exist before a
    /// stored rune stone selection is reapplied.
    /// </summary>
    public void SetRuneStoneRegistrationPopup(EodUIItemInventory pParent , ItemInfo pItem = null)
    {
        m_Parent = pParent;

        Initialize();
        SetSelectItemInfo(pItem);
        
        // Reopens the item registration popup only when a non-null item was passed in.
        if (SelectitemInfo != null)
        {
            ActiveSelectItemRegistrationPopup(true);
        }
       
        CreateAllRuneStoneSlot();

        // Reapplies the rune stone the inventory already holds, using its own equip type and grade
        // so the option popup matches it.
        if (m_Parent.SelectRuneStoneData != null)
        {
            SetSelectRuneStoneSlotInfo(m_Parent.SelectRuneStoneData, m_Parent.SelectRuneStoneData.equipType, m_Parent.SelectRuneStoneData.grade);
        }

        // Fills the registration popup from the inventory's SelectItemInfo, not from the local
        // SelectitemInfo.
        SetSelectItemRegistrationInfo();
    }

    /// <summary>
    /// Null is accepted and simply clears the local selection.
    /// </summary>
    public void SetSelectItemInfo(ItemInfo pItemInfo = null)
    {
        m_SelectitemInfo = null;
        m_SelectitemInfo = pItemInfo;

    }

    /// <summary>
    /// Writes the selection to the inventory even when pItemData is null. A null selection leaves
    /// the option popup as it was rather than hiding it.
    /// </summary>
    public void SetSelectRuneStoneSlotInfo(Item pItemData, eEquipType eType, eGrade grade)
    {
        m_Parent.SelectRuneStoneData = pItemData;
        if (m_Parent.SelectRuneStoneData != null)
        {
            ActiveSelectRuneStoneOptionPopup(true);
            m_SelectRuneStoneOptionPopup.SetSelectRuneStoneOptionPopup(eType, grade);
        }
        else
        {
        }
    }

    public void SetSelectItemRegistrationInfo()
    {

        if (m_Parent.SelectItemInfo != null)
        {
            m_SelectItemRegistrationPopup.SetSelectRegistrationPopup(m_Parent.SelectItemInfo);
        }
        else
        {
        }
    }

    public void ResetSelectRuneStoneSlotInfo()
    {
        m_SelectRuneStoneOptionPopup.ResetSelectRuneStoneSlotInfo();
    }

    /// <summary>
    /// The result popup becomes a child of this panel at the local origin, and the reference is
    /// kept for ActiveRegistrationResultPopup. If the prefab lookup fails, the previous reference
    /// stays.
    /// </summary>
    public void CreateRegistrationResultPopup() 
    {
        GameObject RegistrationResultPopupPrefab = EodUIManager.Get.CreateSubUI("RegistrationResultPopup");
        if (RegistrationResultPopupPrefab == null) { 
            return; 
        }

        GameObject CreateRegistrationResultPopup = NGUITools.AddChild(base.gameObject, RegistrationResultPopupPrefab);
        EodUIRegistrationResultPopup RegistrationResultPopup = CreateRegistrationResultPopup.GetComponent <EodUIRegistrationResultPopup>();

        RegistrationResultPopup.transform.localPosition = Vector3.zero;
        RegistrationResultPopup.transform.localRotation = Quaternion.identity;
        RegistrationResultPopup.transform.localScale = Vector3.one;

        m_RegistrationResultPopup = RegistrationResultPopup;
    }

    /// <summary>
    /// Returns true only when the current character exists and holds an item of that type and grade
    /// with Count above 0. For example, a missing item or a Count of 0 both give false.
    /// </summary>
    public bool CheckRuneStoneCount(eEquipType EquipType, eGrade Grade)
    {
        bool bCheck = false;
        CharacterInfo pCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if( pCharacterInfo != null )
        {
            int nValue = 0;
            ItemInfo ItemInfoData = pCharacterInfo.GetWorthesTypeAndGrade(EquipType, Grade);
            if( ItemInfoData != null )
            {
                nValue = ItemInfoData.Count;
            }
            if (nValue > 0)
            {
                bCheck = true;
            }
        }
        else
        {
        }
        return bCheck;
    }

    public void OnClose()
    {

    }
}
