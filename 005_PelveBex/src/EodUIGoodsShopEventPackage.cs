/*
 * Shows the event package popup. Each time it is made visible, it reloads its texts, restores the
 * hide-for-today checkbox from the stored registry entry, and rebuilds one slot per event package
 * row. The goods shop passes purchase records in through FindPackageItem. Ticking the checkbox
 * stores today's weekday under the key that CheckdayOfWeekEventPackage reads, then leaves the
 * current state.
 */
using UnityEngine;
using System.Collections.Generic;

using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

public class EodUIGoodsShopEventPackage : EodUIBase
{
    public UILabel labelTitleName;
    public UILabel labelGoodsDesc;
    public UITable tableGoods;
    public UIToggle m_ChecboxTodayStopShow;    
    /// <summary>
    /// Mirrors the checkbox value. m_dayOfWeek is only filled from a stored entry.
    /// </summary>
    public bool m_checkTodayStopShow;
    public string m_dayOfWeek;

    private List<EodUIGoodsShopEventPackageItem> goodsItems = new List<EodUIGoodsShopEventPackageItem>();

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible == true)
            Initialize();
    }

    void Initialize()
    {
        InitializeText();
        // Reset first, so a missing registry entry leaves the popup unticked.
        m_checkTodayStopShow = false;
        CheckTodayStopShow();
        // Slots are created on every SetVisible(true), and the previous slots are removed first.
        foreach (var oldItem in goodsItems)
        {
            if (oldItem != null)
                DestroyImmediate(oldItem.gameObject);
        }
        goodsItems.Clear();
        CreateGoodsSlot();
    }

    void InitializeText()
    {
        labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21248); //타이틀이름
        labelGoodsDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(207); //패키지 구매시 획득 가능한 아이템 정보
    }

    /// <summary>
    /// A null prefab or a null table list leaves the popup with no slots.
    /// </summary>
    void CreateGoodsSlot()
    {
        GameObject goodsPrefab = EodUIManager.Get.CreateSubUI("GoodsShopEventPackageItem");
        if (goodsPrefab == null)
            return;

        List<PelveBex.EvilOfDarkness.GameDatascript.ShopEventPackage> shopEventPackageList = EodGameDatascriptManager.Get.ShopEventPackageTable.GetDataList();
        if (shopEventPackageList != null)
        {
            foreach (var item in shopEventPackageList)
            {
                GameObject resultObj = NGUITools.AddChild(tableGoods.gameObject, goodsPrefab);
                EodUIGoodsShopEventPackageItem goodsItem = resultObj.GetComponent<EodUIGoodsShopEventPackageItem>();
                goodsItem.SetEodUIGoodsShopEventPackageItem(item);
                goodsItems.Add(goodsItem);
            }
            tableGoods.repositionNow = true;
        }
    }

    /// <summary>
    /// Called by the goods shop once per purchase record. Each slot decides by product code whether
    /// the record applies to it.
    /// </summary>
    public void FindPackageItem(ShopBuyCount data)
    {
        goodsItems.ForEach(delegate (EodUIGoodsShopEventPackageItem target) {
            target.SetPurchaseCount(data.productCode, data);
        });
    }

    /// <summary>
    /// Writes under the same key that OnCheckboxTodayStopShow and the goods shop's weekday check
    /// use.
    /// </summary>
    public void SaveTodayStopShow(CDayOfWeek pDayOfWeek)
    {
        EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eTodayStopShowEventPackage, pDayOfWeek);
    }
   
    /// <summary>
    /// Without a stored entry, the checkbox is set unticked and m_dayOfWeek keeps its previous
    /// value.
    /// </summary>
    public void CheckTodayStopShow()
    {
        m_checkTodayStopShow = false;

        CDayOfWeek tmpDayOfWeek = new CDayOfWeek();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eTodayStopShowEventPackage, tmpDayOfWeek) == true)
        {
            m_checkTodayStopShow = tmpDayOfWeek.checkDayStopShow;
            m_dayOfWeek = tmpDayOfWeek.dayOfWeek;
            
            m_ChecboxTodayStopShow.value = m_checkTodayStopShow;
        }
        else
        {
            m_checkTodayStopShow = false;
            m_ChecboxTodayStopShow.value = m_checkTodayStopShow;
        }
    }

    public void OnClickClose()
    {
        // Ignored while more than one finger is touching.
        if (Input.touchCount > 1)
            return;

        EodStateManager.Get.OutState();
    }

    public void OnCheckboxTodayStopShow()
    {
        if (Input.touchCount > 1)
            return;

        // Only ticking acts. Unticking does nothing and leaves any stored entry in place.
        if (m_ChecboxTodayStopShow.value == true)
        {
            m_checkTodayStopShow = true;
            m_ChecboxTodayStopShow.value = m_checkTodayStopShow;
            CDayOfWeek tmpDayOfWeek = new CDayOfWeek();
            System.DateTime tmpDatetime = EodGameManager.Get.ServerdateTime;
            tmpDayOfWeek.checkDayStopShow = m_checkTodayStopShow;
            // The weekday is stored as its name string, which the goods shop compares against the
            // current weekday's ToString.
            tmpDayOfWeek.dayOfWeek = EodGameManager.Get.GetDayOfWeek().ToString();
            EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eTodayStopShowEventPackage, tmpDayOfWeek);
            EodStateManager.Get.OutState();
        }
    }
}
