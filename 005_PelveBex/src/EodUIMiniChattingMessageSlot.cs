/*
 * Renders one chat message as a coloured NGUI label and fades it out after a delay.
 * SetMiniChattingMessage resets the slot through Initialize, stores the message, starts the timer
 * and builds the text in SetChatting. Update counts m_nowChatAlphaTime up to m_maxChatAlphaTime,
 * which Initialize sets to 5 seconds, and then enables a one-second TweenAlpha from 1 to 0. The
 * text combines a channel label and a sender phrase from the text table with colour codes from the
 * data manager. Guild join and leave notices are parsed out of the message body.
 */
using System.Text.RegularExpressions;

using UnityEngine;

using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodUIMiniChattingMessageSlot : MonoBehaviour
{
	public GameObject 				m_chattingOjbect							= null;

	public CChattingMsgInfo			m_miniMsg									= null;			//Mini Message
	
	public UILabel					m_labelChattingInfo							= null;	
	
	/// <summary>
	/// Set by SetMiniChattingMessage and cleared when the delay ends, so the fade starts once per
	/// message.
	/// </summary>
	public bool						m_checkChatAlphaStart						= false;
	public float					m_nowChatAlphaTime							= 0.0f;
	public float					m_maxChatAlphaTime							= 0.0f;	
	
	// Unity Kit
	void Awake()
	{
	}
	
	void Start()
	{
	}
	
	void Update()
	{			
		if(true == m_checkChatAlphaStart)
		{
			m_nowChatAlphaTime	+= Time.deltaTime;
			// With the 5-second value from Initialize, the fade starts on the first frame where
			// the accumulated deltaTime reaches 5.
			if(m_nowChatAlphaTime >= m_maxChatAlphaTime)
			{
				m_checkChatAlphaStart	= false;
				m_nowChatAlphaTime		= 0.0f;

				SetChattinTweenAlpha();
			}
		}
	}	
	
	// EodUIMiniChattingMessageSlot
	public void Initialize()
	{
		InitializeText();
		m_miniMsg		= null;
		
		// The tween is disabled, rewound and forced to full opacity so a reused slot starts
		// visible and does not keep fading.
		m_chattingOjbect.gameObject.GetComponent<TweenAlpha>().enabled	= false;
		m_chattingOjbect.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
		m_chattingOjbect.gameObject.GetComponent<TweenAlpha>().value	= 1.0f;
		
		m_checkChatAlphaStart			= false;
		m_nowChatAlphaTime				= 0.0f;	
		m_maxChatAlphaTime				= 5.0f;
	}
	
	private void InitializeText()
	{
		m_labelChattingInfo.text					= string.Empty;
	}	
	
	public void SetMiniChattingMessage(CChattingMsgInfo pMsg)
	{
		Initialize();
		
		m_miniMsg		= pMsg;	

		// The timer starts before SetChatting builds the text.
		m_checkChatAlphaStart	= true;
		
		SetChatting();
	}
	
	public void SetChatting()
	{
		m_labelChattingInfo.text					= string.Empty;
		
		string strText								= string.Empty;	
		string strChattingInfo						= string.Empty;
		string strWhis								= string.Empty;	
		
		// m_miniMsg must be set before this runs. Chat types other than these six cases leave the
		// label empty.
		switch(m_miniMsg.chattingType)
		{
		case (int)eChatType.CT_NORMAL:
			//Text
			strText								= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21201);
					
			// The sender phrase uses one of two format entries, depending on whether sendType
			// equals eSend; each receives strSender as {0}.
			if((int)eChatType.eSend == m_miniMsg.sendType)
			{
				strWhis		= string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21237), 
												m_miniMsg.strSender);
			}
			else
			{
				strWhis		= string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21238), 
												m_miniMsg.strSender);
			}
			
			// Colour codes {0} and {2} tint the channel tag and the sender phrase; [ffffff]
			// switches the message body to white.
			m_labelChattingInfo.text				= string.Format("{0}[{1}] {2}<{3}> [ffffff]{4}",
																	EodDataManager.Get.GetColorToString(0),
																	strText,
																	EodDataManager.Get.GetColorToString(1),
																	strWhis, 
																	m_miniMsg.strMsg);
			break;	
		case (int)eChatType.CT_WHISPER:
			//Text
			strText								= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21202);
			
			if((int)eChatType.eSend == m_miniMsg.sendType)
			{
				strWhis		= string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21237), 
												m_miniMsg.strSender);
			}
			else
			{
				strWhis		= string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21238), 
												m_miniMsg.strSender);
			}
			
			//Msg
			strChattingInfo						= string.Format("{0}[{1}] {2}<{3}> {4}{5}",
																EodDataManager.Get.GetColorToString(3),
																strText,
																EodDataManager.Get.GetColorToString(1),
																strWhis, 
																EodDataManager.Get.GetColorToString(3),
																m_miniMsg.strMsg);		
			
			m_labelChattingInfo.text				= strChattingInfo;	
			break;
		case (int)eChatType.CT_GUILD:
			//Text
			strText								= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21203);
			
			if((int)eChatType.eSend == m_miniMsg.sendType)
			{
				strWhis		= string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21237), 
												m_miniMsg.strSender);
			}
			else
			{
				strWhis		= string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21238), 
												m_miniMsg.strSender);
			}
			
			//Msg
			strChattingInfo						= string.Format("{0}[{1}] {2}<{3}> [ffffff]{4}",
																EodDataManager.Get.GetColorToString(2),
																strText,
																EodDataManager.Get.GetColorToString(1),
																strWhis, 
																m_miniMsg.strMsg);					
			
			m_labelChattingInfo.text				= strChattingInfo;
			break;	
		
		case (int)eChatType.CT_PARTY:
			strText								= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21204);
			
			if((int)eChatType.eSend == m_miniMsg.sendType)
			{
				strWhis		= string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21237), 
												m_miniMsg.strSender);
			}
			else
			{
				strWhis		= string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21238), 
												m_miniMsg.strSender);
			}
			
			string strPartyInfo				= string.Format("{0}[{1}] {2}<{3}> [ffffff]{4}",
																EodDataManager.Get.GetColorToString(2),
																strText,
																EodDataManager.Get.GetColorToString(1),
																strWhis, 
																m_miniMsg.strMsg);						
			
			m_labelChattingInfo.text				= strPartyInfo;
			break;	
		case (int)eChatType.SYSTEM_GUILD_JOIN_INFO:
			// strMsg must hold a name and a numeric ID separated by ';'. Fewer parts throw
			// IndexOutOfRangeException, and a non-numeric ID throws FormatException. For example,
			// "Abc;12" yields name Abc and ID 12.
			string[] arrayGuildJoinName				= Regex.Split(m_miniMsg.strMsg, ";");
			
			string strGuildJoinName					= arrayGuildJoinName[0];
			int nGuildJoinMemberID					= int.Parse(arrayGuildJoinName[1]);
			
			// The ID fills {0} and the name fills {1} in the text entry's format.
			m_labelChattingInfo.text				= string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(384), 
																	nGuildJoinMemberID, strGuildJoinName);
			break;
		case (int)eChatType.SYSTEM_GUILD_LEAVE_INFO:
			string[] arrayGuildLeaveName			= Regex.Split(m_miniMsg.strMsg, ";");
						
			string strGuildLeaveName				= arrayGuildLeaveName[0];
			int nGuildLeaveMemberID					= int.Parse(arrayGuildLeaveName[1]);
			
			m_labelChattingInfo.text				= string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(385), 
																	nGuildLeaveMemberID, strGuildLeaveName);
			break;			
		}			
	}
	
	public void SetChattinTweenAlpha()
	{
		// Enabled with from 1, to 0 and a one-second duration, which fades the whole chat object
		// out.
		m_chattingOjbect.gameObject.GetComponent<TweenAlpha>().enabled	= true;
		m_chattingOjbect.gameObject.GetComponent<TweenAlpha>().from					= 1.0f;
		m_chattingOjbect.gameObject.GetComponent<TweenAlpha>().to					= 0.0f;
		m_chattingOjbect.gameObject.GetComponent<TweenAlpha>().duration				= 1.0f;
	}
	
	// UI Callback
	public void OnClickClose()
	{
		// Pinch
		if(1 < Input.touchCount)
		{
			return;
		}	
	}	
}
