/*
 * Defines the messages for saving guild war attack and defense deck squads, under the
 * SaveGuildWarDeckSquad code and version 1. The request carries the two id arrays, and the
 * response holds only the base header.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class SaveGuildWarDeckSquad
	{
		public const PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode ProtocolCode		= Common.Define.eProtocolCode.SaveGuildWarDeckSquad;
		public const short					Version				= 1;
		
		
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			public ulong[]								attackDeckSquad;		//	공격 덱 스쿼드
			public ulong[]								defenseDeckSquad;		//	방어 덱 스쿼드

			public							Request()
			{
			}
			
			public							Request(UInt64 authenticationNumber, UInt64 characterId, ulong[] attackDeckSquad, ulong[] defenseDeckSquad)
				: base(authenticationNumber, characterId)
			{
				this.attackDeckSquad = attackDeckSquad;
				this.defenseDeckSquad = defenseDeckSquad;
			}
		}

		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			
			public							Response()
			{
			}
			
			public							Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime)
				: base(playerNotice, playerCharacterNotice, nowTime)
			{
				Set(playerNotice, playerCharacterNotice, nowTime);
			}
			
			
			/// <summary>
			/// Hides the inherited Set that has the same signature and only forwards to it. Calls
			/// made through a base-typed reference reach the base method directly.
			/// </summary>
			public new void							Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime)
			{
				base.Set(playerNotice, playerCharacterNotice, nowTime);
				
			}
		}
	}
}
