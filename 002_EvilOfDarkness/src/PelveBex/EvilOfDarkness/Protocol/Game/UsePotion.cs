/*
 * Uses a potion picked by an int code. The response reports the code used, the count remaining and
 * the count consumed, and it is filled after the header by constructor chaining.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
/// <summary>
/// 물약 사용
/// </summary>
public static class UsePotion
{
	public const Common.Define.eProtocolCode	ProtocolCode	= Common.Define.eProtocolCode.UsePotion;
	public const short	Version			= 1;

	public sealed class Request : Common.ProtocolGameRequest
	{
		public int						potionGtc;

		public Request()
		{
		}

		public Request(
				ulong authenticationNumber,
				ulong characterId,
				int potionGtc)
		: base(authenticationNumber, characterId)
		{
			this.potionGtc			= potionGtc;
		}
	}

	public sealed class Response : Common.ProtocolGameResponse
	{
		public int				usedPotionGtc;
		public int				remainPotionCount;
		/// <summary>
		/// remainPotionCount and usedPotionCount are both sent as given, so a client need not
		/// compute the remaining count itself.
		/// </summary>
		public int				usedPotionCount;

		public Response()
		{
		}

		public Response(
				uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
				int usedPotionGtc, int remainPotionCount, int usedPotionCount)
		: base(playerNotice, playerCharacterNotice, nowTime)
		{
			this.usedPotionGtc		= usedPotionGtc;
			this.remainPotionCount	= remainPotionCount;
			this.usedPotionCount	= usedPotionCount;
		}
	}
}
}
