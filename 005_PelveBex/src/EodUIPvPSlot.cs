/*
 * Fills one row of the PvP ranking list from a server PvpUserData record: the rank with a
 * localized suffix, the class icon, level, guardian level, nickname, league points and grade icon,
 * while the guild label is left blank. SetEodUIRankSlot clears the row first, so a reused row
 * given a null record shows nothing stale. The show-equipment button passes the row's nickname
 * back to the parent EodUIPvP.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIPvPSlot : MonoBehaviour
{
    public EodUIPvP m_mainParent;
    public PVPRanking m_pvpRankingTable;

    public UILabel m_LabelRankScore;
    public UILabel m_LabelCharacterLv;
    public UILabel m_LabelGuardianLv;
    public UILabel m_LabelCharacterName;
    public UILabel m_LabelLeaguePoint;
    public UILabel m_LabelShowEquipItem;
    public UILabel m_labelGuildName;

    public UISprite m_ClassImage;

    public UISprite itemIcon;

    public WelraRel.PvpUserData m_pvpUserRankInfo;

    public int m_SlotIndex;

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

    /// <summary>
    /// Blanks every label, then gives the show-equipment label its localized text 21223, so that
    /// label is not left empty.
    /// </summary>
    void InitializeText()
    {
        m_LabelRankScore.text = string.Empty;
        m_LabelCharacterLv.text = string.Empty;
        m_LabelGuardianLv.text = string.Empty;
        m_LabelCharacterName.text = string.Empty;
        m_LabelLeaguePoint.text = string.Empty;
        m_LabelShowEquipItem.text = string.Empty;
        m_labelGuildName.text = string.Empty;

        m_LabelShowEquipItem.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21223);
    }


    /// <summary>
    /// The parent and the record are stored before the setters run, because the setters read them;
    /// the parent is stored even when the record is null.
    /// </summary>
    public void SetEodUIRankSlot( EodUIPvP pParent, WelraRel.PvpUserData pvpUserRankInfo )
    {
        Initialize();
        m_mainParent = pParent;
        m_pvpUserRankInfo = pvpUserRankInfo;
        
        if(m_pvpUserRankInfo != null)
        {
            SetRankingScore();
            SetCharacterImage();
            SetCharacterLv();
            SetGuardianLv();
            SetCharacterName();
            SetGuildName();
            SetLeaguePoint();
            SetRankingImage();
        }
        else
        {
            Debug.Log("##### pvp user rank list is null. #####");
        }
    }

    void SetRankingScore()
    {
        m_LabelRankScore.text = string.Empty;

        // Example: a rank_no of 3 shows as "3" plus text 21137 with a line height of 32, while a
        // rank_no of 4 or more gets 24, so the top three ranks get the taller line.
        long rankCount = m_pvpUserRankInfo.rank_no;
        m_LabelRankScore.text = string.Format( "{0}{1}", rankCount, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21137 ) );

        if( rankCount < 4 )
        {
            m_LabelRankScore.lineHeight = 32;
        }
        else
        {
            m_LabelRankScore.lineHeight = 24;
        }
    }

    public void SetCharacterImage()
    {
        PelveBex.EvilOfDarkness.GameDatascript.Character pCharData = EodGameDatascriptManager.Get.CharacterTable.GetData( m_pvpUserRankInfo.char_code );
        if (pCharData != null)
        {
            // An empty icon name keeps whatever sprite the row already shows.
            if (pCharData.iconImageName == string.Empty)
                return;

            m_ClassImage.spriteName = pCharData.iconImageName;
        }
        else
        {
            Debug.Log( "##### CharacterTable code null. #####" );
        }
    }

    void SetCharacterLv()
    {
        m_LabelCharacterLv.text = string.Empty;

        m_LabelCharacterLv.text = string.Format("Lv.{0}", m_pvpUserRankInfo.lv);
    }

    void SetGuardianLv()
    {
        m_LabelGuardianLv.text = string.Empty;
        m_LabelGuardianLv.text = string.Format("(GD Lv.{0})", m_pvpUserRankInfo.gd_lv);
    }

    void SetCharacterName()
    {
        m_LabelCharacterName.text = string.Empty;

        m_LabelCharacterName.text = m_pvpUserRankInfo.nick;
    }

    void SetGuildName()
    {
        m_labelGuildName.text = string.Empty;
    }

    void SetRankingImage()
    {
        // Maps the server grade to its ranking table row, which is kept in m_pvpRankingTable, and
        // from that row to the icon's atlas and sprite; a missing row or image leaves the icon
        // unchanged.
        m_pvpRankingTable = EodGameDatascriptManager.Get.PVPRankingTable.GetRankGrade( m_pvpUserRankInfo.grade );
        if (m_pvpRankingTable != null)
        {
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
        else
        {
            Debug.LogWarning(">Warning#### pvp ranking table is null.");
        }
    }

    void SetRankingIcoonImage(string filePath, string fileName)
    {
        itemIcon.atlas = EodDataManager.Get.GetAtlas(filePath);
        itemIcon.spriteName = fileName;
    }

    void SetLeaguePoint()
    {
        m_LabelLeaguePoint.text = string.Empty;

        // Example: a point value of 1500 shows as "1500" plus text 21138.
        m_LabelLeaguePoint.text = string.Format("{0}{1}", m_pvpUserRankInfo.point, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21138 ) );
    }

    /// <summary>
    /// The nickname is the key the parent uses to look up the equipment.
    /// </summary>
    public void OnClickShowEquipeItem()
    {
        if (m_pvpUserRankInfo != null)
        {
            m_mainParent.SetUserEquipItemInfo( m_pvpUserRankInfo.nick );
        }
        else
        {
            Debug.Log("##### pvp user data null. #####");
        }
    }

}
