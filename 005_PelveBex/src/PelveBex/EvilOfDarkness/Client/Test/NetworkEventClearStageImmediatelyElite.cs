/*
 * Sends an instant-clear request for an elite stage on behalf of one character through the handler
 * registered for ClearStageImmediatelyElite_Request. The four-argument constructor, which every
 * other overload reaches, sets the base index, key and transfer condition, calls Clear and looks
 * up the handler. SetupTransfer binds this object's callbacks to that handler, and Transfer writes
 * the authentication number and characterID into the request. Complete hands failures to Error and
 * reads no field of a successful response.
 */
using System.Text;
using UnityEngine;
using static PelveBex.EvilOfDarkness.Protocol.Game.ClearStageImmediatelyElite;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventClearStageImmediatelyElite : NetworkEvent<Request, Response>
    {
		/// <summary>
		/// 캐릭터 아이디
		/// </summary>
		public ulong characterID;

		/// <summary>
		/// Defaults are index -1, an empty key and no transfer condition; each short overload fills
		/// only what it lacks.
		/// </summary>
		public NetworkEventClearStageImmediatelyElite(IEodTestBase testObject)
			: this(testObject, -1, string.Empty, null)
		{
		}

		public NetworkEventClearStageImmediatelyElite(IEodTestBase testObject, int index)
			: this(testObject, index, string.Empty, null)
		{
		}

		public NetworkEventClearStageImmediatelyElite(IEodTestBase testObject, string key)
			: this(testObject, -1, key, null)
		{
		}

		public NetworkEventClearStageImmediatelyElite(IEodTestBase testObject, ConditionCallback transferCondition)
			: this(testObject, -1, string.Empty, transferCondition)
		{
		}

		public NetworkEventClearStageImmediatelyElite(IEodTestBase testObject, int index, string key)
			: this(testObject, index, key, null)
		{
		}

		public NetworkEventClearStageImmediatelyElite(IEodTestBase testObject, int index, ConditionCallback transferCondition)
			: this(testObject, index, string.Empty, transferCondition)
		{
		}

		public NetworkEventClearStageImmediatelyElite(IEodTestBase testObject, string key, ConditionCallback transferCondition)
			: this(testObject, -1, key, transferCondition)
		{
		}

		public NetworkEventClearStageImmediatelyElite(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
			: base(testObject)
		{
			// 변수 초기화
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			// Clear follows the assignment of index, key and transferCondition and precedes the
			// handler lookup.
			Clear();

			// 이벤트 핸들러 셋팅
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ClearStageImmediatelyEliteEvent>(Protocol.Common.Define.eProtocolCode.ClearStageImmediatelyElite_Request);
		}

		protected override void SetupTransfer()
		{
			// 이벤트 핸들러가 없다면 다시 잡아준다
			if (networkEventhandler == null)
			{
				// Repeats the lookup in case the constructor received a null handler.
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ClearStageImmediatelyEliteEvent>(Protocol.Common.Define.eProtocolCode.ClearStageImmediatelyElite_Request);
			}

			// A handler of any other type makes the `as` cast null, and the callback assignment
			// below then throws.
			var handler = networkEventhandler as ClearStageImmediatelyEliteEvent;
			handler.OnTransfer = OnTransfer;
			handler.OnComplete = OnComplete;

		}

		protected override void Transfer(Request request)
		{
			request.authenticationNumber = authenticationNumber;
			// characterID is a public field with no default but zero, so it has to be set before
			// the transfer.
			request.characterId = characterID;
		}

		protected override void Complete(int result, Response response)
		{
			// Non-success codes go to Error and return before the response is checked.
			if (result != (int)Protocol.Common.Define.eProtocolErr.Success)
			{
				Error(result, response);
				return;
			}

			if (response == null)
				return;

			// 정상 처리 로그 출력
            var sb = new StringBuilder();
            sb.AppendLine("[ Response ] : Success");
            sb.AppendLine("********** 엘리트 스테이지 즉시 클리어 **********");
		}

		protected override void Error(int result, Response response)
		{
			switch ((Protocol.Common.Define.eProtocolErr)result)
			{
			}
		}
    }
}
