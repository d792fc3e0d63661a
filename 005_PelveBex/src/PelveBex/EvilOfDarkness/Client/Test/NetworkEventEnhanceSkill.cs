using System.Text;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnhanceSkill;
using Request		= PelveBex.EvilOfDarkness.Protocol.Game.EnhanceSkill.Request;
using Response		= PelveBex.EvilOfDarkness.Protocol.Game.EnhanceSkill.Response;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	/// <summary>
	/// Test-side request to raise one skill level for a character.
	/// </summary>
	public sealed class NetworkEventEnhanceSkill : NetworkEvent<Request, Response>
	{
		#region ********    Public   ********

		//	Request parameters
		public ulong characterID;
		/// <summary>
		/// Only the skill code is sent; the level that results is read from the response.
		/// </summary>
		public int skillCode;

		#region ********    Method   ********
		/// <summary>
		/// default 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		public NetworkEventEnhanceSkill(IEodTestBase testObject) :
			this(testObject, -1, string.Empty, null) {}

		/// <summary>
		/// index 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		public NetworkEventEnhanceSkill(IEodTestBase testObject, int index) :
			this(testObject, index, string.Empty, null) {}

		/// <summary>
		/// key 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="key"></param>
		public NetworkEventEnhanceSkill(IEodTestBase testObject, string key) :
			this(testObject, -1, key, null) {}

		/// <summary>
		/// 조건(test.cs에서 설정 가능) 추가 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnhanceSkill(IEodTestBase testObject, NetworkEvent<Request, Response>.ConditionCallback transferCondition) :
			this(testObject, -1, string.Empty, transferCondition) {}

		/// <summary>
		/// index, key 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		/// <param name="key"></param>
		public NetworkEventEnhanceSkill(IEodTestBase testObject, int index, string key) :
			this(testObject, index, key, null) {}

		/// <summary>
		/// index, 조건 추가 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnhanceSkill(IEodTestBase testObject, int index, NetworkEvent<Request, Response>.ConditionCallback transferCondition) :
			this(testObject, index, string.Empty, transferCondition) {}

		/// <summary>
		/// key, 조건 추가 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="key"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnhanceSkill(IEodTestBase testObject, string key, NetworkEvent<Request, Response>.ConditionCallback transferCondition) :
			this(testObject, -1, key, transferCondition) {}

		/// <summary>
		/// 원형 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		/// <param name="key"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnhanceSkill(IEodTestBase testObject, int index, string key, NetworkEvent<Request, Response>.ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			// Clear resets state after index, key and condition are set, and it keeps those
			// values.
			Clear();

			// Can be null at this point; SetupTransfer fetches it again.
			this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnhanceSkillEvent>(eProtocolCode.ENHANCE_SKILL_REQ);
		}
		#endregion ===== Method =====

		#endregion ======== Public ========

		#region ********    Protected   ********

		#region ********    Method   ********
		/// <summary>
		/// 전송 시작
		/// </summary>
		protected override void SetupTransfer()
		{
			// Runs the lookup again so a handler that is not ready at construction does not stop
			// the send.
			if(networkEventhandler == null)
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnhanceSkillEvent>(eProtocolCode.ENHANCE_SKILL_REQ);

			// A handler of the wrong type becomes null through the cast and fails on the next
			// line.
			EnhanceSkillEvent EventHandler = networkEventhandler as EnhanceSkillEvent;
			EventHandler.OnTransfer = OnTransfer;
			EventHandler.OnComplete = OnComplete;
		}

		/// <summary>
		/// 전송
		/// </summary>
		/// <param name="request"></param>
		protected override void Transfer(Request request)
		{
			// Authentication number from the base class, set the same way as in the other
			// requests.
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = this.characterID;
			request.skillCode = this.skillCode;
		}

		/// <summary>
		/// 받은 후 호출.
		/// </summary>
		/// <param name="result"></param>
		/// <param name="response"></param>
		protected override void Complete(int result, Response response)
		{
			// Only a zero result reaches the summary.
			if (result != 0)
			{
				Error(result, response);
				return;
			}

			// A null body after success ends processing quietly.
			if (null == response)
				return;
			StringBuilder LogString = new StringBuilder();

			LogString.AppendLine("[ Response ] : Success");
			LogString.AppendLine("********** 캐릭터 스킬 레벨 업 **********");
			// The character ID is the local field that was sent, not an echo from the server.
			LogString.AppendLine("[캐릭터ID] : " + characterID + "  [스킬코드] : " + response.targetSkill +
					"  [스킬레벨] : " + response.enhanceLevel);
		}

		/// <summary>
		/// 받은 후 에러 발생시 호출.
		/// </summary>
		/// <param name="result"></param>
		/// <param name="response"></param>
		protected override void Error(int result, Response response)
		{
			// Two skill error codes are listed; any other code does nothing.
			switch (result)
			{
				//		에러 메시지
				case (int)eResultCode.RESULT_ERROR_ENHANCE_SKILL_INVALID_TARGET:

					break;
				case (int)eResultCode.RESULT_ERROR_ENHANCE_SKILL_INVALID_LEVEL:

					break;
			}
		}

		#endregion ===== Method =====

		#endregion ======== Protected ========
	}
}
