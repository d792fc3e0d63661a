/*
 * Fills a detail panel for one item owned by another player. SetEodUIFriendViewSelectItemInfo
 * stores the ItemInfo and looks up its static Item row by GeneralTypeCode. Only when both exist
 * does it run the section setters in a fixed order. Each setter reads the shared m_itemInfo and
 * itemData fields, so those fields must be assigned before any setter runs. The fixed-option,
 * random-option, tier and rune sections first blank their own widgets, so a reused panel does not
 * keep the previous item's values in them. Closing the panel hands control back through
 * EodStateManager.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.TableEnum;
using Item = PelveBex.EvilOfDarkness.GameDatascript.Item;

public sealed class EodUIRankUserViewSelectItemInfo : EodUIBase
{
    public GameObject runestoneSlot1;
    public GameObject runestoneSlot2;
    public GameObject runestoneIcon1;
    public GameObject runestoneIcon2;
    public EodUIInvenSetItemLabels invenSetItemLabels;

    public UILabel labelItemName;
    public UILabel labelEnhanceLevel;
    public UILabel labelEnhanceLevelIcon;

    public UILabel labelItemGrade;
    public UILabel labelItemIconGrade;
    public UILabel labelLorvitorItemTier;

    public UILabel labelBaseAbilityDesc;
    public UILabel labelBaseAbilityValue;

    public UILabel labelFixedOptionDesc;
    public UILabel labelFixedOptionValue;

    public UILabel labelRunestoneOptionValue1;
    public UILabel labelRunestoneOptionValue2;

    public UILabel[] labelRandomOptionDesc;
    public UILabel[] labelRandomOptionValue;

    public UITexture textureItemIcon;
    public UITexture textureItemIconBack;
    public UITexture textureRuneSlot1;
    public UITexture textureRuneSlot2;
    public UITexture textureRuneIconSlot1;
    public UITexture textureRuneIconSlot2;

    /// <summary>
    /// Static table row for the shown item, resolved from m_itemInfo.GeneralTypeCode and read by
    /// most setters.
    /// </summary>
    private Item itemData;
    private ItemInfo m_itemInfo;

    public void Initialize()
    {
        // Every call to SetEodUIFriendViewSelectItemInfo passes through here, so the panel always
        // opens at this fixed local offset.
        transform.localPosition = new Vector3(255.0f, -21.0f, 0.0f);
    }

    /// <summary>
    /// When itemInfo is null or has no table row, no label is touched and the previous item's text
    /// stays. entity must be non-null whenever the row is found, because entity.characterInfo is
    /// read for the set labels.
    /// </summary>
    public void SetEodUIFriendViewSelectItemInfo(ItemInfo itemInfo, EodEntity entity)
    {
        Initialize();

        m_itemInfo = itemInfo;

        if (m_itemInfo != null)
        {
            itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);

            if (itemData != null)
            {
                SetItemName();
                SetItemIcon();
                SetEnhanceLevel();

                SetItemGrade();
                SetLorvitorItemTier();

                SetBaseAbility();
                SetFixedOption();
                SetRandomOption();

                SetRuneStoneImage();
                SetRuneStoneAbility();

                invenSetItemLabels.SetEodUIInvenSetItemLabels(itemInfo, entity.characterInfo);
            }
        }
    }

    private void SetItemName()
    {
        // Line breaks in the localized name are removed so the name shows on a single line.
        labelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey).Replace("\n", string.Empty);
    }

    private void SetItemIcon()
    {
        textureItemIcon.mainTexture = GetTexture(itemData);

        string path = "Image/";
        // The background texture path is "Image/" followed by the name BackgroundGradeName gives
        // for the item's grade.
        string gradeName = BackgroundGradeName.GetBackgroundGradeName(itemData.grade);

        textureItemIconBack.mainTexture = GetTexture(path + gradeName);
    }

    private void SetEnhanceLevel()
    {
        // Shows current level over the table limit, e.g. EnhanceLevel 3 with upgradeLimit 10 gives
        // "3 / 10", while the icon label shows only "3".
        labelEnhanceLevel.text  = string.Format("{0} / {1}"          , m_itemInfo.EnhanceLevel, itemData.upgradeLimit);
        labelEnhanceLevelIcon.text  = m_itemInfo.EnhanceLevel.ToString();
    }

    private void SetItemGrade()
    {
        // Maps the table grade to a text key. Any grade not listed falls back to the same key as
        // Common.
        int gradeCode = 0;
        switch (itemData.grade)
        {
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.eGrade_Common:          gradeCode = 21065;         break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.eGrade_Uncommon:        gradeCode = 21066;         break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.eGrade_Super:          gradeCode = 21067;         break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.eGrade_Legendary:       gradeCode = 21068;         break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.eGrade_Unique:   gradeCode = 21069;         break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.eGrade_Epic:   gradeCode = 21070;         break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.eGrade_LorvitorItem:   gradeCode = 21157;         break;
            default:                                gradeCode = 21065;         break;
        }

        labelItemGrade.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(gradeCode);
        // The icon label shows the table's itemGrade value, whereas the text color below comes
        // from the instance's m_itemInfo.Grade.
        labelItemIconGrade.text = itemData.itemGrade.ToString();

        SetItemColor();
    }

    public void SetLorvitorItemTier()
    {
        labelLorvitorItemTier.text = string.Empty;
        // Looks the row up again by GeneralTypeCode instead of reading itemData, so this public
        // method only needs m_itemInfo to be set.
        Item TierData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);
        
        if (TierData != null)
        {
            // 4030 lorvitor item Tier 
            if (TierData.lorvitorItem == true)
            {
                labelLorvitorItemTier.text = string.Format("{0}", m_itemInfo.LorvitorTierLevel);
            }
        }

        // The tier label is hidden whenever no tier was written, which covers every item that is
        // not a lorvitor item.
        labelLorvitorItemTier.gameObject.SetActive(!string.IsNullOrEmpty(labelLorvitorItemTier.text));
    }

    private void SetItemColor()
    {
        // Grade is a 1-based index into ItemGradeColor, e.g. Grade 3 uses ItemGradeColor[2]. For
        // Grade 0 or below the label keeps whatever color it already had.
        if ((int)m_itemInfo.Grade < 1)
            return;

        labelItemGrade.color = EodDataManager.Get.ItemGradeColor[(int)m_itemInfo.Grade - 1];
    }

    private void SetBaseAbility()
    {
        // Equip types not listed in the switch leave the description empty.
        string descTextMessage = string.Empty;

        switch (itemData.equipType)
        {
            case eEquipType.EquipType_Head:
            case eEquipType.EquipType_Body:
            case eEquipType.EquipType_Feet:
            case eEquipType.EquipType_Neck:
            case eEquipType.EquipType_Ring:
            descTextMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21007);
            break;
            case eEquipType.EquipType_Weapon:
            descTextMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21006);
            break;
            case eEquipType.EquipType_ArtifactSkin:
            descTextMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21158);
            break;
            case eEquipType.EquipType_ArtifactSuit:
            descTextMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21159);
            break;
        }

        // The value shown is the instance's ImprovedAbility. The "#,##0.#" format turns 12345.67
        // into "12,345.7".
        float itemValue = m_itemInfo.ImprovedAbility;

        labelBaseAbilityValue.text = string.Format("{0:#,##0.#}", itemValue);

        if (itemData.lorvitorItem == true)
        {
            // The bracketed hex codes are NGUI color tags. Lorvitor items get the description in
            // the first color, followed by the tier and a localized word in the second color.
            labelBaseAbilityDesc.text = string.Format("[E6DCD2FF]{0} [FF7F00FF][{1} {2}]",
                    descTextMessage,
                    m_itemInfo.LorvitorTierLevel,
                    EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21447));
        }
        else
        {
            labelBaseAbilityDesc.text = descTextMessage;
        }
    }

    private void SetFixedOption()
    {
        // Both labels are cleared first, so an item without fixed options shows them blank.
        labelFixedOptionValue.text = string.Empty;
        labelFixedOptionDesc.text = string.Empty;

        if (m_itemInfo.FixedOptionList != null && m_itemInfo.FixedOptionList.Count > 0)
        {
            // Only the first fixed option is displayed, even when the list holds more.
            OptionParameter optionParameterData = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(m_itemInfo.FixedOptionList[0].optionDivision);

            if (optionParameterData != null)
            {
                labelFixedOptionDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(optionParameterData.optionTextCode);

                // Rate options use "0.##" plus " %", e.g. 12.5 gives "12.5 %". Other options use
                // "#,##0", e.g. 1500 gives "1,500". The "+ " prefix is added only when
                // optionInitial contains "Adjust".
                bool IsPercent = optionParameterData.optionDataType == eOptionDataType.rate ? true : false;

                // '+' 표시 Option List에 확인 해서 있을 시 붙여주기
                labelFixedOptionValue.text =
                    string.Format("{0}{1}{2}",
                    optionParameterData.optionInitial.Contains("Adjust") ? "+ " : string.Empty,
                    IsPercent ? m_itemInfo.FixedOptionList[0].value.ToString("0.##") : m_itemInfo.FixedOptionList[0].value.ToString("#,##0"),
                    IsPercent ? " %" : string.Empty);
            }
        }
    }

    private void SetRandomOption()
    {
        // labelRandomOptionValue must be at least as long as labelRandomOptionDesc, since both are
        // indexed by the same i.
        for (int i = 0; i < labelRandomOptionDesc.Length; i++)
        {
            labelRandomOptionDesc[i].text = string.Empty;
            labelRandomOptionValue[i].text = string.Empty;
        }

        if (m_itemInfo.RandomOptionList != null && m_itemInfo.RandomOptionList.Count > 0)
        {
            // Option i is written to label pair i, so RandomOptionList must not hold more entries
            // than there are label pairs. An option whose division has no parameter row leaves its
            // pair blank.
            for (int i = 0; i < m_itemInfo.RandomOptionList.Count; i++)
            {
                OptionParameter optionParameterData = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(m_itemInfo.RandomOptionList[i].optionDivision);

                float itemValue = (float)m_itemInfo.RandomOptionList[i].value;
                        
                if (optionParameterData != null)
                {
                    labelRandomOptionDesc[i].text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(optionParameterData.optionTextCode);

                    bool IsPercent = optionParameterData.optionDataType == eOptionDataType.rate ? true : false;

                    // '+' 표시 Option List에 확인 해서 있을 시 붙여주기
                    labelRandomOptionValue[i].text =
                        string.Format("{0}{1}{2}",
                        optionParameterData.optionInitial.Contains("Adjust") ? "+ " : string.Empty,
                        IsPercent ? itemValue.ToString("0.##") : itemValue.ToString("#,##0"),
                        IsPercent ? " %" : string.Empty);
                }
            }
        }
    }

    private void SetRuneStoneImage()
    {
        // Every rune texture is cleared and every slot hidden first, so sockets the item lacks
        // stay hidden.
        textureRuneSlot1.mainTexture = null;
        textureRuneSlot2.mainTexture = null;
        textureRuneIconSlot1.mainTexture = null;
        textureRuneIconSlot2.mainTexture = null;

        runestoneSlot1.SetActive(false);
        runestoneSlot2.SetActive(false);
        runestoneIcon1.SetActive(false);
        runestoneIcon2.SetActive(false);

        // Items in the rune inventory show no socket slots at all.
        if (m_itemInfo.eTargetInvenType == eTargetInventoryType.rune)
            return;

        // SocketOptionList is read without a null check. A socket entry makes its slot visible
        // even when it is empty (generalCode 0), but it gets an icon only when generalCode > 0.
        if (m_itemInfo.SocketOptionList.Count > 0)
        {
            runestoneSlot1.SetActive(true);
            runestoneIcon1.SetActive(true);

            if (m_itemInfo.SocketOptionList[0].generalCode > 0)
            {
                SetRuneStoneImage(m_itemInfo.SocketOptionList[0].generalCode, textureRuneSlot1);
                SetRuneStoneImage(m_itemInfo.SocketOptionList[0].generalCode, textureRuneIconSlot1);            // 세공석  아이콘 추가 옆에
            }
        }

        if (m_itemInfo.SocketOptionList.Count > 1)
        {
            runestoneSlot2.SetActive(true);
            runestoneIcon2.SetActive(true);

            if (m_itemInfo.SocketOptionList[1].generalCode > 0)
            {
                SetRuneStoneImage(m_itemInfo.SocketOptionList[1].generalCode,  textureRuneSlot2);
                SetRuneStoneImage(m_itemInfo.SocketOptionList[1].generalCode,  textureRuneIconSlot2);
            }
        }

    }

    /// <summary>
    /// Resolves the rune's own item row and shows its icon image. With no row, the texture stays
    /// null from the reset above.
    /// </summary>
    private void SetRuneStoneImage(int itemCode, UITexture iconTexture)
    {
        Item item = EodGameDatascriptManager.Get.ItemTable.GetData(itemCode);

        if (item != null)
        {
            iconTexture.mainTexture = GetTexture(item.iconImageCode);
        }
    }

    private void SetRuneStoneAbility()
    {
        // Each socket label starts from fixed default text, which is replaced only when that
        // socket holds a rune.
        labelRunestoneOptionValue1.text = "비어 있음";
        labelRunestoneOptionValue2.text = "비어 있음";

        if (m_itemInfo.SocketOptionList.Count > 0)
        {
            OptionData optionData = m_itemInfo.SocketOptionList[0];

            if (optionData.generalCode > 0)
            {
                // The parameter row is used without a null check, so every socketed option
                // division must exist in OptionParameterTable.
                OptionParameter optionParameterData = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(optionData.optionDivision);
                string desc = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(optionParameterData.optionTextCode);
                // dataType 2 appends "%" to the unformatted value, e.g. value 5 gives "+5%". The
                // description and the value are then joined by a space.
                string value = string.Format("+{0}{1}", optionData.value, optionData.dataType == 2 ? "%" : string.Empty);
                labelRunestoneOptionValue1.text = string.Format("{0} {1}", desc, value);
            }
        }

        if (m_itemInfo.SocketOptionList.Count > 1)
        {
            OptionData optionData = m_itemInfo.SocketOptionList[1];

            if (optionData.generalCode > 0)
            {
                OptionParameter optionParameterData = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(optionData.optionDivision);
                string desc = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(optionParameterData.optionTextCode);
                string value = string.Format("+{0}{1}", optionData.value, optionData.dataType == 2 ? "%" : string.Empty);
                labelRunestoneOptionValue2.text = string.Format("{0} {1}", desc, value);
            }
        }
    }

    public void OnClickClose()
    {
        // Taps made while more than one finger is down are ignored.
        if (UnityEngine.Input.touchCount > 1)
            return;

        EodStateManager.Get.OutState();
    }
}
