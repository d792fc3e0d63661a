/*
 * Fills a detail panel for one equipped item of another character's entity, shown from a friend
 * view. The public entry method moves the panel to a fixed position and stores the equipment
 * record. It then finds the matching per-instance record in the entity's item rack and loads the
 * static item table row. Finally it runs the display setters in a fixed order. The setters share
 * three fields: the table row (name, icon, grade, upgrade limit, equip type), the rack record
 * (options, sockets, tier, improved ability) and the equipment record (enhance level). They only
 * work once the entry method has set those fields. The close handler leaves the current UI state
 * through the state manager.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.TableEnum;
using ItemGrade = PelveBex.EvilOfDarkness.Define.Item.eGrade;

public sealed class EodUIFriendViewSelectItemInfo : EodUIBase
{
    [Header("루네스톤 슬롯 오브젝트")]
    public GameObject runestoneSlot1;
    public GameObject runestoneSlot2;

    [Header("루네스톤 아이콘 오브젝트")]
    public GameObject runestoneIcon1;
    public GameObject runestoneIcon2;

    public EodUIInvenSetItemLabels invenSetItemLabels;
    public UILabel labelItemName;
    public UILabel labelEnhanceLevel;
    public UILabel labelEnhanceLevelIcon;
    public UILabel labelLorvitorTierLevel;
    public UILabel labelItemGrade;
    public UILabel labelItemIconGrade;
    public UILabel labelBaseAbilityDesc;
    public UILabel labelBaseAbilityValue;
    public UILabel labelFixedOptionDesc;
    public UILabel labelFixedOptionValue;
    public UILabel labelRunestoneOptionValue1;
    public UILabel labelRunestoneOptionValue2;
    /// <summary>
    /// Random option rows are paired by index: option i of the rack record goes to element i of
    /// both this array and the value array.
    /// </summary>
    public UILabel[] labelRandomOptionDesc;
    public UILabel[] labelRandomOptionValue;
        
    public UITexture textureItemIcon;
    public UITexture textureItemIconBack;

    [Header("루네스톤 슬롯 되는 텍스쳐")]
    public UITexture textureRuneSlot1;
    public UITexture textureRuneSlot2;
 
    [Header("루네스톤 아이콘 되는 텍스쳐")]
    public UITexture textureRuneIconSlot1;
    public UITexture textureRuneIconSlot2;

    /// <summary>
    /// Table row looked up from the equipment record's item code; read by most setters.
    /// </summary>
    private Item itemData;
    /// <summary>
    /// Per-instance rack record matched by item code; supplies options, sockets, grade colour and
    /// tier.
    /// </summary>
    private ItemInfo itemInfo;
    private EquipmentItem equipItemData;
	
    public EodUIFriendViewSelectItemInfo()
    { }
	
    /// <summary>
    /// Called at the start of every fill, so the panel is always placed at the same local position
    /// whatever it was moved to before.
    /// </summary>
    public void Initialize()
    {
        transform.localPosition = new Vector3(255, -21, 0);
    }

    public void SetEodUIFriendViewSelectItemInfo(EquipmentItem equipItemData, EodEntity entity)
    {
        Initialize();

        this.equipItemData = equipItemData;

        // The rack record is chosen by item code alone, not by an instance id, so two rack entries
        // with the same code cannot be told apart here.
        itemInfo = entity.characterInfo.ItemRack.Find(target => (int)target.GeneralTypeCode == equipItemData.itemCode);

        if (equipItemData != null)
        {
            var itemTable = EodGameDatascriptManager.Get.ItemTable;
            itemData = itemTable.GetData(equipItemData.itemCode);
            // If the table has no row for the code, none of the setters run and every label keeps
            // whatever the previous fill wrote.
            if (itemData != null)
            {
                SetItemName();
                SetItemIcon();
                SetLorvitorItemTier();
                SetEnhanceLevel();
                SetItemGrade();
                SetBaseAbility();
                SetFixedOption();
                SetRandomOption();
                SetRuneStoneImage();
                SetRuneStoneAbility();
                // The set-item labels get the rack record and the whole character info rather than
                // the table row.
                invenSetItemLabels.SetEodUIInvenSetItemLabels(itemInfo, entity.characterInfo);
            }
        }
    }
    
    private void SetItemName()
    {
        // Line breaks in the localized name are removed so the name stays on one line.
        labelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey).Replace("\n", string.Empty);
    }
    
    private void SetItemIcon()
    {
        textureItemIcon.mainTexture = GetTexture(itemData);
        
        // The background texture path is this prefix plus a name derived from the item's grade.
        string strInitPath = "Image/";
        string grade = BackgroundGradeName.GetBackgroundGradeName(itemData.grade);
        textureItemIconBack.mainTexture = GetTexture(strInitPath + grade);
    }

    public void SetLorvitorItemTier()
    {
        // Cleared first so a non-lorvitor item hides the label through the empty-text check below.
        labelLorvitorTierLevel.text = string.Empty;

        // Looks the table up again by the rack record's code, which matched the equipment item
        // code during the fill.
        var target = EodGameDatascriptManager.Get.ItemTable.GetData((int)itemInfo.GeneralTypeCode);
        if (target != null)
        {
            if (target.lorvitorItem)
            {
                labelLorvitorTierLevel.text = string.Format("{0}", itemInfo.LorvitorTierLevel);
            }
        }

        // The label is visible only when a tier was written, so a tier of 0 on a lorvitor item still
        // shows "0".
        labelLorvitorTierLevel.gameObject.SetActive(!string.IsNullOrEmpty(labelLorvitorTierLevel.text));
    }

    private void SetEnhanceLevel()
    {
        // Shows current enhance level against the table's upgrade limit, e.g. enhance 7 with limit
        // 15 gives "7 / 15".
        labelEnhanceLevel.text = string.Format("{0} / {1}", equipItemData.enhanceLevel, itemData.upgradeLimit);
        labelEnhanceLevelIcon.text = equipItemData.enhanceLevel.ToString();
    }

    private void SetItemGrade()
    {
        // Each grade maps to a localized text key; the result is written to the grade label.
        int gradeTextCode = 0;
        switch(itemData.grade)
        {
            case ItemGrade.Normal:
                gradeTextCode = 21065;
                break;
            case ItemGrade.Superior:
                gradeTextCode = 21066;
                break;
            case ItemGrade.Rare:
                gradeTextCode = 21067;
                break;
            case ItemGrade.Unique:
                gradeTextCode = 21068;
                break;
            case ItemGrade.Heroic:
                gradeTextCode = 21069;
                break;
            case ItemGrade.Legendary:
                gradeTextCode = 21070;
                break;
            case ItemGrade.Immortal:
                gradeTextCode = 21157;
                break;
            // Any grade not listed above falls back to the Normal text.
            default:
                gradeTextCode = 21065;
                break;
        }

        labelItemGrade.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(gradeTextCode);
        // The icon grade label shows the table's itemGrade field as a number, separate from the
        // grade enum used above.
        labelItemIconGrade.text = itemData.itemGrade.ToString();

        SetItemColor();
    }

    private void SetItemColor()
    {
        // Colours are indexed by grade minus one, so grade 1 uses colour 0. Grades below 1 return
        // early and leave the label with its previous colour.
        if ((int)itemInfo.Grade < 1)
        {
            return;
        }

        labelItemGrade.color = EodDataManager.Get.ItemGradeColor[(int)itemInfo.Grade - 1];
    }

    private void SetBaseAbility()
    {
        // Equip types not listed below leave the description empty.
        string abilityDesc = string.Empty;
        switch (itemData.equipType)
        {
            case eEquipType.Weapon:
            case eEquipType.Body:
            case eEquipType.Necklace:
            case eEquipType.Glove:
            case eEquipType.Pants:
                abilityDesc = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21007);
                break;
            case eEquipType.Armlet:
                abilityDesc = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21006);
                break;
            case eEquipType.Wings:
                abilityDesc = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21158);
                break;
            case eEquipType.Bible:
                abilityDesc = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21159);
                break;
        }

        float attackPower = itemInfo.ImprovedAbility;
        // Formats with thousands separators and at most one decimal, e.g. 1234.56 becomes
        // "1,234.6" and 0 becomes "0".
        labelBaseAbilityValue.text = string.Format("{0:#,##0.#}", attackPower);
        if (itemData.lorvitorItem)
        {
            // The bracketed hex values are NGUI colour tags: the ability text uses one colour, and
            // the tier number plus its localized word use another.
            labelBaseAbilityDesc.text = string.Format("[E6DCD2FF]{0} [FF7F00FF][{1} {2}]", abilityDesc, itemInfo.LorvitorTierLevel, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21447));
        }
        else
        {
            labelBaseAbilityDesc.text = abilityDesc;
        }
    }

    private void SetFixedOption()
    {
        // Both labels are cleared first so an item without fixed options shows blank instead of
        // stale text.
        labelFixedOptionValue.text = string.Empty;
        labelFixedOptionDesc.text = string.Empty;
        
        if (itemInfo.FixedOptionList != null && itemInfo.FixedOptionList.Count > 0)
        {
            // Only the first fixed option is shown; any further entries are ignored.
            OptionParameter targetOption = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(itemInfo.FixedOptionList[0].optionDivision);
            if (targetOption != null)
            {
                labelFixedOptionDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(targetOption.optionTextCode);
                // Percent options use up to two decimals and a trailing " %"; flat options use
                // thousands separators. An "Adjust" option adds a "+ " prefix, e.g. 12.5 percent
                // gives "+ 12.5 %" and flat 1500 gives "1,500".
                bool isRate = targetOption.optionDataType == eOptionDataType.Percent ? true : false;
                labelFixedOptionValue.text = string.Format("{0}{1}{2}"
                    , targetOption.optionInitial.Contains("Adjust") ? "+ " : string.Empty
                    , isRate ? itemInfo.FixedOptionList[0].value.ToString("0.##") : itemInfo.FixedOptionList[0].value.ToString("#,##0")
                    , isRate ? " %" : string.Empty);
            }
        }
    }

    private void SetRandomOption()
    {
        // Every row is blanked first, so when this item has fewer random options than the previous
        // one, the extra rows end up empty.
        for (var i = 0; i < labelRandomOptionDesc.Length; i++)
        {
            labelRandomOptionDesc[i].text = string.Empty;
            labelRandomOptionValue[i].text = string.Empty;
        }
        
        if (itemInfo.RandomOptionList != null && itemInfo.RandomOptionList.Count > 0)
        {
            for (var i = 0; i < itemInfo.RandomOptionList.Count; i++)
            {
                var targetOption = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(itemInfo.RandomOptionList[i].optionDivision);
                // The value is cast to float before formatting, using the same rules as the fixed
                // option.
                var targetValu = (float)itemInfo.RandomOptionList[i].value;
                // An option whose division has no table row leaves its row blank, and later
                // options still keep their own index.
                if (targetOption != null)
                {
                    labelRandomOptionDesc[i].text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(targetOption.optionTextCode);
                    bool isRate = targetOption.optionDataType == eOptionDataType.Percent ? true : false;
                    labelRandomOptionValue[i].text = string.Format("{0}{1}{2}"
                        , targetOption.optionInitial.Contains("Adjust") ? "+ " : string.Empty
                        , isRate ? targetValu.ToString("0.##") : targetValu.ToString("#,##0")
                        , isRate ? " %" : string.Empty);
                }
            }
        }
    }

    private void SetRuneStoneImage()
    {
        // Textures and slot objects are all reset before deciding what to show, so nothing from
        // the previous item remains.
        this.textureRuneSlot1.mainTexture = null;
        this.textureRuneSlot2.mainTexture = null;
        this.textureRuneIconSlot1.mainTexture = null;
        this.textureRuneIconSlot2.mainTexture = null;

        this.runestoneSlot1.SetActive(false);
        this.runestoneSlot2.SetActive(false);

        this.runestoneIcon1.SetActive(false);
        this.runestoneIcon2.SetActive(false);

        // Items in storage show no rune slots at all; this return comes after everything was
        // hidden.
        if (this.itemInfo.eTargetInvenType == eTargetInventoryType.Storage)
            return;

        // A socket's slot and icon objects appear whenever the socket exists, but a texture is
        // loaded only when its generalCode is positive. An empty socket therefore shows a slot
        // with no image.
        if (this.itemInfo.SocketOptionList.Count > 0)
        {
            this.runestoneSlot1.SetActive(true);
            this.runestoneIcon1.SetActive(true);

            if (this.itemInfo.SocketOptionList[0].generalCode > 0)
            {
                this.SetRuneStoneImage(this.itemInfo.SocketOptionList[0].generalCode, this.textureRuneSlot1);
                this.SetRuneStoneImage(this.itemInfo.SocketOptionList[0].generalCode, this.textureRuneIconSlot1);
            }
        }

        if (this.itemInfo.SocketOptionList.Count > 1)
        {
            this.runestoneSlot2.SetActive(true);
            this.runestoneIcon2.SetActive(true);

            if (this.itemInfo.SocketOptionList[1].generalCode > 0)
            {
                this.SetRuneStoneImage(this.itemInfo.SocketOptionList[1].generalCode, this.textureRuneSlot2);
                this.SetRuneStoneImage(this.itemInfo.SocketOptionList[1].generalCode, this.textureRuneIconSlot2);
            }
        }
    }

    /// <summary>
    /// Loads the icon of the rune item's table row into the given texture. A missing row returns
    /// early and leaves the texture null from the reset above.
    /// </summary>
    private void SetRuneStoneImage(int itemCode, UITexture iconTexture)
    {
        Item item = EodGameDatascriptManager.Get.ItemTable.GetData(itemCode);
        if (item == null)
            return;

        iconTexture.mainTexture = GetTexture(item.iconImageCode);
    }

    private void SetRuneStoneAbility()
    {
        // Both labels start with the default text, which stays for a missing socket or a socket
        // whose generalCode is not positive.
        labelRunestoneOptionValue1.text = "비어 있음";
        labelRunestoneOptionValue2.text = "비어 있음";

        // Unlike the images, these labels are filled even for storage items, because there is no
        // inventory type check here.
        if (this.itemInfo.SocketOptionList.Count > 0)
        {
            OptionData option = this.itemInfo.SocketOptionList[0];

            if (option.generalCode > 0)
            {
                OptionParameter targetOption = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(option.optionDivision);

                string optionDesc = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(targetOption.optionTextCode);
                // The value always gets a "+" prefix, and a "%" suffix only when dataType equals
                // 2, e.g. value 5 gives "+5%" and otherwise "+5".
                string strValue = string.Format("+{0}{1}", option.value, option.dataType == 2 ? "%" : string.Empty);

                labelRunestoneOptionValue1.text = string.Format("{0} {1}", optionDesc, strValue);
            }
        }

        if (this.itemInfo.SocketOptionList.Count > 1)
        {
            OptionData option = this.itemInfo.SocketOptionList[1];

            if (option.generalCode > 0)
            {
                OptionParameter targetOption = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(option.optionDivision);

                string optionDesc = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(targetOption.optionTextCode);
                string strValue = string.Format("+{0}{1}", option.value, option.dataType == 2 ? "%" : string.Empty);

                labelRunestoneOptionValue2.text = string.Format("{0} {1}", optionDesc, strValue);
            }
        }
    }

    /// <summary>
    /// Clicks made with more than one active touch are ignored; a single touch or mouse click
    /// leaves the current state through the state manager.
    /// </summary>
    public void OnClickClose()
    {
        // 멀티터치로 닫히는 버그 
        if (Input.touchCount > 1)
            return;

        EodStateManager.Get.OutState();
    }
}
