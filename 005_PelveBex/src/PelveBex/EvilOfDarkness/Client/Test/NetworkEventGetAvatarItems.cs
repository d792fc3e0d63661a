/*
 * Requests the list of avatar items a character owns, in the test client, through a
 * GetAvatarItemsEvent handler fetched for eProtocolCode.DarkWorldGetAvatarItem. SetupTransfer
 * wires the handler's callbacks to this object, and Transfer sends characterID with the inherited
 * authentication number. On success, Complete walks response.avatarItems and formats each item's
 * code and equip type as text. No item data is stored on the object.
 */
using System.Text;

using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetAvatarItems;

//=================================================================================================
namespace PelveBex.EvilOfDarkness.Client.Test
{
	/// <summary>
	/// 보유한 아바타 아이템 목록
	/// </summary>
	public sealed class NetworkEventGetAvatarItems : NetworkEvent<Request, Response>
	{
		//-------------------------------------------------------------------------------------------------
		public ulong characterID;

		/// <summary>
		/// The shorter constructors forward to the four-argument one, with -1 for index,
		/// string.Empty for key and null for the condition when these are left out.
		/// </summary>
		public NetworkEventGetAvatarItems(IEodTestBase testObject)
			: this(testObject, -1, string.Empty, null)
		{ }

		public NetworkEventGetAvatarItems(IEodTestBase testObject, int index)
			: this(testObject, index, string.Empty, null)
		{ }

		public NetworkEventGetAvatarItems(IEodTestBase testObject, string key)
			: this(testObject, -1, key, null)
		{ }

		public NetworkEventGetAvatarItems(IEodTestBase testObject, ConditionCallback transferCondition)
			: this(testObject, -1, string.Empty, transferCondition)
		{ }

		public NetworkEventGetAvatarItems(IEodTestBase testObject, int index, string key)
			: this(testObject, index, key, null)
		{ }

		public NetworkEventGetAvatarItems(IEodTestBase testObject, int index, ConditionCallback transferCondition)
			: this(testObject, index, string.Empty, transferCondition)
		{ }

		public NetworkEventGetAvatarItems(IEodTestBase testObject, string key, ConditionCallback transferCondition)
			: this(testObject, -1, key, transferCondition)
		{ }

		public NetworkEventGetAvatarItems(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
			: base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			Clear();

			// The handler is fetched once up front, and SetupTransfer retries only if it is null.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetAvatarItemsEvent>(eProtocolCode.DarkWorldGetAvatarItem);
		}

    	//-------------------------------------------------------------------------------------------------
		protected override void SetupTransfer()
		{
			// The retry lets the callback wiring below run against a handler obtained late.
			if (networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetAvatarItemsEvent>(eProtocolCode.DarkWorldGetAvatarItem);
			}

			GetAvatarItemsEvent eventHandler = networkEventhandler as GetAvatarItemsEvent;

			// The callbacks are overwritten rather than combined, so the most recently set-up
			// event receives the reply.
			eventHandler.OnTransfer = OnTransfer;
			eventHandler.OnComplete = OnComplete;
		}

    	//-------------------------------------------------------------------------------------------------
		protected override void Transfer(Request request)
		{
			// Only the character and the authentication number are sent, because the list is read
			// for the character as a whole.
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;
		}

    	//-------------------------------------------------------------------------------------------------
		protected override void Complete(int result, Response response)
		{
			// A nonzero result goes to Error, and the item list is never read.
			if (result != 0)
			{
				Error(result, response);
				return;
			}

			if (response == null)
			{
				return;
			}

			StringBuilder sb = new StringBuilder();
			{
				sb.AppendLine("[ Response ] : Success");
				sb.AppendLine("********** 보유한 아바타 아이템 목록 **********");
				// Each returned AvatarItem adds one line with its code and equip type, so an empty
				// list leaves only the two header lines.
				foreach (AvatarItem info in response.avatarItems)
				{
					sb.AppendLine("[아바타 아이템 코드] : " + info.avatarItemCode + "  [장착부위] : " + info.equipType);
				}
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
