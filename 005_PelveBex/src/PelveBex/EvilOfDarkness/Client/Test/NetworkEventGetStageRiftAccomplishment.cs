/*
 * Runs one GAME_GetStageRiftAccomplishment exchange for a test object. The constructor gets the
 * protocol's handler from EodNetworkManager. SetupTransfer points the handler's OnTransfer and
 * OnComplete delegates at this object's inherited callbacks, so the handler calls Transfer to
 * populate the request and Complete with the outcome. The request holds the authentication number
 * and a character ID. Complete passes nonzero results to Error.
 */
using System.Text;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetStageRiftAccomplishment;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventGetStageRiftAccomplishment : NetworkEvent<Request, Response>
    {
        /// <summary>
        /// Transfer writes this into the request's characterId; it remains 0 unless set before the
        /// exchange.
        /// </summary>
        public ulong characterID = 0;

        /// <summary>
        /// The shorter overloads supply -1 for index, an empty key and a null transfer condition
        /// where arguments are missing.
        /// </summary>
        public NetworkEventGetStageRiftAccomplishment(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
        public NetworkEventGetStageRiftAccomplishment(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
        public NetworkEventGetStageRiftAccomplishment(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
        public NetworkEventGetStageRiftAccomplishment(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
        public NetworkEventGetStageRiftAccomplishment(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
        public NetworkEventGetStageRiftAccomplishment(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
        public NetworkEventGetStageRiftAccomplishment(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
        public NetworkEventGetStageRiftAccomplishment(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
        : base(testObject)
        {
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            this.Clear();
            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetStageRiftAccomplishmentEvent>(eProtocolCode.GAME_GetStageRiftAccomplishment);
        }

        protected override void SetupTransfer()
        {
            // Repeats the lookup if the constructor's attempt left the handler null.
            if (this.networkEventhandler == null)
            {
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetStageRiftAccomplishmentEvent>(eProtocolCode.GAME_GetStageRiftAccomplishment);
            }

            GetStageRiftAccomplishmentEvent eventHandler = this.networkEventhandler as GetStageRiftAccomplishmentEvent;
            // Assigning with = replaces delegates the handler already had. If the handler is not a
            // GetStageRiftAccomplishmentEvent, the as cast produces null and this line throws.
            eventHandler.OnTransfer = this.OnTransfer;
            eventHandler.OnComplete = this.OnComplete;
        }

        protected override void Transfer(Request request)
        {
            request.authenticationNumber = this.authenticationNumber;
            request.characterId = this.characterID;
        }

        protected override void Complete(int result, Response response)
        {
            // A nonzero result is passed to Error, and the method returns at once.
            if (result != 0)
            {
                this.Error(result, response);
                return;
            }

            // With result 0 and no response, the method ends here.
            if (response == null) return;
            // Only two header lines are appended; no response field is read.
            StringBuilder strbuilder = new StringBuilder();
            strbuilder.AppendLine("[ Response ] : Success");
            strbuilder.AppendLine("**********  **********");
        }

        /// <summary>
        /// Receives the nonzero code from Complete, and its body only stores it in a local.
        /// </summary>
        protected override void Error(int result, Response response)
        {
            int error = result;
        }
    }
}
