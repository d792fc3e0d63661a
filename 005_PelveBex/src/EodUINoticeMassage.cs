/*
 * Drives two scrolling notice bands, one for announcements and one for events, and passes system
 * notices on to a stacked notice list. SetSystemMassgeInfo and SetNoticeMassgeInfo reset and show
 * the matching band. SetTweenStartState then sets that band's label and scrolls its main object
 * from x 580 to x -580 over 6 seconds. The OnFinish handlers chain the rest: two main passes, a
 * 3-second slide of the sub object, then a 5-second hold that Update counts before the Init method
 * hides the band again. Update also sends a typed message to all users once each time
 * m_checkSendAllUserSystemMessage is set.
 */
using UnityEngine;

public sealed class EodUINoticeMassage : EodUIBase
{
	// gameobject
	public EodUINoticeMsgInfo m_noticeMsgInfo;

	public GameObject m_AnnouncementMsgMainObject;
	public GameObject m_AnnouncementMsgSubObject;
	public GameObject m_EventMsgMainObject;
	public GameObject m_EventMsgSubObject;

	public UILabel m_labelAnnouncementMsg;
	public UILabel m_labelEventMsg;

	/// <summary>
	/// Number of finished main-object passes for each band; reaching 2 switches the band to the
	/// sub-object slide.
	/// </summary>
	int	m_countAnnouncementMsgMain;
	int	m_countEventMsgMain;

	/// <summary>
	/// Set by the sub-object finish handlers to start the hold timer in Update, and cleared when
	/// the hold ends or the band is reset.
	/// </summary>
	bool m_checkAnnouncementMsgMain;
	bool m_checkEventMsgMain;

	float m_nowAnnouncementMsgTime;
	/// <summary>
	/// Hold time in seconds after the sub slide; each Init call restores it to 5.
	/// </summary>
	float m_maxAnnouncementMsgTime = 5.0f;

	float m_nowEventMsgTime;
	float m_maxEventMsgTime = 5.0f;

	/// <summary>
	/// Tween endpoints set in InitNoticeMassgeInfo: main passes run from 580 to -580 and the sub
	/// slide runs from 1160 to 580, so the sub slide ends where each main pass starts.
	/// </summary>
	Vector3 m_vecFirstMsgPosition;
	Vector3 m_vecSecondMsgPosition;
	Vector3 m_vecFirstStartMsgPosition;
	Vector3 m_vecEndMsgPosition;

	public eNoticeMessageType m_noticeMessageType;

	public bool m_checkSendAllUserSystemMessage = false;
	public string m_strSendAllUserSystemMessage;

	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{
		// The flag is cleared before sending, so setting it once sends at most one message; an
		// empty string clears the flag without sending anything.
		if (m_checkSendAllUserSystemMessage)
		{
			m_checkSendAllUserSystemMessage = false;
			if (m_strSendAllUserSystemMessage.Length > 0)
			{
				// The two sends differ only in the third argument, 1 for a system notice and 2 for
				// an event notice; any other type sends nothing.
				switch (m_noticeMessageType)
				{
					case eNoticeMessageType.SystemMessage:
						// 일반 공지
						EodChatServerManager.Get.CmdSendNotifyMsg(-1, m_strSendAllUserSystemMessage, 1, 1, 1, 1, 1, 2, 3, 1);
					break;
					case eNoticeMessageType.EventMessage:
						// 이벤트 공지
						EodChatServerManager.Get.CmdSendNotifyMsg(-1, m_strSendAllUserSystemMessage, 2, 1, 1, 1, 1, 2, 3, 1);
					break;
				}
			}
		}

		if (m_checkAnnouncementMsgMain)
		{
			// Counts the hold after the sub slide; at 60 fps it takes about 300 frames to reach 5
			// seconds, and then the band is reset and hidden.
			m_nowAnnouncementMsgTime += Time.deltaTime;
			if (m_nowAnnouncementMsgTime >= m_maxAnnouncementMsgTime)
			{
				m_checkAnnouncementMsgMain = false;
				m_nowAnnouncementMsgTime = 0.0f;

				InitAnnouncementMsg();
			}
		}

		if (m_checkEventMsgMain)
		{
			m_nowEventMsgTime += Time.deltaTime;
			if (m_nowEventMsgTime >= m_maxEventMsgTime)
			{
				m_checkEventMsgMain = false;
				m_nowEventMsgTime = 0.0f;

				InitEventMsg();
			}
		}
	}
	public void ActiveAnnouncementMsg(bool bCheck)
	{
		NGUITools.SetActive(m_AnnouncementMsgMainObject, bCheck);
	}

	public void ActiveEventMsg(bool bCheck)
	{
		NGUITools.SetActive(m_EventMsgMainObject, bCheck);
	}

	/// <summary>
	/// Text is cleared before the bands are reset; SetVisible runs this on every show.
	/// </summary>
	public void Initialize()
	{
		InitializeText();

		InitNoticeMassgeInfo();
	}

