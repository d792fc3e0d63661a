/*
 * Sends the cheat request that forces a character's guardian level and adds guardian experience.
 * The constructor runs Clear and fetches this cheat's protocol handler. SetupTransfer fetches it
 * again if it is null and binds OnTransfer and OnComplete. Transfer copies the fields into the
 * request, and Complete reads the guardian level and experience that come back.
 */
using System.Text;

using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupGuardianLevel;
using PelveBex.EvilOfDarkness.Client.Test;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventCheatSetupGuardianLevel : NetworkEvent<Request, Response>
	{
		public ulong characterID;
		/// <summary>
		/// Cast to short on send, so values above 32767 wrap.
		/// </summary>
		public int forceSetupGuardianLevel = 1;
		public int forceAddGuardianExperience;

		public NetworkEventCheatSetupGuardianLevel(IEodTestBase testObject) : base(testObject)
		{
			Clear();
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupGuardianLevelEvent>( PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CHEAT_SETUP_GUARDIAN_LEVEL );
		}

		protected override void SetupTransfer()
		{
			if ( networkEventhandler == null )
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupGuardianLevelEvent>( PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CHEAT_SETUP_GUARDIAN_LEVEL );
			// Requires a CheatSetupGuardianLevelEvent handler, or the as-cast yields null.
			CheatSetupGuardianLevelEvent e = networkEventhandler as CheatSetupGuardianLevelEvent;
			e.OnTransfer = OnTransfer;
			e.OnComplete = OnComplete;
		}
		protected override void Transfer(Request request)
		{
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = characterID;
			request.guardianLevel = (short)forceSetupGuardianLevel;
			request.addGuardianExperience = forceAddGuardianExperience;
		}

		/// <summary>
		/// A nonzero result goes to Error; a null response returns without reading it.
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
			var sb = new StringBuilder();
			sb.AppendLine( "[ Response ] : Success" );
			sb.AppendLine( "********** 수호자 레벨 조정 **********" );
			sb.AppendLine( "[수호자 레벨] : " + response.guardianLevel + "  [수호자 경험치] : " + response.guardianExperience );
	    }

		protected override void Error(int result, Response protocol)
		{
			switch (result)
			{
				
			}
		}
	}
}
