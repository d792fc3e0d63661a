/*
 * Builds a guild coin log record with the change amount, the total after the change, and gain and
 * spend route codes on top of the common log header.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Log
{
public static class GuildCoinLog
{
	public const Common.Define.eProtocolCode	ProtocolCode	= Common.Define.eProtocolCode.GuildCoinLog;
	public const short	Version	= 1;

	public sealed class Request : Common.ProtocolLogRequest
	{
		/// <summary>
		/// The amount is an int with no sign rule here, so whether a spend is logged as negative is
		/// up to the caller.
		/// </summary>
		public int					amount;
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
