/*
 * Resets the elite stage play count for one character by driving the test event handler registered
 * for GAME_RESET_PLAY_COUNT_STAGE_ELITE. Construction stores index, key and transfer condition,
 * calls Clear and looks up the handler. SetupTransfer repeats the lookup if the handler is missing
 * and hooks this instance's OnTransfer and OnComplete into it. Transfer supplies
 * authenticationNumber and characterID. Complete sends non-success results through Error and
 * answers success with a fixed header only.
 */
using UnityEngine;
using static PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageElite;
using System.Text;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventResetPlayCountStageElite : NetworkEvent<Request, Response>	
	{
		#region Constants

		#endregion

		#region Variables

		/// <summary>
		/// Transfer reads this field when it runs, not at construction, so it can be set after the
		/// object is created.
		/// </summary>
		public ulong characterID = 0 ;

		#endregion

		#region Constructors

		public NetworkEventResetPlayCountStageElite(IEodTestBase testObject) : this(testObject, -1, string.Empty, null)
		{
		}

		public NetworkEventResetPlayCountStageElite(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null)
		{
		}
		
		public NetworkEventResetPlayCountStageElite(IEodTestBase testObject, string key) : this(testObject, -1, key, null)
		{
		}
		
		public NetworkEventResetPlayCountStageElite(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition)
		{
		}
		
		public NetworkEventResetPlayCountStageElite(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) 
		{
		}

		public NetworkEventResetPlayCountStageElite(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) 
		{
		}

		public NetworkEventResetPlayCountStageElite(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition)
		{
		}

		/// <summary>
		/// Every other constructor funnels here; index, key and transferCondition are stored before
		/// Clear, and the handler lookup comes last.
		/// </summary>
		public NetworkEventResetPlayCountStageElite(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();
            
            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ResetPlayCountStageEliteEvent>(Protocol.Common.Define.eProtocolCode.GAME_RESET_PLAY_COUNT_STAGE_ELITE);
		}
		
		#endregion

		#region Setup

        protected override void SetupTransfer()
        {
            if (null == networkEventhandler)
            {
                // Same lookup as in the constructor, repeated only while networkEventhandler is
                // null.
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ResetPlayCountStageEliteEvent>(Protocol.Common.Define.eProtocolCode.GAME_RESET_PLAY_COUNT_STAGE_ELITE);
            }

            ResetPlayCountStageEliteEvent eventhandler = networkEventhandler as ResetPlayCountStageEliteEvent;
            eventhandler.OnTransfer = OnTransfer;
            eventhandler.OnComplete = OnComplete;
        }

        #endregion

		#region Transfer

        protected override void Transfer(Request request)
        {
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;
		}

		#endregion

		#region Complete

        protected override void Complete(int result, Response response)
        {
            // On the failure path the raw result and response go to Error, and the success checks
            // below are skipped.
            if (result != (int)EodSystem.AlertInfo.DefineResultCode.RESULT_SUCCESS)
            {
                Error(result, response);
                return;
            }

            // On success, a null response leaves the method without building anything.
            if (null == response)
                return;

            StringBuilder strBuilder = new StringBuilder();
            strBuilder.AppendLine("[ Response ] : Success");
            strBuilder.AppendLine("********** **********");
        }

        #endregion

        #region Error

		protected override void Error(int result, Response response)
        {

		}

		#endregion
	}
}
