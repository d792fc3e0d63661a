/*
 * Drives a smithy screen whose tabs (decomposition, upgrade, composition, material, option
 * extraction) each swap in their own popup and, for some tabs, a scrollable list of the
 * character's equipment slots. A tab toggle's onChange handler sets m_eSmithyType and calls
 * SetSmithyStatePopupInfo, which destroys the current popups, hides lobby and mini-info UI, then
 * builds the parts that tab needs. The slot list is rebuilt over two Update calls driven by two
 * flags: old slots are destroyed first and new ones created on a later frame. GetArrayItemList
 * orders items by equip type, then war power, then grade, and the slots plus the decomposition
 * selection list report back into the popups through the Add/Remove/Set methods.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodUISmithy : EodUIBase
{
	/// <summary>
	/// Not read or written by any method here; slot contents come from GetArrayItemList instead.
	/// </summary>
	public List<ItemInfo> itemInfoList = new List<ItemInfo>();

	public GameObject m_MainObject;
	/// <summary>
	/// Slot components this screen created under m_UItable; DeleteItemSlot destroys their
	/// GameObjects and empties the list, so it must only hold slots owned by this screen.
	/// </summary>
	public List<EodUISmithyItemSlot> m_SmithyItemSlotList = new List<EodUISmithyItemSlot>();

	public EodUIDecompositionPopup m_DecompositionPopup;
	public EodUIItemUpgradePopup m_ItemUpgradePopup;
	public EodUIRuneStoneCompositionPopup m_RuneStoneCompositionPopup;
	public EodUIMaterialItemPopup m_MaterialItemPopup;

	public GameObject m_BtnItemSelectDecomposition;
	public GameObject m_ConfirmPopupManager;

	// 분해 확인
	public EodUIDecompositionConfirmPopup m_ItemDecompositionConfirmPopup;
	// 강화 확인
	public EodUIItemUpgradeConfirmPopup m_ItemUpgradeConfirmPopup;

	public UILabel labelTitle;
	public UILabel labelDecompositionTab;
	public UILabel labelItemUpgradeTab;
	public UILabel labelcompositionTab;
	public UILabel labelMaterialTab;
	public UILabel labelOptionExtractionTab;
	public UILabel labelItemSelectDecomposition;

	public UIToggle decompositionTab;			// 장비분해탭
	public UIToggle upgradeTab;					// 장비강화탭
	public UIToggle compositionTab;				// 문장잠재
	public UIToggle materialTab;				// 지질변환
	public UIToggle OptionExtractionTab;		// 옵션추출

	public UIToggle m_ChecboxItemSelectDecomposition;

	public UITable m_UItable;
	public UIPanel m_SmithyScrollPanel;

	// 받아온 아이템 정보
	public ItemInfo m_ItemInfo;
	// 아이템 분해 목록 리스트
	public List<EodUISmithyItemSlot> m_ItemSlectDecompositionList;

	/// <summary>
	/// Current tab; SetSmithyStatePopupInfo branches on this field rather than on its parameter, so
	/// callers assign it first.
	/// </summary>
	public eSmithyType m_eSmithyType;
	/// <summary>
	/// Scroll panel position and clip offset captured in SetVisible; CreateSmithyItemSlotList
	/// writes them back so each rebuilt list starts from the position the panel had when the screen
	/// was shown.
	/// </summary>
	public Vector3 m_ItemScrollPos;
	public Vector2 m_vecScrollPos = new Vector2();

	/// <summary>
	/// Mirrors m_ChecboxItemSelectDecomposition.value; every place that changes the checkbox here
	/// re-reads it immediately afterwards.
	/// </summary>
	public bool m_CheckItemSelectDecomposition;


	/// <summary>
	/// Two-step rebuild handshake: CreateSmithyItemSlot raises the first flag, Update clears it and
	/// raises the second, and a later Update performs the actual slot creation.
	/// </summary>
	public bool m_ItemCreateFirstConditionCheck = false;
	public bool m_ItemCreateSecondConditionCheck = false;

	#region MonoBehaviour Functions
	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{
		// The second flag is tested before the first, so a rebuild requested in one frame deletes
		// slots in the next Update and creates them only in the Update after that; Unity's Destroy
		// takes effect at the end of a frame, so old slots are gone before new ones are laid out
		// by the table.
		if (m_ItemCreateSecondConditionCheck)
		{
			CreateSmithyItemSlotList();
			m_ItemCreateSecondConditionCheck = false;

			// The selected item was already handed to the popup at creation, so it is dropped once
			// the list is built; a later popup created without a new SetSmithyTabType call
			// receives null.
			m_ItemInfo = null;
		}

		if (m_ItemCreateFirstConditionCheck)
		{
			DeleteItemSlot();
			m_ItemCreateFirstConditionCheck = false;
			m_ItemCreateSecondConditionCheck = true;
		}
	}
	#endregion

	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		if (visible)
		{
			// Captured before Initialize so that later rebuilds restore this shown-state scroll
			// position rather than wherever the user last scrolled.
			m_ItemScrollPos = m_SmithyScrollPanel.transform.localPosition;
			m_vecScrollPos.x = m_SmithyScrollPanel.clipOffset.x;
			m_vecScrollPos.y = m_SmithyScrollPanel.clipOffset.y;

			Initialize();
		}
	}

	/// <summary>
	/// Destroys every slot GameObject and clears the list; the objects themselves vanish only at
	/// the end of the frame.
	/// </summary>
	public void DeleteItemSlot()
	{
		foreach (EodUISmithyItemSlot el in m_SmithyItemSlotList)
		{
			Destroy(el.gameObject);
		}

		m_SmithyItemSlotList.Clear();
	}

	/// <summary>
	/// Each Delete*Popup method destroys its popup if present and nulls the field, so the null
	/// checks elsewhere in the class treat the popup as absent afterwards; calling one twice is
	/// harmless.
	/// </summary>
	public void DeleteItemUpgradePopup()
	{
		if (m_ItemUpgradePopup != null)
		{
			Destroy(m_ItemUpgradePopup.gameObject);
			m_ItemUpgradePopup = null;
		}
	}

	public void DeleteDecompositionPopup()
	{
		if (m_DecompositionPopup != null)
		{
			Destroy(m_DecompositionPopup.gameObject);
			m_DecompositionPopup = null;
		}
	}

	public void DeleteRuneStoneCompositionPopup()
	{
		if (m_RuneStoneCompositionPopup != null)
		{
			Destroy(m_RuneStoneCompositionPopup.gameObject);
			m_RuneStoneCompositionPopup = null;
		}
	}

	public void DeleteMaterialItemPopup()
	{
		if (m_MaterialItemPopup != null)
		{
			Destroy(m_MaterialItemPopup.gameObject);
			m_MaterialItemPopup = null;
		}
	}

	/// <summary>
	/// Only forwards to the material popup; the material popup itself is kept.
	/// </summary>
	public void DeleteMaterialItemSaleConfirmPopup()
	{
		if (m_MaterialItemPopup != null)
		{
			m_MaterialItemPopup.DeleteMaterialItemSaleConfirmPopup();
		}
	}

	public void DeleteItemDecompositionConfirmPopup()
	{
		if (m_ItemDecompositionConfirmPopup != null)
		{
			Destroy(m_ItemDecompositionConfirmPopup.gameObject);
			m_ItemDecompositionConfirmPopup = null;
		}
	}

	public void DeleteItemUpgradeConfirmPopup()
	{
		if (m_ItemUpgradeConfirmPopup != null)
		{
			Destroy(m_ItemUpgradeConfirmPopup.gameObject);
			m_ItemUpgradeConfirmPopup = null;
		}
	}

	public void Initialize()
	{
		InitializeText();

		// Reads the checkbox's current state rather than forcing it, so a screen shown again keeps
		// whatever selection mode the toggle holds.
		m_CheckItemSelectDecomposition = m_ChecboxItemSelectDecomposition.value;
	}

	void InitializeText()
	{
		// The first six labels are blanked before being filled from the text table for the current
		// language; the select-decomposition label is only assigned.
		labelTitle.text						= string.Empty;
		labelDecompositionTab.text			= string.Empty;
		labelItemUpgradeTab.text			= string.Empty;
		labelcompositionTab.text			= string.Empty;
		labelMaterialTab.text				= string.Empty;
		labelOptionExtractionTab.text		= string.Empty;

		labelTitle.text						= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21078);
		labelDecompositionTab.text			= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21079);
		labelItemUpgradeTab.text			= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21080);
		labelcompositionTab.text			= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21081);
		labelMaterialTab.text				= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21082);
		labelOptionExtractionTab.text		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21083);
		labelItemSelectDecomposition.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21084);
	}

	/// <summary>
	/// Confirm popups are parented under m_ConfirmPopupManager, unlike the tab popups which go
	/// under m_MainObject; if the sub-UI cannot be created the method returns and the field keeps
	/// its previous value.
	/// </summary>
	public void CreateEodUIDecompositionConfirmPopup()
	{
		GameObject eodUI = EodUIManager.Get.CreateSubUI("DecompositionConfirmPopup");
		if (eodUI == null)
		{
			return;
		}

		// AddChild instantiates the prefab under the parent; the transform is then reset so the
		// popup sits exactly at the parent's origin at unit scale.
		GameObject go = NGUITools.AddChild(m_ConfirmPopupManager, eodUI);

		m_ItemDecompositionConfirmPopup = go.GetComponent<EodUIDecompositionConfirmPopup>();
		m_ItemDecompositionConfirmPopup.SetDecompositionConfirmPopup(this);

		m_ItemDecompositionConfirmPopup.transform.localPosition = Vector3.zero;
		m_ItemDecompositionConfirmPopup.transform.localRotation = Quaternion.identity;
		m_ItemDecompositionConfirmPopup.transform.localScale = Vector3.one;
	}

	public void CreateItemUpgradeConfirmPopup()
	{
		GameObject eodUI = EodUIManager.Get.CreateSubUI("ItemUpgradeConfirmPopup");

		if (eodUI == null)
		{
			return;
		}

		GameObject go = NGUITools.AddChild(m_ConfirmPopupManager, eodUI);


		m_ItemUpgradeConfirmPopup = go.GetComponent<EodUIItemUpgradeConfirmPopup>();
		m_ItemUpgradeConfirmPopup.SetItemUpgradeConfirmPopup(this);

		m_ItemUpgradeConfirmPopup.transform.localPosition = Vector3.zero;
		m_ItemUpgradeConfirmPopup.transform.localRotation = Quaternion.identity;
		m_ItemUpgradeConfirmPopup.transform.localScale = Vector3.one;
	}

	public void ActiveAllSmithyItemSlotSelectState(bool bCheck)
	{
		foreach (EodUISmithyItemSlot el in m_SmithyItemSlotList)
		{
			el.ActiveItemSelectState(bCheck);
		}
	}

	/// <summary>
	/// Unchecks the multi-select box, clears the selection highlight on each slot selected so far
	/// and empties the list; it dereferences m_ItemSlectDecompositionList, so that list must
	/// already exist.
	/// </summary>
	public void InitItemSelectDecomposition()
	{
		m_ChecboxItemSelectDecomposition.value = false;
		m_CheckItemSelectDecomposition = m_ChecboxItemSelectDecomposition.value;

		foreach (EodUISmithyItemSlot el in m_ItemSlectDecompositionList)
		{
			el.ActiveItemSelectState(false);
		}

		m_ItemSlectDecompositionList.Clear();
	}

	/// <summary>
	/// Keeps the selection list and the decomposition popup in step; without a popup only the list
	/// changes, so the popup would not learn of this item later.
	/// </summary>
	public void AddItemSelectDecomposition(EodUISmithyItemSlot pInvenItemSlot)
	{
		m_ItemSlectDecompositionList.Add(pInvenItemSlot);
		if (m_DecompositionPopup != null)
		{
			m_DecompositionPopup.AddDecompositionItem(pInvenItemSlot.m_itemInfo);
		}
		else
		{
		}
	}

	/// <summary>
	/// List.Remove drops only the first matching slot and does nothing if the slot was never added,
	/// while the popup is still asked to delete the item.
	/// </summary>
	public void RemoveItemSelectDecomposition(EodUISmithyItemSlot pInvenItemSlot)
	{
		m_ItemSlectDecompositionList.Remove(pInvenItemSlot);
		if (m_DecompositionPopup != null)
		{
			m_DecompositionPopup.DeleteDecompositionItem(pInvenItemSlot.m_itemInfo);
		}
		else
		{
		}
	}

	// 별도로 분해 장비에 대한 정보를 디텍션 팝업으로 전달
	public void SetSelectDecompositionItemInfo(EodUISmithy pParent, ItemInfo pItemInfo)
	{
		// Each Set*ItemInfo method stores the item and, if the matching popup exists,
		// re-initialises it with that item; otherwise only m_ItemInfo changes.
		m_ItemInfo = null;
		m_ItemInfo = pItemInfo;

		if (m_DecompositionPopup != null)
		{
			m_DecompositionPopup.SetDecompositionPopup(pParent, m_ItemInfo);
		}
		else
		{
		}
	}

	// 별도로 강화 장비에 대한 정보를 디텍션 팝업으로 전달 
	public void SetSelectUpgradeItemInfo(EodUISmithy pParent, ItemInfo pItemInfo)
	{
		m_ItemInfo = null;
		m_ItemInfo = pItemInfo;

		if (m_ItemUpgradePopup != null)
		{
			m_ItemUpgradePopup.SetItemUpgradePopup(pParent, m_ItemInfo);
		}
		else
		{
		}
	}

	/// <summary>
	/// Smithy Setting
	/// </summary>
	/// <param name="eSmithyType"> 스미시 Tab </param>
	/// <param name="pItemInfo"> 선택된 아이템 정보 </param>
	public void SetSmithyTabType(eSmithyType eSmithyType, ItemInfo pItemInfo)
	{
		m_eSmithyType = eSmithyType;

		m_ItemInfo = null;
		m_ItemInfo = pItemInfo;

		// Registers all five toggle handlers; the tab marked startsActive then fires its onChange
		// on activation, which is what builds the first tab's contents.
		EventDelegate.Add(decompositionTab.onChange,            new EventDelegate.Callback(ClickDecompositionTab));
		EventDelegate.Add(upgradeTab.onChange,                  new EventDelegate.Callback(ClickUpgradeTab));
		EventDelegate.Add(compositionTab.onChange,              new EventDelegate.Callback(ClicCompositionTab));
		EventDelegate.Add(materialTab.onChange,                 new EventDelegate.Callback(ClickMaterialTab));
		EventDelegate.Add(OptionExtractionTab.onChange,         new EventDelegate.Callback(ClickOptionExtractionTab));

		// Option extraction has no case, so for that type no tab is marked startsActive here.
		switch (m_eSmithyType)
		{
			case eSmithyType.eSmithyType_Decomposition:
				decompositionTab.startsActive = true;
				break;

			case eSmithyType.eSmithyType_Upgrade:
				upgradeTab.startsActive = true;
				break;

			case eSmithyType.eSmithyType_Composition:
				compositionTab.startsActive = true;
				break;

			case eSmithyType.eSmithyType_Material:
				materialTab.startsActive = true;
				break;
		}
	}

	public void SetSmithyStatePopupInfo(eSmithyType eSmithyType)
	{
		// All four tab popups are destroyed first, so switching tabs never leaves a previous tab's
		// popup alive.
		DeleteItemUpgradePopup();
		DeleteDecompositionPopup();
		DeleteRuneStoneCompositionPopup();
		DeleteMaterialItemPopup();

		SetLobbyUIState(false);
		SetCharMiniInfoUIState(false);

		// Hidden up front and turned back on only for decomposition, the one tab with
		// multi-select.
		NGUITools.SetActive(m_BtnItemSelectDecomposition, false);
		switch (m_eSmithyType)
		{
			// 장비분해
			case eSmithyType.eSmithyType_Decomposition:
			{
				NGUITools.SetActive(m_BtnItemSelectDecomposition, true);
				// The popup is created before InitItemSelectDecomposition and the slot rebuild, so
				// it receives m_ItemInfo before the deferred rebuild nulls it.
				CreateEodUIDecomposition();
				InitItemSelectDecomposition();
				CreateSmithyItemSlot();
				break;
			}

			// 장비강화
			case eSmithyType.eSmithyType_Upgrade:
			{
				NGUITools.SetActive(m_BtnItemSelectDecomposition, false);
				CreateEodUIItemUpgradePopup();
				InitItemSelectDecomposition();
				CreateSmithyItemSlot();
				break;
			}
			
			// 문장잠재
			case eSmithyType.eSmithyType_Composition:
			{
				NGUITools.SetActive(m_BtnItemSelectDecomposition, false);
				CreateRuneStoneCompositionPopup();

				if (m_RuneStoneCompositionPopup != null)
				{
					// Composition shows no equipment slots, so existing slots are destroyed at
					// once instead of rebuilt, and all composition slot selections start cleared.
					m_RuneStoneCompositionPopup.m_RuneStoneCompositionSlotPopup.ActiveAllSelectObject(false);
				}

				InitItemSelectDecomposition();
				DeleteItemSlot();
				break;
			}

			// 지질변환
			case eSmithyType.eSmithyType_Material:
			{
				NGUITools.SetActive(m_BtnItemSelectDecomposition, false);
				InitItemSelectDecomposition();
				DeleteItemSlot();
				CreateMaterialItemPopup();
				break;
			}

			// 옵션추출
			case eSmithyType.eSmithyType_OptionExtraction:
			{
				NGUITools.SetActive(m_BtnItemSelectDecomposition, false);
				InitItemSelectDecomposition();
				DeleteItemSlot();
				break;
			}
		}
	}

	public void SetMaterialItemPopupInfo()
	{
		if (m_MaterialItemPopup != null)
		{
			m_MaterialItemPopup.SetMaterialItemPopup(this);
			m_MaterialItemPopup.ActiveAllMaterialItemSlotSelect(false);
		}
		else
		{
		}
	}

	/// <summary>
	/// Empty body; calling it has no effect.
	/// </summary>
	public void SetRuneStoneRegistrationPopup(ItemInfo pItem = null)
	{
	}

	void SetLobbyUIState(bool visible)
	{
		// The result is cast with as, so if the returned unit is not an EodUILobby nothing is
		// shown or hidden.
		EodUILobby lobbyUI = EodUIManager.Get.GenerateUIUnit("Lobby", null) as EodUILobby;
		if (lobbyUI != null)
		{
			lobbyUI.SetVisibleSceneUI(visible);
			lobbyUI.SetVisibleLobbyButtonUI(visible);
		}
	}

	void SetCharMiniInfoUIState(bool visible)
	{
		EodUICharMiniInfo charMiniInfoUI = EodUIManager.Get.GenerateUIUnit("CharacterMiniInfo", null) as EodUICharMiniInfo;
		if (charMiniInfoUI != null)
		{
			charMiniInfoUI.SetVisibleSceneUI(visible);
		}
	}

	public void CreateEodUIItemUpgradePopup()
	{
		GameObject eodUI = EodUIManager.Get.CreateSubUI("UIItemUpgradePopup");
		if (eodUI == null)
		{
			return;
		}

		GameObject go = NGUITools.AddChild(m_MainObject, eodUI);


		m_ItemUpgradePopup = go.GetComponent<EodUIItemUpgradePopup>();
		m_ItemUpgradePopup.SetItemUpgradePopup(this, m_ItemInfo);

		m_ItemUpgradePopup.transform.localPosition = Vector3.zero;
		m_ItemUpgradePopup.transform.localRotation = Quaternion.identity;
		m_ItemUpgradePopup.transform.localScale = Vector3.one;
	}

	public void CreateEodUIDecomposition()
	{
		GameObject eodUI = EodUIManager.Get.CreateSubUI("DecompositionPopup");

		if (eodUI == null)
		{
			return;
		}

		GameObject go = NGUITools.AddChild(m_MainObject, eodUI);

		m_DecompositionPopup = go.GetComponent<EodUIDecompositionPopup>();
		m_DecompositionPopup.SetDecompositionPopup(this, m_ItemInfo);

		m_DecompositionPopup.transform.localPosition = Vector3.zero;
		m_DecompositionPopup.transform.localRotation = Quaternion.identity;
		m_DecompositionPopup.transform.localScale = Vector3.one;
	}

	public void CreateRuneStoneCompositionPopup()
	{
		GameObject eodUI = EodUIManager.Get.CreateSubUI("RuneStoneCompositionPopup");
		if (eodUI == null)
		{
			return;
		}

		GameObject go = NGUITools.AddChild(m_MainObject, eodUI);

		m_RuneStoneCompositionPopup = go.GetComponent<EodUIRuneStoneCompositionPopup>();
		m_RuneStoneCompositionPopup.SetEodUIRuneStoneCompositionPopup(this);

		m_RuneStoneCompositionPopup.transform.localPosition = Vector3.zero;
		m_RuneStoneCompositionPopup.transform.localRotation = Quaternion.identity;
		m_RuneStoneCompositionPopup.transform.localScale = Vector3.one;
	}

	public void CreateMaterialItemPopup()
	{
		GameObject eodUI = EodUIManager.Get.CreateSubUI("MaterialItemPopup");
		if (eodUI == null)
		{
			return;
		}

		GameObject go = NGUITools.AddChild(m_MainObject, eodUI);

		m_MaterialItemPopup = go.GetComponent<EodUIMaterialItemPopup>();
		m_MaterialItemPopup.SetMaterialItemPopup(this);
		m_MaterialItemPopup.ActiveAllMaterialItemSlotSelect(false);

		m_MaterialItemPopup.transform.localPosition = Vector3.zero;
		m_MaterialItemPopup.transform.localRotation = Quaternion.identity;
		m_MaterialItemPopup.transform.localScale = Vector3.one;
	}

	// 장비 슬롯을 보여준다
	public void CreateSmithyItemSlot()
	{
		m_ItemCreateFirstConditionCheck = true;
	}

	/// <summary>
	/// Runs from Update as the second step of a rebuild; the scroll panel is reset first so new
	/// slots appear at the top of the saved view.
	/// </summary>
	public void CreateSmithyItemSlotList()
	{
		m_SmithyScrollPanel.transform.localPosition = m_ItemScrollPos;
		m_SmithyScrollPanel.clipOffset = m_vecScrollPos;

		GameObject eodUI = EodUIManager.Get.CreateSubUI("SmithyItemSlot");

		if (eodUI == null)
		{
			return;
		}

		// A null list (no character info or no items) leaves the table empty but still requests a
		// reposition.
		List<ItemInfo> list = GetArrayItemList();
		if (list != null)
		{
			for (int i = 0; i < list.Count; i++)
			{
				GameObject obj = NGUITools.AddChild(m_UItable.gameObject, eodUI);

				EodUISmithyItemSlot invenItemSlot = obj.GetComponent<EodUISmithyItemSlot>();
				// The slot receives this screen, the item and its index in the ordered list, so
				// the index reflects GetArrayItemList's order.
				invenItemSlot.SetSmithyItem(this, list[i], i);

				invenItemSlot.transform.localPosition = Vector3.zero;
				invenItemSlot.transform.localRotation = Quaternion.identity;
				invenItemSlot.transform.localScale = Vector3.one;

				m_SmithyItemSlotList.Add(invenItemSlot);

				// Setting repositionNow asks the UITable to re-lay out its children; it is set
				// again after the loop so the empty case is covered too.
				m_UItable.repositionNow = true;
			}
		}

		m_UItable.repositionNow = true;
	}

	public List<ItemInfo> GetInventoryItemList()
	{
		List<ItemInfo> itemList = new List<ItemInfo>();
		// Looks up the currently selected character; without one the method returns null rather
		// than an empty list.
		PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		if (characterInfo != null)
		{
			return characterInfo.ItemRack;
		}

		return null;
	}

	public List<ItemInfo> GetArrayItemList()
	{
		List<ItemInfo> itemList = GetInventoryItemList();

		// 강화/분해/융합
		if (itemList != null && itemList.Count > 0)
		{
			List<ItemInfo> returnItemList = new List<ItemInfo>();

			// Equip types are appended in a fixed order, Weapon, Helmet, Glove, Belt, Foot,
			// Amulet, Ring1, Ring2, and any item whose EquipType is none of these is left out of
			// the result. Each group is sorted by war power, highest first, before grade
			// tie-breaking.
			List<ItemInfo> itemListWeapon = itemList.Where(data => data.EquipType == eEquipType.Weapon).ToList();
			itemListWeapon = itemListWeapon.OrderByDescending(itemInfo => itemInfo.WarPower).ToList();
			returnItemList.AddRange(GetGradeArrayItemList(itemListWeapon));

			List<ItemInfo> itemListHelmet = itemList.Where(data => data.EquipType == eEquipType.Helmet).ToList();
			itemListHelmet = itemListHelmet.OrderByDescending(itemInfo => itemInfo.WarPower).ToList();
			returnItemList.AddRange(GetGradeArrayItemList(itemListHelmet));

			List<ItemInfo> itemListGlove = itemList.Where(data => data.EquipType == eEquipType.Glove).ToList();
			itemListGlove = itemListGlove.OrderByDescending(itemInfo => itemInfo.WarPower).ToList();
			returnItemList.AddRange(GetGradeArrayItemList(itemListGlove));

			List<ItemInfo> itemListBelt = itemList.Where(data => data.EquipType == eEquipType.Belt).ToList();
			itemListBelt = itemListBelt.OrderByDescending(itemInfo => itemInfo.WarPower).ToList();
			returnItemList.AddRange(GetGradeArrayItemList(itemListBelt));

			List<ItemInfo> itemListFoot = itemList.Where(data => data.EquipType == eEquipType.Foot).ToList();
			itemListFoot = itemListFoot.OrderByDescending(itemInfo => itemInfo.WarPower).ToList();
			returnItemList.AddRange(GetGradeArrayItemList(itemListFoot));

			List<ItemInfo> itemListAmulet = itemList.Where(data => data.EquipType == eEquipType.Amulet).ToList();
			itemListAmulet = itemListAmulet.OrderByDescending(itemInfo => itemInfo.WarPower).ToList();
			returnItemList.AddRange(GetGradeArrayItemList(itemListAmulet));

			List<ItemInfo> itemListRing1 = itemList.Where(data => data.EquipType == eEquipType.Ring1).ToList();
			itemListRing1 = itemListRing1.OrderByDescending(itemInfo => itemInfo.WarPower).ToList();
			returnItemList.AddRange(GetGradeArrayItemList(itemListRing1));

			List<ItemInfo> itemListRing2 = itemList.Where(data => data.EquipType == eEquipType.Ring2).ToList();
			itemListRing2 = itemListRing2.OrderByDescending(itemInfo => itemInfo.WarPower).ToList();
			returnItemList.AddRange(GetGradeArrayItemList(itemListRing2));

			return returnItemList;
		}

		return null;
	}

	/// <summary>
	/// 리스트 안의 전투력 같은 아이템 아이콘 나열
	/// </summary>
	public List<ItemInfo> GetGradeArrayItemList(List<ItemInfo> pItemList)
	{
		List<ItemInfo> itemList = new List<ItemInfo>();		// 원본
		List<ItemInfo> returnList = new List<ItemInfo>();	// 정렬리스트
		List<ItemInfo> itemListTemp;						// 체크 공용으로 사용할 리스트

		// itemList aliases the caller's list rather than copying it, so the loop below empties
		// pItemList; GetArrayItemList passes throwaway lists, so nothing there is lost.
		itemList = pItemList;

		while (itemList.Count > 0)
		{
			// Only the first remaining item is used per pass: the break leaves the foreach before
			// items are removed, since removing during enumeration would make the enumerator throw
			// on its next step.
			foreach (ItemInfo list in itemList)
			{
				// Groups by war power truncated to int, so two items whose war power differs only
				// in its fractional part fall into one group. Each pass removes at least the first
				// item itself, so the loop ends.
				itemListTemp = GetSamItemList(itemList, (int)list.WarPower);

				// 등급순 정렬
				if (itemListTemp.Count > 1)
				{
					// Example: input sorted as 500(grade 1), 300(grade 2), 300(grade 4) gives 500,
					// then the 300 group reordered to grade 4 before grade 2; because the input
					// arrives in descending war power, the output stays in descending war power
					// with ties ordered by grade.
					itemListTemp = itemListTemp.OrderByDescending(itemInfo => itemInfo.ItemGrade).ToList();
				}

				returnList.AddRange(itemListTemp);

				foreach (ItemInfo el in itemListTemp)
				{
					itemList.Remove(el);
				}

				break;
			}
		}

		return returnList;
	}

	// 같은 전투력 리스트
	public List<ItemInfo> GetSamItemList(List<ItemInfo> pItemList, int nWarPower)
	{
		List<ItemInfo> itemList = pItemList.Where(data => (int)data.WarPower == nWarPower).ToList();

		return itemList;
	}

	public void CloseSmithyWindowBack()
	{
		// Unregisters the screen from the UI manager before destroying its GameObject.
		EodUIManager.Get.RemoveUI("Smithy");
		Destroy(this.gameObject);
	}

	/// <summary>
	/// 홈 화면 호출
	/// </summary>
	public void OnClickGoToBack()
	{
		SetLobbyUIState(true);

		EodStateManager.Get.OutState();
	}

	/// <summary>
	/// 스미시 Tab
	/// 장비 분해
	/// </summary>
	public void ClickDecompositionTab()
	{
		// UIToggle onChange fires when a toggle turns on and when it turns off; returning on false
		// means only the newly active tab rebuilds, not the one being switched away from.
		if (!decompositionTab.value)
		{
			return;
		}

		m_eSmithyType = eSmithyType.eSmithyType_Decomposition;
		SetSmithyStatePopupInfo(m_eSmithyType);
	}

	/// <summary>
	/// 스미시 Tab
	/// 장비 강화
	/// </summary>
	public void ClickUpgradeTab()
	{
		if (!upgradeTab.value)
		{
			return;
		}

		m_eSmithyType = eSmithyType.eSmithyType_Upgrade;
		SetSmithyStatePopupInfo(m_eSmithyType);
	}

	/// <summary>
	/// 스미시 Tab
	/// 문장 잠재
	/// </summary>
	public void ClicCompositionTab()
	{
		if (!compositionTab.value)
		{
			return;
		}

		m_eSmithyType = eSmithyType.eSmithyType_Composition;
		SetSmithyStatePopupInfo(m_eSmithyType);
	}

	/// <summary>
	/// 스미시 Tab
	/// 지질변환
	/// </summary>
	public void ClickMaterialTab()
	{
		if (!materialTab.value)
		{
			return;
		}

		m_eSmithyType = eSmithyType.eSmithyType_Material;
		SetSmithyStatePopupInfo(m_eSmithyType);
	}

	/// <summary>
	/// 스미시 Tab
	/// 옵션추출
	/// </summary>
	public void ClickOptionExtractionTab()
	{
		if (!OptionExtractionTab.value)
		{
			return;
		}

		m_eSmithyType = eSmithyType.eSmithyType_OptionExtraction;
		SetSmithyStatePopupInfo(m_eSmithyType);
	}

	/// <summary>
	/// 장비 선택 라디오 버튼 체크, 비체크
	/// </summary>
	public void CheckItemSelectDecomposition()
	{
		// Every slot highlight is cleared regardless of the new state; m_DecompositionPopup is
		// dereferenced without a check in both branches, so this expects the decomposition tab's
		// popup to exist.
		m_CheckItemSelectDecomposition = m_ChecboxItemSelectDecomposition.value;


		ActiveAllSmithyItemSlotSelectState(false);

		if (m_CheckItemSelectDecomposition)
		{
			m_DecompositionPopup.SetDecompositionPopup(this, null);

			if (m_ItemSlectDecompositionList.Count > 0)
			{
				m_ItemSlectDecompositionList.Clear();
			}
			// The old list is cleared and then replaced by a fresh instance, so selection starts
			// empty when multi-select turns on; unlike the other branch, slot highlights are only
			// reset through the call above.
			m_ItemSlectDecompositionList = new List<EodUISmithyItemSlot>();
		}
		else
		{
			m_ChecboxItemSelectDecomposition.value = false;
			m_CheckItemSelectDecomposition = m_ChecboxItemSelectDecomposition.value;
			// Turning multi-select off goes through InitItemSelectDecomposition, which clears the
			// list and each previously selected slot, before the popup is reset with no item.
			InitItemSelectDecomposition();

			m_DecompositionPopup.SetDecompositionPopup(this, null);
		}
	}

	public void OnClickItemUpgradeOK()
	{
		// Leaves the current state before requesting the 0.5 second stop.
		EodStateManager.Get.OutState();

		// 강화 연출 전 약간 대기함
		EodStateManager.Get.SetStopState(0.5f);
	}

	public void OnClickItemUpgradeCancel()
	{
		EodStateManager.Get.OutState();
	}

	/// <summary>
	/// Forwards the close to the upgrade popup; with no popup present nothing happens.
	/// </summary>
	public void OnClickItemUpgradePopupClose()
	{
		if (m_ItemUpgradePopup != null)
		{
			m_ItemUpgradePopup.OnClickItemUpgradePopupClose();
		}
		else
		{
		}
	}
}
