using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using Action = System.Action;

/// <summary>
/// Drives a run of repeated auto-played battles for one stage: entry checks, the per-run counter,
/// the auto-play switch and the countdown to the next run.
/// </summary>
public sealed class EodContinuousBattleManager : MonoBehaviour
{
    #region Variable member

    public static class GameObjectName
    {
        public const string Owner = "ContinuousBattleManager";
    }

    [Serializable]
    public sealed class StageData
	{
		public int						generalTypeCode;
		public eEquipType				entryCostType;
		public int						entryCostAmount;
		public int						actNumber;
		public int						actNumberDetail;
		public int						remainPlayCount;
        public eInGameMode              stageType;

        /// <summary>
        /// Fields stay at their defaults when the table lookup returns null or the mode has no case
        /// here, so a missing row leaves entryCostAmount at 0 and entryCostType at the enum's first
        /// value.
        /// </summary>
        public StageData(int generalTypeCode, eInGameMode stageType)
        {
            switch (stageType)
            {
                case eInGameMode.Stage:
                    {
                        Stage data = EodGameDatascriptManager.Get.StageTable.GetData(generalTypeCode);
                        if (data != null)
                        {
                            this.generalTypeCode = data.generalTypeCode;
                            this.entryCostAmount = data.entryCostAmount;
                            this.actNumber = data.actNumber;
                            this.actNumberDetail = data.stageNumberInAct;
                            this.stageType = stageType;
                            // -1 marks a stage without a play limit; CallbackResult skips the
                            // limit check for Stage and Transcendent, so this value is never
                            // compared.
                            this.remainPlayCount = -1;
                            PelveBex.EvilOfDarkness.GameDatascript.Item item = EodGameDatascriptManager.Get.ItemTable.GetData(data.entryCostType);
                            // A cost item missing from the item table falls back to in-game money.
                            this.entryCostType = (item == null) ? eEquipType.IngameMoney : item.equipType;
                        }
                    }
                    break;
                case eInGameMode.EliteStage:
                    {
                        EliteStage data = EodGameDatascriptManager.Get.EliteStageTable.GetData(generalTypeCode);
                        if (data != null)
                        {
                            this.generalTypeCode = data.generalTypeCode;
                            this.entryCostAmount = data.entryCostAmount;
                            this.actNumber = data.actNumber;
                            this.actNumberDetail = data.stageNumberInAct;
                            this.stageType = stageType;
                            CharacterInfo characInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                            // If the character has no record of this elite stage, remainPlayCount
                            // keeps its default of 0, and the first finished run then hits the
                            // limit.
                            StageInfo stageInfo = characInfo.FindEliteStage(data.actNumber, data.stageNumberInAct);
                            if (stageInfo != null)
                            {
                                this.remainPlayCount = stageInfo.remainPlayCount;
                            }
                            PelveBex.EvilOfDarkness.GameDatascript.Item item = EodGameDatascriptManager.Get.ItemTable.GetData(data.entryCostType);
                            this.entryCostType = (item == null) ? eEquipType.IngameMoney : item.equipType;
                        }
                    }
                    break;
                case eInGameMode.Weekly:
                    {
                        WeeklyStage data = EodGameDatascriptManager.Get.WeeklyStageTable.GetData(generalTypeCode);
                        if (data != null)
                        {
                            this.generalTypeCode = data.generalTypeCode;
                            this.entryCostAmount = data.entryCostAmount;
                            this.actNumber = data.actNumber;
                            this.stageType = stageType;
                            CharacterInfo characInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                            this.remainPlayCount = (int)characInfo.WeeklyRemainPlayCount;
                            PelveBex.EvilOfDarkness.GameDatascript.Item item = EodGameDatascriptManager.Get.ItemTable.GetData(data.entryCostType);
                            this.entryCostType = (item == null) ? eEquipType.IngameMoney : item.equipType;
                        }
                    }
                    break;
                case eInGameMode.Rift:
                    {
                        RiftStage data = EodGameDatascriptManager.Get.RiftStageTable.GetData(generalTypeCode);
                        if (data != null)
                        {
                            this.generalTypeCode = data.generalTypeCode;
                            this.entryCostAmount = data.entryCostAmount;
                            this.actNumber = data.grade;
                            this.stageType = stageType;
                            // Unlike the other modes, this looks up the character without passing
                            // SelectCharacterID.
                            CharacterInfo characInfo = EodDataManager.Get.GetCharacterInfo();
                            this.remainPlayCount = (int)characInfo.RiftRemainPlayCount;
                            PelveBex.EvilOfDarkness.GameDatascript.Item item = EodGameDatascriptManager.Get.ItemTable.GetData(data.entryCostType);
                            this.entryCostType = (item == null) ? eEquipType.IngameMoney : item.equipType;
                        }
                    }
					break;
				case eInGameMode.Transcendent:
					{
						// For this mode the incoming code is looked up as a difficulty level, not
						// as a generalTypeCode.
						TranscendentStage data = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(generalTypeCode);
						if (data != null)
						{
							this.generalTypeCode = data.generalTypeCode;
							this.entryCostAmount = data.entryCostAmount;
							this.actNumber = data.stageNumberInAct;
							this.stageType = stageType;
							this.remainPlayCount = -1;
							PelveBex.EvilOfDarkness.GameDatascript.Item item = EodGameDatascriptManager.Get.ItemTable.GetData( data.entryCostType );
							// This mode falls back to Crystal rather than in-game money when the
							// cost item is missing.
							this.entryCostType = ( item == null ) ? eEquipType.Crystal : item.equipType;
						}
					}
					break;
            }
        }
	}

