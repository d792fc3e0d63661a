using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	/// <summary>
	/// 초월 스테이지
	/// </summary>
	public class StageTranscendence
	{
		#region Field

		/// <summary>
		/// 등급
		/// </summary>
		public int stageGrade;

		/// <summary>
		/// 파티 플레이 모드
		/// </summary>
		public sbyte partyPlayMode;

		/// <summary>
		/// 시작한 스테이지 인덱스
		/// 1부터
		/// </summary>
		public ulong stageAuthNumber;

		/// <summary>
		/// 시작 날짜 / 시간
		/// </summary>
		public DateTime startDateTime = TimeUtility.MySQL.DateTimeMinimum;

		/// <summary>
		/// 클리어 등급
		/// </summary>
		public sbyte clearGrade;

		/// <summary>
		/// 최고 점수
		/// </summary>
		public int topScore;

		/// <summary>
		/// 최고 점수를 내었던 시간 (단위: 초)
		/// </summary>
		public int topSecond;

		/// <summary>
		/// 즉시 부활 스킬에 의해 부활한 횟수
		/// </summary>
		public int reviveInstantlyCount;

		#endregion

		#region Method

		/// <summary>
		/// 기본 생성자
		/// </summary>
		public StageTranscendence()
		{
		}

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="stageGrade">등급</param>
		/// <param name="partyPlayMode">파티 플레이 모드</param>
		/// <param name="stageAuthNumber">시작한 스테이지 인덱스</param>
		/// <param name="startDateTime">시작 날짜 / 시간</param>
		/// <param name="clearGrade">클리어 등급</param>
		/// <param name="topScore">최고 점수</param>
		/// <param name="topSecond">최고 점수를 내었던 시간 (단위: 초)</param>
		/// <param name="reviveInstantlyCount">즉시 부활 스킬에 의해 부활한 횟수</param>
		public StageTranscendence(int stageGrade , ePartyPlayMode partyPlayMode , ulong stageAuthNumber , DateTime startDateTime , sbyte clearGrade , int topScore , int topSecond , int reviveInstantlyCount)
		{
			// Values are copied unchecked. The party play mode enum is narrowed to sbyte, so its
			// values must fit that range.
			this.stageGrade = stageGrade;
			this.partyPlayMode = (sbyte)partyPlayMode;
			// Auth numbers start at 1, leaving 0 for no stage started.
			this.stageAuthNumber = stageAuthNumber;
			// Overwrites the MySQL-minimum start time that the default constructor leaves in
			// place.
			this.startDateTime = startDateTime;
			this.clearGrade = clearGrade;
			this.topScore = topScore;
			this.topSecond = topSecond;
			// The revive count is stored as sent, and nothing here bounds it.
			this.reviveInstantlyCount = reviveInstantlyCount;
		}

		#endregion
	} // class StageTranscendence
} // namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
