/*
 * Renders one line of the in-game chat list. SetEodUIInGameChattingSlot stores the owning chat
 * window and a message and clears the label; for a non-null message, SetChatting builds a colored
 * line from text-table entries and the message fields. GetBoxColiderCenter and GetBoxColiderSize
 * fit a click box to the label's printed height, and OnClickChattingMsg passes the sender name
 * back to the owning window when that window is in whisper mode.
 */
using UnityEngine;

public sealed class EodUIInGameChattingSlot : MonoBehaviour
{
    //---------------------------------------------------------
    public EodUIInGameChatting m_mainParent = null;
	/// <summary>
	/// OnClickChattingMsg reads this message's sender, so a click in whisper mode expects it to be
	/// non-null.
	/// </summary>
	public CChattingMsgInfo m_chattingInfo;

	public UILabel m_labelChattingInfo;

	// Use this for initialization
	void Awake()
	{
	}
	
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	//---------------------------------------------------------
	public void Initialize()
	{
		//------------------------------
		InitializeText();
		//------------------------------
	}

	private void InitializeText()
    {
		m_labelChattingInfo.text = string.Empty;	
	}

	public void SetEodUIInGameChattingSlot(EodUIInGameChatting pParent, CChattingMsgInfo pChattingInfo)
    {
		// Clearing the label first means a null message, which skips SetChatting, leaves the slot
		// blank instead of showing the previous line.
		Initialize();

		//--------------------------------
		m_mainParent = pParent;
		m_chattingInfo = pChattingInfo;

		if(m_chattingInfo != null)		
			SetChatting();		
		else
		{

		}
	}


	public void SetChatting()
	{
		// Blanked first, so a chattingType that matches none of the four cases leaves the line
		// empty.
		m_labelChattingInfo.text = string.Empty;

		string strChattingType = string.Empty;
		string strMsg = string.Empty;
		string strSender = string.Empty;
		// chattingType and sendType are ints compared against enum casts. Each case takes a
		// channel title from the text table, then formats the sender with one of two templates,
		// depending on whether sendType equals eSend.
		switch(m_chattingInfo.chattingType)
        {
			case (int)eGameChattingType.eGlobal:
				strChattingType = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21201);

				if (m_chattingInfo.sendType == (int)eGameChattingSendType.eSend)
				{
					strSender = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21237), m_chattingInfo.strSender);
				}
				else
				{
					strSender = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21238), m_chattingInfo.strSender);
				}
				strSender = m_chattingInfo.strSender;
				// NGUI color tags: the first color covers the bracketed channel title, the second
				// covers the sender in angle brackets, and [ffffff] makes the message body white.
				m_labelChattingInfo.text = string.Format("{0}[{1}] {2}<{3}> [ffffff]{4}", EodDataManager.Get.GetColorToString(0), strChattingType,
					EodDataManager.Get.GetColorToString(1), strSender, m_chattingInfo.strMsg);
				break;
			case (int)eGameChattingType.eWorld:
				strChattingType = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21202);
				if (m_chattingInfo.sendType == (int)eGameChattingSendType.eSend)
				{
					strSender = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21237), m_chattingInfo.strSender);
				}
				else
				{
					strSender = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21238), m_chattingInfo.strSender);
				}
				// The world line colors the body with color index 3, the same as its title,
				// instead of white.
				strMsg = string.Format("{0}[{1}] {2}<{3}> {4}{5}", EodDataManager.Get.GetColorToString(3), strChattingType, EodDataManager.Get.GetColorToString(1), 
					strSender, EodDataManager.Get.GetColorToString(3), m_chattingInfo.strMsg);
				m_labelChattingInfo.text = strMsg;

				break;
			case (int)eGameChattingType.eWhisper:
				strChattingType = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21203);
				if (m_chattingInfo.sendType == (int)eGameChattingSendType.eSend)
				{
					strSender = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21237), m_chattingInfo.strSender);
				}
				else
				{
					strSender = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21238), m_chattingInfo.strSender);
				}
				m_labelChattingInfo.text = string.Format("{0}[{1}] {2}<{3}> [ffffff]{4}", EodDataManager.Get.GetColorToString(2), strChattingType,
					EodDataManager.Get.GetColorToString(1), strSender, m_chattingInfo.strMsg);
				break;
			case (int)eGameChattingType.eGuild:
				strChattingType = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21204);
				if (m_chattingInfo.sendType == (int)eGameChattingSendType.eSend)
				{
					strSender = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21237), m_chattingInfo.strSender);
				}
				else
				{
					strSender = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21238), m_chattingInfo.strSender);
				}
				// Same layout and colors as the whisper case; only the channel title entry
				// differs.
				m_labelChattingInfo.text = string.Format("{0}[{1}] {2}<{3}> [ffffff]{4}", EodDataManager.Get.GetColorToString(2), strChattingType,
					EodDataManager.Get.GetColorToString(1), strSender, m_chattingInfo.strMsg);
				break;
		}
		return;

	}

	//---------------------------------------------------------
	public Vector3 GetBoxColiderCenter()
    {
		// The box is a fixed 520 units wide, so x sits at its midpoint, 260, which puts the left
		// edge at the slot's origin.
		Vector3 vBoxColiderCenter = new Vector3();
		vBoxColiderCenter.x = 260;

		Vector2 v2Size = m_labelChattingInfo.printedSize;
		// This equals minus half the height, so the box hangs down from the origin. For a printed
		// height of 40, y = 20 - 40 = -20, which covers y from 0 to -40.
		float fBoxColiderCenterY = (v2Size.y * 0.5f) - v2Size.y;
		vBoxColiderCenter.y = fBoxColiderCenterY;
		return vBoxColiderCenter;
	}
	public Vector3 GetBoxColiderSize()
    {
		// The width matches the 520 used for the center. The height follows the printed text, so a
		// multi-line message gets a taller box.
		Vector3 vBoxColiderSize = new Vector3(520, m_labelChattingInfo.printedSize.y, 1);
		return vBoxColiderSize;
	}

	//---------------------------------------------------------
	public void OnClickClose()
    {
		// Taps made while more than one finger is down are ignored.
		if (Input.touchCount > 1)
		{
			return;
		}
	}

	public void OnClickChattingMsg()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		
		// A click acts only in whisper mode: it makes this line's sender the whisper target and
		// asks the window to refresh its talk state with that name.
		if (m_mainParent != null && m_mainParent.m_eChattingType == eChattingType.eWhisper)
        {
			m_mainParent.m_strReceiveUserName = m_chattingInfo.strSender;
			m_mainParent.SetTalkMsgState(m_mainParent.m_eChattingType, m_mainParent.m_strReceiveUserName);
		}
	}
}
