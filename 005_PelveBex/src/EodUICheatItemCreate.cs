/*
 * Runs an in-game cheat window that lists items from the item table, lets the user pick one, set
 * its grade, enhance level or count, and then asks the server to create it. Awake groups the table
 * by equipment slot once. A toggle hands one group to CreateItemSlot, which fills pooled slot
 * objects. Picking an item, or OnClickSearch, goes through SetItemData, which stores
 * selectItemData and shows only the sliders that fit its division. OnClickItemCreate then sends
 * one of three cheat requests chosen by that division: each transfer callback copies the current
 * label texts into the request, and each completion callback patches the local character data and
 * refreshes open windows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.GenerateGuardianStone;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.GenerateRandomItemEquipment;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupItemWorth;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Result;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using Item = PelveBex.EvilOfDarkness.GameDatascript.Item;
using GuardianStone = PelveBex.EvilOfDarkness.Protocol.Common.Data.GuardianStone;

/// <summary>
/// The public fields are never assigned in this class, so they must be wired to scene objects
/// before Awake and Start use them.
/// </summary>
public sealed class EodUICheatItemCreate : MonoBehaviour
{
	public GameObject mainObject;
	public GameObject buttonClose;
	public UILabel labelItemName;
	public GameObject textureIconImage;
	public GameObject spriteIconImage;
	public GameObject buttonFileOpen;
	public UIPanel itemPanel;
	public UITable uiTable;
	public UISlider itemGradeSlider;
	public UISlider itemEnhanceSlider;
	public UISlider itemCountSlider;
	public UILabel labelGradeValue;
	public UILabel labelEnhanceValue;
	public UILabel labelCountValue;
	public UIInput inputTypeCode;
	public UIInput inputReadOnlyTypeCode;
	public UIInput inputItemCount;

	/// <summary>
	/// The one item whose settings are edited and sent; null means nothing is selected, and most
	/// handlers return early in that case.
	/// </summary>
	private Item selectItemData = null;
	/// <summary>
	/// Pool of instantiated slot objects reused across tabs; it only grows while enabled and is
	/// emptied in OnDisable.
	/// </summary>
	private List<GameObject> itemSlots = new List<GameObject>();
	/// <summary>
	/// Item lists keyed by equip type; the None key holds the "others" tab rather than items that
	/// literally have no equip type.
	/// </summary>
	private Dictionary<eEquipType, List<Item>> AllItems = new Dictionary<eEquipType, List<Item>>();

	/// <summary>
	/// Each field holds the handler of the most recent request of its kind; its callbacks point
	/// back into this component.
	/// </summary>
	private CheatGenerateRandomItemEquipmentEvent generateRandomItemEvent = null;
	private CheatSetupItemWorthEvent setupWorthEvent = null;
	private CheatGenerateGuardianStoneEvent generateGuardianStoneEvent = null;

	void Awake()
	{
		// The close button stays hidden until OnClickCheatWindow opens the window.
		NGUITools.SetActive(buttonClose, false);

		// The lists are built for the character selected at Awake time and are not rebuilt later,
		// so a different character selected afterwards still sees this character's class filter.
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		List<Item> allItems = EodGameDatascriptManager.Get.ItemTable.AllItems;
		// Gear lists keep only Normal-grade rows for the character's class, so each entry stands
		// for one item family; its other grades are reached through the grade slider, which finds
		// rows sharing the same nameTextKey.
		AllItems.Add(eEquipType.Weapon, allItems.FindAll(target => (target.equipType == eEquipType.Weapon) && (target.requiredClass == characterInfo.ClassType) && (target.grade == PelveBex.EvilOfDarkness.Define.Item.eGrade.Normal)));
		AllItems.Add(eEquipType.Head, allItems.FindAll(target => (target.equipType == eEquipType.Head) && (target.requiredClass == characterInfo.ClassType) && (target.grade == PelveBex.EvilOfDarkness.Define.Item.eGrade.Normal)));
		AllItems.Add(eEquipType.Body, allItems.FindAll(target => (target.equipType == eEquipType.Body) && (target.requiredClass == characterInfo.ClassType) && (target.grade == PelveBex.EvilOfDarkness.Define.Item.eGrade.Normal)));
		AllItems.Add(eEquipType.Pants, allItems.FindAll(target => (target.equipType == eEquipType.Pants) && (target.requiredClass == characterInfo.ClassType) && (target.grade == PelveBex.EvilOfDarkness.Define.Item.eGrade.Normal)));
		AllItems.Add(eEquipType.Shoes, allItems.FindAll(target => (target.equipType == eEquipType.Shoes) && (target.requiredClass == characterInfo.ClassType) && (target.grade == PelveBex.EvilOfDarkness.Define.Item.eGrade.Normal)));
		AllItems.Add(eEquipType.Glove, allItems.FindAll(target => (target.equipType == eEquipType.Glove) && (target.requiredClass == characterInfo.ClassType) && (target.grade == PelveBex.EvilOfDarkness.Define.Item.eGrade.Normal)));
		// Necklace and Ring lists skip the class check, so every class sees the same accessories.
		AllItems.Add(eEquipType.Necklace, allItems.FindAll(target => (target.equipType == eEquipType.Necklace) && (target.grade == PelveBex.EvilOfDarkness.Define.Item.eGrade.Normal)));
		AllItems.Add(eEquipType.Ring, allItems.FindAll(target => (target.equipType == eEquipType.Ring) && (target.grade == PelveBex.EvilOfDarkness.Define.Item.eGrade.Normal)));
		// Everything outside the weapon, armor and accessory divisions goes here, at every grade;
		// the next line then drops costume items from it.
		AllItems.Add(eEquipType.None, allItems.FindAll(target => target.itemDivision != eItemDivision.Weapon && target.itemDivision != eItemDivision.Armor && target.itemDivision != eItemDivision.Accesorry));
		AllItems[eEquipType.None] = AllItems[eEquipType.None].FindAll(target => (target.equipType != eEquipType.costume));
	}

	// Use this for initialization
	void Start()
	{
		// The window starts collapsed with both icon variants hidden; the datasheet button is
		// hidden here and no method in this class shows it again.
		textureIconImage.SetActive(false);
		spriteIconImage.SetActive(false);
		mainObject.SetActive(false);
		buttonFileOpen.SetActive(false);
	}

	private void Initialize()
	{

	}

	/// <summary>
	/// Resets the selection and hides all three sliders, so nothing can be created until a new item
	/// is picked.
	/// </summary>
	void ClearItemInfo()
	{
		this.selectItemData = null;
		this.labelItemName.text = string.Empty;
		this.textureIconImage.SetActive(false);
		this.spriteIconImage.SetActive(false);
		this.itemGradeSlider.gameObject.SetActive(false);
		this.itemEnhanceSlider.gameObject.SetActive(false);
		this.itemCountSlider.gameObject.SetActive(false);
		// Restores the placeholder text and color that OnClickSearch replaces with its red error
		// message.
		this.inputTypeCode.label.text = inputTypeCode.defaultText;
		this.inputTypeCode.label.color = inputTypeCode.caretColor;
		this.inputTypeCode.value = string.Empty;
		this.inputItemCount.value = string.Empty;
		this.inputReadOnlyTypeCode.value = string.Empty;
	}

	void SetItemImage(Item itemData)
	{
		// If the item has no image table entry, nothing changes and the previous icon stays on
		// screen.
		if (itemData != null) 
		{
			Image imageData = EodGameDatascriptManager.Get.ImageTable.GetData(itemData.iconImageCode);
			if (imageData != null)
			{
				SetItemImage(imageData.filePath+imageData.fileName, imageData);
			}
		}
	}

	void SetItemImage(string filePathName, PelveBex.EvilOfDarkness.GameDatascript.Image imageData)
	{
		// A loose texture under GameData/ wins over an atlas sprite; after this call exactly one
		// of the two icon objects is active, except when the sprite path loads no atlas at all.
		string path = "GameData/" + filePathName;

		Texture image = EodResourceManager.Get.LoadTexture(path);
		if (image == null)
		{
			SetSpriteImage(imageData);
		}
		else
		{
			textureIconImage.SetActive(true);
			spriteIconImage.SetActive(false);
			textureIconImage.GetComponent<UITexture>().mainTexture = image;
		}
	}

	void SetSpriteImage(PelveBex.EvilOfDarkness.GameDatascript.Image imageData)
	{
		if (imageData != null)
		{
			textureIconImage.SetActive(false);
			spriteIconImage.SetActive(true);

			// atlasName is loaded as a Resources path; when it is missing, the UIGuildAtlas atlas
			// with its question-mark sprite is used instead, and if that is missing too the sprite
			// keeps its old content.
			GameObject atlas = Resources.Load(imageData.atlasName) as GameObject;

			if (atlas != null)
			{
				spriteIconImage.GetComponent<UISprite>().atlas = atlas.GetComponent<UIAtlas>();
				spriteIconImage.GetComponent<UISprite>().spriteName = imageData.fileName;
			}
			else
			{
				GameObject defaultAtlas = Resources.Load("Atlas/UIGuildAtlas") as GameObject;

				if (defaultAtlas != null)
				{
					spriteIconImage.GetComponent<UISprite>().atlas = defaultAtlas.GetComponent<UIAtlas>();
					spriteIconImage.GetComponent<UISprite>().spriteName = "character_Question";
				}
			}
		}
	}

	/// <summary>
	/// Entry point for choosing an item; the division check here must match the one in
	/// OnClickItemCreate, because the visible slider decides which label the chosen request reads.
	/// </summary>
	public void SetItemData(Item itemData)
	{
		this.selectItemData = itemData;
		// Newlines are stripped so a multi-line localized name fits the single-line label.
		labelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey).Replace("\n", string.Empty);
		SetItemImage(itemData);
		inputTypeCode.value = string.Empty;
		inputItemCount.value = string.Empty;
		inputReadOnlyTypeCode.value = selectItemData.generalTypeCode.ToString();

		if (itemData.itemDivision == eItemDivision.Weapon || itemData.itemDivision == eItemDivision.Armor || itemData.itemDivision == eItemDivision.Accesorry)
		{
			itemGradeSlider.gameObject.SetActive(true);
			itemEnhanceSlider.gameObject.SetActive(true);
			itemCountSlider.gameObject.SetActive(false);

			// Every table row sharing the name key, that is, every grade of this item; the grade
			// label counts up from the first such row's grade. Example: slider 0.5, five rows,
			// first row grade 3 gives (int)(0.5*4)+3 = 5.
			List<Item> sameItem = EodGameDatascriptManager.Get.ItemTable.AllItems.FindAll(target => target.nameTextKey == selectItemData.nameTextKey);
			labelGradeValue.text = (((int)(itemGradeSlider.value * (sameItem.Count - 1))) + sameItem[0].itemGrade).ToString();
		}
		else if (itemData.itemDivision == eItemDivision.GuardianStone) 
		{
			itemGradeSlider.gameObject.SetActive(false);
			itemEnhanceSlider.gameObject.SetActive(true);
			itemCountSlider.gameObject.SetActive(false);
		}
		else
		{
			itemGradeSlider.gameObject.SetActive(false);
			itemEnhanceSlider.gameObject.SetActive(false);
			itemCountSlider.gameObject.SetActive(true);
		}
	}

	void CreateItemSlot(List<Item> items)
	{
		// A null list leaves the current display and selection untouched.
		if (items == null)
			return;

		foreach (var itemSlot in itemSlots)
		{
			itemSlot.SetActive(false);
		}

		// Switching tabs clears the selection, so a pick from the previous tab can't be sent by
		// mistake.
		ClearItemInfo();

		// If the prefab fails to load, items past the existing pool size get no slot, while pooled
		// slots are still refilled.
		GameObject prefabItemSlot = EodResourceManager.Get.GetResData("GameData/UI/Cheat/EodUICheatItemSlot", eResFileType.Prefab, false) as GameObject;
		int index = 0;
		foreach (Item itemData  in items)
		{
			// Slots are reused by index and instantiated only when the list is longer than the
			// pool; pooled slots past the list's length stay hidden.
			if (index >= itemSlots.Count)
			{
				if (prefabItemSlot != null)
				{
					GameObject itemSlot = NGUITools.AddChild(uiTable.gameObject, prefabItemSlot);
					itemSlot.GetComponent<EodUICheatItemSlot>().SetEodUICheatItemSlot(itemData, this);
					itemSlots.Add(itemSlot);
				}
			}
			else
			{
				itemSlots[index].GetComponent<EodUICheatItemSlot>().SetEodUICheatItemSlot(itemData, this);
			}
			++index;
		}

		// Resets scrolling to the top: the spring is disabled so it doesn't animate the panel
		// back, then the panel is placed at y -60 with a zero clip offset.
		uiTable.repositionNow = true;
		SpringPanel springPanel = itemPanel.GetComponent<SpringPanel>();
		if (springPanel != null)
		{
			springPanel.enabled = false;
		}
		itemPanel.transform.localPosition = new Vector3(itemPanel.transform.localPosition.x, -60f, 0f);
		itemPanel.clipOffset = new Vector2(0f, 0f);
	}

	void MakeItem(EquipmentItem generatedItem)
	{
		// Wraps the server's item, enters the auto-equipment popup state and shows the popup for
		// it.
		ItemInfo itemInfo = new ItemInfo(generatedItem);

		EodStateManager.Get.InState(eStatePosition.ItemAutoEquipmentPopup);
		EodUIItemAutoEquipmentPopup autoEquipmentPopup = EodUIManager.Get.GenerateUIUnit("ItemAutoEquipmentPopup") as EodUIItemAutoEquipmentPopup;
		if (autoEquipmentPopup != null)
		{
			autoEquipmentPopup.SetVisible(true);
			autoEquipmentPopup.SetEodUIItemAutoEquipmentPopup(itemInfo);
		}

		if (itemInfo != null)
		{
			switch (itemInfo.EquipType) 
			{
			case eEquipType.Weapon:
			case eEquipType.Head:
			case eEquipType.Body:
			case eEquipType.Pants:
			case eEquipType.Glove:
			case eEquipType.Shoes:
			case eEquipType.Necklace:
			case eEquipType.Ring:
			case eEquipType.Face:
				{
					// Only equipment types, Face included, with a Grade value of 5 or more trigger
					// a chat notice tagged with a fixed string; for example Grade 4 gives no
					// notice, Grade 5 does.
					if ((int)itemInfo.Grade >= 5)
					{
						string concatString = "치트키";
						EodChatServerManager.Get.SetNoticeMessageInfo(itemInfo, concatString);
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Mirrors a successful worth setup in local data. An existing entry with the same code has its
	/// count replaced, not added to. Otherwise a Gem code sets GameCashMoney to the count, a
	/// guardian stone is added as new with SlotIndex -1, and anything else is appended to Worthes.
	/// An unknown code changes nothing.
	/// </summary>
	void MakeWorthItem(int itemCode, int count)
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		ItemInfo itemInfo = characterInfo.Worthes.Find(target => target.GeneralTypeCode == itemCode);
		if (itemInfo != null)
		{
			itemInfo.Count = count;
		}
		else
		{
			Item item = EodGameDatascriptManager.Get.ItemTable.GetData(itemCode);
			if (item != null)
			{
				if (item.equipType == eEquipType.Gem)
				{
					EodDataManager.Get.GameCashMoney = count;
				}
				else
				{
					itemInfo = new ItemInfo();
					itemInfo.GeneralTypeCode = item.generalTypeCode;
					itemInfo.Count = count;
					itemInfo.EquipType = item.equipType;
					itemInfo.Grade = item.itemGrade;
					itemInfo.ItemGrade = item.grade;

					if (item.equipType == eEquipType.GuardianStone)
					{
						itemInfo.IsNewItem = true;
						itemInfo.SlotIndex = -1;
						characterInfo.GuardianStones.Add(itemInfo);
					}
					else
					{
						characterInfo.Worthes.Add(itemInfo);
					}
				}
			}
		}
	}

	void OnDisable()
	{
		// Destroys every pooled slot so the next CreateItemSlot instantiates fresh ones, then
		// forces a garbage collection.
		foreach (var itemSlot in itemSlots)
		{
			UnityEngine.Object.Destroy(itemSlot);
		}
		itemSlots.Clear();
		GC.Collect();
	}

	/// <summary>
	/// Puts the selected item's code back into the read-only field, undoing any edit, and empties
	/// it when nothing is selected.
	/// </summary>
	public void OnInputReadOnlyTypeCode()
	{
		if (selectItemData == null)
		{
			inputReadOnlyTypeCode.value = string.Empty;
			return;
		}

		inputReadOnlyTypeCode.value = selectItemData.generalTypeCode.ToString();
	}

	public void OnInputItemCount()
	{
		if (string.IsNullOrEmpty(inputItemCount.value))
			return;

		// The code comes from the read-only field that SetItemData fills, so a count typed before
		// any selection has no code to read.
		int typeCode = System.Convert.ToInt32(inputReadOnlyTypeCode.value);
		Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(typeCode);
		if (itemData != null)
		{
			// A negative itemStack is treated as a cap of 10,000,000. Example: itemStack 99 and a
			// typed 150 gives 99, with the slider at 1.0.
			int maxStack = itemData.itemStack;
			if (maxStack < 0)
				maxStack = 10000000;

			int currentStack = System.Convert.ToInt32(inputItemCount.value);
			currentStack = System.Math.Max(currentStack, 0);
			currentStack = System.Math.Min(currentStack, maxStack);
			inputItemCount.value = currentStack.ToString();
			labelCountValue.text = currentStack.ToString();
			itemCountSlider.value = currentStack / (float)maxStack;
		}
		else
		{
			// When the code has no table row, only the upper bound of 1,000,000 is applied, and
			// the slider is scaled against that bound.
			int currentStack = System.Convert.ToInt32(inputItemCount.value);
			if (currentStack > 1000000)
			{
				inputItemCount.value = "1000000";
				currentStack = 1000000;
			}

			labelCountValue.text = currentStack.ToString();
			itemCountSlider.value = currentStack / (float)1000000;
		}
	}

	public void OnClickClose()
	{
		// A multi-touch press is ignored; most handlers below share this guard.
		if (Input.touchCount > 1)
			 return;

		// Only hides the window; the selection and slot list survive until the next tab switch or
		// OnDisable.
		NGUITools.SetActive(mainObject, false);
		NGUITools.SetActive(buttonClose, false);
	}

	public void OnClickCheatWindow()
	{
		if (Input.touchCount > 1)
			 return;

		NGUITools.SetActive(mainObject, true);
		NGUITools.SetActive(buttonClose, true);
	}

	public void OnClickFileOpen()
	{
		if (Input.touchCount > 1)
			 return;

		// The relative path resolves against the process's current directory, and the sheet is
		// opened with Excel.exe.
		string filepath = @"..\..\Datasheets\ItemInfo.xml";
		string path = System.IO.Path.GetFullPath(filepath);
		System.Diagnostics.Process.Start("Excel.exe", path);
	}

	public void OnClickItemCreate()
	{
		if (Input.touchCount > 1)
			 return;

		if (selectItemData == null)
			return;

		// The same division split as in SetItemData: gear uses the grade and enhance labels,
		// guardian stones the enhance label, everything else the count label.
		if (selectItemData.itemDivision == eItemDivision.Weapon || selectItemData.itemDivision == eItemDivision.Armor || selectItemData.itemDivision == eItemDivision.Accesorry)
			SendNetworkCheatGenerateRandomItem();
		else if (selectItemData.itemDivision == eItemDivision.GuardianStone)
			SendNetworkCheatGenerateGuardianStone();
		else
			SendNetworkCheatSetupWorth();
	}

	public void OnClickGradeSlider()
	{
		if (Input.touchCount > 1)
			 return;

		if (selectItemData == null)
			return;

		List<Item> sameItem = EodGameDatascriptManager.Get.ItemTable.AllItems.FindAll(target => target.nameTextKey == selectItemData.nameTextKey);
		// One slider step per grade row. Example: three grades starting at grade 2 with the slider
		// at 0.5 gives CeilToInt(0.5*2)+2 = 3.
		itemGradeSlider.numberOfSteps = sameItem.Count;
		labelGradeValue.text = (Mathf.CeilToInt(itemGradeSlider.value * (sameItem.Count - 1)) + sameItem[0].itemGrade).ToString();
	}

	public void OnClickEnhaceSlider()
	{
		if (Input.touchCount > 1)
			 return;

		if (selectItemData == null)
			return;

		// Guardian stones enhance from 0 to 200, other items from 0 to 20; for example a slider
		// value of 0.5 gives 100 or 10.
		if (selectItemData.equipType == eEquipType.GuardianStone)
		{
			itemEnhanceSlider.numberOfSteps = 200;
			labelEnhanceValue.text = ((int)(itemEnhanceSlider.value * 200)).ToString();
		}
		else
		{
			itemEnhanceSlider.numberOfSteps = 20;
			labelEnhanceValue.text = ((int)(itemEnhanceSlider.value * 20)).ToString();
		}
	}

	public void OnClickCountSlider()
	{
		if (Input.touchCount > 1)
			 return;

		// TryParse is used so an empty or edited read-only code leaves the label untouched.
		if (string.IsNullOrEmpty(inputReadOnlyTypeCode.value))
			return;

		int typeCode;
		if (!int.TryParse(inputReadOnlyTypeCode.value, out typeCode))
			return;

		Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(typeCode);
		if (itemData != null)
		{
			int maxStack = itemData.itemStack;
			if (maxStack < 0)
				maxStack = 10000000;

			// Maps the slider onto 1..maxStack: with maxStack 100, the value 0 gives 1, 0.5 gives
			// (int)49.5+1 = 50, and 1 gives 100.
			labelCountValue.text = ((int)(itemCountSlider.value * (maxStack - 1)) + 1).ToString();
		}
		else
		{
			// Without a table row the range is 1..1,000,000.
			labelCountValue.text = ((int)(itemCountSlider.value * 999999) + 1).ToString();
		}
	}

	public void OnClickSearch()
	{
		if (Input.touchCount > 1)
			 return;

		// Codes shorter than five characters are rejected by showing a red message in the
		// placeholder label; the typed value is kept.
		if (inputTypeCode.value.Length < 5)
		{
			inputTypeCode.label.text = "올바른 코드를 입력하세요.";
			inputTypeCode.label.color = new Color(1f, 0.2f, 0.2f, 1f);
			return;
		}

		Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(System.Convert.ToInt32(inputTypeCode.value));
		if (itemData == null)
		{
			inputTypeCode.label.text = "올바른 코드를 입력하세요.";
			inputTypeCode.label.color = new Color(1f, 0.2f, 0.2f, 1f);
			return;
		}

		// Scans the tab lists rather than the whole table, so an item filtered out in Awake, such
		// as gear for another class or a costume, is never found and the previous selection stays.
		foreach (var kvp in AllItems)
		{
			foreach (var item in kvp.Value)
			{
				// Gear matches by name key, so searching a higher-grade code selects the family's
				// Normal entry; other items need an exact code match.
				if (itemData.itemDivision == eItemDivision.Weapon || itemData.itemDivision == eItemDivision.Armor || itemData.itemDivision == eItemDivision.Accesorry)
				{
					if (item.nameTextKey == itemData.nameTextKey)
					{
						SetItemData(item);
						return;
					}
				}
				else
				{
					if (item.generalTypeCode == itemData.generalTypeCode)
					{
						SetItemData(item);
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Acts only when the toggle reports on, so the event for the tab being switched off does
	/// nothing; the other tab handlers follow the same pattern with their own key.
	/// </summary>
	public void OnToggleWeapon(UIToggle toggle)
	{
		if (Input.touchCount > 1)
			 return;

		List<Item> items;
		if (toggle.value && AllItems.TryGetValue(eEquipType.Weapon, out items))
			CreateItemSlot(items);
	}

	public void OnToggleHead(UIToggle toggle)
	{
		if (Input.touchCount > 1)
			 return;

		List<Item> items;
		if (toggle.value && AllItems.TryGetValue(eEquipType.Head, out items))
			CreateItemSlot(items);
	}

	public void OnToggleBody(UIToggle toggle)
	{
		if (Input.touchCount > 1)
			 return;

		List<Item> items;
		if (toggle.value && AllItems.TryGetValue(eEquipType.Body, out items))
			CreateItemSlot(items);
	}

	public void OnTogglePants(UIToggle toggle)
	{
		if (Input.touchCount > 1)
			 return;

		List<Item> items;
		if (toggle.value && AllItems.TryGetValue(eEquipType.Pants, out items))
			CreateItemSlot(items);
	}

	public void OnToggleShoes(UIToggle toggle)
	{
		if (Input.touchCount > 1)
			 return;

		List<Item> items;
		if (toggle.value && AllItems.TryGetValue(eEquipType.Shoes, out items))
			CreateItemSlot(items);
	}

	public void OnToggleGlove(UIToggle toggle)
	{
		if (Input.touchCount > 1)
			 return;

		List<Item> items;
		if (toggle.value && AllItems.TryGetValue(eEquipType.Glove, out items))
			CreateItemSlot(items);
	}

	public void OnToggleNecklace(UIToggle toggle)
	{
		if (Input.touchCount > 1)
			 return;

		List<Item> items;
		if (toggle.value && AllItems.TryGetValue(eEquipType.Necklace, out items))
			CreateItemSlot(items);
	}

	public void OnToggleRing(UIToggle toggle)
	{
		if (Input.touchCount > 1)
			 return;

		List<Item> items;
		if (toggle.value && AllItems.TryGetValue(eEquipType.Ring, out items))
			CreateItemSlot(items);
	}

	public void OnToggleOthers(UIToggle toggle)
	{
		if (Input.touchCount > 1)
			 return;

		List<Item> items;
		// The None key holds the "others" list built in Awake.
		if (toggle.value && AllItems.TryGetValue(eEquipType.None, out items))
			CreateItemSlot(items);
	}

	void SendNetworkCheatGenerateRandomItem()
	{
		// The waiting UI opened here is removed by the matching completion callback.
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		generateRandomItemEvent = EodNetworkManager.Get.GetEventHandlerTest<CheatGenerateRandomItemEquipmentEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CHEAT_GENERATE_RANDOM_ITEM_EQUIPMENT);
		// Callbacks are assigned before Transfer so they are in place when the request runs.
		generateRandomItemEvent.OnTransfer = OnTransferCheatGenerateRandomItem;
		generateRandomItemEvent.OnComplete = OnCompleteCheatGenerateRandomItem;
		generateRandomItemEvent.Transfer();
	}

	void OnTransferCheatGenerateRandomItem(PelveBex.EvilOfDarkness.Protocol.Cheat.GenerateRandomItemEquipment.Request request)
	{
		CAutoLoginAccount accountData = new CAutoLoginAccount();
		// The request is filled only when the stored auto-login account loads; the authentication
		// number is parsed from its saved string.
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, accountData))
		{
			request.authenticationNumber = ulong.Parse(accountData.strAutoLoginNumber);
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			// The grade label picks which row's code is sent: the row with the selected name key
			// whose itemGrade equals the label's number.
			Item item = EodGameDatascriptManager.Get.ItemTable.AllItems.Find(target => target.nameTextKey == selectItemData.nameTextKey && target.itemGrade == System.Convert.ToInt32(labelGradeValue.text));
			request.characterId = characterInfo.CharacterID;
			// An existing itemCodes array is reused, and only its first element is written.
			if (request.itemCodes == null)
			{
				request.itemCodes = new int[1];
			}
			request.itemCodes[0] = item.generalTypeCode;
			request.enhanceLevel = System.Convert.ToInt16(labelEnhanceValue.text);
		}
	}

	void OnCompleteCheatGenerateRandomItem(int result, PelveBex.EvilOfDarkness.Protocol.Cheat.GenerateRandomItemEquipment.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();

		// Result 0 is success; any other result only closes the waiting UI.
		switch (result)
		{
		case 0:
			{
				if (response != null)
				{
					if (response.generatedItems != null)
					{
						EodUIItemInventory itemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
						// Each generated item gets the popup and possible notice from MakeItem,
						// and the inventory is refreshed if it is visible.
						foreach (var generatedItem in response.generatedItems)
						{
							MakeItem(generatedItem);

							if (itemInventory != null && itemInventory.Visible)
							{
								itemInventory.InventorySlotRefresh();
							}
						}						
					}
				}
			}
			break;

		default:
			{
				if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
				{
				}
			}
			break;
		}
	}

	void SendNetworkCheatSetupWorth()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		setupWorthEvent = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupItemWorthEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CHEAT_SETUP_ITEM_WORTH);
		setupWorthEvent.OnTransfer = OnTransferCheatSetupWorth;
		setupWorthEvent.OnComplete = OnCompleteCheatSetupWorth;
		setupWorthEvent.Transfer();
	}

	/// <summary>
	/// Sends the selected code with the amount taken from the count label as a single worth entry.
	/// </summary>
	void OnTransferCheatSetupWorth(PelveBex.EvilOfDarkness.Protocol.Cheat.SetupItemWorth.Request request)
	{
		CAutoLoginAccount accountData = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, accountData))
		{
			request.authenticationNumber = ulong.Parse(accountData.strAutoLoginNumber);
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			request.characterId = characterInfo.CharacterID;
			Worth worth = new Worth();
			worth.worthCode = selectItemData.generalTypeCode;
			worth.amount = System.Convert.ToInt32(labelCountValue.text);
			if (request.worthes == null)
			{
				request.worthes = new Worth[1];
			}
			request.worthes[0] = worth;
		}
	}

	void OnCompleteCheatSetupWorth(int result, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupItemWorth.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();

		switch (result)
		{
		case 0:
			{
				// Applies the same code and count label to local data, so the label must not
				// change between send and completion.
				MakeWorthItem(selectItemData.generalTypeCode, System.Convert.ToInt32(labelCountValue.text));
				EodUILobby lobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
				// After the local update, the lobby goods display and any visible inventory,
				// servant or jewelry box window are refreshed.
				lobbyUI.UpdateGoodsTween();

				EodUIItemInventory itemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
				if (itemInventory != null && itemInventory.Visible)
				{
					itemInventory.InventorySlotRefresh();
				}

				EodUIServant servantUI = EodUIManager.Get.GetUIUnit("Servant") as EodUIServant;
				if (servantUI != null && servantUI.Visible)
				{
					servantUI.RefreshActivatedWindow();
				}

				EodUIJewelryBoxWindow jewelryBoxWindow = EodUIManager.Get.GetUIUnit("JewelryBoxWindow") as EodUIJewelryBoxWindow;
				if (jewelryBoxWindow != null && jewelryBoxWindow.Visible)
				{
					jewelryBoxWindow.SetRefreshRuneStoneItemSlot();
				}
			}
			break;

		default:
			{
				if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
				{
				}
			}
			break;
		}
	}

	void SendNetworkCheatGenerateGuardianStone()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		generateGuardianStoneEvent = EodNetworkManager.Get.GetEventHandlerTest<CheatGenerateGuardianStoneEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CHEAT_GENERATE_GUARDIAN_STONE);
		generateGuardianStoneEvent.OnTransfer = OnTransferCheatGenerateGuardianStone;
		generateGuardianStoneEvent.OnComplete = OnCompleteCheatGenerateGuardianStone;
		generateGuardianStoneEvent.Transfer();
	}

	/// <summary>
	/// Requests one stone of the selected code at the enhance label's level.
	/// </summary>
	void OnTransferCheatGenerateGuardianStone(PelveBex.EvilOfDarkness.Protocol.Cheat.GenerateGuardianStone.Request request)
	{
		CAutoLoginAccount accountData = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, accountData))
		{
			request.authenticationNumber = ulong.Parse(accountData.strAutoLoginNumber);
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			request.characterId = characterInfo.CharacterID;
			request.guardianStoneCodes = new int[] { selectItemData.generalTypeCode };
			request.enhanceLevel = System.Convert.ToInt16(labelEnhanceValue.text);
		}
	}

	void OnCompleteCheatGenerateGuardianStone(int result, PelveBex.EvilOfDarkness.Protocol.Cheat.GenerateGuardianStone.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();

		switch (result)
		{
		case 0:
			{
				if (response != null)
				{					
					if (response.generatedGuardianStones != null)
					{
						CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
						if (characterInfo != null)
						{
							ItemInfo itemInfo = null;
							// Only the first returned stone is used; an existing stone of the same
							// type code is overwritten with count 1, otherwise a new unslotted
							// entry is added.
							GuardianStone guardianStone = response.generatedGuardianStones[0];
							itemInfo = characterInfo.FindGuardianStone(guardianStone.typeCode);
							if (itemInfo != null)
							{
								itemInfo.EnhanceLevel = guardianStone.level;
								// The code and grades come from selectItemData, not the response,
								// so the selection must still be the one that was sent.
								itemInfo.GeneralTypeCode = selectItemData.generalTypeCode;
								itemInfo.Count = 1;
								itemInfo.EquipType = selectItemData.equipType;
								itemInfo.Grade = selectItemData.itemGrade;
								itemInfo.ItemGrade = selectItemData.grade;
							}
							else
							{
								itemInfo = new ItemInfo();
								itemInfo.EnhanceLevel = guardianStone.level;
								itemInfo.GeneralTypeCode = selectItemData.generalTypeCode;
								itemInfo.Count = 1;
								itemInfo.SlotIndex = -1;
								itemInfo.EquipType = selectItemData.equipType;
								itemInfo.Grade = selectItemData.itemGrade;
								itemInfo.ItemGrade = selectItemData.grade;								
								characterInfo.GuardianStones.Add(itemInfo);
							}
						}

						EodUIJewelryBoxWindow jewelryBoxWindow = EodUIManager.Get.GetUIUnit("JewelryBoxWindow") as EodUIJewelryBoxWindow;
						if (jewelryBoxWindow != null && jewelryBoxWindow.Visible)
						{
							// A visible jewelry box rebuilds its guardian stone list so the new
							// stone appears.
							jewelryBoxWindow.CreateGuardianStoneItemListPopup(true);
						}
					}
				}
			}
			break;

		default:
			{
				if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
				{
				}
			}
			break;
		}
	}
}
