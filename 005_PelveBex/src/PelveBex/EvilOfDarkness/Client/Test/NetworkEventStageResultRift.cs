/*
 * Sends one stage-result request carrying a character ID, stage grade and wave authentication
 * number, then formats the server's reply into text. The constructor stores index, key and
 * transfer condition, calls Clear, and looks up the handler registered for GAME_STAGE_RESULT_RIFT.
 * SetupTransfer hooks this object's OnTransfer and OnComplete into that handler. The handler then
 * drives Transfer to fill the request and Complete to read the reply. The public fields must be
 * set before Transfer runs, because they are read only at that moment.
 */
namespace PelveBex.EvilOfDarkness.Client.Test
{
	using System;
	using System.Text;
	using System.Collections.Generic;

	using UnityEngine;


	using static PelveBex.EvilOfDarkness.Define.Stage;
	using PelveBex.EvilOfDarkness.Protocol.Common.Data;
	using static PelveBex.EvilOfDarkness.Protocol.Game.StageResultRift;

	public sealed class NetworkEventStageResultRift : NetworkEvent<Request, Response>
	{
		/// <summary>
		/// Inputs that Transfer copies into the request, so set them before the exchange starts.
		/// </summary>
		public UInt64 characterID;
		public Int32 stageGrade;
		public UInt32 waveAuthNumber;

		private eResult result;

		public eResult Result { get { return this.result; } }

		/// <summary>
		/// Each shorter constructor forwards to the four-argument one, using -1 for a missing
		/// index, string.Empty for a missing key and null for a missing transfer condition.
		/// </summary>
		public NetworkEventStageResultRift(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
		public NetworkEventStageResultRift(IEodTestBase testObject, Int32 index) : this(testObject, index, string.Empty, null) { }
		public NetworkEventStageResultRift(IEodTestBase testObject, String key) : this(testObject, -1, key, null) { }
		public NetworkEventStageResultRift(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
		public NetworkEventStageResultRift(IEodTestBase testObject, Int32 index, String key) : this(testObject, index, key, null) { }
		public NetworkEventStageResultRift(IEodTestBase testObject, Int32 index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
		public NetworkEventStageResultRift(IEodTestBase testObject, String key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
		public NetworkEventStageResultRift(IEodTestBase testObject, Int32 index, String key, ConditionCallback transferCondition)
			: base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			this.Clear();

			this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<StageResultRiftEvent>(Protocol.Common.Define.eProtocolCode.GAME_STAGE_RESULT_RIFT);
		}

		#region Event Function

		protected override void SetupTransfer()
		{
			// The constructor's lookup can have left the handler null, so it is fetched again here
			// before the callbacks are attached.
			if (this.networkEventhandler == null)
			{
				this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<StageResultRiftEvent>(Protocol.Common.Define.eProtocolCode.GAME_STAGE_RESULT_RIFT);
			}

			// The as cast gives null unless the handler registered under this protocol code really
			// is a StageResultRiftEvent, and the next assignment would then throw.
			StageResultRiftEvent _networkEventhandler = this.networkEventhandler as StageResultRiftEvent;

			_networkEventhandler.OnTransfer = this.OnTransfer;
			_networkEventhandler.OnComplete = this.OnComplete;
		}

		override protected void Transfer(Request request)
		{
			// authenticationNumber is inherited from the base class, while the other three values
			// come from this class's public fields.
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = this.characterID;
			request.stageGrade = this.stageGrade;

			request.waveAuthNumber = this.waveAuthNumber;
		}

		override protected void Complete(Int32 result, Response response)
		{
			// Only 0 counts as success: any other code goes to Error and returns before the
			// response is touched.
			if (result != 0)
			{
				this.Error(result, response);
				return;
			}

			// A success code with a null response ends quietly, with nothing formatted.
			if (response == null) return;

			StringBuilder _builder = new StringBuilder();

			_builder.AppendLine("[ Response ] : Success");
			_builder.AppendLine("********** 균열 스테이지 결과 수신 **********");

			// The raw resultType is cast back to eResult so the text shows the member name, or the
			// bare number when no member matches.
			_builder.AppendLine("결과 : " + (eResult)response.resultType);
			_builder.AppendLine("완료 등급 : " + response.clearGrade);
			_builder.AppendLine("경험치 : " + response.experience);

			_builder.Remove(0, _builder.Length);
			_builder.AppendLine("[보상 아이템 목록 - 장비 아이템]");

			// A null reward list is skipped, and an empty one adds only its heading.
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
