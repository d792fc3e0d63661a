using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using UnityEngine;

/// <summary>
/// UI 대전 전투 클래스
/// </summary>
public sealed class EodUIPvPBattle : EodUIBase
{
    /// <summary>
    /// 내 캐릭터 정보
    /// </summary>
    public CharacterInfo m_MyCharacterInfo = null;

    /// <summary>
    /// UI상 보이는 유저 캐릭터 정보
    /// </summary>
    public CharacterInfo m_UserCharacterInfo = null;

    /// <summary>
    /// 일시정지 팝업
    /// </summary>
    public GameObject m_PausePopup = null;

    /// <summary>
    /// 나의 직업 아이콘
    /// </summary>
    public UISprite m_MyClassIcon = null;

    /// <summary>
    /// 유저 직업 아이콘
    /// </summary>
    public UISprite m_UserClassIcon = null;

    /// <summary>
    /// 나의 랭킹 아이콘
    /// </summary>
    public UISprite m_MyRankingIcon = null;

    /// <summary>
    /// 유저 랭킹 아이콘
    /// </summary>
    public UISprite m_UserRankingIcon = null;

    /// <summary>
    /// 나의 캐릭터 Hp바
    /// </summary>
    public UISlider m_MyCharacterHpBar = null;

    /// <summary>
    /// 유저 캐릭터 Hp바
    /// </summary>
    public UISlider m_UserCharacterHpBar = null;

    /// <summary>
    /// 전투 제한 시간
    /// </summary>
    public UILabel m_LabelLimitedTime = null;

    /// <summary>
    /// UI상에 보이는 내 캐릭터 레벨
    /// </summary>
    public UILabel m_LabelMyCharacterLv = null;

    /// <summary>
    /// UI상에 보이는 내 가디언 캐릭터 레벨
    /// </summary>
    public UILabel m_LabelMyGuardianLv = null;

    /// <summary>
    /// 나의 캐릭터 이름
    /// </summary>
    public UILabel m_LabelMyCharacterName = null;

    /// <summary>
    /// 유저 캐릭터 레벨
    /// </summary>
    public UILabel m_LabelUserCharacterLv = null;

    /// <summary>
    /// 유저 가디언 캐릭터 레벨
    /// </summary>
    public UILabel m_LabelUserGuardianLv = null;

    /// <summary>
    /// 유저 캐릭터 이름
    /// </summary>
    public UILabel m_LabelUserCharacterName = null;

    /// <summary>
    /// 나의 캐릭터 Hp텍스트
    /// </summary>
    public UILabel m_LabelMyCharacterHp = null;

    /// <summary>
    /// 유저 캐릭터 Hp텍스트
    /// </summary>
    public UILabel m_LabelUserCharacterHp = null;

    /// <summary>
    /// 일시 정지 타이틀 텍스트
    /// </summary>
    public UILabel m_LabelPauseTitle = null;

    /// <summary>
    /// 게임 이어하기 버튼 텍스트
    /// </summary>
    public UILabel m_LabelBtnGamePlay = null;

    /// <summary>
    /// 게임 포기버튼 텍스트
    /// </summary>
    public UILabel m_LabelBtnGameOut = null;

    /// <summary>
    /// 게임 제한 시간
    /// </summary>
    public float m_fPvPLimitedMaxTime = 0;

    /// <summary>
    /// 게임 시작 시점 시간
    /// </summary>
    public float m_fPvPLimitedNowTime = 0;

    /// <summary>
    /// 나의 캐릭터 최대 HP
    /// </summary>
    public float m_MyCharacterMaxHP = 0.0f;

    /// <summary>
    /// 유저 캐릭터 최대 HP
    /// </summary>
    public float m_UserCharacterMaxHP = 0.0f;

    /// <summary>
    /// 나의 캐릭터 남아있는 HP
    /// </summary>
    public float m_MyCharacterRemainedHP = 0;

    /// <summary>
    /// 유저 캐릭터 남아있는 HP
    /// </summary>
    public float m_UserCharacterRemainedHP = 0;

