/*
 * Skill toggle: the Request names a skill code, a lane and a slot index, and the Response echoes
 * all three, using the same lane and slot layout as ActiveSkill.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class ToggleSkill
	{
		public const eProtocolCode ProtocolCode	= eProtocolCode.ToggleSkill;
		public const short         Version		= 1;

		public sealed class Request : ProtocolGameRequest
		{
			public int		skillCode;
			public sbyte	skillLane;
			/// <summary>
			/// -1 unless the full constructor runs.
			/// </summary>
			public sbyte	slotIndex = -1;

			public Request() { }
			public Request(ulong authenticationNumber, ulong characterId, int skillCode
			             , eSkillLane skillLane, sbyte slotIndex)
				:
				base(authenticationNumber, characterId)
			{
				this.skillCode	= skillCode;
				// eSkillLane values run 0 to 4, so narrowing to sbyte keeps every lane intact.
				this.skillLane	= (sbyte)skillLane;
				this.slotIndex	= slotIndex;
			}
		}
		
		public sealed class Response : ProtocolGameResponse
		{
			public int		skillCode;
			public sbyte	skillLane;
			public sbyte	slotIndex = -1;

			public Response() { }
			public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime
			              , int skillCode, eSkillLane skillLane, sbyte slotIndex)
				: 
				base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.skillCode	= skillCode;
				this.skillLane	= (sbyte)skillLane;
				this.slotIndex	= slotIndex;
			}
		}
	}
}
