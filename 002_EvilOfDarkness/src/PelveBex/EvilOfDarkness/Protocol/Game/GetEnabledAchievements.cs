/*
 * Requests the enabled achievements with only the header fields and receives them in two separate
 * arrays, one for the player and one for the character. Both types are filled only through
 * constructors.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	/// <summary>
	/// 활성화된 업적 목록을 가져옵니다.
	/// </summary>
	public static class GetEnabledAchievements
	{
		public const eProtocolCode ProtocolCode = eProtocolCode.GetEnabledAchievements;
		public const short Version = 1;

		/// <summary>
		/// 요청 메세지 정의
		/// </summary>
		public sealed class Request : ProtocolGameRequest
		{
			public Request()
			{
			}

			public Request(UInt64 authenticationNumber, UInt64 characterId) : base(authenticationNumber, characterId)
			{
			}
		}

		/// <summary>
		/// 응답 메세지 정의
		/// </summary>
		public sealed class Response : ProtocolGameResponse
		{
			/// <summary>
			/// Player-wide and per-character lists are kept apart. Each field holds the array
			/// reference passed in and is null after the parameterless constructor.
			/// </summary>
			public Achievement[] playerAchievements;
			public Achievement[] characterAchievements;

			public Response()
			{
			}

			/// <summary>
			/// Both arrays are stored as given, including null or empty arrays.
			/// </summary>
			public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Achievement[] playerAchievements, Achievement[] characterAchievements) : base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.playerAchievements = playerAchievements;
				this.characterAchievements = characterAchievements;
			}
		}
	}
}
