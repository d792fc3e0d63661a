/*
 * Drives a rift stage play count reset for a character using the test event handler registered
 * under GAME_RESET_PLAY_COUNT_STAGE_RIFT. The constructor keeps index, key and transfer condition,
 * calls Clear and gets the handler. SetupTransfer fetches the handler again if it is missing and
 * binds this object's OnTransfer and OnComplete to it. Transfer fills authenticationNumber and
 * characterId on the outgoing request. Complete hands non-success results to Error and otherwise
 * writes only a fixed success header.
 */
using UnityEngine;
using static PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageRift;
using System.Text;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventResetPlayCountStageRift : NetworkEvent<Request, Response>	
	{
		#region Constants

		#endregion

		#region Variables

		/// <summary>
		/// The default 0 is sent as the character ID if the test never assigns this field.
		/// </summary>
		public ulong characterID = 0 ;

		#endregion

		#region Constructors

		/// <summary>
		/// Chains with index -1, an empty key and no transfer condition.
		/// </summary>
		public NetworkEventResetPlayCountStageRift(IEodTestBase testObject) : this(testObject, -1, string.Empty, null)
		{
		}

		public NetworkEventResetPlayCountStageRift(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null)
		{
		}
		
		public NetworkEventResetPlayCountStageRift(IEodTestBase testObject, string key) : this(testObject, -1, key, null)
		{
		}
		
		public NetworkEventResetPlayCountStageRift(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition)
		{
		}
		
		public NetworkEventResetPlayCountStageRift(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) 
		{
		}

		public NetworkEventResetPlayCountStageRift(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) 
		{
		}

		public NetworkEventResetPlayCountStageRift(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition)
		{
		}

		public NetworkEventResetPlayCountStageRift(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();
            
            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ResetPlayCountStageRiftEvent>(Protocol.Common.Define.eProtocolCode.GAME_RESET_PLAY_COUNT_STAGE_RIFT);
		}
		
		#endregion

		#region Setup

        protected override void SetupTransfer()
        {
            if (null == networkEventhandler)
            {
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ResetPlayCountStageRiftEvent>(Protocol.Common.Define.eProtocolCode.GAME_RESET_PLAY_COUNT_STAGE_RIFT);
            }

            // The base field is cast to the rift handler type to reach its callback slots; a
            // handler of another type gives null here.
            ResetPlayCountStageRiftEvent eventhandler = networkEventhandler as ResetPlayCountStageRiftEvent;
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
            // For example, when result equals (int)RESULT_SUCCESS the check is false and execution
            // continues; any other code calls Error(result, response) and returns.
            if (result != (int)EodSystem.AlertInfo.DefineResultCode.RESULT_SUCCESS)
            {
                Error(result, response);
                return;
            }

            // A success without a response body stops here.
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
