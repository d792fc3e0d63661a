/*
 * Requests a guild skill reset for a character through the test event handler registered under
 * GAME_RESET_GUILD_SKILL. The constructor records index, key and transfer condition, calls Clear
 * and fetches that handler. SetupTransfer fetches it again if needed and attaches this instance's
 * OnTransfer and OnComplete. Transfer puts authenticationNumber and characterID into the request.
 * Complete routes a failed result to Error; on success with a response it writes only a fixed
 * header and reads no response fields.
 */
using UnityEngine;
using static PelveBex.EvilOfDarkness.Protocol.Game.ResetGuildSkill;
using System.Text;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventResetGuildSkill : NetworkEvent<Request, Response>	
	{
		#region Constants

		#endregion

		#region Variables

		/// <summary>
		/// Only value this class adds to the request, alongside the inherited authenticationNumber.
		/// </summary>
		public ulong characterID = 0 ;

		#endregion

		#region Constructors

		/// <summary>
		/// With no index, key or condition given, this chains with -1, string.Empty and null.
		/// </summary>
		public NetworkEventResetGuildSkill(IEodTestBase testObject) : this(testObject, -1, string.Empty, null)
		{
		}

		public NetworkEventResetGuildSkill(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null)
		{
		}
		
		public NetworkEventResetGuildSkill(IEodTestBase testObject, string key) : this(testObject, -1, key, null)
		{
		}
		
		public NetworkEventResetGuildSkill(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition)
		{
		}
		
		public NetworkEventResetGuildSkill(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) 
		{
		}

		public NetworkEventResetGuildSkill(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) 
		{
		}

		public NetworkEventResetGuildSkill(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition)
		{
		}

		public NetworkEventResetGuildSkill(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();
            
            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ResetGuildSkillEvent>(Protocol.Common.Define.eProtocolCode.GAME_RESET_GUILD_SKILL);
		}
		
		#endregion

		#region Setup

        protected override void SetupTransfer()
        {
            if (null == networkEventhandler)
            {
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ResetGuildSkillEvent>(Protocol.Common.Define.eProtocolCode.GAME_RESET_GUILD_SKILL);
            }

            // If the lookup yields a handler of another type, `as` gives null and the callback
            // assignments below throw.
            ResetGuildSkillEvent eventhandler = networkEventhandler as ResetGuildSkillEvent;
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
            // The result is compared against RESULT_SUCCESS cast to int; any other value is handed
            // to Error and the method returns.
            if (result != (int)EodSystem.AlertInfo.DefineResultCode.RESULT_SUCCESS)
            {
                Error(result, response);
                return;
            }

            // A successful result with no response body ends here without building anything.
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