    public enum eContinuousBattleState
    {
        None,
        StageInformationPopup,
		BattleStart,
        BattleComplete,
        BattleResult,
        BattlePause,
        GuardianStoneUpgrade
    }

    public eContinuousBattleState           currentState = eContinuousBattleState.None;


    public StageData                        stageData;
    
    private Action                          StageCallback;

    public EodUIContinuousBattle            continuousBattleUI = null;

    private int                             battleCount;
    private bool                            isContinuousBattle;

    public bool IsContinuousBattle
    {
        get { return this.isContinuousBattle; }
        set { this.isContinuousBattle = value; }
    }

    #endregion

    #region property

    public static EodContinuousBattleManager Get
    {
        get { return EodGameManager.Get.ContinuousBattleManager; }
    }
    #endregion

    #region method

    public void Clear()
    {
        this.currentState = eContinuousBattleState.None;
        this.isContinuousBattle = false;        
        this.stageData = null;

        this.battleCount = 0;
    }

    /// <summary>
    /// Sets the manager to continuous mode before the cost check, so a refused start still leaves
    /// isContinuousBattle true and stageData filled.
    /// </summary>
    public void StartGamePlay(int generalTypeCode, eInGameMode stageType, Action callback)
    {
        
        this.battleCount = 0;
        this.isContinuousBattle = true;
        this.stageData = new StageData(generalTypeCode, stageType);        

        this.currentState = eContinuousBattleState.StageInformationPopup;
        StageCallback = callback;

		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		// Only in-game money and Crystal get a shortage message; any other cost type returns
		// without telling the player.
		if (characterInfo.GetWorthesItemCount(this.stageData.entryCostType) < this.stageData.entryCostAmount )
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);

