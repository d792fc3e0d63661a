/*
 * Runs one GAME_GetStageNormalAccomplishmentsInAct exchange for a test object. The constructor
 * fetches the protocol's handler from EodNetworkManager. SetupTransfer assigns this object's
 * inherited OnTransfer and OnComplete callbacks to that handler, so the handler calls Transfer
 * while building the request and Complete once a result arrives. Transfer fills in the
 * authentication number and a character ID. Complete forwards nonzero results to Error.
 */
using System.Text;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetStageNormalAccomplishmentsInAct;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventGetStageNormalAccomplishmentsInAct : NetworkEvent<Request, Response>
    {
        /// <summary>
        /// Goes into the request's characterId; the request carries 0 unless the caller sets this
        /// before the exchange.
        /// </summary>
        public ulong characterID = 0;

        /// <summary>
        /// Every shorter overload chains to the four-argument one with -1 for index, an empty key
        /// and a null transfer condition.
        /// </summary>
        public NetworkEventGetStageNormalAccomplishmentsInAct(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
        public NetworkEventGetStageNormalAccomplishmentsInAct(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
        public NetworkEventGetStageNormalAccomplishmentsInAct(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
        public NetworkEventGetStageNormalAccomplishmentsInAct(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
        public NetworkEventGetStageNormalAccomplishmentsInAct(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
        public NetworkEventGetStageNormalAccomplishmentsInAct(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
        public NetworkEventGetStageNormalAccomplishmentsInAct(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
        public NetworkEventGetStageNormalAccomplishmentsInAct(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
        : base(testObject)
        {
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            this.Clear();
            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetStageNormalAccomplishmentsInActEvent>(eProtocolCode.GAME_GetStageNormalAccomplishmentsInAct);
        }

        protected override void SetupTransfer()
        {
            // Covers a null result from the constructor's lookup by fetching the handler again.
            if (this.networkEventhandler == null)
            {
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetStageNormalAccomplishmentsInActEvent>(eProtocolCode.GAME_GetStageNormalAccomplishmentsInAct);
            }

            GetStageNormalAccomplishmentsInActEvent eventHandler = this.networkEventhandler as GetStageNormalAccomplishmentsInActEvent;
            // These assignments overwrite earlier delegates on the handler. A handler that is not
            // a GetStageNormalAccomplishmentsInActEvent makes the as cast null, and this line then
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
            // Nonzero means failure here; the code is handed to Error, and the method stops.
            if (result != 0)
            {
                this.Error(result, response);
                return;
            }

            // A zero result paired with a null response ends the method here.
            if (response == null) return;
            // The builder receives only two header lines; nothing from the response is read.
            StringBuilder strbuilder = new StringBuilder();
            strbuilder.AppendLine("[ Response ] : Success");
            strbuilder.AppendLine("**********  **********");
        }

        /// <summary>
        /// Called from Complete with the nonzero code; the body just copies it into a local.
        /// </summary>
        protected override void Error(int result, Response response)
        {
            int error = result;
        }
    }
}
