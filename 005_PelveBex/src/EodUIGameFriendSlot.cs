/*
 * Fills one row of the in-game friend list from a Friend record and runs that row's three server
 * actions: sending a trophy gift, deleting the friend and viewing the friend's characters.
 * SetEodUIGameFriendSlot must run first. It stores the owning EodUIGameFriendManager and the
 * Friend record that every later label setter, click handler and request builder reads. Each
 * action follows the same path: a waiting UI is shown, and an event handler for the protocol code
 * gets a transfer callback that fills the request and a completion callback that removes the
 * waiting UI and applies the result. That result goes to this row, its parent list and the lobby
 * notices. Deletion first passes through a confirmation message box, and only its OK button sends
 * the request.
 */
using UnityEngine;
using System.Collections;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using Network = PelveBex.EvilOfDarkness.Protocol.Game;
using Facebook.Unity;


public sealed class EodUIGameFriendSlot : MonoBehaviour
{
	//--------------------------------------------------------------
	// Member Field
	//--------------------------------------------------------------
	public EodUIGameFriendManager m_mainParent = null;
	/// <summary>
	/// Gift button object, shown or hidden through ActiveBtnGiftTrophy according to
	/// m_checkGetTrophy.
	/// </summary>
	public GameObject m_btnGiftTrophy = null;
	public UILabel m_labelNickName = null;
	public UILabel m_LabelGuildName = null;
	public UILabel m_labelCharacterLevel = null;
	public UILabel m_labelGuardianLevel = null;
	public UILabel m_labelAttackAbility = null;
	public UILabel m_labelDefenseAbility = null;
	public UILabel m_labelLastLoginTimeDesc = null;
	public UILabel m_labelLastLoginTime = null;
	public UILabel m_labelBtnGift = null;
	public UILabel m_labelBtnDelete = null;
	public UILabel m_labelBtnEquipment = null;
	public UISprite m_imgClass = null;
	//친구 상태 체크
	public int m_userID = 0;
	/// <summary>
	/// True when a trophy may be sent to this friend now; set by SetTrophyState and cleared after a
	/// successful send.
	/// </summary>
	public bool m_checkGetTrophy = false;

	/// <summary>
	/// Friend record shown by this row; its friendUserId is the target of every request sent from
	/// here.
	/// </summary>
	public PelveBex.EvilOfDarkness.Protocol.Common.Data.Friend m_gameFriendInfo = null;

	/// <summary>
	/// Handlers are kept in fields while their request is in flight; each Send method replaces the
	/// stored one.
	/// </summary>
	private SendTrophyEvent eventHandlerSendTrophy     = null;
	private DeleteFriendEvent eventHandlerDeleteFriend = null;
	private ViewPlayerCharacterEvent eventHandlerViewPlayerCharacter = null;

	//페이스북 마크
	public UISprite m_FacebookMark = null;

	//DeleteOption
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

	/// <summary>
	/// Callers pass either true as a reset or m_checkGetTrophy once the trophy state is known.
	/// </summary>
	public void ActiveBtnGiftTrophy(bool bCheck)
	{
		NGUITools.SetActive(m_btnGiftTrophy,bCheck);
	}

	//친구 삭제
	public void DeleteResultGameFriendSlot()
	{
		// Animated removal; StartCoroutine needs this object to still be active when it is called.
		StartCoroutine(DeleteSlot());
	}

	public void DeleteImmediateGameFriendSlot()
	{
		// Removes the row at once with no animation, then flags the parent grid to lay out its
		// remaining children; m_mainParent must already be set.
		DestroyImmediate(this.gameObject);
		m_mainParent.m_UIGrid.repositionNow = true;
	}

	IEnumerator DeleteSlot()
	{
		// Y scale shrinks to zero over deleteTime seconds and the wait below uses the same value,
		// so the object is destroyed only after the collapse; with 0.2 the row collapses in 0.2 s
		// and is destroyed right after.
		TweenScale.Begin(this.gameObject, deleteTime, new Vector3(1, 0f, 1));
		yield return new WaitForSeconds(deleteTime);
		DestroyImmediate(this.gameObject);
		
		// The grid is flagged to reposition after the row is destroyed, so the new layout closes
		// the gap it leaves.
		m_mainParent.m_UIGrid.hideInactive = false;
		m_mainParent.m_UIGrid.repositionNow = true;
		yield return new WaitForEndOfFrame();
		m_mainParent.m_UIGrid.hideInactive = true;
	}

	
	public void Initialize()
	{
		InitializeText();
	}

