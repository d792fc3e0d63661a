/*
 * Runs one get-enabled-achievements request for the test client. The constructors store an index,
 * a key and an optional transfer condition, then look up the protocol's event handler.
 * SetupTransfer points that handler's transfer and completion callbacks at this object. Transfer
 * fills the request from the authentication number and characterID, and Complete stores the
 * returned achievements and formats one line per entry using its achievement-table row. Set
 * characterID before the request is built, because Transfer copies whatever value it holds at that
 * moment.
 */
namespace PelveBex.EvilOfDarkness.Client.Test
{
    using System.Text;

    using PelveBex.EvilOfDarkness.Protocol.Common.Data;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;
    using static PelveBex.EvilOfDarkness.Protocol.Game.GetEnabledAchievements;

    public sealed class NetworkEventGetEnabledAchievements : NetworkEvent<Request, Response>
    {
        /// <summary>
        /// Public so the test can choose the target character; it is read only when Transfer copies
        /// it into the request.
        /// </summary>
        public ulong characterID;
        /// <summary>
        /// Null until a successful Complete with a non-null response; each such completion replaces
        /// it with the response's array, which may itself be null.
        /// </summary>
        private Achievement[] recievedAchievements;

        /// <summary>
        /// Every shorter overload chains to the four-argument constructor, filling in -1 for no
        /// index, string.Empty for no key and null for no transfer condition.
        /// </summary>
        public NetworkEventGetEnabledAchievements(IEodTestBase testObject)
            : this(testObject, -1, string.Empty, null)
        {

        }
        public NetworkEventGetEnabledAchievements(IEodTestBase testObject, int index)
            : this(testObject, index, string.Empty, null)
        {

        }

        public NetworkEventGetEnabledAchievements(IEodTestBase testObject, string key)
            : this(testObject, -1, key, null)
        {

        }

        public NetworkEventGetEnabledAchievements(IEodTestBase testObject, ConditionCallback transferCondition)
            : this(testObject, -1, string.Empty, transferCondition)
        {

        }

        public NetworkEventGetEnabledAchievements(IEodTestBase testObject, int index, string key)
            : this(testObject, index, key, null)
        {

        }

        public NetworkEventGetEnabledAchievements(IEodTestBase testObject, int index, ConditionCallback transferCondition)
            : this(testObject, index, string.Empty, transferCondition)
        {

        }

        public NetworkEventGetEnabledAchievements(IEodTestBase testObject, string key, ConditionCallback transferCondition)
            : this(testObject, -1, key, transferCondition)
        {

        }

        public NetworkEventGetEnabledAchievements(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
            : base(testObject)
        {
            // These are assigned before Clear and the handler lookup run.
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            Clear();

            // Fetched at construction; SetupTransfer only fetches it again if this is still null.
            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetEnabledAchievementsEvent>(eProtocolCode.GET_ENABLED_ACHIEVEMENTS_REQUEST_CODE);
        }

        public Achievement[] RecievedAchievements
        {
            get { return this.recievedAchievements; }
        }

        protected override void SetupTransfer()
        {
            if (networkEventhandler == null)
            {
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetEnabledAchievementsEvent>(eProtocolCode.GET_ENABLED_ACHIEVEMENTS_REQUEST_CODE);
            }

            // The as-cast gives the typed handler, and assigning its callbacks replaces any that
            // were set on it earlier.
            GetEnabledAchievementsEvent subHandler = networkEventhandler as GetEnabledAchievementsEvent;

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
            // Any nonzero result counts as failure: Error receives it, and the response is neither
            // stored nor read.
            if (result != 0)
            {
                Error(result, response);

                return;
            }
            // A success with no response body leaves the previously stored achievements unchanged.
            if (response == null)
            {
                return;
            }

            recievedAchievements = response.playerAchievements;

            StringBuilder message = new StringBuilder();
            message.AppendLine("[ Response ] : Success");
            message.AppendLine("********** 업적 목록 가져오기 **********");
            if (recievedAchievements != null)
            {
                // Null entries are skipped, so the number of formatted lines can be smaller than
                // the array length.
                foreach (Achievement item in recievedAchievements)
                {
                    if (item == null)
                    {
                        continue;
                    }

                    // The row is found by the entry's typeCode and supplies the three
                    // classification columns printed after the state, record and code.
                    GameDatascript.Achievement tableData = EodGameDatascriptManager.Get.AchievementTable.GetData(item.typeCode);

                    string data = string.Format("[업적 코드] : {0}   [상태] : {1}    [기록] : {2}    [분류 - 상] : {3}    [분류 - 중] : {4}    [분류 - 하] : {5}", item.typeCode, (eAchievementState)item.state, item.record, tableData.missionType, tableData.subMissionType, tableData.clearType);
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
