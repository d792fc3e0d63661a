/*
 * Shows the result of a craft: the name and icon of the item produced and a localized summary of
 * the counts. SetVisible(true) calls Initialize, which clears every field and label and sets the
 * OK button text. The caller then passes the data through SetCraftItemResultPopup, so calling it
 * before the popup is made visible would have its values wiped. The result code is looked up in
 * the item table, and the description, name and icon are filled from that record. The back button
 * leaves the current state through the state manager. Close removes the UI registered as
 * "CraftItemResultPopup".
 */
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine;


public sealed class EodUICraftItemResultPopup : EodUIBase
{
    public UILabel m_labelCraftItemName = null;

    public UILabel m_labelResultCraftItemDesc = null;

    public UILabel m_labelButtonOK = null;

    public UITexture m_ItemIcon = null;

    public CraftItem m_selectCraftItem = null;
    public Item m_selectItemInfo = null;

    /// <summary>
    /// Item table key of the produced item. The icon and both labels are built from it, not from
    /// m_selectCraftItem.
    /// </summary>
    public int m_resultCraftItemCode;
    public int m_resultCraftItemCount;
    public int m_successCraftItemCount;
    public int m_tryCraftItemCount;

    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void Initialize()
    {
        InitializeText();
        m_selectCraftItem = null;
        m_selectItemInfo = null;
        m_resultCraftItemCode = 0;
        m_resultCraftItemCount = 0;
        m_successCraftItemCount = 0;
        m_tryCraftItemCount = 0;
    }

    private void InitializeText()
    {
        m_labelCraftItemName.text = string.Empty;
        m_labelResultCraftItemDesc.text = string.Empty;
        m_labelButtonOK.text = string.Empty;
        // The OK text is looked up again on each Initialize, so it follows the current language.
        m_labelButtonOK.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21085);
    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        // Only showing the popup resets it. Hiding it keeps the last values.
        if (visible)
        {
            Initialize();
        }
    }


    public void SetCraftItemResultPopup(CraftItem pCraftItem, int resultCraftItemCode, int resultCraftItemCount, int successCraftItemCount, int tryCraftItemCount)
    {
        m_selectCraftItem = pCraftItem;

        m_resultCraftItemCode = resultCraftItemCode;
        m_resultCraftItemCount = resultCraftItemCount;
        m_successCraftItemCount = successCraftItemCount;
        m_tryCraftItemCount = tryCraftItemCount;

        m_selectItemInfo = EodGameDatascriptManager.Get.ItemTable.GetData(m_resultCraftItemCode);
        // If the result code has no item record, both labels stay empty from Initialize and the
        // icon is not changed.
        if (m_selectItemInfo != null)
        {
            SetResultItemDescription();
            SetResultCraftItemName();
            SetResultCraftItemImage();
        }
        else
        {
            // Error : CraftItem data not found.
        }
    }

    public void SetResultItemDescription()
    {
        m_labelResultCraftItemDesc.text = string.Empty;
        string craftItemName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_selectItemInfo.nameTextKey);

        // The format arguments go in this order: name, result count, try count, success count. The
        // try and success counts are swapped from the order of the method's parameters. For
        // example, 2 produced from 5 tries with 3 successes gives the arguments (name, 2, 5, 3).
        m_labelResultCraftItemDesc.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(309), craftItemName, m_resultCraftItemCount, m_tryCraftItemCount, m_successCraftItemCount);
    }

    public void SetResultCraftItemName()
    {
        m_labelCraftItemName.text = string.Empty;

        m_labelCraftItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_selectItemInfo.nameTextKey);
    }

    public void SetResultCraftItemImage()
    {
        // If there is no image row, the icon keeps whatever it showed before.
        Image pImageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(m_selectItemInfo.iconImageCode);
        if (pImageInfo != null)
        {
            SetItemImage(pImageInfo.filePath + pImageInfo.fileName);
        }
    }

    private void SetItemImage(string filePathName)
    {
        // The texture is loaded from under "GameData/", and a null result falls back to an atlas
        // sprite.
        string filePathString = "GameData/" + filePathName;
        Texture texture = EodResourceManager.Get.LoadTexture(filePathString);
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
        Image pImageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(m_selectItemInfo.iconImageCode);

        if (pImageInfo != null)
        {
            // The UITexture is swapped for a UISprite at the same depth on the same GameObject.
            // The sprite name is set only if the atlas prefab loads.
            UISprite sprImage = m_ItemIcon.gameObject.AddComponent<UISprite>();
            sprImage.depth = m_ItemIcon.depth;
            Destroy(m_ItemIcon);

            GameObject objAtlas = Resources.Load(pImageInfo.atlasName) as GameObject;
            if (objAtlas != null)
            {
                sprImage.atlas = objAtlas.GetComponent<UIAtlas>();
                sprImage.spriteName = pImageInfo.fileName;
            }
        }
        else
        {
            // Error : Image table data not found.
        }
    }

    // == 버튼 처리

    public void OnClickCraftItemResultBack()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // The back button leaves the current state, while close removes only this popup by its
        // registered name.
        EodStateManager.Get.OutState();
    }

    public void OnClickClose()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        EodUIManager.Get.RemoveUI("CraftItemResultPopup");
    }
}
