/*
 * Builds and runs a tabbed goods shop screen. When shown, it hides the lobby UI, fills one grid
 * per tab with item slots built from the shop data tables, and asks the server for purchase
 * counts. The screen stays at alpha 0 until the request's post-transfer callback sets it back to
 * 1. The response is passed to every slot and to the event package popup if it exists, and certain
 * gacha and admission records are stored on the data manager. The free gacha and free admission
 * notice marks are then recomputed. SetGoodsType switches tabs at the end of the frame and, for
 * the package tab, may open the event and limited package popups unless the player has hidden them
 * for the current weekday.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

public sealed class EodUIGoodsShop : EodUIBase
{
    /// <summary>
    /// The numeric values index both toogleGoods and groupList, so this order must match the order
    /// of the toggles and grids set in the inspector. Cash, GreenGem and RainbowGem get no slots in
    /// CreateGoodsSlot.
    /// </summary>
    public enum eGoodsType : int
    {
        Package = 0,
        Equipment,
        Runestone,
        Gem,
        Gold,
        Admission,
        Ruby,
        Other,
        GuildCoin,
        Cash,
        GreenGem,
        RainbowGem,
    }

    /// <summary>
    /// Indexed by (int)eGoodsType in TranslateToggleState.
    /// </summary>
    public List<UIToggle> toogleGoods;
    /// <summary>
    /// One grid per goods type, indexed by (int)eGoodsType, and CreateGoodsSlot parents each type's
    /// slots under its grid.
    /// </summary>
    public List<UIGrid> groupList;
    public UILabel labelBtnBackKey;

    public UILabel labelPackageTab;
    public UILabel labelGachaTab;
    public UILabel labelGemTab;
    public UILabel labelGoldTab;
    public UILabel labelAdmissionTab;
    public UILabel labelOtherTab;
    public UITable tableToggles;

    /// <summary>
    /// Every slot created across all tabs, in creation order. Purchase counts and notice checks
    /// reach slots only by scanning this list.
    /// </summary>
    private List<EodUIGoodsShopItem> goodsItems = new List<EodUIGoodsShopItem>();
    /// <summary>
    /// Set only inside RefreshNoticeMark, so it stays null until a successful response has been
    /// processed, and GoodsShopBack then skips closing notices.
    /// </summary>
    private EodUIGoodsShopNoticeStates noticeStates;
    private GetShopBuyCountsEvent getShopBuyCountsEvent;
    /// <summary>
    /// False from the moment the purchase count request is sent until
    /// OnPostTransferGetShopBuyCounts runs.
    /// </summary>
    public bool IsGetShopBuyCountsComplete { get; set; }

    /// <summary>
    /// Setup runs only when the shop is shown, not when it is hidden.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if(visible == true)
            Initialize();
    }

    void Initialize()
    {
        // The shop stays invisible at alpha 0 until OnPostTransferGetShopBuyCounts restores alpha
        // 1, so slots are not seen before their purchase counts arrive.
        SetAlpha(0f);
        InitializeText();

        // If no "Lobby" unit exists, or it is not an EodUILobby, the cast yields null and the
        // lobby is left as it is.
        EodUILobby tmpEodUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
        if(tmpEodUILobby != null)
            tmpEodUILobby.VisibleStateLobbyUI(false);
       
        // Slots must exist before the request is sent, because the response handler writes counts
        // into goodsItems.
        CreateGoodsSlot();
        SendNetworkEventGetShopBuyCounts();
    }

    void InitializeText()
    {
        labelBtnBackKey.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21025);

        labelPackageTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21243);
        labelGachaTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21244);
        labelGemTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21245);
        labelGoldTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21001);
        labelAdmissionTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(138506);
        labelOtherTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21425);
    }

    /// <summary>
    /// Builds a notice mask, adding flag 0x2 when any gacha slot currently allows a free draw and
    /// 0x4 when any admission slot does. With no qualifying slot the mask stays 0, and the result
    /// is handed to the notice component.
    /// </summary>
    public void RefreshNoticeMark()
    {
        // Looked up on this GameObject on every call. Without the component, nothing is checked or
        // sent.
        noticeStates = GetComponent<EodUIGoodsShopNoticeStates>();

        uint noticeIndex = 0;
        if (noticeStates != null)
        {
            List<EodUIGoodsShopItem> freeGaChaItems = goodsItems.FindAll(delegate (EodUIGoodsShopItem target) {
                return target.ShopGachaData != null;
            });
            if (freeGaChaItems != null)
            {
                // Each gacha slot re-evaluates its free state before the Exists check reads
                // IsFreeGachaEnable.
                foreach (var Item in freeGaChaItems)
                    Item.CheckFreeGachaEnable();
                bool bIsEnable = freeGaChaItems.Exists(delegate (EodUIGoodsShopItem target) {
                    return target.IsFreeGachaEnable == true;
                });
                if (bIsEnable == true)
                    noticeIndex = PelveBex.BitField.Add(noticeIndex, 0x00000002);
            }

            List<EodUIGoodsShopItem> freeAdmittionItems = goodsItems.FindAll(delegate (EodUIGoodsShopItem target) {
                return target.ShopAdmissionData != null;
            });
            if (freeAdmittionItems != null)
            {
                // Admission slots refresh their own state before the flag is read below.
                foreach (var Item in freeAdmittionItems)
                    Item.CheckFreeAdmissionEnable();
                bool bIsEnable = freeAdmittionItems.Exists(delegate (EodUIGoodsShopItem target) {
                    return target.IsFreeGachaEnable == true;
                });
                if (bIsEnable == true)
                    noticeIndex = PelveBex.BitField.Add(noticeIndex, 0x00000004);
            }

            noticeStates.SetEodUIGoodsShopNoticeStates(noticeIndex);
        }
    }

    /// <summary>
    /// For the package tab, the popups are skipped while the current quest is of type
    /// ParticularGoodsPurchase. Other tabs only switch the toggle.
    /// </summary>
    public void SetGoodsType(eGoodsType goodsType)
    {
        if (goodsType == eGoodsType.Package)
        {
            if (EodQuestManager.Get.QuestUnitData == null || EodQuestManager.Get.QuestUnitData.questType != eQuestKindType.ParticularGoodsPurchase)
            {
                LoadEventPackage();
                LoadLimitedPackage();
            }
        }
        StartCoroutine(TranslateToggleState(goodsType));
    }

    IEnumerator TranslateToggleState(eGoodsType goodsType)
    {
        // The toggle is turned on only at the end of the current frame. goodsType indexes
        // toogleGoods, so a value past the list's end throws here.
        yield return new WaitForEndOfFrame();
        toogleGoods[(int)goodsType].value = true;
    }

    /// <summary>
    /// Opens the limited package popup only when a first gem charge row exists, the player has not
    /// hidden it for today's weekday, and the row's isPopupShow is set.
    /// </summary>
    private void LoadLimitedPackage()
    {
        PelveBex.EvilOfDarkness.GameDatascript.ShopGemCharge tmpShopGemCharge = EodGameDatascriptManager.Get.ShopGemChargeTable.GetDataFirst();
        //잼상품 테이블에서 첫번째 항목만 팝업관련 적용한다
        if (tmpShopGemCharge != null && CheckdayOfWeekLimitedPackage() == false && tmpShopGemCharge.isPopupShow == true)
        {
            // The state is entered before the popup is generated, and the popup is then shown with
            // its hide checkbox visible.
            EodStateManager.Get.InState(eStatePosition.GoodsShopLimitedPackage);

            EodUIGoodsShopLimitedPackage EodUIPackage = EodUIManager.Get.GenerateUIUnit("GoodsShopLimitedPackage", null) as EodUIGoodsShopLimitedPackage;
            if (EodUIPackage != null)
            {
                EodUIPackage.SetVisible(true);
                EodUIPackage.SetVisibleCheckboxState(true);
            }
        }
    }

    /// <summary>
    /// The weekday check runs first. It can delete a stale registry entry even when the table has
    /// no rows.
    /// </summary>
    private void LoadEventPackage()
    {
        if (CheckdayOfWeekEventPackage() == false)
        {            
            PelveBex.EvilOfDarkness.GameDatascript.ShopEventPackage tmpShopEventPackage = EodGameDatascriptManager.Get.ShopEventPackageTable.GetDataFirst();
            //이벤트패키지테이블에서 첫번째 항목만 팝업관련 적용한다
            if (tmpShopEventPackage != null && tmpShopEventPackage.isPopupShow == true)
            {
                EodStateManager.Get.InState(eStatePosition.GoodsShopEventPackage);
                EodUIManager.Get.SetVisible("GoodsShopEventPackage", true);
            }
        }
    }

    /// <summary>
    /// Reads every shop table and creates slots in tab order. Equipment, Runestone, Ruby and Other
    /// all come from the gacha table, split by display type.
    /// </summary>
    void CreateGoodsSlot()
    {
        List<PelveBex.EvilOfDarkness.GameDatascript.ShopPackage> shopPackageList = EodGameDatascriptManager.Get.ShopPackageTable.GetDataList();
        List<PelveBex.EvilOfDarkness.GameDatascript.ShopGacha> shoEquipGachaList = EodGameDatascriptManager.Get.ShopGachaTable.GetDataByDisplayType(eShopGachaDisplayType.Equipment);
        List<PelveBex.EvilOfDarkness.GameDatascript.ShopGacha> shopRuneStoneGachaList = EodGameDatascriptManager.Get.ShopGachaTable.GetDataByDisplayType(eShopGachaDisplayType.RuneStone);
        List<PelveBex.EvilOfDarkness.GameDatascript.ShopGemCharge> shopGemChargeList = EodGameDatascriptManager.Get.ShopGemChargeTable.GetDataList();
        List<PelveBex.EvilOfDarkness.GameDatascript.ShopGoldExchange> shopGoldExchangeList = EodGameDatascriptManager.Get.ShopGoldExchangeTable.GetDataList();
        List<PelveBex.EvilOfDarkness.GameDatascript.ShopAdmissionBuy> shopAdmissionBuyList = EodGameDatascriptManager.Get.ShopAdmissionBuyTable.GetDataList();
        List<PelveBex.EvilOfDarkness.GameDatascript.ShopGacha> shopRubyGachaList = EodGameDatascriptManager.Get.ShopGachaTable.GetDataByDisplayType(eShopGachaDisplayType.Ruby);
        List<PelveBex.EvilOfDarkness.GameDatascript.ShopGacha> shopSpecialGachaList = EodGameDatascriptManager.Get.ShopGachaTable.GetDataByDisplayType(eShopGachaDisplayType.Special);
        List<PelveBex.EvilOfDarkness.GameDatascript.ShopGuild> shopGuildCoinList = EodGameDatascriptManager.Get.ShopGuildTable.GetDataList();

        CreateGoodsSlot(eGoodsType.Package, shopPackageList);
        CreateGoodsSlot(eGoodsType.Equipment, shoEquipGachaList);
        CreateGoodsSlot(eGoodsType.Runestone, shopRuneStoneGachaList);
        CreateGoodsSlot(eGoodsType.Gem, shopGemChargeList);
        CreateGoodsSlot(eGoodsType.Gold, shopGoldExchangeList);
        CreateGoodsSlot(eGoodsType.Admission, shopAdmissionBuyList);
        CreateGoodsSlot(eGoodsType.Ruby, shopRubyGachaList);
        CreateGoodsSlot(eGoodsType.Other, shopSpecialGachaList);
        CreateGoodsSlot(eGoodsType.GuildCoin, shopGuildCoinList);
    }

    /// <summary>
    /// T is the row type of the table feeding this tab, and each row is passed with the owning shop
    /// and tab type to the slot. A null prefab leaves the tab empty, and a null datas list throws
    /// in foreach.
    /// </summary>
    void CreateGoodsSlot<T>(eGoodsType goodsType, List<T> datas)
    {
        GameObject goodsPrefab = EodUIManager.Get.CreateSubUI("GoodsShopItem");
        if (goodsPrefab == null)
            return;

        foreach (var item in datas)
        {
            GameObject resultObj = NGUITools.AddChild(groupList[(int)goodsType].gameObject, goodsPrefab);
            EodUIGoodsShopItem goodsItem = resultObj.GetComponent<EodUIGoodsShopItem>();
            goodsItem.SetEodUIGoodsShopItem(this, item, goodsType);
            goodsItems.Add(goodsItem);
        }
        // Set once after all children are added, so the grid lays out the new slots together.
        groupList[(int)goodsType].repositionNow = true;
    }

    /// <summary>
    /// Only leaves the current state. Closing notices and removing the shop UI are done in
    /// GoodsShopBack.
    /// </summary>
    public void OnClickGoToBack() {
        EodStateManager.Get.OutState();
    }

    public void GoodsShopBack()
    {
        // noticeStates is null if no response has been processed yet.
        if (noticeStates != null)
            noticeStates.CloseGoodsShop();
        EodUIManager.Get.RemoveUI("GoodsShop");
    }

    /// <summary>
    /// Shows the waiting UI, clears the completion flag, wires the three callbacks and then sends.
    /// The callbacks must be assigned before Transfer is called.
    /// </summary>
    public void SendNetworkEventGetShopBuyCounts()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        IsGetShopBuyCountsComplete = false;

        getShopBuyCountsEvent = EodNetworkManager.Get.GetEventHandlerTest<GetShopBuyCountsEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GetShopBuyCounts);

        getShopBuyCountsEvent.OnTransfer = OnTransferGetShopBuyCounts;
        getShopBuyCountsEvent.OnComplete = OnCompleteGetShopBuyCounts;
        getShopBuyCountsEvent.OnPostTransfer = OnPostTransferGetShopBuyCounts;

        getShopBuyCountsEvent.Transfer();
    }

    /// <summary>
    /// Fills the request from the saved auto-login data. ulong.Parse throws if the stored number is
    /// not numeric, and characterId keeps its default when no character info is found.
    /// </summary>
    void OnTransferGetShopBuyCounts(PelveBex.EvilOfDarkness.Protocol.Game.GetShopBuyCounts.Request request)
    {
        CAutoLoginAccount tmpAutoLogin = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, tmpAutoLogin) == true)
        {
            request.authenticationNumber = ulong.Parse(tmpAutoLogin.strAutoLoginNumber);
            PelveBex.EvilOfDarkness.Data.CharacterInfo tmpCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (tmpCharacterInfo != null)
                request.characterId = tmpCharacterInfo.CharacterID;
        }
        else
        {
            // When the login data cannot be loaded, the request fields are left unset and only
            // this log line is written.
            Debug.Log("OnTransferGetShopBuyCounts - Failed to Load AutoLogin Info ");
        }
    }

    void OnCompleteGetShopBuyCounts(int result, PelveBex.EvilOfDarkness.Protocol.Game.GetShopBuyCounts.Response response)
    {
        // The waiting UI is removed for every result code.
        EodUIManager.Get.RemoveWaitingUI();

        // Only result 0 with a non-null response is processed, and other codes fall through doing
        // nothing.
        switch (result)
        {
            case 0:
                {
                    if (response != null)
                    {
                        // Stores the server's current time on the game manager before the purchase
                        // records are handled.
                        EodGameManager.Get.ServerdateTime = response.nowTime;

                        System.Text.StringBuilder buildLogResult = new System.Text.StringBuilder();

                        if (response.shopBuyCounts != null)
                        {
                            // Looked up once per response. It is null when the event package popup
                            // has not been created, and that popup is then not updated.
                            EodUIGoodsShopEventPackage tmpEodUIGoodsShopEventPackage = EodUIManager.Get.GetUIUnit("GoodsShopEventPackage") as EodUIGoodsShopEventPackage;

                            foreach (ShopBuyCount data in response.shopBuyCounts)
                            {
                                buildLogResult.AppendLine("data.productCode : " + data.productCode);
                                buildLogResult.AppendLine("data.count : " + data.count);
                                buildLogResult.AppendLine("data.purchasedDatetime : " + data.purchasedDateTime);
                                buildLogResult.AppendLine("================================");

                                PelveBex.EvilOfDarkness.GameDatascript.ShopGacha tmpShopGachaData = EodGameDatascriptManager.Get.ShopGachaTable.GetData(data.productCode);
                                if (tmpShopGachaData != null)
                                {
                                    // A gacha row is classified by freeGachaMaxCount: 5 goes to
                                    // normalGachaRecord, 1 to specialGachaRecord, and any other
                                    // value is not recorded.
                                    if (tmpShopGachaData.freeGachaMaxCount == 5) //노말 용자
                                        EodDataManager.Get.normalGachaRecord = data;
                                    if (tmpShopGachaData.freeGachaMaxCount == 1) //스페셜 용자
                                        EodDataManager.Get.specialGachaRecord = data;
                                }

                                // The same product code is also looked up in the admission table.
                                // Any row with freeGachaMaxCount above 0 becomes
                                // freeAdmissionRecord, so a later such entry overwrites an earlier
                                // one.
                                PelveBex.EvilOfDarkness.GameDatascript.ShopAdmissionBuy tmpShopAdmissionData = EodGameDatascriptManager.Get.ShopAdmissionBuyTable.GetData(data.productCode);
                                if (tmpShopAdmissionData != null && tmpShopAdmissionData.freeGachaMaxCount > 0)
                                    EodDataManager.Get.freeAdmissionRecord = data;

                                // Each record is offered to every slot along with its product
                                // code, and matching is left to SetPurchaseCount. Ten records and
                                // forty slots give four hundred calls.
                                goodsItems.ForEach(delegate (EodUIGoodsShopItem target) {
                                    target.SetPurchaseCount(data.productCode, data);
                                });

                                if(tmpEodUIGoodsShopEventPackage != null)
                                    tmpEodUIGoodsShopEventPackage.FindPackageItem(data);
                            }
                        }
                        else
                        {
                            Debug.Log("OnCompleteGetShopBuyCounts - response.shopBuyCounts = null");
                        }
                        // Runs even when shopBuyCounts is null, and after all counts are applied,
                        // so the notice marks use the latest slot data.
                        RefreshNoticeMark();
                    }
                    else
                    {
                        Debug.Log("OnCompleteGetShopBuyCounts - response = null");
                    }
                }
                break;
            default:
                break;
        }
    }

    void OnPostTransferGetShopBuyCounts()
    {
        // Marks the request finished and reveals the shop hidden in Initialize.
        IsGetShopBuyCountsComplete = true;
        SetAlpha(1f);
    }

    /// <summary>
    /// Returns true only when a saved entry exists, its flag is set, and its weekday name equals
    /// today's. A saved "Monday" checked on a Tuesday returns false and deletes the entry, so the
    /// popup shows again. Matching is by weekday name alone, so the same weekday a week later still
    /// counts as hidden.
    /// </summary>
    public bool CheckdayOfWeekEventPackage()
    {
        bool checkDayofWeek = false;
        System.DayOfWeek dayOfWeekCurrent = EodGameManager.Get.GetDayOfWeek();

        CDayOfWeek tmpDayOfWeek = new CDayOfWeek();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eTodayStopShowEventPackage, tmpDayOfWeek) == true)
        {
            checkDayofWeek = tmpDayOfWeek.checkDayStopShow;
            if (checkDayofWeek == true)
            {
                if (dayOfWeekCurrent.ToString() != tmpDayOfWeek.dayOfWeek)
                {
                    checkDayofWeek = false;
                    EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eTodayStopShowEventPackage, tmpDayOfWeek);
                }
                else
                {
                    checkDayofWeek = true;
                }
            }
            else
            {
                checkDayofWeek = false;
            }
        }
        else
        {
            checkDayofWeek = false;
        }

        return checkDayofWeek;
    }

    /// <summary>
    /// Same rule as CheckdayOfWeekEventPackage, applied to the limited package registry key.
    /// </summary>
    public bool CheckdayOfWeekLimitedPackage()
    {
        bool checkDayofWeek = false;
        System.DayOfWeek dayOfWeekCurrent = EodGameManager.Get.GetDayOfWeek();

        CDayOfWeek tmpDayOfWeek = new CDayOfWeek();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eTodayStopShowLimitedPackage, tmpDayOfWeek) == true)
        {
            checkDayofWeek = tmpDayOfWeek.checkDayStopShow;
            if (checkDayofWeek == true)
            {
                if (dayOfWeekCurrent.ToString() != tmpDayOfWeek.dayOfWeek)
                {
                    checkDayofWeek = false;
                    EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eTodayStopShowLimitedPackage, tmpDayOfWeek);
                }
                else
                {
                    checkDayofWeek = true;
                }
            }
            else
            {
                checkDayofWeek = false;
            }
        }
        else
        {
            checkDayofWeek = false;
        }

        return checkDayofWeek;
    }
}
