/*
 * Sends the cheat request that creates guardian stones for a character and keeps the stones the
 * server returns. The constructor runs Clear and fetches the protocol handler for this cheat code.
 * SetupTransfer fetches it again if it is null and binds OnTransfer and OnComplete. Transfer
 * copies characterID, the stone codes and the enhance level into the request, and Complete stores
 * the response.
 */
using System.Text;

using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.GenerateGuardianStone;
using PelveBex.EvilOfDarkness.Client.Test;
using Newtonsoft.Json;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventCheatGenerateGuardianStone : NetworkEvent<Request, Response>
	{
		public ulong characterID;
		/// <summary>
		/// Each entry is one stone type code to create.
		/// </summary>
		public int[] guardianStoneCodes;
		public int enhanceLevel;

		private Protocol.Common.Data.GuardianStone[] generatedGuardianStones;
		public Protocol.Common.Data.GuardianStone[] GeneratedGuardianStones { get { return generatedGuardianStones; } }

		public NetworkEventCheatGenerateGuardianStone( IEodTestBase testObject ) : base( testObject )
		{
			Clear();
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatGenerateGuardianStoneEvent>( PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CHEAT_GENERATE_GUARDIAN_STONE );
		}

		protected override void SetupTransfer()
		{
			if ( networkEventhandler == null )
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatGenerateGuardianStoneEvent>( PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CHEAT_GENERATE_GUARDIAN_STONE );
			// Requires a handler of type CheatGenerateGuardianStoneEvent; any other type makes the
			// as-cast yield null.
			CheatGenerateGuardianStoneEvent e = networkEventhandler as CheatGenerateGuardianStoneEvent;
			e.OnTransfer = OnTransfer;
			e.OnComplete = OnComplete;
		}
		protected override void Transfer(Request request)
		{
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = characterID;
			request.guardianStoneCodes = guardianStoneCodes;
			request.enhanceLevel = enhanceLevel;
		}

		/// <summary>
		/// A nonzero result goes to Error; a null response returns with GeneratedGuardianStones
		/// unchanged.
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
			generatedGuardianStones = response.generatedGuardianStones;
			StringBuilder sb = new StringBuilder();
			sb.AppendLine( "[ Response ] : Success" );

			sb.AppendLine( "********** 치트 : 수호석 생성 **********" );
			// Lists each returned stone's typeCode and level.
			foreach ( var stone in generatedGuardianStones )
			{
				sb.AppendLine(string.Format( "[식별코드] : {0}    [강화단계] : {1}\r\n", stone.typeCode, stone.level ));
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
