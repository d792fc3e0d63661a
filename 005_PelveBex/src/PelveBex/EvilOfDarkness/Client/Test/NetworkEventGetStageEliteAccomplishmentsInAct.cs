/*
 * Runs one GAME_GetStageEliteAccomplishmentsInAct exchange for a test object. The constructor
 * looks up the protocol's handler through EodNetworkManager. SetupTransfer wires that handler's
 * OnTransfer and OnComplete delegates to this object's inherited callbacks, so the handler calls
 * Transfer to fill the request and Complete with the result. The request carries only the
 * authentication number and a character ID. Complete sends nonzero results to Error.
 */
using System.Text;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetStageEliteAccomplishmentsInAct;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventGetStageEliteAccomplishmentsInAct : NetworkEvent<Request, Response>
    {
        /// <summary>
        /// Sent as the request's characterId; it stays 0 unless the caller sets it before the
        /// exchange.
        /// </summary>
        public ulong characterID = 0;

        /// <summary>
        /// Shorter overloads default index to -1, key to an empty string and the transfer condition
        /// to null.
        /// </summary>
        public NetworkEventGetStageEliteAccomplishmentsInAct(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
        public NetworkEventGetStageEliteAccomplishmentsInAct(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
        public NetworkEventGetStageEliteAccomplishmentsInAct(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
        public NetworkEventGetStageEliteAccomplishmentsInAct(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
        public NetworkEventGetStageEliteAccomplishmentsInAct(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
        public NetworkEventGetStageEliteAccomplishmentsInAct(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
        public NetworkEventGetStageEliteAccomplishmentsInAct(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
        public NetworkEventGetStageEliteAccomplishmentsInAct(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
        : base(testObject)
        {
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            this.Clear();
            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetStageEliteAccomplishmentsInActEvent>(eProtocolCode.GAME_GetStageEliteAccomplishmentsInAct);
        }

        protected override void SetupTransfer()
        {
            // Retries the lookup when the constructor got null back.
            if (this.networkEventhandler == null)
            {
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetStageEliteAccomplishmentsInActEvent>(eProtocolCode.GAME_GetStageEliteAccomplishmentsInAct);
            }

            GetStageEliteAccomplishmentsInActEvent eventHandler = this.networkEventhandler as GetStageEliteAccomplishmentsInActEvent;
            // Assignment replaces delegates already set on the handler. If the handler is not a
            // GetStageEliteAccomplishmentsInActEvent, the as cast yields null and this line
            // throws.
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
            // Any nonzero result code goes to Error, and nothing further runs.
            if (result != 0)
            {
                this.Error(result, response);
                return;
            }

            if (response == null) return;
            // Only the two header lines go into the builder; no field of the response is read.
            StringBuilder strbuilder = new StringBuilder();
            strbuilder.AppendLine("[ Response ] : Success");
            strbuilder.AppendLine("**********  **********");
        }

        /// <summary>
        /// Receives the nonzero result from Complete; its body only copies the code into a local.
        /// </summary>
        protected override void Error(int result, Response protocol)
        {
            int error = result;
        }
    }
}
