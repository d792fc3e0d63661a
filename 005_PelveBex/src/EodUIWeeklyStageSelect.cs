using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetStageWeeklyAccomplishmentsInDay;
using static PelveBex.EvilOfDarkness.Define.Character;
using Type = PelveBex.EvilOfDarkness.TableEnum.Type;
using EodAbilityStatus = PelveBex.EvilOfDarkness.Client.EodAbilityStatus;

public sealed class EodUIWeeklyStageSelect : EodUIBase
{
	public bool IsProtocolComplete { get; set; }

	public UILabel labelTitle;
	public GameObject m_EntranceCountInitPopup;
	public UILabel labelWeeklyEntranceCountDesc;
	public UILabel labelWeeklyEntranceCount;
	public UILabel labelWeeklyEntranceMaxCount;
	public UILabel labelBtnInitialize;
	public UILabel labelEntranceCountInitTitle;
	public UILabel labelEntranceCountInitDesc;
	public UILabel labelGemPrice;
	public UILabel labelTodayInitCountDesc;
	public UILabel labelBtnEntranceCountInitOK;
	public UILabel labelBtnEntranceCountInitCancel;
	public GameObject m_ServiceEventObject;
	public UILabel m_LabelEventValue;

	public List<EodUIWeeklyStageGrade> m_WeeklyStageList;		  // 요일별 스테이지 
	public DayOfWeek m_beforeWeeklyType;
	public DayOfWeek m_nowWeeklyType;								  // 이벤트 지나가는거 감지  
	public GameObject hotTimeEventRoot;
	public int 		 m_EntranceInitGemPrice;
	public int 		 m_CharacterLevel;
	public int       m_selectStageGrade;
	public int       m_SelectStageGeneralTypeCode;

	bool StartGamePlay = false;
	bool m_checkDayOfWeek = false;

	EnterStageWeeklyEvent 					enterStageWeeklyEvent;
	ResetPlayCountStageWeeklyEvent			resetPlayCountStageWeeklyEvent;
	GetStageWeeklyAccomplishmentsInDayEvent	getStageWeeklyAccomplishmentsInDayEvent;

	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{
		if(true == m_checkDayOfWeek)
		{
			UpdateDayOfWeek();
		}
	}

