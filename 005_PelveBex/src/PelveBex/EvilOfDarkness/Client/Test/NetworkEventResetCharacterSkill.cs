/*
 * Sends a reset request for one character's skill points through the test event handler registered
 * for GAME_RESET_CHARACTER_SKILL, then reads the returned point totals. The constructor stores
 * index, key and transfer condition, calls Clear and fetches the handler. SetupTransfer fetches
 * the handler again if it is absent and binds this instance's OnTransfer and OnComplete to it.
 * Transfer fills the request with authenticationNumber and characterID. Complete sends a failed
 * result through Error and formats the response on success.
 */
using UnityEngine;
using static PelveBex.EvilOfDarkness.Protocol.Game.ResetCharacterSkill;
using System.Text;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventResetCharacterSkill : NetworkEvent<Request, Response>	
	{
		#region Constants

		#endregion

		#region Variables

		/// <summary>
		/// Character whose skill points are reset; Transfer copies it into request.characterId, so
		/// set it before the request goes out.
		/// </summary>
		public ulong characterID = 0 ;
        public int skillCode = 0;

		#endregion

		#region Constructors

		/// <summary>
		/// Shorter overloads fill the arguments they leave out with -1 for index, string.Empty for
		/// key and null for the transfer condition, then chain to the four-argument constructor.
		/// </summary>
		public NetworkEventResetCharacterSkill(IEodTestBase testObject) : this(testObject, -1, string.Empty, null)
		{
		}

		public NetworkEventResetCharacterSkill(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null)
		{
		}
		
		public NetworkEventResetCharacterSkill(IEodTestBase testObject, string key) : this(testObject, -1, key, null)
		{
		}
		
		public NetworkEventResetCharacterSkill(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition)
		{
		}
		
		public NetworkEventResetCharacterSkill(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) 
		{
		}

		public NetworkEventResetCharacterSkill(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) 
		{
		}

		public NetworkEventResetCharacterSkill(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition)
		{
		}

		public NetworkEventResetCharacterSkill(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();
            
            // The handler is looked up by protocol code; if this lookup comes back null,
            // SetupTransfer tries again before binding callbacks.
            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ResetCharacterSkillEvent>(Protocol.Common.Define.eProtocolCode.GAME_RESET_CHARACTER_SKILL);
		}
		
		#endregion

		#region Setup

        protected override void SetupTransfer()
        {
            if (null == networkEventhandler)
            {
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ResetCharacterSkillEvent>(Protocol.Common.Define.eProtocolCode.GAME_RESET_CHARACTER_SKILL);
            }

            // With `as`, a handler of another type becomes null, and the assignment on the next
            // line then throws NullReferenceException.
            ResetCharacterSkillEvent eventhandler = networkEventhandler as ResetCharacterSkillEvent;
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
            // Any code other than RESULT_SUCCESS goes to Error and stops here, so the lines below
            // run only on success.
            if (result != (int)EodSystem.AlertInfo.DefineResultCode.RESULT_SUCCESS)
            {
                Error(result, response);
                return;
            }

            if (null == response)
                return;

            StringBuilder strBuilder = new StringBuilder();
            strBuilder.AppendLine("[ Response ] : Success");
            strBuilder.AppendLine("********** 스킬 강화 포인트 초기화 **********");
            strBuilder.AppendLine("구매한 캐릭터 : " + characterID);
            strBuilder.AppendLine("캐릭터의 기본 스킬 포인트 총량 : " + response.remainDefaultSkillPoint);
            strBuilder.AppendLine("구매한 스킬 포인트 총량 : " + response.remainPurchasedSkillPoint);
        }

        #endregion

        #region Error

		protected override void Error(int result, Response response)
        {

		}

		#endregion
	}
}