	private void InitializeText()
	{
		// Friend data labels are blanked first, then the four fixed captions are filled from the
		// text table in the current language, so a reused slot keeps no stale values.
		m_labelNickName.text = string.Empty;
		m_labelCharacterLevel.text = string.Empty;
		m_labelGuardianLevel.text = string.Empty;
		m_labelAttackAbility.text = string.Empty;
		m_labelDefenseAbility.text = string.Empty;
		m_labelLastLoginTimeDesc.text = string.Empty;
		m_labelLastLoginTime.text = string.Empty;
		m_labelBtnGift.text = string.Empty;
		m_labelBtnDelete.text = string.Empty;
		m_labelBtnEquipment.text = string.Empty;

		m_labelLastLoginTimeDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)ETextDataKeys.UI_FRIEND_BUTTON_LASTLOGIN);
		m_labelBtnGift.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)ETextDataKeys.UI_FRIEND_BUTTON_GIFT);
		m_labelBtnDelete.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)ETextDataKeys.UI_FRIEND_BUTTON_DELETE);
		m_labelBtnEquipment.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)ETextDataKeys.UI_FRIEND_BUTTON_EQUIPMENT);
	}

	public void SetEodUIGameFriendSlot(EodUIGameFriendManager pParent, PelveBex.EvilOfDarkness.Protocol.Common.Data.Friend pGameFriendInfo)
	{
		// Initialize runs before the fields are stored, so labels are reset even when
		// pGameFriendInfo is null; in that case the row keeps only the captions and a visible gift
		// button.
		Initialize();
		m_mainParent = pParent;
		m_gameFriendInfo = pGameFriendInfo;

		m_checkGetTrophy = false;
		// Gift button is reset to visible here, and SetTrophyState below decides its final state.
		ActiveBtnGiftTrophy(true);

		if(null != m_gameFriendInfo)
		{
			SetClassImage();
			SetTrophyState();
			SetCharacterNickName();
			SetGuildName();
			SetCharacterLevel();
			SetGuardianLevel();
			SetAttackAbility();
			SetDefenseAbility();
			SetLastLoginTime();

			SetFacebookMark();
		}
	}

	public void SetClassImage()
	{
		// Icon comes from the character table entry for the friend's class value cast to eClass;
		// an empty icon name leaves the sprite as it was.
		int cClass = m_gameFriendInfo.playerCache.characterClass;
		PelveBex.EvilOfDarkness.GameDatascript.Character cData = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass((PelveBex.EvilOfDarkness.Define.Character.eClass)cClass);
		if(cData.iconImageName == string.Empty)
		{
			return;
		}
		m_imgClass.spriteName = cData.iconImageName;
	}

	public void SetTrophyState()
	{
		m_checkGetTrophy =false;

		System.DateTime now = System.DateTime.Now;

		System.DateTime checkTime =  m_gameFriendInfo.trophySendDatatime;
		// DateTimeMinimum in trophySendDatatime marks a friend who has never been sent a trophy,
		// so the button is enabled at once.
		if(PelveBex.TimeUtility.MySQL.DateTimeMinimum == checkTime)
		{
			m_checkGetTrophy = true;
		}
		else
		{
			// Otherwise the span that GetLastLoginTime returns for the send time decides: one day
			// or more enables the button, and under a day it is enabled only when the Hours part
			// is 23. For example 22 h 59 m keeps it hidden and 23 h 05 m shows it; a negative span
			// has Hours at most zero and stays hidden.
			System.TimeSpan diffTime = EodGameManager.Get.GetLastLoginTime(checkTime);

			if(diffTime.Days < 1)
			{
				if( diffTime.Hours <= 22 )
				{
					m_checkGetTrophy = false;
				}
				else
				{
					m_checkGetTrophy = true;
				}
			}
			else
			{
				m_checkGetTrophy = true;
			}
		}
		ActiveBtnGiftTrophy(m_checkGetTrophy);
	}

	public void SetCharacterNickName()
	{
		m_labelNickName.text = string.Empty;
		m_labelNickName.text = m_gameFriendInfo.playerCache.nickname;
	}

	public void SetGuildName()
	{
		// A null or empty guild name shows a fixed no-guild text; otherwise the name is placed in
		// the guild format.
		if(string.IsNullOrEmpty(m_gameFriendInfo.playerCache.guildName))
		{
			m_LabelGuildName.text = "(길드없음)";
		}
		else
		{
			m_LabelGuildName.text = string.Format("(길드 : {0})", m_gameFriendInfo.playerCache.guildName);
		}
	}

	public void SetCharacterLevel()
	{
		m_labelCharacterLevel.text = string.Empty;
		// Caption from the text table and the numeric level are joined with one space.
		m_labelCharacterLevel.text = 
			string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)ETextDataKeys.UI_CHARACTER_LEVEL), m_gameFriendInfo.playerCache.characterLevel);
	}

	public void SetGuardianLevel()
	{
		m_labelGuardianLevel.text = string.Empty;
		m_labelGuardianLevel.text = 
			string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)ETextDataKeys.UI_GUARDIANLEVEL), m_gameFriendInfo.playerCache.guardianLevel);
	}

	//페이스북 마크
	public void SetFacebookMark()
	{
		bool bActive = false;

		// Mark shows only when the FriendWindow unit exists, has a FacebookFriends list, and some
		// entry's userId equals this friend's friendUserId; in every other case it is hidden.
		EodUIFriendWindow friendUI = EodUIManager.Get.GetUIUnit("FriendWindow") as EodUIFriendWindow;
		if(friendUI != null && friendUI.FacebookFriends != null)
		{
			bActive = friendUI.FacebookFriends.Exists(delegate(PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache target) {
				return target.userId == m_gameFriendInfo.friendUserId;
			});
		}

		m_FacebookMark.gameObject.SetActive(bActive);
	}
	
	public void SetAttackAbility()
	{
	}
	
	public void SetDefenseAbility()
	{
	}

	public void SetLastLoginTime()
	{
		m_labelLastLoginTime.text = string.Empty;
		
		System.DateTime now = System.DateTime.Now;
		System.DateTime checkTime = m_gameFriendInfo.playerCache.lastLoginDatetime;

		
		// Up to three parts are built from the span GetLastLoginTime returns: days only when above
		// zero, hours only when above zero, and minutes whenever not negative. Each part is the
		// number followed directly by its unit text.
		System.TimeSpan diffTime = EodGameManager.Get.GetLastLoginTime(checkTime);
		string[] sourceTimer = new string[3];
		
		if(diffTime.Days > 0)
		{
			sourceTimer[0] = string.Format("{0}{1}", diffTime.Days, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)ETextDataKeys.UI_FRIEND_LABEL_DAY));
		}
		
		if(diffTime.Hours > 0)
		{
			sourceTimer[1] = string.Format("{0}{1}", diffTime.Hours, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)ETextDataKeys.UI_FRIEND_LABEL_HOUR));
		}
		
		if(diffTime.Minutes >= 0)
		{
			sourceTimer[2] = string.Format("{0}{1}", diffTime.Minutes, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)ETextDataKeys.UI_FRIEND_LABEL_MUNITE));
		}
		
		string targetText = string.Empty;
		string lastText = string.Empty;
		//same of last
		if(diffTime.Days > 0 || diffTime.Hours > 0 || diffTime.Minutes >= 0)
		{
			// Parts are joined with single spaces, and lastText is assigned only when the minutes
			// part is reached, with the wait text appended. For Days 2, Hours 0 and Minutes 15 the
			// label reads the day part, a space, the minute part and the wait text; with negative
			// Minutes lastText stays empty and the label is blank.
			for ( int i = 0; i < 3; i++ )
			{
				if( !string.IsNullOrEmpty(sourceTimer[ i ]) )
				{		
					if (i < 2 )
					{
						targetText = targetText + sourceTimer[ i ] + " ";
					}
					else
					{
						targetText = targetText + sourceTimer[ i ];
						lastText = string.Format("{0}{1}", targetText, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)ETextDataKeys.UI_WAIT));
					}
				}
			}
		}
		
		m_labelLastLoginTime.text = lastText;

	}

	public void OnMessageDeleteFriendOK()
	{
		// OK callback of the delete confirmation; only this path sends the delete request.
		SendNetworkDeleteFriend();
	}

	//--------------------------------------------------------------
	// EVENT
	//--------------------------------------------------------------
	public void OnClickGiftTrophy()
	{
		// Ignored while more than one finger touches the screen, so a multi-touch cannot trigger
		// the gift.
		if(Input.touchCount > 1)
			return;

		SendNetworkSendTrophy();
	}

	public void OnClickDelete()
	{
		if(Input.touchCount > 1)
			return;

		// With no deletions left today, an OK-only failure message is shown and nothing is sent.
		// Otherwise an OK/Cancel box is shown, and its OK leads to OnMessageDeleteFriendOK.
		if(EodDataManager.Get.TodayDeletableFriendCount == 0)
		{
			//메시지 박스
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)ETextDataKeys.MESSAGE_DELETE_FAILURE), null, null, null);
		}
		else
		{
			// Message text is a format string that takes the nickname as {0} and today's remaining
			// deletion count as {1}.
			string text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)ETextDataKeys.MESSAGE_DELETE_MESSAGE), m_gameFriendInfo.playerCache.nickname, EodDataManager.Get.TodayDeletableFriendCount);

			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, 
			                               text, 
			                               OnMessageDeleteFriendOK,
			                               null, 
			                               null);
		}
	}

	public void OnClickEquipItem()
	{
		SendNetworkViewPlayerCharacter();
	}
	
	
	//--------------------------------------------------------------
	// Network
	//--------------------------------------------------------------
	private void SendNetworkSendTrophy()
	{
		// Waiting UI stays up until the completion callback removes it; both callbacks are
		// attached before Transfer starts the request.
		EodUIManager.Get.CreateWaitingUI (true, true, true);
		
		eventHandlerSendTrophy = EodNetworkManager.Get.GetEventHandlerTest<SendTrophyEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.SendTrophy);
		
		eventHandlerSendTrophy.OnTransfer = OnTransferSendTrophy;
		eventHandlerSendTrophy.OnComplete = OnCompleteSendTrophy;
		
		eventHandlerSendTrophy.Transfer ();
		

	}
	
	private void OnTransferSendTrophy (Network.SendTrophy.Request request)
	{
		//network transfer
		CAutoLoginAccount upperParamTemp = new CAutoLoginAccount ();
		
		// Authentication number is copied only when the auto-login account loads from the
		// registry; ulong.Parse needs its stored string to be a plain number.
		bool bRemote = EodRegistManager.Get.LoadReg_Class (EodRegistManager.ERegID.eAutoLoginAccount, upperParamTemp);
		
		if (bRemote == true)
		{
			request.authenticationNumber = ulong.Parse(upperParamTemp.strAutoLoginNumber);
		}
		
		//캐릭터 인포메이션
		PelveBex.EvilOfDarkness.Data.CharacterInfo cInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		// Character id comes from the selected character and stays unset when no info is found for
		// it.
		if (cInfo != null)
		{			
			request.characterId = cInfo.CharacterID;
		}
		
		request.friendUserId = m_gameFriendInfo.friendUserId;
	}
	
	private void OnCompleteSendTrophy(int result, Network.SendTrophy.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		
		// A non-null response counts as success and hides the gift button until the slot is set up
		// again.
		if(response != null)
		{
			//성공
			m_checkGetTrophy = false;
			ActiveBtnGiftTrophy(m_checkGetTrophy);
		}
		
		// Whether or not the send succeeded, the parent is asked if any friend still awaits a
		// trophy. If none does, the trophy notice on the manager's own parent and the lobby's
		// m_checkTrophyState flag are cleared.
		if(!m_mainParent.CheckFriendTrophy())
		{
			m_mainParent.m_mainParent.ActiveNoticeFriendTrophy(false);
			
			// Lobby unit is obtained through GenerateUIUnit, and its notice flag changes only when
			// both the unit and its component exist.
			EodUILobby lobby = EodUIManager.Get.GenerateUIUnit ("Lobby", null) as EodUILobby;
			
			if(lobby != null)
			{
				EodUILobbyNoticeStates notice = lobby.GetComponent<EodUILobbyNoticeStates>();
				
				if(notice != null)
				{
					notice.m_checkTrophyState = false;
				}
			}
		}
	}


	//Delete Friend
	private void SendNetworkDeleteFriend()
	{
		EodUIManager.Get.CreateWaitingUI (true, true, true);
		
		eventHandlerDeleteFriend = EodNetworkManager.Get.GetEventHandlerTest<DeleteFriendEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.DeleteFriend);
		
		eventHandlerDeleteFriend.OnTransfer = OnTransferDeleteFriend;
		eventHandlerDeleteFriend.OnComplete = OnCompleteDeleteFriend;
		
		eventHandlerDeleteFriend.Transfer ();
		
		
	}
	
	private void OnTransferDeleteFriend (Network.DeleteFriend.Request request)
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
		
		// Same request fields as the trophy request, aimed at this row's friend.
		request.friendUserId = m_gameFriendInfo.friendUserId;
	}
	
	private void OnCompleteDeleteFriend(int result, Network.DeleteFriend.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		
		if(response != null)
		{
			// Remaining deletion count is taken from the response so the next OnClickDelete check
			// uses it, and then the parent removes this row by friendUserId.
			EodDataManager.Get.TodayDeletableFriendCount = response.deletableFriendCount;
			m_mainParent.DeleteResultDeleteFriendSlot(m_gameFriendInfo.friendUserId);
		}
		else
		{
			switch (result) 
			{
			case (int)PelveBex.EvilOfDarkness.Result.Game.eCode.DELETE_NOT_ACTIVE:

				break;
				
			case (int)PelveBex.EvilOfDarkness.Result.Game.eCode.DELETE_MAX:

				break;
			}
		}
	}

	//캐릭터 뷰
	private void SendNetworkViewPlayerCharacter()
	{
		EodUIManager.Get.CreateWaitingUI (true, true, true);
		
		eventHandlerViewPlayerCharacter = EodNetworkManager.Get.GetEventHandlerTest<ViewPlayerCharacterEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.ViewPlayerCharacter);
		
		eventHandlerViewPlayerCharacter.OnTransfer = OnTransferViewPlayerCharacter;
		eventHandlerViewPlayerCharacter.OnComplete = OnCompleteViewPlayerCharacter;
		
		eventHandlerViewPlayerCharacter.Transfer ();
		
		
	}
	
	private void OnTransferViewPlayerCharacter (Network.ViewPlayerCharacter.Request request)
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
		
		// This request names the friend in otherUserId rather than friendUserId.
		request.otherUserId = m_gameFriendInfo.friendUserId;
	}
	
	private void OnCompleteViewPlayerCharacter(int result, Network.ViewPlayerCharacter.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		
		if(response != null)
		{
			// Window opens only when the response carries a character list; the friend's cached
			// player data and the response's guild name are passed along with it.
			if(response.otherPlayerCharacters != null)
			{
				EodUIFriendViewWindow Window = EodUIManager.Get.GenerateUIUnit("FriendViewWindow", null) as EodUIFriendViewWindow;
				
				if(Window != null)
				{
					EodStateManager.Get.InState(eStatePosition.FriendViewWindow);
					Window.SetVisible(true);
					Window.SetEodUIFriendViewWindow(EodUIFriendViewWindow.eUserType.Friend, response.otherPlayerCharacters, m_gameFriendInfo.playerCache, response.guildName, true);
				}
			}
		}
		else
		{
			switch (result) 
			{
			case (int)PelveBex.EvilOfDarkness.Result.Game.eCode.CHARACTER_INFO_NOT_FOUND:
				
				break;
			}
		}
	}

}
