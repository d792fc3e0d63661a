// ///---------------------------------------------------------------------------------
// ///@date			:	2021/02/06
// ///@brief			:	조력자 장착시스템 테스트
// ///---------------------------------------------------------------------------------

using System.Text;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	/// <summary>
	/// Test event for placing a servant in an equip slot. It sends the servant code and slot index,
	/// and a successful reply overwrites both fields with the server's values.
	/// </summary>
	public sealed class NetworkEventToggleServant : NetworkEvent<ToggleServant.Request, ToggleServant.Response>
	{
		#region Public Variables
		public ulong characterID;
		public int servantCode;
		/// <summary>
		/// Starts at -1, and Transfer sends that value unchanged as a signed byte.
		/// </summary>
		public int equipSlotIndex = -1;
		#endregion
		#region Class Methods
		/// <summary>
		/// Each shorter overload forwards to the four-argument constructor. Omitted arguments
		/// become -1 for index, an empty key and a null transfer condition.
		/// </summary>
		public NetworkEventToggleServant(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
		public NetworkEventToggleServant(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
		public NetworkEventToggleServant(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
		public NetworkEventToggleServant(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
		public NetworkEventToggleServant(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
		public NetworkEventToggleServant(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
		public NetworkEventToggleServant(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
		public NetworkEventToggleServant(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();

			// Fetches the handler for GAME_TOGGLE_SERVANT; SetupTransfer fetches it again if this
			// lookup returned null.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ToggleServantEvent>(eProtocolCode.GAME_TOGGLE_SERVANT);
		}
		protected override void SetupTransfer()
		{
			if (networkEventhandler == null)
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ToggleServantEvent>(eProtocolCode.GAME_TOGGLE_SERVANT);
			// The handler must be a ToggleServantEvent, because the cast result is dereferenced
			// directly.
			var eventhandler = networkEventhandler as ToggleServantEvent;
			eventhandler.OnTransfer = OnTransfer;
			eventhandler.OnComplete = OnComplete;
		}
		protected override void Transfer(ToggleServant.Request request)
		{
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;
			request.servantCode = servantCode;
			// Narrowing to sbyte has no range check. -1 stays -1, while 130 wraps to -126, so only
			// values from -128 to 127 are sent as set.
			request.equipSlotIndex = (sbyte)equipSlotIndex;
		}
		protected override void Complete(int result, ToggleServant.Response response)
		{
			// Any result other than NONE goes to Error and the response is skipped, leaving
			// servantCode and equipSlotIndex as the caller set them.
			if (result != (int)eProtocolError.NONE)
			{
				Error(result, response);
				return;
			}

			if (response == null)
			{
				return;
			}
			// The reply overwrites both fields, so sending this object again reuses the server's
			// code and slot.
			servantCode = response.servantCode;
			equipSlotIndex = response.equipSlotIndex;

			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("[ Response ] : Success");
			stringBuilder.AppendLine("********** 조력자 장착 **********");
			stringBuilder.AppendLine("[조력자 코드] : " + servantCode);
			stringBuilder.AppendLine("[장착 위치] : " + equipSlotIndex);
		}
		protected override void Error(int result, ToggleServant.Response response)
		{
			// Every result code reaches the empty default branch, so a failed toggle leaves this
			// object unchanged.
			switch ((eProtocolError)result)
			{
				default:
					break;
			}
		}
		#endregion;
	}
}
