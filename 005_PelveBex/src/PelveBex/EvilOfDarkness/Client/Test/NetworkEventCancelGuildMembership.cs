/*
 * Runs one guild-membership cancel call in a client test and reacts to the server's answer.
 * Construction stores the index, key and optional transfer condition and looks up the handler for
 * the cancel response code. SetupTransfer points that handler back at this object, Transfer writes
 * the authentication number and character into the request, and Complete sends failures to Error
 * or starts a success summary.
 */
using System.Text;
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;



namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventCancelGuildMembership : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.CancelGuildMembership.Request, PelveBex.EvilOfDarkness.Protocol.Game.CancelGuildMembership.Response>
	{
		/// <summary>
		/// The only request value this class adds; Transfer copies it into the request's
		/// characterId.
		/// </summary>
		public ulong characterID;

		/// <summary>
		/// The shorter overloads all pass -1 for index, an empty key and a null transfer condition
		/// to the four-argument constructor for any argument they omit.
		/// </summary>
		public NetworkEventCancelGuildMembership(global::IEodTestBase testObject) : this(testObject, -1, string.Empty, null)
		{
		}
		public NetworkEventCancelGuildMembership(global::IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null)
		{
		}
		public NetworkEventCancelGuildMembership(global::IEodTestBase testObject, string key) : this(testObject, -1, key, null)
		{
		}
		public NetworkEventCancelGuildMembership(global::IEodTestBase testObject, NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.CancelGuildMembership.Request, PelveBex.EvilOfDarkness.Protocol.Game.CancelGuildMembership.Response>.ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition)
		{
		}
		public NetworkEventCancelGuildMembership(global::IEodTestBase testObject, int index, string key) : this(testObject, index, key, null)
		{
		}
		public NetworkEventCancelGuildMembership(global::IEodTestBase testObject, int index, NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.CancelGuildMembership.Request, PelveBex.EvilOfDarkness.Protocol.Game.CancelGuildMembership.Response>.ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition)
		{
		}
		public NetworkEventCancelGuildMembership(global::IEodTestBase testObject, string key, NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.CancelGuildMembership.Request, PelveBex.EvilOfDarkness.Protocol.Game.CancelGuildMembership.Response>.ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition)
		{
		}
		public NetworkEventCancelGuildMembership(global::IEodTestBase testObject, int index, string key, NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.CancelGuildMembership.Request, PelveBex.EvilOfDarkness.Protocol.Game.CancelGuildMembership.Response>.ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			// Clear runs after index, key and condition are stored and before the handler lookup,
			// which is the last step of construction.
			Clear();
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<global::CancelGuildMembershipEvent>(eProtocolCode.ResponseCancelMembership);
		}

		protected override void SetupTransfer()
		{
			// Retries the lookup only when the one made in the constructor came back null.
			if (networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<global::CancelGuildMembershipEvent>(eProtocolCode.ResponseCancelMembership);
			}
			var eventHandler = networkEventhandler as global::CancelGuildMembershipEvent;
			eventHandler.OnTransfer = OnTransfer;
			// After these two assignments, the handler calls back into this instance through its
			// inherited OnTransfer and OnComplete members.
			eventHandler.OnComplete = OnComplete;
		}
		protected override void Transfer(PelveBex.EvilOfDarkness.Protocol.Game.CancelGuildMembership.Request request)
		{
			// The authentication number is an inherited member, not a field of this class.
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;
		}
		protected override void Complete(int result, PelveBex.EvilOfDarkness.Protocol.Game.CancelGuildMembership.Response response)
		{
			// A non-success code is passed to Error along with whatever response arrived, possibly
			// null.
			if (result != (int)eResultCode.R_SUCCESS)
			{
				Error(result, response);
				return;
			}
			// On success, a null response ends the method before any summary text is built.
			if (response == null)
			{
				return;
			}

			var builder = new StringBuilder();
			builder.AppendLine("[ Response ] : Success");
			builder.AppendLine("********** **********");

		}
		protected override void Error(int result, PelveBex.EvilOfDarkness.Protocol.Game.CancelGuildMembership.Response response)
		{
			// Only the default case exists, so every failure code takes the same path.
			switch (result)
			{
			default :
				break;
			}
		}
	}
}
