/// <summary>
/// Shows one owned item as a cell of the alchemy inventory list and, on a tap, decides whether that
/// item may become the material for the recipe chosen in the parent list. SetAlchemyInvenItem must
/// run first: it stores the parent, slot index and ItemInfo, caches the matching item table row in
/// m_itemData, and then either fills every widget through InitInvenItemSlot or blanks them when the
/// item or its row is missing. OnClickItem then looks up an alchemy condition into
/// m_selectAlchemyItemData, using the parent's selected alchemy type and item set type.
/// CheckAlchemyCondition uses that cached state to pass the item to the parent's
/// SetSelectAlchemyItem or to show an OK message.
/// </summary>
public sealed class EodUIAlchemyInventoryItemSlot : EodUIBase
{
    /// <summary>
    /// Set by SetAlchemyInvenItem. While it is null, OnClickItem does nothing; otherwise its
    /// alchemy type and item set type drive the material check.
    /// </summary>
    private EodUIAlchemyInventoryItem m_Parent;
    public UnityEngine.GameObject m_SpriteLockIcon;
    public UnityEngine.GameObject m_EnhanceLevelIcon;
    public UnityEngine.GameObject m_GradeRoot;
    public UnityEngine.GameObject m_spriteLorvitorMark;
    public UnityEngine.GameObject m_spriteSelectItem;
    public UnityEngine.GameObject m_BtnRuneStoneSlot1;
    public UnityEngine.GameObject m_BtnRuneStoneSlot2;
    public System.Collections.Generic.List<EodUIItemRuneStoneSocketSlot> m_ItemRuneStoneSocketSlotList;
    public UILabel m_LabelItemName;
    public UILabel m_LabelLevel;
    public UILabel m_LabelEquipState;
    public UILabel m_LabelCount;
    public UILabel m_LabelAbilityVariation;
    public UILabel m_LabelGrade;
    public UILabel m_labelLorvitorTierLevel;
    public UITexture m_ItemIcon;
    public UITexture m_BackgroundIcon;
    public UITexture m_TextureRuneIcon1;
    public UITexture m_TextureRuneIcon2;
    /// <summary>
    /// The item this cell shows; null means an empty cell. The fill helpers read it without a null
    /// check, so they are only reached through the non-null branch of SetAlchemyInvenItem.
    /// </summary>
    public PelveBex.EvilOfDarkness.Data.ItemInfo m_itemInfo;
    /// <summary>
    /// Looked up again by OnClickItem on every tap. CheckAlchemyCondition compares its grade with
    /// the item and passes its alchemyMaterialGroupId to the parent.
    /// </summary>
    public PelveBex.EvilOfDarkness.GameDatascript.AlchemyData m_selectAlchemyItemData;
    public PelveBex.EvilOfDarkness.GameDatascript.Item m_itemData;
    /// <summary>
    /// Position given by the parent list when the cell is bound.
    /// </summary>
    public int m_SlotIndex;
    void Awake()
    {
        return;
    }

    void Start()
    {
        return;
    }

    void Update()
    {
        return;
    }

