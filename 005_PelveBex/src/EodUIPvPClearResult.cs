using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine;

/// <summary>
/// UI PVP승리 결과창
/// </summary>
public sealed class EodUIPvPClearResult : EodUIBase
{
    /// <summary>
    /// 캐릭터의 PvP정보
    /// </summary>
    public MyPvPRankInfo m_myPvPRankInfoData = null;

    /// <summary>
    /// 승리 -Victory / 패배 -defeat 타이틀
    /// </summary>
    public UILabel m_labelMainTitle = null;

    /// <summary>
    /// PvP전적
    /// </summary>
    public UILabel m_labelPvPRecord = null;

    /// <summary>
    /// 리그포인트(결과창)
    /// </summary>
    public UILabel m_labelLeaguePointResul = null;

    /// <summary>
    /// 획득한 점수
    /// </summary>
    public UILabel m_labelGetPoint = null;

    /// <summary>
    /// 리그 포인트(결과창) 수치
    /// </summary>
    public UILabel m_labelLeaguePointResulValue = null;

    /// <summary>
    /// 증가된 리그 포인트(결과창) 수치
    /// </summary>
    public UILabel m_labelLeaguePointAddValue = null;

    /// <summary>
    /// 승리 보너스 수치
    /// </summary>
    public UILabel m_labelWinPointValue = null;

    /// <summary>
    /// 연승 보너스 수치
    /// </summary>
    public UILabel m_labelConsecutiveWinPointValue = null;

    #region Left
    /// <summary>
    /// 전적(승패) 텍스트
    /// </summary>
    public UILabel m_labelScoreDesc = null; 

    /// <summary>
    /// 연승 기록 텍스트
    /// </summary>
    public UILabel m_labelNowConsecutiveWinDesc = null;

    /// <summary>
    /// 최고 연승 기록 텍스트
    /// </summary>
    public UILabel m_labelMaxConsecutiveWinDesc = null;

    /// <summary>
    /// 순위 텍스트
    /// </summary>
    public UILabel m_labelLeagueRankingDesc = null;

    /// <summary>
    /// 리그 포인트 텍스트
    /// </summary>
    public UILabel m_labelLeaguePointDesc = null; 
    #endregion

    #region Right
    /// <summary>
    /// 전적(승패) 수치
    /// </summary>
    public UILabel m_labelScoreValue = null;

    /// <summary>
    /// UI의 결과에 연승 기록 수치
    /// </summary>
    public UILabel m_labelNowConsecutiveWinValue = null;

    /// <summary>
    /// 최고 연승 기록 수치
    /// </summary>
    public UILabel m_labelMaxConsecutiveWinValue = null;

    /// <summary>
    /// 순위 수치
    /// </summary>
    public UILabel m_labelLeagueRankingValue = null;

    /// <summary>
    /// 리그 포인트 수치
    /// </summary>
    public UILabel m_labelLeaguePointValue = null;
    #endregion

    /// <summary>
    /// 마을로 이동 버튼 텍스트
    /// </summary>
    public UILabel m_labelBtnGoToTown = null;

    /// <summary>
    /// 다시 한번 버튼 텍스트
    /// </summary>
    public UILabel m_labelBtnGameRePlay = null;

    /// <summary>
    ///  전투 승리 결과값
    /// </summary>
    public int m_pvpClearResult = 0;

    /// <summary>
    /// 결과 확인 버튼 이벤트
    /// </summary>
    public System.Action OnConfirm;

    /// <summary>
    /// 다시 도전! 버튼 이벤트
    /// </summary>
    public System.Action OnRetry;

    /// <summary>
    /// 마을로 돌아가기 버튼 이벤트
    /// </summary>
    public System.Action OnStageSelect;

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public void Initialize()
    {
        // Alpha is set back to 1 because OnClickStageSelect fades the panel to 0, and without this
        // the panel would reappear invisible.
        SetAlpha(1f);
        InitializeText();
    }

