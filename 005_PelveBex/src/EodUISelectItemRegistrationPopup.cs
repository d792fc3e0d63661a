/*
 * Fills a popup that shows one inventory item picked for rune stone registration: its name, grade
 * text and color, grade marker objects, enhance level, icon and grade background.
 * SetSelectRegistrationPopup is the entry point. It resets the header texts from the text table,
 * stores the ItemInfo, and runs the section setters only when that item is non-null; those setters
 * all read m_itemInfo. Text comes from EodGameDatascriptManager's text table in the current
 * language, and textures load through EodResourceManager under a GameData/ prefix. Closing reaches
 * up two parent levels to put the registration screen back to item selection.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Item;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodUISelectItemRegistrationPopup : MonoBehaviour
{
    /// <summary>
    /// Owning registration popup. Its own m_Parent holds the selected rune stone data and inventory
    /// type that the close handler resets.
    /// </summary>
    public EodUIRuneStoneRegistrationPopup m_Parent = null;

    public UILabel m_LabelItemName = null;
    public UILabel m_LabelBaseOptionDesc = null;
    public UILabel m_LabelRandomOptionDesc = null;
    public UILabel m_LabelSocketOptionDesc = null;
    public UILabel m_LabelGradeName = null;
    public UILabel m_LabelUpgradeName = null;
    public UILabel m_LabelBaseOptionName1 = null;
    public UILabel m_LabelBaseOptionName2 = null;
    public UILabel m_LabelBaseOptionName3 = null;
    public UILabel m_LabelRandomOptionName1 = null;
    public UILabel m_LabelRandomOptionName2 = null;
    public UILabel m_LabelRandomOptionName3 = null;
    public UILabel m_LabelSocketOptionName1 = null;
    public UILabel m_LabelSocketOptionName2 = null;
    public UILabel m_LabelGradeValue = null;
    public UILabel m_LabelUpgradeValue = null;
    public UILabel m_LabelBaseOptionValue1 = null;
    public UILabel m_LabelBaseOptionValue2 = null;
    public UILabel m_LabelBaseOptionValue3 = null;
    public UILabel m_LabelRandomOptionValue1 = null;
    public UILabel m_LabelRandomOptionValue2 = null;
    public UILabel m_LabelRandomOptionValue3 = null;

    public UITexture m_ItemIcon = null;
    public UITexture m_BackgroundIcon = null;

    /// <summary>
    /// Item being shown, set only by SetSelectRegistrationPopup. Several setters below read it
    /// without a null check, so they depend on being reached from that method's guarded path.
    /// </summary>
    public ItemInfo m_itemInfo = null;
    public int m_SelectItemSlot = 0;

    /// <summary>
    /// Grade marker objects, turned on in order from index 0. The list needs at least as many
    /// entries as the highest grade value, or the indexing in SetItemGrade throws.
    /// </summary>
    public List<GameObject> m_GradeList = null;

    /// <summary>
    /// Socket slot views; SetRuneStoneSocketSlot hides every one of them.
    /// </summary>
    public List<EodUIRuneStoneSocketSlot> m_RuneStoneSocketSlotList = null;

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

    /// <summary>
    /// Clears the five header labels, then fills each from the text table in the current language.
    /// Because this runs on every open, the headers follow the language in effect at that moment.
    /// </summary>
    void InitializeText()
    {
        m_LabelBaseOptionDesc.text = string.Empty;
        m_LabelRandomOptionDesc.text = string.Empty;
        m_LabelSocketOptionDesc.text = string.Empty;
        m_LabelGradeName.text = string.Empty;
        m_LabelUpgradeName.text = string.Empty;

        {
            m_LabelBaseOptionDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5065);
        }

        {
            m_LabelRandomOptionDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5066);
        }

        {
            m_LabelSocketOptionDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5067);
        }

        {
            m_LabelGradeName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21094);
        }

        {
            m_LabelUpgradeName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21080);
        }
    }

    public void CreateRuneStonRegistrationSuccessFx(int nSelectSlot)
    {
        Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(m_itemInfo.GeneralTypeCode);
        if (itemData == null)
            return;
    }

    /// <summary>
    /// Resets the headers first, then stores the argument even when it is null. With null, only the
    /// headers are refreshed, so the value labels, markers and textures keep whatever an earlier
    /// item left. With an item, each setter below reads m_itemInfo and writes its own labels or
    /// objects.
    /// </summary>
    public void SetSelectRegistrationPopup(ItemInfo pitemInfo = null)
    {
        Initialize();

        m_itemInfo = pitemInfo;
        if (m_itemInfo != null)
        {
            
            UpdateBaseOption();
            UpdateRandomOption();
            SetRuneStoneSocketSlot();

            UpdateItemGrade();
            SetItemColor();
            SetItemGrade();
            SetWarPower();
            SetItmeName();
            SetItemImage();
            SetItemUpgrade();
        }
    }

    /// <summary>
    /// Blanks the three base option name and value label pairs.
    /// </summary>
    private void UpdateBaseOption()
    {
        m_LabelBaseOptionName1.text = string.Empty;
        m_LabelBaseOptionName2.text = string.Empty;
        m_LabelBaseOptionName3.text = string.Empty;

        m_LabelBaseOptionValue1.text = string.Empty;
        m_LabelBaseOptionValue2.text = string.Empty;
        m_LabelBaseOptionValue3.text = string.Empty;
    }

    /// <summary>
    /// Blanks the three random option name and value label pairs.
    /// </summary>
    private void UpdateRandomOption()
    {
        m_LabelRandomOptionName1.text = string.Empty;
        m_LabelRandomOptionName2.text = string.Empty;
        m_LabelRandomOptionName3.text = string.Empty;

        m_LabelRandomOptionValue1.text = string.Empty;
        m_LabelRandomOptionValue2.text = string.Empty;
        m_LabelRandomOptionValue3.text = string.Empty;
    }

    /// <summary>
    /// Blanks the grade label, then writes the localized name for the six known grades. Any other
    /// grade value, such as None, leaves the label empty.
    /// </summary>
    public void UpdateItemGrade()
    {
        m_LabelGradeValue.text = string.Empty;

        if (m_itemInfo != null)
        {
            switch (m_itemInfo.ItemGrade)
            {
                case eGrade.Common: { m_LabelGradeValue.text = string.Format("{0}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21065)); } break;
                case eGrade.Rare: { m_LabelGradeValue.text = string.Format("{0}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21066)); } break;
                case eGrade.Unique: { m_LabelGradeValue.text = string.Format("{0}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21067)); } break;
                case eGrade.Epic: { m_LabelGradeValue.text = string.Format("{0}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21068)); } break;
                case eGrade.Heroic: { m_LabelGradeValue.text = string.Format("{0}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21069)); } break;
                case eGrade.Legend: { m_LabelGradeValue.text = string.Format("{0}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21070)); } break;
            }
        }
    }

    /// <summary>
    /// Tints the grade label from EodDataManager's ItemGradeColor table, Common at index 0 through
    /// Legend at index 5, keeping RGB and forcing alpha to 1. Any other grade falls back to index
    /// 0. Example: Epic reads ItemGradeColor[3].
    /// </summary>
    void SetItemColor()
    {
        switch (m_itemInfo.ItemGrade)
        {
            case eGrade.Common:
                    m_LabelGradeValue.color = new Color(EodDataManager.Get.ItemGradeColor[0].r, EodDataManager.Get.ItemGradeColor[0].g, EodDataManager.Get.ItemGradeColor[0].b, 1.0f);
                    break;
            case eGrade.Rare:
                    m_LabelGradeValue.color = new Color(EodDataManager.Get.ItemGradeColor[1].r, EodDataManager.Get.ItemGradeColor[1].g, EodDataManager.Get.ItemGradeColor[1].b, 1.0f);
                    break;

            case eGrade.Unique:
                    m_LabelGradeValue.color = new Color(EodDataManager.Get.ItemGradeColor[2].r, EodDataManager.Get.ItemGradeColor[2].g, EodDataManager.Get.ItemGradeColor[2].b, 1.0f);
                    break;

            case eGrade.Epic:
                    m_LabelGradeValue.color = new Color(EodDataManager.Get.ItemGradeColor[3].r, EodDataManager.Get.ItemGradeColor[3].g, EodDataManager.Get.ItemGradeColor[3].b, 1.0f);
                    break;

            case eGrade.Heroic:
                    m_LabelGradeValue.color = new Color(EodDataManager.Get.ItemGradeColor[4].r, EodDataManager.Get.ItemGradeColor[4].g, EodDataManager.Get.ItemGradeColor[4].b, 1.0f);
                    break;

            case eGrade.Legend:
                    m_LabelGradeValue.color = new Color(EodDataManager.Get.ItemGradeColor[5].r, EodDataManager.Get.ItemGradeColor[5].g, EodDataManager.Get.ItemGradeColor[5].b, 1.0f);
                    break;

            default:
                m_LabelGradeValue.color = new Color(EodDataManager.Get.ItemGradeColor[0].r, EodDataManager.Get.ItemGradeColor[0].g, EodDataManager.Get.ItemGradeColor[0].b, 1.0f);
                break;
        }
    }

    /// <summary>
    /// Hides every grade marker, then shows the first N, where N is the grade's integer value.
    /// Example: a grade that casts to 3 shows m_GradeList[0] through [2]. A value of 0 or below
    /// shows none.
    /// </summary>
    void SetItemGrade()
    {
        foreach (GameObject item in m_GradeList)
        {
            NGUITools.SetActive(item, false);
        }

        if (m_itemInfo != null)
        {
            if ((int)m_itemInfo.ItemGrade > 0)
            {
                for (int i = 0; i < (int)m_itemInfo.ItemGrade; i++)
                {
                    NGUITools.SetActive(m_GradeList[i], true);
                }
            }
        }
    }

    void SetWarPower()
    {
    }

    /// <summary>
    /// Looks up the item's table row by GeneralTypeCode and shows its localized name. A missing row
    /// empties the label instead of leaving the previous name.
    /// </summary>
    void SetItmeName()
    {
        Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(m_itemInfo.GeneralTypeCode);
        if (itemData != null)
        {
            m_LabelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey);
        }
        else
        {
            m_LabelItemName.text = string.Empty;
        }
    }

    /// <summary>
    /// Chooses the background by grade. Both textures load only when the item row and its image row
    /// both exist; if either lookup fails, neither texture changes.
    /// </summary>
    void SetItemImage()
    {
        string backgroundName = string.Empty;
        backgroundName = BackgroundGradeName.GetBackgroundGradeName(m_itemInfo.ItemGrade);

        Item slotData = EodGameDatascriptManager.Get.ItemTable.GetData(m_itemInfo.GeneralTypeCode);
        if (slotData != null)
        {
            PelveBex.EvilOfDarkness.GameDatascript.Image imageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(slotData.iconImageCode);
            if (imageInfo != null)
            {
                // The icon path is the image row's filePath and fileName joined as they are, with
                // no separator added.
                SetItemImage(false, imageInfo.filePath + imageInfo.fileName);
                SetItemImage(true, "Image/" + backgroundName);
            }
        }
    }

    /// <summary>
    /// Prefixes GameData/ to the path. The loaded texture goes to the background when
    /// backgroundCheck is true and to the icon otherwise. A failed load returns early and keeps the
    /// texture already shown.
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
            m_BackgroundIcon.mainTexture = iconTexture;
        else
            m_ItemIcon.mainTexture = iconTexture;
    }

    /// <summary>
    /// Hides every socket slot, but only when the item's table row exists. Without a row, the slots
    /// keep their previous active state.
    /// </summary>
    public void SetRuneStoneSocketSlot()
    {
        Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(m_itemInfo.GeneralTypeCode);
        if (itemData != null)
        {
            foreach (EodUIRuneStoneSocketSlot item in m_RuneStoneSocketSlotList)
            {
                NGUITools.SetActive(item.gameObject, false);
            }
        }
    }

    /// <summary>
    /// Positive enhance levels get a plus sign, so 5 shows "+5". Zero or less shows the plain
    /// number, so 0 shows "0".
    /// </summary>
    public void SetItemUpgrade()
    {
        m_LabelUpgradeValue.text = string.Empty;

        if ((int)m_itemInfo.EnhanceLevel > 0)
        {
            m_LabelUpgradeValue.text = string.Format("+{0}", m_itemInfo.EnhanceLevel);
        }
        else
        {
            m_LabelUpgradeValue.text = m_itemInfo.EnhanceLevel.ToString();
        }
    }

    public void OnClose()
    {
        EodStateManager.Get.OutState();
    }

    /// <summary>
    /// Returns the grandparent's inventory type to RegistrationItem and clears its selected rune
    /// stone. This happens before the parent hides the option popup and refreshes its item and rune
    /// stone slot info, so those refreshes run with no rune stone selected. This popup is hidden
    /// last.
    /// </summary>
    public void OutStateCloseSelectItemRegistrationPopup()
    {
        m_Parent.m_Parent.m_eInventoryType = eInventoryType.RegistrationItem;
        m_Parent.m_Parent.SelectRuneStoneData = null;

        m_Parent.ActiveSelectRuneStoneOptionPopup(false);

        m_Parent.SetSelectItemInfo();
        m_Parent.ResetSelectRuneStoneSlotInfo();

        m_Parent.ActiveSelectItemRegistrationPopup(false);
    }
}
