/*
 * Sends a test cheat request that applies a set of servant entries to one character and keeps the
 * servant list the server returns. Callers add entries with SetServant and choose setupType.
 * Transfer sends every stored Servant, with setupType narrowed to an sbyte. Complete saves
 * response.servants in NowServants and formats the code, level and experience of each non-null
 * entry.
 */
using System.Text;
using System.Linq;
using System.Collections.Generic;
using static PelveBex.EvilOfDarkness.Define.Character.Servant;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupServant;


namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventCheatSetupServant : NetworkEvent<Request, Response>
    {
		// === Field ===
		public ulong characterID;
		public SetupType setupType;

		/// <summary>
		/// Keyed by typeCode, so a second Servant with the same code replaces the first. Only the
		/// last one per code reaches the request.
		/// </summary>
		public Dictionary<int, Servant> servants = new Dictionary<int, Servant>();


		// === Constructor ===
		public NetworkEventCheatSetupServant(IEodTestBase testObject) : base(testObject)
		{
			Clear();
			this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupServantEvent>(eProtocolCode.CS_TEST_CHEAT_SETUP_SERVANT);
		}


		// === Property : Get & Set ===
		public Servant[] NowServants { get { return this.nowServants; } }
		/// <summary>
		/// Left unchanged after a non-None result or a null response, because Complete returns
		/// before assigning it.
		/// </summary>
		private Servant[] nowServants;


		// === Method : Action ===
		public void SetServant(Servant servant)
		{
			// Reads servant.typeCode, so a null argument throws NullReferenceException.
			this.servants[servant.typeCode] = servant;
		}

		public Servant GetServant(int servantCode)
		{
			Servant rewardServant;
			// When the code is absent, TryGetValue sets the out value to its default, so the
			// method returns null.
			this.servants.TryGetValue(servantCode, out rewardServant);
			return rewardServant;
		}

		// === Method : Pure Virtual ===

		protected override void SetupTransfer()
		{
			if (this.networkEventhandler == null)
			{
				this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupServantEvent>(eProtocolCode.CS_TEST_CHEAT_SETUP_SERVANT);
			}

			// The = assignments replace earlier callbacks rather than adding to them.
			var handler = this.networkEventhandler as CheatSetupServantEvent;
			handler.OnTransfer = OnTransfer;
			handler.OnComplete = OnComplete;
		}

		protected override void Transfer(Request request)
		{
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = this.characterID;

			// Values go out in dictionary enumeration order, and an empty map sends an empty
			// array.
			request.servants = this.servants.Values.ToArray();
			request.setupType = (sbyte)setupType;
		}

		protected override void Complete(int result, Response response)
		{
			if (result != (int)eProtocolResult.None)
			{
				this.Error(result, response);
				return;
			}

			if (response == null)
			{
				return;
			}

			// 받은 정보 처리
			this.nowServants = response.servants;


			StringBuilder builder = new StringBuilder();
			builder.AppendLine("[ Response ] : Success");
			builder.AppendLine("********** 치트 : 조력자 강제 조정 **********");


			if (this.nowServants != null)
			{
				foreach (Servant item in this.nowServants)
				{
					// Null entries in the returned array are skipped instead of formatted.
					if (item == null)
						continue;

					var str = string.Format("[조력자 코드] : {0}    [레벨] : {1}   [경험치] : {2}", item.typeCode, item.level, item.experience);
					builder.AppendLine(str);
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
