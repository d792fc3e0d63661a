using System;
using UnityEngine;
using System.Collections.Generic;
using PelveBex;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.TableEnum;

/// <summary>
/// Slot for one item grade that tracks, per inventory type, whether that type is checked and which
/// unlocked, unequipped items of the grade it holds.
/// </summary>
public sealed class EodUIInvenGradeSelectItemSlot : MonoBehaviour
{
	public UIToggle toggle;
	public UILabel labelItemCount;

	/// <summary>
	/// Must be set before SetEodUIInvenGradeSelectItemSlot, since the item filter reads it.
	/// </summary>
	public int gradeValue;

	private class ItemElement
	{
		public bool						    check				= false;
		public List<ItemInfo>				itemInfos			= new List<ItemInfo>();
	}
	private Dictionary<eTargetInventoryType, ItemElement>	items				= new Dictionary<eTargetInventoryType, ItemElement>();
	
	public delegate void ItemCountCalcCallBack(List<ItemInfo> itemInfos, int sign);
	private ItemCountCalcCallBack OnItemCountCalc;

	private string parentUIKeyName;


	private eTargetInventoryType currentInvenType;

	public void SetEodUIInvenGradeSelectItemSlot(ItemCountCalcCallBack callback)
	{
		OnItemCountCalc								= callback;

		// Dictionary.Add throws on a duplicate key, so this setup can only run once per slot.
		items.Add(eTargetInventoryType.ETargetInventoryTypeWeapon, new ItemElement());
		items.Add(eTargetInventoryType.ETargetInventoryTypeArmor, new ItemElement());
		items.Add(eTargetInventoryType.ETargetInventoryTypeAccessory, new ItemElement());

		CharacterInfo charInfo						= EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		List<ItemInfo> allItems						= charInfo.ItemRack.FindAll
		(
			delegate(ItemInfo target) {
				// 장착 아이템은 제외.
				// 잠겨있는 아이템도 제외(20130214)
				if ( target.IsEquipCheck || target.IsLock || (int)target.Grade != gradeValue )
				{
					return false;
				}
				return true;
			}
		);

		foreach ( KeyValuePair<eTargetInventoryType, ItemElement> item in items )
		{
			// Each type keeps its own list; items of other inventory types are never listed.
			item.Value.itemInfos					= allItems.FindAll( delegate(ItemInfo target) { return target.eTargetInvenType == item.Key; } );
		}
	}

	// 아이템 타입을 선택했을 때.
	public void SelectItemType(eTargetInventoryType invenType)
	{
		currentInvenType							= invenType;

		CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		// Toggle shows the checked state of the chosen type, since one toggle serves all three
		// types.
		toggle.value								= items[invenType].check;
		SetItemCount(items[invenType].itemInfos.Count);
	}

	/* 특정 Type이 true인지 false인지 반환하는 메소드 */
	public bool GetWhetherToggledOrNot(eTargetInventoryType invenType)
	{
		return items[invenType].check;
	}

	// 선택하는 아이템이 놉스 아이템인지 아닌지 여부
	public void SetWhetherExceptLorvitorItemOrNot(bool isExcept)
	{
		if(isExcept)
		{
			// Lorvitor items of checked types are collected before being dropped so the callback can
			// subtract them with sign -1.
			List<ItemInfo> items_ = new List<ItemInfo>();

			foreach(KeyValuePair<eTargetInventoryType, ItemElement> item in items)
			{
				// 체크 되어 있을 시 Lorvitor item 모두 items_ 에 담는다.
				if(item.Value.check)
				{
					items_.AddRange(item.Value.itemInfos.FindAll((ItemInfo target) => { bool b=true; return (target.ItemData.lorvitorItem)==b; }));
				}

				// 인벤토리 타입에 따른 아이템 리스트를 다시 갱신한다. (Lorvitor 아이템을 제외한 금액으로)
				item.Value.itemInfos					= item.Value.itemInfos.FindAll(delegate(ItemInfo target) { return !target.ItemData.lorvitorItem; });
				// A type emptied by the exclusion is unchecked so GetAllSelectedSlot cannot return
				// a checked empty type.
				item.Value.check = item.Value.itemInfos.Count == 0 ? false : item.Value.check;
			}

			if(items[currentInvenType].itemInfos.Count==0)
			{
				toggle.value = false;
			}

			OnItemCountCalc(items_, -1);
		}
		else
		{
			CharacterInfo charInfo					= EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			List<ItemInfo> items_					= new List<ItemInfo>();

			// Lists are rebuilt from the rack to bring Lorvitor items back; only the Lorvitor items of
			// still-checked types are added back with sign 1.
			List<ItemInfo> allItems					= charInfo.ItemRack.FindAll
			(
				delegate(ItemInfo target) {
					// 장착 아이템은 제외.
					// 잠겨있는 아이템도 제외(20130214)
					if ( target.IsEquipCheck || target.IsLock || (int)target.Grade != gradeValue )
					{
						return false;
					}
					return true;
				}
			);
			
			foreach ( KeyValuePair<eTargetInventoryType, ItemElement> item in items )
			{
				item.Value.itemInfos				= allItems.FindAll( delegate(ItemInfo target) { return target.eTargetInvenType == item.Key; } );

				// 체크 되어 있을 경우 꺼낸 아이템 리스트에 Lorvitor item 여부를 확인하여 전체 아이템리스트를 이용하여 와꾸에 계산된 숫자를 넣도록 처리.
				if(item.Value.check)
				{
					items_.AddRange(item.Value.itemInfos.FindAll(delegate(ItemInfo target){ bool b = true; return (target.ItemData.lorvitorItem) == b; }));
				}
			}

			OnItemCountCalc(items_, 1);
		}

		SetItemCount(items[currentInvenType].itemInfos.Count);
	}

	public List<ItemInfo> GetAllSelectedSlot()
	{
		List<ItemInfo> itemInfos					= new List<ItemInfo>();
		foreach(var item in items)
		{
			if ( item.Value.check )
			{
				itemInfos.AddRange( item.Value.itemInfos );
			}
		}
		return itemInfos;
	}

	// 아이템 타입 하나를 판별하여 체크함.
	public void OnToggleSelect()
	{
		if ( toggle.value )
		{
			// A type with no items can never be checked; the toggle is forced back off.
			if ( items[currentInvenType].itemInfos.Count == 0 )
			{
				toggle.value						= false;
			}
			else
			{
				// Checked flag guards the callback so a repeated toggle event does not add or
				// subtract the same items twice.
				if ( items[currentInvenType].check == false )
				{
					items[currentInvenType].check	= true;
					OnItemCountCalc(items[currentInvenType].itemInfos, 1);
				}
			}
		}
		else
		{
			if ( items[currentInvenType].check )
			{
				items[currentInvenType].check		= false;
				OnItemCountCalc(items[currentInvenType].itemInfos, -1);
			}
		}
	}

	private void SetItemCount(int value)
	{
		labelItemCount.text							= string.Format("{0}개", value);
	}
}
