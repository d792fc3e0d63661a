/*
 * Carries the claim for an elite stage reward inside an act, at Version 2. The request names the
 * act and says whether this is the first reward. The response returns the first-reward flag along
 * with a repeat count and a reward count. Requests and responses fill the inherited header through
 * base Set overloads before their own fields, and the full constructors call Set so an instance
 * can be refilled.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
/// <summary>
/// 엘리트 스테이지 결과 보상 받기
/// </summary>
public static class RewardStageEliteInActRepetition
{
	public const Common.Define.eProtocolCode	ProtocolCode	= Common.Define.eProtocolCode.RewardStageEliteInActRepetition;
	public const short	Version			= 2;

	public sealed class Request : Common.ProtocolGameRequest
	{
		public sbyte			actNumber;
		/// <summary>
		/// This flag appears in the request and again in the response, and each side is set on its
		/// own.
		/// </summary>
		public bool				isFirstReward;

		public Request()
		{
		}

		public Request(
				ulong authenticationNumber,
				ulong characterId,
				sbyte actNumber,
				bool isFirstReward)
		{
			Set(authenticationNumber, characterId, actNumber, isFirstReward);
		}

		public void Set(
				ulong authenticationNumber,
				ulong characterId,
				sbyte actNumber,
				bool isFirstReward)
		{
			Set(authenticationNumber, characterId);
			this.actNumber			= actNumber;
			this.isFirstReward		= isFirstReward;
		}
	}

	public sealed class Response : Common.ProtocolGameResponse
	{
		public bool				isFirstReward;
		/// <summary>
		/// repeatCount and rewardCount are separate ints, and this class keeps no rule between
		/// them, such as one being at most the other.
		/// </summary>
		public int				repeatCount;
		public int				rewardCount;

		public Response()
		{
		}

		public Response(
				uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
				bool isFirstReward, int repeatCount, int rewardCount)
		{
			Set(playerNotice, playerCharacterNotice, nowTime, isFirstReward, repeatCount, rewardCount);
		}

		public void Set(
				uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
				bool isFirstReward, int repeatCount, int rewardCount)
		{
			// The header goes in first through the three-argument inherited Set. The three reward
			// fields are then overwritten on every call.
			Set(playerNotice, playerCharacterNotice, nowTime);
			this.isFirstReward		= isFirstReward;
			this.repeatCount		= repeatCount;
			this.rewardCount		= rewardCount;
		}
	}
}
}
