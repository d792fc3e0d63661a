// ///---------------------------------------------------------------------------------
// ///@date			:	2021/02/06
// ///@brief			:	수호석 장착 테스트
// ///---------------------------------------------------------------------------------

using System.Text;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	/// <summary>
	/// Test event for equipping a guardian stone. It sends the stone code and slot index for a
	/// character, and on success overwrites both fields with the values the server returns.
	/// </summary>
	public sealed class NetworkEventToggleGuardianStone : NetworkEvent<ToggleGuardianStone.Request, ToggleGuardianStone.Response>
	{
		#region Public Variables
		public ulong characterID;
		public int guardianStoneCode;
		/// <summary>
		/// Starts at -1, and Transfer sends that value unchanged as a signed byte.
		/// </summary>
		public int slotIndex = -1;
		#endregion;

		#region Class Methods
		/// <summary>
		/// Each shorter overload forwards to the four-argument constructor. Omitted arguments
		/// become -1 for index, an empty key and a null transfer condition.
		/// </summary>
		public NetworkEventToggleGuardianStone(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
		public NetworkEventToggleGuardianStone(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
		public NetworkEventToggleGuardianStone(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
		public NetworkEventToggleGuardianStone(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
		public NetworkEventToggleGuardianStone(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
		public NetworkEventToggleGuardianStone(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
		public NetworkEventToggleGuardianStone(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
		public NetworkEventToggleGuardianStone(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();

			// Fetches the handler for GAME_TOGGLE_GUARDIAN_STONE; SetupTransfer fetches it again
			// if this lookup returned null.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ToggleGuardianStoneEvent>(eProtocolCode.GAME_TOGGLE_GUARDIAN_STONE);
		}
		protected override void SetupTransfer()
		{
			if (networkEventhandler == null)
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ToggleGuardianStoneEvent>(eProtocolCode.GAME_TOGGLE_GUARDIAN_STONE);
			// The handler must be a ToggleGuardianStoneEvent, because the cast result is
			// dereferenced directly.
			var eventhandler = networkEventhandler as ToggleGuardianStoneEvent;
			eventhandler.OnTransfer = OnTransfer;
			eventhandler.OnComplete = OnComplete;
		}
		protected override void Transfer(ToggleGuardianStone.Request request)
		{
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;

			request.guardianStoneCode = guardianStoneCode;
			// The int is narrowed to sbyte without a range check. -1 stays -1, but 200 wraps to
			// -56, so only values from -128 to 127 arrive unchanged.
			request.equipSlotIndex = (sbyte)slotIndex;
		}
		protected override void Complete(int result, ToggleGuardianStone.Response response)
		{
			// A non-NONE result goes to Error before the response is read, so both fields keep the
			// values the caller set.
			if (result != (int)eProtocolError.NONE)
			{
				Error(result, response);
				return;
			}

			if (response == null)
			{
				return;
			}
			// The reply overwrites the code and slot, so sending this same object again reuses the
			// server's values instead of the ones the caller first set.
			guardianStoneCode = response.guardianStoneCode;
			slotIndex = response.equipSlotIndex;

			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("[ Response ] : Success");
			stringBuilder.AppendLine("********** 수호석 장착 **********");
			stringBuilder.AppendLine("[수호석 코드] : " + response.guardianStoneCode + " [장착 슬롯] : " + response.equipSlotIndex);
		}

		protected override void Error(int result, ToggleGuardianStone.Response response)
		{
			// Every result code reaches the empty default branch, so a failed toggle has no effect
			// on this object.
			switch ((eProtocolError)result)
			{
				default:
					break;
			}
		}
		#endregion;
	}
}
