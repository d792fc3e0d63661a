/*
 * Drives an avatar store panel inside the inventory, where avatar parts can be previewed on the
 * character model. Awake records where the scroll panel and the model root start out.
 * SetAvatarItemPopup moves the model to its avatar-view position and builds the store slots once,
 * from the avatar table rows for the selected character's class, grouped by equip type. The toggle
 * handlers show one equip-type group at a time and put the panel back at its start. AddSaveAvatar
 * keeps at most one preview choice per equip type and passes the whole list to the parent's
 * coroutine. Reset and back both clear that list after asking the parent to rebuild the parts.
 */
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using UnityEngine;
using Avatar = PelveBex.EvilOfDarkness.GameDatascript.Avatar;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIAvatarItem : MonoBehaviour
{
	public EodUIItemInventory m_Parent;

	public EodUIAvatarInfoPopup m_AvatarInfoPopup;

	public GameObject characterModelRoot;

	public UIPanel panelAvatars;

	public UITable tableAvatars;

	public Vector3 characterPositionInAvatarUI;

	/// <summary>
	/// Slot lists keyed by equip type. The field stays null until CreateAvatarSlot runs, and that
	/// null check is what stops the slots being built twice. RefreshAvatarProductSlot and
	/// SetAvatarSlotActiavate iterate it directly, so CreateAvatarSlot must have run first.
	/// </summary>
	private Dictionary<eEquipType, List<EodUIInvenAvatarStoreProductSlot>> avatarSlots;

	private Vector3 defaultPosition;

	private Vector2 slotsPanelPosition;

	private Vector2 slotsPanelOffset;

	/// <summary>
	/// Current preview selection, with at most one AvatarInfo per equip type, kept that way by
	/// AddSaveAvatar. The parent's coroutine receives this same list object.
	/// </summary>
	private List<AvatarInfo> saveAvatars = new List<AvatarInfo>();

	/// <summary>
	/// Stores the panel's starting position and clip offset so SetPanelState can restore them, and
	/// the model root's position so AvatarItemPopupBack can put the model back.
	/// </summary>
	private void Awake()
	{
		slotsPanelPosition = panelAvatars.transform.localPosition;
		slotsPanelOffset = panelAvatars.clipOffset;
		defaultPosition = characterModelRoot.transform.localPosition;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Initialize()
	{
		InitializeText();
		CreateAvatarSlot();
	}

	private void InitializeText()
	{
	}

	private void CreateAvatarSlot()
	{
		// The dictionary is assigned before the table lookup and prefab load below. If either of
		// those fails, later calls return here and do not try again.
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
			// Example: for table rows Weapon, Head, Weapon, the first Weapon creates its list,
			// Head creates another, and the second Weapon is appended to the first list.
			if (avatarSlots.TryGetValue(item.equipType, out value))
			{
				value.Add(component);
				continue;
			}
			// A failed TryGetValue leaves value null, so a fresh list is always created here.
			if (value == null)
			{
				value = new List<EodUIInvenAvatarStoreProductSlot>();
			}
			avatarSlots.Add(item.equipType, value);
			value.Add(component);
		}
		// Asks the NGUI table to lay out its new children again.
		tableAvatars.repositionNow = true;
	}

	public void AddSaveAvatar(Avatar avatarData)
	{
		// Matching on equip type and overwriting the codes keeps one entry per type. Picking a
		// second Head avatar replaces the first instead of adding a second entry.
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
		// A tap made with more than one finger is ignored.
		if (Input.touchCount > 1)
		{
			return;
		}
		// Asks the parent to rebuild the character parts with a null argument, then discards every
		// previewed choice.
		m_Parent.StartCoroutine(m_Parent.ChangeInvenCharacterParts(null));
		saveAvatars.Clear();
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
		// Activation has changed which children are visible, so the table has to re-lay them out.
		tableAvatars.repositionNow = true;
		SetPanelState();
	}

	private void SetPanelState()
	{
		// Restores the position and clip offset recorded in Awake. Any SpringPanel is then
		// disabled so that a spring still running cannot drag the panel away again.
		panelAvatars.transform.localPosition = slotsPanelPosition;
		panelAvatars.clipOffset = slotsPanelOffset;
		SpringPanel component = panelAvatars.GetComponent<SpringPanel>();
		if (component != null)
		{
			component.enabled = false;
		}
	}

	public void AvatarItemPopupBack()
	{
		// Undoes SetAvatarItemPopup: the model goes back to its recorded position, the parent
		// switches to the plain inventory view, and the preview list is emptied.
		SetCharacterModelPosition(defaultPosition);
		m_Parent.m_eInventoryType = eInventoryType.Inventory;
		m_Parent.SetInventoryTypeState();
		m_Parent.StartCoroutine(m_Parent.ChangeInvenCharacterParts(null));
		saveAvatars.Clear();
	}

	public void SetAvatarItemPopup()
	{
		SetCharacterModelPosition(characterPositionInAvatarUI);
		Initialize();
	}
}
