/*
 * Sends a guild-deletion request on behalf of one character for a test harness. The caller sets
 * characterID, SetupTransfer hooks the handler's callbacks to this object, Transfer writes the
 * character and the inherited authentication number into the Request, and Complete checks the
 * result code. No response fields are read back, so a success changes no state on this object.
 */
using System.Text;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.DeleteGuild;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventDeleteGuild : NetworkEvent<Request, Response>
	{
		public ulong			characterID; 		// 엘가든 캐릭터 고유 번호

		/// <summary>
		/// Each shorter constructor forwards to the four-argument one, with -1 for index,
		/// string.Empty for key and null for transferCondition as defaults.
		/// </summary>
		public NetworkEventDeleteGuild(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) {}
		public NetworkEventDeleteGuild(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) {}
		public NetworkEventDeleteGuild(IEodTestBase testObject, string key) : this(testObject, -1, key, null) {}
		public NetworkEventDeleteGuild(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) {}
		public NetworkEventDeleteGuild(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) {}
		public NetworkEventDeleteGuild(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) {}
		public NetworkEventDeleteGuild(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) {}
		public NetworkEventDeleteGuild(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();
			// The handler is looked up once here, and SetupTransfer repeats the lookup only if it
			// is still null.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<DeleteGuildEvent>(eProtocolCode.DELETE_GUILD);
		}

		protected override void SetupTransfer()
		{
			if(networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<DeleteGuildEvent>(eProtocolCode.DELETE_GUILD);
			}
			// If the stored handler is not a DeleteGuildEvent, the as-cast yields null and the
			// next line throws a NullReferenceException.
			DeleteGuildEvent handler = networkEventhandler as DeleteGuildEvent;
			// Plain assignment replaces any callbacks the handler already had with this object's
			// inherited OnTransfer and OnComplete.
			handler.OnTransfer = new global::NetworkEvent<Request, Response>.CallbackTransfer(OnTransfer);
			handler.OnComplete = new global::NetworkEvent<Request, Response>.CallbackComplete(OnComplete);
		}

		// 전송 ---------------------------------------------------------------------------
		protected override void Transfer(Request request)
		{
			request.authenticationNumber	= authenticationNumber;
			request.characterId				= characterID; 
		}
		// ---------------------------------------------------------------------------------
		protected override void Complete(int result, Response response)
		{
			// 실패
			if(result != 0)
			{
				Error(result, response);
				return;
			}
			// 실패
			if(response == null)
			{
				// A zero result with a null response body ends here, just as a non-null one does,
				// because nothing from the response is used.
				return;
			}

			// 디버그
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("[ Response ] : Success");
			sb.AppendLine("********** 길드 해체 **********");
		}
		// ---------------------------------------------------------------------------
		protected override void Error(int result, Response response)
		{
			// No result code has a case, so every failure falls through with no effect.
			switch((eResultCode)result)
			{

			}
		}
	}
}
