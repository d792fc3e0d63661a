/// <summary>
/// Shows the item chosen as alchemy material in a single preview cell. SetAlchemySelectInvenItem
/// clears the tier label and stores the ItemInfo. When the item is set, it fills icon, background,
/// upgrade level, count, grade, rune sockets and lorvitor tier from the item and image tables; when
/// it is null, it blanks only the count, level and both textures. The icon switches between a
/// UITexture and a UISprite on the same object: UseTextureIcon selects the texture, and
/// SetSpriteImage selects the atlas sprite after a texture fails to load.
/// </summary>
public sealed class EodUIAlchemySelectInvenItem : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject m_GradeRoot;
    public UnityEngine.GameObject m_RuneStoneSlot1;
    public UnityEngine.GameObject m_RuneStoneSlot2;
    public UILabel m_LabelUpgradeLevel;
    public UILabel m_LabelItemCount;
    public UILabel m_LabelItemGrade;
    public UILabel m_labelLorvitorItemTierLevel;
    public UITexture m_TextureIcon;
    public UITexture m_TextureBackIcon;
    public UITexture m_TextureRuneIcon1;
    public UITexture m_TextureRuneIcon2;
    /// <summary>
    /// The item shown. The fill helpers read it without checking for null, so they run only from
    /// the non-null branch.
    /// </summary>
    public PelveBex.EvilOfDarkness.Data.ItemInfo m_ItemInfo;
    private void Awake()
    {
        return;
    }

    private void Start()
    {
        return;
    }

    private void Update()
    {
        return;
    }

    /// <summary>
    /// Resets only the tier label. Every other widget is set by the fill or by the null branch of
    /// SetAlchemySelectInvenItem.
    /// </summary>
    public void Initialize()
    {
        this.InitializeText();
        return;
    }

    private void InitializeText()
    {
        this.m_labelLorvitorItemTierLevel.text = string.Empty;
        return;
    }

    /// <summary>
    /// Count, level, grade and rune visibility follow the type of the item on each fill.
    /// </summary>
    public void SetAlchemySelectInvenItem(PelveBex.EvilOfDarkness.Data.ItemInfo itemInfo)
    {
        this.Initialize();
        this.m_ItemInfo = itemInfo;
        if (itemInfo != null)
        {
            this.SetItemImage();
            this.SetItemUpgradeLevel();
            this.SetItemCount();
            this.SetItemGrade();
            this.SetRuneStoneImage();
            this.SetLorvitorItemTierLevel();
            return;
        }

        // The null path clears only the count, level and icons. The grade and rune widgets keep
        // whatever the last item left there.
        this.m_LabelItemCount.text = string.Empty;
        this.m_LabelUpgradeLevel.text = string.Empty;
        // UseTextureIcon runs before the textures are set to null, so any atlas sprite from an
        // earlier fill is hidden and the icon ends up blank.
        this.UseTextureIcon();
        this.m_TextureBackIcon.mainTexture = null;
        this.m_TextureIcon.mainTexture = null;
    }

    private void SetItemImage()
    {
        // Uses GetBackgroundGradeName, which is a different lookup from the
        // GetInvenSlotBackgroundName used by the inventory cell.
        string backgroundName = PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName.GetBackgroundGradeName(this.m_ItemInfo.ItemGrade);
        PelveBex.EvilOfDarkness.GameDatascript.Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)this.m_ItemInfo.GeneralTypeCode);
        if (itemData == null)
        {
            return;
        }

        PelveBex.EvilOfDarkness.GameDatascript.Image imageData = EodGameDatascriptManager.Get.ImageTable.GetData(itemData.iconImageCode);
        if (imageData == null)
        {
            return;
        }

        this.SetItemImage(backgroundCheck:  false, filePathName:  imageData.filePath + imageData.fileName);
        this.SetItemImage(backgroundCheck:  true, filePathName:  "Image/" + backgroundName);
    }

    /// <summary>
    /// A loaded icon texture first hides the sprite and enables the texture. A loaded background
    /// only replaces the back texture. Any failed load, background included, falls through to
    /// SetSpriteImage for the item icon.
    /// </summary>
    private void SetItemImage(bool backgroundCheck, string filePathName)
    {
        string path = "GameData/" + filePathName;
        UnityEngine.Texture texture = EodResourceManager.Get.LoadTexture(path);
        if (texture != null)
        {
            if (backgroundCheck)
            {
                this.m_TextureBackIcon.mainTexture = texture;
                return;
            }

            this.UseTextureIcon();
            this.m_TextureIcon.mainTexture = texture;
            return;
        }

        this.SetSpriteImage();
    }

    /// <summary>
    /// Same texture-to-sprite swap as on the inventory slot. The texture is disabled rather than
    /// removed, so a later fill can show it again.
    /// </summary>
    private void SetSpriteImage()
    {
        PelveBex.EvilOfDarkness.GameDatascript.Image imageData = EodGameDatascriptManager.Get.ImageTable.GetData(this.m_ItemInfo.ItemData.iconImageCode);
        if (imageData == null)
        {
            return;
        }

        UISprite sprite = this.m_TextureIcon.gameObject.GetComponent<UISprite>();
        if (sprite == null)
        {
            sprite = this.m_TextureIcon.gameObject.AddComponent<UISprite>();
        }

        sprite.enabled = true;
        sprite.depth = this.m_TextureIcon.depth;
        // If the atlas prefab is missing after this point, the texture stays disabled while the
        // sprite stays enabled with whatever atlas and sprite name it held before.
        this.m_TextureIcon.enabled = false;
        UnityEngine.GameObject atlasObject = UnityEngine.Resources.Load(imageData.atlasName) as UnityEngine.GameObject;
        if (atlasObject == null)
        {
            return;
        }

        sprite.atlas = atlasObject.GetComponent<UIAtlas>();
        sprite.spriteName = imageData.fileName;
    }

    /// <summary>
    /// Reverses SetSpriteImage: hides the sprite if one was added and shows the texture again.
    /// </summary>
    private void UseTextureIcon()
    {
        UISprite sprite = this.m_TextureIcon.gameObject.GetComponent<UISprite>();
        if (sprite != null)
        {
            sprite.enabled = false;
        }

        this.m_TextureIcon.enabled = true;
    }

    /// <summary>
    /// Same socket rule as the inventory cell. Others-type items hide both sockets; for other items
    /// socketCount decides which buttons show, and only options with generalCode above 0 get an
    /// icon.
    /// </summary>
    private void SetRuneStoneImage()
    {
        if (this.m_ItemInfo.eTargetInvenType == PelveBex.EvilOfDarkness.TableEnum.eTargetInventoryType.Others)
        {
            this.m_RuneStoneSlot1.SetActive(false);
            this.m_RuneStoneSlot2.SetActive(false);
            return;
        }

        if (this.m_ItemInfo == null)
        {
            this.m_RuneStoneSlot1.SetActive(false);
            this.m_RuneStoneSlot2.SetActive(false);
            return;
        }

        this.m_RuneStoneSlot1.SetActive(this.m_ItemInfo.ItemData.socketCount >= 1);
        this.m_RuneStoneSlot2.SetActive(this.m_ItemInfo.ItemData.socketCount >= 2);
        this.m_TextureRuneIcon1.mainTexture = null;
        this.m_TextureRuneIcon2.mainTexture = null;
        if (this.m_ItemInfo.SocketOptionList.Count > 0 && this.m_ItemInfo.SocketOptionList[0].generalCode > 0)
        {
            this.SetRuneStoneImage(itemCode:  this.m_ItemInfo.SocketOptionList[0].generalCode, iconTexture:  this.m_TextureRuneIcon1);
        }

        if (this.m_ItemInfo.SocketOptionList.Count > 1 && this.m_ItemInfo.SocketOptionList[1].generalCode > 0)
        {
            this.SetRuneStoneImage(itemCode:  this.m_ItemInfo.SocketOptionList[1].generalCode, iconTexture:  this.m_TextureRuneIcon2);
        }
    }

    /// <summary>
    /// When the item row, the image row or the texture is missing, the icon stays as the caller
    /// cleared it.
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
    /// Others-type items hide the level label. For every other type both branches write
    /// EnhanceLevel as text; the second branch handles values of 0 or below.
    /// </summary>
    private void SetItemUpgradeLevel()
    {
        if (this.m_ItemInfo.eTargetInvenType == PelveBex.EvilOfDarkness.TableEnum.eTargetInventoryType.Others)
        {
            NGUITools.SetActive(this.m_LabelUpgradeLevel.gameObject, false);
            return;
        }

        NGUITools.SetActive(this.m_LabelUpgradeLevel.gameObject, true);

        if ((int)this.m_ItemInfo.EnhanceLevel > 0)
        {
            this.m_LabelUpgradeLevel.text = System.String.Format("{0}", this.m_ItemInfo.EnhanceLevel);
            return;
        }

        this.m_LabelUpgradeLevel.text = this.m_ItemInfo.EnhanceLevel.ToString();
    }

    /// <summary>
    /// Only Others-type items show a count, as plain "X 5" with no thousands grouping, unlike the
    /// inventory cell. Every other type hides the label.
    /// </summary>
    private void SetItemCount()
    {
        if (this.m_ItemInfo.eTargetInvenType == PelveBex.EvilOfDarkness.TableEnum.eTargetInventoryType.Others)
        {
            NGUITools.SetActive(this.m_LabelItemCount.gameObject, true);
            this.m_LabelItemCount.text = System.String.Format("X {0}", this.m_ItemInfo.Count);
            return;
        }

        NGUITools.SetActive(this.m_LabelItemCount.gameObject, false);
    }

    /// <summary>
    /// Others-type items hide the grade block. Every other type shows Grade as text.
    /// </summary>
    private void SetItemGrade()
    {
        if (this.m_ItemInfo.eTargetInvenType == PelveBex.EvilOfDarkness.TableEnum.eTargetInventoryType.Others)
        {
            NGUITools.SetActive(this.m_GradeRoot, false);
            return;
        }

        NGUITools.SetActive(this.m_GradeRoot, true);

        this.m_LabelItemGrade.text = this.m_ItemInfo.Grade.ToString();
    }

    /// <summary>
    /// Filled only when the item row has lorvitorItem set. A missing row leaves the label empty and
    /// hidden.
    /// </summary>
    private void SetLorvitorItemTierLevel()
    {
        this.m_labelLorvitorItemTierLevel.text = string.Empty;
        PelveBex.EvilOfDarkness.GameDatascript.Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)this.m_ItemInfo.GeneralTypeCode);
        if (itemData != null && itemData.lorvitorItem)
        {
            this.m_labelLorvitorItemTierLevel.text = System.String.Format("{0}", this.m_ItemInfo.LorvitorTierLevel);
        }

        // The tier label is hidden unless it got text, which happens only for lorvitor items.
        this.m_labelLorvitorItemTierLevel.gameObject.SetActive(!string.IsNullOrEmpty(this.m_labelLorvitorItemTierLevel.text));
    }

    public void OnClickItem()
    {
    }

}
