/*
 * Builds a friendship point log record with the change amount, the total after the change, and
 * byte codes for the gain and spend routes, filled after the common header.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Log
{
public static class FriendshipPointLog
{
	public const Common.Define.eProtocolCode	ProtocolCode	= Common.Define.eProtocolCode.FriendshipPointLog;
	public const short	Version	= 1;

	public sealed class Request : Common.ProtocolLogRequest
	{
		public int					amount;
		public int					afterAmount;
		/// <summary>
		/// getRoute and consumeRoute are both byte codes sent side by side, and this class does not
		/// require exactly one of them to be set.
		/// </summary>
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
