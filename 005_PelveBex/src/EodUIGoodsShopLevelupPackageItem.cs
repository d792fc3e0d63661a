/*
 * Drives one reward slot of the level-up package screen. The slot holds a package table row and
 * starts with its reward button disabled. The parent screen switches it according to purchase
 * records and the selected character's level. Pressing the reward button sends a buy request with
 * this row's code and market type. On success the slot marks itself complete, opens the reward
 * popup and credits the first product locally.
 */
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.BuyLevelupPackage;
using PelveBex.EvilOfDarkness.Result;
using Result = PelveBex.EvilOfDarkness.Result;
using System.Collections.Generic;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public class EodUIGoodsShopLevelupPackageItem : MonoBehaviour
{
    public UILabel labelBtnReceive;
    public UISprite spriteRewardComplete;
    public UISprite spriteBtnInactive;
    public BoxCollider colliderBtnReward;

    /// <summary>
    /// Set by SetEodUIGoodsShopLevelupPackageItem; the compare and request methods read it, so
    /// setup must come first.
    /// </summary>
    private ShopLevelupPackage levelupPackageData;

    private BuyLevelupPackageEvent buyLevelupPackageEvent;

    private void Initialize()
    {
    }

    private void InitializeText()
    {
        labelBtnReceive.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21051);
    }

    /// <summary>
    /// A non-null row starts with the inactive sprite shown and the collider off, so the button
    /// gets no taps until CompareRewardLevelToCharacterLevel enables it.
    /// </summary>
    public void SetEodUIGoodsShopLevelupPackageItem(ShopLevelupPackage levelupPackageData)
    {
        Initialize();

        this.levelupPackageData = levelupPackageData;

        if(levelupPackageData != null)
        {
            spriteBtnInactive.gameObject.SetActive(true);
            colliderBtnReward.enabled = false;
        }
    }

    /// <summary>
    /// Only ever shows the complete mark, never hides it, so a slot stays marked once a matching
    /// code has been seen.
    /// </summary>
    public void ComparePurchaseRecords(int code)
    {
        if(levelupPackageData.generalTypeCode == code)
        {
            spriteRewardComplete.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The button is usable when the character's level is at least the row's required level. For
    /// example, with characterLv 30, level 29 keeps it disabled and level 30 enables it.
    /// </summary>
    public void CompareRewardLevelToCharacterLevel()
    {
        var character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if(levelupPackageData.characterLv > character.Level)
        {
            spriteBtnInactive.gameObject.SetActive(true);
            colliderBtnReward.enabled = false;
        }
        else
        {
            spriteBtnInactive.gameObject.SetActive(false);
            colliderBtnReward.enabled = true;
        }
    }

    /// <summary>
    /// A tap made with more than one finger is ignored.
    /// </summary>
    public void OnClickRewardGoods()
    {
        if (Input.touchCount > 1)
            return;

        SendNetworkEventBuyLevelupPackage();
    }

    /// <summary>
    /// The waiting UI is removed in OnCompleteBuyLevelupPackage, and the callbacks are attached
    /// before Transfer.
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
    /// Fields are set only when the auto-login account loads and a character is selected. The
    /// market type is the row's integer marketType cast to the enum.
    /// </summary>
    private void OnTransferBuyLevelupPackage(Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE))
        {
            request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);
            CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (character != null)
            {
                request.characterId = character.CharacterID;
                request.productCode = levelupPackageData.generalTypeCode;
                request.marketType = (eMarketType)levelupPackageData.marketType;
            }
                
        }
    }

    private void OnCompleteBuyLevelupPackage(int result, Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        switch (result)
        {
            case Success.COMMON:
                if (response != null)
                {
                    CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    character.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                    character.noticeStateInfo.UpdateLobbyNotice();

                    // Passing the row's own code always matches, so the slot shows its complete
                    // mark.
                    ComparePurchaseRecords(levelupPackageData.generalTypeCode);

                    // Up to five products with valid type codes; a repeated valid code makes
                    // Dictionary.Add throw.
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

                    EodUIGoodsShopReceivePopup popup = EodUIManager.Get.GenerateUIUnit("GoodsShopReceivePopup") as EodUIGoodsShopReceivePopup;
                    if(popup != null)
                    {
                        EodStateManager.Get.InState(eStatePosition.GoodsShopReceivePopup);
                        popup.SetVisible(true);
                        popup.SetEodUIGoodsShopReceivePopup(reward, EodUIGoodsShopReceivePopup.eGoodsType.Package);
                    }


                    // Of the five products, only product 1 is credited to the local item count.
                    character.AddWorthesItemCount(levelupPackageData.product1TypeCode, levelupPackageData.product1Amount, false);

                    EodUILobby ui = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if (ui != null)
                    {
                        ui.UpdateGoodsTween();
                    }
                }
                break;
            default:
                if (Result.Common.IsValid(result))
                {

                }
                break;
        }
    }
}
