/*
 * Drives the add-friend panel: it requests pending friend requests and recommended players from
 * the server, searches for a player by nickname, and fills three NGUI grids with slot objects for
 * the results. Each network call is set up the same way: a waiting overlay opens, an OnTransfer
 * callback fills the request with the stored auto-login number and the selected character, and an
 * OnComplete callback closes the overlay and builds slots. Server results pass through the staging
 * lists m_listProposalFriend and m_listRecommendationFriend, which are emptied as soon as their
 * slots exist. Slots are owned through two tracking lists, and Update reacts to flags that slot
 * code or callbacks set.
 */
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.AcceptFriend;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetFacebookFriends;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetRecommandFriends;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetRequestFriends;
using static PelveBex.EvilOfDarkness.Protocol.Game.RefuseFriend;
using static PelveBex.EvilOfDarkness.Protocol.Game.SearchFriend;



using UnityEngine;

////////////////////////////////////////////
public sealed class EodUIAddFriendManager : EodUIBase
{
	///////////////////////////

	#region Local Value

	public EodUIFriendWindow 						m_mainParent;
				
	public GameObject								m_findFriendResultPopup;	
	
	/// <summary>
	/// Mirrored from the input field in Update while the field has focus, so it can lag the field
	/// by up to one frame.
	/// </summary>
	[HideInInspector]
	public string									m_strFindFriend = string.Empty;
	
	public UIGrid									m_UIProposalFriendGrid;
	public UIGrid									m_UIRecommendationFriendGrid;
	public UIGrid 									m_UIFindFriendGrid;
	
	public UILabel									m_labelWatingFriendCount;
	public UILabel									m_labelBtnFindFriend;
	public UILabel									m_labelProposalFriend;
	public UILabel									m_labelRecommendationFriend;
	public UILabel									m_labelFindResultTitle;
	public UILabel									m_labelFindResultDesc;
	public UILabel									m_labelBtnFindResult;
	
	public UIInput									m_inputFindFriend;
	
	/// <summary>
	/// Tracks every proposal slot that is alive; its Count is the number shown in the
	/// waiting-friend label.
	/// </summary>
	public List<EodUIProposalFriendSlot>			m_listProposalFriendSlot;
	/// <summary>
	/// Tracks both recommendation slots and the single search-result slot, because
	/// CreateFindFriendSlot adds to this list too, so clearing it removes both kinds.
	/// </summary>
	public List<EodUIRecommendationFriendSlot>		m_listRecommendationFriendSlot;
	
	/// <summary>
	/// Staging list that holds one server response only between its arrival and slot creation; it
	/// is cleared right after.
	/// </summary>
	List<PlayerCache> 								m_listProposalFriend;	
	List<CPlayerCacheInfo> 							m_listRecommendationFriend;	
	
	/// <summary>
	/// Nothing in this class sets or clears this flag; while it stays true, both grids are asked to
	/// reposition on every frame.
	/// </summary>
	public bool										m_updateRecommendationFriendReposition	=	false;
	public bool										m_checkFindFeindResult					=	false;
	public bool										m_checkDeleteFriendResult				=	false;
	
	GetRequestFriendsEvent 		eventHandlerGetRequestFriends;
	GetRecommandFriendsEvent	eventHandlerGetRecommandFriends;
	SearchFriendEvent			eventHandlerSearchFriend;
	#endregion
	///////////////////////////

	#region Plugins	Functions

	void Awake()
	{
	
	}
	void Start()
	{
	
	}
	
