/*
 * Runs the guardian-raid stage selection screen: it lists one selectable slot per raid grade,
 * shows the selected grade's rewards, entry key cost and auto-skill price, tracks daily entries
 * and paid resets, and starts a stage. Showing the screen through SetVisible(true) calls
 * Initialize, which picks a grade, rebuilds the slots and fills every label from the selected
 * character and the data tables. The selected grade (EnterStageGrade) and its table code
 * (GeneralTypeCode) are shared state that most setters and the start and reset requests read, so
 * the grade must be set before those run. Three server exchanges follow one pattern: show the
 * waiting UI, fill the request in an OnTransfer callback, and apply the reply in an OnComplete
 * callback. The accomplishment exchange refreshes the character's entry counts and then shows the
 * screen; the reset exchange charges gems and refreshes the counts; the enter exchange spends keys
 * and loads the map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Client;
using CodeStage.AntiCheat.ObscuredTypes;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnterStageTranscendence;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetStageGuardianRaidAccomplishment;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageGuardianRaid;
using PelveBex.EvilOfDarkness.Result;
using Result = PelveBex.EvilOfDarkness.Result.Game;
using static PelveBex.EvilOfDarkness.TableEnum;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using Type = PelveBex.EvilOfDarkness.TableEnum.Type;
using EnterStageTranscendenceRequest = PelveBex.EvilOfDarkness.Protocol.Game.EnterStageTranscendence.Request;
using EnterStageTranscendenceResponse = PelveBex.EvilOfDarkness.Protocol.Game.EnterStageTranscendence.Response;
using ResetPlayCountStageGuardianRaidRequest = PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageGuardianRaid.Request;
using ResetPlayCountStageGuardianRaidResponse = PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageGuardianRaid.Response;
using GetStageGuardianRaidAccomplishmentRequest = PelveBex.EvilOfDarkness.Protocol.Game.GetStageGuardianRaidAccomplishment.Request;
using GetStageGuardianRaidAccomplishmentResponse = PelveBex.EvilOfDarkness.Protocol.Game.GetStageGuardianRaidAccomplishment.Response;

/// <summary>
/// Screen component for guardian-raid grade selection; its button handlers ignore input while more
/// than one touch is down, so a multi-finger tap triggers nothing.
/// </summary>
public sealed class EodUIGuardianRaidStageSelect : EodUIBase
{		
//----------------------------------------------------------------------------	
//	Public Member Data
//----------------------------------------------------------------------------	
	public GameObject m_ButtonSingleGameStart;
	/// <summary>
	/// Root of the confirmation popup for buying an entry reset; ActiveInitEntrancePopup shows and
	/// hides it.
	/// </summary>
	public GameObject m_resetEntrancePopup;
	/// <summary>
	/// Reward display for the selected grade, filled by InitRewardItemInfo.
	/// </summary>
	public EodUIRewardItem m_RewardItemObject;

	/// <summary>
	/// Scroll panel holding the slot grid; its start position and clip offset are captured in Awake
	/// and restored by InitPanelPosition.
	/// </summary>
	public UIPanel m_UIPanel;	
	public UIGrid m_UIGrid;		
	
	public UILabel	m_LabelTitle;
	public UILabel m_LabelGuardianRaidGradeTitle;
	public UILabel	m_LabelChallengeRewardTitle;
	public UILabel m_LabelBtnTeamSelect;
	public UILabel 	m_LabelUsedKeyCount;
	public UILabel m_labelBtnShowRanking;

	//auto-connect skill
	public UILabel m_labelAutoConnectSkillPrice;

	//entrance count
	public UILabel m_labelTodayEntranceCountDesc;
	/// <summary>
	/// Shows the remaining daily entries against the table maximum as "remain / max".
	/// </summary>
	public UILabel m_labelTodayEntranceCountValue;
	public UILabel m_labelEntranceResetCountBarDesc;
	/// <summary>
	/// Shows the resets still available as "limit minus used / limit".
	/// </summary>
	public UILabel m_labelEntranceResetCountBarValue;

	//entrance init
	public UILabel m_labelInitEntranceTitle;
	public UILabel m_labelInitEntranceQuestion;
		
	public UILabel m_labelGemPrice;
	/// <summary>
	/// First gets the raw text for entry 21185, then SetTodayInitCount replaces it with that text
	/// used as a format string holding the used and allowed reset counts.
	/// </summary>
	public UILabel m_labelTodayInitCount;

	public UILabel m_labelBtnInitEntranceOK;
	public UILabel m_labelBtnInitEntranceCancel;

	public UILabel m_labelStageRewardGold;
	/// <summary>
	/// Gold and experience of the selected grade, written by SetStageBaseReward.
	/// </summary>
	public UILabel m_labelStageRewardExp ;
	
	/// <summary>
	/// Auto-skill checkbox; its state is loaded from the data manager per grade code and reverted
	/// to off when the player cannot pay for it.
	/// </summary>
	public UIToggle m_CheckboxAutoSkill;
	/// <summary>
	/// Parent transform under which the hot-time event display is generated on each Initialize.
	/// </summary>
	public GameObject hotTimeEventRoot;

	/// <summary>
	/// Optional listener told the new checkbox value after OnCheckboxAutoConnectionSkill saves it.
	/// </summary>
	public Action<bool> OnAutoSkill = null;

	/// <summary>
	/// Slots currently in the grid, one per raid table row; DeleteGuardianRaidStageSlotList
	/// destroys them and empties the list before a rebuild.
	/// </summary>
	public List<EodUIGuardianRaidStageSlot> m_listGuardianRaidStageSlot = new List<EodUIGuardianRaidStageSlot>();
	
	/// <summary>
	/// Table code of the selected grade; sent as the stage code when entering and used to look up
	/// the auto-skill price.
	/// </summary>
	public int m_GeneralTypeCode 	= 0;
	/// <summary>
	/// Selected raid grade (difficulty level), one-based; Initialize uses the last played grade or
	/// 1.
	/// </summary>
	public int m_EnterStageGrade 	= 0;
	/// <summary>
	/// Rift keys one entry costs, taken from the selected grade's entryCostAmount and subtracted
	/// locally after a successful entry.
	/// </summary>
	public int m_EntranceKeyCount 	= 0;
	/// <summary>
	/// Remaining daily entries copied from the character.
	/// </summary>
	public int m_EntranceCount 		= 0;
	public int m_EntranceMaxCount 	= 0;
	/// <summary>
	/// Gem price of the next reset, shown in the reset popup.
	/// </summary>
	public int m_EntranceInitGemPrice = 0;
	/// <summary>
	/// Number of resets already used today.
	/// </summary>
	public int m_EntranceInitCount = 0;
	public int GeneralTypeCode
	{
		get { return m_GeneralTypeCode; }
		set { m_GeneralTypeCode = value; }
	}

	public int EnterStageGrade
	{
		get { return m_EnterStageGrade; }
		set { m_EnterStageGrade = value; }
	}

	//----------------------------------------------------------------------------	
	//	Private Member Data
	//----------------------------------------------------------------------------	
	private Vector2			m_userInvitePanelPosition;
	/// <summary>
	/// Captured once in Awake so every rebuild scrolls the list back to its starting place.
	/// </summary>
	private Vector2			m_userInvitePanelOffset;	

	/// <summary>
	/// Character level cached by Initialize for the recommended-level check in OnClickEntrance.
	/// </summary>
	private int				m_CharacterLevel 			= 0;

	//----------------------------------------------------------------------------	
	//	Private Protocol Object
	//----------------------------------------------------------------------------	
	EnterStageTranscendenceEvent 		enterStageTranscendenceEvent		= null;
	/// <summary>
	/// The handler is kept in a field so it stays referenced while the request is in flight; each
	/// send replaces it.
	/// </summary>
	ResetPlayCountStageGuardianRaidEvent resetPlayCountStageGuardianRaidEvent = null;
	GetStageGuardianRaidAccomplishmentEvent getStageGuardianRaidAccomplishmentEvent = null;
	//----------------------------------------------------------------------------	
	//	All UI Function
	//----------------------------------------------------------------------------	
	private void Awake()		
	{
		// Must run before any scrolling so the stored values are the panel's original layout.
		m_userInvitePanelPosition = m_UIPanel.transform.localPosition;
		m_userInvitePanelOffset = m_UIPanel.clipOffset;
	}
	
	
	// Use this for initialization
	void Start ()
	{
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{		
	}

	/// <summary>
	/// Destroys each slot's GameObject and clears the list so a rebuild does not leave stale slots
	/// in the grid.
	/// </summary>
	public void DeleteGuardianRaidStageSlotList()
	{
		foreach (var  v in m_listGuardianRaidStageSlot)
		{
			Destroy(v.gameObject);
		}
		m_listGuardianRaidStageSlot.Clear();
	}
	
	public void ActiveInitEntrancePopup(bool bCheck)
	{
		NGUITools.SetActive(m_resetEntrancePopup, bCheck);
	}

	/// <summary>
	/// Turns every selection icon off first, then on for slots whose grade equals EnterStageGrade,
	/// so exactly the matching slots are marked; an empty list does nothing.
	/// </summary>
	public void ActiveSelectGuardianRaid()
	{
		if (m_listGuardianRaidStageSlot.Count > 0)
		{
			foreach (var guardian in m_listGuardianRaidStageSlot)
			{
				guardian.ActiveSelectIcon(false);
			}
			
			foreach (var guardian in m_listGuardianRaidStageSlot)
			{
				if (guardian.m_guardianRaidStageGrade == EnterStageGrade)
				{
					guardian.ActiveSelectIcon(true);
				}
			}
		}
	}


	/// <summary>
	/// Rebuilds the whole screen; called every time the screen becomes visible.
	/// </summary>
	public void Initialize()
	{
		SetAlpha(1.0f);

		InitializeText();
		
		ActiveInitEntrancePopup(false);

		// Entering from this screen is always prepared as a single-player game, which makes the
		// enter request send party mode 1.
		EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eSingle_Normal;
		EodSceneManager.Get.eNowSceneUIState = eNowSceneUIState.StageUI;
		
		CharacterInfo CurChaInfo = EodDataManager.Get.SelectedCharacter;
		if (CurChaInfo != null)
		{
			m_CharacterLevel = (int)CurChaInfo.Level;
			// A last played grade of zero or less means none was recorded, so the first grade (1)
			// is selected.
			if (CurChaInfo.StageGuardianRaidInfoData.lastPlayedStageGradeGuardianRaid > 0)
			{
				EnterStageGrade = CurChaInfo.StageGuardianRaidInfoData.lastPlayedStageGradeGuardianRaid;
			}
			else
			{
				EnterStageGrade = 1;
			}
			
			// Cleared here and filled again from the grade's table row by
			// SetGuardiansRaidStageInformation below.
			GeneralTypeCode = 0;
			
			CreateGuardiansRaidStageGrade();
			
			// Sets EnterStageGrade and GeneralTypeCode first, because the key cost, checkbox and
			// price steps after it read them.
			SetGuardiansRaidStageInformation(EnterStageGrade);
			SetUsedRiftSoneCount();
			
			SetCheckboxAutoConnectionSkill();
			SetAutoConnectingSkillPrice();
			
			// Reads counts already on the character; fresh counts come from the accomplishment
			// request that opens the screen.
			SetGuardianRaidStageEntranceCount();
		}
		else
		{
		}
		
		
		
		// Runs even when no character is selected.
		EodUIStageHotTimeEvent.GenerateHotTimeEvent(hotTimeEventRoot.transform);
	}

	/// <summary>
	/// Blanks every label first so a missing text entry cannot leave text from an earlier showing,
	/// then fills the fixed captions from the text table.
	/// </summary>
	private void InitializeText()
	{
		m_LabelTitle.text = string.Empty;
		m_LabelGuardianRaidGradeTitle.text = string.Empty;
		m_LabelChallengeRewardTitle.text = string.Empty;
		m_LabelBtnTeamSelect.text = string.Empty;
		m_LabelUsedKeyCount.text = string.Empty;
		m_labelBtnShowRanking.text = string.Empty;
		
		m_labelAutoConnectSkillPrice.text = string.Empty;
		
		m_labelTodayEntranceCountDesc.text = String.Empty;
		m_labelTodayEntranceCountValue.text = String.Empty;
		m_labelEntranceResetCountBarDesc.text = String.Empty;
		m_labelEntranceResetCountBarValue.text = String.Empty;
		
		m_labelInitEntranceTitle.text = String.Empty;
		m_labelInitEntranceQuestion.text = String.Empty;
		m_labelGemPrice.text = String.Empty;
		m_labelTodayInitCount.text = String.Empty;
		m_labelBtnInitEntranceOK.text = String.Empty;
		m_labelBtnInitEntranceCancel.text = String.Empty;

		m_labelStageRewardGold.text = string.Empty;
		m_labelStageRewardExp.text = string.Empty;


		m_LabelTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6076);
		m_LabelGuardianRaidGradeTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6077);
		m_LabelChallengeRewardTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(15021);
		m_LabelBtnTeamSelect.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21413);
		m_labelBtnShowRanking.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21333);

		m_labelTodayEntranceCountDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21414);
		m_labelEntranceResetCountBarDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21415);

		m_labelInitEntranceTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(378);
		m_labelInitEntranceQuestion.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(148);
		m_labelTodayInitCount.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21185);
		m_labelBtnInitEntranceOK.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21085);
		m_labelBtnInitEntranceCancel.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21086);
	}

	/// <summary>
	/// Restores the captured position and clip offset and disables any SpringPanel so a running
	/// scroll animation cannot pull the panel away again.
	/// </summary>
	private void InitPanelPosition()
	{
		m_UIPanel.transform.localPosition = m_userInvitePanelPosition;
		m_UIPanel.clipOffset = m_userInvitePanelOffset;

		var spring = m_UIPanel.GetComponent<SpringPanel>();
		if (spring != null)
			spring.enabled = false;

		m_UIGrid.repositionNow = true;
	}

	/// <summary>
	/// The stage code argument is the grade's reward code; -1 is passed for the other code by
	/// SetStageRewardItemInformation.
	/// </summary>
	private void InitRewardItemInfo(int nStageGeneralCode, int nOtherGeneralCode, int addRewardGroupCode)
	{
		m_RewardItemObject.Initialize(nStageGeneralCode, nOtherGeneralCode, addRewardGroupCode);
	}

	//----------------------------------------------------------------------------	
	//	All Set UI Function
	//----------------------------------------------------------------------------	
		
	public override void SetVisible(bool visible)
	{
		// Making the screen visible always reruns Initialize; hiding it changes no data.
		base.SetVisible(visible);
		if (visible)
		{
			Initialize();
		}
	}

	//Guardian-Raid::
	public void SetGuardiansRaidStageInformation(int nSelectStageGrade)
	{
		// Stores the grade even when no table row exists, in which case GeneralTypeCode keeps its
		// previous value and rewards are not refreshed.
		EnterStageGrade = nSelectStageGrade;
		GuardianRaid dataTable = EodGameDatascriptManager.Get.GuardianRaidTable.GetDataByDifficultyLevel(EnterStageGrade);
		if (dataTable != null)
		{
			GeneralTypeCode = dataTable.generalTypeCode;
			SetStageRewardItemInformation();
		}
		else
		{

		}
	}

	/// <summary>
	/// Marks the selected slot, then looks up the grade row again and pushes its rewards, checkbox
	/// state and auto-skill price to the screen.
	/// </summary>
	public void SetStageRewardItemInformation()
	{
		ActiveSelectGuardianRaid();

		GuardianRaid dataTable = EodGameDatascriptManager.Get.GuardianRaidTable.GetDataByDifficultyLevel(EnterStageGrade);
		if (dataTable != null)
		{
			// Set before the call below, because the checkbox and auto-skill price read
			// m_GeneralTypeCode.
			GeneralTypeCode = dataTable.generalTypeCode;
			SetSelectStageInfoRewardItem(dataTable.generalTypeCode, dataTable.stageNumberInAct, dataTable.rewardGeneralCode, -1, dataTable.addRewardGroupCode);

			SetStageBaseReward(dataTable);
		}
		else
		{
		}
	}

	/// <summary>
	/// Refreshes the auto-skill checkbox and price for the current grade code, then hands the
	/// reward codes to the reward item widget.
	/// </summary>
	public void SetSelectStageInfoRewardItem(int nGeneralTypeCode, int nSelectStageGrade, int nStageRewardCode, int nOtherGeneralCode, int addRewardGroupCode)
	{
		SetCheckboxAutoConnectionSkill();
		SetAutoConnectingSkillPrice();
		
		InitRewardItemInfo(nStageRewardCode, nOtherGeneralCode, addRewardGroupCode);	
	}

	public void SetStageBaseReward(GuardianRaid stageData)
	{
		m_labelStageRewardGold.text = string.Empty;
		m_labelStageRewardExp.text = string.Empty;

		m_labelStageRewardGold.text = stageData.stageGold.ToString();
		m_labelStageRewardExp.text = stageData.stageExp.ToString();
	}

	/// <summary>
	/// Updates m_EntranceCount and m_EntranceMaxCount first, then writes the two count labels; a
	/// missing table entry leaves its label empty.
	/// </summary>
	public void SetGuardianRaidStageEntranceCount()
	{
		SetRemaindEntranceCount();
		
		m_labelTodayEntranceCountValue.text = string.Empty;
		m_labelEntranceResetCountBarValue.text = string.Empty;

		CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		if (charInfo != null)
		{
			DefaultValue remainCountDefault = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1007004);		//수호자의 시험 최대 입장 횟수
			if (remainCountDefault != null)
			{
				// Example: 2 entries left with a table maximum of 5 shows "2 / 5".
				int nRemaindEntranceCount = (int)charInfo.GuardianRaidRemainPlayCount;
				int nMaxRemaindEntranceCount = (int)remainCountDefault.value;

				m_labelTodayEntranceCountValue.text = string.Format("{0} / {1}", nRemaindEntranceCount, nMaxRemaindEntranceCount); //("오늘 남은 입장 횟수 : {0} / {1}"
			}
			
			DefaultValue limitCountDefault = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014006);	//수호자의 시험 리셋 가능 횟수
			if (limitCountDefault != null)
			{
				int nEntranceLimitedCount = (int)limitCountDefault.value;
				// Example: a limit of 3 with 1 reset used shows "2 / 3".
				int nRestEntranceLimitedCount = nEntranceLimitedCount - (int)charInfo.GuardianRaidResetCount;

				m_labelEntranceResetCountBarValue.text = string.Format("{0} / {1}", nRestEntranceLimitedCount, nEntranceLimitedCount);	//("입장 횟수 남음 : {0} / {1}"
			}
		}
		else
		{
		}
	}

	/// <summary>
	/// When no character is found, m_EntranceCount keeps its previous value.
	/// </summary>
	public void SetRemaindEntranceCount()
	{
		var character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		if (character != null)
		{
			m_EntranceCount = (int)character.GuardianRaidRemainPlayCount;
		}
		else
		{
		}

		DefaultValue defaultValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1007004);
		if (defaultValue != null)
		{
			m_EntranceMaxCount = (int)defaultValue.value;
		}
	}

	/// <summary>
	/// The price grows with each reset bought: base times (used resets plus one). With a base of 50
	/// and 1 reset used, the next reset shows 100.
	/// </summary>
	public void SetGuardianRaidLimitCountInitPrice()
	{
		int resetCount = 0;
		CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (charInfo != null)
		{
			resetCount = (int)charInfo.GuardianRaidResetCount;
		}
		else
		{
		}

		DefaultValue priceDefault = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1000015);			//수호자의 시험 리셋 가격
		if (priceDefault != null)
		{
			m_EntranceInitGemPrice = (int)priceDefault.value * (resetCount + 1);
			m_labelGemPrice.text = m_EntranceInitGemPrice.ToString();						//("{0}"
		}
	}

	/// <summary>
	/// Writes used resets against the table limit into the popup, for example 1 of 3.
	/// </summary>
	public void SetTodayInitCount()
	{
		m_labelTodayInitCount.text = string.Empty;
		
		CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (charInfo != null)
		{
			m_EntranceInitCount = (int)charInfo.GuardianRaidResetCount;
			
			DefaultValue limitCountDefault = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014006);			//수호자의 시험 리셋 가능 횟수
			if (limitCountDefault != null)
			{
				m_labelTodayInitCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21185), m_EntranceInitCount, limitCountDefault.value);	//("초기화 가능 횟수 : {0} / {1}"
			}
		}
		else
		{
		}
	}

	/// <summary>
	/// Stores the selected grade's key cost and shows it as a negative number, for example "-2";
	/// must be called after EnterStageGrade is set.
	/// </summary>
	public void SetUsedRiftSoneCount()
	{
		GuardianRaid guardianRaid = EodGameDatascriptManager.Get.GuardianRaidTable.GetDataByDifficultyLevel(EnterStageGrade);
		if (guardianRaid != null)
		{
			m_EntranceKeyCount = guardianRaid.entryCostAmount;
			m_LabelUsedKeyCount.text = string.Format("-{0}", m_EntranceKeyCount);
		}
		else
		{
		}
	}

	
	//Auto Connect Skill
	private void SetAutoConnectingSkillPrice()
	{
		// Cleared first so the label stays empty when no character is found.
		m_labelAutoConnectSkillPrice.text = string.Empty;

		var character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (character != null)
		{
			int nHasPirce = character.GetWorthesItemCount(eEquipType.ItemBlueSapphire);
			int nAutoSkillPrice = EodDataManager.Get.GetStageAutoConnectingSkillGold(eInGameMode.GuardianRaid, m_GeneralTypeCode);
			
			m_labelAutoConnectSkillPrice.text = nAutoSkillPrice.ToString();

			// The price label uses color index 3 when the character has enough of the item and
			// index 1 when not.
			if (nHasPirce >= nAutoSkillPrice)
			{
				m_labelAutoConnectSkillPrice.color = EodDataManager.Get.GetLabelTextColor(3);
			}
			else
			{
				m_labelAutoConnectSkillPrice.color = EodDataManager.Get.GetLabelTextColor(1);
			}
		}
		else
		{
		}
	}

	/// <summary>
	/// Writes the auto-skill flag into the registry slot of the selected character index 0 to 5;
	/// other indices save nothing. Loading before saving keeps the slot's other fields.
	/// </summary>
	public void SaveAutoSkillReg(bool bCheck)
	{
		CStageConsumItemState CheckInfo = new CStageConsumItemState();
		switch (EodDataManager.Get.SelectCharacterID)
		{
		case 0:
			EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot0_Class, CheckInfo);
			CheckInfo.bAutoSkill = bCheck;
			EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot0_Class, CheckInfo);
			break;
		case 1:
			EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot1_Class, CheckInfo);
			CheckInfo.bAutoSkill = bCheck;
			EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot1_Class, CheckInfo);
			break;
		case 2:
			EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot2_Class, CheckInfo);
			CheckInfo.bAutoSkill = bCheck;
			EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot2_Class, CheckInfo);
			break;
		case 3:
			EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot3_Class, CheckInfo);
			CheckInfo.bAutoSkill = bCheck;
			EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot3_Class, CheckInfo);
			break;
		case 4:
			EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot4_Class, CheckInfo);
			CheckInfo.bAutoSkill = bCheck;
			EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot4_Class, CheckInfo);
			break;
		case 5:
			EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot5_Class, CheckInfo);
			CheckInfo.bAutoSkill = bCheck;
			EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot5_Class, CheckInfo);
			break;
		}
	}
	
	/// <summary>
	/// Clears the scene-loading flag and then waits a frame at a time until something sets it
	/// again, and only then closes this state.
	/// </summary>
	IEnumerator StartCroutineCloseTranscendentStageSelect()
	{
		EodSceneManager.Get.CurrentScene.m_checkSceneLoading = false;
		
		while (EodSceneManager.Get.CurrentScene.m_checkSceneLoading == false)
		{
			yield return false;
		}
		
		OnClose();
	}
	
	/// <summary>
	/// Loads the guardian-raid registry record before changing only its auto-skill flag, so its
	/// other fields are kept.
	/// </summary>
	public void SaveAutoConnectionSkillReg(bool bCheck)
	{
		CStageConsumItemState CheckInfo = new CStageConsumItemState();
		
		EodRegistManager.ERegID RegID = EodDataManager.Get.GetAutoConnectionSkillRegistID(eInGameMode.GuardianRaid);
		EodRegistManager.Get.LoadReg_Class(RegID, CheckInfo);
		CheckInfo.bAutoSkill = bCheck;
		EodRegistManager.Get.SaveReg_Class(RegID, CheckInfo);
	}

	public void SetCheckboxAutoConnectionSkill()
	{
		m_CheckboxAutoSkill.value = EodDataManager.Get.CheckAutoConnectionSkill(eInGameMode.GuardianRaid, m_GeneralTypeCode);
	}

	/// <summary>
	/// Rebuilds one slot per row of the guardian raid table under the grid; if the slot template
	/// cannot be created the method returns with the list already empty.
	/// </summary>
	public void CreateGuardiansRaidStageGrade()
	{
		DeleteGuardianRaidStageSlotList();

		GameObject StageSlotObject = EodUIManager.Get.CreateSubUI("GuardianRaidStageSlot");
		if (StageSlotObject == null)
			return;

		List<GuardianRaid> Guardian_list = EodGameDatascriptManager.Get.GuardianRaidTable.GetDataList();
		
		int nIndex = 0;

		for (int i = 0; i < Guardian_list.Count; ++i)
		{
			nIndex = i + 1;
			
			// Each new child's transform is reset to identity so the grid alone decides where the
			// slot sits.
			GameObject Obj = NGUITools.AddChild(m_UIGrid.gameObject, StageSlotObject);
			EodUIGuardianRaidStageSlot GameType = Obj.GetComponent<EodUIGuardianRaidStageSlot>();
			GameType.SetEodUIGuardianRaidStageSlot(this, Guardian_list[i]);

			GameType.transform.localPosition = Vector3.zero;
			GameType.transform.localRotation = Quaternion.identity;
			GameType.transform.localScale = Vector3.one;

			m_listGuardianRaidStageSlot.Add(GameType);
		}

		// Asks the grid to lay out the new slots and scrolls the panel back to its start.
		m_UIGrid.repositionNow = true;
		InitPanelPosition();
	}
	
	/// <summary>
	/// Returns to the lobby: sets the lobby UI state, hides this screen, and resets the lobby
	/// contents if the lobby is visible.
	/// </summary>
	public void GuardianRaidStageUIBack()
	{
		EodSceneManager.Get.eNowSceneUIState = eNowSceneUIState.Lobby;
		SetVisible(false);

		EodUILobby lobby = EodUIManager.Get.GenerateUIUnit("Lobby") as EodUILobby;
		if (lobby && lobby.Visible)
			lobby.ContentsUIReset();
	}

	/// <summary>
	/// Returns true when a reset is allowed by remaining entries: no entries left, or no character
	/// found; any remaining entry makes it false.
	/// </summary>
	public bool CheckGuardianRaidEntranceInitState()
	{
		bool bState = true;

		CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (charInfo != null)
		{
			if (charInfo.GuardianRaidRemainPlayCount > 0)	//수호자의 시험 남은 입장 횟수
			{
				bState = false;
			}
		}
		else
		{
		}

		return bState;
	}

	/// <summary>
	/// Returns false only when the character has used at least the table's reset limit; it stays
	/// true when the character or table entry is missing.
	/// </summary>
	public bool CheckGuardianRaidEntranceInit()
	{
		bool isEntranceInit = true;
		
		CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (charInfo != null)
		{
			DefaultValue resetCountDefault = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014006);	//수호자의 시험 리셋 가능 횟수
			if (resetCountDefault != null)
			{
				int entranceInitMaxCount = (int)resetCountDefault.value;
				if (charInfo.GuardianRaidResetCount >= entranceInitMaxCount)
				{
					isEntranceInit = false;
				}
			}
		}
		else
		{
		}

		return isEntranceInit;
	}
	
	/// <summary>
	/// Looks up the transcendent stage row for the selected grade, stores its stage number as the
	/// current stage code and sends the enter request; nothing is sent when the row is missing.
	/// </summary>
	void OnMessageStartStage()
	{
		TranscendentStage townData = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(EnterStageGrade);

		if (townData != null)
		{
			EodDataManager.Get.CurrentSelectedStageCode = townData.stageNumberInAct;

			SendNetworkEnterStageTranscendent();
		}
		else
		{

		}
	}
	
	/// <summary>
	/// Turning the box on while the character holds less of the item than the auto-skill price
	/// turns it back off, so the saved and reported value is the one actually shown.
	/// </summary>
	public void OnCheckboxAutoConnectionSkill()
	{
		if (Input.touchCount > 1)
			return;

		var chracterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		
		if(m_CheckboxAutoSkill.value == true && chracterInfo.GetWorthesItemCount(eEquipType.ItemBlueSapphire) < EodDataManager.Get.GetStageAutoConnectingSkillGold(eInGameMode.GuardianRaid, m_GeneralTypeCode))
		{
			m_CheckboxAutoSkill.value = false;
		}

		SaveAutoConnectionSkillReg(m_CheckboxAutoSkill.value);
		if (OnAutoSkill != null)
		{
			OnAutoSkill(m_CheckboxAutoSkill.value);
		}
	}

	/// <summary>
	/// Also the final step of the scene-loading coroutine and of a successful stage entry.
	/// </summary>
	public void OnClose()
	{
		if (Input.touchCount > 1)
			return;

		EodStateManager.Get.OutState();
	}

	public void OnClickGoToBack()
	{
		if (Input.touchCount > 1)
			return;
		
		EodStateManager.Get.OutState();
	}

	/// <summary>
	/// Opens the guidebook at category 1007001 after entering the guidebook state.
	/// </summary>
	public void OnClickGuide()
	{
		if (Input.touchCount > 1)
			return;
		
		EodUIGuidebook guidebook = EodUIManager.Get.GenerateUIUnit("Guidebook") as EodUIGuidebook;
		if (guidebook != null)
		{
			EodStateManager.Get.InState(eStatePosition.Guidebook);
			guidebook.SetVisible(true);
			guidebook.LinkGuideCatagory(1007001);
		}
	}

	public void OnCloseGuardianRaitStageUIBack()
	{
		EodSceneManager.Get.eNowSceneUIState = eNowSceneUIState.Lobby;
		SetVisible(false);

		EodUILobby lobby = EodUIManager.Get.GenerateUIUnit("Lobby") as EodUILobby;
		if (lobby && lobby.Visible)
			lobby.ContentsUIReset();
	}

	/// <summary>
	/// Stops here when the character's cached level is below the recommended level of the rift
	/// stage row for GeneralTypeCode.
	/// </summary>
	public void OnClickEntrance()
	{
		if (Input.touchCount > 1)
			return;

		// The level check below uses the GeneralTypeCode of the selected stage.
		
		if (GeneralTypeCode != 0)
		{
			RiftStage townData = EodGameDatascriptManager.Get.RiftStageTable.GetData(GeneralTypeCode);
			if (townData != null)
			{
				if (m_CharacterLevel < townData.recommendLevel)
				{
					return;
				}
			}
			else
			{

			}
		}
		
	}

	public void OnClickTotalRanking()
	{
		if (Input.touchCount > 1)
			return;
	}

	/// <summary>
	/// Checks keys first: fewer rift keys than the grade's cost shows message 228 and stops.
	/// </summary>
	public void OnClickStartStage()
	{
		if (Input.touchCount > 1)
			return;

		var chracterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (chracterInfo.GetWorthesItemCount(eEquipType.ItemKeyRift) < m_EntranceKeyCount)
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(228), null, null ,null);

			return;
		}

		// In Normal mode the inventory check receives OnMessageStartStage as a callback, and the
		// stage starts at once only when the check returns true.
		if (EodSceneManager.Get.m_eInGameMode == eInGameMode.Normal)
		{
			var message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(229);
			if(chracterInfo.CheckInventoryOverflow(CharacterInfo.InventoryCheckMinimum, message, OnMessageStartStage ))
			{
				OnMessageStartStage();
			}
		}
		else if (chracterInfo.IgnoreInventoryWarning() == true)
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			var message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(232);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message ,null, null ,null);
			return;

		}
		else
		{
			OnMessageStartStage();
		}
		
	}	
		
	/// <summary>
	/// Hides both this screen and the lobby UI while the ranking window is open.
	/// </summary>
	public void OnClickShowRanking()
	{
		if (Input.touchCount > 1)
			return;
		
		EodStateManager.Get.InState(eStatePosition.RankingInfoWindowToTranscendence);
		
		EodUIManager.Get.SetVisible("RankingInfoWindow", true);
		EodUIRankingInfoWindow rankingInfo = EodUIManager.Get.GetUIUnit("RankingInfoWindow") as EodUIRankingInfoWindow;
		if (rankingInfo != null)
		{
			rankingInfo.SetRankingBaseState(eTownTypeCode.eTranscendentDungeon);
		}
		
		SetVisible(false);
		// Lobby UI를 닫는다.
		EodUILobby lobbyUI = EodUIManager.Get.GenerateUIUnit("Lobby") as EodUILobby;
		if (lobbyUI != null)
		{
			lobbyUI.VisibleStateLobbyUI(false);
		}
		
	}
	
	/// <summary>
	/// Opens the team-selection popup with the current grade code and grade.
	/// </summary>
	public void OnClickTeamSelect()
	{
		if (Input.touchCount > 1)
			return;

		EodStateManager.Get.InState(eStatePosition.GuardianRaidTeamSelectPopup);
		
		EodUIGuardianRaidTeamSelectPopup Guardian_Raid_UI = EodUIManager.Get.GenerateUIUnit("GuardianRaidTeamSelectPopup") as EodUIGuardianRaidTeamSelectPopup;
		if (Guardian_Raid_UI != null)
		{
			Guardian_Raid_UI.SetVisible(true);
			Guardian_Raid_UI.SetGuardianRaidTeamSelectPopup(GeneralTypeCode, EnterStageGrade);
		}
	}

	/// <summary>
	/// Checks in order: entries must be used up, then resets must remain; only then does the popup
	/// open with the used count and the price of the next reset.
	/// </summary>
	public void OnClickInitEntranceCount()
	{
		if (Input.touchCount > 1)
			return;

		//수호자의 시험 남은 입장 횟수 체크
		if(CheckGuardianRaidEntranceInitState() == false)
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(243)/*"아직 입장 횟수가 남아 있어 요*"*/, null, null, null);
			return;
		}

		if (CheckGuardianRaidEntranceInit() == false)
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(379)/*"Y입장 초기화 횟수를 초과하였습니다.*/, null, null, null);
			return;
		}
		
		ActiveInitEntrancePopup(true);
		SetTodayInitCount();
		SetGuardianRaidLimitCountInitPrice();

	}

	/// <summary>
	/// Hides the popup before sending, so the reply's messages show without it.
	/// </summary>
	public void OnClickInitEntranceCountOk()
	{
		if (Input.touchCount > 1)
			return;
		
		ActiveInitEntrancePopup(false);

		SendNetworkResetPlayCountStageGuardianRaidEvent();
		
	}

	public void OnClickInitEntranceCountCancel()
	{
		if (Input.touchCount > 1)
			return;

		ActiveInitEntrancePopup(false);
	}


	
	
	/// <summary>
	/// Opens the goods shop on its gem page; used as the OK callback when a reset fails for lack of
	/// gems.
	/// </summary>
	void OnConnectStore()
	{
		//Priority_NoCheckItem - Go to Item Purchase
		EodUIGoodsShop goodsShop = EodUIManager.Get.GenerateUIUnit("GoodsShop") as EodUIGoodsShop;
		if (goodsShop != null)
		{
			EodStateManager.Get.InState(eStatePosition.GoodsShop);
			goodsShop.SetVisible(true);
			goodsShop.SetGoodsType(EodUIGoodsShop.eGoodsType.Gem);
		}
	}
	
	/// <summary>
	/// Logs a dungeon start with the player's combat stats; nothing is logged when the player
	/// entity does not exist.
	/// </summary>
	void AnalyticsDungeonStartLog(int act, int stageInAct, int level, int guardianLevel)
	{
		string dungeonType = "TRANSCENDENCE";
		string dungeonCode = string.Format("{0}-{1}", act, stageInAct);
		// Act 0 logs the stage number alone: act 2 stage 3 gives "2-3", act 0 stage 7 gives "7".
		if (act == 0)
			dungeonCode = stageInAct.ToString();
		
		string userClass = EodDataManager.Get.selectClassType.ToString();

		if (EodEntityManager.Get.MyEntity == null)
		{
			return;
		}
		
		EodAbilityStatus status = EodEntityManager.Get.MyEntity.GetCombateAblility();
		int combatPower = status.GetBattlePower();
		int attackPower = (int)status.GetAttackPow(true);
		int defensePower = (int)status.GetDefensePower();
		int healthPoint = (int)status.GetHealthPoint();

		AnalyticsManager.Instance.LogStartDungeon(dungeonType, dungeonCode, userClass, level, guardianLevel,
			combatPower, attackPower, defensePower, healthPoint);
	}
	
	
	//----------------------------------------------------------------------------	
	//	Protocol Parsing
	//----------------------------------------------------------------------------	
	void SendNetworkEnterStageTranscendent()
	{
		// The waiting UI stays up until OnCompleteEnterStageTranscendence removes it.
		EodUIManager.Get.CreateWaitingUI(true, true);
		
		enterStageTranscendenceEvent = EodNetworkManager.Get.GetEventHandlerTest<EnterStageTranscendenceEvent>(eProtocolCode.EnterStageTranscendence);
		
		enterStageTranscendenceEvent.OnTransfer = OnTransferEnterStageTranscendence;
		enterStageTranscendenceEvent.OnComplete	= OnCompleteEnterStageTranscendence;
		enterStageTranscendenceEvent.Transfer();
	}
	
	/// <summary>
	/// Fills the enter request; if the stored login record or the character is missing it returns
	/// early and the request keeps its default values.
	/// </summary>
	void OnTransferEnterStageTranscendence(EnterStageTranscendenceRequest request)
	{
		//이전에 접속 했던 캐릭터 정보 가져옴
		CAutoLoginAccount autoInfo = new CAutoLoginAccount();
		
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoInfo) == false)
		{
			return;
		}

		CharacterInfo selectedCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (selectedCharacter == null)
		{
			return;
		}

		// UInt64.Parse throws if the stored login number is not a plain unsigned integer.
		request.authenticationNumber = UInt64.Parse(autoInfo.strAutoLoginNumber);
		request.characterId = selectedCharacter.CharacterID;
		request.stageCode = GeneralTypeCode;
		request.autoUsingSequalceSkill = EodDataManager.Get.GetAutoConnectionSkillState(eInGameMode.GuardianRaid);
		request.ignoreInventoryWarning = selectedCharacter.IgnoreInventoryWarning();
		// Party mode 2 for the multi-player transcendence mode, 1 for any other mode.
		if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
		{
			request.partyPlayMode = 2;
		}
		else
		{
			request.partyPlayMode = 1;
		}
		
		request.stageAuthNumber = 0;
	}
	
	/// <summary>
	/// Removes the waiting UI first so every result path, including unhandled codes, leaves the
	/// screen usable.
	/// </summary>
	void OnCompleteEnterStageTranscendence(int result, EnterStageTranscendenceResponse response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		switch (result)
		{
		case Result.NONE:
			if (response != null)
			{
				EodSpeechBubbleManager.Get.RemoveAllSpeechBubble();
			
				CharacterInfo selectedChar = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
				if (selectedChar != null)
				{
					ItemInfo RemainEntrance = null;
					RemainEntrance = selectedChar.GetWorthesType(eEquipType.ItemKeyRift);
					if (RemainEntrance != null)
					{
						// Spends the keys locally so the count is right without another server
						// request.
						RemainEntrance.Count -= m_EntranceKeyCount;
					}
					else
					{

					}
				}
				else
				{
				}
				
				// Replaces the stage number set in OnMessageStartStage with the grade.
				EodDataManager.Get.CurrentSelectedStageCode = EnterStageGrade;

				if (EodDataManager.Get.GetAutoConnectionSkillState(eInGameMode.GuardianRaid) == true)
				{
					// Charges the auto-skill price locally when auto-skill is on for guardian
					// raids.
					selectedChar.AddWorthesItemCount(eEquipType.ItemBlueSapphire, -EodDataManager.Get.GetStageAutoConnectingSkillGold(eInGameMode.GuardianRaid, GeneralTypeCode), false);
				}
				
				TranscendentStage TranscendenceData = EodGameDatascriptManager.Get.TranscendentStageTable.GetData(GeneralTypeCode);
				if (TranscendenceData != null)
				{
					AnalyticsDungeonStartLog(0, TranscendenceData.stageNumberInAct, (int)selectedChar.Level,
						(int)selectedChar.GuardianLevel);
				}
				
				// Loads the map scene in transcendence mode and then leaves this state.
				EodSceneManager.Get.LoadScene(Type.Map, eInGameMode.Transcendence);
				OnClose();
				
			}
			break;
		// A full inventory shows message 232 and keeps the screen open.
		case Result.InventoryFull:
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			var message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(232);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message ,null, null ,null);
			break;
		default:
			if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
			{
				
			}
			break;
		}
		
	}
	
	/// <summary>
	/// Sends the paid reset of today's entries; the popup is already hidden and the waiting UI is
	/// removed at the end of the reply handler.
	/// </summary>
	void SendNetworkResetPlayCountStageGuardianRaidEvent()
	{
		EodUIManager.Get.CreateWaitingUI(true, true);
		
		resetPlayCountStageGuardianRaidEvent = EodNetworkManager.Get.GetEventHandlerTest<ResetPlayCountStageGuardianRaidEvent>(eProtocolCode.ResetPlayCountStageGuardianRaid);
		
		resetPlayCountStageGuardianRaidEvent.OnTransfer = OnTransferResetPlayCountStageGuardianRaidEvent;
		resetPlayCountStageGuardianRaidEvent.OnComplete	= OnCompleteResetPlayCountStageGuardianRaidEvent;
		resetPlayCountStageGuardianRaidEvent.Transfer();
	}
	
	/// <summary>
	/// Fills the reset request with the login number and character ID when each is available; a
	/// missing one is left at its default.
	/// </summary>
	void OnTransferResetPlayCountStageGuardianRaidEvent(ResetPlayCountStageGuardianRaidRequest request)
	{
		//ResetPlayCountStageGuardianRaid	수호자 시험 입장 횟수 초기화
		CAutoLoginAccount autoInfo = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoInfo))
		{
			request.authenticationNumber = UInt64.Parse(autoInfo.strAutoLoginNumber);	//인증 번호 정수형 변환
		}
		else
		{

		}

		CharacterInfo selectedCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (selectedCharacter != null)
		{
			request.characterId = selectedCharacter.CharacterID;
		}
		else
		{

		}
		
	}
	
	/// <summary>
	/// Branches on whether a response arrived rather than on the result code; a response updates
	/// the counts and charges gems, no response shows an error message for known codes.
	/// </summary>
	void OnCompleteResetPlayCountStageGuardianRaidEvent(int result, ResetPlayCountStageGuardianRaidResponse response)
	{
		if (response != null)
		{
			CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (charInfo != null)
			{
				charInfo.GuardianRaidResetCount = response.resetCount;
				m_EntranceInitCount = response.resetCount;

				charInfo.GuardianRaidRemainPlayCount = response.remainPlayCount;
				m_EntranceCount = (int)charInfo.GuardianRaidRemainPlayCount;

				// Run after both character counts are updated so the labels show the server's
				// values.
				SetGuardianRaidStageEntranceCount();
				
				DefaultValue priceDefault = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1000015);	//수호자의 시험 리셋 가격
				if (priceDefault != null)
				{
					// Price charged is base times the new reset count: with a base of 50 and a
					// returned count of 2, 100 gems are deducted, which matches the popup's price
					// when the count is one more than before.
					m_EntranceInitGemPrice = (int)priceDefault.value * (int)charInfo.GuardianRaidResetCount;
					m_labelGemPrice.text = m_EntranceInitGemPrice.ToString();
				}

				// Gems are deducted locally, logged to analytics, and the currency display is told
				// to refresh.
				charInfo.AddWorthesItemCount(eEquipType.ItemGemCrystal, -m_EntranceInitGemPrice, false);
				AnalyticsManager.Instance.LogGemToResetRaid(m_EntranceInitGemPrice, (int)charInfo.Level, (int)charInfo.GuardianLevel);
				EodDataManager.Get.UpdateWorthesTween();
			}
			else
			{
			}
			SetTodayInitCount();

		}
		else
		{
			switch (result)
			{
			case Result.NONE:
				break;

			case Result.Stage_NotUsed:	//잠긴 스테이지를 입장시도 2342
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(380), null, null, null);
				break;
				
			// For lack of gems an OK/Cancel message is shown whose OK opens the gem shop; the text
			// is 337 in Normal mode and 245 otherwise.
			case Result.GemNotEnough:
				if (EodSceneManager.Get.m_eInGameMode == eInGameMode.Normal)
				{
					EodStateManager.Get.InState(eStatePosition.OkMessageButton);
					EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(337), OnConnectStore, null, null);
				}
				else
				{
					EodStateManager.Get.InState(eStatePosition.OkMessageButton);
					EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(245), OnConnectStore, null, null);
				}
				break;
			}
		}
		
		EodUIManager.Get.RemoveWaitingUI();
	}

	/// <summary>
	/// Entry point that opens the screen: it fetches the current entry and reset counts and shows
	/// the screen only when the server accepts.
	/// </summary>
	public void SendNetworkGetStageGuardianRaidAccomplishmentEvent()
	{
		EodUIManager.Get.CreateWaitingUI(true, true);
		
		getStageGuardianRaidAccomplishmentEvent = EodNetworkManager.Get.GetEventHandlerTest<GetStageGuardianRaidAccomplishmentEvent>(eProtocolCode.GetStageGuardianRaidAccomplishment);
		
		getStageGuardianRaidAccomplishmentEvent.OnTransfer = OnTransferGetStageGuardianRaidAccomplishmentEvent;
		getStageGuardianRaidAccomplishmentEvent.OnComplete	= OnCompleteGetStageGuardianRaidAccomplishmentEvent;
		getStageGuardianRaidAccomplishmentEvent.Transfer();
	}

	/// <summary>
	/// Fills the login number and character ID when each is available.
	/// </summary>
	void OnTransferGetStageGuardianRaidAccomplishmentEvent(GetStageGuardianRaidAccomplishmentRequest request)
	{
		//GetStageGuardianRaidAccomplishment
		CAutoLoginAccount autoInfo = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoInfo))
		{
			request.authenticationNumber = UInt64.Parse(autoInfo.strAutoLoginNumber);
		}
		else
		{

		}

		int stageGrade = 0;
		CharacterInfo selectedCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (selectedCharacter != null)
		{
			request.characterId	= selectedCharacter.CharacterID;

			stageGrade = selectedCharacter.StageGuardianRaidInfoData.lastPlayedStageGradeGuardianRaid;
			if (stageGrade <= 0)
			{
				stageGrade = 1;
			}

		}
		else
		{

		}
	}

	/// <summary>
	/// On success, copies the maximum, remaining and reset counts to the character before
	/// SetVisible(true), so Initialize builds the labels from fresh values.
	/// </summary>
	void OnCompleteGetStageGuardianRaidAccomplishmentEvent(int result, GetStageGuardianRaidAccomplishmentResponse response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		switch (result)
		{
		case Result.NONE:
			if (response != null)
			{
				CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
				if (charInfo != null)
				{
					charInfo.GuardianRaidPlayCountMax = response.playCountMax;
					charInfo.GuardianRaidRemainPlayCount = response.remainPlayCount;
					charInfo.GuardianRaidResetCount = response.resetCount;
				}
				else
				{
				}
				SetVisible(true);
			}
			break;
		
		// A stage that is not open shows message 176 and leaves the screen hidden; a result
		// outside today's raid time does nothing.
		case Result.Stage_NotOpen:
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(176), null, null, null);
			break;
		case Result.NotTodayRaidPlayTime:
			break;
		}
	}
}
