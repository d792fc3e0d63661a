/*
 * Requests a character's stage transcendence accomplishment through the test network layer and
 * checks the reply. The constructor stores index, key and transfer condition, calls Clear, then
 * asks EodNetworkManager for the handler registered under the GetStageTranscendenceAccomplishment
 * protocol code. SetupTransfer fetches the handler again if it is still null and points its
 * OnTransfer and OnComplete at this event. Transfer fills the request from the inherited
 * authenticationNumber and the public characterID, and Complete passes any non-success result to
 * Error.
 */
using System.Text;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetStageTranscendenceAccomplishment;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventGetStageTranscendenceAccomplishment : NetworkEvent<Request, Response>
    {
        /// <summary>
        /// Transfer copies this into the request's characterId, so it must be set before the event
        /// transfers; it keeps its default of 0 otherwise.
        /// </summary>
        public ulong characterID;

		/// <summary>
		/// Each shorter overload forwards to the four-argument constructor, using -1 for a missing
		/// index, string.Empty for a missing key and null for a missing condition; for example
		/// (testObject, "a") gives index -1, key "a" and no condition.
		/// </summary>
		public NetworkEventGetStageTranscendenceAccomplishment(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
		public NetworkEventGetStageTranscendenceAccomplishment(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
        public NetworkEventGetStageTranscendenceAccomplishment(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
        public NetworkEventGetStageTranscendenceAccomplishment(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
        public NetworkEventGetStageTranscendenceAccomplishment(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
        public NetworkEventGetStageTranscendenceAccomplishment(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
        public NetworkEventGetStageTranscendenceAccomplishment(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
        public NetworkEventGetStageTranscendenceAccomplishment(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();
        
            this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetStageTranscendenceAccomplishmentEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GetStageTranscendenceAccomplishment);
		}

		protected override void SetupTransfer()
		{
			// The handler is normally found in the constructor; this covers the case where that
			// lookup returned null.
			if (this.networkEventhandler == null)
			{
                this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetStageTranscendenceAccomplishmentEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GetStageTranscendenceAccomplishment);
            }

            // The stored handler must be a GetStageTranscendenceAccomplishmentEvent, or the as
            // cast yields null and the next assignment throws NullReferenceException.
            var eventHandler = this.networkEventhandler as GetStageTranscendenceAccomplishmentEvent;

            eventHandler.OnTransfer = OnTransfer;
            eventHandler.OnComplete = OnComplete;
		}
        
        protected override void Transfer(Request request)
		{
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;
        }

		protected override void Complete(int result, Response response)
		{
			// A non-success result goes to Error and returns, so the lines below run only for
			// Success with a non-null response.
			if (result != (int)PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolResult.Success)
			{
                Error(result, response);
				return;
			}

			if (response == null) return;

			var sb = new StringBuilder();

			sb.AppendLine("[ Response ] : Success");
			sb.AppendLine("**********  **********");
		}
        
        protected override void Error(int result, Response response)
		{
        }
    }
}
