/*
 * Lists the items the player received as one icon per entry under a UITable. The caller makes the
 * popup visible and then calls SetEodUIGoodsShopReceivePopup with a map whose keys and values go
 * to each icon. The goods type only selects the tip text. OnClickOK leaves the UI state through
 * EodStateManager.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("EvilOfDarkness/UI/Sub/EodUIGoodsShopReceivePopup")]
public sealed class EodUIGoodsShopReceivePopup : EodUIBase
{
    public enum eGoodsType
    {
        None,
        Package,
        Worth
    }

    public UITable uiTable;
    public UILabel labelTitleName;
    public UILabel labelTipDesc;
    public UILabel labelBtnOk;

    private void Awake()
    {
    }
    
    private void Start()
    {
    }

    private void Update()
    {
    }

    public override void SetVisible(bool Visible)
    {
        base.SetVisible(Visible);

        if (Visible) 
        {
            Initialize();
        }
        else 
        {
            
        }
    }

    private void Initialize()
    {
    }

    private void InitializeText()
    {
        labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCommon.TEXT_GOODS_SHOP_RECEIVE_POPUP_TITLE);
        labelTipDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCommon.TEXT_GOODS_SHOP_RECEIVE_POPUP_DESC);
        labelBtnOk.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCommon.TEXT_BTN_OK);
    }

    /// <summary>
    /// 패키지를 구매해서 구성품을 받는 팝업과 가치 무기 유지비를 받는 팝업을 enum으로 구분함
    /// </summary>
    /// <param name="receiveItems"></param>
    /// <param name="goodsType"></param>
    public void SetEodUIGoodsShopReceivePopup(Dictionary<int, int> receiveItems, eGoodsType goodsType)
    {
        // The icon prefab is created once and each entry clones it; if it cannot be created, the
        // popup pops its UI state and returns with nothing listed.
        var objUiIcon = EodUIManager.Get.CreateSubUI("GoodsShopReceiveIcon");
        
        if (objUiIcon == null) 
        {
            EodStateManager.Get.OutState();
            return;
        }
        
        // Package and Worth pick different tip texts; None or any other value clears the tip.
        switch (goodsType) {
            case eGoodsType.Package:
                labelTipDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCommon.TEXT_GOODS_SHOP_RECEIVE_POPUP_DESC);
                break;

            case eGoodsType.Worth:
                labelTipDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCommon.TEXT_WORTHITEM_MONTHLYPOPUP_REWARD_DESC);
                break;

            default:
                labelTipDesc.text = string.Empty;
                break;
        }
        foreach (var receiveItem in receiveItems) {
            // Entries with key 0 produce no icon.
            if (receiveItem.Key == 0) {
                continue;
            }
            
            // NGUITools.AddChild instantiates a copy of the prefab as a child of the table's
            // object, and the icon is then set from the entry's key and value.
            GameObject objUi = NGUITools.AddChild(uiTable.gameObject, objUiIcon);
            var objTemp = objUi.GetComponent<EodUIGoodsShopReceiveIcon>();
            
            objTemp.SetEodUIGoodsShopReceiveIcon(receiveItem.Key, receiveItem.Value);
        }
    }

    public void OnClickOK()
    {
        EodStateManager.Get.OutState();
    }
}
