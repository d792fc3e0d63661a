/*
 * Defines the messages for entering an asynchronous guild war stage, under the
 * EnterStageGuildWarAsync code and version 1. The request carries a stage, a guild PvP play mode
 * and two ids. The response returns the defending side's squad ids and the remaining play and
 * reset counts. The Set methods on both classes write the base header before the payload.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class EnterStageGuildWarAsync
	{
		public const PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode	ProtocolCode		= Common.Define.eProtocolCode.EnterStageGuildWarAsync;
		public const short							Version				= 1;
		
		
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			public int									stageCode;
			public sbyte								guildPvpPlayMode;		
			/// <summary>
			/// Neither the constructor nor Set assigns matchedGuildId or requestBattleUserId, so
			/// both stay 0 unless a caller assigns them directly.
			/// </summary>
			public ulong								matchedGuildId;
			public ulong								requestBattleUserId;	// 풀매치 입장 시 매치된 유저 아이디
			
			public							Request()
			{
			}
			
			public							Request(UInt64 authenticationNumber, UInt64 characterId, Int32 stageCode, eGuildPvpPlayMode guildPvpPlayMode)
				: base(authenticationNumber, characterId)
			{
				// The header is written twice, first by the base constructor and again inside Set,
				// with the same values.
				Set(authenticationNumber, characterId, stageCode, guildPvpPlayMode);
			}
			
			
			public void						Set(UInt64 authenticationNumber, UInt64 characterId, Int32 stageCode, eGuildPvpPlayMode guildPvpPlayMode)
			{
				Set(authenticationNumber, characterId);
				
				this.stageCode						= stageCode;
				// Narrowed to one signed byte, so the eGuildPvpPlayMode value must lie in
				// -128..127 to survive the cast.
				this.guildPvpPlayMode = (sbyte)guildPvpPlayMode;
			}
		}

		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			public ulong[]								defenseDeckSquad;		//	관전모드일때 방어측 길드원의 보유 스쿼드
			public int									remainPlayCount;		// 길드 PVP 모드라면 남은 입장횟수
			public int									resetCount;				// 길드 PVP 모드라면 리셋카운트

			public							Response()
			{
			}
			
			public							Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, ulong[] defenseDeckSquad, int remainPlayCount, int resetCount)
			{
				Set(playerNotice, playerCharacterNotice, nowTime, defenseDeckSquad, remainPlayCount, resetCount);
			}
			
			
			public void						Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, ulong[] defenseDeckSquad, int remainPlayCount, int resetCount)
			{
				Set(playerNotice, playerCharacterNotice, nowTime);

				this.defenseDeckSquad = defenseDeckSquad;
				this.remainPlayCount = remainPlayCount;
				this.resetCount						= resetCount;
			}
		}
	}
}
