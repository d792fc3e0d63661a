/*
 * One row in the material popup, showing an item's name, the count held and its icon.
 * SetPossesionMaterialSlot looks up the item table by the owned item's GeneralTypeCode, and fills
 * the row only when both the owned item and the table row exist. For the icon it first tries a
 * texture under the GameData folder. If that fails, it swaps the UITexture for a UISprite drawn
 * from an atlas.
 */
using UnityEngine;

using System.Collections.Generic;    //List를 사용하기 위해서 사용함

using PelveBex.EvilOfDarkness.Data;                       // 같은 서버 끼리 묶어 프로젝트 한다.
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodUIPossesionMaterialSlot : MonoBehaviour
{
	/// <summary>
	/// m_itemData holds the owned ItemInfo and m_itemInfo the table Item, despite what the names
	/// suggest.
	/// </summary>
	public ItemInfo 		m_itemData;
	public Item				m_itemInfo;

	// 건네명을 구하기 위해 사용한다.
	public UILabel		m_labelItemName;
	public UILabel 		m_labelItemCount;
	public UITexture 	m_ItemIcon;

	// Use this for initialization
	void Awake () {

	}
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	// 초기 세팅
	public void Initialize()
	{
		InitializeText();
		m_itemData = null;
	}

	private void InitializeText()
	{
		m_labelItemName.text = string.Empty;
		m_labelItemCount.text = string.Empty;
	}

	public void SetPossesionMaterialSlot(ItemInfo pItem)
	{
		m_itemData = pItem;

		if( m_itemData != null )
		{
			m_itemInfo = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemData.GeneralTypeCode);
			// Without a table row the labels keep the values they had before.
			if( m_itemInfo != null )
			{
				SetItemName();
				SetItemCount();
				SetItemIconImage();
			}
			else
			{

			}
		}
		else
		{

		}
	}

	public void SetItemName()
	{
		m_labelItemName.text = string.Empty; 
		m_labelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_itemInfo.nameTextKey);
	}

	public void SetItemCount()
	{
		m_labelItemCount.text = string.Empty;
		// Shows the count held by the owned item, not a value from the table.
		m_labelItemCount.text = m_itemData.Count.ToString();
	}

	public void SetItemIconImage()
	{
		Image imageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(m_itemInfo.iconImageCode);
		if( imageInfo != null )
		{
			// filePath and fileName are joined with no separator, so any separator has to be part
			// of filePath already.
			SetItemImage(imageInfo.filePath + imageInfo.fileName);
		}
		else
		{

		}
	}

	void SetItemImage(string filePathName)
	{
		// A filePath of "a/" with fileName "b" gives "GameData/a/b".
		string fileName = "GameData/" + filePathName;

		Texture texture = EodResourceManager.Get.LoadTexture(fileName);
		if( texture == null )
		{
			SetSpriteImage();
		}
		else
		{
			m_ItemIcon.mainTexture = texture;
		}
	}

	void SetSpriteImage()
	{
		Image imageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(m_itemInfo.iconImageCode);
		if( imageInfo != null )
		{
			// The sprite takes over the texture's depth on the same object, and the UITexture is
			// then destroyed so only the sprite draws.
			UISprite sprite = m_ItemIcon.gameObject.AddComponent<UISprite>();
			sprite.depth = m_ItemIcon.depth;

			Object.Destroy(m_ItemIcon);

			// The atlas is loaded from Resources as a prefab; if it cannot be found, the sprite is
			// left with no atlas.
			GameObject attasObject = Resources.Load(imageInfo.atlasName) as GameObject;
			if( attasObject != null )
			{
				sprite.atlas = attasObject.GetComponent<UIAtlas>();
				sprite.spriteName = imageInfo.fileName;
			}
		}
		else
		{

		}
	}


	public void OnClickClose()
	{
		// A tap made while more than one finger touches the screen is ignored.
		if( Input.touchCount > 1 )
			return;

		
	}
}
