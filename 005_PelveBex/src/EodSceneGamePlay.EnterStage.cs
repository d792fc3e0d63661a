using System;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Result;
using TableEnum = PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.GameDatascript;
using System.Text;
using Debug = UnityEngine.Debug;

public sealed partial class EodSceneGamePlay : EodSceneStage
{
    #region INGAMECOMPLETE
    #region EnterStageNormal
    private void OnCompleteEnterStageNormal(int result, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageNormal.Response response)
    {
        //UI close.
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.Success:
                if (response != null)
                {
                    //Character information update.
                    CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    if (characterInfo != null)
                    {
                        characterInfo.AdmissionRechargeDateTime = response.admissionRechargeDateTime;

                        //서버时间
                        EodGameManager.Get.ServerdateTime = response.nowTime;

                        //입장료.
                        characterInfo.AddWorthesItemCount(global::eEquipType.Worthes_Admission, response.admission, true);
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("EnterStageNormal Response Error character deleted");
#endif
                    }

                    if (EodDataManager.Get.CheckIncreaseTicket(TableEnum.eInGameMode.Stage, eBonusType.Buff_Power) == true) characterInfo.AddWorthesItemCount(eEquipType.Worthes_Buff_Power, -1, false);
                    if (EodDataManager.Get.CheckIncreaseTicket(TableEnum.eInGameMode.Stage, eBonusType.Buff_Defense) == true) characterInfo.AddWorthesItemCount(eEquipType.Worthes_Buff_Defense, -1, false);
                    if (EodDataManager.Get.CheckIncreaseTicket(TableEnum.eInGameMode.Stage, eBonusType.Buff_Critical) == true) characterInfo.AddWorthesItemCount(eEquipType.Worthes_Buff_Critical, -1, false);

                    PelveBex.EvilOfDarkness.GameDatascript.Stage stage = EodGameDatascriptManager.Get.StageTable.GetData(response.stageCode);
                    if (stage != null)
                    {
                        characterInfo.StageNormalInfoData.lastPlayedActNormal = stage.actNumber;
                        characterInfo.StageNormalInfoData.lastPlayedStageNumberInActNormal = stage.stageNumberInAct;
                    }

                    if (EodDataManager.Get.GetAutoConnectionSkillState(TableEnum.eInGameMode.Stage))
                    {
                        characterInfo.AddWorthesItemCount(eEquipType.Worthes_Skill_Coin_Expedition, -1 * EodDataManager.Get.GetStageAutoConnectingSkillGold(TableEnum.eInGameMode.Stage, response.stageCode), false);
                    }

                    //플레이중인 스테이지코드 설정.
                    EodDataManager.Get.CurrentSelectedStageCode = response.stageCode;
                    EodDataManager.Get.m_nowStageAuthNumber = response.stageAuthNumber;

                    // 튜토리얼 진행 중이면 완료 처리
                    if (EodTutorialManager.Get.m_nowProgressTutorialData != null)
                    {
                        if (EodTutorialManager.Get.GetNowTutorialGeneralCode() == EodSceneManager.Get.m_progressTutorialCode)
                        {
                            EodTutorialManager.Get.SendCompleteTutorialCode();
                        }
                    }

                    //스테이지 시작. 
                    EodSceneManager.Get.LoadScene(TableEnum.Type.InGameMode, TableEnum.eInGameMode.Stage);
                }
                else
                {
#if UNITY_EDITOR
                    Debug.Log("EnterStageNormal Response Error");
#endif
                }
                break;

            case PelveBex.EvilOfDarkness.Result.Game.NotEnoughAdmission:
                //입장료 부족. 일반스테이지.
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                string tempstr = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TEXT_LOGICDATA.NotEnoughAdmission);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, tempstr, OnMessageOk);
                break;

            default:
                //실패.
                break;
        }
    }
	private void SendNetworkEnterStageElite()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		enterStageEliteEvent = EodNetworkManager.Get.GetEventHandlerTest<EnterStageEliteEvent>(eProtocolCode.EnterStageElite);	
		enterStageEliteEvent.OnTransfer = OnTransferEnterStageElite;
		enterStageEliteEvent.OnComplete = OnCompleteEnterStageElite;
		enterStageEliteEvent.Transfer();	
	}
	
	private void OnTransferEnterStageElite(PelveBex.EvilOfDarkness.Protocol.Game.EnterStageElite.Request request)
	{
		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
		if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
		{
			return;		
		}
		
		CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (charInfo != null)
		{
			request.characterId				= charInfo.CharacterID;
			request.authenticationNumber	= ulong.Parse(autoLoginAccount.strAutoLoginNumber);
			request.stageCode				= EodDataManager.Get.CurrentSelectedStageCode;
			request.autoUsingSequalceSkill	= EodDataManager.Get.GetAutoConnectionSkillState(TableEnum.eInGameMode.Elite);
			
			request.ignoreInventoryWarning	= charInfo.IgnoreInventoryWarning();
		}
		else
		{		
			#if UNITY_EDITOR
			Debug.Log("EnterStageElite Request Error");
			#endif
		}
		
		List<int>	enchantedBuffs = new List<int>();
		if (EodDataManager.Get.CheckIncreaseTicket(TableEnum.eInGameMode.Elite, eBonusType.Buff_Power) == true)
		{
			enchantedBuffs.Add((int)charInfo.GetWorthesType(eEquipType.Worthes_Buff_Power).GeneralTypeCode);
		}
		
		if (EodDataManager.Get.CheckIncreaseTicket(TableEnum.eInGameMode.Elite, eBonusType.Buff_Defense) == true)
		{
			enchantedBuffs.Add((int)charInfo.GetWorthesType(eEquipType.Worthes_Buff_Defense).GeneralTypeCode);
		}

		if (EodDataManager.Get.CheckIncreaseTicket(TableEnum.eInGameMode.Elite, eBonusType.Buff_Critical) == true)
		{
			enchantedBuffs.Add((int)charInfo.GetWorthesType(eEquipType.Worthes_Buff_Critical).GeneralTypeCode);
		}
		request.applyEnchantedEffects = enchantedBuffs.ToArray();

		// 테스트용 코드 
		StringBuilder testStr = new StringBuilder();
		testStr.AppendLine("request.characterID : " + request.characterId);
		testStr.AppendLine("request.stageCode : " + request.stageCode);
		if (request.applyEnchantedEffects != null)
		{
			testStr.AppendLine("applyEnchanedEffect : ");
			for(int i=0; i<request.applyEnchantedEffects.Length; i++)
			{
				int enchantedCode = request.applyEnchantedEffects[i];
				testStr.AppendLine(string.Format("[{0}] : {1}", i, enchantedCode));
			}
		}
		#if UNITY_EDITOR
		Debug.LogError(testStr.ToString());	
		#endif
	}
	private void OnCompleteEnterStageElite(int result, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageElite.Response response)
	{
		switch (result)
		{
			case PelveBex.EvilOfDarkness.Result.Common.Success:
				if (response != null)
				{
					//Character information update.
					CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
					if (characterInfo != null)
					{
						characterInfo.AdmissionRechargeDateTime = response.admissionRechargeDateTime;
						
						//서버时间
						EodGameManager.Get.ServerdateTime = response.nowTime;
						
						//입장료.
						characterInfo.AddWorthesItemCount(global::eEquipType.Worthes_Admission, response.admission, true);	

						PelveBex.EvilOfDarkness.GameDatascript.EliteStage eliteStage = EodGameDatascriptManager.Get.EliteStageTable.GetData(response.stageCode);
						if (eliteStage != null)
						{
							characterInfo.StageEliteInfoData.lastPlayedActElite = eliteStage.actNumber;
							characterInfo.StageEliteInfoData.lastPlayedStageNumberInActElite = eliteStage.stageNumberInAct;
						}

						//엘리트 잔여 스테이지 진행 횟수
						StageInfo	eliteStageInfoData = characterInfo.FindEliteStage(stage.GetActNumber(), stage.GetStageNumberInAct());
						if (eliteStageInfoData != null)	eliteStageInfoData.remainPlayCount--;
					}
					else
					{
						#if UNITY_EDITOR
						Debug.Log("EnterEliteStage Response Error character deleted");
						#endif
					}
					
					if (EodDataManager.Get.CheckIncreaseTicket(TableEnum.eInGameMode.Elite, eBonusType.Buff_Power) == true)		characterInfo.AddWorthesItemCount(eEquipType.Worthes_Buff_Power, -1, false);
					if (EodDataManager.Get.CheckIncreaseTicket(TableEnum.eInGameMode.Elite, eBonusType.Buff_Defense) == true)	characterInfo.AddWorthesItemCount(eEquipType.Worthes_Buff_Defense, -1, false);
					if (EodDataManager.Get.CheckIncreaseTicket(TableEnum.eInGameMode.Elite, eBonusType.Buff_Critical) == true)	characterInfo.AddWorthesItemCount(eEquipType.Worthes_Buff_Critical, -1, false);
					
					if (EodDataManager.Get.GetAutoConnectionSkillState(TableEnum.eInGameMode.Elite))
					{
						characterInfo.AddWorthesItemCount(eEquipType.Worthes_Skill_Coin_Expedition, -1 * EodDataManager.Get.GetStageAutoConnectingSkillGold(TableEnum.eInGameMode.Elite, response.stageCode), false);
					}
					
					//플레이중인 스테이지코드 설정.
					EodDataManager.Get.CurrentSelectedStageCode = response.stageCode;
					EodDataManager.Get.m_nowStageAuthNumber = response.stageAuthNumber;
					
					//스테이지 시작. 
					EodSceneManager.Get.LoadScene(TableEnum.Type.InGameMode, TableEnum.eInGameMode.Elite);
				}
				break;

			case PelveBex.EvilOfDarkness.Result.Game.AlreadyCompleteElite:
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				string tempstr = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TEXT_LOGICDATA.AlreadyCompleteElite);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, tempstr);
				EodContinuousBattleManager.Get.SetState(EodContinuousBattleManager.eContinuousBattleState.BattlePause);
				break;
				
			case PelveBex.EvilOfDarkness.Result.Game.NotEnoughAdmission:
				//입장료 부족. 일반스테이지.
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				string admissionMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TEXT_LOGICDATA.NotEnoughAdmission);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, admissionMessage, OnMessageOk);
				break;
				
			default:
				//실패.
				break;
		}

		//UI close.
		EodUIManager.Get.RemoveWaitingUI();
	}
	#endregion
	#region EnterStageWeekly
	private void SendNetworkEnterStageWeekly()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		
		enterStageWeeklyEvent = EodNetworkManager.Get.GetEventHandlerTest<EnterStageWeeklyEvent>(eProtocolCode.EnterStageWeekly);	
		enterStageWeeklyEvent.OnTransfer = OnTransferEnterStageWeekly;
		enterStageWeeklyEvent.OnComplete = OnCompleteEnterStageWeekly;
		enterStageWeeklyEvent.Transfer();	
	}
	private void OnTransferEnterStageWeekly(PelveBex.EvilOfDarkness.Protocol.Game.EnterStageWeekly.Request request)
	{
		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
		if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
		{
			return;		
		}
		
		CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (charInfo != null)
		{
			request.characterId				= charInfo.CharacterID;
		}

		request.authenticationNumber	= ulong.Parse(autoLoginAccount.strAutoLoginNumber);
		request.stageCode				= EodDataManager.Get.CurrentSelectedStageCode;
		request.autoUsingSequalceSkill	= EodDataManager.Get.GetAutoConnectionSkillState(TableEnum.eInGameMode.Weekly);
		request.ignoreInventoryWarning	= charInfo.IgnoreInventoryWarning();
	}
	private void OnCompleteEnterStageWeekly(int result, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageWeekly.Response response)
	{
		switch (result)
		{
			case PelveBex.EvilOfDarkness.Result.Common.Success:
				if (response != null)
				{
					//Character information update.
					CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
					characterInfo.WeeklyRemainPlayCount	= response.remainPlayCount;
					characterInfo.WeeklyPlayCountMax	= response.remainPlayCount>response.playCountMax?response.remainPlayCount:response.playCountMax;
					characterInfo.WeeklyResetCount		= response.resetCount;
					
					if (EodDataManager.Get.GetAutoConnectionSkillState(TableEnum.eInGameMode.Weekly))
					{
						characterInfo.AddWorthesItemCount(eEquipType.Worthes_Skill_Coin_Expedition, -1 * EodDataManager.Get.GetStageAutoConnectingSkillGold(TableEnum.eInGameMode.Weekly, response.stageCode), false);
					}
					
									
					//플레이중인 스테이지코드 설정.
					EodDataManager.Get.CurrentSelectedStageCode = response.stageCode;				
					
					//스테이지 시작. 
					EodSceneManager.Get.LoadScene(TableEnum.Type.InGameMode, TableEnum.eInGameMode.Weekly);
				}
				break;
				
			case PelveBex.EvilOfDarkness.Result.Game.AlreadyCompleteWeekly:
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				string tempstr = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TEXT_LOGICDATA.AlreadyCompleteWeekly);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, tempstr);
                EodContinuousBattleManager.Get.SetState(EodContinuousBattleManager.eContinuousBattleState.BattlePause);
				break;
				
			case PelveBex.EvilOfDarkness.Result.Game.NotEnoughAdmission:
				//입장료 부족. 일반스테이지.
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				string admissionMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TEXT_LOGICDATA.NotEnoughAdmission);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, admissionMessage, OnMessageOk);
				break;
				
			default:
				//실패.
				break;
		}

		//UI close.
		EodUIManager.Get.RemoveWaitingUI();
	}
	#endregion
	#region EnterStageRift

	private void SendNetworkEnterStageRift()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		enterStageRiftEvent = EodNetworkManager.Get.GetEventHandlerTest<EnterStageRiftEvent>(eProtocolCode.EnterStageRift);
		enterStageRiftEvent.OnTransfer = OnTransferEnterStageRift;
		enterStageRiftEvent.OnComplete = OnCompleteEnterStageRift;
		enterStageRiftEvent.Transfer();
	}

	private void OnTransferEnterStageRift(PelveBex.EvilOfDarkness.Protocol.Game.EnterStageRift.Request request)
	{
		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
		if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
		{
			return;
		}

		CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (charInfo == null)
		{
			return;
		}

		request.authenticationNumber		= ulong.Parse(autoLoginAccount.strAutoLoginNumber);
		request.characterId					= charInfo.CharacterID;
		request.stageCode					= SetRiftStageInformation();
		request.autoUsingSequalceSkill		= EodDataManager.Get.GetAutoConnectionSkillState(TableEnum.eInGameMode.Rift);
		request.ignoreInventoryWarning		= charInfo.IgnoreInventoryWarning();
		request.partyPlayMode				= 1;
		request.stageAuthNumber				= 0;
	}
	private void OnCompleteEnterStageRift(int result, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageRift.Response response)
	{
		switch (result)
		{
			case PelveBex.EvilOfDarkness.Result.Common.Success:
				if(response != null)
				{
					EodSpeechBubbleManager.Get.RemoveAllSpeechBubble();

					CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
					if(characterInfo != null)
					{
						characterInfo.RiftPlayCountMax		= response.remainPlayCount > response.playCountMax ? response.remainPlayCount : response.playCountMax;
						characterInfo.RiftRemainPlayCount	= response.remainPlayCount;

						EodDataManager.Get.m_nowRiftDungeonWaveAuthNumber = response.waveAuthNumber;

						//균열 플레이 잔여 횟수
						characterInfo.RiftRemainPlayCount	= response.remainPlayCount;
						characterInfo.AdmissionRechargeDateTime = response.admissionRechargeDateTime;
						
						//서버时间
						EodGameManager.Get.ServerdateTime = response.nowTime;
						
						//입장료.
						characterInfo.AddWorthesItemCount(global::eEquipType.Worthes_Admission, response.admission, true);	
													
						if (EodDataManager.Get.GetAutoConnectionSkillState(TableEnum.eInGameMode.Rift))
						{
							characterInfo.AddWorthesItemCount(eEquipType.Worthes_Skill_Coin_Expedition, -1 * EodDataManager.Get.GetStageAutoConnectingSkillGold(TableEnum.eInGameMode.Rift, response.stageCode), false);
						}
						
						//플레이중인 스테이지코드 설정.
						EodDataManager.Get.CurrentSelectedStageCode = response.stageCode;
						
						//스테이지 시작. 
						EodSceneManager.Get.LoadScene(TableEnum.Type.InGameMode, TableEnum.eInGameMode.Rift);
					}
				}
				break;
				
			case PelveBex.EvilOfDarkness.Result.Game.AlreadyCompleteRift:
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				string tempstr = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TEXT_LOGICDATA.AlreadyCompleteRift);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, tempstr);
                EodContinuousBattleManager.Get.SetState(EodContinuousBattleManager.eContinuousBattleState.BattlePause);
				break;
				
			case PelveBex.EvilOfDarkness.Result.Game.NotEnoughAdmission:
				//입장료 부족. 일반스테이지.
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				string admissionMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TEXT_LOGICDATA.NotEnoughAdmission);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, admissionMessage, OnMessageOk);
				break;
				
			default:
				//실패.
				break;
		}

		//UI close.
		EodUIManager.Get.RemoveWaitingUI();
	}
	#endregion    
	#region EnterStageTranscendence
	private void SendNetworkEnterStageTranscendent()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		enterStageTranscendenceEvent = EodNetworkManager.Get.GetEventHandlerTest<EnterStageTranscendenceEvent>(eProtocolCode.EnterStageTranscendence);
		enterStageTranscendenceEvent.OnTransfer	= OnTransferEnterStageTranscendence;
		enterStageTranscendenceEvent.OnComplete = OnCompleteEnterStageTranscendence;
		enterStageTranscendenceEvent.Transfer();
	}	
	private void OnTransferEnterStageTranscendence(PelveBex.EvilOfDarkness.Protocol.Game.EnterStageTranscendence.Request request)
	{
		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
		if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
		{
			return;		
		}
		
		CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if ( charInfo ==  null)
		{
			return;
		}

		PelveBex.EvilOfDarkness.GameDatascript.TranscendentStage stage = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(charInfo.StageTranscendenceInfoData.lastPlayedStageGradeTranscendence);
		if (stage != null)
		{
			request.stageCode = stage.generalTypeCode;
		}

		request.authenticationNumber		= ulong.Parse(autoLoginAccount.strAutoLoginNumber);
		request.characterId					= charInfo.CharacterID;
		request.autoUsingSequalceSkill		= EodDataManager.Get.GetAutoConnectionSkillState(TableEnum.eInGameMode.Transcendence);
		request.ignoreInventoryWarning		= charInfo.IgnoreInventoryWarning();

		if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
		{
			request.partyPlayMode			= 2;
		} 
		else
		{
			request.partyPlayMode			= 1;
		}
		request.stageAuthNumber				= 0;
	}
	
	private void OnCompleteEnterStageTranscendence(int result, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageTranscendence.Response response)
	{
		//UI close.
		EodUIManager.Get.RemoveWaitingUI();
		
		switch (result)
		{
			case PelveBex.EvilOfDarkness.Result.Common.Success:
				if (response != null)
				{
					int nSpendGoldForEntrance = 1;

					EodSpeechBubbleManager.Get.RemoveAllSpeechBubble();
					//Character information update.
					CharacterInfo characterInfo		= EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
					PelveBex.EvilOfDarkness.GameDatascript.TranscendentStage stage = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(characterInfo.StageTranscendenceInfoData.lastPlayedStageGradeTranscendence);

					if (characterInfo != null)
					{
						ItemInfo itemCoinInfo			= null;

						itemCoinInfo = characterInfo.GetWorthesType(eEquipType.Worthes_Coin_Transcendence);
						if (itemCoinInfo != null)
						{
							if (stage != null)
							{
								nSpendGoldForEntrance = stage.entryCostAmount;  //입장료
							}
							itemCoinInfo.Count = itemCoinInfo.Count - nSpendGoldForEntrance;
						}
					}

					characterInfo.AddWorthesItemCount(eEquipType.Worthes_Skill_Coin_Expedition, -1 * EodDataManager.Get.GetStageAutoConnectingSkillGold(TableEnum.eInGameMode.Transcendence, stage.generalTypeCode), false);

					stage = EodGameDatascriptManager.Get.TranscendentStageTable.GetData(stage.generalTypeCode);
					if (stage != null)
					{
						AnalyticsDungeonStartLog(0, stage.stageNumberInAct, (int)characterInfo.Level, (int)characterInfo.GuardianLevel);
					}

					//스테이지 시작. 
					EodSceneManager.Get.LoadScene(TableEnum.Type.InGameMode, TableEnum.eInGameMode.Transcendence);
				}
				break;

			case PelveBex.EvilOfDarkness.Result.Game.NotEnoughAdmission:
				//입장료 부족.
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				string tempstr = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TEXT_LOGICDATA.NotEnoughAdmission);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, tempstr, null);
				break;

            case PelveBex.EvilOfDarkness.Result.Game.RestrictedEnter:
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                string restrictedEnterMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TEXT_LOGICDATA.DungeonList_DayOfWeekNotEnter);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, restrictedEnterMessage, null);
                break;

			default:
				//실패.
				break;
		}
	}
	#endregion
	#region StageResultNormal
	private void SendNetworkStageResultNormal()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		stageResultNormalEvent = EodNetworkManager.Get.GetEventHandlerTest<StageResultNormalEvent>(eProtocolCode.StageResultNormal);
		stageResultNormalEvent.OnTransfer = OnTransferStageResultNormal;
		stageResultNormalEvent.OnComplete = OnCompleteStageResultNormal;
		stageResultNormalEvent.Transfer();
	}
	
	private void OnTransferStageResultNormal(PelveBex.EvilOfDarkness.Protocol.Game.StageResultNormal.Request request)
	{
		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
		if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
		{
			return;		
		}
		
		request.authenticationNumber	= ulong.Parse(autoLoginAccount.strAutoLoginNumber);
		request.characterId				= myEntity.CharacterInfo.CharacterID;
		request.stageCode				= stage.GetGeneralTypeCode();
		request.stageAuthNumber			= EodDataManager.Get.m_nowStageAuthNumber;
		request.stageResult				= (sbyte)m_resultType;
		request.playSeconds				= (int)Math.Ceiling(GamePlayTime);
	}	
	#endregion
    #endregion
}
