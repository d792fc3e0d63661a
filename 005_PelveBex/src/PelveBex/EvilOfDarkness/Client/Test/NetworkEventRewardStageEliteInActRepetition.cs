/*
 * Test network event requesting the completion reward for repeating an elite act stage, sent
 * through the REWARD_STAGE_ELITE_IN_ACT_REPETITION handler. Seven constructor overloads fill in
 * -1, string.Empty or null for omitted arguments and forward to the full constructor. The call
 * flow is SetupTransfer, which wires the handler's callbacks to this instance, then Transfer,
 * which writes the authentication number and characterID into the request. Complete handles the
 * reply, where result 0 is success.
 */
using System.Text;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using UnityEngine;
namespace PelveBex.EvilOfDarkness.Client.Test
{
	//###################################
	// 엘리트 액트 재도전 완료보상 요청
	//###################################
	public sealed class NetworkEventRewardStageEliteInActRepetition : NetworkEvent<RewardStageEliteInActRepetition.Request, RewardStageEliteInActRepetition.Response>
	{
		//####################################
		public ulong characterID = 0UL;

		//####################################
		public NetworkEventRewardStageEliteInActRepetition( IEodTestBase testObject )
			: this( testObject, -1, string.Empty, null )
		{
		}
		/// <summary>
		/// Supplies only the index. The key becomes string.Empty and the condition null.
		/// </summary>
		public NetworkEventRewardStageEliteInActRepetition( IEodTestBase testObject, int index )
			: this( testObject, index, string.Empty, null )
		{
		}
		public NetworkEventRewardStageEliteInActRepetition( IEodTestBase testObject, string key )
			: this( testObject, -1, key, null )
		{
		}

        //####################################
        public NetworkEventRewardStageEliteInActRepetition( IEodTestBase testObject, ConditionCallback transferCondition )
            : this( testObject, -1, string.Empty, transferCondition )
        {
        }
        public NetworkEventRewardStageEliteInActRepetition( IEodTestBase testObject, int index, string key )
            : this( testObject, index, key, null )
        {
        }
        public NetworkEventRewardStageEliteInActRepetition( IEodTestBase testObject, int index, ConditionCallback transferCondition )
            : this( testObject, index, string.Empty, transferCondition )
        {
        }
        public NetworkEventRewardStageEliteInActRepetition( IEodTestBase testObject, string key, ConditionCallback transferCondition )
            : this( testObject, -1, key, transferCondition )
        {
        }
        /// <summary>
        /// Stores the arguments into inherited fields, calls Clear, and then fetches the handler
        /// for this protocol code.
        /// </summary>
        public NetworkEventRewardStageEliteInActRepetition( IEodTestBase testObject, int index, string key, ConditionCallback transferCondition )
			: base( testObject )
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			Clear();

			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<RewardStageEliteInActRepetitionEvent>(eProtocolCode.REWARD_STAGE_ELITE_IN_ACT_REPETITION);
		}

		//####################################
		protected override void SetupTransfer()
		{
            // The constructor's lookup is retried here when it left the handler null.
            if( networkEventhandler == null )
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<RewardStageEliteInActRepetitionEvent>(eProtocolCode.REWARD_STAGE_ELITE_IN_ACT_REPETITION);

            // The as cast relies on the stored handler being a
            // RewardStageEliteInActRepetitionEvent, because its OnTransfer and OnComplete are set
            // on the next lines.
            var eventClass = networkEventhandler as RewardStageEliteInActRepetitionEvent;
            // Assignment, not +=, so callbacks from an earlier instance on the same handler are
            // replaced.
            eventClass.OnTransfer = OnTransfer;
			eventClass.OnComplete = OnComplete;
		}

		//####################################
		protected override void Transfer( RewardStageEliteInActRepetition.Request request )
		{
			// characterID is read here, at fill time, so a value assigned after construction but
			// before the transfer is the one sent.
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;
		}

		//####################################
		protected override void Complete( int result, RewardStageEliteInActRepetition.Response response )
		{
			// Any code other than 0 takes the error path and returns at once.
			if( result != 0 ) 
			{
				Error( result, response );
				return;
			}

			// With result 0 but a null response, nothing more is done.
			if( response == null )
				return;

			// The success text is built only after both the result check and the null check pass.
			StringBuilder logText = new StringBuilder();

			logText.AppendLine( "[ Response ] : Success" );
			logText.AppendLine( "**********  **********" );
		}

		//####################################
		protected override void Error( int result, RewardStageEliteInActRepetition.Response response )
		{
			switch( result )
			{
				default :
				break;
			}
		}
	}
}
