/*
 * Drives a nickname change request in the test client by binding to the event handler registered
 * under ChangeNickname_Request. Every constructor funnels into the four-argument one, which sets
 * the base-class index, key and transfer condition, calls Clear, and then fetches the handler.
 * SetupTransfer gives that handler this object's OnTransfer and OnComplete callbacks. Transfer
 * then fills the request with the authentication number and the new nickname. Complete routes any
 * non-success result code to Error before it reads the response.
 */
using System.Text;
using UnityEngine;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventChangeNickname : NetworkEvent<Request, Response>
    {
        /// <summary>
        /// 교체할 별명
        /// </summary>
        public string nickname;

		/// <summary>
		/// Uses the defaults of index -1, an empty key and no transfer condition; each shorter
		/// overload supplies whichever of these it omits in the same way.
		/// </summary>
		public NetworkEventChangeNickname(IEodTestBase testObject)
			: this(testObject, -1, string.Empty, null)
		{
		}

		public NetworkEventChangeNickname(IEodTestBase testObject, int index)
			: this(testObject, index, string.Empty, null)
		{
		}

		public NetworkEventChangeNickname(IEodTestBase testObject, string key)
			: this(testObject, -1, key, null)
		{
		}

		public NetworkEventChangeNickname(IEodTestBase testObject, ConditionCallback transferCondition)
			: this(testObject, -1, string.Empty, transferCondition)
		{
		}

		public NetworkEventChangeNickname(IEodTestBase testObject, int index, string key)
			: this(testObject, index, key, null)
		{
		}

		public NetworkEventChangeNickname(IEodTestBase testObject, int index, ConditionCallback transferCondition)
			: this(testObject, index, string.Empty, transferCondition)
		{
		}

		public NetworkEventChangeNickname(IEodTestBase testObject, string key, ConditionCallback transferCondition)
			: this(testObject, -1, key, transferCondition)
		{
		}

		public NetworkEventChangeNickname(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
			: base(testObject)
		{
			// 변수 초기화
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			// Clear runs after index, key and transferCondition are assigned and before the
			// handler lookup.
			Clear();

			// 이벤트 핸들러 셋팅
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ChangeNicknameEvent>(Protocol.Common.Define.eProtocolCode.ChangeNickname_Request);
		}

		protected override void SetupTransfer()
		{
			// 이벤트 핸들러가 없다면 다시 잡아준다
			if (networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ChangeNicknameEvent>(Protocol.Common.Define.eProtocolCode.ChangeNickname_Request);
			}

			// The `as` cast yields null if the registered handler is of another type, and the next
			// assignment would then throw.
			var handler = networkEventhandler as ChangeNicknameEvent;
			handler.OnTransfer = OnTransfer;
			handler.OnComplete = OnComplete;

		}

		protected override void Transfer(Request request)
		{
			// authenticationNumber comes from the base class; nickname must be set on this object
			// before the transfer, or null is sent.
			request.authenticationNumber = authenticationNumber;
            request.nickname = nickname;
		}

		protected override void Complete(int result, Response response)
		{
			// Any code other than Success goes to Error and returns, so the response is read only
			// on success.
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
            sb.AppendLine("********** 사용자 계정 별명 교체 **********");
            sb.AppendLine("바뀐 별명 : " + response.nickname);
		}

		protected override void Error(int result, Response response)
		{
			switch ((Protocol.Common.Define.eProtocolErr)result)
			{
				case Protocol.Common.Define.eProtocolErr.Game_No_Nick_Name_Card:
					break;
			}
		}
    }
}
