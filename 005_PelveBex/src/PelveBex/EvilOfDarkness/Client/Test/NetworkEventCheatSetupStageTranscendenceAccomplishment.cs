/*
 * Sends a cheat request for stage transcendence accomplishment on one character during a test
 * step. Only the authentication number and characterID go into the request. SetupTransfer rebinds
 * the handler's callbacks to this instance before each send, and on success the response is
 * checked only for null.
 */
using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageTranscendenceAccomplishment;
using System;
using System.Text;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventCheatSetupStageTranscendenceAccomplishment : NetworkEvent<Request, Response>
	{
		public UInt64 characterID;

		/// <summary>
		/// The single constructor leaves index at -1 and key and transferCondition unset, so no
		/// condition gates the send unless one is assigned to the public field.
		/// </summary>
		public NetworkEventCheatSetupStageTranscendenceAccomplishment(IEodTestBase testObject) : base(testObject)
		{
			Clear();

			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupStageTranscendenceAccomplishmentEvent>(Protocol.Common.Define.eProtocolCode.CheatSetupStageTranscendenceAccomplishment);
		}

		protected override void SetupTransfer()
		{
			if (networkEventhandler == null)
			{
				// Retries the lookup if the constructor's attempt returned null.
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupStageTranscendenceAccomplishmentEvent>(Protocol.Common.Define.eProtocolCode.CheatSetupStageTranscendenceAccomplishment);
			}

			CheatSetupStageTranscendenceAccomplishmentEvent eventHandler = (networkEventhandler as CheatSetupStageTranscendenceAccomplishmentEvent);
            eventHandler.OnTransfer = OnTransfer;
			eventHandler.OnComplete = OnComplete;
        }

        protected override void Transfer(Request request)
		{
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;

		}

		protected override void Complete(int result, Response response)
		{
			if (result != 0)
			{
				Error(result, response);
				return;
			}

			if (response != null)
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendLine("[ Response ] : Success");
				sb.AppendLine("********** **********");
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
