// ///---------------------------------------------------------------------------------
// ///@date			:	2021/02/06
// ///@brief			:	플레이어가 갖고 있는 아이템 잠금, 잠금 해제 하기
// ///---------------------------------------------------------------------------------




using System.Text;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	/// <summary>
	/// Test event that sends an item's ID with a requested lock state for one character. On success
	/// the item ID from the reply is written back into itemID.
	/// </summary>
	public sealed class NetworkEventToggleLockItem : NetworkEvent<ToggleLockItem.Request, ToggleLockItem.Response>
	{
		#region Public Variables
		public ulong characterID;
		public ulong itemID;
		public bool isLock;
		#endregion;


		#region Class Methods
		/// <summary>
		/// Each shorter overload forwards to the four-argument constructor. Omitted arguments
		/// become -1 for index, an empty key and a null transfer condition.
		/// </summary>
		public NetworkEventToggleLockItem(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
		public NetworkEventToggleLockItem(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
		public NetworkEventToggleLockItem(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
		public NetworkEventToggleLockItem(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
		public NetworkEventToggleLockItem(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
		public NetworkEventToggleLockItem(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
		public NetworkEventToggleLockItem(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
		public NetworkEventToggleLockItem(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();

			// Fetches the handler for GAME_TOGGLE_LOCK; SetupTransfer repeats the lookup if this
			// returned null.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ToggleLockItemEvent>(eProtocolCode.GAME_TOGGLE_LOCK);

		}
		protected override void SetupTransfer()
		{
			if (networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ToggleLockItemEvent>(eProtocolCode.GAME_TOGGLE_LOCK);
			}

			// The handler must be a ToggleLockItemEvent, because the cast result is used without a
			// null check.
			var eventhandler = networkEventhandler as ToggleLockItemEvent;
			eventhandler.OnTransfer = OnTransfer;
			eventhandler.OnComplete = OnComplete;
		}
		protected override void Transfer(ToggleLockItem.Request request)
		{
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;

			request.itemId = itemID;
			// Copied unchanged into the request; the reply never writes it back.
			request.isLock = isLock;
		}
		protected override void Complete(int result, ToggleLockItem.Response response)
		{
			// A non-NONE result goes to Error before the response is read, so itemID keeps the ID
			// that was sent.
			if (result != (int)eProtocolError.NONE)
			{
				Error(result, response);
				return;
			}

			if (response == null)
			{
				return;
			}
			// Only the item ID is stored. The lock state the server reports in response.locking
			// goes only into the summary text, so isLock still holds the requested value rather
			// than the confirmed one.
			itemID = response.itemId;

			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("[ Response ] : Success");
			stringBuilder.AppendLine("********** 아이템 잠금 **********");
			stringBuilder.AppendLine(string.Format("[아이템의 ID] : {0}   [잠금 여부] : {1}", response.itemId, response.locking));
		}

		protected override void Error(int result, ToggleLockItem.Response response)
		{
			// Every result code falls to the empty default branch, so failures change nothing
			// here.
			switch ((eProtocolError)result)
			{
				default:
					break;
			}
		}
		#endregion;
	}
}
