/*
 * Shows a chat error message and fades its panel with the TweenAlpha on m_MainObject.
 * SetChatingErrorMsg first resets text, timer and tween, then for eNotGuild sets the message and
 * plays the eFront fade. When m_checkErrorMsgStart is true, Update counts time and plays the eBack
 * fade once it reaches m_maxErrorMsgStartTime, then stops the timer.
 */
using UnityEngine;

public class EodUIChatingErrorMsg : MonoBehaviour
{
	public GameObject m_MainObject;

	public UILabel m_labelChatErrorMessage;

	public eChattingErrorMasType m_ChattingErrorMasType;

	public bool m_checkErrorMsgStart;

	public float m_nowErrorMsgStartTime;

	public float m_maxErrorMsgStartTime = 3f;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (m_checkErrorMsgStart)
		{
			m_nowErrorMsgStartTime += Time.deltaTime;
			// Because Initialize sets the limit to 0, any running timer fires on its first Update
			// after a reset.
			if (m_nowErrorMsgStartTime >= m_maxErrorMsgStartTime)
			{
				m_checkErrorMsgStart = false;
				m_nowErrorMsgStartTime = 0f;
				SetTweenPosition(eDirectPositionType.eBack);
			}
		}
	}

	public void Initialize()
	{
		InitializeText();
		m_checkErrorMsgStart = false;
		m_nowErrorMsgStartTime = 0f;
		// This replaces the field's 3-second default with 0, and every SetChatingErrorMsg call
		// runs it.
		m_maxErrorMsgStartTime = 0f;
		// Disabling the tween stops any fade that is still running before a new message sets one
		// up.
		m_MainObject.gameObject.GetComponent<TweenAlpha>().enabled = false;
		m_ChattingErrorMasType = eChattingErrorMasType.None;
	}

	private void InitializeText()
	{
		m_labelChatErrorMessage.text = string.Empty;
		m_labelChatErrorMessage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(341);
	}

	public void ActiveMainObject(bool bCheck)
	{
		NGUITools.SetActive(m_MainObject, bCheck);
	}

	public void SetChatingErrorMsg(eChattingErrorMasType eErrorType)
	{
		Initialize();
		switch (eErrorType)
		{
		case eChattingErrorMasType.eNotGuild:
			m_labelChatErrorMessage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(341);
			SetTweenPosition(eDirectPositionType.eFront);
			break;
		// eNotWhisper only resets the state: no text change and no fade.
		case eChattingErrorMasType.eNotWhisper:
			break;
		}
	}

	public void SetTweenPosition(eDirectPositionType eType)
	{
		switch (eType)
		{
		// eFront fades from opaque to transparent in 0.5 seconds; eBack runs the reverse, 0 to 1
		// in 0.5 seconds.
		case eDirectPositionType.eFront:
			m_MainObject.gameObject.GetComponent<TweenAlpha>().enabled = true;
			m_MainObject.gameObject.GetComponent<TweenAlpha>().from = 1f;
			m_MainObject.gameObject.GetComponent<TweenAlpha>().to = 0f;
			m_MainObject.gameObject.GetComponent<TweenAlpha>().duration = 0.5f;
			m_MainObject.gameObject.GetComponent<TweenAlpha>().PlayForward();
			m_MainObject.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
			break;
		case eDirectPositionType.eBack:
			m_MainObject.gameObject.GetComponent<TweenAlpha>().enabled = true;
			m_MainObject.gameObject.GetComponent<TweenAlpha>().from = 0f;
			m_MainObject.gameObject.GetComponent<TweenAlpha>().to = 1f;
			m_MainObject.gameObject.GetComponent<TweenAlpha>().duration = 0.5f;
			m_MainObject.gameObject.GetComponent<TweenAlpha>().PlayForward();
			m_MainObject.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
			break;
		}
	}

	public void OnClickClose()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
	}
}
