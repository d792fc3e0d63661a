/*
 * Announces a monthly worth-item reward and hands it over when closed. Making the popup visible
 * fills the title, the button and two texts formatted with EodDataManager's AddMonthlyReward and
 * RemainMonthlyRewardCount. OnClose credits that reward to the current character and opens the
 * receive popup in Worth mode listing it. It then removes this popup.
 */
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("EvilOfDarkness/UI/Sub/EodRemainMonthlyPopup")]
public class EodUIRemainMonthlyPopup : EodUIBase
{
    public UILabel labelTitleName;
    public UILabel labelRemainMonthlyDesc;
    public UILabel labelRemainAmount;
    public UILabel labelBtnOK;

    #region EodUIBase override

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible)
        {
            Initialize();
        }
    }

    #endregion

    private void Initialize()
    {
        SetText();
    }

    private void SetText()
    {
        labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCommon.TEXT_WORTHITEM_MONTHLYPOPUP_TITLE);
        labelBtnOK.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCommon.TEXT_BTN_OK);
        labelRemainMonthlyDesc.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCommon.TEXT_WORTHITEM_MONTHLYPOPUP_DESC), EodDataManager.Get.AddMonthlyReward);
        labelRemainAmount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCommon.TEXT_WORTHITEM_MONTHLYPOPUP_REMAIN), EodDataManager.Get.RemainMonthlyRewardCount);
    }

    public void OnClickOK()
    {
        // OK only pops the UI state; the reward is credited in OnClose.
        if(Input.touchCount >1)
        {
            return;
        }

        EodStateManager.Get.OutState();
    }

    public void OnClose()
    {
        PelveBex.EvilOfDarkness.Data.CharacterInfo info = EodDataManager.Get.GetCharacterInfo();
        if (info != null)
        {
            // Adds the reward to the character's Skill37 worth count and refreshes the goods
            // tween; with no character info this is skipped, but the receive popup still opens.
            info.AddWorthesItemCount(eEquipType.Skill37, EodDataManager.Get.AddMonthlyReward, false);
            EodDataManager.Get.UpdateWorthesTween();
        }

        Dictionary<int, int> receiveItem = new Dictionary<int, int>();

        // The reward is listed under the item's generalTypeCode; if no Skill37 item is found the
        // map stays empty and the receive popup lists nothing.
        Item temp = EodGameDatascriptManager.Get.ItemTable.GetItemType(eEquipType.Skill37);
        if (temp != null)
        {
            receiveItem.Add(temp.generalTypeCode, EodDataManager.Get.AddMonthlyReward);
        }

        EodUIGoodsShopReceivePopup popup = EodUIManager.Get.GenerateUIUnit("GoodsShopReceivePopup") as EodUIGoodsShopReceivePopup;
        if(popup != null)
        {
            // The receive popup's state is entered before it is shown and filled, and this popup
            // is removed last.
            EodStateManager.Get.InState(eStatePosition.GoodsShopReceivePopup);
            popup.SetVisible(true);
            popup.SetEodUIGoodsShopReceivePopup(receiveItem, EodUIGoodsShopReceivePopup.eGoodsType.Worth);
        }
        
        EodUIManager.Get.RemoveUI("RemainMonthlyPopup");
    }
}