    /// <summary>
    /// 스코어 시작 체크
    /// </summary>
    public bool m_CheckGameStar = false;

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
        // 게임 스타트
        if (m_CheckGameStar && !m_PausePopup.activeSelf)
        {
            // Elapsed time is counted up from zero rather than down, so the timer only advances
            // while the screen is visible, the match flag is set and the pause popup is closed.
            m_fPvPLimitedNowTime += Time.deltaTime;

            // The comparison is >= because frame deltas rarely land exactly on the limit; the
            // frame that crosses it ends the match.
            if (m_fPvPLimitedNowTime >= m_fPvPLimitedMaxTime)
            {
                // The flag is cleared before the result is handled so that later frames cannot
                // call SetGameResult a second time.
                m_CheckGameStar = false;
                m_fPvPLimitedMaxTime = 0;

                // 전투 종료 처리
                SetGameResult();
            }
        }
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public void Initialize()
    {
        InitializeText();
        ActivePausePopup(false);

        // Initialize leaves the timer stopped; SetVisible(true) is what starts it, once both
        // fighters' info has been filled in.
        m_CheckGameStar = false;
        // The match limit is reset to 3 seconds on every Initialize, replacing any value set in
        // the inspector.
        m_fPvPLimitedMaxTime = 3f;
        m_fPvPLimitedNowTime = 0f;

        // Both rank icons start hidden; each one is shown again only if its rank grade is above
        // zero.
        ActiveMyRankingIcon(false);
        ActiveUserRankingIcon(false);
    }

