/*
 * Carries the claim for a normal stage reward inside an act, at Version 2. It has the same shape
 * as the elite claim: the request holds an act number and a first-reward flag, and the response
 * holds the flag, a repeat count and a reward count. Every constructor that takes arguments routes
 * through Set, which fills the inherited header first and then this packet's fields.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
/// <summary>
/// 노멀 스테이지 결과 보상 받기
/// </summary>
public static class RewardStageNormalInActRepetition
{
	public const Common.Define.eProtocolCode	ProtocolCode	= Common.Define.eProtocolCode.RewardStageNormalInActRepetition;
	public const short	Version			= 2;

	public sealed class Request : Common.ProtocolGameRequest
	{
		public sbyte			actNumber;
		/// <summary>
		/// The client states here whether it is claiming the first reward, and the response echoes
		/// its own value of the flag.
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
			// Delegating to Set keeps a single place that assigns the fields, for both new and
			// reused instances.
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
		public int				repeatCount;
		/// <summary>
		/// This count is separate from repeatCount, and nothing here derives one from the other.
		/// </summary>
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
			// The header has to be set through the inherited overload here, because this
			// constructor path does not chain to the base constructor that takes arguments.
			Set(playerNotice, playerCharacterNotice, nowTime);
			this.isFirstReward		= isFirstReward;
			this.repeatCount		= repeatCount;
			this.rewardCount		= rewardCount;
		}
	}
}
}
