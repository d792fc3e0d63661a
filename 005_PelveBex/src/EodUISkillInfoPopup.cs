/*
 * Drives the skill detail popup. On first show, Initialize fills the fixed labels and loads the
 * selected character. SetEodUISkillInfoPopup then finds that character's active or passive record
 * for m_Skill and fills the current-level panel, the next-level panel, the icon and the enhance
 * button. SetPassiveSkillInfo copies a passive table row into m_Skill before taking the same path.
 * An upgrade click checks level, cap and points, then asks for confirmation. Confirming sends an
 * enhance request, and its completion callback writes the new level and redraws. m_CharacterInfo
 * is set only in Initialize and is read by almost every other method, so the popup must be shown
 * once before a skill is displayed.
 */
using UnityEngine;
using System;
using System.Collections;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnhanceSkill;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Result;
using PelveBex.EvilOfDarkness.Data;
using Skill = PelveBex.EvilOfDarkness.GameDatascript.Skill;

public sealed class EodUISkillInfoPopup : EodUIBase
{
	/// <summary>
	/// Its SlotInfoUpdate is called each time a non-null skill is displayed.
	/// </summary>
	public EodUISkill			m_Parent;

	/// <summary>
	/// Shown when no skill is selected and hidden when one is, always toggled opposite to
	/// m_SelectSkillInfo.
	/// </summary>
	public GameObject			m_DefaultSkillInfo;
	public GameObject			m_SelectSkillInfo;

	/// <summary>
	/// Together with m_NextLevelSprites, hidden when the skill has no next level and replaced by
	/// m_LabelMaxSkillDesc.
	/// </summary>
	public GameObject			m_NextLevelLabels;
	public GameObject			m_NextLevelSprites;

	public EodUIBuySkillPointPopup	m_SkillPointStorePopup;

	public UILabel				m_LabelMaxSkillDesc;

	public UILabel				m_LabelMainTitle;
	public UILabel				m_LabelTotalSkillPoint;
	public UILabel				m_LabelBasicSkillPoint;
	public UILabel				m_LabelBuySkillPoint;
	public UILabel				m_LabelInitializeText;
	public UILabel				m_LabelSkillSelectDesc;
	public UILabel				m_LabelSkillRegistrationDesc;
	public UILabel				m_LabelSkillNameDesc;
	public UILabel				m_LabelSkillCoolTimeDesc;
	public UILabel				m_LabelSkillDamagePercentDesc;
	public UILabel				m_LabelNeedSkillPointDesc;
	public UILabel				m_LabelSkillCoolTimeValue;
	public UILabel				m_LabelSkillDamagePercentValue;
	public UILabel				m_LabelNeedSkillPointValue;
	public UILabel				m_LabelSkillLevelValue;
	public UILabel				m_LabelSkillAbilityDesc;
	public UILabel				m_LabelSkillNameDescNextLevel;
	public UILabel				m_LabelSkillCoolTimeDescNextLevel;
	public UILabel				m_LabelSkillDamagePercentDescNextLevel;
	public UILabel				m_LabelNeedSkillPointDescNextLevel;
	public UILabel				m_LabelSkillCoolTimeValueNextLevel;
	public UILabel				m_LabelSkillDamagePercentValueNextLevel;
	public UILabel				m_LabelNeedSkillPointValueNextLevel;
	public UILabel				m_LabelSkillLevelValueNextLevel;
	public UILabel				m_LabelShortPointWarning;

	public UITexture			m_ItemIcon;
	public UITexture			m_ItemIconNextLevel;


	public UISprite				spritePointInitButtonAcitve;
	public UISprite				spritePointpointInitButtonInActive;

	public UISprite				spriteEnhanceButtonActive;
	public UISprite				spriteEnhanceButtonInActive;

	/// <summary>
	/// Skill being displayed. The passive path overwrites its fields in place, and the enhance
	/// request reads its generalTypeCode as the skill to upgrade.
	/// </summary>
	public Skill				m_Skill;

	/// <summary>
	/// Tab the displayed skill belongs to. The active tab path switches it to passive when the
	/// skill is found only in the passive rack.
	/// </summary>
	eSkillTabState				m_eSkillTabState;
	/// <summary>
	/// Selected character, loaded once in Initialize and shared by the lookups, point math and
	/// upgrade checks.
	/// </summary>
	CharacterInfo				m_CharacterInfo;
	/// <summary>
	/// The character's level record for m_Skill. OnCompleteEnhanceSkill writes the new upgrade
	/// level into it.
	/// </summary>
	SkillInfo					m_CharacterSkillInfo;
	EnhanceSkillEvent			enhanceSkillEvent;
	GetSkillsEvent				getSkillsEvent;

