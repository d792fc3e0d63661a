using System.Text;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.SellItemWorth;


namespace PelveBex.EvilOfDarkness.Client.Test
{
    /// <summary>
    /// 판매 패킷 송신
    /// </summary>
    public sealed class NetworkEventSellItemWorth : NetworkEvent<Request, Response>
    {
        public NetworkEventSellItemWorth(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
        public NetworkEventSellItemWorth(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
        public NetworkEventSellItemWorth(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
        public NetworkEventSellItemWorth(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }

        public NetworkEventSellItemWorth(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
        public NetworkEventSellItemWorth(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
        public NetworkEventSellItemWorth(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }

        public NetworkEventSellItemWorth(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
        {
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            Clear();

            // 초기화
            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<SellItemWorthEvent>(eProtocolCode.SELL_ITEM_WORTH);
        }

        public ulong characterID;
        public int sellItemCode;
        public int sellAmount;

        private int income;
        public int Income { get { return income; } }


        protected override void SetupTransfer()
        {
            // 재 할당
            if (networkEventhandler == null)
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<SellItemWorthEvent>(eProtocolCode.SELL_ITEM_WORTH);

            SellItemWorthEvent handler = (SellItemWorthEvent)networkEventhandler;
            handler.OnTransfer = OnTransfer;
            handler.OnComplete = OnComplete;
        }

        protected override void Transfer(Request request)
        {
            request.authenticationNumber = authenticationNumber;
            request.characterId = characterID;

            request.sellItem = new Worth();
            request.sellItem.worthCode = sellItemCode;
            request.sellItem.amount = sellAmount;
        }

        protected override void Complete(int result, Response response)
        {
            if (result != MessageErrorCode.SUCCESS)
            {
                Error(result, response);
                return;
            }

            if (response == null)
            {
#if DISPLAY_LOG
                LogManager.Log("Response data is null.");
#endif
                return;
            }

            sellItemCode = response.sellItem.worthCode;
            sellAmount = response.sellItem.amount;

            income = response.income;

            StringBuilder builder = new StringBuilder();
            builder.AppendLine("[ Response ] : Success");

            builder.AppendLine("********** 재화 아이템 판매 **********");
            builder.AppendLine(string.Format("판매한 아이템 - [Code] : {0} [수량] : {1}", sellItemCode, sellAmount));

            builder.Remove(0, builder.Length);
            builder.AppendLine(string.Format("판매 수익 : {0}", response.income));
        }

        protected override void Error(int result, Response response)
        {
#if DISPLAY_LOG
            switch (result)
            {
                default:
                    LogManager.LogError(string.Format("Result is Error [{0}]", result));
                    break;
            }
#endif
        }
    }
}
