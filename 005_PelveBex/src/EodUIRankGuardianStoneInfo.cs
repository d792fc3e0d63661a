/*
 * Shows one guardian stone in a ranking view. A caller passes an ItemInfo to
 * SetRankGuardianStoneInfo, which first blanks the name, the enhance label and the icon. If the
 * item is non-null, it then looks up the item's row in the item table by general type code to fill
 * the localized name and, through the image table, the icon's atlas and sprite. The enhance level
 * comes straight from the ItemInfo. Because the blanking runs first, passing null leaves an empty
 * card.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
public sealed class EodUIRankGuardianStoneInfo : MonoBehaviour
{
    public UISprite m_itemIcon;                                      //! 아이템 아이콘
    public UILabel m_labelEnchantCount;                            //! 총 강화수치
    public UILabel m_labelItemName;                             //! 아이템 이름 


    private ItemInfo m_itemInfo;
    void Awake()
    {

    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Clears both labels and the icon's sprite name; the icon's atlas is left as it was.
    /// </summary>
    public void Initialize()
    {
        
        InitializeText();
   
        m_itemIcon.spriteName = string.Empty;

    }

    private void InitializeText()
    { 
        m_labelEnchantCount.text = string.Empty;
        m_labelItemName.text = string.Empty;

    }

    public void SetRankGuardianStoneInfo(ItemInfo pItemInfo)
    {
        // Resetting before storing the new item keeps a previous stone's name or icon from showing
        // when the new item is null or has no table row.
        Initialize();

        m_itemInfo = pItemInfo;

        if (m_itemInfo != null)
        {
            
            SetItemName();
            SetEnchantLevel();
            SetItemImageInfo();
        }

    }



    private void SetItemName()
    {
        // The general type code is cast to int to key the item table; a missing row leaves the
        // name blank from the earlier reset.
        Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);

        if (itemData != null)
        {
            m_labelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey);
        }
    }

  

    private void SetEnchantLevel()
    {
        // Shown as a bare number with no prefix or formatting.
        m_labelEnchantCount.text = m_itemInfo.EnhanceLevel.ToString();
    }

    private void SetItemImageInfo()
    {
        Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);

        if (itemData != null)
        {
            SetSkillImage(itemData);
        }
        else
        { 
        
        }

    }

    /// <summary>
    /// Fills the item icon: the image row supplies both the atlas name and the sprite file name,
    /// and a missing row leaves the icon blank.
    /// </summary>
    private void SetSkillImage(Item itemData)
    {
        Image imageData = EodGameDatascriptManager.Get.ImageTable.GetData(itemData.iconImageCode);

        if (imageData != null)
        {
            SetItemImage(imageData.atlasName, imageData.fileName);
        }
        else
        { 
        
        }
    }

    private void SetItemImage(string filePath, string fileName)
    {
        // The atlas is assigned before the sprite name, so the name refers to a sprite in the
        // newly fetched atlas.
        m_itemIcon.atlas = EodDataManager.Get.GetAtlas(filePath);
        m_itemIcon.spriteName = fileName;

    }

    public void OnClickClose()
    {
        // Taps made with more than one finger return at once.
        if (Input.touchCount > 1)
            return;

    }

   

    
}
