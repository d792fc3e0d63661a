/*
 * Shows a player's season record for the selected occupation war mode and starts matching from
 * there, either by creating a room or by joining one. Showing the window calls Initialize, which
 * resets labels and state, selects a default mode and sends the first record request to the rank
 * server. Update resends that request on a timer until ReceiveOccupationWarRecord stores the three
 * records and refreshes the labels. Each mode click rewrites the title, record values, button
 * visibility and team size. The create and join handlers check the entry currency, open the
 * matching UI and then remove this window.
 */
using System.Collections.Generic;
using UnityEngine;

using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;

/// <summary>
/// ChallengeWindow에서 Occupation_war Window 연결, Occupation_war Mode 설정 Window
/// </summary>
public sealed class EodUIOccupationWarWindow : EodUIBase
{
	public UnityEngine.GameObject m_btnMakeRoom;				// 직접 방만들기
	public UnityEngine.GameObject m_btnEntrance;				// 입장 버튼
	

	public UILabel m_labelMainTitle;							// 세력전 타이틀
	/// <summary>
	/// Slots are matched by their m_eOccupationWarMode value, so SetOccupationWindow can light up
	/// the default mode's slot without knowing its position in the list.
	/// </summary>
	public List<EodUIOccupationWarModeSlot> m_occupationWarModeSlotList = new List<EodUIOccupationWarModeSlot>(); // 세력전 Mode Slot List

	public UILabel m_labelOccupationModeTitle;					// 세력전 Mode
	public UILabel m_labelOccupationScoreTitle;					// 세력 점수
	public UILabel m_labelSeasonScoreTitle;						// 기간 전적 
	public UILabel m_labelLabelOccupationWarRewardTitle;		// 전투 보상
	public UILabel m_labelSeasonAccumulationRewardTitle;		// 기간 누적 보상

	public UILabel m_labelBtnGetReward;							// 기간 누적 보상 받기 버튼 텍스트
	public UILabel m_labelBtnMakeRoom;							// 직접 방 만들기 버튼 텍스트
	public UILabel m_labelBtnEntrance;							// 입장하기 버튼 텍스트

	public UILabel m_labelSeasonScoreDesc;						// 시즌 점수
	public UILabel m_labelWinRateDesc;							// 승률
	public UILabel m_labelLabelMaxConsecutiveWinDesc;			// 최대 연승
	public UILabel m_labelLabelMaxKillCountDesc;				// 최대 처치 수
	public UILabel m_labelKillCountDesc;						// 처치 수
	public UILabel m_labelKillCountAverageDesc;					// 처치 수 ( 평균 )
	public UILabel m_labelDeathCountDesc;						// 사망 수
	public UILabel m_labelDeathCountAverageDesc;				// 사망 수 ( 평균 )

	public UILabel m_labelSeasonScoreValue;						// 시즌 점수 Value
	public UILabel m_labelWinRateValue;							// 승률 Value
	public UILabel m_labelLabelMaxConsecutiveWinValue;			// 최대 연승 Value
	public UILabel m_labelLabelMaxKillCountValue;				// 최대 처치 수 Value
	public UILabel m_labelKillCountValue;						// 처치 수 Value
	public UILabel m_labelDeathCountValue;						// 사망 수 Value

	public UILabel m_labelSeasonAccumulationWinCountDesc;		// 시즌 누적 승수
	public UILabel m_labelSeasonAccumulationWinCountValue;		// 시즌 누적 승수 Value
	public UILabel m_labelSeasonAccumulationWinCountRewardValue;// 시즌 누적 승수 Reward Value


	/// <summary>
	/// Drives the title, the record values, the buttons and the team size; Initialize sets it to
	/// none and SetOccupationWindow then replaces it with the default mode.
	/// </summary>
	public eOccupationWarMode m_eSelectOccupationWarMode;		// 선택한 Occupation War Mode

