/*
 * Runs a premium-package shop popup that sells a chain of packages step by step, with one toggle
 * per row of the premium-package table. On show, SetCurrentPackageLevel works out the step after
 * the last bought one (CurrentBoughtPremiumPackage) and selects its toggle. Toggling previews any
 * step's image and price, but the purchase button is enabled only for that next step and disabled
 * for steps already bought. A purchase goes through the confirm dialog, the market request, the
 * stored order number and token, and the BuyPremiumPackage network event. On completion the event
 * grants the items, stores the bought step and re-initializes the popup so it moves on to the
 * following step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameDataEnum = PelveBex.EvilOfDarkness.TableEnum;
using Common = PelveBex.EvilOfDarkness.Result.Common;

public class EodUIGoodsShopPremiumPackage : EodUIBase
{
	public UITexture					texturePremiumPackageImage;
	/// <summary>
	/// Indexed by the table index that FindIndex returns, so each reachable row needs a toggle at
	/// the same position, or the lookup throws.
	/// </summary>
	public List<UIToggle>				packageStepToggles = new List<UIToggle>();
	public EodUIButtonExtension 		buttonPurchase;
	/// <summary>
	/// The row currently shown. The purchase check, the request and the completion code all read
	/// it, so the step that is bought is whatever this holds at that moment.
	/// </summary>
	PelveBex.EvilOfDarkness.GameDatascript.ShopPremiumPackage premiumPackageData;
	/// <summary>
	/// Table index of the step that can be bought next. Only that toggle enables the purchase
	/// button.
	/// </summary>
	int CurrentBoughtIndex;

	BuyPremiumPackageEvent buyPremiumPackageEvent;
	#region Override Function

	/// <summary>
	/// Set by OnMarketBuyPremiumPackageResult and copied into the request. productId instead
	/// follows the row being shown.
	/// </summary>
	string packageName;
	string orderNumber;
	string productId;
	string purchaseToken;

	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		if (visible) {
			Initialize();
		}
	}

	void Initialize()
	{
		SetCurrentPackageLevel();
	}

	void InitializeText()
	{
	}

	void SetCurrentPackageLevel()
	{
		// Picks the row to show. With no valid bought code it shows the first row. With a bought
		// code whose nextStepCode is valid it shows that next row. With a bought code that has no
		// valid next step it shows the last row, so once the chain is finished the popup keeps
		// showing the final step.
		int buyPremiumPackage = EodDataManager.Get.CurrentBoughtPremiumPackage;

		if (!PelveBex.EvilOfDarkness.Define.GeneralTypeCode.IsValid(buyPremiumPackage))
		{
			premiumPackageData = EodGameDatascriptManager.Get.ShopPremiumPackageTable.GetDataFirst();
		}
		else
		{
			int nextStepCode = EodGameDatascriptManager.Get.ShopPremiumPackageTable.GetData(buyPremiumPackage).nextStepCode;
			if (PelveBex.EvilOfDarkness.Define.GeneralTypeCode.IsValid(nextStepCode))
			{
				premiumPackageData = EodGameDatascriptManager.Get.ShopPremiumPackageTable.GetData(nextStepCode);
			}
			else
			{
				premiumPackageData = EodGameDatascriptManager.Get.ShopPremiumPackageTable.GetDataLast();
			}
		}

		if (premiumPackageData == null)
		{
			return;
		}

		productId = premiumPackageData.productId;
		CurrentBoughtIndex = EodGameDatascriptManager.Get.ShopPremiumPackageTable.FindIndex(premiumPackageData);


		// If the toggle is already on, the row's image, price label and button are applied here.
		// Otherwise only the toggle is switched on, and this method sets none of those widgets.
		if (packageStepToggles[CurrentBoughtIndex].value)
		{
			premiumPackageData = EodGameDatascriptManager.Get.ShopPremiumPackageTable.GetDataIndex(CurrentBoughtIndex);
			if (premiumPackageData != null)
			{
				productId = premiumPackageData.productId;
				texturePremiumPackageImage.mainTexture = EodUIBase.GetTexture(premiumPackageData.popupImageCode);
				buttonPurchase.buttonLabel.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21255)											
																			+ string.Format(" ￦{0:#,##0}", premiumPackageData.price);
				// A step counts as bought when some package has been bought and the row's general
				// type code is at most the bought code. For example, a bought code of 3002
				// disables rows 3001 and 3002 and leaves 3003 buyable.
				if (EodDataManager.Get.CurrentBoughtPremiumPackage != 0 && premiumPackageData.generalTypeCode <= EodDataManager.Get.CurrentBoughtPremiumPackage)
				{
					buttonPurchase.Active(false);
					// Replaces the price label set just above with fixed text.
					buttonPurchase.Text = "구매 완료";
				}
			}
		}
		else
		{
			packageStepToggles[CurrentBoughtIndex].value = true;
		}
	}
	#endregion

	#region Event Function
	public void OnTogglePackageStep(EodUIToggleParameter parameter)
	{
		// Only a toggle turning on does anything. Selecting a step also changes premiumPackageData
		// and productId, so the preview and any later request both use that step.
		if (parameter.toggle.value)
		{
			premiumPackageData = EodGameDatascriptManager.Get.ShopPremiumPackageTable.GetDataIndex(parameter.index);
			if (premiumPackageData != null)
			{
				productId = premiumPackageData.productId;
				texturePremiumPackageImage.mainTexture = EodUIBase.GetTexture(premiumPackageData.popupImageCode);
				buttonPurchase.buttonLabel.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21255)
																			+ string.Format(" ￦{0:#,##0}", premiumPackageData.price);

				// Enabled only for the next buyable step. For example, with CurrentBoughtIndex 1,
				// selecting index 2 shows that step with the button off.
				buttonPurchase.Active(CurrentBoughtIndex == parameter.index ? true : false);

				if (EodDataManager.Get.CurrentBoughtPremiumPackage != 0 && premiumPackageData.generalTypeCode <= EodDataManager.Get.CurrentBoughtPremiumPackage)
				{
					buttonPurchase.Active(false);
					buttonPurchase.Text = "구매 완료";
				}
			}
		}
	}

	public void OnClickClose()
	{
		if (Input.touchCount > 1)
			return;
		
		EodStateManager.Get.OutState();
	}

	public void OnClickPurchase()
	{
		if (Input.touchCount > 1)
			return;
		
		PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();

		// Before confirming, checks whether adding product2Amount to the item with equip type
		// ItemLogicWorthesPailGuardianLevel would overflow its stack. If it would, text 362 is
		// shown, formatted with that item's name, and the purchase stops.
		PelveBex.EvilOfDarkness.GameDatascript.Item item = EodGameDatascriptManager.Get.ItemTable.GetItemType(eEquipType.ItemLogicWorthesPailGuardianLevel);

		if (item != null) {
			bool stackOverFlow = characterInfo.CheckItemStackOverFlow (item, premiumPackageData.product2Amount);

			if (stackOverFlow) {
				EodStateManager.Get.InState (eStatePosition.OkMessageButton);
				string messageString = string.Format (EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(362),
					EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey));
				
				EodUISystemMessage.Get.SetText (EodUISystemMessage.eState.OK, messageString);
				return;
			}
		}

		EodStateManager.Get.InState (eStatePosition.OkMessageButton);
		// The confirm text is the package name followed by text 208. Choosing OK calls
		// SendMarketBuyPremiumPackage.
		string messageString2 = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(premiumPackageData.nameTextKey)
                                + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(208);
		
		EodUISystemMessage.Get.SetText (EodUISystemMessage.eState.OKCancel, messageString2, SendMarketBuyPremiumPackage);
	}

	void SendMarketBuyPremiumPackage()
	{
		EodLogManager.Get.LogToGUI("SendMarketBuyPremiumPackage -> productId : " + productId, this);

		// Routes the purchase the same way as the limited package. UnityPurchase records the
		// pending purchase using the shown row's general type code.
		switch(EodGameManager.Get.MarketType)
		{
		case eMarketType.None:
			SendNetworkEventBuyPremiumPackage();
			break;
		case eMarketType.GooglePlay:
			IapManager.Instance.CallPaymentRequest(productId, OnMarketBuyPremiumPackageResult);
			break;
		case eMarketType.OneStore:

			break;
		case eMarketType.UnityPurchase:
			Resources.UnloadUnusedAssets ();
			GC.Collect ();

			EodDataManager.Get.SavePurchaseData(true, premiumPackageData.generalTypeCode, eProductType.PremiumPackage);
			IapManager.Instance.CallPaymentRequest(productId, OnMarketBuyPremiumPackageResult);
			break;
		}
	}

	public void OnMarketBuyPremiumPackageResult(string pid, string txid, string signdata)
	{
		// Sets Application.runInBackground to false as soon as the store callback arrives.
		Application.runInBackground = false;

		packageName   = EodDataManager.Get.PackageName;
		orderNumber   = txid;
		purchaseToken = signdata;

		PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		// The server request is sent only when both the transaction id and the signed data are
		// non-empty. Otherwise text 372 is shown, and in both cases the pending record is cleared
		// afterwards.
		if(!string.IsNullOrEmpty(orderNumber) && !string.IsNullOrEmpty(purchaseToken))
		{
			SendNetworkEventBuyPremiumPackage();
		}
		else
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);

			string messageString = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(372);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, messageString);
		}

		EodDataManager.Get.SavePurchaseData(false, 0, eProductType.None);
	}

	public void OnMarketBuyPremiumPackagePurchase(string strResult)
	{
		EodLogManager.Get.LogToGUI("OnMarketBuyPremiumPackagePurchase -> " + strResult, this);
	}

	void SendNetworkEventBuyPremiumPackage()
	{
		// The waiting UI shown here is removed in OnCompleteBuyPremiumPackage.
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		buyPremiumPackageEvent = EodNetworkManager.Get.GetEventHandlerTest<BuyPremiumPackageEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.BuyPremiumPackage);
		buyPremiumPackageEvent.OnTransfer = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuyPremiumPackage.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuyPremiumPackage.Response>.CallbackTransfer(OnTransferBuyPremiumPackage);
		buyPremiumPackageEvent.OnComplete = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuyPremiumPackage.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuyPremiumPackage.Response>.CallbackComplete(OnCompleteBuyPremiumPackage);
		buyPremiumPackageEvent.Transfer();
	}

	void OnTransferBuyPremiumPackage(PelveBex.EvilOfDarkness.Protocol.Game.BuyPremiumPackage.Request request)
	{
		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();

		// Fills the request only when the auto-login account loads. UInt64.Parse throws if the
		// stored number is not a valid unsigned integer.
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
		{
			request.authenticationNumber = UInt64.Parse(autoLoginAccount.strAutoLoginNumber);
			request.productCode = premiumPackageData.generalTypeCode;
			// Market type None is sent as GooglePlay. The gem request, by contrast, passes the
			// market type through unchanged.
			request.marketType = EodGameManager.Get.MarketType == eMarketType.None ? eMarketType.GooglePlay : EodGameManager.Get.MarketType;
			request.packageName = packageName;
			request.orderNumber = orderNumber;
			request.purchaseToken = purchaseToken; 

			PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if(characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
			}

			EodLogManager.Get.LogToGUI("productCode : " + premiumPackageData.generalTypeCode, this);
			EodLogManager.Get.LogToGUI("marketType : " + EodGameManager.Get.MarketType, this);
			EodLogManager.Get.LogToGUI("packageName : " + packageName, this);
			EodLogManager.Get.LogToGUI("orderNumber : " + orderNumber, this);
			EodLogManager.Get.LogToGUI("productId : " + productId, this);
			EodLogManager.Get.LogToGUI("purchaseToken : " + (string.IsNullOrEmpty(purchaseToken) ? "(empty)" : "(hidden)"), this);
		}
	}

	void OnCompleteBuyPremiumPackage(int result, PelveBex.EvilOfDarkness.Protocol.Game.BuyPremiumPackage.Response response)
	{
		EodLogManager.Get.LogToGUI(string.Format("OnCompleteBuyPremiumPackage - result : {0}, response : {1}", result, response), this);

		EodUIManager.Get.RemoveWaitingUI();

		switch(result)
		{
		case Common.Success:
			if (response != null) {
				PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo (EodDataManager.Get.SelectCharacterID);

				AnalyticsManager.Instance.LogTransaction(productId, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(premiumPackageData.nameTextKey), 
					orderNumber, premiumPackageData.price,	(int)characterInfo.Level, (int)characterInfo.GuardianLevel);

				// Builds the reward map from the slots whose type code passes
				// GeneralTypeCode.IsValid. Dictionary.Add throws if two slots share a type code.
				Dictionary<int, int> goodsItemInfos = new Dictionary<int, int>();
				if (PelveBex.EvilOfDarkness.Define.GeneralTypeCode.IsValid(premiumPackageData.product1TypeCode))
					goodsItemInfos.Add(premiumPackageData.product1TypeCode, premiumPackageData.product1Amount);
				if (PelveBex.EvilOfDarkness.Define.GeneralTypeCode.IsValid(premiumPackageData.product2TypeCode))
					goodsItemInfos.Add(premiumPackageData.product2TypeCode, premiumPackageData.product2Amount);
				if (PelveBex.EvilOfDarkness.Define.GeneralTypeCode.IsValid(premiumPackageData.product3TypeCode))
					goodsItemInfos.Add(premiumPackageData.product3TypeCode, premiumPackageData.product3Amount);
				if (PelveBex.EvilOfDarkness.Define.GeneralTypeCode.IsValid(premiumPackageData.product4TypeCode))
					goodsItemInfos.Add(premiumPackageData.product4TypeCode, premiumPackageData.product4Amount);
				if (PelveBex.EvilOfDarkness.Define.GeneralTypeCode.IsValid(premiumPackageData.product5TypeCode))
					goodsItemInfos.Add(premiumPackageData.product5TypeCode, premiumPackageData.product5Amount);

				EodUIGoodsShopReceivePopup popupReceiveIcon = EodUIManager.Get.GenerateUIUnit("GoodsShopReceivePopup") as EodUIGoodsShopReceivePopup;
				if (popupReceiveIcon != null) {
					EodStateManager.Get.InState(eStatePosition.GoodsShopReceivePopup);
					popupReceiveIcon.SetVisible (true);
					popupReceiveIcon.SetEodUIGoodsShopReceivePopup(goodsItemInfos, EodUIGoodsShopReceivePopup.eGoodsType.Package);
				}

				characterInfo.noticeStateInfo.SetNotice (response.playerNotice, response.playerCharacterNotice);
				characterInfo.noticeStateInfo.UpdateLobbyNotice ();

				// Only the product1 and product2 amounts are added to the local worth counts, each
				// using its own type code.
				characterInfo.AddWorthesItemCount (premiumPackageData.product1TypeCode, premiumPackageData.product1Amount);
				characterInfo.AddWorthesItemCount (premiumPackageData.product2TypeCode, premiumPackageData.product2Amount);

				EodUILobby uiLobby = EodUIManager.Get.GetUIUnit ("Lobby") as EodUILobby;

				// Storing the bought code before Initialize makes SetCurrentPackageLevel move on.
				// For example, after buying the first row, the row named by its nextStepCode
				// becomes current and its toggle is selected.
				EodDataManager.Get.CurrentBoughtPremiumPackage = premiumPackageData.generalTypeCode;
				Initialize();

				if (uiLobby != null) {					
					uiLobby.UpdateGoodsTween ();
				}
			}
			break;
		// Result 4011 shows text 373, and any result not listed here shows nothing.
		case 4011:
			EodStateManager.Get.InState (eStatePosition.OkMessageButton);

			EodUISystemMessage.Get.SetText (EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (373));
			break;
		case 4006:
			EodStateManager.Get.InState (eStatePosition.OkMessageButton);
			string messageString = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(211);
			EodUISystemMessage.Get.SetText (EodUISystemMessage.eState.OK, messageString);

			// After text 211, resets the bought package to 0 and re-initializes, so the shown step
			// is worked out again from 0.
			EodDataManager.Get.CurrentBoughtPremiumPackage = 0;
			Initialize();
			break;
		default:
			break;
		}
	}
	#endregion
}
