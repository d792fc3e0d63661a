/*
 * Carries a trophy send to a single friend, identified by user id. The response has no fields of
 * its own beyond the inherited notice and time values.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class SendTrophy
	{
		public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.SendTrophy;

		public const short Version = 1;

		public sealed class Request : Common.ProtocolGameRequest
		{
			/// <summary>
			/// Only one friend per request; SendAllTrophy takes an array instead.
			/// </summary>
			public ulong friendUserId;
			
			public Request()
			{
			}

			public Request(ulong authenticationNumber,
						   ulong characterId,
						   ulong friendUserId)
						   : base(authenticationNumber, characterId)
			{
				this.friendUserId = friendUserId;
			}
		}

		public sealed class Response : Common.ProtocolGameResponse
		{
			public Response()
			{
			}

			public Response(uint playerNotice,
							uint playerCharacterNotice,
							DateTime nowTime)
							: base(playerNotice, playerCharacterNotice, nowTime)
			{
			}
		}
	}
}
