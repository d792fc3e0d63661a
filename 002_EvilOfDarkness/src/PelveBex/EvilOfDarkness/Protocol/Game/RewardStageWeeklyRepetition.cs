/*
 * Carries the claim for a weekly stage reward. The request holds only the inherited header. The
 * response returns whether the reward was a first reward and how many repeats were counted, and it
 * is filled through the base constructor.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
/// <summary>
/// 주간 스테이지 결과 보상 받기
/// </summary>
public static class RewardStageWeeklyRepetition
{
	public const Common.Define.eProtocolCode	ProtocolCode	= Common.Define.eProtocolCode.RewardStageWeeklyRepetition;
	public const short	Version			= 1;

	public sealed class Request : Common.ProtocolGameRequest
	{
		public Request()
		{
		}

		public Request(
				ulong authenticationNumber,
				ulong characterId)
		: base(authenticationNumber, characterId)
		{
		}
	}

	public sealed class Response : Common.ProtocolGameResponse
	{
		/// <summary>
		/// No act number is sent in either direction here, unlike the act-based reward claims.
		/// </summary>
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
			this.isFirstReward		= isFirstReward;
			this.repeatCount		= repeatCount;
		}
	}
}
}
