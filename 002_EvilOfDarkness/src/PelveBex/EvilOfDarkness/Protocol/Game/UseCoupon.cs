/*
 * Sends a coupon serial number for redemption. The response carries only the inherited notice and
 * time fields.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
/// <summary>
/// 쿠폰 사용
/// </summary>
public static class UseCoupon
{
	public const Common.Define.eProtocolCode ProtocolCode	= Common.Define.eProtocolCode.UseCoupon;
	public const short Version			= 1;

	public sealed class Request : Common.ProtocolGameRequest
	{
		public string		serialNumber;

		public Request()
		{
		}

		public Request(
			ulong authenticationNumber,
			ulong characterId,
			string serialNumber)
		: base(authenticationNumber, characterId)
		{
			// The serial is stored as given, with no length check, case change or trim in this
			// class.
			this.serialNumber = serialNumber;
		}
	}

	public sealed class Response : Common.ProtocolGameResponse
	{
		public Response()
		{
		}

		public Response(
				uint playerNotice, uint playerCharacterNotice, DateTime nowTime)
		: base(playerNotice, playerCharacterNotice, nowTime)
		{
		}
	}
}
}
