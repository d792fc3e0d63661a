using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	/// <summary>
	/// 균열 스테이지
	/// </summary>
	public sealed class StageRift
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
		/// 클리어한 최신 웨이브 인덱스
		/// 아예 진행하지 않았거나 클리어한 스테이지가 없는 경우는 -1
		/// </summary>
		public sbyte completedWaveIndex = -1;

		/// <summary>
		/// 방금 끝낸 스테이지에서 클리어한 최신 웨이브 인덱스
		/// </summary>
		public sbyte nowClearedWaveIndex = -1;

		/// <summary>
		/// 이번에 플레이한 스테이지 인덱스
		/// </summary>
		public uint waveAuthNumber;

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

		#endregion

		#region Method

		/// <summary>
		/// 기본 생성자
		/// </summary>
		public StageRift()
		{
		}

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="stageGrade">등급</param>
		/// <param name="partyPlayMode">파티 플레이 모드</param>
		/// <param name="stageAuthNumber">시작한 스테이지 인덱스</param>
		/// <param name="completedWaveIndex">클리어한 최신 웨이브 인덱스</param>
		/// <param name="nowClearedWaveIndex">방금 끝낸 스테이지에서 클리어한 최신 웨이브 인덱스</param>
		/// <param name="waveAuthNumber">이번에 플레이한 스테이지 인덱스</param>
		/// <param name="startDateTime">시작 날짜 / 시간</param>
		/// <param name="clearGrade">클리어 등급</param>
		/// <param name="topScore">최고 점수</param>
		/// <param name="topSecond">최고 점수를 내었던 시간 (단위: 초)</param>
		public StageRift(int stageGrade , ePartyPlayMode partyPlayMode , ulong stageAuthNumber, sbyte completedWaveIndex, sbyte nowClearedWaveIndex, uint waveAuthNumber, DateTime startDateTime , sbyte clearGrade , int topScore , int topSecond)
		{
			// Fields are copied with no checks. partyPlayMode is narrowed from its enum to sbyte,
			// so enum values must fit in -128..127.
			this.stageGrade = stageGrade;
			this.partyPlayMode = (sbyte)partyPlayMode;
			this.stageAuthNumber = stageAuthNumber;
			// -1 means no wave cleared or the run was never started. Index 0 is therefore the
			// first cleared wave, not an empty state.
			this.completedWaveIndex = completedWaveIndex;
			// nowClearedWaveIndex covers only the run just finished, while completedWaveIndex
			// keeps the latest overall. Both default to -1.
			this.nowClearedWaveIndex = nowClearedWaveIndex;
			// waveAuthNumber is uint, unlike the ulong stageAuthNumber. The two are stored
			// independently.
			this.waveAuthNumber = waveAuthNumber;
			// This replaces the TimeUtility.MySQL.DateTimeMinimum default kept by the
			// parameterless constructor.
			this.startDateTime = startDateTime;
			this.clearGrade = clearGrade;
			this.topScore = topScore;
			this.topSecond = topSecond;
		}

		#endregion
	} // class StageRift
} // namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
