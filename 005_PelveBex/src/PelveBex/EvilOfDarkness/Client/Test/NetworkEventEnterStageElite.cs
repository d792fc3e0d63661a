using System.Text;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnterStageElite;
using Request		= PelveBex.EvilOfDarkness.Protocol.Game.EnterStageElite.Request;
using Response		= PelveBex.EvilOfDarkness.Protocol.Game.EnterStageElite.Response;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	/// <summary>
	/// Test-side request to enter an elite stage, with a summary that looks up the act and stage
	/// number in the elite stage table.
	/// </summary>
	public sealed class NetworkEventEnterStageElite : NetworkEvent<Request, Response>
	{
		#region ********    Public   ********

		//	Request parameters
		public ulong characterID;
		public int stageCode;
		/// <summary>
		/// The array reference is passed into the request unchanged; null or empty is not checked
		/// here.
		/// </summary>
		public int[] applyEnchantedEffects;

		#region ********    Method   ********
		/// <summary>
		/// default 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		public NetworkEventEnterStageElite(IEodTestBase testObject) :
			this(testObject, -1, string.Empty, null) {}

		/// <summary>
		/// index 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		public NetworkEventEnterStageElite(IEodTestBase testObject, int index) :
			this(testObject, index, string.Empty, null) {}

		/// <summary>
		/// key 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="key"></param>
		public NetworkEventEnterStageElite(IEodTestBase testObject, string key) :
			this(testObject, -1, key, null) {}

		/// <summary>
		/// 조건(test.cs에서 설정 가능) 추가 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnterStageElite(IEodTestBase testObject, NetworkEvent<Request, Response>.ConditionCallback transferCondition) :
			this(testObject, -1, string.Empty, transferCondition) {}

		/// <summary>
		/// index, key 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		/// <param name="key"></param>
		public NetworkEventEnterStageElite(IEodTestBase testObject, int index, string key) :
			this(testObject, index, key, null) {}

		/// <summary>
		/// index, 조건 추가 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnterStageElite(IEodTestBase testObject, int index, NetworkEvent<Request, Response>.ConditionCallback transferCondition) :
			this(testObject, index, string.Empty, transferCondition) {}

		/// <summary>
		/// key, 조건 추가 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="key"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnterStageElite(IEodTestBase testObject, string key, NetworkEvent<Request, Response>.ConditionCallback transferCondition) :
			this(testObject, -1, key, transferCondition) {}

		/// <summary>
		/// 원형 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		/// <param name="key"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnterStageElite(IEodTestBase testObject, int index, string key, NetworkEvent<Request, Response>.ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			// Clear runs once the identity fields are set.
			Clear();

			// May be null; fetched again in SetupTransfer.
			this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnterStageEliteEvent>(eProtocolCode.ENTER_STAGE_ELITE_REQ);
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
			// Fetches the handler again when the constructor got none.
			if(networkEventhandler == null)
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnterStageEliteEvent>(eProtocolCode.ENTER_STAGE_ELITE_REQ);

			// A handler that is not an EnterStageEliteEvent becomes null and throws on assignment.
			EnterStageEliteEvent EventHandler = networkEventhandler as EnterStageEliteEvent;
			EventHandler.OnTransfer = OnTransfer;
			EventHandler.OnComplete = OnComplete;
		}

		/// <summary>
		/// 전송
		/// </summary>
		/// <param name="request"></param>
		protected override void Transfer(Request request)
		{
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = this.characterID;
			request.stageCode = this.stageCode;
			// Passes the same array instance, so changing it later changes the request.
			request.applyEnchantedEffects = this.applyEnchantedEffects;
		}

		/// <summary>
		/// 받은 후 호출.
		/// </summary>
		/// <param name="result"></param>
		/// <param name="response"></param>
		protected override void Complete(int result, Response response)
		{
			// Errors skip the stageCode overwrite below, so the requested code stays in place.
			if (result != 0)
			{
				Error(result, response);
				return;
			}

			if (null == response)
				return;

			// Stays 0 in the summary when the stage code is invalid and no lookup is made.
			int actNumber = 0;
			int stageNumber = 0;
			// Overwrites the request field with the server's code; a reused instance then sends
			// that code next time.
			stageCode = response.stageCode;
			// Looks up the table only for a valid code; the result of GetData is used without a
			// null check.
			if(PelveBex.EvilOfDarkness.Define.GeneralTypeCode.IsValid(stageCode))
			{
				EliteStage stageInformation = EodGameDatascriptManager.Get.EliteStageTable.GetData(stageCode);
				actNumber = stageInformation.actNumber;
				stageNumber = stageInformation.stageNumberInAct;
			}
			StringBuilder LogString = new StringBuilder();
			
			LogString.AppendLine("[ Response ] : Success");
			LogString.AppendLine("********** 정예 스테이지 진입 **********");
			LogString.AppendLine("스테이지 코드 번호 : " + stageCode);
			LogString.AppendLine("액트 번호 : " + actNumber);
			LogString.AppendLine("액트 내 스테이지 번호 : " + stageNumber);
		}

		/// <summary>
		/// 받은 후 에러 발생시 호출.
		/// </summary>
		/// <param name="result"></param>
		/// <param name="response"></param>
		protected override void Error(int result, Response response)
		{
			// No result codes are handled yet.
			switch (result)
			{
				//		에러 메시지
			}
		}
		#endregion ===== Method =====

		#endregion ======== Protected ========
	}
}