	void InitializeText()
	{
		m_labelAnnouncementMsg.text = string.Empty;
		m_labelEventMsg.text = string.Empty;
		m_strSendAllUserSystemMessage = string.Empty;
	}

	public void InitNoticeMassgeInfo()
	{
		m_vecFirstMsgPosition = new Vector3(580.0f, 0.0f, 0.0f);
		m_vecSecondMsgPosition = new Vector3(-580.0f, 0.0f, 0.0f);
		m_vecFirstStartMsgPosition = new Vector3(1160.0f, 0.0f, 0.0f);
		m_vecEndMsgPosition = new Vector3(580.0f, 0.0f, 0.0f);

		InitAnnouncementMsg();
		InitEventMsg();
	}

	/// <summary>
	/// Returns the announcement band to idle: counter and timer are zeroed, both tweens are
	/// disabled and the main object is hidden. It runs on timeout, on show, and before each new
	/// announcement, so a new message restarts the sequence from the first pass.
	/// </summary>
	public void InitAnnouncementMsg()
	{
		m_countAnnouncementMsgMain = 0;
		m_checkAnnouncementMsgMain = false;
		m_nowAnnouncementMsgTime = 0.0f;
		m_maxAnnouncementMsgTime = 5.0f;

		m_AnnouncementMsgMainObject.gameObject.GetComponent<TweenPosition>().enabled = false;
		m_AnnouncementMsgSubObject.gameObject.GetComponent<TweenPosition>().enabled = false;

		ActiveAnnouncementMsg(false);
	}

