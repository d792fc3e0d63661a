/*
 * Runs one get-enabled-missions request for the test client, with the same structure as the
 * achievements event. The constructors save the index, key and transfer condition and look up the
 * mission handler. SetupTransfer attaches this object's OnTransfer and OnComplete to that handler.
 * Transfer sends the authentication number and characterID. On a zero result with a response,
 * Complete keeps the returned missions and builds one text line for each non-null mission, taking
 * the classification fields from the mission table.
 */
namespace PelveBex.EvilOfDarkness.Client.Test
{
    using System.Text;

    using PelveBex.EvilOfDarkness.Protocol.Common.Data;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;
    using static PelveBex.EvilOfDarkness.Protocol.Game.GetEnabledMissions;

    public sealed class NetworkEventGetEnabledMissions : NetworkEvent<Request, Response>
    {
        /// <summary>
        /// Copied into the request by Transfer, so it must hold the intended character id before
        /// the request is built.
        /// </summary>
        public ulong characterID;
        /// <summary>
        /// Set only by a successful Complete that has a response, and exposed through
        /// ReceivedMissions; it stays null if no such completion has happened.
        /// </summary>
        private Mission[] receivedMissions;

        /// <summary>
        /// Convenience overloads: all of them end in the four-argument constructor, with -1,
        /// string.Empty and null as the defaults.
        /// </summary>
        public NetworkEventGetEnabledMissions(IEodTestBase testObject)
            : this(testObject, -1, string.Empty, null)
        {

        }

        public NetworkEventGetEnabledMissions(IEodTestBase testObject, int index)
            : this(testObject, index, string.Empty, null)
        {

        }

        public NetworkEventGetEnabledMissions(IEodTestBase testObject, string key)
            : this(testObject, -1, key, null)
        {

        }

        public NetworkEventGetEnabledMissions(IEodTestBase testObject, ConditionCallback transferCondition)
            : this(testObject, -1, string.Empty, transferCondition)
        {

        }

        public NetworkEventGetEnabledMissions(IEodTestBase testObject, int index, string key)
            : this(testObject, index, key, null)
        {

        }

        public NetworkEventGetEnabledMissions(IEodTestBase testObject, int index, ConditionCallback transferCondition)
            : this(testObject, index, string.Empty, transferCondition)
        {

        }

        public NetworkEventGetEnabledMissions(IEodTestBase testObject, string key, ConditionCallback transferCondition)
            : this(testObject, -1, key, transferCondition)
        {

        }

        public NetworkEventGetEnabledMissions(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
            : base(testObject)
        {
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            // Clear runs after the index, key and condition have been assigned.
            Clear();

            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetEnabledMissionsEvent>(eProtocolCode.GET_ENABLED_MISSIONS_REQUEST_CODE);
        }

        public Mission[] ReceivedMissions
        {
            get { return this.receivedMissions; }
        }

        protected override void SetupTransfer()
        {
            if (networkEventhandler == null)
            {
                // Repeats the constructor's lookup, but only when the handler reference is null.
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetEnabledMissionsEvent>(eProtocolCode.GET_ENABLED_MISSIONS_REQUEST_CODE);
            }

            // Reassigning both callbacks here makes this instance the one the handler reports to.
            GetEnabledMissionsEvent subHandler = networkEventhandler as GetEnabledMissionsEvent;
            subHandler.OnTransfer = this.OnTransfer;
            subHandler.OnComplete = this.OnComplete;
        }

        protected override void Transfer(Request request)
        {
            request.authenticationNumber = this.authenticationNumber;
            request.characterId = this.characterID;
        }

        protected override void Complete(int result, Response response)
        {
            // Nonzero results are routed to Error and stop processing, so receivedMissions keeps
            // its earlier value.
            if (result != 0)
            {
                Error(result, response);

                return;
            }
            if (response == null)
            {
                return;
            }

            // The response's array is stored as it arrives, even when it is null.
            receivedMissions = response.missions;

            StringBuilder message = new StringBuilder();
            message.AppendLine("[ Response ] : Success");
            message.AppendLine("********** 미션 목록 가져오기 **********");
            if (receivedMissions != null)
            {
                foreach (Mission item in receivedMissions)
                {
                    if (item == null)
                    {
                        continue;
                    }

                    // The table row is looked up by the mission's typeCode; the state value is
                    // formatted through the eAchievementState enum.
                    GameDatascript.Mission tableData = EodGameDatascriptManager.Get.MissionTable.GetData(item.typeCode);

                    string data = string.Format("[미션 코드] : {0}   [상태] : {1}    [기록] : {2}    [분류 - 상] : {3}    [분류 - 중] : {4}    [분류 - 하] : {5}", item.typeCode, (eAchievementState)item.state, item.record, tableData.missionType, tableData.subMissionType, tableData.clearType);
                    message.AppendLine(data);
                }
            }


        }

        protected override void Error(int result, Response response)
        {
            int resultCode = result;

            switch ((eProtocolResult)resultCode)
            {
                case eProtocolResult.RESULT_CODE_NOT_ENOUGH_PARAMETER:
                    {

                    }
                    break;
            }
        }
    }
}
