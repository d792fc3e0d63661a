/*
 * Builds an achievement log record from the common log header and two flags, clear and reward
 * taken, set through base constructor chaining.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Log
{
public static class AchievementLog
{
	public const Common.Define.eProtocolCode	ProtocolCode	= Common.Define.eProtocolCode.AchievementLog;
	public const short	Version	= 1;

	public sealed class Request : Common.ProtocolLogRequest
	{
		public bool					isClear;
		public bool					getReward;

		public Request()
		{
		}

		public Request(
				ulong userId, ulong characterId, int characterLevel, int generalTypeCode,
				bool isClear, bool getReward)
		: base(userId, characterId, characterLevel, generalTypeCode)
		{
			this.isClear			= isClear;
			this.getReward			= getReward;
		}
	}
}
}
