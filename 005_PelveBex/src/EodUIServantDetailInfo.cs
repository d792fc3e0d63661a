/*
 * Shows one servant's details. SetEodUIServantDetailInfo first fills the fixed caption labels from
 * the text table for the current language. If a servant is given, it then fills the description,
 * the skill rows and thirteen stat values. Skills come from the servant's general type code,
 * redirected to the table's targetTypeCode when that is positive, and entries without a name code
 * are skipped. Each stat combines the servant's base value with the matching ServantLevelUPStatus
 * value through ServantInfo.GradeImprovedAbilityCalculator for its grade and level. OnClickClose
 * hands closing to EodStateManager.OutState, while OnClose destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

using PelveBex.EvilOfDarkness.Define;
using Skill = PelveBex.EvilOfDarkness.GameDatascript.Skill;

public sealed class EodUIServantDetailInfo : MonoBehaviour
{
	public UILabel labelTitleName;
	public UILabel labelServantDescName;
	public UILabel labelServantSkillDescName;
	public UILabel labelServantAttributeDescName;
	public UILabel labelAttackName;
	public UILabel labelAttackSpeedName;
	public UILabel labelCriticalPercentName;
	public UILabel labelCriticalPowerName;
	public UILabel labelCriticalResistanceName;
	public UILabel labelDefenceName;
	public UILabel labelDamageReduceName;
	public UILabel labelHpName;
	public UILabel labelHpRegenerationName;
	public UILabel labelAvoidanceName;
	public UILabel labelStateResistanceName;
	public UILabel labelAccuracyName;
	public UILabel labelMovementSpeedName;

	public UILabel labelServantDesc;
	public UILabel labelAttackValue;
	public UILabel labelAttackSpeedValue;
	public UILabel labelCriticalPercentValue;
	public UILabel labelCriticalPowerValue;
	public UILabel labelCriticalResistanceValue;
	public UILabel labelDefenceValue;
	public UILabel labelDamageReduceValue;
	public UILabel labelHpValue;
	public UILabel labelHpRegenerationValue;
	public UILabel labelAvoidanceValue;
	public UILabel labelStateResistanceValue;
	public UILabel labelAccuracyValue;
	public UILabel labelMovementSpeedValue;


	/// <summary>
	/// Set on every SetEodUIServantDetailInfo call and read by the three fill methods that follow
	/// it.
	/// </summary>
	private ServantInfo servantInfo;

	/// <summary>
	/// These three lists are parallel: index i in each forms one skill row. SetServantSkillInfos
	/// loops up to labelSkillNames.Count, so the other two lists need at least that many entries.
	/// </summary>
	public List<UISprite> spriteSkillIcons = new List<UISprite>();
	public List<UILabel> labelSkillNames = new List<UILabel>();
	public List<UILabel> labelSkillDescs = new List<UILabel>();



	void Awake()
	{
		
	}
	
	void Start() 
	{
		// Places the panel at a fixed local position when it starts.
		transform.localPosition = new Vector3(-277f, -56f, 0);
	}
	
	void Update() 
	{
	
	}

	// Initialize
	private void Initialize()
	{
		InitializeText();
	}

	private void InitializeText()
	{
		labelTitleName.text = string.Empty;
		labelServantDescName.text = string.Empty;
		labelServantSkillDescName.text = string.Empty;
		labelServantAttributeDescName.text = string.Empty;
		labelAttackName.text = string.Empty;
		labelAttackSpeedName.text = string.Empty;
		labelCriticalPercentName.text = string.Empty;
		labelCriticalPowerName.text = string.Empty;
		labelCriticalResistanceName.text = string.Empty;
		labelDefenceName.text = string.Empty;
		labelDamageReduceName.text = string.Empty;
		labelHpName.text = string.Empty;
		labelHpRegenerationName.text = string.Empty;
		labelAvoidanceName.text = string.Empty;
		labelStateResistanceName.text = string.Empty;
		labelAccuracyName.text = string.Empty;
		labelMovementSpeedName.text = string.Empty;

		// The captions are looked up by fixed text keys, so they follow the current language each
		// time the panel is set.
		labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57018);
		labelServantDescName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57019);
		labelServantSkillDescName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57020);
		labelServantAttributeDescName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57021);
		labelAttackName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57013);
		labelAttackSpeedName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57022);
		labelCriticalPercentName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57023);
		labelCriticalPowerName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57024);
		labelCriticalResistanceName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57025);
		labelDefenceName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57014);
		labelDamageReduceName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57026);
		labelHpName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57012);
		labelHpRegenerationName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57027);
		labelAvoidanceName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57029);
		labelStateResistanceName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57030);
		labelAccuracyName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57031);
		labelMovementSpeedName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57032);
	}

	public void SetEodUIServantDetailInfo(ServantInfo servantInfo)
	{
		// Initialize runs even for a null servant, so the captions refresh while the value labels
		// keep their previous content.
		Initialize();

		this.servantInfo = servantInfo;

		if (servantInfo != null)
		{
			SetServantDescription();
			SetServantSkillInfos();
			SetServantAbility();
		}
	}

	public void OnClickClose()
	{
		// (주의) 터치 시스템 유틸리티에서 열린 윈도우가 존재하지 않는다는 이유로..
		// 멫번 터치패턴 이슈가 발생하였음. 따라서 아래의 조건을 구글링하여 발견했음..
		// 터치시스템 유틸리티와 NGUI와 싸우지 않도록 하자... 또한 윈도우 생성시 True로 만들어 놓을 것..

		if (Input.touchCount > 1)
			return;

		// A touch count above one returns early, so only a single touch leaves the state.
		EodStateManager.Get.OutState();
	}

	public void OnClose()
	{
		// Unity's Destroy takes effect at the end of the frame.
		Destroy(this.gameObject);
	}
	
	private void SetServantDescription()
	{
		labelServantDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(servantInfo.ServantData.servantDescriptionKey);
	}


	private void SetServantSkillInfos()
	{
		// 초기화..
		for (int i = 0; i < labelSkillNames.Count; ++i)
		{
			labelSkillNames[i].text = string.Empty;
			labelSkillDescs[i].text = string.Empty;
			spriteSkillIcons[i].gameObject.SetActive(false);
		}

		int generalTypeCode = servantInfo.ServantData.generalTypeCode;
		Servant servantData = EodGameDatascriptManager.Get.ServantTable.GetData(generalTypeCode);

		// 레어/유니크 서번트 타입일 경우 일반 서번트 타입 코드 값을 사용한다.
		// 주의: 이 코드는 서번트의 일반/레어/유니크 타입에 따른 스킬 데이터가 일반 서번트 타입 코드에 대해서만 존재하기 때문에 추가된 코드입니다.
		// 템플릿은 일반/레어/유니크 스킬 데이터가 일반 서번트 타입 코드에 대해서만 존재하며
		// 그 외 서버는 일반/레어/유니크 서번트 타입 코드에 대해서도 스킬 데이터가 전부 존재합니다.
		if (servantData != null && servantData.targetTypeCode > 0)
		{
			generalTypeCode = servantData.targetTypeCode;
		}
		List<Skill> skills = EodGameDatascriptManager.Get.SkillTable.GetNonBasicSkills(generalTypeCode);

		if (skills != null)
		{
			// labelCount counts filled rows apart from i, because skipped skills take no row. For
			// example, with skills [A (name code -1), B, C] and two rows, B fills row 0 and C
			// fills row 1.
			int labelCount = 0;
			for (int i = 0; i < skills.Count; ++i)
			{ 
				// Skills beyond the available rows are not shown.
				if (labelCount >= labelSkillNames.Count)
				{	break;	}

                // A skill whose name text code is -1 gets no row.
                if (skills[i].skillNameTextCode == -1)
                {   continue;   }

				labelSkillNames[labelCount].text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(skills[i].skillNameTextCode);
				labelSkillDescs[labelCount].text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(skills[i].skillDescTextCode);
				spriteSkillIcons[labelCount].gameObject.SetActive(true);

				SetSkillIconImage(skills[i], spriteSkillIcons[labelCount]);
				labelCount++;							
			}
		}
	}

	private void SetSkillIconImage(Skill skillData, UISprite sprite)
	{
		// If the image entry or its atlas prefab is missing, the sprite keeps its previous atlas
		// and sprite name.
		Image image = EodGameDatascriptManager.Get.ImageTable.GetData(skillData.iconImageCode);
		
		if (image != null)
		{
			GameObject resource = EodResourceManager.Get.GetResData(image.atlasName, eResFileType.Prefab) as GameObject;
			
			if (resource != null)
			{
				UIAtlas atlas = resource.GetComponent<UIAtlas>();
				sprite.atlas = atlas;
				sprite.spriteName = image.fileName;
			}
		}
	}


	private void SetServantAbility()
	{
		// The level-up values are looked up by the servant's own GeneralTypeCode, not by the
		// redirected code used for skills.
		ServantLevelUPStatus levelUPStatus = EodGameDatascriptManager.Get.ServantLevelUPStatusTable.GetData(servantInfo.GeneralTypeCode);

		// Attack, defence and HP are rounded to integers with group separators, for example
		// 12345.6 becomes "12,346". Rate stats use "0.#" plus " %", for example 12.34 becomes
		// "12.3 %" and 5.0 becomes "5 %".
		labelAttackValue.text = Mathf.RoundToInt(ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.attkPow, levelUPStatus.attkPow, servantInfo.eGrade, servantInfo.Level)).ToString("#,##0");
		labelAttackSpeedValue.text = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.attkSpd, levelUPStatus.attkSpd, servantInfo.eGrade, servantInfo.Level).ToString("0.#") + " %";
		labelCriticalPercentValue.text = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.crtRt, levelUPStatus.crtRt, servantInfo.eGrade, servantInfo.Level).ToString("0.#") + " %";
		labelCriticalPowerValue.text = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.ctrPow, levelUPStatus.ctrPow, servantInfo.eGrade, servantInfo.Level).ToString("0.#") + " %";
		labelCriticalResistanceValue.text = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.crtPowDecr, levelUPStatus.crtPowDecr, servantInfo.eGrade, servantInfo.Level).ToString("0.#") + " %";
		labelDefenceValue.text = Mathf.RoundToInt(ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.dfsPow, levelUPStatus.dfsPow, servantInfo.eGrade, servantInfo.Level)).ToString("#,##0");
		labelDamageReduceValue.text = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.dmgDecr, levelUPStatus.dmgDecr, servantInfo.eGrade, servantInfo.Level).ToString("0.#") + " %";
		labelHpValue.text = Mathf.RoundToInt(ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.hp, levelUPStatus.hp, servantInfo.eGrade, servantInfo.Level)).ToString("#,##0");
		// HP regeneration and movement speed are formatted with "#,##0" directly, so they show
		// without decimals and without a percent sign.
		labelHpRegenerationValue.text = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.hpRegenerationPer5Sec, levelUPStatus.hpRegenerationPer5Sec, servantInfo.eGrade, servantInfo.Level).ToString("#,##0");
		labelAvoidanceValue.text = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.avdRt, levelUPStatus.avdRt, servantInfo.eGrade, servantInfo.Level).ToString("0.#") + " %";
		labelStateResistanceValue.text = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.stReg, levelUPStatus.stReg, servantInfo.eGrade, servantInfo.Level).ToString("0.#") + " %";
		labelAccuracyValue.text = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.accr, levelUPStatus.accr, servantInfo.eGrade, servantInfo.Level).ToString("0.#") + " %";
		labelMovementSpeedValue.text = ServantInfo.GradeImprovedAbilityCalculator(servantInfo.ServantData.mvSpd, levelUPStatus.mvSpd, servantInfo.eGrade, servantInfo.Level).ToString("#,##0");
	}
}
