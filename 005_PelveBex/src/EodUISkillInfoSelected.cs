/*
 * Fills the detail panel for one selected skill, with current-level and next-level values side by
 * side. SetVisible(visible, skill, type) shows the panel, fills the values for the given type and
 * sets the icon. Active skills read cooldown and damage rows by level from two tables. Passive and
 * guardian skills compute an option value as base plus level times increment. At the level cap the
 * next-level column is blanked and the arrows are hidden. All types share the same labels, so each
 * path either rewrites or clears every label it uses.
 */
using UnityEngine;

public sealed class EodUISkillInfoSelected : EodUIBase
{
	// Member
	public UISprite			itemIcon;
	public UILabel			labelSkillName;
	public UILabel			labelSkillLevelDesc;
	public UILabel			labelAbilityFirstDesc;
	public UILabel			labelAbilitySecondDesc;
	public UILabel			labelAbilityThirdDesc;
	public UILabel			labelCurrentSkillLevelValue;
	public UILabel			labelNextSkillLevelValue;
	public UILabel			labelCurrentLevelFirstAbilityValue;
	public UILabel			labelNextLevelFirstAbilityValue;
	public UILabel			labelCurrentLevelSecondAbilityValue;
	public UILabel			labelNextLevelSecondAbilityValue;
	public UILabel			labelNeedSkillPointValue;
	
	public UISprite			spriteFirstArrow;
	public UISprite			spriteSecondArrow;
	public UISprite			spriteThirdArrow;

	// Event
	private void Awake()
	{
		
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{

	}

	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);
		
