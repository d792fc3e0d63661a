/*
 * Shows the character's items for an alchemy window as a scrollable list of slots, one tab per
 * item kind. SetAlchemyInventoryItemInfo resets the tabs, stores the parent window and alchemy
 * type, and sets which stone tabs stay blocked. A tab turning on stores its inventory type and
 * calls SetInventoryBaseInfo. That looks up the first alchemy data row for the alchemy type and
 * inventory type. For weapon, armor or accessory it rebuilds the slots from a sorted item list.
 * Choosing a slot is passed back to the parent window through SetSelectAlchemyItem.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using UnityEngine;

public sealed class EodUIAlchemyInventoryItem : MonoBehaviour
{
	public EodUIAlchemyWindow m_mainParent;
	public UIPanel alchemyInventoryPanel;
	public UITable alchemyInventoryTable;
	public GameObject m_blockGuardianStone;
	public GameObject m_blockRuneStone;
	public UIToggle m_tabWeapon;
	public UIToggle m_tabArmor;
	public UIToggle m_tabAccessory;
	public UIToggle m_tabGuardianStone;
	public UIToggle m_tabRuneStone;
	public UILabel m_labelTabWeapon;
	public UILabel m_labelTabArmor;
	public UILabel m_labelTabAccessory;
	public UILabel m_labelTabGuardianStone;
	public UILabel m_labelTabRuneStone;
	public eAlchemyType m_eSelectAlchemyType;
	public eTargetInventoryType m_eNowInventoryType;
	public AlchemyData m_nowAlchemyItemData;
	public List<EodUIAlchemyInventoryItemSlot> m_alchemyInventoryItemSlotList;
	private Vector2 alchemyInventoryPanelPosition;
	private Vector2 alchemyInventoryPanelOffset;
	/// <summary>
	/// Saves the panel's starting position and clip offset before any scrolling, so later rebuilds
	/// can return the list to its top.
	/// </summary>
	private void Awake()
	{
		alchemyInventoryPanelPosition = alchemyInventoryPanel.transform.localPosition;
		alchemyInventoryPanelOffset = alchemyInventoryPanel.clipOffset;
	}
	private void Start()
	{
	}
	private void Update()
	{
	}
	public void ActiveBlockGuardianStone(bool bCheck)
	{
		NGUITools.SetActive(m_blockGuardianStone, bCheck);
	}
	public void ActiveBlockRuneStone(bool bCheck)
	{
		NGUITools.SetActive(m_blockRuneStone, bCheck);
	}
	/// <summary>
	/// DestroyImmediate removes old slots from the table's children at once, so a rebuild in the
	/// same frame lays out only the new slots.
	/// </summary>
	public void DeleteAlchemyInvenItem()
	{
		foreach (var eodUiAlchemyInventoryItemSlot in m_alchemyInventoryItemSlotList)
		{
			DestroyImmediate(eodUiAlchemyInventoryItemSlot.gameObject);
		}
		m_alchemyInventoryItemSlotList.Clear();
	}
	/// <summary>
	/// Tab values are set before the change handlers are attached. Each call attaches the five
	/// handlers again.
	/// </summary>
	public void Initialize()
	{
		InitializeText();
		ActiveBlockGuardianStone(true);
		ActiveBlockRuneStone(true);
		m_eNowInventoryType = eTargetInventoryType.Weapon;
		m_nowAlchemyItemData = null;
		m_tabWeapon.value = true;
		m_tabArmor.value = false;
		m_tabAccessory.value = false;
		m_tabGuardianStone.value = false;
		m_tabRuneStone.value = false;
		m_tabWeapon.startsActive = true;
		m_tabArmor.startsActive = false;
		m_tabAccessory.startsActive = false;
		m_tabGuardianStone.startsActive = false;
		m_tabRuneStone.startsActive = false;
		EventDelegate.Add(m_tabWeapon.onChange, ClickTabWeapon);
		EventDelegate.Add(m_tabArmor.onChange, ClickTabArmor);
		EventDelegate.Add(m_tabAccessory.onChange, ClickTabAccessory);
		EventDelegate.Add(m_tabGuardianStone.onChange, ClickTabGuardianStone);
		EventDelegate.Add(m_tabRuneStone.onChange, ClickTabRuneStone);
	}
	private void InitializeText()
	{
		m_labelTabWeapon.text = string.Empty;
		m_labelTabArmor.text = string.Empty;
		m_labelTabAccessory.text = string.Empty;
		m_labelTabGuardianStone.text = string.Empty;
		m_labelTabRuneStone.text = string.Empty;
		m_labelTabWeapon.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5007);
		m_labelTabArmor.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5008);
		m_labelTabAccessory.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5009);
		m_labelTabGuardianStone.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5007);
		m_labelTabRuneStone.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5007);
	}
	/// <summary>
	/// Puts the scroll panel back at the position and offset saved in Awake. The panel's
	/// SpringPanel is turned off so an unfinished spring move doesn't carry it away from that spot.
	/// </summary>
	private void InitAlchemyInvenPanelPosition()
	{
		alchemyInventoryPanel.transform.localPosition = alchemyInventoryPanelPosition;
		alchemyInventoryPanel.clipOffset = alchemyInventoryPanelOffset;
		var component = alchemyInventoryPanel.GetComponent<SpringPanel>();
		if (component != null)
		{
			component.enabled = false;
		}
		alchemyInventoryTable.repositionNow = true;
	}
	/// <summary>
	/// m_mainParent is set here, and SetSelectAlchemyItem needs it before any slot is clicked.
	/// </summary>
	public void SetAlchemyInventoryItemInfo(EodUIAlchemyWindow pParent, eAlchemyType eAlchemyType)
	{
		Initialize();
		m_mainParent = pParent;
		m_eSelectAlchemyType = eAlchemyType;
		SetInventoryTabState();
	}
	/// <summary>
	/// When no alchemy data matches, or the tab is GuardianStone or RuneStone, the slots already
	/// shown are left unchanged.
	/// </summary>
	public void SetInventoryBaseInfo()
	{
		m_nowAlchemyItemData = EodGameDatascriptManager.Get.AlchemyDataTable.GetByGroupFirst(m_eSelectAlchemyType, m_eNowInventoryType);
		if (m_nowAlchemyItemData != null)
		{
			switch (m_eNowInventoryType)
			{
			case eTargetInventoryType.Weapon:
				CreateAlchemyInvenItem();
				break;
			case eTargetInventoryType.Armor:
				CreateAlchemyInvenItem();
				break;
			case eTargetInventoryType.Accessory:
				CreateAlchemyInvenItem();
				break;
			case eTargetInventoryType.GuardianStone:
				break;
			case eTargetInventoryType.RuneStone:
				break;
			}
		}
		else
		{
		}
	}
	/// <summary>
	/// Both stone tabs start blocked. Enchant unblocks the guardian stone tab and Rune unblocks the
	/// rune stone tab. Increase and any other type leave both blocked.
	/// </summary>
	public void SetInventoryTabState()
	{
		ActiveBlockGuardianStone(true);
		ActiveBlockRuneStone(true);
		switch (m_eSelectAlchemyType)
		{
		default:
			return;
		case eAlchemyType.eAlchemyType_Increase:
			break;
		case eAlchemyType.eAlchemyType_Enchant:
			ActiveBlockGuardianStone(false);
			break;
		case eAlchemyType.eAlchemyType_Rune:
			ActiveBlockRuneStone(false);
			break;
		}
	}
	public void SetSelectAlchemyItem(ItemInfo selectItemInfo, int materialGroupID)
	{
		m_mainParent.SetSelectAlchemyMainMaterialItem(selectItemInfo, materialGroupID);
	}
	/// <summary>
	/// Needs m_nowAlchemyItemData to be non-null, which SetInventoryBaseInfo checks. The old slots
	/// are deleted before the prefab check, so a missing prefab leaves the list empty.
	/// </summary>
	public void CreateAlchemyInvenItem()
	{
		DeleteAlchemyInvenItem();
		var list = new List<ItemInfo>();
		if (m_nowAlchemyItemData.inventoryType == eTargetInventoryType.Armor || m_nowAlchemyItemData.inventoryType == eTargetInventoryType.Weapon || m_nowAlchemyItemData.inventoryType == eTargetInventoryType.Accessory)
		{
			list = GetGradeTypeSortingList();
			var slotPrefab = EodUIManager.Get.CreateSubUI("AlchemyInventoryItemSlot");
			if (slotPrefab == null)
			{
				return;
			}
			for (var i = 0; i < list.Count; i++)
			{
				// Each slot gets its index in the sorted list, so slot order matches list order.
				var slotObject = NGUITools.AddChild(alchemyInventoryTable.gameObject, slotPrefab);
				var component = slotObject.GetComponent<EodUIAlchemyInventoryItemSlot>();
				component.SetAlchemyInvenItem(this, i, list[i]);
				component.transform.localPosition = Vector3.zero;
				component.transform.localRotation = Quaternion.identity;
				component.transform.localScale = Vector3.one;
				m_alchemyInventoryItemSlotList.Add(component);
				alchemyInventoryTable.repositionNow = true;
			}
			alchemyInventoryTable.repositionNow = true;
			InitAlchemyInvenPanelPosition();
		}
		else
		{
		}
	}
	/// <summary>
	/// Equipped items come first, ordered by equip slot. Because each LINQ OrderBy is stable, the
	/// last sort on unequipped items is the main key. They are ordered by Grade descending, then
	/// EnhanceLevel descending, then equip slot, then GeneralTypeCode. For example, two grade-5
	/// items at enhance 3 and enhance 7 list the enhance-7 item first.
	/// </summary>
	public List<ItemInfo> GetGradeTypeSortingList()
	{
		var inventoryItemList = GetInventoryItemList();
		var list = new List<ItemInfo>();
		var equipList = inventoryItemList.Where(target => target.IsEquipCheck).ToList();
		equipList = equipList.OrderBy(target => target.ItemData.equipSlot).ToList();
		var unequipList = inventoryItemList.Where(target => !target.IsEquipCheck).ToList();
		unequipList = unequipList.OrderBy(target => target.GeneralTypeCode).ToList();
		unequipList = unequipList.OrderBy(target => target.ItemData.equipSlot).ToList();
		unequipList = unequipList.OrderByDescending(target => target.EnhanceLevel).ToList();
		unequipList = unequipList.OrderByDescending(target => target.Grade).ToList();
		list.AddRange(equipList);
		list.AddRange(unequipList);
		return list;
	}
	/// <summary>
	/// Filters the selected character's ItemRack by the inventory type of the current alchemy data
	/// row. That row must be set first.
	/// </summary>
	public List<ItemInfo> GetInventoryItemList()
	{
		var list = new List<ItemInfo>();
		var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		list = characterInfo.ItemRack.Where(data => data.eTargetInvenType == m_nowAlchemyItemData.inventoryType).ToList();
		return list;
	}
	/// <summary>
	/// In a toggle group, onChange fires on the tab turning off as well as the one turning on. This
	/// guard lets only the newly selected tab rebuild the list.
	/// </summary>
	public void ClickTabWeapon()
	{
		if (!m_tabWeapon.value)
		{
			return;
		}
		m_eNowInventoryType = eTargetInventoryType.Weapon;
		SetInventoryBaseInfo();
	}
	public void ClickTabArmor()
	{
		if (!m_tabArmor.value)
		{
			return;
		}
		m_eNowInventoryType = eTargetInventoryType.Armor;
		SetInventoryBaseInfo();
	}
	public void ClickTabAccessory()
	{
		if (!m_tabAccessory.value)
		{
			return;
		}
		m_eNowInventoryType = eTargetInventoryType.Accessory;
		SetInventoryBaseInfo();
	}
	public void ClickTabGuardianStone()
	{
		if (!m_tabGuardianStone.value)
		{
			return;
		}
		m_eNowInventoryType = eTargetInventoryType.GuardianStone;
		SetInventoryBaseInfo();
	}
	public void ClickTabRuneStone()
	{
		if (!m_tabRuneStone.value)
		{
			return;
		}
		m_eNowInventoryType = eTargetInventoryType.RuneStone;
		SetInventoryBaseInfo();
	}
	public void OnClickClose()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
	}
}
