/*
 * Drives a shop badge that shows either an extra-reward bonus or a discount. Awake hides the badge
 * and both sub-roots. SetEodUIGoodsShopServiceEvent shows the badge and then the root chosen by
 * eShopEventType. It fills that root's labels with the percentage and the adjusted amount,
 * formatted with thousands separators.
 */
using UnityEngine;

[AddComponentMenu("EvilOfDarkness/UI/Sub/EodUIGoodsShopServiceEvent")]
public sealed class EodUIGoodsShopServiceEvent : MonoBehaviour
{
    public enum eShopEventType
    {
        Extra       = 0,
        Sale        = 1
    }

    public GameObject ExtraRoot;
    public GameObject SaleRoot;

    public UILabel labelExtraPercentValue;
    public UILabel labelExtraAdjustedValue;
    public UILabel labelSalePercentValue;
    public UILabel labelSaleAdjustedValue;

    private void Awake()
    {
        Visible(false);
        Visible(ExtraRoot, false);
        Visible(SaleRoot, false);
    }

    private void Start()
    {
    }

    public void Visible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    private void Visible(GameObject obj, bool visible)
    {
        obj.SetActive(visible);
    }

    public void SetEodUIGoodsShopServiceEvent(eShopEventType eventType, eGameServiceEventType gameServiceEventType, int percentValue, int adjustedValue)
    {
        Visible(true);

        switch (eventType)
        {
            case eShopEventType.Extra:
                SetExtra(gameServiceEventType, percentValue, adjustedValue);
                break;

            case eShopEventType.Sale:
                SetSale(percentValue, adjustedValue);
                break;
        }
    }

    private void SetExtra(eGameServiceEventType gameServiceEventType, int percentValue, int adjustedValue)
    {
        Visible(ExtraRoot, true);
        // The adjusted amount gets one wording for Gold events and another for Gemestone events;
        // any other type leaves the label as it was. For example, 15000 is shown as 15,000.
        labelExtraPercentValue.text = string.Format("이벤트   + {0}%", percentValue);
        if (gameServiceEventType == eGameServiceEventType.Gold) {
            labelExtraAdjustedValue.text = adjustedValue.ToString("#,##0") + "Gold 지급";
        }
        else if (gameServiceEventType == eGameServiceEventType.Gemestone) {
            labelExtraAdjustedValue.text = string.Format("열쇠 {0:#,##0}개 지급", adjustedValue);
        }
       
    }

    private void SetSale(int percentValue, int adjustedValue)
    {
        Visible(SaleRoot, true);
        labelSalePercentValue.text = string.Format("이벤트 DC {0}%", percentValue);
        // The "#,##0" format turns 1234567 into 1,234,567 and 0 into 0.
        labelSaleAdjustedValue.text = adjustedValue.ToString("#,##0");
    }
}