	/// <summary>
	/// Guards Initialize so that it runs only on the first show.
	/// </summary>
	bool						doInit = false;

	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{
	}

	/// <summary>
	/// Later shows keep whatever the popup last displayed, because Initialize runs only once.
	/// </summary>
	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		if(visible)
		{
			if(false == doInit)
			{
				doInit = true;
				Initialize();
			}
		}
	}

	/// <summary>
	/// Resets to the no-selection state with the point store hidden. If the character lookup
	/// returns null, m_CharacterInfo is left null.
	/// </summary>
	public void Initialize()
	{
		InitializeText();

		ActiveSkillDescription(true);
		ActiveSelectSkillInfo(false);

		NGUITools.SetActive(m_SkillPointStorePopup.gameObject, false);

		m_CharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (null == m_CharacterInfo) return;
	}

	/// <summary>
	/// Clears every text label, then fills the ones whose text is fixed. Skill-specific labels stay
	/// empty until a skill is shown.
	/// </summary>
	public void InitializeText()
	{
		m_LabelMainTitle.text = string.Empty;
		m_LabelTotalSkillPoint.text = string.Empty;
		m_LabelBasicSkillPoint.text = string.Empty;
		m_LabelBuySkillPoint.text = string.Empty;

		m_LabelInitializeText.text = string.Empty;
		m_LabelSkillSelectDesc.text = string.Empty;
		m_LabelSkillRegistrationDesc.text = string.Empty;
		m_LabelSkillAbilityDesc.text = string.Empty;

		m_LabelSkillNameDesc.text = string.Empty;
		m_LabelSkillCoolTimeDesc.text = string.Empty;
		m_LabelSkillDamagePercentDesc.text = string.Empty;
		m_LabelNeedSkillPointDesc.text = string.Empty;

		m_LabelSkillNameDescNextLevel.text = string.Empty;
		m_LabelSkillCoolTimeDescNextLevel.text = string.Empty;
		m_LabelSkillDamagePercentDescNextLevel.text = string.Empty;
		m_LabelNeedSkillPointDescNextLevel.text = string.Empty;

		m_LabelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21120);	//스킬 정보.
		m_LabelInitializeText.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21154);
		m_LabelSkillSelectDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(73);	//스킬을 선택해조세요.
		m_LabelSkillRegistrationDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(74);	//스킬이 등록되지 않았습니다.
		m_LabelMaxSkillDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(92);	//최고스킬스킬레벨이다.

		// The chained assignment gives the current-level and next-level captions the same
		// localized text.
		m_LabelSkillCoolTimeDescNextLevel.text = m_LabelSkillCoolTimeDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21117); //재사용 대기시간.
		m_LabelNeedSkillPointDescNextLevel.text =m_LabelNeedSkillPointDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21156);//보유 스킬포인트.
	}

	/// <summary>
	/// A null skill shows the default panel. Otherwise the record is looked up in the rack matching
	/// the tab, which defaults to active.
	/// </summary>
	public void SetEodUISkillInfoPopup(Skill pSkill = null, eSkillTabState eSkillTabType = eSkillTabState.ActiveSkillState)
	{
		m_Skill = pSkill;

		if(null != m_Skill)
		{
			ActiveSkillDescription(false);
			ActiveSelectSkillInfo(true);
			// Re-enabled each time because a previously shown capped skill may have hidden them.
			NGUITools.SetActive(m_NextLevelLabels, true);
			NGUITools.SetActive(m_NextLevelSprites, true);
			NGUITools.SetActive(m_LabelMaxSkillDesc.gameObject, false);

			m_Parent.SlotInfoUpdate();

			// On the active tab, a skill missing from the active rack is searched in the passive
			// rack. If found there, it is drawn as passive and the method returns early, so the
			// ability text, icon and enhance sprites are not refreshed on that path.
			if(eSkillTabState.ActiveSkillState == eSkillTabType)
			{
				m_CharacterSkillInfo = m_CharacterInfo.FindActiveSkillByCode(m_Skill.generalTypeCode);
				m_eSkillTabState = eSkillTabType;

				if(null == m_CharacterSkillInfo)
				{
					m_CharacterSkillInfo = m_CharacterInfo.FindPassiveSkillByCode(m_Skill.generalTypeCode);
					m_eSkillTabState = eSkillTabState.PassiveSkillState;

					// Found in neither rack: the method returns with the detail panel already
					// switched on and no values filled.
					if(null == m_CharacterSkillInfo)
					{
						return;
					}

					SetCurrentPassiveSkillInfo();
					SetNextPassiveSkillInfo();
					SetSkillPoint();

					return;
				}

				SetCurrentActiveSkillInfo();
				SetNextActiveSkillInfo();
			}
			else if(eSkillTabState.PassiveSkillState == eSkillTabType)
			{
				m_CharacterSkillInfo = m_CharacterInfo.FindPassiveSkillByCode(m_Skill.generalTypeCode);
				m_eSkillTabState = eSkillTabType;

				SetCurrentPassiveSkillInfo();
				SetNextPassiveSkillInfo();
			}

			SetSkillAbilityDesc();
			SetItemImage();

			EnhanceButtonSpriteTrans();
		}
		else
		{
			ActiveSkillDescription(true);
			ActiveSelectSkillInfo(false);
		}
		//스킬포인트 세팅
		SetSkillPoint();
	}

	/// <summary>
	/// Only five fields are copied. A reused m_Skill keeps any other values from the skill shown
	/// before. Null input changes nothing.
	/// </summary>
	public void SetPassiveSkillInfo(PassiveSkill pSkill = null)
	{
		if(null != pSkill)
		{
			if(null == m_Skill)
				m_Skill = new Skill();

			m_Skill.generalTypeCode = pSkill.skillCode;
			m_Skill.iconImageCode = pSkill.iconImageCode;
			m_Skill.openLevel = pSkill.openLevel;
			m_Skill.skillDescTextCode = pSkill.skillDescTextCode;
			m_Skill.skillNameTextCode = pSkill.skillNameTextCode;

			SetEodUISkillInfoPopup(m_Skill, eSkillTabState.PassiveSkillState);
		}
		else
		{

		}
	}

	/// <summary>
	/// Passed as the OK callback of the confirmation message in OnClickSkillUpgrade.
	/// </summary>
	public void OnMessageSkillPointUpgrade()
	{
		SendNetworkEnhanceSkill();
	}

	public void OnClose()
	{

	}

	public void OnClickBuySkillPointPopup()
	{
		ActiveSkillPointPopup(true);
	}

	public void OnCloseBuySkillPointPopup()
	{
		ActiveSkillPointPopup(false);
	}

	public void OnClickSkillPointInitialize()
	{
	}

	/// <summary>
	/// The checks run in order. Below the open level shows one message. At upgrade level 7 or more
	/// shows another. With zero or fewer points nothing is shown. Otherwise a confirmation appears
	/// whose OK sends the request.
	/// </summary>
	public void OnClickSkillUpgrade()
	{
		if(m_CharacterInfo.Level < m_CharacterSkillInfo.OpenLevel)
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(93), null);

			return;
		}

		if(m_CharacterSkillInfo.SkillUpgradeLv >= 7)
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(94), null);

			return;
		}

		if(0 >= m_CharacterInfo.CurrentNormalSkillPoint)
		{
		}
		else
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(96), OnMessageSkillPointUpgrade);
		}
	}

	/// <summary>
	/// Coroutine: activates the object, accumulates Time.deltaTime each frame until 2 seconds pass,
	/// then destroys it. It has to be started with StartCoroutine.
	/// </summary>
	IEnumerator DeleteTweenObject(GameObject tweenObject)
	{
		NGUITools.SetActive(tweenObject, true);

		float	currentTime = 0.0f;
		float	eventTime = 2.0f;

		while(currentTime < eventTime)
		{
			currentTime += Time.deltaTime;

			yield return null;
		}

		Destroy(tweenObject);
	}

	/// <summary>
	/// Both table rows are keyed by the skill code and the current upgrade level. Only the level-up
	/// row is null-checked.
	/// </summary>
	void SetCurrentActiveSkillInfo()
	{
		SkillLevelup.SkillCode				skillLevelCodeData = EodGameDatascriptManager.Get.SkillLevelupTable.GetSkillLevel(m_CharacterSkillInfo.GeneralTypeCode, m_CharacterSkillInfo.SkillUpgradeLv); 
		SkillLevelUseData.LevelData 		skillLevelUseData = EodGameDatascriptManager.Get.SkillLevelUseDataTable.GetSkillLevelUseDatae(m_CharacterSkillInfo.GeneralTypeCode, m_CharacterSkillInfo.SkillUpgradeLv);

		if(null == skillLevelCodeData) return;

		m_LabelSkillNameDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_Skill.skillNameTextCode);
		m_LabelSkillLevelValue.text = string.Format("Lv. {0}", m_CharacterSkillInfo.SkillUpgradeLv);

		m_LabelSkillDamagePercentDescNextLevel.text = m_LabelSkillDamagePercentDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21155);
		// Cooldown comes from the use-data row. Damage and needed points come from the level-up
		// row.
		m_LabelSkillCoolTimeValue.text = string.Format("{0} s", skillLevelUseData.skillCoolTime);
		m_LabelSkillDamagePercentValue.text = string.Format("{0} %", skillLevelCodeData.skDmgDisplay);
		m_LabelNeedSkillPointValue.text = skillLevelCodeData.needSkillPoint.ToString();
	}

	/// <summary>
	/// The level-up row is read at level + 1, but the use-data row stays at the current level. The
	/// next-level cooldown label therefore shows the current cooldown.
	/// </summary>
	void SetNextActiveSkillInfo()
	{
		int										nextLevelAddValue = 1;
		SkillLevelup.SkillCode					nextSkillLevelCodeData = EodGameDatascriptManager.Get.SkillLevelupTable.GetSkillLevel(m_Skill.generalTypeCode, m_CharacterSkillInfo.SkillUpgradeLv + nextLevelAddValue);
        SkillLevelUseData.LevelData				skillLevelUseData = EodGameDatascriptManager.Get.SkillLevelUseDataTable.GetSkillLevelUseDatae(m_CharacterSkillInfo.GeneralTypeCode, m_CharacterSkillInfo.SkillUpgradeLv);

		// No row for the next level is treated as the maximum level: next-level widgets are hidden
		// and the max message is shown.
		if(null == nextSkillLevelCodeData)
		{
			NGUITools.SetActive(m_NextLevelLabels, false);
			NGUITools.SetActive(m_NextLevelSprites, false);
			NGUITools.SetActive(m_LabelMaxSkillDesc.gameObject, true);

			return;
		}

		m_LabelSkillNameDescNextLevel.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_Skill.skillNameTextCode);
		m_LabelSkillLevelValueNextLevel.text = string.Format("Lv. {0}", m_CharacterSkillInfo.SkillUpgradeLv + nextLevelAddValue);

		m_LabelSkillCoolTimeValueNextLevel.text = string.Format("{0} s", skillLevelUseData.skillCoolTime);
		m_LabelSkillDamagePercentValueNextLevel.text = string.Format("{0} %", nextSkillLevelCodeData.skDmgDisplay);
		m_LabelNeedSkillPointValueNextLevel.text = nextSkillLevelCodeData.needSkillPoint.ToString();
	}

	/// <summary>
	/// Values come from the passive table and the record's level. A missing table row leaves the
	/// labels untouched.
	/// </summary>
	void SetCurrentPassiveSkillInfo()
	{
		PassiveSkill				passiveSkill = EodGameDatascriptManager.Get.PassiveSkillTable.GetData(m_Skill.generalTypeCode);

		if(null != passiveSkill)
		{
			m_LabelSkillNameDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_Skill.skillNameTextCode);
			m_LabelSkillLevelValue.text = string.Format("Lv. {0}", m_CharacterSkillInfo.SkillUpgradeLv);

			// The caption text code is offset by the option code. For example, optionCode 5 reads
			// text 46005.
			m_LabelSkillDamagePercentDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(46000 + passiveSkill.optionCode);
			// Value is base + level × per-level add. For example, base 10, add 2 and level 3 give
			// "16 %".
			m_LabelSkillDamagePercentValue.text = (passiveSkill.optionBaseValue + (m_CharacterSkillInfo.SkillUpgradeLv * passiveSkill.optionUpAdd)).ToString() + " %";
			m_LabelNeedSkillPointValue.text = passiveSkill.needSkillPoint.ToString();
			m_LabelSkillCoolTimeValue.text = "-";
		}
		else
		{

		}
	}
	/// <summary>
	/// Capped when the upgrade level reaches the table's skillLevelLimit. Otherwise it uses the
	/// same formula with level + 1, so the example above shows "18 %". Needed points are the same
	/// as for the current level.
	/// </summary>
	void SetNextPassiveSkillInfo()
	{
		int							nextLevelAddValue = 1;
		PassiveSkill				passiveSkill = EodGameDatascriptManager.Get.PassiveSkillTable.GetData(m_Skill.generalTypeCode);

		if(null != passiveSkill)
		{
			if(m_CharacterSkillInfo.SkillUpgradeLv >= passiveSkill.skillLevelLimit)
			{
				NGUITools.SetActive(m_NextLevelLabels, false);
				NGUITools.SetActive(m_NextLevelSprites, false);
				NGUITools.SetActive(m_LabelMaxSkillDesc.gameObject, true);

				return;
			}
			m_LabelSkillNameDescNextLevel.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_Skill.skillNameTextCode);
			m_LabelSkillLevelValueNextLevel.text = string.Format("Lv. {0}", m_CharacterSkillInfo.SkillUpgradeLv + nextLevelAddValue);

			m_LabelSkillDamagePercentDescNextLevel.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(46000 + passiveSkill.optionCode);
			m_LabelSkillDamagePercentValueNextLevel.text = (passiveSkill.optionBaseValue + ((m_CharacterSkillInfo.SkillUpgradeLv + nextLevelAddValue) * passiveSkill.optionUpAdd)).ToString() + " %";
			m_LabelNeedSkillPointValueNextLevel.text = passiveSkill.needSkillPoint.ToString();
			m_LabelSkillCoolTimeValueNextLevel.text = "-";
		}
		else
		{

		}
	}

	void SetSkillAbilityDesc()
	{
		m_LabelSkillAbilityDesc.text = string.Empty;
		m_LabelSkillAbilityDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_Skill.skillDescTextCode);
	}

	/// <summary>
	/// Builds the resource path from the image row's directory and file name. A missing row keeps
	/// the previous icon.
	/// </summary>
	void SetItemImage()
	{
		Image		imageCodeData = EodGameDatascriptManager.Get.ImageTable.GetData(m_Skill.iconImageCode);

		if(null != imageCodeData)
		{
			SetItemImage(imageCodeData.filePath + imageCodeData.fileName);
		}
		else
		{

		}
	}

	/// <summary>
	/// Prefixes "GameData/" before loading. If the texture fails to load, both icons keep their old
	/// texture. Otherwise they share the new one.
	/// </summary>
	void SetItemImage(string filePathName)
	{
		string pathName = "GameData/" + filePathName;

		Texture tex = EodResourceManager.Get.LoadTexture(pathName);
		if (tex == null)
		{
			return;
		}
		
		m_ItemIconNextLevel.mainTexture = m_ItemIcon.mainTexture = tex;
	}

	void ActiveSkillDescription(bool bCheck)
	{
		NGUITools.SetActive(m_DefaultSkillInfo, bCheck);
	}

	void ActiveSelectSkillInfo(bool bCheck)
	{
		NGUITools.SetActive(m_SelectSkillInfo, bCheck);
	}
	
	/// <summary>
	/// Opening fades in the store with the current character. Closing recomputes the point labels
	/// before the store is told to close.
	/// </summary>
	void ActiveSkillPointPopup(bool bCheck)
	{
		if(true == bCheck)
		{
			m_SkillPointStorePopup.StartFadeIn(0.2f, m_CharacterInfo);
		}
		else
		{
			SetSkillPoint();
			m_SkillPointStorePopup.OnClose();			
		}
	}

	/// <summary>
	/// Points used are the sum of (level − 1) over the active rack excluding its last entry, plus
	/// the full level of each passive skill. For example, active levels 3, 1, x give 2 + 0, passive
	/// levels 1 and 2 add 3, and max 20 leaves 15.
	/// </summary>
	void SetSkillPoint()
	{
		int slotSkillCount = m_CharacterInfo.ActiveSkillRack.Count - 1;
		int useNormalSkillPoint = 0;

		for (int i = 0; i < slotSkillCount;  i++)
		{
			useNormalSkillPoint += m_CharacterInfo.ActiveSkillRack[i].SkillUpgradeLv - 1;
		}

		for (int i = 0; i < m_CharacterInfo.PassiveSkillRack.Count; i++)
		{
			useNormalSkillPoint += m_CharacterInfo.PassiveSkillRack[i].SkillUpgradeLv;
		}

		// Written back into the character, so it replaces any earlier adjustment such as the
		// decrement in OnCompleteEnhanceSkill.
		m_CharacterInfo.CurrentNormalSkillPoint = m_CharacterInfo.MaxNormalSkillPoint - useNormalSkillPoint;

		int maxTotalSkillPoint = m_CharacterInfo.MaxNormalSkillPoint + m_CharacterInfo.MaxBuySkillPoint;

		m_LabelBasicSkillPoint.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21065) + string.Format(":{0}", m_CharacterInfo.CurrentNormalSkillPoint);
		m_LabelBuySkillPoint.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21153) + string.Format(":{0}", m_CharacterInfo.MaxBuySkillPoint);
	}

	/// <summary>
	/// Shows the inactive sprite once the current total reaches or exceeds the max.
	/// </summary>
	void SkillPointInitButtonSpriteTrans(int currentTotalPoint, int maxTotalPoint)
	{
		if(currentTotalPoint >= maxTotalPoint)
		{
			NGUITools.SetActive(spritePointInitButtonAcitve.gameObject, false);
			NGUITools.SetActive(spritePointpointInitButtonInActive.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(spritePointInitButtonAcitve.gameObject, true);
			NGUITools.SetActive(spritePointpointInitButtonInActive.gameObject, false);
		}
	}

	/// <summary>
	/// Uses the same level and cap conditions as the first two checks in OnClickSkillUpgrade.
	/// Available points are not considered.
	/// </summary>
	void EnhanceButtonSpriteTrans()
	{
		if(m_CharacterInfo.Level < m_CharacterSkillInfo.OpenLevel || m_CharacterSkillInfo.SkillUpgradeLv >= 7)
		{
			NGUITools.SetActive(spriteEnhanceButtonActive.gameObject, false);
			NGUITools.SetActive(spriteEnhanceButtonInActive.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(spriteEnhanceButtonActive.gameObject, true);
			NGUITools.SetActive(spriteEnhanceButtonInActive.gameObject, false);
		}
	}
	
	/// <summary>
	/// Shows the waiting UI, then assigns both callbacks before Transfer. OnTransfer fills the
	/// request, and OnComplete removes the waiting UI.
	/// </summary>
	void SendNetworkEnhanceSkill()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		enhanceSkillEvent = EodNetworkManager.Get.GetEventHandlerTest<EnhanceSkillEvent>(eProtocolCode.ENHANCE_SKILL);
		enhanceSkillEvent.OnTransfer = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnhanceSkill.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnhanceSkill.Response>.CallbackTransfer(OnTransferEnhanceSkill);
		enhanceSkillEvent.OnComplete = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnhanceSkill.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnhanceSkill.Response>.CallbackComplete(OnCompleteEnhanceSkill);

		enhanceSkillEvent.Transfer();
	}

	/// <summary>
	/// Request fields are set only when the stored auto-login account loads and the character is
	/// found. Otherwise they are left as they are. UInt64.Parse throws if the stored number is not
	/// numeric.
	/// </summary>
	void OnTransferEnhanceSkill(PelveBex.EvilOfDarkness.Protocol.Game.EnhanceSkill.Request request)
	{
		CAutoLoginAccount loginAccount = new CAutoLoginAccount();

		if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, loginAccount))
		{
			request.authenticationNumber = UInt64.Parse(loginAccount.strAutoLoginNumber);

			CharacterInfo	info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if(null != info)
			{
				request.characterId = info.CharacterID;
				request.skillCode = m_Skill.generalTypeCode;
			}
			else
			{	
			}
		}
		else
		{
		}
	}

	/// <summary>
	/// On success with a matching target skill, the level is updated, a point is deducted and the
	/// popup is redrawn through the active tab path, which falls back to passive. A non-matching
	/// target changes nothing. A null response or any other result redraws from the unchanged data.
	/// </summary>
	void OnCompleteEnhanceSkill(int result, PelveBex.EvilOfDarkness.Protocol.Game.EnhanceSkill.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();

		switch(result)
		{
			case Common.SUCCESS:
				{
					CharacterInfo				info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

					if(null != response)
					{
						if(m_Skill.generalTypeCode == response.targetSkill)
						{
							m_CharacterSkillInfo.SkillUpgradeLv = response.enhanceLevel;

							m_CharacterInfo.CurrentNormalSkillPoint -= 1;

							SetEodUISkillInfoPopup(m_Skill, eSkillTabState.ActiveSkillState);
						}
					}
					else
					{
						FailLocalEvent();
					}
				}
				break;
			default:
				if(false == Common.IsValid(result))
				{

				}

				FailLocalEvent();
				break;
		}
	}

	/// <summary>
	/// Redraws the popup from the local data as it stands, without applying any server result.
	/// </summary>
	void FailLocalEvent()
	{
		SetEodUISkillInfoPopup(m_Skill, eSkillTabState.ActiveSkillState);
	}
}
