using Newtonsoft.Json;
using static PelveBex.EvilOfDarkness.Protocol.Game.PromoteServant;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using System.Text;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    /// <summary>
    /// Test event that promotes the helper named by servantCode and exposes the reply through
    /// Servant.
    /// </summary>
    public sealed class NetworkEventPromoteServant : NetworkEvent<Request, Response>
    {
        #region 필드 : TestWindow를 통해 사용자가 전달하는 수신

        // ========================================================================== //

        /// <summary>
        /// 응답을 받을 캐릭터 ID
        /// </summary>
        public ulong characterID;
        public int servantCode;

        #region 수신

        /// <summary>
        /// Set only on a successful reply; read through the Servant property.
        /// </summary>
        private Servant servant;

        #endregion

        #endregion

        #region 구조자

        /// <summary>
        /// 기본 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        public NetworkEventPromoteServant(IEodTestBase testObject) : this(testObject, -1, string.Empty, null)
        {

        }

        /// <summary>
        /// 테스트갯수 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        public NetworkEventPromoteServant(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null)
        {

        }

        /// <summary>
        /// 리시브 판단 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="key">리시브 판단 키</param>
        public NetworkEventPromoteServant(IEodTestBase testObject, string key) : this(testObject, -1, key, null)
        {

        }

        /// <summary>
        /// 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventPromoteServant(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition)
        {

        }

        /// <summary>
        /// 테스트갯수와 리시브 판단 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        /// <param name="key">리시브 판단 키</param>
        public NetworkEventPromoteServant(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null)
        {

        }

        /// <summary>
        /// 테스트갯수와 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventPromoteServant(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition)
        {

        }

        /// <summary>
        /// 리시브판단자와 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="key">리시브 판단 키</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventPromoteServant(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition)
        {

        }

        /// <summary>
        /// 테스트갯수, 리시브 판단, 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        /// <param name="key">리시브 판단 키</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventPromoteServant(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
        {
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            this.Clear();

            // Resolved once here; SetupTransfer repeats the lookup only if this is null.
            this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<PromoteServantEvent>(Protocol.Common.Define.eProtocolCode.PROMOTE_SERVANT_REQ);
        }

        #endregion

        #region 수신

        /// <summary>
        /// Null until a successful reply arrives, and also null if that reply held no promoted
        /// helper.
        /// </summary>
        public Servant Servant
        {
            get
            {
                return this.servant;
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
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<PromoteServantEvent>(Protocol.Common.Define.eProtocolCode.PROMOTE_SERVANT_REQ);
            }

            // A handler of another type makes this cast null, and the next line then throws.
            PromoteServantEvent temp = networkEventhandler as PromoteServantEvent;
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
            request.servantCode = this.servantCode;
        }

        /// <summary>
        /// 실제 수신을 합니다.
        /// </summary>
        protected override void Complete(int result, Response response)
        {
            // Error receives every nonzero result, and servant keeps its previous value.
            if (result != 0)
            {
                Error(result, response);
                return;
            }

            if (response == null)
            {
                return;
            }

            // Nothing checks this for null, so a success reply without promotedServant throws
            // while the summary below is built.
            this.servant = response.promotedServant;

            StringBuilder log = new StringBuilder();
            log.AppendLine("[ Response ] : Success");
            log.AppendLine("********** 조력자 승급 **********");
            log.AppendLine(string.Format("[조력자 코드] : {0}  [조력자 등급] : {1}  [레벨] : {2}  [경험치] : {3}  [장착 슬롯] : {4}",
                this.servant.typeCode, this.servant.grade, this.servant.level, this.servant.experience, this.servant.equipSlotIndex));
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
