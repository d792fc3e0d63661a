/*
 * Drives the rune stone option popup. Given an equip type and grade, it finds the first matching
 * item table row and shows that rune stone's name, grade text and markers, the selected
 * character's held count, and icon. It also shows a socket description that depends on the item
 * chosen in the parent. SetSelectRuneStoneOptionPopup picks the row, ResetSelectRuneStoneSlotInfo
 * redraws from the row and grade already stored, and both start with Initialize. OK checks the
 * held count through the parent before asking it to build the result popup; Cancel clears the
 * grandparent's selected rune stone and destroys the option slot objects.
 */
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Item;
using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine;

public sealed class EodUISelectRuneStoneOptionPopup : MonoBehaviour
{
    /// <summary>
    /// Registration popup. Its SelectitemInfo decides the socket description, and its m_Parent
    /// holds the SelectRuneStoneData that OK and Cancel use.
    /// </summary>
    public EodUIRuneStoneRegistrationPopup m_Parent = null;

    public UITable m_UItable = null;
    public UIPanel m_ScrollPanel = null;

    public UILabel m_LabelRuneStoneName = null;
    public UILabel m_LabelRuneStoneGradeDesc = null;
    public UILabel m_LabelRuneStoneCountDesc = null;
    public UILabel m_LabelSocketOptionInfoDesc = null;
    public UILabel m_LabelItemSelectRuneDesc = null;

    public UILabel m_LabelRuneStoneGradeValue = null;
    public UILabel m_LabelRuneStoneCountValue = null;
    public UILabel m_LabelBtnRuneStoneRegistrationOK = null;
    public UILabel m_LabelBtnRuneStoneRegistrationCancel = null;

    /// <summary>
    /// Equip type and grade from the last SetSelectRuneStoneOptionPopup call. The count lookup and
    /// grade text read these rather than the row's own values.
    /// </summary>
    public eEquipType m_eEquipType = eEquipType.None;
    public eGrade m_Grade = eGrade.None;
    /// <summary>
    /// Reset to eNone by every Initialize and set again only by SetRuneStoneType.
    /// </summary>
    public eRuneStoneType m_eRuneStoneType = eRuneStoneType.eNone;

    /// <summary>
    /// First table row found for m_eEquipType and m_Grade. It is null when the grade is not one of
    /// the six known grades or when no row matches.
    /// </summary>
    public PelveBex.EvilOfDarkness.GameDatascript.Item m_ItemData = null;
    public int m_SelectSlotIndex = 0;

    /// <summary>
    /// Option slot views, destroyed and emptied by DeleteRuneStoneSlot.
    /// </summary>
    public List<EodUIRuneStoneOptionSlot> m_RuneStoneOptionSlotList = new List<EodUIRuneStoneOptionSlot>();

    public UITexture m_ItemIcon = null;
    public UITexture m_BackgroundIcon = null;

    public List<GameObject> m_GradeList = null;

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

    /// <summary>
    /// Resets the texts, shows the item select hint label and clears the rune stone type, so each
    /// redraw starts from eNone.
    /// </summary>
    public void Initialize()
    {
        InitializeText();
        ActiveLabelItemSelectRuneDesc(true);

        m_eRuneStoneType = eRuneStoneType.eNone;
    }

    /// <summary>
    /// Blanks all labels, then fills the fixed captions and button texts from the text table in the
    /// current language. The name, value and socket description labels stay empty until the setters
    /// fill them.
    /// </summary>
    void InitializeText()
    {
        m_LabelRuneStoneName.text = string.Empty;
        m_LabelRuneStoneGradeDesc.text = string.Empty;
        m_LabelRuneStoneCountDesc.text = string.Empty;
        m_LabelSocketOptionInfoDesc.text = string.Empty;
        m_LabelItemSelectRuneDesc.text = string.Empty;

        m_LabelRuneStoneGradeValue.text = string.Empty;
        m_LabelRuneStoneCountValue.text = string.Empty;
        m_LabelBtnRuneStoneRegistrationOK.text = string.Empty;
        m_LabelBtnRuneStoneRegistrationCancel.text = string.Empty;

        {
            m_LabelRuneStoneGradeDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21094);
        }

