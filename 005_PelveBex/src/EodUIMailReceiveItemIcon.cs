/*
 * Shows one received mail reward: SetEodUIMailReceiveItemIcon looks up itemCode, then sets the
 * icon, the grade background, the localized name and the amount as "x1,500"; an unknown code
 * leaves all widgets unchanged.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
public sealed class EodUIMailReceiveItemIcon : MonoBehaviour
{
	public UILabel		labelItemName;		
	public UILabel		labelItemCount;		
	public UITexture	textureItemIcon;
	public UITexture	textureItemIconServantBack;
	public UITexture	textureItemIconBack;

    private void Awake()
    {

    }

    void Start ()
	{

	}

	void Update ()
	{

	}

	public void SetEodUIMailReceiveItemIcon(int itemCode, int amount)
	{
		PelveBex.EvilOfDarkness.GameDatascript.Item	item	= EodGameDatascriptManager.Get.ItemTable.GetData(itemCode);
		if(null != item)
		{		
			EodUIBase.SetImage(item.generalTypeCode, textureItemIcon, textureItemIconServantBack);

			string			path					= "Image/";
			string			imgBackName				= PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName.GetInvenSlotBackgroundName(item.grade);

			// The background texture path is "Image/" plus the slot background name for the item's
			// grade.
			textureItemIconBack.mainTexture	= EodUIBase.GetTexture(path + imgBackName); 
			labelItemName.text				= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey);
			labelItemCount.text				= string.Format("x{0:#,##0}", amount);
		}
	}
}
