/*
 * Sends a weekly-repetition stage reward request for one character from the client test harness
 * and handles the reply. The constructor stores the index, key and transfer condition, calls Clear
 * and fetches the handler for the protocol code. SetupTransfer gives that handler this object's
 * OnTransfer and OnComplete. Transfer copies authenticationNumber and characterID into the
 * request. Complete sends nonzero results to Error and otherwise starts a success text.
 */
using System.Text;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.RewardStageWeeklyRepetition;

namespace PelveBex.EvilOfDarkness.Client.Test

{
	public sealed class NetworkEventRewardStageWeeklyRepetition : NetworkEvent<Request, Response>
	{
		/// <summary>
		/// Sent as request.characterId, and read only when Transfer runs, so set it before the
		/// request goes out.
		/// </summary>
		public ulong characterID;
		
		/// <summary>
		/// Each shorter overload forwards to the four-argument constructor, passing -1 for a
		/// missing index, string.Empty for a missing key and null for a missing transfer condition.
		/// </summary>
		public NetworkEventRewardStageWeeklyRepetition(IEodTestBase testObject) : this(testObject, -1, string.Empty, null)
		{
		}
		public NetworkEventRewardStageWeeklyRepetition(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null)
		{
		}
		public NetworkEventRewardStageWeeklyRepetition(IEodTestBase testObject, string key) : this(testObject, -1, key, null)
		{
		}
		public NetworkEventRewardStageWeeklyRepetition(IEodTestBase testObject, NetworkEvent<Request, Response>.ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition)
		{
		}
		public NetworkEventRewardStageWeeklyRepetition(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null)
		{
		}
		public NetworkEventRewardStageWeeklyRepetition(IEodTestBase testObject, int index, NetworkEvent<Request, Response>.ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition)
		{
		}
		public NetworkEventRewardStageWeeklyRepetition(IEodTestBase testObject, string key, NetworkEvent<Request, Response>.ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition)
		{
		}
		
		public NetworkEventRewardStageWeeklyRepetition(IEodTestBase testObject, int index, string key, NetworkEvent<Request,Response>.ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			
			this.Clear();
			
			// The handler is looked up by protocol code, and SetupTransfer repeats the lookup if
			// this returns null.
			this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<RewardStageWeeklyRepetitionEvent>(eProtocolCode.REQ_REWARD_STAGE_WEEKLY_REPETITION);
		}
		
		//===============================================

		protected override void SetupTransfer()
		{
			if (this.networkEventhandler == null)
			{
				this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<RewardStageWeeklyRepetitionEvent>(eProtocolCode.REQ_REWARD_STAGE_WEEKLY_REPETITION);
			}

			// If the stored handler is not a RewardStageWeeklyRepetitionEvent, the as-cast yields
			// null and the next assignment throws NullReferenceException.
			var eventHandler = this.networkEventhandler as RewardStageWeeklyRepetitionEvent;

			// Plain assignment replaces any callbacks the handler already held, so the handler
			// reports to this instance.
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
			// A result of 0 means success, while any other code goes to Error and nothing else
			// runs.
			if (result != 0)
			{
				this.Error(result, response);
				return;
			}
			
			// A successful result without a response body ends here with no output.
			if (response == null)
				return;
			
			StringBuilder builder = new StringBuilder();
			
			builder.AppendLine("[ Response ] : Success");

			builder.AppendLine("**********  **********");

			
		}
		
		protected override void Error(int result, Response response)
		{
			switch (result)
			{

				default:
				{
					
				}
					break;
			}
		}
	}
}
