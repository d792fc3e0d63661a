/*
 * Runs one guild-mark change call in a client test and reacts to the server's answer. The
 * constructors store the index, key and optional transfer condition and look up the handler for
 * the mark-change response code. SetupTransfer wires that handler to this object, Transfer fills
 * the request with the authentication number and characterID, and Complete sends failures to Error
 * or starts a success summary.
 */
using System.Text;
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;



namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventChangeGuildMark : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMark.Request, PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMark.Response>
	{
		/// <summary>
		/// Character that issues the mark change; Transfer copies it into the request.
		/// </summary>
		public ulong characterID;

		/// <summary>
		/// The other constructors forward here-style to the full one, defaulting index to -1, key
		/// to empty and the transfer condition to null.
		/// </summary>
		public NetworkEventChangeGuildMark(global::IEodTestBase testObject) : this(testObject, -1, string.Empty, null)
		{
		}
		public NetworkEventChangeGuildMark(global::IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null)
		{
		}
		public NetworkEventChangeGuildMark(global::IEodTestBase testObject, string key) : this(testObject, -1, key, null)
		{
		}
		public NetworkEventChangeGuildMark(global::IEodTestBase testObject, NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMark.Request, PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMark.Response>.ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition)
		{
		}
		public NetworkEventChangeGuildMark(global::IEodTestBase testObject, int index, string key) : this(testObject, index, key, null)
		{
		}
		public NetworkEventChangeGuildMark(global::IEodTestBase testObject, int index, NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMark.Request, PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMark.Response>.ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition)
		{
		}
		public NetworkEventChangeGuildMark(global::IEodTestBase testObject, string key, NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMark.Request, PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMark.Response>.ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition)
		{
		}
		public NetworkEventChangeGuildMark(global::IEodTestBase testObject, int index, string key, NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMark.Request, PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMark.Response>.ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			// Clear runs only once the index, key and condition fields hold their new values.
			Clear();
			// Looked up by the mark-change response code; SetupTransfer repeats the lookup if this
			// returns null.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<global::ChangeGuildMarkEvent>(eProtocolCode.ResponseChangeGuildMarkId);
		}

		protected override void SetupTransfer()
		{
			if (networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<global::ChangeGuildMarkEvent>(eProtocolCode.ResponseChangeGuildMarkId);
			}
			var eventHandler = networkEventhandler as global::ChangeGuildMarkEvent;
			eventHandler.OnTransfer = OnTransfer;
			// From here the handler's callbacks run this instance's inherited OnTransfer and
			// OnComplete.
			eventHandler.OnComplete = OnComplete;
		}
		protected override void Transfer(PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMark.Request request)
		{
			request.authenticationNumber = authenticationNumber;
			// Only these two values go into the request from this class.
			request.characterId = characterID;
		}
		protected override void Complete(int result, PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMark.Response response)
		{
			// Non-success results go to Error and stop, so the code below runs only on success.
			if (result != (int)eResultCode.R_SUCCESS)
			{
				Error(result, response);
				return;
			}
			if (response == null)
			{
				// Success without a response body ends the method with nothing built.
				return;
			}

			var builder = new StringBuilder();
			builder.AppendLine("[ Response ] : Success");
			builder.AppendLine("********** **********");

		}
		protected override void Error(int result, PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMark.Response response)
		{
			// One default branch that breaks, so every failure code is handled the same way.
			switch (result)
			{
			default :
				break;
			}
		}
	}
}
