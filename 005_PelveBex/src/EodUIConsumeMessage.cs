/*
 * A confirmation popup for spending a currency item. SetText stores the currency type, price,
 * message and callbacks, fills the icons and the price and held-amount labels, then shows the
 * popup. OnOK leaves the current UI state. If an ok callback exists, it runs that callback only
 * when CheckWorth finds the held amount covers the price. Otherwise a system message appears, and
 * for some types it offers the goods shop through OnConnectStore. A static instance is set in
 * Awake and cleared in OnDestroy.
 */
using System;

using UnityEngine;

using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

using ClientDefine = PelveBex.EvilOfDarkness.Client.Define;

using Item = PelveBex.EvilOfDarkness.GameDatascript.Item;
using Action = System.Action;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;


public sealed class EodUIConsumeMessage : EodUIBase
{
	public UILabel labelContent = null;

	public UILabel labelOK = null;

	public UILabel labelCancel = null;

	public UILabel labelPrice = null;

	public UILabel labelMyWorthes = null;

	public UILabel labelMyWorthesValue = null;

	/// <summary>
	/// The currency type; its table row supplies the icon, the name and the held count.
	/// </summary>
	private eEquipType equipType;

	private int price;

	public UITexture textureWorthIcon = null;

	public UITexture textureMyWorthIcon = null;

	/// <summary>
	/// Runs only after CheckWorth passes in OnOK.
	/// </summary>
	private Action okCallBack;

	private Action cancelCallBack;

	public EodUIConsumeMessage()
	{
		
	}

	/// <summary> 단일객체 </summary>
	private static EodUIConsumeMessage instance = null;

	/// <summary> 단일객체 </summary>
	public static EodUIConsumeMessage Get
	{
		get 
		{ 
			if (null == instance)
			{
				// The generated unit is not kept here. The getter returns the static field, which
				// Awake assigns.
				EodUIConsumeMessage pEodObject = EodUIManager.Get.GenerateUIUnit("ConsumeMessage") as EodUIConsumeMessage;
			}
			return instance; 
		}
	}

	// Use this for initialization
	private void Awake()
	{
		instance = this;
		
		InitializeText();
	}
	
	public void InitializeText()
	{
		labelOK.text		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5059);
		labelCancel.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5061);
	}

	private void OnDestroy()
	{
		instance = null;
	}

	public void SetText(eEquipType equipType, int price, string message, Action okCallBack = null, Action cancelCallBack = null)
	{
		EodStateManager.Get.SetStopState(0.0f);
		
		// Button texts are reloaded on each call so they follow the current language.
		InitializeText();
		
		this.okCallBack = okCallBack;
		this.cancelCallBack = cancelCallBack;
		
		this.equipType = equipType;
		this.price = price;

		SetImage();

		SetPriceText();
		
		labelContent.text = message;
		
		SetVisible(true);
	}

	private void SetImage()
	{
		Item tableData = EodGameDatascriptManager.Get.ItemTable.GetItemType(equipType);
		if (null != tableData)
		{
			textureWorthIcon.mainTexture	= GetTexture(tableData.iconImageCode);
			textureMyWorthIcon.mainTexture	= GetTexture(tableData.iconImageCode);
		}
	}

	private void SetPriceText()
	{
		// The "#,##0" format groups thousands, so 1234567 becomes "1,234,567" with comma
		// separators.
		labelPrice.text = price.ToString("#,##0");
		
		Item tableData = EodGameDatascriptManager.Get.ItemTable.GetItemType(equipType);
		if (null != tableData)
		{
			labelMyWorthes.text = string.Format("보유중인 {0} :", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(tableData.nameTextKey));
			
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
			if (null != characterInfo)
			{
				labelMyWorthesValue.text = characterInfo.GetWorthesItemCount(equipType).ToString("#,##0");
			}
		}
	}

	/// <summary>
	/// Returns true when there is no table row or the held count is at least the price. For
	/// example, price 500 with 300 held shows a message and returns false.
	/// </summary>
	private bool CheckWorth()
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		int wroth = characterInfo.GetWorthesItemCount(equipType);

		Item tableData = EodGameDatascriptManager.Get.ItemTable.GetItemType(equipType);
		if (null != tableData && price > wroth)
		{
			// The OK/Cancel message routes its confirm to OnConnectStore. The other branch shows
			// an OK-only notice.
			if (eInGameMode.ADVENTURE == EodSceneManager.Get.m_eInGameMode && tableData.equipType == eEquipType.REQ_GOLDABLE_ITEM || tableData.equipType == eEquipType.REQ_EACH_JEWEL_ITEM || tableData.equipType == eEquipType.REQ_ALL_JEWEL_ITEM)
			{
				// Enters OkMessageButton state before showing the system message, so that message
				// owns the next OutState.
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);

				string message   = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(tableData.nameTextKey) + 
								   EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(335);

				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, message, OnConnectStore);
			} else
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				string message	 = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(tableData.nameTextKey) + 
							       EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(210);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message);
			}
			
			return false;
		}

		return true;
	}

	private void OnConnectStore()
	{
		EodUIGoodsShop goodsStore = EodUIManager.Get.GenerateUIUnit("GoodsShop") as EodUIGoodsShop;
		if (null != goodsStore)
		{
			EodStateManager.Get.InState(eStatePosition.GoodsShop);
			
			goodsStore.SetVisible(true);
			
			// The shop tab defaults to Gold. REQ_EACH_JEWEL_ITEM selects RainbowGem and
			// REQ_ALL_JEWEL_ITEM selects GreenGem.
			EodUIGoodsShop.eGoodsType goodsType = EodUIGoodsShop.eGoodsType.Gold;
			goodsType = (equipType == eEquipType.REQ_EACH_JEWEL_ITEM) ? EodUIGoodsShop.eGoodsType.RainbowGem : goodsType;
			goodsType = (equipType == eEquipType.REQ_ALL_JEWEL_ITEM ) ? EodUIGoodsShop.eGoodsType.GreenGem   : goodsType;
			
			goodsStore.SetGoodsType(goodsType);
		}
	}

	public void OnOK()
	{
		if (1 < Input.touchCount)
		{
			return;
		}

		if (null != okCallBack)
		{
			// The popup's state is left before the check. If funds are short, CheckWorth then
			// pushes the message state in its place.
			EodStateManager.Get.OutState();

			if (CheckWorth())
			{
				okCallBack();
			}
		} else
		{
			EodStateManager.Get.OutState();
		}
	}
	
	public void OnCancel()
	{
		// Multi-touch taps are ignored. Otherwise the state is always left, and the cancel
		// callback runs only if one was given.
		if (1 < Input.touchCount)
		{
			return;
		}

		if (null != cancelCallBack)
		{
			EodStateManager.Get.OutState();

			cancelCallBack();
		} else
		{
			EodStateManager.Get.OutState();
		}
	}
}
