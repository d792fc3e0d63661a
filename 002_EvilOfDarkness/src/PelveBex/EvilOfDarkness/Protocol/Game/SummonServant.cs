/*
 * Summon servant message pair: the Request adds a servant code to the authentication number and
 * character id handled by ProtocolGameRequest, and the Response adds the resulting Servant to the
 * notices and time handled by ProtocolGameResponse.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class SummonServant
	{
		public const eProtocolCode ProtocolCode = eProtocolCode.SummonServant;
		public const short Version = 1;

		public sealed class Request : ProtocolGameRequest
		{
			public int servantCode;
			
			public Request() { }
			public Request(ulong authenticationNumber, ulong characterId, int servantCode)
				:
				base(authenticationNumber, characterId)
			{
				this.servantCode = servantCode;
			}
		}
		
		public sealed class Response : ProtocolGameResponse
		{
			/// <summary>
			/// Null when the Response comes from its parameterless constructor.
			/// </summary>
			public Servant summonedServant;
			
			public Response() { }
			public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Servant summonedServant)
				: 
				base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.summonedServant = summonedServant;
			}
		}
	}
}
