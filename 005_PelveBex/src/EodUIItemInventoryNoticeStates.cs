/*
 * Drives the inventory tab notice marks from the selected character's new-item flags and clears
 * those flags when the inventory closes. SetEodUIItemInventoryNoticeStates scans ItemRack for new
 * weapon, armor and accessory slot items and Worthes for new Others items, then shows or hides the
 * mark for each category. CloseInventory clears the new flags and then takes one of two paths. If
 * the ItemInvenVisit state is set, it reports that state to the server through CheckPlayingStates;
 * if not, it rebuilds the lobby notice locally. A successful server reply stores the returned
 * notice bits and also rebuilds the lobby notice, so the lobby is refreshed on both paths.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Protocol.Common;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIItemInventoryNoticeStates : MonoBehaviour
{
	//==========================================================//
	//    서버에게서 숫자를으로 넘어왔을때 체크하는 Enum        //
	//==========================================================//
	public enum eInventroyNotice 
	{ 
		/// <summary>
		/// Marks are matched to categories by this value through noticeMarks.Find, so list order
		/// does not matter, but each value used below must appear.
		/// </summary>
		Weapon, 
		Armor, 
		Accessory, 
		Others 
	}

	//==========================================================//
	//        안의 요소로는 Mark 오브젝트와 체크하는 타입       //
	//==========================================================//
	[Serializable]
	public sealed class NoticeMark
	{
		public GameObject spriteMark;
		public EodUIItemInventoryNoticeStates.eInventroyNotice noticeType;
	}

	// 노티마크를 가지고있는 ui이미지와 서버에서 넘어온 숫자를 체크할수있는 타입의 리스트를 가진다.
	public List<EodUIItemInventoryNoticeStates.NoticeMark> noticeMarks = new List<EodUIItemInventoryNoticeStates.NoticeMark>();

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
	public void SetEodUIItemInventoryNoticeStates()
	{
		// Both new-item lists are filtered once and reused for every category check that follows.
		CharacterInfo selectedCharacterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		List< ItemInfo > newItemInfos = selectedCharacterInfo.ItemRack.FindAll( (target) => { return target.IsNewItem == true; } );
		List< ItemInfo > newWorthInfos = selectedCharacterInfo.Worthes.FindAll( (target) => {return target.IsNewItem == true; } );

		if ( newItemInfos != null )
		{
			// 기준목록에 aa아이템에서 true라 된 아이템들이 있다면

			// 새로지급된 목록에서 bb타입의 인벤을 가진 아이템이 있느냐
			bool isNewWeaponTypeObj = newItemInfos.Exists( (target) => { return target.eTargetInvenType == eTargetInventoryType.AddInventorySlotPerOneWeapon  ;} );
			bool isNewArmorTypeObj = newItemInfos.Exists( (target) => { return target.eTargetInvenType == eTargetInventoryType.AddInventorySlotPerOneArmor  ;} );
			bool isNewAccessoryTypeObj = newItemInfos.Exists( (target) => { return target.eTargetInvenType == eTargetInventoryType.AddInventorySlotPerOneAccessory;} );

			// 마크들중에서 weapon타입을 가진 마크는?
			this.noticeMarks.Find( (target) => { return target.noticeType == eInventroyNotice.Weapon; } ).spriteMark.SetActive( isNewWeaponTypeObj );
			this.noticeMarks.Find( (target) => { return target.noticeType == eInventroyNotice.Armor; } ).spriteMark.SetActive( isNewArmorTypeObj );
			this.noticeMarks.Find( (target) => { return target.noticeType == eInventroyNotice.Accessory; } ).spriteMark.SetActive( isNewAccessoryTypeObj );
		}

		// 보석
		if ( newWorthInfos != null )
		{
			// Only Worthes entries aimed at the Others inventory count, so new Worthes of other
			// types leave the Others mark off.
			bool isNewOtherTypeObj = newWorthInfos.Exists( (target) => { return target.eTargetInvenType == eTargetInventoryType.AddInventorySlotPerOneOther;} );

			this.noticeMarks.Find( (target) => { return target.noticeType == eInventroyNotice.Others; } ).spriteMark.SetActive( isNewOtherTypeObj );
		}
	}

	//==========================================================//
	//    Close관련 함수                                         //
	//==========================================================//
	public void CloseInventory()
	{
		// 기본 정보는 항상 가지고가자.
		CharacterInfo selectedCharacterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );

		// Every rack item loses its new flag, whatever its inventory type.
		selectedCharacterInfo.ItemRack.ForEach( (target) => 
			{ 
				target.IsNewItem = false;
			});
		
		// Only Others-type Worthes are cleared, which matches the single Worthes category the
		// Others mark reflects; other Worthes keep their new flag.
		selectedCharacterInfo.Worthes.ForEach( (target) => 
			{ 	
				// 보석타입 NEW가 호출되는거 막음.
				if ( target.eTargetInvenType == eTargetInventoryType.AddInventorySlotPerOneOther )
				{
					target.IsNewItem = false;
				}
			});

		// 여기서 인벤을 확인했으니, 비트체크가 필요한 상황이면 해당 상태를 서버에게 전달한다.
		// 아이템창이 닫히고, 모든 아이템의 뉴비트정보가 false가되므로 로비의 비트정보를 설정해 준다.
		// 인벤타입의 공통비트정보부터 확인.
		bool isCommonInvenNotice = selectedCharacterInfo.noticeStateInfo.GetNoticeCheckValue( eNoticeState.ItemInvenVisit );

		// When ItemInvenVisit is set, the lobby notice is rebuilt later in
		// OnCompleteCheckPlayingStates, only after a reply with result 0. Otherwise it is rebuilt
		// right away in the else branch.
		if ( isCommonInvenNotice )
		{
			this.SendNetworkEventCheckPlayingStates();
		}
		else
		{
			// 조건에 충족되는게 없으면 로비비트 정보를 설정한다.
			selectedCharacterInfo.noticeStateInfo.UpdateLobbyNotice();
		}
	}

	//==========================================================//
	//    SendNetworkEventCheckPlayingStates                    //
	//==========================================================//
	private void SendNetworkEventCheckPlayingStates()
	{
		// The handler is fetched again and stored on each send, and both callbacks are attached
		// before Transfer so they are in place when it runs.
		this.checkedNoticeEvent = EodNetworkManager.Get.GetEventHandlerTest<CheckPlayingStatesEvent>( eProtocolCode.CheckPlayingStates );
		this.checkedNoticeEvent.OnTransfer	= this.OnTransferCheckPlayingStates;
		this.checkedNoticeEvent.OnComplete  = this.OnCompleteCheckPlayingStates;
		this.checkedNoticeEvent.Transfer();
	}

	private void OnTransferCheckPlayingStates( Request request )
	{
		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();

		// Unless the auto-login account loads from the registry, the request gets no
		// authentication number or character fields here.
		if ( EodRegistManager.Get.LoadReg_Class( EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE ) )
		{
			// ulong.Parse throws for a null or non-numeric strAutoLoginNumber, so a numeric string
			// must be saved before the inventory closes with the ItemInvenVisit state set.
			request.authenticationNumber = ulong.Parse( autoLoginAccount.strAutoLoginNumber );

			CharacterInfo selectedCharacterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );

			if ( selectedCharacterInfo != null )
			{
				// 상태를 보낼 캐릭터 번호를 지정해야함.
				request.characterId = selectedCharacterInfo.CharacterID;

				// ItemInvenVisit fills both the player-level and the character-level checked
				// field.
				request.checkedPlayerNotice		= Player.ToNoticeState( eNoticeState.ItemInvenVisit );
				request.checkedCharacterNotice  = Player.ToNoticeState( eNoticeState.ItemInvenVisit );
			}
		}
		else
		{
			
		}
	}

	private void OnCompleteCheckPlayingStates( int result, Response response )
	{
		// Any nonzero result skips the update, which leaves the lobby notice as it was before the
		// inventory closed.
		if ( result == 0 )
		{
			// 서버에게서 변환된 비트정보를 받았으면 비트정보를 설정한다.
			if ( response != null )
			{
				CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );

				if ( characterInfo != null )
				{
					// The server's bits must be stored before UpdateLobbyNotice so the lobby
					// reflects them.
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
