/*
 * Shows one tile of the material list. From its index, 0 to 5, the tile looks up the first
 * material item of one grade, White to Rare. It then shows that item's name, grade marks, the
 * selected character's owned count, and its icon over a grade background. Nothing is filled when
 * there is no selected character or no item for the grade. Clicking the tile clears every
 * sibling's highlight through the parent, highlights this tile and hands its item to the parent as
 * the current selection.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness;
using Data = PelveBex.EvilOfDarkness.Data;
using Define = PelveBex.EvilOfDarkness.Define;
using Client = PelveBex.EvilOfDarkness.Client;
using GameDatascript = PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIMaterialItemSlot : MonoBehaviour
{
	public EodUIMaterialItemPopup m_Parent;

	////* 게임오브젝트.
	public GameObject m_SpriteMaterialSelect;

	////* 아이콘.
	/**< 텍스트.*/
	public UILabel m_LabelItemName;
	public UILabel m_LabelItemCount;

	/**< 이미지.*/
	public UITexture m_ItemIcon;
	public UITexture m_BackgroundIcon;

	// 등급. 0 = 화이트, 1 = 블루, 2 = 퍼플, 3 = 레드, 4 = 골드, 5 = 레어.
	public List<GameObject> m_GradeList;

	/// <summary>
	/// Null when there is no selected character, no item for the grade, or an index outside 0 to 5.
	/// </summary>
	public GameDatascript.Item m_ItemData;
	public int m_SlotIndex;

	/// <summary>
	/// Set by a click on this slot, and cleared or set for all slots by the parent.
	/// </summary>
	private bool m_CheckMaterialSelect = false;

	//***********************************************************************
	// 프로퍼티
	//***********************************************************************
	#region 프로퍼티
	public bool CheckMaterialSelect
	{
		get{ return m_CheckMaterialSelect; }
		set{ m_CheckMaterialSelect = value; }
	}
	#endregion
	//***********************************************************************
	// Unity
	//***********************************************************************
	#region Unity
	private void Awake()
	{
	}

	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}
	#endregion
	//***********************************************************************
	// Initialize
	//***********************************************************************
	#region Initialize
	public void Initialize()
	{
		InitializeText();

		// Hides the highlight, so reassigning a slot also deselects it.
		ActiveMaterialSelect(false);
	}

	private void InitializeText()
	{
		m_LabelItemName.text	= string.Empty;
		m_LabelItemCount.text	= string.Empty;
	}

	public void ActiveMaterialSelect(bool bCheck)
	{
		NGUITools.SetActive(m_SpriteMaterialSelect, bCheck);
	}
	#endregion
	//***********************************************************************
	// Reset
	//***********************************************************************
	#region Reset
	/**< 전체 재료 슬롯 정보 셋팅.*/
	public void SetEodUIMaterialItemSlot(global::EodUIMaterialItemPopup pParent, int nSlot)
	{
		Initialize();

		m_Parent		= pParent;
		// Cleared before the lookup so that an item from an earlier assignment cannot remain.
		m_ItemData		= null;
		m_SlotIndex		= nSlot;

		Data.CharacterInfo data = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		if(data != null)
		{
			// 등급.
			switch(m_SlotIndex)
			{
				// 화이트.
				case 0:
				{
					m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.MaterialItem, Define.Item.eGrade.White);

					break;
				}

				// 블루.
				case 1:
				{
					m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.MaterialItem, Define.Item.eGrade.Blue);

					break;
				}

				// 퍼플.
				case 2:
				{
					m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.MaterialItem, Define.Item.eGrade.Purple);

					break;
				}

				// 레드.
				case 3:
				{
					m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.MaterialItem, Define.Item.eGrade.Red);

					break;
				}

				// 골드.
				case 4:
				{
					m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.MaterialItem, Define.Item.eGrade.Gold);

					break;
				}

				// 레어.
				case 5:
				{
					m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.MaterialItem, Define.Item.eGrade.Rare);

					break;
				}
			}

			if(m_ItemData != null)
			{
				// All four setters read m_ItemData, so they run only after an item was found.
				SetItemName();
				SetItemGrade();
				SetItemCount();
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

	public void SetItemName()
	{
		m_LabelItemName.text = string.Empty;

		m_LabelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_ItemData.nameTextKey);
	}

	public void SetItemGrade()
	{
		// All marks are hidden first, so a lower grade does not keep marks from an earlier one.
		foreach(UnityEngine.GameObject data in m_GradeList)
		{
			NGUITools.SetActive(data, false);
		}

		// If the grade converts to 3, entries 0, 1 and 2 are turned on. A grade of 0 shows none.
		if((int)m_ItemData.grade > 0)
		{
			for(int i = 0; i < (int)m_ItemData.grade; i++)
			{
				NGUITools.SetActive(m_GradeList[i], true);
			}
		}
	}

	public void SetItemCount()
	{
		m_LabelItemCount.text = string.Empty;
		
		Data.CharacterInfo data = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		if(data != null)
		{
			// Shows the character's count of this slot's own grade of material.
			Data.ItemInfo itemInfo = data.FindWorthes(m_ItemData.generalTypeCode);
			m_LabelItemCount.text = (itemInfo != null ? itemInfo.Count : 0).ToString();
		}
		else
		{
		}
	}

	private void SetItemImage()
	{
		string	_backgroundGadeName	= string.Empty;

		// The background texture name is chosen from the item's grade.
		_backgroundGadeName	= Client.Define.BackgroundGradeName.GetBackgroundGradeName(m_ItemData.grade);

		GameDatascript.Image pIconData = EodGameDatascriptManager.Get.ImageTable.GetData(m_ItemData.iconImageCode);

		if(pIconData != null)
		{
			// The icon is loaded from the image table's path plus file name. The background comes
			// from the Image folder. The overload below adds the GameData prefix to both.
			SetItemImage(false, pIconData.filePath + pIconData.fileName);
			SetItemImage(true, "Image/" + _backgroundGadeName);
		}
		else
		{
		}
	}

	private void SetItemImage(bool backgroundCheck, string filePathName)
	{
		string _fileName = "GameData/" + filePathName;
		var _texture = EodResourceManager.Get.LoadTexture(_fileName);

		// If the texture fails to load, the previous texture stays on that widget.
		if(_texture == null)
		{
			return;
		}

		if(backgroundCheck)
		{
			m_BackgroundIcon.mainTexture = _texture;
		}
		else
		{
			m_ItemIcon.mainTexture = _texture;
		}
	}
	#endregion
	//***********************************************************************
	// 팝업.
	//***********************************************************************
	#region 팝업
	public void OnClose()
	{
	}

	// 전체 재료 슬롯.
	public void OnClickMaterialItemSlot()
	{
		// The parent clears every highlight, this one included, before this slot highlights
		// itself, so only one slot stays highlighted.
		m_Parent.ActiveAllMaterialItemSlotSelect(false);
		
		ActiveMaterialSelect(true);

		m_CheckMaterialSelect = true;

		m_Parent.SetSelectMaterialItemSlot(m_ItemData);
	}
	#endregion
}