	void UpdateDayOfWeek()
	{
		m_nowWeeklyType = EodGameManager.Get.GetDayOfWeek();

		if(m_beforeWeeklyType != m_nowWeeklyType)
		{
			m_beforeWeeklyType = m_nowWeeklyType;

			// 정보 새로 갱신
			Initialize();

			// info 팝업에 띄어저 있을 경우 강제로 닫기 
			if(EodUIManager.Get.ExistUIUnit("StageInformationPopup"))
			{
				EodUIStageInformationPopup infoPopup = EodUIManager.Get.GenerateUIUnit("StageInformationPopup", null) as EodUIStageInformationPopup;
				if(infoPopup.Visible)
				{
					EodStateManager.Get.RemoveLastState();
					infoPopup.SetVisible(false);
				}
			}
		}
	}

	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		if(visible)
		{
			Initialize();
		}
	}

	public void Initialize()
	{
		SetAlpha(1.0f);

		m_beforeWeeklyType = EodGameManager.Get.GetDayOfWeek();
		m_nowWeeklyType = m_beforeWeeklyType;
		m_CharacterLevel = 0;
		m_selectStageGrade = 0;
		m_EntranceInitGemPrice = 0;

		StartGamePlay = false;
		m_checkDayOfWeek = true;

		// 남은 진입 횟수 초기화 팝업 비활성화  
		ActiveEntranceCountInitPopup (false);
		InitializeText();

		// 공통 캐릭터 레벨 체크 
		InitWeeklyStageSelect();
		InitWeeklyStageGrade();
		SetTodayInitCount();
		SetWeeklyStageRewardImage();
		SetRemaindEntranceCount();
		SetWeeklyMainTitle();
		EodUIStageHotTimeEvent.GenerateHotTimeEvent(hotTimeEventRoot.transform);
	}

	void InitializeText()
	{
		labelTitle.text 					= string.Empty;
		labelWeeklyEntranceCountDesc.text 	= string.Empty;
		labelWeeklyEntranceCount.text 		= string.Empty;
		labelBtnInitialize.text 			= string.Empty;

		labelEntranceCountInitTitle.text 	= string.Empty;
		labelEntranceCountInitDesc.text 	= string.Empty;
		labelGemPrice.text 					= string.Empty;
		labelTodayInitCountDesc.text 		= string.Empty;
		labelBtnEntranceCountInitOK.text 	= string.Empty;
		labelBtnEntranceCountInitCancel.text = string.Empty;

		labelTitle.text 					= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 6044 );
		labelWeeklyEntranceCountDesc.text 	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 6016 );
		labelBtnInitialize.text 			= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 6015 );
		labelEntranceCountInitTitle.text 	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21184 );
		labelEntranceCountInitDesc.text 	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 148 );
		labelTodayInitCountDesc.text 		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21185 ); 
		labelBtnEntranceCountInitOK.text 	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21085 );
		labelBtnEntranceCountInitCancel.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21086 );

		DefaultValue data = EodGameDatascriptManager.Get.DefaultValueTable.GetData (1000009);
		if (data != null)
		{	
			labelGemPrice.text = data.value.ToString();
		}
	}

	public void InitWeeklyStageSelect()
	{
		EodSceneManager.Get.eNowSceneUIState = eNowSceneUIState.eNowSceneUIState_WeeklyDungeonSelectScene;

		CharacterInfo characterInfo = EodDataManager.Get.SelectedCharacter;
		m_CharacterLevel = characterInfo.Level;
	}

	void InitWeeklyStageGrade()
	{
		foreach(EodUIWeeklyStageGrade grade in m_WeeklyStageList)
		{
			grade.Initialize (m_beforeWeeklyType);
		}
	}

	void SetWeeklyStageRewardImage()
	{
		foreach(EodUIWeeklyStageGrade grade in m_WeeklyStageList)
		{
			grade.SetWeeklyRewardImage( m_beforeWeeklyType );
		}
	}

	public void ActiveEntranceCountInitPopup(bool bCheck)
	{
		NGUITools.SetActive(m_EntranceCountInitPopup, bCheck);
	}


	public void SetWeeklyStageLimitCountInitPrice()
	{
		int oldResetCount = 0;

		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			oldResetCount = characterInfo.WeeklyResetCount;
		}
		else
		{
                #if UNITY_EDITOR
			EodSystem.EventLog( "EodUIWeeklyStageSelect.SetWeeklyStageLimitCountInitPrice() : " + "Invalid selected character id: " + EodDataManager.Get.SelectCharacterID );
                #endif
		}

		DefaultValue data = EodGameDatascriptManager.Get.DefaultValueTable.GetData (1000009);
		if (data != null)
		{	
			m_EntranceInitGemPrice = (int)data.value * (oldResetCount + 1);
			labelGemPrice.text = m_EntranceInitGemPrice.ToString();
		}
	}

	private void SetServiceEvent()
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		GameServiceData gameServiceData = characterInfo.gameServiceInfo.FindEvent( eGameServiceEventType.stage_weekly_event );
		if(null != gameServiceData)
		{
			m_ServiceEventObject.SetActive( true );
			m_LabelEventValue.text = string.Format( "이벤트   +{0}", gameServiceData.parameter );
		}
		else
		{
			m_ServiceEventObject.SetActive( false );
		}
	}

	public void SetRemaindEntranceCount()
	{
		labelWeeklyEntranceCount.text 	= string.Empty;
		labelWeeklyEntranceMaxCount.text 	= string.Empty;

		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			SetServiceEvent();
			int usedCount = (int)characterInfo.WeeklyPlayCountMax - (int)characterInfo.WeeklyRemainPlayCount;
			labelWeeklyEntranceCount.text 		= (string.Format("{0} /", (usedCount < 0 ? 0 : usedCount)));
			labelWeeklyEntranceMaxCount.text 	= (characterInfo.WeeklyPlayCountMax.ToString());
		}
		else 
		{
                #if UNITY_EDITOR
			EodSystem.EventLog( "EodUIWeeklyStageSelect.SetRemaindEntranceCount() : " + "Invalid selected character id: " + EodDataManager.Get.SelectCharacterID );
                #endif
		}
	}


	void SetWeeklyMainTitle()
	{
		switch (m_beforeWeeklyType) {

		case DayOfWeek.Sunday :
			labelTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21168 );
			break;

		case DayOfWeek.Monday :
			labelTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21162 );
			break;

		case DayOfWeek.Tuesday :
			labelTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21163 );
			break;

		case DayOfWeek.Wednesday :
			labelTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21164 );
			break;

		case DayOfWeek.Thursday :
			labelTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21165 );
			break;

		case DayOfWeek.Friday :
			labelTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21166 );
			break;

		case DayOfWeek.Saturday :
			labelTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21167 );
			break;
		} // switch
	}

	public void ShowInfomationPopup(bool active)
	{
		EodUIStageInformationPopup infoPopup = EodUIManager.Get.GenerateUIUnit("StageInformationPopup", null) as EodUIStageInformationPopup;
		infoPopup.OnEventStartStage = OnEventChangeStage;

		if(infoPopup != null)
		{
			EodStateManager.Get.InState (eStatePosition.WeeklyBaseStageinfoPopupState);
			infoPopup.SetVisible(active);

			infoPopup.InitDungeonState();
			WeeklyStage rowData; 
			rowData = EodGameDatascriptManager.Get.WeeklyStageTable.GetDataInfo ((int)m_beforeWeeklyType, m_selectStageGrade);
			if (null != rowData)
			{
				infoPopup.SetDungeonStageInfo( eInGameMode.eInGameMode_Weekly, rowData.generalTypeCode, rowData.nameTextKey, rowData.stageDescriptionKey,
					rowData.stageExp, rowData.stageGold, rowData.rewardGeneralCode, -1, rowData.entryCostAmount, rowData.recommendAtk, rowData.addRewardGroupCode);
			}

		}
		else
		{
                #if UNITY_EDITOR
			EodSystem.EventLog( "EodUIWeeklyStageSelect.ShowInfomationPopup() : NOT FOUNT StageInformationPopup UI object." );
                #endif
		}
	}


	public void SetTodayInitCount()
	{
		labelTodayInitCountDesc.text 	= string.Empty;  

		// 오늘 초기화 횟수
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		DefaultValue data = EodGameDatascriptManager.Get.DefaultValueTable.GetData (1014012);
		if(data != null)
		{
			labelTodayInitCountDesc.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21185 ),
				characterInfo.WeeklyResetCount, data.value ); 
		}
	}


	public bool CheckWeeklyStageEntranceInitState()
	{
		bool returnVal = true;

		// 남은 진입 횟수 확인 
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			if (characterInfo.WeeklyRemainPlayCount > 0)
			{
				returnVal = false;
			}
		}
		else
		{
                #if UNITY_EDITOR
			EodSystem.EventLog( "EodUIWeeklyStageSelect.CheckWeeklyStageEntranceInitState() : " + "Invalid selected character id: " + EodDataManager.Get.SelectCharacterID );
                #endif
		}

		return returnVal;
	}


	public bool CheckWeeklyStageEntranceInit()
	{
		bool returnVal = true;

		// 오늘 초기화 횟수
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			DefaultValue data = EodGameDatascriptManager.Get.DefaultValueTable.GetData (1014012);
			if(data != null)
			{
				if (characterInfo.WeeklyResetCount >= data.value)
				{
					returnVal = false;
				}
			}
		}
		else
		{
                #if UNITY_EDITOR
			EodSystem.EventLog( "EodUIWeeklyStageSelect.CheckWeeklyStageEntranceInit() : " + "Invalid selected character id: " + EodDataManager.Get.SelectCharacterID );
                #endif
		}

		return returnVal;
	}

	public void OnEventChangeStage()
	{
		if (1 < Input.touchCount)
			return;

		m_SelectStageGeneralTypeCode = 0;

		if(false == StartGamePlay)
		{
			WeeklyStage rowData; 
			rowData = EodGameDatascriptManager.Get.WeeklyStageTable.GetDataInfo ((int)m_beforeWeeklyType, m_selectStageGrade);
			if (null != rowData)
			{
				m_SelectStageGeneralTypeCode = rowData.generalTypeCode;

				if ( EodGameManager.Get.NetworkConnectionState )
				{
					// 네트워크로 보냄. 
					SendNetworkEnterStageWeekly();
				}
				else
				{
					StartGamePlay = true;

					EodDataManager.Get.CurrentSelectedStageCode = m_SelectStageGeneralTypeCode;
					EodSceneManager.Get.LoadScene(Type.InGame, eInGameMode.eInGameMode_Weekly);

					OnClose(); 
				}
			}
			else
			{
                    #if UNITY_EDITOR
				EodSystem.EventLog( "EodUIWeeklyStageSelect.OnEventChangeStage() : " + "DataBase value not found. weeklyType : " + m_beforeWeeklyType + " stageGrade : " + m_selectStageGrade );
                    #endif
			}
		}
	}

	public void OnClose()
	{
		if (1 < Input.touchCount)
			return;

		EodStateManager.Get.OutState();
	}

	// 주간던전 UI에서 Lobby로 돌아 가기 위함 
	public void WeeklyStageUIBack()
	{
		EodSceneManager.Get.eNowSceneUIState = eNowSceneUIState.eNowSceneUIState_LobbyScene;

		SetVisible(false);
		EodUILobby lobbyUI = EodUIManager.Get.GenerateUIUnit("Lobby", null) as EodUILobby;
		if(lobbyUI && lobbyUI.Visible)
		{
			lobbyUI.ContentsUIReset();
		}
	}

	public void OnClickInitializeEntranceCount()
	{
		if (1 < Input.touchCount)
			return;

		// 주간 던전 초기화 예외처리 
		if(false == CheckWeeklyStageEntranceInitState())
		{ 
			EodStateManager.Get.InState (eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,	EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(243), null, null, null);


		}
		else if (false == CheckWeeklyStageEntranceInit())
		{
			EodStateManager.Get.InState (eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,	EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(241), null, null, null);
		}
		else
		{
			ActiveEntranceCountInitPopup(true);
			SetWeeklyStageLimitCountInitPrice();
		}
	}

	// 선택 주간던전 팝업 띄움.  
	public void OnClickSelectStage(GameObject target)
	{
		if (1 < Input.touchCount)
			return;

		m_selectStageGrade = target.GetComponent<EodUIWeeklyStageGrade>().m_StageGrade;
		ShowInfomationPopup(true);
	}

	public void OnClickEntranceGountInitOK()
	{
		ActiveEntranceCountInitPopup(false);
		SendNetworkResetPlayCountStageWeeklyEvent ();
	}

	public void OnClickEntranceGountInitCancel()
	{
		ActiveEntranceCountInitPopup(false);
	}

	public void OnClickGuide()
	{
		if (1 < Input.touchCount)	return;

		EodUIGuidebook guidebookUI = EodUIManager.Get.GenerateUIUnit("Guidebook", null) as EodUIGuidebook;
		if (guidebookUI != null)
		{
			EodStateManager.Get.InState(eStatePosition.Guidebook);
			guidebookUI.SetVisible(true);
			guidebookUI.LinkGuideCatagory( 1003003 );
		}
	}

	void OnConnectStore()
	{
		EodUIGoodsShop goodsShopUI = EodUIManager.Get.GenerateUIUnit("GoodsShop", null ) as EodUIGoodsShop; 
		if(goodsShopUI != null)
		{
			EodStateManager.Get.InState(eStatePosition.GoodsShop);
			goodsShopUI.SetVisible(true);
			goodsShopUI.SetGoodsType(EodUIGoodsShop.eGoodsType.Gem);
		}
	}

	void AnalyticsDungeonStartLog(int act, int stageInAct, int level, int guardianLevel)
	{
		string modeName = "WEEKLY";
		string stageName = string.Format( "{0}-{1}", act, stageInAct );
		if (act == 0 )
		{
			stageName = stageInAct.ToString();
		}

		string pc = EodDataManager.Get.selectClassType.ToString();

		if (null == EodEntityManager.Get.MyEntity)
		{
			return;
		}

		EodAbilityStatus ability = EodEntityManager.Get.MyEntity.GetCombateAblility();
		int battlePower = ability.GetBattlePower();
		int atk = (int)ability.GetAttackPow(true);
		int def = (int)ability.GetDefensePower();
		int hp = (int)ability.GetHealthPoint();

		AnalyticsManager.Instance.LogStartDungeon( modeName, stageName, pc, level, guardianLevel, battlePower, atk, def, hp );
	}

	void SendNetworkEnterStageWeekly()
	{
		EodUIManager.Get.CreateWaitingUI( true, true, true );

		enterStageWeeklyEvent = EodNetworkManager.Get.GetEventHandlerTest<EnterStageWeeklyEvent>(	PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.Game_EnterStageWeekly );
		enterStageWeeklyEvent.OnTransfer 	= new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnterStageWeekly.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageWeekly.Response>.CallbackTransfer(OnTransferEnterStageWeekly);
		enterStageWeeklyEvent.OnComplete 	= new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnterStageWeekly.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageWeekly.Response>.CallbackComplete(OnCompleteEnterStageWeekly);
		enterStageWeeklyEvent.Transfer();
	}

	private void OnTransferEnterStageWeekly(PelveBex.EvilOfDarkness.Protocol.Game.EnterStageWeekly.Request request)
	{
		CAutoLoginAccount regLogin = new CAutoLoginAccount();
		if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, regLogin, eClass.INVALID))
		{
			request.authenticationNumber = ulong.Parse( regLogin.strAutoLoginNumber );
		}
		else
		{
                #if UNITY_EDITOR
			EodSystem.EventLog( "EodUIWeeklyStageSelect.OnTransferEnterStageWeekly() : " + "NOT FOUND autoLoginAccount in reg." );
                #endif
		}

		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		if (characterInfo != null)
		{
			request.characterId = characterInfo.CharacterID;
			request.stageCode = m_SelectStageGeneralTypeCode; 
			request.autoUsingSequalceSkill = EodDataManager.Get.GetAutoConnectionSkillState(eInGameMode.eInGameMode_Weekly);
			request.ignoreInventoryWarning = characterInfo.IgnoreInventoryWarning();
		}
		else
		{
                #if UNITY_EDITOR
			EodSystem.EventLog( "EodUIWeeklyStageSelect.OnTransferEnterStageWeekly() : " + "Invalid selected character id: " + EodDataManager.Get.SelectCharacterID );
                #endif
		}

	}

	private void OnCompleteEnterStageWeekly(int result, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageWeekly.Response response)	
	{
		switch (result)
		{
		case 0:
			if(null != response)
			{
				StringBuilder logMsg = new StringBuilder();
				logMsg.AppendLine( "response.playCountMax : " + response.playCountMax );
				logMsg.AppendLine( "response.remainPlayCount : " + response.remainPlayCount );
				logMsg.AppendLine( "response.resetCount : " + response.resetCount );

				EodSpeechBubbleManager.Get.RemoveAllSpeechBubble();
				StartGamePlay = true;

				CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
				characterInfo.WeeklyRemainPlayCount = response.remainPlayCount;
				characterInfo.WeeklyPlayCountMax = (response.remainPlayCount > response.playCountMax ? response.remainPlayCount : response.playCountMax );
				EodDataManager.Get.CurrentSelectedStageCode = m_SelectStageGeneralTypeCode;


				if(EodDataManager.Get.GetAutoConnectionSkillState( eInGameMode.eInGameMode_Weekly ))
				{
					characterInfo.AddWorthesItemCount( eEquipType.continuous_skill_gold, -EodDataManager.Get.GetStageAutoConnectingSkillGold( eInGameMode.eInGameMode_Weekly, m_SelectStageGeneralTypeCode), false );
				}

				AnalyticsDungeonStartLog( 0, m_selectStageGrade, (int) characterInfo.Level, (int) characterInfo.GuardianLevel );

				EodSceneManager.Get.LoadScene(Type.InGame, eInGameMode.eInGameMode_Weekly);

				OnClose();
			}
			break;

		case 2342:
			EodStateManager.Get.InState (eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
				EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(238), null, null, null);
			break;

		case 2061:
			EodStateManager.Get.InState (eStatePosition.OkMessageButton);
			string warningMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (232);
			EodUISystemMessage.Get.SetText (EodUISystemMessage.eState.OK, warningMessage, null, null, null);
			break;

		default:
			if(PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
			{
#if UNITY_EDITOR
				EodSystem.EventLog( "EodUIWeeklyStageSelect.OnCompleteEnterStageWeekly() : " + "Invalid Transfer Data: " + result );
#endif
			}
			break;
		}

		EodUIManager.Get.RemoveWaitingUI ();
	}



	void SendNetworkResetPlayCountStageWeeklyEvent()
	{
		EodUIManager.Get.CreateWaitingUI( true, true, true );

		resetPlayCountStageWeeklyEvent = EodNetworkManager.Get.GetEventHandlerTest<ResetPlayCountStageWeeklyEvent>(	PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.Game_ResetPlayCountStageWeekly	);

		resetPlayCountStageWeeklyEvent.OnTransfer 	= new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageWeekly.Request, PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageWeekly.Response>.CallbackTransfer(OnTransferResetPlayCountStageWeeklyEvent);
		resetPlayCountStageWeeklyEvent.OnComplete 	= new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageWeekly.Request, PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageWeekly.Response>.CallbackComplete(OnCompleteResetPlayCountStageWeeklyEvent);
		resetPlayCountStageWeeklyEvent.Transfer();
	}

	void OnTransferResetPlayCountStageWeeklyEvent( PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageWeekly.Request param )
	{
		CAutoLoginAccount regLogin = new CAutoLoginAccount();
		if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, regLogin, eClass.INVALID))
		{
			param.authenticationNumber = ulong.Parse( regLogin.strAutoLoginNumber );
		}
		else
		{
                #if UNITY_EDITOR
			EodSystem.EventLog( "EodUIWeeklyStageSelect.OnTransferResetPlayCountStageWeeklyEvent() : " + "NOT FOUND autoLoginAccount in reg." );
                #endif
		}

		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		if (characterInfo != null)
		{
			param.characterId = characterInfo.CharacterID;
		}
		else
		{
                #if UNITY_EDITOR
			EodSystem.EventLog( "EodUIWeeklyStageSelect.OnTransferResetPlayCountStageWeeklyEvent() : " + "Invalid selected character id: " + EodDataManager.Get.SelectCharacterID );
                #endif
		}
	}

	void OnCompleteResetPlayCountStageWeeklyEvent( int result, PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageWeekly.Response response )	
	{
		if(null != response)
		{
			StringBuilder logMsg = new StringBuilder();
			logMsg.AppendLine( "response.remainPlayCount : " + response.remainPlayCount );
			logMsg.AppendLine( "response.resetCount : " + response.resetCount );
			logMsg.AppendLine( "response.playCountMax : " + response.playCountMax );

			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characterInfo != null)
			{
				characterInfo.WeeklyResetCount = response.resetCount;
				characterInfo.WeeklyRemainPlayCount = response.remainPlayCount;
				characterInfo.WeeklyPlayCountMax = (response.remainPlayCount > response.playCountMax ? response.remainPlayCount : response.playCountMax );
				SetRemaindEntranceCount();

				characterInfo.AddWorthesItemCount( eEquipType.gem, -m_EntranceInitGemPrice, false );
				EodDataManager.Get.UpdateWorthesTween ();
			}
			else
			{
                    #if UNITY_EDITOR
				EodSystem.EventLog( "EodUIWeeklyStageSelect.OnCompleteResetPlayCountStageWeeklyEvent() : " + "Invalid selected character id: " + EodDataManager.Get.SelectCharacterID );
                    #endif
			}
			SetTodayInitCount();
		}
		else
		{
			switch (result)
			{
			case 10301:
				break;

			case 2342:
				EodStateManager.Get.InState (eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
					EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(238), null, null, null);
				break;

			case 2041:
				if(PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eInGameMode_None == EodSceneManager.Get.m_eInGameMode)
				{
					EodStateManager.Get.InState (eStatePosition.OkMessageButton);
					EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel,
						EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(337),
						OnConnectStore, null, null);
				}
				else
				{
					EodStateManager.Get.InState (eStatePosition.OkMessageButton);
					EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
						EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(245), null, null, null);
				}
				break;
			}
		}

		EodUIManager.Get.RemoveWaitingUI ();
	}

	public void	SendNetworkGetStageWeeklyAccomplishmentsInDayEvent()
	{
		IsProtocolComplete = false;

		EodUIManager.Get.CreateWaitingUI( true , true , true );

		getStageWeeklyAccomplishmentsInDayEvent	= EodNetworkManager.Get.GetEventHandlerTest<GetStageWeeklyAccomplishmentsInDayEvent>( PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.Game_GetStageWeeklyAccomplishmentsInDay );
		getStageWeeklyAccomplishmentsInDayEvent.OnTransfer		= new NetworkEvent<Request, Response>.CallbackTransfer(OnTransferGetStageWeeklyAccomplishmentsInDayEvent	);
		getStageWeeklyAccomplishmentsInDayEvent.OnComplete		= new NetworkEvent<Request, Response>.CallbackComplete(OnCompleteGetStageWeeklyAccomplishmentsInDayEvent	);
		getStageWeeklyAccomplishmentsInDayEvent.OnPostTransfer	= new NetworkEvent<Request, Response>.CallbackPostTransfer(OnPostTransfer);
		getStageWeeklyAccomplishmentsInDayEvent.Transfer();
	}

	private void	OnTransferGetStageWeeklyAccomplishmentsInDayEvent( PelveBex.EvilOfDarkness.Protocol.Game.GetStageWeeklyAccomplishmentsInDay.Request request )
	{
		CAutoLoginAccount regLogin = new CAutoLoginAccount();
		if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, regLogin, eClass.INVALID))
		{
			request.authenticationNumber = ulong.Parse( regLogin.strAutoLoginNumber );
		}
		else
		{
			return;
		}

		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
		if (characterInfo != null)
		{
			request.characterId = characterInfo.CharacterID;
		}
		else
		{
			return;
		}

		request.dayOfWeek = (sbyte)EodGameManager.Get.GetDayOfWeek();
	}

	private void	OnCompleteGetStageWeeklyAccomplishmentsInDayEvent( int result, PelveBex.EvilOfDarkness.Protocol.Game.GetStageWeeklyAccomplishmentsInDay.Response response )
	{
		EodUIManager.Get.RemoveWaitingUI();

		switch(result)
		{
		case 0:
			if(null != response)
			{
				CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
				characterInfo.noticeStateInfo.SetNotice( response.playerNotice, response.playerCharacterNotice );
				characterInfo.noticeStateInfo.UpdateLobbyNotice();

				StringBuilder logMsg = new StringBuilder();
				logMsg.AppendLine( "response.remainPlayCount : " + response.remainPlayCount );
				logMsg.AppendLine( "response.playCountMax : " + response.playCountMax );
				logMsg.AppendLine( "response.resetCount : " + response.resetCount );

				characterInfo.WeeklyRemainPlayCount = response.remainPlayCount;
				characterInfo.WeeklyPlayCountMax = (response.remainPlayCount > response.playCountMax ? response.remainPlayCount : response.playCountMax );
				characterInfo.WeeklyResetCount = response.resetCount;

				SetVisible( true );
			}
			break;

		case 2001:
			EodStateManager.Get.InState (eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,	EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(176), null, null, null);
			break;
		}
	}

	private void	OnPostTransfer()
	{
		IsProtocolComplete = true;
	}
}