	/// <summary>
	/// The same reset as InitAnnouncementMsg, applied to the event band.
	/// </summary>
	public void InitEventMsg()
	{
		m_countEventMsgMain = 0;
		m_checkEventMsgMain = false;
		m_nowEventMsgTime = 0.0f;
		m_maxEventMsgTime = 5.0f;

		m_EventMsgMainObject.gameObject.GetComponent<TweenPosition>().enabled = false;
		m_EventMsgSubObject.gameObject.GetComponent<TweenPosition>().enabled = false;

		ActiveEventMsg(false);
	}

	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		if (visible)
			Initialize();
	}

	/// <summary>
	/// Announcement and event types reset and show their band; the system type leaves both bands
	/// alone, and SetTweenStartState then routes the message by the same type.
	/// </summary>
	public void SetSystemMassgeInfo(WelraRel.RP_SC_SYSTEM_MSG pRp)
	{
		switch (pRp.mType)
		{
			case (int)eChatState.eAnnouncement:
				{
					InitAnnouncementMsg();
					ActiveAnnouncementMsg(true);
				}
				break;
			case (int)eChatState.eEvent:
				{
					InitEventMsg();
					ActiveEventMsg(true);
				}
				break;
			case (int)eChatState.eSystem:
				break;
		}

		SetTweenStartState(pRp.mType, pRp.mMsg);
	}

	/// <summary>
	/// Routes notify replies exactly as SetSystemMassgeInfo routes system replies.
	/// </summary>
	public void SetNoticeMassgeInfo(WelraRel.RP_SC_NOTIFY_MSG pRp)
	{
		switch (pRp.mType)
		{
			case (int)eChatState.eAnnouncement:
				{
					InitAnnouncementMsg();
					ActiveAnnouncementMsg(true);
				}
				break;
			case (int)eChatState.eEvent:
				{
					InitEventMsg();
					ActiveEventMsg(true);
				}
				break;
			case (int)eChatState.eSystem:
				break;
		}

		SetTweenStartState(pRp.mType, pRp.mMsg);
	}

	/// <summary>
	/// A type value outside the three eChatState cases changes nothing.
	/// </summary>
	void SetTweenStartState(int nType, string strMsg)
	{
		switch (nType)
		{
			case (int)eChatState.eAnnouncement:
				m_labelAnnouncementMsg.text = strMsg;

				m_AnnouncementMsgMainObject.gameObject.GetComponent<TweenPosition>().enabled = true;
				m_AnnouncementMsgMainObject.gameObject.GetComponent<TweenPosition>().@from = m_vecFirstMsgPosition;
				m_AnnouncementMsgMainObject.gameObject.GetComponent<TweenPosition>().to = m_vecSecondMsgPosition;
				m_AnnouncementMsgMainObject.gameObject.GetComponent<TweenPosition>().duration = 6.0f;
				// ResetToBeginning after PlayForward rewinds the newly enabled tween, so the pass
				// starts at from rather than where the previous run stopped.
				m_AnnouncementMsgMainObject.gameObject.GetComponent<TweenPosition>().PlayForward();
				m_AnnouncementMsgMainObject.gameObject.GetComponent<TweenPosition>().ResetToBeginning();

				break;
			case (int)eChatState.eEvent:
				m_labelEventMsg.text = strMsg;

				m_EventMsgMainObject.gameObject.GetComponent<TweenPosition>().enabled = true;
				m_EventMsgMainObject.gameObject.GetComponent<TweenPosition>().@from = m_vecFirstMsgPosition;
				m_EventMsgMainObject.gameObject.GetComponent<TweenPosition>().to = m_vecSecondMsgPosition;
				m_EventMsgMainObject.gameObject.GetComponent<TweenPosition>().duration = 6.0f;
				m_EventMsgMainObject.gameObject.GetComponent<TweenPosition>().PlayForward();
				m_EventMsgMainObject.gameObject.GetComponent<TweenPosition>().ResetToBeginning();

				break;
			case (int)eChatState.eSystem:
				// System notices are not scrolled; each one becomes a new row in the stacked list.
				m_noticeMsgInfo.SetNoticeMsgInfo(nType, strMsg);
				break;
		}
	}

	/// <summary>
	/// Worked order: the first call makes the count 1 and replays the 6-second main pass. The
	/// second call makes it 2, disables the main tween and slides the sub object from 1160 to 580
	/// in 3 seconds. Any later call also takes the sub branch.
	/// </summary>
	public void OnFinishAnnouncementMsgMainObject()
	{
		m_countAnnouncementMsgMain++;

		if (m_countAnnouncementMsgMain >= 2)
		{
			m_AnnouncementMsgMainObject.gameObject.GetComponent<TweenPosition>().enabled = false;

			m_AnnouncementMsgSubObject.gameObject.GetComponent<TweenPosition>().enabled = true;
			m_AnnouncementMsgSubObject.gameObject.GetComponent<TweenPosition>().@from = m_vecFirstStartMsgPosition;
			m_AnnouncementMsgSubObject.gameObject.GetComponent<TweenPosition>().to = m_vecEndMsgPosition;
			m_AnnouncementMsgSubObject.gameObject.GetComponent<TweenPosition>().duration = 3.0f;
			m_AnnouncementMsgSubObject.gameObject.GetComponent<TweenPosition>().PlayForward();
			m_AnnouncementMsgSubObject.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
		}
		else
		{
			m_AnnouncementMsgMainObject.gameObject.GetComponent<TweenPosition>().enabled = true;
			m_AnnouncementMsgMainObject.gameObject.GetComponent<TweenPosition>().@from = m_vecFirstMsgPosition;
			m_AnnouncementMsgMainObject.gameObject.GetComponent<TweenPosition>().to = m_vecSecondMsgPosition;
			m_AnnouncementMsgMainObject.gameObject.GetComponent<TweenPosition>().duration = 6.0f;
			m_AnnouncementMsgMainObject.gameObject.GetComponent<TweenPosition>().PlayForward();
			m_AnnouncementMsgMainObject.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
		}
	}

	/// <summary>
	/// Moves both objects back to the origin and starts the 5-second hold in Update.
	/// </summary>
	public void OnFinishAnnouncementMsgSubObject()
	{
		m_AnnouncementMsgSubObject.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		m_AnnouncementMsgMainObject.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

		m_checkAnnouncementMsgMain = true;
	}

	/// <summary>
	/// Follows the announcement chain for the event band, with the same counts and timings.
	/// </summary>
	public void OnFinishEventMsgMainObject()
	{
		m_countEventMsgMain++;

		if (m_countEventMsgMain >= 2)
		{
			m_EventMsgMainObject.gameObject.GetComponent<TweenPosition>().enabled = false;

			m_EventMsgSubObject.gameObject.GetComponent<TweenPosition>().enabled = true;
			m_EventMsgSubObject.gameObject.GetComponent<TweenPosition>().@from = m_vecFirstStartMsgPosition;
			m_EventMsgSubObject.gameObject.GetComponent<TweenPosition>().to = m_vecEndMsgPosition;
			m_EventMsgSubObject.gameObject.GetComponent<TweenPosition>().duration = 3.0f;
			m_EventMsgSubObject.gameObject.GetComponent<TweenPosition>().PlayForward();
			m_EventMsgSubObject.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
		}
		else
		{
			m_EventMsgMainObject.gameObject.GetComponent<TweenPosition>().enabled = true;
			m_EventMsgMainObject.gameObject.GetComponent<TweenPosition>().@from = m_vecFirstMsgPosition;
			m_EventMsgMainObject.gameObject.GetComponent<TweenPosition>().to = m_vecSecondMsgPosition;
			m_EventMsgMainObject.gameObject.GetComponent<TweenPosition>().duration = 6.0f;
			m_EventMsgMainObject.gameObject.GetComponent<TweenPosition>().PlayForward();
			m_EventMsgMainObject.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
		}
	}

	public void OnFinishEventMsgSubObject()
	{
		m_checkEventMsgMain = true;

		m_EventMsgSubObject.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		m_EventMsgMainObject.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	}

	public void OnClickClose()
	{
		// Taps made while more than one touch is down are ignored.
		if (Input.touchCount > 1)
		{
			return;
		}

		SetVisible(false);
	}
}
