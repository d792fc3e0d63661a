/*
 * Asks the server whether an account exists and keeps the answer for callers. The constructors
 * chain into the four-argument one, which stores index, key and transfer condition, calls Clear,
 * and looks up the handler for CheckAccountExistance_Request. SetupTransfer attaches this object's
 * callbacks to that handler, and Transfer copies account and releationType into the request. On a
 * successful reply with a non-null response, Complete stores response.existance, which the
 * Existance property then exposes.
 */
using System.Text;
using UnityEngine;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CheckAccountExistance;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventCheckAccountExistance : NetworkEvent<Request, Response>
    {
        /// <summary>
        /// 존재를 확인할 계정
        /// </summary>
        public string account;

		/// <summary>
		/// 확인할 계정과의 관계 타입(결과값이 하나만 리턴될 경우는 Default로 보낸다)
		/// </summary>
		public eAccountRelation releationType;

		/// <summary>
		/// 서버로 부터 전달받은 존재여부
		/// </summary>
		private bool receiveEixstance;

		/// <summary>
		/// Uses index -1, an empty key and a null transfer condition; the other short overloads
		/// default only the arguments they omit.
		/// </summary>
		public NetworkEventCheckAccountExistance(IEodTestBase testObject)
			: this(testObject, -1, string.Empty, null)
		{
		}

		public NetworkEventCheckAccountExistance(IEodTestBase testObject, int index)
			: this(testObject, index, string.Empty, null)
		{
		}

		public NetworkEventCheckAccountExistance(IEodTestBase testObject, string key)
			: this(testObject, -1, key, null)
		{
		}

		public NetworkEventCheckAccountExistance(IEodTestBase testObject, ConditionCallback transferCondition)
			: this(testObject, -1, string.Empty, transferCondition)
		{
		}

		public NetworkEventCheckAccountExistance(IEodTestBase testObject, int index, string key)
			: this(testObject, index, key, null)
		{
		}

		public NetworkEventCheckAccountExistance(IEodTestBase testObject, int index, ConditionCallback transferCondition)
			: this(testObject, index, string.Empty, transferCondition)
		{
		}

		public NetworkEventCheckAccountExistance(IEodTestBase testObject, string key, ConditionCallback transferCondition)
			: this(testObject, -1, key, transferCondition)
		{
		}

		public NetworkEventCheckAccountExistance(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
			: base(testObject)
		{
			// 변수 초기화
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			// Clear is called once the base fields are set and before the handler lookup.
			Clear();

			// 이벤트 핸들러 셋팅
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheckAccountExistanceEvent>(Protocol.Common.Define.eProtocolCode.CheckAccountExistance_Request);
		}

		/// <summary>
		/// 서버로 부터 전달받은 존재여부 확인
		/// </summary>
		public bool Existance { get { return receiveEixstance; } }

		protected override void SetupTransfer()
		{
			// 이벤트 핸들러가 없다면 다시 잡아준다
			if (networkEventhandler == null)
			{
				// Fetches the handler again when the constructor's lookup left it null.
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheckAccountExistanceEvent>(Protocol.Common.Define.eProtocolCode.CheckAccountExistance_Request);
			}

			// The handler has to be a CheckAccountExistanceEvent, because a failed `as` cast gives
			// null and the callback assignment below would throw.
			var handler = networkEventhandler as CheckAccountExistanceEvent;
			handler.OnTransfer = OnTransfer;
			handler.OnComplete = OnComplete;
		}

		protected override void Transfer(Request request)
		{
			// This request carries no authentication number, only the account and the relation
			// type.
			request.account = account;
			// The request field is sbyte, so the enum value is narrowed with an explicit cast.
			request.relationType = (sbyte)releationType;
		}

		protected override void Complete(int result, Response response)
		{
            // A failure result calls Error and returns without touching receiveEixstance, so
            // Existance keeps whatever value it held before.
            if (result != (int)Protocol.Common.Define.eProtocolErr.Success)
            {
                Error(result, response);
                return;
            }

            // A null response also leaves the stored flag as it was.
            if (response == null)
                return;

            // 받은 결과값을 보관
            receiveEixstance = response.existance;

			// 정상 처리 로그 출력
			var sb = new StringBuilder();
            sb.AppendLine("[ Response ] : Success");
			sb.AppendLine("********** 사용자 계정 확인 **********");
			sb.AppendLine("계정의 존재 여부 : " + response.existance);
		}

		protected override void Error(int result, Response response)
		{		
			switch ((Protocol.Common.Define.eProtocolErr)result)
			{
			}
		}
    }
}
