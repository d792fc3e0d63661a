/*
 * Sends an avatar item purchase request for a test step and keeps the purchased item code. The
 * constructors chain to the four-argument one, which fetches the BuyAvatarItem handler.
 * SetupTransfer rebinds that handler's callbacks to this instance, and Transfer copies the
 * authentication number, characterID and avatarItemCode into the request. On success, Complete
 * overwrites avatarItemCode with the code the server returns, so after a run the field reflects
 * the response rather than the value that was set.
 */
using static PelveBex.EvilOfDarkness.Protocol.Game.BuyAvatarItem;
using System;
using System.Text;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventBuyAvatarItem : NetworkEvent<Request, Response>
	{
		public UInt64 characterID;
		/// <summary>
		/// Transfer reads this as the item to buy. It is then replaced by the response's code on
		/// success, or by the request's code on result 2123.
		/// </summary>
		public int avatarItemCode;

		public NetworkEventBuyAvatarItem(IEodTestBase testObject)
			: this(testObject, -1, string.Empty, null)
		{
		}

		public NetworkEventBuyAvatarItem(IEodTestBase testObject, Int32 index)
			: this(testObject, index, string.Empty, null)
		{
		}

		public NetworkEventBuyAvatarItem(IEodTestBase testObject, string key)
			: this(testObject, -1, key, null)
		{
		}

		public NetworkEventBuyAvatarItem(IEodTestBase testObject, ConditionCallback transferCondition)
			: this(testObject, -1, string.Empty, transferCondition)
		{
		}

		public NetworkEventBuyAvatarItem(IEodTestBase testObject, Int32 index, string key)
			: this(testObject, index, key, null)
		{
		}

		public NetworkEventBuyAvatarItem(IEodTestBase testObject, Int32 index, ConditionCallback transferCondition)
			: this(testObject, index, string.Empty, transferCondition)
		{
		}

		public NetworkEventBuyAvatarItem(IEodTestBase testObject, string key, ConditionCallback transferCondition)
			: this(testObject, -1, key, transferCondition)
		{
		}

		public NetworkEventBuyAvatarItem(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
			: base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			Clear();

			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<BuyAvatarItemEvent>(Protocol.Common.Define.eProtocolCode.BuyAvatarItem);
		}

		protected override void SetupTransfer()
		{
			if (networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<BuyAvatarItemEvent>(Protocol.Common.Define.eProtocolCode.BuyAvatarItem);
			}

			BuyAvatarItemEvent eventHandler = (networkEventhandler as BuyAvatarItemEvent);
			eventHandler.OnTransfer = OnTransfer;
			eventHandler.OnComplete = OnComplete;
		}

		protected override void Transfer(Request request)
		{
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;
			request.avatarItemCode = avatarItemCode;
		}

		protected override void Complete(int result, Response response)
		{
			// Any nonzero result is routed to Error before the response is read.
			if (result != 0)
			{
				Error(result, response);
				return;
			}

			if (response != null)
			{
				avatarItemCode = response.avatarItemCode;

				StringBuilder sb = new StringBuilder();
				sb.AppendLine("[ Response ] : Success");
				sb.AppendLine("********** 구매한 아바타 아이템 **********");
				sb.AppendLine("[아바타 아이템 코드] : " + avatarItemCode);
			}
		}

		protected override void Error(int result, Response response)
		{
			switch (result)
			{
				case 2123:
						// For result 2123, the object returned by the BuyAvatarItem lookup is
						// treated as the Request, and its avatarItemCode is copied back into the
						// field.
						var request = EodNetworkManager.Get.GetEventHandlerTest<Request>(Protocol.Common.Define.eProtocolCode.BuyAvatarItem);
						avatarItemCode = request.avatarItemCode;
						break;
			}
		}
	}
}
