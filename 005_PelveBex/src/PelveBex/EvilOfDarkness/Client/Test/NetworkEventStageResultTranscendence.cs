/*
 * Sends one stage-result request with a character ID, a stage code and a client-chosen outcome,
 * and turns the reply into text covering equipment, currency and guardian-stone rewards.
 * Construction stores index, key and transfer condition, calls Clear, and fetches the handler for
 * GAME_STAGE_RESULT_TRANSCENDENCE. SetupTransfer attaches OnTransfer and OnComplete to that
 * handler, which later calls Transfer to fill the request and Complete to read the reply.
 * characterID, stageCode and result must be set before Transfer runs.
 */
namespace PelveBex.EvilOfDarkness.Client.Test
{
	using System;
	using System.Text;

	using static PelveBex.EvilOfDarkness.Define.Stage;
	using PelveBex.EvilOfDarkness.Protocol.Common.Data;
	using static PelveBex.EvilOfDarkness.Protocol.Game.StageResultTranscendence;

	public sealed class NetworkEventStageResultTranscendence : NetworkEvent<Request, Response>
	{
		public UInt64 characterID;
		public Int32 stageCode;
		/// <summary>
		/// The outcome to send, which is narrowed to a signed byte on the wire.
		/// </summary>
		public eResult result;

		/// <summary>
		/// All shorter overloads chain to the last one, defaulting the index to -1, the key to
		/// string.Empty and the condition to null.
		/// </summary>
		public NetworkEventStageResultTranscendence(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
		public NetworkEventStageResultTranscendence(IEodTestBase testObject, Int32 index) : this(testObject, index, string.Empty, null) { }
		public NetworkEventStageResultTranscendence(IEodTestBase testObject, String key) : this(testObject, -1, key, null) { }
		public NetworkEventStageResultTranscendence(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
		public NetworkEventStageResultTranscendence(IEodTestBase testObject, Int32 index, String key) : this(testObject, index, key, null) { }
		public NetworkEventStageResultTranscendence(IEodTestBase testObject, Int32 index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
		public NetworkEventStageResultTranscendence(IEodTestBase testObject, String key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
		public NetworkEventStageResultTranscendence(IEodTestBase testObject, Int32 index, String key, ConditionCallback transferCondition)
			: base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			this.Clear();

			this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<StageResultTranscendenceEvent>(Protocol.Common.Define.eProtocolCode.GAME_STAGE_RESULT_TRANSCENDENCE);
		}

		#region Event Function

		protected override void SetupTransfer()
		{
			// A null handler left by the constructor is looked up again, so the callbacks are
			// never attached to nothing.
			if (this.networkEventhandler == null)
			{
				this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<StageResultTranscendenceEvent>(Protocol.Common.Define.eProtocolCode.GAME_STAGE_RESULT_TRANSCENDENCE);
			}

			// If the handler under this code is not a StageResultTranscendenceEvent, as returns
			// null and the callback assignment throws.
			StageResultTranscendenceEvent _networkEventhandler = this.networkEventhandler as StageResultTranscendenceEvent;

			_networkEventhandler.OnTransfer = this.OnTransfer;
			_networkEventhandler.OnComplete = this.OnComplete;
		}

		override protected void Transfer(Request request)
		{
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = this.characterID;
			request.stageCode = this.stageCode;
			// In an unchecked context the sbyte cast keeps only the low 8 bits, so the enum's
			// underlying value must lie in -128..127 to arrive unchanged; 130, for example, would
			// be sent as -126.
			request.stageResult = (sbyte)this.result;
		}

		override protected void Complete(Int32 result, Response response)
		{
			// A nonzero code is handed to Error and the response is not read, and a null response
			// on code 0 also returns early.
			if (result != 0)
			{
				this.Error(result, response);
				return;
			}

			if (response == null) return;

			StringBuilder _builder = new StringBuilder();

			_builder.AppendLine("[ Response ] : Success");
			_builder.AppendLine("********** 초월 스테이지 결과 수신 **********");

			// Casting resultType back to eResult prints the member name, or the number if it
			// matches no member.
			_builder.AppendLine("결과 : " + (eResult)response.resultType);
			_builder.AppendLine("완료 등급 : " + response.clearGrade);
			_builder.AppendLine("경험치 : " + response.experience);

			_builder.Remove(0, _builder.Length);
			_builder.AppendLine("[보상 아이템 목록 - 장비 아이템]");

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

			_builder.Remove(0, _builder.Length);
			_builder.AppendLine("[보상 아이템 목록 - 수호석 아이템]");

			// Guardian-stone rewards appear only in this reply type. As with the other lists, null
			// is skipped and an empty list yields just the heading.
			if (response.rewardGuardianStones != null)
			{
				foreach (GuardianStone _guardianStone in response.rewardGuardianStones)
				{
					_builder.AppendLine("[GuardianStoneCode] : " + _guardianStone.typeCode + " [EquipSlot] : " + _guardianStone.equipSlotIndex + " [Level] : " + _guardianStone.level);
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
