/*
 * Shows a confirmation dialog for a material sale. Its parent, the material popup, creates it and
 * supplies the selected item and sale count for the message. OK leaves the message state, has the
 * parent complete the sale and then destroys this dialog through the parent. Cancel only leaves
 * the state.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIMaterialItemSaleConfirmPopup : MonoBehaviour
{
	public EodUIMaterialItemPopup m_Parent;

	////* 텍스트
	public UILabel m_LabelMaterialItemSaleConfirmDesc;
	public UILabel m_LabelBtnMaterialItemSaleConfirmOK;
	public UILabel m_LabelBtnMaterialItemSaleConfirmCancel;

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
	}

	private void InitializeText()
	{
		///* 텍스트 정보를 담을 변수 초기화.
		m_LabelMaterialItemSaleConfirmDesc.text		= string.Empty;
		m_LabelBtnMaterialItemSaleConfirmOK.text	= string.Empty;
		m_LabelBtnMaterialItemSaleConfirmCancel.text	= string.Empty;

		///* 버튼.
		m_LabelBtnMaterialItemSaleConfirmOK.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21085);
		m_LabelBtnMaterialItemSaleConfirmCancel.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21086);
	}
	#endregion
	//***********************************************************************
	// Reset
	//***********************************************************************
	#region Reset
	public void SetMaterialItemSaleConfirmPopup(EodUIMaterialItemPopup pParent)
	{
		// m_Parent must be set before SetMaterialItemSaleConfirmDesc, which reads the parent's
		// item and count.
		m_Parent = pParent;

		// OK and Cancel each call OutState once to leave this state.
		EodStateManager.Get.InState(eStatePosition.MaterialSaleMessage);

		Initialize();

		SetMaterialItemSaleConfirmDesc();
	}

	public void SetMaterialItemSaleConfirmDesc()
	{
		m_LabelMaterialItemSaleConfirmDesc.text = string.Empty;

		string	sItemName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_Parent.m_ItemData.nameTextKey);
		string	sDesc = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(59);

		// The text-table format string gets the item name as its first argument and the sale count
		// as its second.
		m_LabelMaterialItemSaleConfirmDesc.text = string.Format(sDesc, sItemName, m_Parent.m_SaleItemCount);
	}
	#endregion
	//***********************************************************************
	// 팝업.
	//***********************************************************************
	#region 팝업
	public void OnClose()
	{
	}

	public void OnClickMaterialItemSaleConfirmOK()
	{
		// The parent destroys this dialog right after the sale call, so nothing should touch this
		// object after that line.
		EodStateManager.Get.OutState();

		m_Parent.SendNetworkItemSaleTest();

		// 판매 아이템 확인창 삭제.
		m_Parent.DeleteMaterialItemSaleConfirmPopup();
	}

	public void OnClickMaterialItemSaleConfirmCancel()
	{
		// Only leaves the state. The dialog object stays until the parent removes it, for example
		// when the selection changes or the sale is cancelled.
		EodStateManager.Get.OutState();
	}
	#endregion
}
