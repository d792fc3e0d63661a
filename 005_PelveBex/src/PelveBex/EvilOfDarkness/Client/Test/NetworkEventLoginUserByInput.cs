/*
 * Logs a user in from an entered account over the LoginUserByInput protocol, sending the account
 * as a Uid relation with the device's platform, model and OS. The constructor stores index, key
 * and condition, calls Clear and fetches the protocol's handler. SetupTransfer fetches it again
 * when null and binds its OnTransfer and OnComplete to this event. After a Success with a non-null
 * response, Complete stores the returned authentication number on this event and builds a text
 * summary with that number and the nickname.
 */
using System.Text;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventLoginUserByInput : NetworkEvent<
            PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput.Request,
            PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput.Response>
    {
		/// <summary>
		/// Copied into the request's account by Transfer; assign it before the event transfers.
		/// </summary>
		public string account;
		public string password;

		/// <summary>
		/// Every shorter overload forwards to the four-argument constructor with -1 for index,
		/// string.Empty for key and null for condition; (testObject, 2, "x") gives index 2, key "x"
		/// and no condition.
		/// </summary>
		public NetworkEventLoginUserByInput(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
		public NetworkEventLoginUserByInput(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
        public NetworkEventLoginUserByInput(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
        public NetworkEventLoginUserByInput(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
        public NetworkEventLoginUserByInput(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
        public NetworkEventLoginUserByInput(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
        public NetworkEventLoginUserByInput(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
        public NetworkEventLoginUserByInput(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();
			this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<LoginUserByInputEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.LoginUserByInput);
		}

		protected override void SetupTransfer()
		{
			if (this.networkEventhandler == null)
            {
				this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<LoginUserByInputEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.LoginUserByInput);
            }

            // Expects a LoginUserByInputEvent; for any other handler type the as cast gives null
            // and setting OnTransfer throws NullReferenceException.
            var eventHandler = this.networkEventhandler as LoginUserByInputEvent;

            eventHandler.OnTransfer = OnTransfer;
            eventHandler.OnComplete = OnComplete;
		}
        
        protected override void Transfer(PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput.Request request)
		{
			request.account = account;
			// The account relation is fixed to eAccountRelation.Uid here, cast to sbyte for the
			// request field, so the account string is sent as that kind of identifier.
			request.accountRelation = (sbyte)eAccountRelation.Uid;
			// RuntimePlatform's numeric value is narrowed to sbyte, the same encoding used by the
			// other login event.
			request.platformType = (sbyte)UnityEngine.Application.platform;
			request.deviceModel = UnityEngine.SystemInfo.deviceModel;
			request.deviceOs = UnityEngine.SystemInfo.operatingSystem;
        }

		protected override void Complete(int result, PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput.Response response)
		{
			// Non-success results go to Error and return, so nothing from a failed login is
			// stored.
			if (result != (int)PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolResult.Success)
			{
                Error(result, response);
				return;
			}

			if (response == null) return;

			// Keeps the server-issued authentication number in the inherited field once the login
			// succeeds.
			this.authenticationNumber = response.authenticationNumber;
            
			var sb = new StringBuilder();

			sb.AppendLine("[ Response ] : Success");
			sb.AppendLine("********** 사용자 계정 로그인 성공 **********");
			sb.AppendLine("인증 번호 : " + response.authenticationNumber);
			sb.AppendLine("계정 별명 : " + response.nickname);
        }
        
        protected override void Error(int result, PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput.Response response)
		{
        }
    }
}
