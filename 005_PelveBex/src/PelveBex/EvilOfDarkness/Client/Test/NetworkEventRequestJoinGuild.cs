using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.RequestJoinGuild;
using System.Text;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    /// <summary>
    /// Test event that applies to join guildId and records the join state from the reply.
    /// </summary>
    public sealed class NetworkEventRequestJoinGuild : NetworkEvent<Request, Response>
    {
        #region 필드 : TestWindow를 통해 사용자가 전달하는 수신

        // ========================================================================== //

        /// <summary>
        /// 응답을 받을 캐릭터 ID
        /// </summary>
        public ulong characterId;
        public ulong guildId;

        #region 수신

        /// <summary>
        /// Starts at NONE and changes only on a successful reply.
        /// </summary>
        private eGuildJoinState joinState = eGuildJoinState.NONE;
        private Guild[] requestGuilds = null;
        /// <summary>
        /// -1 marks no selection, so JoinGuild returns null until this is set to a valid index.
        /// </summary>
        private sbyte requestGuildIndex = -1;

        #endregion

        #endregion

        #region 구조자

        /// <summary>
        /// 기본 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        public NetworkEventRequestJoinGuild(IEodTestBase testObject) : this(testObject, -1, string.Empty, null)
        {

        }

        /// <summary>
        /// 테스트갯수 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        public NetworkEventRequestJoinGuild(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null)
        {

        }

        /// <summary>
        /// 리시브 판단 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="key">리시브 판단 키</param>
        public NetworkEventRequestJoinGuild(IEodTestBase testObject, string key) : this(testObject, -1, key, null)
        {

        }

        /// <summary>
        /// 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventRequestJoinGuild(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition)
        {

        }

        /// <summary>
        /// 테스트갯수와 리시브 판단 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        /// <param name="key">리시브 판단 키</param>
        public NetworkEventRequestJoinGuild(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null)
        {

        }

        /// <summary>
        /// 테스트갯수와 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventRequestJoinGuild(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition)
        {

        }

        /// <summary>
        /// 리시브판단자와 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="key">리시브 판단 키</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventRequestJoinGuild(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition)
        {

        }

        /// <summary>
        /// 테스트갯수, 리시브 판단, 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        /// <param name="key">리시브 판단 키</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventRequestJoinGuild(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
        {
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            this.Clear();

            // Looked up once at construction; SetupTransfer redoes it only when this is null.
            this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<RequestJoinGuildEvent>(Protocol.Common.Define.eProtocolCode.REQ_JOIN_GUILD_REQ);
        }

        #endregion

        #region 수신

        public Guild[] RequestGuilds
        {
            get
            {
                return requestGuilds;
            }
        }

        /// <summary>
        /// Returns null when the list is missing or requestGuildIndex is outside it, e.g. -1, or 3
        /// for a 3-element list.
        /// </summary>
        public Guild JoinGuild
        {
            get
            {
                if(requestGuilds == null)
                {
                    return null;
                }

                return Utility.IsValidArrayIndex(requestGuildIndex, requestGuilds.Length) ? requestGuilds[requestGuildIndex] : null;
            }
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
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<RequestJoinGuildEvent>(Protocol.Common.Define.eProtocolCode.REQ_JOIN_GUILD_REQ);
            }

            // A handler of another type makes this null, and the assignments below then throw.
            RequestJoinGuildEvent temp = networkEventhandler as RequestJoinGuildEvent;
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
            request.characterId = this.characterId;
            request.guildId = this.guildId;
        }

        /// <summary>
        /// 실제 수신을 합니다.
        /// </summary>
        protected override void Complete(int result, Response response)
        {
            if (result != 0)
            {
                Error(result, response);
                return;
            }

            if (response == null)
            {
                return;
            }

            // The numeric joinState is cast directly; a value without a matching member still
            // converts and prints as a number.
            this.joinState = (eGuildJoinState)response.joinState;

            StringBuilder log = new StringBuilder();
            log.AppendLine("[ Response ] : Success");
            log.AppendLine("********** 길드 가입 신청 **********");
            log.AppendLine("<신청한 길드 목록>");
            // requestGuilds is not filled from the reply here, so this block runs only if it was
            // set elsewhere.
            if (this.requestGuilds != null)
            {
                foreach (Guild temp in this.requestGuilds)
                {
                    // Null entries are skipped so each name in the comma-separated list is a real
                    // guild.
                    if(temp == null)
                    {
                        continue;
                    }

                    log.Append(string.Format("{0}, ", temp));
                }
                log.AppendLine();
            }
                log.AppendLine("[JoinState] : " + this.joinState);
            if (this.JoinGuild != null)
            {
                log.AppendLine("[RequestGuild] : " + this.JoinGuild.guildId);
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
