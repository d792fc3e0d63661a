/*
 * Runs the start of a gameplay stage. When loading finishes, OnLoadingComplete starts
 * ProcessStart, which spawns the player entity, plays music, waits out a start effect whose length
 * depends on the mode, fades the UI in, and launches the timer and end-check coroutines. In the
 * multi-transcendence network mode, and when rejoining, spawning waits on a handshake with the
 * party manager. LoadMyCharacter, LoadGamePlayUI and CreateGuardinaRaidBoss each wait for stage
 * data and then build the player, the UI units or the triggers for the current in-game mode. These
 * steps share fields such as myEntity and the UI references: ProcessStart uses the myEntity that
 * LoadMyCharacter assigns, and FadeOutUI fades the units that LoadGamePlayUI generated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness;

public sealed partial class EodSceneGamePlay : EodSceneStage
{
    //========================
    //System Function
    //========================
    IEnumerator FadeOutUI()
    {
        // The units faded in each case mirror the ones LoadGamePlayUI generates for the same mode.
        // Each fade runs as its own coroutine, so they play in parallel. Optional units are
        // null-checked before use.
        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_Normal:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_BearTeam:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_StoryMode:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_Manuculturing:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_Manuculturing_Occupation:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_RaidMode:
                StartCoroutine(gameButtonsUI.FadeOut(fadeOutDelayForGUI));
                StartCoroutine(myInfoUI.FadeOut(fadeOutDelayForGUI));
                StartCoroutine(gamePauseUI.FadeOut(fadeOutDelayForGUI));
                if (m_inGameChatting != null)
                    StartCoroutine(m_inGameChatting.FadeOut(fadeInDelayForGUI));//소환으로 문제 발생되픔으로 FadeOut을 FadeIn로 교체
                
                if (servantInfoUI != null) 
                    StartCoroutine(servantInfoUI.FadeOut(fadeOutDelayForGUI));
                if (hotTimeEventUI != null) 
                    StartCoroutine(hotTimeEventUI.FadeOut(fadeOutDelayForGUI));
      
                // The continuous battle UI belongs to EodContinuousBattleManager. It is faded only
                // while a UI unit keyed "ContinuousBattle" is registered; otherwise it is left
                // untouched.
                if( EodUIManager.Get.ExistUIUnit( "ContinuousBattle" ) )
                {
                    StartCoroutine( EodContinuousBattleManager.Get.continuousBattleUI.FadeOut( fadeOutDelayForGUI ) );
                }
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_GuildMode:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_GuildMode_Normal:
                StartCoroutine(guildBattleUI.FadeOut(fadeOutDelayForGUI));
                StartCoroutine(gamePauseUI.FadeOut(fadeOutDelayForGUI));
                if (m_inGameChatting != null)
                    StartCoroutine(m_inGameChatting.FadeOut(fadeInDelayForGUI));//소환으로 문제 발생되픔으로 FadeOut을 FadeIn로 교체
                break;
				
			case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.ePvPMode:
                StartCoroutine(gameButtonsUI.FadeOut(fadeOutDelayForGUI));
				StartCoroutine(pvpBattleUI.FadeOut(fadeOutDelayForGUI));
                if (m_inGameChatting != null)
                    StartCoroutine(m_inGameChatting.FadeOut(fadeInDelayForGUI));//소환으로 문제 발생되픔으로 FadeOut을 FadeIn로 교체
                break;

            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eOccupationMode:
                StartCoroutine( gameButtonsUI.FadeOut( fadeOutDelayForGUI ) );
                StartCoroutine( myInfoUI.FadeOut( fadeOutDelayForGUI ) );
                StartCoroutine( gamePauseUI.FadeOut( fadeOutDelayForGUI ) );
                StartCoroutine( m_pOccupationGageUI.FadeOut( fadeOutDelayForGUI ) );
                if (m_inGameChatting != null)
                    StartCoroutine(m_inGameChatting.FadeOut(fadeInDelayForGUI));//소환으로 문제 발생되픔으로 FadeOut을 FadeIn로 교체
                break;

            default:
                StartCoroutine(gameButtonsUI.FadeOut(fadeOutDelayForGUI));
                StartCoroutine(myInfoUI.FadeOut(fadeOutDelayForGUI));
                StartCoroutine(gamePauseUI.FadeOut(fadeOutDelayForGUI));
                if (m_inGameChatting != null)
                    StartCoroutine(m_inGameChatting.FadeOut(fadeInDelayForGUI));//소환으로 문제 발생되픔으로 FadeOut을 FadeIn로 교체
                break;
        }

        // Waits once for the shared delay, however many fades were started, so a caller yielding
        // on FadeOutUI resumes after fadeOutDelayForGUI seconds.
        yield return new WaitForSeconds(fadeOutDelayForGUI);
    }
    
    /// <summary>
    /// The coroutine spreads the stage start over many frames. Spawn comes first, then music and
    /// the start UI, then an optional wait for other users, network announcements, the start effect
    /// wait, the UI fade-in, and the per-mode timers. It ends with AI setup and StartSceneGamePlay.
    /// </summary>
    IEnumerator ProcessStart()
    {
		// Becomes true only on the rejoin path and is handed to StartSceneGamePlay at the end.
		bool bMultyRejoin = false;//멀티 릴겜 관련
        // Auto buttons stay disabled for the whole start sequence and are re-enabled near its end.
        EodSceneManager.Get.AutoButtonUseState = false;
		// In multi-transcendence mode the entity takes its key from the party manager. It is
		// registered in the entity dictionary under that key before it spawns.
		if(ENetworkGameMode.eMulty_Transcendence == EodSceneManager.Get.NetworkGameMode)
		{
			myEntity._EntityKey = EodPartyClientManager.Get.m_nMyEntityKey;
        	EodEntityManager.Get.AddDictionaryEntity(myEntity._EntityKey, myEntity);
			// A fresh join spawns at once. Any rejoin state first fetches the party master's
			// position.
			if(ENetReJoinState.eNone == EodPartyClientManager.Get.NetReJoinState)
			{
				myEntity.UpdateStatus();
				myEntity.ActivateEntityState(EodEntity.eState.Spawn);
			}
			else
			{
				// The wait adds up Time.deltaTime and yields one frame per pass. At 60 fps (about
				// 0.0167 s per frame) it reaches 0.5 s after roughly 30 frames.
				if(ENetReJoinState.eRePlay_Join == EodPartyClientManager.Get.NetReJoinState)
				{//리플레이 조인의 경우 0.5초 정도 딜레이하여 재조인시 생성 정보의 패킷이 뒤에 드러오도록함.
					EodPartyClientManager.Get.SendNetPlayerCreate(myEntity._EntityKey);
					bool bDelay = true;
					float fDelayTick = 0.0f;
					while(bDelay)
					{
						fDelayTick += Time.deltaTime;
						if(0.5f <= fDelayTick)
						{
							bDelay = false;
						}
						yield return null;
					}
				}
				bMultyRejoin = true;
				// Both rejoin kinds poll once per frame until RejoinPositionGet becomes true. The
				// entity is then placed at RejoinPositon, and only after that is it spawned.
				EodPartyClientManager.Get.SendNetRequestMasterPosition(myEntity.Name);
				while(false == EodPartyClientManager.Get.RejoinPositionGet)
				{
					// Unity treats a yielded value that is not a yield instruction, such as false,
					// as a one-frame wait.
					yield return false;
				}
				myEntity.Position = EodPartyClientManager.Get.RejoinPositon;
				myEntity.UpdateStatus();
				myEntity.ActivateEntityState(EodEntity.eState.Spawn);
			}

		}
		else
		{
			// Modes other than multi-transcendence spawn the entity right away, with no network
			// step.
			myEntity.UpdateStatus();
			myEntity.ActivateEntityState(EodEntity.eState.Spawn);
		}
        
        // Single-frame yields put spawn, music and the start UI on separate frames.
        yield return null;
        EodSoundManager.Get.PlayBGM(stage.GetBGMIndex());
        
        yield return null;
        m_GameStartUI.SetVisible(true);
        map.ActiveTriggerCollider();
        
        // Marks this client as ready in game once the local scene setup above is done.
        EodPartyClientManager.Get.InGameReady = true;
        
        // The counter starts at 1.0, so the first pass already crosses the threshold and sends a
        // ready check. For example, with dt = 0.016 it becomes 1.016, drops to 0.016, and the
        // check is sent. After that a check goes out about once per second of accumulated frame
        // time.
        float fTimeCheck = 1.0f;
        if(ENetworkGameMode.eMulty_Transcendence == EodSceneManager.Get.NetworkGameMode)
        {
            // Stays true if the loop never runs, because users were already loaded, or if it
            // breaks on its first pass through the leave flag. In either case one ready check is
            // sent after the loop.
            bool bFirstRootine = true;
            bool bOldUserLoadedState = EodPartyClientManager.Get.InGameUserLoaded;
            while(!EodPartyClientManager.Get.InGameUserLoaded)
            {
                // The leave flag is consumed (reset to false) and the wait is abandoned. The start
                // then goes on without InGameUserLoaded having become true.
                if(EodPartyClientManager.Get.OtherUserNotInGameLeave)
                {
                    EodPartyClientManager.Get.OtherUserNotInGameLeave = false;
                    break;
                }
                bFirstRootine = false;
                // When the loaded flag differs from the last pass, the counter resets to 1.0 so a
                // check goes out in that same pass.
                if(bOldUserLoadedState != EodPartyClientManager.Get.InGameUserLoaded)
                {
                    fTimeCheck = 1.0f;
                }
                bOldUserLoadedState = EodPartyClientManager.Get.InGameUserLoaded;
                
                fTimeCheck += Time.deltaTime;
                if(1.0f <= fTimeCheck)
                {
                    fTimeCheck -= 1.0f;
                    EodPartyClientManager.Get.SendNettInGameReadyCheck(); 
                }
                yield return false;
            }
            
            if(bFirstRootine)
            {
                EodPartyClientManager.Get.SendNettInGameReadyCheck();
            }
        }
        
        if(ENetworkGameMode.eMulty_Transcendence == EodSceneManager.Get.NetworkGameMode)
        {
			// A fresh join announces the player now, after the ready wait. Its start effect lasts
			// 2.0 s for the party master and 2.5 s for the others.
			if(ENetReJoinState.eNone == EodPartyClientManager.Get.NetReJoinState)
			{
		        EodPartyClientManager.Get.SendNetPlayerCreate(myEntity._EntityKey);
                
                if(EodPartyClientManager.Get.PartyMaster)
                {
                    stageStartFXDuration = 2.0f;
                }
                else
                {
                    stageStartFXDuration = 2.5f;
                }
			}
			else
			{
                // A rejoin marks users as loaded and cuts the start effect to 0.1 s. It then
                // requests the used-trigger state, the other players' creation info under this
                // player's nickname, and whether the servant is alive.
                EodPartyClientManager.Get.InGameUserLoaded = true;
                stageStartFXDuration = 0.1f;
                EodPartyClientManager.Get.SendNetRequestRejoinTriggerUsedState();
                myEntity.Name = EodDataManager.Get.m_Nickname;
                EodPartyClientManager.Get.SendNetRequestOtherCreatePlyerInfo(myEntity.Name);
                EodPartyClientManager.Get.SendNetRequestIsServantAlive();
			}
        }
        else if(EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode)
        {
            stageStartFXDuration = 0.1f;
        }
        if(ENetworkGameMode.eMulty_Transcendence == EodSceneManager.Get.NetworkGameMode)
        {
            // Party ready completion is sent after the create or rejoin requests above in the same
            // frame.
            EodPartyClientManager.Get.SendNetPartyReadyComplete();
        }

        // Later assignments override earlier ones. A PvP stage always waits 1.8 s and
        // manufacturing occupation 1.5 s, whatever the network branch set. If no branch assigns a
        // value, stageStartFXDuration keeps its previous one.
        if(EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.ePvPMode)
        {
            stageStartFXDuration = 1.8f;
        }
		
		if(ENetworkGameMode.eMulty_Transcendence == EodSceneManager.Get.NetworkGameMode)
		{
			// The last life stored in the registry replaces the entity's Life only when the load
			// succeeds; otherwise Life keeps its value.
			CPlayerLastLife pMyLastLife = new CPlayerLastLife();
	        if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eMainPlayerLastLife, pMyLastLife, PelveBex.EvilOfDarkness.Define.Character.eClass.None))
	        {
	            myEntity.GetCombateAblility().Life = pMyLastLife.nLastLife;
	        }
		}
        if(EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eIGM_Manuculturing_Occupation)
        {
            stageStartFXDuration = 1.5f;
        }

        // Resets the cached whole-second value that SetPvPTime and SetOccupationTime compare
        // against. Their next call with a nonzero remaining time therefore updates the UI.
        m_nOldTime = 0;
        yield return new WaitForSeconds(stageStartFXDuration);

        // Continuous battle switches to BattleStart only after the start effect wait.
        if( EodContinuousBattleManager.Get.IsContinuousBattle )
        {
            EodContinuousBattleManager.Get.SetState(EodContinuousBattleManager.eContinuousBattleState.BattleStart);
        }
        
		// Yields on FadeInUI, so the start UI is removed only after the fade-in coroutine has
		// finished.
		yield return StartCoroutine(FadeInUI());
        if (m_GameStartUI != null && EodUIManager.Get.ExistUIUnit(m_GameStartUI.UIKey))
        {
            EodUIManager.Get.RemoveUI(m_GameStartUI.UIKey);
        }

        var pUI = EodUIManager.Get.GetUIUnit("GameButtons") as EodUIGameButtons;
        if (pUI != null) pUI.SetMyEntityButton();
		
		// Timers depend on the mode. PvP shows its countdown. Story, guild and the normal group
		// set play time. Occupation sends ready-complete only on a fresh join. Raid matches none
		// of these branches and gets only CheckEnd.
		if(EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.ePvPMode)
        {
			SetPvPTime();
		}
        else if( EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eIGM_StoryMode )
        {
			SetPlayTime();
		}
        else if(EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eOccupationMode)
        {
            EodLogManager.Get.LogToGUI("ProcessStart()::EodOccupationManager.Get.OccupationRejoinState = " + EodOccupationManager.Get.OccupationRejoinState, this);

            if(ENetReJoinState.eNone == EodOccupationManager.Get.OccupationRejoinState)
            {
                EodOccupationManager.Get.CmdRqOccupationReadyComplete();
            }
        }
        else if(EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eIGM_GuildMode ||
            EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eIGM_GuildMode_Normal)
        {
            SetPlayTime();
        }
		else if(EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eIGM_Normal ||
				EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eIGM_BearTeam ||
				EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eIGM_Manuculturing ||
                EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eIGM_Manuculturing_Occupation)
        {
            SetPlayTime();
            StartCoroutine(CheckClearTime());
        }

	   	// CheckEnd runs for every mode. CheckClearTime is started here for the normal group, just
	   	// below for PvP and story, and again further down for the guild modes.
	   	StartCoroutine(CheckEnd());
		
		if(EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.ePvPMode ||
		   EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eIGM_StoryMode)
	    {
		    StartCoroutine(CheckClearTime());
	    }

	    // OnGameStarted runs only after the timers and end check are in place.
	    myEntity.OnGameStarted();
		
		if(EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eIGM_GuildMode || EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eIGM_GuildMode_Normal)
		{
            // Guild modes switch on the player's AI and set the play time a second time before
            // starting CheckClearTime. PvP starts AI through StartUseAI instead.
            myEntity.UseAI( true, 2, false );
			SetPlayTime();
			StartCoroutine( CheckClearTime() );
		}

		if(EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.ePvPMode)
		{
            myEntity.StartUseAI( true );
		}

        // Movement input turns on just before StartSceneGamePlay, which receives whether this
        // start was a rejoin.
        EodInputManager.Get.EnableMoveInput = true;
        StartSceneGamePlay(bMultyRejoin);
		
		if(EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eIGM_StoryMode) 
		{
            // Story mode hides the play time display right after SetPlayTime has set it.
            ShowPlayTimeUI(false);
        }
        
        EodSceneManager.Get.AutoButtonUseState = true;

        // An occupation replay-join reports the quest play time and sets the chat-server check
        // flags to true.
        if( EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eOccupationMode &&
            EodOccupationManager.Get.OccupationRejoinState == ENetReJoinState.eRePlay_Join)
        {
            EodOccupationManager.Get.Send_QuestGamePlayTime();

            EodChatServerManager.Get.m_checkChatServerList = true;
            EodChatServerManager.Get.m_checkCreateLobbyCharacter = true;
            EodChatServerManager.Get.m_checkCompleteSelectPlayerCharacter = true;
        }
        // Set after all common start steps, including the re-enabled auto buttons.
        m_bInGameStarting = true;

		// In manufacturing occupation, chase is switched on for the player's AI, for monster AI
		// within 1000 units and for friend-player AI within 100 units. Entities without the
		// matching component are skipped.
		if(EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eIGM_Manuculturing_Occupation)
        {
            if( null != myEntity.GetComponent<EodEntityPlayerAIComponent>() )
            {
                myEntity.GetComponent<EodEntityPlayerAIComponent>().SetChase( true );
            }
            List<EodEntity> lstEnemys = EodEntityManager.Get.GetAroundEnemyList( myEntity, 1000.0f );
            foreach (EodEntity pEnemy in lstEnemys)
            {
                if (null != pEnemy.GetComponent<EodEntityMonsterAIComponent>())
                {
                    pEnemy.GetComponent<EodEntityMonsterAIComponent>().SetChase(true);
                }
            }
            List<EodEntity> lstFriends = EodEntityManager.Get.GetTargetOutAndAllEntity(myEntity, myEntity, 100.0f, false);
            foreach (EodEntity pEnemy in lstFriends)
            {
                if (null != pEnemy.GetComponent<EodEntityFriendPlayerAIComponent>())
                {
                    pEnemy.GetComponent<EodEntityFriendPlayerAIComponent>().SetChase(true);
                }
            }
		}
	}
    
    /// <summary>
    /// Monster resources are released and the loading tasks are logged before the start begins.
    /// StartCoroutine runs ProcessStart at once up to its first yield. Outside multi-transcendence
    /// mode that first yield comes after the spawn, so the entity is spawned before the map light
    /// is activated.
    /// </summary>
    protected override void OnLoadingComplete()
    {
        EodResourceManager.Get.DestroyMonsterRes();
        loadingTaskController.Debug();
        StartCoroutine(ProcessStart());
        map.ActiveMapLight(true);
    }
    #region StageSetting
    /// <summary>
    /// Waits one frame at a time until stage data is loaded. Only manufacturing occupation
    /// activates the map's play trigger; every other mode, listed or not, does nothing.
    /// </summary>
    IEnumerator CreateGuardinaRaidBoss()
    {
        while (!EodDataManager.Get.StageDataLoaded)
        {
            yield return false;
        }
        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_Normal:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_BearTeam:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_StoryMode:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_Manuculturing:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_RaidMode:
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_Manuculturing_Occupation:
                map.PlayTrigger.Activate();
                break;
        }
    }
    
    /// <summary>
    /// Waits for stage data, then builds the player from the selected character's info. Occupation
    /// picks a force; all other modes use Blue. The coroutine then attaches death handlers for the
    /// mode and places the entity.
    /// </summary>
    IEnumerator LoadMyCharacter()
    {
        while (!EodDataManager.Get.StageDataLoaded)
        {
            yield return false;
        }   
        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (EodSceneManager.Get.m_eInGameMode == PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eOccupationMode)
        {
            EodEntity.eForce eTeamForce = EodEntity.eForce.Blue;

            // A replay-join reads the team from the registry: team 1 gives Red, any other value
            // Blue. A fresh join uses the occupation user data. If neither is available the force
            // stays Blue.
            if (EodOccupationManager.Get.OccupationRejoinState == ENetReJoinState.eRePlay_Join)
            {
                COccupationTeamData pOccupationTeamData = new COccupationTeamData();
                if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eOccupationTeamData, pOccupationTeamData, PelveBex.EvilOfDarkness.Define.Character.eClass.None))
                {
                    if (pOccupationTeamData.m_nTeam == 1)
                    {
                        eTeamForce = EodEntity.eForce.Red;
                    }
                    else
                    {
                        eTeamForce = EodEntity.eForce.Blue;
                    }
                }
            }
            else
            {
                COccupationUserData pOccupationUserData = EodOccupationManager.Get.GetOccupationUserData(EodOccupationManager.Get.MyName);
                if (pOccupationUserData != null)
                {
                    eTeamForce = (EodEntity.eForce)pOccupationUserData.m_eForce;
                }
            }

            myEntity = EntityBuilder.CreateGamePlayer(characterInfo, eTeamForce);
        }
        else
        {
            myEntity = EntityBuilder.CreateGamePlayer(characterInfo, EodEntity.eForce.Blue);
        }
        

        // Each mode attaches its own death handlers. Story mode and unlisted modes attach none,
        // and the guild and PvP modes attach two each.
        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_Normal:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_Manuculturing_Occupation:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_Manuculturing:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_BearTeam:
                myEntity.OnDie += OnStageFail;
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_RaidMode:
                myEntity.OnDie += OnStageClearCheck;
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_GuildMode:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_GuildMode_Normal:
                myEntity.OnDie += OnMyEntityDie;
                myEntity.OnDie += OnGuildFail;
                break;
			  case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.ePvPMode:
                myEntity.OnDie += OnMyEntityDie;
				myEntity.OnDie += OnPvPMyPlayerFail;
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eOccupationMode:
            
                EodLogManager.Get.LogToGUI("EodOccupationManager.Get.OccupationRejoinState = " + EodOccupationManager.Get.OccupationRejoinState, this);

                // On a fresh join the force, entity key and update flag come from the occupation
                // user data. On a rejoin they come from the registry team data. The entity is
                // registered under that key only when the data was found.
                if (EodOccupationManager.Get.OccupationRejoinState == ENetReJoinState.eNone)
                {
                    COccupationUserData pOccupationUserData = EodOccupationManager.Get.GetOccupationUserData(EodOccupationManager.Get.MyName);

                    if (pOccupationUserData != null)
                    {
                        myEntity.ForceType = (EodEntity.eForce)pOccupationUserData.m_eForce;
                        myEntity._EntityKey = pOccupationUserData.m_nEntityKey;
                        myEntity.UpdateAblePlayer = true;

                        EodEntityManager.Get.AddDictionaryEntity(myEntity._EntityKey, myEntity);
                    }
                }
                else
                {
                    COccupationTeamData pOccupationTeamData = new COccupationTeamData();
                    if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eOccupationTeamData, pOccupationTeamData, PelveBex.EvilOfDarkness.Define.Character.eClass.None))
                    {
                        EodEntity.eForce forceType = EodEntity.eForce.Blue;

                        if (pOccupationTeamData.m_nTeam == 1)
                        {
                            forceType = EodEntity.eForce.Red;
                        }
                        else
                        {
                            forceType = EodEntity.eForce.Blue;
                        }

                        myEntity.ForceType = forceType;
                        myEntity._EntityKey = pOccupationTeamData.m_nEntityKey;
                        myEntity.UpdateAblePlayer = true;

                        EodEntityManager.Get.AddDictionaryEntity(myEntity._EntityKey, myEntity);
                    }
                }
                break;
        }
        
        SetMyEntityPosition();
        
        yield return null;
    }
    /// <summary>
    /// Places myEntity at a map entrance chosen by mode, then snaps the camera to its target's last
    /// position.
    /// </summary>
    public void SetMyEntityPosition()
    {
        int entrance = 0;

        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_Normal:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_BearTeam:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_StoryMode:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_Manuculturing:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_Manuculturing_Occupation:
			case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.ePvPMode:
			case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_GuildMode:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_GuildMode_Normal:
                entrance = 0;
                map.SetPosition(myEntity, entrance);
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_RaidMode:
                // Scaling by 100 and dividing back picks an entrance from 0 to max−1 with equal
                // odds. For example, with max 3, Random.Range(0, 300) returns 0–299, and dividing
                // by 100 gives 0, 1 or 2, each from 100 values. If max is 0, Range(0, 0) returns
                // 0.
                int fMaxEntrance = map.GetMaxSpwanPosition() * 100;

                int nSpawnEntrance = UnityEngine.Random.Range(0, fMaxEntrance);

                entrance = nSpawnEntrance / 100;

                map.SetPosition(myEntity, entrance);
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eOccupationMode:
                {
                    // Occupation uses entrance 1 and the team-based placement. A replay-join first
                    // asks for quest player info; then the player creation is sent.
                    entrance = 1;

                    map.SetTeamPosition(myEntity, entrance);

                    if(EodOccupationManager.Get.OccupationRejoinState == ENetReJoinState.eRePlay_Join)
                    {
                       EodOccupationManager.Get.Send_QuestPlayerInfo(myEntity.CharacterInfo.Name);
                    }

                    EodOccupationManager.Get.Send_CreatePlayer(myEntity, false);
                    break;
                }
            default:
                map.SetPosition(myEntity, entrance);
                break;
        }
        EodCamera.Get.SetTargetLastPosition();
    }

    /// <summary>
    /// Waits for stage data, then generates the UI units for the mode and stores them in the fields
    /// that FadeOutUI and the timer methods use. Only normal, bear team and raid show the friend
    /// summon button, and occupation hides the auto buttons.
    /// </summary>
    IEnumerator LoadGamePlayUI()
    {
        while (!EodDataManager.Get.StageDataLoaded)
        {
            yield return false;
        }
        
        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_Normal:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_BearTeam:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_RaidMode:
                gameButtonsUI = EodUIManager.Get.GenerateUIUnit("GameButtons") as EodUIGameButtons;
                gameButtonsUI.ShowFriendSummonButton();
                myInfoUI = EodUIManager.Get.GenerateUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
                gamePauseUI = EodUIManager.Get.GenerateUIUnit("GamePause") as EodUIGamePause;
                servantInfoUI = EodUIManager.Get.GenerateUIUnit("ServantMiniInfo") as EodUIServantMiniInfo;
                m_inGameChatting = EodUIManager.Get.GenerateUIUnit("InGameChatting") as EodUIInGameChatting;
                EodUIManager.Get.GenerateUIUnit("JoyStick");
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_Manuculturing:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_Manuculturing_Occupation:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_StoryMode:
                gameButtonsUI = EodUIManager.Get.GenerateUIUnit("GameButtons") as EodUIGameButtons;
                myInfoUI = EodUIManager.Get.GenerateUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
                gamePauseUI = EodUIManager.Get.GenerateUIUnit("GamePause") as EodUIGamePause;
                servantInfoUI = EodUIManager.Get.GenerateUIUnit("ServantMiniInfo") as EodUIServantMiniInfo;
                m_inGameChatting = EodUIManager.Get.GenerateUIUnit("InGameChatting") as EodUIInGameChatting;
                EodUIManager.Get.GenerateUIUnit("JoyStick");
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_GuildMode:
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eIGM_GuildMode_Normal:
                guildBattleUI = EodUIManager.Get.GenerateUIUnit("GuildBattle") as EodUIGuildBattle;
                gamePauseUI = EodUIManager.Get.GenerateUIUnit("GamePause") as EodUIGamePause;
                m_inGameChatting = EodUIManager.Get.GenerateUIUnit("InGameChatting") as EodUIInGameChatting;
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.ePvPMode:
                gameButtonsUI = EodUIManager.Get.GenerateUIUnit("GameButtons") as EodUIGameButtons;
                pvpBattleUI = EodUIManager.Get.GenerateUIUnit( "PvPBattle" ) as EodUIPvPBattle;
                m_inGameChatting = EodUIManager.Get.GenerateUIUnit("InGameChatting") as EodUIInGameChatting;
                EodUIManager.Get.GenerateUIUnit("JoyStick");
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eOccupationMode:
                gameButtonsUI = EodUIManager.Get.GenerateUIUnit("GameButtons") as EodUIGameButtons;
                myInfoUI = EodUIManager.Get.GenerateUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
                gamePauseUI = EodUIManager.Get.GenerateUIUnit("GamePause") as EodUIGamePause;
                m_pOccupationGageUI = EodUIManager.Get.GenerateUIUnit("OccupationGage") as EodUIOccupationGage;
                m_inGameChatting = EodUIManager.Get.GenerateUIUnit("InGameChatting") as EodUIInGameChatting;

                gameButtonsUI.m_AutoButtons.SetActive(false);
                EodUIManager.Get.GenerateUIUnit("JoyStick");
                break;
            default:
                gameButtonsUI = EodUIManager.Get.GenerateUIUnit("GameButtons") as EodUIGameButtons;
                myInfoUI = EodUIManager.Get.GenerateUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
                gamePauseUI = EodUIManager.Get.GenerateUIUnit("GamePause") as EodUIGamePause;
                m_inGameChatting = EodUIManager.Get.GenerateUIUnit("InGameChatting") as EodUIInGameChatting;
                EodUIManager.Get.GenerateUIUnit("JoyStick");
                break;
        }
        // The notice and temporary equipment units are made visible on two later frames, one per
        // frame.
        yield return null;
        EodUIManager.Get.SetVisible("NoticeMassage", true);
        yield return null;
        EodUIManager.Get.SetVisible("TempChangeEquipment", true);
    }
    
    /// <summary>
    /// Polls forever every checkEndDelay seconds. When the clear state reaches eClearingEnd, it is
    /// moved to eCleared and OnStageClear(false) is called. Later polls see eCleared, so the call
    /// happens only once per clear.
    /// </summary>
    private IEnumerator CheckEnd()
    {
        while(true)
        {
			if(EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eClearingEnd && EodSceneManager.Get.CurrentScene.eStageClearState != eStageClearState.eCleared)
			{
				EodSceneManager.Get.CurrentScene.eStageClearState = eStageClearState.eCleared;
				if(EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eCleared)
				{
					OnStageClear(false);
				}
			}
			
            yield return new WaitForSeconds(checkEndDelay);
        }
    }

    /// <summary>
    /// Forwards to SendNetworkClearStageRiftWaveEvent.
    /// </summary>
    public override void SetNetworkClearStageRiftWaveEvent()
    {
        SendNetworkClearStageRiftWaveEvent();
    }
	
	/// <summary>
	/// Remaining time is the limit minus GamePlayTime, truncated toward zero. For example, 180 −
	/// 12.7 = 167.3 becomes 167, and −0.4 becomes 0. The UI is updated only when the whole second
	/// changes. The cache updates only while the PvP UI is visible, so a hidden UI is retried on
	/// every call.
	/// </summary>
	public override void SetPvPTime()
    {
		float fTime = stage.GetLimitTime() - GamePlayTime;
		int remain = (int)fTime;
		if(m_nOldTime != remain)
		{
			var pUI = EodUIManager.Get.GenerateUIUnit( "PvPBattle" ) as EodUIPvPBattle;
            if (pUI != null && pUI.Visible == true)
            {
                m_nOldTime = remain;
                pUI.SetLimiteTime(m_nOldTime);
            }
		}
    }

    /// <summary>
    /// Same countdown as SetPvPTime, but it pushes to the occupation gauge held in the field and
    /// skips the update when the gauge is missing or hidden.
    /// </summary>
    public override void SetOccupationTime()
    {
        float fTime = stage.GetLimitTime() - GamePlayTime;
        int remain = (int)fTime;
        if (m_nOldTime != remain && m_pOccupationGageUI != null && m_pOccupationGageUI.Visible == true)
        {
            m_nOldTime = remain;
            m_pOccupationGageUI.SetTime(m_nOldTime);
        }
    }
    
    /// <summary>
    /// Does nothing when no CharacterMiniInfo unit exists, as in the guild and PvP modes, which
    /// never generate one.
    /// </summary>
    public override void ShowPlayTimeUI(bool bActive = true)
    {
        EodUICharMiniInfo pCharMiniInfo = EodUIManager.Get.GetUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;

        if(pCharMiniInfo != null)
        {
            pCharMiniInfo.ActivePlayTime(bActive);
        }

    }

    /// <summary>
    /// Returns only the fractional part of GamePlayTime; for example, 12.345 gives about 0.345.
    /// </summary>
    public override float GetRemainTime()
    {
        int remain = (int)GamePlayTime;
        float remaindMs = GamePlayTime - remain;

        return remaindMs;
    }

    /// <summary>
    /// Converts GamePlayTime to milliseconds at 10 ms resolution, using whole seconds × 1000 plus
    /// the fraction rounded to two decimals. For example, 12.3456 gives 12 × 1000 + 350 = 12350. A
    /// fraction of 0.996 rounds to 1.00 and adds a full 1000.
    /// </summary>
    public override int GetTranscendencePlayTime()
    {
        int remain = 0;

        int remain2 = 0;

        int remain3 = (int)GamePlayTime;
        float remaindMs = GamePlayTime - remain3;
        remain2 = (int)(System.Math.Round(remaindMs, 2) * 1000);
        remain = remain3 * 1000 + remain2;

        return remain;
    }
    #endregion
}
