/*
 * Builds an avatar log record holding only the common header and a byte code for how the avatar
 * was gained.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Log
{
public static class AvatarLog
{
	public const Common.Define.eProtocolCode	ProtocolCode	= Common.Define.eProtocolCode.AvatarLog;
	public const short	Version	= 1;

	public sealed class Request : Common.ProtocolLogRequest
	{
		public byte					getRoute;

		public Request()
		{
		}

		public Request(
				ulong userId, ulong characterId, int characterLevel, int generalTypeCode,
				byte getRoute)
		: base(userId, characterId, characterLevel, generalTypeCode)
		{
			this.getRoute			= getRoute;
		}
	}
}
}
