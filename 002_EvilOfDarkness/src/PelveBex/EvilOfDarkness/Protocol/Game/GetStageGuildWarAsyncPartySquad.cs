/*
 * Defines the messages for loading a guild war squad setup, under the
 * GetStageGuildWarAsyncPartySquad code and version 1. The request carries only the base header.
 * The response returns the guild's war rank and record, the caller's contribution points, a
 * last-week reward flag, a remaining count, the guild members, and the attack and defense deck
 * squad ids. The full constructor forwards to a public Set so that an instance can be refilled.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class GetStageGuildWarAsyncPartySquad
	{
		public const PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode	ProtocolCode		= Common.Define.eProtocolCode.GetStageGuildWarAsyncPartySquad;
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
			public int										rankByGuildWar;
			public Common.Data.GuildWarRecord				guildWarRecord;
			public uint										myGuildWarContributionPoint;
			public bool										isExistLastWeekReward;
			public int										remainCount;
			public Common.Data.GuildMember[]				guildMembers;
			/// <summary>
			/// Held as raw ulong ids. Nothing here checks their length or looks for duplicates.
			/// </summary>
			public ulong[]									attackDeckSquad;			//	공격 덱 스쿼드
			public ulong[]									defenseDeckSquad;			// 	방어 덱 스쿼드
			
			
								
			
			public								Response()
			{
			}
			
			/// <summary>
			/// The parameter order differs from the field order: myGuildWarContributionPoint and
			/// isExistLastWeekReward come before guildWarRecord. Positional callers must follow
			/// this signature, not the field list.
			/// </summary>
			public								Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
															int rankByGuildWar
															, uint myGuildWarContributionPoint
															, bool isExistLastWeekReward
															, Common.Data.GuildWarRecord guildWarRecord
															, int remainCount
															, Common.Data.GuildMember[] guildMembers
															, ulong[] attackDeckSquad
															, ulong[] defenseDeckSquad
				)
				: base(playerNotice, playerCharacterNotice, nowTime)
			{
				Set(playerNotice, playerCharacterNotice, nowTime, rankByGuildWar, myGuildWarContributionPoint, isExistLastWeekReward, guildWarRecord, remainCount, guildMembers, attackDeckSquad, defenseDeckSquad);
			}
			
			
			public void							Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
															int rankByGuildWar
															, uint myGuildWarContributionPoint
															, bool isExistLastWeekReward
															, Common.Data.GuildWarRecord guildWarRecord
															, int remainCount
															, Common.Data.GuildMember[] guildMembers
															, ulong[] attackDeckSquad
															, ulong[] defenseDeckSquad
				)
			{
				// Writes the header first, then each payload field. The member array and both deck
				// arrays are stored by reference.
				Set(playerNotice, playerCharacterNotice, nowTime);

				this.rankByGuildWar = rankByGuildWar;
				this.myGuildWarContributionPoint = myGuildWarContributionPoint;
				this.isExistLastWeekReward = isExistLastWeekReward;
				this.guildWarRecord = guildWarRecord;
				this.remainCount = remainCount;
				this.guildMembers = guildMembers;
				this.attackDeckSquad = attackDeckSquad;
				this.defenseDeckSquad = defenseDeckSquad;
			}
		}
	}
}
