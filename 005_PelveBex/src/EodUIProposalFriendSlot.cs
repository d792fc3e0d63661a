/*
 * Fills one row of the incoming friend proposal list from a PlayerCache record and sends the
 * accept or refuse request for it. SetEodUIProposalFriendSlot must run first, since it stores the
 * owning EodUIAddFriendManager and the record whose userId both requests target. Both buttons
 * follow the same path: the waiting UI is shown, and an event handler gets a transfer callback
 * that fills the request and a completion callback that removes the waiting UI. On success that
 * callback asks the parent to drop this row by userId. Accepting also reports a full friend list
 * and clears the lobby proposal notice once no proposals remain.
 */
using UnityEngine;
using System.Collections;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using Network = PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.GameDatascript;
using Character = PelveBex.EvilOfDarkness.GameDatascript.Character;

public sealed class EodUIProposalFriendSlot : MonoBehaviour
{
	//--------------------------------------------------------------
	// Member Field
	//--------------------------------------------------------------
	public EodUIAddFriendManager m_mainParent = null;
	public UILabel m_labelNickName = null;
	public UILabel m_labelCharacterLevel = null;
	public UILabel m_labelGuardianLevel = null;
	public UILabel m_labelBtnConsent = null;
	public UILabel m_labelBtnRefuse = null;
	public UISprite m_imgClass = null;
	
	/// <summary>
	/// Proposer's cached player data; its userId is sent as friendUserId in both requests.
	/// </summary>
	public PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache m_proposalFriendInfo = null;

	/// <summary>
	/// Handlers are kept while a request is in flight; each Send method replaces the stored one.
	/// </summary>
	private AcceptFriendEvent eventHandlerAcceptFriend = null;
	private RefuseFriendEvent eventHandlerRefuseFriend = null;

	//delete option
	float deleteTime = 0.2f;
	
	//--------------------------------------------------------------
	// Member Method
	//--------------------------------------------------------------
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

	//친구 삭제
	public void DeleteResulProposalFriendSlot()
	{
		// Starts the collapse animation that ends with this row being destroyed.
		StartCoroutine(DeleteSlot());
	}
	
	IEnumerator DeleteSlot()
	{
		// Y scale shrinks to zero over deleteTime seconds and the object is destroyed after
		// waiting the same time, 0.2 s for both.
		TweenScale.Begin(this.gameObject, deleteTime, new Vector3(1, 0f, 1));
		yield return new WaitForSeconds(deleteTime);
		DestroyImmediate(this.gameObject);
		
		// Proposal grid is flagged to reposition after the row is gone, closing the gap it left.
		m_mainParent.m_UIProposalFriendGrid.hideInactive = false;
		m_mainParent.m_UIProposalFriendGrid.repositionNow = true;
		yield return new WaitForEndOfFrame();
		m_mainParent.m_UIProposalFriendGrid.hideInactive = true;
	}

	public void Initialize()
	{
		InitializeText();
	}
	
