/*
 * Defines the messages for entering an occupation war stage, under the EnterStageOccupationWar
 * code and version 1. The request narrows an eOccupationWarMode to one signed byte. The response
 * returns a stage entry authentication number, season win and defeat counts, the current admission
 * count and its recharge time.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class EnterStageOccupationWar
	{
		public const PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode	ProtocolCode		= Common.Define.eProtocolCode.EnterStageOccupationWar;
		public const short							Version				= 1;
		
		
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			public sbyte								stageMode = -1;			// -1이면 전체대상
			
			/// <summary>
			/// Keeps the field initializer, so stageMode stays at -1, which means every mode is
			/// targeted.
			/// </summary>
			public							Request()
			{
			}
			
			public							Request(UInt64 authenticationNumber, UInt64 characterId, eOccupationWarMode stageMode)
				: base(authenticationNumber, characterId)
			{
				Set(authenticationNumber, characterId, stageMode);
			}
			
			
			public void						Set(UInt64 authenticationNumber, UInt64 characterId, eOccupationWarMode stageMode)
			{
				Set(authenticationNumber, characterId);
				
				// Overwrites the -1 default. Passing an eOccupationWarMode whose value is -1
				// restores the all-modes meaning.
				this.stageMode							= (sbyte)stageMode;
			}
		}

		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			public ulong								stageAuthNumber;			// 입장 인증번호
			public int									seasonWinCount;				// 시즌승리횟수
			public int									seasonDefeatCount;			// 시즌패배횟수
			public int									admission;					// 현재입장권수
			public DateTime								admissionRechargeDateTime;	// 입장권 충전 시간
			
			public							Response()
			{
			}
			
			public							Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, ulong stageAuthNumber, int admission, DateTime admissionRechargeDateTime)
			{
				// seasonWinCount and seasonDefeatCount are not parameters here or in Set, so they
				// stay 0 unless they are assigned afterward.
				Set(playerNotice, playerCharacterNotice, nowTime, stageAuthNumber, admission, admissionRechargeDateTime);
			}
			
			
			public void						Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, ulong stageAuthNumber, int admission, DateTime admissionRechargeDateTime)
			{
				Set(playerNotice, playerCharacterNotice, nowTime);
				
				this.stageAuthNumber					= stageAuthNumber;
				this.admission							= admission;
				this.admissionRechargeDateTime			= admissionRechargeDateTime;
			}
		}
	}
}
