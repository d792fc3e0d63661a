/*
 * Runs the level-up package shop screen. The first row of the level-up package table is the
 * package the purchase button sells, shown with its popup image and price. Every other row becomes
 * a reward slot in the grid. Making the screen visible hides it, rebuilds the slots, sets the
 * button, and asks the server for shop buy counts; the handler for that reply shows the screen
 * again. A purchase passes through a confirmation dialog and then goes either straight to the
 * server or through the store payment call, whose callback stores the order number and token for
 * the buy request.
 */
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.BuyLevelupPackage;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetShopBuyCounts;
using PelveBex.EvilOfDarkness.Result;
using Result = PelveBex.EvilOfDarkness.Result;
using System;
using System.Collections.Generic;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using CommonProtocol = PelveBex.EvilOfDarkness.Protocol.Common.Data;

public class EodUIGoodsShopLevelupPackage : EodUIBase
{
    public UIGrid gridGoods;
    public EodUIButtonExtension buttonPurchase;
    public UITexture texturePackage;

    /// <summary>
    /// Set by CreateGoodsSlot, which Initialize runs before anything that reads this row's price,
    /// codes or products.
    /// </summary>
    private ShopLevelupPackage levelupPackageData;

    private BuyLevelupPackageEvent buyLevelupPackageEvent;
    private GetShopBuyCountsEvent getShopBuyCountsEvent;

    /// <summary>
    /// packageName, orderNumber and purchaseToken are filled by OnMarketBuyLevelupPakageResult and
    /// copied into the buy request by OnTransferBuyLevelupPackage; productId comes from the package
    /// row in CreateGoodsSlot.
    /// </summary>
    private string packageName;
    private string orderNumber;
    private string productId;
    private string purchaseToken;

    /// <summary>
    /// One slot component for each table row except the sold package; destroyed and cleared on
    /// every rebuild.
    /// </summary>
    private List<EodUIGoodsShopLevelupPackageItem> levelupPackageItems = new List<EodUIGoodsShopLevelupPackageItem>();

