/*
 * Carries the claim for a guardian raid stage reward. The request holds nothing beyond the
 * inherited header. The response returns a first-reward flag and a repeat count, which are filled
 * after the header through constructor chaining.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
/// <summary>
/// 가디언 스테이지 결과 보상 받기
/// </summary>
public static class RewardStageGuardianRaidRepetition
{
	public const Common.Define.eProtocolCode	ProtocolCode	= Common.Define.eProtocolCode.RewardStageGuardianRaidRepetition;
	public const short	Version			= 1;

	public sealed class Request : Common.ProtocolGameRequest
	{
		public Request()
		{
		}

		public Request(
				ulong userId,
				ulong authenticationNumber,
				ulong characterId)
		: base(authenticationNumber, characterId)
		{
		}
	}

	public sealed class Response : Common.ProtocolGameResponse
	{
		public bool				isFirstReward;
		public int				repeatCount;

		public Response()
		{
		}

		public Response(
				uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
				bool isFirstReward, int repeatCount)
		: base(playerNotice, playerCharacterNotice, nowTime)
		{
			// Unlike the act-based reward responses, this one carries no reward count, only the
			// flag and the repeat count.
			this.isFirstReward		= isFirstReward;
			this.repeatCount		= repeatCount;
		}
	}
}
}
