/*
 * Builds a daily mission log record with clear, reward-taken and reset flags. The constructor
 * calls Set, which fills the common log header through the inherited four-argument Set before the
 * three flags, so one instance can be refilled.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Log
{
public static class DailyMissionLog
{
	public const Common.Define.eProtocolCode	ProtocolCode		= Common.Define.eProtocolCode.DailyMissionLog;
	public const short	Version	= 2;	// 일일 초기화 여부에 대한 로그를 추가하여 버전 업 했습니다

	public sealed class Request : Common.ProtocolLogRequest
	{
		public bool				isClear;
		public bool				getReward;
		public bool				isReset;

		public Request()
		{
		}

		public Request(
				ulong userId, ulong characterId, int characterLevel, int generalTypeCode,
				bool isClear, bool getReward, bool isReset)
		{
			Set(userId, characterId, characterLevel, generalTypeCode,
				isClear, getReward, isReset);
		}

		public void Set(
				ulong userId, ulong characterId, int characterLevel, int generalTypeCode,
				bool isClear, bool getReward, bool isReset)
		{
			Set(userId, characterId, characterLevel, generalTypeCode);
			this.isClear			= isClear;
			this.getReward			= getReward;
			// isReset is set on every Set call, so a reused instance does not keep the previous
			// value.
			this.isReset			= isReset;
		}
	}
}
}
