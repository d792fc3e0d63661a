/*
 * Requests another user's characters, at Version 2. The request names the other user id. The
 * response returns that user's basic character array and a guild name. Both classes fill the
 * inherited header first through Set overloads, and the constructors call Set so instances can be
 * reused.
 */
using System;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
public static class ViewPlayerCharacter
{
	public const Common.Define.eProtocolCode ProtocolCode	= Common.Define.eProtocolCode.ViewPlayerCharacter;
	public const short	Version			= 2;

	public sealed class Request : Common.ProtocolGameRequest
	{
		public ulong otherUserId;

		public Request()
		{
		}

		public Request(
				ulong authenticationNumber,
				ulong characterId,
				ulong otherUserId)
		{
			Set(authenticationNumber, characterId, otherUserId);
		}

		public void Set(
				ulong authenticationNumber,
				ulong characterId,
				ulong otherUserId)
		{
			Set(authenticationNumber, characterId);
			this.otherUserId		= otherUserId;
		}
	}

	public sealed class Response : Common.ProtocolGameResponse
	{
		public PlayerCharacter.Basic[]	otherPlayerCharacters;
		/// <summary>
		/// string.Empty is the value only until Set runs. Passing null to Set replaces it with
		/// null.
		/// </summary>
		public string					guildName = string.Empty;

		public Response()
		{
		}

		/// <summary>
		/// guildName comes before the array in the parameter list, although the fields are declared
		/// in the reverse order.
		/// </summary>
		public Response(
				uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
				string guildName, PlayerCharacter.Basic[] otherPlayerCharacters)
		{
			Set(playerNotice, playerCharacterNotice, nowTime, guildName, otherPlayerCharacters);
		}

		public void Set(
				uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
				string guildName, PlayerCharacter.Basic[] otherPlayerCharacters)
		{
			Set(playerNotice, playerCharacterNotice, nowTime);
			this.guildName			= guildName;
			// The array is stored by reference, not copied.
			this.otherPlayerCharacters	= otherPlayerCharacters;
		}
	}
}
}
