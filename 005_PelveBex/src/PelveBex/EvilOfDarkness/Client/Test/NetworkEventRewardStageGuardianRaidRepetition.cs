/*
 * Test network event that claims the guardian raid challenge reward through the
 * REWARD_STAGE_GUARDIAN_RAID_REPETITION handler. Each constructor overload passes its missing
 * arguments as -1, string.Empty or null to the four-argument constructor. That constructor records
 * index, key and condition, calls Clear, and looks up the handler. SetupTransfer hooks the
 * handler's OnTransfer and OnComplete to this object, Transfer fills the request, and Complete
 * separates success (result 0) from errors.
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
	//#########################################################
	// 수호 레이드 도전 보상 획득
	//#########################################################
	public sealed class NetworkEventRewardStageGuardianRaidRepetition : NetworkEvent<RewardStageGuardianRaidRepetition.Request, RewardStageGuardianRaidRepetition.Response>
	{
		/// <summary>
		/// Placed in the request's characterId by Transfer. It defaults to 0 until a caller assigns
		/// it.
		/// </summary>
		public ulong characterID = 0UL;

		//####################################
		public NetworkEventRewardStageGuardianRaidRepetition( IEodTestBase testObject )
			: this( testObject, -1, string.Empty, null )
		{
		}
		public NetworkEventRewardStageGuardianRaidRepetition( IEodTestBase testObject, int index )
			: this( testObject, index, string.Empty, null )
		{
		}
		public NetworkEventRewardStageGuardianRaidRepetition( IEodTestBase testObject, string key )
			: this( testObject, -1, key, null )
		{
		}

        //####################################
        public NetworkEventRewardStageGuardianRaidRepetition( IEodTestBase testObject, ConditionCallback transferCondition )
            : this( testObject, -1, string.Empty, transferCondition )
        {
        }
        public NetworkEventRewardStageGuardianRaidRepetition( IEodTestBase testObject, int index, string key )
            : this( testObject, index, key, null )
        {
        }
        public NetworkEventRewardStageGuardianRaidRepetition( IEodTestBase testObject, int index, ConditionCallback transferCondition )
            : this( testObject, index, string.Empty, transferCondition )
        {
        }
        public NetworkEventRewardStageGuardianRaidRepetition( IEodTestBase testObject, string key, ConditionCallback transferCondition )
            : this( testObject, -1, key, transferCondition )
        {
        }
        /// <summary>
        /// Full constructor. It assigns index, key and transferCondition first, so they are set
        /// when Clear runs.
        /// </summary>
        public NetworkEventRewardStageGuardianRaidRepetition( IEodTestBase testObject, int index, string key, ConditionCallback transferCondition )
			: base( testObject )
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			Clear();

			// The handler is fetched by protocol code and kept in the inherited
			// networkEventhandler field for SetupTransfer to use.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<RewardStageGuardianRaidRepetitionEvent>(eProtocolCode.REWARD_STAGE_GUARDIAN_RAID_REPETITION);
		}

		//####################################
		protected override void SetupTransfer()
		{
            // Re-fetches the handler only when the stored one is null. A non-null handler is
            // reused as is.
            if( networkEventhandler == null )
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<RewardStageGuardianRaidRepetitionEvent>(eProtocolCode.REWARD_STAGE_GUARDIAN_RAID_REPETITION);

            // Casts to the protocol's event type, because the callback properties assigned below
            // belong to that type.
            var eventClass = networkEventhandler as RewardStageGuardianRaidRepetitionEvent;
            eventClass.OnTransfer = OnTransfer;
			eventClass.OnComplete = OnComplete;
		}

        //####################################
        protected override void Transfer( RewardStageGuardianRaidRepetition.Request request )
		{
			// Only the authentication number and characterID are set on the request.
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;
		}

        //####################################
        protected override void Complete( int result, RewardStageGuardianRaidRepetition.Response response )
		{
			// Result 0 is treated as success. Every other value is passed with the response to
			// Error, and the method returns.
			if( result != 0 ) 
			{
				Error( result, response );
				return;
			}

			// An empty response after a successful result stops processing here.
			if( response == null )
				return;

			// Two fixed lines are appended: a success marker and a separator.
			StringBuilder logText = new StringBuilder();

			logText.AppendLine( "[ Response ] : Success" );
			logText.AppendLine( "**********  **********" );
		}

        //####################################
        protected override void Error( int result, RewardStageGuardianRaidRepetition.Response response )
		{
			switch( result )
			{
				default :
				break;
			}
		}
	}
}
