/*
 * Debug panel with one button that asks the server to reset the selected character's shop purchase
 * counts. The button starts the request, and the transfer callback fills in the stored
 * authentication number and the character ID. On success, the local CurrentBoughtPremiumPackage
 * count is set to 0 to match.
 */
using PelveBex;
using UnityEngine;

using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;


public sealed class EodUICheatGoodsShop : MonoBehaviour
{
    #region Event

    private CheatResetShopBuyCountEvent cheatResetShopBuyCountEvent = null;

    #endregion

    #region GoodsShop
    
    public void OnClickReset()
    {
        SendNetworkCheatResetShopBuyCount();
    }
    
    private void SendNetworkCheatResetShopBuyCount()
    {
        // The waiting UI is removed in OnCompleteCheatResetShopBuyCount for any result.
        EodUIManager.Get.CreateWaitingUI(true, true, true);
        
        cheatResetShopBuyCountEvent = EodNetworkManager.Get.GetEventHandlerTest<CheatResetShopBuyCountEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CheatResetShopBuyCount);
        cheatResetShopBuyCountEvent.OnTransfer = OnTransferCheatResetShopBuyCount;
        cheatResetShopBuyCountEvent.OnComplete = OnCompleteCheatResetShopBuyCount;
        cheatResetShopBuyCountEvent.Transfer();
    }
    
    private void OnTransferCheatResetShopBuyCount(PelveBex.EvilOfDarkness.Protocol.Cheat.ResetShopBuyCount.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        // Nothing is filled in unless the auto-login account loads from storage.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
        {
            request.authenticationNumber = System.UInt64.Parse(autoLoginAccount.strAutoLoginNumber);
            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            
            request.characterId = characterInfo.CharacterID;
        }
    }

    private void OnCompleteCheatResetShopBuyCount(int result, PelveBex.EvilOfDarkness.Protocol.Cheat.ResetShopBuyCount.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.Success:
                // Only this count is cleared locally, and the response content is not read.
                EodDataManager.Get.CurrentBoughtPremiumPackage = 0;
                break;

            default:
                PelveBex.EvilOfDarkness.Result.Common.IsValid(result);
                break;
        }
    }
  
    #endregion
}
