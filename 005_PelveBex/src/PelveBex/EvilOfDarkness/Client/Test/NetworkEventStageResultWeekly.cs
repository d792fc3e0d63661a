/*
 * Sends one stage-result request with a character ID, a stage code and an outcome, and formats the
 * reply's grade, experience, equipment and currency rewards. The constructor saves index, key and
 * transfer condition, calls Clear, and obtains the handler for GAME_STAGE_RESULT_WEEKLY.
 * SetupTransfer points that handler's OnTransfer and OnComplete at this object. Transfer then
 * builds the request from the public fields, and Complete handles the reply. The fields have to be
 * assigned before Transfer is invoked.
 */
namespace PelveBex.EvilOfDarkness.Client.Test
{
	using System;
	using System.Text;

	using static PelveBex.EvilOfDarkness.Define.Stage;
	using PelveBex.EvilOfDarkness.Protocol.Common.Data;
	using static PelveBex.EvilOfDarkness.Protocol.Game.StageResultWeekly;

	public sealed class NetworkEventStageResultWeekly : NetworkEvent<Request, Response>
	{
		public UInt64 characterID;
		public Int32 stageCode;
		/// <summary>
		/// The outcome to send, which reaches the request as an sbyte.
		/// </summary>
		public eResult result;

		/// <summary>
		/// Overloads fill unspecified arguments with -1, string.Empty or null and delegate to the
		/// full constructor.
		/// </summary>
		public NetworkEventStageResultWeekly(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
		public NetworkEventStageResultWeekly(IEodTestBase testObject, Int32 index) : this(testObject, index, string.Empty, null) { }
		public NetworkEventStageResultWeekly(IEodTestBase testObject, String key) : this(testObject, -1, key, null) { }
		public NetworkEventStageResultWeekly(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
		public NetworkEventStageResultWeekly(IEodTestBase testObject, Int32 index, String key) : this(testObject, index, key, null) { }
		public NetworkEventStageResultWeekly(IEodTestBase testObject, Int32 index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
		public NetworkEventStageResultWeekly(IEodTestBase testObject, String key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
		public NetworkEventStageResultWeekly(IEodTestBase testObject, Int32 index, String key, ConditionCallback transferCondition)
			: base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			this.Clear();

			this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<StageResultWeeklyEvent>(Protocol.Common.Define.eProtocolCode.GAME_STAGE_RESULT_WEEKLY);
		}

		#region Event Function

		protected override void SetupTransfer()
		{
			// This repeats the lookup when the constructor obtained no handler, so the callbacks
			// below have a target.
			if (this.networkEventhandler == null)
			{
				this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<StageResultWeeklyEvent>(Protocol.Common.Define.eProtocolCode.GAME_STAGE_RESULT_WEEKLY);
			}

			// The as cast requires the handler registered for this code to be a
			// StageResultWeeklyEvent, otherwise the assignments below dereference null.
			StageResultWeeklyEvent _networkEventhandler = this.networkEventhandler as StageResultWeeklyEvent;

			_networkEventhandler.OnTransfer = this.OnTransfer;
			_networkEventhandler.OnComplete = this.OnComplete;
		}

		override protected void Transfer(Request request)
		{
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = this.characterID;
			request.stageCode = this.stageCode;
			// The narrowing cast keeps the low 8 bits in an unchecked context, so only enum values
			// from -128 to 127 are carried intact.
			request.stageResult = (sbyte)this.result;
		}

		override protected void Complete(Int32 result, Response response)
		{
			// Success is exactly 0. Other codes go to Error, and a null response after success is
			// ignored.
			if (result != 0)
			{
				this.Error(result, response);
				return;
			}

			if (response == null) return;

			StringBuilder _builder = new StringBuilder();

			_builder.AppendLine("[ Response ] : Success");
			_builder.AppendLine("********** 요일 스테이지 결과 수신 **********");

			// resultType is turned back into eResult so the line shows a name rather than a raw
			// number, when a matching member exists.
			_builder.AppendLine("결과 : " + (eResult)response.resultType);
			_builder.AppendLine("완료 등급 : " + response.clearGrade);
			_builder.AppendLine("경험치 : " + response.experience);

			_builder.Remove(0, _builder.Length);
			_builder.AppendLine("[보상 아이템 목록 - 장비 아이템]");

			// Reward lists are optional: null skips the loop, and empty leaves only the heading
			// line.
			if (response.rewardEquipments != null)
			{
				foreach (EquipmentItem _equipmentItem in response.rewardEquipments)
				{
					_builder.AppendLine("[ItemID] : " + _equipmentItem.itemId + " [ItemCode] : " + _equipmentItem.itemCode);
				}
			}

			_builder.Remove(0, _builder.Length);
			_builder.AppendLine("[보상 아이템 목록 - 재화 아이템]");

			if (response.rewardWorthes != null)
			{
				foreach (Worth _worth in response.rewardWorthes)
				{
					_builder.AppendLine("[ItemCode] : " + _worth.worthCode + " [Amount] : " + _worth.amount);
				}
			}
		}
		protected override void Error(Int32 result, Response response)
		{
			switch (result)
			{

			}
		}

		#endregion // Event Function
	}
}
