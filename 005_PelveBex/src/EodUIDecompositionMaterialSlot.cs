/*
 * Shows one material produced by decomposition. SetDecompositionMaterial stores the slot index and
 * count and writes "x{count}". When a character info exists, it takes the first RUNESTONE_MATERIAL
 * table row for the grade mapped from the slot index and loads that row's icon. m_ItemData is
 * cleared on every call, so an index outside 0 to 5 or a missing row leaves it null and the icon
 * unchanged.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Client.Define;

using GameDatascript = PelveBex.EvilOfDarkness.GameDatascript;
using ClientDefine = PelveBex.EvilOfDarkness.Client.Define;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using eGrade = PelveBex.EvilOfDarkness.Define.Item.eGrade;

public sealed class EodUIDecompositionMaterialSlot : MonoBehaviour
{
	#region << Member variable >>
	public UILabel labelMaterialCount = null;
	
	public UITexture m_ItemIcon = null;

	public 	GameDatascript.Item m_ItemData		= null;
	public int m_SlotIndex						= 0;
	/// <summary>
	/// Quantity shown on the label.
	/// </summary>
	public int decompositionMaterialCount		= 0;
	#endregion
	#region << Unity Method >>
	// Use this for initialization
	void Awake ()
	{
		
	}

	// Use this for initialization
	void Start () 
	{	
				
	}
	#endregion
	#region << EodUIUpgradeoldItemSlot Method >>
	public void Initialize()
	{
		InitializeText();
	}
	
	private void InitializeText()
	{
		labelMaterialCount.text = string.Empty;
	}
	
	public void SetDecompositionMaterial(int nSlot, int nCount)
	{
		Initialize();
		
		m_SlotIndex				 = nSlot;
		decompositionMaterialCount = nCount;
		
		// The count is written before the lookup, so it shows even when no material data is found.
		UpdateDecompositionMaterialCount();
		
		m_ItemData = null;

		// The character info only gates the lookup; nothing else reads it.
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (null != characterInfo)
		{
			// Slot index to grade: 0 NORMAL, 1 SPECIAL, 2 UNIQUE, 3 ETERNAL, 4 SS, 5 SSS.
			switch (m_SlotIndex)
			{
			case 0:
				m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.RUNESTONE_MATERIAL, eGrade.NORMAL);
				break;

			case 1:
				m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.RUNESTONE_MATERIAL, eGrade.SPECIAL);
				break;

			case 2:
				m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.RUNESTONE_MATERIAL, eGrade.UNIQUE);
				break;

			case 3:
				m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.RUNESTONE_MATERIAL, eGrade.ETERNAL);
				break;

			case 4:
				m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.RUNESTONE_MATERIAL, eGrade.SS);
				break;

			case 5:
				m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.RUNESTONE_MATERIAL, eGrade.SSS);
				break;

			}
			
			if(null != m_ItemData)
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
	
	private void UpdateDecompositionMaterialCount()
	{
		labelMaterialCount.text = string.Format("x{0}", decompositionMaterialCount);
	}
	
	private void SetItemImage()
	{
		string pKey = string.Empty;
		pKey = ClientDefine.BackgroundGradeName.GetBackgroundGradeName(m_ItemData.grade);
		
		// The icon comes from the image row's filePath plus fileName. With no image row, the icon
		// is left as it was.
		GameDatascript.Image pImageData = EodGameDatascriptManager.Get.ImageTable.GetData(m_ItemData.iconImageCode);
		if (null != pImageData)
		{
			SetItemImage(pImageData.filePath + pImageData.fileName);
		}
		else
		{
		}		
	}
	
	/// <summary>
	/// Loads "GameData/" plus the path. A texture that fails to load leaves the previous icon in
	/// place.
	/// </summary>
	private void SetItemImage(string filePathName)
	{
		string pPath = "GameData/" + filePathName;
		
		Texture pTexture = EodResourceManager.Get.LoadTexture(pPath);
		if (null == pTexture)
		{
			return;
		}
		
		m_ItemIcon.mainTexture = pTexture;
	}
	#endregion
}
