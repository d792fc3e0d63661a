/*
 * Popup that sums mail rewards by worth code and shows one item icon for each code in a UITable.
 * SetEodUIMailAllReceivePopup merges the rewards, creates the icon template once and adds one
 * child per code. Showing the popup sets the localized title and button text, and OK leaves the
 * popup state.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

public sealed class EodUIMailAllReceivePopup : EodUIBase
{
	public UITable uiTable;

	public UILabel labelTitleName;
	public UILabel labelBtnOK;

	#region Initialize
	void Awake()
	{
	
	}
	
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	public override void SetVisible(bool Visible)
	{
		base.SetVisible(Visible);
		
		if(Visible == true)
		{
			Initialize();
		}
	}
	
	private void Initialize ()
	{
		InitializeText ();
	}

	private void InitializeText ()
	{
		labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21050);
		labelBtnOK.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21085);
	}

	public void SetEodUIMailAllReceivePopup(Worth[] worths)
	{	
		// Maps worth code to its total amount; for example, entries (5, 10) and (5, 20) become one
		// entry (5, 30).
		Dictionary<int, int> data = new Dictionary<int, int> ();
		foreach (Worth item in worths) {	
			int amount = 0;
			if( data.TryGetValue(item.worthCode, out amount) == true)
			{
				data[item.worthCode] = amount + item.amount;
			}
			else
			{
				data.Add(item.worthCode, item.amount);
			}
		}


		// The template is created once and a copy is added under the table for each merged code.
		GameObject goMailReceiveItemIcon = EodUIManager.Get.CreateSubUI("MailReceiveItemIcon");

		foreach (KeyValuePair<int, int> item in data) {
			GameObject subUiInstance = NGUITools.AddChild(uiTable.gameObject, goMailReceiveItemIcon);
			subUiInstance.GetComponent<EodUIMailReceiveItemIcon>().SetEodUIMailReceiveItemIcon(item.Key, item.Value);
		}

		// Asks the table to lay out the added icons again.
		uiTable.repositionNow = true;
	}
	#endregion
	
	#region ButtonEvent
	public void OnClickOK()
	{
		EodStateManager.Get.OutState();
	}
	#endregion
}
