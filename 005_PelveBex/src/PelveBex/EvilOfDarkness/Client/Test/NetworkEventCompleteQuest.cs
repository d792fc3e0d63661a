using System.Text;
using PelveBex.EvilOfDarkness.Protocol.Game;
using eProtocolCode = PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    /// <summary>
    /// 퀘스트를 완료 하는 이벤트
    /// </summary>
    public sealed class NetworkEventCompleteQuest : NetworkEvent<CompleteQuest.Request, CompleteQuest.Response>
    {
        public ulong characterID;



        PelveBex.EvilOfDarkness.Protocol.Common.Data.Quest recievedQuest;

        public NetworkEventCompleteQuest(IEodTestBase testObject) : this(testObject, index: -1, key: string.Empty, transferCondition: null) { }
        public NetworkEventCompleteQuest(IEodTestBase testObject, int index) : this(testObject, index: index, key: string.Empty, transferCondition: null) { }
        public NetworkEventCompleteQuest(IEodTestBase testObject, string key) : this(testObject, index: -1, key, transferCondition: null) { }
        public NetworkEventCompleteQuest(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, index: -1, key: string.Empty, transferCondition) { }
        public NetworkEventCompleteQuest(IEodTestBase testObject, int index, string key) : this(testObject, index, key, transferCondition: null) { }
        public NetworkEventCompleteQuest(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, key: string.Empty, transferCondition) { }
        public NetworkEventCompleteQuest(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, index: -1, key, transferCondition) { }
        public NetworkEventCompleteQuest(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
        {
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            Clear();

            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CompleteQuestEvent>(eProtocolCode.Quest_CompleteQuest_Request);

        }

        public PelveBex.EvilOfDarkness.Protocol.Common.Data.Quest RecievedQuest { get { return this.recievedQuest; } }


        protected override void SetupTransfer()
        {
            if (networkEventhandler == null)
            { networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CompleteQuestEvent>(eProtocolCode.Quest_CompleteQuest_Request); }

            CompleteQuestEvent packet = networkEventhandler as CompleteQuestEvent;
            packet.OnTransfer = new CompleteQuestEvent.CallbackTransfer(OnTransfer);
            packet.OnComplete = new CompleteQuestEvent.CallbackComplete(OnComplete);
        }

        protected override void Transfer(CompleteQuest.Request request)
        {
            request.authenticationNumber = this.authenticationNumber;
            request.characterId          = this.characterID;
        }

        protected override void Complete(int result, CompleteQuest.Response response)
        {
            if (result != 0)
            { Error(result, response); return; }

            if (response == null)
            { return; }


             StringBuilder builder = new StringBuilder();
             builder.AppendLine("[ Response ] : Success");
             builder.AppendLine("********** 퀘스트 완료 **********");
        }

        protected override void Error(int result, CompleteQuest.Response response)
        {
            switch (result)
            {

            }
        }
    }
}
