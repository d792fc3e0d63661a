/*
 * Builds a log record for changes to the admission count: the amount, the total after the change,
 * and byte codes for how the admission was gained or spent, filled after the common log header.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Log
{
public static class AdmissionLog
{
	public const Common.Define.eProtocolCode	ProtocolCode			= Common.Define.eProtocolCode.AdmissionLog;
	public const short	Version	= 1;

	public sealed class Request : Common.ProtocolLogRequest
	{
		public int					amount;
		/// <summary>
		/// afterAmount is passed in as given, not computed here from amount.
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
