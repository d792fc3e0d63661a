/*
 * Fills one row of the transcendence party ranking: the entry's rank, stage and clear time, plus
 * two members' class icon, level, guardian level and nickname. The ranking panel passes itself and
 * a party record to SetTranscendencePartyRankingSlot. That method clears the row through
 * Initialize, splits party_members into a first member and another member, and then runs the
 * setters for whichever parts exist. Every setter reads the fields stored by that call, so each
 * depends on that call having run first.
 */
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness;
using UnityEngine;

public sealed class EodUITranscendencePartyRankingSlot : MonoBehaviour
{
    public EodUITranscendenceRanking m_mainParent = null;
    
    /// <summary>
    /// Party record for this row. The two member fields below are taken from its party_members
    /// list.
    /// </summary>
    private WelraRel.TranscendPartyData m_transcendUserData = null;
    public WelraRel.RqTranscendPartyUserData m_myTranscendPartyData = null;
    public WelraRel.RqTranscendPartyUserData m_userTranscendPartyData = null;

    public UISprite m_MyClassImage = null;
    public UISprite m_UserClassImage = null;

    public UILabel m_LabelRankScore = null;

    public UILabel m_LabelMyCharacterLv = null;
    public UILabel m_LabelMyGuardianLv = null;
    public UILabel m_LabelMyCharacterName = null;
    
    public UILabel m_LabelUserCharacterLv = null;
    public UILabel m_LabelUserGuardianLv = null;
    public UILabel m_LabelUserCharacterName = null;

    public UILabel m_LabelStageGrade = null;
    public UILabel m_LabelClearTime = null;

    public UILabel m_LabelBtnShowEquipItem = null;
    public eRankingTypeState m_eRankingTypeState = eRankingTypeState.eNone;
    
    ///////////////////////////////////////////////////////////////////////////////////////////////
    // 유니티 함수
    private void Awake()
    {

    }
    
    private void Start()
    {

    }
    
    private void Update()
    {

    }

    #region MainFunction
    /// <summary>
    /// Clears all labels and the stored party data, so a reused slot shows nothing from its
    /// previous entry. Class sprites are not reset here.
    /// </summary>
    public void Initialize()
    {
        InitializeText();
        m_transcendUserData = null;
        m_myTranscendPartyData = null;
        m_userTranscendPartyData = null;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////
    // Text 초기화
    private void InitializeText()
    {
        m_LabelRankScore.text = string.Empty;
        
        m_LabelMyCharacterLv.text = string.Empty;
        m_LabelMyGuardianLv.text = string.Empty;
        m_LabelMyCharacterName.text = string.Empty;
        
        m_LabelUserCharacterLv.text = string.Empty;
        m_LabelUserGuardianLv.text = string.Empty;
        m_LabelUserCharacterName.text = string.Empty;

        m_LabelStageGrade.text = string.Empty;
        m_LabelClearTime.text = string.Empty;

        m_LabelBtnShowEquipItem.text = string.Empty;

        // The equipment button label is the only text refilled from the text table. Every other
        // label stays empty until a setter writes it.
        m_LabelBtnShowEquipItem.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21223);
    }

    #endregion

    #region pRank Item 값 셋팅
    public void SetTranscendencePartyRankingSlot(EodUITranscendenceRanking pParent, WelraRel.TranscendPartyData pTranscendUserData)
    {
        Initialize();

        m_mainParent = pParent;
        m_transcendUserData = pTranscendUserData;

        // The first member goes to the my-side fields and every later one to the user-side fields,
        // so with three members the third overwrites the second. The if guards only the loop; an
        // empty list leaves both member fields null and their labels blank.
        int nCount = 0;

        if (m_transcendUserData != null)
        foreach (var transcendPartyData in m_transcendUserData.party_members)
        {
            if (nCount == 0)
            {
                m_myTranscendPartyData = transcendPartyData;
            }
            else
            {
                m_userTranscendPartyData = transcendPartyData;
            }

            nCount++;
        }

        if (m_transcendUserData != null)
        {
            SetRankingScore();
            SetStageGrade();
            SetStageClearTime();

            if (m_myTranscendPartyData != null)
            {
                SetMyCharacterImage();
                SetMyCharacterLv();
                SetMyGuardianLv();
                SetMyCharacterName();
            }

            if (m_userTranscendPartyData != null)
            {
                SetUserCharacterImage();
                SetUserCharacterLv();
                SetUserGuardianLv();
                SetUserCharacterName();
            }
        }
    }

