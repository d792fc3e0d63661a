/*
 * Sends a guardian-stone enhancement request for a test harness and keeps the server's outcome on
 * the object. The caller sets characterID, guardianStoneCode and transcendenceStageCode, and
 * Transfer copies them into the Request together with the inherited authentication number. On
 * success, Complete stores the returned stone code and enhance level, and the level is read back
 * through EnhanceLevel.
 */
using System.Text;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnhanceGuardianStone;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	// 수호석 강화 
	public sealed class NetworkEventEnhanceGuardianStone : NetworkEvent<Request, Response>
	{
		public ulong			characterID; 					// 엘가든 캐릭터 고유 번호
		public int				guardianStoneCode; 				// 강화할 수호석 코드(강화 전에 장착되어 있는 수호석코드)
		public int              transcendenceStageCode;         // 초월 강화 타입

		private int enhanceLevel; // 강화 결과 수치 저장(수호석의 강화 단계, 수호석이 총 100단계 이므로 강화1단계 -> 101, 강화2단계 -> 102, 강화3단계 -> 103 )출력값(Server)

		/// <summary>
		/// Each shorter constructor forwards to the four-argument one, supplying -1 for index,
		/// string.Empty for key and null for transferCondition when they are missing.
		/// </summary>
		public NetworkEventEnhanceGuardianStone(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) {}
		public NetworkEventEnhanceGuardianStone(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) {}
		public NetworkEventEnhanceGuardianStone(IEodTestBase testObject, string key) : this(testObject, -1, key, null) {}
		public NetworkEventEnhanceGuardianStone(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) {}
		public NetworkEventEnhanceGuardianStone(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) {}
		public NetworkEventEnhanceGuardianStone(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) {}
		public NetworkEventEnhanceGuardianStone(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) {}
		public NetworkEventEnhanceGuardianStone(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();
			// The handler is fetched at construction, and SetupTransfer fetches it again only if
			// it is still null.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnhanceGuardianStoneEvent>(eProtocolCode.ENHANCE_GUARDIAN_STONE);
		}
		/// <summary>
		/// The value stays 0 until a successful response arrives, and it keeps its previous value
		/// after a failure or an empty response.
		/// </summary>
		public int EnhanceLevel { get { return enhanceLevel; } }
		protected override void SetupTransfer()
		{
			if(networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnhanceGuardianStoneEvent>(eProtocolCode.ENHANCE_GUARDIAN_STONE);
			}
			// If the stored handler is not an EnhanceGuardianStoneEvent, the as-cast gives null
			// and the next assignment throws.
			EnhanceGuardianStoneEvent handler = networkEventhandler as EnhanceGuardianStoneEvent;
			// Plain assignment replaces whatever callbacks the handler held with this object's
			// inherited OnTransfer and OnComplete.
			handler.OnTransfer = new global::NetworkEvent<Request, Response>.CallbackTransfer(OnTransfer);
			handler.OnComplete = new global::NetworkEvent<Request, Response>.CallbackComplete(OnComplete);
		}
		
		// 전송 ---------------------------------------------------------------------------
		protected override void Transfer(Request request)
		{
			request.authenticationNumber	= authenticationNumber;
			request.characterId				= characterID; 			
			request.guardianStoneCode				= guardianStoneCode; 	
			// transcendenceStageCode is sent as set by the caller, and Complete never changes it.
			request.transcendenceStageCode  = transcendenceStageCode;
		}
		// ---------------------------------------------------------------------------------
		protected override void Complete(int result, Response response)
		{
			// 실패
			if(result != 0)
			{
				Error(result, response);
				return;
			}
			// 실패
			if(response == null)
			{
				// A zero result with no response body leaves both guardianStoneCode and
				// enhanceLevel as they were before the call.
				return;
			}

			// 서버 응답에 따른 결과 설정
			guardianStoneCode			= response.targetGuardianStone;
			enhanceLevel				= response.enhanceLevel;

			// 디버그
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("[ Response ] : Success");
			sb.AppendLine("********** 수호석 강화 **********");
			sb.AppendLine(string.Format("[수호석 코드] : {0}    [강화단계] : {1}", guardianStoneCode, enhanceLevel));
		}
		// ---------------------------------------------------------------------------
		protected override void Error(int result, Response response)
		{
			// No result code has a case, so every failure leaves the stored code and level
			// untouched.
			switch((eResultCode)result)
			{

			}
		}
	}
}