			if (this.stageData.entryCostType == eEquipType.IngameMoney)
			{
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(7), null, null, null);
			}
			else if (this.stageData.entryCostType == eEquipType.Crystal)
			{
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(228), null, null, null);
			}

			return;
		}


		string msg = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(229);
		// When the inventory is too full, the overflow check is handed OnMessageStartStage so it
		// can start the stage after its message; when there is room the stage starts at once.
		if (characterInfo.CheckInventoryOverflow(CharacterInfo.InventoryCheckMinimum, msg, OnMessageStartStage))
		{
			OnMessageStartStage();
		}

	}

    /// <summary>
    /// The state is stored before any check, so None or a stopped run still records the new state.
    /// </summary>
    public void SetState(eContinuousBattleState state, Action callback = null)
    {
        this.currentState = state;
        if (currentState == eContinuousBattleState.None )
        {
            return;
        }

        // Leaving continuous mode removes the counter UI, whatever state was asked for.
        if (!isContinuousBattle || this.stageData == null)
        {
            if ( EodUIManager.Get.ExistUIUnit("ContinuousBattle"))
            {
                EodUIManager.Get.RemoveUI("ContinuousBattle");
            }
            return;
        }

        switch (state)
        {
            case eContinuousBattleState.BattleStart:

                // The count goes up when a battle begins, so it already includes the current run
                // when the limit is checked after the result.
                ++battleCount;

                continuousBattleUI = EodUIManager.Get.GenerateUIUnit("ContinuousBattle", null) as EodUIContinuousBattle;
                if( continuousBattleUI != null)
                {
                    continuousBattleUI.SetBattleCount(this.battleCount, stageData.remainPlayCount);
                }

                EodUIGameButtons gameButtons = EodUIManager.Get.GetUIUnit("GameButtons") as EodUIGameButtons;
                if (gameButtons != null)
                {
                    CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );                    
                    characterInfo.isAutoSkill = true;
                    // Together with isAutoSkill this turns on full auto-play and hides the auto
                    // buttons, so the player cannot switch it off during the run.
                    gameButtons.m_attackState = 2;
                    gameButtons.SetAutoPlayState();
                    gameButtons.m_AutoButtons.SetActive(false);
                }

                break;
            case eContinuousBattleState.BattleComplete:

                // BattleComplete, GuardianStoneUpgrade and BattleResult call the UI without a null
                // check; they expect BattleStart to have created it.
                continuousBattleUI.SetVisible(false);
                break;
         
       
            case eContinuousBattleState.GuardianStoneUpgrade:
                continuousBattleUI.SetClearResultCollider(true);
                break;
            case eContinuousBattleState.BattleResult:
                continuousBattleUI.SetVisible(true);

                // Starts a three-second countdown before the callback that begins the next run.
                StartCoroutine(CallbackResult(3f, callback));
                            
                continuousBattleUI.SetClearResultCollider(true);

				EodQuestManager.Get.SetState(eQuestKindType.RepetitionBattle, EodQuestEvent.eQuestState.Completed, -1);
				break;
            // Pausing ends the whole run: the UI is removed, the flag cleared and the auto buttons
            // shown again.
            case eContinuousBattleState.BattlePause:
                
                EodUIManager.Get.RemoveUI("ContinuousBattle");
                this.isContinuousBattle = false;                
                this.currentState = eContinuousBattleState.None;

                EodUIGameButtons gameButton = EodUIManager.Get.GetUIUnit("GameButtons") as EodUIGameButtons;
                if (gameButton != null)
                {                    
                    gameButton.m_AutoButtons.SetActive(true);
                }
                
                break;
        }

        
    }

    
    private void OnMessageStartStage()
    {
        EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Orginal);
        EodDataManager.Get.m_LastPlayAct = stageData.actNumber;

        if (StageCallback != null)
        {
            StageCallback();
        }
    }

	/// <summary>
	/// Counts down one second per call and calls itself with delay lowered by one; from 3 it runs
	/// 3, 2, 1 and calls back after the third second.
	/// </summary>
	private IEnumerator CallbackResult(float delay, Action callback)
	{
		// Checked before and after each wait, so a pause during the countdown stops it without
		// calling back.
		if (isContinuousBattle == false)
		{
			yield break;
		}

		if (delay <= 3f && continuousBattleUI != null)
		{
			continuousBattleUI.SetNextBattleCount((int)delay);
		}

		yield return new WaitForSeconds(1f);

		if (isContinuousBattle == false)
		{
			yield break;
		}

		--delay;

		// Limited modes end after the result screen once battleCount reaches remainPlayCount; with
		// 3 plays left, the third result shows the limit message and pauses.
		if (this.stageData.stageType != eInGameMode.Stage && this.stageData.stageType != eInGameMode.Transcendent && battleCount >= this.stageData.remainPlayCount)
		{
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(274), null, null, null);
			SetState(eContinuousBattleState.BattlePause);
			yield break;
		}

		else if (callback != null && delay <= 0f)
		{
			callback();
			yield break;
		}

		yield return CallbackResult(delay, callback);
	}

	#endregion
}
