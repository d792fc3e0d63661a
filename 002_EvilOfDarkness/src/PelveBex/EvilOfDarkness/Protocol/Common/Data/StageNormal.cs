using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	/// <summary>
	/// 일반 스테이지
	/// </summary>
	public sealed class StageNormal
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

		#endregion

		#region Method

		/// <summary>
		/// 기본 생성자
		/// </summary>
		public StageNormal()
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
		public StageNormal(sbyte actNumber , sbyte stageNumberInAct , ulong stageAuthNumber , DateTime startDateTime , sbyte clearGrade , int topScore , int topSecond)
		{
			// Values are copied unchecked. The act and stage numbers are sbyte, so each must stay
			// within -128..127.
			this.actNumber = actNumber;
			this.stageNumberInAct = stageNumberInAct;
			// Auth numbers count from 1, so 0 is free to mean nothing has been started.
			this.stageAuthNumber = stageAuthNumber;
			// This overwrites the TimeUtility.MySQL.DateTimeMinimum default used by the
			// parameterless constructor.
			this.startDateTime = startDateTime;
			this.clearGrade = clearGrade;
			this.topScore = topScore;
			// topSecond is measured in seconds and belongs to the run that produced topScore.
			this.topSecond = topSecond;
		}

		#endregion
	} // class StageNormal
} // namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
