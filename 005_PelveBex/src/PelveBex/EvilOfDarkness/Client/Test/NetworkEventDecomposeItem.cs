/*
 * Runs one item-decomposition request for a test harness. The caller fills characterID and
 * decomposeItems, SetupTransfer binds the protocol handler's callbacks to this object, and
 * Transfer copies the fields into the outgoing Request. On success, Complete overwrites
 * decomposeItems with the server's list, so the same object holds the outcome after the round
 * trip.
 */
using System.Text;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.DecomposeItem;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	// 아이템 분해
	public sealed class NetworkEventDecomposeItem : NetworkEvent<Request, Response>
	{
		public ulong		characterID; 		// 엘가든 캐릭터 고유 번호
		public ulong[]		decomposeItems;		// 분해할 아이템 고유 번호

		/// <summary>
		/// Each shorter constructor forwards to the four-argument one, filling in -1 for index,
		/// string.Empty for key and null for transferCondition when they are not given.
		/// </summary>
		public NetworkEventDecomposeItem(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) {}
		public NetworkEventDecomposeItem(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) {}
		public NetworkEventDecomposeItem(IEodTestBase testObject, string key) : this(testObject, -1, key, null) {}
		public NetworkEventDecomposeItem(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) {}
		public NetworkEventDecomposeItem(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) {}
		public NetworkEventDecomposeItem(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) {}
		public NetworkEventDecomposeItem(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) {}
		public NetworkEventDecomposeItem(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();
			// The handler is looked up once here, and SetupTransfer looks it up again only if it
			// is still null.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<DecomposeItemEvent>(eProtocolCode.DECOMPOSE_ITEM);
		}

		protected override void SetupTransfer()
		{
			if(networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<DecomposeItemEvent>(eProtocolCode.DECOMPOSE_ITEM);
			}
			// If the stored handler is not a DecomposeItemEvent, the as-cast yields null and the
			// next assignment throws a NullReferenceException.
			DecomposeItemEvent handler = networkEventhandler as DecomposeItemEvent;
			// Plain assignment replaces any callbacks already stored on the handler with this
			// object's inherited OnTransfer and OnComplete.
			handler.OnTransfer = new global::NetworkEvent<Request, Response>.CallbackTransfer(OnTransfer);
			handler.OnComplete = new global::NetworkEvent<Request, Response>.CallbackComplete(OnComplete);
		}

		// 전송 ---------------------------------------------------------------------------
		protected override void Transfer(Request request)
		{
			request.authenticationNumber	= authenticationNumber;
			request.characterId				= characterID;
			// The request refers to the same array as decomposeItems, not a copy.
			request.items					= decomposeItems;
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
				// A zero result with no response body returns silently and leaves decomposeItems
				// as it was sent.
				return;
			}

			// 서버 응답에 따른 결과 설정
			decomposeItems					= response.decomposedItems;

			// 디버그
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("[ Response ] : Success");
			sb.AppendLine("********** 아이템을 분해함 **********");
			sb.AppendLine(string.Empty + response.essenceAmount);
			// The server's decomposedItems must be non-null here, since its Length is read.
			for(int i = 0; i < decomposeItems.Length; ++i)
			{
				sb.AppendLine(string.Format("획득한 정수의 양 : {0} ", decomposeItems[i]));
			}
		}
		// ---------------------------------------------------------------------------
		protected override void Error(int result, Response response)
		{
			// Every result code, including the one named case, leaves the fields unchanged.
			switch((eResultCode)result)
			{
				case eResultCode.DECOMPOSE_ITEM_CANT_DECOMPOSE:
					break;
			}
		}
	}
}