	/// <summary>
	/// Holds the team size derived from the selected mode; it is copied to
	/// EodOccupationManager.TeamType and passed to the create and join commands.
	/// </summary>
	public  int			m_nSelectOccpationModeIndex = 2;								// (기본은 2v2) 2,3,4
	/// <summary>
	/// While true, Update resends the record request on a timer; SetOccupationWindow turns it on,
	/// and a reply or the resend limit turns it off.
	/// </summary>
	public  bool		m_checkSendRankSerOccupationRecord = false;				// Rank Server에서 전투전적을 받아오기 체크
	public  int			m_maxSendRankSerOccupationRecordCount = 3;				// 최대 전투전적을 받아오는 횟수
	public  int			m_nowSendRankSerOccupationRecordCount = 0;				// 현재까지 전투전적을 받아온 횟수
	public float		m_MaxWaitRankSerOccupationRecord = 3f;					// 3초 동안 ReceiveOccupationWarRecord 패킷 받을 때까지 대기
	public float		m_nowWaitRankSerOccupationRecord = 0f;					// 현재
	/// <summary>
	/// The three records stay null until a reply arrives, so the record labels show "-" until then.
	/// </summary>
	private WelraRel.OccupationRecord m_record_2vs2 = null;					// OccupationWarRecord 2V2
	private WelraRel.OccupationRecord m_record_3vs3 = null;					// OccupationWarRecord 3V3
	private WelraRel.OccupationRecord m_record_4vs4 = null;					// OccupationWarRecord 4V4

	/// <summary>
	/// Scratch stats for the selected mode, filled by SetOccupationWarRecordInfo and read only by
	/// SetOccupationWarRecordValue.
	/// </summary>
	public int			m_seasonWin			= 0;
	public int			m_seasonLost		= 0;
	public int			m_rateWinPer		= 0;
	public int			m_maxContinueWin	= 0;
	public int			m_maxKillCount		= 0;
	public int			m_killCount			= 0;
	public int			m_averageKillCount  = 0;
	public int			m_deathCount		= 0;
	public int			m_averageDeathCount = 0;

	void Awake()
	{
	}
	

	void Start()
	{
	}

	void Update()
	{
		// With the defaults, resends go out about 3, 6 and 9 seconds after the request is armed,
		// and then retrying stops.
		if( m_checkSendRankSerOccupationRecord == true )
		{
			m_nowWaitRankSerOccupationRecord += Time.deltaTime;

			if( m_nowWaitRankSerOccupationRecord >= m_MaxWaitRankSerOccupationRecord )
			{
				// Subtracting the interval instead of zeroing it keeps the overshoot of a long
				// frame, so later resends stay on the 3-second grid.
				m_nowWaitRankSerOccupationRecord -= m_MaxWaitRankSerOccupationRecord;
				SendRankingServerOccupationRecord();
				m_nowSendRankSerOccupationRecordCount++;

				// After the third resend the flag is cleared and every counter goes back to its
				// default, matching the reset in Initialize and ReceiveOccupationWarRecord.
				if( m_nowSendRankSerOccupationRecordCount >= m_maxSendRankSerOccupationRecordCount )
				{
					m_checkSendRankSerOccupationRecord			= false;
					m_nowSendRankSerOccupationRecordCount		= 0;
					m_maxSendRankSerOccupationRecordCount		= 3;
					m_nowWaitRankSerOccupationRecord			= 0f;
					m_MaxWaitRankSerOccupationRecord			= 3f;
				}
			}
		}
	}

	/// <summary>
	/// 직접방 만들기 버튼 활성화/비활성화 
	/// </summary>
	public void ActiveMakeRoomButton( bool bCheck )
	{
		NGUITools.SetActive( m_btnMakeRoom.gameObject, bCheck );
	}

	/// <summary>
	/// 입장하기 버튼 활성화/비활성화 
	/// </summary>
	public void ActiveEntranceButton( bool bCheck )
	{
		NGUITools.SetActive( m_btnEntrance.gameObject, bCheck );
	}

	/// <summary>
	/// Occupation War Mode Slot 모두를 활성화/비활성화
	/// </summary>
	public void ActiveAllOccupationWarModeSlot( bool bCheck )
	{
		// Shows or hides the selection marker on every slot; SetOccupationWindow clears them all
		// this way and then marks one.
		foreach( EodUIOccupationWarModeSlot temp in m_occupationWarModeSlotList )
		{
			temp.ActiveSelectObject( bCheck );
		}
	}

