/*
 * Fills one reward cell of the shop receive popup from an item code and an amount: the icon, the
 * grade backgrounds, the name, the grade label and the count. Nothing is changed when the code
 * matches no item.
 */
using UnityEngine;

public sealed class EodUIGoodsShopReceiveIcon : MonoBehaviour
{
	public UILabel 		labelItemName;
	public UILabel 		labelItemCount;
	public UILabel 		labelItemGrade;
	public GameObject 	ItemGradeMark;

	public UITexture 	textureItemIcon;
	public UITexture 	textureItemIconBack;
	public UITexture 	textureItemIconLottoBack;
	#region Private Function
	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{
	}
	#endregion

	#region Public Function
	public void SetEodUIGoodsShopReceiveIcon(int itemCode, int amount)
	{
		PelveBex.EvilOfDarkness.GameDatascript.Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(itemCode);
		if(itemData != null)
		{
			SetItemImage(itemData);
			SetItemName(itemData);
			SetItemGrade(itemData);
			SetItemCount(amount);
		}
	}
	#endregion

	#region Private Function
	void SetItemImage(PelveBex.EvilOfDarkness.GameDatascript.Item itemData)
	{
		textureItemIcon.mainTexture = EodUIBase.GetTexture(itemData);

		string strImagePath = "Image/";
		string strImageName = PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName.GetInvenSlotBackgroundName(itemData.grade);
		// Every item gets an inventory-slot background chosen by its grade. The lottery background
		// is set only for collection boxes and is otherwise left as it was.
		textureItemIconBack.mainTexture = EodUIBase.GetTexture (strImagePath + strImageName);

		if (itemData.equipType == eEquipType.ItemLogicItemCollectionBox) {
			string strImageName2 = PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName.GetLottoBackgroundName(itemData.grade);
			textureItemIconLottoBack.mainTexture = EodUIBase.GetTexture (strImagePath + strImageName2);
		}
	}

	void SetItemName(PelveBex.EvilOfDarkness.GameDatascript.Item itemData)
	{
		labelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey);
	}

	void SetItemGrade(PelveBex.EvilOfDarkness.GameDatascript.Item itemData)
	{
		labelItemGrade.text = itemData.itemGrade.ToString ();
		
		ItemGradeMark.SetActive (itemData.grade > 0 ? true : false);
        
        // The mark's final visibility depends only on the item division. It is shown for Ornament,
        // CostumeFashion and CostumeClass and hidden for every other division.
        if(itemData.itemDivision == PelveBex.EvilOfDarkness.TableEnum.eItemDivision.Ornament ||
           itemData.itemDivision == PelveBex.EvilOfDarkness.TableEnum.eItemDivision.CostumeFashion ||
           itemData.itemDivision == PelveBex.EvilOfDarkness.TableEnum.eItemDivision.CostumeClass)
        {
			ItemGradeMark.SetActive (true);
        }
        else
        {
            ItemGradeMark.SetActive(false);
        }
	}

	void SetItemCount(int amount)
	{
		// Amounts of 1 or less show no text. For example, 1 shows nothing and 2500 shows "X2,500".
		labelItemCount.text = amount > 1 ? string.Format("X{0:#,##0}", amount) : string.Empty;
	}
	#endregion
}
