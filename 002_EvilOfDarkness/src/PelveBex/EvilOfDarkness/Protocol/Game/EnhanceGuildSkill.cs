/*
 * Defines the request and response for enhancing a guild skill, under the EnhanceGuildSkill
 * protocol code and version 1. The request names a skill and how many enhance points to add, and
 * the response returns the target skill and its resulting enhance level.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class EnhanceGuildSkill
	{
		public const PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode ProtocolCode		= Common.Define.eProtocolCode.EnhanceGuildSkill;
		public const short										Version				= 1;
		
		
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			public int											skillCode;					// 강화할 스킬 코드
			/// <summary>
			/// The parameterless constructor keeps this default of 1. The four-argument constructor
			/// overwrites it with whatever the caller passes, including 0 or a negative number,
			/// since nothing here checks it.
			/// </summary>
			public int											addEnhancePoint = 1;

			
			public							Request()
			{
			}
			
			public							Request(UInt64 authenticationNumber, UInt64 characterId, int skillCode, int addEnhancePoint)
				: base(authenticationNumber, characterId)
			{
				this.skillCode						= skillCode;
				this.addEnhancePoint				= addEnhancePoint;
			}
			
		}

		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			public int									targetSkill;			// 적용 대상 스킬 code
			public int 									enhanceLevel;			// 적용된 스킬 강화 레벨
		
			public							Response()
			{
			}
			
			public							Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int targetSkill, int enhanceLevel)
				: base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.targetSkill					= targetSkill;
				this.enhanceLevel					= enhanceLevel;
			}


		}
	}
}
