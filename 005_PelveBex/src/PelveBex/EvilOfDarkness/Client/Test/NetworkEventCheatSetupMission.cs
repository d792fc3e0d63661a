/*
 * Sends a test cheat request that sets one character's mission to a chosen state and record, then
 * keeps the mission the server returns. The caller fills characterID, missionCode, state and
 * record after construction. SetupTransfer binds the handler's callbacks to this object, and
 * Transfer copies those fields into the request. Complete stores response.mission in
 * ReceivedMission and formats its code, state and record.
 */
using System.Text;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupMission;


namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventCheatSetupMission : NetworkEvent<Request, Response>
    {
		// === Field ===
		public ulong characterID;

		public int missionCode;
		public eMissionState state;
		public long record;


		// === Constructor ===
		public NetworkEventCheatSetupMission(IEodTestBase testObject) : base(testObject)
		{
			Clear();
			this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupMissionEvent>(eProtocolCode.CS_TEST_CHEAT_SETUP_MISSION);
		}


		// === Property : Get & Set ===
		public Mission ReceivedMission { get { return this.receivedMission; } }
		/// <summary>
		/// Keeps its previous value when the result is not None or the response is null, because
		/// Complete returns before assigning it. It is null until the first successful reply.
		/// </summary>
		private Mission receivedMission;


		// === Method : Pure Virtual ===

		protected override void SetupTransfer()
		{
			if (this.networkEventhandler == null)
			{
				this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupMissionEvent>(eProtocolCode.CS_TEST_CHEAT_SETUP_MISSION);
			}

			// The = assignments replace any callbacks set earlier, so calling SetupTransfer again
			// leaves exactly one binding each.
			var handler = this.networkEventhandler as CheatSetupMissionEvent;
			handler.OnTransfer = OnTransfer;
			handler.OnComplete = OnComplete;
		}

		protected override void Transfer(Request request)
		{
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = this.characterID;

			request.missionCode = this.missionCode;
			// The request carries the state as an sbyte, so the enum is narrowed here.
			request.setupState = (sbyte)this.state;
			request.setupRecord = this.record;
		}

		protected override void Complete(int result, Response response)
		{
			if (result != (int)eProtocolResult.None)
			{
				this.Error(result, response);
				return;
			}

			if (response == null)
			{
				return;
			}

			// 받은 정보 처리
			this.receivedMission = response.mission;


			StringBuilder builder = new StringBuilder();
			builder.AppendLine("[ Response ] : Success");
			builder.AppendLine("********** 치트 기능 : 미션 설정 **********");

			// response.mission can itself be null. In that case only the two header lines are
			// written.
			if (this.receivedMission != null)
			{
				builder.AppendLine("[미션 코드] : " + this.receivedMission.typeCode);
				builder.AppendLine("[미션 상태] : " + this.receivedMission.state);
				builder.AppendLine("[현재 기록] : " + this.receivedMission.record);
			}
		}

		protected override void Error(int result, Response response)
		{
			switch (result)
			{
				default:
					break;
			}
		}
	}
}
