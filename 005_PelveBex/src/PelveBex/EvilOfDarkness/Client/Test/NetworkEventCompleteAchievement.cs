/*
 * Marks an achievement of one character as complete and keeps the achievement the server sends
 * back. The constructors all reach the four-argument one, which sets the base index, key and
 * transfer condition, calls Clear, and looks up the handler for CompleteAchievement_Request.
 * SetupTransfer wires this object's callbacks into that handler, and Transfer fills in the
 * authentication number, characterID and achievementCode. On success with a non-null response,
 * Complete stores response.achievement, exposes it through RecievedAchievement, and builds a
 * description from the achievement table.
 */
using System.Text;
using UnityEngine;
using static PelveBex.EvilOfDarkness.Protocol.Game.CompleteAchievement;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventCompleteAchievement : NetworkEvent<Request, Response>
    {
		/// <summary>
		/// 캐릭터 아이디
		/// </summary>
		public ulong characterID;

		/// <summary>
		/// 대상 업적코드
		/// </summary>
		public int achievementCode;

		/// <summary>
		/// 받은 업적을 보관한다
		/// </summary>
		private Protocol.Common.Data.Achievement recievedAchievement;

		/// <summary>
		/// Uses index -1, an empty key and no transfer condition; the other short overloads default
		/// only their missing arguments.
		/// </summary>
		public NetworkEventCompleteAchievement(IEodTestBase testObject)
			: this(testObject, -1, string.Empty, null)
		{
		}

		public NetworkEventCompleteAchievement(IEodTestBase testObject, int index)
			: this(testObject, index, string.Empty, null)
		{
		}

		public NetworkEventCompleteAchievement(IEodTestBase testObject, string key)
			: this(testObject, -1, key, null)
		{
		}

		public NetworkEventCompleteAchievement(IEodTestBase testObject, ConditionCallback transferCondition)
			: this(testObject, -1, string.Empty, transferCondition)
		{
		}

		public NetworkEventCompleteAchievement(IEodTestBase testObject, int index, string key)
			: this(testObject, index, key, null)
		{
		}

		public NetworkEventCompleteAchievement(IEodTestBase testObject, int index, ConditionCallback transferCondition)
			: this(testObject, index, string.Empty, transferCondition)
		{
		}

		public NetworkEventCompleteAchievement(IEodTestBase testObject, string key, ConditionCallback transferCondition)
			: this(testObject, -1, key, transferCondition)
		{
		}

		public NetworkEventCompleteAchievement(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
			: base(testObject)
		{
			// 변수 초기화
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			// Clear is called between the base-field assignments and the handler lookup.
			Clear();

			// 이벤트 핸들러 셋팅
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CompleteAchievementEvent>(Protocol.Common.Define.eProtocolCode.CompleteAchievement_Request);
		}

		/// <summary>
		/// 받은 업적
		/// </summary>
		public Protocol.Common.Data.Achievement RecievedAchievement { get { return recievedAchievement; } }

		protected override void SetupTransfer()
		{
			// 이벤트 핸들러가 없다면 다시 잡아준다
			if (networkEventhandler == null)
			{
				// Looks the handler up again if the constructor's attempt produced null.
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CompleteAchievementEvent>(Protocol.Common.Define.eProtocolCode.CompleteAchievement_Request);
			}

			// The `as` cast must succeed, because on a null result the callback assignment below
			// throws.
			var handler = networkEventhandler as CompleteAchievementEvent;
			handler.OnTransfer = OnTransfer;
			handler.OnComplete = OnComplete;

		}

		protected override void Transfer(Request request)
		{
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;
			// achievementCode and characterID have to be set on this object first; any field left
			// unset is sent as zero.
			request.achievementCode = achievementCode;
		}

		protected override void Complete(int result, Response response)
		{
			// Failures go to Error and return, so recievedAchievement keeps whatever it held
			// before.
			if (result != (int)Protocol.Common.Define.eProtocolErr.Success)
			{
				Error(result, response);
				return;
			}

			if (response == null)
				return;

			// 받은 업적을 갱신한다
			recievedAchievement = response.achievement;

			// 정상 처리 로그 출력
			var sb = new StringBuilder();
			sb.AppendLine("[ Response ] : Success");
			sb.AppendLine("********** 업적 완료 **********");
			// The check is needed because the response can hold no achievement, and the table
			// lookup and format would then dereference null.
			if (recievedAchievement != null)
			{
				// The table entry is found by the achievement's typeCode and supplies the three
				// category fields used in the text.
				var gd = EodGameDatascriptManager.Get.AchievementTable.GetData(recievedAchievement.typeCode);
				// state is stored as a number and cast to eAchievementState so that its enum name
				// appears in the text; record is written as it was received.
				string logText =
					string.Format(
								"[업적 코드] : {0}   [상태] : {1}    [기록] : {2}    [분류 - 상] : {3}    [분류 - 중] : {4}    [분류 - 하] : {5}",
								recievedAchievement.typeCode,
								(eAchievementState)recievedAchievement.state,
								recievedAchievement.record,
								gd.missionType,
								gd.subMissionType,
								gd.clearType);
				sb.AppendLine(logText);
			}
		}

		protected override void Error(int result, Response response)
		{
			switch ((Protocol.Common.Define.eProtocolErr)result)
			{
			}
		}
    }
}
