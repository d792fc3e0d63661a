/*
 * Shows one event package in the goods shop and runs its purchase from button press to reward.
 * SetEodUIGoodsShopEventPackageItem fills the labels and icons from a package table row and keeps
 * that row and its product id, and SetPurchaseCount later stores the server's buy count and
 * rewrites the remaining-purchases line. A click opens an OK/Cancel box, then
 * CheckMessagePurchasePackage checks the purchase limit and the player's balance, and
 * SendMarketBuyEventPakage either goes straight to the server or first through an in-app payment
 * whose callback stores the order number and token. SendNetworkEventBuyEventPakage sends a request
 * that OnTransferBuyEventPackage fills from those stored fields, and OnCompleteBuyEventPackage
 * applies the rewards, cost and count locally.
 */
using Facebook.Unity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common;
using static PelveBex.EvilOfDarkness.Protocol.Game.BuyEventPackage;
using PelveBex.EvilOfDarkness.Result;
using static PelveBex.EvilOfDarkness.TableEnum;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using ShopBuyCount = PelveBex.EvilOfDarkness.Protocol.Common.Data.ShopBuyCount;

public class EodUIGoodsShopEventPackageItem : MonoBehaviour
{
    public UILabel labelGoodsName;
    public UILabel labelGoodsInfoTop;
    public UILabel labelGoodsInfoBottom;
    public UILabel labelGoodsPrice;
    public UITexture textureGoodsIcon;
    public UITexture textureWorthIcon;

    /// <summary>
    /// Package row that every later step reads, so SetEodUIGoodsShopEventPackageItem must run with
    /// a non-null row before SetPurchaseCount or a click, or those methods dereference null.
    /// </summary>
    private ShopEventPackage eventPackageData;
    private BuyEventPackageEvent buyEventPackageEvent;

    /// <summary>
    /// Created up front so the limit check and the count increment have an object to use even
    /// before SetPurchaseCount has been called.
    /// </summary>
    private ShopBuyCount purchaseInfo = new ShopBuyCount();
    /// <summary>
    /// The package name, order number and token are set only in OnMarketBuyEventPakageResult; on
    /// the eMarketType.None path they keep whatever they held before when the request is built.
    /// </summary>
    private string packageName;
    private string orderNumber;
    private string productId;
    private string purchaseToken;

    //==========================================================================
    //----------------------------GameData 세팅-----------------------------------
    //==========================================================================