    /// <summary>
    /// 텍스트 초기화
    /// </summary>
    private void InitializeText()
    {
        // Every label is blanked first so that text from a previous match never stays on screen
        // when a lookup below leaves a label untouched.
        m_LabelLimitedTime.text = string.Empty;

        m_LabelMyCharacterLv.text = string.Empty;
        m_LabelMyGuardianLv.text = string.Empty;
        m_LabelMyCharacterName.text = string.Empty;
        m_LabelUserCharacterLv.text = string.Empty;
        m_LabelUserGuardianLv.text = string.Empty;
        m_LabelUserCharacterName.text = string.Empty;

        m_LabelPauseTitle.text = string.Empty;
        m_LabelBtnGamePlay.text = string.Empty;
        m_LabelBtnGameOut.text = string.Empty;

        // The pause menu texts come from the text table in the current language, so they change
        // when the language setting changes.
        m_LabelPauseTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21146);
        m_LabelBtnGamePlay.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21144);
        m_LabelBtnGameOut.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21145);
    }

    /// <summary>
    /// 팝업 열기
    /// </summary>
    /// <param name="bCheck"></param>
    private void ActivePausePopup(bool bCheck)
    {
        NGUITools.SetActive(m_PausePopup, bCheck);
    }

    /// <summary>
    /// 나의 랭킹 이미지 변경
    /// </summary>
    /// <param name="bCheck"> 체크 변경</param>
    public void ActiveMyRankingIcon(bool bCheck)
    {
        NGUITools.SetActive(m_MyRankingIcon.gameObject, bCheck);
    }

    /// <summary>
    /// 유저 랭킹 이미지 변경
    /// </summary>
    /// <param name="bCheck"> 체크 변경</param>
    public void ActiveUserRankingIcon(bool bCheck)
    {
        NGUITools.SetActive(m_UserRankingIcon.gameObject, bCheck);
    }

    #region SetUI

    /// <summary>
    /// Ui보이기 재설정
    /// </summary>
    /// <param name="visible"></param>
    public override void SetVisible(bool visible)
    {
        // The base class changes visibility before the screen is reset and filled, so the reset
        // always runs on a screen that is already shown.
        base.SetVisible(visible);

        // ui를 보여줄때 세팅
        if (visible)
        {
            // The order matters here: Initialize blanks the labels and resets the timer,
            // SetEodPvPBattle fills them, and only then does the countdown begin.
            Initialize();
            SetEodPvPBattle();
            m_CheckGameStar = true;
        }
    }

    /// <summary>
    /// 전투 제한 시간 세팅
    /// </summary>
    /// <param name="nTime">시간</param>
    public void SetLimiteTime(int nTime)
    {
        m_LabelLimitedTime.text = nTime.ToString();
    }

    #region Initialize

    /// <summary>
    /// Pvp전투 UI셋팅
    /// </summary>
    public void SetEodPvPBattle()
    {
        // 캐릭터 정보 셋팅
        m_MyCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        // If the selected character cannot be found, its side of the screen is left blank instead
        // of throwing.
        if (m_MyCharacterInfo != null)
        {
            SetMyCharacterInfo();
        }

        // 유저 캐릭터 정보 셋팅
        m_UserCharacterInfo = EodDataManager.Get.GetPvPUerCharacter();

        // The opponent side is filled on its own, so a missing opponent leaves only its half
        // empty.
        if (m_UserCharacterInfo != null)
        {
            SetUserCharacterInfo();
        }
    }
    
    /// <summary>
    /// 게임 종료
    /// </summary>
    public void SetGameResult()
    {
        // 전투 시간 만료시
        if (m_MyCharacterMaxHP == m_UserCharacterMaxHP)
        {
        }
    }

    /// <summary>
    /// 나의 캐릭터 HP등 정보 설정
    /// </summary>
    public void SetMyCharacterInfo()
    {
        SetMyCharacterLevel();
        SetMyCharacterName();
        // GeneralTypeCode is a key in the character table, and the class icon comes from the row
        // it finds.
        SetMyClass(m_MyCharacterInfo.GeneralTypeCode);
        SetMyRankingImage();
    }

    /// <summary>
    /// 레벨 셋팅
    /// </summary>
    public void SetMyCharacterLevel()
    {
        m_LabelMyCharacterLv.text = string.Empty;
        m_LabelMyGuardianLv.text = string.Empty;

        m_LabelMyCharacterLv.text = string.Format("Lv.{0}", m_MyCharacterInfo.Level);
        m_LabelMyGuardianLv.text = string.Format("GD Lv.{0}", m_MyCharacterInfo.GuardianLevel);
    }

    /// <summary>
    /// 이름 셋팅
    /// </summary>
    public void SetMyCharacterName()
    {
        m_LabelMyCharacterName.text = string.Empty;
        m_LabelMyCharacterName.text = m_MyCharacterInfo.Name;
    }

    /// <summary>
    /// 직업 셋팅
    /// </summary>
    /// <param name="GeneralTypeCode">Character DT에 GeneralTypeCode</param>
    public void SetMyClass(int GeneralTypeCode)
    {
        PelveBex.EvilOfDarkness.GameDatascript.Character character = EodGameDatascriptManager.Get.CharacterTable.GetData(GeneralTypeCode);

        // If the code has no row in the character table, the icon keeps its previous sprite.
        if (character == null)
        {
            return;
        }
        m_MyClassIcon.spriteName = character.iconImageName;
        // MakePixelPerfect resizes the sprite to its native pixel size, so icons with different
        // dimensions keep their real proportions.
        m_MyClassIcon.MakePixelPerfect();
    }

    /// <summary>
    /// 랭킹 이미지 셋팅
    /// </summary>
    private void SetMyRankingImage()
    {
        // The icon is hidden first so that it stays hidden when the rank row or image row is
        // missing, even though the grade is above zero.
        ActiveMyRankingIcon(false);

        if (m_MyCharacterInfo.MyPvPRankInfoData.Grade > 0)
        {
            ActiveMyRankingIcon(true);

            // Grade is cast to int because the ranking table is looked up by an int grade.
            PVPRanking pvpRank = EodGameDatascriptManager.Get.PVPRankingTable.GetRankGrade((int)m_MyCharacterInfo.MyPvPRankInfoData.Grade);

            if (pvpRank != null)
            {
                Image img = EodGameDatascriptManager.Get.ImageTable.GetData(pvpRank.iconImageCode);

                if (img != null)
                {
                    SetMyRankingIcoonImage(img.atlasName, img.fileName);
                }
                else
                {
                }
            }
            else
            {
            }
        }
        else
        {
            ActiveMyRankingIcon(false);
        }
    }

    /// <summary>
    /// 랭킹 이미지 변경
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="fileName"></param>
    private void SetMyRankingIcoonImage(string filePath, string fileName)
    {
        // The atlas is set before the sprite name, because NGUI looks up the sprite name in
        // whatever atlas is currently assigned.
        m_MyRankingIcon.atlas = EodDataManager.Get.GetAtlas(filePath);
        m_MyRankingIcon.spriteName = fileName;
    }

    /// <summary>
    /// 유저 캐릭터 HP등 정보 설정
    /// </summary>
    public void SetUserCharacterInfo()
    {
        SetUserCharacterLevel();
        SetUserCharacterName();
        SetUserClass(m_UserCharacterInfo.GeneralTypeCode);
        SetUserRankingImage();
    }

    /// <summary>
    /// 유저 레벨 셋팅
    /// </summary>
    public void SetUserCharacterLevel()
    {
        m_LabelUserCharacterLv.text = string.Empty;
        m_LabelUserGuardianLv.text = string.Empty;

        m_LabelUserCharacterLv.text = string.Format("Lv.{0}", m_UserCharacterInfo.Level);
        m_LabelUserGuardianLv.text = string.Format("GD Lv.{0}", m_UserCharacterInfo.GuardianLevel);
    }

    /// <summary>
    /// 유저 이름 셋팅
    /// </summary>
    public void SetUserCharacterName()
    {
        m_LabelUserCharacterName.text = string.Empty;
        m_LabelUserCharacterName.text = m_UserCharacterInfo.Name;
    }

    /// <summary>
    /// 유저 캐릭터 직업
    /// </summary>
    /// <param name="GeneralTypeCode"></param>
    public void SetUserClass(int GeneralTypeCode)
    {
        PelveBex.EvilOfDarkness.GameDatascript.Character character = EodGameDatascriptManager.Get.CharacterTable.GetData(GeneralTypeCode);

        if (character == null)
        {
            return;
        }
        m_UserClassIcon.spriteName = character.iconImageName;
        m_UserClassIcon.MakePixelPerfect();
    }

    /// <summary>
    /// 유저 랭킹 이미지 셋팅
    /// </summary>
    private void SetUserRankingImage()
    {
        ActiveUserRankingIcon(false);

        // This reads the opponent's rank grade, so the opponent icon shows the opponent's own
        // grade.
        if (m_UserCharacterInfo.MyPvPRankInfoData.Grade > 0)
        {
            ActiveUserRankingIcon(true);

            PVPRanking pvpRank = EodGameDatascriptManager.Get.PVPRankingTable.GetRankGrade((int)m_UserCharacterInfo.MyPvPRankInfoData.Grade);

            if (pvpRank != null)
            {
                Image img = EodGameDatascriptManager.Get.ImageTable.GetData(pvpRank.iconImageCode);

                if (img != null)
                {
                    SetUserRankingIcoonImage(img.atlasName, img.fileName);
                }
                else
                {
                }
            }
            else
            {
            }
        }
        else
        {
            ActiveUserRankingIcon(false);
        }
    }

    /// <summary>
    /// 랭킹 이미지 변경
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="fileName"></param>
    private void SetUserRankingIcoonImage(string filePath, string fileName)
    {
        m_UserRankingIcon.atlas = EodDataManager.Get.GetAtlas(filePath);
        m_UserRankingIcon.spriteName = fileName;
    }
    #endregion

    #region HP/HP바 관련
    /// <summary>
    /// HP셋팅
    /// </summary>
    /// <param name="fMyHP">나의 HP</param>
    public void SetMyCharacterDecreaseHP(float fMyHP)
    {
        // The argument is the damage taken, not the new HP. The value is clamped at 0 so the bar
        // and label never go negative.
        m_MyCharacterRemainedHP -= fMyHP;

        if (m_MyCharacterRemainedHP <= 0)
        {
            m_MyCharacterRemainedHP = 0;
        }

        SetMyCharacterHPBar();
    }

    /// <summary>
    /// 나의 HP reset
    /// </summary>
    /// <param name="fUserHP">나의 HP</param>
    public void SetMyHPReset(float fUserHP)
    {
        // This sets the remaining HP directly; the maximum is unchanged, so a value above the
        // maximum pushes the bar past full.
        m_MyCharacterRemainedHP = fUserHP;
        SetMyCharacterHPBar();
    }

    /// <summary>
    /// HP셋팅
    /// </summary>
    /// <param name="fUserHP">유저 HP</param>
    public void SetUserCharacterDecreaseHP(float fUserHP)
    {
        m_UserCharacterRemainedHP -= fUserHP;

        if (m_UserCharacterRemainedHP <= 0)
        {
            m_UserCharacterRemainedHP = 0;
        }

        SetUserCharacterHPBar();
    }

    /// <summary>
    /// 유저 HP reset
    /// </summary>
    /// <param name="fUserHP">유저 HP</param>
    public void SetUserHPReset(float fUserHP)
    {
        m_UserCharacterRemainedHP = fUserHP;
        SetUserCharacterHPBar();
    }

    /// <summary>
    /// 나의 캐릭터 HP바 셋팅
    /// </summary>
    public void SetMyCharacterHPBar()
    {
        // The bar fill is remaining / max, for example 300 / 1200 = 0.25. If max is still 0 the
        // division gives NaN or infinity, so SetMyCharacterHp must be called first.
        float fHpPercent = m_MyCharacterRemainedHP / m_MyCharacterMaxHP;
        m_MyCharacterHpBar.value = fHpPercent;
        // Only the maximum is truncated to int; the remaining HP keeps any fraction, so the label
        // can read "250.5 / 1200".
        m_LabelMyCharacterHp.text = m_MyCharacterRemainedHP.ToString() + " / " + ((int)m_MyCharacterMaxHP).ToString();
    }

    /// <summary>
    /// 유저 캐릭터 HP바 셋팅
    /// </summary>
    public void SetUserCharacterHPBar()
    {
        float fHpPercent = m_UserCharacterRemainedHP / m_UserCharacterMaxHP;
        m_UserCharacterHpBar.value = fHpPercent;
        m_LabelUserCharacterHp.text = m_UserCharacterRemainedHP.ToString() + " / " + ((int)m_UserCharacterMaxHP).ToString();
    }

    /// <summary>
    /// 실제 캐릭터 HP셋팅
    /// </summary>
    /// <param name="fHP">HP</param>
    public void SetMyCharacterHp(float fHP)
    {
        // Remaining and maximum are both set to the same value, which starts a fighter at full
        // health. The bar itself is not redrawn here.
        m_MyCharacterRemainedHP = fHP;
        m_MyCharacterMaxHP = fHP;
        m_LabelMyCharacterHp.text = fHP.ToString() + " / " + fHP.ToString();
        // This second assignment overwrites the first one, so the label ends up without spaces
        // around the slash.
        m_LabelMyCharacterHp.text = string.Format("{0}/{1}", m_MyCharacterRemainedHP, m_MyCharacterMaxHP);
    }

    /// <summary>
    /// 유저 캐릭터 HP셋팅
    /// </summary>
    /// <param name="fHP">HP</param>
    public void SetUserCharacterHp(float fHP)
    {
        m_UserCharacterRemainedHP = fHP;
        m_UserCharacterMaxHP = fHP;
        m_LabelUserCharacterHp.text = fHP.ToString() + " / " + fHP.ToString();
        m_LabelUserCharacterHp.text = string.Format("{0}/{1}", m_UserCharacterRemainedHP, m_UserCharacterMaxHP);
    }
    #endregion
    #endregion

    #region OnClick
    /// <summary>
    /// 뒤로가기
    /// </summary>
    public void OnGotoBack()
    {
        SetVisible(false);
    }

    /// <summary>
    /// 전투 일시정지
    /// </summary>
    public void OnClickGamePause()
    {
        ActivePausePopup(true);
    }

    /// <summary>
    /// 전투 계속하기
    /// </summary>
    public void OnClickGamePlay()
    {
        ActivePausePopup(false);
    }

    /// <summary>
    /// 전투 포기
    /// </summary>
    public void OnClickGameOut()
    {
        // 게임 종료 Server에 보여줄 정보 입력
        EodRankServerManager.Get.SetPvPResulPlayerInfo(2);

        // 씬이동
        EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.TOWNMAP, eInGameMode.Normal);
    }
    #endregion
}
