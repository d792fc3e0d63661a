/*
 * Shows one equip slot's skill icon, chosen by the slot index and lane set on the object. The
 * parent window hands over the character and itself through SetVisible(charInfo, parent), and the
 * resulting Initialize draws the icon. Clicks go to the parent only after the parent's
 * SkillLevelCheck passes, and the parent updates slots through the EquipSlotInfoUpdate methods.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Skill;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class EodUISkillEquipSlotItem : EodUIBase
{
	public GameObject checkMark;
	public UISprite itemIcon;
	public eActiveSkillSlotState eSlotIndex;
	public eLane eSlotLane;
	
	private EodUISkillEquipWindow parent;
	private CharacterInfo characterInfo;

	private void Awake()
	{
	}

	void Start ()
	{
	}


	void Update ()
	{

	}
	
	#region Data

	// Visible On
	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		if (visible)
		{
			Initialize();
		}
	}

	public void SetVisible(CharacterInfo charInfo, EodUISkillEquipWindow parentObject)
	{
		parent = parentObject;

		characterInfo = charInfo;

		// The references are set before showing, because Initialize reads characterInfo.
		this.SetVisible(true);
	}
	
	#endregion

	#region Event

	public void OnClickEquipSlot()
	{
		// The parent decides whether equipping is allowed, and this slot only reports its index
		// and lane.
		if (parent.SkillLevelCheck() == false)
		{
			return;
		}

		parent.SelectSkillEquip((int)eSlotIndex, (int)eSlotLane);
	}
	#endregion

	#region Visual

	public void SetVisibleSlotCheckMark(bool visible)
	{
		NGUITools.SetActive(checkMark, visible);
	}

	public void EquipSlotInfoUpdate()
	{
		// 장착 슬롯 정보 얻기.
		SkillInfo info = characterInfo.FindEquipSkillInfo((int)eSlotIndex, (int)eSlotLane);

		// With no skill in this slot the icon's atlas is cleared, which this overload alone does.
		if (info != null)
		{
			int imageCode = EodGameDatascriptManager.Get.SkillTable.GetData(info.GeneralTypeCode).iconImageCode;
			SetItemImage(imageCode);
		}
		else
		{
			// Clear
			itemIcon.atlas = null;
		}
	}

	// 서버로 부터 스킬 장착 패킷(결과)을 받았을 때의 작동.
	public void EquipSlotInfoUpdate(int index, int lane)
	{
		// The parent may pass one result to every slot, so slots whose index or lane differ ignore
		// it. A matching slot with no skill keeps its current icon.
		if (this.eSlotLane != (eLane)lane || this.eSlotIndex != (eActiveSkillSlotState)index)
		{
			return;
		}


		// 장착 슬롯 정보 얻기.
		SkillInfo info = characterInfo.FindEquipSkillInfo((int)eSlotIndex, (int)eSlotLane);

		if (info != null)
		{
			int imageCode = EodGameDatascriptManager.Get.SkillTable.GetData(info.GeneralTypeCode).iconImageCode;
			SetItemImage(imageCode);
		}
	}

	private void SetItemImage(int imageCode)
	{
		Image data = EodGameDatascriptManager.Get.ImageTable.GetData(imageCode);

		// If no image row exists for the code, the icon is left unchanged.
		if (data != null)
		{
			SetItemImage(data.atlasName, data.fileName);
		}
	}

	private void SetItemImage(string filePath, string fileName)
	{
		itemIcon.atlas = GetAtlas(filePath);
		itemIcon.spriteName = fileName;
	}

	#endregion

	private void Initialize()
	{
		EquipSlotInfoUpdate((int)eSlotIndex, (int)eSlotLane);
	}



}
