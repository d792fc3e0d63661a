/*
 * Builds a debug panel with one slot for each distinct achievement group, and sends a cheat
 * request that sets the chosen group's record and state on the server. Awake creates one slot per
 * distinct group and passes each slot the achievement and this panel. Assigning AchievementData
 * rescales the slider to that achievement's clear value. The slider, the toggles and the progress
 * button set the record label and achievementState, and the request callback reads both when the
 * network event transfers. The waiting UI goes up before sending and comes down on completion, or
 * earlier if the saved login cannot be loaded.
 */
using System.Collections.Generic;

using UnityEngine;

using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupAchievement;
using static PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodUICheatAchievement : MonoBehaviour 
{
	public UIPanel					panelAchievements						= null;	
	public UITable					tableAchievements						= null;
	public UISlider					sliderRecord							= null;
	public UILabel					labelRecordValue						= null;	
	public UIToggle					toggleActivated							= null;
	public UIToggle					toggleSuccess							= null;
	public UIToggle					toggleComplete							= null;
	
	private Achievement				achievementData							= null;
	private eAchievementState		achievementState						= eAchievementState.None;	
	private CheatSetupAchievementEvent 	cheatSetupAchievementEvent			= null;
	
	/// <summary>
	/// Write-only. Each non-null assignment also rescales the slider through SetMissionInfo.
	/// </summary>
	public Achievement AchievementData
	{
		set 
		{
			achievementData = value;
			SetMissionInfo();
		}
	}
	
	private void Awake()
	{
		// Without the slot prefab the table stays empty and the rest of Awake does not run.
		GameObject achievementObj		= EodResourceManager.Get.GetResData("GameData/UI/Cheat/EodUICheatAchievementSlot", eResFileType.Prefab) as GameObject;
		if(null == achievementObj)
		{
			return;
		}
		
		List<Achievement> achievements				= EodGameDatascriptManager.Get.AchievementTable.GetDataList();
		List<Achievement> cheatAchievements 		= new List<Achievement>();
		// Keeps only the first row for each (missionType, subMissionType, clearType) triple. For
		// example, two rows that share a triple but differ in clearValue give one slot, which uses
		// the earlier row.
		for(int index = 0; index < achievements.Count; index++)
		{			
			if(cheatAchievements.Exists( target => 
					target.missionType == achievements[index].missionType
					&& target.subMissionType == achievements[index].subMissionType
					&& target.clearType == achievements[index].clearType))
			{
				continue;
			}
			
			cheatAchievements.Add(achievements[index]);			
		}
		
		// create
		foreach(var achievement in cheatAchievements)
		{
			GameObject objTable						= NGUITools.AddChild(tableAchievements.gameObject, achievementObj);
			objTable.GetComponent<EodUICheatItemSlot>().SetEodUICheatItemSlot(achievement, this);
		}
		
		// Asks the table to lay out the new children on its next update.
		tableAchievements.repositionNow			= true;
	}
	
	private void OnEnable()
	{		
		// Only the slider and label are reset on enable; achievementData and achievementState
		// carry over from earlier use.
		Clear();
	}
	
	public void OnClickCheatProgress()
	{
		// Nothing is sent until an achievement has been assigned.
		if(null == achievementData)
		{
			return;
		}
		
		SendNetworkCheatSetupAchievementEvent();					
	}
	
	public void OnToggleState(UIToggle toggle)
	{
		// Turn-off events are ignored, so achievementState keeps the last toggle that turned on.
		// It stays None until one of the three toggles turns on.
		if(false == toggle.value)
		{
			return;
		}
		
		if(toggle == toggleActivated)
		{
			achievementState	= eAchievementState.Activated;
		}
		
		if(toggle == toggleSuccess)
		{
			achievementState	= eAchievementState.Succeeded;
		}
		
		if(toggle == toggleComplete)
		{
			achievementState	= eAchievementState.Completed;
		}
	}
	
	public void OnSliderRecord()
	{
		if(null == achievementData)
		{
			return;
		}
		
		// Maps the slider's 0..1 onto 1..clearValue. For example, clearValue 10 and slider 0.5
		// give (int)(0.5*9+1) = 5. The request later parses this label text as the record.
		labelRecordValue.text				= ( (int)(sliderRecord.value * (achievementData.clearValue-1) + 1) ).ToString();
	}
	
	private void Clear()
	{
		sliderRecord.value					= 0.0f;
		labelRecordValue.text				= 0.ToString();		
	}
	
	private void SetMissionInfo()
	{
		if(null == achievementData)
		{
			return;
		}
		
		// Setting numberOfSteps to clearValue makes the slider snap to clearValue positions,
		// matching the 1..clearValue range that OnSliderRecord computes.
		sliderRecord.numberOfSteps			= achievementData.clearValue; // 총 단계 수
		sliderRecord.value					= 0.0f;
	}
	
	// Send Network
	private void SendNetworkCheatSetupAchievementEvent()
	{
		// Blocks input until OnComplete, or OnTransfer after a failed login load, removes it.
		EodUIManager.Get.CreateWaitingUI(true, true, true);
				
		cheatSetupAchievementEvent			= EodNetworkManager.Get.GetEventHandlerTest<CheatSetupAchievementEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.C2G_CHEAT_C0906);
		// The callbacks are set before Transfer so that OnTransferCheatSetupAchievementEvent fills
		// the request and OnCompleteCheatSetupAchievementEvent receives the result.
		cheatSetupAchievementEvent.OnTransfer	= OnTransferCheatSetupAchievementEvent;
		cheatSetupAchievementEvent.OnComplete	= OnCompleteCheatSetupAchievementEvent;
		
		cheatSetupAchievementEvent.Transfer();
	}
	
	// Send Network Request Setting
	private void OnTransferCheatSetupAchievementEvent(Request request)
	{
		CAutoLoginAccount cAutoLoginAccount					= new CAutoLoginAccount();
		bool bLoad											= EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, 
																										cAutoLoginAccount,
																										PelveBex.EvilOfDarkness.Define.Character.eClass.None);
		
		if(true == bLoad)										
		{			
			// ulong.Parse throws if the saved login number is empty or not numeric.
			request.authenticationNumber					= ulong.Parse(cAutoLoginAccount.strAutoLoginNumber);		
			
			PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo	= EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			request.characterId								= characterInfo.CharacterID;
			// The three group fields identify the achievement by the same triple that Awake
			// deduplicates on.
			request.groupHigh								= achievementData.missionType;
			request.groupMid								= achievementData.subMissionType;
			request.groupLow								= achievementData.clearType;
			request.setupGrade								= 0;	// 사용안함
			// Convert.ToInt32 parses the label, so the record sent is whatever OnSliderRecord or
			// Clear last wrote there.
			request.setupRecord								= System.Convert.ToInt32(labelRecordValue.text);
			// The enum is narrowed to sbyte for the protocol field.
			request.setupState								= (sbyte)achievementState;
		}
		else
		{
			EodUIManager.Get.RemoveWaitingUI();
		}
	}
	
	// Send Network Response Setting
	private void OnCompleteCheatSetupAchievementEvent(int result, Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		
		// Result 0 needs no action; any other code goes to the common result check.
		switch(result)
		{
		case 0:
			break;
		default	:
			PelveBex.EvilOfDarkness.Result.Common.IsValid(result);
			break;
		}
	}
}
