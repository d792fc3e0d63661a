/*
 * Drives the client-side quest flow. It asks the server for the character's last completed quest,
 * looks up the matching unit and title data in the quest tables, and runs one quest-event
 * coroutine for that unit's kind. Gameplay and UI code report progress through SetState,
 * SetTooltipQuestClear, CheckDungeonClear and CheckAlreadyQuestCondition, and each of these only
 * acts on the kind that is currently running. Completing a quest sends a CompleteQuest request
 * built from questProtocolData, questUnitData and mainQuestData. The response goes back through
 * SetProtocolData and SetQuestEvent to start the next unit. Update retries the first request on a
 * timer and asks the player to quit after repeated failures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.TableEnum;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodQuestManager : MonoBehaviour
{
	/// <summary>
	/// Turns on the retry timer in Update. It is set after a failed result that
	/// Result.Common.IsValid accepts, and cleared on success or when retries give up.
	/// </summary>
	public bool m_checkNetworkGetLastCompletedQuestEvent = false;
	/// <summary>
	/// Length in seconds of one retry window. Every reset path puts it back to 3.
	/// </summary>
	public float m_maxNetworkGetLastCompletedQuestEventTime = 3.0f;
	public float m_nowNetworkGetLastCompletedQuestEventTime = 0.0f;
	/// <summary>
	/// Number of retry windows that have run out. When it reaches 5, retries stop.
	/// </summary>
	public int m_countNetworkGetLastCompletedQuestEventTime = 0;


	public static class GameObjectName
	{
		public const string Owner = "QuestManager";
	}

	private QuestTitleInfo mainQuestData;
	private QuestData.Unit questUnitData;
	/// <summary>
	/// Server-side state of the current quest. SetState can overwrite its conditionCount, and the
	/// CompleteQuest request sends that value back.
	/// </summary>
	public Quest questProtocolData;
	/// <summary>
	/// Holds one event per kind, created the first time that kind is requested and reused
	/// afterwards. Two quests of the same kind share one instance, which Setup prepares again each
	/// time.
	/// </summary>
	private Dictionary<eQuestKindType, EodQuestEvent> questEventPool = new Dictionary<eQuestKindType, EodQuestEvent>();
	private EodQuestEvent questEvent;
	/// <summary>
	/// Coroutine of the running event. It is stopped before a new one starts so that only one event
	/// runs at a time.
	/// </summary>
	private IEnumerator questEnumerator;

	private CompleteQuestEvent completeQuestEvent;
	private GetLastCompletedQuestEvent getLastCompletedQuestEvent;

	/// <summary>
	/// Kind of the event that is running. SetState, CheckDungeonClear and
	/// CheckAlreadyQuestCondition compare against it and ignore calls for any other kind.
	/// </summary>
	private eQuestKindType currentQuestType = eQuestKindType.None;

	/// <summary>
	/// Set to false when either request is sent and to true by OnPostTransfer.
	/// </summary>
	public bool IsProtocolComplete { get; set; }
	public bool IsArrivedTarget { get; set; }
	public bool ReserveNotice { get; set; }
	public bool ReserveDungeonClearPostMovement { get; set; }
	public bool IsProcessDungeonClear { get; set; }
	/// <summary>
	/// State passed to the next event's Setup. SetQuestEvent resets it to Waiting right after, so a
	/// reserved state applies to one setup only.
	/// </summary>
	public EodQuestEvent.eQuestState reserveQuestState { get; set; }

	public QuestTitleInfo MainQuestData { get { return mainQuestData; } }
	public QuestData.Unit QuestUnitData { get { return questUnitData; } }
	/// <summary>
	/// Clamps negative counts to zero. For example, the first-unit fallback stores -1, which reads
	/// here as 0.
	/// </summary>
	public int QuestConditionCount 
	{
		get 
		{
			if (null == questProtocolData)
				return 0;

			return questProtocolData.conditionCount < 0 ? 0 : questProtocolData.conditionCount;
		}
	}


	public static EodQuestManager Get { get { return EodGameManager.Get.QuestManager; } }

	/// <summary>
	/// Callback for the OK button of the message shown when retries give up.
	/// </summary>
	private void OnMessageQuit() 
	{
		EodGameManager.Get.QuitApplication();
	}

	private void Start()
	{

	}

	/// <summary>
	/// With the default 3-second window, a resend happens at 3, 6, 9 and 12 seconds (count 1 to 4).
	/// At 15 seconds the count reaches 5, the timer stops, and the message is shown. A successful
	/// response clears the flag and ends this earlier.
	/// </summary>
	private void Update ()
	{
		if (m_checkNetworkGetLastCompletedQuestEvent)
		{
			m_nowNetworkGetLastCompletedQuestEventTime += Time.deltaTime;
			if (m_nowNetworkGetLastCompletedQuestEventTime >= m_maxNetworkGetLastCompletedQuestEventTime)
			{
				// The counter moves on and the elapsed time starts again, so each attempt waits
				// a full window until the limit is hit.
				m_countNetworkGetLastCompletedQuestEventTime++;
				m_nowNetworkGetLastCompletedQuestEventTime = 0.0f;
				if (m_countNetworkGetLastCompletedQuestEventTime >= 5)
				{
					// Puts all four retry values back to their defaults so that a later retry run
					// starts from zero.
					m_checkNetworkGetLastCompletedQuestEvent = false;
					m_nowNetworkGetLastCompletedQuestEventTime = 0.0f;
					m_maxNetworkGetLastCompletedQuestEventTime = 3.0f;
					m_countNetworkGetLastCompletedQuestEventTime = 0;

					EodUISystemMessage.Get.SetText (EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (175), OnMessageQuit, null, null);
				}
				else
				{
					SendNetworkGetLastCompletedQuestEvent();
				}
			}
		}
	}

	/// <summary>
	/// Clears first so that no stale quest data or coroutine is in use while the response is
	/// pending.
	/// </summary>
	public void Initialize()
	{
		Clear ();
		SendNetworkGetLastCompletedQuestEvent ();
	}

	/// <summary>
	/// Stops the coroutine and drops the quest data. The event pool, currentQuestType and
	/// reserveQuestState are kept.
	/// </summary>
	public void Clear()
	{
		if( null != questEnumerator )
			StopCoroutine( questEnumerator );

		questProtocolData	= null;
		mainQuestData		= null;
		questUnitData		= null;
		questEvent			= null;
	}

	/// <summary>
	/// For a completed quest, the unit used is the one after the reported unit, and the title data
	/// comes from that next unit. Otherwise, the reported unit itself is used, and the title is
	/// looked up by group id. If no unit is found, the title window is hidden.
	/// </summary>
	private void SetProtocolData( Quest questData )
	{
		questProtocolData = questData;
		if(questData.isCompleted)
		{
			questUnitData = EodGameDatascriptManager.Get.QuestDataTable.GetNextUnitData( questData.groupId, questData.generalTypeCode );
			mainQuestData = EodGameDatascriptManager.Get.QuestDataTable.GetMainQuestData( questUnitData );
		}
		else
		{
			questUnitData = EodGameDatascriptManager.Get.QuestDataTable.GetUnitData( questData.groupId, questData.generalTypeCode );
			mainQuestData = EodGameDatascriptManager.Get.QuestTitleInfoTable.GetDataByGroupID( questData.groupId );
		}

		if( null == questUnitData )
		{
			EodUIQuestMainWindow obj = EodUIManager.Get.GetUIUnit("QuestMainWindow") as EodUIQuestMainWindow;
			if( obj != null )
			{
				obj.titleQuestWindow.SetActive( false );
			}
		}
	}
     
	/// <summary>
	/// Only acts in town. It creates the main quest window if needed and shows it only while the
	/// state is Lobby.
	/// </summary>
	public void UpdateQuestWindow()
	{
		if( EodSceneManager.Get.m_eInGameMode != eInGameMode.Town )
			return;

		EodUIQuestMainWindow obj = EodUIManager.Get.GenerateUIUnit("QuestMainWindow", null) as EodUIQuestMainWindow;
		if( null != obj )
		{
			obj.SetVisible( EodStateManager.Get.GetNowState() == eStatePosition.Lobby );
			obj.SetEodUIQuestMainWindow();
		}
	}

	public void UpdateQuestDialouge()
	{
		EodUIQuestMainWindow obj = EodUIManager.Get.GetUIUnit( "QuestMainWindow" ) as EodUIQuestMainWindow;
		if( obj != null )
		{
			obj.questDialogue.SetEodUIQuestDialogue();
		}
	}

	/// <summary>
	/// While an AcceptQuest event runs, this refreshes the accept window. Otherwise it marks the
	/// current unit's kind Completed, which SetState ignores unless that kind is the running one.
	/// </summary>
	public void CompleteQuestDialogue()
	{
		if( currentQuestType == eQuestKindType.AcceptQuest )
			UpdateQuestAcceptWindow();	
		else
			SetState( QuestUnitData.questType, EodQuestEvent.eQuestState.Completed );
	}

	public void UpdateQuestAcceptWindow()
	{
		EodUIQuestMainWindow obj = EodUIManager.Get.GetUIUnit( "QuestMainWindow" ) as EodUIQuestMainWindow;
		if( obj != null )
		{
			obj.questAcceptWindow.SetEodUIQuestAcceptWindow();
		}
	}

	public void UpdateQuestCompleteWindow()
	{
		EodUIQuestMainWindow obj = EodUIManager.Get.GetUIUnit( "QuestMainWindow" ) as EodUIQuestMainWindow;
		if( obj != null )
		{
			obj.questCompleteWindow.SetEodUIQuestCompleteWindow();
		}
	}

	public void CompleteQuestEvent()
	{
		SendNetworkCompleteQuestEvent();
	}

	public void VisibleQuestNotice()
	{
		EodUIManager.Get.SetVisible( "QuestNotice", true );
	}


	/// <summary>
	/// Lets the running event pick its own next state, unlike SetState, which passes an explicit
	/// one.
	/// </summary>
	public void MoveNextQuest()
	{
		if( null != questEvent )
			questEvent.ChangeState();
	}

	/// <summary>
	/// Does nothing unless questType is the running kind. A conditionCount of -1 leaves the stored
	/// count as it is. For example, SetState(DungeonClear, Completed) keeps the count, while
	/// passing 3 stores 3 before the state changes.
	/// </summary>
	public void SetState( eQuestKindType questType, EodQuestEvent.eQuestState state, int conditionCount = -1 )
	{
		if( questType != currentQuestType )
			return;

		if( -1 != conditionCount && null != questProtocolData )
			questProtocolData.conditionCount = conditionCount;

		if( null != questEvent )
			questEvent.ChangeState( state );
	}

	/// <summary>
	/// Completes the running event only when the unit has a tooltip type and that type equals the
	/// given position.
	/// </summary>
	public void SetTooltipQuestClear( eStatePosition statePosition )
	{
		if( null == questUnitData )
			return;

		if( eStatePosition.None == QuestUnitData.tooltipType )
			return;

		if( questUnitData.tooltipType != statePosition )
			return;

		if( null != questEvent )
			questEvent.ChangeState( EodQuestEvent.eQuestState.Completed );
	}

	/// <summary>
	/// Sets up the current unit's event again, using reserveQuestState. It only acts once a
	/// coroutine has been started at least once.
	/// </summary>
	public void CancelQuest()
	{
		if( null != questEnumerator && null != questUnitData )
			SetQuestEvent( questUnitData.questType );
	}

	/// <summary>
	/// Outside town, this returns without changing anything. Kinds without a dedicated class fall
	/// back to the generic condition event.
	/// </summary>
	private void SetQuestEvent( eQuestKindType questType )
	{
		if( EodSceneManager.Get.m_eInGameMode != eInGameMode.Town )
			return;

		if( null != questEnumerator )
			StopCoroutine( questEnumerator );

		if( questEventPool.ContainsKey( questType ) )
		{
			questEvent = questEventPool[questType];
		}
		else
		{
			switch( questType )
			{
			case eQuestKindType.AcceptQuest:	questEvent = new EodQuestEventAcceptQuest(); break;
			case eQuestKindType.CompleteQuest:	questEvent = new EodQuestEventCompleteQuest(); break;
			case eQuestKindType.Move:					questEvent = new EodQuestEventMovement(); break;
			case eQuestKindType.DungeonClear:	questEvent = new EodQuestEventDungeonClear(); break;
			case eQuestKindType.Dialogue:			questEvent = new EodQuestEventDialogue(); break;

			case eQuestKindType.ItemDecompose:					questEvent = new EodQuestEventItemDecompose(); break;
			case eQuestKindType.ItemUpgrade:						questEvent = new EodQuestEventItemUpgrade(); break;
			case eQuestKindType.ParticularGoodsPurchase:questEvent = new EodQuestEventGoodsPurchase(); break;
			case eQuestKindType.SkillRegistration:			questEvent = new EodQuestEventSkillRegistration(); break;
			case eQuestKindType.PassiveSkillUpgrade:		questEvent = new EodQuestEventPassiveSkillUpgrade(); break;
			case eQuestKindType.ServantGuide:						questEvent = new EodQuestEventServantGuide(); break;
			case eQuestKindType.GuildGuide:							questEvent = new EodQuestEventGuildGuide(); break;

			default:	questEvent = new EodQuestEventCondition(); break;
			}

			questEventPool.Add( questType, questEvent );
		}

		// The current kind is set before Setup and before the coroutine starts, so state reports
		// that arrive from then on are accepted.
		currentQuestType = questType;
		questEvent.Setup( questUnitData, reserveQuestState );
		reserveQuestState = EodQuestEvent.eQuestState.Waiting;
		questEnumerator = questEvent.ExecuteQuestEvent();

		StartCoroutine( questEnumerator );
	}

	/// <summary>
	/// Kinds whose reserved state is thrown away (reset to Waiting) before their event is set up
	/// after a CompleteQuest response.
	/// </summary>
	private bool IgnoreReserveQuest( eQuestKindType questType )
	{
		if( questType == eQuestKindType.ItemDecompose
			|| questType == eQuestKindType.ItemUpgrade
			|| questType == eQuestKindType.ParticularGoodsPurchase
			|| questType == eQuestKindType.PassiveSkillUpgrade
			|| questType == eQuestKindType.SkillRegistration
			|| questType == eQuestKindType.ServantGuide
			|| questType == eQuestKindType.GuildGuide
			)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Completes when the cleared stage matches the unit's stage code. If the unit targets a rift
	/// dungeon waypoint, any stage code completes it.
	/// </summary>
	public void CheckDungeonClear( int stageCode )
	{
		if( currentQuestType != eQuestKindType.DungeonClear )
			return;

		if( null == questUnitData )
			return;

		if( questUnitData.stageCode == stageCode || questUnitData.townPosition == EodWayPoint.eType.RiftDungeon )
			SetState( eQuestKindType.DungeonClear, EodQuestEvent.eQuestState.Completed );
	}

	/// <summary>
	/// Forces the tooltip only when the given position is the unit's tooltip type.
	/// </summary>
	public void VisibleToolTip( eStatePosition statePosition )
	{
		if( statePosition == eStatePosition.None )
			return;

		if( null == QuestUnitData )
			return;

		if( questUnitData.tooltipType == statePosition )
			ToolTipInfo.SetForceTooltipState( statePosition );
	}

	/// <summary>세트아이템, 길드 가입, 상점 뽑기 등 조건만 확인 후 이미 완료되어 있었을 시</summary>
	public void CheckAlreadyQuestCondition()
	{
		// Only three kinds are checked here; any other kind does nothing. ItemSetPiece completes
		// when the number of set-item effect entries is at least the unit's conditionCount. For
		// example, 2 entries against a count of 2 completes it.
		switch( currentQuestType )
		{
		case eQuestKindType.ItemSetPiece:
			CharacterInfo playerCharInfo = EodDataManager.Get.GetCharacterInfo();
			if( QuestUnitData != null && playerCharInfo.SetItemEffectRack.Count >= QuestUnitData.conditionCount )
				SetState( eQuestKindType.ItemSetPiece, EodQuestEvent.eQuestState.Completed );
			break;

		case eQuestKindType.GuildJoinApprove:
			if(!string.IsNullOrEmpty(EodDataManager.Get.m_GuildName))
				SetState( eQuestKindType.GuildJoinApprove, EodQuestEvent.eQuestState.Completed );
			break;

		// Completes if the product code in the normal gacha record is found in the gacha table.
		// The special record is checked only when the normal one is not found.
		case eQuestKindType.ParticularGoodsPurchase:
			ShopBuyCount normalGacha = EodDataManager.Get.normalGachaRecord;
			ShopGacha foundShopNormal = EodGameDatascriptManager.Get.ShopGachaTable.GetData( normalGacha.productCode );
			if( foundShopNormal != null )
			{
				SetState( eQuestKindType.ParticularGoodsPurchase, EodQuestEvent.eQuestState.Completed );
			}
			else
			{
				ShopBuyCount specialGacha = EodDataManager.Get.specialGachaRecord;
				ShopGacha foundShopSpecial = EodGameDatascriptManager.Get.ShopGachaTable.GetData( specialGacha.productCode );
				if( foundShopSpecial != null )
					SetState( eQuestKindType.ParticularGoodsPurchase, EodQuestEvent.eQuestState.Completed );
			}
			break;
		}
	}

	public void SetUIState( eStatePosition statePosition )
	{
		if ( null != questEvent )
		{
			questEvent.SetUIState(statePosition);
		}
	}

	/// <summary>
	/// Returns true when the quest table has a unit after the title's group and type code. It
	/// returns false when there is no such unit or no title data.
	/// </summary>
	public bool CheckLastQuestDataUnit()
	{
		bool result = false;
		if( mainQuestData != null )
		{
			QuestData.Unit nextUnitData = EodGameDatascriptManager.Get.QuestDataTable.GetNextUnitData(mainQuestData.questDataGroupId, mainQuestData.generalTypeCode);
			if( nextUnitData != null )
			{
				result = true;
			}
			else
			{
				result = false;
			}
		}

		return result;
	}

	/// <summary>
	/// Wires this manager's callbacks onto the protocol handler and then transfers. Update and
	/// OnCompleteGetLastCompletedQuest both call this to retry.
	/// </summary>
	public void SendNetworkGetLastCompletedQuestEvent()
	{
		IsProtocolComplete = false;
		getLastCompletedQuestEvent = EodNetworkManager.Get.GetEventHandlerTest<GetLastCompletedQuestEvent>(eProtocolCode.GetLastCompletedQuest);
		getLastCompletedQuestEvent.OnTransfer = OnTransferGetLastCompletedQuest;
		getLastCompletedQuestEvent.OnComplete = OnCompleteGetLastCompletedQuest;
		getLastCompletedQuestEvent.OnPostTransfer = OnPostTransfer;
		getLastCompletedQuestEvent.Transfer();
	}
	/// <summary>
	/// Fills the authentication number from the saved auto-login registry entry and the id of the
	/// selected character. If either lookup fails, the error is only logged and that field is left
	/// unset.
	/// </summary>
	private void OnTransferGetLastCompletedQuest(PelveBex.EvilOfDarkness.Protocol.Game.GetLastCompletedQuest.Request request)
	{
		CAutoLoginAccount readData = new CAutoLoginAccount();
		if (true == EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, readData))
			request.authenticationNumber = UInt64.Parse(readData.strAutoLoginNumber);
		else
			EodEnvironment.DebugError("[OnTransferGetLastCompletedQuest] ApplicationRegisterKey is null");


		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (null != characterInfo)
			request.characterId = characterInfo.CharacterID;
		else
			EodEnvironment.DebugError("[OnTransferGetLastCompletedQuest] No CharacterID");

	}
	/// <summary>
	/// On result 0, the retry state is reset before the response is handled, so the Update timer
	/// stops even if the response is null.
	/// </summary>
	private void OnCompleteGetLastCompletedQuest(int result, PelveBex.EvilOfDarkness.Protocol.Game.GetLastCompletedQuest.Response response)
	{
		EodEnvironment.DebugWarning("OnCompleteGetLastCompletedQuest");
		if (0 == result)
		{
			m_checkNetworkGetLastCompletedQuestEvent = false;
			m_nowNetworkGetLastCompletedQuestEventTime = 0.0f;
			m_maxNetworkGetLastCompletedQuestEventTime = 3.0f;
			m_countNetworkGetLastCompletedQuestEventTime = 0;

			if (null != response)
			{
				if (null != response.quest)
				{
					StringBuilder stringBuilder = new StringBuilder();
					stringBuilder.AppendLine("response.quest.conditionCount : " + response.quest.conditionCount);
					stringBuilder.AppendLine("response.quest.generalTypeCode : " + response.quest.generalTypeCode);
					stringBuilder.AppendLine("response.quest.groupId : " + response.quest.groupId);
					stringBuilder.AppendLine("response.quest.isCompleted : " + response.quest.isCompleted);

					// Must run before the check below, because for a completed quest questUnitData
					// becomes the next unit. A following CompleteQuest unit then gets its
					// completion stamp reserved.
					SetProtocolData(response.quest);

					//에선츨퀘 마지막이 컴플릿 퀘스트 이고 완료 했으면
					if (true == response.quest.isCompleted && null != questUnitData && eQuestKindType.CompleteQuest == questUnitData.questType)
					{
						EodUIQuestMainWindow obj = EodUIManager.Get.GenerateUIUnit("QuestMainWindow", null) as EodUIQuestMainWindow;
						if (null != obj)
						{
							obj.ReserveCompleteStamp = true;
						}
					}

					if (questUnitData != null)
						SetQuestEvent(questUnitData.questType);
				}
				else
				{
					//quest == null
					EodEnvironment.DebugWarning("GetLastCompletedQuest response.quest==null -> get FirstUnit");
					// Builds a quest for the first unit of the first table group. isCompleted
					// stays false, so SetProtocolData looks up that unit itself. conditionCount -1
					// reads as 0 through QuestConditionCount.
					Quest quest = new Quest();
					QuestData questData = EodGameDatascriptManager.Get.QuestDataTable.GetDataFirst();
					if (questData != null)
					{
						quest.groupId = questData.questGroupId;
						if (questData.unitList != null)
						{
							quest.generalTypeCode = questData.unitList[0].generalTypeCode;
							quest.conditionCount = -1;
							SetProtocolData(quest);
							SetQuestEvent(questUnitData.questType);
						}
					}
				}
			}
			else
			{
				eProtocolType_Type_Case post = eProtocolType_Type_Case.Error;
				EodEnvironment.DebugError("|GetLastCompletedQuest| response is NULL", post);
			}

		}
		else
		{
			// Only results that Result.Common.IsValid accepts cause an immediate resend and start
			// the Update timer. Other failures do nothing here.
			if (true == PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
			{
				//일정횟수이상 요청해도 응답이 없을시, 로그인에서 튕겨버린다.
				SendNetworkGetLastCompletedQuestEvent();
				m_checkNetworkGetLastCompletedQuestEvent = true;
			}
		}
	}

	/// <summary>
	/// Shows the waiting UI. OnCompleteCompleteQuest removes it at its end.
	/// </summary>
	public void SendNetworkCompleteQuestEvent()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		IsProtocolComplete = false;
		completeQuestEvent = EodNetworkManager.Get.GetEventHandlerTest<CompleteQuestEvent>(eProtocolCode.CompleteQuest);
		completeQuestEvent.OnTransfer = OnTransferCompleteQuest;
		completeQuestEvent.OnComplete = OnCompleteCompleteQuest;
		completeQuestEvent.OnPostTransfer = OnPostTransfer;
		

		completeQuestEvent.Transfer();

	}
	/// <summary>
	/// Reads the current quest, unit and title data that SetProtocolData set, so a quest must
	/// already be loaded when this request is sent.
	/// </summary>
	private void OnTransferCompleteQuest(PelveBex.EvilOfDarkness.Protocol.Game.CompleteQuest.Request request)
	{
		CAutoLoginAccount readData = new CAutoLoginAccount();
		if (true == EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, readData))
			request.authenticationNumber = UInt64.Parse(readData.strAutoLoginNumber);
		else
			EodEnvironment.DebugError("[OnTransferCompleteQuest] ApplicationRegisterKey is null");


		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (null != characterInfo)
		{

			request.characterId = characterInfo.CharacterID;
			
			request.conditionCount = questProtocolData.conditionCount;
			request.generalTypeCode = questUnitData.generalTypeCode;
			request.groupId = mainQuestData.questDataGroupId;
			request.titleGeneralTypeCode = mainQuestData.generalTypeCode;
		}
		else
			EodEnvironment.DebugError("[OnTransferCompleteQuest] No CharacterID");

	}
	/// <summary>
	/// Order matters here. The stamp flag is first cleared when the reported unit is a
	/// CompleteQuest. It is set again if that quest is complete and the next unit is a
	/// CompleteQuest. Only then is the new quest stored and its event started.
	/// </summary>
	private void OnCompleteCompleteQuest(int result, PelveBex.EvilOfDarkness.Protocol.Game.CompleteQuest.Response response)
	{
		if (0 == result)
		{
			if (null != response)
			{
				if (null != response.quest)
				{
					StringBuilder stringBuilder = new StringBuilder();
					stringBuilder.AppendLine("response.quest.conditionCount : " + response.quest.conditionCount);
					stringBuilder.AppendLine("response.quest.generalTypeCode : " + response.quest.generalTypeCode);
					stringBuilder.AppendLine("response.quest.groupId : " + response.quest.groupId);
					stringBuilder.AppendLine("response.quest.isCompleted : " + response.quest.isCompleted);

					CharacterInfo playerChar = EodDataManager.Get.GetCharacterInfo();
					playerChar.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);

					PelveBex.EvilOfDarkness.GameDatascript.QuestData.Unit currentUnitData = EodGameDatascriptManager.Get.QuestDataTable.GetUnitData(response.quest.groupId, response.quest.generalTypeCode);
					if (null != currentUnitData && eQuestKindType.CompleteQuest == currentUnitData.questType)
					{
						EodUIQuestMainWindow obj = EodUIManager.Get.GenerateUIUnit("QuestMainWindow", null) as EodUIQuestMainWindow;
						if (null != obj)
						{
							obj.ReserveCompleteStamp = false;
						}
					}

					if (response.quest.isCompleted)
					{
						PelveBex.EvilOfDarkness.GameDatascript.QuestData.Unit nextUnitData = EodGameDatascriptManager.Get.QuestDataTable.GetNextUnitData(response.quest.groupId, response.quest.generalTypeCode);
						if (null != nextUnitData && eQuestKindType.CompleteQuest == nextUnitData.questType)
						{
							EodUIQuestMainWindow obj = EodUIManager.Get.GenerateUIUnit("QuestMainWindow", null) as EodUIQuestMainWindow;
							if (null != obj)
							{
								obj.ReserveCompleteStamp = true;
							}
						}
					}

					SetProtocolData(response.quest);

					// A reserved notice is used once. Outside town, the stage clear result window
					// also shows the quest result.
					if (ReserveNotice)
					{
						ReserveNotice = false;
						VisibleQuestNotice();

						if (EodSceneManager.Get.m_eInGameMode != eInGameMode.Town)
						{
							EodUIStageClearResult obj = EodUIManager.Get.GenerateUIUnit("StageClearResult", null) as EodUIStageClearResult;
							if (null != obj)
							{
								obj.SetResultQuest();
							}
							else
							{
								EodEnvironment.DebugError("obj is NULL" + StackTraceUtility.ExtractStackTrace());
							}
						}
					}

					playerChar.noticeStateInfo.UpdateLobbyNotice();
					// Kinds listed in IgnoreReserveQuest start their next event from Waiting,
					// whatever state was reserved.
					if (questUnitData != null)
					{
						if (IgnoreReserveQuest(questUnitData.questType))
						{
							reserveQuestState = EodQuestEvent.eQuestState.Waiting;
						}

						SetQuestEvent(questUnitData.questType);
					}

				}
			}
			else
			{
				eProtocolType_Type_Case post = eProtocolType_Type_Case.Error;
				EodEnvironment.DebugError("|GetLastCompletedQuest| response is NULL", post);
			}

		}

		// Runs for every result, including failures and null responses, so the waiting UI opened
		// by the send is always removed.
		EodUIManager.Get.RemoveWaitingUI();
	}

	/// <summary>
	/// Shared by both requests. It marks the last sent request as finished.
	/// </summary>
	private void OnPostTransfer()
	{
		IsProtocolComplete = true;
	}

}
