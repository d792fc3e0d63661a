using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	/// <summary>
	/// 주간 던전
	/// </summary>
	public sealed class StageWeekly
	{
		#region Field

		/// <summary>
		/// 등급
		/// </summary>
		public int stageGrade;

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
		public StageWeekly()
		{
		}

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="stageGrade">등급</param>
		/// <param name="startDateTime">시작 날짜 / 시간</param>
		/// <param name="clearGrade">클리어 등급</param>
		/// <param name="topScore">최고 점수</param>
		/// <param name="topSecond">최고 점수를 내었던 시간 (단위: 초)</param>
		public StageWeekly(int stageGrade , DateTime startDateTime , sbyte clearGrade , int topScore , int topSecond)
		{
			// Values are copied as given. stageGrade is not checked against the weekly grade
			// arrays kept in StageRecord.
			this.stageGrade = stageGrade;
			// Overwrites the TimeUtility.MySQL.DateTimeMinimum default used when no start time is
			// given.
			this.startDateTime = startDateTime;
			this.clearGrade = clearGrade;
			this.topScore = topScore;
			// topSecond is in seconds and pairs with topScore.
			this.topSecond = topSecond;
		}

		#endregion
	} // class StageWeekly
} // namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
