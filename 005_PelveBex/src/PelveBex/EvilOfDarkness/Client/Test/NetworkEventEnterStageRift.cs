/*
 * Drives one rift-stage entry request in the test client: the caller sets characterID and
 * stageCode, and the inherited NetworkEvent flow sends them through an EnterStageRiftEvent handler
 * fetched for eProtocolCode.DarkWorldRift. SetupTransfer wires that handler's OnTransfer and
 * OnComplete to this object, and Transfer copies the fields into the request. On success, Complete
 * takes the server's stage code and wave number and looks up the stage's wave level in the rift
 * stage table. The results stay on this object and are read through the public fields and
 * TargetWaveLevel.
 */
using System.Text;

using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnterStageRift;

//=================================================================================================
namespace PelveBex.EvilOfDarkness.Client.Test
{
	/// <summary>
	/// 균열 스테이지 진입
	/// </summary>
	public sealed class NetworkEventEnterStageRift : NetworkEvent<Request, Response>
	{
		//-------------------------------------------------------------------------------------------------
		public ulong characterID;

		public int stageCode;

		public int[] applyEnchantedEffects;

		public int[] applyServants;

		/// <summary>
		/// Set only by Complete, from a successful, non-null response, and kept there for the
		/// result request.
		/// </summary>
		public uint waveAuthNumber;
		/// <summary>
		/// Wave level of the current stageCode's row in RiftStageTable; it keeps its previous value
		/// when the returned code fails GeneralTypeCode.IsValid.
		/// </summary>
		int targetWaveLevel;

		/// <summary>
		/// Every shorter constructor forwards to the four-argument one, filling the gaps with -1
		/// for index, string.Empty for key and null for transferCondition; for example, (test, "k")
		/// yields index -1, key "k" and no condition.
		/// </summary>
		public NetworkEventEnterStageRift(IEodTestBase testObject)
			: this(testObject, -1, string.Empty, null)
		{ }

		public NetworkEventEnterStageRift(IEodTestBase testObject, int index)
			: this(testObject, index, string.Empty, null)
		{ }

		public NetworkEventEnterStageRift(IEodTestBase testObject, string key)
			: this(testObject, -1, key, null)
		{ }

		public NetworkEventEnterStageRift(IEodTestBase testObject, ConditionCallback transferCondition)
			: this(testObject, -1, string.Empty, transferCondition)
		{ }

		public NetworkEventEnterStageRift(IEodTestBase testObject, int index, string key)
			: this(testObject, index, key, null)
		{ }

		public NetworkEventEnterStageRift(IEodTestBase testObject, int index, ConditionCallback transferCondition)
			: this(testObject, index, string.Empty, transferCondition)
		{ }

		public NetworkEventEnterStageRift(IEodTestBase testObject, string key, ConditionCallback transferCondition)
			: this(testObject, -1, key, transferCondition)
		{ }

		public NetworkEventEnterStageRift(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
			: base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			Clear();

			// The handler is fetched once here, and SetupTransfer fetches it again only if it is
			// still null.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnterStageRiftEvent>(eProtocolCode.DarkWorldRift);
		}

		public int TargetWaveLevel { get { return this.targetWaveLevel; } }

    	//-------------------------------------------------------------------------------------------------
		protected override void SetupTransfer()
		{
			// Re-fetching covers a handler that was null at construction, so the callbacks below
			// are set on the current handler.
			if (networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnterStageRiftEvent>(eProtocolCode.DarkWorldRift);
			}

			EnterStageRiftEvent eventHandler = networkEventhandler as EnterStageRiftEvent;

			// The callbacks are assigned, not added, so the handler reports to whichever event ran
			// SetupTransfer last.
			eventHandler.OnTransfer = OnTransfer;
			eventHandler.OnComplete = OnComplete;
		}

    	//-------------------------------------------------------------------------------------------------
		protected override void Transfer(Request request)
		{
			// The stage sent is whatever stageCode holds now, and after an earlier success that is
			// the server's value, not the one first set.
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;
			request.stageCode = this.stageCode;
		}

    	//-------------------------------------------------------------------------------------------------
		protected override void Complete(int result, Response response)
		{
			// A nonzero result goes to Error and leaves stageCode, waveAuthNumber and
			// targetWaveLevel as they were; a null response below also changes nothing.
			if (result != 0)
			{
				Error(result, response);
				return;
			}

			if (response == null)
			{
				return;
			}

			// The stage code the server returns replaces the requested one, so later reads see the
			// server's value. The wave number it hands out is kept for the result request.
			this.stageCode = response.stageCode;
			this.waveAuthNumber = response.waveAuthNumber;

			// Only a code that passes IsValid is looked up, so targetWaveLevel follows the stage
			// the server returned rather than the one requested.
			if(GeneralTypeCode.IsValid(stageCode) == true)
			{
				GameDatascript.RiftStage stage = EodGameDatascriptManager.Get.RiftStageTable.GetData(stageCode);
				targetWaveLevel = stage.waveNumberLv;
			}

			StringBuilder sb = new StringBuilder();
			{
				sb.AppendLine("[ Response ] : Success");
				sb.AppendLine("********** 균열 스테이지 진입 **********");
				sb.AppendLine("스테이지 코드 번호 : " + this.stageCode);
				sb.AppendLine("웨이브 단계 : " + stageCode);
			}
		}

    	//-------------------------------------------------------------------------------------------------
		protected override void Error(int result, Response response)
		{
			switch (result)
			{
				default:
				{
				}
				break;
			}
		}
	}
}
