/*
 * Sends a request to banish one guild member during a test step. The constructors chain to the
 * four-argument one, which stores index, key and condition and fetches the BanishGuildMember
 * handler. SetupTransfer rebinds that handler's callbacks to this instance, and Transfer fills the
 * request with the authentication number, characterID and targetGuildMemberID. Both ids must be
 * set before Test runs, because Transfer reads them when the handler asks for the request.
 */
using static PelveBex.EvilOfDarkness.Protocol.Game.BanishGuildMember;
using System;
using System.Text;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventBanishGuildMember : NetworkEvent<Request, Response>
	{
		public UInt64 characterID;
		/// <summary>
		/// Id of the member to remove; it is copied into request.guildMemberId and echoed in the
		/// success summary.
		/// </summary>
		public UInt64 targetGuildMemberID;

		public NetworkEventBanishGuildMember(IEodTestBase testObject)
			: this(testObject, -1, string.Empty, null)
		{
		}

		public NetworkEventBanishGuildMember(IEodTestBase testObject, Int32 index)
			: this(testObject, index, string.Empty, null)
		{
		}

		public NetworkEventBanishGuildMember(IEodTestBase testObject, string key)
			: this(testObject, -1, key, null)
		{
		}

		public NetworkEventBanishGuildMember(IEodTestBase testObject, ConditionCallback transferCondition)
			: this(testObject, -1, string.Empty, transferCondition)
		{
		}

		public NetworkEventBanishGuildMember(IEodTestBase testObject, Int32 index, string key)
			: this(testObject, index, key, null)
		{
		}

		public NetworkEventBanishGuildMember(IEodTestBase testObject, Int32 index, ConditionCallback transferCondition)
			: this(testObject, index, string.Empty, transferCondition)
		{
		}

		public NetworkEventBanishGuildMember(IEodTestBase testObject, string key, ConditionCallback transferCondition)
			: this(testObject, -1, key, transferCondition)
		{
		}

		public NetworkEventBanishGuildMember(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
			: base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			// Called before the handler lookup, while networkEventhandler is still null.
			Clear();

			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<BanishGuildMemberEvent>(Protocol.Common.Define.eProtocolCode.BanishGuildMember);
		}

		protected override void SetupTransfer()
		{
			if (networkEventhandler == null)
			{
				// Retries the lookup if the constructor got null back.
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<BanishGuildMemberEvent>(Protocol.Common.Define.eProtocolCode.BanishGuildMember);
			}

			BanishGuildMemberEvent eventHandler = (networkEventhandler as BanishGuildMemberEvent);
			eventHandler.OnTransfer = OnTransfer;
			eventHandler.OnComplete = OnComplete;
		}

		protected override void Transfer(Request request)
		{
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;
			request.guildMemberId = targetGuildMemberID;
		}

		protected override void Complete(int result, Response response)
		{
			// A nonzero result goes to Error and skips the success summary. A null response on
			// success does nothing.
			if (result != 0)
			{
				Error(result, response);
				return;
			}

			if (response != null)
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendLine("[ Response ] : Success");
				sb.AppendLine("********** 길드 멤버 추방 **********");
				sb.AppendLine("[대상] : " + targetGuildMemberID);
			}
		}

		protected override void Error(int result, Response response)
		{
			switch (result)
			{
				case 5104:
						break;
			}
		}
	}
}
