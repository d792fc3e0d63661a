/*
 * Fills a shared item icon for a given item code and amount: icon texture, grade background, name,
 * grade and count. The item is looked up once in the item table, and each helper updates one part
 * from that record. An unknown code leaves the whole icon as it was.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUICommonItemIcon : MonoBehaviour
{
    public GameObject ItemGradeMark;
    public UILabel labelItemName;
    public UILabel labelItemCount;
    public UILabel labelItemGrade;
    public UITexture textureItemIcon;
    public UITexture textureItemIconBack;
    public UITexture textureItemIconLottoBack;

    public EodUICommonItemIcon()
    {
    }

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void SetEodUIGoodsShopReceiveIcon(int itemCode, int amount)
    {
        Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(itemCode);
        if (itemData != null)
        {
            SetItemImage(itemData);
            SetItemName(itemData);
            SetItemGrade(itemData);
            SetItemCount(amount);
        }
    }

    /// <summary>
    /// Background textures are loaded from "Image/" followed by a grade-specific name. The lotto
    /// background is set only for lotto items, otherwise it keeps its earlier texture.
    /// </summary>
    void SetItemImage(Item itemData)
    {
        textureItemIcon.mainTexture = EodUIBase.GetTexture(itemData);
        string atlasName = "Image/";
        string gradeBackName = PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName.GetInvenSlotBackgroundName(itemData.grade);
        textureItemIconBack.mainTexture = EodUIBase.GetTexture(atlasName + gradeBackName);

        if (itemData.equipType == eEquipType.Lotto)
        {
            string gradeLottoBagName = PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName.GetLottoBackgroundName(itemData.grade);
            textureItemIconLottoBack.mainTexture = EodUIBase.GetTexture(atlasName + gradeLottoBagName);
        }
    }

    void SetItemName(Item itemData)
    {
        labelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey);
    }

    /// <summary>
    /// The label shows itemGrade, while the mark depends on grade. The mark appears only when grade
    /// is above 0 and the item is not a lotto item.
    /// </summary>
    void SetItemGrade(Item itemData)
    {
        labelItemGrade.text = itemData.itemGrade.ToString();
        ItemGradeMark.SetActive((itemData.grade <= 0) ? false : true);

        if (itemData.equipType == eEquipType.Lotto)
        {
            ItemGradeMark.SetActive(false);
        }
    }

    /// <summary>
    /// Only amounts above 1 are shown, with group separators from the current culture: 2500 gives
    /// "X2,500", and 1 or less gives a blank label.
    /// </summary>
    void SetItemCount(int amount)
    {
        labelItemCount.text = amount > 1 ? string.Format("X{0:#,##0}", amount) : string.Empty;
    }
}
