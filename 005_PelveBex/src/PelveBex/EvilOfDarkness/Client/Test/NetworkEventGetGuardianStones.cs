/*
 * Runs one request for a character's guardian stones in the test client. The constructors record
 * the index, key and transfer condition and look up the guardian-stone handler. SetupTransfer
 * hooks this object's OnTransfer and OnComplete into it. Transfer copies the authentication number
 * and characterID into the request. On a zero result with a response, Complete saves the stone
 * array and builds a text line for each stone showing its type code and level.
 */
namespace PelveBex.EvilOfDarkness.Client.Test
{
    using System.Text;

    using PelveBex.EvilOfDarkness.Protocol.Common.Data;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;
    using static PelveBex.EvilOfDarkness.Protocol.Game.GetGuardianStones;

    public sealed class NetworkEventGetGuardianStones : NetworkEvent<Request, Response>
    {
        /// <summary>
        /// Transfer copies this into the request, so it must be set before the request is built.
        /// </summary>
        public ulong characterID;
        /// <summary>
        /// Replaced by each successful Complete that has a response; it stays null before then or
        /// if the server sends no array.
        /// </summary>
        private GuardianStone[] guardianStones;

        /// <summary>
        /// The shorter overloads forward to the full constructor, using -1 when no index is given,
        /// string.Empty when no key is given and null when no condition is given.
        /// </summary>
        public NetworkEventGetGuardianStones(IEodTestBase testObject)
            : this(testObject, -1, string.Empty, null)
        {

        }
        public NetworkEventGetGuardianStones(IEodTestBase testObject, int index)
            : this(testObject, index, string.Empty, null)
        {

        }

        public NetworkEventGetGuardianStones(IEodTestBase testObject, string key)
            : this(testObject, -1, key, null)
        {

        }

        public NetworkEventGetGuardianStones(IEodTestBase testObject, ConditionCallback transferCondition)
            : this(testObject, -1, string.Empty, transferCondition)
        {

        }

        public NetworkEventGetGuardianStones(IEodTestBase testObject, int index, string key)
            : this(testObject, index, key, null)
        {

        }

        public NetworkEventGetGuardianStones(IEodTestBase testObject, int index, ConditionCallback transferCondition)
            : this(testObject, index, string.Empty, transferCondition)
        {

        }

        public NetworkEventGetGuardianStones(IEodTestBase testObject, string key, ConditionCallback transferCondition)
            : this(testObject, -1, key, transferCondition)
        {

        }

        public NetworkEventGetGuardianStones(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
            : base(testObject)
        {
            // These are assigned before Clear and before the handler is fetched.
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            Clear();

            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetGuardianStonesEvent>(eProtocolCode.GET_GUARDIAN_STONE_REQUEST_CODE);
        }

        protected override void SetupTransfer()
        {
            if (networkEventhandler == null)
            {
                // Fetched again only if the constructor's lookup left the reference null.
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetGuardianStonesEvent>(eProtocolCode.GET_GUARDIAN_STONE_REQUEST_CODE);
            }

            // The handler's callbacks are overwritten to point at this instance.
            GetGuardianStonesEvent subHandler = networkEventhandler as GetGuardianStonesEvent;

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
            // Any nonzero result goes to Error and ends processing without touching the stored
            // stones.
            if (result != 0)
            {
                Error(result, response);

                return;
            }
            // A zero result with no response returns early and leaves guardianStones as it was.
            if (response == null)
            {
                return;
            }

            guardianStones = response.guardianStones;

            StringBuilder message = new StringBuilder();
            message.AppendLine("[ Response ] : Success");
            message.AppendLine("********** 수호석 목록 획득 **********");

            if (guardianStones != null)
            {
                foreach (GuardianStone item in guardianStones)
                {
                    // Each stone contributes one line built from its typeCode and its level.
                    message.AppendLine(string.Format("[수호석코드] : {0}  [강화 레벨] : {1}", item.typeCode, item.level));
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
