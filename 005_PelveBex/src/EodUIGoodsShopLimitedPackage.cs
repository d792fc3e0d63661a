/*
 * Runs a limited-package shop popup that sells the first row of the gem-charge table. Each time
 * the popup is shown, it refreshes the purchase button from the remaining monthly reward count and
 * caches that row's product id. A purchase goes from the confirm dialog to
 * SendMarketBuyLimitedPakage. With market type None it sends the BuyGem request at once. With a
 * store, it waits for the in-app purchase callback, which stores the order number and token in
 * fields. OnTransferBuyLimitedPakage copies those fields into the request, and
 * OnCompleteBuyLimitedPakage grants and shows the rewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameDataEnum = PelveBex.EvilOfDarkness.TableEnum;
using Common = PelveBex.EvilOfDarkness.Result.Common;

public class EodUIGoodsShopLimitedPackage : EodUIBase
{
	public GameObject visibleCheckboxState;
	public EodUIButtonExtension buttonPurchase;
	public UITexture texturePackage;

	/// <summary>
	/// packageName, orderNumber and purchaseToken are set by OnMarketBuyLimitedPakageResult and
	/// read by OnTransferBuyLimitedPakage. With market type None they keep whatever an earlier
	/// callback stored, or null. productId is set only in SetButtonState, so the popup must have
	/// been shown before a purchase is sent.
	/// </summary>
	string packageName;
	string orderNumber;
	string productId;
	string purchaseToken;

	BuyGemEvent buyGemEvent;
	#region Override Function

	/// <summary>
	/// Only showing the popup re-runs Initialize, so the button and productId are refreshed on
	/// every open. Hiding just delegates to the base.
	/// </summary>
	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		if (visible) {
			Initialize();
		}
	}

	void Initialize()
	{
		SetButtonState();
	}

	void InitializeText()
	{

	}

	void SetButtonState()
	{
		// The button is enabled only while RemainMonthlyRewardCount is 7 or less. For example, a
		// count of 7 enables it and 8 disables it.
		buttonPurchase.Active (EodDataManager.Get.RemainMonthlyRewardCount > 7 ? false : true );

		// Always reads the first table row. If that lookup returns null, the button's activity is
		// still set, but the label, texture and productId keep their previous values.
		PelveBex.EvilOfDarkness.GameDatascript.ShopGemCharge shopGemCharge = EodGameDatascriptManager .Get.ShopGemChargeTable.GetDataFirst();

		if (shopGemCharge != null) {
			productId = shopGemCharge.productId;

			EodLogManager.Get.LogToGUI("RemainMonthlyRewardCount : " + EodDataManager.Get.RemainMonthlyRewardCount);

			// Above 7 the label is text 21254 alone. Otherwise it is text 21255 followed by the
			// price with thousands separators, so a price of 33000 appends " ￦33,000".
			buttonPurchase.buttonLabel.text = EodDataManager.Get.RemainMonthlyRewardCount > 7 ? EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21254) :
				EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21255) + string.Format(" ￦{0:#,##0}", shopGemCharge.price);

			texturePackage.mainTexture = EodUIBase.GetTexture(shopGemCharge.popupImageCode);
		}
	}
	public void SetVisibleCheckboxState(bool visible)
	{
		visibleCheckboxState.SetActive (visible);
	}

	#endregion

	#region Event Function
	public void OnClickClose()
	{
		// Ignores the click while more than one finger is touching the screen. Every click handler
		// in this popup has the same guard.
		if (Input.touchCount > 1)
			return;
		
		EodStateManager.Get.OutState();
	}

	public void OnCheckboxTodayStopShow()
	{
		if (Input.touchCount > 1)
			return;
		
		// Records the current day of week, as its string form, together with the stop-show flag
		// under the limited-package registry key. It then closes the popup the same way
		// OnClickClose does.
		CDayOfWeek dayOfWeek = new CDayOfWeek ();
		dayOfWeek.checkDayStopShow = true;
		dayOfWeek.dayOfWeek = EodGameManager.Get.GetDayOfWeek ().ToString ();

		EodRegistManager.Get.SaveReg_Class (EodRegistManager.ERegID.eTodayStopShowLimitedPackage, dayOfWeek);
		EodStateManager.Get.OutState();
	}

	public void OnClickPurchase()
	{
		if (Input.touchCount > 1)
			return;
        
        PelveBex.EvilOfDarkness.GameDatascript.ShopGemCharge shopGemCharge = EodGameDatascriptManager.Get.ShopGemChargeTable.GetDataFirst();

		EodStateManager.Get.InState (eStatePosition.OkMessageButton);
		// The confirm text is the package name with its newlines removed, followed by text 208.
		// Choosing OK in the OKCancel dialog calls SendMarketBuyLimitedPakage.
		string messageString = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(shopGemCharge.nameTextKey).Replace("\n", string.Empty)
            + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(208);

		EodUISystemMessage.Get.SetText (EodUISystemMessage.eState.OKCancel, messageString, SendMarketBuyLimitedPakage);
	}

	public void SendMarketBuyLimitedPakage()
	{
		EodLogManager.Get.LogToGUI("SendMarketBuyLimitedPakage -> productId : " + productId, this);

		// Market type None skips the store and sends the server request directly. GooglePlay and
		// UnityPurchase both go through the in-app purchase manager, which reports back to
		// OnMarketBuyLimitedPakageResult.
		switch(EodGameManager.Get.MarketType)
		{
		case eMarketType.None:
			SendNetworkEventBuyLimitedPakage();
			break;
		case eMarketType.GooglePlay:
			IapManager.Instance.CallPaymentRequest(productId, OnMarketBuyLimitedPakageResult);
			break;
		case eMarketType.OneStore:

			break;
		case eMarketType.UnityPurchase:
			// Unloads unused assets and forces a garbage collection before the store flow starts.
			Resources.UnloadUnusedAssets ();
			GC.Collect ();

			PelveBex.EvilOfDarkness.GameDatascript.ShopGemCharge shopGemCharge = EodGameDatascriptManager.Get.ShopGemChargeTable.GetDataFirst();

			if (shopGemCharge != null) {
				// Records a pending purchase with the row's general type code before the store
				// request. The result callback clears it again with false, 0 and None.
				EodDataManager.Get.SavePurchaseData(true, shopGemCharge.generalTypeCode, eProductType.LimitedPackage);
				IapManager.Instance.CallPaymentRequest(productId, OnMarketBuyLimitedPakageResult);
			}
			break;
		}
	}

	public void OnMarketBuyLimitedPakageResult(string pid, string txid, string signdata)
	{
		// Fields are used here rather than locals because OnTransferBuyLimitedPakage reads these
		// values later, when the network event fills its request.
		packageName   = EodDataManager.Get.PackageName;
		orderNumber   = txid;
		purchaseToken = signdata;

		PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		// The server request is sent only when both the transaction id and the signed data are
		// non-empty. Otherwise text 372 is shown in an OK dialog.
		if(!string.IsNullOrEmpty(orderNumber) && !string.IsNullOrEmpty(purchaseToken))
		{
			SendNetworkEventBuyLimitedPakage();
		}
		else
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);

			string messageString = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(372);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, messageString);
		}

		// Clears the pending purchase record in both branches. This happens right after the send
		// starts, not after the server answers.
		EodDataManager.Get.SavePurchaseData(false, 0, eProductType.None);
	}

	public void OnMarketBuyLimitedPakagePurchase(string strResult)
	{
		EodLogManager.Get.LogToGUI("OnMarketBuyLimitedPakagePurchase -> " + strResult, this);
	}

	void SendNetworkEventBuyLimitedPakage()
	{
		EodLogManager.Get.LogToGUI("SendNetworkEventBuyLimitedPakage()", this);

		// The waiting UI shown here is removed in OnCompleteBuyLimitedPakage. Both callbacks are
		// attached before Transfer is called.
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		buyGemEvent = EodNetworkManager.Get.GetEventHandlerTest<BuyGemEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.BuyGem);
		buyGemEvent.OnTransfer = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuyGem.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuyGem.Response>.CallbackTransfer(OnTransferBuyLimitedPakage);
		buyGemEvent.OnComplete = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuyGem.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuyGem.Response>.CallbackComplete(OnCompleteBuyLimitedPakage);
		buyGemEvent.Transfer();
	}

	void OnTransferBuyLimitedPakage(PelveBex.EvilOfDarkness.Protocol.Game.BuyGem.Request request)
	{
		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();

		// The request is filled only when the auto-login account loads from the registry.
		// Otherwise no field is set in this method.
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
		{
			// UInt64.Parse throws if the stored number is not a valid unsigned integer.
			request.authenticationNumber = UInt64.Parse(autoLoginAccount.strAutoLoginNumber);
			request.marketType = EodGameManager.Get.MarketType;
			request.packageName = packageName;
			request.orderNumber = orderNumber;
			request.productId = productId;
			request.purchaseToken = purchaseToken; 

			EodLogManager.Get.LogToGUI("marketType : " + EodGameManager.Get.MarketType, this);
			EodLogManager.Get.LogToGUI("packageName : " + packageName, this);
			EodLogManager.Get.LogToGUI("orderNumber : " + orderNumber, this);
			EodLogManager.Get.LogToGUI("productId : " + productId, this);
			// Only whether the token is empty is logged, never the token itself.
			EodLogManager.Get.LogToGUI("purchaseToken : " + (string.IsNullOrEmpty(purchaseToken) ? "(empty)" : "(hidden)"), this);

			PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			// characterId stays unset when there is no character info for the selected ID.
			if(characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
			}
		}
	}

	void OnCompleteBuyLimitedPakage(int result, PelveBex.EvilOfDarkness.Protocol.Game.BuyGem.Response response)
	{
		EodLogManager.Get.LogToGUI(string.Format("OnCompleteBuyLimitedPakage - result : {0}, response : {1}", result, response), this);

		// The waiting UI is removed for every result before the code branches on it.
		EodUIManager.Get.RemoveWaitingUI();

		switch(result)
		{
		case Common.Success:
			if (response != null) {
				PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo (EodDataManager.Get.SelectCharacterID);

				characterInfo.noticeStateInfo.SetNotice (response.playerNotice, response.playerCharacterNotice);
				characterInfo.noticeStateInfo.UpdateLobbyNotice ();

				PelveBex.EvilOfDarkness.GameDatascript.ShopGemCharge shopGemCharge = EodGameDatascriptManager.Get.ShopGemChargeTable.GetDataFirst();

				AnalyticsManager.Instance.LogTransaction(productId, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(shopGemCharge.nameTextKey), orderNumber, shopGemCharge.price, (int)characterInfo.Level, (int)characterInfo.GuardianLevel);
				characterInfo.AddWorthesItemCount (eEquipType.Gem, shopGemCharge.chargeAmount + shopGemCharge.addAmount);

				// Builds a map from type code to amount for the receive popup, skipping slots
				// whose type code is 0. For example, chargeTypeCode 5 with charge 100 and add 20
				// gives {5: 120}. Dictionary.Add throws if two slots share a type code.
				Dictionary<int, int> goodsItemInfos = new Dictionary<int, int>();
				if (shopGemCharge.chargeTypeCode != 0)
					goodsItemInfos.Add(shopGemCharge.chargeTypeCode, shopGemCharge.chargeAmount + shopGemCharge.addAmount);
				if (shopGemCharge.bonus1TypeCode != 0)
					goodsItemInfos.Add(shopGemCharge.bonus1TypeCode, shopGemCharge.bonus1Amount);
				if (shopGemCharge.bonus2TypeCode != 0)
					goodsItemInfos.Add(shopGemCharge.bonus2TypeCode, shopGemCharge.bonus2Amount);
				if (shopGemCharge.bonus3TypeCode != 0)
					goodsItemInfos.Add(shopGemCharge.bonus3TypeCode, shopGemCharge.bonus3Amount);
				if (shopGemCharge.bonus4TypeCode != 0)
					goodsItemInfos.Add(shopGemCharge.bonus4TypeCode, shopGemCharge.bonus4Amount);
				if (shopGemCharge.bonus5TypeCode != 0)
					goodsItemInfos.Add(shopGemCharge.bonus5TypeCode, shopGemCharge.bonus5Amount);

				EodUIGoodsShopReceivePopup popupReceiveIcon = EodUIManager.Get.GenerateUIUnit("GoodsShopReceivePopup") as EodUIGoodsShopReceivePopup;
				if (popupReceiveIcon != null) {
					EodStateManager.Get.InState(eStatePosition.GoodsShopReceivePopup);
					popupReceiveIcon.SetVisible (true);
					popupReceiveIcon.SetEodUIGoodsShopReceivePopup(goodsItemInfos, EodUIGoodsShopReceivePopup.eGoodsType.Worth);
				}

				PelveBex.EvilOfDarkness.GameDatascript.ShopGemCharge gemShopTable = EodGameDatascriptManager.Get.ShopGemChargeTable.GetDataFirst ();

				// When the first row's general type code equals the response's productCode, the
				// monthly count rises by 29. SetButtonState then re-checks the limit of 7, so a
				// count of 0 becomes 29 and the button is disabled.
				if (gemShopTable != null && gemShopTable.generalTypeCode == response.productCode) {
					EodDataManager.Get.RemainMonthlyRewardCount += 29;
				}

				// bonus is the same chargeAmount plus addAmount that was already added to the gem
				// count above.
				int bonus = shopGemCharge.chargeAmount + shopGemCharge.addAmount;
				int charLevel = (int)characterInfo.Level;
				int guardianLevel = (int)characterInfo.GuardianLevel;

				AnalyticsManager.Instance.LogIAPGetGem(bonus, charLevel, guardianLevel);

				EodUILobby uiLobby = EodUIManager.Get.GetUIUnit ("Lobby") as EodUILobby;
				if(uiLobby != null)
				{
					uiLobby.UpdateGoodsTween ();
				}

				SetButtonState();
			}
			break;
		// Result 4011 shows text 373. Any other failure result shows nothing, and the waiting UI
		// is already gone.
		case 4011:
			EodStateManager.Get.InState (eStatePosition.OkMessageButton);

			EodUISystemMessage.Get.SetText (EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get .TextDataTable .GetTextByCurrentLanguage (373));
			break;
		default:
			break;
		}
	}
	#endregion
}
