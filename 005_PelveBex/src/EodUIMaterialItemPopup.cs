/*
 * Runs a material-sale popup. It builds six material slots in a table, lets the player pick one,
 * steps a sale count and shows the gold that count would earn, then completes the sale through a
 * confirm popup. SetMaterialItemPopup deletes old slots and sets a flag that Update turns into
 * slot creation two updates later. ResetMaterialItemPopup refreshes the existing slots in place.
 * The selected item lives in m_ItemData, which every count and gold method reads. On confirm, a
 * coroutine adds the gold, removes the material, saves the account and reselects the same item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.GameDatascript;
using Data = PelveBex.EvilOfDarkness.Data;

public sealed class EodUIMaterialItemPopup : MonoBehaviour
{
	/// <summary>
	/// Set by SetMaterialItemPopup and ResetMaterialItemPopup. SetRecieveSaleItemInfo calls
	/// ResetMaterialItemPopup with no argument, so after each completed sale this holds null.
	/// </summary>
	public EodUISmithy m_Parent;

	////* 게임오브젝트.
	public EodUISelectMaterialItemSlot m_SelectMaterialItemSlot;
	public EodUIMaterialItemSaleConfirmPopup m_MaterialItemSaleConfirmPopup;

	public UITable m_MaterialSlotTable;

	public GameObject m_MaterialItemSaleRood;
	public GameObject m_ButtonManager;
	////* 텍스트.
	/**< 타이틀.*/
	public UILabel m_LabelMainTitle;
	public UILabel m_LabelMaterialItemSaleTitle;

	/**< 소지 재료 갯수.*/
	public UILabel m_LabelPossesionMaterialCountDesc;
	public UILabel m_LabelGetGoldDesc;
	public UILabel m_LabelPossesionMaterialCountValue;
	public UILabel m_LabelGetGoldValue;

	/**< 버튼.*/
	public UILabel m_LabelMaterialItemSaleOK;
	public UILabel m_LabelMaterialItemSaleCancel;

	/**< 판매 재료 갯수.*/
	public UILabel m_LabelSaleMaterialItemCountValue;
	public UILabel m_LabelSaleMaterialItemCountDesc;

	public UILabel m_LabelMaterialItemSelectDesc;
	public UILabel m_LabelMaterialItemCountStateDesc;

	////리스트.
	public List<EodUIMaterialItemSlot> m_MaterialItemSlotList;

	/// <summary>
	/// The selected material, or null when nothing is selected. GetPossesionItemCount and
	/// SetGetGold dereference it, so it must be set before the count and gold methods run. The
	/// confirm popup reads it for the item name.
	/// </summary>
	public Item m_ItemData;

	/// <summary>
	/// Units to sell. The stepper methods keep it between 1 and the owned count. It is 0 after
	/// selecting a material the character owns none of. The confirm popup reads it for its message.
	/// </summary>
	public int m_SaleItemCount;

	/// <summary>
	/// The two flags form a two-step delay between deleting the old slots and creating the new
	/// ones.
	/// </summary>
	private bool m_CheckCreateMaterialSlotFirst = false;
	private bool m_CheckCreateMaterialSlotSecond = false;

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
		// Second is tested before First, so a request raised at any point is promoted on the next
		// Update and acted on one Update later. Destroy takes effect only at the end of a frame,
		// so this delay lets the deleted slots leave the table before new ones are added and laid
		// out.
		if(m_CheckCreateMaterialSlotSecond)
		{
			m_CheckCreateMaterialSlotSecond = false;
			CreateEodUIMaterialSlot();
		}

		if(m_CheckCreateMaterialSlotFirst)
		{
			m_CheckCreateMaterialSlotFirst = false;
			m_CheckCreateMaterialSlotSecond = true;
		}
	}

	#endregion
	//***********************************************************************
	// Initialize
	//***********************************************************************
	#region Initialize

	public void Initialize()
	{
		InitializeText();

		// Overwritten by SetSaleMaterialItemCount when an item is selected, which sets it to 0 if
		// none of it is owned.
		m_SaleItemCount = 1;

		// Returns to the no-selection layout: buttons hidden, select prompt shown, sale panel and
		// selected slot hidden, and any confirm popup removed.
		ActiveButtonManager(false);
		ActiveMaterialItemDescription(true);

		ActiveSelectMaterialItemSlot(false);
		ActiveMaterialItemSaleRoot(false);
		DeleteMaterialItemSaleConfirmPopup();
	}

	private void InitializeText()
	{
		m_LabelMainTitle.text				= string.Empty;
		m_LabelMaterialItemSaleTitle.text	= string.Empty;

		// 텍스트 정보를 담을 변수 초기화.
		m_LabelPossesionMaterialCountDesc.text	= string.Empty;
		m_LabelGetGoldDesc.text					= string.Empty;

		m_LabelPossesionMaterialCountValue.text	= string.Empty;
		m_LabelGetGoldValue.text				= string.Empty;

		m_LabelMaterialItemSaleOK.text		= string.Empty;
		m_LabelMaterialItemSaleCancel.text	= string.Empty;

		m_LabelSaleMaterialItemCountValue.text	= string.Empty;
		m_LabelSaleMaterialItemCountDesc.text	= string.Empty;

		m_LabelMaterialItemSelectDesc.text		= string.Empty;
		m_LabelMaterialItemCountStateDesc.text	= string.Empty;

		///* 타이틀.
		m_LabelMainTitle.text			= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21082);
		m_LabelMaterialItemSaleTitle.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21095);

		///* 재료.
		m_LabelPossesionMaterialCountDesc.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21096);
		m_LabelGetGoldDesc.text					= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21097);

		///* 버튼.
		m_LabelMaterialItemSaleOK.text		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5048);
		m_LabelMaterialItemSaleCancel.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5061);

		///* 판매 갯수.
		m_LabelSaleMaterialItemCountDesc.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(55);

		///* 재료 설명.
		m_LabelMaterialItemSelectDesc.text		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(58);
		m_LabelMaterialItemCountStateDesc.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(56);
	}

	/// <summary>
	/// Destroys each slot object and empties the list, so the list never refers to destroyed slots.
	/// </summary>
	private void DeleteItemSlot()
	{
		foreach(EodUIMaterialItemSlot data in m_MaterialItemSlotList)
		{
			UnityEngine.Object.Destroy(data.gameObject);
		}

		m_MaterialItemSlotList.Clear();
	}

	public void DeleteMaterialItemSaleConfirmPopup()
	{
		// Because of this check, the method may be called when no popup exists. Nulling the field
		// keeps the other checks from seeing the destroyed popup.
		if(m_MaterialItemSaleConfirmPopup != null)
		{
			UnityEngine.Object.Destroy(m_MaterialItemSaleConfirmPopup.gameObject);

			m_MaterialItemSaleConfirmPopup = null;
		}
	}

	public void ActiveSelectMaterialItemSlot(bool bCheck)
	{
		NGUITools.SetActive(m_SelectMaterialItemSlot.gameObject, bCheck);
	}

	public void ActiveMaterialItemSaleRoot(bool bCheck)
	{
		NGUITools.SetActive(m_MaterialItemSaleRood, bCheck);
	}

	public void ActiveMaterialItemDescription(bool bCheck)
	{
		NGUITools.SetActive(m_LabelMaterialItemSelectDesc.gameObject, bCheck);
		NGUITools.SetActive(m_LabelMaterialItemCountStateDesc.gameObject, bCheck);
	}

	public void ActiveMaterialItemSaleConfirmPopup(bool bCheck)
	{
		// Requires the confirm popup to exist, because its gameObject is read without a check.
		NGUITools.SetActive(m_MaterialItemSaleConfirmPopup.gameObject, bCheck);
	}

	public void ActiveButtonManager(bool bCheck)
	{
		NGUITools.SetActive(m_ButtonManager, bCheck);
	}

	/// <summary>
	/// Sets or clears the highlight and the selection flag of every slot. A slot click calls this
	/// with false before highlighting itself.
	/// </summary>
	public void ActiveAllMaterialItemSlotSelect(bool bCheck)
	{
		foreach(EodUIMaterialItemSlot data in m_MaterialItemSlotList)
		{
			data.ActiveMaterialSelect(bCheck);
			data.CheckMaterialSelect = bCheck;
		}
	}

	/// <summary>
	/// Only deletes the old slots and arms the delay; Update performs the actual creation.
	/// </summary>
	public void CreateEodUIMaterialSlotFirst()
	{
		m_CheckCreateMaterialSlotFirst = true;

		DeleteItemSlot();
	}

	/**< 보유 재료 슬롯.*/
	public void CreateEodUIMaterialSlot()
	{
		// 재료 슬롯 UI 게임 오브젝트를 가져온다.
		GameObject MaterialItemSlot = null;

		// Loads the slot template. If it is missing, the table is left empty.
		MaterialItemSlot = EodUIManager.Get.CreateSubUI("MaterialItemSlot");

		if(MaterialItemSlot == null)
		{
			return;
		}

		// UI 복제.
		for(int i = 0; i < 6; i++)
		{
			GameObject		MaterialItemSlots	= NGUITools.AddChild(m_MaterialSlotTable.gameObject, MaterialItemSlot);
			EodUIMaterialItemSlot EodUIMaterialItemSlot = MaterialItemSlots.GetComponent<EodUIMaterialItemSlot>();

			// The slot fills its own item, name, grade, count and icon from the index it is given
			// here.
			EodUIMaterialItemSlot.SetEodUIMaterialItemSlot(this, i);
			// Resets the local transform after AddChild so that only the table decides where the
			// slot goes.
			EodUIMaterialItemSlot.transform.localPosition = UnityEngine.Vector3.zero;
			EodUIMaterialItemSlot.transform.localRotation = UnityEngine.Quaternion.identity;
			EodUIMaterialItemSlot.transform.localScale = UnityEngine.Vector3.one;

			// 리스트에 추가.
			m_MaterialItemSlotList.Add(EodUIMaterialItemSlot);

			// 테이블 재설정 및 포지션 출력.
			m_MaterialSlotTable.repositionNow = true;
		}

		// 테이블 재설정 및 포지션 출력.
		m_MaterialSlotTable.repositionNow = true;
	}

	/// <summary>
	/// Creates the confirm popup as a child of this popup. Its setup reads m_ItemData and
	/// m_SaleItemCount at once, so both must already be set.
	/// </summary>
	public void CreateEodUIMaterialItemSaleConfirmPopup()
	{
		// 판매 확인 팝업 UI 게임 오브젝트를 가져온다.
		GameObject MaterialItemSaleConfirmPopup = null;

		MaterialItemSaleConfirmPopup = EodUIManager.Get.CreateSubUI("MaterialItemSaleConfirmPopup");
		
		if(MaterialItemSaleConfirmPopup == null)
		{
			return;
		}

		GameObject					EodUIMaterialItemSaleConfirmPopup	= NGUITools.AddChild(this.gameObject, MaterialItemSaleConfirmPopup);
		m_MaterialItemSaleConfirmPopup									= EodUIMaterialItemSaleConfirmPopup.GetComponent<EodUIMaterialItemSaleConfirmPopup>();

		m_MaterialItemSaleConfirmPopup.SetMaterialItemSaleConfirmPopup(this);
		m_MaterialItemSaleConfirmPopup.transform.localPosition	= UnityEngine.Vector3.zero;
		m_MaterialItemSaleConfirmPopup.transform.localRotation	= UnityEngine.Quaternion.identity;
		m_MaterialItemSaleConfirmPopup.transform.localScale		= UnityEngine.Vector3.one;
	}
		
	#endregion
	//***********************************************************************
	// Reset
	//***********************************************************************
	#region Reset
	/**< 셋팅.*/
	public void SetMaterialItemPopup(EodUISmithy pParent = null)
	{
		m_Parent = pParent;

		Initialize();

		CreateEodUIMaterialSlotFirst();
	}

	/// <summary>
	/// Keeps the current slot objects and only reloads their data, so no deferred creation is
	/// needed.
	/// </summary>
	public void ResetMaterialItemPopup(EodUISmithy pParent = null)
	{
		m_Parent = pParent;

		Initialize();

		ResetMaterialSlotInfo();
	}

	public void ResetMaterialSlotInfo()
	{
		// Each slot gets its list position as its index again, which makes it re-read its item and
		// its owned count.
		int nSlotIndex = 0;

		foreach(EodUIMaterialItemSlot data in m_MaterialItemSlotList)
		{
			data.SetEodUIMaterialItemSlot(this, nSlotIndex);

			nSlotIndex++;
		}
	}

	/**< 설정.*/
	public void SetSelectMaterialItemSlot(Item pItemData)
	{
		m_ItemData = pItemData;

		if(m_ItemData != null)
		{
			ActiveButtonManager(true);
			ActiveMaterialItemDescription(false);

			ActiveSelectMaterialItemSlot(true);
			ActiveMaterialItemSaleRoot(true);

			// Any confirm popup still open for the previous selection is removed.
			DeleteMaterialItemSaleConfirmPopup();
			
			m_SelectMaterialItemSlot.SetSelectMaterialItemSlot(pItemData);

			// Runs after m_ItemData is set, because every sale figure is derived from it.
			SetMaterialItemSaleInfo();
		}
		else
		{
			ActiveButtonManager(false);
			ActiveMaterialItemDescription(true);
		}
	}

	/**< 재료 판매 정보 셋팅.*/
	public void SetMaterialItemSaleInfo()
	{
		// The order matters: SetGetGold multiplies by the sale count that SetSaleMaterialItemCount
		// has just chosen.
		SetPossesionMaterialCount();

		SetSaleMaterialItemCount();

		SetGetGold();
	}

	/// <summary>
	/// Shows the character's count of the selected material.
	/// </summary>
	public void SetPossesionMaterialCount()
	{
		m_LabelPossesionMaterialCountValue.text = string.Empty;

		// The character lookup only decides whether the label is filled. GetPossesionItemCount
		// looks the character up again itself.
		Data.CharacterInfo data = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		if(data != null)
		{
			m_LabelPossesionMaterialCountValue.text = GetPossesionItemCount().ToString();
		}
		else
		{
		}
	}

	/// <summary>
	/// Starts the sale count at 1 if any of the material is owned and at 0 otherwise. For example,
	/// owning 7 gives 1 and owning none gives 0.
	/// </summary>
	public void SetSaleMaterialItemCount()
	{
		m_LabelSaleMaterialItemCountValue.text	= string.Empty;
		m_SaleItemCount							= 0;

		int nItemCount = 0;

		nItemCount = GetPossesionItemCount();

		if(nItemCount > 0)
		{
			m_SaleItemCount = 1;
		}
		else
		{
			m_SaleItemCount = 0;
		}

		m_LabelSaleMaterialItemCountValue.text = m_SaleItemCount.ToString();
	}

	public void SetGetGold()
	{
		// The gold shown is the store sale price times the sale count. For example, a price of 30
		// and a count of 4 give 120.
		int nGetGoldValue = (m_ItemData.storeSalePrice * m_SaleItemCount);

		m_LabelGetGoldValue.text = nGetGoldValue.ToString();
	}

	/// <summary>
	/// Lowers the count but never below 1. Any value other than -1 goes through the clamped branch.
	/// From 7 with -5 the count becomes 2, from 3 with -5 it becomes 1, and at 1 or 0 it is set to
	/// 1.
	/// </summary>
	public void SetMinusPossesionItemCount(int nCount)
	{
		int nMinusPossesionItemCount = 0;

		if(m_SaleItemCount > 1)
		{
			// -버튼.
			if(nCount == -1)
			{
				m_SaleItemCount += nCount;
			}
			// -버튼 -5.
			else
			{
				nMinusPossesionItemCount = m_SaleItemCount + nCount;

				if(nMinusPossesionItemCount > 0)
				{
					m_SaleItemCount += nCount;
				}
				else
				{
					m_SaleItemCount = 1;
				}
			}
		}

		else
		{
			m_SaleItemCount = 1;
		}

		m_LabelSaleMaterialItemCountValue.text = m_SaleItemCount.ToString();

		SetGetGold();
	}

	/// <summary>
	/// Raises the count but never above the owned count. Owning 8 with a count of 6, +5 gives 11,
	/// which is clamped to 8. A count of 3 with +1 gives 4.
	/// </summary>
	public void SetPlusPossesionItemCount(int nCount)
	{
		int nPlusPossesionItemCount = nCount + m_SaleItemCount;

		// +버튼 / +버튼 +5.
		if(nPlusPossesionItemCount <= GetPossesionItemCount())
		{
			m_SaleItemCount = nPlusPossesionItemCount;
		}
		else
		{
			m_SaleItemCount = GetPossesionItemCount();
		}

		m_LabelSaleMaterialItemCountValue.text = m_SaleItemCount.ToString();

		SetGetGold();
	}
	#endregion
	//***********************************************************************
	// 데코 보상 전개.
	//***********************************************************************
	#region 데코 보상 전개

	// 판매 아이템 확인창 확인 버튼을 누른후 다시 재료 판매 팝업을 재설정.
	public void SetRecieveSaleItemInfo()
	{
		// Resets the popup and then selects the same item again, so the slot counts and the sale
		// figures show the amounts after the sale.
		ResetMaterialItemPopup();

		SetSelectMaterialItemSlot(m_ItemData);
	}

	/**< 분해 골드 기입.*/
	public void SetDecompositionPrice()
	{
		if(m_ItemData != null)
		{
			// 판매 골드 보상 계산.
			int			 nPrice		= m_ItemData.storeSalePrice * m_SaleItemCount;
			Data.Account AccountInfo	= EodDataManager.Get.AccountInfo;

			////* 캐릭터 정보 로컬에 분해 골드 보상 정보 저장.
			Data.CharacterInfo pCharInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

			if(pCharInfo != null)
			{
				pCharInfo.AddWorthesItemCount(eEquipType.Gold, nPrice, false);
			}
			else
			{
			}

			////* 로비 #1 갱신.
			EodUILobby pLobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;

			if(pLobbyUI != null)
			{
				pLobbyUI.UpdateGoodsTween();
			}
		}
		else
		{
			return;
		}
	}

	/**< 분해 재료 기입.*/
	public void SetDecompositionMaterialCount()
	{
		if(m_ItemData != null)
		{
			// Finds the character in the account's character list by matching InstanceID to the
			// selected ID, rather than through GetCharacterInfo.
			Data.CharacterInfo pCharInfo = EodDataManager.Get.AccountInfo.Characters.Find
				(
					delegate(Data.CharacterInfo data)
					{
						return data.InstanceID == EodDataManager.Get.SelectCharacterID;
					}
				);

			if(pCharInfo != null)
			{
				// Subtracts the sold count from the character's material of this item's general
				// type code.
				pCharInfo.AddMaterialCount(m_ItemData.generalTypeCode, -m_SaleItemCount);
			}
			else
			{
			}

			////* 저장.
			EodDataManager.Get.AccountInfo.Save();
		}
		else
		{
		}
	}
	#endregion
	//***********************************************************************
	// 체크.
	//***********************************************************************
	#region 체크
	public int GetPossesionItemCount()
	{
		// Returns 0 when there is no selected character or the character has no entry for the
		// item, so callers can treat "no data" as "none owned".
		int nItemCount = 0;

		Data.CharacterInfo data = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		if(data != null)
		{
			Data.ItemInfo itemInfo = data.FindWorthes(m_ItemData.generalTypeCode);
			if(itemInfo != null)
			{
				nItemCount = itemInfo.Count;
			}
		}
		else
		{
		}

		return nItemCount;
	}

	/// <summary>
	/// True only when at least one of the selected material is owned.
	/// </summary>
	public bool CheckPossesionItemCount()
	{
		bool bCheck	= false;

		int nItemCount = 0;

		nItemCount = GetPossesionItemCount();

		if(nItemCount > 0)
		{
			bCheck = true;
		}

		return bCheck;
	}
	#endregion
	//***********************************************************************
	// 팝업.
	//***********************************************************************
	#region 팝업
	public void OnClose()
	{
	}

	public void OnClickNormalLeft()
	{
		// Each stepper button does nothing when the character owns none of the selected material.
		if(!CheckPossesionItemCount())
		{
			return;
		}

		// The stepper buttons map to -1, -5, +1 and +5.
		SetMinusPossesionItemCount(-1);
	}

	public void OnClickDoubleLeft()
	{
		if(!CheckPossesionItemCount())
		{
			return;
		}

		SetMinusPossesionItemCount(-5);
	}

	public void OnClickNormalRight()
	{
		if(!CheckPossesionItemCount())
		{
			return;
		}

		SetPlusPossesionItemCount(1);
	}

	public void OnClickDoubleRight()
	{
		if(!CheckPossesionItemCount())
		{
			return;
		}

		SetPlusPossesionItemCount(5);
	}

	/// <summary>
	/// Shows an OK message when none of the selected material is owned, otherwise opens the
	/// confirm popup if an item is selected.
	/// </summary>
	public void OnClickMaterialItemSaleOK()
	{
		// 예외처리 : 판매 갯수 확인.
		if(!CheckPossesionItemCount())
		{
			// When none is owned, enters the OK-message state and shows a single-button system
			// message instead of the confirm popup.
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);

			EodUISystemMessage.Get.SetText(
				EodUISystemMessage.eState.OK,
				EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57),
				null,
				null,
				null);

			return;
		}

		if(m_ItemData != null)
		{
			// Enters the sale-message state before the confirm popup is created. The confirm popup
			// enters the same state again during its setup.
			EodStateManager.Get.InState(eStatePosition.MaterialSaleMessage);

			CreateEodUIMaterialItemSaleConfirmPopup();
		}
		else
		{
		}
	}

	public void OnClickMaterialItemSaleCancel()
	{
		// Unlike SetSelectMaterialItemSlot(null), this also clears the slot highlights and hides
		// the sale panel and the selected slot.
		m_ItemData = null;
		
		ActiveAllMaterialItemSlotSelect(false);
		ActiveMaterialItemDescription(true);
		ActiveButtonManager(false);

		ActiveSelectMaterialItemSlot(false);
		ActiveMaterialItemSaleRoot(false);
		DeleteMaterialItemSaleConfirmPopup();
	}
	#endregion
	//***********************************************************************
	// 통신 네트워크.
	//***********************************************************************
	#region 통신 네트워크
	// 판매 확인창.
	public void SendNetworkItemSaleTest()
	{
		// Shows a waiting UI, then completes the sale locally through a coroutine; the shown path
		// sends no request.
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		OnTransferItemSale();
	}
	
	private void OnTransferItemSale()
	{
		StartCoroutine(OnCompleteItemSale());
	}

	private IEnumerator OnCompleteItemSale()
	{
		// The zero-second wait postpones the rest of the coroutine to a later frame, so the
		// waiting UI is drawn before it is removed.
		yield return new WaitForSeconds(0f);

		EodUIManager.Get.RemoveWaitingUI();

		// Gold is added before the refresh, while m_SaleItemCount still holds the sold amount. The
		// material is deducted before the refresh reads the counts again.
		SetDecompositionPrice();

		SetDecompositionMaterialCount();

		SetRecieveSaleItemInfo();

		// Runs after the refresh, so it replaces the 0-or-1 value SetSaleMaterialItemCount just
		// chose. The count label is not updated here.
		m_SaleItemCount = 1;

		yield return null;
	}
	#endregion
}
