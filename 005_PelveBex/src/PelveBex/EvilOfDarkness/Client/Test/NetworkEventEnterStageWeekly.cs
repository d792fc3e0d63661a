/*
 * Drives one weekly-stage entry request in the test client through an EnterStageWeeklyEvent
 * handler fetched for eProtocolCode.DarkWorldWeeklyWorld. SetupTransfer wires the handler's
 * callbacks to this object, and Transfer sends characterID and stageCode with the inherited
 * authentication number. On a zero result with a response, Complete replaces stageCode with the
 * code the server returned.
 */
using System.Text;

using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnterStageWeekly;

//=================================================================================================
namespace PelveBex.EvilOfDarkness.Client.Test
{
	/// <summary>
	/// 요일 스테이지 진입
	/// </summary>
	public sealed class NetworkEventEnterStageWeekly : NetworkEvent<Request, Response>
	{
		//-------------------------------------------------------------------------------------------------
		public ulong characterID;

		public int stageCode;

		public int[] applyEnchantedEffects;

		/// <summary>
		/// Each shorter overload forwards to the four-argument constructor with -1 for index,
		/// string.Empty for key and null for the condition where they are omitted.
		/// </summary>
		public NetworkEventEnterStageWeekly(IEodTestBase testObject)
			: this(testObject, -1, string.Empty, null)
		{ }

		public NetworkEventEnterStageWeekly(IEodTestBase testObject, int index)
			: this(testObject, index, string.Empty, null)
		{ }

		public NetworkEventEnterStageWeekly(IEodTestBase testObject, string key)
			: this(testObject, -1, key, null)
		{ }

		public NetworkEventEnterStageWeekly(IEodTestBase testObject, ConditionCallback transferCondition)
			: this(testObject, -1, string.Empty, transferCondition)
		{ }

		public NetworkEventEnterStageWeekly(IEodTestBase testObject, int index, string key)
			: this(testObject, index, key, null)
		{ }

		public NetworkEventEnterStageWeekly(IEodTestBase testObject, int index, ConditionCallback transferCondition)
			: this(testObject, index, string.Empty, transferCondition)
		{ }

		public NetworkEventEnterStageWeekly(IEodTestBase testObject, string key, ConditionCallback transferCondition)
			: this(testObject, -1, key, transferCondition)
		{ }

		public NetworkEventEnterStageWeekly(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
			: base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			Clear();

			// The first fetch happens here, and SetupTransfer retries it only if the handler is
			// still null.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnterStageWeeklyEvent>(eProtocolCode.DarkWorldWeeklyWorld);
		}

    	//-------------------------------------------------------------------------------------------------
		protected override void SetupTransfer()
		{
			// The retry covers a handler that was unavailable at construction time.
			if (networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<EnterStageWeeklyEvent>(eProtocolCode.DarkWorldWeeklyWorld);
			}

			EnterStageWeeklyEvent eventHandler = networkEventhandler as EnterStageWeeklyEvent;

			// The handler's callbacks are overwritten, so this event receives its calls until
			// another event sets them.
			eventHandler.OnTransfer = OnTransfer;
			eventHandler.OnComplete = OnComplete;
		}

    	//-------------------------------------------------------------------------------------------------
		protected override void Transfer(Request request)
		{
			// The request carries the stageCode held at send time.
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;
			request.stageCode = this.stageCode;
		}

    	//-------------------------------------------------------------------------------------------------
		protected override void Complete(int result, Response response)
		{
			// A failing result goes to Error, and a null response returns early; in both cases
			// stageCode keeps the caller's value.
			if (result != 0)
			{
				Error(result, response);
				return;
			}

			if (response == null)
			{
				return;
			}

			// The server's code overwrites the requested one, so a later Transfer on this same
			// object sends the returned code.
			this.stageCode = response.stageCode;
			// The weekly table is consulted only for a code that passes GeneralTypeCode.IsValid.
			if (GeneralTypeCode.IsValid(stageCode) == true)
			{
                GameDatascript.WeeklyStage stage = EodGameDatascriptManager.Get.WeeklyStageTable.GetData(stageCode);
			}

			StringBuilder sb = new StringBuilder();
			{
				sb.AppendLine("[ Response ] : Success");
				sb.AppendLine("********** 요일 스테이지 진입 **********");
				sb.AppendLine("스테이지 코드 번호 : " + this.stageCode);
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
