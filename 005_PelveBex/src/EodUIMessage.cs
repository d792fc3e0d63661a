/*
 * Runs a reusable message popup with three button layouts: none, OK only, and OK plus Cancel.
 * SetButtonStateAndMessage shows the popup, picks the layout, sets the text and stores the OK and
 * Cancel callbacks. OnOK first sends the optional serialized message to callbackCaller and then
 * calls the OK callback. Both handlers clear the stored callbacks and hide the popup. The
 * no-button layout closes itself through OnCancel after two seconds.
 */
using System;

public sealed class EodUIMessage : EodUIBase
{
	//************************************************************************
	// 이벤트.
	//************************************************************************
	#region 이벤트
	public delegate void EventCallback();

	[UnityEngine.SerializeField]
	private UnityEngine.GameObject	callbackCaller;

	/// <summary>
	/// Method name sent through SendMessage to callbackCaller on every OK press, when both are set.
	/// Unlike the delegates, it is not cleared after use.
	/// </summary>
	[UnityEngine.SerializeField]
	private string					eventCallbackName = string.Empty;
	#endregion
	//************************************************************************
	// 게임오브젝트 UI.
	//************************************************************************
	#region 게임오브젝트 UI
	private UIPanel				panel;

	[UnityEngine.SerializeField]
	private UnityEngine.GameObject	OkCancelButtonRoot;
	[UnityEngine.SerializeField]
	private UnityEngine.GameObject	OnlyOkButtonRoot;

	/**< 프리팹 연결 Reference.**/
	public UnityEngine.GameObject	m_btnOK;
	public UnityEngine.GameObject	m_btnCancel;

	// OK / Cancel 눌렀을때 호출되어질 Callback.
	private EventCallback			OKButtonClick;
	private EventCallback			CancelButtonClick;
	#endregion
	//************************************************************************
	// 데이터.
	//************************************************************************
	#region 데이터
	public UILabel					m_txtMessage;
	#endregion
	//************************************************************************
	// Enum.
	//************************************************************************
	#region Enum
	public enum eBTN_STATE
	{
		eNONE,
		eOK,
		eOK_CANCEL
	};
	#endregion
	//************************************************************************
	#region Function
	public void	SetButtonStateAndMessage(eBTN_STATE State, string Message, EventCallback OKAction = null, EventCallback CancelAction = null)
	{
		SetupGUIContents(State);
		SetMessage(Message);

		// The callbacks are stored after SetupGUIContents, whose CancelInvoke stops an earlier
		// auto-cancel before it could reach these new callbacks.
		OKButtonClick		= OKAction;
		CancelButtonClick	= CancelAction;
	}
	#endregion
	//************************************************************************
	// 버튼 클릭.
	//************************************************************************
	#region Button Click
	public void	OnOK()
	{
		if( callbackCaller != null && string.IsNullOrEmpty(eventCallbackName) == false )
		{
			callbackCaller.SendMessage(eventCallbackName);
		}
		if( OKButtonClick != null )
		{
			OKButtonClick();
		}

		// Clearing the callbacks after the call keeps a second press from running them again.
		OKButtonClick		= null;
		CancelButtonClick	= null;

		SetVisible(false);
	}

	public void OnCancel()
	{
		if( CancelButtonClick != null )
		{
			CancelButtonClick();
		}

		OKButtonClick		= null;
		CancelButtonClick	= null;
		
		SetVisible(false);
	}
	#endregion
	//************************************************************************
	// 메시지 출력.
	//************************************************************************
	#region 
	private void SetMessage(string Message)
	{
		// UILabel is a Unity object, so this test is false both when the label is null and when it
		// has been destroyed.
		if( m_txtMessage )
		{
			m_txtMessage.text = Message;
		}
	}
	#endregion
	//************************************************************************
	// GUI 설정.
	//************************************************************************
	#region GUI 설정
	private void SetupGUIContents(eBTN_STATE State)
	{
		CancelInvoke("OnCancel");
		SetVisible(true);

		switch(State)
		{
			case eBTN_STATE.eNONE:
			{
				NGUITools.SetActive(OkCancelButtonRoot, false);
				NGUITools.SetActive(OnlyOkButtonRoot, false);
				// With no buttons the popup cancels itself after 2 seconds; a pending Invoke is
				// not cancelled if the popup is closed sooner, but is cancelled when it is reused.
				Invoke("OnCancel", 2.0f);
				break;
			}
				
			case eBTN_STATE.eOK:
				NGUITools.SetActive(OkCancelButtonRoot, false);
				NGUITools.SetActive(OnlyOkButtonRoot, true);

				break;

			case eBTN_STATE.eOK_CANCEL:
				NGUITools.SetActive(OkCancelButtonRoot, true);
				NGUITools.SetActive(OnlyOkButtonRoot, false);
				break;
		}
	}
	#endregion
}