    /// <summary>
    /// 텍스트 초기화
    /// </summary>
    private void InitializeText()
    {
        m_labelMainTitle.text = string.Empty;
        m_labelPvPRecord.text = string.Empty;
        m_labelLeaguePointResul.text = string.Empty;
        m_labelGetPoint.text = string.Empty;

        m_labelLeaguePointResulValue.text = string.Empty;
        m_labelLeaguePointAddValue.text = string.Empty;
        m_labelWinPointValue.text = string.Empty;
        m_labelConsecutiveWinPointValue.text = string.Empty;

        m_labelScoreDesc.text = string.Empty;
        m_labelNowConsecutiveWinDesc.text = string.Empty;
        m_labelMaxConsecutiveWinDesc.text = string.Empty;
        m_labelLeagueRankingDesc.text = string.Empty;
        m_labelLeaguePointDesc.text = string.Empty;

        // The value labels default to "-" so that if the server update never arrives they show a
        // placeholder instead of old numbers.
        m_labelScoreValue.text = "-";
        m_labelNowConsecutiveWinValue.text = "-";
        m_labelMaxConsecutiveWinValue.text = "-";
        m_labelLeagueRankingValue.text = "-";
        m_labelLeaguePointValue.text = "-";

        m_labelBtnGoToTown.text = string.Empty;
        m_labelBtnGameRePlay.text = string.Empty;

        m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21321);
        m_labelPvPRecord.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21309);
        m_labelLeaguePointResul.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21322);
        m_labelGetPoint.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21323);
        m_labelScoreDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21310);
        m_labelNowConsecutiveWinDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21311);
        m_labelMaxConsecutiveWinDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21312);
        m_labelLeagueRankingDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21313);
        m_labelLeaguePointDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21314);        

        m_labelBtnGoToTown.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21325);
        m_labelBtnGameRePlay.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21326);
    }

    /// <summary>
    /// UI 보이기
    /// </summary>
    /// <param name="visible"></param>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible)
        {
            // Only the static texts are reset here; SetPvPClearResultInformation must be called
            // after this to fill in the numbers, or this reset would wipe them.
            Initialize();
        }
    }

    /// <summary>
    /// PvP승패 UI 셋팅
    /// </summary>
    public void SetPvPClearResultInformation(int nResult)
    {
        // The result code is stored first because SetGetLeaguePoint reads it; a value of 1 means a
        // win.
        m_pvpClearResult = nResult;

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (characterInfo != null)
        {
            if (characterInfo.MyPvPRankInfoData != null)
            {
                // The null check on the copied field repeats the check just above it, so it is
                // always true.
                m_myPvPRankInfoData = characterInfo.MyPvPRankInfoData;

                if (m_myPvPRankInfoData != null)
                {
                    // 결과창 점수 셋팅
                    SetResultLeaguePoint();
                }

                // 전투 완료 후 서버에서 받아온 갱신된 정보가 있으면 갱신
                if (EodRankServerManager.Get.m_nowPvPUpdateInfoData != null)
                {
                    // Each of these setters decides whether to show "-" using the server update,
                    // and the number it shows comes from the server update too.
                    SetAddLeaguePoint();
                    SetScore();
                    SetNowConsecutiveWin();
                    SetMaxConsecutiveWin();
                    SetLeagueRanking();
                    SetLeaguePoint();
                    SetGetLeaguePoint();
                }
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// 결과창에 리그 포인트 셋팅
    /// </summary>
    public void SetResultLeaguePoint()
    {
        m_labelLeaguePointResulValue.text = string.Empty;
        m_labelLeaguePointResulValue.text = m_myPvPRankInfoData.PvP_Point.ToString();
    }

    /// <summary>
    /// 리그 포인트 추가
    /// </summary>
    public void SetAddLeaguePoint()
    {
        m_labelLeaguePointAddValue.text = string.Empty;
        // The added amount shows bonus_point from the server update, and it is always written with
        // a leading "+".
        m_labelLeaguePointAddValue.text = string.Format("(+{0})", EodRankServerManager.Get.m_nowPvPUpdateInfoData.bonus_point);
    }

    /// <summary>
    /// 전적(승패)
    /// </summary>
    public void SetScore()
    {
        m_labelScoreValue.text = "-";

        // The win/loss string only appears once the updated win count is above zero. With zero wins
        // the label shows "-", even if there are losses.
        if (EodRankServerManager.Get.m_nowPvPUpdateInfoData.win_tot > 0)
        {
            // The text table entry is a format string that takes the total wins as {0} and the
            // total losses as {1}.
            string str = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21140),
                EodRankServerManager.Get.m_nowPvPUpdateInfoData.win_tot, EodRankServerManager.Get.m_nowPvPUpdateInfoData.loss_tot);

            m_labelScoreValue.text = str;
        }
        else
        {
            m_labelScoreValue.text = "-";
        }
    }

    /// <summary>
    /// 현재 연승 수치
    /// </summary>
    public void SetNowConsecutiveWin()
    {
        m_labelNowConsecutiveWinValue.text = "-";

        if (EodRankServerManager.Get.m_nowPvPUpdateInfoData.win_continue_cur > 0)
        {
            // The number comes first and the localized unit text is appended straight after it,
            // with no space in between.
            m_labelNowConsecutiveWinValue.text = string.Format("{0}{1}",
                EodRankServerManager.Get.m_nowPvPUpdateInfoData.win_continue_cur, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21320));
        }
        else
        {
            m_labelNowConsecutiveWinValue.text = "-";
        }
    }

    /// <summary>
    /// 현재 최고 연승 수치
    /// </summary>
    public void SetMaxConsecutiveWin()
    {
        m_labelMaxConsecutiveWinValue.text = "-";

        if (EodRankServerManager.Get.m_nowPvPUpdateInfoData.win_continue_max > 0)
        {
            m_labelMaxConsecutiveWinValue.text = string.Format("{0}{1}",
                EodRankServerManager.Get.m_nowPvPUpdateInfoData.win_continue_max, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21320));
        }
        else
        {
            m_labelMaxConsecutiveWinValue.text = "-";
        }
    }

    /// <summary>
    /// 리그 순위 수치
    /// </summary>
    public void SetLeagueRanking()
    {
        m_labelLeagueRankingValue.text = "-";

        // An updated rank number of 0 or less means the player is unranked, so "-" is shown.
        if (EodRankServerManager.Get.m_nowPvPUpdateInfoData.rank_no > 0)
        {
            m_labelLeagueRankingValue.text = string.Format("{0}{1}",
                EodRankServerManager.Get.m_nowPvPUpdateInfoData.rank_no, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21137));
        }
        else
        {
            m_labelLeagueRankingValue.text = "-";
        }
    }

    /// <summary>
    /// 리그 포인트 수치
    /// </summary>
    public void SetLeaguePoint()
    {
        m_labelLeaguePointValue.text = "-";

        if (EodRankServerManager.Get.m_nowPvPUpdateInfoData.point > 0)
        {
            m_labelLeaguePointValue.text = string.Format("{0}{1}",
                EodRankServerManager.Get.m_nowPvPUpdateInfoData.point, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21138));
        }
        else
        {
            m_labelLeaguePointValue.text = "-";
        }
    }

    /// <summary>
    /// 획득한 점수 수치
    /// </summary>
    public void SetGetLeaguePoint()
    {
        // 승리 획득점수 초기화
        m_labelWinPointValue.text = string.Empty;

        // 연승 보너스 점수 초기화
        m_labelConsecutiveWinPointValue.text = string.Empty;

        int nWinPoint = 0;
        int nBounsPoint = 0;

        // 이김 상황일때
        if (m_pvpClearResult == 1)
        {
            nWinPoint = EodRankServerManager.Get.m_nowPvPUpdateInfoData.win_point;

            // 현재 연승전적이 1승이상일때만 보너스 점수 부여
            if (m_myPvPRankInfoData.Win_Continue_Cur > 0)
            {
                nBounsPoint = EodRankServerManager.Get.m_nowPvPUpdateInfoData.bonus_point;
            }
        }
        else
        {
            nWinPoint = 0;
            nBounsPoint = 0;
        }

        m_labelWinPointValue.text = string.Format("{0} +{1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21324), nWinPoint);
        m_labelConsecutiveWinPointValue.text = string.Format("{0} +{1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21320), nBounsPoint);
    }
    #region OnClick
    /// <summary>
    /// 결과 확인 버튼 클릭
    /// </summary>
    public void OnClickConfirm()
    {
        if (OnConfirm != null)
        {
            OnConfirm();
        }
    }

    /// <summary>
    /// 다시 도전하기 버튼 클릭
    /// </summary>
    public void OnClickRetry()
    {
        if (OnRetry != null)
        {
            OnRetry();
        }
    }

    /// <summary>
    /// 마을로 돌아가기 버튼(잠시마을에서 대기)
    /// </summary>
    public void OnClickStageSelect()
    {
        // The fade and camera culling only happen when a handler is registered; with no handler,
        // clicking does nothing at all.
        if (OnStageSelect != null)
        {
            SetAlpha(0f);
            // The map culling is turned off before the handler runs, so the scene is not drawn
            // behind the panel during the transition.
            EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Nothing);

            OnStageSelect();
        }
    }

    /// <summary>
    /// 결과 팝업 닫기 클릭
    /// </summary>
    public void OnClickClose()
    {
        // 멀티터치를 체크한다.
        if (Input.touchCount > 1)
        {
            return;
        }

        SetVisible(false);
    }
    #endregion
}