    /// <summary>
    /// Showing the cell clears its texts and both marks through Initialize. The icons, count and
    /// bound item are left as they are and change only on the next SetAlchemyInvenItem.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);
        if (visible)
        {
            this.Initialize();
        }
    }

    public void DeleteInvenItemSlot()
    {
        return;
    }

    public void ActiveLorvitorMark(bool bCheck)
    {
        NGUITools.SetActive(this.m_spriteLorvitorMark, bCheck);
    }

    public void ActiveSelectItem(bool bCheck)
    {
        NGUITools.SetActive(this.m_spriteSelectItem, bCheck);
    }

    /// <summary>
    /// Clears the four text labels and hides the lorvitor and selection marks. Count, icons, grade,
    /// lock and runes are not reset here, so binding a new item also needs either the fill or the
    /// blanking branch of SetAlchemyInvenItem.
    /// </summary>
    public void Initialize()
    {
        this.InitializeText();
        this.ActiveLorvitorMark(bCheck:  false);
        this.ActiveSelectItem(bCheck:  false);
        return;
    }

    private void InitializeText()
    {
        this.m_LabelItemName.text = string.Empty;
        this.m_LabelLevel.text = string.Empty;
        this.m_LabelEquipState.text = string.Empty;
        this.m_labelLorvitorTierLevel.text = string.Empty;
        return;
    }

    /// <summary>
    /// Every step reads m_itemInfo directly, so this runs only after a non-null item with a table
    /// row has been bound. Each helper overwrites or hides its own widget. The exception is a
    /// helper that returns early on a missing table row, which leaves that widget as the previous
    /// item left it.
    /// </summary>
    public void InitInvenItemSlot()
    {
        this.SetItemName();
        this.SetItmeLevel();
        this.SetLorvitorTierLevel();
        this.SetItemCount();
        this.SetItemStatus();
        this.SetItemImage();
        this.SetItemGrade();
        this.SetAbilityVariation();
        this.SetLockIcon();
        this.SetEnhanceLevelIcon();
        this.SetRuneStoneImage();
        this.SetLorvitorItemMark();
        return;
    }

    public void SetAlchemyInvenItem(EodUIAlchemyInventoryItem pParent, int nIndex, PelveBex.EvilOfDarkness.Data.ItemInfo item)
    {
        // Initialize runs before binding, so the name, level, equip and tier labels and both marks
        // start empty even on the empty-cell branch.
        this.Initialize();
        this.m_Parent = pParent;
        this.m_SlotIndex = nIndex;
        this.m_itemInfo = item;
        // The table row is cached here so that OnClickItem and CheckAlchemyCondition can read
        // lorvitorItem without another lookup. When item is null, this stays null.
        this.m_itemData = this.m_itemInfo != null ? EodGameDatascriptManager.Get.ItemTable.GetData((int)this.m_itemInfo.GeneralTypeCode) : null;
        // An ItemInfo whose type code has no table row is drawn as an empty cell, the same as a
        // null item.
        if (this.m_itemInfo != null && this.m_itemData != null)
        {
            this.InitInvenItemSlot();
        }
        else
        {
            // SetItemIconTexture(null) enables the UITexture again and hides any sprite left by
            // SetSpriteImage. The icon is then blank instead of showing an old atlas sprite.
            this.SetItemIconTexture(null);
            this.m_BackgroundIcon.mainTexture = null;
            this.m_LabelCount.text = string.Empty;
            this.m_GradeRoot.SetActive(false);
            NGUITools.SetActive(this.m_SpriteLockIcon, false);
            this.m_EnhanceLevelIcon.SetActive(false);
            this.m_BtnRuneStoneSlot1.SetActive(false);
            this.m_BtnRuneStoneSlot2.SetActive(false);
            NGUITools.SetActive(this.m_LabelAbilityVariation.gameObject, false);
        }
    }

    /// <summary>
    /// Looks the row up again from the type code instead of using m_itemData. The name shown is the
    /// current-language text for nameTextKey.
    /// </summary>
    private void SetItemName()
    {
        PelveBex.EvilOfDarkness.GameDatascript.Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)this.m_itemInfo.GeneralTypeCode);
        if (itemData != null)
        {
            this.m_LabelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey);
        }
        else
        {
            this.m_LabelItemName.text = string.Empty;
        }
    }

    /// <summary>
    /// The table row only decides whether the label is filled. The text itself is EnhanceLevel from
    /// the ItemInfo.
    /// </summary>
    private void SetItmeLevel()
    {
        PelveBex.EvilOfDarkness.GameDatascript.Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)this.m_itemInfo.GeneralTypeCode);
        if (itemData != null)
        {
            this.m_LabelLevel.text = this.m_itemInfo.EnhanceLevel.ToString();
        }
        else
        {
            this.m_LabelLevel.text = string.Empty;
        }
    }

    public void SetLorvitorTierLevel()
    {
        // The label is cleared first, so items that are not lorvitor never keep a tier from an earlier
        // fill.
        this.m_labelLorvitorTierLevel.text = string.Empty;
        // A missing row or a row with lorvitorItem false leaves the label empty.
        PelveBex.EvilOfDarkness.GameDatascript.Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)this.m_itemInfo.GeneralTypeCode);
        if (itemData != null && itemData.lorvitorItem)
        {
            this.m_labelLorvitorTierLevel.text = System.String.Format("{0}", this.m_itemInfo.LorvitorTierLevel);
        }
    }

    /// <summary>
    /// Only Others-type items show a stack count, grouped by thousands in the current culture: a
    /// count of 12345 prints "X 12,345" where the comma is the separator. Every other type clears
    /// the label.
    /// </summary>
    private void SetItemCount()
    {
        if (this.m_itemInfo.eTargetInvenType == PelveBex.EvilOfDarkness.TableEnum.eTargetInventoryType.Others)
        {
            this.m_LabelCount.text = System.String.Format("X {0:#,##0}", this.m_itemInfo.Count);
        }
        else
        {
            this.m_LabelCount.text = string.Empty;
        }
    }

    /// <summary>
    /// Maps the item grade to an index into ItemGradeColor, from Normal as 0 up to Immortal as 5.
    /// Any other value falls back to 0. Only the RGB of that entry is used; alpha is forced to 1
    /// and the color goes on the level label.
    /// </summary>
    private void SetItemColor()
    {
        int gradeIndex;
        switch (this.m_itemInfo.ItemGrade)
        {
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.Normal:
                gradeIndex = 0;
                break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.Superior:
                gradeIndex = 1;
                break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.Rare:
                gradeIndex = 2;
                break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.Unique:
                gradeIndex = 3;
                break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.Legendary:
                gradeIndex = 4;
                break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.Immortal:
                gradeIndex = 5;
                break;
            default:
                gradeIndex = 0;
                break;
        }

        var gradeColor = EodDataManager.Get.ItemGradeColor[gradeIndex];
        this.m_LabelLevel.color = new UnityEngine.Color(gradeColor.r, gradeColor.g, gradeColor.b, 1f);
    }

    private void SetItemStatus()
    {
        if (this.m_itemInfo.IsEquipCheck)
        {
            this.m_LabelEquipState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5002);
        }
        else
        {
            this.m_LabelEquipState.text = string.Empty;
        }
    }

    /// <summary>
    /// The background name is chosen from the grade before the table lookups. If the item row or
    /// its image row is missing, both the icon and the background keep what they had.
    /// </summary>
    private void SetItemImage()
    {
        string backgroundName = PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName.GetInvenSlotBackgroundName(this.m_itemInfo.ItemGrade);
        PelveBex.EvilOfDarkness.GameDatascript.Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)this.m_itemInfo.GeneralTypeCode);
        if (itemData == null)
        {
            return;
        }

        PelveBex.EvilOfDarkness.GameDatascript.Image imageData = EodGameDatascriptManager.Get.ImageTable.GetData(itemData.iconImageCode);
        if (imageData == null)
        {
            return;
        }

        // The icon is loaded before the background. Each path goes through the loader below, which
        // switches to the atlas sprite when a load fails.
        this.SetItemImage(backgroundCheck:  false, filePathName:  imageData.filePath + imageData.fileName);
        this.SetItemImage(backgroundCheck:  true, filePathName:  "Image/" + backgroundName);
    }

    /// <summary>
    /// Every path is rooted at "GameData/". The icon becomes "GameData/" plus filePath and
    /// fileName, and the background becomes "GameData/Image/" plus the grade background name.
    /// </summary>
    private void SetItemImage(bool backgroundCheck, string filePathName)
    {
        string path = "GameData/" + filePathName;
        UnityEngine.Texture texture = EodResourceManager.Get.LoadTexture(path);
        // Any failed load, icon or background, calls SetSpriteImage for the item icon. That call
        // disables the icon texture even if it was just set. backgroundCheck only matters once a
        // texture was found.
        if (texture == null)
        {
            this.SetSpriteImage();
        }
        else if (backgroundCheck)
        {
            this.m_BackgroundIcon.mainTexture = texture;
        }
        else
        {
            this.SetItemIconTexture(texture);
        }
    }

    /// <summary>
    /// Makes the UITexture the visible icon again and disables a UISprite added earlier by
    /// SetSpriteImage. With a null texture the result is a blank but enabled icon.
    /// </summary>
    private void SetItemIconTexture(UnityEngine.Texture texture)
    {
        this.m_ItemIcon.enabled = true;
        this.m_ItemIcon.mainTexture = texture;
        UISprite sprite = this.m_ItemIcon.GetComponent<UISprite>();
        if (sprite != null)
        {
            sprite.enabled = false;
        }
    }

    /// <summary>
    /// This hides the UITexture on the icon object and shows a UISprite at the same depth in its
    /// place. m_ItemIcon stays valid, so a later fill can show the texture again.
    /// </summary>
    private void SetSpriteImage()
    {
        // Reads the icon code through ItemInfo.ItemData, not through the table row cached in
        // m_itemData.
        PelveBex.EvilOfDarkness.GameDatascript.Image imageData = EodGameDatascriptManager.Get.ImageTable.GetData(this.m_itemInfo.ItemData.iconImageCode);
        if (imageData == null)
        {
            return;
        }

        // The sprite component is added on the first fallback and reused by every later one.
        UISprite sprite = this.m_ItemIcon.GetComponent<UISprite>();
        if (sprite == null)
        {
            sprite = this.m_ItemIcon.gameObject.AddComponent<UISprite>();
        }

        sprite.enabled = true;
        // Giving the sprite the texture's depth keeps it at the same draw order the texture had
        // among NGUI widgets.
        sprite.depth = this.m_ItemIcon.depth;
        // If the atlas fails to load after this point, the icon is left empty.
        this.m_ItemIcon.enabled = false;
        // atlasName is used as a Resources path. The loaded prefab needs a UIAtlas component for
        // the sprite to draw anything.
        UnityEngine.GameObject atlasObject = UnityEngine.Resources.Load(imageData.atlasName) as UnityEngine.GameObject;
        if (atlasObject == null)
        {
            sprite.enabled = false;
            return;
        }

        sprite.atlas = atlasObject.GetComponent<UIAtlas>();
        sprite.spriteName = imageData.fileName;
    }

    /// <summary>
    /// Others-type items never show rune sockets. For other items the buttons follow the table's
    /// socketCount: 0 hides both, 1 shows the first, and 2 or more shows both. Both icons are
    /// cleared first, and an icon is loaded only for a socket option whose generalCode is above 0,
    /// so an empty socket shows a blank button.
    /// </summary>
    private void SetRuneStoneImage()
    {
        if (this.m_itemInfo.eTargetInvenType == PelveBex.EvilOfDarkness.TableEnum.eTargetInventoryType.Others)
        {
            this.m_BtnRuneStoneSlot1.SetActive(false);
            this.m_BtnRuneStoneSlot2.SetActive(false);
            return;
        }

        this.m_BtnRuneStoneSlot1.SetActive(this.m_itemInfo.ItemData.socketCount >= 1);
        this.m_BtnRuneStoneSlot2.SetActive(this.m_itemInfo.ItemData.socketCount >= 2);
        this.m_TextureRuneIcon1.mainTexture = null;
        this.m_TextureRuneIcon2.mainTexture = null;
        if (this.m_itemInfo.SocketOptionList.Count > 0 && this.m_itemInfo.SocketOptionList[0].generalCode > 0)
        {
            this.SetRuneStoneImage(itemCode:  this.m_itemInfo.SocketOptionList[0].generalCode, iconTexture:  this.m_TextureRuneIcon1);
        }

        if (this.m_itemInfo.SocketOptionList.Count > 1 && this.m_itemInfo.SocketOptionList[1].generalCode > 0)
        {
            this.SetRuneStoneImage(itemCode:  this.m_itemInfo.SocketOptionList[1].generalCode, iconTexture:  this.m_TextureRuneIcon2);
        }
    }

    /// <summary>
    /// Resolves a rune item code to its icon through the item and image tables. When a row is
    /// missing or the texture fails to load, the icon stays as the caller cleared it.
    /// </summary>
    private void SetRuneStoneImage(int itemCode, UITexture iconTexture)
    {
        PelveBex.EvilOfDarkness.GameDatascript.Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(itemCode);
        if (itemData == null)
        {
            return;
        }

        PelveBex.EvilOfDarkness.GameDatascript.Image imageData = EodGameDatascriptManager.Get.ImageTable.GetData(itemData.iconImageCode);
        if (imageData == null)
        {
            return;
        }

        string path = "GameData/" + imageData.filePath + imageData.fileName;
        UnityEngine.Texture texture = EodResourceManager.Get.LoadTexture(path);
        if (texture != null)
        {
            iconTexture.mainTexture = texture;
        }
    }

    /// <summary>
    /// Others-type items hide the grade block. For every other type the label shows ItemInfo.Grade
    /// as text.
    /// </summary>
    private void SetItemGrade()
    {
        if (this.m_itemInfo.eTargetInvenType == PelveBex.EvilOfDarkness.TableEnum.eTargetInventoryType.Others)
        {
            this.m_GradeRoot.SetActive(false);
        }
        else
        {
            this.m_GradeRoot.SetActive(true);
            this.m_LabelGrade.text = this.m_itemInfo.Grade.ToString();
        }
    }

    /// <summary>
    /// Compares this item's ImprovedAbility with the item the selected character has equipped for
    /// the same EquipType. Others-type items and equipped items hide the label. When nothing is
    /// equipped for that type, the full value is shown as a gain, so 85 gives "▲ 85" in green.
    /// </summary>
    public void SetAbilityVariation()
    {
        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (this.m_itemInfo.eTargetInvenType == PelveBex.EvilOfDarkness.TableEnum.eTargetInventoryType.Others)
        {
            NGUITools.SetActive(this.m_LabelAbilityVariation.gameObject, false);
            return;
        }

        if (this.m_itemInfo.IsEquipCheck)
        {
            NGUITools.SetActive(this.m_LabelAbilityVariation.gameObject, false);
            return;
        }

        NGUITools.SetActive(this.m_LabelAbilityVariation.gameObject, true);
        // Takes the first entry of the character's ItemRack that is equipped and has the same
        // EquipType as this item.
        PelveBex.EvilOfDarkness.Data.ItemInfo equippedItem = characterInfo.ItemRack.Find(equipItem => equipItem.IsEquipCheck && equipItem.EquipType == this.m_itemInfo.EquipType);
        if (equippedItem != null)
        {
            // The difference is rounded for display, e.g. 120.4 against 100 shows "▲ 20". When the
            // two are equal the label is hidden.
            float variation = this.m_itemInfo.ImprovedAbility - equippedItem.ImprovedAbility;
            if (variation > 0f)
            {
                this.m_LabelAbilityVariation.text = System.String.Format("▲ {0:#,##0}", variation);
                this.m_LabelAbilityVariation.color = new UnityEngine.Color(0f, 1f, 0f, 1f);
            }
            else if (variation < 0f)
            {
                // A loss prints the absolute value in red: 90 against 100 gives "▼ 10".
                this.m_LabelAbilityVariation.text = System.String.Format("▼ {0:#,##0}", UnityEngine.Mathf.Abs(variation));
                this.m_LabelAbilityVariation.color = new UnityEngine.Color(1f, 0f, 0f, 1f);
            }
            else
            {
                NGUITools.SetActive(this.m_LabelAbilityVariation.gameObject, false);
            }
        }
        else
        {
            this.m_LabelAbilityVariation.text = System.String.Format("▲ {0:#,##0}", this.m_itemInfo.ImprovedAbility);
            this.m_LabelAbilityVariation.color = new UnityEngine.Color(0f, 1f, 0f, 1f);
        }
    }

    /// <summary>
    /// Shows the lorvitor mark only when the item row has lorvitorItem set. With no row, the mark
    /// stays hidden as Initialize left it.
    /// </summary>
    private void SetLorvitorItemMark()
    {
        PelveBex.EvilOfDarkness.GameDatascript.Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)this.m_itemInfo.GeneralTypeCode);
        if (itemData == null)
        {
            return;
        }

        this.ActiveLorvitorMark(bCheck:  itemData.lorvitorItem);
    }

    private void SetLockIcon()
    {
        if (this.m_itemInfo.IsLock)
        {
            NGUITools.SetActive(this.m_SpriteLockIcon.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(this.m_SpriteLockIcon.gameObject, false);
        }
    }

    /// <summary>
    /// The enhance icon shows only for Weapon, Armor and Accessory inventory types. Every other
    /// type, including Others, hides it.
    /// </summary>
    private void SetEnhanceLevelIcon()
    {
        if (this.m_itemInfo.eTargetInvenType == PelveBex.EvilOfDarkness.TableEnum.eTargetInventoryType.Weapon
            || this.m_itemInfo.eTargetInvenType == PelveBex.EvilOfDarkness.TableEnum.eTargetInventoryType.Armor
            || this.m_itemInfo.eTargetInvenType == PelveBex.EvilOfDarkness.TableEnum.eTargetInventoryType.Accessory)
        {
            this.m_EnhanceLevelIcon.SetActive(true);
        }
        else
        {
            this.m_EnhanceLevelIcon.SetActive(false);
        }
    }

    /// <summary>
    /// This relies on m_selectAlchemyItemData and m_itemData having been set by OnClickItem.
    /// Equipped items are always turned away first. The material must then match the recipe grade,
    /// and its lorvitor flag must match the alchemy type: Normal takes only items that are not lorvitor, and
    /// Lorvitor takes only lorvitor items. Other alchemy types do nothing.
    /// </summary>
    public void CheckAlchemyCondition()
    {
        switch (this.m_Parent.m_eSelectAlchemyType)
        {
            case eAlchemyType.Normal:
                if (this.m_itemInfo.IsEquipCheck)
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(418), null, null, null);
                }
                else if (this.m_itemInfo.ItemGrade == this.m_selectAlchemyItemData.grade && !this.m_itemData.lorvitorItem)
                {
                    // On a match the parent receives this ItemInfo together with the recipe's
                    // alchemyMaterialGroupId. This cell does not turn on its own selection mark
                    // here.
                    this.m_Parent.SetSelectAlchemyItem(this.m_itemInfo, this.m_selectAlchemyItemData.alchemyMaterialGroupId);
                }
                else
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(416), null, null, null);
                }
                break;
            case eAlchemyType.Lorvitor:
                if (this.m_itemInfo.IsEquipCheck)
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(418), null, null, null);
                }
                else if (this.m_itemInfo.ItemGrade == this.m_selectAlchemyItemData.grade && this.m_itemData.lorvitorItem)
                {
                    this.m_Parent.SetSelectAlchemyItem(this.m_itemInfo, this.m_selectAlchemyItemData.alchemyMaterialGroupId);
                }
                else
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(417), null, null, null);
                }
                break;
        }
    }

    public void OnClickItem()
    {
        // Taps made while more than one finger touches the screen are ignored.
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }

        // Unbound cells and empty cells do nothing on a tap.
        if (this.m_Parent == null || this.m_itemInfo == null)
        {
            return;
        }

        // The condition is looked up fresh on each tap from the parent's current alchemy type,
        // this item's EquipType and the parent's current item set type. A recipe change in the
        // parent therefore applies from the next tap.
        this.m_selectAlchemyItemData = EodGameDatascriptManager.Get.AlchemyDataTable.GetAlchemyCondition(this.m_Parent.m_eSelectAlchemyType, this.m_itemInfo.EquipType, this.m_Parent.m_nowAlchemyItemData.itemSetType);
        // When no condition exists for this combination the tap ends silently, with no message.
        if (this.m_selectAlchemyItemData == null)
        {
            return;
        }

        // m_itemData is null when the type code had no table row. Such a cell was drawn empty, and
        // it is ignored here as well.
        if (this.m_itemData == null)
        {
            return;
        }

        this.CheckAlchemyCondition();
    }

}