		if(visible == true){
			Initialize();
		}
	}
	/// <summary>
	/// The values and icon are filled even when visible is false. The type decides which detail
	/// routine runs.
	/// </summary>
	public void SetVisible(bool visible, PelveBex.EvilOfDarkness.GameDatascript.Skill skillInfo, PelveBex.EvilOfDarkness.TableEnum.eSkillType eSkillType)
	{
		SetVisible(visible);
		SetSkillParameter(skillInfo, eSkillType);
		SetSkillImage(skillInfo);
	}

	public void Initialize()
	{
		InitializeText();
	}
	private void InitializeText()
	{
	}
	
	private void SetSkillParameter(PelveBex.EvilOfDarkness.GameDatascript.Skill skillInfo, PelveBex.EvilOfDarkness.TableEnum.eSkillType eSkillType)
	{
		PelveBex.EvilOfDarkness.Data.CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		// With no selected character nothing is rewritten, not even the skill name, so the labels
		// keep the previous skill's values.
		if(charInfo == null){
			return;
		}

		// Any other type, such as NONE, skips the detail update, but the name below is still set.
		switch (eSkillType)
		{
		case PelveBex.EvilOfDarkness.TableEnum.eSkillType.ACTIVE:
			SetDetailParameter(skillInfo);
			break;
		case PelveBex.EvilOfDarkness.TableEnum.eSkillType.PASSIVE:
			
			// Passive and guardian skills share one layout and differ only in which character list
			// is searched. A null record is handled inside SetPassiveSkillDetailParameter.
			PelveBex.EvilOfDarkness.Data.SkillInfo passiveInfo = charInfo.FindPassiveSkillByCode(skillInfo.generalTypeCode);
			SetPassiveSkillDetailParameter(skillInfo, passiveInfo);
			break;
		case PelveBex.EvilOfDarkness.TableEnum.eSkillType.GUARDIAN:
			
			PelveBex.EvilOfDarkness.Data.SkillInfo guardianInfo = charInfo.FindGuardianSkillByCode(skillInfo.generalTypeCode);
			SetPassiveSkillDetailParameter(skillInfo, guardianInfo);
			break;
		}

		labelSkillName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(skillInfo.skillNameTextCode);
	}
	
	private void SetDetailParameter(PelveBex.EvilOfDarkness.GameDatascript.Skill skillInfo)
	{
		//셋다 Actibe됨.
		spriteFirstArrow.gameObject.SetActive(true);
		spriteSecondArrow.gameObject.SetActive(true);
		spriteThirdArrow.gameObject.SetActive(true);
		
		//현재 레벨
		PelveBex.EvilOfDarkness.Data.CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		// Relies on SetSkillParameter having checked that the selected character exists.
		PelveBex.EvilOfDarkness.Data.SkillInfo skill = charInfo.FindActiveSkillByCode(skillInfo.generalTypeCode);
		if(skill == null) {
			return;
		}
		
		//스킬 쿨타임 테이블 (스킬 레벨마다 쿨타임이 다름.)
		PelveBex.EvilOfDarkness.GameDatascript.SkillLevelUseData.LevelData coolTimeSkillInfo 
			= EodGameDatascriptManager.Get.SkillLevelUseDataTable.GetSkillLevelUseDatae(skillInfo.generalTypeCode, (int)skill.SkillUpgradeLv);
		// 스킬 실제 데미지 테이블 (스킬 레벨마다 실제 데미지가 다름)
		PelveBex.EvilOfDarkness.GameDatascript.SkillLevelup.SkillCode skillDamageInfo 
			= EodGameDatascriptManager.Get.SkillLevelupTable.GetSkillLevel(skillInfo.generalTypeCode, (int)skill.SkillUpgradeLv);
		
		// If either row for the current level is missing, the method stops and leaves every value
		// label from the previous selection.
		if(coolTimeSkillInfo == null){
			return ;
		}
		if(skillDamageInfo == null){
			return;
		}
		
		//각각 쿨타임, 스킬 데미지.
		labelAbilityFirstDesc.text		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21117);
		labelAbilitySecondDesc.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21155);
		labelAbilityThirdDesc.text		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21156);

		labelCurrentSkillLevelValue.text		= string.Format("Lv. {0}", skill.SkillUpgradeLv);
		labelCurrentLevelFirstAbilityValue.text	= string.Format("{0} s", coolTimeSkillInfo.skillCoolTime);
		labelCurrentLevelSecondAbilityValue.text	= string.Format("{0} %", skillDamageInfo.skDmgDisplay);
		
		
		// Level 7 is the active-skill cap here, fixed in code rather than read from a table. At 7
		// or above, the next-level column, the cost and all arrows are cleared and no next-level
		// rows are fetched, so a Lv 7 skill shows only its current cooldown and damage.
		if(skill.SkillUpgradeLv >= 7)
		{
			labelNextSkillLevelValue.text			= string.Empty;
			
			labelNextLevelFirstAbilityValue.text		= string.Empty;
			labelNextLevelSecondAbilityValue.text		= string.Empty;
			labelNeedSkillPointValue.text				= string.Empty;
			labelAbilityThirdDesc.text					= string.Empty;
			spriteFirstArrow.gameObject.SetActive(false);
			spriteSecondArrow.gameObject.SetActive(false);
			spriteThirdArrow.gameObject.SetActive(false);
			
			// When the displayed damage is 0, the damage caption and value are blanked as well.
			if(skillDamageInfo.skDmgDisplay == 0)
			{
				labelAbilitySecondDesc.text				= string.Empty;
				labelCurrentLevelSecondAbilityValue.text	= string.Empty;
			}
			
			return;
		}
		
		//다음 레벨
		PelveBex.EvilOfDarkness.GameDatascript.SkillLevelUseData.LevelData coolTimeNextSkillInfo 
			= EodGameDatascriptManager.Get.SkillLevelUseDataTable.GetSkillLevelUseDatae(skillInfo.generalTypeCode, (int)skill.SkillUpgradeLv + 1);
		PelveBex.EvilOfDarkness.GameDatascript.SkillLevelup.SkillCode skillDamageNextInfo 
			= EodGameDatascriptManager.Get.SkillLevelupTable.GetSkillLevel(skillInfo.generalTypeCode, (int)skill.SkillUpgradeLv + 1);
		
		// A missing next-level row stops the method after the current column is written, so the
		// next-level labels keep their old text.
		if(coolTimeNextSkillInfo == null){
			return ;
		}
		if(skillDamageNextInfo == null){
			return;
		}
		
		labelNextSkillLevelValue.text			= string.Format("Lv. {0}", skill.SkillUpgradeLv + 1);
		labelNextLevelFirstAbilityValue.text		= string.Format("{0} s", coolTimeNextSkillInfo.skillCoolTime);
		labelNextLevelSecondAbilityValue.text		= string.Format("{0} %", skillDamageNextInfo.skDmgDisplay);
		labelNeedSkillPointValue.text				= string.Format("{0}", skillDamageNextInfo.needSkillPoint);
		
		// When neither level shows damage, the second row is reused for the cost. It takes the
		// third row's caption and shows needSkillPoint, and the third row is cleared. For example,
		// damage 0 to 0 with a cost of 2 shows "2" in the second next-level slot.
		if(skillDamageInfo.skDmgDisplay == 0 && skillDamageNextInfo.skDmgDisplay == 0)
		{
			spriteThirdArrow.gameObject.SetActive(false);
			labelAbilityThirdDesc.text					= string.Empty;
			labelCurrentLevelSecondAbilityValue.text 	= string.Empty;
			labelNeedSkillPointValue.text 				= string.Empty;
			labelAbilitySecondDesc.text 				= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21156);
			labelNextLevelSecondAbilityValue.text 		= string.Format("{0}", skillDamageNextInfo.needSkillPoint);
		}
	}
	
	private void SetPassiveSkillDetailParameter(PelveBex.EvilOfDarkness.GameDatascript.Skill skillInfo, PelveBex.EvilOfDarkness.Data.SkillInfo characterSkillInfo)
	{
		// The passive layout uses only two rows, so the third arrow starts hidden.
		spriteFirstArrow.gameObject.SetActive(true);
		spriteSecondArrow.gameObject.SetActive(true);
		spriteThirdArrow.gameObject.SetActive(false);
		
		// With no character record, only the arrows change and the other labels keep their
		// previous text.
		if(characterSkillInfo == null){
			return;
		}
			
		//다음 표시할 스킬 정보.
		PelveBex.EvilOfDarkness.GameDatascript.PassiveSkill skillPassiveInfo = EodGameDatascriptManager.Get.PassiveSkillTable.GetData(skillInfo.generalTypeCode);
		
		if(skillPassiveInfo == null){
			return;
		}
		
		labelCurrentSkillLevelValue.text		= string.Format("Lv. {0}", characterSkillInfo.SkillUpgradeLv);

		// The caption's text code is the option code plus 46000, so each option code selects its
		// own caption.
		labelAbilityFirstDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(skillPassiveInfo.optionCode + 46000);
		labelAbilitySecondDesc.text		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21156);

		// optionDataInfo is not null-checked. Its data type only decides whether a "%" suffix is
		// added.
		PelveBex.EvilOfDarkness.GameDatascript.OptionParameter optionDataInfo = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(skillPassiveInfo.optionCode);
		//현재 능력
		if((int)characterSkillInfo.SkillUpgradeLv > 0){
			labelCurrentLevelFirstAbilityValue.text	= 
			string.Format("{0:0.##} {1}"
			              ,skillPassiveInfo.optionBaseValue + characterSkillInfo.SkillUpgradeLv * skillPassiveInfo.optionUpAdd
			              , ((optionDataInfo.optionDataType == eOptionDataType.Per)?"%":string.Empty));
		}else{
			labelCurrentLevelFirstAbilityValue.text	= 
			string.Format("0 {0}"
			              , ((optionDataInfo.optionDataType == eOptionDataType.Per) ? "%" : string.Empty));
		}
		
		
		
		// The cap comes from the passive table's skillLevelLimit, unlike the fixed 7 used for
		// active skills.
		if(characterSkillInfo.SkillUpgradeLv >= skillPassiveInfo.skillLevelLimit)
		{
			labelNextSkillLevelValue.text 				= string.Empty;
			
			labelNextLevelFirstAbilityValue.text 		= string.Empty;
			labelNextLevelSecondAbilityValue.text 		= string.Empty;
			labelAbilitySecondDesc.text 				= string.Empty;
			
			spriteFirstArrow.gameObject.SetActive(false);
			spriteSecondArrow.gameObject.SetActive(false);
			spriteThirdArrow.gameObject.SetActive(false);
		}
		else
		{
			// The next level is computed the same way at level + 1. Its cost goes into the second
			// next-level label.
			labelNextSkillLevelValue.text				= string.Format("Lv. {0}", characterSkillInfo.SkillUpgradeLv+1);
			
			labelNextLevelFirstAbilityValue.text		= 
				string.Format("{0:0.##} {1}"
				              , skillPassiveInfo.optionBaseValue + (characterSkillInfo.SkillUpgradeLv + 1) * skillPassiveInfo.optionUpAdd
				              , ((optionDataInfo.optionDataType == eOptionDataType.Per) ? "%" : string.Empty));
			labelNextLevelSecondAbilityValue.text		= skillPassiveInfo.needSkillPoint.ToString();
		}
		
		// Whenever this point is reached, these three labels end up empty for both passive and
		// guardian skills.
		labelCurrentLevelSecondAbilityValue.text 		= string.Empty;
		labelAbilityThirdDesc.text						= string.Empty;
		labelNeedSkillPointValue.text					= string.Empty;
	}
	
	/// <summary>
	/// If the image row is missing, the previous icon stays.
	/// </summary>
	private void SetSkillImage(PelveBex.EvilOfDarkness.GameDatascript.Skill skillInfo)
	{
		// 테이블에서 코드 확인 후 정보 출력..
		PelveBex.EvilOfDarkness.GameDatascript.Image skillInfoImage = EodGameDatascriptManager.Get.ImageTable.GetData(skillInfo.iconImageCode);
		
		if(skillInfoImage != null)
		{
			SetSkillImage(skillInfoImage.atlasName, skillInfoImage.fileName);
		}
		else
		{
			return;
		}
	}
	
	private void SetSkillImage(string filePath, string fileName)
	{
		// The atlas is resolved by name through GetAtlas from the base class.
		itemIcon.atlas 		= GetAtlas(filePath);
		itemIcon.spriteName	= fileName;
	}
	
	
	private void SerGuardianSkillParamerer()
	{
		
	}
}
