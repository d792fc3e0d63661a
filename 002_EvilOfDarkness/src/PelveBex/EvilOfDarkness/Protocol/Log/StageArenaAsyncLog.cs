/*
 * Builds an asynchronous arena log record. It holds the player's own rank and grade, the
 * opponent's user id, character id, level, rank and grade, a clear flag, the play time in seconds,
 * and the battle result. The constructor calls Set, which fills the common log header through the
 * inherited four-argument Set and then copies all ten fields, so an instance can be refilled.
 * Version 2 matches the existing comment on the battle result field.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Log
{
/// <summary>
/// 아레나 비동기식 로그
/// </summary>
public static class StageArenaAsyncLog
{
	public const Common.Define.eProtocolCode	ProtocolCode			= Common.Define.eProtocolCode.StageArenaAsyncLog;
	public const short	Version	= 2;	// 스테이지 결과 추가로, 버전업

	public sealed class Request : Common.ProtocolLogRequest
	{
		public int					rank;				// 자신의 순위
		public int					rankGrade;			// 자신의 등급
		public ulong				enemyUserId;		// 상대방 유저아이디
		public ulong				enemyCharacterId;	// 상대방 캐릭터 아이디
		public int					enemyCharacterLevel;// 상대방 캐릭터 레벨
		public int					enemyRank;			// 상대방의 순위
		public int					enemyRankGrade;		// 상대방의 등급
		public bool					isClear;
		public int					playSeconds;	// 플레이 초
		/// <summary>
		/// The result is kept as the enum type itself, while StageResultArenaAsync narrows the same
		/// enum to an sbyte.
		/// </summary>
		public Define.Stage.eResult	battleResult;

		public Request()
		{
		}

		/// <summary>
		/// The parameters fall into groups: the own rank pair, then the five enemy values, then the
		/// clear flag, seconds and result. Positional callers must keep this order.
		/// </summary>
		public Request(
				ulong userId, ulong characterId, int characterLevel, int generalTypeCode,
				int rank, int rankGrade,
				ulong enemyUserId, ulong enemyCharacterId, int enemyCharacterLevel, int enemyRank, int enemyRankGrade,
				bool isClear, int playSeconds, Define.Stage.eResult battleResult)
		{
			Set(userId, characterId, characterLevel, generalTypeCode,
					rank, rankGrade,
					enemyUserId, enemyCharacterId, enemyCharacterLevel, enemyRank, enemyRankGrade,
					isClear, playSeconds, battleResult);
		}

		public void Set(
				ulong userId, ulong characterId, int characterLevel, int generalTypeCode,
				int rank, int rankGrade,
				ulong enemyUserId, ulong enemyCharacterId, int enemyCharacterLevel, int enemyRank, int enemyRankGrade,
				bool isClear, int playSeconds, Define.Stage.eResult battleResult)
		{
			// The header goes first so the fields below are set on top of a fully filled base.
			Set(userId, characterId, characterLevel, generalTypeCode);

			this.rank				= rank;
			this.rankGrade			= rankGrade;
			this.enemyUserId		= enemyUserId;
			this.enemyCharacterId	= enemyCharacterId;
			this.enemyCharacterLevel	= enemyCharacterLevel;
			this.enemyRank			= enemyRank;
			this.enemyRankGrade		= enemyRankGrade;
			this.isClear			= isClear;
			// Play time is a whole number of seconds in an int, so any fraction is left to the
			// caller to round.
			this.playSeconds		= playSeconds;
			this.battleResult		= battleResult;
		}
	}
}
}
