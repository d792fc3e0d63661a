using static PelveBex.EvilOfDarkness.Protocol.Game.PromoteItem;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using System.Text;
using Newtonsoft.Json;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    /// <summary>
    /// Test event that asks to promote one item and keeps the promoted item from the reply.
    /// </summary>
    public sealed class NetworkEventPromoteItem : NetworkEvent<Request, Response>
    {
        #region 필드 : TestWindow를 통해 사용자가 전달하는 수신

        // ========================================================================== //

        /// <summary>
        /// 응답을 받을 캐릭터 ID
        /// </summary>
        public ulong characterID;
        public ulong targetItemID;

        /// <summary>
        /// 트랜스퍼
        /// </summary>
        private EquipmentItem promotedItem; 

        #endregion

        #region 구조자

        /// <summary>
        /// 기본 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        public NetworkEventPromoteItem(IEodTestBase testObject) : this(testObject, -1, string.Empty, null)
        {

        }

        /// <summary>
        /// 테스트갯수 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        public NetworkEventPromoteItem(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null)
        {

        }

        /// <summary>
        /// 리시브 판단 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="key">리시브 판단 키</param>
        public NetworkEventPromoteItem(IEodTestBase testObject, string key) : this(testObject, -1, key, null)
        {

        }

        /// <summary>
        /// 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventPromoteItem(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition)
        {

        }

        /// <summary>
        /// 테스트갯수와 리시브 판단 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        /// <param name="key">리시브 판단 키</param>
        public NetworkEventPromoteItem(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null)
        {

        }

        /// <summary>
        /// 테스트갯수와 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventPromoteItem(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition)
        {

        }

        /// <summary>
        /// 리시브판단자와 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="key">리시브 판단 키</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventPromoteItem(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition)
        {

        }

        /// <summary>
        /// 테스트갯수, 리시브 판단, 트렌스퍼 조건자 파라미터가 포함된 생성자 입니다.
        /// </summary>
        /// <param name="testObject">테스트 대상</param>
        /// <param name="count">테스트갯수</param>
        /// <param name="key">리시브 판단 키</param>
        /// <param name="transferCondition">트랜스퍼 조건자</param>
        public NetworkEventPromoteItem(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
        {
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            this.Clear();

            // Looked up once at construction; SetupTransfer looks it up again only when this is
            // null.
            this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<PromoteItemEvent>(Protocol.Common.Define.eProtocolCode.PROMOTE_ITEM_REQ);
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
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<PromoteItemEvent>(Protocol.Common.Define.eProtocolCode.PROMOTE_ITEM_REQ);
            }

            // If the handler is not a PromoteItemEvent the cast yields null and the delegate
            // assignment throws.
            PromoteItemEvent temp = networkEventhandler as PromoteItemEvent;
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
            // targetItemID is sent unchecked, so zero or an unknown ID is left to the server to
            // reject.
            request.targetItemId = this.targetItemID;
        }

        /// <summary>
        /// 실제 수신을 합니다.
        /// </summary>
        protected override void Complete(int result, Response response)
        {
            // Nonzero results go to Error, which leaves promotedItem untouched.
            if (result != 0)
            {
                Error(result, response);
                return;
            }

            if (response == null)
            {
                return;
            }

            // Stored before the null check below, so a reply without an item clears any earlier
            // promoted item.
            this.promotedItem = response.promotedItem;

            StringBuilder log = new StringBuilder();
            log.AppendLine("[ Response ] : Success");
            log.AppendLine("********** 아이템 승급 **********");
            if (response.promotedItem != null)
            {
                log.AppendLine("승급한 아이템 : ");
                log.AppendLine("[ID] : " + response.promotedItem.itemId);
                log.AppendLine("[식별코드] : " + response.promotedItem.itemCode);
                log.AppendLine("[강화단계] : " + response.promotedItem.enhanceLevel);
                // The option lists are written as JSON so the whole collection fits on one line.
                log.AppendLine("[고정옵션] : " + JsonConvert.SerializeObject(response.promotedItem.fixedOptions));
                log.AppendLine("[무작위옵션] : " + JsonConvert.SerializeObject(response.promotedItem.randomOptions));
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
