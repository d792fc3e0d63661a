/*
 * Requests the weekly stage accomplishments for one day for a character and checks the server's
 * answer. Construction stores index, key and condition, runs Clear, and looks up the handler
 * registered under the GetStageWeeklyAccomplishmentsInDay protocol code. SetupTransfer repeats
 * that lookup when it left null and binds the handler's OnTransfer and OnComplete to this event.
 * Transfer copies the inherited authenticationNumber and characterID into the request, and
 * Complete sends a failed result to Error before touching the response.
 */
using System.Text;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetStageWeeklyAccomplishmentsInDay;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventGetStageWeeklyAccomplishmentsInDay : NetworkEvent<Request, Response>
    {
        /// <summary>
        /// The character to query; Transfer writes it to the request's characterId, so assign it
        /// before the transfer starts.
        /// </summary>
        public ulong characterID;

		/// <summary>
		/// Every shorter overload forwards to the four-argument one with defaults of -1 for index,
		/// string.Empty for key and null for condition; (testObject, 3) yields index 3, an empty
		/// key and no condition.
		/// </summary>
		public NetworkEventGetStageWeeklyAccomplishmentsInDay(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
		public NetworkEventGetStageWeeklyAccomplishmentsInDay(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
        public NetworkEventGetStageWeeklyAccomplishmentsInDay(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
        public NetworkEventGetStageWeeklyAccomplishmentsInDay(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
        public NetworkEventGetStageWeeklyAccomplishmentsInDay(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
        public NetworkEventGetStageWeeklyAccomplishmentsInDay(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
        public NetworkEventGetStageWeeklyAccomplishmentsInDay(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
        public NetworkEventGetStageWeeklyAccomplishmentsInDay(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();
        
            this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetStageWeeklyAccomplishmentsInDayEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GetStageWeeklyAccomplishmentsInDay);
		}

		protected override void SetupTransfer()
		{
			// Repeats the constructor's lookup in case the handler was not yet registered when
			// this event was built.
			if (this.networkEventhandler == null)
			{
                this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetStageWeeklyAccomplishmentsInDayEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GetStageWeeklyAccomplishmentsInDay);
            }

            // Only a GetStageWeeklyAccomplishmentsInDayEvent works here: for any other type the as
            // cast returns null and setting OnTransfer throws NullReferenceException.
            var eventHandler = this.networkEventhandler as GetStageWeeklyAccomplishmentsInDayEvent;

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
			// Results other than Success go to Error and end the method; a Success with a null
			// response also ends it.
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
