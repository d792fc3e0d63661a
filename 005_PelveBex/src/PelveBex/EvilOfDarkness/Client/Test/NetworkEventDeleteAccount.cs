/*
 * Sends an account-deletion request for a test harness. The request carries only the inherited
 * authenticationNumber. SetupTransfer binds the protocol handler's callbacks to this object,
 * Transfer fills the Request just before sending, and Complete routes non-zero results to Error.
 */
using System.Text;
using PelveBex.EvilOfDarkness.Client;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.DeleteAccount;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventDeleteAccount : NetworkEvent<Request, Response>
	{
		/// <summary>
		/// Each shorter constructor forwards to the four-argument one, using -1 for index,
		/// string.Empty for key and null for transferCondition when they are omitted.
		/// </summary>
		public NetworkEventDeleteAccount(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) {}
		public NetworkEventDeleteAccount(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) {}
		public NetworkEventDeleteAccount(IEodTestBase testObject, string key) : this(testObject, -1, key, null) {}
		public NetworkEventDeleteAccount(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) {}
		public NetworkEventDeleteAccount(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) {}
		public NetworkEventDeleteAccount(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) {}
		public NetworkEventDeleteAccount(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) {}
		public NetworkEventDeleteAccount(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();
			// The handler is fetched at construction, and SetupTransfer fetches it again only if
			// it is still null.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<DeleteAccountEvent>(eProtocolCode.DELETE_ACCOUNT);
		}

		/// <summary>
		/// There is nothing to reset, because this event keeps no per-request fields of its own.
		/// </summary>
		public override void Clear()
		{
		}
		protected override void SetupTransfer()
		{
			if(networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<DeleteAccountEvent>(eProtocolCode.DELETE_ACCOUNT);
			}
			// If the stored handler is not a DeleteAccountEvent, the as-cast gives null and the
			// following assignment throws.
			DeleteAccountEvent handler = networkEventhandler as DeleteAccountEvent;
			// Assigning with = rather than += drops any callbacks the handler already held and
			// points it at this instance.
			handler.OnTransfer = new global::NetworkEvent<Request, Response>.CallbackTransfer(OnTransfer);
			handler.OnComplete = new global::NetworkEvent<Request, Response>.CallbackComplete(OnComplete);
		}
		// Transfer 이벤트가 호출되고 전송 되기 직전 프로토콜 Request에 전송값을 설정해준다.
		// 초기 프로토콜 등록시 설정한 authenticationNumber 값이 테스트 프로그램에 전달된 값들중 핸들러 대기 완료 인덱스에 해당하는 값으로 설정된다.
		// 핸들러 대기 완료 인덱스가 설정되지 않은 경우 마지막으로 전달된 값으로 설정된다.
		protected override void Transfer(Request request)
		{
			request.authenticationNumber = authenticationNumber;
		}
		protected override void Complete(int result, Response response)
		{
			// 실패한 경우
			if(result != 0)
			{
				Error(result, response);
				return;
			}

			// The response is never read, so a zero result with a null response still reaches this
			// success path.
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("[ Response ] : Success");
			sb.AppendLine("********** 사용자 계정 삭제 **********");
		}
		protected override void Error(int result, Response response)
		{
			// No result code has a case, so every failure ends here without changing anything.
			switch((eResultCode)result)
			{

			}
		}
	}
}
