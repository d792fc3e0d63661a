/*
 * Requests that a servant be summoned for a character by servant code, and keeps the servant
 * returned on success. The constructor records index, key and transfer condition, calls Clear, and
 * fetches the handler for GAME_SUMMON_SERVANT. SetupTransfer binds OnTransfer and OnComplete on
 * that handler to this object. Transfer fills the request, and Complete stores the reply's servant
 * so other code can read it through SummonServant afterwards.
 */
namespace PelveBex.EvilOfDarkness.Client.Test
{
	using System;
	using System.Text;

	using UnityEngine;


	using PelveBex.EvilOfDarkness.Protocol.Common.Data;
	using static PelveBex.EvilOfDarkness.Protocol.Game.SummonServant;

	public sealed class NetworkEventSummonServant : NetworkEvent<Request, Response>
	{
		public UInt64 characterID;
		public Int32 servantCode;

		/// <summary>
		/// Set only by a successful Complete with a non-null response; errors and null replies
		/// leave any earlier value in place.
		/// </summary>
		private Servant summonServant;

		public Servant SummonServant { get { return this.summonServant; } }

		/// <summary>
		/// Every shorter constructor forwards to the full one, with -1, string.Empty and null
		/// standing for the omitted index, key and condition.
		/// </summary>
		public NetworkEventSummonServant(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
		public NetworkEventSummonServant(IEodTestBase testObject, Int32 index) : this(testObject, index, string.Empty, null) { }
		public NetworkEventSummonServant(IEodTestBase testObject, String key) : this(testObject, -1, key, null) { }
		public NetworkEventSummonServant(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
		public NetworkEventSummonServant(IEodTestBase testObject, Int32 index, String key) : this(testObject, index, key, null) { }
		public NetworkEventSummonServant(IEodTestBase testObject, Int32 index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
		public NetworkEventSummonServant(IEodTestBase testObject, String key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
		public NetworkEventSummonServant(IEodTestBase testObject, Int32 index, String key, ConditionCallback transferCondition)
			: base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			this.Clear();

			this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<SummonServantEvent>(Protocol.Common.Define.eProtocolCode.GAME_SUMMON_SERVANT);
		}

		#region Event Function

		protected override void SetupTransfer()
		{
			// The handler is fetched again if the constructor's lookup produced null.
			if (this.networkEventhandler == null)
			{
				this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<SummonServantEvent>(Protocol.Common.Define.eProtocolCode.GAME_SUMMON_SERVANT);
			}

			// A handler of any other type makes as return null, and the next line would then
			// throw.
			SummonServantEvent _networkEventhandler = this.networkEventhandler as SummonServantEvent;

			_networkEventhandler.OnTransfer = this.OnTransfer;
			_networkEventhandler.OnComplete = this.OnComplete;
		}

		override protected void Transfer(Request request)
		{
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = this.characterID;
			request.servantCode = this.servantCode;
		}

		override protected void Complete(Int32 result, Response response)
		{
			// Only code 0 proceeds; anything else goes to Error without touching summonServant.
			if (result != 0)
			{
				this.Error(result, response);
				return;
			}

			if (response == null) return;

			// Stored before formatting, so the property holds the servant even if building the
			// text fails.
			this.summonServant = response.summonedServant;

			StringBuilder _builder = new StringBuilder();

			_builder.AppendLine("[ Response ] : Success");
			_builder.AppendLine("********** 조력자 소환 **********");

			// The five arguments fill placeholders {0} to {4} in order, and they are read from the
			// stored servant, so a reply whose summonedServant is null throws here.
			_builder.AppendLine(String.Format("[조력자 코드] : {0}  [조력자 등급] : {1}  [레벨] : {2}  [경험치] : {3}  [장착 슬롯] : {4}",
			                                        this.summonServant.typeCode, this.summonServant.grade,
			                                        this.summonServant.level, this.summonServant.experience, this.summonServant.equipSlotIndex));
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
