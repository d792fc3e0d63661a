/*
 * Defines the messages for listing party candidates for a guardian raid, under the
 * GetStageGuardianRaidPartySquad code and version 1. The request carries only the base header. The
 * response returns two PartyMember arrays, one for guild members and one for friends.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class GetStageGuardianRaidPartySquad
	{
		public const PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode ProtocolCode		= Common.Define.eProtocolCode.GetStageGuardianRaidPartySquad;
		public const short					Version				= 1;
		
		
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
			public Common.Data.PartyMember[]				guildMembers;
			public Common.Data.PartyMember[]				friends;
			
			public								Response()
			{
			}
			
			/// <summary>
			/// The base constructor and Set both write the same header values. Set then stores the
			/// two array references without copying them.
			/// </summary>
			public								Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
															Common.Data.PartyMember[] guildMembers, Common.Data.PartyMember[] friends)
				: base(playerNotice, playerCharacterNotice, nowTime)
			{
				Set(playerNotice, playerCharacterNotice, nowTime, guildMembers, friends);
			}
			
			
			public void							Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
															Common.Data.PartyMember[] guildMembers, Common.Data.PartyMember[] friends)
			{
				Set(playerNotice, playerCharacterNotice, nowTime);

				this.guildMembers = guildMembers;
				this.friends = friends;
			}
		}
	}
}
