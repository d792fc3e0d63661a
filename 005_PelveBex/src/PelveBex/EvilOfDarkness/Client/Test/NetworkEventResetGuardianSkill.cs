/*
 * Asks the server, through the test event handler for GAME_RESET_GUARDIAN_SKILL, to reset a
 * character's guardian skill points, then reads back the remaining default guardian point total.
 * Construction stores index, key and transfer condition, calls Clear and looks up the handler.
 * SetupTransfer repeats the lookup when the handler is still null and points its OnTransfer and
 * OnComplete at this instance. Transfer writes authenticationNumber and characterID into the
 * request. Complete sends failures to Error and formats the success reply.
 */
using UnityEngine;
using static PelveBex.EvilOfDarkness.Protocol.Game.ResetGuardianSkill;
using System.Text;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventResetGuardianSkill : NetworkEvent<Request, Response>	
	{
		#region Constants

		#endregion

		#region Variables

		/// <summary>
		/// Copied into request.characterId by Transfer; it stays 0 unless the test sets it before
		/// sending.
		/// </summary>
		public ulong characterID = 0 ;

		#endregion

		#region Constructors

		public NetworkEventResetGuardianSkill(IEodTestBase testObject) : this(testObject, -1, string.Empty, null)
		{
		}

		public NetworkEventResetGuardianSkill(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null)
		{
		}
		
		public NetworkEventResetGuardianSkill(IEodTestBase testObject, string key) : this(testObject, -1, key, null)
		{
		}
		
		public NetworkEventResetGuardianSkill(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition)
		{
		}
		
		public NetworkEventResetGuardianSkill(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) 
		{
		}

		public NetworkEventResetGuardianSkill(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) 
		{
		}

		public NetworkEventResetGuardianSkill(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition)
		{
		}

		/// <summary>
		/// Index, key and transferCondition are stored before Clear runs; the other overloads reach
		/// here with -1, string.Empty or null for whatever they leave out.
		/// </summary>
		public NetworkEventResetGuardianSkill(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();
            
            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ResetGuardianSkillEvent>(Protocol.Common.Define.eProtocolCode.GAME_RESET_GUARDIAN_SKILL);
		}
		
		#endregion

		#region Setup

        protected override void SetupTransfer()
        {
            if (null == networkEventhandler)
            {
                // Covers the case where the constructor's lookup returned null, so the binding
                // below has a handler to work on.
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ResetGuardianSkillEvent>(Protocol.Common.Define.eProtocolCode.GAME_RESET_GUARDIAN_SKILL);
            }

            ResetGuardianSkillEvent eventhandler = networkEventhandler as ResetGuardianSkillEvent;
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
            // A non-success result is passed with its response to Error and nothing else happens;
            // a success with a null response also returns without output.
            if (result != (int)EodSystem.AlertInfo.DefineResultCode.RESULT_SUCCESS)
            {
                Error(result, response);
                return;
            }

            if (null == response)
                return;

            StringBuilder strBuilder = new StringBuilder();
            strBuilder.AppendLine("[ Response ] : Success");
            strBuilder.AppendLine("********** 수호자 스킬 강화 포인트 초기화 **********");
            strBuilder.AppendLine("구매한 캐릭터 : " + characterID);
            strBuilder.AppendLine("기본 수호자 스킬 포인트 총량 : " + response.remainDefaultGuardianSkillPoint);
        }

        #endregion

        #region Error

		protected override void Error(int result, Response response)
        {

		}

		#endregion
	}
}
