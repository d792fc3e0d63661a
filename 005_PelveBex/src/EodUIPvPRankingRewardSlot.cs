/*
 * Fills one season reward row from a PVPRanking table entry: the grade name text, the gem reward,
 * the item count shown as "X" plus the number, the item image, and the grade icon looked up
 * through the image table. It also shows a mark only for items whose name contains LORVITOR. A
 * null entry is stored but leaves the labels as they were.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIPvPRankingRewardSlot : MonoBehaviour
{
    public PVPRanking m_pvpRankingTable;

    public UISprite itemIcon;
    public UITexture m_ItemIcon;
    public UITexture m_ItemIconBack;
    public UILabel m_LorvitorMark;
    public UILabel m_labelScore;

    public UILabel m_labelGemCount;
    public UILabel m_labelItemCount;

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

    void InitializeText()
    {
        m_labelScore.text = string.Empty;
        m_labelGemCount.text = string.Empty;
        m_labelItemCount.text = string.Empty;
    }

    /// <summary>
    /// Every setter reads m_pvpRankingTable, so the entry is stored before they run; all six
    /// setters run only for a non-null entry.
    /// </summary>
    public void SetPvPRankingRewardSlot(PVPRanking pvpRankingTable)
    {
        m_pvpRankingTable = pvpRankingTable;
        if(m_pvpRankingTable != null)
        {
            SetRankingScore();
            SetGemCount();
            SetItemCount();
            SetItemImage();
            SetRankingImage();
            SetLorvitorMark();
        }
    }

    void SetRankingScore()
    {
        m_labelScore.text = string.Empty;

        m_labelScore.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( m_pvpRankingTable.nameTextKey );
    }

    void SetGemCount()
    {
        m_labelGemCount.text = string.Empty;

        m_labelGemCount.text = m_pvpRankingTable.seasonGemReward.ToString();
    }

    void SetItemCount()
    {
        m_labelItemCount.text = string.Empty;

        // Example: a seasonItemRewardCount of 3 shows as "X3".
        m_labelItemCount.text = string.Format( "X{0}", m_pvpRankingTable.seasonItemRewardCount);
    }

    void SetItemImage()
    {
        EodUIBase.SetImage( m_pvpRankingTable.seasonItemRewardGtc, m_ItemIcon, m_ItemIconBack, null );
    }

    void SetLorvitorMark()
    {
        // The mark stays hidden unless the item's localized name contains "LORVITOR". The match is
        // case-sensitive and uses the current language.
        m_LorvitorMark.gameObject.SetActive(false);

        Item pItemData = EodGameDatascriptManager.Get.ItemTable.GetData(m_pvpRankingTable.seasonItemRewardGtc);
        if (pItemData != null)
        {
            string strItemName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(pItemData.nameTextKey);

            bool bCheckLorvitor = strItemName.Contains("LORVITOR");
            m_LorvitorMark.gameObject.SetActive(bCheckLorvitor);
        }
    }

    void SetRankingImage()
    {
        // Resolves the grade's iconImageCode to an image row, whose atlasName picks the atlas and
        // whose fileName picks the sprite; a missing row logs a message and leaves the icon
        // unchanged.
        PelveBex.EvilOfDarkness.GameDatascript.Image pImageData = EodGameDatascriptManager.Get.ImageTable.GetData( m_pvpRankingTable.iconImageCode );
        if (pImageData != null)
        {
            SetRankingIcoonImage( pImageData.atlasName, pImageData.fileName );
        }
        else
        {
            Debug.Log("##### image data null. #####");
        }
    }

    void SetRankingIcoonImage(string filePath, string fileName)
    {
        itemIcon.atlas = EodDataManager.Get.GetAtlas(filePath);
        itemIcon.spriteName = fileName;
    }

    public void OnClickClose()
    {
        if( Input.touchCount > 1)
            return;
    }
}
