using System.Text;
using PelveBex.EvilOfDarkness.Protocol.Game;
using eProtocolCode = PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    /// <summary>
    /// 아이템 합성 이벤트 클래스
    /// </summary>
    public sealed class NetworkEventComposeItem : NetworkEvent<ComposeItem.Request, ComposeItem.Response>
    {
        public ulong characterID, compositor, compositee;



        public NetworkEventComposeItem(IEodTestBase testObject) : this(testObject, index: -1, key: string.Empty, transferCondition: null) { }
        public NetworkEventComposeItem(IEodTestBase testObject, int index) : this(testObject, index: index, key: string.Empty, transferCondition: null) { }
        public NetworkEventComposeItem(IEodTestBase testObject, string key) : this(testObject, index: -1, key, transferCondition: null) { }
        public NetworkEventComposeItem(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, index: -1, key: string.Empty, transferCondition) { }
        public NetworkEventComposeItem(IEodTestBase testObject, int index, string key) : this(testObject, index, key, transferCondition: null) { }
        public NetworkEventComposeItem(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, key: string.Empty, transferCondition) { }
        public NetworkEventComposeItem(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, index: -1, key, transferCondition) { }
        public NetworkEventComposeItem(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
        {
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            Clear();

            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ComposeItemEvent>(eProtocolCode.Item_ComposeItem_Request);
        }
        
        protected override void SetupTransfer()
        {
            if (networkEventhandler == null)
            { networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ComposeItemEvent>(eProtocolCode.Item_ComposeItem_Request); }

            ComposeItemEvent packet = networkEventhandler as ComposeItemEvent;
            packet.OnTransfer = new ComposeItemEvent.CallbackTransfer(OnTransfer);
            packet.OnComplete = new ComposeItemEvent.CallbackComplete(OnComplete);
        }

        protected override void Transfer(ComposeItem.Request request)
        {
            request.authenticationNumber = this.authenticationNumber;
            request.characterId          = this.characterID;
            request.compositor = this.compositor;
            request.compositee = this.compositee;
        }

        protected override void Complete(int result, ComposeItem.Response response)
        {
            if (result != 0)
            { Error(result, response); return; }

            if (response == null)
            { return; }

            StringBuilder builder = new StringBuilder();
            builder.AppendLine("[ Response ] : Success");
            builder.AppendLine("********** 아이템 합성 **********");
            builder.AppendLine("아이템 ID : "          + response.composedItem.itemId);
            builder.AppendLine("합성한 아이템 코드 : " + response.composedItem.itemCode);
        }

        protected override void Error(int result, ComposeItem.Response response)
        {
            switch (result)
            {
                case 12114:
                    break;
            }
        }
    }
}
