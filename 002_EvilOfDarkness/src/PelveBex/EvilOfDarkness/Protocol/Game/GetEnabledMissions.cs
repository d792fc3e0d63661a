/*
 * Requests the currently enabled missions using only the header fields and receives them as one
 * Mission array, filled through the response constructor.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	/// <summary>
	/// 현재 유효한 Mission 들을 가져옵니다.
	/// </summary>
	public static class GetEnabledMissions
	{
		public const eProtocolCode ProtocolCode = eProtocolCode.GetEnabledMissions;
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
			/// Holds the array reference passed to the constructor; it is null after the
			/// parameterless constructor.
			/// </summary>
			public Mission[] missions;

			public Response()
			{
			}
			/// <summary>
			/// The header goes to the base constructor, and only the missions reference is assigned
			/// here.
			/// </summary>
			public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Mission[] missions) : base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.missions = missions;
			}
		}
	}
}
