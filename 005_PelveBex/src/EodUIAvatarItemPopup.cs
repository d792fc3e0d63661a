/*
 * Drives the avatar popup, which shows two kinds of slot. The first is the same store-product
 * slots grouped by equip type, built once. The second is four scrollable tables of
 * EodUIAvatarItemSlot, one each for weapon, head, body and special, rebuilt on demand. Those
 * tables list either the avatars the character owns (the possession checkbox on) or every avatar
 * of its class. Slots call back into SetAvatarItemEquipState or SetAvatarItemBuyState, which
 * record the selected code and equip type and open the info popup. SetAvatarEquipItemSlotState
 * then refreshes only the slots of that recorded type. clickAvatarList and saveAvatars each keep
 * one AvatarInfo per equip type.
 */
using System;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using UnityEngine;
using Avatar = PelveBex.EvilOfDarkness.GameDatascript.Avatar;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIAvatarItemPopup : MonoBehaviour
{
	public EodUIItemInventory m_Parent;

	public EodUIAvatarInfoPopup m_AvatarInfoPopup;

	public GameObject characterModelRoot;

	public UIPanel panelAvatars;

	public UIPanel m_WeaponScrollPanel;

	public UIPanel m_HelmetScrollPanel;

	public UIPanel m_ArmorScrollPanel;

	public UIPanel m_SpecialScrollPanel;

	public UITable tableAvatars;

	public UITable m_WeaponUItable;

	public UITable m_HelmetUItable;

	public UITable m_ArmorUItable;

	public UITable m_SpecialUItable;

	public UILabel labelWeaponItemDesc;

	public UILabel labelHelmetItemDesc;

	public UILabel labelArmorItemDesc;

	public UILabel labelSpecialItemDesc;

	public UILabel labelPossessionItemDesc;

	public UILabel labelBtnClose;

	public Vector3 characterPositionInAvatarUI;

	public UIToggle m_ChecboxPossessionItem;

	/// <summary>
	/// Built once by CreateAvatarSlot; null before that, and RefreshAvatarProductSlot and
	/// SetAvatarSlotActiavate expect it to be set.
	/// </summary>
	private Dictionary<eEquipType, List<EodUIInvenAvatarStoreProductSlot>> avatarSlots;

	/// <summary>
	/// Local positions and clip offsets of the four scroll panels, recorded in Awake through
	/// SetAvatarScrollPosition.
	/// </summary>
	private Vector3 m_WeaponScrollPos;

	private Vector3 m_HelmetScrollPos;

	private Vector3 m_ArmorScrollPos;

	private Vector3 m_SpecialScrollPos;

	private Vector2 m_vecWeaponScrollPos;

	private Vector2 m_vecHelmetScrollPos;

	private Vector2 m_vecArmorScrollPos;

	private Vector2 m_vecSpecialScrollPos;

	/// <summary>
	/// Set by SetAvatarItemEquipState and SetAvatarItemBuyState. The equip type chooses which slot
	/// list UpdateAvatarItemSlot refreshes.
	/// </summary>
	public int m_SelectItemGeneralTypeCode;

	public eEquipType m_SelectItemEquipType;

	/// <summary>
	/// Slots created by CreateAvatarItemSlot; DeleteItemSlot destroys their objects and empties
	/// these lists.
	/// </summary>
	public List<EodUIAvatarItemSlot> m_WeaponItemSlotList = new List<EodUIAvatarItemSlot>();

	public List<EodUIAvatarItemSlot> m_HelmetItemSlotList = new List<EodUIAvatarItemSlot>();

	public List<EodUIAvatarItemSlot> m_ArmorItemSlotList = new List<EodUIAvatarItemSlot>();

	public List<EodUIAvatarItemSlot> m_SpecialItemSlotList = new List<EodUIAvatarItemSlot>();

	/// <summary>
	/// Kept to one entry per equip type by SetClickAvatar and emptied by Initialize and
	/// OnClickReset. GetClickAvatars returns this list itself, not a copy.
	/// </summary>
	public List<AvatarInfo> clickAvatarList = new List<AvatarInfo>();

	/// <summary>
	/// Filled by AddSaveAvatar. Unlike clickAvatarList, no method in this class clears it, so its
	/// entries survive later Initialize calls.
	/// </summary>
	private List<AvatarInfo> saveAvatars = new List<AvatarInfo>();

	private void Awake()
	{
		SetAvatarScrollPosition();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Initialize()
	{
		clickAvatarList.Clear();
		InitializeText();
		CreateAvatarSlot();
	}

	private void InitializeText()
	{
		labelWeaponItemDesc.text = string.Empty;
		labelHelmetItemDesc.text = string.Empty;
		labelArmorItemDesc.text = string.Empty;
		labelSpecialItemDesc.text = string.Empty;
		labelPossessionItemDesc.text = string.Empty;
		labelBtnClose.text = string.Empty;
		// Each label is filled from the text table by its numeric text id, in the current
		// language.
		labelWeaponItemDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5007);
		labelHelmetItemDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5033);
		labelArmorItemDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5034);
		labelSpecialItemDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5035);
		labelPossessionItemDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5032);
		labelBtnClose.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5036);
	}

	private void CreateAvatarSlot()
	{
		// Same one-time guard as the slot dictionary field: it is assigned before the lookups, so
		// a failed lookup is never retried.
		if (avatarSlots != null)
		{
			return;
		}
		avatarSlots = new Dictionary<eEquipType, List<EodUIInvenAvatarStoreProductSlot>>();
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		List<Avatar> datasByClassType = EodGameDatascriptManager.Get.AvatarTable.GetDatasByClassType(characterInfo.ClassType);
		if (datasByClassType == null)
		{
			return;
		}
		GameObject gameObject = Resources.Load("GameData/UI/Inventory/EodUIInvenAvatarStoreProductSlot") as GameObject;
		if (gameObject == null)
		{
			return;
		}
		foreach (Avatar item in datasByClassType)
		{
			GameObject slotObject = NGUITools.AddChild(tableAvatars.gameObject, gameObject);
			EodUIInvenAvatarStoreProductSlot component = slotObject.GetComponent<EodUIInvenAvatarStoreProductSlot>();
			component.SetEodUIInvenAvatarStoreProductSlot(item);
			List<EodUIInvenAvatarStoreProductSlot> value;
			// Rows with an equip type already seen are appended; a new type gets a fresh list,
			// since value is null after a failed TryGetValue.
			if (avatarSlots.TryGetValue(item.equipType, out value))
			{
				value.Add(component);
				continue;
			}
			if (value == null)
			{
				value = new List<EodUIInvenAvatarStoreProductSlot>();
			}
			avatarSlots.Add(item.equipType, value);
			value.Add(component);
		}
		tableAvatars.repositionNow = true;
	}

	public void AddSaveAvatar(Avatar avatarData)
	{
		// One entry per equip type: an existing entry has its codes overwritten, otherwise a new
		// entry is added.
		AvatarInfo avatarInfo = saveAvatars.Find((AvatarInfo target) => target.EquipType == avatarData.equipType);
		if (avatarInfo != null)
		{
			avatarInfo.GeneralTypeCode = avatarData.avatarIndex;
			avatarInfo.PartModelCode = avatarData.avatarPartsGeneralCode;
		}
		else
		{
			avatarInfo = new AvatarInfo();
			avatarInfo.GeneralTypeCode = avatarData.avatarIndex;
			avatarInfo.PartModelCode = avatarData.avatarPartsGeneralCode;
			avatarInfo.EquipType = avatarData.equipType;
			saveAvatars.Add(avatarInfo);
		}
		ApplyPartsToModel();
	}

	private void ApplyPartsToModel()
	{
		StartCoroutine(m_Parent.ChangeInvenCharacterEquipItemAvatar(this.saveAvatars));
	}

	public void RefreshAvatarProductSlot(eEquipType equipType)
	{
		foreach (KeyValuePair<eEquipType, List<EodUIInvenAvatarStoreProductSlot>> avatarSlot in avatarSlots)
		{
			if (avatarSlot.Key == equipType)
			{
				avatarSlot.Value.ForEach(delegate (EodUIInvenAvatarStoreProductSlot target)
				{
					target.SetAvatarpriceOrState();
				});
			}
		}
	}

	private void SetCharacterModelPosition(Vector3 movePosition)
	{
		characterModelRoot.transform.localPosition = movePosition;
	}

	public void OnToggleWeapon(UIToggle toggle)
	{
		if (toggle.value)
		{
			SetAvatarSlotActiavate(eEquipType.Weapon);
		}
	}

	public void OnToggleHead(UIToggle toggle)
	{
		if (toggle.value)
		{
			SetAvatarSlotActiavate(eEquipType.Head);
		}
	}

	public void OnToggleArmor(UIToggle toggle)
	{
		if (toggle.value)
		{
			SetAvatarSlotActiavate(eEquipType.Body);
		}
	}

	public void OnToggleETC(UIToggle toggle)
	{
		if (toggle.value)
		{
			SetAvatarSlotActiavate(eEquipType.Special);
		}
	}

	public void OnClickReset()
	{
		// Acts only on a single touch. It clears the clicked selection and asks the parent to
		// rebuild the parts with a null argument.
		if (Input.touchCount <= 1)
		{
			clickAvatarList.Clear();
			m_Parent.StartCoroutine(m_Parent.ChangeInvenCharacterParts(null));
		}
	}

	private void SetAvatarSlotActiavate(eEquipType equipType)
	{
		foreach (KeyValuePair<eEquipType, List<EodUIInvenAvatarStoreProductSlot>> avatarSlot in avatarSlots)
		{
			if (avatarSlot.Key == equipType)
			{
				avatarSlot.Value.ForEach(delegate (EodUIInvenAvatarStoreProductSlot target)
				{
					target.gameObject.SetActive(true);
				});
			}
			else
			{
				avatarSlot.Value.ForEach(delegate (EodUIInvenAvatarStoreProductSlot target)
				{
					target.gameObject.SetActive(false);
				});
			}
		}
		// Unlike SetAvatarSlotActiavate in EodUIAvatarItem, this does not restore the panel's
		// position or stop its spring.
		tableAvatars.repositionNow = true;
	}

	public void AvatarItemPopupBack()
	{
		// Switches the parent back to the inventory view and rebuilds its parts. The model
		// position and saveAvatars are left untouched here.
		m_Parent.m_eInventoryType = eInventoryType.Inventory;
		m_Parent.SetInventoryTypeState();
		m_Parent.StartCoroutine(m_Parent.ChangeInvenCharacterParts(null));
	}

	public List<AvatarInfo> GetClickAvatars()
	{
		return clickAvatarList;
	}

	public void SetClickAvatar(AvatarInfo pClickAvatar)
	{
		// flag records whether an entry with the same equip type was updated. If none was, the
		// passed object itself is stored, so the caller's instance can be changed by later calls.
		// Example: Weapon, Head, then Weapon again leaves two entries, and the first Weapon entry
		// now carries the third call's codes.
		bool flag = false;
		foreach (AvatarInfo clickAvatar in clickAvatarList)
		{
			if (clickAvatar.EquipType == pClickAvatar.EquipType)
			{
				clickAvatar.GeneralTypeCode = pClickAvatar.GeneralTypeCode;
				clickAvatar.PartModelCode = pClickAvatar.PartModelCode;
				flag = true;
				break;
			}
		}
		if (!flag)
		{
			clickAvatarList.Add(pClickAvatar);
		}
	}

	private void DeleteItemSlot()
	{
		foreach (EodUIAvatarItemSlot weaponItemSlot in m_WeaponItemSlotList)
		{
			// DestroyImmediate removes each object at once rather than at the end of the frame, so
			// the old slots are no longer children when CreateAvatarItemSlot adds new ones and
			// repositions the tables.
			UnityEngine.Object.DestroyImmediate(weaponItemSlot.gameObject);
		}
		m_WeaponItemSlotList.Clear();
		foreach (EodUIAvatarItemSlot helmetItemSlot in m_HelmetItemSlotList)
		{
			UnityEngine.Object.DestroyImmediate(helmetItemSlot.gameObject);
		}
		m_HelmetItemSlotList.Clear();
		foreach (EodUIAvatarItemSlot armorItemSlot in m_ArmorItemSlotList)
		{
			UnityEngine.Object.DestroyImmediate(armorItemSlot.gameObject);
		}
		m_ArmorItemSlotList.Clear();
		foreach (EodUIAvatarItemSlot specialItemSlot in m_SpecialItemSlotList)
		{
			UnityEngine.Object.DestroyImmediate(specialItemSlot.gameObject);
		}
		m_SpecialItemSlotList.Clear();
	}

	public void SetAvatarItemPopup()
	{
		// Resets the labels and click list and builds the store slots once, then lets the parent
		// fill its equipped-avatar popup.
		Initialize();
		m_Parent.m_AvatarEquipItemInfoPopup.SetAvatarEquipItemInfoPopup();
	}

	public void SetAvatarScrollPosition()
	{
		// Records each scroll panel's local position and clip offset. It reads all four panel
		// fields, which must therefore be assigned before Awake.
		m_WeaponScrollPos = m_WeaponScrollPanel.transform.localPosition;
		m_vecWeaponScrollPos = m_WeaponScrollPanel.clipOffset;
		m_HelmetScrollPos = m_HelmetScrollPanel.transform.localPosition;
		m_vecHelmetScrollPos = m_HelmetScrollPanel.clipOffset;
		m_ArmorScrollPos = m_ArmorScrollPanel.transform.localPosition;
		m_vecArmorScrollPos = m_ArmorScrollPanel.clipOffset;
		m_SpecialScrollPos = m_SpecialScrollPanel.transform.localPosition;
		m_vecSpecialScrollPos = m_SpecialScrollPanel.clipOffset;
	}

	public void ActiveAvatarInfoPopup(bool bCheck)
	{
		// NGUITools.SetActive turns the info popup's object on or off.
		NGUITools.SetActive(m_AvatarInfoPopup.gameObject, bCheck);
	}

	public void SetAvatarItemEquipState(bool bCheck, int nGeneralTypeCode, eEquipType eEquipType)
	{
		// The selection is recorded before the popup opens, so a later SetAvatarEquipItemSlotState
		// refreshes only slots of this equip type. Unlike the buy path, this one forwards the
		// equip flag to the popup.
		m_SelectItemGeneralTypeCode = nGeneralTypeCode;
		m_SelectItemEquipType = eEquipType;
		ActiveAvatarInfoPopup(true);
		m_AvatarInfoPopup.SetAvatarInfoPopup(nGeneralTypeCode);
		m_AvatarInfoPopup.SetEquipItemState(bCheck);
	}

	public void SetAvatarItemBuyState(int nGeneralTypeCode, eEquipType eEquipType)
	{
		m_SelectItemGeneralTypeCode = nGeneralTypeCode;
		m_SelectItemEquipType = eEquipType;
		ActiveAvatarInfoPopup(true);
		m_AvatarInfoPopup.SetAvatarInfoPopup(nGeneralTypeCode);
		m_AvatarInfoPopup.SetBuyItemState();
	}

	public void SetAvatarEquipItemSlotState()
	{
		// Refreshes the slots of the recorded equip type first, then the parent's equipped-avatar
		// popup.
		UpdateAvatarItemSlot();
		m_Parent.m_AvatarEquipItemInfoPopup.SetAvatarEquipItemInfoPopup();
	}

	private void UpdateAvatarItemSlot()
	{
		// Any equip type other than these four matches no case, and nothing is refreshed.
		switch (m_SelectItemEquipType)
		{
		case eEquipType.Weapon:
			foreach (EodUIAvatarItemSlot weaponItemSlot in m_WeaponItemSlotList)
			{
				weaponItemSlot.UpdateAvatarItemSlotState();
			}
			break;
		case eEquipType.Head:
			foreach (EodUIAvatarItemSlot helmetItemSlot in m_HelmetItemSlotList)
			{
				helmetItemSlot.UpdateAvatarItemSlotState();
			}
			break;
		case eEquipType.Body:
			foreach (EodUIAvatarItemSlot armorItemSlot in m_ArmorItemSlotList)
			{
				armorItemSlot.UpdateAvatarItemSlotState();
			}
			break;
		case eEquipType.Special:
			foreach (EodUIAvatarItemSlot specialItemSlot in m_SpecialItemSlotList)
			{
				specialItemSlot.UpdateAvatarItemSlotState();
			}
			break;
		}
	}

	private void RepositionPanel(UIPanel panel)
	{
		// Panels without a UIScrollView are left alone. Otherwise ResetPosition moves the content
		// back to its start and DisableSpring stops any spring motion still running.
		UIScrollView component = panel.GetComponent<UIScrollView>();
		if (component != null)
		{
			component.ResetPosition();
			component.DisableSpring();
		}
	}

	public void CreateAvatarItemSlot()
	{
		// Order matters: the scroll views are reset and the old slots destroyed before the new
		// slots are added.
		RepositionPanel(m_WeaponScrollPanel);
		RepositionPanel(m_HelmetScrollPanel);
		RepositionPanel(m_ArmorScrollPanel);
		RepositionPanel(m_SpecialScrollPanel);
		DeleteItemSlot();
		// If the slot prefab cannot be created, the method returns after the old slots are already
		// gone. The four tables stay empty and are not told to reposition.
		GameObject gameObject = EodUIManager.Get.CreateSubUI("AvatarItemSlot");
		if (gameObject == null)
		{
			return;
		}
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		Character data = EodGameDatascriptManager.Get.CharacterTable.GetData(characterInfo.GeneralTypeCode);
		// When no character row exists, no slots are added, but the tables are still repositioned
		// below.
		if (data != null)
		{
			List<Avatar> list = new List<Avatar>();
			List<Avatar> headAvatars = new List<Avatar>();
			List<Avatar> bodyAvatars = new List<Avatar>();
			List<Avatar> specialAvatars = new List<Avatar>();
			// With the checkbox on, each owned rack entry is looked up by its code and sorted into
			// one of four lists by equip type. Entries with no table row, or with another equip
			// type, are skipped. With it off, each list comes from the table for the class.
			if (m_ChecboxPossessionItem.value)
			{
				foreach (AvatarInfo item in characterInfo.AvatarRack)
				{
					Avatar data2 = EodGameDatascriptManager.Get.AvatarTable.GetData(item.GeneralTypeCode);
					if (data2 != null)
					{
						switch (data2.equipType)
						{
						case eEquipType.Weapon:
							list.Add(data2);
							break;
						case eEquipType.Head:
							headAvatars.Add(data2);
							break;
						case eEquipType.Body:
							bodyAvatars.Add(data2);
							break;
						case eEquipType.Special:
							specialAvatars.Add(data2);
							break;
						}
					}
				}
			}
			else
			{
				list = EodGameDatascriptManager.Get.AvatarTable.GetParticularEquipments(data.classType, eEquipType.Weapon);
				headAvatars = EodGameDatascriptManager.Get.AvatarTable.GetParticularEquipments(data.classType, eEquipType.Head);
				bodyAvatars = EodGameDatascriptManager.Get.AvatarTable.GetParticularEquipments(data.classType, eEquipType.Body);
				specialAvatars = EodGameDatascriptManager.Get.AvatarTable.GetParticularEquipments(data.classType, eEquipType.Special);
			}
			// The table lookups may return null, so each list is checked. Rows with isShopShow
			// false are skipped, but the index passed on is still the row's position in the
			// unfiltered list. For example, if row 0 is hidden, the first slot gets index 1.
			if (list != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					if (!list[i].isShopShow)
					{
						continue;
					}
					GameObject weaponSlotObject = NGUITools.AddChild(m_WeaponUItable.gameObject, gameObject);
					EodUIAvatarItemSlot component = weaponSlotObject.GetComponent<EodUIAvatarItemSlot>();
					component.SetAvatarItemSlot(this, i, list[i]);
					// After AddChild the transform is reset to the table's origin, with no
					// rotation and unit scale, so the table's layout alone decides where the slot
					// sits.
					component.transform.localPosition = Vector3.zero;
					component.transform.localRotation = Quaternion.identity;
					component.transform.localScale = Vector3.one;
					m_WeaponItemSlotList.Add(component);
				}
			}
			if (headAvatars != null)
			{
				for (int j = 0; j < headAvatars.Count; j++)
				{
					if (!headAvatars[j].isShopShow)
					{
						continue;
					}
					GameObject helmetSlotObject = NGUITools.AddChild(m_HelmetUItable.gameObject, gameObject);
					EodUIAvatarItemSlot helmetSlot = helmetSlotObject.GetComponent<EodUIAvatarItemSlot>();
					helmetSlot.SetAvatarItemSlot(this, j, headAvatars[j]);
					helmetSlot.transform.localPosition = Vector3.zero;
					helmetSlot.transform.localRotation = Quaternion.identity;
					helmetSlot.transform.localScale = Vector3.one;
					m_HelmetItemSlotList.Add(helmetSlot);
				}
			}
			if (bodyAvatars != null)
			{
				for (int k = 0; k < bodyAvatars.Count; k++)
				{
					if (!bodyAvatars[k].isShopShow)
					{
						continue;
					}
					GameObject armorSlotObject = NGUITools.AddChild(m_ArmorUItable.gameObject, gameObject);
					EodUIAvatarItemSlot armorSlot = armorSlotObject.GetComponent<EodUIAvatarItemSlot>();
					armorSlot.SetAvatarItemSlot(this, k, bodyAvatars[k]);
					armorSlot.transform.localPosition = Vector3.zero;
					armorSlot.transform.localRotation = Quaternion.identity;
					armorSlot.transform.localScale = Vector3.one;
					m_ArmorItemSlotList.Add(armorSlot);
				}
			}
			if (specialAvatars != null)
			{
				for (int l = 0; l < specialAvatars.Count; l++)
				{
					if (!specialAvatars[l].isShopShow)
					{
						continue;
					}
					GameObject specialSlotObject = NGUITools.AddChild(m_SpecialUItable.gameObject, gameObject);
					EodUIAvatarItemSlot specialSlot = specialSlotObject.GetComponent<EodUIAvatarItemSlot>();
					specialSlot.SetAvatarItemSlot(this, l, specialAvatars[l]);
					specialSlot.transform.localPosition = Vector3.zero;
					specialSlot.transform.localRotation = Quaternion.identity;
					specialSlot.transform.localScale = Vector3.one;
					m_SpecialItemSlotList.Add(specialSlot);
				}
			}
		}
		// All four tables are told to re-lay out their children, whatever the lists contained.
		m_WeaponUItable.repositionNow = true;
		m_HelmetUItable.repositionNow = true;
		m_ArmorUItable.repositionNow = true;
		m_SpecialUItable.repositionNow = true;
	}

	private void OnClose()
	{
		// Leaves the current game state through the state manager.
		EodStateManager.Get.OutState();
	}

	public void ClickPossessionItem()
	{
		// Rebuilds the item tables for the checkbox's current value, on a single touch only.
		if (Input.touchCount <= 1)
		{
			CreateAvatarItemSlot();
		}
	}
}
