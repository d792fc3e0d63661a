/*
 * Sends the guild attendance request for a test step and keeps the guild level and experience from
 * a successful response. The constructors fill in defaults (index -1, empty key, no condition) and
 * chain to the last constructor, which fetches the AttendGuild handler. Before each send,
 * SetupTransfer rebinds that handler's callbacks to this instance. Transfer then copies the
 * authentication number and characterID into the request, and Complete reads the response.
 */
using static PelveBex.EvilOfDarkness.Protocol.Game.AttendGuild;
using System;
using System.Text;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventAttendGuild : NetworkEvent<Request, Response>
	{
		public UInt64 characterID;
		int receiveGuildLevel;
		Int64 receiveGuildExperience;

		public NetworkEventAttendGuild(IEodTestBase testObject)
			: this(testObject, -1, string.Empty, null)
		{
		}

		public NetworkEventAttendGuild(IEodTestBase testObject, Int32 index)
			: this(testObject, index, string.Empty, null)
		{
		}

		public NetworkEventAttendGuild(IEodTestBase testObject, string key)
			: this(testObject, -1, key, null)
		{
		}

		public NetworkEventAttendGuild(IEodTestBase testObject, ConditionCallback transferCondition)
			: this(testObject, -1, string.Empty, transferCondition)
		{
		}

		public NetworkEventAttendGuild(IEodTestBase testObject, Int32 index, string key)
			: this(testObject, index, key, null)
		{
		}

		public NetworkEventAttendGuild(IEodTestBase testObject, Int32 index, ConditionCallback transferCondition)
			: this(testObject, index, string.Empty, transferCondition)
		{
		}

		public NetworkEventAttendGuild(IEodTestBase testObject, string key, ConditionCallback transferCondition)
			: this(testObject, -1, key, transferCondition)
		{
		}

		public NetworkEventAttendGuild(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
			: base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			// Runs while networkEventhandler is still unset, so only an override of Clear would
			// have any effect here.
			Clear();

			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<AttendGuildEvent>(Protocol.Common.Define.eProtocolCode.AttendGuild);
		}

		/// <summary>
		/// Experience from the last successful response; 0 until one arrives.
		/// </summary>
		public Int64 ReceivedAddGuildExperience => receiveGuildExperience;

		protected override void SetupTransfer()
		{
			if (networkEventhandler == null)
			{
				// If the constructor's lookup left the handler null, the lookup is retried here.
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<AttendGuildEvent>(Protocol.Common.Define.eProtocolCode.AttendGuild);
			}

			// The as-cast yields null for a handler of any other type, so the two assignments
			// below depend on the lookup returning an AttendGuildEvent.
			AttendGuildEvent eventHandler = (networkEventhandler as AttendGuildEvent);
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
			// A nonzero result goes to Error and leaves the stored guild level and experience
			// unchanged.
			if (result != 0)
			{
				Error(result, response);
				return;
			}

			if (response != null)
			{
				receiveGuildLevel = response.guildLevel;
				receiveGuildExperience = response.guildExperience;

				StringBuilder sb = new StringBuilder();
				sb.AppendLine("[ Response ] : Success");
				sb.AppendLine("********** 길드 출석 **********");
				sb.AppendLine("[길드의 레벨] : " + receiveGuildLevel + "    [길드의 경험치] : " + receiveGuildExperience);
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
