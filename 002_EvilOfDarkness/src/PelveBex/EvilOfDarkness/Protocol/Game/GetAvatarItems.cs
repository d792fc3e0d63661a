using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using System;
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	/// <summary>
	/// Avatar 카테고리의 아이템 목록을 가져옵니다.
	/// </summary>
	public static class GetAvatarItems
	{
		/// <summary>
		/// Version 1; no filter is sent, and the whole avatar list comes back.
		/// </summary>
		public const eProtocolCode ProtocolCode = eProtocolCode.GetAvatarItems;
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
			/// Left null by the empty constructor; readers should handle null as well as an empty
			/// array.
			/// </summary>
			public AvatarItem[] avatarItems;

			public Response() { }

			/// <summary>
			/// 메세지를 조립합니다.
			/// </summary>
			/// <param name="playerNotice"></param>
			/// <param name="playerCharacterNotice"></param>
			/// <param name="nowTime"></param>
			/// <param name="avatarItems"></param>
			public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, AvatarItem[] avatarItems) : base(playerNotice, playerCharacterNotice, nowTime)
			{
				// Stores the caller's array reference directly; later changes to that array before
				// sending show in the message.
				this.avatarItems = avatarItems;
			}
		}
	}
}
