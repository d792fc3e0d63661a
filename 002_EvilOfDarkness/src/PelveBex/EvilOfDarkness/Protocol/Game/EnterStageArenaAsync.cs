/*
 * Defines the messages for entering an asynchronous arena stage, under the EnterStageArenaAsync
 * code and version 1. The request carries only the base authentication header. The response
 * returns an entry authentication number plus play-count and reset data. The response's full
 * constructor and its public Set share one path, so an existing instance can be refilled through
 * Set without building a new one.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class EnterStageArenaAsync
	{
		public const PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode	ProtocolCode		= Common.Define.eProtocolCode.EnterStageArenaAsync;
		public const short							Version				= 1;
		
		
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			
			public							Request()
			{
			}
			
			public							Request(UInt64 authenticationNumber, UInt64 characterId)
				: base(authenticationNumber, characterId)
			{
			}
			
		}

		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			public ulong									areanAsyncAuthNumber;			// 입장 인증번호
			public int										remainPlayCount;				// 남은입장횟수
			public int										playCountMax;					// 입장횟수Max
			public int										resetCount;						// 리셋카운트
			public DateTime									resetDateTime;					// 리셋시간

			
			public								Response()
			{
			}
			
			/// <summary>
			/// No arguments go to the base constructor here; the header is written by Set instead.
			/// </summary>
			public								Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime
															, ulong areanAsyncAuthNumber, int remainPlayCount, int playCountMax
															, int resetCount, DateTime resetDateTime)
			{
				Set(playerNotice, playerCharacterNotice, nowTime, areanAsyncAuthNumber, remainPlayCount, playCountMax, resetCount, resetDateTime);
			}
			
			
			public void							Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime
														, ulong areanAsyncAuthNumber, int remainPlayCount, int playCountMax
														, int resetCount, DateTime resetDateTime)
			{
				// Fills the header fields first through the three-argument Set, then assigns the
				// arena fields.
				Set(playerNotice, playerCharacterNotice, nowTime);

				this.areanAsyncAuthNumber			= areanAsyncAuthNumber;
				this.remainPlayCount				= remainPlayCount;
				this.playCountMax					= playCountMax;
				this.resetCount						= resetCount;
				this.resetDateTime					= resetDateTime;
			}
		}
	}
}
