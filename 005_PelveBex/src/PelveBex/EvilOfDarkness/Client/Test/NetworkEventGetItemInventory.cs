/*
 * Runs the item-inventory request for a test client. The constructor stores the index, key and
 * transfer condition and looks up the inventory event handler by protocol code. SetupTransfer
 * points that handler's transfer and completion callbacks at this object; until it runs, the
 * handler does not call back here. When the handler calls back, Transfer fills the outgoing
 * request, and Complete keeps the returned items and logs one line per item.
 */
using System;
using UnityEngine;
using System.Text;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetItemInventory;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventGetItemInventory : NetworkEvent<Request, Response>
	{
		/// <summary>
		/// Public so a test can set it before the transfer, because Transfer copies it into the
		/// request; if it is never set, the request carries 0.
		/// </summary>
		public UInt64 characterID;
		EquipmentItem[] itemInventory;
		public EquipmentItem[] ItemInventory { get { return itemInventory; } }

		/// <summary>
		/// Every shorter overload forwards to the four-argument one, with -1 for a missing index,
		/// string.Empty for a missing key and null for a missing condition.
		/// </summary>
		public NetworkEventGetItemInventory( IEodTestBase testObject )									: this( testObject, -1, string.Empty, null ) { }
		public NetworkEventGetItemInventory( IEodTestBase testObject, int index )								: this( testObject, index, string.Empty, null ) { }
		public NetworkEventGetItemInventory( IEodTestBase testObject, string key )								: this( testObject, -1, key, null ) { }
		public NetworkEventGetItemInventory( IEodTestBase testObject, ConditionCallback transferCondition )		: this( testObject, -1, string.Empty, transferCondition ) { }
		public NetworkEventGetItemInventory( IEodTestBase testObject, int index, string key )					: this( testObject, index, key, null ) { }
		public NetworkEventGetItemInventory( IEodTestBase testObject, int index, ConditionCallback transferCondition ): this( testObject, index, string.Empty, transferCondition ) { }
		public NetworkEventGetItemInventory( IEodTestBase testObject, string key, ConditionCallback transferCondition ): this( testObject, -1, key, transferCondition ) { }
		public NetworkEventGetItemInventory( IEodTestBase testObject, int index, string key, ConditionCallback transferCondition ) : base( testObject )
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;


			Clear();


			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetItemInventoryEvent>( Protocol.Common.Define.eProtocolCode.ProtocolGame_GetItemInventory );
		}

		#region Inherited methods
		protected override void SetupTransfer()
		{
			// Looks the handler up again if the constructor's lookup left it null.
			if( networkEventhandler == null )
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetItemInventoryEvent>( Protocol.Common.Define.eProtocolCode.ProtocolGame_GetItemInventory );

			// The handler must be a GetItemInventoryEvent; otherwise the as-cast gives null and
			// the next line throws.
			GetItemInventoryEvent gev = networkEventhandler as GetItemInventoryEvent;
			gev.OnTransfer = OnTransfer;
			gev.OnComplete = OnComplete;
		}
		protected override void Transfer( Request request )
		{
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;
		}		
		protected override void Complete( int result, Response response )
		{
			// A nonzero result goes to Error and returns, so ItemInventory keeps any earlier
			// value.
			if( result != 0 )
			{
				Error( result, response );
				return;
			}
			if( response == null )
				return;


			// This is assigned before items is checked for null, so ItemInventory itself can
			// become null. Null entries stay in the array and keep their positions: for entries
			// {A, null, B}, the log shows indices 0 and 2, which match the array.
			itemInventory = response.items;
			
			
			StringBuilder sb = new StringBuilder();
			sb.AppendLine( "[ Response ] : Success" );
			sb.AppendLine( "********** 플레이어 캐릭터의 아이템 인벤토리 수신 **********" );
			sb.AppendLine( "보유한 아이템들 : " );

			if( response.items != null )
			{
				for( int i = 0; i < response.items.Length; i++ )
				{
					EquipmentItem item = response.items[ i ];
					if( item == null )
						continue;

					sb.AppendLine( "[인덱스] : " + i + " [ItemID] : " + item.itemId + " [ItemCode] : " + item.itemCode + " [수량] : " + item.amount + " [아이템 타입] : " + item.equipType + " [강화단계] : " + item.enhanceLevel );
				}
			}

			Log( sb.ToString() );
		}
		#endregion
	}
}
