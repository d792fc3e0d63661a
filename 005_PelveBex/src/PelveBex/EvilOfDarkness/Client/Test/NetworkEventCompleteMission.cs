using System.Text;
using PelveBex.EvilOfDarkness.Protocol.Game;
using eProtocolCode = PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    /// <summary>
    /// 미션을 완료 하는 이벤트
    /// </summary>
    public sealed class NetworkEventCompleteMission : NetworkEvent<CompleteMission.Request, CompleteMission.Response>
    {
        public ulong characterID;
        
        
        public int missionCode;


        PelveBex.EvilOfDarkness.Protocol.Common.Data.Mission receivedMission;

        public NetworkEventCompleteMission(IEodTestBase testObject) : this(testObject, index: -1, key: string.Empty, transferCondition: null) { }
        public NetworkEventCompleteMission(IEodTestBase testObject, int index) : this(testObject, index: index, key: string.Empty, transferCondition: null) { }
        public NetworkEventCompleteMission(IEodTestBase testObject, string key) : this(testObject, index: -1, key, transferCondition: null) { }
        public NetworkEventCompleteMission(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, index: -1, key: string.Empty, transferCondition) { }
        public NetworkEventCompleteMission(IEodTestBase testObject, int index, string key) : this(testObject, index, key, transferCondition: null) { }
        public NetworkEventCompleteMission(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, key: string.Empty, transferCondition) { }
        public NetworkEventCompleteMission(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, index: -1, key, transferCondition) { }
        public NetworkEventCompleteMission(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
        {
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            Clear();

            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CompleteMissionEvent>(eProtocolCode.Mission_CompleteMission_Request);
            
        }


        PelveBex.EvilOfDarkness.Protocol.Common.Data.Mission ReceivedMission { get { return this.receivedMission; } }


        protected override void SetupTransfer()
        {
            if (networkEventhandler == null)
            { networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CompleteMissionEvent>(eProtocolCode.Mission_CompleteMission_Request); }

            CompleteMissionEvent packet = networkEventhandler as CompleteMissionEvent;
            packet.OnTransfer = new CompleteMissionEvent.CallbackTransfer(OnTransfer);
            packet.OnComplete = new CompleteMissionEvent.CallbackComplete(OnComplete);
        }

        protected override void Transfer(CompleteMission.Request request)
        {
            request.authenticationNumber = this.authenticationNumber;
            request.characterId          = this.characterID;
            request.missionCode = this.missionCode;
        }

        protected override void Complete(int result, CompleteMission.Response response)
        {
            if (result != 0)
            { Error(result, response); return; }

            if (response == null)
            { return; }

            // 데이터가 바로 적용되지 않으므로 여기서 이벤트가 끝나도 괜찮도록 미리 저장한다.
            this.receivedMission    = response.mission;


            
             StringBuilder builder = new StringBuilder();
             builder.AppendLine("[ Response ] : Success");
             builder.AppendLine("********** 미션 완료 **********");
             if (receivedMission != null)
             {
                 builder.AppendLine("[미션 코드] : " + receivedMission.typeCode);
                 builder.AppendLine("[미션 상태] : " + receivedMission.state);
                 builder.AppendLine("[현재 기록] : " + receivedMission.record);
             }
             
        }

        protected override void Error(int result, CompleteMission.Response response)
        {
            switch (result)
            {
                
            }
        }
    }
}
