using System.Text;
using static PelveBex.EvilOfDarkness.Define.Stage;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.StageResultNormal;


namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventStageResultNormal : NetworkEvent<Request, Response>
    {
        public NetworkEventStageResultNormal(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
        public NetworkEventStageResultNormal(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
        public NetworkEventStageResultNormal(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
        public NetworkEventStageResultNormal(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }

        public NetworkEventStageResultNormal(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
        public NetworkEventStageResultNormal(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
        public NetworkEventStageResultNormal(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }

        public NetworkEventStageResultNormal(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
        {
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            Clear();

            // 초기화
            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<StageResultNormalEvent>(eProtocolCode.STAGE_RESULT_NORMAL);
        }

        public ulong characterID;
        public int stageCode;
        public PelveBex.EvilOfDarkness.Define.Stage.eResult result;


        protected override void SetupTransfer()
        {
            // 재 할당
            if (networkEventhandler == null)
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<StageResultNormalEvent>(eProtocolCode.STAGE_RESULT_NORMAL);

            StageResultNormalEvent handler = (StageResultNormalEvent)networkEventhandler;
            handler.OnTransfer = OnTransfer;
            handler.OnComplete = OnComplete;
        }

        protected override void Transfer(Request request)
        {
            request.authenticationNumber = authenticationNumber;
            request.characterId = characterID;
            request.stageCode = stageCode;
            request.stageResult = (sbyte)result;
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

            StringBuilder builder = new StringBuilder();
            builder.AppendLine("[ Response ] : Success");

            builder.AppendLine("********** 스테이지 결과 수신 **********");
            builder.AppendLine("결과 : " + ((PelveBex.EvilOfDarkness.Define.Stage.eResult)response.resultType));
            builder.AppendLine("완료 등급 : " + response.clearGrade);
            builder.AppendLine("경험치 : " + response.experience);
            builder.AppendLine("액트 : " + response.actNumber);
            builder.AppendLine("액트 내 스테이지 반복 횟수 : " + response.actRepeatCount);

            builder.Remove(0, builder.Length);
            builder.AppendLine("[보상 아이템 목록 - 장비 아이템]");
            if (response.rewardEquipments != null)
            {
                foreach (var _item in response.rewardEquipments)
                {
                    builder.AppendLine("[ItemID] : " + _item.itemId + " [ItemCode] : " + _item.itemCode);
                }
            }

            builder.Remove(0, builder.Length);
            builder.AppendLine("[보상 아이템 목록 - 재화 아이템]");
            if (response.rewardWorthes != null)
            {
                foreach (var _item in response.rewardWorthes) { builder.AppendLine("[ItemCode] : " + _item.worthCode + " [Amount] : " + _item.amount); }
            }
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
