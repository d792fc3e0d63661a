/*
 * Confirms a smithy item upgrade before it is sent. SetItemUpgradeConfirmPopup stores the
 * EodUISmithy parent, enters the ItemUpgradeMessage state and builds the description from the item
 * held by the parent's upgrade popup. Both buttons leave that state; OK also sets a 0.5 second
 * stop state and sends the upgrade request through the upgrade popup only when
 * NetworkConnectionState is false.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.Data;

public sealed class EodUIItemUpgradeConfirmPopup : MonoBehaviour
{
	public EodUISmithy m_Parent;
	public UILabel labelItemUpgradeConfirmDesc;   	
	public UILabel labelBtnItemUpgradeOK;  		
	public UILabel labelBtnItemUpgradeCancel;  		

	void Awake() {}
	
	// Use this for initialization
	void Start() {}
	
	// Update is called once per frame
	void Update() {}
	
	public void Initialize()
	{
		InitializeText();
	}
	
	/// <summary>
	/// Button captions come from fixed text keys; the description stays empty until
	/// SetItemUpgradeConfirmDescription fills it.
	/// </summary>
	private void InitializeText()
	{
		labelItemUpgradeConfirmDesc.text 	= string.Empty;
		labelBtnItemUpgradeOK.text 			= string.Empty;
		labelBtnItemUpgradeCancel.text 		= string.Empty;
		
		labelBtnItemUpgradeOK.text			= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21085 );
		labelBtnItemUpgradeCancel.text		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21086 );
	}
	
	public void SetItemUpgradeConfirmPopup(EodUISmithy pParent)
	{
		Initialize();
		
		m_Parent			= pParent;

		EodStateManager.Get.InState(eStatePosition.ItemUpgradeMessage);
		
		if(m_Parent.m_ItemUpgradePopup != null)
		{
			SetItemUpgradeConfirmDescription(m_Parent.m_ItemUpgradePopup.m_itemInfo);
		}
	}

	/// <summary>
	/// Inserts the display name as {0} into text 52. For example, EnhanceLevel 3 puts "+3 " before
	/// the name, while level 0 shows the bare name. A missing table entry leaves the name empty,
	/// and a null item leaves the description unchanged.
	/// </summary>
	public void SetItemUpgradeConfirmDescription( ItemInfo pItemInfo )
	{
		string	itemName = string.Empty;
		string	itemNameLong = string.Empty;

		if (pItemInfo != null)
		{
			Item pData = EodGameDatascriptManager.Get.ItemTable.GetData((int)pItemInfo.GeneralTypeCode);
			
			if (pData != null)
			{
				itemName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(pData.nameTextKey);
			}
			else
			{
			}

			if ((int)pItemInfo.EnhanceLevel == 0)
			{
				itemNameLong = itemName;
			}
			else
			{
				itemNameLong = string.Format("+{0} {1}", pItemInfo.EnhanceLevel, itemName);
			}

			labelItemUpgradeConfirmDesc.text	= string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 52 ), itemNameLong );
		}
	}
	
	public void OnClose()
	{
	}
	
	public void OnClickItemUpgradeOK()
	{
		// Leaves the message state entered when the popup opened.
		EodStateManager.Get.OutState();
		EodStateManager.Get.SetStopState(0.5f);

		if (m_Parent.m_ItemUpgradePopup != null)
		{
			if (!EodGameManager.Get.NetworkConnectionState)
			{
				m_Parent.m_ItemUpgradePopup.SendNetworkItemUpgradeTest();
			}
			else
			{
			}
		}
		else
		{
		}
	}
	
	public void OnClickItemUpgradeCancel()
	{
		EodStateManager.Get.OutState();	
	}
}