    /// <summary>
    /// Only showing the screen triggers a rebuild; hiding just passes through to the base class.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible)
            Initialize();
    }

    /// <summary>
    /// Order matters: the object stays hidden until buy counts arrive, and CreateGoodsSlot must set
    /// levelupPackageData before SetPurchaseButtonState formats its price. The buy-counts reply may
    /// then disable the button and mark slots.
    /// </summary>
    private void Initialize()
    {
        gameObject.SetActive(false);
        CreateGoodsSlot();
        SetPurchaseButtonState(true);
        SendNetworkEventGetShopBuyCounts();
    }

    private void InitializeText()
    {
    }

    /// <summary>
    /// If the slot prefab cannot be created, the method returns before reading the table, so
    /// levelupPackageData and productId keep their earlier values.
    /// </summary>
    private void CreateGoodsSlot()
    {
        GameObject obj = EodUIManager.Get.CreateSubUI("GoodsShopLevelupPackageItem");
        if (obj == null)
            return;

        // The loop below compares rows to this one by reference to leave it out of the slot list.
        levelupPackageData = EodGameDatascriptManager.Get.ShopLevelupPackageTable.GetDataFirst();
        productId = levelupPackageData.productId;
        texturePackage.mainTexture = GetTexture(levelupPackageData.popupImageCode);
        var goods = EodGameDatascriptManager.Get.ShopLevelupPackageTable.GetDataList();
        if (goods != null)
        {
            // DestroyImmediate, unlike Destroy, removes the old slots at once, so they are gone
            // before the grid is repositioned below.
            foreach (EodUIGoodsShopLevelupPackageItem slot in levelupPackageItems)
                if (slot != null)
                    DestroyImmediate(slot.gameObject);
            levelupPackageItems.Clear();

            foreach (ShopLevelupPackage item in goods)
            {
                if (item == levelupPackageData)
                    continue;

                // Slots are rebuilt each time the screen is made visible, after the old ones are
                // removed above.
                GameObject createObj = NGUITools.AddChild(gridGoods.gameObject, obj);
                EodUIGoodsShopLevelupPackageItem script = createObj.GetComponent<EodUIGoodsShopLevelupPackageItem>();
                script.SetEodUIGoodsShopLevelupPackageItem(item);
                levelupPackageItems.Add(script);
            }
            // The NGUI grid lays out the new children on its next update.
            gridGoods.repositionNow = true;
        }
    }

    /// <summary>
    /// When isActive is true, the label is text 21255 followed by the price. For example, a price
    /// of 33000 gives " ￦33,000". When isActive is false, the label is text 21254. Even when asked
    /// to activate, the button is turned off again if the selected character's level is above the
    /// value in default-value row 1011002.
    /// </summary>
    private void SetPurchaseButtonState(bool isActive)
    {
        buttonPurchase.Active(isActive);
        buttonPurchase.buttonLabel.text = isActive ? EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21255) + string.Format(" ￦{0:#,##0}", levelupPackageData.price) : EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21254);

        CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (isActive)
        {
            // If that row is missing, no level limit is applied.
            DefaultValue data = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1011002);
            if (data != null && character.Level > data.value)
            {
                buttonPurchase.Active(false);
                // A fixed label replaces the price text when the level limit blocks the purchase.
                buttonPurchase.buttonLabel.text = "구매 불가";
            }
        }
    }

    /// <summary>
    /// A tap made with more than one finger is ignored, so multi-touch gestures do not close the
    /// screen.
    /// </summary>
    public void OnClickClose()
    {
        if (Input.touchCount > 1)
            return;

        EodStateManager.Get.OutState();
    }

    /// <summary>
    /// Pushes the OK-message state and then opens an OK/Cancel dialog whose confirm callback starts
    /// the purchase. The message is the package name with its newlines removed, followed by text
    /// 208.
    /// </summary>
    public void OnClickPurChase()
    {
        if (Input.touchCount > 1)
            return;

        EodStateManager.Get.InState(eStatePosition.OkMessageButton);

        string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(levelupPackageData.nameTextKey).Replace("\n", string.Empty) + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(208);
        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, message, SendMarketBuyLevelupPakage);
    }

    /// <summary>
    /// The market type picks the path. None skips the store and sends the buy request at once. ONE
    /// and GOOGLE call the store with productId and continue in OnMarketBuyLevelupPakageResult.
    /// </summary>
    private void SendMarketBuyLevelupPakage()
    {
        EodLogManager.Get.LogToGUI("SendMarketBuyLevelupPakage -> productId : " + productId, this);
        switch (EodGameManager.Get.MarketType)
        {
            case eMarketType.None:
                SendNetworkEventBuyLevelupPackage();
                break;
            case eMarketType.ONE:
                IapManager.Instance.CallPaymentRequest(productId, OnMarketBuyLevelupPakageResult);
                break;
            case eMarketType.GOOGLE:
                // Before the store call on GOOGLE, unused assets are released, a garbage
                // collection is forced, and a pending purchase is saved with flag true, the
                // product code and the package type.
                Resources.UnloadUnusedAssets();
                GC.Collect();
                EodDataManager.Get.SavePurchaseData(true, levelupPackageData.generalTypeCode, eProductType.LevelupPackage);
                IapManager.Instance.CallPaymentRequest(productId, OnMarketBuyLevelupPakageResult);
                break;
            case eMarketType.APPLE:
                break;
        }
    }

    /// <summary>
    /// Store callback: txid becomes the order number and signdata the purchase token. The buy
    /// request is sent only when both are non-empty; otherwise text 372 is shown in an OK dialog.
    /// </summary>
    public void OnMarketBuyLevelupPakageResult(string pid, string txid, string signdata)
    {
        Application.runInBackground = false;
        packageName = EodDataManager.Get.PackageName;
        orderNumber = txid;
        purchaseToken = signdata;

        CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (!string.IsNullOrEmpty(orderNumber) && !string.IsNullOrEmpty(purchaseToken))
        {
            SendNetworkEventBuyLevelupPackage();
        }
        else
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);

            string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(372);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message, null);
        }

        // Clears the pending purchase record with false, 0 and None on both branches.
        EodDataManager.Get.SavePurchaseData(false, 0, eProductType.None);
    }

    public void OnMarketBuyLevelupPakagePurchase(string strResult)
    {
        EodLogManager.Get.LogToGUI("OnMarketBuyLevelupPakagePurchase -> " + strResult, this);
    }

    /// <summary>
    /// The waiting UI stays up until OnCompleteBuyLevelupPackage removes it. Both callbacks are
    /// attached before Transfer, so OnTransfer fills the request and OnComplete handles the reply.
    /// </summary>
    private void SendNetworkEventBuyLevelupPackage()
    {
        EodUIManager.Get.CreateWaitingUI();

        buyLevelupPackageEvent = EodNetworkManager.Get.GetEventHandlerTest<BuyLevelupPackageEvent>(eProtocolCode.CLI_SVR_PT_BUY_LEVELUP_PACKAGE_REQ);
        buyLevelupPackageEvent.OnTransfer = OnTransferBuyLevelupPackage;
        buyLevelupPackageEvent.OnComplete = OnCompleteBuyLevelupPackage;
        buyLevelupPackageEvent.Transfer();
    }

    /// <summary>
    /// The request is filled only when the saved auto-login account loads; otherwise its fields are
    /// left untouched. ulong.Parse throws if the stored login number is null or not a number.
    /// </summary>
    private void OnTransferBuyLevelupPackage(PelveBex.EvilOfDarkness.Protocol.Game.BuyLevelupPackage.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount, eClass.NONE))
        {
            request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);
            request.productCode = levelupPackageData.generalTypeCode;
            // When no store is involved, the market type None is reported to the server as ONE.
            request.marketType = EodGameManager.Get.MarketType == eMarketType.None ? eMarketType.ONE : EodGameManager.Get.MarketType;
            request.packageName = packageName;
            request.orderNumber = orderNumber;
            request.purchaseToken = purchaseToken;

            CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (character != null)
                request.characterId = character.CharacterID;

            EodLogManager.Get.LogToGUI("productCode : " + levelupPackageData.generalTypeCode, this);
            EodLogManager.Get.LogToGUI("marketType : " + EodGameManager.Get.MarketType, this);
            EodLogManager.Get.LogToGUI("packageName : " + packageName, this);
            EodLogManager.Get.LogToGUI("orderNumber : " + orderNumber, this);
            EodLogManager.Get.LogToGUI("productId : " + productId, this);
            // Logs only whether the token is present, not the token itself.
            EodLogManager.Get.LogToGUI("purchaseToken : " + (string.IsNullOrEmpty(purchaseToken) ? "(empty)" : "(set)"), this);
        }
    }

    /// <summary>
    /// On success, the reply's notices are applied to the character, the button is disabled, slots
    /// are rechecked against the character's level, and the transaction is logged. A reward popup
    /// then opens, and product 1 is credited locally. NOT_CONTAIN_PURCHASE_GOODS shows text 373 in
    /// an OK dialog.
    /// </summary>
    private void OnCompleteBuyLevelupPackage(int result, PelveBex.EvilOfDarkness.Protocol.Game.BuyLevelupPackage.Response response)
    {
        EodLogManager.Get.LogToGUI("OnCompleteBuyLevelupPackage - result : " + result + ", response : " + response, this);

        EodUIManager.Get.RemoveWaitingUI();
        switch (result)
        {
            case Success.COMMON:
                if (response != null)
                {
                    CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    character.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                    character.noticeStateInfo.UpdateLobbyNotice();


                    SetPurchaseButtonState(false);
                    // Each slot enables or disables its button by comparing its required level
                    // with the character's current level.
                    levelupPackageItems.ForEach(target => target.CompareRewardLevelToCharacterLevel());
                    AnalyticsManager.Instance.LogTransaction(productId, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(levelupPackageData.nameTextKey), orderNumber, levelupPackageData.price, character.Level, character.GuardianLevel);


                    // Collects up to five products whose type code passes IsValid. For example, if
                    // only products 1 and 3 are valid, the dictionary has two entries.
                    // Dictionary.Add throws if two valid products share a type code.
                    Dictionary<int, int> reward = new Dictionary<int, int>();
                    if (GeneralTypeCode.IsValid(levelupPackageData.product1TypeCode))
                        reward.Add(levelupPackageData.product1TypeCode, levelupPackageData.product1Amount);
                    if (GeneralTypeCode.IsValid(levelupPackageData.product2TypeCode))
                        reward.Add(levelupPackageData.product2TypeCode, levelupPackageData.product2Amount);
                    if (GeneralTypeCode.IsValid(levelupPackageData.product3TypeCode))
                        reward.Add(levelupPackageData.product3TypeCode, levelupPackageData.product3Amount);
                    if (GeneralTypeCode.IsValid(levelupPackageData.product4TypeCode))
                        reward.Add(levelupPackageData.product4TypeCode, levelupPackageData.product4Amount);
                    if (GeneralTypeCode.IsValid(levelupPackageData.product5TypeCode))
                        reward.Add(levelupPackageData.product5TypeCode, levelupPackageData.product5Amount);

                    // The popup's state is pushed and the popup shown before its reward content is
                    // set.
                    EodUIGoodsShopReceivePopup popup =  EodUIManager.Get.GenerateUIUnit("GoodsShopReceivePopup") as EodUIGoodsShopReceivePopup;
                    if (popup != null)
                    {
                        EodStateManager.Get.InState(eStatePosition.GoodsShopReceivePopup);
                        popup.SetVisible(true);
                        popup.SetEodUIGoodsShopReceivePopup(reward, EodUIGoodsShopReceivePopup.eGoodsType.Package);
                    }


                    // Of the five products, only product 1 is added to the local item count here.
                    character.AddWorthesItemCount(levelupPackageData.product1TypeCode, levelupPackageData.product1Amount, false);

                    // Refreshes the lobby's goods display only if the lobby UI unit exists.
                    EodUILobby ui = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if (ui != null)
                    {
                        ui.UpdateGoodsTween();
                    }
                }
                break;
            case Failed.NOT_CONTAIN_PURCHASE_GOODS:
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);

                    string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(373);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message, null);
                }
                break;
            default:
                if (Result.Common.IsValid(result))
                {

                }
                break;
        }
    }

    /// <summary>
    /// Same pattern as the buy request: the waiting UI is removed in OnCompleteGetShopBuyCounts,
    /// and both callbacks are set before Transfer.
    /// </summary>
    private void SendNetworkEventGetShopBuyCounts()
    {
        EodUIManager.Get.CreateWaitingUI();

        getShopBuyCountsEvent = EodNetworkManager.Get.GetEventHandlerTest<GetShopBuyCountsEvent>(eProtocolCode.CLI_SVR_PT_GET_SHOP_BUY_COUNTS_REQ);
        getShopBuyCountsEvent.OnTransfer = OnTransferGetShopBuyCounts;
        getShopBuyCountsEvent.OnComplete = OnCompleteGetShopBuyCounts;
        getShopBuyCountsEvent.Transfer();
    }

    private void OnTransferGetShopBuyCounts(PelveBex.EvilOfDarkness.Protocol.Game.GetShopBuyCounts.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount, eClass.NONE))
        {
            // Only the login number and the character ID are sent; the server returns counts for
            // all bought products.
            request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);
            CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (character != null)
                request.characterId = character.CharacterID;
        }
    }

    /// <summary>
    /// If any bought product code equals the sold package's code, the button is disabled. Every
    /// slot is then checked against every bought code and reset by level. Otherwise the slots keep
    /// the disabled state given at setup.
    /// </summary>
    private void OnCompleteGetShopBuyCounts(int result, PelveBex.EvilOfDarkness.Protocol.Game.GetShopBuyCounts.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        switch(result)
        {
            case Success.COMMON:
                if (response != null)
                {
                    if(response.shopBuyCounts != null)
                    {
                        bool isContainLevelupPackage = false;
                        foreach(CommonProtocol.ShopBuyCount shopBuyCounts in response.shopBuyCounts)
                        {
                            if (shopBuyCounts.productCode == levelupPackageData.generalTypeCode)
                            {
                                isContainLevelupPackage = true;
                                SetPurchaseButtonState(false);
                                // The first match is enough to mark the package as bought.
                                break;
                            }
                        }

                        if (isContainLevelupPackage)
                        {
                            foreach (CommonProtocol.ShopBuyCount shopBuyCounts in response.shopBuyCounts)
                            {
                                CommonProtocol.ShopBuyCount data = shopBuyCounts;
                                // Every bought code is passed to every slot. For example, two
                                // codes and three slots give six comparisons, and a slot is marked
                                // complete if any code matches its own.
                                levelupPackageItems.ForEach(target =>
                                {
                                    target.ComparePurchaseRecords(data.productCode);
                                });
                            }
                            levelupPackageItems.ForEach(target => target.CompareRewardLevelToCharacterLevel());
                        }
                    }
                }
                break;
            default:
                if (Result.Common.IsValid(result))
                {

                }
                break;
        }

        // Shows the screen, hidden in Initialize, at the end of every result path.
        gameObject.SetActive(true);
    }
}
