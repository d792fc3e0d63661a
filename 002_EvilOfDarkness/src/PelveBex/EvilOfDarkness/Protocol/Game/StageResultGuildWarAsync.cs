/*
 * Defines the messages for reporting the result of an asynchronous guild war stage, under the
 * StageResultGuildWarAsync code and version 1. The request sends the outcome narrowed from
 * Define.Stage.eResult to one signed byte, along with the kill count, the first-blood and wipe
 * flags, and the remaining seconds. The response returns the guild war points, contribution and
 * guild coins gained, plus the win streak. The response's full constructor forwards to a public
 * Set, which writes the base header before the payload.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class StageResultGuildWarAsync
	{
		public const PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode	ProtocolCode		= Common.Define.eProtocolCode.StageResultGuildWarAsync;
		public const short							Version				= 1;
		
		
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			public sbyte							stageResult;					// 전투 승리여부( eResult )
			public int								myCharacterKillCount;			// 결과 승 Count
			public bool								isFirstBlood;					// 선취혈
			public bool								isAllBlood;						// 몰살
			public int								remainSeconds;					// 잔여시간
			
			
			public							Request()
			{
			}
			
			public							Request(UInt64 authenticationNumber, UInt64 characterId, 
													PelveBex.EvilOfDarkness.Define.Stage.eResult stageResult, int myCharacterKillCount, bool isFirstBlood, bool isAllBlood, int remainSeconds)
				: base(authenticationNumber, characterId)
			{
				// Narrowed to sbyte, so the eResult value must lie in -128..127 to be read back
				// unchanged.
				this.stageResult					= (sbyte)stageResult;
				this.myCharacterKillCount			= myCharacterKillCount;
				this.isFirstBlood					= isFirstBlood;
				this.isAllBlood						= isAllBlood;
				this.remainSeconds					= remainSeconds;
			}
		}
		
		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			public int										addGuildWarPoint;							// 획득 길드전 점수
			public int										addGuildWarContributionPoint;				// 획득 길드전 기여도
			public int										addGuildCoin;								// 획득 길드코인
			public int 										straightWinCount;							// 연속승리 횟수
			
			public								Response()
			{
			}
			
			/// <summary>
			/// Passes no arguments to the base constructor; the header comes from Set.
			/// </summary>
			public								Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
													
													int addGuildWarPoint , int addGuildWarContributionPoint , int addGuildCoin, int straightWinCount
														)
			{
				Set(playerNotice, playerCharacterNotice, nowTime, 
					addGuildWarPoint, addGuildWarContributionPoint, addGuildCoin, straightWinCount
					);
			}
			
			
			public void							Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
													int addGuildWarPoint , int addGuildWarContributionPoint , int addGuildCoin, int straightWinCount)
			{
				// Writes the header first, then the four reward fields in parameter order.
				Set(playerNotice, playerCharacterNotice, nowTime);

				this.addGuildWarPoint = addGuildWarPoint;
				this.addGuildWarContributionPoint = addGuildWarContributionPoint;
				this.addGuildCoin = addGuildCoin;
				this.straightWinCount		= straightWinCount;
			}
		}
	}
}