	/// <summary>
	/// Inititalize Occupation War Button
	/// </summary>
	public void Initialize()
	{
		// Labels are filled first so the default mode chosen at the end writes its title and
		// values over the placeholders.
		InitializeText();

		// Stops any retry left over from an earlier showing of the window.
		m_checkSendRankSerOccupationRecord			= false;
		m_nowSendRankSerOccupationRecordCount		= 0;
		m_maxSendRankSerOccupationRecordCount		= 3;
		m_nowWaitRankSerOccupationRecord			= 0f;
		m_MaxWaitRankSerOccupationRecord			= 3f;

		// Dropping old records means a reopened window shows "-" until a fresh reply arrives.
		m_record_2vs2 = null;
		m_record_3vs3 = null;
		m_record_4vs4 = null;

		InitOccupationModeSlotList();

		// The order matters: buttons and slots are hidden here, and SetOccupationWindow then turns
		// on only what the default mode allows.
		m_eSelectOccupationWarMode					= eOccupationWarMode.none;

		ActiveMakeRoomButton( false );
		ActiveEntranceButton( false );
		ActiveAllOccupationWarModeSlot( false );

		// Selects the default mode and sends the first record request.
		SetOccupationWindow();
	}

	/// <summary>
	/// 참조하는 모든 Text의 global Var를 초기화
	/// </summary>
	private void InitializeText()
	{
		// Every label is blanked before being filled, so any label the second block leaves alone
		// still ends up empty.
		m_labelMainTitle.text						= string.Empty;
		m_labelOccupationModeTitle.text				= string.Empty;
		m_labelOccupationScoreTitle.text			= string.Empty;
		m_labelSeasonScoreTitle.text				= string.Empty;
		m_labelLabelOccupationWarRewardTitle.text	= string.Empty;
		m_labelSeasonAccumulationRewardTitle.text	= string.Empty;
		m_labelBtnGetReward.text					= string.Empty;
		m_labelBtnMakeRoom.text						= string.Empty;
		m_labelBtnEntrance.text						= string.Empty;
		m_labelSeasonScoreDesc.text					= string.Empty;
		m_labelWinRateDesc.text						= string.Empty;
		m_labelLabelMaxConsecutiveWinDesc.text		= string.Empty;
		m_labelLabelMaxKillCountDesc.text			= string.Empty;
		m_labelKillCountDesc.text					= string.Empty;
		m_labelKillCountAverageDesc.text			= string.Empty;
		m_labelDeathCountDesc.text					= string.Empty;
		m_labelDeathCountAverageDesc.text			= string.Empty;
		m_labelSeasonScoreValue.text				= string.Empty;
		m_labelWinRateValue.text					= string.Empty;
		m_labelLabelMaxConsecutiveWinValue.text		= string.Empty;
		m_labelLabelMaxKillCountValue.text			= string.Empty;
		m_labelKillCountValue.text					= string.Empty;
		m_labelDeathCountValue.text					= string.Empty;
		m_labelSeasonAccumulationWinCountDesc.text  = string.Empty;
		m_labelSeasonAccumulationWinCountValue.text = string.Empty;
		m_labelSeasonAccumulationWinCountRewardValue.text = string.Empty;

		// Static captions come from the text table in the current language; the value labels get
		// the placeholder "-".
		m_labelMainTitle.text						= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81007 );
		m_labelOccupationModeTitle.text				= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81008 );
		m_labelOccupationScoreTitle.text			= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81009 );
		m_labelLabelOccupationWarRewardTitle.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81022 );
		m_labelSeasonAccumulationRewardTitle.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81023 );
		m_labelBtnGetReward.text					= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81027 );
		m_labelBtnMakeRoom.text						= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81028 );
		m_labelBtnEntrance.text						= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81029 );
		m_labelSeasonScoreDesc.text					= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81016 );
		m_labelWinRateDesc.text						= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81017 );
		m_labelLabelMaxConsecutiveWinDesc.text		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81018 );
		m_labelLabelMaxKillCountDesc.text			= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81019 );
		m_labelKillCountDesc.text					= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81020 );
		// The average captions are wrapped in brackets to match the "total[average]" layout used
		// by the kill and death value labels.
		m_labelKillCountAverageDesc.text			= string.Format("[{0}]", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81030 ) );
		m_labelDeathCountDesc.text					= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81021 );
		m_labelDeathCountAverageDesc.text			= string.Format("[{0}]", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81030 ) );
		m_labelSeasonScoreValue.text				= "-";
		m_labelWinRateValue.text					= "-";
		m_labelLabelMaxConsecutiveWinValue.text		= "-";
		m_labelLabelMaxKillCountValue.text			= "-";
		m_labelKillCountValue.text					= "-";
		m_labelDeathCountValue.text					= "-";
		m_labelSeasonAccumulationWinCountDesc.text  = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81024 );
		m_labelSeasonAccumulationWinCountValue.text = "-";
		m_labelSeasonAccumulationWinCountRewardValue.text = "-";
	}

	/// <summary>
	/// Occupation 모드 Slot 설정( 리스트 안에 있는 슬롯 초기화 )
	/// </summary>
	private void InitOccupationModeSlotList()
	{
		// Each slot sets itself up; this window only passes the call along.
		foreach( EodUIOccupationWarModeSlot temp in m_occupationWarModeSlotList )
		{
			temp.SetOccupationModeSlot();
		}
	}

	/// <summary>
	/// Visible 설정
	/// </summary>
	public override void SetVisible(bool visible)
	{
		// Initialize runs on every show, so each reopen resets the window and requests the record
		// again.
		base.SetVisible(visible);
		if (visible)
		{
			Initialize();
		}
	}

	/// <summary>
	/// Occupation War 윈도우 설정
	/// </summary>
	public void SetOccupationWindow()
	{
		// This default mode maps to team size 2 and to the 2vs2 record in the switches further
		// down.
		m_eSelectOccupationWarMode = eOccupationWarMode.oneLeagerThreeUnitHumanVsFiveUnitHuman;

		// Mode를 모두 비활성화
		ActiveAllOccupationWarModeSlot( false );

		// 2 Vs 2 모드 슬롯을 활성화
		foreach ( EodUIOccupationWarModeSlot temp in m_occupationWarModeSlotList )
		{
			// Every slot whose mode equals the default is marked, so a duplicate entry in the list
			// would also be marked.
			if( temp.m_eOccupationWarMode == eOccupationWarMode.oneLeagerThreeUnitHumanVsFiveUnitHuman )
			{
				temp.ActiveSelectObject( true );
			}
		}

		// Goes through the same path as a user click, so title, record values, buttons and
		// TeamType are set the same way as a manual selection.
		OnClickOccupationMode(m_eSelectOccupationWarMode);

		// Rank Sever에서 Occupation_war 전투 전적 받아오기
		m_checkSendRankSerOccupationRecord = true;
		// The first request goes out at once; Update only sends the later ones.
		SendRankingServerOccupationRecord();
	}

	/// <summary>
	/// Rank Server로 OccupationWarRecord 전투 전적 정보를 요청
	/// </summary>
	public void SendRankingServerOccupationRecord()
	{
		// Without a character for the selected ID, no request is sent and the retry timer keeps
		// running.
		CharacterInfo pChar = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		if( pChar != null )
		{
			EodRankServerManager.Get.CmdOccupationRecord( pChar.Name  );
		}
		else
		{
			
		}
	}

	/// <summary>
	/// Occupation_war Mode Title을 설정
	/// </summary>
	public void SetOccupationModeTitle()
	{
		// The label is cleared first, so a mode outside the six cases, such as none, leaves the
		// title empty.
		m_labelOccupationScoreTitle.text = string.Empty;

		switch ( m_eSelectOccupationWarMode )
		{
		case eOccupationWarMode.oneLeagerThreeUnitHumanVsFiveUnitHuman:
			m_labelOccupationScoreTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81035 );
			break;
		case eOccupationWarMode.oneLeagerFourUnitHumanVsFiveUnitHuman:
			m_labelOccupationScoreTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81036 );
			break;
		case eOccupationWarMode.oneLeagerFiveUnitHumanVsFiveUnitHuman:
			m_labelOccupationScoreTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81037 );
			break;
		case eOccupationWarMode.twoLeagerThreeUnitHumanVsSixUnitHuman:
			m_labelOccupationScoreTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81038 );
			break;
		case eOccupationWarMode.twoLeagerFourUnitHumanVsSixUnitHuman:
			m_labelOccupationScoreTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81039 );
			break;
		case eOccupationWarMode.twoLeagerFiveUnitHumanVsSixUnitHuman:
			m_labelOccupationScoreTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81040 );
			break;
		}
	}

	/// <summary>
	/// 선택 가능한 전투 모드의 정보를 설정
	/// </summary>
	public void SetOccupationWarRecordInfo()
	{
		// Labels and stats are reset before the switch, so values from the previous mode never
		// stay on screen when the new mode has no record.
		m_labelSeasonScoreValue.text					= "-";
		m_labelWinRateValue.text						= "-";
		m_labelLabelMaxConsecutiveWinValue.text			= "-";
		m_labelLabelMaxKillCountValue.text				= "-";
		m_labelKillCountValue.text						= "-";
		m_labelDeathCountValue.text						= "-";

		m_labelSeasonAccumulationWinCountValue.text		= "-";
		m_labelSeasonAccumulationWinCountRewardValue.text = "-";

		m_seasonWin						= 0;
		m_seasonLost					= 0;
		m_rateWinPer					= 0;
		m_maxContinueWin				= 0;
		m_maxKillCount					= 0;
		m_killCount						= 0;
		m_averageKillCount				= 0;
		m_deathCount					= 0;
		m_averageDeathCount				= 0;

		// Only the first three modes read a record (2vs2, 3vs3 and 4vs4 in that order); the
		// two-leader modes and none keep the "-" placeholders.
		switch ( m_eSelectOccupationWarMode )
		{
		case eOccupationWarMode.oneLeagerThreeUnitHumanVsFiveUnitHuman:
			if( m_record_2vs2 != null )
			{
				m_seasonWin						= m_record_2vs2.mWin;
				m_seasonLost					= m_record_2vs2.mLose;
				// One operand is a float, so this is float division. For example, 7 wins and 3
				// losses give 7 / 10 * 100 = 70, shown as "70%".
				m_rateWinPer					= (int)( ( m_seasonWin / ( m_seasonWin + (float)m_seasonLost ) ) * 100f );
				
				// Negative results from the cast are clamped to 0.
				if( m_rateWinPer < 0 ) { m_rateWinPer = 0; }

				m_maxContinueWin				= m_record_2vs2.mWinContinue;
				m_maxKillCount					= m_record_2vs2.mKillMax;
				m_killCount						= m_record_2vs2.mKillAcc;
				m_averageKillCount				= m_record_2vs2.mKillAvg;
				m_deathCount					= m_record_2vs2.mDeathAcc;
				m_averageDeathCount				= m_record_2vs2.mDamageAvg;

				SetOccupationWarRecordValue();
			}
			else
			{
				
			}
			break;
		case eOccupationWarMode.oneLeagerFourUnitHumanVsFiveUnitHuman:
			if( m_record_3vs3 != null )
			{
				m_seasonWin						= m_record_3vs3.mWin;
				m_seasonLost					= m_record_3vs3.mLose;
				m_rateWinPer					= (int)( ( m_seasonWin / ( m_seasonWin + (float)m_seasonLost ) ) * 100f );

				if( m_rateWinPer < 0 ) { m_rateWinPer = 0; }

				m_maxContinueWin				= m_record_3vs3.mWinContinue;
				m_maxKillCount					= m_record_3vs3.mKillMax;
				m_killCount						= m_record_3vs3.mKillAcc;
				m_averageKillCount				= m_record_3vs3.mKillAvg;
				m_deathCount					= m_record_3vs3.mDeathAcc;
				m_averageDeathCount				= m_record_3vs3.mDamageAvg;

				SetOccupationWarRecordValue();
			}
			else
			{
				
			}
			break;
		case eOccupationWarMode.oneLeagerFiveUnitHumanVsFiveUnitHuman:
			if( m_record_4vs4 != null )
			{
				m_seasonWin						= m_record_4vs4.mWin;
				m_seasonLost					= m_record_4vs4.mLose;
				m_rateWinPer					= (int)( ( m_seasonWin / ( m_seasonWin + (float)m_seasonLost ) ) * 100f );

				if( m_rateWinPer < 0 ) { m_rateWinPer = 0; }

				m_maxContinueWin				= m_record_4vs4.mWinContinue;
				m_maxKillCount					= m_record_4vs4.mKillMax;
				m_killCount						= m_record_4vs4.mKillAcc;
				m_averageKillCount				= m_record_4vs4.mKillAvg;
				m_deathCount					= m_record_4vs4.mDeathAcc;
				m_averageDeathCount				= m_record_4vs4.mDamageAvg;

				SetOccupationWarRecordValue();
			}
			else
			{
				
			}
			break;
		case eOccupationWarMode.twoLeagerThreeUnitHumanVsSixUnitHuman:
			break;
		case eOccupationWarMode.twoLeagerFourUnitHumanVsSixUnitHuman:
			break;
		case eOccupationWarMode.twoLeagerFiveUnitHumanVsSixUnitHuman:
			break;
		}
	}

	/// <summary>
	/// 선택 가능한 전투 모드의 정보의 Value 설정
	/// </summary>
	public void SetOccupationWarRecordValue()
	{
		// Needs the stat fields set by SetOccupationWarRecordInfo just before; the text-table
		// entries are format strings that take wins and losses as {0} and {1}.
		m_labelSeasonScoreValue.text			= string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81025 ), m_seasonWin , m_seasonLost );
		m_labelWinRateValue.text				= string.Format("{0}%", m_rateWinPer );
		m_labelLabelMaxConsecutiveWinValue.text	= m_maxContinueWin.ToString();
		m_labelLabelMaxKillCountValue.text		= m_maxKillCount.ToString();
		// Renders as total followed by average in brackets, for example 12 kills averaging 3
		// become "12[3]".
		m_labelKillCountValue.text				= string.Format("{0}[{1}]", m_killCount, m_averageKillCount );
		m_labelDeathCountValue.text				= string.Format("{0}[{1}]", m_deathCount, m_averageDeathCount );

		// The season win count is placed into a format string from the text table.
		m_labelSeasonAccumulationWinCountValue.text = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 81026 ), m_seasonWin );
	}

	/// <summary>
	/// Rank Server에서 Occupation war 전투 전적 받아오기
	/// </summary>
	public void ReceiveOccupationWarRecord( WelraRel.RP_SC_OCCUPATION_RECORD pRp )
	{
		// A reply ends the retry loop and restores the defaults, so a later SetOccupationWindow
		// starts a new cycle.
		m_checkSendRankSerOccupationRecord			= false;
		m_nowSendRankSerOccupationRecordCount		= 0;
		m_maxSendRankSerOccupationRecordCount		= 3;
		m_nowWaitRankSerOccupationRecord			= 0f;
		m_MaxWaitRankSerOccupationRecord			= 3f;

		// All three records are replaced together, so switching modes afterwards reads from this
		// one reply with no new request.
		m_record_2vs2 = pRp.record_2vs2;
		m_record_3vs3 = pRp.record_3vs3;
		m_record_4vs4 = pRp.record_4vs4;
		
		// Refreshes only the currently selected mode; other modes are shown when they are clicked.
		SetOccupationWarRecordInfo();
	}

	/// <summary>
	/// 뒤로 가기 (Matching 종료 후 State 나가기)
	/// </summary>
	public void OnClickToBack()
	{
		// Clicks made with more than one finger on the screen are ignored; the other click
		// handlers in this window do the same.
		if ( Input.touchCount > 1 ) { return; }

		// Matching is ended before the state is left.
		EodOccupationManager.Get.EndMatching();
		EodStateManager.Get.OutState();
	}

	/// <summary>
	/// UI Close (Challenge UI 만들고 Visible = true)
	/// </summary>
	public void OnClickClose()
	{
		// An existing challenge window is reused; one is generated only if the UI manager does not
		// already have it.
		EodUIChallengeWindow pWin				= EodUIManager.Get.GetUIUnit( "ChallengeWindow" ) as EodUIChallengeWindow;
		if( pWin != null )
		{
			pWin.SetVisible( true );
		}
		else
		{
			pWin	= EodUIManager.Get.GenerateUIUnit( "ChallengeWindow" ) as EodUIChallengeWindow;
			pWin.SetVisible( true );
		}

		// This window is removed only after the challenge window has been made visible.
		EodUIManager.Get.RemoveUI( "OccupationWarWindow" );
	}

	/// <summary>
	/// GetReward 버튼을 눌렀을 때
	/// </summary>
	public void OnClickGetReward()
	{
		// Returns on multi-touch and otherwise does nothing.
		if ( Input.touchCount > 1 ) { return; }

		
	}


	/// <summary>
	/// OccupationMode 선택했을 때
	/// </summary>
	public void OnClickOccupationMode( eOccupationWarMode eOccupationWarMode )
	{	
		// Storing the mode first is required because the title and record methods below read the
		// field and not the parameter.
		m_eSelectOccupationWarMode = eOccupationWarMode;

		SetOccupationModeTitle();
		SetOccupationWarRecordInfo();

		ActiveMakeRoomButton( false );
		ActiveEntranceButton( false );

		// Both buttons are hidden above, so a mode matching none of these cases leaves both
		// hidden.
		switch ( eOccupationWarMode )
		{
		case eOccupationWarMode.oneLeagerThreeUnitHumanVsFiveUnitHuman:
		case eOccupationWarMode.oneLeagerFourUnitHumanVsFiveUnitHuman:
		case eOccupationWarMode.oneLeagerFiveUnitHumanVsFiveUnitHuman:
			ActiveMakeRoomButton( true );
			ActiveEntranceButton( true );
			break;
		// The two-leader modes show only the make-room button, not the entrance button.
		case eOccupationWarMode.twoLeagerThreeUnitHumanVsSixUnitHuman:
		case eOccupationWarMode.twoLeagerFourUnitHumanVsSixUnitHuman:
		case eOccupationWarMode.twoLeagerFiveUnitHumanVsSixUnitHuman:
			ActiveMakeRoomButton( true );
			break;
		}

		// Modes outside these cases keep the previous team size.
		switch ( eOccupationWarMode )
		{
		case eOccupationWarMode.oneLeagerThreeUnitHumanVsFiveUnitHuman:
		case eOccupationWarMode.twoLeagerThreeUnitHumanVsSixUnitHuman:
			m_nSelectOccpationModeIndex = 2;
			break;
		case eOccupationWarMode.oneLeagerFourUnitHumanVsFiveUnitHuman:		
		case eOccupationWarMode.twoLeagerFourUnitHumanVsSixUnitHuman:
			m_nSelectOccpationModeIndex = 3;
			break;
		case eOccupationWarMode.oneLeagerFiveUnitHumanVsFiveUnitHuman:
		case eOccupationWarMode.twoLeagerFiveUnitHumanVsSixUnitHuman:
			m_nSelectOccpationModeIndex = 4;
			break;
		}

		// The manager's team type is updated on every mode change, including the default selection
		// made during Initialize.
		EodOccupationManager.Get.TeamType = m_nSelectOccpationModeIndex;
	}

	/// <summary>
	/// 직접방 만들기 버튼을 누르면 들어오는 함수( 방 리더일 경우에만 들어올 수 있는 버튼 )
	/// </summary>
	public void OnClickMakeRoom()
	{
		if ( Input.touchCount > 1 ) { return; }
		
		// 전투 스테이지를 찾아서 입장 조건의 갯수만큼 재화를 사용
		OccupationStage pOccupationStage		= EodGameDatascriptManager.Get.OccupationtStageTable.GetDataOccupationType( (int)m_eSelectOccupationWarMode );
		int nEntryCostAmount					= 1;
		if( pOccupationStage != null )
		{
			nEntryCostAmount					= pOccupationStage.entryCostAmount;	
		}
		else
		{
			// The starting value of 1 is therefore never used as the cost, since the method
			// returns before reaching the check.
			return;
		}

		// 캐릭터 정보에서 가지고 있는 코인의 갯수를 확인해서 오류를 잡는다
		CharacterInfo info						= EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );	
		// The player's count of Occupation currency items must be at least the stage's entry cost;
		// otherwise an OK message is shown and matching does not start.
		if( info.GetWorthesItemCount( eEquipType.Occupation ) < nEntryCostAmount )
		{	 
			EodStateManager.Get.InState( eStatePosition.OkMessageButton );	
			EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK,  EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 236 ) );
			return;
		}

		// The matching state is entered before the matching UI is generated and shown.
		EodStateManager.Get.InState( eStatePosition.OccupationBattleMatching );
		EodUIOccupationBattleMatching matching	= EodUIManager.Get.GenerateUIUnit( "OccupationBattleMatching" ) as EodUIOccupationBattleMatching;
		if( matching != null )
		{
			matching.SetVisible( true );
			// Opened as room maker and leader, with the selected mode passed in.
			matching.SetOccupationBattleMatching( eRoomMakeType.eRoomMaker, eMatchingType.eLeader, m_eSelectOccupationWarMode );
		}

		// The team-create command carries the team size, not the mode.
		EodOccupationManager.Get.SetCmdOccupationTeamCreate( m_nSelectOccpationModeIndex );
		// This window is removed last, after the matching UI and the create command are in place.
		EodUIManager.Get.RemoveUI( "OccupationWarWindow" );
	}

	/// <summary>
	/// Click Entrance 버튼을 눌렀을 때
	/// </summary>
	public void OnClickEntrance()
	{
		if ( Input.touchCount > 1 ) { return; }

		// 전투 스테이지를 찾아서 입장 조건의 갯수만큼 재화를 사용
		OccupationStage pOccupationStage		= EodGameDatascriptManager.Get.OccupationtStageTable.GetDataOccupationType( (int)m_eSelectOccupationWarMode );
		int nEntryCostAmount					= 1;
		if( pOccupationStage != null )
		{
			nEntryCostAmount					= pOccupationStage.entryCostAmount;	
		}
		else
		{
			return;
		}

		// 캐릭터 정보에서 가지고 있는 코인의 갯수를 확인해서 오류를 잡는다
		CharacterInfo info						= EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );	
		if( info.GetWorthesItemCount( eEquipType.Occupation ) < nEntryCostAmount )
		{	 
			EodStateManager.Get.InState( eStatePosition.OkMessageButton );	
			EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK,  EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 236 ) );
			return;
		}

		// Clears the manager's own-room flag before joining.
		EodOccupationManager.Get.MyCreateRoom	= false;

		EodStateManager.Get.InState( eStatePosition.OccupationBattleMatching );
		EodUIOccupationBattleMatching matching	= EodUIManager.Get.GenerateUIUnit( "OccupationBattleMatching" ) as EodUIOccupationBattleMatching;
		if( matching != null )
		{
			matching.SetVisible( true );
			// Unlike the make-room path, only the mode is assigned here;
			// SetOccupationBattleMatching is not called.
			matching.m_eOccupationWarMode		= m_eSelectOccupationWarMode;
		}

		// Sends a join request with 0 as the first argument and the selected team size.
		EodOccupationManager.Get.SetCmdOccupationTeamJoin( 0, m_nSelectOccpationModeIndex );
		// This window is removed last, after the matching UI and the join command are in place.
		EodUIManager.Get.RemoveUI( "OccupationWarWindow" );
	}
}
