/*
 * Defines the messages for imbuing a Lorvitor item, under the ImbueLorvitorItem code and version
 * 1. The request names the item by its ulong id. The response reports whether the imbue succeeded
 * and gives a signed one-byte option adjustment. Each class's full constructor forwards to a
 * public Set, which writes the base header before the payload.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class ImbueLorvitorItem
	{
		public const PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode ProtocolCode		= Common.Define.eProtocolCode.ImbueLorvitorItem;
		public const short					Version					= 1;
		
		
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			public ulong							itemId;
			
			
			public							Request()
			{
			}
			
			/// <summary>
			/// Passes no arguments to the base constructor; Set fills the header.
			/// </summary>
			public							Request(UInt64 authenticationNumber, UInt64 characterId, ulong itemId)
			{
				Set(authenticationNumber, characterId, itemId);
			}
			
			
			public void						Set(UInt64 authenticationNumber, UInt64 characterId, ulong itemId)
			{
				Set(authenticationNumber, characterId);
				
				this.itemId						= itemId;
			}
		}

		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			public bool									result;
			/// <summary>
			/// A signed byte, so the adjustment range is -128..127.
			/// </summary>
			public sbyte								adjustOptionFactor;
			
			
			public								Response()
			{
			}
			
			public								Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, bool result, sbyte adjustOptionFactor)
				: base(playerNotice, playerCharacterNotice, nowTime)
			{
				Set(playerNotice, playerCharacterNotice, nowTime, result, adjustOptionFactor);
			}
			
			
			public void							Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, bool result, sbyte adjustOptionFactor)
			{
				Set(playerNotice, playerCharacterNotice, nowTime);

				this.result						= result;
				this.adjustOptionFactor			= adjustOptionFactor;
			}
		}
	}
}
