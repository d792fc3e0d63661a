// ///---------------------------------------------------------------------------------
// ///@date			:	2021/02/06
// ///@brief			:	플레이어 아바타 아이템 교체 테스트
// ///---------------------------------------------------------------------------------



using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

using PelveBex.EvilOfDarkness.Protocol.Game;

using System.Text;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	/// <summary>
	/// Test event for one avatar-item toggle round trip. The public fields hold the character and
	/// item to send, Transfer copies them into the request, and Complete records the slot the
	/// server reports into equipAvatarSlot.
	/// </summary>
	public sealed class NetworkEventToggleAvatarItem : NetworkEvent<ToggleAvatarItem.Request, ToggleAvatarItem.Response>
	{
		#region Public Variables
		public ulong characterID;
		public int avatarItemCode;

		/// <summary>
		/// Assigned only by Complete, and only after a successful, non-null response.
		/// </summary>
		public eEquipType equipAvatarSlot;

		#endregion



		#region Class Methods
		/// <summary>
		/// Each shorter overload forwards to the four-argument constructor. Omitted arguments
		/// become -1 for index, an empty key and a null transfer condition.
		/// </summary>
		public NetworkEventToggleAvatarItem(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
		public NetworkEventToggleAvatarItem(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
		public NetworkEventToggleAvatarItem(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
		public NetworkEventToggleAvatarItem(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
		public NetworkEventToggleAvatarItem(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
		public NetworkEventToggleAvatarItem(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
		public NetworkEventToggleAvatarItem(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
		public NetworkEventToggleAvatarItem(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();

			// Looks up the handler registered for GAME_TOGGLE_AVATAR_ITEM; SetupTransfer repeats
			// the lookup if this one returned null.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ToggleAvatarItemEvent>(eProtocolCode.GAME_TOGGLE_AVATAR_ITEM);
		}
		protected override void SetupTransfer()
		{
			if (networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ToggleAvatarItemEvent>(eProtocolCode.GAME_TOGGLE_AVATAR_ITEM);
			}

			// The stored handler must be a ToggleAvatarItemEvent, because the result of this cast
			// is used without a null check.
			var eventhandler = networkEventhandler as ToggleAvatarItemEvent;
			// Pointing the handler's callbacks at this object lets the outgoing request and the
			// reply reach this event's OnTransfer and OnComplete.
			eventhandler.OnTransfer = OnTransfer;
			eventhandler.OnComplete = OnComplete;
		}
		protected override void Transfer(ToggleAvatarItem.Request request)
		{
			// authenticationNumber is inherited rather than set here; this method only copies
			// values into the request.
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;

			request.avatarItemCode = avatarItemCode;
		}
		protected override void Complete(int result, ToggleAvatarItem.Response response)
		{
			// Any result other than NONE goes to Error and the response is not read, so
			// equipAvatarSlot keeps its earlier value.
			if (result != (int)eProtocolError.NONE)
			{
				Error(result, response);
				return;
			}

			// A success code with no response body ends quietly and changes no field.
			if (response == null)
			{
				return;
			}

			// The raw equipType number is cast straight to eEquipType, with no check that it names
			// a defined member.
			equipAvatarSlot = (eEquipType)response.equipType;
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("[ Response ] : Success");
			stringBuilder.AppendLine("********** 아바타 아이템 장착 **********");
			stringBuilder.AppendLine($"[AvatarItemID] : {response.avatarItemCode} [장착부위] : {(eEquipType)response.equipType}");
		}

		protected override void Error(int result, ToggleAvatarItem.Response response)
		{
			// Every result code falls to the empty default branch, so a failure changes no field
			// and records nothing.
			switch ((eProtocolError)result)
			{
				default:
					break;
			}
		}
		#endregion;
	}
}
