using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeRepresentativeCharacter;
using System.Text;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    /// <summary>
    /// Test event that asks to make characterID the main character; the reply carries nothing that
    /// is kept.
    /// </summary>
    public sealed class NetworkEventChangeRepresentativeCharacter : NetworkEvent<Request, Response>
    {
        #region 필드 : TestWindow를 통해 사용자가 전달하는 수신

        // ========================================================================== //

        /// <summary>
        /// 응답을 받을 캐릭터 ID
        /// </summary>
        public ulong characterID;

        #endregion

        #region 구조자

        /// <summary>
        /// 기본 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        public NetworkEventChangeRepresentativeCharacter(IEodTestBase testObject) : this(testObject, -1, string.Empty, null)
        {

        }

        /// <summary>
        /// 테스트갯수 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        public NetworkEventChangeRepresentativeCharacter(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null)
        {

        }

        /// <summary>
        /// 리시브 판단 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="key">리시브 판단 키</param>
        public NetworkEventChangeRepresentativeCharacter(IEodTestBase testObject, string key) : this(testObject, -1, key, null)
        {

        }

        /// <summary>
        /// 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventChangeRepresentativeCharacter(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition)
        {

        }

        /// <summary>
        /// 테스트갯수와 리시브 판단 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        /// <param name="key">리시브 판단 키</param>
        public NetworkEventChangeRepresentativeCharacter(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null)
        {

        }

        /// <summary>
        /// 테스트갯수와 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventChangeRepresentativeCharacter(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition)
        {

        }

        /// <summary>
        /// 리시브판단자와 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="key">리시브 판단 키</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventChangeRepresentativeCharacter(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition)
        {

        }

        /// <summary>
        /// 테스트갯수, 리시브 판단, 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        /// <param name="key">리시브 판단 키</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventChangeRepresentativeCharacter(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
        {
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            this.Clear();

            // Looked up once here; SetupTransfer repeats the lookup only while this stays null.
            this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ChangeRepresentativeCharacterEvent>(Protocol.Common.Define.eProtocolCode.CHANGE_REPRESENTATIVE_CHARACTER_REQ);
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
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ChangeRepresentativeCharacterEvent>(Protocol.Common.Define.eProtocolCode.CHANGE_REPRESENTATIVE_CHARACTER_REQ);
            }

            // If the handler is not this event type the cast yields null and the assignments below
            // throw.
            ChangeRepresentativeCharacterEvent temp = networkEventhandler as ChangeRepresentativeCharacterEvent;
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
            // Only the authentication number and character ID are sent; the request has no other
            // input.
            request.characterId = this.characterID;
        }

        /// <summary>
        /// 실제 수신을 합니다.
        /// </summary>
        protected override void Complete(int result, Response response)
        {
            // Zero is the only success code; anything else goes to Error.
            if (result != 0)
            {
                Error(result, response);
                return;
            }

            // A null body on success ends without a summary.
            if (response == null)
            {
                return;
            }

            StringBuilder log = new StringBuilder();
            log.AppendLine("[ Response ] : Success");
            log.AppendLine("********** 대표 캐릭터 선택 **********");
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
