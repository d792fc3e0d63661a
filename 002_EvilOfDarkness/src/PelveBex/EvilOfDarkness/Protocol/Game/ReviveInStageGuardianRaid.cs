/*
 * Defines the messages for reviving inside a guardian raid stage, under the
 * ReviveInStageGuardianRaid code and version 1. The request names the stage and an instant-revive
 * count. The response reports how many instant revive items were used.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class ReviveInStageGuardianRaid
	{
		public const PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode ProtocolCode		= Common.Define.eProtocolCode.ReviveInStageGuardianRaid;
		public const short					Version				= 1;
		
		
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			public Int32							stageCode;
			public int								reviveInstantlyCount;

			
			public							Request()
			{
			}
			
			/// <summary>
			/// Writes the header through the base constructor and then sets the two payload fields;
			/// there is no Set method on this request.
			/// </summary>
			public							Request(UInt64 authenticationNumber, UInt64 characterId, Int32 stageCode, int reviveInstantlyCount)
				: base(authenticationNumber, characterId)
			{
				this.stageCode						= stageCode;
				this.reviveInstantlyCount			= reviveInstantlyCount;
			}
			
			
			/// <summary>
			/// Named Setup rather than Set. It assigns authenticationNumber and characterId as
			/// plain fields instead of going through the two-argument Set that the other requests
			/// here call.
			/// </summary>
			public void						Setup(UInt64 authenticationNumber, UInt64 characterId, Int32 stageCode, int reviveInstantlyCount)
			{
				this.authenticationNumber = authenticationNumber;
				this.characterId = characterId;
				this.stageCode						= stageCode;
				this.reviveInstantlyCount			= reviveInstantlyCount;
			}
		}

		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			public int										reviveInstantlyCount;		//	부활시 사용된 즉시부활제 카운트
			
			public							Response()
			{
			}
			
			public							Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime
																, int reviveInstantlyCount)
				: base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.reviveInstantlyCount = reviveInstantlyCount;
			}
		}
	}
}
