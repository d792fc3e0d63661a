/*
 * Shows the result of a rune stone promotion. SetEodUIRuneStonePromotionResultPopup sets the
 * localized title and button text and makes the popup visible. It then stores the item and count
 * and, when the item is not null, fills the name, grade, icon and count. Icon images are first
 * tried as textures under GameData/; if a load returns null, the item icon switches to a UISprite
 * drawn from the image's atlas on the same object. OnClickOK leaves the current state through the
 * state manager.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;


public sealed class EodUIRuneStonePromotionResultPopup : EodUIBase {

    public UILabel m_LabelTitleName;
    public UILabel m_LabelBtnConfirm;
    public UILabel m_LabelItemName;
    public UILabel m_LabelGrade;
    public UILabel m_LabelItemCount;
    public UITexture m_ItemIcon;
    public UITexture m_BackgroundIcon;

    private ItemInfo m_ItemInfo;
    private int promotedCount;

    public EodUIRuneStonePromotionResultPopup()
    {
    }

    // Use this for initialization
    void Awake() {
    }

    // Use this for initialization
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
    
    }

    public void Initialize()
    {
        InitializeText();
    }

    void InitializeText()
    {
        m_LabelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57036);
        m_LabelBtnConfirm.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57037);
    } 

    /// <summary>
    /// Initialize runs before the item is stored, so the title and button text are set even when
    /// itemInfo is null. In that case the item labels and icons keep whatever an earlier call put
    /// there.
    /// </summary>
    public void SetEodUIRuneStonePromotionResultPopup(ItemInfo itemInfo, int count)
    {
        Initialize();
        SetVisible(true);

        m_ItemInfo = itemInfo;
        promotedCount = count;



        if (m_ItemInfo != null)
        {
            SetItemName();
            SetItemGrade();
            SetItemImage();
            SetItemCount();
        }
        else
        {

        }
    }

    public void OnClickOK()
    {
        EodStateManager.Get.OutState();
    }

    void SetItemName()
    {
        m_LabelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_ItemInfo.ItemData.nameTextKey);
    }

    void SetItemGrade()
    {
        m_LabelGrade.text = m_ItemInfo.Grade.ToString();
    }

    void SetItemCount()
    {
        // A count of 3 gives the text x3. The count is shown as passed, with no check for zero or
        // a negative value.
        m_LabelItemCount.text = string.Format("x{0}", promotedCount);
    }

    void SetItemImage()
    {
        string strPath = string.Empty;
        // The background name comes from ItemGrade, while the grade label reads Grade; the two
        // properties are read separately.
        strPath = PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName.GetBackgroundGradeName(m_ItemInfo.ItemGrade);

        Image image = EodGameDatascriptManager.Get.ImageTable.GetData(m_ItemInfo.ItemData.iconImageCode);
        if (image != null)
        {
            // The item icon is loaded first and the background second. Both paths pass through the
            // same loader, which adds the GameData/ prefix, so a grade name N becomes
            // GameData/Image/N.
            SetItemImage(false, image.filePath + image.fileName);
            SetItemImage(true, "Image/" + strPath);
        }
        else
        {

        }
    }

    void SetItemImage(bool backgroundCheck, string filePathName)
    {
        string strPath = "GameData/" + filePathName;
        Texture texture = EodResourceManager.Get.LoadTexture(strPath);
        // A missing texture for either the icon or the background switches the item icon to sprite
        // mode. When the background texture is missing, the background texture itself is left
        // unchanged.
        if (texture == null)
        {
            SetSpriteImage();
            return;
        }
        if (backgroundCheck)
        {
            m_BackgroundIcon.mainTexture = texture;
        }
        else
        {
            m_ItemIcon.enabled = true;
            m_ItemIcon.mainTexture = texture;
            UISprite sprite = m_ItemIcon.GetComponent<UISprite>();
            // Turning off any sprite left by an earlier fallback keeps the texture and the sprite
            // from both showing.
            if (sprite != null) sprite.enabled = false;
        }
    }

    void SetSpriteImage()
    {
        Image image = EodGameDatascriptManager.Get.ImageTable.GetData(m_ItemInfo.ItemData.iconImageCode);

        if (image != null)
        {
            // Hide Texture Component and show a sprite in its place
            UISprite popup = m_ItemIcon.GetComponent<UISprite>();
            // The sprite is added on the first fallback and reused after that. It copies the
            // texture's depth so it draws in the same layer.
            if (popup == null) popup = m_ItemIcon.gameObject.AddComponent<UISprite>();
            popup.enabled = true;
            popup.depth = m_ItemIcon.depth;
            m_ItemIcon.enabled = false;

            string imagePath = image.atlasName;
            // atlasName is used as a Resources path. If nothing loads there, the sprite stays
            // enabled with its previous atlas and sprite name.
            GameObject uiObject = Resources.Load(imagePath) as GameObject;
            if (uiObject != null)
            {
                popup.atlas = uiObject.GetComponent<UIAtlas>();
                popup.spriteName = image.fileName;
            }
        }
        else
        {
        }
    }

    public void OnClose()
    {
    }
}
