using System.Text;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using eProtocolCode = PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode;


namespace PelveBex.EvilOfDarkness.Client.Test
{
    /// <summary>
    /// 게스트 계정 생성 이벤트 클래스
    /// </summary>
    public sealed class NetworkEventCreateAccount : NetworkEvent<CreateAccount.Request, CreateAccount.Response> 
    {
        public string account;
        public eAccountRelation accountType;

        public NetworkEventCreateAccount(IEodTestBase testObject) : this(testObject, index: -1, key: string.Empty, transferCondition: null) { }
        public NetworkEventCreateAccount(IEodTestBase testObject, int index) : this(testObject, index: index, key: string.Empty, transferCondition: null) { }
        public NetworkEventCreateAccount(IEodTestBase testObject, string key) : this(testObject, index: -1, key, transferCondition: null) { }
        public NetworkEventCreateAccount(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, index: -1, key: string.Empty, transferCondition) { }
        public NetworkEventCreateAccount(IEodTestBase testObject, int index, string key) : this(testObject, index, key, transferCondition: null) { }
        public NetworkEventCreateAccount(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, key: string.Empty, transferCondition) { }
        public NetworkEventCreateAccount(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, index: -1, key, transferCondition) { }
        public NetworkEventCreateAccount(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
        {
            this.index = index;
            this.key    = key;
            this.transferCondition = transferCondition;

            Clear();

            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CreateAccountEvent>(eProtocolCode.Authentication_CreateAccount_Request);
        }



        protected override void SetupTransfer()
        {
            if (networkEventhandler == null)
            { networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CreateAccountEvent>(eProtocolCode.Authentication_CreateAccount_Request); }

            CreateAccountEvent packet = networkEventhandler as CreateAccountEvent;
            packet.OnTransfer = new CreateAccountEvent.CallbackTransfer(OnTransfer);
            packet.OnComplete = new CreateAccountEvent.CallbackComplete(OnComplete);
        }
        
        protected override void Transfer(CreateAccount.Request request)
        {
            request.account      = this.account;
            request.relationType = (sbyte)this.accountType;
        }

        protected override void Complete(int result, CreateAccount.Response response)
        {
            if (result != 0)
            { Error(result, response); return; }

            if (response == null)
            { return; }

            this.authenticationNumber = response.authenticationNumber;

            StringBuilder builder = new StringBuilder();
            builder.AppendLine("[ Response ] : Success");
            builder.AppendLine("********** 사용자 계정 생성 성공! **********");
            builder.AppendLine("계정 식별 번호 : " + response.authenticationNumber);
        }

        protected override void Error(int result, CreateAccount.Response response)
        {
            switch (result)
            {
                case 1012:
                    break;
                default:
                    break;
            }
        }
    }
}
