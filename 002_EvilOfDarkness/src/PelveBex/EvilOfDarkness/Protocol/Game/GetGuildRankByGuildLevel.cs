/*
 * Defines the messages for fetching one page of guild rankings by guild level, under the
 * GetGuildRankByGuildLevel code and version 1. The request carries a page number. The response
 * returns that page's GuildRank entries and the caller's own guild rank. Each class's full
 * constructor forwards to a public Set, which writes the base header before the payload.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class GetGuildRankByGuildLevel
	{
		public const PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode	ProtocolCode		= Common.Define.eProtocolCode.GetGuildRankByGuildLevel;
		public const short					Version				= 1;
		
		
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			/// <summary>
			/// Passed through unchanged. Nothing here checks its range, so page bounds are left to
			/// the receiver.
			/// </summary>
			public Int32							rankPage;
			
			
			public							Request()
			{
			}
			
			public							Request(UInt64 authenticationNumber, UInt64 characterId, Int32 rankPage)
			{
				Set(authenticationNumber, characterId, rankPage);
			}
			
			
			public void						Set(UInt64 authenticationNumber, UInt64 characterId, Int32 rankPage)
			{
				Set(authenticationNumber, characterId);
				
				this.rankPage						= rankPage;
			}
		}

		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			public Common.Data.GuildRank[]					rankDatas;
			public int										myGuildRank;
								
			
			public								Response()
			{
			}
			
			public								Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime,									
															Common.Data.GuildRank[] rankDatas, int myGuildRank)
			{
				Set(playerNotice, playerCharacterNotice, nowTime, rankDatas, myGuildRank);
			}
			
			
			public void							Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
															Common.Data.GuildRank[] rankDatas, int myGuildRank)
			{
				Set(playerNotice, playerCharacterNotice, nowTime);
				
				this.rankDatas						= rankDatas;
				this.myGuildRank					= myGuildRank;
			}
		}
	}
}
