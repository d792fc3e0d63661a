/*
 * Carries a request for recommended guilds. The request holds only the inherited authentication
 * number and character id. The response adds one Guild array on top of the inherited notice and
 * time fields.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
public static class GetRecommendGuilds
{
	public const Common.Define.eProtocolCode ProtocolCode	= Common.Define.eProtocolCode.GetRecommendGuilds;
	public const short	Version			= 1;

	public sealed class Request : Common.ProtocolGameRequest
	{
		public Request()
		{
		}

		public Request(
			ulong authenticationNumber,
			ulong characterId)
		: base(authenticationNumber, characterId)
		{
		}
	}

	public sealed class Response : Common.ProtocolGameResponse
	{
		public Common.Data.Guild[] recommendGuilds;

		public Response()
		{
		}

		public Response(
			uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
			Common.Data.Guild[] recommendGuilds)
		: base(playerNotice, playerCharacterNotice, nowTime)
		{
			// The array is stored by reference, so null or an empty array reaches the receiver
			// unchanged.
			this.recommendGuilds = recommendGuilds;
		}
	}
}
}
