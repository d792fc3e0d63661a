/*
 * Defines two lookups. SearchFriend sends a nickname and receives a single PlayerCache together
 * with two flags. GetRecommandFriends sends only the header and receives a PlayerCache array. Both
 * pass their header through base constructor chaining and store their references as given. Their
 * response classes are left unsealed, while the request classes are sealed.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
public static class SearchFriend
{
	public const Common.Define.eProtocolCode ProtocolCode	= Common.Define.eProtocolCode.SearchFriend;
	public const short	Version			= 1;

	public sealed class Request : Common.ProtocolGameRequest
	{
		/// <summary>
		/// The nickname is copied as passed, with no trimming or null check on this side.
		/// </summary>
		public string			nickname;

		public Request()
		{
		}

		public Request(
				ulong authenticationNumber,
				ulong characterId,
				string nickname)
		: base(authenticationNumber, characterId)
		{
			this.nickname = nickname;
		}
	}

	public class Response : Common.ProtocolGameResponse
	{
		/// <summary>
		/// This may be null if the caller passes null. In that case the two flags below are still
		/// sent.
		/// </summary>
		public Common.Data.PlayerCache		playerCache;
		/// <summary>
		/// isAlreadyRequest and isAlreadyFriend are independent booleans, and this class does not
		/// stop both from being true at once.
		/// </summary>
		public bool							isAlreadyRequest;
		public bool							isAlreadyFriend;

		public Response()
		{
		}

		public Response(
				uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
				Common.Data.PlayerCache playerCache,
				bool isAlreadyRequest, bool isAlreadyFriend)
		: base(playerNotice, playerCharacterNotice, nowTime)
		{
			this.playerCache = playerCache;
			this.isAlreadyRequest = isAlreadyRequest;
			this.isAlreadyFriend = isAlreadyFriend;
		}
	}
}
}

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class GetRecommandFriends
	{
		public const Common.Define.eProtocolCode ProtocolCode	= Common.Define.eProtocolCode.GetRecommandFriends;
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

		public class Response : Common.ProtocolGameResponse
		{
			/// <summary>
			/// The array is stored by reference, so an empty array and null stay distinct for the
			/// receiver.
			/// </summary>
			public Common.Data.PlayerCache[]			recommandFriends;

			public Response()
			{
			}

			public Response(
					uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
					Common.Data.PlayerCache[] recommandFriends)
			: base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.recommandFriends = recommandFriends;
			}
		}
	}
}
