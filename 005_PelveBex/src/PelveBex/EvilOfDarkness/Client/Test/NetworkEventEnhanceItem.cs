using System.Text;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnhanceItem;
using Request		= PelveBex.EvilOfDarkness.Protocol.Game.EnhanceItem.Request;
using Response		= PelveBex.EvilOfDarkness.Protocol.Game.EnhanceItem.Response;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	/// <summary>
	/// Test-side request for item enhancement: public fields fill the request in Transfer, and a
	/// success summary is built in Complete.
	/// </summary>
	public sealed class NetworkEventEnhanceItem : NetworkEvent<Request, Response>
	{
		#region ********    Public   ********

		//	Request parameters
		public ulong characterID;
		public ulong itemID;
		/// <summary>
		/// Sent as is in Transfer; nothing on the client checks its range before the request goes
		/// out.
		/// </summary>
		public int enhanceLevel;

		#region ********    Method   ********
		/// <summary>
		/// default 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		public NetworkEventEnhanceItem(IEodTestBase testObject) :
			this(testObject, -1, string.Empty, null) {}

		/// <summary>
		/// index 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		public NetworkEventEnhanceItem(IEodTestBase testObject, int index) :
			this(testObject, index, string.Empty, null) {}

		/// <summary>
		/// key 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="key"></param>
		public NetworkEventEnhanceItem(IEodTestBase testObject, string key) :
			this(testObject, -1, key, null) {}

		/// <summary>
		/// 조건(test.cs에서 설정 가능) 추가 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnhanceItem(IEodTestBase testObject, NetworkEvent<Request, Response>.ConditionCallback transferCondition) :
			this(testObject, -1, string.Empty, transferCondition) {}

		/// <summary>
		/// index, key 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		/// <param name="key"></param>
		public NetworkEventEnhanceItem(IEodTestBase testObject, int index, string key) :
			this(testObject, index, key, null) {}

		/// <summary>
		/// index, 조건 추가 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnhanceItem(IEodTestBase testObject, int index, NetworkEvent<Request, Response>.ConditionCallback transferCondition) :
			this(testObject, index, string.Empty, transferCondition) {}

		/// <summary>
		/// key, 조건 추가 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="key"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnhanceItem(IEodTestBase testObject, string key, NetworkEvent<Request, Response>.ConditionCallback transferCondition) :
			this(testObject, -1, key, transferCondition) {}

		/// <summary>
		/// 원형 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		/// <param name="key"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnhanceItem(IEodTestBase testObject, int index, string key, NetworkEvent<Request, Response>.ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			// Clear runs after index, key and transferCondition are set, so whatever it resets
			// cannot overwrite those three values.
			Clear();

			// The handler is fetched here and fetched again in SetupTransfer if it is still null
			// at send time.
			this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnhanceItemEvent>(eProtocolCode.ENHANCE_ITEM_REQ);
		}
		#endregion ===== Method =====

		#endregion ======== Public ========

		#region ********    Protected   ********

		#region ********    Method   ********
		/// <summary>
		/// 전송 시작
		/// </summary>
		protected override void SetupTransfer()
		{
			// Covers a handler that was not available when the constructor ran.
			if(networkEventhandler == null)
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnhanceItemEvent>(eProtocolCode.ENHANCE_ITEM_REQ);

			// The as cast yields null if the handler is not an EnhanceItemEvent, and the next line
			// would then throw.
			EnhanceItemEvent EventHandler = networkEventhandler as EnhanceItemEvent;
			// The callbacks are reassigned on every setup, so the last event to set up is the one
			// that receives replies on this handler.
			EventHandler.OnTransfer = OnTransfer;
			EventHandler.OnComplete = OnComplete;
		}

		/// <summary>
		/// 전송
		/// </summary>
		/// <param name="request"></param>
		protected override void Transfer(Request request)
		{
			// The authentication number comes from the base class and goes first in every request
			// these classes send.
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = this.characterID;
			request.itemId = this.itemID;
			request.enhanceLevel = this.enhanceLevel;
		}

		/// <summary>
		/// 받은 후 호출.
		/// </summary>
		/// <param name="result"></param>
		/// <param name="response"></param>
		protected override void Complete(int result, Response response)
		{
			// Any nonzero result is routed to Error and no summary is built; zero alone counts as
			// success.
			if (result != 0)
			{
				Error(result, response);
				return;
			}

			// A success code with no response body is dropped without any output.
			if (null == response)
				return;
			
			StringBuilder LogString = new StringBuilder();

			LogString.AppendLine("********** 아이템 강화 **********");
			LogString.AppendLine("[ Response ] : Success");
			LogString.AppendLine("[아이템 ID] : " + response.itemId);
			LogString.AppendLine("[강화 단계] : " + response.enhanceLevel);
			// Gold and essence costs come from the response, not from the values that were sent.
			LogString.AppendLine(string.Format("[강화 비용] : (골드) - {0}   (에센스) - {1}", response.paidMoneyGamePlay, response.paidEssense));
		}

		/// <summary>
		/// 받은 후 에러 발생시 호출.
		/// </summary>
		/// <param name="result"></param>
		/// <param name="response"></param>
		protected override void Error(int result, Response response)
		{
			// Only the four item enhancement codes are listed; any other code falls through with
			// no action.
			switch (result)
			{
				//		에러 메시지
				case (int)eResultCode.RESULT_ERROR_ENHANCE_ITEM_NOT_FOUND:

					break;
				case (int)eResultCode.RESULT_ERROR_ENHANCE_ITEM_ALREADY_ENHANCED:

					break;
				case (int)eResultCode.RESULT_ERROR_ENHANCE_ITEM_INVALID_MONEY:

					break;
				case (int)eResultCode.RESULT_ERROR_ENHANCE_ITEM_INVALID_ESSENCE:

					break;
			}
		}

		#endregion ===== Method =====

		#endregion ======== Protected ========
	}
}
