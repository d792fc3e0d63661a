/*
 * Side panel that switches between a default prompt and a selected skill's details. Initialize
 * shows the default state with no skill and turns on the skill-point processor.
 * ReceiveSelectSkillInfo swaps the two windows and, for a non-null skill, has currentLevelInfo
 * draw the details and the description. It then asks the parent to refresh slot levels and passes
 * the selection to skillPointProcessor.
 */
using UnityEngine;

public sealed class EodUISkillInfoWindow : EodUIBase
{
	// Member
	public EodUISkill parent;
	
	public GameObject				defaultWindow;
	public GameObject				selectSkillWindow;
	
	public EodUISkillInfoPoint		skillPointProcessor;
	public EodUISkillInfoSelected	currentLevelInfo;

	public UILabel labelSkillInfoTitle;
	public UILabel labelSkillDesc;
	public UILabel labelDefaultDescFirst;
	public UILabel labelDefaultDescSecond;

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
	
	public void Initialize()
	{
		InitializeText();
		
		// Starts with no skill, so the default window is shown and the details window is hidden.
		ActivateSkillInfoWindow(null, PelveBex.EvilOfDarkness.TableEnum.eSkillType.NONE);
		skillPointProcessor.SetVisible(true);
	}
	private void InitializeText()
	{
		labelSkillInfoTitle.text 	= string.Empty;
		
		labelDefaultDescFirst.text 	= string.Empty;
		labelDefaultDescSecond.text 	= string.Empty;
		
		labelSkillInfoTitle.text 	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21120);
		labelDefaultDescFirst.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(73);
		labelDefaultDescSecond.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(74);
	}
	
	
	public void ReceiveSelectSkillInfo(PelveBex.EvilOfDarkness.GameDatascript.Skill skillInfo, PelveBex.EvilOfDarkness.TableEnum.eSkillType eSkillType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.NONE)
	{
		// The type passed here is NONE, so SetDefaultWindow leaves the default caption unchanged
		// and SetSkillPoint receives NONE. The real type reaches the processor afterwards through
		// SetSelectSkillInfo.
		if(ActivateSkillInfoWindow(skillInfo, PelveBex.EvilOfDarkness.TableEnum.eSkillType.NONE))
		{
			SelectSkillInfoDraw(skillInfo, eSkillType);
		}
		
		// Runs for both a selection and a deselection, so slot level labels refresh either way.
		parent.SlotInfoUpdate();
		skillPointProcessor.SetSelectSkillInfo(skillInfo, eSkillType);
	}
	
	public bool ActivateSkillInfoWindow(PelveBex.EvilOfDarkness.GameDatascript.Skill skillInfo, PelveBex.EvilOfDarkness.TableEnum.eSkillType eSkillType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.NONE)
	{
		// Returns true only when there is a skill whose details should be drawn.
		if(skillInfo == null)
		{
			SetDefaultWindow(true, eSkillType);
			selectSkillWindow.SetActive(false);
			skillPointProcessor.SetSkillPoint(eSkillType);
			
			return false;
		}
		else
		{
			SetDefaultWindow(false, eSkillType);
			selectSkillWindow.SetActive(true);
			skillPointProcessor.SetSkillPoint(eSkillType);
			return true;
		}
	}
	
	
	
	private void SelectSkillInfoDraw(PelveBex.EvilOfDarkness.GameDatascript.Skill skillInfo, PelveBex.EvilOfDarkness.TableEnum.eSkillType eSkillType)
	{
		currentLevelInfo.SetVisible(true, skillInfo, eSkillType);
		SkillDescriptionDraw(skillInfo);
	}

	private void SkillDescriptionDraw(PelveBex.EvilOfDarkness.GameDatascript.Skill skillInfo)
	{
		labelSkillDesc.text = string.Empty;

		labelSkillDesc.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(skillInfo.skillDescTextCode);
	}
	
	private void SetDefaultWindow(bool isActive, PelveBex.EvilOfDarkness.TableEnum.eSkillType skillType)
	{
		defaultWindow.SetActive(isActive);
		// ACTIVE and PASSIVE/GUARDIAN pick different second default captions. NONE leaves the
		// caption as it was.
		switch(skillType)
		{
		case PelveBex.EvilOfDarkness.TableEnum.eSkillType.ACTIVE:
			labelDefaultDescSecond.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(74);
			break;
		case PelveBex.EvilOfDarkness.TableEnum.eSkillType.PASSIVE:
		case PelveBex.EvilOfDarkness.TableEnum.eSkillType.GUARDIAN:
			labelDefaultDescSecond.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(73);
			break;
		}
	}
	
	public void OnClose()
	{
		
	}

}
