/*
 * Sends the cheat request that sets the enhancement level of a character's listed equipment items,
 * and keeps the returned items. The constructor runs Clear, then fetches the protocol handler for
 * this cheat code. SetupTransfer fetches it again if it is still null and binds OnTransfer and
 * OnComplete to it. Transfer then copies the public fields into the outgoing request, and Complete
 * handles the result code and response.
 */
using System.Text;

using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupEnhanceItemEquipment;
using PelveBex.EvilOfDarkness.Client.Test;
using Newtonsoft.Json;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventCheatEnhanceItemEquipment : NetworkEvent<Request, Response>
	{
		public ulong characterID;
		/// <summary>
		/// Passed to the request as the same array reference, not as a copy.
		/// </summary>
		public ulong[] targetItems;
		public int enhanceLevel;

		private EquipmentItem[] resultItems;
		public EquipmentItem[] ResultItems { get { return resultItems; } }

		public NetworkEventCheatEnhanceItemEquipment(EodTestBase testObject) : base(testObject)
		{
			Clear();
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupEnhanceItemEquipmentEvent>( PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CHEAT_SETUP_ENHANCE_ITEM_EQUIPMENT );
		}

		protected override void SetupTransfer()
		{
			if ( networkEventhandler == null )
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupEnhanceItemEquipmentEvent>( PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CHEAT_SETUP_ENHANCE_ITEM_EQUIPMENT );
			// The as-cast yields null unless the handler registered for this code is a
			// CheatSetupEnhanceItemEquipmentEvent, so that type is required here.
			CheatSetupEnhanceItemEquipmentEvent e = networkEventhandler as CheatSetupEnhanceItemEquipmentEvent;
			e.OnTransfer = OnTransfer;
			e.OnComplete = OnComplete;
		}
		protected override void Transfer(Request request)
		{
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = characterID;
			request.items = targetItems;
			request.enhanceLevel = enhanceLevel;
		}

		/// <summary>
		/// A nonzero result goes to Error and leaves ResultItems unchanged; a zero result with a
		/// null response also leaves it unchanged.
		/// </summary>
		protected override void Complete(int result, Response response)
		{
			if ( result != 0 )
			{
				Error( result, response );
				return;
			}
			if ( response == null )
				return;
			this.resultItems = response.targetItems;
			StringBuilder sb = new StringBuilder();
			sb.AppendLine( "[ Response ] : Success" );

			sb.AppendLine( "********** 치트 : 아이템 강화 **********" );
			if ( resultItems != null )
			{
				foreach ( var item in resultItems )
				{
					// Looks up each returned item's itemCode in the item table to read its base
					// attack value; the option arrays are written as JSON.
					Item itemTable = EodGameDatascriptManager.Get.ItemTable.GetData( item.itemCode );
					sb.AppendLine(
						string.Format( "[강화단계] : {0}\r\n", item.enhanceLevel ) +
						string.Format( "[기본능력] : {0}\r\n", itemTable.ibAttkPowConstant ) +
						string.Format( "[고정옵션] : {0}\r\n", JsonConvert.SerializeObject( item.fixedOptions ) ) +
						string.Format( "[무작위 옵션] : {0}\r\n", JsonConvert.SerializeObject( item.randomOptions ) )
						);
				}
			}
	    }

		protected override void Error(int result, Response protocol)
		{
			switch (result)
			{
				
			}
		}
	}
}
