/*
 * Shows one upgrade material and whether the selected character holds enough of it. Slot indices 1
 * to 6 select grades Common to Legend, and the first EnhanceMaterial table entry of that grade
 * becomes m_ItemData; any other index leaves it null. SetMaterialItemCount compares the held count
 * with m_MaterialItemNeedCount, colors the count label and exposes the result as
 * m_MaterialCountCheck.
 */
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIItemUpgradeMaterialSlot : MonoBehaviour
{
	public UITexture						m_ItemIcon;
	public Item								m_ItemData	= null;

	public UILabel							m_LabelMaterialItemName;
	public UILabel							m_LabelMaterialItemCount;

	private int								m_SlotIndex;
	public  int                             m_MaterialItemNeedCount;		// 강화 재료 필요 갯수
	/// <summary>
	/// True only when the last SetMaterialItemCount found at least the needed count; Initialize and
	/// every recount reset it to false first.
	/// </summary>
	public  bool							m_MaterialCountCheck;			// 강화 재료 소지 갯수 체크

	void Awake() {}

	// Use this for initialization
	void Start() {}
	
	// Update is called once per frame
	void Update() {}

	public void Initialize()
	{
		InitializeText();
		
		m_MaterialCountCheck		= false;
	}
	
	private void InitializeText()
	{
		m_LabelMaterialItemCount.text 			= string.Empty;
	}

	/// <summary>
	/// If the selected character cannot be found, nothing is filled: m_ItemData stays null and the
	/// count label stays empty.
	/// </summary>
	public void SetItemUpgradeMaterialSlot( int nSlot, int nNeedCount )
	{
		Initialize();
		
		m_SlotIndex					= nSlot;
		m_MaterialItemNeedCount		= nNeedCount;

		m_ItemData = null;

		CharacterInfo pCharInfo	= EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		if( pCharInfo != null )
		{
            // 기존 강화재료 아이템은 각 등급별로 하나 이기 때문에 첫 번째 원소만 검색하는 SearchFirst를 사용하여 검색하도록 합니다.
			switch( m_SlotIndex)
			{
				case 1: m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.EnhanceMaterial, PelveBex.EvilOfDarkness.Define.Item.eGrade.Common); break;
				case 2: m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.EnhanceMaterial, PelveBex.EvilOfDarkness.Define.Item.eGrade.Rare); break;
				case 3: m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.EnhanceMaterial, PelveBex.EvilOfDarkness.Define.Item.eGrade.Magic); break;
				case 4: m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.EnhanceMaterial, PelveBex.EvilOfDarkness.Define.Item.eGrade.Epic); break;
				case 5: m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.EnhanceMaterial, PelveBex.EvilOfDarkness.Define.Item.eGrade.Unique); break;
				case 6: m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.EnhanceMaterial, PelveBex.EvilOfDarkness.Define.Item.eGrade.Legend); break;
			}

			// Counted after the lookup, so the slot counts its own grade's material.
			SetMaterialItemCount();
			
			if( m_ItemData != null )
			{
				SetItemImage();
			}
			else
			{

			}
		}
		else
		{

		}
	}

	public void SetMaterialItemCount()
	{
		m_LabelMaterialItemCount.text 		= string.Empty;
		
		m_MaterialCountCheck				= false;
		
		CharacterInfo pCharInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		// 2015.08.24 보유 수량 비교
		ItemInfo itemInfo = m_ItemData != null ? pCharInfo.FindWorthes(m_ItemData.generalTypeCode) : null;
		int possessionCount = itemInfo != null ? itemInfo.Count : 0;
		
		// Example: needing 5 and holding 3 shows "5/3" with the 5 in red, while holding 7 shows
		// "5/7" all in white and passes. A need of 0 always passes. The [rrggbb] prefixes are NGUI
		// color tags.
		if( possessionCount >= m_MaterialItemNeedCount )
		{
			m_MaterialCountCheck			= true;
			m_LabelMaterialItemCount.text   = string.Format("[ffffff]{0}/{1}", m_MaterialItemNeedCount, possessionCount);
		}
		else
		{
			m_LabelMaterialItemCount.text	= string.Format("[ff0000]{0}[ffffff]/{1}", m_MaterialItemNeedCount, possessionCount);
		}
	}

	/// <summary>
	/// SetItemUpgradeMaterialSlot does not call this; it reads m_ItemData directly, so it needs a
	/// slot that has a material entry.
	/// </summary>
	public void SetItemName()
	{
		m_LabelMaterialItemName.text 		= string.Empty;
		
		m_LabelMaterialItemName.text 		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( m_ItemData.nameTextKey );
	}

	/// <summary>
	/// slot 이미지 획득
	/// </summary>
	private void SetItemImage()
	{
		string backgroundGradeName = string.Empty;
		backgroundGradeName	= BackgroundGradeName.GetBackgroundGradeName( m_ItemData.grade );

		PelveBex.EvilOfDarkness.GameDatascript.Image iconData = EodGameDatascriptManager.Get.ImageTable.GetData( m_ItemData.iconImageCode );

		if( iconData != null )
		{
			SetItemImage( iconData.filePath + iconData.fileName );
		}
		else
		{
		}
	}

	/// <summary>
	/// If the texture fails to load, the previous icon stays in place.
	/// </summary>
	private void SetItemImage( string filePathName )
	{
		string filePath		= "GameData/" + filePathName;
		Texture pTexture	= EodResourceManager.Get.LoadTexture( filePath );

		if( pTexture == null )
		{
			return;
		}
		else
		{
			m_ItemIcon.mainTexture = pTexture;
		}
	}

	public void OnClose()
	{
	}
}
