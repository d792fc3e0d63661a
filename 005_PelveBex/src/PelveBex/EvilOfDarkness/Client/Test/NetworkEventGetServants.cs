/*
 * Runs one GAME_GetServants exchange for a test object and keeps the servant list from the last
 * successful reply. The constructor looks up the protocol's handler through EodNetworkManager.
 * SetupTransfer then points that handler's OnTransfer and OnComplete delegates at this object's
 * inherited callbacks, so the handler calls Transfer to fill the request and Complete when the
 * reply comes back. Complete hands nonzero results to Error; otherwise it stores the servants and
 * formats one line for each.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetServants;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventGetServants : NetworkEvent<Request, Response>
	{
		/// <summary>
		/// Transfer copies this into the request, so set it before the exchange runs; if it is left
		/// unset, the request asks for character 0.
		/// </summary>
		public ulong characterID = 0;
		/// <summary>
		/// Each shorter overload defaults index to -1, key to an empty string and the transfer
		/// condition to null.
		/// </summary>
		public NetworkEventGetServants(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
		public NetworkEventGetServants(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
		public NetworkEventGetServants(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
		public NetworkEventGetServants(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
		public NetworkEventGetServants(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
		public NetworkEventGetServants(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
		public NetworkEventGetServants(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
		public NetworkEventGetServants(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
		: base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			this.Clear();
			this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetServantsEvent>(eProtocolCode.GAME_GetServants);
		}

		private Servant[] servants;
		public Servant[] Servants { get { return servants; } }

		protected override void SetupTransfer()
		{
			// Looks the handler up again when the constructor's lookup returned null.
			if (this.networkEventhandler == null)
			{
				this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetServantsEvent>(eProtocolCode.GAME_GetServants);
			}

			GetServantsEvent eventHandler = this.networkEventhandler as GetServantsEvent;
			// Plain assignment replaces any delegates already on the handler. If the handler is
			// not a GetServantsEvent, the as cast gives null and this line throws.
			eventHandler.OnTransfer = this.OnTransfer;
			eventHandler.OnComplete = this.OnComplete;
		}

		protected override void Transfer(Request request)
		{
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = this.characterID;
		}

		protected override void Complete(int result, Response response)
		{
			// Any nonzero result counts as failure and leaves Servants as it was.
			if (result != 0)
			{
				this.Error(result, response);
				return;
			}

			if(response == null) return;

			// Servants stays null until a reply arrives with result 0 and a non-null response, and
			// each later success overwrites it.
			this.servants = response.servants;

			System.Text.StringBuilder strbuilder = new System.Text.StringBuilder();
			strbuilder.AppendLine("[ Response ] : Success");
			strbuilder.AppendLine("********** 조력자 목록 **********");
			if (this.servants != null)
			{
				foreach(Servant servant in response.servants) {
                    // Null entries are skipped, so an array of three with one null formats two
                    // lines.
                    if(servant == null) {
                        continue;
                    }
                    string strTemp = string.Format(
                        "[조력자 코드] : {0}  [장착 위치] : {1}  [레벨] : {2}   [경험치] : {3}",
                        servant.typeCode,
                        servant.equipSlotIndex,
                        servant.level,
                        servant.experience);
                    strbuilder.AppendLine(strTemp);
                }
			}
		}

		protected override void Error(int result, Response response)
		{
			int error = result;
		}
	}
}
