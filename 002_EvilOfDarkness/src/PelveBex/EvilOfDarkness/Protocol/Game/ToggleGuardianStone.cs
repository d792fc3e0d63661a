/*
 * Guardian stone toggle: the Request names a stone by code and a target equip slot, and the
 * Response echoes both, with the same field names and types on each side.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class ToggleGuardianStone
	{
		public const eProtocolCode ProtocolCode	= eProtocolCode.ToggleGuardianStone;
		public const short         Version		= 1;

		public sealed class Request : ProtocolGameRequest
		{
			public int		guardianStoneCode;
			/// <summary>
			/// Stays -1 only through the parameterless constructor; the full constructor has no
			/// default and always stores the index it is given.
			/// </summary>
			public sbyte	equipSlotIndex = -1;
			
			public Request() { }
			public Request(ulong authenticationNumber, ulong characterId, int guardianStoneCode, sbyte equipSlotIndex)
				:
				base(authenticationNumber, characterId)
			{
				this.guardianStoneCode	= guardianStoneCode;
				this.equipSlotIndex		= equipSlotIndex;
			}
		}

		public sealed class Response : ProtocolGameResponse
		{
			public int		guardianStoneCode;
			public sbyte	equipSlotIndex = -1;
			
			public Response() { }
			public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime
 			              , int guardianStoneCode, sbyte equipSlotIndex)
				:
				base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.guardianStoneCode	= guardianStoneCode;
				this.equipSlotIndex		= equipSlotIndex;
			}
		}
	}
}
