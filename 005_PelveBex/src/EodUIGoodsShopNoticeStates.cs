/*
 * Shows the goods-shop notice marks from a free-gacha bit field and resets the lobby notice when
 * the shop closes. SetEodUIGoodsShopNoticeStates walks noticeMarks by list position and turns each
 * mark on or off from one bit of the field it is given. CloseGoodsShop only asks the selected
 * character's noticeStateInfo to rebuild the lobby notice and makes no server call. The
 * CheckPlayingStates exchange here works as in the other notice screens: it sends the auto-login
 * number, the character ID and the GoodsShopVisit state, and on success it stores the server's
 * notice bits and refreshes the lobby notice.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PelveBex;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIGoodsShopNoticeStates : MonoBehaviour
{
	//==========================================================//
	//    서버에게서 숫자를으로 넘어왔을때 체크하는 Enum        //
	//==========================================================//
	public enum eGoodsShopNotice 
	{ 
		Gacha,
		Admission
	}

	//==========================================================//
	//        안의 요소로는 Mark 오브젝트와 체크하는 타입       //
	//==========================================================//
	[Serializable]
	public sealed class NoticeMark
	{
		public GameObject spriteMark;
		public EodUIGoodsShopNoticeStates.eGoodsShopNotice noticeType;
	}

	// 노티마크를 가지고있는 ui이미지와 서버에서 넘어온 숫자를 체크할수있는 타입의 리스트를 가진다.
	public List<EodUIGoodsShopNoticeStates.NoticeMark> noticeMarks = new List<EodUIGoodsShopNoticeStates.NoticeMark>();
	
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
	public void SetEodUIGoodsShopNoticeStates( uint freeGachaField )
	{
		// The mark tied to each bit is fixed by its index in noticeMarks, not by its noticeType,
		// so the Inspector order decides which mark follows which bit.
		for ( int i = 0 ; i < this.noticeMarks.Count; ++i )
		{
			// 각 값의 비트필드값 계산
			int value = 1 << (i + 1);

			// 무료처리횟수에 대한 비트필드
			bool checkFreeGachaField = BitField.Check( freeGachaField, (uint)value );
			// Visibility is set from the Check result on every call, so a false result hides a
			// mark that an earlier call had shown.
			this.noticeMarks[i].spriteMark.SetActive( checkFreeGachaField );
		}
	}

	//==========================================================//
	//    Close관련 함수                                         //
	//==========================================================//
	public void CloseGoodsShop()
	{
		// 기본 정보는 항상 가지고가자.
		CharacterInfo selectedCharacterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );

		// 상점 갔다왔으면 첫화면으로 비트 정보를 바꾸어도 됨.
		selectedCharacterInfo.noticeStateInfo.UpdateLobbyNotice();
	}

	//==========================================================//
	//    SendNetworkEventCheckPlayingStates                    //
	//==========================================================//
	private void SendNetworkEventCheckPlayingStates()
	{
		// A fresh handler is fetched and stored on each send, and the callbacks are wired before
		// Transfer so they are in place for the exchange.
		this.checkedNoticeEvent = EodNetworkManager.Get.GetEventHandlerTest<CheckPlayingStatesEvent>( eProtocolCode.CheckPlayingStates );
		this.checkedNoticeEvent.OnTransfer	= this.OnTransferCheckPlayingStates;
		this.checkedNoticeEvent.OnComplete  = this.OnCompleteCheckPlayingStates;
		this.checkedNoticeEvent.Transfer();
	}

	private void OnTransferCheckPlayingStates( Request request )
	{
		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();

		// If the auto-login account can't be loaded from the registry, the request is left without
		// an authentication number or character fields.
		if ( EodRegistManager.Get.LoadReg_Class( EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE ) )
		{
			// ulong.Parse throws on a null or non-numeric string, so strAutoLoginNumber must hold
			// a decimal number.
			request.authenticationNumber = ulong.Parse( autoLoginAccount.strAutoLoginNumber );

			CharacterInfo selectedCharacterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );

			if ( selectedCharacterInfo != null )
			{
				// 상태를 보낼 캐릭터 번호를 지정해야함.
				request.characterId = selectedCharacterInfo.CharacterID;

				// GoodsShopVisit fills both the player-level and the character-level checked
				// field.
				request.checkedPlayerNotice		= Player.ToNoticeState( eNoticeState.GoodsShopVisit );
				request.checkedCharacterNotice  = Player.ToNoticeState( eNoticeState.GoodsShopVisit );
			}
		}
		else
		{
			
		}
	}

	private void OnCompleteCheckPlayingStates( int result, Response response )
	{
		// Nonzero results are ignored and leave the stored notice bits unchanged.
		if ( result == 0 )
		{
			// 서버에게서 변환된 비트정보를 받았으면 비트정보를 설정한다.
			if ( response != null )
			{
				CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );

				if ( characterInfo != null )
				{
					// The returned bits are stored before UpdateLobbyNotice so the lobby refresh
					// sees the server's values.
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
