using System;
using UnityEngine;
using System.Text;
using PelveBex.EvilOfDarkness;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;
using static PelveBex.EvilOfDarkness.Protocol.Game.ClearStageImmediatelyElite;
using static PelveBex.EvilOfDarkness.Protocol.Game.ClearStageImmediatelyNormal;
using static PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageElite;
using static PelveBex.EvilOfDarkness.Protocol.Game.RewardStageNormalInActRepetition;
using static PelveBex.EvilOfDarkness.Protocol.Game.RewardStageEliteInActRepetition;
using static PelveBex.EvilOfDarkness.Protocol.Game.ToggleSkill;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using System.Collections;
using System.Collections.Generic;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using Action = System.Action;
using Type = PelveBex.EvilOfDarkness.TableEnum.Type;
using Skill = PelveBex.EvilOfDarkness.GameDatascript.Skill;
using EodAbilityStatus = PelveBex.EvilOfDarkness.Client.EodAbilityStatus;

/// <summary>
/// The serialized UI references below are dereferenced without null checks by the methods that use
/// them, so each one must be assigned on the prefab for those methods to run.
/// </summary>
public sealed class EodUIStageInformationPopup : EodUIBase
{
	/// <summary>
	/// Reward list widget; SetVisible forwards this popup's visibility to it, and
	/// InitRewardItemInfo fills it with the stage's reward codes.
	/// </summary>
	public EodUIRewardItem m_RewardItemObject;
	public EodUIEliteStageInitLimitCountPopup m_eliteStageInitLimitCountPopup;
	/// <summary>
	/// Destroyed and reset to null by DeleteImmediatelyClearPopup, so calling that method twice is
	/// harmless.
	/// </summary>
	public GameObject m_ImmediatelyClearPopupObject = null;
	public GameObject m_EliteStageRemainedCountInfo = null;
	public GameObject m_BonusInfo;
	/// <summary>
	/// Each immediate-clear button is a pair of objects, an active sprite and a disabled twin,
	/// which ActiveBtnImmediatelyClear normally switches as opposites.
	/// </summary>
	public GameObject m_SpriteBtnImmediatelyClearX1;
	public GameObject m_DisableBtnImmediatelyClearX1;
	public GameObject m_SpriteBtnImmediatelyClearX5;
	public GameObject m_DisableBtnImmediatelyClearX5;
	/// <summary>
	/// The three lock icons are shown over the increase-ticket checkboxes in every mode other than
	/// normal and elite dungeons; see SetIncreaseTicketCount.
	/// </summary>
	public GameObject m_ItemIncreaseTicketLockIcon;
	public GameObject m_ExpIncreaseTicketLockIcon;
	public GameObject m_GoldIncreaseTicketLockIcon;
	public GameObject m_spritTutorialBackBoard;
	public GameObject m_spritTutorialSelect;
	/// <summary>
	/// Panel whose depth is raised to m_tutorialPanelMaxDepth while a tutorial step highlights the
	/// start button.
	/// </summary>
	public UIPanel n_TutorialMainPanel;
	/// <summary>
	/// Checkbox states are loaded from saved registry settings in SetCheckboxStageConsumItemState
	/// and written back by the OnCheckbox handlers.
	/// </summary>
	public UIToggle m_CheckboxItemDouble;
	public UIToggle m_CheckboxExpDouble;
	public UIToggle m_CheckboxGoldDouble;
	/// <summary>
	/// Shared by two handlers: OnCheckboxAutoConnectionSkill saves to a per-mode registry entry,
	/// OnCheckboxAutoSkill to a per-character-slot entry.
	/// </summary>
	public UIToggle m_CheckboxAutoSkill;
	public UILabel m_LabelBonusName;
	public UILabel m_LabelStageTitle;
	public UILabel m_LabelStageDescription;
	public UILabel m_LabelRecommendationBattlePower;
	public UILabel m_LabelAcquisitionExperience;
	public UILabel m_LabelAcquisitionGold;
	public UILabel m_LabelGameStart;
	public UILabel m_LabelEntryCost;
	public UILabel m_LabelAutoSkillCost;
	public UILabel m_labelEliteStageRemainedCount;
	public UILabel m_labelBtnInitStageLimitCount;
	public UILabel labelRecommendationBattlePowerDesc;
	public UILabel labelAcquisitionExperienceDesc;
	public UILabel m_labelCharacterPowerDesc;
	public UILabel m_labelCharacterPowerValue;
	public UILabel labelRewardItemDesc;
	public UILabel m_LabelStageActRewardWheltyCount;
	public UILabel m_LabelStageActRewardCount;
	public UILabel m_LabelBtnRepetitionReward;
	public UILabel m_LabelStageActRepetitionRewardDesc;
	public UILabel m_LabelItemDoubleTicketCount;
	public UILabel m_LabelExpDoubleTicketCount;
	public UILabel m_LabelGoldDoubleTicketCount;
	public UILabel m_LabelOneTimeItemDesc;
	public UILabel m_LabelImmediatelyClearCount;
	public UILabel m_LabelImmediatelyClearDesc;
	public UITexture m_StageActRewardIcon;
	public EodUIButtonExtension m_ButtonRepetitionReward;
	public UISlider m_StageActRewardBar;
	private String DungeonState = string.Empty;
	private PelveBex.EvilOfDarkness.Data.ActRewardInfo m_ActRewardInfo = null;
	/// <summary>
	/// Entry cost of one run. It is copied to EodDataManager.NowEntryCostAmount, shown as a
	/// negative number, and multiplied by 5 when checking the five-run immediate clear.
	/// </summary>
	public int m_EntryCostAmount;
	public int m_ActNo;					// 시작 actNumber
	/// <summary>
	/// Stage position inside the act; written into the character's last-played fields after a
	/// successful immediate clear.
	/// </summary>
	public int m_StageNumberInAct;
	/// <summary>
	/// Reward codes are kept so RefreshInformationPopup can rebuild the reward list without the
	/// caller passing them again.
	/// </summary>
	public int m_RewardGeneralCode;
	public int m_OtherRewardGeneralCode;
	public int m_addRewardGroupCode;
	/// <summary>
	/// Table code of the shown stage; the key for every stage table lookup in this class and the
	/// stageCode sent in requests.
	/// </summary>
	public int m_GeneralTypeCode;
	/// <summary>
	/// Base experience and gold for one run as given by the caller; shown before any "(+n)" suffix
	/// and passed to the reward popup.
	/// </summary>
	public int m_StageRewardExp;
	public int m_StageRewardGold;
	/// <summary>
	/// Extra amounts from the stage's own bonus; filled by SetBonusPoint and reset to 0 by
	/// Initialize.
	/// </summary>
	public int m_StageBonusExp;
	public int m_StageBonusGold;
	/// <summary>
	/// Extra amounts from a checked increase ticket; filled by SetUsedIncreaseTicketPoint.
	/// SetStageAddPointText adds these to the stage bonus values above.
	/// </summary>
	public int m_StageIncreaseTicketExp;
	public int m_StageIncreaseTicketGold;
	/// <summary>
	/// Tutorial step code, or -1 when no tutorial step is active on this popup.
	/// </summary>
	public int m_progressTutorialCode;
	/// <summary>
	/// Panel depth recorded in Initialize; the max depth is the value the panel is raised to during
	/// a tutorial step.
	/// </summary>
	public int m_tutorialPanelBaseDepth;
	public int m_tutorialPanelMaxDepth;
	/// <summary>
	/// Stage mode that selects which stage table, registry entry and server protocol the methods
	/// use.
	/// </summary>
	public eInGameMode m_eStageType;
	/// <summary>
	/// Set by the immediate-clear buttons before the request is sent; both transfer and complete
	/// callbacks turn it into a run count of 1 or 5, and it is eNone when the pre-checks fail.
	/// </summary>
	public eImmediatelyClearState m_eImmediatelyClearType;
	public Type m_type;
	/// <summary>
	/// Invoked by OnMessageStartStage and handed to the continuous battle manager; the popup itself
	/// does not load the stage.
	/// </summary>
	public Action OnEventStartStage = null;
	/// <summary>
	/// Each checkbox callback receives the checkbox value after any revert for lack of tickets or
	/// gold.
	/// </summary>
	public Action<bool> OnItemDouble = null;
	public Action<bool> OnExpDouble = null;
	public Action<bool> OnGoldDouble = null;
	public Action<bool> OnAutoSkill = null;
	/// <summary>
	/// One handler per protocol, fetched again and overwritten on every send; the callbacks are
	/// attached before Transfer is called.
	/// </summary>
	ResetPlayCountStageEliteEvent resetPlayCountStageEliteEvent = null;
	ClearStageImmediatelyNormalEvent clearStageImmediatelyNormalEvent = null;
	ClearStageImmediatelyEliteEvent clearStageImmediatelyEliteEvent = null;
	RewardStageNormalInActRepetitionEvent rewardStageNormalInActRepetitionEvent = null;
	RewardStageEliteInActRepetitionEvent rewardStageEliteInActRepetitionEvent = null;
	ToggleSkillEvent toggleSkillEvent = null;

	/// <summary>
	/// Slot position being filled by SendManySkills; stored in fields because OnTransferSelectSkill
	/// reads them later, when the request is built.
	/// </summary>
	int slotIndex;
	int slotLane;
	/// <summary>
	/// Skill being equipped in the current ToggleSkill request, read by OnTransferSelectSkill.
	/// </summary>
	Skill newSkill;
	/// <summary>
	/// True while a ToggleSkill request is outstanding; SendManySkills waits on it and
	/// OnCompleteSelectSkill clears it.
	/// </summary>
	bool isConnectSkill;

