/*
 * One skill slot button in a list. The list calls one of two SetVisible overloads to store the
 * character, skill, parent and type. Passive and guardian data are copied into a Skill object so
 * the rest of the slot reads a single shape. Every show refreshes the name, icon, lock and level
 * label. A toggle click reports the skill, or null, to the parent list, and hiding turns the
 * toggle off.
 */
using UnityEngine;

public sealed class EodUISkillSlotItem : EodUIBase
{
	// Member
	public UILabel			labelSkillName;
	public UILabel			labelSkillLevel;
	public UILabel			labelOpenLevel;
	public UISprite			itemIcon;

	public UISprite			spriteLock;
	
	private PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo;
	private PelveBex.EvilOfDarkness.GameDatascript.Skill skillInfo;
	
	private EodUISkillListWindow parent;

	bool initializeSwich = false;

	private PelveBex.EvilOfDarkness.TableEnum.eSkillType eSkillType;
	

	
	// Event
	private void Awake()
	{
		
	}
	
	private void Start()
	{
		
	}
	
	private void OnDisable()
	{
		
	}
	
	private void Update()
	{

	}
	
	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);
		
		if(visible == true)
		{
			// Name, icon, lock and level label are refreshed on every show.
			if(initializeSwich == false)
			{
				initializeSwich = true;
				Initialize();
			}
			else
			{
				Initialize();
			}
		}
		else
		{
			OnClose();
		}
		
	}
	private void Initialize()
	{
		SetSkillName();
		SetSkillImage();
		LockIconOpenCheck();
		SkillSlotLevelCheck();
	}
	
	public void SetVisible(EodUISkillListWindow parentObject, PelveBex.EvilOfDarkness.Data.CharacterInfo charInfo, PelveBex.EvilOfDarkness.GameDatascript.Skill skill)
	{
		skillInfo = skill;
		characterInfo = charInfo;
		parent = parentObject;
		// Active skills keep the table's Skill object as given.
		eSkillType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.ACTIVE;
		
		SetVisible(true);
	}
	
	public void SetVisible(EodUISkillListWindow parentObject, PelveBex.EvilOfDarkness.Data.CharacterInfo charInfo, PelveBex.EvilOfDarkness.GameDatascript.PassiveSkill skill, PelveBex.EvilOfDarkness.TableEnum.eSkillType skillType)
	{
		characterInfo = charInfo;
		parent = parentObject;
		eSkillType = skillType;
		
		// Reuses the Skill object already held and creates one only the first time. The fields the
		// slot reads are overwritten on each call.
		if(skillInfo == null)
		{
			skillInfo = new PelveBex.EvilOfDarkness.GameDatascript.Skill();
		}
		skillInfo.openLevel				= skill.openLevel;
		skillInfo.iconImageCode			= skill.iconImageCode;
		skillInfo.skillNameTextCode		= skill.skillNameTextCode;
		skillInfo.skillDescTextCode		= skill.skillDescTextCode;
		// skillCode is stored as generalTypeCode, so the generalTypeCode lookups below work for
		// passive and guardian skills.
		skillInfo.generalTypeCode		= skill.skillCode;
		skillInfo.skillType				= skillType;

		SetVisible(true);
	}
	
	private void SetSkillName()
	{
		labelSkillName.text	= string.Empty;
		labelSkillName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(skillInfo.skillNameTextCode);
	}
	
	private void SetSkillImage()
	{	
		PelveBex.EvilOfDarkness.GameDatascript.Image skillInfoImage = EodGameDatascriptManager.Get.ImageTable.GetData(skillInfo.iconImageCode);

		if(skillInfoImage != null)
		{
			SetItemImage(skillInfoImage.atlasName, skillInfoImage.fileName);
		}
		else
		{
			return;
		}
	}
	
	private void SetItemImage(string filePath, string fileName)
	{
		itemIcon.atlas 		= GetAtlas(filePath);
		itemIcon.spriteName	= fileName;
	}
	
	public void SkillSlotLevelCheck()
	{
		int uiSkillLevel = 0;
		int limiedLevel = 0;
		switch(eSkillType)
		{
		case PelveBex.EvilOfDarkness.TableEnum.eSkillType.ACTIVE:
			// Expects the character to own the skill. A missing record would make this dereference
			// throw.
			uiSkillLevel = (int)characterInfo.FindActiveSkillByCode(skillInfo.generalTypeCode).SkillUpgradeLv;
			limiedLevel = GetSkillLimiedLevel();
			
			break;
		case PelveBex.EvilOfDarkness.TableEnum.eSkillType.PASSIVE:
			uiSkillLevel = (int)characterInfo.FindPassiveSkillByCode(skillInfo.generalTypeCode).SkillUpgradeLv;
			limiedLevel = GetSkillLimiedLevel();
			
			break;
		case PelveBex.EvilOfDarkness.TableEnum.eSkillType.GUARDIAN:
			uiSkillLevel = (int)characterInfo.FindGuardianSkillByCode(skillInfo.generalTypeCode).SkillUpgradeLv;
			limiedLevel = GetSkillLimiedLevel();
			break;
		}
		
		// Level 3 with a limit of 7 shows "[3/7]". The limit is 0 when no SkillType row exists.
		labelSkillLevel.text = string.Format("[{0}/{1}]", uiSkillLevel, limiedLevel);
	}
	
	private int GetSkillLimiedLevel()
	{
		int skillLimiedLevel = 0;

		PelveBex.EvilOfDarkness.GameDatascript.SkillType skillTypeInfo = EodGameDatascriptManager.Get.SkillTypeTable.GetDataBySkillCode(skillInfo.generalTypeCode);
		if (skillTypeInfo != null)
		{
			skillLimiedLevel = skillTypeInfo.skillLevelLimit;
		}
		else
		{
			
		}
		return skillLimiedLevel;
	}
	
	private void LockIconOpenCheck()
	{
		if(labelOpenLevel != null)
		{
			labelOpenLevel.text	= string.Format("Lv.{0}", skillInfo.openLevel);
		}

		// The lock shows while the open level exceeds the character level. For example, open level
		// 20 at character level 15 is locked, and at level 20 it unlocks.
		if(skillInfo.openLevel > characterInfo.Level)
		{
			NGUITools.SetActive(spriteLock.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(spriteLock.gameObject, false);
		}
	}
	
	private void OnClose()
	{
		// Turns the toggle off on hide so no slot stays selected.
		GetComponent<UIToggle>().value = false;
	}
	
	public void OnClickSlotItem()
	{
		if(parent == null)
		{
			return;
		}
		// UIToggle.current is the toggle that sent this notification. Turning it on selects the
		// skill, and turning it off sends null so the parent clears the details.
		if (UIToggle.current.value == true) 
		{
			parent.ActivateSkillSlotInfo(skillInfo);
		}
		else
		{
			parent.ActivateSkillSlotInfo(null);
		}
	}
}