    public void SetEodUIGoodsShopEventPackageItem(ShopEventPackage eventPackageData)
    {
        // The row is stored even when null, but the display is only filled for a non-null row, so
        // a null call leaves the previous labels on screen.
        this.eventPackageData = eventPackageData;

        if (eventPackageData != null)
        {
            //----------------------------ProductID-------------------------------------------
            productId = eventPackageData.productId;

            //----------------------------이름-------------------------------------------
            SetGoodsName(eventPackageData.nameTextKey);

            //----------------------------이미지----------------------------------------
            SetGoodsImage(eventPackageData.popupImageCode);

            //----------------------------화폐--------------------------------------
            SetWorthImage(eventPackageData.priceType);

            //----------------------------돈-----------------------------------------
            SetPriceValue(eventPackageData.price);

            //----------------------------정보(위)----------------------------------------
            SetGoodsInfoTop(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(eventPackageData.descriptionTextCode));

            //----------------------------정보(아래)----------------------------------------
            SetGoodsInfoBottom(string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(eventPackageData.description2TextCode), eventPackageData.limitedNum, eventPackageData.limitedNum));
        }
    }

    //==========================================================================
    //----------------------------ShopDisplayData 세팅-----------------------------------
    //==========================================================================
    private void SetGoodsName(int nameKey)//패키지 이름
    {
        labelGoodsName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(nameKey);
    }

    private void SetGoodsImage(int iconImageCode)//패키지 이미지
    {
        // A null texture leaves whatever texture the icon already had.
        Texture texture = EodUIBase.GetTexture(iconImageCode);

        if (texture == null)//null이면 소환안함
        {
            return;
        }

        textureGoodsIcon.mainTexture = texture;
    }

    private void SetWorthImage(eEquipType priceType)//팔아야할 아이템 타입 ex)디아벨 마석 스켈카온
    {
        // Looks up the currency item by price type and shows that item's icon; an unknown type or
        // a missing texture leaves the old icon in place.
        Item itemData = EodGameDatascriptManager.Get.ItemTable.GetItemType(priceType);

        if (itemData != null)
        {
            Texture texture = EodUIBase.GetTexture(itemData);

            if (texture == null)//null이면 소환안함
            {
                return;
            }
            textureWorthIcon.mainTexture = texture;
        }       
    }

    private void SetPriceValue(float price)//패키지 가격
    {
        // Adds grouping separators and at most two decimals, so 1234.5 shows as 1,234.5 and 1000
        // as 1,000, using the current culture's separators.
        labelGoodsPrice.text = price.ToString("#,##0.##");
    }

    private void SetGoodsInfoTop(string text)//패키지 정보(위)
    {
        labelGoodsInfoTop.text = text;
    }

    private void SetGoodsInfoBottom(string text)//패키지 정보(아래)
    {
        labelGoodsInfoBottom.text = text;
    }

    public void SetPurchaseCount(int generalTypeCode, ShopBuyCount purchaseInfo)//패키지 구매 횟수
    {
        // The caller passes counts for any package, and only the one whose generalTypeCode matches
        // this row is taken.
        if (generalTypeCode != eventPackageData.generalTypeCode)
        {
            return;
        }

        this.purchaseInfo = purchaseInfo;

        // A limit of 0 or less means unlimited, and the bottom line then keeps the text set at
        // setup.
        if (eventPackageData.limitedNum > 0)
        {
            string description2 = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(eventPackageData.description2TextCode);

            // Shows remaining and total: with limitedNum 3 and count 1 the format gets 2 and 3.
            SetGoodsInfoBottom(string.Format(description2, eventPackageData.limitedNum - purchaseInfo.count, eventPackageData.limitedNum));
        }
    }

    //==========================================================================
    //----------------------------CALLBACK FUNCTION-----------------------------------
    //==========================================================================
    public void OnClickPurchaseGoods()
    {
        // Ignores the press while more than one finger is on the screen.
        if (Input.touchCount > 1)
        {
            return;
        }

        EodStateManager.Get.InState(eStatePosition.OkMessageButton);

        // The prompt is the package name followed by table text 208, and
        // CheckMessagePurchasePackage only runs if the player confirms.
        var contextString = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(eventPackageData.nameTextKey) + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(208);
        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, contextString, CheckMessagePurchasePackage);
    }

    private void CheckMessagePurchasePackage()
    {
        //해당 이벤트 패키지 구매 횟수 초과
        if (eventPackageData.limitedNum > 0 && purchaseInfo.count >= eventPackageData.limitedNum)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);

            // This message is a fixed in-code string and does not come from the text table.
            string strMessage = "구매가능 횟수를 초과했습니다.";
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, strMessage);

            return;
        }

        // Real-money packages skip the local balance check because the store handles payment; Cash
        // is compared with GameCashMoney and every other type with the character's held item of
        // that type.
        if (eventPackageData.priceType != eEquipType.RealCash)
        {
            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (eventPackageData.priceType != eEquipType.Cash)
            {
                ItemInfo info = characterInfo.GetWorthesType(eventPackageData.priceType);
                // A missing item entry counts as a zero balance, so with a price of 300 both a
                // missing entry and a held count of 250 stop the purchase.
                if ((info == null) || (info.Count < eventPackageData.price))
                {
                    Item itemData = EodGameDatascriptManager.Get.ItemTable.GetItemType(eventPackageData.priceType);
                    if (itemData != null)
                    {
                        EodStateManager.Get.InState(eStatePosition.OkMessageButton);

                        var contextString = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey) + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(210);
                        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, contextString, null);
                    }
                    // Returns even when the currency has no item table entry, in which case no
                    // message is shown.
                    return;
                }
            }
            else if (EodDataManager.Get.GameCashMoney < eventPackageData.price)
            {
                Item itemData = EodGameDatascriptManager.Get.ItemTable.GetItemType(eventPackageData.priceType);
                if (itemData != null)
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);

                    var contextString = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey) + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(210);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, contextString, null);
                }
                return;
            }
        }

        // Reached only when every local check passed.
        SendMarketBuyEventPakage();
    }

    private void SendMarketBuyEventPakage()
    {
        EodLogManager.Get.LogToGUI("SendMarketBuyEventPakage -> productId : " + productId, this);

        // The branch depends only on the market type and not on the price type, so Cash or
        // item-priced packages also take the market path for Google and UnityPurchase builds.
        switch (EodGameManager.Get.MarketType)
        {
            case eMarketType.None:
                {
                    // With no store, the server request goes out directly and the order and token
                    // fields are not refreshed.
                    SendNetworkEventBuyEventPakage();
                }
                break;

            case eMarketType.Google:// 구글 마켓 스토어
                {
                    // 마켓 인앱 결제호출!
                    IapManager.Instance.CallPaymentRequest(productId, OnMarketBuyEventPakageResult);
                }
                break;

            case eMarketType.APPLE:
                {
                }
                break;

            case eMarketType.UnityPurchase:
                {
                    // Frees unused assets and memory before the store takes over the screen, then
                    // saves a pending-purchase record for this package so it exists while payment
                    // runs.
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                    EodDataManager.Get.SavePurchaseData(true, eventPackageData.generalTypeCode, eProductType.EventPackage);
                    IapManager.Instance.CallPaymentRequest(productId, OnMarketBuyEventPakageResult);
                }
                break;
        }
    }

    /// <summary>
    /// Store callback: an empty transaction id or signature counts as a failed or cancelled
    /// payment.
    /// </summary>
    public void OnMarketBuyEventPakageResult(string pid, string txid, string signdata)
    {
        Application.runInBackground = false;

        // These fields are read later by OnTransferBuyEventPackage when the request body is built,
        // so they must be set before SendNetworkEventBuyEventPakage.
        packageName = EodDataManager.Get.PackageName;
        orderNumber = txid;
        purchaseToken = signdata;

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (!string.IsNullOrEmpty(orderNumber) && !string.IsNullOrEmpty(purchaseToken))
        {
            SendNetworkEventBuyEventPakage();
        }
        else
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);

            // Failed payments show table text 372 and no server request is sent.
            var contextString = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(372);

            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, contextString, null);
        }

        // Runs whether or not the payment succeeded, so the pending record from the UnityPurchase path
        // is always cleared here.
        EodDataManager.Get.SavePurchaseData(false, 0);
    }
    /// <summary>
    /// Only logs the store result string; nothing else in this class depends on it.
    /// </summary>
    public void OnMarketBuyEventPakagePurchase(string strResult)
    {
        EodLogManager.Get.LogToGUI("OnMarketBuyEventPakagePurchase -> " + strResult, this);
    }

    private void SendNetworkEventBuyEventPakage()
    {
        // The waiting overlay stays up until OnCompleteBuyEventPackage removes it.
        EodUIManager.Get.CreateWaitingUI();

        buyEventPackageEvent = EodNetworkManager.Get.GetEventHandlerTest<BuyEventPackageEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.ShopEvent);
        // Both callbacks are assigned before Transfer so the handler can fill the request and
        // report back into this instance.
        buyEventPackageEvent.OnTransfer = OnTransferBuyEventPackage;
        buyEventPackageEvent.OnComplete = OnCompleteBuyEventPackage;
        buyEventPackageEvent.Transfer();
    }

    private void OnTransferBuyEventPackage(Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        // The request is filled only when the saved auto-login account loads; otherwise it goes
        // out with none of these fields set.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.USER))
        {
            // ulong.Parse throws on an empty or non-numeric stored number.
            request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);
            request.marketType = EodGameManager.Get.MarketType;
            request.packageName = packageName;
            request.orderNumber = orderNumber;
            request.productId = productId;
            request.purchaseToken = purchaseToken;

            EodLogManager.Get.LogToGUI("marketType : " + EodGameManager.Get.MarketType, this);
            EodLogManager.Get.LogToGUI("packageName : " + packageName, this);
            EodLogManager.Get.LogToGUI("orderNumber : " + orderNumber, this);
            EodLogManager.Get.LogToGUI("productId : " + productId, this);
            // Only whether the token is present is logged, not its value.
            EodLogManager.Get.LogToGUI("purchaseToken : " + (string.IsNullOrEmpty(purchaseToken) ? "(none)" : "(set)"), this);

            CharacterInfo selectCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (selectCharacterInfo != null)
            {
                // Without a selected character the request carries no character id and only an
                // error is logged.
                request.characterId = selectCharacterInfo.CharacterID;
            }
            else
            {
                Debug.LogError("Select Character InValid");
            }
        }
    }

    private void OnCompleteBuyEventPackage(int result, Response response)
    {
        EodLogManager.Get.LogToGUI("OnCompleteBuyLimitedPakage - result : " + result + ", response : " + response, this);

        // Removed before the result is examined so every result code, including failures, clears
        // the overlay.
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case 0:
                {
                    // A success code with a null response changes nothing locally.
                    if (response != null)
                    {
                        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                        characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                        characterInfo.noticeStateInfo.UpdateLobbyNotice();//로비 하단 메뉴 업데이트

                        //----------------------------구매 이미지(유로,루비,골드 등등) 리스트 넣기) -------------------------------------------
                        Dictionary<int, int> goodsImageCodeInfoArray = new Dictionary<int, int>();

                        //----------------------------아이템 지급--------------------------------
                        if (eventPackageData.product1TypeCode != 0)
                        {
                            // The first product is always added to GameCashMoney and the second
                            // always as DiaMail, whatever their type codes; products three to six
                            // are only listed in the popup.
                            EodDataManager.Get.GameCashMoney += eventPackageData.product1Amount;
                        }

                        if (eventPackageData.product2TypeCode != 0)
                        {
                            characterInfo.AddWorthesItemCount(eEquipType.DiaMail, eventPackageData.product2Amount);
                        }

                        //구글 이벤트 Log-------------------------------------------------------------
                        AnalyticsManager.Instance.LogTransaction(productId, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(eventPackageData.nameTextKey), orderNumber, eventPackageData.price, characterInfo.Level, characterInfo.GuardianLevel);

                        //----------------------------구매팝업 이미지 결과 리스트 넣기-------------------------------------------
                        if (eventPackageData.product1TypeCode != 0)
                        {
                            // Dictionary.Add throws on a repeated key, so the six product type
                            // codes in one row must differ.
                            goodsImageCodeInfoArray.Add(eventPackageData.product1TypeCode, eventPackageData.product1Amount);
                        }
                        if (eventPackageData.product2TypeCode != 0)
                        {
                            goodsImageCodeInfoArray.Add(eventPackageData.product2TypeCode, eventPackageData.product2Amount);
                        }
                        if (eventPackageData.product3TypeCode != 0)
                        {
                            goodsImageCodeInfoArray.Add(eventPackageData.product3TypeCode, eventPackageData.product3Amount);
                        }
                        if (eventPackageData.product4TypeCode != 0)
                        {
                            goodsImageCodeInfoArray.Add(eventPackageData.product4TypeCode, eventPackageData.product4Amount);
                        }
                        if (eventPackageData.product5TypeCode != 0)
                        {
                            goodsImageCodeInfoArray.Add(eventPackageData.product5TypeCode, eventPackageData.product5Amount);
                        }
                        if (eventPackageData.product6TypeCode != 0)
                        {
                            goodsImageCodeInfoArray.Add(eventPackageData.product6TypeCode, eventPackageData.product6Amount);
                        }

                        // The popup receives type codes mapped to amounts and only opens if the UI
                        // unit is created as that popup type.
                        EodUIGoodsShopReceivePopup receivePopup = EodUIManager.Get.GenerateUIUnit("GoodsShopReceivePopup") as EodUIGoodsShopReceivePopup;
                        if (receivePopup != null)
                        {
                            EodStateManager.Get.InState(eStatePosition.GoodsShopReceivePopup);

                            receivePopup.SetVisible(true);
                            receivePopup.SetEodUIGoodsShopReceivePopup(goodsImageCodeInfoArray, EodUIGoodsShopReceivePopup.eGoodsType.Package);
                        }
                        //----------------------------아이템 계산(돈,재화,아이템))-----------------------------------
                        if (eventPackageData.priceType != eEquipType.RealCash)
                        {
                            if (eventPackageData.priceType == eEquipType.Cash)
                            {
                                EodDataManager.Get.GameCashMoney -= (int)eventPackageData.price;
                            }
                            else
                            {
                                characterInfo.AddWorthesItemCount(eventPackageData.priceType, -(int)eventPackageData.price);
                            }
                        }
     
                        //----------------------------카운트 계산 및 UI세팅----------------------------------
                        purchaseInfo.count++;
                        SetPurchaseCount(eventPackageData.generalTypeCode, purchaseInfo);

                        //-------------- 로비 TOP UI 업데이트-------------
                        EodUILobby uiLobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                        if (uiLobby != null)
                        {
                            uiLobby.UpdateGoodsTween();
                        }
                    }
                }
                break;

            // A server-side purchase limit shows table text 373 and leaves the local count
            // unchanged.
            case (int)PelveBex.EvilOfDarkness.Protocol.Common.Define.eResultCode.RC_GOODS_SHOP_ITEM_BUY_LIMIT://상점 구입 제한
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);

                    var contextString = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(373);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, contextString, null);
                }
                break;

            default:
                {
                    if (Common.IsValid(result))
                    {
                    }
                }
                break;
        }
    }
}