	private void InitializeText()
	{
		// Labels are blanked, then the consent and refuse captions are set in the current
		// language.
		m_labelNickName.text = string.Empty;
		m_labelCharacterLevel.text = string.Empty;
		m_labelGuardianLevel.text = string.Empty;
		m_labelBtnConsent.text = string.Empty;
		m_labelBtnRefuse.text = string.Empty;
		

		m_labelBtnConsent.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)ETextDataKeys.UI_FRIEND_BUTTON_CONSENT);
		m_labelBtnRefuse.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)ETextDataKeys.UI_FRIEND_BUTTON_REFUSE);

	}

	public void SetEodUIProposalFriendSlot(EodUIAddFriendManager pParent, PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache pProposalFriendInfo)
	{
		// Labels are reset before the fields are stored; with a null record only the button
		// captions remain.
		Initialize();
		m_mainParent = pParent;
		m_proposalFriendInfo = pProposalFriendInfo;
		
		if(null != m_proposalFriendInfo)
		{
			SetClassImage();
			SetCharacterNickName();
			SetCharacterLevel();
			SetGuardianLevel();
		}
	}
	
	public void SetClassImage()
	{
		// Icon comes from the character table entry for the class value cast to eClass; an empty
		// name keeps the current sprite.
		int cClass = m_proposalFriendInfo.characterClass;
		Character cData = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass((PelveBex.EvilOfDarkness.Define.Character.eClass)cClass);
		if(cData.iconImageName == string.Empty)
		{
			return;
		}
		m_imgClass.spriteName = cData.iconImageName;
	}

	public void SetCharacterNickName()
	{
		m_labelNickName.text = string.Empty;
		m_labelNickName.text = m_proposalFriendInfo.nickname;
	}

	public void SetCharacterLevel()
	{
		m_labelCharacterLevel.text = string.Empty;
		// Caption and level are joined with one space.
		m_labelCharacterLevel.text = 
			string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)ETextDataKeys.UI_CHARACTER_LEVEL), m_proposalFriendInfo.characterLevel);
	}

	public void SetGuardianLevel()
	{
		m_labelGuardianLevel.text = string.Empty;
		m_labelGuardianLevel.text = 
			string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)ETextDataKeys.UI_GUARDIANLEVEL), m_proposalFriendInfo.guardianLevel);
	}
	
	
	//--------------------------------------------------------------
	// EVENT
	//--------------------------------------------------------------
	public void OnClickConsent()
	{
		// Ignored while more than one finger touches the screen.
		if(Input.touchCount > 1)
			return;
		
		SendNetworkAcceptFriend();
	}

	public void OnClickRefuse()
	{
		if(Input.touchCount > 1)
			return;
		
		SendNetworkRefuseFriend();
	}


	
	//--------------------------------------------------------------
	// Network
	//--------------------------------------------------------------
	private void SendNetworkAcceptFriend()
	{
		EodUIManager.Get.CreateWaitingUI (true, true, true);
		
		eventHandlerAcceptFriend = EodNetworkManager.Get.GetEventHandlerTest<AcceptFriendEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.AcceptFriend);
		
		eventHandlerAcceptFriend.OnTransfer = OnTransferAcceptFriend;
		eventHandlerAcceptFriend.OnComplete = OnCompleteAcceptFriend;
		
		eventHandlerAcceptFriend.Transfer ();
	}
	
	private void OnTransferAcceptFriend (Network.AcceptFriend.Request request)
	{
		//network transfer
		CAutoLoginAccount upperParamTemp = new CAutoLoginAccount ();
		
		bool bRemote = EodRegistManager.Get.LoadReg_Class (EodRegistManager.ERegID.eAutoLoginAccount, upperParamTemp);
		
		if (bRemote == true)
		{
			// Authentication number is set only when the auto-login account loads from the
			// registry, and its string must parse as a ulong.
			request.authenticationNumber = ulong.Parse(upperParamTemp.strAutoLoginNumber);
		}
		
		//캐릭터 인포메이션
		PelveBex.EvilOfDarkness.Data.CharacterInfo cInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (cInfo != null)
		{			
			request.characterId = cInfo.CharacterID;
		}
		
		request.friendUserId = m_proposalFriendInfo.userId;
	}
	
	private void OnCompleteAcceptFriend(int result, Network.AcceptFriend.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		
		// Result 0 with a response removes this row and refreshes the proposal count, FRIEND_FULL
		// shows an OK-only message, and any other code changes nothing here.
		switch (result) 
		{
		case 0:
			if(response != null)
			{
				//현재 리스트에서 지우는 레이아웃 정보.
				m_mainParent.DeleteComeProposalFriendSlot(m_proposalFriendInfo.userId);
				m_mainParent.SetComposalFriendCount();
			}
			break;
			
		case (int)PelveBex.EvilOfDarkness.Result.Game.eCode.FRIEND_FULL: //상대방 또는 자신의 친구 목록이 가득찬 경우
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, 
			                               "친구 목록이 가득 찼거나, 상대방의 친구 목록이 가득찼습니다.", 
			                               null,
			                               null, 
			                               null);
			break;
			
		default:
			break;
		}
		
		// Runs for every result: when the parent reports no proposals left, the proposal notice on
		// its own parent and the lobby's m_checkAddFriendState flag are cleared.
		if(!m_mainParent.CheckProposalFriend())
		{
			m_mainParent.m_mainParent.ActiveNoticeFriendProposal(false);
			
			EodUILobby lobby = EodUIManager.Get.GenerateUIUnit ("Lobby", null) as EodUILobby;
			
			if(lobby != null)
			{
				EodUILobbyNoticeStates notice = lobby.GetComponent<EodUILobbyNoticeStates>();
				
				if(notice != null)
				{
					notice.m_checkAddFriendState = false;
				}
			}
		}
	}
	
	
	//요청 거절
	private void SendNetworkRefuseFriend()
	{
		EodUIManager.Get.CreateWaitingUI (true, true, true);
		
		eventHandlerRefuseFriend = EodNetworkManager.Get.GetEventHandlerTest<RefuseFriendEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.RefuseFriend);
		
		eventHandlerRefuseFriend.OnTransfer = OnTransferRefuseFriend;
		eventHandlerRefuseFriend.OnComplete = OnCompleteRefuseFriend;
		
		eventHandlerRefuseFriend.Transfer ();
	}
	
	private void OnTransferRefuseFriend (Network.RefuseFriend.Request request)
	{
		//network transfer
		CAutoLoginAccount upperParamTemp = new CAutoLoginAccount ();
		
		bool bRemote = EodRegistManager.Get.LoadReg_Class (EodRegistManager.ERegID.eAutoLoginAccount, upperParamTemp);
		
		if (bRemote == true)
		{
			request.authenticationNumber = ulong.Parse(upperParamTemp.strAutoLoginNumber);
		}
		
		//캐릭터 인포메이션
		PelveBex.EvilOfDarkness.Data.CharacterInfo cInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (cInfo != null)
		{			
			request.characterId = cInfo.CharacterID;
		}
		
		request.friendUserId = m_proposalFriendInfo.userId;
	}
	
	private void OnCompleteRefuseFriend(int result, Network.RefuseFriend.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		
		// Refusal removes the row and refreshes the count only on a non-null response, and unlike
		// accepting it leaves the notices as they are.
		if(response != null)
		{
			m_mainParent.DeleteComeProposalFriendSlot(m_proposalFriendInfo.userId);
			m_mainParent.SetComposalFriendCount();
		}
	}
}
