using System.Text;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnterStageNormal;
using Request		= PelveBex.EvilOfDarkness.Protocol.Game.EnterStageNormal.Request;
using Response		= PelveBex.EvilOfDarkness.Protocol.Game.EnterStageNormal.Response;

namespace PelveBex.EvilOfDarkness.Client.Test
{	
	/// <summary>
	/// Test-side request to enter a normal stage; the act and stage number come from the normal
	/// stage table.
	/// </summary>
	public sealed class NetworkEventEnterStageNormal : NetworkEvent<Request, Response>
	{
		#region ********    Public   ********

		//	Request parameters
		public ulong characterID;
		public int stageCode;
		public int[] applyEnchantedEffects;

		/// <summary>
		/// This field is never copied into the request in Transfer.
		/// </summary>
		public int[] applyServants;

		#region ********    Method   ********
		/// <summary>
		/// default 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		public NetworkEventEnterStageNormal(IEodTestBase testObject) :
			this(testObject, -1, string.Empty, null) {}

		/// <summary>
		/// index 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		public NetworkEventEnterStageNormal(IEodTestBase testObject, int index) :
			this(testObject, index, string.Empty, null) {}

		/// <summary>
		/// key 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="key"></param>
		public NetworkEventEnterStageNormal(IEodTestBase testObject, string key) :
			this(testObject, -1, key, null) {}

		/// <summary>
		/// 조건(test.cs에서 설정 가능) 추가 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnterStageNormal(IEodTestBase testObject, NetworkEvent<Request, Response>.ConditionCallback transferCondition) :
			this(testObject, -1, string.Empty, transferCondition) {}

		/// <summary>
		/// index, key 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		/// <param name="key"></param>
		public NetworkEventEnterStageNormal(IEodTestBase testObject, int index, string key) :
			this(testObject, index, key, null) {}

		/// <summary>
		/// index, 조건 추가 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnterStageNormal(IEodTestBase testObject, int index, NetworkEvent<Request, Response>.ConditionCallback transferCondition) :
			this(testObject, index, string.Empty, transferCondition) {}

		/// <summary>
		/// key, 조건 추가 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="key"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnterStageNormal(IEodTestBase testObject, string key, NetworkEvent<Request, Response>.ConditionCallback transferCondition) :
			this(testObject, -1, key, transferCondition) {}

		/// <summary>
		/// 원형 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		/// <param name="key"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnterStageNormal(IEodTestBase testObject, int index, string key, NetworkEvent<Request, Response>.ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			// Clear runs after the identity fields are assigned.
			Clear();

			// May be null; SetupTransfer fetches it again.
			this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnterStageNormalEvent>(eProtocolCode.ENTER_STAGE_NORMAL_REQ);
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
			// Fetches the handler again if construction could not get one.
			if(networkEventhandler == null)
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnterStageNormalEvent>(eProtocolCode.ENTER_STAGE_NORMAL_REQ);

			// A handler of the wrong type casts to null and the next line throws.
			EnterStageNormalEvent EventHandler = networkEventhandler as EnterStageNormalEvent;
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
			// The array reference is passed through; null is not checked here.
			request.applyEnchantedEffects = this.applyEnchantedEffects;
		}

		/// <summary>
		/// 받은 후 호출.
		/// </summary>
		/// <param name="result"></param>
		/// <param name="response"></param>
		protected override void Complete(int result, Response response)
		{
			// Errors leave stageCode as it was sent.
			if (result != 0)
			{
				Error(result, response);
				return;
			}

			if (null == response)
				return;

			// Both stay 0 unless the returned stage code is valid.
			int actNumber = 0;
			int stageNumber = 0;
			// Replaces the request's stage code with the one the server returns, which affects
			// later sends from this instance.
			stageCode = response.stageCode;
			// Looks up only valid codes; the row returned by GetData is used without a null check.
			if(PelveBex.EvilOfDarkness.Define.GeneralTypeCode.IsValid(stageCode))
			{
				GameDatascript.Stage stageInformation = EodGameDatascriptManager.Get.StageTable.GetData(stageCode);
				actNumber = stageInformation.actNumber;
				stageNumber = stageInformation.stageNumberInAct;
			}
			StringBuilder LogString = new StringBuilder();
			
			LogString.AppendLine("[ Response ] : Success");
			LogString.AppendLine("********** 스테이지 진입 **********");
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
			// Only the invalid stage code is listed; other codes fall through.
			switch (result)
			{
				//		에러 메시지
				case (int)eResultCode.RESULT_ERROR_ENTER_STAGE_NORMAL_INVALID_STAGE:

					break;
			}
		}
		#endregion ===== Method =====

		#endregion ======== Protected ========
	}
}
