/*
 * Runs one skill-point purchase call in a client test and reacts to the server's answer. The
 * constructors store the index, key and optional transfer condition, then look up the handler
 * registered for the purchase response code. SetupTransfer points that handler back at this
 * object, Transfer fills the outgoing request from the public fields, and Complete sends a failed
 * result to Error or builds a success summary from the response.
 */
using System.Text;
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;



namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventBuySkillPoint : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint.Response>
	{
		/// <summary>
		/// The character the purchase is for; Transfer copies it into the request unchanged, so set
		/// it before the call goes out.
		/// </summary>
		public ulong characterID;
		/// <summary>
		/// Number of points to buy. Transfer narrows it to short, so in an unchecked context values
		/// outside -32768..32767 wrap: 70000 is sent as 4464.
		/// </summary>
		public int buySkillPoint;

		/// <summary>
		/// Like every shorter overload here, this forwards to the four-argument constructor, using
		/// -1 for index, an empty key and a null transfer condition for whatever it leaves out.
		/// </summary>
		public NetworkEventBuySkillPoint(global::IEodTestBase testObject) : this(testObject, -1, string.Empty, null)
		{
		}
		public NetworkEventBuySkillPoint(global::IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null)
		{
		}
		public NetworkEventBuySkillPoint(global::IEodTestBase testObject, string key) : this(testObject, -1, key, null)
		{
		}
		public NetworkEventBuySkillPoint(global::IEodTestBase testObject, NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint.Response>.ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition)
		{
		}
		public NetworkEventBuySkillPoint(global::IEodTestBase testObject, int index, string key) : this(testObject, index, key, null)
		{
		}
		public NetworkEventBuySkillPoint(global::IEodTestBase testObject, int index, NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint.Response>.ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition)
		{
		}
		public NetworkEventBuySkillPoint(global::IEodTestBase testObject, string key, NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint.Response>.ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition)
		{
		}
		public NetworkEventBuySkillPoint(global::IEodTestBase testObject, int index, string key, NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint.Response>.ConditionCallback transferCondition) : base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;
			Clear();
			// The handler is fetched by response code here, and SetupTransfer fetches it again if
			// this lookup returned null.
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<global::BuySkillPointEvent>(eProtocolCode.ResponseBuySkillPoint);
		}

		protected override void SetupTransfer()
		{
			if (networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<global::BuySkillPointEvent>(eProtocolCode.ResponseBuySkillPoint);
			}
			var eventHandler = networkEventhandler as global::BuySkillPointEvent;
			// Gives the handler this instance's inherited OnTransfer and OnComplete, which ties
			// the shared handler to whichever event ran SetupTransfer last.
			eventHandler.OnTransfer = OnTransfer;
			eventHandler.OnComplete = OnComplete;
		}
		protected override void Transfer(PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint.Request request)
		{
			request.authenticationNumber = authenticationNumber;
			request.characterId = characterID;
			// The int amount is cast down to the request's short field, with the wrapping noted on
			// the field.
			request.skillPoint = (short)buySkillPoint;
		}
		protected override void Complete(int result, PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint.Response response)
		{
			// Any result other than success goes to Error and returns, so the summary below needs
			// both a success code and a non-null response.
			if (result != (int)eResultCode.R_SUCCESS)
			{
				Error(result, response);
				return;
			}
			if (response == null)
			{
				return;
			}

			var builder = new StringBuilder();
			builder.AppendLine("[ Response ] : Success");
			builder.AppendLine("********** 스킬 강화 포인트 구매 **********");

			builder.AppendLine("구매한 캐릭터 : " + characterID);
			// Total points bought and remaining paid currency both come from the server response,
			// not from the values sent.
			builder.AppendLine("구매한 스킬 포인트 총량 : " + response.skillPointByPurchased);
			builder.AppendLine("남은 결제 화폐 : " + response.moneyGameCash);

			return;
		}
		protected override void Error(int result, PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint.Response response)
		{
			// Every case ends in a plain break, so the two stone-shortage codes get the same
			// handling as any other failure code.
			switch (result)
			{
			case (int)eResultCode.R_FAIL_NOT_ENOUGH_STRENGTHEN_STONE :
			case (int)eResultCode.R_FAIL_NOT_ENOUGH_ENCHANT_STONE :
				break;
			default :
				break;
			}
		}
	}
}
