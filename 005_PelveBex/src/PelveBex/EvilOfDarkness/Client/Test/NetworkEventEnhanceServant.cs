using System.Text;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnhanceServant;
using Request		= PelveBex.EvilOfDarkness.Protocol.Game.EnhanceServant.Request;
using Response		= PelveBex.EvilOfDarkness.Protocol.Game.EnhanceServant.Response;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	/// <summary>
	/// Test-side request that spends an experience item on a helper character and keeps the
	/// resulting helper and consumed amount.
	/// </summary>
	public sealed class NetworkEventEnhanceServant : NetworkEvent<Request, Response>
	{
		#region ********    Public   ********

		#region ********    Variables   ********

		//	Request parameters
		public ulong characterID;
		public int servantCode;
		/// <summary>
		/// Worth is sent as a reference, so changing it after Transfer runs also changes the
		/// request that was filled.
		/// </summary>
		public Worth usingExperienceItem;

		//		Response parameters
		private Servant servant;
		/// <summary>
		/// Stays at its previous value until a successful reply arrives; error replies never update
		/// it.
		/// </summary>
		public Servant Servant { get { return servant; } }
		private Worth consumedExperienceItem;
		/// <summary>
		/// Like Servant, only set by a successful, non-null response.
		/// </summary>
		public Worth ConsumedExperienceItem { get { return consumedExperienceItem; } }
		#endregion ===== Variables =====

		#region ********    Method   ********

		/// <summary>
		/// default 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		public NetworkEventEnhanceServant(IEodTestBase testObject) :
			this(testObject, -1, string.Empty, null) {}

		/// <summary>
		/// index 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		public NetworkEventEnhanceServant(IEodTestBase testObject, int index) :
			this(testObject, index, string.Empty, null) {}

		/// <summary>
		/// key 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="key"></param>
		public NetworkEventEnhanceServant(IEodTestBase testObject, string key) :
			this(testObject, -1, key, null) {}

		/// <summary>
		/// 조건(test.cs에서 설정 가능) 추가 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnhanceServant(IEodTestBase testObject, NetworkEvent<Request, Response>.ConditionCallback transferCondition) :
			this(testObject, -1, string.Empty, transferCondition) {}

		/// <summary>
		/// index, key 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		/// <param name="key"></param>
		public NetworkEventEnhanceServant(IEodTestBase testObject, int index, string key) :
			this(testObject, index, key, null) {}

		/// <summary>
		/// index, 조건 추가 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnhanceServant(IEodTestBase testObject, int index, NetworkEvent<Request, Response>.ConditionCallback transferCondition) :
			this(testObject, index, string.Empty, transferCondition) {}

		/// <summary>
		/// key, 조건 추가 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="key"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnhanceServant(IEodTestBase testObject, string key, NetworkEvent<Request, Response>.ConditionCallback transferCondition) :
			this(testObject, -1, key, transferCondition) {}

		/// <summary>
		/// 원형 생성자.
		/// </summary>
		/// <param name="testObject"></param>
		/// <param name="index"></param>
		/// <param name="key"></param>
		/// <param name="transferCondition"></param>
		public NetworkEventEnhanceServant(IEodTestBase testObject, int index, string key, NetworkEvent<Request, Response>.ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			// Clear runs after the identity fields are assigned, so it cannot undo them.
			Clear();

			// May return null here; SetupTransfer fetches again in that case.
			this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnhanceServantEvent>(eProtocolCode.ENHANCE_SERVANT_REQ);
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
			// Fetches the handler again if it was not available during construction.
			if(networkEventhandler == null)
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnhanceServantEvent>(eProtocolCode.ENHANCE_SERVANT_REQ);

			// A handler of any other type gives null, and the callback assignments then throw.
			EnhanceServantEvent EventHandler = networkEventhandler as EnhanceServantEvent;
			// Reassigned on every setup, so the handler reports to the most recently set up event.
			EventHandler.OnTransfer = OnTransfer;
			EventHandler.OnComplete = OnComplete;
		}

		/// <summary>
		/// 전송
		/// </summary>
		/// <param name="request"></param>
		protected override void Transfer(Request request)
		{
			// Same field order as the other requests: authentication, then character, then the
			// payload.
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = this.characterID;
			request.servantCode = this.servantCode;
			request.usingExperienceItem = this.usingExperienceItem;
		}
		/// <summary>
		/// 받은 후 호출.
		/// </summary>
		/// <param name="result"></param>
		/// <param name="response"></param>
		protected override void Complete(int result, Response response)
		{
			// Nonzero results go to Error before any response field is read, so stored data keeps
			// its old values.
			if (result != 0)
			{
				Error(result, response);
				return;
			}

			if (null == response)
				return;

			// Stored before the summary so that callers can read them even if the summary fails.
			servant = response.servant;
			consumedExperienceItem = response.consumedExperienceItem;
			
			StringBuilder LogString = new StringBuilder();

			LogString.AppendLine("[ Response ] : Success");
			LogString.AppendLine("********** 조력자 경험치 증가 **********");
			// Either part of the response may be null; each line is added only when its data is
			// present.
			if(servant != null)
				LogString.AppendLine(string.Format(
					"[조력자 코드] : {0}  [조력자 등급] : {1}  [레벨] : {2}  [경험치] : {3}  [장착 슬롯] : {4}",
					servant.typeCode, servant.grade, servant.level, servant.experience, servant.equipSlotIndex)
					);
			if(consumedExperienceItem != null)
				LogString.AppendLine(string.Format(
					"[소모한 재화 코드] : {0}  [소모량] : {1}",
					consumedExperienceItem.worthCode, consumedExperienceItem.amount)
					);
		}

		/// <summary>
		/// 받은 후 에러 발생시 호출.
		/// </summary>
		/// <param name="result"></param>
		/// <param name="response"></param>
		protected override void Error(int result, Response response)
		{
			// No result codes are handled yet, so every error passes silently.
			switch (result)
			{
				//		에러 메시지
			}
			
		}
		#endregion ===== Method =====

		#endregion ======== Protected ========
	}
}
