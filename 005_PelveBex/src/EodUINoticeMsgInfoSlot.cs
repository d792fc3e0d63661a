/*
 * One row of the system notice list. SetNoticeMsgInfoSlot fills the label and fades the row in
 * from alpha 0 to 1 over 1 second. After OnFinishNoticeMsgSubObject is called, Update counts 5
 * seconds and then asks the owning list to destroy this row.
 */
using UnityEngine;

public sealed class EodUINoticeMsgInfoSlot : MonoBehaviour
{
	/// <summary>
	/// Set by SetNoticeMsgInfoSlot; Update needs it when the hold ends.
	/// </summary>
	EodUINoticeMsgInfo m_mainParent = null;

	public GameObject m_NoticeMsgMainObject;
	public UILabel m_labelNoticeMsg;

	public string m_strNoticeMessage;
	public int m_msgType;

	bool m_checkNoticeMsgMain = false;

	float m_nowNoticeMsgTime = 0.0f;
	float m_maxNoticeMsgTime = 5.0f;

	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{
		if (m_checkNoticeMsgMain)
		{
			m_nowNoticeMsgTime += Time.deltaTime;
			// At the 5-second mark the flag is cleared first, so deletion is requested only once
			// even though the object lives until the end of the frame.
			if (m_nowNoticeMsgTime >= m_maxNoticeMsgTime)
			{
				m_checkNoticeMsgMain = false;
				m_nowNoticeMsgTime = 0.0f;

				m_mainParent.DeleteNoticeMsgSlot(this);
			}
		}
	}

	public void Initialize()
	{
		InitializeText();

		m_checkNoticeMsgMain = false;
		m_msgType = -1;
		m_nowNoticeMsgTime = 0.0f;
		m_maxNoticeMsgTime = 5.0f;

		m_strNoticeMessage = string.Empty;

		m_NoticeMsgMainObject.gameObject.GetComponent<TweenAlpha>().enabled = false;
	}

	void InitializeText()
	{
		m_labelNoticeMsg.text = string.Empty;
	}

	public void SetNoticeMsgInfoSlot(EodUINoticeMsgInfo pParent, int nType, string strMsg)
	{
		// Initialize runs first, so an earlier timer and alpha tween on a reused row are cleared.
		Initialize();

		m_mainParent = pParent;
		m_msgType = nType;
		m_strNoticeMessage = strMsg;

		SetTweenStartState(strMsg);
	}

	void SetTweenStartState(string strMsg)
	{
		m_labelNoticeMsg.text = strMsg;

		m_NoticeMsgMainObject.gameObject.GetComponent<TweenAlpha>().enabled = true;
		m_NoticeMsgMainObject.gameObject.GetComponent<TweenAlpha>().@from = 0.0f;
		m_NoticeMsgMainObject.gameObject.GetComponent<TweenAlpha>().to = 1.0f;
		m_NoticeMsgMainObject.gameObject.GetComponent<TweenAlpha>().duration = 1.0f;
		m_NoticeMsgMainObject.gameObject.GetComponent<TweenAlpha>().PlayForward();
		m_NoticeMsgMainObject.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
	}

	public void OnFinishNoticeMsgSubObject()
	{
		m_checkNoticeMsgMain = true;
	}

	public void OnClickClose()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
	}
}
