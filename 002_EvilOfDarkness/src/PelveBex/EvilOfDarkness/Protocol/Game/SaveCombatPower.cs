/*
 * Defines the messages for saving a combat power value, under the SaveCombatPower code and version
 * 1. The request carries the value and a needUpdates integer, and the response holds only the base
 * header.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class SaveCombatPower
	{
		public const PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode	ProtocolCode		= Common.Define.eProtocolCode.SaveCombatPower;
		public const short							Version				= 1;
		
		
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			public int									combatPower;
			/// <summary>
			/// A plain int passed through unchanged; nothing here limits it to particular values.
			/// </summary>
			public int									needUpdates;
			
			public 							Request()
			{
			}
			
			public							Request(UInt64 authenticationNumber, UInt64 characterId, int combatPower, int needUpdates)
				:base(authenticationNumber, characterId)
			{
				this.combatPower			= combatPower;
				this.needUpdates			= needUpdates;
			}
		}

		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			public 							Response()
			{
			}
			
			public							Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime)
				: base(playerNotice, playerCharacterNotice, nowTime)
			{
				
			}
		}
	}
}
