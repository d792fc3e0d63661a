/*
 * Drives an NGUI info panel for one servant: it fills captions, stat labels, progress bars, a
 * skill list and two icons from a ServantInfo and static data tables, and opens child popups
 * (detail, level-up, promotion, result, piece-gain route, piece sell) under this object. The
 * servantInfo field, set by the ServantInfo overload of SetEodUIServantRootWindowInfo, is read by
 * every click handler, so that overload must run before the panel is used. Summoning follows one
 * chain: OnClickPromotion on an unsummoned servant shows a consume message, whose confirm callback
 * SendNetworkSummonServant wires OnTransferSummonServant to fill the request and
 * OnCompleteSummonServant to apply the response. On success the rack entry, piece count and
 * currency are updated locally, a free equip slot may be filled, and CreateFX plays before opening
 * the result popup.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.Protocol.Game.SummonServant;
using SummonServant = PelveBex.EvilOfDarkness.Protocol.Game.SummonServant;

/// <summary>
/// Public fields are widgets and the registration panel assigned through Unity serialization; the
/// private fields are built or filled at runtime.
/// </summary>
public sealed class EodUIServantRootWindowInfo : MonoBehaviour
{
	public EodUIServantRegistration servantRegistration;

	public GameObject servantIconRoot;	
	public GameObject servantPieceIconRoot;	

	/// <summary>
	/// Both icons are created lazily on the first refresh and then reused, so later refreshes only
	/// rebind them.
	/// </summary>
	EodUIServantIcon servantIcon;	
	EodUIServantIcon servantPieceItemIcon;	

	public GameObject fxBackground;
	/// <summary>
	/// SetSkillInfo indexes these two lists in parallel, so spriteSkillIcons needs at least as many
	/// entries as labelSkillNames.
	/// </summary>
	public List<UILabel> labelSkillNames = new List<UILabel>();
	public List<UISprite> spriteSkillIcons = new List<UISprite>();

	public UILabel labelServantName;
	public UILabel labelBaseAbility;
	public UILabel labelAbilityImprove;
	public UILabel labelSkillInfo;
	public UILabel labelHp;
	public UILabel labelAttack;
	public UILabel labelDefence;

	public UILabel labelHpValue;
	public UILabel labelAttackValue;
	public UILabel labelDefenceValue;
	public UILabel labelHpVariation;
	public UILabel labelAttackVariation;
	public UILabel labelDefenceVariation;

	public UILabel labelImprovedHp;
	public UILabel labelImprovedAttack;
	public UILabel labelImprovedDefence;

	public UILabel labelImprovedHpValue;
	public UILabel labelImprovedAttackValue;
	public UILabel labelImprovedDefenceValue;

	public UILabel labelBicIconAreaLevel;
	public UILabel labelProgressBarAreaLevel;
	public UILabel labelBtnDetailInfo;
	public UILabel labelBtnLevelup;
	public UILabel labelBtnPromotion;
	public UILabel labelServantPieceCount;

	public UIProgressBar progressBarLevelup;
	public UIProgressBar progressBarPromotion;

	/// <summary>
	/// Each popup field keeps the last instance created by its handler; the matching OnClose method
	/// forwards to it.
	/// </summary>
	EodUIServantDetailInfo servantDetailInfo;
	EodUIServantLevelupPopup servantLevelupPopup;
	EodUIServantPromotionPopup servantPromotionPopup;
	EodUIServantResultPopup servantResultPopup;
	EodUIServantPieceGainRoutePopup servantPieceGainRoutePopup;
	EodUIServantPieceSellPopup servantPieceSellPopup;

	/// <summary>
	/// The servant currently shown, shared by all refresh and click methods.
	/// </summary>
	ServantInfo servantInfo;
	/// <summary>
	/// Holds the network event for the summon request so its callbacks stay attached while the
	/// request is pending.
	/// </summary>
	SummonServantEvent summonServentEvent;

	void Awake()
	{

	}

	void Start()
	{

	}

	void Update()
	{

	}

	void Initialize()
	{
		InitializeText();
	}

	/// <summary>
	/// Labels are cleared and then filled from the text table in the current language;
	/// labelBtnPromotion is left out because its caption depends on summon state and is set by
	/// SetPromotioinButtonState.
	/// </summary>
	void InitializeText()
	{
		labelBaseAbility.text = string.Empty;
		labelAbilityImprove.text = string.Empty;
		labelSkillInfo.text = string.Empty;
		labelHp.text = string.Empty;
		labelAttack.text = string.Empty;
		labelDefence.text = string.Empty;

		labelImprovedHp.text = string.Empty;
		labelImprovedAttack.text = string.Empty;
		labelImprovedDefence.text = string.Empty;

		labelBtnDetailInfo.text = string.Empty;

		labelBaseAbility.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCode.U57009_BaseAbility);
		labelAbilityImprove.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCode.U57010_AbilityImprove);
		labelSkillInfo.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCode.U57011_SkillInfo);
		labelHp.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCode.U57012_Hp);
		labelAttack.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCode.U57013_Attack);
		labelDefence.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCode.U57014_Defence);
		labelImprovedHp.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCode.U57015_ImprovedHp);
		labelImprovedAttack.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCode.U57016_ImprovedAttack);
		labelImprovedDefence.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCode.U57017_ImprovedDefence);
		labelBtnDetailInfo.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCode.U57005_DetailInfo);

		labelBtnLevelup.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCode.U57006_Levelup);
	}

	/// <summary>
	/// Captions are reapplied on every call, even when hiding, and the same flag is passed on to
	/// the registration panel.
	/// </summary>
	public void SetEodUIServantRootWindowInfo(bool activeValue)
	{
		SetActive(activeValue);

		Initialize();

		servantRegistration.SetEodUIServantRegistration(activeValue);
	}

	/// <summary>
	/// A null argument is stored but leaves every widget as it was.
	/// </summary>
	public void SetEodUIServantRootWindowInfo(ServantInfo servantInfo)
	{
		this.servantInfo = servantInfo;

		if (servantInfo != null)
		{
			// The registration panel is bound first, then this panel's own widgets; icons come
			// last because their first call instantiates prefabs.
			servantRegistration.SetEodUIServantRegistration(servantInfo);

			// Servant Name
			SetServantName();

			// Servant Level
			SetServantLevel();

			// PromotinButton State
			SetPromotioinButtonState();

			// Servant Base Ability
			SetServantBaseAbility();

			// Servant Improve Ability
			SetServantImproveAbility();

			// Servant Ability Variation
			SetServantAbilityVariation();

			// Skill Info
			SetSkillInfo();

			// Exp ProgressBar
			SetExpProgressBar();

			// Piece Count ProgressBar
			SetPieceCountProgressBar();

			// Servant Icon
			SetServantIcon();

			// Servant Piece Icon
			SetServantPieceIcon();
		}
	}

	/// <summary>
	/// Opens the result popup with the summon result type directly, without any network request.
	/// </summary>
	public void OnClickTestResultWindow()
	{
		CreateResultPopup(EodUIServantResultPopup.ResultType.SummonResult);
	}

	public void OnClickDetailInfo()
	{
		// Taps are ignored while more than one finger is down, so a multi-touch gesture does not
		// open a popup.
		if (Input.touchCount > 1)
			return;

		// The state is entered before the prefab is fetched, so a null resource returns with the
		// state already changed.
		EodStateManager.Get.InState(eStatePosition.ServantDetailInfo);

		GameObject resourceDetailInfo = EodUIManager.Get.CreateSubUI("ServantDetailInfo");

		if (resourceDetailInfo == null)
			return;

		// NGUITools.AddChild instantiates the prefab as a child of this panel, so the popup lives
		// under this object.
		GameObject objectDetailInfo = NGUITools.AddChild(gameObject, resourceDetailInfo);

		servantDetailInfo = objectDetailInfo.GetComponent<EodUIServantDetailInfo>();

		servantDetailInfo.SetEodUIServantDetailInfo(servantInfo);
	}

	public void OnClickLevelup()
	{
		if (Input.touchCount > 1)
			return;

		EodStateManager.Get.InState(eStatePosition.ServantLevelupPopup);

		GameObject resourceLevelupPopup = EodUIManager.Get.CreateSubUI("ServantLevelupPopup");

		if (resourceLevelupPopup == null)
			return;

		GameObject objectLevelupInfo = NGUITools.AddChild(gameObject, resourceLevelupPopup);

		servantLevelupPopup = objectLevelupInfo.GetComponent<EodUIServantLevelupPopup>();

		servantLevelupPopup.SetEodUIServantLevelupPopup(servantInfo);
	}

	public void OnClickPromotion()
	{
		if (Input.touchCount > 1)
			return;

		// Summoned servants go to promotion; unsummoned ones go to the summon purchase flow.
		if (servantInfo.IsSummonCheck)
		{	//조력자가 소환이 되었는지 체크.
			// Grades are compared as ints; at or above maxGrade a fixed OK message replaces the
			// popup.
			if ((int)servantInfo.eGrade >= (int)servantInfo.ServantData.maxGrade)
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "최대 승급에 도달했습니다. 더 이상 승급할 수 없습니다."
				                               , null, null, null);
				return;
			}

			EodStateManager.Get.InState(eStatePosition.ServantPromotionPopup);

			GameObject resourcePromotionPopup = EodUIManager.Get.CreateSubUI("ServantPromotionPopup");

			if (resourcePromotionPopup == null)
				return;

			GameObject objectPromotionInfo = NGUITools.AddChild(gameObject, resourcePromotionPopup);

			servantPromotionPopup = objectPromotionInfo.GetComponent<EodUIServantPromotionPopup>();

			// The promotion popup receives this panel as well as the servant.
			servantPromotionPopup.SetEodUIServantPromotionPopup(this, servantInfo);
		}
		else 
		{	//조각 개수가 부족한 경우
			// Summoning needs at least summonCount pieces; for example, 30 pieces against a
			// summonCount of 50 shows the not-enough message.
			if (servantInfo.PieceCount < servantInfo.ServantData.summonCount)
			{
				string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCode.S137_SMT_MsgServant_PieceNotEnough);

				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message
				                               , null, null, null);
				return;
			}

			// If no store row exists for this type code, nothing is shown and the click has no
			// visible effect.
			ServantPieceStoreProduct servantPieceData = EodGameDatascriptManager.Get.ServantPieceStoreProductTable.GetData(servantInfo.GeneralTypeCode);

			if (servantPieceData != null)
			{
				// Price is the unit price times summonCount, e.g. 100 × 50 = 5000;
				// OnCompleteSummonServant recomputes it the same way to deduct the currency.
				int price = servantPieceData.price * servantInfo.ServantData.summonCount;

				EodStateManager.Get.InState(eStatePosition.ConsnumMessage);
				// Confirming runs SendNetworkSummonServant; no cancel callback is given.
				EodUIConsumeMessage.Get.SetText(eEquipType.Wolet, price, "조력자를 소환하시겠습니까?"
				                                , SendNetworkSummonServant, null);
			}
		}
	}

	public void OnClickTakeRoute()
	{
		if (Input.touchCount > 1)
			return;

		EodStateManager.Get.InState(eStatePosition.ServantPieceGainRoutePopup);

		GameObject resourcePieceGainPopup = EodUIManager.Get.CreateSubUI("ServantPieceGainRoutePopup");
		
		if (resourcePieceGainPopup == null)
			return;
		
		GameObject objectPieceGainPopup = NGUITools.AddChild(gameObject, resourcePieceGainPopup);
		
		servantPieceGainRoutePopup = objectPieceGainPopup.GetComponent<EodUIServantPieceGainRoutePopup>();
		
		servantPieceGainRoutePopup.SetEodUIServantPieceGainRootPopup(servantInfo);
	}

	/// <summary>
	/// Selling needs at least one piece; a count of zero or less shows a fixed OK message instead
	/// of the sell popup.
	/// </summary>
	public void OnClickSell()
	{
		if (servantInfo.PieceCount <= 0)
		{
			string message = "조각이 부족합니다.";
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message
			                               , null, null, null);
			return;
		}

		EodStateManager.Get.InState(eStatePosition.ServantPieceSellPopup);
		
		GameObject resourcePieceSellPopup = EodUIManager.Get.CreateSubUI("ServantPieceSellPopup");
		
		if (resourcePieceSellPopup == null)
			return;
		
		GameObject objectPieceSellPopup = NGUITools.AddChild(gameObject, resourcePieceSellPopup);
		
		servantPieceSellPopup = objectPieceSellPopup.GetComponent<EodUIServantPieceSellPopup>();
		
		servantPieceSellPopup.SetEodUIServantPieceSellPopup(servantInfo);
	}

	/// <summary>
	/// The icon is moved to the local origin and scaled up, then its saved position and scale are
	/// restored; the saves must happen before the move so they hold the original values.
	/// </summary>
	IEnumerator CreateFX()
	{
		fxBackground.SetActive(true);

		servantIcon.FXActive(true);
		
		Vector3 tempPosition = servantIcon.transform.localPosition;
		Vector3 tempScale = servantIcon.transform.localScale;
		
		servantIcon.transform.localPosition = Vector3.zero;
		
		// TweenScale.Begin animates from the current scale to 1.5 on every axis over 1.8 seconds.
		TweenScale.Begin(servantIcon.gameObject, 1.8f, new Vector3(1.5f, 1.5f, 1.5f));
		
		// Waiting 2 seconds lets the 1.8-second tween finish before the scale is restored, so the
		// tween cannot overwrite the restored value.
		yield return new WaitForSeconds(2f);
		
		servantIcon.transform.localPosition = tempPosition; //원위치
		servantIcon.transform.localScale = tempScale;
		
		fxBackground.SetActive(false);

		servantIcon.FXActive(false);

		CreateResultPopup(EodUIServantResultPopup.ResultType.SummonResult);
	}

	/// <summary>
	/// The servant UI is refreshed whether or not the popup prefab loaded; the as cast yields null
	/// if the unit is not an EodUIServant.
	/// </summary>
	public void CreateResultPopup(EodUIServantResultPopup.ResultType resultType)
	{
		EodStateManager.Get.InState(eStatePosition.ServantResultPopup);

		GameObject resourcePopup = EodUIManager.Get.CreateSubUI("ServantResultPopup");
		
		if (resourcePopup != null)
		{
			GameObject objectPopup = NGUITools.AddChild(gameObject, resourcePopup);
			
			servantResultPopup = objectPopup.GetComponent<EodUIServantResultPopup>();
			servantResultPopup.SetEodUIServantResultPopup(servantInfo, resultType);
		}

		EodUIServant servantUI = EodUIManager.Get.GenerateUIUnit("Servant") as EodUIServant;
		servantUI.OnToggleServantInfo(null);
		servantUI.RefreshNoticeMark();
	}

	/// <summary>
	/// Each OnClose method does nothing when its popup has not been opened yet.
	/// </summary>
	public void OnCloseDetailInfo()
	{
		if (servantDetailInfo != null)
			servantDetailInfo.OnClose();
	}

	public void OnCloseLevelpupPopup()
	{
		if (servantLevelupPopup != null)
			servantLevelupPopup.OnClose();
	}

	public void OnClosePromotionPopup()
	{
		if (servantPromotionPopup != null)
			servantPromotionPopup.OnClose();
	}

	public void OnCloseResultPopup()
	{
		if (servantResultPopup != null)
			servantResultPopup.OnClose();
	}

	public void OnClosePieceGainRoutePopup()
	{
		if (servantPieceGainRoutePopup != null)
			servantPieceGainRoutePopup.OnClose();
	}

	public void OnClosePieceSellPopup()
	{
		if (servantPieceSellPopup != null)
			servantPieceSellPopup.OnClose();
	}

	void SetActive(bool value)
	{
		gameObject.SetActive(value);
	}

	/// <summary>
	/// On the first call the ServantIcon prefab is added under the placeholder's parent, given the
	/// placeholder's local position and scale, and the placeholder is hidden; if the prefab is
	/// missing, the placeholder stays visible.
	/// </summary>
	void SetServantIcon()
	{
		if (servantIcon == null)
		{
			GameObject iconResource = EodUIManager.Get.CreateSubUI("ServantIcon");
			
			if (iconResource == null)
				return;
			
			GameObject iconObject = NGUITools.AddChild(servantIconRoot.transform.parent.gameObject, iconResource);
			
			iconObject.transform.localPosition = servantIconRoot.transform.localPosition;
			iconObject.transform.localScale = servantIconRoot.transform.localScale;
			
			servantIconRoot.SetActive(false);
			
			servantIcon = iconObject.GetComponent<EodUIServantIcon>();
			servantIcon.SetEodUIServantIcon(servantInfo, EodUIServantIcon.eIconType.Normal);
		}
		else
		{
			servantIcon.SetEodUIServantIcon(servantInfo, EodUIServantIcon.eIconType.Normal);
		}
	}

	/// <summary>
	/// Same lazy creation as SetServantIcon with the same prefab, but bound as a PieceItem icon at
	/// the piece placeholder.
	/// </summary>
	void SetServantPieceIcon()
	{
		if (servantPieceItemIcon == null)
		{
			GameObject iconResource = EodUIManager.Get.CreateSubUI("ServantIcon");

			if (iconResource == null)
				return;
			
			GameObject iconObject = NGUITools.AddChild(servantPieceIconRoot.transform.parent.gameObject, iconResource);
			
			iconObject.transform.localPosition = servantPieceIconRoot.transform.localPosition;
			iconObject.transform.localScale = servantPieceIconRoot.transform.localScale;
			
			servantPieceIconRoot.SetActive(false);
			
			servantPieceItemIcon = iconObject.GetComponent<EodUIServantIcon>();
			servantPieceItemIcon.SetEodUIServantIcon(servantInfo, EodUIServantIcon.eIconType.PieceItem);
		}
		else
		{
			servantPieceItemIcon.SetEodUIServantIcon(servantInfo, EodUIServantIcon.eIconType.PieceItem);
		}
	}

	void SetServantName()
	{
		if ((servantInfo == null) || (servantInfo.ServantData == null))
			return;

		labelServantName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(servantInfo.ServantData.nameTextKey);
	}

	void SetServantLevel()
	{
		if ((servantInfo == null) || (servantInfo.ServantData == null))
			return;

		// Both level labels receive the same text, e.g. level 7 shows "LV.7".
		labelBicIconAreaLevel.text = labelProgressBarAreaLevel.text = string.Format("LV.{0}", servantInfo.Level);
	}

	void SetPromotioinButtonState()
	{
		if (servantInfo.IsSummonCheck)
			labelBtnPromotion.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCode.U57008_Promotion);
		else 
			labelBtnPromotion.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCode.U57007_Summon);
	}

	/// <summary>
	/// Each stat combines the base value, the per-level growth row, grade and level through
	/// GradeImprovedAbilityCalculator, then rounds to an int and adds thousands separators, e.g.
	/// 12345.6 shows as "12,346".
	/// </summary>
	void SetServantBaseAbility()
	{
		if ((servantInfo == null) || (servantInfo.ServantData == null))
			return;

		ServantLevelUPStatus servantLevelupStatus = EodGameDatascriptManager.Get.ServantLevelUPStatusTable.GetData(servantInfo.GeneralTypeCode);

		labelHpValue.text = Mathf.RoundToInt(ServantInfo.GradeImprovedAbilityCalculator
		                                     (servantInfo.ServantData.hp, servantLevelupStatus.hp, servantInfo.eGrade, servantInfo.Level)).ToString("#,##0");

		labelAttackValue.text = Mathf.RoundToInt(ServantInfo.GradeImprovedAbilityCalculator
		                                         (servantInfo.ServantData.attkPow, servantLevelupStatus.attkPow, servantInfo.eGrade, servantInfo.Level)).ToString("#,##0");

		labelDefenceValue.text = Mathf.RoundToInt(ServantInfo.GradeImprovedAbilityCalculator
		                                          (servantInfo.ServantData.dfsPow, servantLevelupStatus.dfsPow, servantInfo.eGrade, servantInfo.Level)).ToString("#,##0");
	}

	void SetServantImproveAbility()
	{
		if ((servantInfo == null) || (servantInfo.ServantData == null))
			return;

		ServantLevelUPStatus servantLevelupStatus = EodGameDatascriptManager.Get.ServantLevelUPStatusTable.GetData(servantInfo.GeneralTypeCode);

		// The "0.#" format keeps at most one decimal and drops a trailing zero: 2.46 shows "2.5"
		// and 3.0 shows "3".
		labelImprovedHpValue.text = ServantInfo.ImprovedValueCalculator(servantLevelupStatus.hp, servantInfo.eGrade).ToString("0.#");
		labelImprovedAttackValue.text = ServantInfo.ImprovedValueCalculator(servantLevelupStatus.attkPow, servantInfo.eGrade).ToString("0.#");
		labelImprovedDefenceValue.text = ServantInfo.ImprovedValueCalculator(servantLevelupStatus.dfsPow, servantInfo.eGrade).ToString("0.#");
	}

	/// <summary>
	/// Variation labels are always cleared here and never filled.
	/// </summary>
	void SetServantAbilityVariation()
	{
		labelHpVariation.text = string.Empty;
		labelAttackVariation.text = string.Empty;
		labelDefenceVariation.text = string.Empty;
	}

	/// <summary>
	/// All slots are cleared and hidden first, so slots beyond the skill count stay empty.
	/// </summary>
	void SetSkillInfo()
	{
		for (int i = 0; i < labelSkillNames.Count; i++)
		{
			labelSkillNames[i].text = string.Empty;
			spriteSkillIcons[i].gameObject.SetActive(false);
		}

		int generalTypeCode = servantInfo.ServantData.generalTypeCode;

		// When the servant row has a positive targetTypeCode, skills are looked up by that code
		// instead of the servant's own.
		Servant servantData = EodGameDatascriptManager.Get.ServantTable.GetData(servantInfo.ServantData.generalTypeCode);
		
		if (servantData != null && servantData.targetTypeCode > 0)
		{
			generalTypeCode = servantData.targetTypeCode;
		}

		List<Skill> skillData = EodGameDatascriptManager.Get.SkillTable.GetNonBasicSkills(generalTypeCode);

		if (skillData != null)
		{
			int arrayIndex = 0;

			// arrayIndex advances only for shown skills, so entries with name code -1 leave no
			// gap; skills [A, -1, B] fill slot 0 with A and slot 1 with B, and the loop stops once
			// every slot is used.
			for (int i = 0; i < skillData.Count; i++)
			{
				if (arrayIndex >= labelSkillNames.Count)
					break;
				
				if (skillData[i].skillNameTextCode == -1)
					continue;
				
				labelSkillNames[arrayIndex].text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(skillData[i].skillNameTextCode);
				spriteSkillIcons[arrayIndex].gameObject.SetActive(true);
				
				SetSkillIconImage(skillData[i], spriteSkillIcons[arrayIndex]);
				
				arrayIndex ++;
			}
		}
	}

	/// <summary>
	/// The atlas prefab is loaded from Resources by name; if the image row or prefab is missing,
	/// the sprite keeps its previous atlas and sprite name.
	/// </summary>
	void SetSkillIconImage(Skill skillData, UISprite sprite)
	{
		Image imageTableData = EodGameDatascriptManager.Get.ImageTable.GetData(skillData.iconImageCode);
		
		if (imageTableData != null)
		{
			GameObject iconResource = Resources.Load(imageTableData.atlasName) as GameObject;

			if (iconResource != null)
			{
				sprite.atlas = iconResource.GetComponent<UIAtlas>();
				sprite.spriteName = imageTableData.fileName;
			}
		}
	}

	/// <summary>
	/// The bar shows experience against the amount needed for the current level; a level at or
	/// above the table's row count forces a full bar, overriding the ratio.
	/// </summary>
	void SetExpProgressBar()
	{
		ServantLevelExperience levelupInfo = EodGameDatascriptManager.Get.ServantLevelExperienceTable.GetData(servantInfo.Level);

		if (levelupInfo != null)
			progressBarLevelup.value = servantInfo.Experience / levelupInfo.needExperienceToNextLevel;

		int maxLevel = EodGameDatascriptManager.Get.ServantLevelExperienceTable.Count;

		if (servantInfo.Level >= maxLevel)
			progressBarLevelup.value = 1f;
	}

	/// <summary>
	/// Returns early without touching the bar when the servant has no level-up status row.
	/// </summary>
	void SetPieceCountProgressBar()
	{
		CharacterInfo noc = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		ServantLevelUPStatus servantLevelupData = EodGameDatascriptManager.Get.ServantLevelUPStatusTable.GetData(servantInfo.GeneralTypeCode);
		
		if (servantLevelupData == null)
			return;
		
		if (servantInfo.IsSummonCheck)
		{
			// Below max grade the target is pieceCounts at the current grade index, e.g. 12 pieces
			// with 40 needed gives 0.3 and "12 / 40"; at max grade the bar is full and reads
			// "Max".
			if ((int)servantInfo.eGrade < (int)servantInfo.ServantData.maxGrade)
			{
				progressBarPromotion.value = servantInfo.PieceCount / (float)servantInfo.ServantData.pieceCounts[(int)servantInfo.eGrade];
				labelServantPieceCount.text = string.Format("{0} / {1}", servantInfo.PieceCount, servantInfo.ServantData.pieceCounts[(int)servantInfo.eGrade]);
			}
			else
			{
				progressBarPromotion.value = 1f;
				labelServantPieceCount.text = string.Format("Max");
			}
			
		}
		else 
		{
			// Unsummoned servants measure pieces against summonCount instead.
			progressBarPromotion.value = servantInfo.PieceCount / (float)servantInfo.ServantData.summonCount;
			labelServantPieceCount.text = string.Format("{0} / {1}", servantInfo.PieceCount, servantInfo.ServantData.summonCount);
		}
	}

	/// <summary>
	/// Slots start at one and gain one for each unlock level the character has reached, up to
	/// three, then are capped by the number of summoned servants. When fewer are equipped than
	/// allowed, the first empty slot in order 0, 1, 2 is clicked on the registration panel, filling
	/// one slot per call. Example: level meets the second threshold only gives 2, one summoned
	/// servant caps it at 1, and with none equipped slot 0 is clicked.
	/// </summary>
	void AutoEquipServant()
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
		
		int servantMaxSlotIndex = 1;
		
		DefaultValue servantSlot2UnlockLevelValue =
			EodGameDatascriptManager.Get.DefaultValueTable.GetData((int)eDefaultValueCode.D1005010_Servant_2ndSlotOpenLevel);

		if (servantSlot2UnlockLevelValue != null)
		{
			if (characterInfo.Level >= servantSlot2UnlockLevelValue.value)
			{
				servantMaxSlotIndex += 1;
			}
		}
		
		DefaultValue servantSlot3UnlockLevelValue =
			EodGameDatascriptManager.Get.DefaultValueTable.GetData((int)eDefaultValueCode.D1005011_Servant_3rdSlotOpenLevel);
		
		if (servantSlot3UnlockLevelValue != null)
		{
			if (characterInfo.Level >= servantSlot3UnlockLevelValue.value)
			{
				servantMaxSlotIndex += 1;
			}
		}
		
		//장착된 조력자 
		int equipServantCount = characterInfo.ServantRack.FindAll(target => (target.IsEquipCheck)).Count
		
		,	summonServantCount = characterInfo.ServantRack.FindAll(target => (target.IsSummonCheck)).Count;

		if (servantMaxSlotIndex > summonServantCount)
			servantMaxSlotIndex = summonServantCount;

		if (servantMaxSlotIndex > equipServantCount)
		{
			bool thereIsFirstSlotServant = characterInfo.ServantRack.Exists(target => (target.IsEquipCheck && target.EquipIndex == 0));
			bool thereIsSecondSlotServant = characterInfo.ServantRack.Exists(target => (target.IsEquipCheck && target.EquipIndex == 1));
			bool thereIsThirdSlotServant = characterInfo.ServantRack.Exists(target => (target.IsEquipCheck && target.EquipIndex == 2));
			
			if (!thereIsFirstSlotServant)
			{	//1번 슬롯 조력자가 비어있는가? Yes
				servantRegistration.OnClickFirstSlot();
			}
			else if (!thereIsSecondSlotServant)
			{	//2번 슬롯 조력자가 비어있는가? Yes
				servantRegistration.OnClickSecondSlot();
			}
			else if (!thereIsThirdSlotServant)
			{	//3번 슬롯 조력자가 비어있는가? Yes
				servantRegistration.OnClickThirdSlot();
			}				
		}
	}

	/// <summary>
	/// The waiting UI shown here is removed in OnCompleteSummonServant; both callbacks are attached
	/// before Transfer so they are in place when the request runs.
	/// </summary>
	void SendNetworkSummonServant()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		
		summonServentEvent = EodNetworkManager.Get.GetEventHandlerTest<SummonServantEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.Game_SummonServant_Request);
		summonServentEvent.OnTransfer = OnTransferSummonServant;
		summonServentEvent.OnComplete = OnCompleteSummonServant;
		
		summonServentEvent.Transfer();
	}
	
	/// <summary>
	/// The request is filled only when the saved auto-login account loads; ulong.Parse throws if
	/// the stored number is not numeric, and the character and servant codes are set only when the
	/// selected character is found.
	/// </summary>
	void OnTransferSummonServant(SummonServant.Request request)
	{
		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount)) 
		{
			request.authenticationNumber = ulong.Parse( autoLoginAccount.strAutoLoginNumber );
			
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			
			if (characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
				request.servantCode = servantInfo.GeneralTypeCode;
			}
		}
	}
	
	/// <summary>
	/// The waiting UI is removed first for every result; changes apply only on SUCCESS with a
	/// summoned servant that matches a rack entry by type code.
	/// </summary>
	void OnCompleteSummonServant(int result, SummonServant.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		
		switch (result)
		{
		case PelveBex.EvilOfDarkness.Result.Common.SUCCESS:
			if (response != null)
			{
				if (response.summonedServant != null)
				{
					EodQuestManager.Get.SetState(eQuestKindType.ServantSummon, EodQuestEvent.eQuestState.Completed, -1);

					CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
					ServantInfo targetData = characterInfo.ServantRack.Find(
						servant => servant.GeneralTypeCode == response.summonedServant.typeCode);

					if (targetData != null)
					{
						targetData.Level = response.summonedServant.level;
						targetData.Experience = response.summonedServant.experience;

						targetData.EquipIndex = response.summonedServant.equipSlotIndex;

						targetData.IsSummonCheck = true;

						// Pieces are deducted from the displayed servantInfo, while level,
						// experience and slot come from the response onto the rack entry.
						servantInfo.ServantPiece.Count -= servantInfo.ServantData.summonCount;

						ServantPieceStoreProduct servantPieceData = EodGameDatascriptManager.Get.ServantPieceStoreProductTable.GetData(servantInfo.GeneralTypeCode);

						if (servantPieceData != null)
						{
							int price = servantPieceData.price * servantInfo.ServantData.summonCount;

							// Currency is deducted locally with the same price formula used for
							// the confirmation, and the lobby's goods display is refreshed if the
							// lobby exists.
							characterInfo.AddWorthesItemCount(eEquipType.Wolet, -price);

							EodUILobby uiLobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
							
							if (uiLobby != null)
							{
								uiLobby.UpdateGoodsTween();
							}
						}
						
						// Auto-equip runs before the effect, and CreateFX ends by opening the
						// result popup.
						AutoEquipServant();
						
						StartCoroutine(CreateFX());
					}
				}
			}
			break;
		default:
			break;
		}
	}	
}
