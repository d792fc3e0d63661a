using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	/// <summary>
	/// 엘리트 스테이지
	/// </summary>
	public sealed class StageElite
	{
		#region Field

		/// <summary>
		/// 현재 진행 중인 액트 번호
		/// </summary>
		public sbyte actNumber;

		/// <summary>
		/// 현재 진행 중인 액트 안에서 스테이지 번호
		/// </summary>
		public sbyte stageNumberInAct;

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
		/// 남은 플레이 가능 횟수
		/// </summary>
		public int remainPlayCount;

		/// <summary>
		/// 리셋 횟수
		/// </summary>
		public int resetCount;

		/// <summary>
		/// 리셋 날짜 / 시간
		/// </summary>
		public DateTime resetDateTime;

		#endregion

		#region Method

		/// <summary>
		/// 기본 생성자
		/// </summary>
		public StageElite()
		{
		}

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="actNumber">현재 진행 중인 액트 번호</param>
		/// <param name="stageNumberInAct">현재 진행 중인 액트 안에서 스테이지 번호</param>
		/// <param name="stageAuthNumber">시작한 스테이지 인덱스</param>
		/// <param name="startDateTime">시작 날짜 / 시간</param>
		/// <param name="clearGrade">클리어 등급</param>
		/// <param name="topScore">최고 점수</param>
		/// <param name="topSecond">최고 점수를 내었던 시간 (단위: 초)</param>
		/// <param name="remainPlayCount">남은 플레이 가능 횟수</param>
		/// <param name="resetCount">리셋 횟수</param>
		/// <param name="resetDateTime">리셋 날짜 / 시간</param>
		public StageElite(sbyte actNumber , sbyte stageNumberInAct , ulong stageAuthNumber , DateTime startDateTime , sbyte clearGrade , int topScore , int topSecond , int remainPlayCount , int resetCount , DateTime resetDateTime)
		{
			// All fields are copied as given with no validation. The start time passed here
			// replaces the TimeUtility.MySQL.DateTimeMinimum default that a default-constructed
			// instance keeps.
			this.actNumber = actNumber;
			this.stageNumberInAct = stageNumberInAct;
			// Stage auth numbers start from 1, so 0 can stand for no stage started.
			this.stageAuthNumber = stageAuthNumber;
			this.startDateTime = startDateTime;
			this.clearGrade = clearGrade;
			this.topScore = topScore;
			this.topSecond = topSecond;
			// The remaining count is stored as sent. Nothing here keeps it non-negative or ties it
			// to resetCount.
			this.remainPlayCount = remainPlayCount;
			this.resetCount = resetCount;
			// resetDateTime has no field initializer, unlike startDateTime. A default-constructed
			// instance therefore holds DateTime.MinValue here rather than the MySQL minimum.
			this.resetDateTime = resetDateTime;
		}

		#endregion
	} // class StageElite
} // namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
