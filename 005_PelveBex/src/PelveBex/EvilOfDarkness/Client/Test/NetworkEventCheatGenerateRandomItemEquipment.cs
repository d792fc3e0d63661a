/*
 * Sends the cheat request that creates equipment items from item codes at a set enhancement, and
 * keeps the items returned. The constructor runs Clear and fetches this cheat's protocol handler.
 * SetupTransfer fetches it again if it is null and binds OnTransfer and OnComplete to it. Transfer
 * fills the request from the public fields, and Complete stores the generated items.
 */
using System.Text;

using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.GenerateRandomItemEquipment;
using PelveBex.EvilOfDarkness.Client.Test;
using Newtonsoft.Json;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventCheatGenerateRandomItemEquipment : NetworkEvent<Request, Response>
	{
		public ulong characterID;
		public int[] generateItemCodes;
		/// <summary>
		/// Sent as the request's enhanceLevel.
		/// </summary>
		public int enhanceGrade;

		private EquipmentItem[] generateItems;
		public EquipmentItem[] GenerateItems { get { return generateItems; } }

		public NetworkEventCheatGenerateRandomItemEquipment( EodTestBase testObject ) : base( testObject )
		{
			Clear();
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatGenerateRandomItemEquipmentEvent>( PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CHEAT_GENERATE_RANDOM_ITEM_EQUIPMENT );
		}

		protected override void SetupTransfer()
		{
			if ( networkEventhandler == null )
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatGenerateRandomItemEquipmentEvent>( PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CHEAT_GENERATE_RANDOM_ITEM_EQUIPMENT );
			// Requires a CheatGenerateRandomItemEquipmentEvent handler for this code, or the
			// as-cast gives null.
			CheatGenerateRandomItemEquipmentEvent e = networkEventhandler as CheatGenerateRandomItemEquipmentEvent;
			e.OnTransfer = OnTransfer;
			e.OnComplete = OnComplete;
		}
		protected override void Transfer(Request request)
		{
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = characterID;
			request.itemCodes = generateItemCodes;
			request.enhanceLevel = enhanceGrade;
		}

		/// <summary>
		/// A nonzero result goes to Error; a null response leaves GenerateItems as it was.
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
			generateItems = response.generatedItems;
			StringBuilder sb = new StringBuilder();
			sb.AppendLine( "[ Response ] : Success" );

			sb.AppendLine( "********** 치트 : 아이템 생성 **********" );
			foreach ( var item in generateItems )
			{
				// Each item's itemCode is looked up in the item table for its base attack value;
				// the fixed and random options are serialized to JSON.
				Item itemTable = EodGameDatascriptManager.Get.ItemTable.GetData( item.itemCode );
				sb.AppendLine(
					string.Format( "[강화단계] : {0}\r\n", item.enhanceLevel ) +
					string.Format( "[기본능력] : {0}\r\n", itemTable.ibAttkPowConstant ) +
					string.Format( "[고정옵션] : {0}\r\n", JsonConvert.SerializeObject( item.fixedOptions ) ) +
					string.Format( "[무작위 옵션] : {0}\r\n", JsonConvert.SerializeObject( item.randomOptions ) )
					);
	        }
	    }

		protected override void Error(int result, Response response)
		{
			switch (result)
			{
				
			}
		}
	}
}
