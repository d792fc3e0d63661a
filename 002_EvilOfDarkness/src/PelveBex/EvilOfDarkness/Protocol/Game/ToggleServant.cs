/*
 * Servant toggle shaped like the guardian stone one: the Request names a servant code and an equip
 * slot index, and the Response echoes both.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class ToggleServant
	{
		public const eProtocolCode ProtocolCode	= eProtocolCode.ToggleServant;
		public const short         Version		= 1;

		public sealed class Request : ProtocolGameRequest
		{
			public int		servantCode;
			/// <summary>
			/// Defaults to -1, which is kept only when the parameterless constructor builds the
			/// message; the full constructors take the index with no default.
			/// </summary>
			public sbyte	equipSlotIndex = -1;
			
			public Request() { }
			public Request(ulong authenticationNumber, ulong characterId, int servantCode, sbyte equipSlotIndex)
				:
				base(authenticationNumber, characterId)
			{
				this.servantCode	= servantCode;
				this.equipSlotIndex	= equipSlotIndex;
			}
		}

		public sealed class Response : ProtocolGameResponse
		{
			public int		servantCode;
			public sbyte	equipSlotIndex = -1;
			
			public Response() { }
			public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int servantCode, sbyte equipSlotIndex)
				: 
				base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.servantCode	= servantCode;
				this.equipSlotIndex	= equipSlotIndex;
			}
		}
	}
}
