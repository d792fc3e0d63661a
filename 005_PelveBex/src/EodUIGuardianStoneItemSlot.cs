/*
 * One slot in the guardian-stone list, showing a stone's icon, name, enhance level, equip marker
 * and new-item mark. The list popup sets it up from a table row, and the slot checks whether the
 * selected character owns that stone. An unowned stone gets the hide icon, but its icon and name
 * are still drawn from the table row. A second setup overload takes an owned ItemInfo directly. A
 * click clears the other selections through the parent, reports index, item and stone to it, and
 * clears the item's new flag, refreshing the jewelry box window's notice mark.
 */
using UnityEngine;

using System.Collections.Generic;    //List를 사용하기 위해서 사용함

using PelveBex.EvilOfDarkness.Data;                       // 같은 서버 끼리 묶어 프로젝트 한다.
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Protocol.Common;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIGuardianStoneItemSlot : MonoBehaviour {

	public EodUIGuardianStoneItemListPopup	m_guardianStoneSlotParent;

	public GameObject	m_hideIcon;
	public GameObject	m_SpriteNewMark;

	public UISprite 	m_itemIcon;
	public UILabel		m_labelEquipState;
	public UILabel		m_labelEnchantCount;
	public UILabel		m_labelItemName;

	/// <summary>
	/// The table row the slot was built from; it stays null when the ItemInfo overload is used.
	/// </summary>
	private PelveBex.EvilOfDarkness.GameDatascript.GuardianStone 		m_guardianStone;
	/// <summary>
	/// The character's owned item for this stone, or null when it is not owned; most display
	/// methods branch on this.
	/// </summary>
	private ItemInfo	m_itemInfo;

	public GameObject 	m_selectIcon;
	public GameObject 	m_EquipInfo;

	/// <summary>
	/// Given by the parent at setup and passed back to it on click.
	/// </summary>
	public int			m_slotIndex;

	// Use this for initialization
	void Awake () {

	}
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void ActiveSelectIcon(bool bCheck)
	{
		NGUITools.SetActive(m_selectIcon, bCheck);
	}

	public void ActiveEquipInfo(bool bCheck)
	{
		NGUITools.SetActive(m_EquipInfo, bCheck);
	}

	public void ActiveHideIcon(bool bCheck)
	{
		NGUITools.SetActive(m_hideIcon, bCheck);
	}

	// 초기 세팅
	public void Initialize()
	{
		// Clears the stone and item references and hides the selection and hide icons, so a slot
		// that is set up again keeps nothing from its earlier setup.
		InitializeText();

		m_guardianStone 	= null;
		m_itemInfo		= null;

		ActiveSelectIcon(false);
		ActiveHideIcon(false);
	}

	private void InitializeText()
	{
		m_labelEquipState.text = string.Empty;
		m_labelEnchantCount.text = string.Empty;
		m_labelItemName.text = string.Empty;

		// This text never changes; whether it shows is decided by m_EquipInfo in SetEquipState.
		m_labelEquipState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextKey.EquipGuardianStone);
	}

	public void SetEodUIGuardianStoneItemSlot(EodUIGuardianStoneItemListPopup pParent, PelveBex.EvilOfDarkness.GameDatascript.GuardianStone pGuardianStone, int nSlot)
	{
		// 초기 세팅
		Initialize();

		m_slotIndex = nSlot;

		m_guardianStone = pGuardianStone;
		m_guardianStoneSlotParent = pParent;
		// 인벤 아이템이 있는지 판단
		CharacterInfo info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		// If either the stone or the character is missing, the slot stays as Initialize left it,
		// with blank name and enhance labels.
		if( m_guardianStone != null  &&  info != null )
		{
			// The owned item is looked up by the table row's index.
			m_itemInfo = info.FindGuardianStone(m_guardianStone.index);
			if( m_itemInfo != null )
			{
				ActiveHideIcon(false);

				SetEnchantCount();
				SetEquipState();
				SetItemImageInfo();
				SetItemName();
				SetItemNewMark();
			}
			else
			{
				// Not owned: the hide icon goes on, and the display calls below fall back on the
				// table row.
				ActiveHideIcon(true);

				SetEnchantCount();
				SetEquipState();
				SetItemImageInfo();
				SetItemName();
				SetItemNewMark();
			}
		}
		else
		{
		}
	}

	/// <summary>
	/// This overload skips the table lookup, so m_guardianStone stays null after Initialize.
	/// </summary>
	public void SetEodUIGuardianStoneItemSlot(EodUIGuardianStoneItemListPopup pParent, ItemInfo pItemInfo, int nSlot)
	{
		// 초기 세팅
		Initialize();

		m_guardianStoneSlotParent = pParent;
		m_itemInfo = pItemInfo;
		m_slotIndex = nSlot;

		// 인벤 아이템이 있는지 판단
		if( m_itemInfo != null )
		{
			SetEnchantCount();
			SetEquipState();
			SetItemImageInfo();
			SetItemName();
			SetItemNewMark();
		}
		else
		{
		}
	}

	public void SetEnchantCount()
	{
		m_labelEnchantCount.text = string.Empty;

		// The label reads "+N" only for a positive enhance level: level 3 gives "+3", level 0
		// leaves it blank.
		if( m_itemInfo != null  &&  m_itemInfo.EnhanceLevel > 0 )
		{
			m_labelEnchantCount.text = string.Format("+{0}", m_itemInfo.EnhanceLevel);
		}
	}

	public void SetEquipState()
	{
		if( m_itemInfo != null )
		{
			// 장착이 되어진 상태
			if( m_itemInfo.SlotIndex > -1 )
			{
				ActiveEquipInfo(true);
			}// 착용해제가 되어진 상태
			else
			{
				ActiveEquipInfo(false);
			}
		}
		else
		{
			ActiveEquipInfo(false);
		}
	}

	void SetItemImageInfo()
	{
		Item itemData = null;
		if( m_itemInfo != null )	// 갖고 있는 아이템인 경우
		{
			// An owned item is looked up by its GeneralTypeCode; an unowned one by the table row's
			// index, which is used as the item key.
			itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);
		}
		else	// 갖고 있지 않은 경우 이미지만 흐리게 처리 한다.
		{
			itemData = EodGameDatascriptManager.Get.ItemTable.GetData(m_guardianStone.index);
		}

		if( itemData != null )
		{
			SetSkillImage(itemData);
		}
		else
		{

		}
	}

	void SetItemName()
	{
		Item itemData = null;
		if( m_itemInfo != null )	// 갖고 있는 아이템인 경우
		{
			itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);
		}
		else	// 갖고 있지 않은 경우
		{
			itemData = EodGameDatascriptManager.Get.ItemTable.GetData(m_guardianStone.index);
		}
			
		if( itemData != null )
		{
			m_labelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey);
		}
	}

	void SetSkillImage(Item itemData)
	{
		// The icon comes from the image table by iconImageCode; if there is no entry, the icon
		// keeps whatever it showed before.
		Image imageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(itemData.iconImageCode);
		if( imageInfo != null )
		{
			SetItemImage(imageInfo.atlasName, imageInfo.fileName);
		}
		else
		{
		}
	}

	void SetItemImage(string filePath, string fileName)
	{
		m_itemIcon.atlas = EodDataManager.Get.GetAtlas(filePath);
		m_itemIcon.spriteName = fileName;
	}

	void SetItemNewMark()
	{
		// The new mark shows only for owned items whose IsNewItem flag is set.
		if( m_itemInfo == null )
		{
			m_SpriteNewMark.SetActive(false);
		}
		else
		{
			m_SpriteNewMark.SetActive(m_itemInfo.IsNewItem);
		}
	}

	public void OnClose()
	{
	}

	public void OnClickItemSlot()
	{
		// A tap made while more than one finger touches the screen is ignored.
		if( Input.touchCount > 1 )
			return;

		// 이벤트 슬롯 아이템 초기화 세팅
		m_guardianStoneSlotParent.ActiveAllItemSlotSelect();
		ActiveSelectIcon(true);

		// The item is null for an unowned stone; the parent passes all of this to the jewelry box
		// window.
		m_guardianStoneSlotParent.OnEventItemSlot(m_slotIndex, m_itemInfo, m_guardianStone);

		// 새 아이템 알림
		if( m_itemInfo != null && m_itemInfo.IsNewItem == true )
		{
			// The flag is cleared on the first click, so later clicks skip the notice refresh.
			m_itemInfo.IsNewItem = false;
			SetItemNewMark();

			// The window is found by its UI name; if it is not found, the refresh is skipped.
			EodUIJewelryBoxWindow jewelryBoxWindow = EodUIManager.Get.GetUIUnit("JewelryBoxWindow") as EodUIJewelryBoxWindow;
			if(jewelryBoxWindow != null)
				jewelryBoxWindow.RefreshNoticeMark();
		}
	}
}
