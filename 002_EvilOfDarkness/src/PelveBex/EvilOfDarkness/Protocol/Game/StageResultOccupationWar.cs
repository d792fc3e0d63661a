/*
 * Reports the result of an occupation war stage. The request carries a stage auth number and three
 * enums narrowed to sbyte: the mode, the party play type and the result. The response returns
 * party ranks, a play money reward, per-rank rewards, the admission count and the time it next
 * recharges. The constructor chains to the base for the header and then casts each enum before
 * storing it.
 */
using System;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
/// <summary>
/// 점령전 결과 처리
/// </summary>
public static class StageResultOccupationWar
{
	public const Common.Define.eProtocolCode	ProtocolCode	= Common.Define.eProtocolCode.StageResultOccupationWar;
	public const short	Version			= 1;

	public sealed class Request : Common.ProtocolGameRequest
	{
		public ulong			stageAuthNumber;
		public sbyte			partyPlayType;
		public sbyte			stageResult;
		/// <summary>
		/// A default of -1 stays only when the parameterless constructor is used. The constructor
		/// with arguments always overwrites it with the cast mode.
		/// </summary>
		public sbyte			stageMode			= -1;

		public Request()
		{
		}

		/// <summary>
		/// The parameter order differs from the field order: mode comes first and joinType maps to
		/// partyPlayType, so positional callers must follow this list.
		/// </summary>
		public Request(
				ulong authenticationNumber,
				ulong characterId,
				eOccupationWarMode stageMode,
				ulong stageAuthNumber,
				ePartyPlayMode joinType,
				Define.Stage.eResult stageResult)
		: base(authenticationNumber, characterId)
		{
			this.stageMode			= (sbyte)stageMode;
			this.stageAuthNumber	= stageAuthNumber;
			this.partyPlayType		= (sbyte)joinType;
			this.stageResult		= (sbyte)stageResult;
		}
	}

	public sealed class Response : Common.ProtocolGameResponse
	{
		/// <summary>
		/// partyRanks and partyPlayRewards are separate arrays, and nothing here makes them the
		/// same length.
		/// </summary>
		public PartyPlayRank[]			partyRanks;
		public int						rewardMoneyGamePlay;
		public PartyPlayRankReward[]	partyPlayRewards;
		public int						admission; // 입장권
		public DateTime					admissionRechargeDateTime;

		public Response()
		{
		}

		public Response(
				uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
				PartyPlayRank[] partyRanks, int rewardMoneyGamePlay, PartyPlayRankReward[] partyPlayRewards, int admission, DateTime admissionRechargeDateTime)
		: base(playerNotice, playerCharacterNotice, nowTime)
		{
			this.partyRanks				= partyRanks;
			this.rewardMoneyGamePlay	= rewardMoneyGamePlay;
			this.partyPlayRewards		= partyPlayRewards;
			this.admission				= admission;
			this.admissionRechargeDateTime = admissionRechargeDateTime;
		}
	}
}
}
