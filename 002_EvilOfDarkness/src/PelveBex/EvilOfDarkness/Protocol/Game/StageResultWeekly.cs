/*
 * Defines the weekly stage result exchange under one protocol code and version. The Request
 * reports a stage code, its outcome and the seconds played. The Response returns the result, clear
 * grade, experience, reward equipment and worth arrays, the admission count and its recharge time.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using eStageResult = PelveBex.EvilOfDarkness.Define.Stage.eResult;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class StageResultWeekly
	{
		public const eProtocolCode ProtocolCode   = eProtocolCode.StageResultWeekly;
		public const short         Version        = 1;

		public sealed class Request : ProtocolGameRequest
		{
			public int     stageCode;
			public sbyte   stageResult;
			public int     playSeconds;

			public Request() { }
			public Request(ulong authenticationNumber, ulong characterId
			             , int stageCode, eStageResult stageResult, int playSeconds)
				:
				base(authenticationNumber, characterId)
			{
				this.stageCode    = stageCode;
				// Stored as one signed byte; the same eStageResult alias, narrowed the same way,
				// fills resultType in the Response.
				this.stageResult  = (sbyte)stageResult;
				this.playSeconds  = playSeconds;
			}
		}
		
		public sealed class Response : ProtocolGameResponse
		{
			public sbyte			resultType;
			public sbyte			clearGrade;
			public long				experience;
			/// <summary>
			/// Both reward arrays are null after the parameterless constructor; the other
			/// constructor keeps the caller's arrays as they are, without copying them.
			/// </summary>
			public EquipmentItem[]	rewardEquipments;
			public Worth[]			rewardWorthes;
			public int				admission;
			public DateTime			admissionRechargeDateTime;
			
			public Response() { }
			public Response(uint playerNotice, uint playerCharacterNotice
			              , DateTime nowTime, eStageResult resultType
			              , sbyte clearGrade, long experience
			              , EquipmentItem[] rewardEquipments, Worth[] rewardWorthes
			              , int admission, DateTime admissionRechargeDateTime)
				:
				base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.resultType					= (sbyte)resultType;
				this.clearGrade					= clearGrade;
				this.experience					= experience;
				this.rewardEquipments			= rewardEquipments;
				this.rewardWorthes				= rewardWorthes;
				this.admission					= admission;
				this.admissionRechargeDateTime	= admissionRechargeDateTime;
			}
		}
	}
}