	void Update()
	{
		// These flag checks run in a fixed order. When the delete flag is set, it turns on the
		// find flag, which is only handled on the next frame, so slot rebuilding happens one frame
		// after the delete.
		if(m_checkFindFeindResult)
		{
			m_checkFindFeindResult	=	false;
			CreateRecommendationFriendSlot();
			SetComposalFriendCount();
			// Slots are rebuilt from m_listRecommendationFriend as it stands at that moment, and
			// the list is then emptied so the same entries are not rebuilt twice.
			m_listRecommendationFriend.Clear();
		}
		if(m_checkDeleteFriendResult)
		{
			m_checkDeleteFriendResult	=	false;
			m_checkFindFeindResult		=	true;
		}
		if(m_updateRecommendationFriendReposition)
		{
			m_UIRecommendationFriendGrid.hideInactive = false;
			m_UIRecommendationFriendGrid.repositionNow = true;
			m_UIRecommendationFriendGrid.hideInactive = true;
			
			m_UIProposalFriendGrid.hideInactive = false;
			m_UIProposalFriendGrid.repositionNow = true;
			m_UIProposalFriendGrid.hideInactive = true;
			
		}
		// Copies the typed text only while the input has focus; a value set on the field by code
		// while it is not focused is not picked up.
		if(m_inputFindFriend.isSelected)
		{
			UpdataFindFriend();
		}
	}
	
	#endregion
	///////////////////////////

	#region	Custom 	Functions
	
	void UpdataFindFriend()
	{
		if(m_strFindFriend	!=	m_inputFindFriend.value)
		{
			m_strFindFriend	=	m_inputFindFriend.value;
		}
	}
	
	/// <summary>
	/// Returns true when at least one proposal slot exists, for example 2 slots gives true and 0
	/// gives false.
	/// </summary>
	public bool CheckProposalFriend()
	{
		bool check	=	false;
		if( m_listProposalFriendSlot.Count	>	0	)
		{
			check=	true;			
		}
		return check;
	}
	
	/// <summary>
	/// Runs each time the panel is shown. It resets the labels, the search text and the flags, and
	/// hides the result popup, but it does not request data; SetEodUIAddFriendManager does that.
	/// </summary>
	public void		Initialize()
	{
		InitializeText();
		
		m_strFindFriend								=	string.Empty;
		m_checkFindFeindResult						=	false;
		m_checkDeleteFriendResult					=	false;

		ActiveFindFriendResultPopup( false );
	}

