/*
 * Sends an item-inventory extension request for one character in the test client, through an
 * ExtendItemInventoryEvent handler fetched for eProtocolCode.DarkWorldExtendItemInventory. Only
 * the inherited authentication number and characterID go into the request. Complete keeps no data
 * from the reply: a nonzero result goes to Error, and a success passes the null check and formats
 * a header.
 */
using System.Text;

using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.ExtendItemInventory;

//=================================================================================================
namespace PelveBex.EvilOfDarkness.Client.Test
{
	/// <summary>
	/// 아이템 인벤토리 확장
	/// </summary>
	public sealed class NetworkEventExtendItemInventory : NetworkEvent<Request, Response>
	{
		//-------------------------------------------------------------------------------------------------
		public ulong characterID;

		/// <summary>
		/// All shorter constructors forward here with -1 for index, string.Empty for key and null
		/// for transferCondition in place of omitted arguments.
		/// </summary>
		public NetworkEventExtendItemInventory(IEodTestBase testObject)
			: this(testObject, -1, string.Empty, null)
		{ }

		public NetworkEventExtendItemInventory(IEodTestBase testObject, int index)
			: this(testObject, index, string.Empty, null)
		{ }

		public NetworkEventExtendItemInventory(IEodTestBase testObject, string key)
			: this(testObject, -1, key, null)
		{ }

		public NetworkEventExtendItemInventory(IEodTestBase testObject, ConditionCallback transferCondition)
			: this(testObject, -1, string.Empty, transferCondition)
		{ }

		public NetworkEventExtendItemInventory(IEodTestBase testObject, int index, string key)
			: this(testObject, index, key, null)
		{ }

		public NetworkEventExtendItemInventory(IEodTestBase testObject, int index, ConditionCallback transferCondition)
			: this(testObject, index, string.Empty, transferCondition)
		{ }

		public NetworkEventExtendItemInventory(IEodTestBase testObject, string key, ConditionCallback transferCondition)
			: this(testObject, -1, key, transferCondition)
		{ }

		public NetworkEventExtendItemInventory(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
			: base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			Clear();

			// The handler is fetched at construction, and SetupTransfer fetches it again only when
			// it is null.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ExtendItemInventoryEvent>(eProtocolCode.DarkWorldExtendItemInventory);
		}

    	//-------------------------------------------------------------------------------------------------
		protected override void SetupTransfer()
		{
			// This second fetch lets setup proceed when no handler was available at construction.
			if (networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ExtendItemInventoryEvent>(eProtocolCode.DarkWorldExtendItemInventory);
			}

			ExtendItemInventoryEvent eventHandler = networkEventhandler as ExtendItemInventoryEvent;

			// Assigning the callbacks replaces any earlier ones, so this event gets the handler's
			// transfer and completion calls.
			eventHandler.OnTransfer = OnTransfer;
			eventHandler.OnComplete = OnComplete;
		}

    	//-------------------------------------------------------------------------------------------------
		protected override void Transfer(Request request)
		{
			// The request needs no stage or item data, only the authentication number and the
			// character.
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;
		}

    	//-------------------------------------------------------------------------------------------------
		protected override void Complete(int result, Response response)
		{
			// A nonzero result is passed to Error before the response is looked at.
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
				sb.AppendLine("**********  **********");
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
