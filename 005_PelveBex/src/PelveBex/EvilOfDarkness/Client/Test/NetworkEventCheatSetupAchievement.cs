/*
 * Sends a cheat request that sets one achievement's grade, state and record for a character, and
 * keeps the achievement the server returns. There is a single constructor, which leaves index at
 * -1 and key and condition unset. Transfer converts the enum fields to the request's numeric
 * types: groupHigh and groupMid become int and state becomes sbyte.
 */
using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupAchievement;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using System;
using System.Text;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventCheatSetupAchievement : NetworkEvent<Request, Response>
	{
		public UInt64 characterID;
		public eAchievementGroupHigh groupHigh;
		public eAchievementGroupMid groupMid;
		public int groupLow;
		public int grade;
		public eAchievementState state;
		public Int64 record;

		private Achievement receivedAchievement;

		public NetworkEventCheatSetupAchievement(IEodTestBase testObject) : base(testObject)
		{
			Clear();

			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupAchievementEvent>(Protocol.Common.Define.eProtocolCode.CheatSetupAchievement);
		}

		public Achievement RecievedAchievement => receivedAchievement;

		protected override void SetupTransfer()
		{
			if (networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupAchievementEvent>(Protocol.Common.Define.eProtocolCode.CheatSetupAchievement);
			}

			CheatSetupAchievementEvent eventHandler = (networkEventhandler as CheatSetupAchievementEvent);
            eventHandler.OnTransfer = OnTransfer;
			eventHandler.OnComplete = OnComplete;
        }

		protected override void Transfer(Request request)
		{
			// A null request is left untouched instead of throwing.
			if (request == null)
				return;

			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;

			request.groupHigh = (int)groupHigh;
			request.groupMid = (int)groupMid;
			request.groupLow = groupLow;

			request.setupGrade = grade;
			// State values must fall within sbyte's range of -128 to 127 to arrive unchanged.
			request.setupState = (sbyte)state;
			request.setupRecord = record;
		}


		protected override void Complete(int result, Response response)
		{
			if (result != 0)
			{
				Error(result, response);
				return;
			}

			if (response == null)
				return;

			// The achievement is stored even when it is null, so RecievedAchievement can return
			// null after a success.
			receivedAchievement = response.achievement;

			StringBuilder sb = new StringBuilder();
			sb.AppendLine("[ Response ] : Success");
			sb.AppendLine("********** 치트 기능 : 업적 설정 변경 **********");

			if (receivedAchievement != null)
			{
				sb.AppendLine("[업적 코드] : " + receivedAchievement.typeCode);
				// state is cast back to eAchievementState only for the summary text.
				sb.AppendLine("[업적 상태] : " + (eAchievementState)receivedAchievement.state);
				sb.AppendLine("[현재 기록] : " + receivedAchievement.record);
			}
		}

		protected override void Error(int result, Response response)
		{
			switch (result)
			{
			}
		}
	}
}