	/// <summary>
	/// Labels are blanked first and then filled from the localized text table by id. The
	/// waiting-count label stays empty until SetComposalFriendCount runs.
	/// </summary>
	void InitializeText()
	{						
		m_labelWatingFriendCount.text	=	string.Empty;
		m_labelBtnFindFriend.text 		= 	string.Empty;
		m_labelProposalFriend.text 		= 	string.Empty;
		m_labelRecommendationFriend.text= 	string.Empty;
		m_labelFindResultTitle.text 	= 	string.Empty;
		m_labelFindResultDesc.text 		= 	string.Empty;
		m_labelBtnFindResult.text 		= 	string.Empty;

		m_labelBtnFindFriend.text 		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21216);
		m_labelProposalFriend.text 		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21214);
		m_labelRecommendationFriend.text= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21215);
		m_labelFindResultTitle.text 	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21236);
		// The failure text set here is the default that the result popup shows until a failure
		// path replaces it.
		m_labelFindResultDesc.text 		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(193);
		m_labelBtnFindResult.text 		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21085);
	}
	
	/// <summary>
	/// DestroyImmediate removes the slot objects at once instead of at the end of the frame, so the
	/// grid can be rebuilt in the same frame without stale children.
	/// </summary>
	public void DeleteProposalFriendSlot()
	{
		foreach(var slot	in	m_listProposalFriendSlot)
		{
			DestroyImmediate(slot.gameObject);
		}
		m_listProposalFriendSlot.Clear();
	}
	
	public void DeleteRecommendationFriendSlot()
	{
		foreach(var slot	in	m_listRecommendationFriendSlot)
		{
			DestroyImmediate(slot.gameObject);
		}
		m_listRecommendationFriendSlot.Clear();
	}
	
	/// <summary>
	/// Finds the first proposal slot whose user id matches and tells that slot to delete itself.
	/// The break right after Remove is needed, because continuing a foreach after changing the list
	/// would throw.
	/// </summary>
	public void DeleteComeProposalFriendSlot( ulong UserID )
	{
		foreach(var slot	in	m_listProposalFriendSlot)
		{
			if(slot.m_proposalFriendInfo.userId == UserID	)
			{
				slot.DeleteResulProposalFriendSlot();
				m_listProposalFriendSlot.Remove(slot);
				break;
			}
		}
	}
	
	/// <summary>
	/// Same lookup as above over the recommendation list, which also holds the search-result slot,
	/// so a matching search result is removed as well.
	/// </summary>
	public void DeleteProposalRecommendationFriendSlot( ulong UserID )
	{
		foreach(var slot	in	m_listRecommendationFriendSlot)
		{
			if(slot.m_proposalFriendInfo.m_playerCacheInfo.userId == UserID	)
			{
				slot.DeleteResultRecommendationFriendSlot();
				m_listRecommendationFriendSlot.Remove(slot);
				break;
			}
		}
	}
	
	/// <summary>
	/// Differs from DeleteProposalRecommendationFriendSlot only in which delete method of the slot
	/// it calls; removal from the list and the early break are the same.
	/// </summary>
	public void DeleteImmediateProposalRecommendationFriendSlot( ulong UserID )
	{
		foreach(var slot	in	m_listRecommendationFriendSlot)
		{
			if(slot.m_proposalFriendInfo.m_playerCacheInfo.userId == UserID	)
			{
				slot.DeleteImmediateResultRecommendationFriendSlot();
				m_listRecommendationFriendSlot.Remove(slot);
				break;
			}
		}
	}
	
	public void ActiveFindFriendResultPopup( bool bCheck )
	{
		NGUITools.SetActive( m_findFriendResultPopup, bCheck );
	}
	
	#endregion
	///////////////////////////

	#region	EodUIAddFriendManager Functions

	public override void SetVisible (bool visible)
	{
		base.SetVisible (visible);
	
		// Only showing the panel resets it; hiding leaves labels and slots as they are.
		if( true == visible )
		{
			Initialize();			
		}					
	}
		
	/// <summary>
	/// Starts both server requests back to back, and each one opens its own waiting overlay.
	/// Existing slots are not cleared here, so calling this again adds to the slots already in the
	/// grids.
	/// </summary>
	public void SetEodUIAddFriendManager()
	{			
		m_checkFindFeindResult		=	false;
		m_checkDeleteFriendResult	=	false;

		ActiveFindFriendResultPopup( false );
		
		SendNetworkGetRequestFriends();
		SendNetworkGetRecommandFriends();
	
	}	
	/// <summary>
	/// The value shown is always the number of proposal slots, even when this is called after
	/// recommendation or search results; for example, 3 slots puts 3 into the localized format
	/// string.
	/// </summary>
	public void SetComposalFriendCount()
	{
		m_labelWatingFriendCount.text	=	string.Empty;
		var	count	=	m_listProposalFriendSlot.Count;
		m_labelWatingFriendCount.text	=	string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21213), count);
	}
			
	/// <summary>
	/// CreateSubUI supplies a template object, and NGUITools.AddChild makes one copy of it under
	/// the grid for each staged entry. If no template comes back, no slots are made and the staging
	/// list is left for the caller to clear.
	/// </summary>
	public void CreateComposalFriendSlot()
	{	
		//해당 UI 를 생성..
		var UI	=	EodUIManager.Get.CreateSubUI( "ProposalFriendSlot" );
		if(UI ==	null)	return;
			
		//목록 만큼 UI 생성 및 셋팅
		for(int i=0; i<m_listProposalFriend.Count; ++i)
		{	
			var ui			=	NGUITools.AddChild( m_UIProposalFriendGrid.gameObject , UI );
			var slotScript	=	ui.GetComponent<EodUIProposalFriendSlot>();
			
			slotScript.SetEodUIProposalFriendSlot( this , m_listProposalFriend[i] ); 
			// The local transform is reset so that the copy sits at the grid origin and the grid
			// alone sets its position when it repositions.
			slotScript.transform.localPosition 	= Vector3.zero;
			slotScript.transform.localRotation 	= Quaternion.identity;
			slotScript.transform.localScale 	= Vector3.one;
			
			m_listProposalFriendSlot.Add(slotScript);
		}	
		
		// Asks the grid to lay out its new children; NGUI does this on its next update, not right
		// away.
		m_UIProposalFriendGrid.repositionNow	=	true;
	}
	
	public void CreateRecommendationFriendSlot()
	{	
		//해당 UI 를 생성..
		var UI	=	EodUIManager.Get.CreateSubUI( "RecommendationFriendSlot" );
		if(UI ==	null)	return;
			
		//목록 만큼 UI 생성 및 셋팅
		for(int i=0; i<m_listRecommendationFriend.Count; ++i)
		{	
			var ui			=	NGUITools.AddChild( m_UIRecommendationFriendGrid.gameObject , UI );
			var slotScript	=	ui.GetComponent<EodUIRecommendationFriendSlot>();
			
			slotScript.SetEodUIProposalFriendSlot( this , m_listRecommendationFriend[i] ); 
			slotScript.transform.localPosition 	= Vector3.zero;
			slotScript.transform.localRotation 	= Quaternion.identity;
			slotScript.transform.localScale 	= Vector3.one;
			
			m_listRecommendationFriendSlot.Add(slotScript);
		}	
		
		m_UIRecommendationFriendGrid.repositionNow	=	true;
	}
	
	/// <summary>
	/// Uses the recommendation slot template and the recommendation staging list but places the
	/// copies under the find grid, while still tracking them in the recommendation slot list.
	/// </summary>
	public void CreateFindFriendSlot()
	{	
		//해당 UI 를 생성..
		var UI	=	EodUIManager.Get.CreateSubUI( "RecommendationFriendSlot" );
		if(UI ==	null)	return;
			
		//목록 만큼 UI 생성 및 셋팅
		for(int i=0; i<m_listRecommendationFriend.Count; ++i)
		{	
			var ui			=	NGUITools.AddChild( m_UIFindFriendGrid.gameObject , UI );
			var slotScript	=	ui.GetComponent<EodUIRecommendationFriendSlot>();
			
			slotScript.SetEodUIProposalFriendSlot( this , m_listRecommendationFriend[i] ); 
			slotScript.transform.localPosition 	= Vector3.zero;
			slotScript.transform.localRotation 	= Quaternion.identity;
			slotScript.transform.localScale 	= Vector3.one;
			
			m_listRecommendationFriendSlot.Add(slotScript);
		}	
		
		m_UIFindFriendGrid.repositionNow	=	true;
	}
	
	#endregion
	///////////////////////////
		
	#region	OnClick	Functions

	public void OnClose()
	{
		SetVisible (false);
	}
		
	public void OnClickFindFriend()
	{
		// An empty search is ignored and no popup is shown.
		if(m_strFindFriend	==	string.Empty )
			return;
			
		// Searching for your own nickname fails on the client with no server call. The comparison
		// is exact, so a different letter case still goes to the server.
		if( m_strFindFriend	==	EodDataManager.Get.Nickname)
		{
			EodStateManager.Get.InState( eStatePosition.FriendFindFaile );
			m_labelFindResultDesc.text	=	EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(253);
			ActiveFindFriendResultPopup( true );
			return;
		}

		

		SendNetworkSearchFriend();
	}
	
	public void OnClickFindResultPopupOK()
	{
		// The press is ignored while more than one finger touches the screen.
		if(Input.touchCount>1)
		{
			return ;
		}
		
		// Leaves the state entered by InState when the popup was shown.
		EodStateManager.Get.OutState();
	}
	
	#endregion
	///////////////////////////////////////

	#region Functions 

	// GetRequestFriends(6202) [수신]
	void SendNetworkGetRequestFriends ()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		
		// A handler is taken from the network manager for each call, and both callbacks are set on
		// it before Transfer runs.
		eventHandlerGetRequestFriends 				= EodNetworkManager.Get.GetEventHandlerTest<GetRequestFriendsEvent>( eProtocolCode.GetRequestFriends);
		eventHandlerGetRequestFriends.OnTransfer 	= OnTransferGetRequestFriends;
        eventHandlerGetRequestFriends.OnComplete 	= OnCompleteGetRequestFriends;

		eventHandlerGetRequestFriends.Transfer ();
		eventHandlerGetRequestFriends.Transfer ();
	}
	
	void OnTransferGetRequestFriends (PelveBex.EvilOfDarkness.Protocol.Game.GetRequestFriends.Request request)
	{
		// If the stored account can be loaded, its auto-login number is parsed as ulong, and text
		// that is not numeric would make ulong.Parse throw. If it cannot be loaded, the request
		// keeps its default authenticationNumber.
		CAutoLoginAccount account = new CAutoLoginAccount();
		if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account, eClass.None))
		{
			request.authenticationNumber = ulong.Parse(account.strAutoLoginNumber);
		}
		else
		{
			
		}
		
		// The character id is only filled in when the selected character is found; otherwise it
		// keeps its default.
		var character	=	EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		if( character != null )
		{		
			request.characterId = character.CharacterID;
		}
		else
		{
	
		}
	}

	void OnCompleteGetRequestFriends (int result, PelveBex.EvilOfDarkness.Protocol.Game.GetRequestFriends.Response response)
	{	
		// The waiting overlay is removed first so that it closes on every path below, errors
		// included. A null response or a null list builds nothing and shows nothing.
		EodUIManager.Get.RemoveWaitingUI();
		if(response !=	null)
		{	
			if(response.requestFriends	!=	null)
			{
				// The response entries are copied into a new list so that CreateComposalFriendSlot
				// can read them from the field.
				m_listProposalFriend =	new List<PlayerCache>();
				foreach( var info in response.requestFriends )
				{
					m_listProposalFriend.Add(info);
				}				
				
				CreateComposalFriendSlot();
				SetComposalFriendCount();	
				m_listProposalFriend.Clear();
					
			}
			else
			{
				//응답 리스트가 NULL
			}						
		}
		else
		{
			//응답 오류
		}
	}
	
	//----------------------------------------소환할 친구들 추천 리스트 보기--
	
	void SendNetworkGetRecommandFriends ()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		
		eventHandlerGetRecommandFriends 			= EodNetworkManager.Get.GetEventHandlerTest<GetRecommandFriendsEvent>( eProtocolCode.GetRecommandFriends);
		eventHandlerGetRecommandFriends.OnTransfer 	= OnTransferGetRecommandFriends;
        eventHandlerGetRecommandFriends.OnComplete	= OnCompleteGetRecommandFriends;

		eventHandlerGetRecommandFriends.Transfer ();
		eventHandlerGetRecommandFriends.Transfer ();
	}
	
	void OnTransferGetRecommandFriends (PelveBex.EvilOfDarkness.Protocol.Game.GetRecommandFriends.Request request)
	{
		CAutoLoginAccount account = new CAutoLoginAccount();
		if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account, eClass.None))
		{
			request.authenticationNumber = ulong.Parse(account.strAutoLoginNumber);
		}
		else
		{

		}
		
		var character	=	EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		if( character != null )
		{		
			request.characterId = character.CharacterID;
		}
		else
		{

		}
	}

	void OnCompleteGetRecommandFriends (int result, PelveBex.EvilOfDarkness.Protocol.Game.GetRecommandFriends.Response response)
	{	
		EodUIManager.Get.RemoveWaitingUI();
		if(response !=	null)
		{	
			if(response.recommandFriends	!=	null)
			{
				// Each recommended player is wrapped in a CPlayerCacheInfo whose isAlreadyFriend
				// and isAlreadyRequest fields are left at their defaults, unlike the search
				// result.
				m_listRecommendationFriend =	new List<CPlayerCacheInfo>();
				foreach( var info in response.recommandFriends )
				{						
					var _info	=	new CPlayerCacheInfo();
					_info.m_playerCacheInfo	=	info;
					
					m_listRecommendationFriend.Add(_info);
				}				
				
				CreateRecommendationFriendSlot();
				// Refreshes the label, which still counts proposal slots and not recommendation
				// slots.
				SetComposalFriendCount();
				m_listRecommendationFriend.Clear();
				
				
			}
			else
			{
				//응답 리스트가 NULL
			}
		}
		else
		{
			//응답 오류
		}
	}
	
	//----------------------------------------친구 찾기--
	
	void SendNetworkSearchFriend ()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		
		eventHandlerSearchFriend 				= EodNetworkManager.Get.GetEventHandlerTest<SearchFriendEvent>( eProtocolCode.SearchFriend);
		eventHandlerSearchFriend.OnTransfer 	= OnTransferSearchFriend;
        eventHandlerSearchFriend.OnComplete		= OnCompleteSearchFriend;

		eventHandlerSearchFriend.Transfer ();
		eventHandlerSearchFriend.Transfer ();
	}
	
	void OnTransferSearchFriend (PelveBex.EvilOfDarkness.Protocol.Game.SearchFriend.Request request)
	{
		CAutoLoginAccount account = new CAutoLoginAccount();
		if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account, eClass.None))
		{
			request.authenticationNumber = ulong.Parse(account.strAutoLoginNumber);
		}
		else
		{

		}
		
		var character	=	EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		if( character != null )
		{		
			request.characterId = character.CharacterID;
		}
		else
		{

		}						
		// The nickname sent is the text mirrored from the input field when the search button was
		// pressed.
		request.nickname	=	m_strFindFriend;
	}

	void OnCompleteSearchFriend (int result, PelveBex.EvilOfDarkness.Protocol.Game.SearchFriend.Response response)
	{	
		EodUIManager.Get.RemoveWaitingUI();
		if(response !=	null)
		{	
			if(response.playerCache	!=	null	)
			{
				//리스트 싹 밀고													
				DeleteRecommendationFriendSlot();
					
				var info	=	new CPlayerCacheInfo();
				
				// The search response carries flags for an existing friendship or a pending
				// request, and they are passed to the slot here.
				info.isAlreadyFriend	=	response.isAlreadyFriend;
				info.isAlreadyRequest	=	response.isAlreadyRequest;	
				info.m_playerCacheInfo	=	response.playerCache;
				
				m_listRecommendationFriend	=	new List<CPlayerCacheInfo>();
				m_listRecommendationFriend.Add(info);
					
				//UI 생성
				CreateFindFriendSlot();
				SetComposalFriendCount();
				m_listRecommendationFriend.Clear();	
			}
			else
			{
				//응답에서 플레이어 정보가 없음..
				EodStateManager.Get.InState( eStatePosition.FriendFindFaile );
				// A response with no player shows the popup without setting the description, so it
				// shows the text set by Initialize, or text 253 if an earlier failure set it.
				ActiveFindFriendResultPopup( true );
			}
		}
		else
		{
			// A null response is handled by result code: 5009 shows text 253, the same as
			// searching your own nickname, and any other code shows text 193.
			switch(result	)
			{
				case 5009:
				{
					EodStateManager.Get.InState( eStatePosition.FriendFindFaile );
					m_labelFindResultDesc.text	=	EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(253);
					ActiveFindFriendResultPopup( true );
				}
				break;
				default :
				{
					EodStateManager.Get.InState( eStatePosition.FriendFindFaile );
					m_labelFindResultDesc.text	=	EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(193);
					ActiveFindFriendResultPopup( true );	
				}
				break;
			}
		}
	}
	
	#endregion
}
