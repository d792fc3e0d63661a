/*
 * Clears the friend-request notice for the selected character when the friend UI is closed.
 * CloseFriend reads the character's noticeStateInfo and starts a CheckPlayingStates exchange with
 * the server only when the Friend notice state is set. OnTransferCheckPlayingStates fills the
 * outgoing request with the saved auto-login number, the character ID and the Friend state.
 * OnCompleteCheckPlayingStates then writes the server's returned notice bits back into
 * noticeStateInfo and refreshes the lobby notice. The selected character is looked up again
 * through EodDataManager at each step rather than kept between calls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIFriendNoticeStates : MonoBehaviour
{
	//==========================================================//
	//    서버에게서 숫자를으로 넘어왔을때 체크하는 Enum        //
	//==========================================================//
	public enum eFriendNotice 
	{ 
		Friend, 
		AddFriend, 
		FacebookInvitation, 
		FacebookFriend 
	}

	//==========================================================//
	//        안의 요소로는 Mark 오브젝트와 체크하는 타입       //
	//==========================================================//
	[Serializable]
	public sealed class NoticeMark
	{
		public GameObject spriteMark;
		public EodUIFriendNoticeStates.eFriendNotice noticeType;
	}

	// 노티마크를 가지고있는 ui이미지와 서버에서 넘어온 숫자를 체크할수있는 타입의 리스트를 가진다.
	public List<EodUIFriendNoticeStates.NoticeMark> noticeMarks = new List<EodUIFriendNoticeStates.NoticeMark>();

	// 서버와 교환하는 네트워크 이벤트
	private CheckPlayingStatesEvent checkedNoticeEvent = null;

	//==========================================================//
	//    Awake, Start, Update                                  //
	//==========================================================//
	private void Awake ()
	{
		
	}

	private void Start ()
	{
		
	}

	private void Update ()
	{
		
	}

	//==========================================================//
	//    현재 배치된 앱에 서버에게서 넘어온 숫자를 확인하는 함수     //
	//==========================================================//
	public void SetEodUIFriendNoticeStates()
	{

	}

	//==========================================================//
	//    Close관련 함수                                         //
	//==========================================================//
	public void CloseFriend()
	{
		// 기본 정보는 항상 가지고가자.
		CharacterInfo selectedCharacterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );

		// 새로운 친구맺기 수락신청이 옴을 체크하는 상태가 있으면
		if ( selectedCharacterInfo.noticeStateInfo.GetNoticeCheckValue( eNoticeState.Friend ) )
		{
			// 해당 상태를 서버와 교환해야하기 때문에 상태를 날릴 준비를 한다.
			this.SendNetworkEventCheckPlayingStates();
		}
	}

	//==========================================================//
	//    SendNetworkEventCheckPlayingStates                    //
	//==========================================================//
	private void SendNetworkEventCheckPlayingStates()
	{
		// The CheckPlayingStates handler is fetched on every send and kept in checkedNoticeEvent,
		// and both callbacks are attached before Transfer is called so they are in place when the
		// exchange runs.
		this.checkedNoticeEvent = EodNetworkManager.Get.GetEventHandlerTest<CheckPlayingStatesEvent>( eProtocolCode.CheckPlayingStates );
		this.checkedNoticeEvent.OnTransfer	= this.OnTransferCheckPlayingStates;
		this.checkedNoticeEvent.OnComplete  = this.OnCompleteCheckPlayingStates;
		this.checkedNoticeEvent.Transfer();
	}

	private void OnTransferCheckPlayingStates( Request request )
	{
		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();

		// Only when the auto-login account loads from the registry does the request get its
		// authentication number and character fields; otherwise this handler sets nothing on it.
		if ( EodRegistManager.Get.LoadReg_Class( EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.None ) )
		{
			// ulong.Parse throws if strAutoLoginNumber is null or not a decimal number, so the
			// saved account must hold a numeric string.
			request.authenticationNumber = ulong.Parse( autoLoginAccount.strAutoLoginNumber );

			CharacterInfo selectedCharacterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );

			if ( selectedCharacterInfo != null )
			{
				// 상태를 보낼 캐릭터 번호를 지정해야함.
				request.characterId = selectedCharacterInfo.CharacterID;

				// The same Friend state goes through Player.ToNoticeState into both the
				// player-level and the character-level field.
				request.checkedPlayerNotice		= Player.ToNoticeState( eNoticeState.Friend );
				request.checkedCharacterNotice  = Player.ToNoticeState( eNoticeState.Friend );
			}
		}
		else
		{
			
		}
	}

	private void OnCompleteCheckPlayingStates( int result, Response response )
	{
		// Only a result of 0 is handled, so any other result leaves the local notice bits as they
		// were.
		if ( result == 0 )
		{
			// 서버에게서 변환된 비트정보를 받았으면 비트정보를 설정한다.
			if ( response != null )
			{
				// The character is fetched again when the reply is handled, and if none is found
				// the response is dropped.
				CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );

				if ( characterInfo != null )
				{
					// SetNotice has to run before UpdateLobbyNotice so that the lobby refresh
					// reads the bits the server just returned.
					characterInfo.noticeStateInfo.SetNotice( response.playerNotice, response.playerCharacterNotice );
					characterInfo.noticeStateInfo.UpdateLobbyNotice();
				}
			}
			else
			{	
				
			}
		}
	}
}
