/*
 * One row of the transmutation material list: given an alchemy material row, it looks up the item
 * by its type code and shows the item's name from the text table and its icon. The icon path comes
 * from the image table and is loaded as a texture under "GameData/"; if no texture loads, the
 * UITexture is replaced by a UISprite whose atlas is loaded through Resources by the image row's
 * atlas name.
 */
using System;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUITransmutationMaterialItemSlot : UnityEngine.MonoBehaviour
{
    public UILabel m_labelMaterialItemName;

    public UILabel m_labelPossessMaterialItemDesc;
    public UILabel m_labelNeedMaterialItemDesc;

    public UILabel m_labelPossessMaterialItemCount;
    public UILabel m_labelNeedMaterialItemCount;

    public UITexture m_ItemIcon;

    /// <summary>
    /// Row given to SetTransmutationMaterialItemSlo; may be null.
    /// </summary>
    public AlchemyMaterial.Unit m_alchemyMaterial;
    /// <summary>
    /// Item table row for the material; its name key and icon code drive the display.
    /// </summary>
    public Item m_itemInfo;

    //=========================================================

    void Awake()
    {
    }

    void Start()
    {
    }

    //=========================================================

    void Update()
    {

    }

    //=========================================================

    public void Initialize()
    {
        InitializeText();
    }

    /// <summary>
    /// Blanks all labels, then fills only the two captions; the count labels stay empty here.
    /// </summary>
    private void InitializeText()
    {
        m_labelMaterialItemName.text = string.Empty;

        m_labelPossessMaterialItemDesc.text = string.Empty;
        m_labelNeedMaterialItemDesc.text = string.Empty;
        
        m_labelPossessMaterialItemCount.text = string.Empty;
        m_labelNeedMaterialItemCount.text = string.Empty;

        m_labelPossessMaterialItemDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21096);
        m_labelNeedMaterialItemDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21476);
    }

    //=========================================================

    public void SetTransmutationMaterialItemSlo(AlchemyMaterial.Unit pAlchemyMaterial)
    {
        m_alchemyMaterial = pAlchemyMaterial;

        // A null row, or an item code missing from the item table, leaves the labels as they were.
        if (m_alchemyMaterial != null)
        {
            m_itemInfo = EodGameDatascriptManager.Get.ItemTable.GetData(m_alchemyMaterial.materialItemTypeCode);

            if (m_itemInfo != null)
            {
                SetMaterialItemName();
                SetMaterrialItemIcon();
            }
            else
            {
            }
        }
        else
        {
        }
    }

    public void SetMaterialItemName()
    {
        m_labelMaterialItemName.text = string.Empty;

        m_labelMaterialItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_itemInfo.nameTextKey);
    }

    public void SetMaterrialItemIcon()
    {
        Image imageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(m_itemInfo.iconImageCode);
        if (imageInfo != null)
        {
            // filePath and fileName are joined with no separator.
            SetItemImage(imageInfo.filePath + imageInfo.fileName);
        }
        else
        {
        }
    }

    private void SetItemImage(string filePathName)
    {
        // For filePath "a/" and fileName "b" the loaded path is "GameData/a/b".
        string texturepath = "GameData/" + filePathName;
        UnityEngine.Texture texture = EodResourceManager.Get.LoadTexture(texturepath);

        if (texture == null)
        {
            SetSpriteImage();
        }
        else
        {
            m_ItemIcon.mainTexture = texture;
        }
    }

    private void SetSpriteImage()
    {
        Image imageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(m_itemInfo.iconImageCode);
        if (imageInfo != null)
        {
            // The sprite copies the texture's depth so the draw order is kept, and then the
            // UITexture component is destroyed.
            UISprite sprite = m_ItemIcon.gameObject.AddComponent<UISprite>();
			sprite.depth = m_ItemIcon.depth;
            UnityEngine.Object.Destroy(m_ItemIcon);

			UnityEngine.Object loadObject = (UnityEngine.Resources.Load(imageInfo.atlasName));
			UnityEngine.GameObject gameObject = loadObject as UnityEngine.GameObject;
			// If the atlas asset isn't a GameObject, the sprite is left with no atlas or sprite
			// name.
			if(null != gameObject)
			{
				sprite.atlas = gameObject.GetComponent<UIAtlas>();
				sprite.spriteName = imageInfo.fileName;
			}
        }
        else
        {
        }
    }

    //=========================================================

    public void OnClickClose()
    {
        // Only drops multi-touch input; no other effect.
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
    }
}
