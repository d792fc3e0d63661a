/*
 * Carries a bulk trophy send to several friends. The request lists friend user ids, and the
 * response lists the ids reported as successful. Both arrays are kept by reference. The request
 * class is not sealed, unlike the response.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class SendAllTrophy
	{
		public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.SendAllTrophy;

		public const short Version = 1;

		public class Request : Common.ProtocolGameRequest
		{
			/// <summary>
			/// The array is not copied, so later changes to the caller's array show up in this
			/// request.
			/// </summary>
			public ulong[] friendUserIds;
			public Request()
			{
			}

			public Request(ulong authenticationNumber,
						   ulong characterId,
						   ulong[] friendUserIds)
						   : base(authenticationNumber, characterId)
			{
					this.friendUserIds = friendUserIds;
			}
		}

		public sealed class Response : Common.ProtocolGameResponse
		{
			/// <summary>
			/// The response array is filled on its own, and this code keeps no link to the request
			/// list or its order.
			/// </summary>
			public ulong[] successFriendUserIds;

			public Response()
			{
			}

			public Response(uint playerNotice,
							uint playerCharacterNotice,
							DateTime nowTime,
							ulong[] successFriendUserIds)
							: base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.successFriendUserIds = successFriendUserIds;

			}
		}
	}

}
