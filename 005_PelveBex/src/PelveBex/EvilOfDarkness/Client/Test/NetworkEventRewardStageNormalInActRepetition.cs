/*
 * Test network event requesting the completion reward for repeating a normal act stage, using the
 * REWARD_STAGE_NORMAL_IN_ACT_REPETITION handler. The constructors cover each combination of index,
 * key and transfer condition, with -1, string.Empty and null standing for omitted values.
 * SetupTransfer binds the handler's callbacks to this instance. The request is then filled by
 * Transfer, and the reply is checked in Complete, which calls Error for any non-zero result.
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
	// 일반 액트 재도전 완료보상 요청
	//###################################
	public sealed class NetworkEventRewardStageNormalInActRepetition : NetworkEvent<RewardStageNormalInActRepetition.Request, RewardStageNormalInActRepetition.Response>
	{
		//####################################
		public ulong characterID = 0UL;

		//####################################
		public NetworkEventRewardStageNormalInActRepetition( IEodTestBase testObject )
			: this( testObject, -1, string.Empty, null )
		{
		}
		public NetworkEventRewardStageNormalInActRepetition( IEodTestBase testObject, int index )
			: this( testObject, index, string.Empty, null )
		{
		}
		public NetworkEventRewardStageNormalInActRepetition( IEodTestBase testObject, string key )
			: this( testObject, -1, key, null )
		{
		}

        //####################################
        public NetworkEventRewardStageNormalInActRepetition( IEodTestBase testObject, ConditionCallback transferCondition )
            : this( testObject, -1, string.Empty, transferCondition )
        {
        }
        public NetworkEventRewardStageNormalInActRepetition( IEodTestBase testObject, int index, string key )
            : this( testObject, index, key, null )
        {
        }
        public NetworkEventRewardStageNormalInActRepetition( IEodTestBase testObject, int index, ConditionCallback transferCondition )
            : this( testObject, index, string.Empty, transferCondition )
        {
        }
        public NetworkEventRewardStageNormalInActRepetition( IEodTestBase testObject, string key, ConditionCallback transferCondition )
            : this( testObject, -1, key, transferCondition )
        {
        }
        /// <summary>
        /// Every other overload delegates here. It stores the three settings, calls Clear, and only
        /// then looks up the handler.
        /// </summary>
        public NetworkEventRewardStageNormalInActRepetition( IEodTestBase testObject, int index, string key, ConditionCallback transferCondition )
			: base( testObject )
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			Clear();

			// Looks up the handler for REWARD_STAGE_NORMAL_IN_ACT_REPETITION. SetupTransfer
			// repeats this lookup if the result is null.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<RewardStageNormalInActRepetitionEvent>(eProtocolCode.REWARD_STAGE_NORMAL_IN_ACT_REPETITION);
		}

		//####################################
		protected override void SetupTransfer()
		{
            // Ensures a handler exists before the callbacks are attached, in case the
            // constructor's lookup returned null.
            if( networkEventhandler == null )
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<RewardStageNormalInActRepetitionEvent>(eProtocolCode.REWARD_STAGE_NORMAL_IN_ACT_REPETITION);

            var eventClass = networkEventhandler as RewardStageNormalInActRepetitionEvent;
            // Each SetupTransfer call overwrites these handler callbacks, so the instance that ran
            // it most recently is the one notified.
            eventClass.OnTransfer = OnTransfer;
			eventClass.OnComplete = OnComplete;
		}

		//####################################
		protected override void Transfer( RewardStageNormalInActRepetition.Request request )
		{
			// Both values are copied from this instance when the request is filled. characterID is
			// 0 unless assigned beforehand.
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;
		}

		//####################################
		protected override void Complete( int result, RewardStageNormalInActRepetition.Response response )
		{
			// A non-zero result code goes to Error, and the response checks below are skipped.
			if( result != 0 ) 
			{
				Error( result, response );
				return;
			}

			// A null response with result 0 returns quietly.
			if( response == null )
				return;

			// Built only on the success path, with two lines: a success marker and a separator.
			StringBuilder logText = new StringBuilder();

			logText.AppendLine( "[ Response ] : Success" );
			logText.AppendLine( "**********  **********" );
		}

		//####################################
		protected override void Error( int result, RewardStageNormalInActRepetition.Response response )
		{
			switch( result )
			{
				default :
				break;
			}
		}
	}
}
