/*
 * Popup that lists gacha rewards in a UITable and closes through the OK button. Each call to
 * SetEodUIGachaResultPopup adds one result icon and replays the popup's own animation. While an
 * icon's entry animation runs, it sets IsAnimating, and OnClickOK ignores clicks until the flag is
 * cleared. Showing the popup resets the tutorial code to -1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Client.Define;

public sealed class EodUIGachaResultPopup : EodUIBase
{
	public UITable uiTable;

	public UILabel labelBtnOK;

	/// <summary>
	/// Stays -1 after every show; OnClickOK ends the current tutorial only when the value is above
	/// -1.
	/// </summary>
	public int		m_progressTutorialCode;

	/// <summary>
	/// Written by EodUIGachaResultIcon through the write-only IsAnimating property and read only by
	/// OnClickOK.
	/// </summary>
	private bool isAnimating = false;
	public Animator animator;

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

	public bool IsAnimating{set{isAnimating = value;}}

	private void Initialize ()
	{
		InitializeText ();

		m_progressTutorialCode = -1;
	}

	private void InitializeText ()
	{
		labelBtnOK.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21085);
	}

	public void SetEodUIGachaResultPopup(ItemInfo itemInfo, int amount)
	{	
		if( itemInfo != null )
		{			
			GameObject goGachaResultIcon = EodUIManager.Get.CreateSubUI("GachaResultIcon");
			if (goGachaResultIcon == null){
				
				return;
			}
			
			// The icon is parented under the table's object, so the table lays it out with the
			// other results.
			GameObject subUiInstance = NGUITools.AddChild(uiTable.gameObject, goGachaResultIcon);
			
			EodUIGachaResultIcon uiGachaResultIcon = subUiInstance.GetComponent<EodUIGachaResultIcon>();	
			uiGachaResultIcon.SetEodUIGachaResultIcon(this, itemInfo, amount);

			StartCoroutine (SetAnimation ());
		}
	}

	IEnumerator SetAnimation () 
	{
		animator.SetTrigger("GoodShopGachaResult_11EA");
		// A normalized time of 1.5 means the state has played once and then half again before the
		// animator is sent to Idle.
		while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.5f){		
			yield return null;
		}
		
		animator.SetTrigger("Idle");
	}
	#endregion
	
	#region ButtonEvent
	public void OnClickOK()
	{
		if (isAnimating) {
			return;
		}

		// OutState still runs after the tutorial ends, so the popup closes in both cases.
		if( m_progressTutorialCode > -1 )
		{
			EodTutorialManager.Get.EndNowProgressTutorial();
		}

		EodStateManager.Get.OutState();
	}
	#endregion
}
