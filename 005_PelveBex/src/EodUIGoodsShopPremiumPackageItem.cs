/*
 * Fills one item cell of a premium package from an item's general type code. It sets the icon,
 * adds a lottery-grade background only for collection-box items, and shows the localized name with
 * the amount formatted like "X 1,234". Each part looks the item up separately and leaves its
 * widgets unchanged when the code has no item.
 */
using UnityEngine;

public class EodUIGoodsShopPremiumPackageItem : MonoBehaviour
{
	public UITexture textureItemIcon;
	public UITexture textureItemBackIcon;
	public UILabel labelItemName;
	public UILabel labelItemAmount;

	public void SetEodUIGoodsShopPremiumPackageItem(int generalTypeCode, int amount)
	{
		SetIconImage(generalTypeCode);
		SetGoodsInfo (generalTypeCode, amount);
	}

	void SetIconImage(int generalTypeCode)
	{
		PelveBex.EvilOfDarkness.GameDatascript.Item item = EodGameDatascriptManager.Get.ItemTable.GetData (generalTypeCode);

		if (item != null) {
			textureItemIcon.mainTexture = EodUIBase.GetTexture(item);

			// Only collection boxes get a back texture here. Other items keep whatever back
			// texture the widget already had.
			if (item.equipType == eEquipType.ItemLogicItemCollectionBox) {
				string strImagePath = "Image/";
				string strImageName = PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName.GetLottoBackgroundName(item.grade);
				textureItemBackIcon.mainTexture = EodUIBase.GetTexture (strImagePath + strImageName);
			}
		}
	}

	void SetGoodsInfo(int generalTypeCode, int amount)
	{
		PelveBex.EvilOfDarkness.GameDatascript.Item item = EodGameDatascriptManager.Get.ItemTable.GetData (generalTypeCode);

		if (item != null) {
			labelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (item.nameTextKey);
			labelItemAmount.text = string.Format ("X {0:#,##0}", amount);
		}
	}
}
