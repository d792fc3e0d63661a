/*
 * Sends the cheat request for stage weekly accomplishment on one character, using the
 * SetupStageWeeklyAccomplishment protocol types. The handler lookup, the callback rebinding in
 * SetupTransfer and the filling of the request with the authentication number and characterID
 * follow the same pattern as the other cheat events. A successful response is checked only for
 * null.
 */
using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageWeeklyAccomplishment;
using System;
using System.Text;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventCheatSetupStageWeeklyAccomplishmentsInDay : NetworkEvent<Request, Response>
	{
		public UInt64 characterID;

		/// <summary>
		/// Index stays -1, and key and transferCondition stay unset, unless they are assigned after
		/// construction.
		/// </summary>
		public NetworkEventCheatSetupStageWeeklyAccomplishmentsInDay(IEodTestBase testObject) : base(testObject)
		{
			Clear();

			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupStageWeeklyAccomplishmentEvent>(Protocol.Common.Define.eProtocolCode.CheatSetupStageWeeklyAccomplishment);
		}

		protected override void SetupTransfer()
		{
			if (networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupStageWeeklyAccomplishmentEvent>(Protocol.Common.Define.eProtocolCode.CheatSetupStageWeeklyAccomplishment);
			}

			CheatSetupStageWeeklyAccomplishmentEvent eventHandler = (networkEventhandler as CheatSetupStageWeeklyAccomplishmentEvent);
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
			// A nonzero result is passed to Error, and the step ends without reading the response.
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
