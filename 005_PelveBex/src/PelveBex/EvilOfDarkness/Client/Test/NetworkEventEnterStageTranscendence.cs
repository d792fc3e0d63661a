/*
 * Drives one transcendence-stage entry request in the test client through an
 * EnterStageTranscendenceEvent handler fetched for eProtocolCode.DarkWorldTranscendenceWorld.
 * SetupTransfer wires the handler's OnTransfer and OnComplete to this object, and Transfer fills
 * the request from characterID and stageCode. On a zero result with a response, Complete reads
 * nothing from the reply beyond the null check. It looks up the caller's stageCode in the
 * transcendent stage table to get the stage's number within its act.
 */
using System.Text;

using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnterStageTranscendence;

//=================================================================================================
namespace PelveBex.EvilOfDarkness.Client.Test
{
    /// <summary>
    /// 초월 스테이지 진입
    /// </summary>
    public sealed class NetworkEventEnterStageTranscendence : NetworkEvent<Request, Response>
	{
		//-------------------------------------------------------------------------------------------------
		public ulong characterID;

		public int stageCode;

		public int[] applyEnchantedEffects;

		public int[] applyServants;

		/// <summary>
		/// The stage's number within its act, taken from TranscendentStageTable and exposed as
		/// StageLevel; it is left unchanged on failure or on an invalid stageCode.
		/// </summary>
		int stageLevel;

		/// <summary>
		/// The shorter constructors all forward to the four-argument one, which uses -1,
		/// string.Empty and null for whatever is not given.
		/// </summary>
		public NetworkEventEnterStageTranscendence(IEodTestBase testObject)
			: this(testObject, -1, string.Empty, null)
		{ }

		public NetworkEventEnterStageTranscendence(IEodTestBase testObject, int index)
			: this(testObject, index, string.Empty, null)
		{ }

		public NetworkEventEnterStageTranscendence(IEodTestBase testObject, string key)
			: this(testObject, -1, key, null)
		{ }

		public NetworkEventEnterStageTranscendence(IEodTestBase testObject, ConditionCallback transferCondition)
			: this(testObject, -1, string.Empty, transferCondition)
		{ }

		public NetworkEventEnterStageTranscendence(IEodTestBase testObject, int index, string key)
			: this(testObject, index, key, null)
		{ }

		public NetworkEventEnterStageTranscendence(IEodTestBase testObject, int index, ConditionCallback transferCondition)
			: this(testObject, index, string.Empty, transferCondition)
		{ }

		public NetworkEventEnterStageTranscendence(IEodTestBase testObject, string key, ConditionCallback transferCondition)
			: this(testObject, -1, key, transferCondition)
		{ }

		public NetworkEventEnterStageTranscendence(IEodTestBase testObject, int index,
            string key, ConditionCallback transferCondition)
			: base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			Clear();

			// The handler is fetched up front, and SetupTransfer repeats the fetch only when this
			// left it null.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnterStageTranscendenceEvent>(
				eProtocolCode.DarkWorldTranscendenceWorld);
		}

		public int StageLevel { get { return this.stageLevel; } }

    	//-------------------------------------------------------------------------------------------------
		protected override void SetupTransfer()
		{
			// The fallback fetch means the callback assignment below targets the current handler
			// even if construction got none.
			if (networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnterStageTranscendenceEvent>(
					eProtocolCode.DarkWorldTranscendenceWorld);
			}

			EnterStageTranscendenceEvent eventHandler = networkEventhandler as EnterStageTranscendenceEvent;

			// Plain assignment replaces earlier callbacks, so only the event set up last receives
			// the handler's transfer and completion calls.
			eventHandler.OnTransfer = OnTransfer;
			eventHandler.OnComplete = OnComplete;
		}

    	//-------------------------------------------------------------------------------------------------
		protected override void Transfer(Request request)
		{
            // The inherited authentication number travels with the character and stage that the
            // caller set before sending.
            request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;
			request.stageCode = this.stageCode;

        }

    	//-------------------------------------------------------------------------------------------------
		protected override void Complete(int result, Response response)
		{
			// A nonzero result is handed to Error, and nothing on the object changes.
			if (result != 0)
			{
				Error(result, response);
				return;
			}

			if (response == null)
			{
				return;
			}

            // The lookup is keyed by the stageCode this object sent, because the response does not
            // overwrite it here; an invalid code skips the lookup and keeps the old stageLevel.
            if(GeneralTypeCode.IsValid(stageCode) == true)
            {
                GameDatascript.TranscendentStage TStage = EodGameDatascriptManager.Get.TranscendentStageTable.GetData(stageCode);
                stageLevel = TStage.stageNumberInAct;
            }

			StringBuilder sb = new StringBuilder();
			{
				sb.AppendLine("[ Response ] : Success");
				sb.AppendLine("********** 초월 스테이지 진입 **********");
				sb.AppendLine("스테이지 코드 번호 : " + this.stageCode);
                sb.AppendLine("난이도 : " + stageLevel);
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
