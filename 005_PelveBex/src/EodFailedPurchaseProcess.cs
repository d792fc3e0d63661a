/*
 * Sends one purchase request to the game server for a single shop product, identified by a stored
 * billing ID, with the order number and purchase token left empty. When the server answers with
 * success, it credits goods to the local data and shows the reward popup, a confirmation message
 * and refreshed lobby goods. RequestPayment picks one of five send paths from the product type.
 * Each path gets a protocol handler, attaches a request-filling callback and a completion
 * callback, and calls Transfer. The callbacks read the three values stored by the constructor, so
 * those values must stay fixed while a request is in flight.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Result;

/// <summary>
/// One instance holds one product's type, table code and billing ID. Every call to RequestPayment
/// creates a new handler and starts a new exchange for that same product.
/// </summary>
public sealed class EodFailedPurchaseProcess
{
    /// <summary>
    /// Chooses the send path in RequestPayment. LimitedPackage has no path of its own and goes
    /// through the gem path.
    /// </summary>
    private eProductType productType;
    /// <summary>
    /// Key into whichever shop table matches productType. It is sent directly as productCode for
    /// common and level-up packages, and used for row lookups everywhere else.
    /// </summary>
    private int generalTypeCode;
    /// <summary>
    /// Copied into every request. It is also passed as the order ID to analytics on all paths
    /// except the common package path, which passes an empty string.
    /// </summary>
    private string billingId;
    private string purchaseToken;

    /// <summary>
    /// Each handler is kept in a field, so this object still references it after the Send method
    /// that obtained it has returned.
    /// </summary>
    private BuyPackageEvent buyPackageEvent;
    private BuyLevelupPackageEvent buyLevelupPackageEvent;
    private BuyGemEvent buyGemEvent;
    private BuyPremiumPackageEvent buyPremiumPackageEvent;
    private BuyEventPackageEvent buyEventPackageEvent;

    /// <summary>
    /// Only stores the values; nothing is checked here. A type code with no row in the matching
    /// table is first used when the transfer or completion callback looks it up.
    /// </summary>
    public EodFailedPurchaseProcess(eProductType productType, int generalTypeCode, string billingId)
    {
        this.productType = productType;
        this.generalTypeCode = generalTypeCode;
        this.billingId = billingId;
    }

    //--------------------------------------------------
    public void RequestPayment()
    {
        // Each listed type starts exactly one exchange. BuyGem and LimitedPackage share
        // SendNetworkEventBuyGem, so a limited package code is looked up in ShopGemChargeTable.
        // Any other enum value sends nothing and creates no waiting UI.
        switch (productType)
        {
            case eProductType.BuyGem:
                SendNetworkEventBuyGem();
                break;
            case eProductType.CommonPackage:
                SendNetworkEventBuyPackage();
                break;
            case eProductType.EventPackage:
                SendNetworkEventBuyEventPakage();
                break;
            case eProductType.LevelupPackage:
                SendNetworkEventBuyLevelupPackage();
                break;
            case eProductType.LimitedPackage:
                SendNetworkEventBuyGem();
                break;
            case eProductType.PremiumPackage:
                SendNetworkEventBuyPremiumPackage();
                break;
        }
    }

    //======================================================================================================
    // 특별 상품
    //======================================================================================================
    private void SendNetworkEventBuyPackage()
    {
        // The log label stays as written. The waiting UI opened next is removed at the start of
        // the matching completion callback, whatever result code arrives.
        EodLogManager.Get.LogToGUI("SendNetworkEventBuyPackage()", this);
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // Obtains the handler for protocol g05103. Its OnTransfer fills a BuyPackage.Request and
        // its OnComplete receives a BuyPackage.Response.
        buyPackageEvent = EodNetworkManager.Get.GetEventHandlerTest<BuyPackageEvent>(eProtocolCode.g05103_BuyPackage);
        // OnTransferBuyEventPackage and OnCompleteBuyEventPackage are overloaded. The compiler
        // binds the overloads whose parameters match this handler's delegate types, which here are
        // the BuyPackage ones, not the BuyEventPackage ones.
        buyPackageEvent.OnTransfer = OnTransferBuyEventPackage;
        buyPackageEvent.OnComplete = OnCompleteBuyEventPackage;
        // Both callbacks are assigned before Transfer, so they are already in place when the
        // handler runs.
        buyPackageEvent.Transfer();
    }

    //--------------------------------------------------
    private void OnTransferBuyEventPackage(PelveBex.EvilOfDarkness.Protocol.Game.BuyPackage.Request request)
    {
        // The auto-login record is read from the registry into a fresh object. If the load returns
        // false, no field of the request is set here.
        CAutoLoginAccount accountInfo = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, accountInfo) == true)
        {
            // ulong.Parse throws if the stored number is null, not numeric, or larger than
            // ulong.MaxValue.
            request.authenticationNumber = ulong.Parse(accountInfo.strAutoLoginNumber);
            request.productCode = generalTypeCode;
            request.packageName = EodDataManager.Get.PackageName;
            // The order number and purchase token are sent empty, so the billing ID is the only
            // purchase reference this request carries.
            request.orderNumber = string.Empty;
            request.purchaseToken = string.Empty;
            request.billingId = billingId;
            request.marketType = EodGameManager.Get.MarketType;
            
            // characterId is set only when the selected character is found. Otherwise it keeps
            // whatever value the request already had.
            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
            }
        }
    }

    //--------------------------------------------------
    private void OnCompleteBuyEventPackage(int result, PelveBex.EvilOfDarkness.Protocol.Game.BuyPackage.Response response)
    {
        // The waiting UI is removed before the result is examined, so it also closes for result
        // codes that no case below handles.
        EodLogManager.Get.LogToGUI("OnCompleteBuyEventPackage - result : " + result + ", response : " + response, this);
        EodUIManager.Get.RemoveWaitingUI();
        // Only 0 and 4011 have cases. Any other code ends the callback after the log, with no
        // message shown.
        switch (result)
        {
            case 0:
            {
                // A success code with a null response grants nothing and shows nothing.
                if (response != null)
                {
                    // Notices returned by the server are stored on the selected character and then
                    // applied to the lobby display.
                    PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                    characterInfo.noticeStateInfo.UpdateLobbyNotice();

                    // The same generalTypeCode that was sent as productCode selects the
                    // ShopPackage row whose contents are granted and displayed.
                    PelveBex.EvilOfDarkness.GameDatascript.ShopPackage package = EodGameDatascriptManager.Get.ShopPackageTable.GetData(generalTypeCode);
                    // Only slot 1 (as Gem) and slot 2 (as Gold) are credited, and each only when
                    // its type code is non-zero. For example, product1TypeCode non-zero with
                    // product1Amount 300 adds 300 Gem, whatever that code is. Slots 3 to 6 appear
                    // in the popup but are not credited here.
                    if (package.product1TypeCode != 0)
                    {
                        characterInfo.AddWorthesItemCount(eEquipType.Gem, package.product1Amount, false);
                    }
                    if (package.product2TypeCode != 0)
                    {
                        characterInfo.AddWorthesItemCount(eEquipType.Gold, package.product2Amount, false);
                    }

                    // Display list keyed by type code, filled from slots 1 to 6 in order. Slots
                    // whose code fails GeneralTypeCode.IsValid are skipped. Dictionary.Add throws
                    // ArgumentException if two valid slots share the same code.
                    Dictionary<int, int> _dictReward = new Dictionary<int, int>();
                    if (GeneralTypeCode.IsValid(package.product1TypeCode))
                    {
                        _dictReward.Add(package.product1TypeCode, package.product1Amount);
                    }
                    if (GeneralTypeCode.IsValid(package.product2TypeCode))
                    {
                        _dictReward.Add(package.product2TypeCode, package.product2Amount);
                    }
                    if (GeneralTypeCode.IsValid(package.product3TypeCode))
                    {
                        _dictReward.Add(package.product3TypeCode, package.product3Amount);
                    }
                    if (GeneralTypeCode.IsValid(package.product4TypeCode))
                    {
                        _dictReward.Add(package.product4TypeCode, package.product4Amount);
                    }
                    if (GeneralTypeCode.IsValid(package.product5TypeCode))
                    {
                        _dictReward.Add(package.product5TypeCode, package.product5Amount);
                    }
                    if (GeneralTypeCode.IsValid(package.product6TypeCode))
                    {
                        _dictReward.Add(package.product6TypeCode, package.product6Amount);
                    }

                    // The popup is shown only if the generated unit is an
                    // EodUIGoodsShopReceivePopup. The popup state is entered before the popup is
                    // made visible and filled.
                    EodUIGoodsShopReceivePopup gsrUI = EodUIManager.Get.GenerateUIUnit("GoodsShopReceivePopup") as EodUIGoodsShopReceivePopup;
                    if (gsrUI != null)
                    {
                        EodStateManager.Get.InState(eStatePosition.GoodsShopReceivePopup);
                        gsrUI.SetVisible(true);
                        gsrUI.SetEodUIGoodsShopReceivePopup(_dictReward, EodUIGoodsShopReceivePopup.eGoodsType.Package);
                    }
                    
                    // 상품지급
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    // The OK message is shown whether or not the popup was created, and after the
                    // popup, so both states are entered in that order.
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "상품지급이 완료되었습니다.\n보상 내역을 확인해주세요.");

                    // GA Tracker Guild
                    AnalyticsManager.Instance.LogTransaction(package.productId,                                             // 상품ID
                                                             EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(package.nameTextKey),   // 상품 이름                                           
                                                             string.Empty,                                                  // 주문ID
                                                             (double)package.price,                                          // 가격
                                                             (int)characterInfo.Level,                                       // 현재 유저 레별
                                                             (int)characterInfo.GuardianLevel);                              // 현재 수호대 레벨

                    // Lobby goods are refreshed only when a Lobby unit exists and is an
                    // EodUILobby.
                    EodUILobby _goodsUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if (_goodsUILobby != null)
                        _goodsUILobby.UpdateGoodsTween();
                }

                break;
            }
            // Result 4011 shows text entry 373 in an OK message, and nothing is credited.
            case 4011:
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(373));
                break;
            }
        }

    }

    //======================================================================================================
    // 0레벨 패키지
    //======================================================================================================
    //--------------------------------------------------
    private void SendNetworkEventBuyLevelupPackage()
    {
        // Same flow as the common package path, using protocol g05105 and no log line before
        // sending.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // This handler's delegates take BuyLevelupPackage request and response types, which match
        // the two callbacks below.
        buyLevelupPackageEvent = EodNetworkManager.Get.GetEventHandlerTest<BuyLevelupPackageEvent>(eProtocolCode.g05105_BuyLevelupPackage);
        buyLevelupPackageEvent.OnTransfer = OnTransferBuyLevelupPackage;
        buyLevelupPackageEvent.OnComplete = OnCompleteBuyLevelupPackage;
        // Callbacks are assigned first, then the exchange is started.
        buyLevelupPackageEvent.Transfer();
    }

    //--------------------------------------------------
    private void OnTransferBuyLevelupPackage(PelveBex.EvilOfDarkness.Protocol.Game.BuyLevelupPackage.Request request)
    {
        // Same registry gate as the common package path: if the load fails, the request is left
        // unfilled.
        CAutoLoginAccount accountInfo = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, accountInfo) == true)
        {
            // ulong.Parse throws on a null, non-numeric or out-of-range stored number.
            request.authenticationNumber = ulong.Parse(accountInfo.strAutoLoginNumber);
            request.productCode = generalTypeCode;
            request.packageName = EodDataManager.Get.PackageName;
            // The order number and purchase token are empty here as well, and billingId identifies
            // the purchase.
            request.orderNumber = string.Empty;
            request.purchaseToken = string.Empty;
            request.billingId = billingId;
            request.marketType = EodGameManager.Get.MarketType;

            // characterId is set only when the selected character exists.
            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
            }
        }
    }

    //--------------------------------------------------
    private void OnCompleteBuyLevelupPackage(int result, PelveBex.EvilOfDarkness.Protocol.Game.BuyLevelupPackage.Response response)
    {
        // The waiting UI closes before the result switch, for every code.
        EodLogManager.Get.LogToGUI("OnCompleteBuyLevelupPackage - result : " + result + ", response : " + response, this);
        EodUIManager.Get.RemoveWaitingUI();
        // Only results 0 and 4011 are handled. Other codes produce no message.
        switch (result)
        {
            case 0:
            {
                // A success code with a null response credits nothing.
                if (response != null)
                {
                    // Server notices are stored on the character and pushed to the lobby before
                    // the package is read.
                    PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                    characterInfo.noticeStateInfo.UpdateLobbyNotice();

                    // The row comes from ShopLevelupPackageTable. Here the analytics call runs
                    // before the goods are credited and passes billingId as the order ID.
                    PelveBex.EvilOfDarkness.GameDatascript.ShopLevelupPackage package = EodGameDatascriptManager.Get.ShopLevelupPackageTable.GetData(generalTypeCode);

                    // GA Tracker Guild
                    AnalyticsManager.Instance.LogTransaction(package.productId,                                             // 상품ID
                                                             EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(package.nameTextKey),   // 상품 이름
                                                             billingId,                                                     // 주문ID
                                                             (double)package.price,                                          // 가격
                                                             (int)characterInfo.Level,                                       // 현재 유저 레별
                                                             (int)characterInfo.GuardianLevel);                              // 현재 수호대 레벨

                    // 상품지급
                    characterInfo.AddWorthesItemCount(package.product1TypeCode, package.product1Amount, false);
                    
                    // Above this, only slot 1 is credited, by its own type code rather than a
                    // fixed Gem or Gold type. Slots 2 to 6 are shown here but not credited. The
                    // same duplicate-code rule applies: Add throws if two valid slots share a
                    // code.
                    Dictionary<int, int> _dictReward = new Dictionary<int, int>();
                    if (GeneralTypeCode.IsValid(package.product1TypeCode))
                    {
                        _dictReward.Add(package.product1TypeCode, package.product1Amount);
                    }
                    if (GeneralTypeCode.IsValid(package.product2TypeCode))
                    {
                        _dictReward.Add(package.product2TypeCode, package.product2Amount);
                    }
                    if (GeneralTypeCode.IsValid(package.product3TypeCode))
                    {
                        _dictReward.Add(package.product3TypeCode, package.product3Amount);
                    }
                    if (GeneralTypeCode.IsValid(package.product4TypeCode))
                    {
                        _dictReward.Add(package.product4TypeCode, package.product4Amount);
                    }
                    if (GeneralTypeCode.IsValid(package.product5TypeCode))
                    {
                        _dictReward.Add(package.product5TypeCode, package.product5Amount);
                    }
                    if (GeneralTypeCode.IsValid(package.product6TypeCode))
                    {
                        _dictReward.Add(package.product6TypeCode, package.product6Amount);
                    }

                    // The popup appears only if the generated unit has the expected type. Its
                    // state is entered before it is shown.
                    EodUIGoodsShopReceivePopup gsrUI = EodUIManager.Get.GenerateUIUnit("GoodsShopReceivePopup") as EodUIGoodsShopReceivePopup;
                    if (gsrUI != null)
                    {
                        EodStateManager.Get.InState(eStatePosition.GoodsShopReceivePopup);
                        gsrUI.SetVisible(true);
                        gsrUI.SetEodUIGoodsShopReceivePopup(_dictReward, EodUIGoodsShopReceivePopup.eGoodsType.Package);
                    }

                    // The success message follows the popup either way. This call passes three
                    // explicit nulls to SetText.
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "상품지급이 완료되었습니다.\n보상 내역을 확인해주세요.", null, null, null);

                    // The lobby goods refresh is skipped when no Lobby unit is present.
                    EodUILobby _goodsUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if (_goodsUILobby != null)
                        _goodsUILobby.UpdateGoodsTween();
                }

                break;
            }
            // Result 4011 shows text entry 373, and nothing is credited.
            case 4011:
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(373));
                break;
            }
        }
    }

    //======================================================================================================
    // 보석 Gem
    //======================================================================================================
    //--------------------------------------------------
    private void SendNetworkEventBuyGem()
    {
        // The log label stays as written. This path serves both BuyGem and LimitedPackage, with
        // protocol g05107.
        EodLogManager.Get.LogToGUI("SendNetworkEventBuyLimitedPakage()", this);
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // This handler's delegates take BuyGem types, which match OnTransferBuyGem and
        // OnCompleteBuyGem.
        buyGemEvent = EodNetworkManager.Get.GetEventHandlerTest<BuyGemEvent>(eProtocolCode.g05107_BuyGem);
        buyGemEvent.OnTransfer = OnTransferBuyGem;
        buyGemEvent.OnComplete = OnCompleteBuyGem;
        buyGemEvent.Transfer();
    }

    //--------------------------------------------------
    private void OnTransferBuyGem(PelveBex.EvilOfDarkness.Protocol.Game.BuyGem.Request request)
    {
        // If the registry load fails, the request is not filled and the gem table is not read.
        CAutoLoginAccount accountInfo = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, accountInfo) == true)
        {
            // Unlike the package paths, this request carries the row's productId rather than a
            // productCode, so generalTypeCode itself is not sent.
            PelveBex.EvilOfDarkness.GameDatascript.ShopGemCharge shopGemCharge = EodGameDatascriptManager.Get.ShopGemChargeTable.GetData(generalTypeCode);

            // ulong.Parse throws on a null, non-numeric or out-of-range stored number.
            request.authenticationNumber = ulong.Parse(accountInfo.strAutoLoginNumber);
            request.marketType = EodGameManager.Get.MarketType;
            request.packageName = EodDataManager.Get.PackageName;
            request.productId = shopGemCharge.productId;

            request.orderNumber = string.Empty;
            request.purchaseToken = string.Empty;
            // The billing ID goes with an empty order number and an empty purchase token.
            request.billingId = billingId;

            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
            }
        }
    }

    //--------------------------------------------------
    private void OnCompleteBuyGem(int result, PelveBex.EvilOfDarkness.Protocol.Game.BuyGem.Response response)
    {
        // The waiting UI closes before the result is checked, for every code.
        EodLogManager.Get.LogToGUI("OnCompleteBuyLimitedPakage - result : " + result + ", response : " + response, this);
        EodUIManager.Get.RemoveWaitingUI();
        switch (result)
        {
            case 0:
            {
                if (response != null)
                {
                    // A null response with code 0 skips everything in this block.
                    PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                    characterInfo.noticeStateInfo.UpdateLobbyNotice();

                    // The same row that supplied productId in the request is read again to decide
                    // what is credited.
                    PelveBex.EvilOfDarkness.GameDatascript.ShopGemCharge gemCharge = EodGameDatascriptManager.Get.ShopGemChargeTable.GetData(generalTypeCode);

                    // GA Tracker Guild
                    AnalyticsManager.Instance.LogTransaction(gemCharge.productId,               // 상품ID
                                                             EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(gemCharge.nameTextKey),    // 상품 이름
                                                             billingId,                         // 주문ID
                                                             (double)gemCharge.price,             // 가격
                                                             (int)characterInfo.Level,          // 현재 유저 레별
                                                             (int)characterInfo.GuardianLevel); // 현재 수호대 레벨

                    // 할당
                    characterInfo.AddWorthesItemCount(eEquipType.Gem, gemCharge.chargeAmount + gemCharge.addAmount, false);

                    // Above this, only Gem is credited, as chargeAmount plus addAmount; for
                    // example, 100 plus 20 adds 120. The bonus slots are listed below but not
                    // credited here.
                    Dictionary<int, int> _dictReward = new Dictionary<int, int>();
                    // The gem table uses non-zero tests instead of GeneralTypeCode.IsValid. Its
                    // first entry shows the combined amount, for example 120 under chargeTypeCode.
                    if (gemCharge.chargeTypeCode != 0)
                    {
                        _dictReward.Add(gemCharge.chargeTypeCode, gemCharge.chargeAmount + gemCharge.addAmount);
                    }
                    // Bonus slots 1 to 5 are added in order. Add throws ArgumentException if any
                    // of them repeats chargeTypeCode or another bonus code.
                    if (gemCharge.bonus1TypeCode != 0)
                    {
                        _dictReward.Add(gemCharge.bonus1TypeCode, gemCharge.bonus1Amount);
                    }
                    if (gemCharge.bonus2TypeCode != 0)
                    {
                        _dictReward.Add(gemCharge.bonus2TypeCode, gemCharge.bonus2Amount);
                    }
                    if (gemCharge.bonus3TypeCode != 0)
                    {
                        _dictReward.Add(gemCharge.bonus3TypeCode, gemCharge.bonus3Amount);
                    }
                    if (gemCharge.bonus4TypeCode != 0)
                    {
                        _dictReward.Add(gemCharge.bonus4TypeCode, gemCharge.bonus4Amount);
                    }
                    if (gemCharge.bonus5TypeCode != 0)
                    {
                        _dictReward.Add(gemCharge.bonus5TypeCode, gemCharge.bonus5Amount);
                    }

                    // The popup is shown only if the generated unit has the expected type. The
                    // popup state is entered first.
                    EodUIGoodsShopReceivePopup gsrUI = EodUIManager.Get.GenerateUIUnit("GoodsShopReceivePopup") as EodUIGoodsShopReceivePopup;
                    if (gsrUI != null)
                    {
                        EodStateManager.Get.InState(eStatePosition.GoodsShopReceivePopup);
                        gsrUI.SetVisible(true);
                        gsrUI.SetEodUIGoodsShopReceivePopup(_dictReward, EodUIGoodsShopReceivePopup.eGoodsType.Package);
                    }

                    // The OK message is shown regardless of whether the popup appeared.
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "상품지급이 완료되었습니다.\n보상 내역을 확인해주세요.", null, null, null);
                    // RemainMonthlyRewardCount is set to 29 only when it is exactly 0. Any other
                    // value, including a negative one, is left as it is.
                    if (EodDataManager.Get.RemainMonthlyRewardCount == 0)
                    {
                        EodDataManager.Get.RemainMonthlyRewardCount = 29;
                    }
                    // The lobby goods refresh happens only when the Lobby unit exists as an
                    // EodUILobby.
                    EodUILobby _goodsUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if (_goodsUILobby != null)
                        _goodsUILobby.UpdateGoodsTween();
                }

                break;
            }
            case 4011:
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(373));
                break;
            }
        }
    }

    //======================================================================================================
    // 프리미엄
    //======================================================================================================
    //--------------------------------------------------
    private void SendNetworkEventBuyPremiumPackage()
    {
        // Same send flow, with protocol g05104 and no log line before sending.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // This handler's delegates take BuyPremiumPackage types, which match the two callbacks
        // below.
        buyPremiumPackageEvent = EodNetworkManager.Get.GetEventHandlerTest<BuyPremiumPackageEvent>(eProtocolCode.g05104_BuyPremiumPackage);
        buyPremiumPackageEvent.OnTransfer = OnTransferBuyPremiumPackage;
        buyPremiumPackageEvent.OnComplete = OnCompleteBuyPremiumPackage;
        buyPremiumPackageEvent.Transfer();
    }

    //--------------------------------------------------
    private void OnTransferBuyPremiumPackage(PelveBex.EvilOfDarkness.Protocol.Game.BuyPremiumPackage.Request request)
    {
        // If the registry load fails, no request field is set and the premium table is not read.
        CAutoLoginAccount accountInfo = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, accountInfo) == true)
        {
            request.authenticationNumber = ulong.Parse(accountInfo.strAutoLoginNumber);

            // productCode is taken from the row's own generalTypeCode rather than directly from
            // the field used to look up the row.
            PelveBex.EvilOfDarkness.GameDatascript.ShopPremiumPackage premiumPackage = EodGameDatascriptManager.Get.ShopPremiumPackageTable.GetData(generalTypeCode);
            request.productCode = premiumPackage.generalTypeCode;
            request.packageName = EodDataManager.Get.PackageName;
            request.orderNumber = string.Empty;
            request.purchaseToken = string.Empty;
            request.billingId = billingId;
            request.marketType = EodGameManager.Get.MarketType;

            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
            }
        }
    }

    //--------------------------------------------------
    private void OnCompleteBuyPremiumPackage(int result, PelveBex.EvilOfDarkness.Protocol.Game.BuyPremiumPackage.Response response)
    {
        // The waiting UI closes before the switch, for every result.
        EodLogManager.Get.LogToGUI("OnCompleteBuyPremiumPackage - result : " + result + ", response : " + response, this);
        EodUIManager.Get.RemoveWaitingUI();
        // Besides 0 and 4011, this switch has a default branch that only acts on 4006.
        switch (result)
        {
            case 0:
            {
                if (response != null)
                {
                    // Here the analytics call comes before the notices are applied and before any
                    // goods are credited.
                    PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    PelveBex.EvilOfDarkness.GameDatascript.ShopPremiumPackage package = EodGameDatascriptManager.Get.ShopPremiumPackageTable.GetData(generalTypeCode);

                    // GA Tracker Guild
                    AnalyticsManager.Instance.LogTransaction(package.productId,                                             // 상품ID
                                                             EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(package.nameTextKey),    // 상품 이름
                                                             billingId,                                                     // 주문ID
                                                             (double)package.price,                                          // 가격
                                                             (int)characterInfo.Level,                                       // 현재 유저 레별
                                                             (int)characterInfo.GuardianLevel);                              // 현재 수호대 레벨

                    // Server notices are stored on the character and pushed to the lobby.
                    characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                    characterInfo.noticeStateInfo.UpdateLobbyNotice();

                    // 아이템 지금
                    characterInfo.AddWorthesItemCount(package.product1TypeCode, package.product1Amount, false);
                    // Slots 1 and 2 are both credited by their own type codes with no zero or
                    // validity check. Slots 3 to 6 are only displayed.
                    characterInfo.AddWorthesItemCount(package.product2TypeCode, package.product2Amount, false);

                    // Slots whose code fails IsValid are left out of the popup list. A repeated
                    // valid code makes Add throw.
                    Dictionary<int, int> _dictReward = new Dictionary<int, int>();
                    if (GeneralTypeCode.IsValid(package.product1TypeCode))
                    {
                        _dictReward.Add(package.product1TypeCode, package.product1Amount);
                    }
                    if (GeneralTypeCode.IsValid(package.product2TypeCode))
                    {
                        _dictReward.Add(package.product2TypeCode, package.product2Amount);
                    }
                    if (GeneralTypeCode.IsValid(package.product3TypeCode))
                    {
                        _dictReward.Add(package.product3TypeCode, package.product3Amount);
                    }
                    if (GeneralTypeCode.IsValid(package.product4TypeCode))
                    {
                        _dictReward.Add(package.product4TypeCode, package.product4Amount);
                    }
                    if (GeneralTypeCode.IsValid(package.product5TypeCode))
                    {
                        _dictReward.Add(package.product5TypeCode, package.product5Amount);
                    }
                    if (GeneralTypeCode.IsValid(package.product6TypeCode))
                    {
                        _dictReward.Add(package.product6TypeCode, package.product6Amount);
                    }

                    // The popup appears only when the generated unit has the expected type. Its
                    // state is entered before it is shown.
                    EodUIGoodsShopReceivePopup gsrUI = EodUIManager.Get.GenerateUIUnit("GoodsShopReceivePopup") as EodUIGoodsShopReceivePopup;
                    if (gsrUI != null)
                    {
                        EodStateManager.Get.InState(eStatePosition.GoodsShopReceivePopup);
                        gsrUI.SetVisible(true);
                        gsrUI.SetEodUIGoodsShopReceivePopup(_dictReward, EodUIGoodsShopReceivePopup.eGoodsType.Package);
                    }

                    // The success message is shown even if the popup was not created.
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "상품지급이 완료되었습니다.\n보상 내역을 확인해주세요.", null, null, null);
                    // The lobby reference is taken before the premium code is recorded, but it is
                    // used only after that step.
                    EodUILobby _goodsUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;

                    // Records which premium package was bought, using the row's generalTypeCode.
                    // The 4006 branch below resets this value to 0.
                    EodDataManager.Get.CurrentBoughtPremiumPackage = package.generalTypeCode;

                    if (_goodsUILobby != null)
                        _goodsUILobby.UpdateGoodsTween();
                }

                break;
            }
            // Result 4011 shows text entry 373, and nothing changes.
            case 4011:
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(373));
                break;
            }
            // Only 4006 does anything here. Other unhandled codes leave state as it is, and the
            // waiting UI is already closed.
            default:
            {
                // Result 4006 shows text entry 211 and clears CurrentBoughtPremiumPackage to 0.
                if (result == 4006)
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    string textString = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(211);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, textString);
                    EodDataManager.Get.CurrentBoughtPremiumPackage = 0;
                }
                break;
            }
        }

    }

    //======================================================================================================
    // 이벤트 패키지
    //======================================================================================================
    //--------------------------------------------------
    private void SendNetworkEventBuyEventPakage()
    {
        // Same send flow, with protocol g05102 and no log line before sending.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // This handler's delegates take BuyEventPackage types.
        buyEventPackageEvent = EodNetworkManager.Get.GetEventHandlerTest<BuyEventPackageEvent>(eProtocolCode.g05102_BuyEventPackage);
        // The same names as in the common package path bind here to the BuyEventPackage overloads,
        // chosen by this handler's delegate types.
        buyEventPackageEvent.OnTransfer = OnTransferBuyEventPackage;
        buyEventPackageEvent.OnComplete = OnCompleteBuyEventPackage;
        buyEventPackageEvent.Transfer();
    }

    //--------------------------------------------------
    private void OnTransferBuyEventPackage(PelveBex.EvilOfDarkness.Protocol.Game.BuyEventPackage.Request request)
    {
        // If the registry load fails, the request is left unfilled and the event table is not
        // read.
        CAutoLoginAccount accountInfo = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, accountInfo) == true)
        {
            request.authenticationNumber = ulong.Parse(accountInfo.strAutoLoginNumber);

            // The ShopEventPackage row supplies productId, and productCode is not set on this
            // request.
            PelveBex.EvilOfDarkness.GameDatascript.ShopEventPackage shopEventPackage = EodGameDatascriptManager.Get.ShopEventPackageTable.GetData(generalTypeCode);

            request.marketType = EodGameManager.Get.MarketType;
            request.packageName = EodDataManager.Get.PackageName;
            // The order number and purchase token are empty, so billingId identifies the purchase.
            request.productId = shopEventPackage.productId;
            request.orderNumber = string.Empty;
            request.purchaseToken = string.Empty;
            request.billingId = billingId;

            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
            }
        }
    }

    //--------------------------------------------------
    private void OnCompleteBuyEventPackage(int result, PelveBex.EvilOfDarkness.Protocol.Game.BuyEventPackage.Response response)
    {
        // The log label stays as written. The waiting UI closes before the result is checked.
        EodLogManager.Get.LogToGUI("OnCompleteBuyLimitedPakage - result : " + result + ", response : " + response, this);
        EodUIManager.Get.RemoveWaitingUI();
        // Only 0 and 4011 are handled. Other codes end silently.
        switch (result)
        {
            case 0:
            {
                if (response != null)
                {
                    // Notices are stored and applied before the row is read. A null response with
                    // code 0 skips this whole block.
                    PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                    characterInfo.noticeStateInfo.UpdateLobbyNotice();

                    // The same generalTypeCode that selected productId for the request selects the
                    // row credited here.
                    PelveBex.EvilOfDarkness.GameDatascript.ShopEventPackage shopEventPackage = EodGameDatascriptManager.Get.ShopEventPackageTable.GetData(generalTypeCode);

                    // Slot 1 is added to the account-wide GameCashMoney rather than to the
                    // character, and only when its code is non-zero.
                    if (shopEventPackage.product1TypeCode != 0)
                    {
                        EodDataManager.Get.GameCashMoney += shopEventPackage.product1Amount;
                    }

                    // Slot 2 is credited to the character as Gold when its code is non-zero. Slots
                    // 3 to 6 are only displayed.
                    if (shopEventPackage.product2TypeCode != 0)
                    {
                        characterInfo.AddWorthesItemCount(eEquipType.Gold, shopEventPackage.product2Amount, false);
                    }

                    // GA Tracker Guild
                    AnalyticsManager.Instance.LogTransaction(shopEventPackage.productId,                                       // 상품ID
                                                             EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(shopEventPackage.nameTextKey),    // 상품 이름
                                                             billingId,                                                        // 주문ID
                                                             (double)shopEventPackage.price,                                    // 가격
                                                             (int)characterInfo.Level,                                          // 현재 유저 레별
                                                             (int)characterInfo.GuardianLevel);                                 // 현재 수호대 레벨

                    // Slots failing IsValid are skipped. Add throws ArgumentException if two valid
                    // slots share a type code.
                    Dictionary<int, int> _dictReward = new Dictionary<int, int>();
                    if (GeneralTypeCode.IsValid(shopEventPackage.product1TypeCode))
                    {
                        _dictReward.Add(shopEventPackage.product1TypeCode, shopEventPackage.product1Amount);
                    }
                    if (GeneralTypeCode.IsValid(shopEventPackage.product2TypeCode))
                    {
                        _dictReward.Add(shopEventPackage.product2TypeCode, shopEventPackage.product2Amount);
                    }
                    if (GeneralTypeCode.IsValid(shopEventPackage.product3TypeCode))
                    {
                        _dictReward.Add(shopEventPackage.product3TypeCode, shopEventPackage.product3Amount);
                    }
                    if (GeneralTypeCode.IsValid(shopEventPackage.product4TypeCode))
                    {
                        _dictReward.Add(shopEventPackage.product4TypeCode, shopEventPackage.product4Amount);
                    }
                    if (GeneralTypeCode.IsValid(shopEventPackage.product5TypeCode))
                    {
                        _dictReward.Add(shopEventPackage.product5TypeCode, shopEventPackage.product5Amount);
                    }
                    if (GeneralTypeCode.IsValid(shopEventPackage.product6TypeCode))
                    {
                        _dictReward.Add(shopEventPackage.product6TypeCode, shopEventPackage.product6Amount);
                    }

                    // The popup appears only if the generated unit has the expected type. The
                    // popup state is entered before it is shown.
                    EodUIGoodsShopReceivePopup gsrUI = EodUIManager.Get.GenerateUIUnit("GoodsShopReceivePopup") as EodUIGoodsShopReceivePopup;
                    if (gsrUI != null)
                    {
                        EodStateManager.Get.InState(eStatePosition.GoodsShopReceivePopup);
                        gsrUI.SetVisible(true);
                        gsrUI.SetEodUIGoodsShopReceivePopup(_dictReward, EodUIGoodsShopReceivePopup.eGoodsType.Package);
                    }

                    // The OK message follows whether or not the popup was created.
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "상품지급이 완료되었습니다.\n보상 내역을 확인해주세요.", null, null, null);

                    // Lobby goods refresh only when a Lobby unit exists.
                    EodUILobby _goodsUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if (_goodsUILobby != null)
                        _goodsUILobby.UpdateGoodsTween();
                }

                break;
            }

            // Result 4011 shows text entry 373, and nothing is credited.
            case 4011:
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(373));
                break;
            }
        }
    }
}
