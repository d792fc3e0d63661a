/*
 * Runs the in-game chat window built on NGUI: a panel that slides in and out, four tabs (total,
 * whisper, party, guild), a text input and five stored macro messages. Typed text is copied from
 * the input into m_strChatting each frame. Outside the editor, losing focus sends it through
 * SendChattingMessage, which routes it by tab to EodChatServerManager and adds a local copy.
 * Incoming messages enter through SetAddChattingInfo and are queued while the panel is open on a
 * matching tab. The next Update turns them into slot objects, trimmed to 20; opening the panel or
 * switching tabs instead rebuilds the list from the server manager's stored history. Initialize,
 * run each time the window is shown, resets tabs, input, strings and panel positions that the
 * other calls read.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIInGameChatting : EodUIBase
{	
	public EodUIInGameMiniChattingMessage	m_inGameMiniChattingMessage			= null;
	public EodUIMessageMacroPopup			m_messageMacroPopup					= null;
	public GameObject						m_MainTweenObject					= null;
	public GameObject						m_MacroRootObject					= null;
	public GameObject						m_btnOpenChatting					= null;
	public GameObject						m_btnCloseChatting					= null;	
	public GameObject						m_receiveChatting					= null;
	public UITable							m_chattingUItable					= null;
	public UILabel							m_labelTotalTab						= null;
	public UILabel							m_labelWhisperTab					= null;
	public UILabel							m_labelPartyTab						= null;
	public UILabel							m_labelGuildTab						= null;
	public UILabel							m_labelInputChatting				= null;
	public UILabel							m_labelMacro						= null;
    public UIToggle                         m_totalTab                          = null;
    public UIToggle                         m_whisperTab                        = null;
    public UIToggle                         m_guildTab                          = null;
    public UIToggle                         m_partyTab                          = null;
    public UIInput                          m_inputChatting                     = null;
	/// <summary>
	/// Tab whose messages the slot list shows and whose channel SendChattingMessage uses; set only
	/// by Initialize and the Click*Tab handlers.
	/// </summary>
	public eChattingType					m_eChattingType						= eChattingType.eTotal;
	/// <summary>
	/// Incoming messages queued by SetAddChattingInfo while the panel is open;
	/// CreateInGameChattingSlot turns them into slots and then clears it.
	/// </summary>
	public List<CChattingMsgInfo>			m_addChattingInfoList				= null;
	/// <summary>
	/// Slots this class has created, oldest first; CreateInGameChattingSlot keeps it at 20 by
	/// destroying index 0.
	/// </summary>
	public List<EodUIInGameChattingSlot>	m_addInGameChattingSlotList			= null;
	public string							m_strCharacterName					= null;
	public string							m_strChatting						= null;
	/// <summary>
	/// Whisper reply target: the sender of the last incoming whisper, or the last name this client
	/// whispered to.
	/// </summary>
	public string							m_strReceiveUserName				= null;
	public string							m_strSaveChatting					= null;
	/// <summary>
	/// Panel x-positions used by SetTweenPosition; Initialize sets back to (-560,0,0) and front to
	/// (-12,0,0), so opening slides the panel 548 units right.
	/// </summary>
	public Vector3							m_vecFrontPosition					= Vector3.zero;
	public Vector3							m_vecBackPosition					= Vector3.zero;
	/// <summary>
	/// True while the panel is open or sliding open; gates slot creation and decides what
	/// OnFinishChattingWindow does.
	/// </summary>
	public bool								m_checkChattingOpenState			= false;
	public bool								m_checkAddChattingInfo				= false;
	/// <summary>
	/// Whether the input had focus on the last Update, so the frame in which focus is lost can be
	/// detected.
	/// </summary>
	public bool								m_checkInpuState					= false;
	/// <summary>
	/// Macro rate-limit state: a 3-second window opened by the first macro press, the presses
	/// counted in it, and the flag that blocks sends once five are reached.
	/// </summary>
	public bool								m_checkInputMacroTime				= false;
	public bool								m_checkContinueInputMacro			= false;
	public float							m_nowInputMacroTime					= 0f;
	public int								m_countInputMacro					= 0;
	
	public EodUIInGameChatting() {}

	void Awake()
	{
	}
	
	void Start() 
	{
	}
	
	void Update()
	{
		// While focused, the typed text is copied each frame, because sending reads m_strChatting
		// and not the input.
		if ( m_inputChatting.isSelected )
		{
			if ( false == m_checkInpuState )
			{
				m_checkInpuState = true;
			}
			
			UpdateChatting();
		}
		else
		{
			// Focus was just lost: take the final text and, outside the editor, send it, so
			// leaving the field submits the line.
			if ( true == m_checkInpuState )
			{
				m_checkInpuState			= false;			
				UpdateChatting();
							
				if ( false == Application.isEditor )
				{
					OnClickEnterTalk();
				}
			}
		}
		
		// Slots for queued messages are built here once per frame, not inside SetAddChattingInfo.
		if ( true == m_checkAddChattingInfo )
		{
			m_checkAddChattingInfo			= false;
			CreateInGameChattingSlot();
		}
		
		if ( true == m_checkInputMacroTime )
		{
			// The block flag is set here, one frame after the fifth press is counted, so
			// CheckContinueInputMacroTime returns false for presses one to five and true from the
			// sixth press inside the window.
			if ( 5 <= m_countInputMacro )	{	m_checkContinueInputMacro	= true;	}
			m_nowInputMacroTime				+= Time.deltaTime;
			// The window is fixed from the first press, not sliding: after 3 seconds of
			// accumulated time, count, flag and timer all reset and the next press opens a new
			// window.
			if ( m_nowInputMacroTime >= 3.0f )
			{
				m_checkInputMacroTime		= false;
				m_checkContinueInputMacro	= false;
				m_nowInputMacroTime			= 0f;
				m_countInputMacro			= 0;
			}
		}
	}
	
	/// <summary>
	/// Keeps m_strChatting equal to the input text, the value the send path and OnSubmit read.
	/// </summary>
	void UpdateChatting()
	{
		if ( m_strChatting != m_inputChatting.value )
		{
			m_strChatting = m_inputChatting.value;
		}
	}
	
	/// <summary>
	/// Replaces every occurrence of each chat-language banned word with localized text 21395 and
	/// writes the result to both the input and m_strChatting, so the next Update does not bring
	/// back the old text. Later filters see earlier replacements. Example: banned "abc" in
	/// "xabcyabc" gives x, that text, y, that text. Needs m_strChatting non-null, which Initialize
	/// ensures.
	/// </summary>
	public void OnSubmit()
	{
		List<BanFilterText> filterList = EodGameDatascriptManager.Get.BanFilterTextTable.GetDataListByFilterType( eTextFilteringType.ChattingLanguage );
		foreach ( BanFilterText filter in filterList )
		{
			if ( true == m_strChatting.Contains( filter.text ) )
			{
				string str = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21395 );
				m_inputChatting.value	= m_strChatting.Replace( filter.text, str );
				m_strChatting			= m_inputChatting.value;
			}
		}
	}
	
	public void ActiveInGameMiniChattingMessage( bool bCheck )
	{
		NGUITools.SetActive( m_inGameMiniChattingMessage.gameObject, bCheck );        
    }
    
    public void ActiveMainObject( bool bCheck )
	{
		NGUITools.SetActive( m_MainTweenObject, bCheck );        
    }
    
    public void ActiveMacroRootObject( bool bCheck )
	{
		NGUITools.SetActive( m_MacroRootObject, bCheck );        
    }
    
    public void ActiveBtnOpenChatting( bool bCheck )
	{
		NGUITools.SetActive( m_btnOpenChatting, bCheck );        
    }
    
    public void ActiveBtnCloseChatting( bool bCheck )
	{
		NGUITools.SetActive( m_btnCloseChatting, bCheck );        
    }
    
	public void ActiveMessageMacroPopup( bool bCheck )
	{		
		NGUITools.SetActive( m_messageMacroPopup.gameObject, bCheck );
	}
	
	/// <summary>
	/// Destroys only the slots tracked in m_addInGameChattingSlotList; any other children of the
	/// table stay.
	/// </summary>
	public void DeleteInGameChattingSlotList()
	{
		foreach ( EodUIInGameChattingSlot slot in m_addInGameChattingSlotList )
		{
			Destroy( slot.gameObject );
		}
		m_addInGameChattingSlotList.Clear();
	}
	
	/// <summary>
	/// Destroys every child of the table, tracked or not. GetComponentInChildren&lt;Transform&gt;
	/// returns the table's own transform, so the loop walks its direct children; Destroy takes
	/// effect at the end of the frame, so the children stay attached while the loop runs.
	/// </summary>
	public void DeleteAllInGameChattingSlotList() {
		Transform trans							= m_chattingUItable.transform.gameObject.GetComponentInChildren<Transform>();
		foreach ( Transform delTrans in trans )
		{
			Destroy( delTrans.gameObject );
		}
		m_addInGameChattingSlotList.Clear();
	}
    
	/// <summary>
	/// Resets the window to closed on the total tab. Both tweens are disabled, so the panel and
	/// receive indicator stay put until SetTweenPosition or SetReceiveChattingState enables them
	/// again.
	/// </summary>
	public void Initialize()
	{
		InitializeText();
		
		if ( Application.isEditor )
		{
			// In the editor the ban filter runs on every text change; OnClickEnterTalk also runs
			// it before sending, but only in the editor.
			EventDelegate.Add( m_inputChatting.onChange, new EventDelegate.Callback( this.OnSubmit ) );
		}
        DeleteInGameChattingSlotList();
		m_MainTweenObject.gameObject.GetComponent<TweenPosition>().enabled = false;
		m_receiveChatting.gameObject.GetComponent<TweenScale>().enabled = false;
		ActiveMacroRootObject( false );
		ActiveBtnOpenChatting( true );
		ActiveBtnCloseChatting( false );
		ActiveMessageMacroPopup( false );
		
		m_eChattingType							= eChattingType.eTotal;
		m_totalTab.startsActive					= true;
		m_checkAddChattingInfo					= false;
		m_checkChattingOpenState				= false;
		m_totalTab.value						= true;
		m_checkInpuState						= false;
		m_strChatting							= string.Empty;
		m_strReceiveUserName					= string.Empty;
		m_strSaveChatting						= string.Empty;		
		m_vecBackPosition						= new Vector3( -560.0f, 0.0f, 0.0f );
		m_vecFrontPosition						= new Vector3( -12f, 0.0f, 0.0f );
		m_strCharacterName						= string.Empty;
		m_strReceiveUserName					= string.Empty;
		
		SetEodUIInGameChatting();
	}
	
	/// <summary>
	/// Labels are blanked first, then filled by text id from the table for the current language.
	/// </summary>
	void InitializeText()
	{
		m_labelTotalTab.text					= string.Empty;
		m_labelWhisperTab.text					= string.Empty;
		m_labelPartyTab.text					= string.Empty;
		m_labelGuildTab.text					= string.Empty;
		m_labelInputChatting.text				= string.Empty;
		m_labelMacro.text						= string.Empty;
		
		m_labelTotalTab.text					= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21201 );
		m_labelWhisperTab.text					= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21202 );
		m_labelPartyTab.text					= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21203 );
		m_labelGuildTab.text					= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21204 );
		m_labelMacro.text						= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21396 );
	}
	
	public override void SetVisible( bool visible )
	{
		base.SetVisible( visible );
		
		if ( visible )
		{
			Initialize();
		}
	}
	
	/// <summary>
	/// Takes the display name from the selected character; if no info is found, the name stays
	/// empty from Initialize.
	/// </summary>
	public void SetEodUIInGameChatting()
	{
		PelveBex.EvilOfDarkness.Data.CharacterInfo info = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		if ( null != info )
		{
			m_strCharacterName	= info.Name;
		}
	}
	
	/// <summary>
	/// Slides the panel between the back and front positions over 0.5 s. from and to are set before
	/// each play, so one tween serves both directions. Opening also stops the receive pulse and
	/// sets its scale back to 1.
	/// </summary>
	public void SetTweenPosition( eDirectPositionType eType )
	{
		switch ( eType )
		{
		case eDirectPositionType.eFront:
			m_receiveChatting.gameObject.GetComponent<TweenScale>().enabled		= false;
			m_receiveChatting.transform.localScale								= new Vector3( 1.0f, 1.0f, 1.0f );
			
			m_MainTweenObject.gameObject.GetComponent<TweenPosition>().enabled 	= true;
			m_MainTweenObject.gameObject.GetComponent<TweenPosition>().from		= m_vecBackPosition;
			m_MainTweenObject.gameObject.GetComponent<TweenPosition>().to		= m_vecFrontPosition;
			m_MainTweenObject.gameObject.GetComponent<TweenPosition>().duration 	= 0.5f;
			m_MainTweenObject.gameObject.GetComponent<TweenPosition>().PlayForward();
			m_MainTweenObject.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
			break;
		case eDirectPositionType.eBack:
			m_MainTweenObject.gameObject.GetComponent<TweenPosition>().enabled 	= true;
			m_MainTweenObject.gameObject.GetComponent<TweenPosition>().from		= m_vecFrontPosition;
			m_MainTweenObject.gameObject.GetComponent<TweenPosition>().to		= m_vecBackPosition;
			m_MainTweenObject.gameObject.GetComponent<TweenPosition>().duration 	= 0.5f;
			m_MainTweenObject.gameObject.GetComponent<TweenPosition>().PlayForward();
			m_MainTweenObject.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
			break;
		}
	}
	
	/// <summary>
	/// Pulses the receive indicator from scale 1.1 down to 1.0 over 0.5 s.
	/// </summary>
	public void SetReceiveChattingState()
	{
		m_receiveChatting.gameObject.GetComponent<TweenScale>().enabled		= true;
		m_receiveChatting.gameObject.GetComponent<TweenScale>().from		= new Vector3( 1.1f, 1.1f, 1.1f );
		m_receiveChatting.gameObject.GetComponent<TweenScale>().to			= new Vector3( 1.0f, 1.0f, 1.0f );
		m_receiveChatting.gameObject.GetComponent<TweenScale>().duration	= 0.5f;
		m_receiveChatting.gameObject.GetComponent<TweenScale>().PlayForward();
		m_receiveChatting.gameObject.GetComponent<TweenScale>().ResetToBeginning();
	}
	
	/// <summary>
	/// Entry point for each incoming message; for a whisper, the sender becomes the reply target.
	/// </summary>
	public void SetAddChattingInfo( CChattingMsgInfo pMsg )
	{
		switch ( pMsg.chattingType )
		{
		case (int)eChattingType.eTotal:
            break;
		case (int)eChattingType.eWhisper:
			m_strReceiveUserName	= pMsg.strSender;
            break;
		case (int)eChattingType.eParty:
            break;
		case (int)eChattingType.Guild:
            break;
		}
		
		// While the whisper tab is open and the input is not focused, the input is refilled with
		// "/w sender " so a reply goes to whoever whispered last.
		if ( m_eChattingType == eChattingType.eWhisper && false == m_inputChatting.isSelected )
		{
			SetTalkMsgState( m_eChattingType, m_strReceiveUserName );
		}
		
		// Incoming messages for the current tab of the open window (the total tab takes every type)
		// are queued, and their slots are built on the next Update. This batches messages that arrive
		// together into a single table reposition.
		if ( true == m_checkChattingOpenState && ( eChattingType.eTotal == m_eChattingType || (int)m_eChattingType == pMsg.chattingType ) )
		{
			m_addChattingInfoList.Add( pMsg );
			
			m_checkAddChattingInfo	= true;
		}
	}
	
	/// <summary>
	/// Clears m_strChatting and prepares the input for the tab. Whisper writes "/w name " or, with
	/// a null or empty name, just "/w ". Total and guild clear the input. Party leaves the input
	/// text as it was while m_strChatting is empty.
	/// </summary>
	public void SetTalkMsgState( eChattingType chattingType, string strUserName )
	{
		m_strChatting		= string.Empty;
		switch ( chattingType )
		{
		case eChattingType.eTotal:
			m_inputChatting.value	= m_strChatting;
			break;
		case eChattingType.eWhisper:
			if ( string.Empty == strUserName || null == strUserName || string.Empty == strUserName )
			{
				m_strChatting	= string.Format( "/w " );
			}
			else
			{
				m_strChatting	= string.Format( "/w {0} ", strUserName );
			}
			m_inputChatting.value	= m_strChatting;
			break;
		case eChattingType.eParty:
			break;
		case eChattingType.Guild:
			m_inputChatting.value	= m_strChatting;
			break;
		}		
	}
	
	/// <summary>
	/// Pulses the receive indicator and shows the one-line preview for a message, whether or not
	/// the panel is open.
	/// </summary>
	public void SetMiniChattingMessageInfo( CChattingMsgInfo pMsg )
	{
        SetReceiveChattingState();
        ActiveInGameMiniChattingMessage( true );
        m_inGameMiniChattingMessage.SetInGameMiniChattingMessage( pMsg );
	}
	
	/// <summary>
	/// Rebuilds the list from the whole history EodChatServerManager keeps for the current tab.
	/// Party has no history list, so it builds no slots. This path does not trim to 20, and callers
	/// clear the table first.
	/// </summary>
	public void CreateInGameChattingSlotList()
	{
        GameObject createSlot							= EodUIManager.Get.CreateSubUI( "InGameChattingSlot" );
		// AddChild copies the slot template under the table; without a template nothing is built.
		if ( null == createSlot )	{	return;	}

		List<CChattingMsgInfo> addChattingInfoList		= new List<CChattingMsgInfo>();
		switch ( m_eChattingType )
		{
		case eChattingType.eTotal:
			addChattingInfoList							= EodChatServerManager.Get.m_chattingTotalMsgList;
			break;
		case eChattingType.eWhisper:
			addChattingInfoList							= EodChatServerManager.Get.m_chattingWhisperMsgList;
			break;
		case eChattingType.eParty:
			break;
		case eChattingType.Guild:
			addChattingInfoList							= EodChatServerManager.Get.m_chattingGuildMsgList;
			break;
		}
		
		for ( int i = 0; i < addChattingInfoList.Count; ++i )
		{
			GameObject obj							= NGUITools.AddChild( m_chattingUItable.gameObject, createSlot );
	        EodUIInGameChattingSlot slot			= obj.GetComponent<EodUIInGameChattingSlot>();
			slot.SetEodUIInGameChattingSlot( this, addChattingInfoList[i] );
			slot.transform.localPosition			= Vector3.zero;
			slot.transform.localRotation			= Quaternion.identity;
			slot.transform.localScale				= Vector3.one;
			
			// Each slot gets a trigger BoxCollider whose centre and size come from the slot
			// itself.
			slot.transform.gameObject.AddComponent<BoxCollider>();
			slot.transform.gameObject.GetComponent<BoxCollider>().isTrigger			= true;
			slot.transform.gameObject.GetComponent<BoxCollider>().center			= slot.GetBoxColiderCenter();
			slot.transform.gameObject.GetComponent<BoxCollider>().size				= slot.GetBoxColiderSize();
			
			m_addInGameChattingSlotList.Add( slot );
		}
		// A single reposition after all slots are added lays out the table.
		m_chattingUItable.repositionNow					= true;
	}
	
	/// <summary>
	/// Called from Update; appends one slot per queued message to the table.
	/// </summary>
	public void CreateInGameChattingSlot()
	{
		if ( null != m_addChattingInfoList )
		{
			GameObject createSlot						= EodUIManager.Get.CreateSubUI( "InGameChattingSlot" );
			if ( null == createSlot )	{	return;	}
			
			for ( int i = 0; i < m_addChattingInfoList.Count; ++i )
			{
				GameObject obj							= NGUITools.AddChild( m_chattingUItable.gameObject, createSlot );
		        EodUIInGameChattingSlot slot			= obj.GetComponent<EodUIInGameChattingSlot>();
				slot.SetEodUIInGameChattingSlot( this, m_addChattingInfoList[i] );
				slot.transform.localPosition			= Vector3.zero;
				slot.transform.localRotation			= Quaternion.identity;
				slot.transform.localScale				= Vector3.one;
				
				slot.transform.gameObject.AddComponent<BoxCollider>();
				slot.transform.gameObject.GetComponent<BoxCollider>().isTrigger			= true;
				slot.transform.gameObject.GetComponent<BoxCollider>().center			= slot.GetBoxColiderCenter();
				slot.transform.gameObject.GetComponent<BoxCollider>().size				= slot.GetBoxColiderSize();
				
				m_addInGameChattingSlotList.Add( slot );				
				// Caps tracked slots at 20. Example: 20 slots plus one new message gives 21, so
				// index 0 is destroyed and 20 remain.
				if ( m_addInGameChattingSlotList.Count > 20 )
				{
					Destroy( m_addInGameChattingSlotList[0].gameObject );
					m_addInGameChattingSlotList.RemoveAt( 0 );
				}
				m_chattingUItable.repositionNow			= true;
			}
			// The queue is emptied after every message has a slot, so the next Update starts from
			// nothing.
			m_addChattingInfoList.Clear();
			m_chattingUItable.repositionNow				= true;
		}
	}
	
	/// <summary>
	/// Sends m_strChatting on the current tab's channel, adds a local copy through
	/// AddMyChattingInfo and keeps the sent text in m_strSaveChatting.
	/// </summary>
	public void SendChattingMessage()
	{		
		switch ( m_eChattingType )
		{
		case eChattingType.eTotal:
			CChattingMsgInfo pChatting			= new CChattingMsgInfo();
			pChatting.strSender					= EodDataManager.Get.Nickname;
			pChatting.strOpt					= string.Empty;
			pChatting.errorCode					= 0;
			pChatting.sendType					= (int)eGameChattingSendType.eSend;
			pChatting.chattingType				= (int)eChattingType.eTotal;
			pChatting.strMsg					= m_strChatting;
			
			EodChatServerManager.Get.CmdUChannelChat( m_strChatting );
			EodChatServerManager.Get.AddMyChattingInfo( pChatting );
			m_strSaveChatting					= m_strChatting;
			break;
		case eChattingType.eWhisper:
			// Whisper text has the form "/w name message", split on spaces: the second token is
			// the target and the rest is the message. Example: "/w Bob hi there" gives name Bob
			// and message "hi there " with a trailing space. Fewer than three tokens sends
			// nothing.
			string[] divisionChat				= m_strChatting.Split( ' ' );
			CChattingMsgInfo addChattingInfo	= new CChattingMsgInfo();
			addChattingInfo.strSender			= EodDataManager.Get.Nickname;
			addChattingInfo.strOpt				= string.Empty;
			addChattingInfo.errorCode			= 0;
			addChattingInfo.sendType			= (int)eGameChattingSendType.eSend;
			addChattingInfo.chattingType		= (int)eChattingType.eWhisper;
			if ( divisionChat.Length >= 3 )
			{
				string strUserName			= string.Empty;
				string strMsg				= string.Empty;
				
				int cnt						= 0;
				foreach( string msg in divisionChat )
				{
					if ( 0 == cnt && " " == msg )		{		return;	}
					if ( 1 == cnt )
					{
						// A second "/w", as in "/w /w hi", stops the send.
						if ( "/w" == msg )				{		return;	}
						else							{		strUserName	= msg;	}
					}
					else if ( 1 < cnt )					{		strMsg	= strMsg + msg + " ";	}
					cnt++;
				}
				
				// A message made only of spaces is not sent: "/w Bob " splits into three tokens
				// with an empty last one and stops here.
				if ( 0 == strMsg.Trim().Length )		{		return;	}
				m_strReceiveUserName					= strUserName;
				addChattingInfo.strMsg					= strMsg;
				// The local copy lists the target as sender. The target also becomes the reply
				// target, so after sending the input is prefilled for the same person.
				addChattingInfo.strSender				= strUserName;				
				// The third element is replaced by the joined message; any later elements stay as
				// split and are passed to CmdUWhisperChat as well.
				divisionChat[2]							= strMsg;

				EodChatServerManager.Get.CmdUWhisperChat( divisionChat );
				EodChatServerManager.Get.AddMyChattingInfo( addChattingInfo );
				m_strSaveChatting						= strMsg;
			}
			break;
		case eChattingType.eParty:
			CChattingMsgInfo pParty					= new CChattingMsgInfo();
			pParty.strSender						= EodDataManager.Get.Nickname;
			pParty.strOpt							= string.Empty;
			pParty.errorCode						= 0;
			pParty.sendType							= (int)eGameChattingSendType.eSend;
			pParty.chattingType						= (int)eChattingType.eParty;
			
			break;
		case eChattingType.Guild:
			// With an empty guild name, nothing is sent on the guild tab.
			if ( string.Empty == EodDataManager.Get.m_GuildName )		{   return;    }
			
			CChattingMsgInfo pGuild					= new CChattingMsgInfo();
			pGuild.strSender						= EodDataManager.Get.Nickname;
			pGuild.strOpt							= string.Empty;
			pGuild.errorCode						= 0;
			pGuild.sendType							= (int)eGameChattingSendType.eSend;
			pGuild.chattingType						= (int)eChattingType.Guild;
			pGuild.strMsg							= m_strChatting;
			
			EodChatServerManager.Get.CmdGuildChat( m_strChatting, EodDataManager.Get.m_GuildName );
			EodChatServerManager.Get.AddMyChattingInfo( pGuild );
			m_strSaveChatting						= m_strChatting;
			break;
		}
	}
	
	/// <summary>
	/// Sends stored macro message 1 to 5 from EodRegistManager on the current tab; any other number
	/// or an empty stored message sends nothing, and the party tab has no case.
	/// </summary>
	public void SendRegInputMacroMessage( int nNumber )
	{
		string strMessage							= string.Empty;
		switch ( nNumber )
		{
		case 1:
			strMessage								= EodRegistManager.Get.LoadReg_String( EodRegistManager.ERegID.eInputMacroMessage1 );
			break;
		case 2:
			strMessage								= EodRegistManager.Get.LoadReg_String( EodRegistManager.ERegID.eInputMacroMessage2 );
			break;
		case 3:
			strMessage								= EodRegistManager.Get.LoadReg_String( EodRegistManager.ERegID.eInputMacroMessage3 );
			break;
		case 4:
			strMessage								= EodRegistManager.Get.LoadReg_String( EodRegistManager.ERegID.eInputMacroMessage4 );
			break;
		case 5:
			strMessage								= EodRegistManager.Get.LoadReg_String( EodRegistManager.ERegID.eInputMacroMessage5 );
			break;
		}
		
		if ( string.Empty != strMessage )
		{
			switch ( m_eChattingType )
			{
			case eChattingType.eTotal:
				// SetTalkMsgState clears the input; the macro text then replaces it and is sent at
				// once.
				SetTalkMsgState( m_eChattingType, m_strCharacterName );
				m_strChatting							= strMessage;
				m_inputChatting.value					= m_strChatting;
				OnClickEnterTalk();
				break;
			case eChattingType.eWhisper:
				// Whisper macros need a reply target: SetTalkMsgState writes "/w Bob " and the
				// macro is appended, so macro "hello" becomes "/w Bob hello". With no target
				// nothing is sent.
				SetTalkMsgState( m_eChattingType, m_strReceiveUserName );
				if ( string.Empty != m_strReceiveUserName )
				{
					string strChatting				= string.Format( "{0}{1}", m_strChatting, strMessage );
					m_strChatting					= strChatting;
					m_inputChatting.value			= m_strChatting;
					OnClickEnterTalk();
				}
				break;
			case eChattingType.Guild:
				SetTalkMsgState( m_eChattingType, m_strCharacterName );
				m_strChatting							= strMessage;
				m_inputChatting.value					= m_strChatting;
				OnClickEnterTalk();
				break;
			}
		}
	}
	
	/// <summary>
	/// Counts a macro press and starts the 3-second window if it is not running; returns the block
	/// flag as of the last Update.
	/// </summary>
	public bool CheckContinueInputMacroTime()
	{
		m_checkInputMacroTime	= true;
		m_countInputMacro++;
		return m_checkContinueInputMacro;
	}

	/// <summary>
	/// When open, swaps to the close button; when closed, removes all slots and shows the open
	/// button. The position tween is disabled either way.
	/// </summary>
	public void OnFinishChattingWindow()
	{
		if ( true == m_checkChattingOpenState )
		{
			ActiveBtnCloseChatting( true );
			ActiveBtnOpenChatting( false );
						
			m_MainTweenObject.gameObject.GetComponent<TweenPosition>().enabled = false;
		}
		else
		{
			DeleteAllInGameChattingSlotList();
			ActiveBtnCloseChatting( false );
			ActiveBtnOpenChatting( true );
			m_checkChattingOpenState				= false;
			m_MainTweenObject.gameObject.GetComponent<TweenPosition>().enabled = false;
		}
	}
	
	/// <summary>
	/// Tab handlers ignore multi-touch and act only for the toggle that is now on. Each clears the
	/// table, switches the tab, resets the input prefix and rebuilds the history if the panel is
	/// open.
	/// </summary>
	public void ClickTotalTab()
	{
		if ( Input.touchCount > 1 )					{	return;	}
		if ( false == m_totalTab.value	)			{	return;	}
		
		DeleteAllInGameChattingSlotList();
		m_eChattingType								= eChattingType.eTotal;
		SetTalkMsgState( m_eChattingType, string.Empty );
		if ( true == m_checkChattingOpenState )		{	CreateInGameChattingSlotList();		}
	}
	
	/// <summary>
	/// The whisper prefill uses the remembered reply target.
	/// </summary>
	public void ClickWhisperTab()
	{
		if ( Input.touchCount > 1 )					{	return;	}
		if ( false == m_whisperTab.value )			{	return;	}
		
		DeleteAllInGameChattingSlotList();
		m_eChattingType								= eChattingType.eWhisper;
		
		SetTalkMsgState( m_eChattingType, m_strReceiveUserName );
		if ( true == m_checkChattingOpenState )		{	CreateInGameChattingSlotList();		}
	}
	
	public void ClickGuildTab()
	{
		if ( Input.touchCount > 1 )					{	return;	}
		if ( false == m_guildTab.value	)			{	return;	}
		
		DeleteAllInGameChattingSlotList();
		m_eChattingType								= eChattingType.Guild;
		
		SetTalkMsgState( m_eChattingType, string.Empty );
		if ( true == m_checkChattingOpenState )		{	CreateInGameChattingSlotList();		}
	}
	
	/// <summary>
	/// Party leaves the input untouched and, with no history list, shows an empty table.
	/// </summary>
	public void ClickPartyTab()
	{
		if ( Input.touchCount > 1 )					{	return;	}
		if ( false == m_partyTab.value )			{	return;	}
		
		DeleteAllInGameChattingSlotList();
		m_eChattingType								= eChattingType.eParty;
		if ( true == m_checkChattingOpenState )		{	CreateInGameChattingSlotList();		}
	}
		
	public void OnClickClose()
	{
		if ( Input.touchCount > 1 )					{	return;	}
		
		SetVisible( false );
	}

	/// <summary>
	/// The open state is set before the rebuild, so messages arriving during the slide are queued
	/// and added too.
	/// </summary>
	public void OnClickOpenChatting()
	{
		if ( Input.touchCount > 1 )					{	return;	}
		
		if ( false == m_checkChattingOpenState )
		{
			m_checkChattingOpenState				= true;
			ActiveMacroRootObject( true );
			SetTweenPosition( eDirectPositionType.eFront );
			CreateInGameChattingSlotList();
		}
	}
	
	/// <summary>
	/// Slots are not removed here; OnFinishChattingWindow removes them when it runs with the panel
	/// closed.
	/// </summary>
	public void OnClickCloseChatting()
	{
		if ( Input.touchCount > 1 )					{	return;	}
		
		if ( true == m_checkChattingOpenState )
		{
			m_checkChattingOpenState				= false;
			ActiveMacroRootObject( false );
			SetTweenPosition( eDirectPositionType.eBack );
		}
	}
	
	/// <summary>
	/// Sends non-empty text, then SetTalkMsgState refills the input with the tab's prefix; for
	/// whisper it uses the target SendChattingMessage just stored.
	/// </summary>
	public void OnClickEnterTalk()
	{
		if ( Input.touchCount > 1 )					{	return;	}
		
		if ( 0 < m_strChatting.Length )
		{
			if ( Application.isEditor )
			{
				OnSubmit();
			}
			
			SendChattingMessage();
			SetTalkMsgState( m_eChattingType, m_strReceiveUserName );
		}
	}
	
	/// <summary>
	/// Shows the macro popup and lets it set itself up.
	/// </summary>
	public void OnClickMacroInput()
	{
		if ( Input.touchCount > 1 )					{	return;	}
		
		ActiveMessageMacroPopup( true );
		m_messageMacroPopup.SetMessageMacroPopup();
	}
	
	/// <summary>
	/// Each macro button follows this pattern. The sixth press inside a 3-second window sets the
	/// shared flag on EodGameManager and shows system text 371. While that flag is set, further
	/// presses send nothing, and this class never clears it.
	/// </summary>
	public void OnclickInputMacro1()
	{
		if ( Input.touchCount > 1 )					{	return;	}
		
		if ( true == CheckContinueInputMacroTime() )
		{
			EodGameManager.Get.CheckOverChattingInputTime = true;
			EodStateManager.Get.InState( eStatePosition.OkMessageButton );
			EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 371 ), null, null, null );
		}
		else
		{		
			if ( false == EodGameManager.Get.CheckOverChattingInputTime )
			{
				SendRegInputMacroMessage( 1 );
			}
		}		
	}
	
	/// <summary>
	/// Same rate limit as OnclickInputMacro1, for stored message 2.
	/// </summary>
	public void OnclickInputMacro2()
	{
		if ( Input.touchCount > 1 )					{	return;	}
		
		if ( true == CheckContinueInputMacroTime() )
		{
			EodGameManager.Get.CheckOverChattingInputTime = true;
			EodStateManager.Get.InState( eStatePosition.OkMessageButton );
			EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 371 ), null, null, null );
		}
		else
		{		
			if ( false == EodGameManager.Get.CheckOverChattingInputTime )
			{
				SendRegInputMacroMessage( 2 );
			}
		}
	}
	
	public void OnclickInputMacro3()
	{
		if ( Input.touchCount > 1 )					{	return;	}
		
		if ( true == CheckContinueInputMacroTime() )
		{
			EodGameManager.Get.CheckOverChattingInputTime = true;
			EodStateManager.Get.InState( eStatePosition.OkMessageButton );
			EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 371 ), null, null, null );
		}
		else
		{		
			if ( false == EodGameManager.Get.CheckOverChattingInputTime )
			{
				SendRegInputMacroMessage( 3 );
			}
		}
	}
	
	public void OnclickInputMacro4()
	{
		if ( Input.touchCount > 1 )					{	return;	}
		
		if ( true == CheckContinueInputMacroTime() )
		{
			EodGameManager.Get.CheckOverChattingInputTime = true;
			EodStateManager.Get.InState( eStatePosition.OkMessageButton );
			EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 371 ), null, null, null );
		}
		else
		{		
			if ( false == EodGameManager.Get.CheckOverChattingInputTime )
			{
				SendRegInputMacroMessage( 4 );
			}
		}
	}
	
	/// <summary>
	/// Same rate limit, for stored message 5.
	/// </summary>
	public void OnclickInputMacro5()
	{
		if ( Input.touchCount > 1 )					{	return;	}
		
		if ( true == CheckContinueInputMacroTime() )
		{
			EodGameManager.Get.CheckOverChattingInputTime = true;
			EodStateManager.Get.InState( eStatePosition.OkMessageButton );
			EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 371 ), null, null, null );
		}
		else
		{		
			if ( false == EodGameManager.Get.CheckOverChattingInputTime )
			{
				SendRegInputMacroMessage( 5 );
			}
		}
	}
}
