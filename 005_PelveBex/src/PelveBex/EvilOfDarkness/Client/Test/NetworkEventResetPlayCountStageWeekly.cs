/*
 * Test network event for the weekly stage play-count reset protocol, built on the generic
 * NetworkEvent with this protocol's Request and Response types. Every constructor ends in the
 * four-argument one, which stores the index, key and transfer condition and looks up the
 * RESET_PLAY_COUNT_STAGE_WEEKLY handler. SetupTransfer points that handler's callbacks at this
 * object. Transfer then copies the inherited authentication number and characterID into the
 * request, and Complete sends any non-zero result to Error.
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
    //####################################
    // 주간 스테이지 클리어 횟수 초기화
    //####################################
    public sealed class NetworkEventResetPlayCountStageWeekly : NetworkEvent<ResetPlayCountStageWeekly.Request, ResetPlayCountStageWeekly.Response>
	{
		/// <summary>
		/// Character whose weekly counts are reset. It stays 0 unless the caller assigns it before
		/// the request is filled, because Transfer reads it at that moment.
		/// </summary>
		public ulong characterID = 0UL;

		//####################################
		public NetworkEventResetPlayCountStageWeekly( IEodTestBase testObject )
			: this( testObject, -1, string.Empty, null )
		{
		}
		public NetworkEventResetPlayCountStageWeekly( IEodTestBase testObject, int index )
			: this( testObject, index, string.Empty, null )
		{
		}
		public NetworkEventResetPlayCountStageWeekly( IEodTestBase testObject, string key )
			: this( testObject, -1, key, null )
		{
		}

        //####################################
        public NetworkEventResetPlayCountStageWeekly( IEodTestBase testObject, ConditionCallback transferCondition )
            : this( testObject, -1, string.Empty, transferCondition )
        {
        }
        public NetworkEventResetPlayCountStageWeekly( IEodTestBase testObject, int index, string key )
            : this( testObject, index, key, null )
        {
        }
        public NetworkEventResetPlayCountStageWeekly( IEodTestBase testObject, int index, ConditionCallback transferCondition )
            : this( testObject, index, string.Empty, transferCondition )
        {
        }
        public NetworkEventResetPlayCountStageWeekly( IEodTestBase testObject, string key, ConditionCallback transferCondition )
            : this( testObject, -1, key, transferCondition )
        {
        }
        /// <summary>
        /// Shared target of every shorter overload. A missing index becomes -1, a missing key
        /// becomes string.Empty, and a missing condition becomes null.
        /// </summary>
        public NetworkEventResetPlayCountStageWeekly( IEodTestBase testObject, int index, string key, ConditionCallback transferCondition )
			: base( testObject )
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			// Clear runs after index, key and condition are assigned, and before the handler
			// lookup.
			Clear();

			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ResetPlayCountStageWeeklyEvent>(eProtocolCode.RESET_PLAY_COUNT_STAGE_WEEKLY);
		}

		//####################################
		protected override void SetupTransfer()
		{
            // Repeats the constructor's lookup when the stored handler is null, so the wiring
            // below still has a handler to work on.
            if( networkEventhandler == null )
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ResetPlayCountStageWeeklyEvent>(eProtocolCode.RESET_PLAY_COUNT_STAGE_WEEKLY);

            var eventClass = networkEventhandler as ResetPlayCountStageWeeklyEvent;
            // Plain assignment replaces any callbacks set earlier, so the handler reports to
            // whichever instance ran SetupTransfer last.
            eventClass.OnTransfer = OnTransfer;
			eventClass.OnComplete = OnComplete;
		}

        //####################################
        protected override void Transfer( ResetPlayCountStageWeekly.Request request )
		{
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;
		}

        //####################################
        protected override void Complete( int result, ResetPlayCountStageWeekly.Response response )
		{
			// Zero means success. Any other code goes to Error and returns before the response is
			// looked at.
			if( result != 0 ) 
			{
				Error( result, response );
				return;
			}

			// A successful result that carries no response body ends here.
			if( response == null )
				return;

			StringBuilder logText = new StringBuilder();

			logText.AppendLine( "[ Response ] : Success" );
			logText.AppendLine( "**********  **********" );
		}

        //####################################
        protected override void Error( int result, ResetPlayCountStageWeekly.Response response )
		{
			switch( result )
			{
				default :
				break;
			}
		}
	}
}
