/*
 * Test network event that asks for the act clear-grade completion reward through the
 * REWARD_ACT_CLEAR_GRADE handler. The overloaded constructors differ only in which of index, key
 * and transfer condition they supply before delegating to the full constructor. SetupTransfer
 * attaches this object's OnTransfer and OnComplete to the handler. Transfer fills the outgoing
 * request, and Complete checks the result code.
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
    // 액트 클리어등급 완료보상 요청
    //####################################
    public sealed class NetworkEventRewardActClearGrade : NetworkEvent<RewardActClearGrade.Request, RewardActClearGrade.Response>
	{
		/// <summary>
		/// Copied into the request's characterId by Transfer, so it must be set before the transfer
		/// happens. Otherwise the request carries 0.
		/// </summary>
		public ulong characterID = 0UL;

		//####################################
		public NetworkEventRewardActClearGrade( IEodTestBase testObject )
			: this( testObject, -1, string.Empty, null )
		{
		}
		public NetworkEventRewardActClearGrade( IEodTestBase testObject, int index )
			: this( testObject, index, string.Empty, null )
		{
		}
		public NetworkEventRewardActClearGrade( IEodTestBase testObject, string key )
			: this( testObject, -1, key, null )
		{
		}

        //####################################
        public NetworkEventRewardActClearGrade( IEodTestBase testObject, ConditionCallback transferCondition )
            : this( testObject, -1, string.Empty, transferCondition )
        {
        }
        public NetworkEventRewardActClearGrade( IEodTestBase testObject, int index, string key )
            : this( testObject, index, key, null )
        {
        }
        public NetworkEventRewardActClearGrade( IEodTestBase testObject, int index, ConditionCallback transferCondition )
            : this( testObject, index, string.Empty, transferCondition )
        {
        }
        public NetworkEventRewardActClearGrade( IEodTestBase testObject, string key, ConditionCallback transferCondition )
            : this( testObject, -1, key, transferCondition )
        {
        }
        /// <summary>
        /// Defaults from the shorter overloads arrive here as -1, string.Empty and null. The
        /// handler lookup happens only after Clear.
        /// </summary>
        public NetworkEventRewardActClearGrade( IEodTestBase testObject, int index, string key, ConditionCallback transferCondition )
			: base( testObject )
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			Clear();

			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<RewardActClearGradeEvent>(eProtocolCode.REWARD_ACT_CLEAR_GRADE);
		}

		//####################################
		protected override void SetupTransfer()
		{
            // Falls back to a fresh lookup if the handler stored at construction is null.
            if( networkEventhandler == null )
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<RewardActClearGradeEvent>(eProtocolCode.REWARD_ACT_CLEAR_GRADE);

            var eventClass = networkEventhandler as RewardActClearGradeEvent;
            // These assignments overwrite the handler's previous callbacks rather than adding to
            // them, so only one instance receives them at a time.
            eventClass.OnTransfer = OnTransfer;
			eventClass.OnComplete = OnComplete;
		}

        //####################################
        protected override void Transfer( RewardActClearGrade.Request request )
		{
			// Only these two fields are written. Any other request fields keep whatever values
			// they already had.
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;
		}

        //####################################
        protected override void Complete( int result, RewardActClearGrade.Response response )
		{
			// A non-zero result is handed to Error, and the method stops.
			if( result != 0 ) 
			{
				Error( result, response );
				return;
			}

			if( response == null )
				return;

			// Reached only with result 0 and a non-null response. It assembles a two-line success
			// text.
			StringBuilder logText = new StringBuilder();

			logText.AppendLine( "[ Response ] : Success" );
			logText.AppendLine( "**********  **********" );
		}

        //####################################
        protected override void Error( int result, RewardActClearGrade.Response response )
		{
			switch( result )
			{
				default :
				break;
			}
		}
	}
}
