using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	/// <summary>
	/// 나의 Servants (애완동물) 목록을 가져옵니다.
	/// </summary>
	public static class GetServants
	{
		/// <summary>
		/// Version 1; returns every servant with no filter.
		/// </summary>
		public const eProtocolCode ProtocolCode = eProtocolCode.GetServants;
		public const short Version = 1;

		/// <summary>
		/// 메세지를 출력하는 클래스입니다.
		/// </summary>
		public sealed class Request : ProtocolGameRequest
		{
			public Request() { }

			/// <summary>
			/// 메세지를 조립합니다.
			/// </summary>
			/// <param name="authenticationNumber"></param>
			/// <param name="characterId"></param>
			public Request(UInt64 authenticationNumber, UInt64 characterId) : base(authenticationNumber, characterId) { }
		}

		/// <summary>
		/// 메세지를 출력하는 클래스입니다.
		/// </summary>
		public sealed class Response : ProtocolGameResponse
		{
			/// <summary>
			/// Null after the empty constructor; readers should check it.
			/// </summary>
			public Servant[] servants;

			public Response() { }

			/// <summary>
			/// 메세지를 조립합니다.
			/// </summary>
			/// <param name="playerNotice"></param>
			/// <param name="playerCharacterNotice"></param>
			/// <param name="nowTime"></param>
			/// <param name="servants"></param>
			public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Servant[] servants) : base(playerNotice, playerCharacterNotice, nowTime)
			{
				// Stores the caller's array reference directly.
				this.servants = servants;
			}
		}

	}
}
