/*
 * Sends a test cheat request for one character that carries only characterID and the
 * authentication number, with no other request fields set. The constructor looks up the handler,
 * and SetupTransfer repeats the lookup if that gave null before binding this object's OnTransfer
 * and OnComplete. Complete passes non-None results to Error and builds a success header only when
 * a response is present.
 */
using System.Text;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageEliteActRecord;


namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventCheatSetupStageEliteActRecord : NetworkEvent<Request, Response>
    {
		// === Field ===
		public ulong characterID;


		// === Constructor ===
		public NetworkEventCheatSetupStageEliteActRecord(IEodTestBase testObject) : base(testObject)
		{
			Clear();
			this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupStageEliteActRecordEvent>(eProtocolCode.CS_TEST_CHEAT_SETUP_STAGE_ELITE_ACT_RECORD);
		}


		// === Method : Pure Virtual ===

		protected override void SetupTransfer()
		{
			if (this.networkEventhandler == null)
			{
				this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupStageEliteActRecordEvent>(eProtocolCode.CS_TEST_CHEAT_SETUP_STAGE_ELITE_ACT_RECORD);
			}

			// An as cast to the wrong handler type yields null, and the next line then throws
			// NullReferenceException. The = assignments replace earlier callbacks.
			var handler = this.networkEventhandler as CheatSetupStageEliteActRecordEvent;
			handler.OnTransfer = OnTransfer;
			handler.OnComplete = OnComplete;
		}

		protected override void Transfer(Request request)
		{
			// characterID is read at send time, so it can be set any time before the transfer.
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = this.characterID;
		}

		protected override void Complete(int result, Response response)
		{
			// Non-None results are handed to Error, and the method returns before the
			// null-response check.
			if (result != (int)eProtocolResult.None)
			{
				this.Error(result, response);
				return;
			}

			if (response == null)
			{
				return;
			}

			StringBuilder builder = new StringBuilder();
			builder.AppendLine("[ Response ] : Success");
			builder.AppendLine("********** **********");
		}

		protected override void Error(int result, Response response)
		{
			switch (result)
			{
				default:
					break;
			}
		}
	}
}
