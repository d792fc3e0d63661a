/*
 * Runs the companion-piece shop tab. On its first show it asks the server for the shop, builds one
 * product slot per known product code and starts a countdown label; later shows only restart the
 * countdown. Refresh asks the player to confirm a gem price, sends ResetShopServantPiece, deducts
 * the gems locally and rewrites the existing slots in place. Both replies set EodGameManager's
 * server time and store refreshedCountByGem, which sets the next refresh price. Each slot receives
 * one bit of eShopSlotType, counting down from 128, along with the whole isBought value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

using PelveBex.EvilOfDarkness.Result;
using static PelveBex.EvilOfDarkness.Protocol.Game.OpenShopServantPiece;
using OpenShopServantPiece = PelveBex.EvilOfDarkness.Protocol.Game.OpenShopServantPiece;
using static PelveBex.EvilOfDarkness.Protocol.Game.ResetShopServantPiece;
using ResetShopServantPiece = PelveBex.EvilOfDarkness.Protocol.Game.ResetShopServantPiece;

public sealed class EodUIServantRootWindowPieceStore : MonoBehaviour
{
    public UILabel  labelAutoUpdateTime;
    public UILabel  labelBtnRefresh;
    public UITable  tableProducts;

    /// <summary>
    /// Set only after a successful creation. It decides whether showing the tab requests the shop
    /// again.
    /// </summary>
    private bool isProductsCreate = false;

    /// <summary>
    /// The refresh price is 30 × (count + 1): a count of 2 costs 90 gems.
    /// </summary>
    private int responseRefreshedCountByGem;
    private System.DateTime responseRefreshedDatetime;

    /// <summary>
    /// Slots are kept in creation order, and a refresh matches them to productCodes by position.
    /// </summary>
    private List<EodUIServantPieceStoreProduct> servantPieceProducts = new List<EodUIServantPieceStoreProduct>();

    private OpenShopServantPieceEvent   openShopServantPieceEvent;
    private ResetShopServantPieceEvent  resetShopServantPieceEvent;

    private void Awake() {
    }

    private void Start() {
    }

    private void Update() {  
    }

    private void Initialize() {
        InitializeText();
    }

    private void InitializeText() {
        labelBtnRefresh.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57063);
    }

    /// <summary>
    /// The object is activated before Initialize sets the refresh label.
    /// </summary>
    public void SetEodUIServantRootWindowPieceStore(bool activeValue) {
        gameObject.SetActive(activeValue);
        Initialize();

        if (activeValue) {
            if (isProductsCreate == false) {
                SendNetworkEventOpenShopServantPiece();
            }
            else {
                SetAutoUpdateTime(responseRefreshedDatetime);
            }
        }
        else {
        }
    }

    /// <summary>
    /// The prefab is fetched once and instantiated per product. Codes with no table row are skipped
    /// without using up a bit, so bits follow the slots created rather than the codes. Example: for
    /// codes [a, unknown, c], a gets 128 and c gets 64.
    /// </summary>
    private void CreateServantPieceProducts(int[] productCodes, int isBought) {
        if (productCodes == null) {
            return;
        }

        GameObject rootWindow = EodUIManager.Get.CreateSubUI("ServantPieceStoreProduct");
        if (rootWindow == null) {
            return;
        }

        // The bits run 128, 64, 32, 16, 8, 4, 2, 1; a ninth slot would get 0.
        int isBoughtValue = 128;
        foreach (int productCode in productCodes) {
            ServantPieceStoreProduct servantPieceStoreProductData = EodGameDatascriptManager.Get.ServantPieceStoreProductTable.GetData(productCode);
            if (servantPieceStoreProductData != null) {
                GameObject ui = NGUITools.AddChild(tableProducts.gameObject, rootWindow);
                EodUIServantPieceStoreProduct servantPieceStoreProduct = ui.GetComponent<EodUIServantPieceStoreProduct>();
                servantPieceStoreProduct.SetEodUIServantPieceStoreProduct(servantPieceStoreProductData.generalTypeCode, (eShopSlotType)isBoughtValue, isBought);

                isBoughtValue = isBoughtValue >> 1;

                servantPieceProducts.Add(servantPieceStoreProduct);
            }
        }

        tableProducts.repositionNow = true;
        isProductsCreate = true;
    }

    private void RefreshServantPieceProducts(int[] productCodes, int isBought) {
        if (productCodes == null) {
            return;
        }

        // Refresh starts at 128, as in creation, so each slot gets the same bit it was given at
        // creation.
        int isBoughtValue = 128;
        // Loops over the existing slots and indexes productCodes[i], so the array needs at least
        // as many entries as there are slots.
        for (int i = 0; i < servantPieceProducts.Count; ++i) {
            ServantPieceStoreProduct servantPieceStoreProductData = EodGameDatascriptManager.Get.ServantPieceStoreProductTable.GetData(productCodes[i]);
            if (servantPieceStoreProductData != null) {
                servantPieceProducts[i].SetEodUIServantPieceStoreProduct(servantPieceStoreProductData.generalTypeCode, (eShopSlotType)isBoughtValue, isBought);
                isBoughtValue = isBoughtValue >> 1;
            }
        }

        tableProducts.repositionNow = true;
    }

    private void SetAutoUpdateTime(System.DateTime refreshedDatetime) {
        // Each call starts another countdown coroutine.
        StartCoroutine(SetEverySecondUpdate(new System.DateTime()));
    }

    /// <summary>
    /// Counts down to local midnight by server time. At 22:15:30 the label shows 01:44:30; at
    /// second 0 the seconds part shows 60. Negative parts are clamped to 0. Each step waits one
    /// second and then yields a new enumerator, which Unity runs as a nested coroutine.
    /// </summary>
    private IEnumerator SetEverySecondUpdate(System.DateTime delayTime) {
        System.DateTime currentTime = EodGameManager.Get.ServerdateTime.ToLocalTime();

        int hours = 23 - currentTime.Hour;
        int minutes = 59 - currentTime.Minute;
        int seconds = 60 - currentTime.Second;

        hours = hours > 0 ? hours : 0;
        minutes = minutes > 0 ? minutes : 0;
        seconds = seconds > 0 ? seconds : 0;

        // {0:0#} pads each part to two digits, so 1 shows as 01.
        labelAutoUpdateTime.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57064) + string.Format(" {0:0#}:{1:0#}:{2:0#}", hours, minutes, seconds);
        if (hours + minutes + seconds == 0) {
            yield break;
        }
        else {
            yield return new WaitForSeconds(1);
            yield return SetEverySecondUpdate(delayTime);
        }
    }

    /// <summary>
    /// Confirming calls SendNetworkEventResetShopServantPiece. The price uses the count stored from
    /// the last reply.
    /// </summary>
    public void OnClickRefresh() {
        EodStateManager.Get.InState(eStatePosition.ConsnumMessage);

        string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(254);
        EodUIConsumeMessage.Get.SetText(eEquipType.Jewel, 30 * (responseRefreshedCountByGem+1), message, SendNetworkEventResetShopServantPiece, null);
    }

    private void SendNetworkEventOpenShopServantPiece() {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        openShopServantPieceEvent = EodNetworkManager.Get.GetEventHandlerTest<OpenShopServantPieceEvent>(eProtocolCode.OpenShopServantPiece);
        openShopServantPieceEvent.OnTransfer = OnTransferOpenShopServantPiece;
        openShopServantPieceEvent.OnComplete = OnCompleteOpenShopServantPiece;
        openShopServantPieceEvent.Transfer();
    }

    private void OnTransferOpenShopServantPiece(OpenShopServantPiece.Request request) {
        CAutoLoginAccount autoLoginData = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginData, eClass.None)) {
            request.authenticationNumber = ulong.Parse(autoLoginData.strAutoLoginNumber);

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null) {
                request.characterId = characterInfo.CharacterID;
            }
        }
        else {
        }
    }

    private void OnCompleteOpenShopServantPiece(int result, OpenShopServantPiece.Response response) {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result) {
            case eGameResultCode.GAME_SUCCESS:
                if (response != null) {
                    // Server time is updated before the countdown starts, so the first label reads
                    // the new time.
                    EodGameManager.Get.ServerdateTime = response.nowTime;
                    CreateServantPieceProducts(response.shopServantPiece.productList, response.shopServantPiece.isBought);

                    SetAutoUpdateTime(response.shopServantPiece.refreshedDatetime);
                    responseRefreshedCountByGem = response.shopServantPiece.refreshedCountByGem;
                }
                break;
            default:
                if (Common.IsValid(result)) {

                }
                break;
        }
    }

    private void SendNetworkEventResetShopServantPiece() {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        resetShopServantPieceEvent = EodNetworkManager.Get.GetEventHandlerTest<ResetShopServantPieceEvent>(eProtocolCode.ResetShopServantPiece);
        resetShopServantPieceEvent.OnTransfer = OnTransferResetShopServantPiece;
        resetShopServantPieceEvent.OnComplete = OnCompleteResetShopServantPiece;
        resetShopServantPieceEvent.Transfer();
    }

    private void OnTransferResetShopServantPiece(ResetShopServantPiece.Request request) {
        CAutoLoginAccount autoLoginData = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginData, eClass.None)) {
            request.authenticationNumber = ulong.Parse(autoLoginData.strAutoLoginNumber);

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null) {
                request.characterId = characterInfo.CharacterID;
            }
        }
        else {
        }
    }

    private void OnCompleteResetShopServantPiece(int result, ResetShopServantPiece.Response response) {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result) {
            case eGameResultCode.GAME_SUCCESS:
                if (response != null) {
                    CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    // Deducts the price shown in the confirmation. This must run before
                    // refreshedCountByGem is overwritten below, or the amount would use the new
                    // count.
                    characterInfo.AddWorthesItemCount(eEquipType.Jewel, -30 * (responseRefreshedCountByGem + 1), false);
                    AnalyticsManager.Instance.LogGemToResetSuggestShop(30 * (responseRefreshedCountByGem + 1), (int)characterInfo.Level, (int)characterInfo.GuardianLevel);

                    // The lobby goods display animates only if a Lobby UI unit exists and is an
                    // EodUILobby.
                    EodUILobby lobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if (lobbyUI != null) {
                        lobbyUI.UpdateGoodsTween();
                    }

                    EodGameManager.Get.ServerdateTime = response.nowTime;
                    // Rewrites the existing slots in place; no new slots are created on a reset.
                    RefreshServantPieceProducts(response.shopServantPiece.productList, response.shopServantPiece.isBought);

                    responseRefreshedCountByGem = response.shopServantPiece.refreshedCountByGem;
                }
                break;
            default:
                if (Common.IsValid(result)) {

                }
                break;
        }
    }
}
