/*
 * A confirmation popup for item decomposition, owned by an EodUISmithy.
 * SetDecompositionConfirmPopup loads the localized labels, stores the parent and enters
 * ItemDevideMessage state. Both OK and Cancel leave that state. OK also calls the parent's
 * decomposition popup to send the test request and asks the parent to delete this popup, but only
 * when NetworkConnectionState is false.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Client.Define;

public sealed class EodUIDecompositionConfirmPopup : MonoBehaviour
{
	#region << Member variable >>
	public EodUISmithy m_Parent = null;
	
	public UILabel labelItemDecompositionDesc = null;
	public UILabel labelBtnItemDecompositionCancel = null;
	public UILabel labelBtnItemDecompositionOK = null;
	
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
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	#endregion
	
	#region << EodUIUpgradeConfirmPopup Method >>
	public void Initialize()
	{
		InitializeText();
	}
	
	private void InitializeText()
	{
		labelItemDecompositionDesc.text = string.Empty;
		labelBtnItemDecompositionCancel.text = string.Empty;
		labelBtnItemDecompositionOK.text = string.Empty;

		// The description and the two button captions come from the text table by key in the
		// current language.
		labelItemDecompositionDesc.text			= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(  46 );
		labelBtnItemDecompositionCancel.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21086 );
		labelBtnItemDecompositionOK.text		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21085 );
	}

	public void SetDecompositionConfirmPopup(EodUISmithy pParent)
	{
		Initialize();
		m_Parent = pParent;

		EodStateManager.Get.InState(eStatePosition.ItemDevideMessage);
	}

	
	public void OnClose()
	{
	}
	
	public void OnClickItemDecompositionOK()
	{
		EodStateManager.Get.OutState();
		EodStateManager.Get.SetStopState(0.5f);

		
		// m_Parent must already have been set by SetDecompositionConfirmPopup, because this branch
		// dereferences it.
		if (EodGameManager.Get.NetworkConnectionState == false)
		{
			m_Parent.m_DecompositionPopup.SendNetworkItemDecompositionTest();
			m_Parent.DeleteItemDecompositionConfirmPopup();
		}
		else
		{
		}
	}
	
	public void OnClickItemDecompositionCancel()
	{
		EodStateManager.Get.OutState();
	}
	#endregion
}
