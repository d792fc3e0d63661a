/*
 * Builds a billing log record from the purchase's package, order, billing, product and token
 * strings, plus a market type and a state, both narrowed from enums to sbyte.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Log
{
public static class BillingLog
{
	public const Common.Define.eProtocolCode ProtocolCode	= Common.Define.eProtocolCode.BillingLog;
	public const short	Version			= 1;

	public sealed class Request : Common.ProtocolLogRequest
	{
		public string						packageName;
		public string						orderNumber;
		public string						billingId;
		public string						productId;
		public string						purchaseToken;
		public int							productCode;
		public sbyte						state;
		/// <summary>
		/// -1 stays only on the parameterless path; the constructor with arguments always writes
		/// the cast market type.
		/// </summary>
		public sbyte						marketType				= -1;

		public Request()
		{
		}

		public Request(
				ulong userId,
				ulong characterId,
				int characterLevel,
				int productCode,
				eMarketType marketType,
				string packageName,
				string orderNumber,
				string billingId,
				string productId,
				string purchaseToken,
				eBillingState state)
		: base(userId, characterId, characterLevel, productCode)
		{
			this.marketType			= (sbyte)marketType;
			this.packageName		= packageName;
			this.orderNumber		= orderNumber;
			this.billingId			= billingId;
			this.productId			= productId;
			this.purchaseToken		= purchaseToken;
			this.state				= (sbyte)state;
		}
	}
}
}