        {
            m_LabelRuneStoneCountDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21104);
        }

        {
            m_LabelItemSelectRuneDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(60);
        }

        {
            m_LabelBtnRuneStoneRegistrationOK.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21114);
        }

        {
            m_LabelBtnRuneStoneRegistrationCancel.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21086);
        }
    }

    /// <summary>
    /// Destroys each slot's GameObject, then empties the list so it holds no references to
    /// destroyed objects. Unity removes the objects at the end of the current frame, not at once.
    /// </summary>
    public void DeleteRuneStoneSlot()
    {
        foreach (EodUIRuneStoneOptionSlot item in m_RuneStoneOptionSlotList)
        {
            GameObject.Destroy(item.gameObject);
        }

        m_RuneStoneOptionSlotList.Clear();
    }

    /// <summary>
    /// Shows or hides the socket option info label. ActiveLabelItemSelectRuneDesc below toggles the
    /// item select hint label instead.
    /// </summary>
    public void ActivLabelItemSelectRuneDesc(bool bCheck)
    {
        NGUITools.SetActive(m_LabelSocketOptionInfoDesc.gameObject, bCheck);
    }

    public void ActiveLabelItemSelectRuneDesc(bool bCheck)
    {
        NGUITools.SetActive(m_LabelItemSelectRuneDesc.gameObject, bCheck);
    }

    /// <summary>
    /// Stores the type and grade, then searches the item table only for Common through Legend. Any
    /// other grade leaves m_ItemData null, and the popup shows only the captions set by Initialize.
    /// With a row, the setters run in turn, each reading m_ItemData, m_eEquipType or m_Grade.
    /// </summary>
    public void SetSelectRuneStoneOptionPopup(eEquipType eType, eGrade grade)
    {
        Initialize();

        m_ItemData = null;

        m_eEquipType = eType;
        m_Grade = grade;

        switch (m_Grade)
        {
            case eGrade.Common: { m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(m_eEquipType, m_Grade); } break; 
            case eGrade.Rare: { m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(m_eEquipType, m_Grade); } break;
            case eGrade.Unique: { m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(m_eEquipType, m_Grade); } break;
            case eGrade.Epic: { m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(m_eEquipType, m_Grade); } break;
            case eGrade.Heroic: { m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(m_eEquipType, m_Grade); } break;
            case eGrade.Legend: { m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(m_eEquipType, m_Grade); } break;
        }

        if (m_ItemData != null)
        {
            SetRuneStoneType();
            SetRuneStoneName();
            SetRuneStoneEquipOption();
            SetRuneStoneGradeDesc();
            SetSetRuneStoneGrade();
            SetRuneStoneCount();
            SetItemImage();
        }
    }

    /// <summary>
    /// Redraws from the m_ItemData and m_Grade kept from the last SetSelectRuneStoneOptionPopup
    /// call, without searching the table again.
    /// </summary>
    public void ResetSelectRuneStoneSlotInfo()
    {
        Initialize();

        if (m_ItemData != null)
        {
            SetRuneStoneType();
            SetRuneStoneName();
            SetRuneStoneEquipOption();
            SetRuneStoneGradeDesc();
            SetSetRuneStoneGrade();
            SetRuneStoneCount();
            SetItemImage();
        }
    }

    /// <summary>
    /// Maps the row's equip type to a rune stone type: attack to eBravery, defense to eGuard, magic
    /// to eWisdom and supporting to eTalent. Other equip types keep the eNone set by Initialize.
    /// </summary>
    public void SetRuneStoneType()
    {
        switch(m_ItemData.equipType)
        {
            case eEquipType.AttackRuneStone: { m_eRuneStoneType = eRuneStoneType.eBravery; } break;
            case eEquipType.DefenseRuneStone: { m_eRuneStoneType = eRuneStoneType.eGuard; } break;
            case eEquipType.MagicRuneStone: {m_eRuneStoneType = eRuneStoneType.eWisdom; } break;
            case eEquipType.SupportingRuneStone: {m_eRuneStoneType = eRuneStoneType.eTalent; } break;
        }
    }

    public void SetRuneStoneName()
    {
        m_LabelRuneStoneName.text = string.Empty;

        m_LabelRuneStoneName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_ItemData.nameTextKey);
    }

    /// <summary>
    /// With an item selected in the parent, joins an equip-specific text and a shared text with a
    /// space, for the eight equip types from Weapon to DLC_Outfit. Other equip types leave the
    /// label empty. With nothing selected, only the shared text is shown.
    /// </summary>
    public void SetRuneStoneEquipOption()
    {
        m_LabelSocketOptionInfoDesc.text = string.Empty;

        if (m_Parent.SelectitemInfo != null)
        {
            switch (m_Parent.SelectitemInfo.EquipType)
            {
                case eEquipType.Weapon: { m_LabelSocketOptionInfoDesc.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21105), EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21103)); } break;
                case eEquipType.Clothes: { m_LabelSocketOptionInfoDesc.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21106), EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21103)); } break;
                case eEquipType.Helmet: { m_LabelSocketOptionInfoDesc.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21107), EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21103)); } break;
                case eEquipType.Gloves: { m_LabelSocketOptionInfoDesc.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21108), EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21103)); } break;
                case eEquipType.Shoes: { m_LabelSocketOptionInfoDesc.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21109), EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21103)); } break;
                case eEquipType.Neckslace: { m_LabelSocketOptionInfoDesc.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21110), EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21103)); } break;
                case eEquipType.Sacrifice: { m_LabelSocketOptionInfoDesc.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21111), EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21103)); } break;
                case eEquipType.DLC_Outfit: { m_LabelSocketOptionInfoDesc.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21112), EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21103)); } break;
            }
        }
        else
        {
            m_LabelSocketOptionInfoDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21103);
        }
    }

    /// <summary>
    /// The grade text follows m_Grade, the grade passed in, while the markers below follow the
    /// row's own grade. A grade outside the six known ones leaves this label empty.
    /// </summary>
    public void SetRuneStoneGradeDesc()
    {
        m_LabelRuneStoneGradeValue.text = string.Empty;

        switch (m_Grade)
        {
            case eGrade.Common: { m_LabelRuneStoneGradeValue.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21065); } break;
            case eGrade.Rare: { m_LabelRuneStoneGradeValue.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21066); } break;
            case eGrade.Unique: { m_LabelRuneStoneGradeValue.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21067); } break;
            case eGrade.Epic: { m_LabelRuneStoneGradeValue.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21068); } break;
            case eGrade.Heroic: { m_LabelRuneStoneGradeValue.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21069); } break;
            case eGrade.Legend: { m_LabelRuneStoneGradeValue.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21070); } break;
        }

    }

    /// <summary>
    /// Hides every marker, then shows the first N for the row's grade value N. Example: 4 shows
    /// entries 0 to 3, so m_GradeList needs at least that many entries.
    /// </summary>
    public void SetSetRuneStoneGrade()
    {
        foreach (GameObject item in m_GradeList)
        {
            NGUITools.SetActive(item, false);
        }

        if ((int)m_ItemData.grade > 0)
        {
            for (int i = 0; i < (int)m_ItemData.grade; i++)
            {
                NGUITools.SetActive(m_GradeList[i], true);
            }
        }
    }

    /// <summary>
    /// Shows how many matching rune stones the selected character holds, using the stored equip
    /// type and grade. No matching item shows 0, and no character found leaves the label empty.
    /// </summary>
    public void SetRuneStoneCount()
    {
        m_LabelRuneStoneCountValue.text = string.Empty;

        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            int count = 0;

            ItemInfo worthesItem = characterInfo.GetWorthesTypeAndGrade(m_eEquipType, m_Grade);
            if (worthesItem != null)
            {
                count = worthesItem.Count;
            }

            m_LabelRuneStoneCountValue.text = count.ToString();
        }
    }

    /// <summary>
    /// The background follows the row's grade. Textures change only when the image row is found,
    /// and filePath and fileName are joined with no separator added.
    /// </summary>
    void SetItemImage()
    {
        string backgroundName = string.Empty;
        backgroundName = BackgroundGradeName.GetBackgroundGradeName(m_ItemData.grade);

        PelveBex.EvilOfDarkness.GameDatascript.Image imageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(m_ItemData.iconImageCode);
        if (imageInfo != null)
        {
            SetItemImage(false, imageInfo.filePath + imageInfo.fileName);
            SetItemImage(true, "Image/" + backgroundName);
        }
    }

    /// <summary>
    /// Loads from under GameData/ and assigns the texture to the background or the icon according
    /// to backgroundCheck. A failed load keeps the current texture.
    /// </summary>
    private void SetItemImage(bool backgroundCheck, string filePathName)
    {
        string fileFullPath = "GameData/" + filePathName;
        Texture iconTexture = EodResourceManager.Get.LoadTexture(fileFullPath);
        if (iconTexture == null)
        {
            return;
        }

        if (backgroundCheck == true)
        {
            m_BackgroundIcon.mainTexture = iconTexture;
        }
        else
        {
            m_ItemIcon.mainTexture = iconTexture;
        }
    }

    public void OnClose()
    {
    }

    /// <summary>
    /// Needs an item selected in the parent. The count check reads the equip type and grade of the
    /// grandparent's SelectRuneStoneData, not this popup's stored values. Too few stones pushes the
    /// OK message state, shows a message and stops; otherwise the parent builds the result popup.
    /// With no item selected, a message is shown without changing state.
    /// </summary>
    public void OnClickRuneStoneRegistrationOK()
    {
        if(m_Parent.SelectitemInfo != null)
        {
            bool runeStoneCheck = m_Parent.CheckRuneStoneCount(m_Parent.m_Parent.SelectRuneStoneData.equipType, m_Parent.m_Parent.SelectRuneStoneData.grade);
            if (runeStoneCheck == false)
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(65), null, null, null);
                return;
            }

            m_Parent.CreateRegistrationResultPopup();
        }
        else
        {
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(61), null, null, null);
        }
    }

    /// <summary>
    /// Clears the selected rune stone first, so the parent's hide and reset run with no selection.
    /// The option slots are destroyed after that.
    /// </summary>
    public void OnClickRuneStoneRegistrationCancel()
    {
        m_Parent.m_Parent.SelectRuneStoneData = null;

        m_Parent.ActiveSelectRuneStoneOptionPopup(false);
        m_Parent.ResetSelectRuneStoneSlotInfo();

        DeleteRuneStoneSlot();
    }
}