	/// <summary>
	/// Shows or hides the popup and its reward list together; the reward widget is not a child that
	/// follows base visibility on its own.
	/// </summary>
	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);
		m_RewardItemObject.SetVisible(visible);
		if (visible)
		{
		}
	}

	/// <summary>
	/// Toggles the tutorial backdrop sprite; paired with ActiveTutorialSelect by the tutorial setup
	/// methods.
	/// </summary>
	public void ActiveTutorialBackBoard(bool bCheck)
	{
		NGUITools.SetActive(m_spritTutorialBackBoard, bCheck);
	}

	public void ActiveTutorialSelect(bool bCheck)
	{
		NGUITools.SetActive(m_spritTutorialSelect, bCheck);
	}

	/// <summary>
	/// Shows or hides the elite play-limit reset confirmation popup that
	/// OnClickEliteStageInitButton opens.
	/// </summary>
	public void ActiveEliteStageInitLimitCountPopup(bool bCheck)
	{
		NGUITools.SetActive(m_eliteStageInitLimitCountPopup.gameObject, bCheck);
	}

	public void InitDungeonState()
	{

	}

	/// <summary>
	/// Resets per-stage display state. SetDungeonStageInfo calls it first so bonus and ticket
	/// amounts from a previously shown stage do not carry into the new labels.
	/// </summary>
	public void Initialize()
	{
		InitializeText();
		ActiveEliteStageInitLimitCountPopup(false);

		// The current panel depth is recorded as the base each time this runs; the maximum used
		// during tutorials is fixed at 520.
		m_tutorialPanelBaseDepth = n_TutorialMainPanel.depth;
		m_tutorialPanelMaxDepth = 520;

		// Bonus and ticket amounts start at zero; the Set methods that follow in
		// SetDungeonStageInfo recompute them for the new stage.
		m_StageBonusExp = 0;
		m_StageBonusGold = 0;
		m_StageIncreaseTicketExp = 0;
		m_StageIncreaseTicketGold = 0;

		SetTutorialButtonBase();

		// Clears any tutorial highlight left from the previous stage.
		m_ActRewardInfo = null;
	}

	/// <summary>
	/// Blanks every dynamic label, then fills the static captions in the current language.
	/// </summary>
	public void InitializeText()
	{
		m_LabelBonusName.text = String.Empty;
		labelRecommendationBattlePowerDesc.text = String.Empty;
		labelAcquisitionExperienceDesc.text = String.Empty;
		labelRewardItemDesc.text = String.Empty;
		m_labelCharacterPowerDesc.text = String.Empty;
		m_labelCharacterPowerValue.text = String.Empty;
		m_LabelStageActRewardWheltyCount.text = String.Empty;
		m_LabelStageActRewardCount.text = String.Empty;
		m_LabelBtnRepetitionReward.text = String.Empty;
		m_LabelStageActRepetitionRewardDesc.text = String.Empty;
		m_LabelAutoSkillCost.text = String.Empty;
		m_labelEliteStageRemainedCount.text = String.Empty;
		m_labelBtnInitStageLimitCount.text = String.Empty;
		m_LabelItemDoubleTicketCount.text = String.Empty;
		m_LabelExpDoubleTicketCount.text = String.Empty;
		m_LabelGoldDoubleTicketCount.text = String.Empty;
		m_LabelOneTimeItemDesc.text = String.Empty;
		m_LabelImmediatelyClearCount.text = String.Empty;
		m_LabelImmediatelyClearDesc.text = String.Empty;

		// Numbers passed to GetTextByCurrentLanguage are keys into the text table, resolved for
		// the active language at call time.
		labelRecommendationBattlePowerDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6017);
		m_labelCharacterPowerDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21358);
		labelAcquisitionExperienceDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6037);
		labelRewardItemDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6038);
		m_LabelBtnRepetitionReward.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21128);
		m_labelBtnInitStageLimitCount.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21154);
	}

	/// <summary>
	/// Writes the start-button caption and the cost as a negative number, for example a cost of 6
	/// shows "-6".
	/// </summary>
	public void UpdateEntryCost()
	{
		m_LabelEntryCost.text = String.Empty;
		m_LabelGameStart.text = String.Empty;

		m_LabelGameStart.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6025);
		m_LabelEntryCost.text = String.Format("-{0}", m_EntryCostAmount);
	}

	/// <summary>
	/// Fills the title and description from two text table keys supplied with the stage.
	/// </summary>
	private void InitBaseText(Int32 NameTextKey, Int32 DescKey)
	{
		m_LabelStageTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(NameTextKey);
		m_LabelStageDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(DescKey);
	}

	/// <summary>
	/// Formats experience as "250 XP" and gold with thousands separators, e.g. 12500 becomes
	/// "12,500".
	/// </summary>
	private void InitStageInfoText(Int32 nStageExp, Int32 nStageGold)
	{
		m_LabelAcquisitionExperience.text = string.Format("{0} {1}", nStageExp, "XP");
		m_LabelAcquisitionGold.text = nStageGold.ToString("#,##0");
	}

	/// <summary>
	/// Shows the recommended battle power with thousands separators, e.g. 12345 becomes "12,345".
	/// </summary>
	private void InitMonsterRecommendStatus(Int32 recommendBattlePower)
	{
		m_LabelRecommendationBattlePower.text = recommendBattlePower.ToString("#,##0");
	}

	/// <summary>
	/// Shows the player's battle power and colours it by how far it falls below the recommendation.
	/// </summary>
	public void InitCharacterWarPower(Int32 recommendBattlePower)
	{
		// With no player entity the value label keeps the empty text set by InitializeText.
		if (EodEntityManager.Get.MyEntity == null)
			return;

		EodAbilityStatus abilityStatus = EodEntityManager.Get.MyEntity.GetCombateAblility();
		Int32 srcBattlePower = abilityStatus.GetBattlePower();

		m_labelCharacterPowerValue.text = srcBattlePower.ToString();

		// Percentage difference, computed in float and truncated toward zero by the int cast.
		// Example: power 8,800 against 10,000 gives -12; 8,000 gives -20. Because the divisor is a
		// float, a recommendation of 0 throws no exception.
		int resultValue = (int)((srcBattlePower - recommendBattlePower) / ((float)recommendBattlePower) * 100);
		// Bands: 0 or more uses Normal, -1 to -15 uses LevelCheck, below -15 uses SubName.
		// Truncation puts -15.9% in the middle band.
		if (resultValue >= 0)
		{
			m_labelCharacterPowerValue.color = EodDataManager.Get.GetLabelTextColor(LabelTextColorType.Normal);
		}
		else if (resultValue < 0 && resultValue >= -15)
		{
			m_labelCharacterPowerValue.color = EodDataManager.Get.GetLabelTextColor(LabelTextColorType.LevelCheck);
		}
		else
		{
			m_labelCharacterPowerValue.color = EodDataManager.Get.GetLabelTextColor(LabelTextColorType.SubName);
		}
	}

	/// <summary>
	/// Forwards the main, other and additional reward codes to the reward list widget.
	/// </summary>
	private void InitRewardItemInfo(int nRewardGeneralCode, int nOtherGeneralCode, int addRewardGroupCode)
	{
		m_RewardItemObject.Initialize(nRewardGeneralCode, nOtherGeneralCode, addRewardGroupCode);
	}

	/// <summary>
	/// Closes the popup by hiding it; state leaving is done separately in OnCancel.
	/// </summary>
	public void BaseStageInfoPopupUIBack()
	{
		SetVisible(false);
	}

	/// <summary>
	/// Destroys the tracked reward popup object if one is set and clears the reference.
	/// </summary>
	public void DeleteImmediatelyClearPopup()
	{
		if (m_ImmediatelyClearPopupObject != null)
			Destroy(m_ImmediatelyClearPopupObject);

		m_ImmediatelyClearPopupObject = null;
	}

	/// <summary>
	/// Opens the immediate-clear result popup under this transform. It passes the per-run stage
	/// rewards stored in fields together with the totals and the pre-clear experience snapshot from
	/// the server response handler.
	/// </summary>
	public void CreateImmediatelyClearRewardPopup(Reward[] rewards, List<ItemInfo> bonusTickets, eImmediatelyClearState immediatelystate, Int32 rewarTotaldGold, Int64 rewardTotalExperience, PreviousExperienceInfo previousExperienceInfo)
	{
		// The state is entered before the UI is generated, so the state stack already shows the
		// popup even if GenerateUIUnit returns something that is not the expected type.
		EodStateManager.Get.InState(eStatePosition.ImmediatelyClearRewardPopup);

        var ui = EodUIManager.Get.GenerateUIUnit("ImmediatelyClearRewardPopup", transform) as EodUIImmediatelyClearRewardPopup;
		if (ui != null)
		{
            ui.SetVisible(true);
			ui.SetEodUIImmediatelyClearRewardPopup(this, rewards, bonusTickets, immediatelystate, m_StageRewardGold, m_StageRewardExp, rewarTotaldGold, rewardTotalExperience, m_GeneralTypeCode, m_eStageType, previousExperienceInfo);
		}
	}

	public void ActiveBonusInfo(bool bCheck)
	{
		NGUITools.SetActive(m_BonusInfo, bCheck);
	}

	/// <summary>
	/// Switches one immediate-clear button between its active and disabled objects. Only normal,
	/// elite and weekly modes change anything; other modes leave both buttons as they were.
	/// </summary>
	public void ActiveBtnImmediatelyClear(eImmediatelyClearState Type, bool bCheck)
	{
		switch (m_eStageType)
		{
			case eInGameMode.NormalDungeon:
				{
					switch (Type)
					{
						case eImmediatelyClearState.eCount_x1:
							{
								NGUITools.SetActive(m_SpriteBtnImmediatelyClearX1, bCheck);
								NGUITools.SetActive(m_DisableBtnImmediatelyClearX1, !bCheck);
								break;
							}
						case eImmediatelyClearState.eCount_x5:
							{
								NGUITools.SetActive(m_SpriteBtnImmediatelyClearX5, bCheck);
								NGUITools.SetActive(m_DisableBtnImmediatelyClearX5, !bCheck);
								break;
							}
					}
					break;
				}
			case eInGameMode.EliteDungeon:
				{
					switch (Type)
					{
						case eImmediatelyClearState.eCount_x1:
							{
								// Elite stages also need enough remaining plays for the runs. When
								// they fall short, only the disabled object is activated and the
								// active sprite is not touched.
								if (CheckStagelimiteCount(1))
								{
									NGUITools.SetActive(m_SpriteBtnImmediatelyClearX1, bCheck);
									NGUITools.SetActive(m_DisableBtnImmediatelyClearX1, !bCheck);
								}
								else
								{
									NGUITools.SetActive(m_DisableBtnImmediatelyClearX1, true);
								}
								break;
							}
						case eImmediatelyClearState.eCount_x5:
							{
								if (CheckStagelimiteCount(5))
								{
									NGUITools.SetActive(m_SpriteBtnImmediatelyClearX5, bCheck);
									NGUITools.SetActive(m_DisableBtnImmediatelyClearX5, !bCheck);
								}
								else
								{
									NGUITools.SetActive(m_DisableBtnImmediatelyClearX5, true);
								}
								break;
							}
					}
					break;
				}
			// Weekly mode forces both buttons into the disabled look whatever bCheck is.
			case eInGameMode.Weekly:
				{
					NGUITools.SetActive(m_SpriteBtnImmediatelyClearX1, false);
					NGUITools.SetActive(m_DisableBtnImmediatelyClearX1, true);
					NGUITools.SetActive(m_SpriteBtnImmediatelyClearX5, false);
					NGUITools.SetActive(m_DisableBtnImmediatelyClearX5, true);
					break;
				}
		}
	}

	/// <summary>
	/// Clears the tutorial step code and hides both tutorial overlays; the panel depth is not
	/// changed here.
	/// </summary>
	public void SetTutorialButtonBase()
	{
		m_progressTutorialCode = -1;
		ActiveTutorialBackBoard(false);
		ActiveTutorialSelect(false);
	}

	/// <summary>
	/// Records the tutorial step and lifts the tutorial panel to the max depth so its highlight
	/// draws above the popup.
	/// </summary>
	public void SetTutorialButtonGameStart(Int32 nCode)
	{
		m_progressTutorialCode = -1;

		m_progressTutorialCode = nCode;
		n_TutorialMainPanel.depth = m_tutorialPanelMaxDepth;

		ActiveTutorialBackBoard(true);
		ActiveTutorialSelect(true);
	}

	/// <summary>
	/// Entry point for showing a stage. The order matters: Initialize clears old values, fields are
	/// stored before any Set method reads them, SetActNumber runs before the act reward methods
	/// that look up by m_ActNo, and the bonus and ticket amounts are computed before
	/// SetStageAddPointText builds the labels.
	/// </summary>
	public void SetDungeonStageInfo(eInGameMode eStageMode, Int32 nGeneralTypeCode, Int32 NameTextKey, Int32 DescKey, Int32 nStageExp, Int32 nStageGold, Int32 nRewardGeneralCode, Int32 nOtherRewardGeneralCode, Int32 nEntryCostAmount, Int32 recommendBattlePower, Int32 addRewardGroupCode)
	{
		Initialize();

		m_EntryCostAmount = nEntryCostAmount;
		// Published globally so code outside this popup can read the cost of the stage being
		// shown.
		EodDataManager.Get.NowEntryCostAmount = m_EntryCostAmount;

		m_RewardGeneralCode = nRewardGeneralCode;
		m_OtherRewardGeneralCode = nOtherRewardGeneralCode;
		m_addRewardGroupCode = addRewardGroupCode;
		m_GeneralTypeCode = nGeneralTypeCode;
		m_StageRewardExp = nStageExp;
		m_StageRewardGold = nStageGold;
		m_eStageType = eStageMode;

		// Loads the saved ticket choices and, through SetUsedIncreaseTicketPoint, fills
		// m_StageIncreaseTicketExp and m_StageIncreaseTicketGold for the checked ones.
		SetCheckboxStageConsumItemState();
		SetCheckboxAutoConnectionSkill();
		SetAutoConnectingSkillPrice();
		UpdateEntryCost();

		// Fills m_ActNo and m_StageNumberInAct from the stage row; the act reward lookups below
		// depend on it.
		SetActNumber(eStageMode, nGeneralTypeCode);
		SetBonusInfo(eStageMode, nGeneralTypeCode);
		SetBonusPoint(eStageMode, nGeneralTypeCode);
		SetStageActRepetitionRewardDesc();
		SetIncreaseTicketCount();
		SetImmediatelyClearTicket();
		SetEliteStageInfo();
		// Builds the experience and gold labels from the base reward plus the bonus and ticket
		// amounts computed above.
		SetStageAddPointText(eEquipType.ExpIncreaseTicket);
		SetStageAddPointText(eEquipType.GoldIncreaseTicket);

		// The title, recommendation, character power and reward list are filled last; they read
		// parameters and fields already set.
		InitBaseText(NameTextKey, DescKey);
		InitMonsterRecommendStatus(recommendBattlePower);
		InitCharacterWarPower(recommendBattlePower);
		InitRewardItemInfo(m_RewardGeneralCode, nOtherRewardGeneralCode, addRewardGroupCode);
		SetStageActRepetitionRewardImage();
		SetStageActRepetitionRewardWhelthyCount();
		SetStageActRepetitionRewardCount();
		SetStageActRepetitionRewardDesc();
	}

	/// <summary>
	/// Re-runs the data-dependent part of SetDungeonStageInfo using the stored fields, without
	/// Initialize or SetActNumber, so the stage, act and text keys stay as first shown.
	/// </summary>
	public void RefreshInformationPopup()
	{
		SetCheckboxStageConsumItemState();
		SetCheckboxAutoConnectionSkill();
		SetAutoConnectingSkillPrice();
		UpdateEntryCost();

		SetBonusInfo(m_eStageType, m_GeneralTypeCode);
		SetBonusPoint(m_eStageType, m_GeneralTypeCode);
		SetStageActRepetitionRewardDesc();
		SetIncreaseTicketCount();
		SetImmediatelyClearTicket();
		SetEliteStageInfo();
		SetStageAddPointText(eEquipType.ExpIncreaseTicket);
		SetStageAddPointText(eEquipType.GoldIncreaseTicket);

		SetStageActRepetitionRewardImage();
		SetStageActRepetitionRewardWhelthyCount();
		SetStageActRepetitionRewardCount();
		SetStageActRepetitionRewardDesc();
		InitRewardItemInfo(m_RewardGeneralCode, m_OtherRewardGeneralCode, m_addRewardGroupCode);

		// Lets an open stage select window reflect changes made from this popup.
		RefreshStageSelectWindow();
	}

	/// <summary>
	/// Re-shows the matching select window only when it is already visible, so a hidden window is
	/// never opened from here.
	/// </summary>
	private void RefreshStageSelectWindow()
	{
		if (m_eStageType == eInGameMode.NormalDungeon)
		{
			if (EodUIManager.Get.GetVisible("StageSelect") == true)
			{
				EodUIManager.Get.SetVisible("StageSelect", true);
			}
		}
		else if (m_eStageType == eInGameMode.EliteDungeon)
		{
			if (EodUIManager.Get.GetVisible("EliteStageSelect") == true)
			{
                EodUIManager.Get.SetVisible("EliteStageSelect", true);
			}
		}
	}

	#region 정보 초기화 관련

	/// <summary>
	/// Copies act and stage numbers from the mode's stage table. A missing row leaves the previous
	/// values in place, and weekly stages set only the act number.
	/// </summary>
	private void SetActNumber(eInGameMode stageType, int generalCode)
	{
		switch (stageType)
		{
			case eInGameMode.NormalDungeon:
				Stage stage = EodGameDatascriptManager.Get.StageTable.GetData(generalCode);
				if (stage != null)
				{
					m_ActNo = stage.actNumber;
					m_StageNumberInAct = stage.stageNumberInAct;
				}
				break;
			case eInGameMode.EliteDungeon:
				EliteStage eliteStage = EodGameDatascriptManager.Get.EliteStageTable.GetData(generalCode);
				if (eliteStage != null)
				{
					m_ActNo = eliteStage.actNumber;
					m_StageNumberInAct = eliteStage.stageNumberInAct;
				}
				break;
            case eInGameMode.Weekly:
                WeeklyStage weeklyStage = EodGameDatascriptManager.Get.WeeklyStageTable.GetData(generalCode);
                if (weeklyStage != null)
                {
                    m_ActNo = weeklyStage.actNumber;
                }
                break;
		}
	}

	/// <summary>
	/// Item, experience and gold checkboxes reflect the saved choices for this mode; only
	/// experience and gold feed the displayed reward amounts.
	/// </summary>
	public void SetCheckboxStageConsumItemState()
	{
		m_CheckboxItemDouble.value = EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.ITEM, false);
		m_CheckboxExpDouble.value = EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.EXP, false);
		SetUsedIncreaseTicketPoint(m_CheckboxExpDouble.value, eEquipType.ExpIncreaseTicket);
		m_CheckboxGoldDouble.value = EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.GOLD, false);
		SetUsedIncreaseTicketPoint(m_CheckboxGoldDouble.value, eEquipType.GoldIncreaseTicket);
	}

	/// <summary>
	/// Reads the saved auto-connection skill choice for this mode and stage code.
	/// </summary>
	public void SetCheckboxAutoConnectionSkill()
	{
		m_CheckboxAutoSkill.value = EodDataManager.Get.CheckAutoConnectionSkill(m_eStageType, m_GeneralTypeCode);
	}

	/// <summary>
	/// Shows the auto-connection skill cost, coloured LevelCheck when the character's gold covers
	/// it and SubName otherwise. Without character info the label stays empty.
	/// </summary>
	private void SetAutoConnectingSkillPrice()
	{
		m_LabelAutoSkillCost.text = String.Empty;

		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			Int32 nCurGoldCount = characterInfo.GetWorthesItemCount(eEquipType.Gold);
			Int32 nUseGoldCount = EodDataManager.Get.GetStageAutoConnectingSkillGold(m_eStageType, m_GeneralTypeCode);
			m_LabelAutoSkillCost.text = nUseGoldCount.ToString();
			if (nCurGoldCount >= nUseGoldCount)
			{
				m_LabelAutoSkillCost.color = EodDataManager.Get.GetLabelTextColor(LabelTextColorType.LevelCheck);
			}
			else
			{
				m_LabelAutoSkillCost.color = EodDataManager.Get.GetLabelTextColor(LabelTextColorType.SubName);
			}
		}
		else { }
	}

	/// <summary>
	/// Rewrites the experience or gold label with a "(+n)" suffix when any bonus applies. Example:
	/// reward 250, stage bonus 50 and ticket 250 give "250 (+300)XP". Any other equip type leaves
	/// both labels alone.
	/// </summary>
	public void SetStageAddPointText(eEquipType eType)
	{
		switch (eType)
		{
			case eEquipType.ExpIncreaseTicket:
				{
					if (m_StageBonusExp > 0 || m_StageIncreaseTicketExp > 0)
					{
						int nResultPoint = m_StageBonusExp + m_StageIncreaseTicketExp;
						m_LabelAcquisitionExperience.text = string.Format("{0} (+{1}){2}", m_StageRewardExp, nResultPoint, "XP");
					}
					else
					{
						m_LabelAcquisitionExperience.text = string.Format("{0} {1}", m_StageRewardExp, "XP");
					}
					break;
				}
			case eEquipType.GoldIncreaseTicket:
				{
					if (m_StageBonusGold > 0 || m_StageIncreaseTicketGold > 0)
					{
						int nResultPoint = m_StageBonusGold + m_StageIncreaseTicketGold;
						// With a bonus the gold figure has no thousands separator, e.g. "12500
						// (+2500)G". The plain branch below shows "12,500 G".
						m_LabelAcquisitionGold.text = string.Format("{0} (+{1}){2}", m_StageRewardGold, nResultPoint, "G");
					}
					else
					{
						String nRewardGold = m_StageRewardGold.ToString("#,##0");
						m_LabelAcquisitionGold.text = string.Format("{0} {1}", nRewardGold, "G");
					}
					break;
				}
		}
	}

	/// <summary>
	/// Recomputes the extra amount one checked ticket adds for the shown stage. The amount is reset
	/// first, so unchecking, missing rows and modes without ticket support all leave 0.
	/// </summary>
	public void SetUsedIncreaseTicketPoint(bool bCheck, eEquipType eType)
	{
		switch (eType)
		{
			case eEquipType.ExpIncreaseTicket:
				m_StageIncreaseTicketExp = 0;
				break;
			case eEquipType.GoldIncreaseTicket:
				m_StageIncreaseTicketGold = 0;
				break;
		}

		// An unchecked box stops here, leaving the amount at the zero just set.
		if (!bCheck) return;

		switch (m_eStageType)
		{
			case eInGameMode.NormalDungeon:
				Stage stage = EodGameDatascriptManager.Get.StageTable.GetData(m_GeneralTypeCode);
				if (stage != null)
				{
					switch (eType)
					{
						case eEquipType.ExpIncreaseTicket:
							{
								CharacterInfo caInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
								if (caInfo != null)
								{
									// Below level 50 the stage's stageExp is the base; from level
									// 50 on guardianExp is used. The same split appears in
									// SetBonusPoint.
									if (caInfo.Level < 50)
									{
										// A ticket adds one times the base, e.g. stageExp 250 adds
										// 250 on top of the displayed reward.
										m_StageIncreaseTicketExp = stage.stageExp * 1;
									}
									else
									{
										m_StageIncreaseTicketExp = stage.guardianExp * 1;
									}
								}
								else { }
							}
							break;
						case eEquipType.GoldIncreaseTicket:
							m_StageIncreaseTicketGold = stage.stageGold * 1;
							break;
					}
				}
				else { }
				break;
			case eInGameMode.EliteDungeon:
				{
					EliteStage eliteStage = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_GeneralTypeCode);
					if (eliteStage != null)
					{
						switch (eType)
						{
							case eEquipType.ExpIncreaseTicket:
								{
									CharacterInfo caInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
									if (caInfo != null)
									{
										if (caInfo.Level < 50)
										{
											m_StageIncreaseTicketExp = eliteStage.stageExp * 1;
										}
										else
										{
											m_StageIncreaseTicketExp = eliteStage.guardianExp * 1;
										}
									}
									else { }
								}
								break;
							case eEquipType.GoldIncreaseTicket:
								m_StageIncreaseTicketGold = eliteStage.stageGold * 1;
								break;
						}
					}
					else { }
					break;
				}
			// Rift, transcendent, weekly and adventure modes look up their row but add nothing, so
			// the ticket amount stays 0.
			case eInGameMode.Rift:
				{
					RiftStage riftStage = EodGameDatascriptManager.Get.RiftStageTable.GetData(m_GeneralTypeCode);
					if (riftStage != null)
					{
					}
					else { }
					break;
				}
			case eInGameMode.Transcendent:
				{
					TranscendentStage transcendentStage = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(m_GeneralTypeCode);
					if (transcendentStage != null)
					{
					}
					else { }
					break;
				}
			case eInGameMode.Weekly:
				{
					WeeklyStage weeklystage = EodGameDatascriptManager.Get.WeeklyStageTable.GetData(m_GeneralTypeCode);
					if (weeklystage != null)
					{
					}
					else { }
					break;
				}
			case eInGameMode.Adventure:
				{
					break;
				}
		}
	}

	/// <summary>
	/// Shows the bonus badge only when the stage row declares a bonus type. In practice only normal
	/// and elite rows can do so; every other mode ends with None and the badge hidden.
	/// </summary>
	public void SetBonusInfo(eInGameMode eStageMode, Int32 nStageGeneralCode)
	{
		ActiveBonusInfo(false);

		eBonusType eType = eBonusType.None;
		switch (eStageMode)
		{
			case eInGameMode.NormalDungeon:
				Stage stage = EodGameDatascriptManager.Get.StageTable.GetData(nStageGeneralCode);
				if (stage != null)
				{
					if (eBonusType.None != stage.bonusType)
					{
						eType = stage.bonusType;
					}
				}
				else { }
				break;
			case eInGameMode.EliteDungeon:
				{
					EliteStage eliteStage = EodGameDatascriptManager.Get.EliteStageTable.GetData(nStageGeneralCode);
					if (eliteStage != null)
					{
						if (eBonusType.None != eliteStage.bonusType)
						{
							eType = eliteStage.bonusType;
						}
					}
					else { }
					break;
				}
			case eInGameMode.Rift:
				{
					RiftStage riftStage = EodGameDatascriptManager.Get.RiftStageTable.GetData(nStageGeneralCode);
					if (riftStage != null)
					{
						eType = eBonusType.None;
					}
					else { }
					break;
				}
			case eInGameMode.Transcendent:
				{
					TranscendentStage transcendentStage = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(nStageGeneralCode);
					if (transcendentStage != null)
					{
						eType = eBonusType.None;
					}
					else { }
					break;
				}
			case eInGameMode.Weekly:
				WeeklyStage weeklystage = EodGameDatascriptManager.Get.WeeklyStageTable.GetData(nStageGeneralCode);
				if (weeklystage != null)
				{
					eType = eBonusType.None;
				}
				else { }
				break;
			case eInGameMode.Adventure:
				{
					break;
				}
		}

		// Bonus types other than EXP, GOLD and ITEM leave the badge hidden, as set at the start of
		// the method.
		switch (eType)
		{
			case eBonusType.EXP:
				ActiveBonusInfo(true);
				m_LabelBonusName.text = "Exp";
				break;
			case eBonusType.GOLD:
				ActiveBonusInfo(true);
				m_LabelBonusName.text = "Gold";
				break;
			case eBonusType.ITEM:
				ActiveBonusInfo(true);
				m_LabelBonusName.text = "Item";
				break;
		}
	}

	/// <summary>
	/// Computes the stage's own bonus as a percentage of its base reward. Both amounts start at 0,
	/// so stages without a bonus or without a row contribute nothing.
	/// </summary>
	public void SetBonusPoint(eInGameMode eStageMode, Int32 nStageGeneralCode)
	{
		m_StageBonusExp = 0;
		m_StageBonusGold = 0;

		switch (eStageMode)
		{
			case eInGameMode.NormalDungeon:
				Stage stage = EodGameDatascriptManager.Get.StageTable.GetData(nStageGeneralCode);
				if (stage != null)
				{
					switch (stage.bonusType)
					{
						case eBonusType.EXP:
							{
								CharacterInfo caInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
								if (caInfo != null)
								{
									if (caInfo.Level < 50)
									{
										// Percentage in float, truncated toward zero. Example:
										// stageExp 250 with bonusValue 20 gives 250 × 0.2 = 50;
										// bonusValue 15 on 33 gives 4.95, stored as 4.
										m_StageBonusExp = (Int32)(stage.stageExp * ((float)stage.bonusValue / 100.0f));
									}
									else
									{
										m_StageBonusExp = (Int32)(stage.guardianExp * ((float)stage.bonusValue / 100.0f));
									}
								}
								else { }
							}
							break;
						case eBonusType.GOLD:
							// Gold bonus uses stageGold regardless of level, e.g. 1,200 gold at 25
							// gives 300.
							m_StageBonusGold = (Int32)(stage.stageGold * ((float)stage.bonusValue / 100.0f));
							break;
					}
				}
				else { }
				break;
			case eInGameMode.EliteDungeon:
				{
					EliteStage eliteStage = EodGameDatascriptManager.Get.EliteStageTable.GetData(nStageGeneralCode);
					if (eliteStage != null)
					{
						switch (eliteStage.bonusType)
						{
							case eBonusType.EXP:
								{
									CharacterInfo caInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
									if (caInfo != null)
									{
										if (caInfo.Level < 50)
										{
											m_StageBonusExp = (Int32)(eliteStage.stageExp * ((float)eliteStage.bonusValue / 100.0f));
										}
										else
										{
											m_StageBonusExp = (Int32)(eliteStage.guardianExp * ((float)eliteStage.bonusValue / 100.0f));
										}
									}
									else { }
								}
								break;
							case eBonusType.GOLD:
								m_StageBonusGold = (Int32)(eliteStage.stageGold * ((float)eliteStage.bonusValue / 100.0f));
								break;
						}
					}
					else { }
					break;
				}
			case eInGameMode.Rift:
				{
					RiftStage riftStage = EodGameDatascriptManager.Get.RiftStageTable.GetData(nStageGeneralCode);
					if (riftStage != null)
					{
					}
					else { }
					break;
				}
			case eInGameMode.Transcendent:
				{
					TranscendentStage transcendentStage = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(nStageGeneralCode);
					if (transcendentStage != null)
					{
					}
					else { }
					break;
				}
			case eInGameMode.Weekly:
				WeeklyStage weeklystage = EodGameDatascriptManager.Get.WeeklyStageTable.GetData(nStageGeneralCode);
				if (weeklystage != null)
				{
				}
				else { }
				break;
			case eInGameMode.Adventure:
				{
					break;
				}
		}
	}


	/// <summary>
	/// Enables the x1 button when at least one clear ticket is held and x5 when at least five are
	/// held, both only if the stage qualifies. It then shows the ticket count and a description
	/// chosen by mode.
	/// </summary>
	public void SetImmediatelyClearTicket()
	{
		if (CheckImmediatelyClearTicketCount(eImmediatelyClearState.eCount_x1) && CheckStageImmediatelyClearState())
		{
			ActiveBtnImmediatelyClear(eImmediatelyClearState.eCount_x1, true);
		}
		else
		{
			ActiveBtnImmediatelyClear(eImmediatelyClearState.eCount_x1, false);
		}

		if (CheckImmediatelyClearTicketCount(eImmediatelyClearState.eCount_x5) && CheckStageImmediatelyClearState())
		{
			ActiveBtnImmediatelyClear(eImmediatelyClearState.eCount_x5, true);
		}
		else
		{
			ActiveBtnImmediatelyClear(eImmediatelyClearState.eCount_x5, false);
		}

		m_LabelImmediatelyClearCount.text = String.Empty;
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			// Label is the localized caption followed by the count, e.g. caption and 7 tickets
			// give "<caption> x7".
			m_LabelImmediatelyClearCount.text = string.Format("{0} x{1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21148), characterInfo.GetWorthesItemCount(eEquipType.ImmediatelyClearTicket));
		}
		else { }

		// Only normal and elite modes get the first description key; every other mode gets the
		// second.
		if (CheckImmediatelyClearPossibleStage())
			m_LabelImmediatelyClearDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(83);
		else
			m_LabelImmediatelyClearDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(84);
	}

	/// <summary>
	/// The remaining-plays block is hidden first and shown again only for elite stages. Its text
	/// stays empty when the character, stage row or stage record is missing.
	/// </summary>
	public void SetEliteStageInfo()
	{
		NGUITools.SetActive(m_EliteStageRemainedCountInfo, false);
		m_labelEliteStageRemainedCount.text = String.Empty;

		switch (m_eStageType)
		{
			case eInGameMode.EliteDungeon:
				{
					NGUITools.SetActive(m_EliteStageRemainedCountInfo, true);

					CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
					if (characterInfo != null)
					{
						EliteStage estage = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_GeneralTypeCode);
						if (estage != null)
						{
							StageInfo sInfo = characterInfo.FindEliteStage(estage.actNumber, estage.stageNumberInAct);
							if (sInfo != null)
							{
								m_labelEliteStageRemainedCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21281), sInfo.remainPlayCount);
							}
							else { }
						}
						else { }
					}
					else { }
				}
				break;
		}
	}

	/// <summary>
	/// Overwrites the cached remaining play count for the shown elite stage, so later checks such
	/// as CheckStagelimiteCount use the new value without a server round trip.
	/// </summary>
	public void SetEliteStageLimitCount(int nCount)
	{
		switch (m_eStageType)
		{
			case eInGameMode.EliteDungeon:
				{
					NGUITools.SetActive(m_EliteStageRemainedCountInfo, true);

					CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
					if (characterInfo != null)
					{
						EliteStage estage = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_GeneralTypeCode);
						if (estage != null)
						{
							StageInfo sInfo = characterInfo.FindEliteStage(estage.actNumber, estage.stageNumberInAct);
							if (sInfo != null)
							{
								// The stored StageInfo is changed in place; the label formats that
								// value with a text table template.
								sInfo.remainPlayCount = nCount;
								m_labelEliteStageRemainedCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21281), sInfo.remainPlayCount);
							}
							else { }
						}
						else { }
					}
					else { }
				}
				break;
		}
	}

	/// <summary>
	/// Sets the repetition reward caption from the act reward row for the current mode and m_ActNo;
	/// without a row the label keeps its previous text.
	/// </summary>
	private void SetStageActRepetitionRewardDesc()
	{
		CharacterInfo chInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		PelveBex.EvilOfDarkness.GameDatascript.ActRewardInfo actRwardInfo = EodGameDatascriptManager.Get.ActRewardInfoTable.GetData(m_eStageType, m_ActNo);
		if (actRwardInfo != null)
		{
			m_LabelStageActRepetitionRewardDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(actRwardInfo.nameTextKey);
		}
	}

	/// <summary>
	/// Shows the gem icon until the first act reward has been claimed, then the gold icon. The
	/// character info is used without a null check.
	/// </summary>
	private void SetStageActRepetitionRewardImage()
	{
		CharacterInfo chInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		eEquipType type = chInfo.StageActRewardInfo.ReceivedFirstReward ? eEquipType.Gold : eEquipType.Gem;
		Item item = EodGameDatascriptManager.Get.ItemTable.GetItemType(type);
		if (item != null)
		{
			m_StageActRewardIcon.mainTexture = GetTexture(item);
		}
	}

	/// <summary>
	/// Shows the amount of the next repetition reward: gold with thousands separators once the
	/// first reward is claimed, otherwise the gem count.
	/// </summary>
	private void SetStageActRepetitionRewardWhelthyCount()
	{
		CharacterInfo chInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		PelveBex.EvilOfDarkness.GameDatascript.ActRewardInfo actRwardInfo = EodGameDatascriptManager.Get.ActRewardInfoTable.GetData(m_eStageType, m_ActNo);
		if (actRwardInfo != null)
		{
			m_LabelStageActRewardWheltyCount.text = chInfo.StageActRewardInfo.ReceivedFirstReward ? actRwardInfo.goldCount.ToString("#,##0") : actRwardInfo.gemCount.ToString();
		}
	}

	/// <summary>
	/// Shows repetition progress, fills the bar and enables the claim button once the count reaches
	/// the target.
	/// </summary>
	private void SetStageActRepetitionRewardCount()
	{
		CharacterInfo chInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		// Fallback target used when no act reward row exists; a row replaces it with the gold or
		// gem repetition count.
		Int32 nMaxCount = 5;
		PelveBex.EvilOfDarkness.GameDatascript.ActRewardInfo actRwardInfo = EodGameDatascriptManager.Get.ActRewardInfoTable.GetData(m_eStageType, m_ActNo);
		if (actRwardInfo != null)
		{
			nMaxCount = chInfo.StageActRewardInfo.ReceivedFirstReward ? actRwardInfo.goldRepetitionCount : actRwardInfo.gemRepetitionCount;
		}

		m_LabelStageActRewardCount.text = string.Format("{0} / {1}", chInfo.StageActRewardInfo.RefeatCount, nMaxCount);

		// Bar fraction; e.g. 3 of 5 gives 0.6, and counts past the target give values above 1.
		m_StageActRewardBar.value = chInfo.StageActRewardInfo.RefeatCount / (float)nMaxCount;

		// The claim button is active once the count reaches the target, e.g. 5 of 5.
		m_ButtonRepetitionReward.Active(chInfo.StageActRewardInfo.RefeatCount >= nMaxCount);

		// Weekly stages never offer the repetition reward, so the button and count are hidden
		// after the generic update.
		if (m_eStageType == eInGameMode.Weekly)
		{
			m_ButtonRepetitionReward.Active(false);
			m_LabelStageActRewardCount.text = String.Empty;
		}	
	}

	/// <summary>
	/// Shows how many of each increase ticket the character holds and locks the three checkboxes in
	/// modes other than normal and elite.
	/// </summary>
	public void SetIncreaseTicketCount()
	{
		m_LabelItemDoubleTicketCount.text = String.Empty;
		m_LabelExpDoubleTicketCount.text = String.Empty;
		m_LabelGoldDoubleTicketCount.text = String.Empty;

		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			m_LabelItemDoubleTicketCount.text = characterInfo.GetWorthesItemCount(eEquipType.ItemIncreaseTicket).ToString();
			m_LabelExpDoubleTicketCount.text = characterInfo.GetWorthesItemCount(eEquipType.ExpIncreaseTicket).ToString();
			m_LabelGoldDoubleTicketCount.text = characterInfo.GetWorthesItemCount(eEquipType.GoldIncreaseTicket).ToString();

			bool checkIconVisible = m_eStageType == eInGameMode.NormalDungeon || m_eStageType == eInGameMode.EliteDungeon;

			m_ItemIncreaseTicketLockIcon.SetActive(!checkIconVisible);
			m_ExpIncreaseTicketLockIcon.SetActive(!checkIconVisible);
			m_GoldIncreaseTicketLockIcon.SetActive(!checkIconVisible);
		}
		else { }
	}

	/// <summary>
	/// Description line used when the auto-connection skill checkbox is touched.
	/// </summary>
	public void SetContinueSkillDesc()
	{
		m_LabelOneTimeItemDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6048);
	}

	/// <summary>
	/// Shows the touched ticket's localized name from the item table; every branch reads the same
	/// nameTextKey, and a missing item leaves the line empty.
	/// </summary>
	public void SetOneTimeItemDesc(eEquipType eType)
	{
		m_LabelOneTimeItemDesc.text = String.Empty;

		Item item = EodGameDatascriptManager.Get.ItemTable.GetItemType(eType);
		if (item != null)
		{
			switch (eType)
			{
				case eEquipType.GoldIncreaseTicket:
					m_LabelOneTimeItemDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey);
					break;
				case eEquipType.ExpIncreaseTicket:
					m_LabelOneTimeItemDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey);
					break;
				case eEquipType.ItemIncreaseTicket:
					m_LabelOneTimeItemDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey);
					break;
				default:
					m_LabelOneTimeItemDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey);
					break;
			}
		}
		else { }
	}

	/// <summary>
	/// Saves the auto skill choice into the registry entry for the selected character slot, 0 to 5;
	/// any other slot ID saves nothing.
	/// </summary>
	public void SaveAutoSkillReg(bool bCheck)
	{
		// Load, change one flag, save: the other flags stored in the same entry are written back
		// with their loaded values.
		CStageConsumItemState save_data = new CStageConsumItemState();

		switch (EodDataManager.Get.SelectCharacterID)
		{
			case 0:
				EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot0_Class, save_data, eClass.None);
				save_data.bAutoSkill = bCheck;
				EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot0_Class, save_data, eClass.None);
				break;
			case 1:
				EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot1_Class, save_data, eClass.None);
				save_data.bAutoSkill = bCheck;
				EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot1_Class, save_data, eClass.None);
				break;
			case 2:
				EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot2_Class, save_data, eClass.None);
				save_data.bAutoSkill = bCheck;
				EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot2_Class, save_data, eClass.None);
				break;
			case 3:
				EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot3_Class, save_data, eClass.None);
				save_data.bAutoSkill = bCheck;
				EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot3_Class, save_data, eClass.None);
				break;
			case 4:
				EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot4_Class, save_data, eClass.None);
				save_data.bAutoSkill = bCheck;
				EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot4_Class, save_data, eClass.None);
				break;
			case 5:
				EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot5_Class, save_data, eClass.None);
				save_data.bAutoSkill = bCheck;
				EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot5_Class, save_data, eClass.None);
				break;
		}
	}

	/// <summary>
	/// Saves the auto-connection skill choice into the registry entry chosen for the current mode,
	/// keeping the entry's other flags.
	/// </summary>
	public void SaveAutoConnectionSkillReg(bool bCheck)
	{
		CStageConsumItemState save_data = new CStageConsumItemState();

		EodRegistManager.ERegID nRegID = EodDataManager.Get.GetAutoConnectionSkillRegistID(m_eStageType);
		EodRegistManager.Get.LoadReg_Class(nRegID, save_data, eClass.None);
		save_data.bAutoSkill = bCheck;
		EodRegistManager.Get.SaveReg_Class(nRegID, save_data, eClass.None);
	}

	/// <summary>
	/// Saves one ticket checkbox into the mode's registry entry; equip types other than the three
	/// tickets save the entry unchanged.
	/// </summary>
	public void SaveIncreaseTicketReg(eEquipType eItemType, bool bCheck)
	{
		CStageConsumItemState save_data = new CStageConsumItemState();

		EodRegistManager.ERegID nRegID = EodDataManager.Get.GetIncreaseItemRegistID(m_eStageType);
		EodRegistManager.Get.LoadReg_Class(nRegID, save_data, eClass.None);

		switch (eItemType)
		{
			case eEquipType.ItemIncreaseTicket:
				save_data.bItem = bCheck;
				break;
			case eEquipType.ExpIncreaseTicket:
				save_data.bExp = bCheck;
				break;
			case eEquipType.GoldIncreaseTicket:
				save_data.bGold = bCheck;
				break;
		}

		EodRegistManager.Get.SaveReg_Class(nRegID, save_data, eClass.None);
	}

	/// <summary>
	/// Returns the auto-connection skill gold cost from the current mode's stage row, or 0 for
	/// adventure mode or when no row exists.
	/// </summary>
	public int GetStageAutoConnectingSkillGold()
	{
		int nGold = 0;
		switch (m_eStageType)
		{
			case eInGameMode.NormalDungeon:
				Stage stage = EodGameDatascriptManager.Get.StageTable.GetData(m_GeneralTypeCode);
				if (stage != null)
				{
					nGold = stage.autoConnectionSkillGold;
				}
				else { }
				break;
			case eInGameMode.EliteDungeon:
				{
					EliteStage eliteStage = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_GeneralTypeCode);
					if (eliteStage != null)
					{
						nGold = eliteStage.autoConnectionSkillGold;
					}
					else { }
					break;
				}
			case eInGameMode.Rift:
				{
					RiftStage riftStage = EodGameDatascriptManager.Get.RiftStageTable.GetData(m_GeneralTypeCode);
					if (riftStage != null)
					{
						nGold = riftStage.autoConnectionSkillGold;
					}
					else { }
					break;
				}
			case eInGameMode.Transcendent:
				{
					TranscendentStage transcendentStage = EodGameDatascriptManager.Get.TranscendentStageTable.GetData(m_GeneralTypeCode);
					if (transcendentStage != null)
					{
						nGold = transcendentStage.autoConnectionSkillGold;
					}
					else { }
					break;


				}
			case eInGameMode.Weekly:
				WeeklyStage weeklystage = EodGameDatascriptManager.Get.WeeklyStageTable.GetData(m_GeneralTypeCode);
				if (weeklystage != null)
				{
					nGold = weeklystage.autoConnectionSkillGold;
				}
				else { }
				break;
			case eInGameMode.Adventure:
				{
					break;
				}
		}

		return nGold;
	}

	#endregion

	#region 체크 함수들

	/// <summary>
	/// True only for normal and elite dungeons; every other listed mode and any unlisted mode
	/// return false.
	/// </summary>
	public bool CheckImmediatelyClearPossibleStage()
	{
		bool bCheck = false;

		switch (m_eStageType)
		{
			case eInGameMode.NormalDungeon:
			case eInGameMode.EliteDungeon:
				bCheck = true;
				break;
			case eInGameMode.Rift:
			case eInGameMode.Transcendent:
			case eInGameMode.Weekly:
			case eInGameMode.Adventure:
				bCheck = false;
				break;
		}

		return bCheck;
	}

	/// <summary>
	/// True only when the character's record for this normal or elite stage has clearGrade exactly
	/// 3; a missing character, row or record returns false.
	/// </summary>
	public bool CheckStageImmediatelyClearState()
	{
		bool bCheck = false;

		switch (m_eStageType)
		{
			case eInGameMode.NormalDungeon:
				{
					CharacterInfo ch_info = null;
					// Offline, the character is found by InstanceID in the account list; online,
					// the usual lookup is used.
					if (EodGameManager.Get.NetworkConnectionState == false)
					{
						ch_info = EodDataManager.Get.AccountInfo.Characters.Find(data => data.InstanceID == EodDataManager.Get.SelectCharacterID);
					}
					else
					{
						ch_info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
					}

					if (ch_info != null)
					{
						Stage stage = EodGameDatascriptManager.Get.StageTable.GetData(m_GeneralTypeCode);
						if (stage != null)
						{
							StageInfo sInfo = ch_info.FindNormalStage(stage.actNumber, stage.stageNumberInAct);
							if (sInfo != null)
							{
								if (sInfo.clearGrade == 3)
								{
									bCheck = true;
								}
								else
								{
									bCheck = false;
								}
							}
							else { }
						}
						else { }
					}
					else { }
				}
				break;
			case eInGameMode.EliteDungeon:
				{
					CharacterInfo ch_info = null;
					if (EodGameManager.Get.NetworkConnectionState == false)
					{
						ch_info = EodDataManager.Get.AccountInfo.Characters.Find(data => data.InstanceID == EodDataManager.Get.SelectCharacterID);
					}
					else
					{
						ch_info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
					}

					if (ch_info != null)
					{
						EliteStage eliteStage = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_GeneralTypeCode);
						if (eliteStage != null)
						{
							StageInfo sInfo = ch_info.FindEliteStage(eliteStage.actNumber, eliteStage.stageNumberInAct);
							if (sInfo != null)
							{
								if (sInfo.clearGrade == 3)
								{
									bCheck = true;
								}
								else
								{
									bCheck = false;
								}
							}
							else { }
						}
						else { }
					}
					else { }
				}
				break;
			case eInGameMode.Rift:
			case eInGameMode.Transcendent:
			case eInGameMode.Weekly:
			case eInGameMode.Adventure:
				bCheck = false;
				break;
		}

		return bCheck;
	}

	/// <summary>
	/// Checks the held clear ticket count against the run count: at least 1 for x1, at least 5 for
	/// x5. Missing character info returns false.
	/// </summary>
	public bool CheckImmediatelyClearTicketCount(eImmediatelyClearState eType)
	{
		bool bCheck = false;

		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			switch (eType)
			{
				case eImmediatelyClearState.eCount_x1:
					if (characterInfo.GetWorthesItemCount(eEquipType.ImmediatelyClearTicket) >= 1)
					{
						bCheck = true;
					}
					break;
				case eImmediatelyClearState.eCount_x5:
					if (characterInfo.GetWorthesItemCount(eEquipType.ImmediatelyClearTicket) >= 5)
					{
						bCheck = true;
					}
					break;
			}
		}
		else { }

		return bCheck;
	}

	/// <summary>
	/// Reads one ticket flag from the registry entry for the selected character slot, 0 to 5. A
	/// failed load, an unlisted bonus type or another slot ID returns false.
	/// </summary>
	public bool CheckIncreaseTicket(eBonusType eType)
	{
		bool bCheck = false;

		CStageConsumItemState save_data = new CStageConsumItemState();

		switch (EodDataManager.Get.SelectCharacterID)
		{
			case 0:
				if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot0_Class, save_data, eClass.None))
				{
					switch (eType)
					{
						case eBonusType.ITEM:
							bCheck = save_data.bItem;
							break;
						case eBonusType.EXP:
							bCheck = save_data.bExp;
							break;
						case eBonusType.GOLD:
							bCheck = save_data.bGold;
							break;
					}
				}
				else
				{
					bCheck = false;
				}
				break;
			case 1:
				if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot1_Class, save_data, eClass.None))
				{
					switch (eType)
					{
						case eBonusType.ITEM:
							bCheck = save_data.bItem;
							break;
						case eBonusType.EXP:
							bCheck = save_data.bExp;
							break;
						case eBonusType.GOLD:
							bCheck = save_data.bGold;
							break;
					}
				}
				else
				{
					bCheck = false;
				}
				break;
			case 2:
				if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot2_Class, save_data, eClass.None))
				{
					switch (eType)
					{
						case eBonusType.ITEM:
							bCheck = save_data.bItem;
							break;
						case eBonusType.EXP:
							bCheck = save_data.bExp;
							break;
						case eBonusType.GOLD:
							bCheck = save_data.bGold;
							break;
					}
				}
				else
				{
					bCheck = false;
				}
				break;
			case 3:
				if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot3_Class, save_data, eClass.None))
				{
					switch (eType)
					{
						case eBonusType.ITEM:
							bCheck = save_data.bItem;
							break;
						case eBonusType.EXP:
							bCheck = save_data.bExp;
							break;
						case eBonusType.GOLD:
							bCheck = save_data.bGold;
							break;
					}
				}
				else
				{
					bCheck = false;
				}
				break;
			case 4:
				if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot4_Class, save_data, eClass.None))
				{
					switch (eType)
					{
						case eBonusType.ITEM:
							bCheck = save_data.bItem;
							break;
						case eBonusType.EXP:
							bCheck = save_data.bExp;
							break;
						case eBonusType.GOLD:
							bCheck = save_data.bGold;
							break;
					}
				}
				else
				{
					bCheck = false;
				}
				break;
			case 5:
				if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot5_Class, save_data, eClass.None))
				{
					switch (eType)
					{
						case eBonusType.ITEM:
							bCheck = save_data.bItem;
							break;
						case eBonusType.EXP:
							bCheck = save_data.bExp;
							break;
						case eBonusType.GOLD:
							bCheck = save_data.bGold;
							break;
					}
				}
				else
				{
					bCheck = false;
				}
				break;
		}

		return bCheck;
	}

	/// <summary>
	/// Checks that an elite stage has at least tryCount plays left, e.g. 3 remaining passes for 1
	/// and fails for 5. Other modes, and elite stages with no record, return true.
	/// </summary>
	public bool CheckStagelimiteCount(int tryCount)
	{
		bool bCheck = true;

		switch (m_eStageType)
		{
			case eInGameMode.EliteDungeon:
				{
					CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
					if (characterInfo != null)
					{
						EliteStage estage = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_GeneralTypeCode);
						if (estage != null)
						{
							StageInfo sInfo = characterInfo.FindEliteStage(estage.actNumber, estage.stageNumberInAct);
							if (sInfo != null)
							{
								if (sInfo.remainPlayCount < tryCount)
								{
									bCheck = false;
								}
							}
							else { }
						}
						else { }
					}
					else { }
				}
				break;
		}

		return bCheck;
	}

	/// <summary>
	/// Blocks another play-limit reset once the stage's resetCount reaches the value stored under
	/// this DefaultValue key; other modes and missing data allow it.
	/// </summary>
	public bool CheckEliteStageEntranceInitState()
	{
		bool bCheck = true;

		switch (m_eStageType)
		{
			case eInGameMode.EliteDungeon:
				{
					CharacterInfo ch_info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
					if (ch_info != null)
					{
						EliteStage eliteStage = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_GeneralTypeCode);
						if (eliteStage != null)
						{
							StageInfo sInfo = ch_info.FindEliteStage(eliteStage.actNumber, eliteStage.stageNumberInAct);
							if (sInfo != null)
							{
								// The number is a key into the DefaultValue table; its value is
								// the reset ceiling, compared with resetCount.
								DefaultValue dfInfo = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014011);
								if (dfInfo != null)
								{
									if (sInfo.resetCount >= (Int32)dfInfo.value)
									{
										bCheck = false;
									}
								}
							}
							else { }
						}
						else { }
					}
					else { }
				}
				break;
			case eInGameMode.NormalDungeon:
			case eInGameMode.Rift:
			case eInGameMode.Transcendent:
			case eInGameMode.Weekly:
			case eInGameMode.Adventure:
				bCheck = true;
				break;
		}

		return bCheck;
	}

	/// <summary>
	/// Returns false when an elite stage still has plays left, true when none remain or for any
	/// other mode. OnClickInitEntranceCountOk uses it to refuse a reset while plays remain.
	/// </summary>
	public bool CheckRemainedEntranceCount()
	{
		bool bCheck = true;

		switch (m_eStageType)
		{
			case eInGameMode.EliteDungeon:
				{
					CharacterInfo ch_info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
					if (ch_info != null)
					{
						EliteStage eliteStage = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_GeneralTypeCode);
						if (eliteStage != null)
						{
							StageInfo sInfo = ch_info.FindEliteStage(eliteStage.actNumber, eliteStage.stageNumberInAct);
							if (sInfo != null)
							{
								if (sInfo.remainPlayCount > 0)
								{
									bCheck = false;
								}
							}
							else { }
						}
						else { }
					}
					else { }
				}
				break;
			case eInGameMode.NormalDungeon:
			case eInGameMode.Rift:
			case eInGameMode.Transcendent:
			case eInGameMode.Weekly:
			case eInGameMode.Adventure:
				bCheck = true;
				break;
		}

		return bCheck;
	}

	/// <summary>
	/// Same result as CheckRemainedEntranceCount: false while the elite stage has plays left. The
	/// DefaultValue lookup does not affect the return value.
	/// </summary>
	public bool CheckEliteStageEntranceCountState()
	{
		bool bCheck = true;

		switch (m_eStageType)
		{
			case eInGameMode.EliteDungeon:
				{
					CharacterInfo ch_info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
					if (ch_info != null)
					{
						EliteStage eliteStage = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_GeneralTypeCode);
						if (eliteStage != null)
						{
							StageInfo sInfo = ch_info.FindEliteStage(eliteStage.actNumber, eliteStage.stageNumberInAct);
							if (sInfo != null)
							{
								int nColNumber = 0;
								DefaultValue dfInfo = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1007001);
								if (dfInfo != null)
								{
									nColNumber = (Int32)dfInfo.value;
								}

								if (sInfo.remainPlayCount > 0)
								{
									bCheck = false;
								}
							}
							else { }
						}
						else { }
					}
					else { }
				}
				break;
			case eInGameMode.NormalDungeon:
			case eInGameMode.Rift:
			case eInGameMode.Transcendent:
			case eInGameMode.Weekly:
			case eInGameMode.Adventure:
				bCheck = true;
				break;
		}

		return bCheck;
	}

	/// <summary>
	/// Gem price of the next reset is the DefaultValue unit price times (resetCount + 1). For
	/// example, if that table value were 50, a stage already reset twice would cost 150. With no
	/// table row the price is 0.
	/// </summary>
	public int GetEliteStageEntranceCountInitPrice()
	{
		int resetCount = 0;
		int resultGemPrice = 0;

		CharacterInfo ch_info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (ch_info != null)
		{
			EliteStage eliteStage = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_GeneralTypeCode);
			if (eliteStage != null)
			{
				StageInfo sInfo = ch_info.FindEliteStage(eliteStage.actNumber, eliteStage.stageNumberInAct);
				if (sInfo != null)
				{
					resetCount = sInfo.resetCount;
				}
				else { }
			}
			else { }
		}
		else { }

		DefaultValue dfInfo = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1000011);
		if (dfInfo != null)
		{
			resultGemPrice = (Int32)dfInfo.value * (resetCount + 1);
		}

		return resultGemPrice;
	}

	#endregion

	#region 문자열 이벤트 함수

	/// <summary>
	/// Callback for the "not enough entry cost" message; it has no further action.
	/// </summary>
	private void OnMessageOk()
	{

	}

	#endregion

	#region 이벤트 처리 함수들

	/// <summary>
	/// Handles the item ticket checkbox. It reverts a check when no ticket is held, saves the
	/// result and notifies the listener.
	/// </summary>
	public void OnCheckboxItemDouble()
	{
		// Multi-finger touches are ignored here and in the other handlers, so pinch gestures do
		// not toggle anything.
		if (Input.touchCount > 1) return;

		SetOneTimeItemDesc(eEquipType.ItemIncreaseTicket);

		CharacterInfo ch_info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		// A check without a held ticket is undone before saving, so the registry never stores a
		// choice the player cannot pay for.
		if (m_CheckboxItemDouble.value == true && ch_info.GetWorthesItemCount(eEquipType.ItemIncreaseTicket) < 1)
		{
			m_CheckboxItemDouble.value = false;
		}

		SaveIncreaseTicketReg(eEquipType.ItemIncreaseTicket, m_CheckboxItemDouble.value);

		if (OnItemDouble != null) OnItemDouble(m_CheckboxItemDouble.value);
	}

	/// <summary>
	/// Like the item handler, but it also recomputes the experience ticket amount and the
	/// experience label before saving.
	/// </summary>
	public void OnCheckboxExpDouble()
	{
		if (Input.touchCount > 1) return;

		SetOneTimeItemDesc(eEquipType.ExpIncreaseTicket);

		CharacterInfo ch_info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (m_CheckboxExpDouble.value == true && ch_info.GetWorthesItemCount(eEquipType.ExpIncreaseTicket) < 1)
		{
			m_CheckboxExpDouble.value = false;
		}

		// The order matters: the ticket amount must be recomputed before SetStageAddPointText
		// reads it.
		SetUsedIncreaseTicketPoint(m_CheckboxExpDouble.value, eEquipType.ExpIncreaseTicket);
		SetStageAddPointText(eEquipType.ExpIncreaseTicket);
		SaveIncreaseTicketReg(eEquipType.ExpIncreaseTicket, m_CheckboxExpDouble.value);

		if (OnExpDouble != null) OnExpDouble(m_CheckboxExpDouble.value);
	}

	/// <summary>
	/// Gold counterpart of OnCheckboxExpDouble, updating the gold amount and label.
	/// </summary>
	public void OnCheckboxGoldDouble()
	{
		if (Input.touchCount > 1) return;

		SetOneTimeItemDesc(eEquipType.GoldIncreaseTicket);

		CharacterInfo ch_info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (m_CheckboxGoldDouble.value == true && ch_info.GetWorthesItemCount(eEquipType.GoldIncreaseTicket) < 1)
		{
			m_CheckboxGoldDouble.value = false;
		}

		SetUsedIncreaseTicketPoint(m_CheckboxGoldDouble.value, eEquipType.GoldIncreaseTicket);
		SetStageAddPointText(eEquipType.GoldIncreaseTicket);
		SaveIncreaseTicketReg(eEquipType.GoldIncreaseTicket, m_CheckboxGoldDouble.value);

		if (OnGoldDouble != null) OnGoldDouble(m_CheckboxGoldDouble.value);
	}

	/// <summary>
	/// Reverts a check when the character's gold is below this stage's auto-connection skill cost,
	/// then saves the result per mode and notifies the listener.
	/// </summary>
	public void OnCheckboxAutoConnectionSkill()
	{
		if (Input.touchCount > 1) return;

		SetContinueSkillDesc();

		CharacterInfo ch_info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (m_CheckboxAutoSkill.value == true && ch_info.GetWorthesItemCount(eEquipType.Gold) < EodDataManager.Get.GetStageAutoConnectingSkillGold(m_eStageType, m_GeneralTypeCode))
		{
			m_CheckboxAutoSkill.value = false;
		}

		SaveAutoConnectionSkillReg(m_CheckboxAutoSkill.value);

		if (OnAutoSkill != null) OnAutoSkill(m_CheckboxAutoSkill.value);
	}

	/// <summary>
	/// Saves the auto skill checkbox state into the per-slot registry entry and notifies the
	/// listener with it.
	/// </summary>
	public void OnCheckboxAutoSkill()
	{
		if (Input.touchCount > 1) return;

		SetOneTimeItemDesc(eEquipType.none);

		if (m_CheckboxAutoSkill.value)
		{
			m_CheckboxAutoSkill.value = true;
			SaveAutoSkillReg(m_CheckboxAutoSkill.value);
		}
		else
		{
			m_CheckboxAutoSkill.value = false;
			SaveAutoSkillReg(m_CheckboxAutoSkill.value);
		}

		if (OnAutoSkill != null) OnAutoSkill(m_CheckboxAutoSkill.value);
	}

	/// <summary>
	/// Leaves the current UI state through the state manager.
	/// </summary>
	private void OnCancel()
	{
		if (Input.touchCount > 1) return;

		EodStateManager.Get.OutState();
	}

	/// <summary>
	/// Start button. It checks the entry cost, the elite remaining plays and then the inventory
	/// space. Each failed check shows a message and stops.
	/// </summary>
	private void OnClickStart()
	{
		if (Input.touchCount > 1) return;

		// Entry cost is compared with the scene manager's current count; e.g. 4 held against a
		// cost of 6 shows the message.
		if (EodSceneManager.Get.GetEntryCostCount() < m_EntryCostAmount)
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(7), new System.Action(this.OnMessageOk), null, null);
			return;
		}

		if (!CheckStagelimiteCount(1))
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(236), null, null, null);
			return;
		}

		var chInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		var message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(229);

		// A true result starts the stage at once; otherwise starting is left to the callback
		// handed to CheckInventoryOverflow.
		if (chInfo.CheckInventoryOverflow(CharacterInfo.InventoryCheckMinimum, message, OnMessageStartStage))
		{
			OnMessageStartStage();
		}
	}

	/// <summary>
	/// Restores the normal camera culling and records the act as last played before handing control
	/// to the OnEventStartStage listener.
	/// </summary>
	private void OnMessageStartStage()
	{
		EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Orginal);
		EodDataManager.Get.m_LastPlayAct = m_ActNo;

		if (OnEventStartStage != null) OnEventStartStage();
	}

	/// <summary>
	/// Starts continuous battle for this stage through its manager, passing the same start
	/// callback.
	/// </summary>
	public void OnClickContinuousBattle()
	{
		if (Input.touchCount > 1) return;

		EodContinuousBattleManager.Get.StartGamePlay(m_GeneralTypeCode, m_eStageType, OnEventStartStage);
	}

	public void OnCloseRewardItemInfo()
	{

	}

	/// <summary>
	/// Claims the act repetition reward through the protocol for the current mode. It is ignored
	/// while a tutorial step is in progress, and weekly and other modes send nothing.
	/// </summary>
	public void OnClickStageActRepetitionReward()
	{
		if (Input.touchCount > 1) return;

		if (EodTutorialManager.Get.m_nowProgressTutorialData != null) return;

		if (m_eStageType == eInGameMode.NormalDungeon)
		{	
			SendNetworkEventRewardStageNormalInActRepetition();

		}
		else if (m_eStageType == eInGameMode.EliteDungeon)
		{
			SendNetworkEventRewardStageEliteInActRepetition();
		}
	}

	/// <summary>
	/// Single immediate clear. It needs a clear ticket, a qualifying clear record, the entry cost
	/// and one elite play, then sends the normal or elite request after the inventory check.
	/// </summary>
	public void OnClickImmediatelyClearX1()
	{
		if (Input.touchCount > 1) return;

		if (m_eStageType == eInGameMode.Weekly)
		{
			// 주간 던전일 경우 즉시 클리어는 안된다!
			return;
		}

		if (CheckImmediatelyClearTicketCount(eImmediatelyClearState.eCount_x1) && CheckStageImmediatelyClearState())
		{
			if (EodSceneManager.Get.GetEntryCostCount() < m_EntryCostAmount)
			{
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(7), new System.Action(this.OnMessageOk), null, null);
				return;
			}
			if (!CheckStagelimiteCount(1))
			{
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(236), null, null, null);
				return;
			}

			var chInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

			// Recorded before sending, because the transfer and complete callbacks read it to pick
			// the run count.
			m_eImmediatelyClearType = eImmediatelyClearState.eCount_x1;

			if (m_eStageType == eInGameMode.NormalDungeon)
			{
				var message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(229);
				// The send method doubles as the inventory overflow callback, so the request goes
				// out at once or after the player confirms.
				if (chInfo.CheckInventoryOverflow(CharacterInfo.InventoryCheckMinimum, message, SendNetworkClearStageImmediatelyNormal))
				{
					SendNetworkClearStageImmediatelyNormal();
				}
			}
			else if (m_eStageType == eInGameMode.EliteDungeon)
			{
				var message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(229);
				if (chInfo.CheckInventoryOverflow(CharacterInfo.InventoryCheckMinimum, message, SendNetworkClearStageImmediatelyElite))
				{
					SendNetworkClearStageImmediatelyElite();
				}
			}
		}
		else
		{
			// Failing the ticket or clear-record check leaves no run count pending.
			m_eImmediatelyClearType = eImmediatelyClearState.eNone;
		}
	}

	/// <summary>
	/// Five-run immediate clear; same flow as the x1 handler with five tickets, five elite plays
	/// and five times the entry cost.
	/// </summary>
	public void OnClickImmediatelyClearX5()
	{
		if (Input.touchCount > 1) return;

		if (m_eStageType == eInGameMode.Weekly)
		{
			// 주간 던전일 경우 즉시 클리어는 안된다!
			return;
		}

		if (CheckImmediatelyClearTicketCount(eImmediatelyClearState.eCount_x5) && CheckStageImmediatelyClearState())
		{
			// Cost check scales with the run count, e.g. a cost of 6 needs 30.
			if (EodSceneManager.Get.GetEntryCostCount() < m_EntryCostAmount * 5)
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(7), new System.Action(this.OnMessageOk), null, null);
				return;
			}

			if (!CheckStagelimiteCount(5))
			{
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(236), null, null, null);
				return;
			}

			var chInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

			m_eImmediatelyClearType = eImmediatelyClearState.eCount_x5;

			if (m_eStageType == eInGameMode.NormalDungeon)
			{
				var message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(229);
				if (chInfo.CheckInventoryOverflow(CharacterInfo.InventoryCheckMinimum, message, SendNetworkClearStageImmediatelyNormal))
				{
					SendNetworkClearStageImmediatelyNormal();
				}
			}
			else if (m_eStageType == eInGameMode.EliteDungeon)
			{
				var message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(229);
				if (chInfo.CheckInventoryOverflow(CharacterInfo.InventoryCheckMinimum, message, SendNetworkClearStageImmediatelyElite))
				{
					SendNetworkClearStageImmediatelyElite();
				}
			}
		}
		else
		{
			m_eImmediatelyClearType = eImmediatelyClearState.eNone;
		}
	}

	/// <summary>
	/// Opens the elite play-limit reset popup only when the reset ceiling is not reached and no
	/// plays remain, showing a message otherwise.
	/// </summary>
	public void OnClickEliteStageInitButton()
	{
		if (Input.touchCount > 1) return;

		if (!CheckEliteStageEntranceInitState())
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(246), null, null, null);
			return;
		}

		if (!CheckEliteStageEntranceCountState())
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(243), null, null, null);
			return;
		}

		ActiveEliteStageInitLimitCountPopup(true);
		m_eliteStageInitLimitCountPopup.SetEodUIEliteStageInitLimitCountPopup(m_GeneralTypeCode);
	}

	/// <summary>
	/// Confirms the reset. It re-checks that no plays remain, closes the popup and sends the reset
	/// request.
	/// </summary>
	public void OnClickInitEntranceCountOk()
	{
		if (!CheckRemainedEntranceCount())
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(243), null, null, null);
			return;
		}

		ActiveEliteStageInitLimitCountPopup(false);

		// 서버에 Reset정보를 보낸다.
		SendNetworkResetPlayCountStageEliteEvent();
	}

	public void OnClickInitEntranceCountCancel()
	{
		ActiveEliteStageInitLimitCountPopup(false);
	}

	/// <summary>
	/// Opens the guidebook and links the category key for normal, elite or weekly stages; other
	/// modes open it without a category.
	/// </summary>
	public void OnClickGuide()
	{
		if (Input.touchCount > 1) return;

        var ui = EodUIManager.Get.GenerateUIUnit("Guidebook", null) as EodUIGuidebook;
		if (ui != null)
		{
			EodStateManager.Get.InState(eStatePosition.Guidebook);
			ui.SetVisible(true);

			if (m_eStageType == eInGameMode.NormalDungeon)
			{
				ui.LinkGuideCatagory(1003001);
			}
			else if (m_eStageType == eInGameMode.EliteDungeon)
			{
				ui.LinkGuideCatagory(1003002);
			}
            else if (m_eStageType == eInGameMode.Weekly)
            {
                ui.LinkGuideCatagory(1003003);
            }
		}
	}

	/// <summary>
	/// Opens the goods shop on the gem tab; offered after a reset fails for one result code in the
	/// lobby.
	/// </summary>
	private void OnConnectStore()
	{
        var ui = EodUIManager.Get.GenerateUIUnit("GoodsShop", null) as EodUIGoodsShop;
        if (ui != null)
        {
            EodStateManager.Get.InState(eStatePosition.GoodsShop);
            ui.SetVisible(true);
            ui.SetGoodsType(EodUIGoodsShop.eGoodsType.Gem);
        }
    }

	#endregion

	#region 네트워크 이벤트

	/// <summary>
	/// Shows a blocking waiting UI, then attaches the request and response callbacks before
	/// Transfer so neither can be missed.
	/// </summary>
	private void SendNetworkResetPlayCountStageEliteEvent()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		resetPlayCountStageEliteEvent = EodNetworkManager.Get.GetEventHandlerTest<ResetPlayCountStageEliteEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GAME_RESET_PLAYCOUNT_STAGE_ELITE);
		resetPlayCountStageEliteEvent.OnTransfer = OnTransferResetPlayCountStageEliteEvent;
		resetPlayCountStageEliteEvent.OnComplete = OnCompleteResetPlayCountStageEliteEvent;
		resetPlayCountStageEliteEvent.Transfer();
	}

	/// <summary>
	/// Fills the reset request from the saved auto-login number, the selected character and the
	/// stage code.
	/// </summary>
	private void OnTransferResetPlayCountStageEliteEvent(PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageElite.Request request)
	{
		CAutoLoginAccount save_data = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, save_data, eClass.None))
		{
			// UInt64.Parse throws if the stored string is not a valid unsigned 64-bit number; if
			// the load fails, the number keeps the request's default.
			request.authenticationNumber = UInt64.Parse(save_data.strAutoLoginNumber);
		}
		else { }

		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			request.characterId = characterInfo.CharacterID;
		}
		else { }

		request.stageCode = m_GeneralTypeCode;
	}

	/// <summary>
	/// Applies a reset. It sets remaining plays to the DefaultValue count, stores the server's
	/// resetCount, deducts gems and refreshes the clear buttons. Failure codes show messages. The
	/// waiting UI is removed in every path.
	/// </summary>
	private void OnCompleteResetPlayCountStageEliteEvent(Int32 result, PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageElite.Response response)
	{
		if (response != null)
		{
			// Price is computed before resetCount is overwritten, so the charge matches the count
			// the reset was bought at; e.g. with one prior reset it uses (1 + 1) × unit price.
			int resetPrice = GetEliteStageEntranceCountInitPrice();
			int resetCount = 0;
			DefaultValue dfInfo = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1007001);
			if (dfInfo != null)
			{
				resetCount = (Int32)dfInfo.value;
				// The local variable holds the DefaultValue play count, not a reset count; it
				// becomes the stage's new remaining plays.
				SetEliteStageLimitCount(resetCount);
			}

			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characterInfo != null)
			{
				EliteStage eliteStage = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_GeneralTypeCode);
				if (eliteStage != null)
				{
					StageInfo sInfo = characterInfo.FindEliteStage(eliteStage.actNumber, eliteStage.stageNumberInAct);
					if (sInfo != null)
					{
						sInfo.resetCount = response.resetCount;
						m_labelEliteStageRemainedCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21281), sInfo.remainPlayCount);
					}
					else { }
				}
				else { }

				// Gems are deducted locally by the computed price; the response itself is not read
				// for a gem balance.
				characterInfo.AddWorthesItemCount(eEquipType.Gem, -resetPrice, false);
				// Remaining plays changed, so the immediate-clear buttons are re-evaluated against
				// the new limit.
				SetImmediatelyClearTicket();
				
				AnalyticsManager.Instance.LogGemToResetHardDungeon(resetPrice, characterInfo.Level, characterInfo.GuardianLevel);

				EodDataManager.Get.UpdateWorthesTween();
			}
			else { }
		}
		else
		{
			// A null response is treated as failure and the result code selects the message; codes
			// not listed show nothing.
			switch (result)
			{
                case 10301:
					break;
                case 2342:
					{
						EodStateManager.Get.InState(eStatePosition.OkMessageButton);
						EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(244), null, null, null);
					}
					break;
                case 2346:
					{
						EodStateManager.Get.InState(eStatePosition.OkMessageButton);
						EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(243), null, null, null);
					}
					break;
                case 2041:
					{
						if (EodSceneManager.Get.m_eInGameMode == eInGameMode.Lobby)
						{
							EodStateManager.Get.InState(eStatePosition.OkMessageButton);
							EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(337), new Action(OnConnectStore), null, null);
						}
						else
						{
							EodStateManager.Get.InState(eStatePosition.OkMessageButton);
							EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(245), null, null, null);
						}
					}
					break;
			}
		}

		// Reached on success and failure alike, so the waiting UI never stays up after a reply.
		EodUIManager.Get.RemoveWaitingUI();
	}

	// 즉시 클리어 네트워크
	#region 일반 던젼

	private void SendNetworkClearStageImmediatelyNormal()
	{
		// Same send pattern as the reset request, for the normal immediate-clear protocol.
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		clearStageImmediatelyNormalEvent = EodNetworkManager.Get.GetEventHandlerTest<ClearStageImmediatelyNormalEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GAME_CLEAR_STAGE_IMMEDIATELY_NORMAL);
		clearStageImmediatelyNormalEvent.OnTransfer = OnTransferClearStageImmediatelyNormal;
		clearStageImmediatelyNormalEvent.OnComplete = OnCompleteClearStageImmediatelyNormal;
		clearStageImmediatelyNormalEvent.Transfer();
	}

	/// <summary>
	/// Builds the normal immediate-clear request: credentials, character, stage code, run count and
	/// the codes of the increase tickets saved as checked for this mode.
	/// </summary>
	private void OnTransferClearStageImmediatelyNormal(PelveBex.EvilOfDarkness.Protocol.Game.ClearStageImmediatelyNormal.Request request)
	{
		CAutoLoginAccount save_data = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, save_data, eClass.None))
		{
			request.authenticationNumber = UInt64.Parse(save_data.strAutoLoginNumber);
		}
		else { }

		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			request.characterId = characterInfo.CharacterID;
		}
		else { }

		int nCompleteCount = 0;
		// Maps the pending clear type to a run count: x1 gives 1, x5 gives 5, anything else 0.
		nCompleteCount = m_eImmediatelyClearType == eImmediatelyClearState.eCount_x1 ? 1 : nCompleteCount;
		nCompleteCount = m_eImmediatelyClearType == eImmediatelyClearState.eCount_x5 ? 5 : nCompleteCount;

		// Ticket codes are added in the order item, experience, gold, only for tickets saved as
		// checked.
		List<int> applyEnchanteList = new List<int>();
		if (EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.ITEM, false))
		{
			applyEnchanteList.Add((Int32)characterInfo.GetWorthesType(eEquipType.ItemIncreaseTicket).GeneralTypeCode);
		}

		if (EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.EXP, false))
		{
			applyEnchanteList.Add((Int32)characterInfo.GetWorthesType(eEquipType.ExpIncreaseTicket).GeneralTypeCode);
		}

		if (EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.GOLD, false))
		{
			applyEnchanteList.Add((Int32)characterInfo.GetWorthesType(eEquipType.GoldIncreaseTicket).GeneralTypeCode);
		}

		request.stageCode = m_GeneralTypeCode;
		request.completeCount = nCompleteCount;
		request.applyEnchantedEffects = applyEnchanteList.ToArray();

		PelveBex.Debugging.Trace.WriteLine("UIStageInformationPopup::OnTransferClearStageImmediatelyNormal : " + request.completeCount);
		if (request.applyEnchantedEffects != null)
		{
			foreach (Int32 item in request.applyEnchantedEffects) {
				PelveBex.Debugging.Trace.WriteLine("UIStageInformationPopup::OnTransferClearStageImmediatelyNormal - applyEnchantedEffects : " + item);
			}
		}
	}

	/// <summary>
	/// Applies a successful normal immediate clear to the cached character, consumes tickets,
	/// credits rewards, updates quests and opens the result popup. Non-success results do nothing
	/// beyond removing the waiting UI.
	/// </summary>
	private void OnCompleteClearStageImmediatelyNormal(Int32 result, PelveBex.EvilOfDarkness.Protocol.Game.ClearStageImmediatelyNormal.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();

		switch (result)
		{
			case PelveBex.EvilOfDarkness.Result.Common.SUCCESS:
				{
					if (response != null)
					{
						StringBuilder ResponseAct = new StringBuilder();
						ResponseAct.AppendLine("response.actNumber : " + response.actNumber);
						ResponseAct.AppendLine("response.actRepeatCount : " + response.actRepeatCount);
						ResponseAct.AppendLine("response.admission : " + response.admission);
						ResponseAct.AppendLine("response.admissionRechargeDateTime : " + response.admissionRechargeDateTime);
						ResponseAct.AppendLine("response.experience : " + response.experience);
						PelveBex.Debugging.Trace.WriteLine("UIStageInformationPopup::OnCompleteClearStageImmediatelyNormal - response : " + ResponseAct.ToString());

						CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

						// 즉시 클리어 전 경험치 정보
						PreviousExperienceInfo previousExpInfo = new PreviousExperienceInfo(characterInfo.Level, characterInfo.GuardianLevel, characterInfo.Experience, characterInfo.GuardianExperience);

						// The snapshot above must be taken before this call so the result popup
						// can show the state before the experience gain.
						characterInfo.AddExperienceValue(response.experience);

						// Entry recharge time, server time and entry count come straight from the
						// response.
						characterInfo.AdmissionRechargeDateTime = response.admissionRechargeDateTime;
						EodGameManager.Get.ServerdateTime = response.nowTime;
						characterInfo.AddWorthesItemCount(eEquipType.Entrance, response.admission, true);
						characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
						characterInfo.noticeStateInfo.UpdateLobbyNotice();
						characterInfo.StageNormalInfoData.lastPlayedActNormal = m_ActNo;
						characterInfo.StageNormalInfoData.lastPlayedStageNumberInActNormal = m_StageNumberInAct;
						// The act repetition count from the server replaces the local one, so the
						// repetition reward bar matches the server after the clear.
						characterInfo.StageActRewardInfo.RefeatCount = response.actRepeatCount;

						// One clear ticket is consumed per run, 1 or 5.
						Int32 nReduceCount = 0;
						nReduceCount = m_eImmediatelyClearType == eImmediatelyClearState.eCount_x1 ? 1 : nReduceCount;
						nReduceCount = m_eImmediatelyClearType == eImmediatelyClearState.eCount_x5 ? 5 : nReduceCount;
						characterInfo.AddWorthesItemCount(eEquipType.ImmediatelyClearTicket, -nReduceCount, false);

						#region 퀘스트 갱신
						if (EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.ITEM, false) ||
							EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.EXP, false) ||
							EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.GOLD, false) )
						{
							EodQuestManager.Get.SetState(eQuestKindType.IncreaseTicketUse, EodQuestEvent.eQuestState.Completed);
						}
						#endregion

						// Each checked increase ticket is listed for the popup and then consumed
						// once per run.
						List<ItemInfo> m_bonusTicketsForReward = new List<ItemInfo>();
						if (EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.ITEM, false))
						{
							ItemInfo itemInfo = new ItemInfo();
							Item item = EodGameDatascriptManager.Get.ItemTable.GetItemType(eEquipType.ItemIncreaseTicket);
							if (item != null)
							{
								itemInfo.GeneralTypeCode = item.generalTypeCode;
								itemInfo.EquipType = item.equipType;
								Int32 nCurCount = characterInfo.GetWorthesItemCount(item.equipType);
								// The listed count is the smaller of the runs and the tickets held
								// before deduction; e.g. 5 runs with 3 experience tickets lists 3.
								itemInfo.Count = nReduceCount > nCurCount ? nCurCount : nReduceCount;
								m_bonusTicketsForReward.Add(itemInfo);
							}
							// Deduction uses the full run count even when fewer tickets are held.
							characterInfo.AddWorthesItemCount(eEquipType.ItemIncreaseTicket, -nReduceCount, false);
						}

						if (EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.EXP, false))
						{
							ItemInfo itemInfo = new ItemInfo();
							Item item = EodGameDatascriptManager.Get.ItemTable.GetItemType(eEquipType.ExpIncreaseTicket);
							if (item != null)
							{
								itemInfo.GeneralTypeCode = item.generalTypeCode;
								itemInfo.EquipType = item.equipType;
								Int32 nCurCount = characterInfo.GetWorthesItemCount(item.equipType);
								itemInfo.Count = nReduceCount > nCurCount ? nCurCount : nReduceCount;
								m_bonusTicketsForReward.Add(itemInfo);
							}
							characterInfo.AddWorthesItemCount(eEquipType.ExpIncreaseTicket, -nReduceCount, false);
						}

						if (EodDataManager.Get.CheckIncreaseTicket( m_eStageType, eBonusType.GOLD, false))
						{
							ItemInfo itemInfo = new ItemInfo();
							Item item = EodGameDatascriptManager.Get.ItemTable.GetItemType(eEquipType.GoldIncreaseTicket);
							if (item != null)
							{
								itemInfo.GeneralTypeCode = item.generalTypeCode;
								itemInfo.EquipType = item.equipType;
								Int32 nCurCount = characterInfo.GetWorthesItemCount(item.equipType);
								itemInfo.Count = nReduceCount > nCurCount ? nCurCount : nReduceCount;
								m_bonusTicketsForReward.Add(itemInfo);
							}
							characterInfo.AddWorthesItemCount(eEquipType.GoldIncreaseTicket, -nReduceCount, false);
						}

						// Sums only gold credited from worth rewards for the popup and analytics;
						// e.g. two runs each granting 1,000 gold total 2,000.
						Int32 nTotalRewardPoint = 0;
						if (response.rewards != null)
						{
							foreach (Reward rewardItem in response.rewards)
							{
								if (rewardItem.rewardEquipments != null)
								{
									foreach (EquipmentItem worthItem in rewardItem.rewardEquipments)
									{
										ItemInfo itemInfo = new ItemInfo(worthItem, null, true);
										itemInfo.IsNewItem = true;
									}
								}

								if (rewardItem.rewardWorthes != null)
								{
									foreach (Worth worthItem in rewardItem.rewardWorthes)
									{
										// The worth is added to the character first; its returned
										// ItemInfo tells whether the credit was gold.
										ItemInfo itemInfo = characterInfo.AddWorthesItemCount(worthItem.worthCode, worthItem.amount, false);
										if (itemInfo.EquipType == eEquipType.Gold)
										{
											nTotalRewardPoint += worthItem.amount;
										}
									}
								}
							}

							// Equips skills unlocked by any level gained, judged from the level
							// recorded before the clear.
							CheckSkillOpen(EodDataManager.Get.BeforeCharacterLevel);
							CreateImmediatelyClearRewardPopup(response.rewards, m_bonusTicketsForReward, m_eImmediatelyClearType, nTotalRewardPoint, response.experience, previousExpInfo);
						}

						// Dungeon-clear and ticket quests are updated even when the response had
						// no reward list.
						EodQuestManager.Get.CheckDungeonClear(m_GeneralTypeCode);

						#region 퀘스트 갱신
						EodQuestManager.Get.SetState(eQuestKindType.ImmediateCompleteTicket, EodQuestEvent.eQuestState.Completed);
						#endregion

						AnalyticsManager.Instance.LogDungeonGetGold(nTotalRewardPoint, characterInfo.Level, characterInfo.GuardianLevel);
					}
					else { }
				}
				break;
		}
	}

	#endregion

	#region 엘리트 던젼

	private void SendNetworkClearStageImmediatelyElite()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		clearStageImmediatelyEliteEvent = EodNetworkManager.Get.GetEventHandlerTest<ClearStageImmediatelyEliteEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GAME_CLEAR_STAGE_IMMEDIATELY_ELITE);
		clearStageImmediatelyEliteEvent.OnTransfer = OnTransferClearStageImmediatelyElite;
		// Same send pattern for the elite immediate-clear protocol.
		clearStageImmediatelyEliteEvent.OnComplete = OnCompleteClearStageImmediatelyElite;
		clearStageImmediatelyEliteEvent.Transfer();
	}

	/// <summary>
	/// Elite counterpart of the normal transfer callback, without the trace output.
	/// </summary>
	private void OnTransferClearStageImmediatelyElite(PelveBex.EvilOfDarkness.Protocol.Game.ClearStageImmediatelyElite.Request request)
	{
		CAutoLoginAccount save_data = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, save_data, eClass.None))
		{
			request.authenticationNumber = UInt64.Parse(save_data.strAutoLoginNumber);
		}
		else { }

		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			request.characterId = characterInfo.CharacterID;
		}
		else { }

		int nCompleteCount = 0;
		nCompleteCount = m_eImmediatelyClearType == eImmediatelyClearState.eCount_x1 ? 1 : nCompleteCount;
		nCompleteCount = m_eImmediatelyClearType == eImmediatelyClearState.eCount_x5 ? 5 : nCompleteCount;

		List<int> applyEnchanteList = new List<int>();
		if (EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.ITEM, false))
		{
			applyEnchanteList.Add((Int32)characterInfo.GetWorthesType(eEquipType.ItemIncreaseTicket).GeneralTypeCode);
		}

		if (EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.EXP, false))
		{
			applyEnchanteList.Add((Int32)characterInfo.GetWorthesType(eEquipType.ExpIncreaseTicket).GeneralTypeCode);
		}

		if (EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.GOLD, false))
		{
			applyEnchanteList.Add((Int32)characterInfo.GetWorthesType(eEquipType.GoldIncreaseTicket).GeneralTypeCode);
		}

		request.stageCode = m_GeneralTypeCode;
		request.completeCount = nCompleteCount;
		request.applyEnchantedEffects = applyEnchanteList.ToArray();
	}

	/// <summary>
	/// Elite counterpart of the normal completion handler; it also lowers the stage's remaining
	/// plays by the run count.
	/// </summary>
	private void OnCompleteClearStageImmediatelyElite(Int32 result, PelveBex.EvilOfDarkness.Protocol.Game.ClearStageImmediatelyElite.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();

		switch (result)
		{
			case PelveBex.EvilOfDarkness.Result.Common.SUCCESS:
				{
					if (response != null)
					{
						StringBuilder ResponseAct = new StringBuilder();
						ResponseAct.AppendLine("response.actNumber : " + response.actNumber);
						ResponseAct.AppendLine("response.actRepeatCount : " + response.actRepeatCount);
						ResponseAct.AppendLine("response.admission : " + response.admission);
						ResponseAct.AppendLine("response.admissionRechargeDateTime : " + response.admissionRechargeDateTime);
						PelveBex.Debugging.Trace.WriteLine("UIStageInformationPopup::OnCompleteClearStageImmediatelyElite - response : " + ResponseAct.ToString());

						CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

						// 즉시 클리어 전 경험치 정보
						PreviousExperienceInfo previousExpInfo = new PreviousExperienceInfo(characterInfo.Level, characterInfo.GuardianLevel, characterInfo.Experience, characterInfo.GuardianExperience);

						characterInfo.AddExperienceValue(response.experience);

						characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
						characterInfo.noticeStateInfo.UpdateLobbyNotice();
						characterInfo.StageEliteInfoData.lastPlayedActElite = m_ActNo;
						characterInfo.StageEliteInfoData.lastPlayedStageNumberInActElite = m_StageNumberInAct;
						characterInfo.StageActRewardInfo.RefeatCount = response.actRepeatCount;
						characterInfo.AdmissionRechargeDateTime = response.admissionRechargeDateTime;
						EodGameManager.Get.ServerdateTime = response.nowTime;
                        characterInfo.AddWorthesItemCount(eEquipType.Entrance, response.admission, true);

						Int32 nReduceCount = 0;
						nReduceCount = m_eImmediatelyClearType == eImmediatelyClearState.eCount_x1 ? 1 : nReduceCount;
						nReduceCount = m_eImmediatelyClearType == eImmediatelyClearState.eCount_x5 ? 5 : nReduceCount;
						characterInfo.AddWorthesItemCount(eEquipType.ImmediatelyClearTicket, -nReduceCount, false);

						#region 퀘스트 갱신
						if (EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.ITEM, false) ||
							EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.EXP, false) ||
							EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.GOLD, false))
						{
							EodQuestManager.Get.SetState(eQuestKindType.IncreaseTicketUse, EodQuestEvent.eQuestState.Completed);
						}
						#endregion

						EliteStage estage = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_GeneralTypeCode);
						if (estage != null)
						{
							StageInfo sInfo = characterInfo.FindEliteStage(estage.actNumber, estage.stageNumberInAct);
							if (sInfo != null)
							{
								// Remaining plays drop locally by the run count, e.g. 5 remaining
								// after an x5 clear leaves 0.
								sInfo.remainPlayCount = sInfo.remainPlayCount - nReduceCount;
							}
						}

						List<ItemInfo> m_bonusTicketsForReward = new List<ItemInfo>();
						if (EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.ITEM, false))
						{
							ItemInfo itemInfo = new ItemInfo();
							Item item = EodGameDatascriptManager.Get.ItemTable.GetItemType(eEquipType.ItemIncreaseTicket);
							if (item != null)
							{
								itemInfo.GeneralTypeCode = item.generalTypeCode;
								itemInfo.EquipType = item.equipType;
								Int32 nCurCount = characterInfo.GetWorthesItemCount(item.equipType);
								itemInfo.Count = nReduceCount > nCurCount ? nCurCount : nReduceCount;
								m_bonusTicketsForReward.Add(itemInfo);
							}
							characterInfo.AddWorthesItemCount(eEquipType.ItemIncreaseTicket, -nReduceCount, false);
						}

						if (EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.EXP, false))
						{
							ItemInfo itemInfo = new ItemInfo();
							Item item = EodGameDatascriptManager.Get.ItemTable.GetItemType(eEquipType.ExpIncreaseTicket);
							if (item != null)
							{
								itemInfo.GeneralTypeCode = item.generalTypeCode;
								itemInfo.EquipType = item.equipType;
								Int32 nCurCount = characterInfo.GetWorthesItemCount(item.equipType);
								itemInfo.Count = nReduceCount > nCurCount ? nCurCount : nReduceCount;
								m_bonusTicketsForReward.Add(itemInfo);
							}
							characterInfo.AddWorthesItemCount(eEquipType.ExpIncreaseTicket, -nReduceCount, false);
						}

						if (EodDataManager.Get.CheckIncreaseTicket(m_eStageType, eBonusType.GOLD, false))
						{
							ItemInfo itemInfo = new ItemInfo();
							Item item = EodGameDatascriptManager.Get.ItemTable.GetItemType(eEquipType.GoldIncreaseTicket);
							if (item != null)
							{
								itemInfo.GeneralTypeCode = item.generalTypeCode;
								itemInfo.EquipType = item.equipType;
								Int32 nCurCount = characterInfo.GetWorthesItemCount(item.equipType);
								itemInfo.Count = nReduceCount > nCurCount ? nCurCount : nReduceCount;
								m_bonusTicketsForReward.Add(itemInfo);
							}
							characterInfo.AddWorthesItemCount(eEquipType.GoldIncreaseTicket, -nReduceCount, false);
						}

						Int32 nTotalRewardPoint = 0;
						if (response.rewards != null)
						{
							foreach (Reward rewardItem in response.rewards)
							{
								if (rewardItem.rewardEquipments != null)
								{
									foreach (EquipmentItem worthItem in rewardItem.rewardEquipments)
									{
										ItemInfo itemInfo = new ItemInfo(worthItem, null, true);
										itemInfo.IsNewItem = true;
									}
								}

								if (rewardItem.rewardWorthes != null)
								{
									foreach (Worth worthItem in rewardItem.rewardWorthes)
									{
										ItemInfo itemInfo = characterInfo.AddWorthesItemCount(worthItem.worthCode, worthItem.amount, false);
										if (itemInfo.EquipType == eEquipType.Gold)
										{
											nTotalRewardPoint += worthItem.amount;
										}
									}
								}
							}

							CheckSkillOpen(EodDataManager.Get.BeforeCharacterLevel);
							CreateImmediatelyClearRewardPopup(response.rewards, m_bonusTicketsForReward, m_eImmediatelyClearType, nTotalRewardPoint, response.experience, previousExpInfo);
						}

						EodQuestManager.Get.CheckDungeonClear(m_GeneralTypeCode);

						#region 퀘스트 갱신
						EodQuestManager.Get.SetState(eQuestKindType.ImmediateCompleteTicket, EodQuestEvent.eQuestState.Completed);
						#endregion

						AnalyticsManager.Instance.LogDungeonGetGold(nTotalRewardPoint, characterInfo.Level, characterInfo.GuardianLevel);
					}
					else { }
				}
				break;
		}
	}

	#endregion

	// 스테이지 Act 반복 보상 받기
	#region 일반 던젼

	private void SendNetworkEventRewardStageNormalInActRepetition()
	{
		// Same send pattern for the normal act repetition reward protocol.
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		rewardStageNormalInActRepetitionEvent = EodNetworkManager.Get.GetEventHandlerTest<RewardStageNormalInActRepetitionEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GAME_REWARD_STAGE_NORMAL_IN_ACT_REPETITION);
		rewardStageNormalInActRepetitionEvent.OnTransfer = OnTransferRewardStageNormalInActRepetition;
		rewardStageNormalInActRepetitionEvent.OnComplete = OnCompleteRewardStageNormalInActRepetition;
		rewardStageNormalInActRepetitionEvent.Transfer();
	}

	/// <summary>
	/// Fills credentials, character, act number and whether this claim is the first reward. The
	/// character fields are set only when the auto-login entry loads.
	/// </summary>
	private void OnTransferRewardStageNormalInActRepetition(PelveBex.EvilOfDarkness.Protocol.Game.RewardStageNormalInActRepetition.Request request)
	{
		CAutoLoginAccount save_data = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, save_data, eClass.None))
		{
			request.authenticationNumber = UInt64.Parse(save_data.strAutoLoginNumber);

			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
				// The act number is narrowed to a signed byte, so only values from -128 to 127
				// reach the server unchanged.
				request.actNumber = (System.SByte)m_ActNo;
				// The first-reward flag is the inverse of the stored ReceivedFirstReward.
				request.isFirstReward = !characterInfo.StageActRewardInfo.ReceivedFirstReward;
			}
		}
		else { }
	}

	/// <summary>
	/// On success it stores the new repeat count, marks the first reward as received, refreshes the
	/// reward icon, amount and progress, and confirms with a message.
	/// </summary>
	private void OnCompleteRewardStageNormalInActRepetition(Int32 result, PelveBex.EvilOfDarkness.Protocol.Game.RewardStageNormalInActRepetition.Response response)
	{
		switch (result)
		{
			case PelveBex.EvilOfDarkness.Result.Common.SUCCESS:
				{
					if (response != null)
					{
						CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
						PelveBex.EvilOfDarkness.GameDatascript.ActRewardInfo actRwardInfo = EodGameDatascriptManager.Get.ActRewardInfoTable.GetData(m_eStageType, m_ActNo);

						if (actRwardInfo != null)
						{
							// Analytics are logged only for gold claims, meaning the first reward
							// was already received before this reply.
							if (characterInfo.StageActRewardInfo.ReceivedFirstReward)
								AnalyticsManager.Instance.LogRepetDungeonGetGold(actRwardInfo.goldCount, characterInfo.Level, characterInfo.GuardianLevel);
						}

						// The flag is set after the analytics check above; swapping the two would
						// log the first gem claim as gold.
						characterInfo.StageActRewardInfo.RefeatCount = response.repeatCount;
						characterInfo.StageActRewardInfo.ReceivedFirstReward = true;
						SetStageActRepetitionRewardImage();
						SetStageActRepetitionRewardWhelthyCount();
						SetStageActRepetitionRewardCount();

						EodStateManager.Get.InState(eStatePosition.OkMessageButton);
						EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(264), null, null, null);

                        characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                        characterInfo.noticeStateInfo.UpdateLobbyNotice();

						#region 퀘스트 갱신
						EodQuestManager.Get.SetState(eQuestKindType.RepetitionReward, EodQuestEvent.eQuestState.Completed);
						#endregion
					}
					else { }
				}
				break;
		}

		// Removed after success and failure alike.
		EodUIManager.Get.RemoveWaitingUI();
	}

	#endregion

	#region 엘리트 던젼

	/// <summary>
	/// Same send pattern for the elite act repetition reward protocol.
	/// </summary>
	private void SendNetworkEventRewardStageEliteInActRepetition()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		rewardStageEliteInActRepetitionEvent = EodNetworkManager.Get.GetEventHandlerTest<RewardStageEliteInActRepetitionEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GAME_REWARD_STAGE_ELITE_IN_ACT_REPETITION);
		rewardStageEliteInActRepetitionEvent.OnTransfer = OnTransferRewardStageEliteInActRepetition;
		rewardStageEliteInActRepetitionEvent.OnComplete = OnCompleteRewardStageEliteInActRepetition;
		rewardStageEliteInActRepetitionEvent.Transfer();
	}

	private void OnTransferRewardStageEliteInActRepetition(PelveBex.EvilOfDarkness.Protocol.Game.RewardStageEliteInActRepetition.Request request)
	{
		CAutoLoginAccount save_data = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, save_data, eClass.None))
		{
			request.authenticationNumber = UInt64.Parse(save_data.strAutoLoginNumber);

			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
				request.actNumber = (System.SByte)m_ActNo;
				request.isFirstReward = !characterInfo.StageActRewardInfo.ReceivedFirstReward;
			}
		}
		else { }
	}

	/// <summary>
	/// Elite counterpart of the normal repetition reward completion handler.
	/// </summary>
	private void OnCompleteRewardStageEliteInActRepetition(Int32 result, PelveBex.EvilOfDarkness.Protocol.Game.RewardStageEliteInActRepetition.Response response)
	{
		switch (result)
		{
			case PelveBex.EvilOfDarkness.Result.Common.SUCCESS:
				{
					if (response != null)
					{
						CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
						PelveBex.EvilOfDarkness.GameDatascript.ActRewardInfo actRwardInfo = EodGameDatascriptManager.Get.ActRewardInfoTable.GetData(m_eStageType, m_ActNo);

						if (actRwardInfo != null)
						{
							if (characterInfo.StageActRewardInfo.ReceivedFirstReward)
								AnalyticsManager.Instance.LogRepetDungeonGetGold(actRwardInfo.goldCount, characterInfo.Level, characterInfo.GuardianLevel);
						}

						characterInfo.StageActRewardInfo.RefeatCount = response.repeatCount;
						characterInfo.StageActRewardInfo.ReceivedFirstReward = true;
						SetStageActRepetitionRewardImage();
						SetStageActRepetitionRewardWhelthyCount();
						SetStageActRepetitionRewardCount();

						EodStateManager.Get.InState(eStatePosition.OkMessageButton);
						EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(264), null, null, null);

                        characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                        characterInfo.noticeStateInfo.UpdateLobbyNotice();
						#region 퀘스트 갱신
						EodQuestManager.Get.SetState(eQuestKindType.RepetitionReward, EodQuestEvent.eQuestState.Completed);
						#endregion
					}
					else { }
				}
				break;
		}

		EodUIManager.Get.RemoveWaitingUI();
	}

	#endregion

	/// <summary>
	/// Finds active skills whose open level lies between the level before the clear (exclusive) and
	/// the current level (inclusive), then starts equipping them. Nothing happens when the earlier
	/// level was above 10.
	/// </summary>
	private void CheckSkillOpen(int beforeLevel)
	{
        if (10 < beforeLevel) return;

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo == null) return;

        // 플레이어의 캐릭터 클래스의 스킬정보를 얻어온다.
        var skills = EodGameDatascriptManager.Get.SkillTable.GetSkillsInGroup(characterInfo.GeneralTypeCode, PelveBex.EvilOfDarkness.TableEnum.eSkillType.Active);

        // 스킬레벨에 맞는 스킬데이터 테이블 정보를 만든다.
        List<Skill> newSkills = skills.FindAll(i => beforeLevel < i.openLevel && i.openLevel <= (int)characterInfo.Level);
        // For example, going from level 4 to 7 selects skills opening at 5, 6 or 7; none found
        // means no coroutine.
        if (newSkills == null || newSkills.Count <= 0) return;

        StartCoroutine(SendManySkills(newSkills));
    }

    /// <summary>
    /// Fills empty skill slots in order, lane 1 then lane 2, slots 0 to 3 each, sending one
    /// ToggleSkill request per empty slot and waiting for its reply before moving on.
    /// </summary>
    IEnumerator SendManySkills(List<Skill> newSkills)
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        int idxSkill = 0;
        // The loop variables are fields, because OnTransferSelectSkill reads them when the request
        // is built after Transfer is called.
        for (slotLane = 1; slotLane <= 2; slotLane++)
        {
            for (slotIndex = 0; slotIndex < 4; slotIndex++)
            {
                // Leaves the current lane once all new skills are placed; the next lane's loop
                // exits at once for the same reason.
                if (newSkills.Count <= idxSkill)
                    break;

                // Occupied slots are skipped, so new skills never replace equipped ones.
                SkillInfo skill = characterInfo.FindEquipSkillInfo(slotIndex, slotLane);
                if (skill == null)
                {
                    newSkill = newSkills[idxSkill];
                    SendNetworkSelectSkill();

                    // Waiting keeps slotIndex, slotLane and newSkill fixed until
                    // OnCompleteSelectSkill clears the flag.
                    isConnectSkill = true;
                    idxSkill++;
                    while(isConnectSkill)
                    {
                        yield return null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sends a ToggleSkill request for the skill and slot currently held in the shared fields.
    /// </summary>
    public void SendNetworkSelectSkill()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);
        toggleSkillEvent = EodNetworkManager.Get.GetEventHandlerTest<ToggleSkillEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GAME_TOGGLE_SKILL);
        toggleSkillEvent.OnTransfer = OnTransferSelectSkill;
        toggleSkillEvent.OnComplete = OnCompleteSelectSkill;
        toggleSkillEvent.Transfer();
    }

    /// <summary>
    /// Builds the request from the saved credentials and the shared slot fields.
    /// </summary>
    private void OnTransferSelectSkill(PelveBex.EvilOfDarkness.Protocol.Game.ToggleSkill.Request request)
    {
        CAutoLoginAccount save_data = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, save_data, eClass.None))
        {
            request.authenticationNumber = UInt64.Parse(save_data.strAutoLoginNumber);

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            request.characterId = characterInfo.CharacterID;
            request.slotIndex = (SByte)slotIndex;
            request.skillLane = (SByte)slotLane;
            request.skillCode = newSkill.generalTypeCode;
        }
        else { }
    }

    /// <summary>
    /// Clears the waiting UI and the wait flag first, so SendManySkills resumes even when the
    /// response is null. Then it updates the skill's slot data.
    /// </summary>
    private void OnCompleteSelectSkill(Int32 result, PelveBex.EvilOfDarkness.Protocol.Game.ToggleSkill.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        isConnectSkill = false;

        if (response != null)
        {
            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            SkillInfo skill = characterInfo.FindActiveSkillByCode(response.skillCode);
            if (skill != null)
            {
                skill.SkillLaneIndex = response.slotIndex;
                skill.SkillEquipeLane = response.skillLane;
                // A skill counts as equipped only when the lane is not 0 and the slot index is not
                // -1; any other pair marks it unequipped.
                if (response.skillLane != 0 && response.slotIndex != -1)
                {
                    skill.IsEquip = true;
                }
                else
                {
                    skill.IsEquip = false;
                }                
            }
            else { }

            #region 퀘스트 갱신
            EodQuestManager.Get.SetState(eQuestKindType.SkillRegistration, EodQuestEvent.eQuestState.Completed);
            #endregion
        }
    }
}

#endregion
