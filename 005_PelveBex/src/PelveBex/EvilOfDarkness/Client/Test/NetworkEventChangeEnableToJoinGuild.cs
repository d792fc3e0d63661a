/*
 * Runs one call that changes whether a guild can be joined, inside a client test, and reacts to
 * the answer. Construction stores the index, key and optional transfer condition, then looks up
 * the handler registered for the change-join response code. SetupTransfer attaches this object's
 * transfer and completion callbacks to that handler, Transfer fills the request from the inherited
 * authentication number and characterID, and Complete routes the result.
 */
using System.Text;
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;



namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventChangeEnableToJoinGuild : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ChangeEnableToJoinGuild.Request, PelveBex.EvilOfDarkness.Protocol.Game.ChangeEnableToJoinGuild.Response>
	{
		/// <summary>
		/// Character the change is made for; copied as is into the request's characterId.
		/// </summary>
		public ulong characterID;

		/// <summary>
		/// Shortest form: index -1, empty key and no transfer condition, all filled in by the
		/// four-argument constructor.
		/// </summary>
		public NetworkEventChangeEnableToJoinGuild(global::IEodTestBase testObject) : this(testObject, -1, string.Empty, null)
		{
		}
		public NetworkEventChangeEnableToJoinGuild(global::IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null)
		{
		}
		public NetworkEventChangeEnableToJoinGuild(global::IEodTestBase testObject, string key) : this(testObject, -1, key, null)
		{
		}
		public NetworkEventChangeEnableToJoinGuild(global::IEodTestBase testObject, NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ChangeEnableToJoinGuild.Request, PelveBex.EvilOfDarkness.Protocol.Game.ChangeEnableToJoinGuild.Response>.ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition)
		{
		}
		public NetworkEventChangeEnableToJoinGuild(global::IEodTestBase testObject, int index, string key) : this(testObject, index, key, null)
		{
		}
		public NetworkEventChangeEnableToJoinGuild(global::IEodTestBase testObject, int index, NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ChangeEnableToJoinGuild.Request, PelveBex.EvilOfDarkness.Protocol.Game.ChangeEnableToJoinGuild.Response>.ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition)
		{
		}
		public NetworkEventChangeEnableToJoinGuild(global::IEodTestBase testObject, string key, NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ChangeEnableToJoinGuild.Request, PelveBex.EvilOfDarkness.Protocol.Game.ChangeEnableToJoinGuild.Response>.ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition)
		{
		}
		/// <summary>
		/// Every other constructor ends up here; it stores the three settings before Clear and the
		/// handler lookup.
		/// </summary>
		public NetworkEventChangeEnableToJoinGuild(global::IEodTestBase testObject, int index, string key, NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ChangeEnableToJoinGuild.Request, PelveBex.EvilOfDarkness.Protocol.Game.ChangeEnableToJoinGuild.Response>.ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();
			// The handler type and the response code must match the pair used in SetupTransfer,
			// since both places look up the same handler.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<global::ChangeEnableToJoinGuildEvent>(eProtocolCode.ResponseChangeEnableJoin);
		}

		protected override void SetupTransfer()
		{
			// Covers a constructor lookup that returned null by trying once more, just before the
			// handler is wired up.
			if (networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<global::ChangeEnableToJoinGuildEvent>(eProtocolCode.ResponseChangeEnableJoin);
			}
			var eventHandler = networkEventhandler as global::ChangeEnableToJoinGuildEvent;
			eventHandler.OnTransfer = OnTransfer;
			// Assigns, not adds, so any callback set earlier on this handler is replaced by this
			// instance's.
			eventHandler.OnComplete = OnComplete;
		}
		protected override void Transfer(PelveBex.EvilOfDarkness.Protocol.Game.ChangeEnableToJoinGuild.Request request)
		{
			request.authenticationNumber = authenticationNumber;
			// Only the authentication number and character ID are written to this request.
			request.characterId = characterID;
		}
		protected override void Complete(int result, PelveBex.EvilOfDarkness.Protocol.Game.ChangeEnableToJoinGuild.Response response)
		{
			// Success is checked first, so Error only ever sees non-success codes.
			if (result != (int)eResultCode.R_SUCCESS)
			{
				Error(result, response);
				return;
			}
			if (response == null)
			{
				// A successful result with a null response returns with nothing built.
				return;
			}

			var builder = new StringBuilder();
			builder.AppendLine("[ Response ] : Success");
			builder.AppendLine("********** **********");

		}
		protected override void Error(int result, PelveBex.EvilOfDarkness.Protocol.Game.ChangeEnableToJoinGuild.Response response)
		{
			// With only a default branch that breaks, all failure codes are treated alike.
			switch (result)
			{
			default :
				break;
			}
		}
	}
}
