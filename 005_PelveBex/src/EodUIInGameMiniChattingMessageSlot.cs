/*
 * Shows one chat preview line that fades out by itself. SetInGameMiniChattingMessage resets the
 * slot, stores the message, starts a timer and formats the label with the same channel layout as
 * the full chat list. Update adds frame time until the limit set in Initialize (5 seconds) is
 * reached. SetChattinTweenAlpha then enables a TweenAlpha on m_chattingOjbect that fades from 1 to
 * 0 over one second.
 */
using UnityEngine;

public sealed class EodUIInGameMiniChattingMessageSlot : MonoBehaviour
{
    //---------------------------------------------------------
    public GameObject m_chattingOjbect=null;
	public CChattingMsgInfo m_miniMsg;

	public UILabel m_labelChattingInfo;

	/// <summary>
	/// True while the fade delay is counting. It is cleared when the fade starts, so the tween
	/// starts only once per message.
	/// </summary>
	public bool m_checkChatAlphaStart = false;
	public float m_nowChatAlphaTime = 0;
	/// <summary>
	/// Delay in seconds before the fade begins; Initialize sets it to 5.
	/// </summary>
	public float m_maxChatAlphaTime = 0;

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
		if(m_checkChatAlphaStart)
        {
			// Accumulates frame time. At 60 frames per second each step adds about 0.0167, so the
			// 5-second limit is reached after roughly 300 frames.
			m_nowChatAlphaTime = m_nowChatAlphaTime + Time.deltaTime;
			if(m_nowChatAlphaTime >= m_maxChatAlphaTime)
            {
				// Counting stops and the timer resets before the tween starts, so later frames
				// skip this branch.
				m_checkChatAlphaStart = false;
				m_nowChatAlphaTime = 0;
				SetChattinTweenAlpha();
			}
		}

	}

	//---------------------------------------------------------
	public void Initialize()
	{
		//------------------------------
		InitializeText();
		//------------------------------
		m_miniMsg = null;
		// Stops any running fade and resets the timer fields before a new message is assigned.
		m_chattingOjbect.gameObject.GetComponent<TweenAlpha>().enabled = false;
		m_checkChatAlphaStart = false;
		m_nowChatAlphaTime = 0;
		m_maxChatAlphaTime = 5.0f;
	}

	private void InitializeText()
    {
	}

	public void SetInGameMiniChattingMessage(CChattingMsgInfo pMsg)
    {
		Initialize();

		//--------------------------------
		m_miniMsg = pMsg;

		// The timer starts before the label is filled. SetChatting dereferences m_miniMsg, so the
		// caller must pass a non-null message, as EodUIInGameMiniChattingMessage does.
		m_checkChatAlphaStart = true;
		SetChatting();
	}


	public void SetChatting()
	{
		// Blanked first, so an unmatched chattingType leaves an empty line.
		m_labelChattingInfo.text = string.Empty;

		string strChattingType = string.Empty;
		string strMsg = string.Empty;
		string strSender =string.Empty;
		switch(m_miniMsg.chattingType)
        {
			case (int)eGameChattingType.eGlobal:
				strChattingType = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21201);

				if (m_miniMsg.sendType == (int)eGameChattingSendType.eSend)
				{
					strSender = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21237), m_miniMsg.strSender);
				}
				else
				{
					strSender = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21238), m_miniMsg.strSender);
				}

				m_labelChattingInfo.text = string.Format("{0}[{1}] {2}<{3}> [ffffff]{4}", EodDataManager.Get.GetColorToString(0), strChattingType,
					EodDataManager.Get.GetColorToString(1), strSender, m_miniMsg.strMsg);
				break;
			case (int)eGameChattingType.eWorld:
				strChattingType = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21202);
				if (m_miniMsg.sendType == (int)eGameChattingSendType.eSend)
				{
					strSender = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21237), m_miniMsg.strSender);
				}
				else
				{
					strSender = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21238), m_miniMsg.strSender);
				}
				// As in the full chat list, the world line uses color index 3 for both the title
				// and the body instead of a white body.
				strMsg = string.Format("{0}[{1}] {2}<{3}> {4}{5}", EodDataManager.Get.GetColorToString(3), strChattingType, EodDataManager.Get.GetColorToString(1),
					strSender, EodDataManager.Get.GetColorToString(3), m_miniMsg.strMsg);
				m_labelChattingInfo.text = strMsg;

				break;
			case (int)eGameChattingType.eWhisper:
				strChattingType = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21203);
				if (m_miniMsg.sendType == (int)eGameChattingSendType.eSend)
				{
					strSender = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21237), m_miniMsg.strSender);
				}
				else
				{
					strSender = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21238), m_miniMsg.strSender);
				}
				m_labelChattingInfo.text = string.Format("{0}[{1}] {2}<{3}> [ffffff]{4}", EodDataManager.Get.GetColorToString(2), strChattingType,
					EodDataManager.Get.GetColorToString(1), strSender, m_miniMsg.strMsg);
				break;
			case (int)eGameChattingType.eGuild:
				strChattingType = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21204);
				if (m_miniMsg.sendType == (int)eGameChattingSendType.eSend)
				{
					strSender = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21237), m_miniMsg.strSender);
				}
				else
				{
					strSender = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21238), m_miniMsg.strSender);
				}
				m_labelChattingInfo.text = string.Format("{0}[{1}] {2}<{3}> [ffffff]{4}", EodDataManager.Get.GetColorToString(2), strChattingType,
					EodDataManager.Get.GetColorToString(1), strSender, m_miniMsg.strMsg);
				break;
		}
		return;

	}

	public void SetChattinTweenAlpha()
    {
		// Enables the tween, then sets it to go from full to zero alpha over one second.
		m_chattingOjbect.gameObject.GetComponent<TweenAlpha>().enabled = true;
		m_chattingOjbect.gameObject.GetComponent<TweenAlpha>().from = 1;
		m_chattingOjbect.gameObject.GetComponent<TweenAlpha>().to = 0;
		m_chattingOjbect.gameObject.GetComponent<TweenAlpha>().duration = 1.0f;
	}

	//---------------------------------------------------------
	public void OnClickClose()
    {
		if (Input.touchCount > 1)
		{
			return;
		}
	}

}
