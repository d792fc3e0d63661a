/*
 * Shows one craft item as a toggle button in the item craft window. SetCraftItemButtonSlot stores
 * the CraftItem, looks up the item it produces and shows that item's localized name and icon. The
 * icon is first loaded as a texture under "GameData/". If that load returns null, the slot
 * switches to a sprite from the atlas named in the image table. When the toggle turns on, the slot
 * passes its CraftItem to the window's SetSelectCraftItem. Turning the toggle off is ignored.
 */
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine;


public sealed class EodUICraftItemButtonSlot : MonoBehaviour
{
    public EodUIItemCraftWindow m_mainParent = null;

    public UILabel m_labelButtonName = null;

    public UIToggle m_toggleButton;

    public UITexture m_ItemIcon = null;

    public CraftItem m_craftItem = null;

    public Item m_itemData = null;

    /// <summary>
    /// Position in the window's button list. Only index 0 is set to start active.
    /// </summary>
    public int m_buttonIndex;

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
    }

    private void InitializeText()
    {
        m_labelButtonName.text = string.Empty;
    }
    /// <summary>
    /// If the CraftItem or its result item is missing, the name label stays empty and no icon is
    /// set. A null CraftItem also skips the toggle hookup.
    /// </summary>
    public void SetCraftItemButtonSlot(int nIndex, EodUIItemCraftWindow pParent, CraftItem pCraftItem)
    {
        Initialize();

        m_buttonIndex = nIndex;
        m_mainParent = pParent;
        m_craftItem = pCraftItem; // craftbuttonBaseCode 로 데이터 불러와서 , 테이블에 craftItemid 보관 
        if (m_craftItem != null)
        {
            // The toggle is hooked up before the item lookup, so it responds even when the result
            // item is not found.
            SetToggleState();
            m_itemData = EodGameDatascriptManager.Get.ItemTable.GetData(m_craftItem.resultItemId);
            if (m_itemData != null)
            {
                SetButtonName();

                Image pImageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(m_itemData.iconImageCode);
                if (pImageInfo != null)
                {
                    // The path and file name are joined with no separator, so filePath must
                    // already end with one.
                    SetItemImage(pImageInfo.filePath + pImageInfo.fileName);
                }
                else
                {
                    // Error : Result craft image not found.
                }
            }
            else
            {
                // Error : craft result itemData not found.
            }
        }
        else
        {
            // Error : craftItem not found.
        }
    }

    public void SetButtonName()
    {
        m_labelButtonName.text = string.Empty;

        m_labelButtonName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_itemData.nameTextKey);
    }

    public void SetToggleState()
    {
        // 젤 첫 버튼만 초기 체크처리 하도록 
        if (m_buttonIndex == 0)
        {
            m_toggleButton.startsActive = true;
        }

        EventDelegate.Add(m_toggleButton.onChange, OnClickSlot);
    }

    private void SetItemImage(string filePathName)
    {
        // The "GameData/" prefix is added here, so image table paths are relative to that folder.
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
        Image pImageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(m_itemData.iconImageCode);

        if (pImageInfo != null)
        {
            // The texture component is replaced by a sprite on the same GameObject at the same
            // depth. If the atlas cannot be loaded, the sprite is left without an atlas.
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

    public void OnClickClose()
    {
        if (Input.touchCount > 1)
        {
            return;
        }
    }

    public void OnClickSlot()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // onChange fires when the toggle turns on and when it turns off. Only the change to on
        // selects the item, so a button switched off by another selection does not report itself.
        if (!m_toggleButton.value)
        {
            return;
        }

        m_mainParent.SetSelectCraftItem(m_craftItem);
    }
}
