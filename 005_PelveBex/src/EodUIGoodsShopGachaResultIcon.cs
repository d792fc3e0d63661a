/*
 * Fills one gacha result slot and plays its reveal animation. Both setup overloads look the item
 * up in the item table and set the name, the lorvitor mark, the grade label, the amount, the icon
 * with its grade background and the particle colour; an unknown code leaves the slot untouched.
 * SetAnimation hides the slot for a delay, then plays the pop-in trigger, waits until that state
 * finishes, and switches to the ping-pong trigger.
 */
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using System.Collections;
using UnityEngine;

public class EodUIGoodsShopGachaResultIcon : MonoBehaviour
{
    //아이템 x표시
    public GameObject spriteLorvitorMark;
    //아이템 이름
    public UILabel labelItemName;
    //아이템 등급
    public UILabel labelItemGradeValue;
    //아이템 갯수
    public UILabel labelItemAmount;

    public UITexture textureItemIcon;
    public UITexture textureItemIconBack;
    public ParticleSystem particleGradeColor;

    public Animator animator;

    //-------------------------------------------------------------------------------
    public void SetEodUIGoodsShopGachaResultIcon(PelveBex.EvilOfDarkness.Protocol.Common.Data.EquipmentItem equipItem)
    {
        if (equipItem != null)
        {
            Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(equipItem.itemCode);
            if (itemData != null)
            {
                SetItemName(itemData);

                SetLorvitorMark(itemData);

                SetItemGrade(itemData);

                SetItemAmount(equipItem.amount);

                SetItemImage(itemData);

                SetGradeParticle(itemData);
            }
        }
    }

    /// <summary>
    /// gachaData is dereferenced, so it must not be null when worthItem resolves to an item.
    /// </summary>
    public void SetEodUIGoodsShopGachaResultIcon(PelveBex.EvilOfDarkness.Protocol.Common.Data.Worth worthItem, ShopGacha gachaData)
    {
        if (worthItem != null)
        {
            Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(worthItem.worthCode);
            if (itemData != null)
            {
                SetItemName(itemData);

                SetLorvitorMark(itemData);

                SetItemGrade(itemData);

                // RuneStone displays pass 0 so no amount label appears.
                SetItemAmount(gachaData.shopGachaDisplayType == eShopGachaDisplayType.RuneStone ? 0 : worthItem.amount);

                SetItemImage(itemData);

                SetGradeParticle(itemData);
            }
        }
    }

    public void SetAnimation(float delay)
    {
        StartCoroutine(StartAnimation(delay));
    }

    private IEnumerator StartAnimation(float delay)
    {
        // Zero scale hides the slot during the delay, so several icons with staggered delays
        // appear one after another.
        transform.localScale = Vector3.zero;

        yield return new WaitForSeconds(delay);

        animator.SetTrigger("GoodShopGachaResult_Icon");

        transform.localScale = Vector3.one;

        // Polls layer 0 each frame until its normalized time reaches 1, meaning the current state
        // has played once.
        while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
        {
            yield return null;
        }

        animator.SetTrigger("GoodShopGachaResult_PingPong");
    }

    private void SetItemName(Item itemData)
    {
        labelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey);
    }

    private void SetLorvitorMark(Item itemData)
    {
        spriteLorvitorMark.SetActive(itemData.lorvitorItem);
    }

    private void SetItemGrade(Item itemData)
    {
        // Hides the grade for an invalid grade or a card, but the text is still written.
        if (PelveBex.EvilOfDarkness.Define.Item.IsValidGrade(itemData.grade) == false || itemData.targetInventoryType == eTargetInventoryType.Card)
        {
            labelItemGradeValue.gameObject.SetActive(false);
        }
        else
        {
            labelItemGradeValue.gameObject.SetActive(true);
        }

        labelItemGradeValue.text = itemData.itemGrade.ToString();
    }

    private void SetItemAmount(int amount)
    {
        // Amounts of 1 or less show nothing; 1500 shows as X1,500.
        labelItemAmount.text = amount > 1 ? string.Format("X{0:#,##0}", amount) : string.Empty;
    }

    private void SetItemImage(Item itemData)
    {
        textureItemIcon.mainTexture = EodUIBase.GetTexture(itemData);

        string folder = "Image/";

        //아이템 아이콘 백그라운드
        string BackGroundName = BackgroundGradeName.GetInvenSlotBackgroundName(itemData.grade);
        // The background texture is loaded from the Image folder by the name chosen for the item's
        // grade.
        textureItemIconBack.mainTexture = EodUIBase.GetTexture(folder + BackGroundName);
    }

    private void SetGradeParticle(Item itemData)
    {
        if(PelveBex.EvilOfDarkness.Define.Item.IsValidGrade(itemData.grade))
        {
            // ItemGradeColor is indexed from 0 while itemGrade starts at 1, so grade 1 uses the
            // first colour.
            particleGradeColor.startColor = EodDataManager.Get.ItemGradeColor[itemData.itemGrade - 1];
        }
        else
        {
            particleGradeColor.startColor = Color.gray;
        }

        // Common grade is forced to grey even when it is a valid grade with its own colour entry.
        if(itemData.grade == PelveBex.EvilOfDarkness.Define.Item.eGrade.Common)
        {
            particleGradeColor.startColor = Color.gray;
        }
    }
}
