/*
 * Shows the slot list for one skill type, set in eSkillType. The first show runs Initialize once,
 * later shows only refill the slots, and hiding goes to OnClose. Slots are paired by index with
 * the skills that a table returns for the character or type. A click on a slot comes back through
 * ActivateSkillSlotInfo and goes up to the parent together with this window's type.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class EodUISkillListWindow : EodUIBase
{
	public EodUISkill parent;
	public PelveBex.EvilOfDarkness.TableEnum.eSkillType eSkillType;

	private PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo;
	
	// Member
	public List<EodUISkillSlotItem> slotItemList = new List<EodUISkillSlotItem>();

	/// <summary>
	/// Marks whether the first-show setup has already run.
	/// </summary>
	private bool initializeSwich = false;

	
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

		if(visible == true)
		{
			if(initializeSwich == false)
			{
				initializeSwich = true;
				Initialize();
			}
			else
			{
				VisibleSlotItem();
			}
		}
		else 
		{
			OnClose();
		}
		
	}
	
	
	/// <summary>
	/// The character is stored before SetVisible because VisibleSlotItem reads characterInfo.
	/// </summary>
	public void SetVisible(bool visible, PelveBex.EvilOfDarkness.Data.CharacterInfo charInfo)
	{
		characterInfo = charInfo;
		SetVisible(visible);
	}

	public void ActivateSkillSlotInfo(PelveBex.EvilOfDarkness.GameDatascript.Skill skillInfo)
	{
		// A null skill means the slot was deselected. The tutorial state is advanced only for a
		// real selection.
		parent.ActivateSkillSlotInfo(skillInfo, eSkillType);
		
		if(skillInfo != null)
		{
			parent.SetTutorialState();
		}
		
	}
	
	public void SlotInfoUpdate()
	{
		SlotSkillSlotLevelCheck();
	}
	
	private void Initialize()
	{
		InitializeText();
		VisibleSlotItem();
	}
	
	private void InitializeText()
	{
		
	}
	
	private void VisibleSlotItem()
	{
		
		switch(eSkillType){
		case PelveBex.EvilOfDarkness.TableEnum.eSkillType.ACTIVE:
			List<PelveBex.EvilOfDarkness.GameDatascript.Skill> skills = EodGameDatascriptManager.Get.SkillTable.GetSkillsInGroup(
				characterInfo.GeneralTypeCode,
				eSkillType);
			// Slot i gets skill i, so the table list must have at least as many entries as
			// slotItemList, or the index throws ArgumentOutOfRangeException.
			for(int itemIndex = 0; itemIndex < slotItemList.Count; itemIndex++)
			{
				slotItemList[itemIndex].SetVisible(this, characterInfo, skills[itemIndex]);
			}
			break;
		case PelveBex.EvilOfDarkness.TableEnum.eSkillType.PASSIVE:
			List<PelveBex.EvilOfDarkness.GameDatascript.PassiveSkill> passiveSkills = EodGameDatascriptManager.Get.PassiveSkillTable.GetPassiveSkillsByCharacterCode(characterInfo.GeneralTypeCode);
			for(int itemIndex = 0; itemIndex < slotItemList.Count; itemIndex++)
			{
				// Passive and guardian entries use the PassiveSkill overload, which copies them
				// into the Skill shape the slot works with.
				slotItemList[itemIndex].SetVisible(this, characterInfo, passiveSkills[itemIndex], PelveBex.EvilOfDarkness.TableEnum.eSkillType.PASSIVE);
			}
			break;
		case PelveBex.EvilOfDarkness.TableEnum.eSkillType.GUARDIAN:
			List<PelveBex.EvilOfDarkness.GameDatascript.PassiveSkill> guardianSkills = EodGameDatascriptManager.Get.PassiveSkillTable.GetGuardianSkill();
			for(int itemIndex = 0; itemIndex < slotItemList.Count; itemIndex++)
			{
				slotItemList[itemIndex].SetVisible(this, characterInfo, guardianSkills[itemIndex], PelveBex.EvilOfDarkness.TableEnum.eSkillType.GUARDIAN);
			}
			
			break;
				
		}
	}
	
	private void SlotSkillSlotLevelCheck()
	{
		foreach(EodUISkillSlotItem slotItem in slotItemList)
		{
			slotItem.SkillSlotLevelCheck();
		}
	}
	
	private void OnClose()
	{
		foreach(EodUISkillSlotItem slotItem in slotItemList)
		{
			slotItem.SetVisible(visible);
		}
	}
}
