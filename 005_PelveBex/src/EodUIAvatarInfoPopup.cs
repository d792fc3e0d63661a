/*
 * Drives a popup that shows one avatar costume entry. SetAvatarInfoPopup resets the view through
 * Initialize, looks the entry up in the avatar table by code, looks for the selected character's
 * owned copy, and fills the name, icon, price, option and enchant-material widgets. Buttons for
 * buying, equipping, unequipping and two enchant kinds open confirmation or message dialogs
 * through the state manager and send network requests. Each request is filled in an OnTransfer
 * callback from the saved auto-login number, the character ID and the parent popup's selected item
 * code. The OnComplete callbacks update the character's local avatar rack, currency or material
 * counts, then refresh the parent popup, the inventory character view and combat options.
 * m_AvatarTabel, m_AvatarInfo and m_avatarEnchantType are shared across these steps, and the
 * button handlers read m_AvatarTabel without a null check, so SetAvatarInfoPopup runs first.
 */
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.Protocol.Game.BuyAvatarItem;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnhanceAvatarItem;
using static PelveBex.EvilOfDarkness.Protocol.Game.ToggleAvatarItem;
using PelveBex.EvilOfDarkness.Result;
using System;
using System.Collections.Generic;
using UnityEngine;
using Avatar = PelveBex.EvilOfDarkness.GameDatascript.Avatar;
using Item = PelveBex.EvilOfDarkness.GameDatascript.Item;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIAvatarInfoPopup : MonoBehaviour
{
	/// <summary>
	/// Owning item popup. Its m_SelectItemGeneralTypeCode is the item code sent in every request,
	/// and its own m_Parent is the inventory screen refreshed after buy, equip and enchant.
	/// </summary>
	public EodUIAvatarItemPopup m_Parent;

	public EodUIAvatarEnchantPopup m_avatarEnchantPopup;

	public GameObject m_BtnBuyItem;

	public GameObject m_BtnEquitItem;

	public GameObject m_BtnClearItem;

	public GameObject m_spriteNormalEnchantBlock;

	public GameObject m_spriteBlessEnchantBlock;

	public UILabel m_LabelItemName;

	public UILabel m_LabelTitleName;

	public UILabel m_LabelItemPrice;

	public UILabel labelItelNameDesc;

	public UILabel labelItemPriceDesc;

	public UILabel labelBtnBuyItem;

	public UILabel labelBtnEquipItem;

	public UILabel labelBtnClearItem;

	public UILabel m_labelAvatarAttributeDesc;

	public UILabel m_labelAvatarAttributeName;

	public UILabel m_labelAvatarAttributeValue;

	public UILabel m_labelAvatarUpgradeLevel;

	public UILabel m_labelBtnNormalEnchant;

	public UILabel m_labelBtnBlessEnchant;

	public UILabel m_labelNormalEnchantItemCount;

	public UILabel m_labelBlessEnchantItemCount;

	public UITexture m_TextureWorthIcon;

	public UITexture m_textureNormalEnchantIcon;

	public UITexture m_textureBlessEnchantIcon;

	public UISprite m_ItemIcon;

	/// <summary>
	/// Table row for the avatar on display. SetAvatarInfoPopup sets it, and the buy and equip
	/// completions replace it with the row for the code the server returned.
	/// </summary>
	public Avatar m_AvatarTabel;

	/// <summary>
	/// The selected character's owned copy of this avatar, or null when none was found. Null
	/// switches the option label to table values, blanks the level label, shows both enchant block
	/// sprites, and makes the enchant clicks do nothing.
	/// </summary>
	public AvatarInfo m_AvatarInfo;

	public Item m_normalEnchantItemTable;

	public Item m_blessEnchantItemTable;

	/// <summary>
	/// Owned stack of the normal enchant material, found by SetEnchantItemInfo. Its Count is
	/// checked before enchanting and reduced after a normal enchant response.
	/// </summary>
	private ItemInfo m_normalEnchantItemInfo;

	private ItemInfo m_blessEnchantItemInfo;

	/// <summary>
	/// Holds 1 for normal enchant and 2 for bless enchant, and is -1 after Initialize. The click
	/// handlers set it, and it is read when the enhance request is built and when its response
	/// arrives.
	/// </summary>
	private int m_avatarEnchantType;

	/// <summary>
	/// Read by OnTransferEquipAvatarItem while the request is filled, so it has to be set before
	/// Transfer is called. Equip and unequip share that transfer callback.
	/// </summary>
	private bool isRequestEquip;

	/// <summary>
	/// Each event field keeps the last handler fetched from the network manager for its protocol.
	/// Its callbacks are reassigned on every send.
	/// </summary>
	private BuyAvatarItemEvent buyAvatarItemEvent;

	private ToggleAvatarItemEvent toggleAvatarItemEvent;

	private EnhanceAvatarItemEvent enhanceAvatarItemEvent;

	/// <summary>
	/// Clears the enchant selection and material data left from the previous avatar. It also hides
	/// all action buttons and the enchant sub-popup; the buttons stay hidden until
	/// SetEquipItemState or SetBuyItemState is called.
	/// </summary>
	public void Initialize()
	{
		InitializeText();
		m_avatarEnchantType = -1;
		m_normalEnchantItemTable = null;
		m_blessEnchantItemTable = null;
		m_normalEnchantItemInfo = null;
		m_blessEnchantItemInfo = null;
		ActiveButtonState(bCheck: false);
		ActiveAvatarEnchantPopup(bCheck: false);
	}

	private void InitializeText()
	{
		// Static captions come from the text table by fixed keys in the current language. The
		// per-avatar labels are blanked so that no value from a previous avatar stays visible if a
		// later lookup finds nothing.
		m_LabelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21353);
		labelItelNameDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5044);
		labelBtnBuyItem.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5058);
		labelBtnEquipItem.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5046);
		labelBtnClearItem.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5047);
		m_labelAvatarAttributeDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21354);
		m_labelAvatarAttributeName.text = string.Empty;
		m_labelAvatarAttributeValue.text = string.Empty;
		m_labelAvatarUpgradeLevel.text = string.Empty;
		m_labelBtnNormalEnchant.text = string.Empty;
		m_labelBtnBlessEnchant.text = string.Empty;
		m_labelNormalEnchantItemCount.text = string.Empty;
		m_labelBlessEnchantItemCount.text = string.Empty;
	}

	/// <summary>
	/// Shows or hides all three action buttons together. The state setters below hide all of them
	/// and then show one, so at most one is visible afterwards.
	/// </summary>
	private void ActiveButtonState(bool bCheck)
	{
		NGUITools.SetActive(m_BtnBuyItem, bCheck);
		NGUITools.SetActive(m_BtnEquitItem, bCheck);
		NGUITools.SetActive(m_BtnClearItem, bCheck);
	}

	public void ActiveAvatarEnchantPopup(bool bCheck)
	{
		NGUITools.SetActive(m_avatarEnchantPopup.gameObject, bCheck);
	}

	/// <summary>
	/// Resets the popup and fills it for the avatar with the given table code. If the code has no
	/// row, the popup stays in its reset state. m_AvatarInfo is whatever FindAvatarGeneralCode
	/// returns for the row's avatarIndex, and the rest of the class treats null as not owned.
	/// </summary>
	public void SetAvatarInfoPopup(int nGeneralCode)
	{
		Initialize();
		m_AvatarTabel = EodGameDatascriptManager.Get.AvatarTable.GetData(nGeneralCode);
		if (m_AvatarTabel != null)
		{
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			m_AvatarInfo = characterInfo.FindAvatarGeneralCode(m_AvatarTabel.avatarIndex);
			// Every fill step reads m_AvatarTabel, and SetAvatarAttribute and SetEnchantItemInfo
			// also read m_AvatarInfo, so both fields are set before these calls.
			UpdateItemName();
			UpdateItemImage();
			UpdateWorthImage();
			UpdateItemPrice();
			SetAvatarAttribute();
			SetEnchantItemInfo();
		}
	}

	private void UpdateItemName()
	{
		m_LabelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_AvatarTabel.nameTextKey);
	}

	private void UpdateItemImage()
	{
		// When the icon code has no image row, the sprite is left unchanged and can still show the
		// previous avatar's icon.
		Image image = EodGameDatascriptManager.Get.ImageTable.GetData(m_AvatarTabel.iconImageCode);
		if (image != null)
		{
			SetItemImage(image.atlasName, image.fileName);
		}
	}

	/// <summary>
	/// Atlas-based icon. The first argument is passed to the data manager as the atlas key, and the
	/// second names the sprite within that atlas.
	/// </summary>
	private void SetItemImage(string filePath, string fileName)
	{
		m_ItemIcon.atlas = EodDataManager.Get.GetAtlas(filePath);
		m_ItemIcon.spriteName = fileName;
	}

	/// <summary>
	/// The currency icon is the texture of the item the item table returns for the price type. When
	/// no such item exists, the icon is left unchanged.
	/// </summary>
	private void UpdateWorthImage()
	{
		eEquipType priceType = m_AvatarTabel.priceType;
		Item worthItem = EodGameDatascriptManager.Get.ItemTable.GetItemType(priceType);
		if (worthItem != null)
		{
			m_TextureWorthIcon.mainTexture = EodUIBase.GetTexture(worthItem);
		}
	}

	private void UpdateItemPrice()
	{
		// The format groups thousands, so 12500 shows as 12,500 (the separator follows the current
		// culture) and 0 shows as 0.
		m_LabelItemPrice.text = m_AvatarTabel.price.ToString("#,##0");
	}

	/// <summary>
	/// For an owned avatar. True means equipped, so only the unequip button is shown; false shows
	/// only the equip button. The price area is then switched to an ownership text.
	/// </summary>
	public void SetEquipItemState(bool bCheck)
	{
		if (bCheck)
		{
			ActiveButtonState(bCheck: false);
			NGUITools.SetActive(m_BtnClearItem, true);
		}
		else
		{
			ActiveButtonState(bCheck: false);
			NGUITools.SetActive(m_BtnEquitItem, true);
		}
		SetAvatarPriceInfo(bCheck);
	}

	/// <summary>
	/// Clears the price caption and the currency icon. The price label then gets one fixed literal
	/// when equipped (true) and another when owned but not equipped (false).
	/// </summary>
	public void SetAvatarPriceInfo(bool bCheck)
	{
		labelItemPriceDesc.text = string.Empty;
		m_TextureWorthIcon.mainTexture = null;
		if (bCheck)
		{
			m_LabelItemPrice.text = "착용중";
		}
		else
		{
			m_LabelItemPrice.text = "보유중";
		}
	}

	/// <summary>
	/// For an avatar that is not owned. Only the buy button is shown, and the price set by
	/// SetAvatarInfoPopup stays in place.
	/// </summary>
	public void SetBuyItemState()
	{
		ActiveButtonState(bCheck: false);
		NGUITools.SetActive(m_BtnBuyItem, true);
	}

	/// <summary>
	/// Adds a local rack entry for the displayed avatar without any server call. It uses the first
	/// free ID from GetTestItemID and a count of 1, and does nothing when no avatar row is loaded.
	/// </summary>
	public void CreateAvataitem()
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (m_AvatarTabel != null)
		{
			AvatarInfo avatarInfo = new AvatarInfo();
			avatarInfo.ID = GetTestItemID(characterInfo);
			avatarInfo.GeneralTypeCode = m_AvatarTabel.avatarIndex;
			avatarInfo.ClassType = m_AvatarTabel.classType;
			avatarInfo.EquipType = m_AvatarTabel.equipType;
			avatarInfo.Count = 1;
			avatarInfo.PartModelCode = m_AvatarTabel.avatarPartsGeneralCode;
			characterInfo.AvatarRack.Add(avatarInfo);
		}
	}

	/// <summary>
	/// Returns the smallest non-negative ID that no rack entry uses, rescanning the whole rack for
	/// each candidate. For example, IDs {0, 1, 3} make 0 and 1 taken and 2 free, so 2 is returned.
	/// An empty rack returns 0.
	/// </summary>
	private int GetTestItemID(CharacterInfo characterInfo)
	{
		int id = 0;
		bool searching = true;
		while (searching)
		{
			bool isUnused = true;
			foreach (AvatarInfo item in characterInfo.AvatarRack)
			{
				if (item.ID == id)
				{
					isUnused = false;
				}
			}
			if (!isUnused)
			{
				id++;
			}
			else
			{
				searching = false;
			}
		}
		return id;
	}

	/// <summary>
	/// Mirrors an equip toggle in local data. Equipping clears the flag on the entry
	/// FindAvatarItemType returns for the same equip slot, then sets it on this avatar's entry.
	/// Unequipping only clears the slot's entry. Both paths then recompute combat options and
	/// refresh the inventory character panel when that UI exists.
	/// </summary>
	private void SetItemEquipState(bool bCheck)
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (m_AvatarTabel != null)
		{
			if (bCheck)
			{
				AvatarInfo equippedAvatar = characterInfo.FindAvatarItemType(m_AvatarTabel.equipType);
				if (equippedAvatar != null)
				{
					equippedAvatar.IsEquipCheck = false;
				}
				AvatarInfo selectedAvatar = characterInfo.FindAvatarGeneralCode(m_AvatarTabel.avatarIndex);
				if (selectedAvatar != null)
				{
					selectedAvatar.IsEquipCheck = true;
				}
			}
			else
			{
				AvatarInfo equippedAvatar = characterInfo.FindAvatarItemType(m_AvatarTabel.equipType);
				if (equippedAvatar != null)
				{
					equippedAvatar.IsEquipCheck = false;
				}
			}
			// Options are recomputed before the inventory panel rereads the character, so the
			// panel reflects the changed flags.
			EodEntityManager.Get.MyEntity.GetCombateAblility().RefreshOptionMakager(characterInfo);
			EodUIItemInventory itemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
			if (itemInventory != null)
			{
				itemInventory.m_InvenCharacterInfo.SetCharacterInformation();
			}
		}
	}

	/// <summary>
	/// Returns 0 when the price is affordable. It returns 1 when the price is in gold coins and the
	/// owned count is lower, and 2 when any other price type exceeds the account cash. For example,
	/// a gold price of 500 with 300 owned gives 1. It also returns 0 when no avatar row is loaded,
	/// or when a gold-priced check finds no character info.
	/// </summary>
	public int CheckGetWelth()
	{
		int result = 0;
		if (m_AvatarTabel != null)
		{
			if (m_AvatarTabel.priceType == eEquipType.GoldServalCoin)
			{
				CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
				if (characterInfo != null)
				{
					if (characterInfo.GetWorthesItemCount(eEquipType.GoldServalCoin) < m_AvatarTabel.price)
					{
						result = 1;
					}
				}
			}
			else if (EodDataManager.Get.GameCashMoney < m_AvatarTabel.price)
			{
				result = 2;
			}
		}
		return result;
	}

	/// <summary>
	/// Deducts the price locally, from gold coins or from account cash, using the same split as
	/// CheckGetWelth. It then refreshes the lobby currency display when that UI exists and saves
	/// the account info.
	/// </summary>
	public void UpdateMyWealth(int nValue)
	{
		if (m_AvatarTabel != null)
		{
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (m_AvatarTabel.priceType == eEquipType.GoldServalCoin)
			{
				if (characterInfo != null)
				{
					characterInfo.AddWorthesItemCount(eEquipType.GoldServalCoin, -m_AvatarTabel.price);
				}
			}
			else
			{
				EodDataManager.Get.GameCashMoney -= m_AvatarTabel.price;
			}
			EodUILobby lobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
			if (lobby != null)
			{
				lobby.UpdateGoodsTween();
			}
			EodDataManager.Get.AccountInfo.Save();
		}
	}

	/// <summary>
	/// An option division of 0 or less means the avatar has no option, and the name and level
	/// labels are left unchanged. Otherwise the option row supplies the name text and decides
	/// between a percent value and a flat value.
	/// </summary>
	public void SetAvatarAttribute()
	{
		m_labelAvatarAttributeValue.text = string.Empty;
		if (m_AvatarTabel.avatarOptionDivision > 0)
		{
			OptionParameter optionParameter = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(m_AvatarTabel.avatarOptionDivision);
			if (optionParameter != null)
			{
				SetOptionName(optionParameter);
				SetOptionValue(optionParameter);
				SetAvatarUpgradeLevel();
			}
		}
	}

	public void SetOptionName(OptionParameter optionParameterTable)
	{
		m_labelAvatarAttributeName.text = string.Empty;
		m_labelAvatarAttributeName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(optionParameterTable.optionTextCode);
	}

	/// <summary>
	/// The table's base ability is shown when the avatar is not owned, or when it is owned at
	/// enchant level 0 or below. Once enchanted, the owned entry's OptionAbility is shown. For
	/// example, with a table value of 10 and an owned level-3 entry holding 16 as a percent type,
	/// the label shows 16%; when not owned, it shows 10%.
	/// </summary>
	public void SetOptionValue(OptionParameter optionParameterTable)
	{
		bool isPercent = optionParameterTable.optionDataType == eOptionDataType.Percent;
		m_labelAvatarAttributeValue.text = string.Empty;
		int optionAbility = 0;
		if (m_AvatarInfo != null)
		{
			if (m_AvatarInfo.EnchantLevel <= 0)
			{
				optionAbility = m_AvatarTabel.avatarOptionAbility;
			}
			else
			{
				optionAbility = m_AvatarInfo.OptionAbility;
			}
			if (isPercent)
			{
				m_labelAvatarAttributeValue.text = string.Format("{0}%", optionAbility);
			}
			else
			{
				m_labelAvatarAttributeValue.text = string.Format("{0}", optionAbility);
			}
		}
		else if (isPercent)
		{
			m_labelAvatarAttributeValue.text = string.Format("{0}%", m_AvatarTabel.avatarOptionAbility);
		}
		else
		{
			m_labelAvatarAttributeValue.text = string.Format("{0}", m_AvatarTabel.avatarOptionAbility);
		}
	}

	/// <summary>
	/// Shows Lv.N from the owned entry, so an owned unenchanted avatar shows Lv.0. The label is
	/// blank when the avatar is not owned.
	/// </summary>
	public void SetAvatarUpgradeLevel()
	{
		m_labelAvatarUpgradeLevel.text = string.Empty;
		if (m_AvatarInfo != null)
		{
			m_labelAvatarUpgradeLevel.text = string.Format("Lv.{0}", m_AvatarInfo.EnchantLevel);
		}
	}

	/// <summary>
	/// The block sprites cover the enchant area only when the avatar is not owned. Each row of the
	/// avatar's upgrade group is then visited. Type 1 rows fill the normal material stack, count,
	/// button name and icon from the row's first material code, and type 2 rows fill the bless set
	/// the same way. Rows of other types are skipped, and when several rows share a type, the last
	/// one wins.
	/// </summary>
	public void SetEnchantItemInfo()
	{
		NGUITools.SetActive(m_spriteNormalEnchantBlock, false);
		NGUITools.SetActive(m_spriteBlessEnchantBlock, false);
		if (m_AvatarInfo != null)
		{
			NGUITools.SetActive(m_spriteNormalEnchantBlock, false);
			NGUITools.SetActive(m_spriteBlessEnchantBlock, false);
		}
		else
		{
			NGUITools.SetActive(m_spriteNormalEnchantBlock, true);
			NGUITools.SetActive(m_spriteBlessEnchantBlock, true);
		}
		// A null upgrade list returns with the material fields unchanged.
		List<AvatarUpgrade.Unit> upgradeList = EodGameDatascriptManager.Get.AvatarUpgradeTable.GetListData(m_AvatarTabel.avatarUpgradeGroupId);
		if (upgradeList == null)
		{
			return;
		}
		foreach (AvatarUpgrade.Unit upgrade in upgradeList)
		{
			switch (upgrade.avatarEnchantType)
			{
			case 1:
			{
				CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
				if (characterInfo != null)
				{
					// The count label below shows x 0 when FindWorthes returns null.
					m_normalEnchantItemInfo = characterInfo.FindWorthes(upgrade.materialItemCode1);
					SetAvatarEnchantItemCount(upgrade.avatarEnchantType);
				}
				m_normalEnchantItemTable = EodGameDatascriptManager.Get.ItemTable.GetData(upgrade.materialItemCode1);
				if (m_normalEnchantItemTable != null)
				{
					SetEnchantItemButtonName(upgrade.avatarEnchantType, m_normalEnchantItemTable.nameTextKey);
					Image image = EodGameDatascriptManager.Get.ImageTable.GetData(m_normalEnchantItemTable.iconImageCode);
					if (image != null)
					{
						// Enchant icons load as a texture from image.filePath plus image.fileName,
						// unlike the main icon, which is an atlas sprite. SetItemImage falls back
						// to an atlas sprite when no texture loads.
						SetItemImage(upgrade.avatarEnchantType, image.filePath + image.fileName);
					}
				}
				break;
			}
			case 2:
			{
				CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
				if (characterInfo != null)
				{
					m_blessEnchantItemInfo = characterInfo.FindWorthes(upgrade.materialItemCode1);
					SetAvatarEnchantItemCount(upgrade.avatarEnchantType);
				}
				m_blessEnchantItemTable = EodGameDatascriptManager.Get.ItemTable.GetData(upgrade.materialItemCode1);
				if (m_blessEnchantItemTable != null)
				{
					SetEnchantItemButtonName(upgrade.avatarEnchantType, m_blessEnchantItemTable.nameTextKey);
					Image image = EodGameDatascriptManager.Get.ImageTable.GetData(m_blessEnchantItemTable.iconImageCode);
					if (image != null)
					{
						SetItemImage(upgrade.avatarEnchantType, image.filePath + image.fileName);
					}
				}
				break;
			}
			}
		}
	}

	/// <summary>
	/// Writes x N from the owned stack for the given type, or x 0 when no stack is held. Types
	/// other than 1 and 2 change nothing.
	/// </summary>
	public void SetAvatarEnchantItemCount(int avatarEnchantType)
	{
		switch (avatarEnchantType)
		{
		case 1:
			m_labelNormalEnchantItemCount.text = string.Empty;
			if (m_normalEnchantItemInfo != null)
			{
				m_labelNormalEnchantItemCount.text = string.Format("x {0}", m_normalEnchantItemInfo.Count);
			}
			else
			{
				m_labelNormalEnchantItemCount.text = "x 0";
			}
			break;
		case 2:
			m_labelBlessEnchantItemCount.text = string.Empty;
			if (m_blessEnchantItemInfo != null)
			{
				m_labelBlessEnchantItemCount.text = string.Format("x {0}", m_blessEnchantItemInfo.Count);
			}
			else
			{
				m_labelBlessEnchantItemCount.text = "x 0";
			}
			break;
		}
	}

	/// <summary>
	/// Sets the normal (1) or bless (2) enchant button caption from the material item's name text.
	/// Other types change nothing.
	/// </summary>
	public void SetEnchantItemButtonName(int avatarEnchantType, int textCode)
	{
		switch (avatarEnchantType)
		{
		case 1:
			m_labelBtnNormalEnchant.text = string.Empty;
			m_labelBtnNormalEnchant.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(textCode);
			break;
		case 2:
			m_labelBtnBlessEnchant.text = string.Empty;
			m_labelBtnBlessEnchant.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(textCode);
			break;
		}
	}

	/// <summary>
	/// Textures are loaded from under GameData/, so an argument of A/b loads GameData/A/b. A null
	/// texture switches that icon to the sprite fallback, which reads the material table field for
	/// the type; that field is set before this call in SetEnchantItemInfo.
	/// </summary>
	private void SetItemImage(int avatarEnchantType, string filePathName)
	{
		string path = "GameData/" + filePathName;
		Texture texture = EodResourceManager.Get.LoadTexture(path);
		if (texture == null)
		{
			SetSpriteImage(avatarEnchantType);
			return;
		}
		switch (avatarEnchantType)
		{
		case 1:
			m_textureNormalEnchantIcon.mainTexture = texture;
			break;
		case 2:
			m_textureBlessEnchantIcon.mainTexture = texture;
			break;
		}
	}

	/// <summary>
	/// Fallback when no texture exists at the path: the UITexture is hidden and a UISprite on the
	/// same object at the same depth is shown. The UITexture is kept, and a later call for the same
	/// type reuses the existing sprite.
	/// </summary>
	private void SetSpriteImage(int avatarEnchantType)
	{
		Image image = null;
		switch (avatarEnchantType)
		{
		case 1:
			image = EodGameDatascriptManager.Get.ImageTable.GetData(m_normalEnchantItemTable.iconImageCode);
			if (image != null)
			{
				UISprite normalSprite = m_textureNormalEnchantIcon.GetComponent<UISprite>();
				if (normalSprite == null)
				{
					normalSprite = m_textureNormalEnchantIcon.gameObject.AddComponent<UISprite>();
				}
				// Copying the depth draws the sprite at the same layer the hidden texture used.
				normalSprite.depth = m_textureNormalEnchantIcon.depth;
				m_textureNormalEnchantIcon.enabled = false;
				// Here the atlas is loaded directly from Resources by atlas name. If nothing
				// loads, the sprite gets no new atlas while the texture stays disabled.
				GameObject normalAtlasObject = Resources.Load(image.atlasName) as GameObject;
				if (normalAtlasObject != null)
				{
					normalSprite.atlas = normalAtlasObject.GetComponent<UIAtlas>();
					normalSprite.spriteName = image.fileName;
				}
			}
			break;
		case 2:
			image = EodGameDatascriptManager.Get.ImageTable.GetData(m_blessEnchantItemTable.iconImageCode);
			if (image != null)
			{
				UISprite blessSprite = m_textureBlessEnchantIcon.GetComponent<UISprite>();
				if (blessSprite == null)
				{
					blessSprite = m_textureBlessEnchantIcon.gameObject.AddComponent<UISprite>();
				}
				blessSprite.depth = m_textureBlessEnchantIcon.depth;
				m_textureBlessEnchantIcon.enabled = false;
				GameObject blessAtlasObject = Resources.Load(image.atlasName) as GameObject;
				if (blessAtlasObject != null)
				{
					blessSprite.atlas = blessAtlasObject.GetComponent<UIAtlas>();
					blessSprite.spriteName = image.fileName;
				}
			}
			break;
		}
	}

	/// <summary>
	/// True only for an owned avatar whose enchant level has reached the table limit. For example,
	/// with a limit of 10, level 10 gives true and level 9 gives false. An avatar that is not owned
	/// gives false.
	/// </summary>
	public bool CheckAvatarEnchantMaxState()
	{
		bool result = false;
		if (m_AvatarInfo != null && m_AvatarInfo.EnchantLevel >= m_AvatarTabel.avatarLevelLimit)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// The required count is materialWeight from the group's current-level upgrade row times
	/// materialNeedsCount from the enchant-type row at the owned level. For example, weight 2 and
	/// needs 3 require 6, so holding 5 gives false and holding 6 gives true. Holding zero always
	/// gives false. A missing row leaves its factor at 0, so the requirement becomes 0 and any
	/// positive count passes. This reads m_AvatarInfo, which the click handlers check for null
	/// first.
	/// </summary>
	public bool CheckPoseesionAvatarEnchantItem(int avatarEnchantType, int nPossesionItemCount)
	{
		bool result = true;
		int materialWeight = 0;
		int materialNeedsCount = 0;
		if (nPossesionItemCount == 0)
		{
			result = false;
		}
		else
		{
			AvatarUpgrade.Unit upgradeData = EodGameDatascriptManager.Get.AvatarUpgradeTable.GetNowEnchantLevelData(m_AvatarTabel.avatarUpgradeGroupId, avatarEnchantType);
			if (upgradeData != null)
			{
				materialWeight = upgradeData.materialWeight;
			}
			AvatarEnchantType enchantTypeData = EodGameDatascriptManager.Get.AvatarEnchantTypeTable.GetNowEnchantLevelData(avatarEnchantType, m_AvatarInfo.EnchantLevel);
			if (enchantTypeData != null)
			{
				materialNeedsCount = enchantTypeData.materialNeedsCount;
			}
			int requiredCount = materialWeight * materialNeedsCount;
			if (nPossesionItemCount < requiredCount)
			{
				result = false;
			}
		}
		return result;
	}

	/// <summary>
	/// Pops the state entry that was pushed when a message dialog was shown.
	/// </summary>
	public void OnMessageOk()
	{
		EodStateManager.Get.OutState();
	}

	private void OnClose()
	{
		EodStateManager.Get.OutState();
	}

	/// <summary>
	/// Back button. It asks the parent popup to hide this one.
	/// </summary>
	public void AvatarInfoPopupBack()
	{
		m_Parent.ActiveAvatarInfoPopup(false);
	}

	public void AvatarEnchantPopupBack()
	{
		ActiveAvatarEnchantPopup(bCheck: false);
	}

	/// <summary>
	/// Ignored while more than one touch is down. It pushes the consume-message state and shows a
	/// confirmation with the price type, the price, and the item name plus a suffix from the text
	/// table. Confirming calls SendNetworkBuyAvatarItem.
	/// </summary>
	public void OnClickBuyItem()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		EodStateManager.Get.InState(eStatePosition.ConsnumMessage);
		eEquipType priceType = m_AvatarTabel.priceType;
		string itemName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_AvatarTabel.nameTextKey);
		string buyText = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(208);
		EodUIConsumeMessage.Get.SetText(priceType, m_AvatarTabel.price, itemName + buyText, SendNetworkBuyAvatarItem, null);
	}

	/// <summary>
	/// Single touch only. The equip request is sent at once, with no confirmation.
	/// </summary>
	public void OnClickEquipItem()
	{
		if (Input.touchCount <= 1)
		{
			SendNetworkEquipAvatarItem();
		}
	}

	public void OnClickClearItem()
	{
		if (Input.touchCount <= 1)
		{
			SendNetworkUnequipAvatarItem();
		}
	}

	/// <summary>
	/// Acts only on a single touch for an owned avatar. It records type 1 and then checks three
	/// cases. With no material stack it shows the shortage message. At the max level it shows the
	/// limit message, and that check runs before the count check. With too few materials it shows
	/// the shortage message. Otherwise it opens the enchant sub-popup with the material row and the
	/// avatar row. Each message pushes the OK-message state, which OnMessageOk pops.
	/// </summary>
	public void OnClickNormalEnchant()
	{
		if (Input.touchCount <= 1 && m_AvatarInfo != null)
		{
			m_avatarEnchantType = 1;
			if (m_normalEnchantItemInfo != null)
			{
				if (CheckAvatarEnchantMaxState())
				{
					EodStateManager.Get.InState(eStatePosition.OkMessageButton);
					EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(53), OnMessageOk, null, null);
				}
				else if (!CheckPoseesionAvatarEnchantItem(m_avatarEnchantType, m_normalEnchantItemInfo.Count))
				{
					EodStateManager.Get.InState(eStatePosition.OkMessageButton);
					EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(312), OnMessageOk, null, null);
				}
				else
				{
					EodStateManager.Get.InState(eStatePosition.AvatarEnchantPopup);
					ActiveAvatarEnchantPopup(bCheck: true);
					m_avatarEnchantPopup.SetAvatarEnchantPopup(m_avatarEnchantType, m_normalEnchantItemTable, m_AvatarTabel);
				}
			}
			else
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(312), OnMessageOk, null, null);
			}
		}
	}

	/// <summary>
	/// Follows the normal enchant flow with type 2, the bless material fields, and its own shortage
	/// text key.
	/// </summary>
	public void OnClickBlessEnchant()
	{
		if (Input.touchCount <= 1 && m_AvatarInfo != null)
		{
			m_avatarEnchantType = 2;
			if (m_blessEnchantItemInfo != null)
			{
				if (CheckAvatarEnchantMaxState())
				{
					EodStateManager.Get.InState(eStatePosition.OkMessageButton);
					EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(53), OnMessageOk, null, null);
				}
				else if (!CheckPoseesionAvatarEnchantItem(m_avatarEnchantType, m_blessEnchantItemInfo.Count))
				{
					EodStateManager.Get.InState(eStatePosition.OkMessageButton);
					EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(313), OnMessageOk, null, null);
				}
				else
				{
					EodStateManager.Get.InState(eStatePosition.AvatarEnchantPopup);
					ActiveAvatarEnchantPopup(bCheck: true);
					m_avatarEnchantPopup.SetAvatarEnchantPopup(m_avatarEnchantType, m_blessEnchantItemTable, m_AvatarTabel);
				}
			}
			else
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(313), OnMessageOk, null, null);
			}
		}
	}

	/// <summary>
	/// Shows a blocking waiting UI, then wires the buy event's callbacks before Transfer.
	/// OnTransfer fills the request, and OnComplete removes the waiting UI.
	/// </summary>
	public void SendNetworkBuyAvatarItem()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		buyAvatarItemEvent = EodNetworkManager.Get.GetEventHandlerTest<BuyAvatarItemEvent>(eProtocolCode.GameBuyAvatarItem);
		buyAvatarItemEvent.OnTransfer = OnTransferBuyAvatarItem;
		buyAvatarItemEvent.OnComplete = OnCompleteBuyAvatarItem;
		buyAvatarItemEvent.Transfer();
	}

	/// <summary>
	/// The request is filled only when the saved auto-login record loads. The stored number string
	/// is parsed with ulong.Parse, which throws on text that is not a number. The item code comes
	/// from the parent's selection, not from m_AvatarTabel.
	/// </summary>
	private void OnTransferBuyAvatarItem(PelveBex.EvilOfDarkness.Protocol.Game.BuyAvatarItem.Request request)
	{
		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
		{
			request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
				request.avatarItemCode = m_Parent.m_SelectItemGeneralTypeCode;
			}
		}
	}

	/// <summary>
	/// On result 0 with a positive item code, reloads the avatar row the server returned and
	/// applies the purchase locally. It deducts the price from the worth item of the price type,
	/// unsets the current item in that equip slot, and adds a new equipped rack entry carrying the
	/// table's base option. It then refreshes slot states, character parts, combat options and
	/// stats, logs an analytics event chosen by currency, and pops one state. Any other outcome
	/// only removes the waiting UI.
	/// </summary>
	private void OnCompleteBuyAvatarItem(int result, PelveBex.EvilOfDarkness.Protocol.Game.BuyAvatarItem.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		if (result != 0)
		{
			return;
		}
		if (response == null)
		{
			return;
		}
		if (response.avatarItemCode > 0)
		{
			m_AvatarTabel = EodGameDatascriptManager.Get.AvatarTable.GetData(response.avatarItemCode);
			if (m_AvatarTabel != null)
			{
				CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
				if (characterInfo != null)
				{
					characterInfo.AddWorthesItemCount(m_AvatarTabel.priceType, -m_AvatarTabel.price);
					EodUILobby lobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
					if (lobby != null)
					{
						lobby.UpdateGoodsTween();
					}
					AvatarInfo equippedAvatar = characterInfo.FindAvatarItemType(m_AvatarTabel.equipType);
					if (equippedAvatar != null)
					{
						equippedAvatar.IsEquipCheck = false;
					}
					AvatarInfo newAvatar = new AvatarInfo();
					newAvatar.GeneralTypeCode = m_AvatarTabel.avatarIndex;
					newAvatar.ClassType = m_AvatarTabel.classType;
					newAvatar.EquipType = m_AvatarTabel.equipType;
					newAvatar.Count = 1;
					newAvatar.PartModelCode = m_AvatarTabel.avatarPartsGeneralCode;
					newAvatar.IsEquipCheck = true;
					newAvatar.OptionAbility = m_AvatarTabel.avatarOptionAbility;
					newAvatar.OptionDivision = m_AvatarTabel.avatarOptionDivision;
					characterInfo.AvatarRack.Add(newAvatar);
					m_Parent.SetAvatarEquipItemSlotState();
					// The parts change is started as a coroutine on the inventory screen, so it
					// can finish after this method returns.
					m_Parent.m_Parent.StartCoroutine(m_Parent.m_Parent.ChangeInvenCharacterParts(null));
					EodEntityManager.Get.MyEntity.GetCombateAblility().RefreshOptionMakager(characterInfo);
					m_Parent.m_Parent.m_InvenCharacterInfo.SetCharacterInformation();
					int level = (int)characterInfo.Level;
					int guardianLevel = (int)characterInfo.GuardianLevel;
					// The analytics call is chosen by currency, and price types not listed here
					// log nothing.
					if (m_AvatarTabel.priceType == eEquipType.PlatinumServalCoin)
					{
						AnalyticsManager.Instance.LogGemToAvatar(m_AvatarTabel.price, level, guardianLevel);
					}
					else if (m_AvatarTabel.priceType == eEquipType.GoldServalCoin)
					{
						AnalyticsManager.Instance.LogGoldToAvatar(m_AvatarTabel.price, level, guardianLevel);
					}
					else if (m_AvatarTabel.priceType == eEquipType.GameCashItem)
					{
						AnalyticsManager.Instance.LogUseRuby(characterInfo.ClassType.ToString(), EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_AvatarTabel.nameTextKey), m_AvatarTabel.price);
					}
					EodStateManager.Get.OutState();
				}
			}
		}
	}

	/// <summary>
	/// isRequestEquip is set before Transfer because the shared transfer callback reads it.
	/// </summary>
	public void SendNetworkEquipAvatarItem()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		isRequestEquip = true;
		toggleAvatarItemEvent = EodNetworkManager.Get.GetEventHandlerTest<ToggleAvatarItemEvent>(eProtocolCode.GameToggleAvatarItem);
		toggleAvatarItemEvent.OnTransfer = OnTransferEquipAvatarItem;
		toggleAvatarItemEvent.OnComplete = OnCompleteEquipAvatarItem;
		toggleAvatarItemEvent.Transfer();
	}

	private void OnTransferEquipAvatarItem(PelveBex.EvilOfDarkness.Protocol.Game.ToggleAvatarItem.Request request)
	{
		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
		{
			request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
				request.avatarItemCode = m_Parent.m_SelectItemGeneralTypeCode;
				request.equip = isRequestEquip;
			}
		}
	}

	/// <summary>
	/// Shared by equip and unequip. A nonzero equipType in the response means equipped, so the
	/// local flags follow the server's answer rather than isRequestEquip. After updating the flags,
	/// it refreshes the parent slots and character parts, hides this popup, recomputes options and
	/// stats, flags a combat power change and pops one state.
	/// </summary>
	private void OnCompleteEquipAvatarItem(int result, PelveBex.EvilOfDarkness.Protocol.Game.ToggleAvatarItem.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		if (result != 0)
		{
			return;
		}
		// An invalid returned code ends the method with only the waiting UI removed, before any
		// table lookup.
		if (response == null || !PelveBex.EvilOfDarkness.Define.GeneralTypeCode.IsValid(response.avatarItemCode))
		{
			return;
		}
		m_AvatarTabel = EodGameDatascriptManager.Get.AvatarTable.GetData(response.avatarItemCode);
		if (m_AvatarTabel != null)
		{
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characterInfo != null)
			{
				bool bCheck = response.equipType != 0;
				SetItemEquipState(bCheck);
				m_Parent.SetAvatarEquipItemSlotState();
				m_Parent.m_Parent.StartCoroutine(m_Parent.m_Parent.ChangeInvenCharacterParts(null));
				m_Parent.ActiveAvatarInfoPopup(false);
				EodEntityManager.Get.MyEntity.GetCombateAblility().RefreshOptionMakager(characterInfo);
				m_Parent.m_Parent.m_InvenCharacterInfo.SetCharacterInformation();
				m_Parent.m_Parent.SetBattlePowerChanged(eCombatPowerChangeType.Avatar);
				EodStateManager.Get.OutState();
			}
		}
	}

	public void SendNetworkUnequipAvatarItem()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		isRequestEquip = false;
		toggleAvatarItemEvent = EodNetworkManager.Get.GetEventHandlerTest<ToggleAvatarItemEvent>(eProtocolCode.GameToggleAvatarItem);
		toggleAvatarItemEvent.OnTransfer = OnTransferEquipAvatarItem;
		toggleAvatarItemEvent.OnComplete = OnCompleteEquipAvatarItem;
		toggleAvatarItemEvent.Transfer();
	}

	/// <summary>
	/// m_avatarEnchantType, set by the enchant click handler, is sent as the enchant type, so one
	/// of those handlers runs first.
	/// </summary>
	public void SendNetworkEnhanceAvatarItem()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		isRequestEquip = true;
		enhanceAvatarItemEvent = EodNetworkManager.Get.GetEventHandlerTest<EnhanceAvatarItemEvent>(eProtocolCode.GameEnhanceAvatarItem);
		enhanceAvatarItemEvent.OnTransfer = OnTransferEnhanceAvatarItem;
		enhanceAvatarItemEvent.OnComplete = OnCompleteEnhanceAvatarItem;
		enhanceAvatarItemEvent.Transfer();
	}

	private void OnTransferEnhanceAvatarItem(PelveBex.EvilOfDarkness.Protocol.Game.EnhanceAvatarItem.Request request)
	{
		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
		{
			request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
				request.avatarItemCode = m_Parent.m_SelectItemGeneralTypeCode;
				request.avatarEnchantType = m_avatarEnchantType;
			}
		}
	}

	/// <summary>
	/// Pops one state first, whatever the result. Result 0 applies the new level and option value,
	/// subtracts the scrolls the server reports as paid from the current type's material stack,
	/// refreshes the option and material widgets, and opens the result UI. Codes 2112, 2133 and
	/// 2034 each show a message by text key. Any other result ends the method.
	/// </summary>
	private void OnCompleteEnhanceAvatarItem(int result, PelveBex.EvilOfDarkness.Protocol.Game.EnhanceAvatarItem.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		EodStateManager.Get.OutState();
		switch (result)
		{
		// Both branches of the default case end the method with no further action.
		default:
			if (Common.IsValid(result))
			{
				break;
			}
			return;
		case 0:
			if (response != null)
			{
				// The level change handed to the result UI, taken before the local level is
				// overwritten. For example, server level 5 over local level 4 gives 1.
				int avatarEnchantLevel = response.enhanceLevel - m_AvatarInfo.EnchantLevel;
				if (m_AvatarInfo != null)
				{
					m_AvatarInfo.EnchantLevel = response.enhanceLevel;
					m_AvatarInfo.OptionAbility = response.optionAbility;
				}
				switch (m_avatarEnchantType)
				{
				case 1:
					// Subtraction is clamped at zero. For example, 5 held and 7 reported paid
					// gives -2, which is reset to 0.
					m_normalEnchantItemInfo.Count -= response.paidEnchantScrollCount;
					if (m_normalEnchantItemInfo.Count < 0)
					{
						m_normalEnchantItemInfo.Count = 0;
					}
					break;
				case 2:
					m_blessEnchantItemInfo.Count -= response.paidEnchantScrollCount;
					if (m_blessEnchantItemInfo.Count < 0)
					{
						m_blessEnchantItemInfo.Count = 0;
					}
					break;
				}
				// These refreshes run after the local data changes, so the labels read the new
				// level, option value and counts.
				m_Parent.SetAvatarEquipItemSlotState();
				SetAvatarAttribute();
				SetEnchantItemInfo();
				// A new result state is pushed after the earlier pop, and the result UI is made
				// visible before it is filled.
				EodStateManager.Get.InState(eStatePosition.AvatarEnchantResult);
				EodUIManager.Get.SetVisible("AvatarEnchantResult", true);
				EodUIAvatarEnchantResult enchantResult = EodUIManager.Get.GetUIUnit("AvatarEnchantResult") as EodUIAvatarEnchantResult;
				if (enchantResult != null)
				{
					enchantResult.SetAvatarEnchantResult(response.isSuccess, m_avatarEnchantType, m_AvatarTabel, m_AvatarInfo, avatarEnchantLevel);
				}
				// The combat power change is flagged only when the server reports success.
				if (response.isSuccess)
				{
					m_Parent.m_Parent.SetBattlePowerChanged(eCombatPowerChangeType.Avatar);
				}
			}
			break;
		case 2112:
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(318), OnMessageOk, null, null);
			break;
		case 2133:
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(319), OnMessageOk, null, null);
			break;
		// The message is a format string from the text table with the current enchant type's
		// material name inserted. Any other type leaves the name empty.
		case 2034:
		{
			string itemName = string.Empty;
			switch (m_avatarEnchantType)
			{
			case 1:
				itemName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_normalEnchantItemTable.nameTextKey);
				break;
			case 2:
				itemName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_blessEnchantItemTable.nameTextKey);
				break;
			}
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			string message = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(320), itemName);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message, OnMessageOk, null, null);
			break;
		}
		}
	}
}
