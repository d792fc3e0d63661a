using static PelveBex.EvilOfDarkness.Protocol.Game.ProcessJoinGuild;
using System.Text;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    /// <summary>
    /// Test event that sends one guild join decision for targetCharacterId and, on success, builds
    /// a summary of whether the request was approved or rejected.
    /// </summary>
    public sealed class NetworkEventProcessJoinGuild : NetworkEvent<Request, Response>
    {
        #region 필드 : TestWindow를 통해 사용자가 전달하는 수신

        // ========================================================================== //

        /// <summary>
        /// 응답을 받을 캐릭터 ID
        /// </summary>
        public ulong characterID;
        public ulong targetCharacterId;
        /// <summary>
        /// Sent as is; true approves the join and false rejects it, and the summary line is chosen
        /// from this value rather than from the reply.
        /// </summary>
        public bool approval;

        #endregion

        #region 구조자

        /// <summary>
        /// 기본 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        public NetworkEventProcessJoinGuild(IEodTestBase testObject) : this(testObject, -1, string.Empty, null)
        {

        }

        /// <summary>
        /// 테스트갯수 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        public NetworkEventProcessJoinGuild(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null)
        {

        }

        /// <summary>
        /// 리시브 판단 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="key">리시브 판단 키</param>
        public NetworkEventProcessJoinGuild(IEodTestBase testObject, string key) : this(testObject, -1, key, null)
        {

        }

        /// <summary>
        /// 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventProcessJoinGuild(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition)
        {

        }

        /// <summary>
        /// 테스트갯수와 리시브 판단 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        /// <param name="key">리시브 판단 키</param>
        public NetworkEventProcessJoinGuild(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null)
        {

        }

        /// <summary>
        /// 테스트갯수와 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventProcessJoinGuild(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition)
        {

        }

        /// <summary>
        /// 리시브판단자와 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="key">리시브 판단 키</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventProcessJoinGuild(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition)
        {

        }

        /// <summary>
        /// 테스트갯수, 리시브 판단, 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        /// <param name="key">리시브 판단 키</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventProcessJoinGuild(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
        {
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            // Clear runs after index, key and transferCondition are set, so whatever it resets it
            // sees the values just passed in.
            this.Clear();

            // The handler is looked up once here; SetupTransfer repeats the lookup only when this
            // returned null.
            this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ProcessJoinGuildEvent>(Protocol.Common.Define.eProtocolCode.PROCESS_JOIN_GUILD_REQ);
        }

        #endregion

        #region 트랜스퍼 셋업

        /// <summary>
        /// 송신 과정전에 필요한 작업을 진행합니다.
        /// </summary>
        protected override void SetupTransfer()
        {
            if (networkEventhandler == null)
            {
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ProcessJoinGuildEvent>(Protocol.Common.Define.eProtocolCode.PROCESS_JOIN_GUILD_REQ);
            }

            // The "as" cast yields null if the registered handler is another type, and the next
            // line would then throw.
            ProcessJoinGuildEvent temp = networkEventhandler as ProcessJoinGuildEvent;
            temp.OnTransfer = this.OnTransfer;
            temp.OnComplete = this.OnComplete;
        }

        #endregion

        #region 송수신

        /// <summary>
        /// 실제 송신을 합니다.
        /// </summary>
        protected override void Transfer(Request request)
        {
            request.authenticationNumber = this.authenticationNumber;
            request.characterId = this.characterID;
            request.targetCharacterId = this.targetCharacterId;
            // Every value is copied from the public fields at send time, so fields changed after
            // construction still reach the request.
            request.approval = this.approval;
        }

        /// <summary>
        /// 실제 수신을 합니다.
        /// </summary>
        protected override void Complete(int result, Response response)
        {
            // Any nonzero result goes to Error and skips the summary; zero alone counts as
            // success.
            if (result != 0)
            {
                Error(result, response);
                return;
            }

            // A success code with no body ends quietly and writes no summary.
            if (response == null)
            {
                return;
            }

            StringBuilder log = new StringBuilder();
            log.AppendLine("[ Response ] : Success");
            log.AppendLine("********** 길드 가입 처리 **********");
            if (this.approval)
            {
                log.AppendLine("[결과] : 승인");
            }
            else
            {
                log.AppendLine("[결과] : 거부");
            }
        }

        /// <summary>
        /// 오류 처리 입니다. (테스트 및 Fail, Error에 따로 예외를 구분지을 경우 수진에 따라 처리)
        /// </summary>
        protected override void Error(int result, Response response)
        {

        }
        
        #endregion
    }
}
