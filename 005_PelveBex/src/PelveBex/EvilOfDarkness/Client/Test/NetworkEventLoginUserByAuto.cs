/*
 * Logs a user in by sending an authentication number already held by this event together with the
 * device's platform, model and operating system over the LoginUserByAuthNumber protocol. The
 * constructor stores index, key and condition, calls Clear and looks up that protocol's handler.
 * SetupTransfer looks the handler up again if it is null and points its OnTransfer and OnComplete
 * at this event. On a successful, non-null reply Complete replaces the inherited
 * authenticationNumber with the number the server returned and builds a text summary with the
 * returned number and nickname.
 */
using System.Text;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventLoginUserByAuto : NetworkEvent<
            PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByAuthNumber.Request,
            PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByAuthNumber.Response>
    {
		/// <summary>
		/// The shorter overloads all forward to the four-argument constructor, filling a missing
		/// index with -1, a missing key with string.Empty and a missing condition with null.
		/// </summary>
		public NetworkEventLoginUserByAuto(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
		public NetworkEventLoginUserByAuto(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
        public NetworkEventLoginUserByAuto(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
        public NetworkEventLoginUserByAuto(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
        public NetworkEventLoginUserByAuto(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
        public NetworkEventLoginUserByAuto(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
        public NetworkEventLoginUserByAuto(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
        public NetworkEventLoginUserByAuto(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();
			this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<LoginUserByAuthNumberEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.LoginUserByAuthNumber);
		}

		protected override void SetupTransfer()
		{
			if (this.networkEventhandler == null)
            {
				this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<LoginUserByAuthNumberEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.LoginUserByAuthNumber);
            }

            // The handler has to be a LoginUserByAuthNumberEvent; any other type makes the as cast
            // null, and the following line then throws NullReferenceException.
            var eventHandler = this.networkEventhandler as LoginUserByAuthNumberEvent;

            eventHandler.OnTransfer = OnTransfer;
            eventHandler.OnComplete = OnComplete;
		}
        
        protected override void Transfer(PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByAuthNumber.Request request)
		{
			// The number sent is whatever the inherited authenticationNumber holds when the
			// transfer runs, so it has to be set beforehand.
			request.authenticationNumber = authenticationNumber;
			// Application.platform is Unity's RuntimePlatform enum; its numeric value is narrowed
			// to sbyte to fit the request field.
			request.platformType = (sbyte)UnityEngine.Application.platform;
			request.deviceModel = UnityEngine.SystemInfo.deviceModel;
			request.deviceOs = UnityEngine.SystemInfo.operatingSystem;
        }

		protected override void Complete(int result, PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByAuthNumber.Response response)
		{
			// A failed result goes to Error and stops here, so the stored authentication number
			// changes only on Success with a non-null response.
			if (result != (int)PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolResult.Success)
			{
                Error(result, response);
				return;
			}

			if (response == null) return;

			// After this line, a later Transfer on this instance sends the server's number instead
			// of the one sent before.
			this.authenticationNumber = response.authenticationNumber;
            
			var sb = new StringBuilder();

			sb.AppendLine("[ Response ] : Success");
			sb.AppendLine("********** 사용자 계정 로그인 성공 **********");
			sb.AppendLine("계정 인증 번호 : " + response.authenticationNumber);
			sb.AppendLine("계정 별명 : " + response.nickname);
        }
        
        protected override void Error(int result, PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByAuthNumber.Response response)
		{
        }
    }
}
