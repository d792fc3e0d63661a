/*
 * Sends a guild-skill enhancement request for one character in a test harness. The caller sets
 * characterID, SetupTransfer binds the protocol handler's callbacks to this object, Transfer
 * writes the character and the inherited authentication number into the Request, and Complete
 * sends non-zero results to Error. Nothing from the response is stored on this object.
 */
using System.Text;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnhanceGuildSkill;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	// 길드 스킬 강화(길드 레벨도 올릴 수 있음) 
	public sealed class NetworkEventEnhanceGuildSkill : NetworkEvent<Request, Response>
	{
		public ulong			characterID; 			// 엘가든 캐릭터 고유 번호

		/// <summary>
		/// Each shorter constructor forwards to the four-argument one, using -1 for index,
		/// string.Empty for key and null for transferCondition when they are not passed.
		/// </summary>
		public NetworkEventEnhanceGuildSkill(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) {}
		public NetworkEventEnhanceGuildSkill(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) {}
		public NetworkEventEnhanceGuildSkill(IEodTestBase testObject, string key) : this(testObject, -1, key, null) {}
		public NetworkEventEnhanceGuildSkill(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) {}
		public NetworkEventEnhanceGuildSkill(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) {}
		public NetworkEventEnhanceGuildSkill(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) {}
		public NetworkEventEnhanceGuildSkill(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) {}
		public NetworkEventEnhanceGuildSkill(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();
			// The handler is looked up once here, and SetupTransfer repeats the lookup only if it
			// is still null.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnhanceGuildSkillEvent>(eProtocolCode.ENHANCE_GUILD_SKILL);
		}

		protected override void SetupTransfer()
		{
			if(networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnhanceGuildSkillEvent>(eProtocolCode.ENHANCE_GUILD_SKILL);
			}
			// If the stored handler is not an EnhanceGuildSkillEvent, the as-cast yields null and
			// the following assignment throws a NullReferenceException.
			EnhanceGuildSkillEvent handler = networkEventhandler as EnhanceGuildSkillEvent;
			// Assigning with = discards any callbacks the handler already carried and routes both
			// of them to this instance.
			handler.OnTransfer = new global::NetworkEvent<Request, Response>.CallbackTransfer(OnTransfer);
			handler.OnComplete = new global::NetworkEvent<Request, Response>.CallbackComplete(OnComplete);
		}
		
		// 전송 ---------------------------------------------------------------------------
		protected override void Transfer(Request request)
		{
			request.authenticationNumber	= authenticationNumber;
			request.characterId				= characterID; 			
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
				// A zero result with a null response returns here, and since the response is not
				// read otherwise, both paths leave the object unchanged.
				return;
			}

			// 디버그
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("[ Response ] : Success");
			sb.AppendLine("********** 길드 스킬 강화 **********");
		}
		// ---------------------------------------------------------------------------
		protected override void Error(int result, Response response)
		{
			// No result code has a case, so every failure ends here with no effect on characterID.
			switch((eResultCode)result)
			{

			}
		}
	}
}
