/*
 * Builds a gem log record with the same shape as the other currency logs: amount, total after the
 * change, and gain and spend route codes.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Log
{
public static class GemLog
{
	public const Common.Define.eProtocolCode	ProtocolCode	= Common.Define.eProtocolCode.GemLog;
	public const short	Version	= 1;

	public sealed class Request : Common.ProtocolLogRequest
	{
		public int					amount;
		/// <summary>
		/// The total after the change is taken from the caller, so the receiver gets whatever
		/// figure the caller computed.
		/// </summary>
		public int					afterAmount;
		public byte					getRoute;
		public byte					consumeRoute;

		public Request()
		{
		}

		public Request(
				ulong userId, ulong characterId, int characterLevel, int generalTypeCode,
				int amount, int afterAmount, byte getRoute, byte consumeRoute)
		: base(userId, characterId, characterLevel, generalTypeCode)
		{
			this.amount				= amount;
			this.afterAmount		= afterAmount;
			this.getRoute			= getRoute;
			this.consumeRoute		= consumeRoute;
		}
	}
}
}