    /// <summary>
    /// The rank is joined directly with a text-table string; for example, rank 2 becomes "2"
    /// followed by that string. Ranks below 3 get line height 36, and all others get 26.
    /// </summary>
    private void SetRankingScore()
    {
        m_LabelRankScore.text = string.Empty;

        long rankNumber = m_transcendUserData.rank;
        m_LabelRankScore.text = string.Format("{0}{1}", rankNumber, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21137));

        if (rankNumber < 3)
        {
            m_LabelRankScore.lineHeight = 36;
        }
        else
        {
            m_LabelRankScore.lineHeight = 26;
        }
    }
    
    private void SetStageGrade()
    {
        m_LabelStageGrade.text = string.Empty;

        // Looks the stage up by the entry's step. When no stage matches, the step number is
        // formatted into a fallback text from the table instead.
        TranscendentStage pTranscendentStage = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(m_transcendUserData.step);

        if (pTranscendentStage != null)
        {
            m_LabelStageGrade.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(pTranscendentStage.nameTextKey);
        }
        else
        {
            m_LabelStageGrade.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21331), m_transcendUserData.step);
        }
    }

    /// <summary>
    /// play_time is treated as milliseconds. Example: 65432 gives totalSeconds 65, minutes 1 and
    /// seconds 5; duringTime 65.432 modulo 65 leaves 0.432, which is rounded to 0.43 and scaled to
    /// 430. Minutes are not wrapped into hours.
    /// </summary>
    void SetStageClearTime()
    {
        m_LabelClearTime.text = "-";

        float duringTime = m_transcendUserData.play_time / 1000f;

        // Integer division drops the fraction here, while duringTime keeps it.
        int totalSeconds = (m_transcendUserData.play_time / 1000);
        int seconds = totalSeconds % 60;
        int minutes = totalSeconds / 60;

        float milliseconds = duringTime % totalSeconds;
        int milliseconds_2 = (int)(System.Math.Round(milliseconds, 2) * 1000);

        m_LabelClearTime.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21332), minutes, seconds, milliseconds_2);
    }

    /// <summary>
    /// Sets the class sprite from the character table entry for the member's char_code. A missing
    /// entry or an empty icon name leaves the sprite as it was, which on a reused slot is the
    /// previous entry's icon.
    /// </summary>
    public void SetMyCharacterImage()
    {
        Character pData = EodGameDatascriptManager.Get.CharacterTable.GetData(m_myTranscendPartyData.char_code);

        if (pData != null)
        {
            if (pData.iconImageName == string.Empty)
            {
                return;
            }

            m_MyClassImage.spriteName = pData.iconImageName;
        }
        else
        {
            
        }
    }

    private void SetMyCharacterLv()
    {
        m_LabelMyCharacterLv.text = string.Empty;
        // Example: lv 45 shows as "Lv.45" and gd_lv 12 as "(GD Lv.12)". The user-side setters use
        // the same formats.
        m_LabelMyCharacterLv.text = string.Format("Lv.{0}", m_myTranscendPartyData.lv);
    }

    private void SetMyGuardianLv()
    {
        m_LabelMyGuardianLv.text = string.Empty;
        m_LabelMyGuardianLv.text = string.Format("(GD Lv.{0})", m_myTranscendPartyData.gd_lv);
    }

    private void SetMyCharacterName()
    {
        m_LabelMyCharacterName.text = string.Empty;
        m_LabelMyCharacterName.text = m_myTranscendPartyData.nick;
    }

    /// <summary>
    /// Mirrors SetMyCharacterImage for the second member, with the same early return on an empty
    /// icon name.
    /// </summary>
    public void SetUserCharacterImage()
    {
        Character pData = EodGameDatascriptManager.Get.CharacterTable.GetData(m_userTranscendPartyData.char_code);

        if (pData != null)
        {
            if (pData.iconImageName == string.Empty)
            {
                return;
            }

            m_UserClassImage.spriteName = pData.iconImageName;
        }
        else
        {
            
        }
    }

    private void SetUserCharacterLv()
    {
        m_LabelUserCharacterLv.text = string.Empty;
        m_LabelUserCharacterLv.text = string.Format("Lv.{0}", m_userTranscendPartyData.lv);
    }

    private void SetUserGuardianLv()
    {
        m_LabelUserGuardianLv.text = string.Empty;
        m_LabelUserGuardianLv.text = string.Format("(GD Lv.{0})", m_userTranscendPartyData.gd_lv);
    }

    private void SetUserCharacterName()
    {
        m_LabelUserCharacterName.text = string.Empty;
        m_LabelUserCharacterName.text = m_userTranscendPartyData.nick; 
    }

    #endregion
    
    #region 버튼 이벤트
    public void OnClickClose()
    {
        if (Input.touchCount > 1)
        {
            return;
        }
    }

    #endregion
}
