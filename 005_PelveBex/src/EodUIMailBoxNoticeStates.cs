/*
 * Shows mail-type marks on the mailbox screen and, when the mailbox closes, either refreshes the
 * lobby notice from local state or asks the server to mark the mailbox notice as checked.
 * CloseMailBox starts the server path through SendNetworkEventCheckPlayingStates.
 * OnTransferCheckPlayingStates fills that request, and OnCompleteCheckPlayingStates applies the
 * reply.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Result;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates;
using CheckPlayingStates = PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

//========================================================================================================
/** 우편 확인 상태 UI 
*/
public sealed class EodUIMailBoxNoticeStates : MonoBehaviour
{
	[Serializable]
	public sealed class NoticeMark
	{
		public GameObject spriteMark;
		public eMailBoxNotice noticeType;
	}

	public enum eMailBoxNotice
	{
		Key,	//자물쇠
		Trophy,	//트로피
		GiftBox,//선물함
		Lotto,
	}

	CheckPlayingStatesEvent checkedNoticeEvent;

	public List<NoticeMark> noticeMarks = new List<NoticeMark>();

	void Awake()
	{
		
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void SetEodUIMailBoxNoticeStates(List<EodUIMailBoxItem> mailItems)
	{
		if(mailItems != null)
		{
			foreach(NoticeMark notice in noticeMarks )
			{
				// Each mark is shown when at least one item's post type has the same enum name as
				// the mark's noticeType. For example, the Trophy mark lights only for a post type
				// whose name is also Trophy. A null list leaves all marks as they were.
				notice.spriteMark.SetActive(mailItems.Exists(target => target.GetPostType().ToString() == notice.noticeType.ToString()));
			}
		}
	}

	public void CloseMailBox(List<EodUIMailBoxItem> mailItems)
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		bool isMailState = characterInfo.noticeStateInfo.GetNoticeCheckValue(eNoticeState.MailBox);
		
		// The server round trip happens only when the mailbox notice is still set and no mail
		// remains. In every other case the lobby notice is just recomputed from local state.
		if(isMailState)
		{
			if(mailItems == null || mailItems.Count == 0)
				SendNetworkEventCheckPlayingStates();
			else
				characterInfo.noticeStateInfo.UpdateLobbyNotice();
		}
		else
			characterInfo.noticeStateInfo.UpdateLobbyNotice();
	}

	#region Protocol
	private void SendNetworkEventCheckPlayingStates()
	{
		// Callbacks are assigned before Transfer so that this component fills the request and
		// handles the reply.
		checkedNoticeEvent = EodNetworkManager.Get.GetEventHandlerTest<CheckPlayingStatesEvent>(eProtocolCode.GAME_CHECK_PLAYINGSTATES);
		checkedNoticeEvent.OnTransfer = OnTransferCheckPlayingStates;
		checkedNoticeEvent.OnComplete = OnCompleteCheckPlayingStates;
		checkedNoticeEvent.Transfer();
	}
	
	void OnTransferCheckPlayingStates(CheckPlayingStates.Request request)
	{
		CAutoLoginAccount autoLogin = new CAutoLoginAccount();
		// The request is filled only if the stored auto-login record loads. UInt64.Parse throws if
		// its number text is not a valid unsigned integer.
		if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLogin))
		{
			request.authenticationNumber = UInt64.Parse(autoLogin.strAutoLoginNumber);
			
			PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if(characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;

				request.checkedPlayerNotice = PelveBex.EvilOfDarkness.Define.Player.ToNoticeState( eNoticeState.MailBox);
				request.checkedCharacterNotice = PelveBex.EvilOfDarkness.Define.Player.ToNoticeState( eNoticeState.MailBox);
			}
		}
		else
		{
		}
	}
	
	void OnCompleteCheckPlayingStates(int result, CheckPlayingStates.Response response)
	{
		switch(result)
		{
		// Result 0 with a reply replaces the character's notice flags with the server's and
		// redraws the lobby notice. Other results change nothing here.
		case 0:
			if(response != null)
			{
				CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
				
				if(characterInfo != null)
				{
					characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
					characterInfo.noticeStateInfo.UpdateLobbyNotice();
				}
			}
			else
			{
			}
			break;
		default:
			if(!PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
			{
			}
			break;
		}
	}
	#endregion
}
