/*
 * Drives the dungeon-entrance panel: SetDungeonType shows one dungeon sprite and entrance label,
 * and OnClickEntrance checks the selected character's level, then either opens a stage-select
 * window directly or sends a server request. Each request follows one pattern: a Send method
 * fetches an event handler, wires OnTransfer to fill the request and OnComplete to read the
 * response, then calls Transfer while a waiting UI is shown. The response handlers copy server
 * data into the selected CharacterInfo and open the matching window, or show an OK message for
 * SERVER_INCORRECT_DUNGEON_ENTRY. The arena handler builds a full CharacterInfo for the matched
 * opponent in EodDataManager.Get.m_matchingUserInfo. IsProtocolComplete is cleared by five of the
 * Send methods and set again by the shared OnPostTransfer callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;


using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;

using Protocol = PelveBex.EvilOfDarkness.Protocol;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using Character = PelveBex.EvilOfDarkness.Define.Character;
using Avatar = PelveBex.EvilOfDarkness.GameDatascript.Avatar;
using Skill = PelveBex.EvilOfDarkness.Protocol.Common.Data.Skill;
using Servant = PelveBex.EvilOfDarkness.Protocol.Common.Data.Servant;
using GuardianStone = PelveBex.EvilOfDarkness.Protocol.Common.Data.GuardianStone;
using StageNormal = PelveBex.EvilOfDarkness.Protocol.Common.Data.StageNormal;

/// <summary>
/// Registered UI panel whose state lives in the serialized fields below; it stays visible until a
/// click or a response handler hides it.
/// </summary>
public sealed class EodUIDungeonEntrance : EodUIBase
{
	/// <summary>
	/// Button label whose text SetDungeonType replaces with a text-table entry for the chosen mode.
	/// </summary>
	public	UILabel			m_LabelBtnEntrance;
	/// <summary>
	/// Mode that OnClickEntrance branches on; Initialize resets it to eStage each time the panel is
	/// shown.
	/// </summary>
	public	eInGameMode		m_eInGameMode;
	/// <summary>
	/// One sprite per dungeon look, picked by index in SetDungeonType; indices 0, 1, 2, 3, 5 and 6
	/// are used, so the list must hold at least seven entries.
	/// </summary>
	public	List<UISprite>	m_lstSpriteObject;

	/// <summary>
	/// When true, the level checks for the transcendence, rift, weekly and guild raid modes are
	/// skipped; the stageAttack check ignores it.
	/// </summary>
	public	bool			m_ignoreCharacterLevel = false;
	
	/// <summary>
	/// Set true by Initialize and false by SetDungeonType; nothing in this class reads it.
	/// </summary>
	public	bool			IsReset = true;
	
	/// <summary>
	/// False while a request sent by one of the five accomplishment Send methods is in flight;
	/// OnPostTransfer sets it back to true.
	/// </summary>
	public	bool		IsProtocolComplete { get; set; }
	
	/// <summary>
	/// One-shot act choice for the next elite request; OnTransferGetStageEliteAccomplishmentsInAct
	/// uses it when non-zero and then resets it to 0.
	/// </summary>
	public	int			EliteStageSelectActNumber { get; set; }

	/// <summary>
	/// Handlers for each request type, re-fetched from EodNetworkManager and rewired with this
	/// panel's callbacks on every send.
	/// </summary>
	GetStageNormalAccomplishmentsInActEvent getStageNormalAccomplishmentsInActEvent;
	GetStageEliteAccomplishmentsInActEvent getStageEliteAccomplishmentsInActEvent;
	GetStageWeeklyAccomplishmentsInDayEvent getStageWeeklyAccomplishmentsInDayEvent;
	GetStageRiftAccomplishmentEvent getStageRiftAccomplishmentEvent;
	GetStageTranscendenceAccomplishmentEvent getStageTranscendenceAccomplishmentEvent;
	GetStageGuardianRaidAccomplishmentEvent getStageGuardianRaidAccomplishmentEvent;
	MatchStageArenaAsyncEvent				matchStageArenaAsyncEvent;
	
	void Awake()
	{
		
	}

	void Start ()
	{

	}
	
	void Update ()
	{	

	}
	
	/// <summary>
	/// Showing the panel always runs Initialize, which overwrites m_eInGameMode, so SetDungeonType
	/// must be called after SetVisible(true) or its mode is lost.
	/// </summary>
	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);
		
		if ( visible )
		{	
			Initialize();
		}
	}
	
	/// <summary>
	/// Restores the default eStage mode and hides every dungeon sprite, leaving the label
	/// untouched.
	/// </summary>
	void Initialize()
	{
		m_eInGameMode	=	eInGameMode.eStage;
		IsReset			=	true;
		InitText();
		InitDungeonImage();
	}
	
	public void InitText()
	{
	}	
	
	/// <summary>
	/// Hides all sprites so that the single one SetDungeonType activates is the only one shown.
	/// </summary>
	public void InitDungeonImage ()
	{
		foreach (UISprite l_spriteObject in m_lstSpriteObject)
		{
			NGUITools.SetActive( l_spriteObject.gameObject, false ) ;
		}
	}

	/// <summary>
	/// Stores the mode, hides all sprites, then activates one sprite and sets the label text from
	/// the text table for the current language.
	/// </summary>
	public void SetDungeonType ( eInGameMode eInGameMode )
	{
		m_eInGameMode	=	eInGameMode;

		InitDungeonImage();	

		IsReset = false;

		// Some modes share a sprite: eStage and tutorial use index 0, eEliteStage, erosion and
		// stageAttack use 5, guildraid and guildboss use 6. ePVPStage activates nothing and keeps
		// the previous label text.
		switch ( m_eInGameMode )
		{
			case eInGameMode.eStage :
			case eInGameMode.tutorial :
			{
				NGUITools.SetActive(m_lstSpriteObject[ 0 ].gameObject, true) ;
				m_LabelBtnEntrance.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6019);
			}
			break;
			
			case eInGameMode.eTranscendence:
			{
				NGUITools.SetActive(m_lstSpriteObject[ 1 ].gameObject, true) ;
				m_LabelBtnEntrance.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6020);
			}
			break;

			case eInGameMode.eRiftStage	:
            {
				NGUITools.SetActive(m_lstSpriteObject[ 2 ].gameObject, true) ;
            	m_LabelBtnEntrance.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6021);
			}
            break;
            
            case eInGameMode.eWeeklyStage	:
            {
				NGUITools.SetActive(m_lstSpriteObject[ 3 ].gameObject, true) ;
            	m_LabelBtnEntrance.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6023);
			}
            break;

            case eInGameMode.eEliteStage:
            case eInGameMode.erosion:
            {
				NGUITools.SetActive(m_lstSpriteObject[ 5].gameObject, true) ;
            	m_LabelBtnEntrance.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6024);
			}
            break;

            case eInGameMode.ePVPStage:
            {

			}
            break;
            
            case	eInGameMode.guildraid :
			{
				NGUITools.SetActive(m_lstSpriteObject[ 6].gameObject, true) ;
				m_LabelBtnEntrance.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6046);
			}
			break;

			case	eInGameMode.guildboss :
			{
				NGUITools.SetActive(m_lstSpriteObject[ 6].gameObject, true) ;
				m_LabelBtnEntrance.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6066);
			}
			break;
			
			case	eInGameMode.stageAttack :
			{
				NGUITools.SetActive(m_lstSpriteObject[ 5].gameObject, true) ;
				m_LabelBtnEntrance.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6075);
			}
			break;

		}	
	}

	//===================================================================================

	//===================================================================================
	// Button
	//===================================================================================
    public void OnClose()
    { 
		// A touch with more than one finger down is ignored, so a multi-touch gesture cannot close
		// the panel.
		if( Input.touchCount > 1 ) 
			return ;
		
		SetVisible(false);
    }
	
	public void OnClickGoToBack()
	{ 
		if( Input.touchCount > 1 ) 
			return ;
		
		OnClose();
	}
	
	/// <summary>
	/// Handles the entrance button for the current mode. A level check that fails shows an OK
	/// message and returns with the panel still open; a null selected character breaks out with
	/// nothing sent.
	/// </summary>
	public void OnClickEntrance( GameObject target )
	{
		if( Input.touchCount > 1 ) 
			return ;
		
		
		// Name tags and speech bubbles are hidden before any branch runs, including branches that
		// later return early with a message.
		EodUserNameManager.Get.AllVisible(false);
		EodSpeechBubbleManager.Get.AllVisibleSpeechBubble(false);

		// Clearing this flag makes the normal-stage request take its act from the last played act
		// instead of the main quest.
		EodQuestManager.Get.IsProcessDungeonClear = false;

		// Set only by branches that sent a request or opened a window; it alone decides whether
		// the lobby scene UI and this panel get hidden at the end.
		bool l_bCMDProcess = false;
		
		switch ( m_eInGameMode )
		{
			case eInGameMode.eStage :
			{	
				// The last played stage type comes from a stored integer; None and NormalStage
				// both request normal-stage data, EliteStage opens the elite window without a
				// request.
				ePalyStageType	lastPalyStageType = (ePalyStageType)EodRegistManager.Get.LoadReg_Int(EodRegistManager.ERegID.eLastPlayStageType);
				
				// Any other stored value matches no case, so l_bCMDProcess stays false and the
				// panel remains open.
				switch (lastPalyStageType) {				
				case ePalyStageType.None:
					l_bCMDProcess = true;
					SendNetworkGetStageNormalAccomplishmentsInAct();
					break;
				case ePalyStageType.NormalStage:
					l_bCMDProcess = true;
					SendNetworkGetStageNormalAccomplishmentsInAct();
					break;
				case ePalyStageType.EliteStage:
					l_bCMDProcess = true;
					
					
					EodStateManager.Get.InState(eStatePosition.EliteStageWindow);
					EodUIManager.Get.SetVisible("EliteStageSelect", true);
					break;
				}
				
				
			}
			break;

			// 초월던젼 레벨체크
			case eInGameMode.eTranscendence :
			{
				// A null selected character breaks out of the switch with l_bCMDProcess false, so
				// nothing is sent and the panel stays open.
				CharacterInfo l_CInfo = EodDataManager.Get.SelectedCharacter;
				
				if( l_CInfo == null )
					break;
				
				// Entry needs the character level to reach GetDungeonEntryLevel for this mode; for
				// example level 20 against an entry level of 25 shows the message unless
				// m_ignoreCharacterLevel is set.
				if( l_CInfo.Level < EodDataManager.Get.GetDungeonEntryLevel( eInGameMode.eTranscendence ) ) 
				{
					if( m_ignoreCharacterLevel == false )
					{
						EodStateManager.Get.InState( eStatePosition.OkMessageButton );
						EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(199) );
						return ;	
					}
				}
				
				l_bCMDProcess = true;
				SendNetworkGetStageTranscendenceAccomplishmentEvent();
			}
			break;

			case eInGameMode.eRiftStage :
			{
				CharacterInfo l_CInfo = EodDataManager.Get.SelectedCharacter;
				
				if( l_CInfo == null )
					break;
				
				if( l_CInfo.Level < EodDataManager.Get.GetDungeonEntryLevel( eInGameMode.eRiftStage ) )
				{
					if( m_ignoreCharacterLevel == false )
					{
						EodStateManager.Get.InState(eStatePosition.OkMessageButton);
						EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(127));
						return ;	
					}
				}
				
				l_bCMDProcess = true;
				SendNetworkGetStageRiftAccomplishmentEvent();
			}
			break;
			
			// weeklyDungeon Entry Lv Check
			case eInGameMode.eWeeklyStage :
			{
				CharacterInfo l_CInfo = EodDataManager.Get.SelectedCharacter;
				
				if( l_CInfo == null )
					break;
				
				if( l_CInfo.Level < EodDataManager.Get.GetDungeonEntryLevel( eInGameMode.eWeeklyStage ) )
				{					
					if( m_ignoreCharacterLevel == false )
					{
						EodStateManager.Get.InState(eStatePosition.OkMessageButton);
						EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(306));
						return ;	
					}
				}
				
				l_bCMDProcess = true;
				SendNetworkGetStageWeeklyAccomplishmentsInDayEvent();
			}
			break;

			// Elite and erosion open the elite select window straight away; the elite request is
			// left to that window through the public SendNetworkGetStageEliteAccomplishmentsInAct.
			case eInGameMode.eEliteStage:
            case eInGameMode.erosion:
			{
				l_bCMDProcess = true;
				
				
				EodStateManager.Get.InState(eStatePosition.EliteStageWindow);
				EodUIManager.Get.SetVisible("EliteStageSelect", true);
            }
            break;
            
            // Guild raid looks the character up by SelectCharacterID rather than
            // SelectedCharacter, then starts arena matching through EodNetworkCommon with the
            // PvP-UI reconnect state.
            case eInGameMode.guildraid		:
            {
            	CharacterInfo l_CInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID ) ;

				if( l_CInfo == null )
					break;

				if ( l_CInfo.Level < EodDataManager.Get.GetDungeonEntryLevel( eInGameMode.guildraid ) )
				{
					if( m_ignoreCharacterLevel == false )
					{
						EodStateManager.Get.InState( eStatePosition.OkMessageButton ) ;
						EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(81));
						return ;
					}
				}
				
				l_bCMDProcess = true;

				EodNetworkCommon.Get.SendNetworkMatchStageArenaAsyncEvent( ePvPReConnectState.ePvPUI );
            }
            break;

            // Guild boss never enters; it always shows an OK message and returns without hiding
            // the panel.
            case eInGameMode.guildboss :
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(4) );
				return;
			}

            // This level check has no m_ignoreCharacterLevel bypass, unlike the other level-gated
            // modes.
            case eInGameMode.stageAttack :
			{				
				CharacterInfo l_CInfo = EodDataManager.Get.SelectedCharacter;
				
				if( l_CInfo == null )
					break;
				
				if( l_CInfo.Level < EodDataManager.Get.GetDungeonEntryLevel( eInGameMode.stageAttack) ) 
				{
					EodStateManager.Get.InState(eStatePosition.OkMessageButton);
					EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(377));
					return ;	
				}	
				
				l_bCMDProcess = true;
				
				SendNetworkGetStageGuardianRaidAccomplishmentEvent();
				
			}
			break;
		}
		
		// Modes with no case here, such as ePVPStage, leave the flag false and change nothing.
		if (l_bCMDProcess == true)
		{
			// The lobby scene UI is hidden only if the "Lobby" unit exists and is an EodUILobby.
			EodUILobby l_UILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;	
			if( l_UILobby != null ) 
			{
				l_UILobby.SetVisibleSceneUI( false ) ;
			}			
			
			SetVisible(false);
		}
	}

	/// <summary>
	/// Starts the normal-stage request: clears IsProtocolComplete, shows the waiting UI, wires the
	/// three callbacks and transfers. The waiting UI is removed in
	/// OnCompleteGetStageNormalAccomplishmentsInAct.
	/// </summary>
	public void SendNetworkGetStageNormalAccomplishmentsInAct()
	{
		IsProtocolComplete	=	false;
		EodUIManager.Get.CreateWaitingUI( true, true, true );

		getStageNormalAccomplishmentsInActEvent	=	EodNetworkManager.Get.GetEventHandlerTest<GetStageNormalAccomplishmentsInActEvent>( Protocol.Common.Define.eProtocolCode.GetStageNormalAccomplishmentsInAct );
		getStageNormalAccomplishmentsInActEvent.OnTransfer		=	OnTransferGetStageNormalAccomplishmentsInAct;
		getStageNormalAccomplishmentsInActEvent.OnComplete		=	OnCompleteGetStageNormalAccomplishmentsInAct;
		getStageNormalAccomplishmentsInActEvent.OnPostTransfer	=	OnPostTransfer;
		getStageNormalAccomplishmentsInActEvent.Transfer();
	}

	/// <summary>
	/// Fills the normal-stage request. If the stored auto-login account cannot be loaded or no
	/// character is selected, it returns leaving the request fields unset.
	/// </summary>
	void OnTransferGetStageNormalAccomplishmentsInAct( Protocol.Game.GetStageNormalAccomplishmentsInAct.Request request )
	{
		CAutoLoginAccount AutoLoginAccount		=	new CAutoLoginAccount();
		
		if( EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, AutoLoginAccount, Character.eClass.None ) == false )
		{
			return ;
		}	
		
		CharacterInfo l_SelectedCharacterInfo	=	EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		
		if( l_SelectedCharacterInfo == null )
		{
			return ;
		}
		
		// During a dungeon-clear quest flow the act comes from the main quest data; if that data
		// is null the act number is left unset.
		if( EodQuestManager.Get.IsProcessDungeonClear )
		{
			if( EodQuestManager.Get.MainQuestData != null )
			{
				request.actNumber = (sbyte)EodQuestManager.Get.MainQuestData.actNumber;
			}
		}
		else
		{
			// The stored last-played act is cast to sbyte; 0 means no act played yet and becomes
			// act 1, so a new character asks for act 1.
			request.actNumber = (sbyte)l_SelectedCharacterInfo.StageNormalInfoData.lastPlayedActNormal;
			request.actNumber = request.actNumber == 0 ? (sbyte)1 : request.actNumber;
		}
		
		// The stored auto-login number is parsed as ulong; a non-numeric string makes ulong.Parse
		// throw a FormatException.
		request.authenticationNumber	=	ulong.Parse(AutoLoginAccount.strAutoLoginNumber);
		request.characterId				=	l_SelectedCharacterInfo.CharacterID;
	}

	/// <summary>
	/// Copies the normal act record and stage grades into the selected character, opens the stage
	/// select window and may finish a running tutorial. The waiting UI is removed at the end even
	/// when response is null.
	/// </summary>
	void OnCompleteGetStageNormalAccomplishmentsInAct(int result, Protocol.Game.GetStageNormalAccomplishmentsInAct.Response response)
	{
		if( response != null )
		{			
			CharacterInfo _CharacterInfo = EodDataManager.Get.SelectedCharacter;
			_CharacterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
			_CharacterInfo.noticeStateInfo.UpdateLobbyNotice();
			
			StringBuilder	logMessage	=	new StringBuilder();	// UseDebug
			
			if (_CharacterInfo != null)
			{	
				logMessage.AppendLine("response.actRecordNormal.actClearRewardGrade : " + response.actRecordNormal.rewardedClearGrade);
				_CharacterInfo.StageActRewardInfo.ActNo = response.actRecordNormal.actNumber;
                _CharacterInfo.StageActRewardInfo.RefeatCount = response.actRecordNormal.repeatCount;
                _CharacterInfo.StageActRewardInfo.actClearRewardGrade = response.actRecordNormal.rewardedClearGrade;
                _CharacterInfo.StageActRewardInfo.ReceivedFirstReward = response.actRecordNormal.receivedFirstReward;

				if (response.accomplishments != null)
				{		
					foreach (StageNormal stageInfo in response.accomplishments)	
					{	
						// Each stage in the response is marked open with its grade, and a cleared
						// stage (grade not 0) also opens the stage after it.
						StageInfo l_StageInfoData		=	_CharacterInfo.FindNormalStage( stageInfo.actNumber, stageInfo.stageNumberInAct );			
						l_StageInfoData.clearGrade		=	stageInfo.clearGrade;
						l_StageInfoData.isOpen			=	true;
						
						if( stageInfo.clearGrade != 0 )
						{
							// A cleared last stage opens stage 1 of the next act: clearing act 2
							// at stage number eSTAGE_MAX opens act 3 stage 1, while clearing act 2
							// stage 4 opens act 2 stage 5. A missing next stage is skipped.
							if( stageInfo.stageNumberInAct >= (int)eDefine.eSTAGE_MAX )
							{
								StageInfo l_NextAct	=	_CharacterInfo.FindNormalStage( stageInfo.actNumber + 1, 1 );

								if( l_NextAct != null )
								{
									l_NextAct.isOpen = true;		
								}
							}
							else
							{
								StageInfo l_NextStage	=	_CharacterInfo.FindNormalStage( stageInfo.actNumber, stageInfo.stageNumberInAct + 1 );

								if( l_NextStage != null )
								{
									l_NextStage.isOpen = true;
								}
							}														
						}
					}				
				}
				else if (_CharacterInfo.StageNormalInfoData != null)
				{
                // With no accomplishments list, the farthest played stage is looked up; if it is
                // the act's last stage, stage 1 of the next act is opened.
                StageInfo l_StageInfo = _CharacterInfo.FindNormalStage( _CharacterInfo.StageNormalInfoData.farPlayedActNormal,
                                                                        _CharacterInfo.StageNormalInfoData.farPlayedStageNumberInActNormal);
                                                                               
				if (l_StageInfo != null && l_StageInfo.stageNo >= (int)eDefine.eSTAGE_MAX)
	                {
						StageInfo l_NextAct = _CharacterInfo.FindNormalStage(l_StageInfo.actNo + 1, 1);
	                    if (l_NextAct != null)
	                        l_NextAct.isOpen = true;
					}
              }
			}		
			
			// The window opens whenever response is non-null, whether or not any stage data was
			// applied.
			EodStateManager.Get.InState(eStatePosition.NormalStageWindow);
			EodUIManager.Get.SetVisible("StageSelect", true);
				
			EodUIStageSelect l_UIStageSelect	=	EodUIManager.Get.GetUIUnit("StageSelect") as EodUIStageSelect;
			
			if( l_UIStageSelect != null )
			{
				// The star reward display gets the normal and elite grade sums added together,
				// e.g. 30 normal plus 12 elite gives 42.
				l_UIStageSelect.InitStarAccumulationReward( response.sumOfStageNormalClearGrades + response.sumOfStageEliteClearGrades, response.actRecordNormal, response.actRecordElite );
			}
				
			// If the tutorial step that led here matches the running tutorial's code, the step
			// code is reset to -1, completion is sent and the tutorial ended, so it finishes only
			// once.
			if( EodTutorialManager.Get.m_nowProgressTutorialData != null )
			{
				if( EodSceneManager.Get.m_progressTutorialCode == EodTutorialManager.Get.GetNowTutorialGeneralCode() )
				{
					EodSceneManager.Get.m_progressTutorialCode = -1;

					EodTutorialManager.Get.SendCompleteTutorialCode();
					
					EodTutorialManager.Get.EndNowProgressTutorial();
				}
			}
		}
		
		EodUIManager.Get.RemoveWaitingUI();
	}

	/// <summary>
	/// Starts the elite-stage request with the same callback wiring as the normal-stage request;
	/// callers may set EliteStageSelectActNumber first to choose the act.
	/// </summary>
	public void SendNetworkGetStageEliteAccomplishmentsInAct()
	{
		IsProtocolComplete	=	false;
		EodUIManager.Get.CreateWaitingUI( true, true, true );

		getStageEliteAccomplishmentsInActEvent			=	EodNetworkManager.Get.GetEventHandlerTest<GetStageEliteAccomplishmentsInActEvent>( Protocol.Common.Define.eProtocolCode.GetStageEliteAccomplishmentsInAct );
		getStageEliteAccomplishmentsInActEvent.OnTransfer	=	OnTransferGetStageEliteAccomplishmentsInAct;
		getStageEliteAccomplishmentsInActEvent.OnComplete	=	OnCompleteGetStageEliteAccomplishmentsInAct;
		getStageEliteAccomplishmentsInActEvent.OnPostTransfer	=	OnPostTransfer;
		getStageEliteAccomplishmentsInActEvent.Transfer();
	}

	/// <summary>
	/// Fills the elite-stage request; a failed account load or missing character returns before any
	/// field is set.
	/// </summary>
	void OnTransferGetStageEliteAccomplishmentsInAct( Protocol.Game.GetStageEliteAccomplishmentsInAct.Request request )
	{	
		CAutoLoginAccount AutoLoginAccount		=	new CAutoLoginAccount();
		
		if( EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, AutoLoginAccount, Character.eClass.None ) == false )
		{
			return ;
		}	
		
		CharacterInfo l_SelectedCharacterInfo	=	EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		
		if( l_SelectedCharacterInfo == null )
		{
			return ;
		}
		
		request.authenticationNumber							= 	ulong.Parse(AutoLoginAccount.strAutoLoginNumber);
		request.characterId										=	l_SelectedCharacterInfo.CharacterID;

		// Act choice order: main quest act during a dungeon-clear flow, then
		// EliteStageSelectActNumber, then the last played elite act.
		if( EodQuestManager.Get.IsProcessDungeonClear )
		{
			if( EodQuestManager.Get.MainQuestData != null )
			{
				request.actNumber = (sbyte)EodQuestManager.Get.MainQuestData.actNumber;
			}
		}
		else if(EliteStageSelectActNumber != 0)
		{
			// Reset right after use so a later request falls back to the last played act unless
			// the number is set again.
			request.actNumber = (sbyte)EliteStageSelectActNumber;
			EliteStageSelectActNumber = 0;
		}
		else
		{
			// 0 means no elite act played yet and becomes act 1.
			request.actNumber = (sbyte)l_SelectedCharacterInfo.StageEliteInfoData.lastPlayedActElite;
			request.actNumber = request.actNumber == 0 ? (sbyte)1 : request.actNumber;
		}
	}

	/// <summary>
	/// Stores the elite act record, resets every elite stage's play counters, applies the server's
	/// per-stage data, then opens the elite select window. The waiting UI is removed at the end in
	/// every case.
	/// </summary>
	void OnCompleteGetStageEliteAccomplishmentsInAct( int result, Protocol.Game.GetStageEliteAccomplishmentsInAct.Response response )
	{
		if( response != null )
		{			
			CharacterInfo _CharacterInfo = EodDataManager.Get.SelectedCharacter;
			_CharacterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
			_CharacterInfo.noticeStateInfo.UpdateLobbyNotice();
			
			StringBuilder	logMessage	=	new StringBuilder();	// UseDebug
			
			if( _CharacterInfo != null )
			{
				logMessage.AppendLine("response.actRecordElite.actClearRewardGrade : " + response.actRecordElite.rewardedClearGrade);
				logMessage.AppendLine("response.actRecordElite.actNumber : " + response.actRecordElite.actNumber);
				logMessage.AppendLine("response.actRecordElite.repeatCount : " + response.actRecordElite.repeatCount);
				logMessage.AppendLine("response.actRecordElite.receivedFirstReward : " + response.actRecordElite.receivedFirstReward);
				// response -> clientData
				_CharacterInfo.StageActRewardInfo.ActNo					= response.actRecordElite.actNumber;		
				_CharacterInfo.StageActRewardInfo.RefeatCount			= response.actRecordElite.repeatCount;		
				_CharacterInfo.StageActRewardInfo.actClearRewardGrade	= response.actRecordElite.rewardedClearGrade;		
				_CharacterInfo.StageActRewardInfo.ReceivedFirstReward	= response.actRecordElite.receivedFirstReward;
				
				// Every elite stage first gets the default remaining play count (when the table
				// entry exists) and resetCount 0; stages listed in the response then overwrite
				// both with server values.
				DefaultValue l_ResetCount = EodGameDatascriptManager.Get.DefaultValueTable.GetData( (int)eDefine_DefaultValue.ELITE_DUNGEON_RESET_COUNT );
				
				foreach( StageInfo l_Stage in _CharacterInfo.EliteStageInfo )
				{	
					if(l_ResetCount != null)
						l_Stage.remainPlayCount = ((int)l_ResetCount.value);
					
					l_Stage.resetCount = 0;
				}	
				
				// As with normal stages, each listed stage is opened and a cleared one opens its
				// successor, crossing to stage 1 of the next act after the last stage.
				if (response.accomplishments != null)
				{
					foreach (StageElite stageInfo in response.accomplishments)								
					{					
						logMessage.AppendLine("stageInfo.stageNumberInAct : " + stageInfo.stageNumberInAct);

						StageInfo l_StageInfoData		= _CharacterInfo.FindEliteStage( stageInfo.actNumber, stageInfo.stageNumberInAct );			

						if( l_StageInfoData != null )
						{
							l_StageInfoData.clearGrade		= stageInfo.clearGrade;
							l_StageInfoData.isOpen			= true;
							l_StageInfoData.remainPlayCount	= stageInfo.remainPlayCount;
							l_StageInfoData.resetCount		= stageInfo.resetCount;

							if( stageInfo.clearGrade != 0 )
							{							
								if( stageInfo.stageNumberInAct >= (int)eDefine.eSTAGE_MAX )
								{
									StageInfo l_NextAct	=	_CharacterInfo.FindEliteStage( stageInfo.actNumber + 1, 1 );
									
									if( l_NextAct != null )
									{
										l_NextAct.isOpen = true;		
									}
								}	
								else
								{
									StageInfo l_NextStage	=	_CharacterInfo.FindEliteStage( stageInfo.actNumber, stageInfo.stageNumberInAct + 1 );
									
									if( l_NextStage != null )
									{
										l_NextStage.isOpen					= 	true;
									}
								}
							}
						}
					}
				}				
			}
			
			// This panel is hidden here because elite requests may come from the elite window
			// itself rather than from OnClickEntrance.
			SetVisible( false );
			
			EodStateManager.Get.InState(eStatePosition.EliteStageWindow);
			EodUIManager.Get.SetVisible("EliteStageSelect", true);
			
			EodUIEliteStageSelect l_UIEliteStageSelect	=	EodUIManager.Get.GetUIUnit("EliteStageSelect") as EodUIEliteStageSelect;
				
			if( l_UIEliteStageSelect != null )
			{
				// Same grade sum as the normal window: normal plus elite clear grades.
				l_UIEliteStageSelect.InitStarAccumulationReward( response.sumOfStageNormalClearGrades + response.sumOfStageEliteClearGrades, response.actRecordNormal, response.actRecordElite );
			}
			
		}
		
		EodUIManager.Get.RemoveWaitingUI();
	}
	
	/// <summary>
	/// Starts the weekly-stage request with the shared wiring; the waiting UI is removed first
	/// thing in the response handler.
	/// </summary>
	public void SendNetworkGetStageWeeklyAccomplishmentsInDayEvent()
	{
		IsProtocolComplete	=	false;
		EodUIManager.Get.CreateWaitingUI( true, true, true );
		
		getStageWeeklyAccomplishmentsInDayEvent					=	EodNetworkManager.Get.GetEventHandlerTest<GetStageWeeklyAccomplishmentsInDayEvent>( Protocol.Common.Define.eProtocolCode.GetStageWeeklyAccomplishmentsInDay );
		getStageWeeklyAccomplishmentsInDayEvent.OnTransfer			=	OnTransferGetStageWeeklyAccomplishmentsInDayEvent;
		getStageWeeklyAccomplishmentsInDayEvent.OnComplete			=	OnCompleteGetStageWeeklyAccomplishmentsInDayEvent;
		getStageWeeklyAccomplishmentsInDayEvent.OnPostTransfer		=	OnPostTransfer;
		getStageWeeklyAccomplishmentsInDayEvent.Transfer();
	}

	/// <summary>
	/// Fills the weekly request and logs an error then returns, with fields unset, if the account
	/// or character is missing.
	/// </summary>
	void OnTransferGetStageWeeklyAccomplishmentsInDayEvent( Protocol.Game.GetStageWeeklyAccomplishmentsInDay.Request request )
	{	
		CAutoLoginAccount AutoLoginAccount = new CAutoLoginAccount();
		
		if( EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, AutoLoginAccount, Character.eClass.None ) == false )
		{
			Debug.LogError( "EodRegist error!" );	// UseDebug	
			return ;
		}
		
		CharacterInfo l_SelectedCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		
		if( l_SelectedCharacterInfo == null )
		{
			Debug.LogError( "_CharacterInfo is null!");	// UseDebug
			return ;
		}
		
		request.authenticationNumber	= 	ulong.Parse(AutoLoginAccount.strAutoLoginNumber);
		request.characterId				=	l_SelectedCharacterInfo.CharacterID;
		// The day of week from EodGameManager is cast to sbyte and tells the server which weekly
		// dungeon to report.
		request.dayOfWeek				=	(sbyte)EodGameManager.Get.GetDayOfWeek();
	}

	/// <summary>
	/// Handles the weekly response: repeats the level check, then on OK stores play counts and
	/// opens the weekly window.
	/// </summary>
	void OnCompleteGetStageWeeklyAccomplishmentsInDayEvent(int result, Protocol.Game.GetStageWeeklyAccomplishmentsInDay.Response response)
	{
		// Removed before the level check so the waiting UI cannot stay up when the handler returns
		// early.
		EodUIManager.Get.RemoveWaitingUI();
		
		CharacterInfo l_CInfo = EodDataManager.Get.SelectedCharacter;
		
		if( l_CInfo != null)
		{
			// The same entry-level test as OnClickEntrance runs again on the response; if the
			// level is too low and not ignored, the result is never read.
			if( l_CInfo.Level < EodDataManager.Get.GetDungeonEntryLevel( eInGameMode.eWeeklyStage ))
			{
				if( m_ignoreCharacterLevel == false )
				{
					EodStateManager.Get.InState(eStatePosition.OkMessageButton);
					EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(306));
					return ;	
				}
			}
		}
		
		
		
		// Only OK and SERVER_INCORRECT_DUNGEON_ENTRY have actions; any other result closes the
		// waiting UI and shows nothing.
		switch( (eDefine_Error)result )
		{
		case eDefine_Error.OK:
		{
			if( response != null )
			{
				CharacterInfo _CharacterInfo = EodDataManager.Get.SelectedCharacter;
				_CharacterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
				_CharacterInfo.noticeStateInfo.UpdateLobbyNotice();
				
				StringBuilder	logMessage	=	new StringBuilder();	// UseDebug
				
				logMessage.	AppendLine( "response.remainPlayCount : " + response.remainPlayCount );
				logMessage.AppendLine( "response.playCountMax : " + response.playCountMax );
				logMessage.AppendLine( "response.resetCount : " + response.resetCount );
				
				_CharacterInfo.WeeklyRemainPlayCount			=	response.remainPlayCount;
				// The stored maximum is never below the remaining count: remain 5 with max 3
				// stores 5, remain 2 with max 3 stores 3.
				_CharacterInfo.WeeklyPlayCountMax				=	response.remainPlayCount > response.playCountMax ? response.remainPlayCount : response.playCountMax;
				_CharacterInfo.WeeklyResetCount					=	response.resetCount;
				
				EodStateManager.Get.InState(eStatePosition.WeeklyStageWindow);
				EodUIManager.Get.SetVisible("WeeklyStageSelect", true);
			}
		}		
			break;

		case eDefine_Error.SERVER_INCORRECT_DUNGEON_ENTRY:
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(176));
		}
			break;
		
		default:
			break;
		
		}	
	}

	/// <summary>
	/// Starts the rift request with the shared wiring; the response handler removes the waiting UI.
	/// </summary>
	public void SendNetworkGetStageRiftAccomplishmentEvent()
	{
		IsProtocolComplete	=	false;
		EodUIManager.Get.CreateWaitingUI( true, true, true );
		
		getStageRiftAccomplishmentEvent					=	EodNetworkManager.Get.GetEventHandlerTest<GetStageRiftAccomplishmentEvent>( Protocol.Common.Define.eProtocolCode.GetStageRiftAccomplishment );
		getStageRiftAccomplishmentEvent.OnTransfer			=	OnTransferGetStageRiftAccomplishmentEvent;
		getStageRiftAccomplishmentEvent.OnComplete			=	OnCompleteGetStageRiftAccomplishmentEvent;
		getStageRiftAccomplishmentEvent.OnPostTransfer		=	OnPostTransfer;
		getStageRiftAccomplishmentEvent.Transfer();
	}

	/// <summary>
	/// Fills the rift request: authentication only if the account loads, the character id if found,
	/// and a stage grade derived from guardian and character levels.
	/// </summary>
	void OnTransferGetStageRiftAccomplishmentEvent( Protocol.Game.GetStageRiftAccomplishment.Request request )
	{		
		CAutoLoginAccount AutoLoginAccount		=	new CAutoLoginAccount();
		
		if( EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, AutoLoginAccount, Character.eClass.None ) == true )
		{
			request.authenticationNumber	= 	ulong.Parse(AutoLoginAccount.strAutoLoginNumber);
		}
		
		CharacterInfo l_CInfo	=	EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID ) ;
		
		if( l_CInfo != null )
		{
			request.characterId				=	l_CInfo.CharacterID;
		}
		
		DefaultValue  l_DefaultValue 	= 	EodGameDatascriptManager.Get.DefaultValueTable.GetData( (int)eDefine_DefaultValue.DEFAULT_GUARDIAN_MAX_LEVEL );
		// Starts from the guardian level, which the two checks below clamp to 1 when it is below 1
		// or the character is under level 50.
		float 		  l_MaxLevel		=	(float)l_CInfo.GuardianLevel;
		float 		  l_CharLevel		=	0.0f;
		
		
		// Divisor and grade multiplier read from the default value table; the formula below
		// depends on both.
		float l_FirstDg 	= EodGameDatascriptManager.Get.DefaultValueTable.GetData( (int)eDefine_DefaultValue.DEFAULT_GUARDIAN_MAX_LEVEL ).value;
		float l_MaxGrade 	= EodGameDatascriptManager.Get.DefaultValueTable.GetData( (int)eDefine_DefaultValue.RIFT_GRADE ).value;
		
		if( l_CInfo != null )
		{
			l_CharLevel 		= (float)( l_CInfo.Level );
		}
		
		if( l_MaxLevel < 1.0f )
		{
			l_MaxLevel = 1.0f;
		}
		
		if( l_MaxLevel >= 1.0f && l_CInfo.Level < 50 )
		{
			l_MaxLevel = 1.0f;
		}
		
		// Grade = ceil(((guardianTerm + (charLevel - 19) * 50) / divisor) * gradeMul), then (grade
		// - 1) * 5 + 1. With divisor 2000 and multiplier 10: level 60, guardian 30 gives
		// 2080/2000*10 = 10.4, ceil 11, stage grade 51; level 40 gives 1051/2000*10 = 5.255, ceil
		// 6, stage grade 26.
		float l_FloatMaxGrade = ((l_MaxLevel + ( l_CharLevel - 19f) * 50f ) / l_FirstDg) * l_MaxGrade ;
		float l_CeilMaxGrade = Mathf.CeilToInt(l_FloatMaxGrade);
		
		// The result is always of the form 5k + 1, e.g. 1, 6, 11.
		int l_MaxGradeLevel  = (int)(( l_CeilMaxGrade - 1) * 5f) + 1;
		
		request.stageGrade	=	l_MaxGradeLevel;
	}

	/// <summary>
	/// On OK stores rift play counts into the character from GetCharacterInfo() and opens the rift
	/// window; an incorrect entry shows an OK message.
	/// </summary>
	void OnCompleteGetStageRiftAccomplishmentEvent( int result, Protocol.Game.GetStageRiftAccomplishment.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		
		
		
		switch( (eDefine_Error)result )
		{
		case eDefine_Error.OK:
		{
			if( response != null )
			{
				StringBuilder	logMessage = new StringBuilder();	// UseDebug
				
				logMessage.AppendLine( "response.playCountMax : " + response.playCountMax );
				logMessage.AppendLine( "response.remainPlayCount : " + response.remainPlayCount );
				logMessage.AppendLine( "response.resetCount : " + response.resetCount );
				
				
				// response -> clientData
				CharacterInfo l_CharacterInfo = EodDataManager.Get.GetCharacterInfo();
				l_CharacterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
				l_CharacterInfo.noticeStateInfo.UpdateLobbyNotice();
				
				l_CharacterInfo.RiftRemainPlayCount			= 	response.remainPlayCount;
				// Same rule as weekly: the stored maximum is at least the remaining count.
				l_CharacterInfo.RiftPlayCountMax				=	response.remainPlayCount > response.playCountMax ? response.remainPlayCount : response.playCountMax;
				l_CharacterInfo.RiftResetCount				=	response.resetCount;
				
				EodStateManager.Get.InState(eStatePosition.RiftStageWindow) ;
				EodUIManager.Get.SetVisible("RiftDungeon", true) ;
			}
		}		
			break;
			
		case eDefine_Error.SERVER_INCORRECT_DUNGEON_ENTRY:
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(176));
		}
			break;
		
		default:
			break;
		
		}
	}

	/// <summary>
	/// Starts the transcendence request with the shared wiring.
	/// </summary>
	public void SendNetworkGetStageTranscendenceAccomplishmentEvent()
	{
		IsProtocolComplete	=	false;
		EodUIManager.Get.CreateWaitingUI( true, true, true );
		
		getStageTranscendenceAccomplishmentEvent			=	EodNetworkManager.Get.GetEventHandlerTest<GetStageTranscendenceAccomplishmentEvent>( Protocol.Common.Define.eProtocolCode.GetStageTranscendenceAccomplishment );
		getStageTranscendenceAccomplishmentEvent.OnTransfer	=	OnTransferGetStageTranscendenceAccomplishmentEvent;
		getStageTranscendenceAccomplishmentEvent.OnComplete	=	OnCompleteGetStageTranscendenceAccomplishmentEvent;
		getStageTranscendenceAccomplishmentEvent.OnPostTransfer	=	OnPostTransfer;
		getStageTranscendenceAccomplishmentEvent.Transfer();
	}

	/// <summary>
	/// Fills the transcendence request with authentication, character id and the last played grade.
	/// </summary>
	void OnTransferGetStageTranscendenceAccomplishmentEvent( Protocol.Game.GetStageTranscendenceAccomplishment.Request request )
	{
		CAutoLoginAccount AutoLoginAccount		=	new CAutoLoginAccount();
		
		if ( EodRegistManager.Get.LoadReg_Class ( EodRegistManager.ERegID.eAutoLoginAccount , AutoLoginAccount , Character.eClass.None ) == true )
		{
			request.authenticationNumber	= 	ulong.Parse( AutoLoginAccount.strAutoLoginNumber ) ;
		}
		
		// Stays 0 when no character is found, so the request then carries grade 0.
		int l_LastPlayedStageGradeTranscendence = 0 ;
		
		CharacterInfo l_CharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		
		if (l_CharacterInfo != null)
		{
			request.characterId = l_CharacterInfo.CharacterID;
			l_LastPlayedStageGradeTranscendence = l_CharacterInfo.StageTranscendenceInfoData.lastPlayedStageGradeTranscendence ;
			
			// A last played grade of 0 or less means never played and is sent as 1.
			if( l_LastPlayedStageGradeTranscendence <= 0 )
			{
				l_LastPlayedStageGradeTranscendence = 1 ;
			}
		}
		
		request.stageGrade	= l_LastPlayedStageGradeTranscendence ;
	}

	/// <summary>
	/// On OK only refreshes the character's notices and opens the transcendence window;
	/// CLIENT_NOT_OPENED_STAGE and unlisted results do nothing beyond closing the waiting UI.
	/// </summary>
	void OnCompleteGetStageTranscendenceAccomplishmentEvent(int result, Protocol.Game.GetStageTranscendenceAccomplishment.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		
		switch( (eDefine_Error)result )
		{
		case eDefine_Error.OK:
		{
			if( response != null )
			{
				// response -> clientData
				CharacterInfo l_CharacterInfo = EodDataManager.Get.GetCharacterInfo();
				l_CharacterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
				l_CharacterInfo.noticeStateInfo.UpdateLobbyNotice();
				
				EodStateManager.Get.InState(eStatePosition.TranscendentStageWindow) ;
				EodUIManager.Get.SetVisible("TranscendentDungeon", true) ;
			}
		}		
			break;
			
		case eDefine_Error.SERVER_INCORRECT_DUNGEON_ENTRY:
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(176));
		}
			break;
			
		case eDefine_Error.CLIENT_NOT_OPENED_STAGE:
		{
		}
			break;
		}
	}
	
	
	/// <summary>
	/// Starts the guardian raid request with the shared wiring; reached from OnClickEntrance in
	/// stageAttack mode.
	/// </summary>
	public void SendNetworkGetStageGuardianRaidAccomplishmentEvent()
	{
		IsProtocolComplete	=	false;
		EodUIManager.Get.CreateWaitingUI( true, true, true );
		
		getStageGuardianRaidAccomplishmentEvent				=	EodNetworkManager.Get.GetEventHandlerTest<GetStageGuardianRaidAccomplishmentEvent>( Protocol.Common.Define.eProtocolCode.GetStageGuardianRaidAccomplishment );
		getStageGuardianRaidAccomplishmentEvent.OnTransfer		=	OnTransferGetStageGuardianRaidAccomplishmentEvent;
		getStageGuardianRaidAccomplishmentEvent.OnComplete		=	OnCompleteGetStageGuardianRaidAccomplishmentEvent;
		getStageGuardianRaidAccomplishmentEvent.OnPostTransfer	=	OnPostTransfer;
		getStageGuardianRaidAccomplishmentEvent.Transfer();
	}

	/// <summary>
	/// Fills the guardian raid request with authentication when the account loads and the character
	/// id when found.
	/// </summary>
	void OnTransferGetStageGuardianRaidAccomplishmentEvent(Protocol.Game.GetStageGuardianRaidAccomplishment.Request request)
	{
		CAutoLoginAccount AutoLoginAccount		=	new CAutoLoginAccount();
		
		if ( EodRegistManager.Get.LoadReg_Class ( EodRegistManager.ERegID.eAutoLoginAccount , AutoLoginAccount , Character.eClass.None ) == true )
		{
			request.authenticationNumber	= 	ulong.Parse( AutoLoginAccount.strAutoLoginNumber ) ;
		}
		
		int l_LastPlayedStageGradeGdRaid = 0 ;
		
		CharacterInfo l_CharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		
		if (l_CharacterInfo != null)
		{
			request.characterId = l_CharacterInfo.CharacterID;
			l_LastPlayedStageGradeGdRaid = l_CharacterInfo.StageGuardianRaidInfoData.lastPlayedStageGradeGuardianRaid ;
			
			if( l_LastPlayedStageGradeGdRaid <= 0 )
			{
				l_LastPlayedStageGradeGdRaid = 1 ;
			}
		}
		
	}

	/// <summary>
	/// On OK stores the raid play counts when the character exists and opens the guardian raid
	/// window either way.
	/// </summary>
	void OnCompleteGetStageGuardianRaidAccomplishmentEvent(int result, Protocol.Game.GetStageGuardianRaidAccomplishment.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		
		switch( (eDefine_Error)result )
		{
		case eDefine_Error.OK:
		{
			if( response != null )
			{
				CharacterInfo l_CharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
				
				if (l_CharacterInfo != null)
				{
					// The server's counts are stored as given, without the max-of-remaining rule
					// used for weekly and rift.
					l_CharacterInfo.GuardianRaidPlayCountMax	= response.playCountMax ;
					l_CharacterInfo.GuardianRaidRemainPlayCount	= response.remainPlayCount ;
					l_CharacterInfo.GuardianRaidResetCount		= response.resetCount ;
				}
				
				EodStateManager.Get.InState(eStatePosition.GuardianRaidStageWindow);
				EodUIManager.Get.SetVisible("GuardianRaidStageSelect", true);
			}
		}		
			break;
			
		case eDefine_Error.SERVER_INCORRECT_DUNGEON_ENTRY:
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(176));
		}
			break;
			
		case eDefine_Error.CLIENT_NOT_OPENED_STAGE:
		{
		}
			break;
		}
	}
	
	/// <summary>
	/// Starts arena matching; unlike the other senders it does not clear IsProtocolComplete or
	/// register OnPostTransfer.
	/// </summary>
	public void SendNetworkMatchStageArenaAsyncEvent()
	{
		// Cleared before sending so an opponent from an earlier match is gone; it stays null if
		// the result is not OK or the response is null.
		EodDataManager.Get.m_matchingUserInfo = null;

		EodUIManager.Get.CreateWaitingUI( true, true, true );

		matchStageArenaAsyncEvent					=	EodNetworkManager.Get.GetEventHandlerTest<MatchStageArenaAsyncEvent>( Protocol.Common.Define.eProtocolCode.MatchStageArenaAsync );
		matchStageArenaAsyncEvent.OnTransfer		=	OnTransferMatchStageArenaAsyncEvent;
		matchStageArenaAsyncEvent.OnComplete		=	OnCompleteMatchStageArenaAsyncEvent;
		matchStageArenaAsyncEvent.Transfer();
	}

	/// <summary>
	/// Fills the match request with authentication and character id, each only when its source is
	/// available.
	/// </summary>
	void OnTransferMatchStageArenaAsyncEvent( Protocol.Game.MatchStageArenaAsync.Request request  )
	{
		CAutoLoginAccount AutoLoginAccount		=	new CAutoLoginAccount();
		
		if( EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, AutoLoginAccount, Character.eClass.None ) == true )
		{
			request.authenticationNumber	= 	ulong.Parse(AutoLoginAccount.strAutoLoginNumber);
		}
		
		CharacterInfo l_CharacterInfo	=	EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		
		if( l_CharacterInfo != null )
		{
			request.characterId				=	l_CharacterInfo.CharacterID;
		}
	}

	/// <summary>
	/// Builds m_matchingUserInfo from the matched opponent's data and opens the PvP window with the
	/// opponent's nickname.
	/// </summary>
	void OnCompleteMatchStageArenaAsyncEvent( int result, Protocol.Game.MatchStageArenaAsync.Response response )
	{
		EodUIManager.Get.RemoveWaitingUI();

		// Stays empty when no matched player is returned, and the PvP window still receives it.
		string l_szMatchedPlayerNickName = string.Empty;

		switch( (eDefine_Error)result )
		{
		case eDefine_Error.OK:
		{
			if( response != null )
			{				
				// A fresh CharacterInfo on each OK response, so no data carries over between
				// matches.
				EodDataManager.Get.m_matchingUserInfo = new CharacterInfo();
				
				if( response.matchedPlayer != null )
				{
					l_szMatchedPlayerNickName = response.matchedPlayer.nickname;
					
					EodDataManager.Get.m_matchingUserInfo.CharacterID	= response.matchedPlayer.userId;
					EodDataManager.Get.m_matchingUserInfo.ClassType	= (Character.eClass)response.matchedPlayer.characterClass;

					// The class's character table entry supplies GeneralTypeCode, which the
					// default-skill builders below take as input; a class missing from the table
					// leaves it at its default.
					PelveBex.EvilOfDarkness.GameDatascript.Character l_Character	=	EodGameDatascriptManager.Get.CharacterTable.GetDataByClass (EodDataManager.Get.m_matchingUserInfo.ClassType );
					
					if (l_Character != null)
					{
						EodDataManager.Get.m_matchingUserInfo.GeneralTypeCode	= l_Character.generalTypeCode;
					}
					
					EodDataManager.Get.m_matchingUserInfo.Name		= response.matchedPlayer.nickname;
					EodDataManager.Get.m_matchingUserInfo.Level		= response.matchedPlayer.characterLevel;
					EodDataManager.Get.m_matchingUserInfo.GuardianLevel 		= response.matchedPlayer.guardianLevel;
					EodDataManager.Get.m_matchingUserInfo.GuildPoint = (int)response.matchedPlayer.guild;

				}
				
				if( response.matchedPlayerCharacter != null )
				{
					if (response.matchedPlayerCharacter.equippedAvatarItems != null)
					{
						// Each equipped avatar with a table entry becomes an AvatarInfo with count
						// 1; items whose code is not in the avatar table are skipped.
						foreach (AvatarItem avatarItem in response.matchedPlayerCharacter.equippedAvatarItems)
						{
							
							Avatar l_Avatar	=	EodGameDatascriptManager.Get.AvatarTable.GetData(avatarItem.avatarItemCode);
							
							if( l_Avatar != null )
							{
								AvatarInfo l_AvartarInfo	=	new AvatarInfo();

								
								l_AvartarInfo.GeneralTypeCode	= l_Avatar.avatarIndex;

								l_AvartarInfo.ClassType			= l_Avatar.classType;

								l_AvartarInfo.EquipType			= l_Avatar.equipType;

								l_AvartarInfo.Count				= 1;

								l_AvartarInfo.PartModelCode	= l_Avatar.avatarPartsGeneralCode;
								
								if( avatarItem.equipType != 0 )	// 0 does not equip mode
								{
									l_AvartarInfo.IsEquipCheck	=	true;	
								}
								else
								{
									l_AvartarInfo.IsEquipCheck	=	false;
								}
								EodDataManager.Get.m_matchingUserInfo.AvatarRack.Add( l_AvartarInfo );
							}
						}
					}
					
					// Guardian stones, skills and servants are all handled inside this block, so
					// none of them is filled when equippedItems is null.
					if (response.matchedPlayerCharacter.equippedItems != null)
					{
						foreach (EquipmentItem m_EquipmentItem in response.matchedPlayerCharacter.equippedItems)
						{		
							ItemInfo l_ItemInfo = new ItemInfo( m_EquipmentItem, EodDataManager.Get.m_matchingUserInfo, true ); 
						}
						
						// Item effects and default skills are set up after the equipment loop and
						// before the skill loops, which only update skills their Find calls
						// return.
						EodDataManager.Get.m_matchingUserInfo.SetMatchingUserItemEffect();
						
						PlayerDataGenerator.MakeDefaultSkills( EodDataManager.Get.m_matchingUserInfo, EodDataManager.Get.m_matchingUserInfo.GeneralTypeCode, false ) ;
						PlayerDataGenerator.MakeDefaultPassiveSkills( EodDataManager.Get.m_matchingUserInfo, EodDataManager.Get.m_matchingUserInfo.GeneralTypeCode, false ) ;
						PlayerDataGenerator.MakeDefaultGuardianSkills( EodDataManager.Get.m_matchingUserInfo, EodDataManager.Get.m_matchingUserInfo.GeneralTypeCode, false ) ;
						
						//그래디언석--------------------------------------------------
						if (response.matchedPlayerCharacter.equippedGuardianStones != null && CharacterInfo.m_IsTestUser == false)
						{
							// Stones are skipped entirely for a test user. A stone already on the
							// opponent is updated in place; an unknown one is added as a new item
							// with its level and table grades.
							foreach (GuardianStone m_EquipmentItem in response.matchedPlayerCharacter.equippedGuardianStones)
							{		
								ItemInfo l_ItemInfo = null;
								
								l_ItemInfo = EodDataManager.Get.m_matchingUserInfo.FindGuardianStone(m_EquipmentItem.typeCode);
								
								if( l_ItemInfo != null )
								{
									// An existing stone has its enhance level set to 0, while a
									// newly added one takes the server's level.
									l_ItemInfo.EnhanceLevel = 0;
									l_ItemInfo.Count				=	1;
									l_ItemInfo.SlotIndex			=	m_EquipmentItem.equipSlotIndex;
									
									// 빈 스톤슬롯 인덱스에 -1 넣어서 처리함
									
									l_ItemInfo.IsEquipCheck			=	(int)l_ItemInfo.SlotIndex > -1 ? true : false;
								}
								else
								{
									l_ItemInfo	= new ItemInfo();
									l_ItemInfo.GeneralTypeCode	=	m_EquipmentItem.typeCode;
									l_ItemInfo.EquipType		=	eEquipType.GuardianStone;
									l_ItemInfo.EnhanceLevel		=	m_EquipmentItem.level;
									l_ItemInfo.Count			=	1;
									l_ItemInfo.SlotIndex		=	m_EquipmentItem.equipSlotIndex;
									
									// Slot index -1 marks an empty stone slot, so any index 0 or
									// above counts as equipped.
									l_ItemInfo.IsEquipCheck		=	(int)l_ItemInfo.SlotIndex > -1 ? true : false;
									
									PelveBex.EvilOfDarkness.GameDatascript.Item l_ItemData	= EodGameDatascriptManager.Get.ItemTable.GetData( (int)l_ItemInfo.GeneralTypeCode ) ;
									
									if (l_ItemData != null)
									{
										l_ItemInfo.Grade			=	l_ItemData.itemGrade;
										l_ItemInfo.ItemGrade	=	l_ItemData.grade;
									}
									
									EodDataManager.Get.m_matchingUserInfo.GuardianStones.Add( l_ItemInfo );
								}	
							}
						}
						//그래디언 스킬--------------------------------------------------
						if (response.matchedPlayerCharacter.activeSkills != null)
						{
							// Active skills are matched by code to existing entries; codes with no
							// entry are ignored.
							foreach (Skill l_SkillInfo in response.matchedPlayerCharacter.activeSkills)
							{		
								SkillInfo l_SkillInfomation = EodDataManager.Get.m_matchingUserInfo.FindActiveSkillByCode(l_SkillInfo.skillCode);
								
								if (l_SkillInfomation != null)
								{
									l_SkillInfomation.GeneralTypeCode				=	l_SkillInfo.skillCode;
									l_SkillInfomation.SkillLaneIndex				=	l_SkillInfo.slotIndex;
									l_SkillInfomation.SkillEquipeLane				=	l_SkillInfo.skillLane;
									l_SkillInfomation.SkillUpgradeLv					=	l_SkillInfo.level;
									l_SkillInfomation.SkillType						=	TableEnum.eSkillType.GuardianPassive;
									// An active skill counts as equipped only with a non-zero lane
									// and a slot other than -1, e.g. lane 2 slot 0 is equipped,
									// lane 0 slot 3 is not.
									if (l_SkillInfo.skillLane != 0 && l_SkillInfo.slotIndex != -1)
										l_SkillInfomation.IsEquip = true;
									else
										l_SkillInfomation.IsEquip = false;
									
								}
							}
						}
						
						if (response.matchedPlayerCharacter.passiveSkills != null)
						{
							// Passive and guardian passive skills found by code are always marked
							// equipped, whatever their lane or slot.
							foreach (Skill l_PassiveSkillInfo in response.matchedPlayerCharacter.passiveSkills)
							{		
								SkillInfo l_SkillInfomation = EodDataManager.Get.m_matchingUserInfo.FindPassiveSkillByCode(l_PassiveSkillInfo.skillCode);
								
								if (l_SkillInfomation != null)
								{
									l_SkillInfomation.GeneralTypeCode = l_PassiveSkillInfo.skillCode;
									l_SkillInfomation.SkillLaneIndex = l_PassiveSkillInfo.slotIndex;
									l_SkillInfomation.SkillEquipeLane = l_PassiveSkillInfo.skillLane;
									l_SkillInfomation.SkillUpgradeLv = l_PassiveSkillInfo.level;
									l_SkillInfomation.SkillType = TableEnum.eSkillType.GuardianPassive;
									l_SkillInfomation.IsEquip = true;
								}
							}
						}
						
						if (response.matchedPlayerCharacter.guardianPassiveSkills != null)
						{
							foreach (Skill l_PassiveSkillInfo in response.matchedPlayerCharacter.guardianPassiveSkills)
							{		
								SkillInfo l_SkillInfomation = EodDataManager.Get.m_matchingUserInfo.FindGuardianSkillByCode(l_PassiveSkillInfo.skillCode);
								
								if (l_SkillInfomation != null)
								{
									l_SkillInfomation.GeneralTypeCode = l_PassiveSkillInfo.skillCode;
									l_SkillInfomation.SkillLaneIndex = l_PassiveSkillInfo.slotIndex;
									l_SkillInfomation.SkillEquipeLane = l_PassiveSkillInfo.skillLane;
									l_SkillInfomation.SkillUpgradeLv = l_PassiveSkillInfo.level;
									l_SkillInfomation.SkillType = TableEnum.eSkillType.GuardianPassive;
									l_SkillInfomation.IsEquip = true;
								}
							}
						}
						//기본 띄울 서번트 등록 하드코딩..
						
						List<PelveBex.EvilOfDarkness.GameDatascript.Servant> l_ServantVec = EodGameDatascriptManager.Get.ServantTable.GetDataList();
						
						if (l_ServantVec != null)
						{
							// Every servant in the servant table is added as level 1, unsummoned,
							// with equip index -1, so the lookup below has an entry for each known
							// type.
							foreach (PelveBex.EvilOfDarkness.GameDatascript.Servant L_Servant in l_ServantVec)
							{
								ServantInfo l_ServantCInfo = new ServantInfo();
								l_ServantCInfo.GeneralTypeCode = L_Servant.generalTypeCode;
								l_ServantCInfo.eGrade		= L_Servant.summonGrade;
								l_ServantCInfo.Level		= 1;
								l_ServantCInfo.IsSummonCheck = false;
								l_ServantCInfo.EquipIndex	= -1;
								
								EodDataManager.Get.m_matchingUserInfo.ServantRack.Add(l_ServantCInfo);
							}
						}
						//=============================================
						if (response.matchedPlayerCharacter.equippedServants != null)
						{
							// Equipped servants from the response overwrite their rack entry and
							// are marked summoned.
							foreach (Servant servantInfo in response.matchedPlayerCharacter.equippedServants)
							{										
								// An equipped servant whose type is not in the servant table is
								// skipped. A type that is not found gives null.
								ServantInfo l_servant =	EodDataManager.Get.m_matchingUserInfo.ServantRack.Find((ServantInfo target) => target.GeneralTypeCode == servantInfo.typeCode );
								
								if (l_servant != null)
								{
									l_servant.GeneralTypeCode = servantInfo.typeCode;
									l_servant.Level = servantInfo.level;
									l_servant.Experience = servantInfo.experience;
									l_servant.EquipIndex = servantInfo.equipSlotIndex;
									l_servant.eGrade			= (eSummonGrade)servantInfo.grade;
									l_servant.IsSummonCheck = true;
								}
							}
						}
					}
				}
				
				
				// State and window change only for an OK result with a non-null response.
				EodStateManager.Get.InState(eStatePosition.PvP);
				EodUIManager.Get.SetVisible("PvP", true);
				
				
				EodUIPvP l_UIPvPLobby	=	EodUIManager.Get.GetUIUnit("PvP") as EodUIPvP;
				
				if( l_UIPvPLobby != null )
				{
					l_UIPvPLobby.SetMachingUserNickName(l_szMatchedPlayerNickName);
				}
			}
		}
		break;
		
		// An incorrect entry shows an OK message and leaves m_matchingUserInfo null.
		case eDefine_Error.SERVER_INCORRECT_DUNGEON_ENTRY:
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(176));
		}
		break;
		
		
		default:
		break;
		}
		
	}
	
	/// <summary>
	/// Registered as the post-transfer callback by the five accomplishment senders; marks the
	/// current request's transfer as complete.
	/// </summary>
	void OnPostTransfer()
	{
		IsProtocolComplete = true;
	}
	//===================================================================================
}
