// ///---------------------------------------------------------------------------------
// ///@date			:	2021/02/06
// ///@brief			:	아이템 장착 테스트
// ///---------------------------------------------------------------------------------




using System.Text;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	/// <summary>
	/// Test event for toggling an item by its ID, with the equip flag sent alongside. The slot the
	/// server reports is kept in a private field and read through EquippedType.
	/// </summary>
	public sealed class NetworkEventToggleItem : NetworkEvent<ToggleItem.Request, ToggleItem.Response>
	{

		#region Public Variables
		public ulong characterID;
		public ulong itemID;
		/// <summary>
		/// Copied unchanged into the request's equip field; the reply does not update it.
		/// </summary>
		public bool equip;
		/// <summary>
		/// Only a getter reads this field; it is set from the slot in a successful response.
		/// </summary>
		private eEquipType equippedType;

		#endregion

		#region Public Property
		/// <summary>
		/// Only Complete assigns the backing field, so this returns the default eEquipType value
		/// until a successful, non-null reply arrives.
		/// </summary>
		public eEquipType EquippedType { get { return equippedType; } }
		#endregion
		#region Class Methods
		/// <summary>
		/// Each shorter overload forwards to the four-argument constructor. Omitted arguments
		/// become -1 for index, an empty key and a null transfer condition.
		/// </summary>
		public NetworkEventToggleItem(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
		public NetworkEventToggleItem(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
		public NetworkEventToggleItem(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
		public NetworkEventToggleItem(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
		public NetworkEventToggleItem(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
		public NetworkEventToggleItem(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
		public NetworkEventToggleItem(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
		public NetworkEventToggleItem(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();

			// Fetches the handler for GAME_TOGGLE_ITEM; SetupTransfer fetches it again if this
			// lookup returned null.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ToggleItemEvent>(eProtocolCode.GAME_TOGGLE_ITEM);
		}
		protected override void SetupTransfer()
		{
			if (networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ToggleItemEvent>(eProtocolCode.GAME_TOGGLE_ITEM);
			}

			// The handler must be a ToggleItemEvent, because the cast result is used without a
			// null check.
			var eventhandler = networkEventhandler as ToggleItemEvent;
			eventhandler.OnTransfer = OnTransfer;
			eventhandler.OnComplete = OnComplete;
		}
		protected override void Transfer(ToggleItem.Request request)
		{
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;

			request.itemId = itemID;
			request.equip = equip;
		}
		protected override void Complete(int result, ToggleItem.Response response)
		{
			// Any result other than NONE is handed to Error and the response is ignored, so
			// EquippedType keeps its previous value.
			if (result != (int)eProtocolError.NONE)
			{
				Error(result, response);
				return;
			}

			// A success code with a null body returns without touching equippedType.
			if (response == null)
			{
				return;
			}
			// Only the slot is stored; itemID keeps the value that was sent, even though the reply
			// carries its own itemId.
			equippedType = (eEquipType)response.equipType;
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("[ Response ] : Success");
			stringBuilder.AppendLine("********** 플레이어 아이템 장착 **********");
			stringBuilder.AppendLine($"[ItemID] : {response.itemId} [장착부위] : {(eEquipType)response.equipType}");
		}
		protected override void Error(int result, ToggleItem.Response response)
		{
			// All codes land in the empty default branch, so errors leave this object unchanged.
			switch ((eProtocolError)result)
			{
				default:
					break;
			}
		}
		#endregion;
	}
}
