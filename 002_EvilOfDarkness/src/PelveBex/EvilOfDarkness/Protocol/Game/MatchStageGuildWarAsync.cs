/*
 * Defines the messages for matching an opponent for asynchronous guild war, under the
 * MatchStageGuildWarAsync code and version 1. The request carries only the base header. The
 * response returns the matched guild, its members, the ids already beaten this week, and the
 * remaining play and reset counts.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class MatchStageGuildWarAsync
	{
		public const PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode	ProtocolCode		= Common.Define.eProtocolCode.MatchStageGuildWarAsync;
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
			public Common.Data.Guild						matchedGuild;							//	 상대 길드 정보
			public Common.Data.MatchedUser[]				matchedGuildMembers;					//	 상대 길드원 정보
			public ulong[]									battledGuildWarUsers;					//	 이번주에 전투하여 승리한 대상 기록 리스트
			public int										remainPlayCount;						//	 남은 플레이횟수
			public int										resetCount;					// 리셋카운트

			public								Response()
			{
			}
			
			/// <summary>
			/// The header goes only through the base constructor. There is no Set, so refilling an
			/// existing instance means assigning the fields directly.
			/// </summary>
			public								Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, 
															Common.Data.Guild matchedGuild, Common.Data.MatchedUser[] matchedGuildMembers, ulong[] battledGuildWarUsers, int remainPlayCount, int resetCount)
				: base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.matchedGuild = matchedGuild;
				this.matchedGuildMembers = matchedGuildMembers;
				this.battledGuildWarUsers = battledGuildWarUsers;
				this.remainPlayCount = remainPlayCount;
				this.resetCount			= resetCount;
			}
		}
	}
}
