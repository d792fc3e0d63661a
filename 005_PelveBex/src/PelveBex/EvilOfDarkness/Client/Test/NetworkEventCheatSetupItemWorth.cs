/*
 * Builds a test cheat request that sets currency amounts for one character. Callers fill the
 * worthes map through SetWorth or AddWorth. SetupTransfer binds the protocol handler's OnTransfer
 * and OnComplete to this object. Transfer then copies the authentication number, characterID and
 * one Worth per map entry into the request. Complete checks the result code and, on success,
 * formats the amounts that were sent.
 */
using System.Text;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupItemWorth;


namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventCheatSetupItemWorth : NetworkEvent<Request, Response>
    {
		// === Field ===
		public ulong characterID;

		/// <summary>
		/// Keyed by worth code, with the amount to request as the value. A repeated code overwrites
		/// the earlier amount, so the request carries at most one Worth per code.
		/// </summary>
		public Dictionary<int, int> worthes = new Dictionary<int, int>();


		// === Constructor ===
		public NetworkEventCheatSetupItemWorth(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
		public NetworkEventCheatSetupItemWorth(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
		public NetworkEventCheatSetupItemWorth(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
		public NetworkEventCheatSetupItemWorth(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
		public NetworkEventCheatSetupItemWorth(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
		public NetworkEventCheatSetupItemWorth(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
		public NetworkEventCheatSetupItemWorth(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
		public NetworkEventCheatSetupItemWorth(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			// Clear runs after index, key and transferCondition are assigned, and the handler
			// lookup comes after it. SetupTransfer repeats that lookup if it came back null.
			Clear();
			this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupItemWorthEvent>(eProtocolCode.CS_TEST_CHEAT_SETUP_ITEMWORTH);
		}


		// === Method : Action ===
		public void SetWorth(int worthCode, int amount)
		{
			// Stores the amount as given, with no range check, so zero or negative values are also
			// kept and sent. AddWorth behaves differently.
			this.worthes[worthCode] = amount;
		}

		public void AddWorth(int worthCode, int amount)
		{
			// Starts from the stored amount, or 0 when the code is absent, and writes the sum back
			// only when it is positive. With 5 stored, AddWorth(code, -3) stores 2, while
			// AddWorth(code, -5) sums to 0 and leaves the 5 in place.
			int total = this.GetWorth(worthCode);
			total += amount;
			if (total > 0)
			{
				this.worthes[worthCode] = total;
			}
		}

		public int GetWorth(int worthCode)
		{
			int worth;
			// A missing code reads as 0, which AddWorth uses as its starting total.
			return this.worthes.TryGetValue(worthCode, out worth) ? worth : 0;
		}

		// === Method : Pure Virtual ===

		protected override void SetupTransfer()
		{
			if (this.networkEventhandler == null)
			{
				this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupItemWorthEvent>(eProtocolCode.CS_TEST_CHEAT_SETUP_ITEMWORTH);
			}

			// If the handler is not a CheatSetupItemWorthEvent, the as cast gives null and the
			// next line throws NullReferenceException. Assigning with = replaces earlier
			// callbacks, so repeated setup does not stack them.
			var handler = this.networkEventhandler as CheatSetupItemWorthEvent;
			handler.OnTransfer = OnTransfer;
			handler.OnComplete = OnComplete;
		}

		protected override void Transfer(Request request)
		{
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = this.characterID;

			// Sized to the map's count, so the list never grows. Entries follow dictionary
			// enumeration order, and an empty map sends an empty array.
			List<Worth> worths = new List<Worth>(this.worthes.Count);
			foreach (var data in this.worthes)
			{
				var worth = new Worth();
				worth.worthCode = data.Key;
				worth.amount = data.Value;

				worths.Add(worth);
			}

			request.worthes = worths.ToArray();
		}

		protected override void Complete(int result, Response response)
		{
			// Any result other than None goes to Error and returns. A summary is built only for a
			// successful result with a non-null response.
			if (result != (int)eProtocolResult.None)
			{
				this.Error(result, response);
				return;
			}

			if (response == null)
			{
				return;
			}

			StringBuilder builder = new StringBuilder();
			builder.AppendLine("[ Response ] : Success");
			builder.AppendLine("********** 치트 : 재화 강제 조정 **********");

			if (this.worthes != null)
			{
				foreach(var data in this.worthes)
				{
					var worthID = data.Key;
					var amount = data.Value;
					builder.AppendLine(string.Format("[재화 코드] : {0} [수량] : {1}", worthID, amount));
				}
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
