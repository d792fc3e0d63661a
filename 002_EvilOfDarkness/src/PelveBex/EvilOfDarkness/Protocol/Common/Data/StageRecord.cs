using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	/// <summary>
	/// 스테이지 기록
	/// </summary>
	public sealed class StageRecord
	{
		#region Field

		#region StageRaid

		/// <summary>
		/// 지원 병력 소환 남은 횟수
		/// </summary>
		public int callFriendRemainCount;

		/// <summary>
		/// 지원 병력 소환 횟수 리셋 날짜 / 시간
		/// </summary>
		public DateTime callFriendCountResetDateTime;

		#endregion

		#region StageNormal

		/// <summary>
		/// 마지막으로 플레이했던 스테이지 액트 번호
		/// </summary>
		public sbyte lastPlayedActNormal;

		/// <summary>
		/// 마지막으로 플레이했던 스테이지의 액트에서 스테이지 번호
		/// </summary>
		public sbyte lastPlayedStageNumberInActNormal;

		/// <summary>
		/// 지금까지 플레이했던 가장 먼 스테이지의 액트 번호
		/// </summary>
		public sbyte farPlayedActNormal;

		/// <summary>
		/// 지금까지 플레이했던 가장 먼 스테이지의 액트에서 스테이지 번호
		/// </summary>
		public sbyte farPlayedStageNumberInActNormal;

		#endregion

		#region StageElite

		/// <summary>
		/// 마지막으로 플레이했던 스테이지 액트 번호
		/// </summary>
		public sbyte lastPlayedActElite;

		/// <summary>
		/// 마지막으로 플레이했던 스테이지의 액트에서 스테이지 번호
		/// </summary>
		public sbyte lastPlayedStageNumberInActElite;

		/// <summary>
		/// 지금까지 플레이했던 가장 먼 스테이지의 액트 번호
		/// </summary>
		public sbyte farPlayedActElite;

		/// <summary>
		/// 지금까지 플레이했던 가장 먼 스테이지의 액트에서 스테이지 번호
		/// </summary>
		public sbyte farPlayedStageNumberInActElite;

		#endregion

		#region StageRift

		/// <summary>
		/// 마지막으로 플레이 했던 스테이지 등급
		/// 최고로는 14
		/// </summary>
		public int lastPlayedStageGradeRift;

		/// <summary>
		/// 지금까지 플레이 했던 가장 먼 스테이지 등급
		/// 최고로는 14
		/// </summary>
		public int farPlayedStageGradeRift;

		/// <summary>
		/// 남은 플레이 가능 횟수
		/// </summary>
		public int riftRemainPlayCount;

		/// <summary>
		/// 플레이 카운트 최대치
		/// </summary>
		public int riftPlayCountMax;

		/// <summary>
		/// 리셋 횟수
		/// </summary>
		public int riftResetCount;

		/// <summary>
		/// 리셋 날짜 / 시간
		/// </summary>
		public DateTime riftResetDateTime;

		#endregion

		#region StageTranscendence

		/// <summary>
		/// 마지막으로 플레이 했던 스테이지 등급
		/// </summary>
		public int lastPlayedStageGradeTranscendence;

		/// <summary>
		/// 지금까지 플레이 했던 가장 먼 스테이지 등급
		/// </summary>
		public int farPlayedStageGradeTranscendence;

		#endregion

		#region StageWeekly

		/// <summary>
		/// 마지막으로 플레이 했던 스테이지 등급
		/// </summary>
		public int[] lastPlayedStageGradesWeekly = new int[7];

		/// <summary>
		/// 지금까지 플레이 했던 가장 먼 스테이지 등급
		/// </summary>
		public int[] farPlayedStageGradesWeekly = new int[7];

		#endregion

		/// <summary>
		/// 주간 던전 남은 플레이 가능 횟수
		/// </summary>
		public int weeklyRemainPlayCount;

		/// <summary>
		/// 주간 던전 플레이 카운트 최대치
		/// </summary>
		public int weeklyPlayCountMax;

		/// <summary>
		/// 주간 던전 리셋 횟수
		/// </summary>
		public int weeklyResetCount;

		/// <summary>
		/// 주간 던전 리셋 날짜 / 시간
		/// </summary>
		public DateTime weeklyResetDateTime;

		/// <summary>
		/// 저번 주 플레이했던 오늘의 주간 던전 재도전 횟수
		/// </summary>
		public int weeklyRepeatCount;

		#region StageGuardianRaid

		/// <summary>
		/// 마지막으로 플레이 했던 수호자 레이드 던전의 스테이지 등급
		/// </summary>
		public int guardianRaidLastPlayedStageGrade;

		/// <summary>
		/// 지금까지 플레이 했던 수호자 레이드 던전 중 가장 높은 스테이지 등급
		/// </summary>
		public int guardianRaidFarPlayedStageGrade;

		/// <summary>
		/// 남은 수호자 레이드 던전 플레이 가능 횟수
		/// </summary>
		public int guardianRaidRemainPlayCount;

		/// <summary>
		/// 수호자 레이드 던전 플레이 카운트 최대치
		/// </summary>
		public int guardianRaidPlayCountMax;

		/// <summary>
		/// 수호자 레이드 던전 리셋 횟수
		/// </summary>
		public int guardianRaidResetCount;

		/// <summary>
		/// 수호자 레이드 던전 리셋 날짜 / 시간
		/// </summary>
		public DateTime guardianRaidResetDateTime;

		/// <summary>
		/// 저번 주 플레이한 오늘 요일의 수호자 레이드 던전 재도전 횟수
		/// </summary>
		public int guardianRaidRepeatCount;

		#endregion

		#region StageArenaAsync

		/// <summary>
		/// 비동기 아레나 스테이지 인증번호
		/// </summary>
		public ulong arenaAsyncAuthNumber;

		/// <summary>
		/// 비동기 아레나 남은 플레이 횟수
		/// </summary>
		public int arenaAsyncRemainPlayCount;

		/// <summary>
		/// 비동기 아레나 최대 플레이 횟수
		/// </summary>
		public int arenaAsyncPlayCountMax;

		/// <summary>
		/// 리셋 횟수
		/// </summary>
		public int arenaAsyncResetCount;

		/// <summary>
		/// 리셋 날짜 / 시간
		/// </summary>
		public DateTime arenaAsyncResetDateTime;

		/// <summary>
		/// 연승 카운트
		/// </summary>
		public int arenaAsyncStraightWinCount;

		/// <summary>
		/// 연패 카운트
		/// </summary>
		public int arenaAsyncStraightDefeatCount;

		/// <summary>
		/// 주간 종료 날짜 / 시간
		/// </summary>
		public DateTime arenaAsyncWeeklyEndDateTime;

		#endregion StageArenaAsync

		#endregion

		#region Method

		/// <summary>
		/// 기본 생성자
		/// </summary>
		public StageRecord()
		{
		}

		/// <summary>
		/// 생성자
		/// </summary>
		///
		/// <param name="callFriendRemainCount">지원 병력 소환 남은 횟수</param>
		/// <param name="callFriendCountResetDateTime">지원 병력 소환 횟수 리셋 날짜 / 시간</param>
		///
		/// <param name="lastPlayedActNormal">마지막으로 플레이했던 스테이지 액트 번호</param>
		/// <param name="lastPlayedStageNumberInActNormal">마지막으로 플레이했던 스테이지의 액트에서 스테이지 번호</param>
		/// <param name="farPlayedActNormal">지금까지 플레이했던 가장 먼 스테이지의 액트 번호</param>
		/// <param name="farPlayedStageNumberInActNormal">지금까지 플레이했던 가장 먼 스테이지의 액트에서 스테이지 번호</param>
		///
		/// <param name="lastPlayedActElite">마지막으로 플레이했던 스테이지 액트 번호</param>
		/// <param name="lastPlayedStageNumberInActElite">마지막으로 플레이했던 스테이지의 액트에서 스테이지 번호</param>
		/// <param name="farPlayedActElite">지금까지 플레이했던 가장 먼 스테이지의 액트 번호</param>
		/// <param name="farPlayedStageNumberInActElite">지금까지 플레이했던 가장 먼 스테이지의 액트에서 스테이지 번호</param>
		///
		/// <param name="lastPlayedStageGradeRift">마지막으로 플레이 했던 스테이지 등급 (최고로는 14)</param>
		/// <param name="farPlayedStageGradeRift">지금까지 플레이 했던 가장 먼 스테이지 등급 (최고로는 14)</param>
		/// <param name="riftRemainPlayCount">남은 플레이 가능 횟수</param>
		/// <param name="riftPlayCountMax">플레이 카운트 최대치</param>
		/// <param name="riftResetCount">리셋 횟수</param>
		/// <param name="riftResetDateTime">리셋 날짜 / 시간</param>
		///
		/// <param name="lastPlayedStageGradeTranscendence">마지막으로 플레이 했던 스테이지 등급</param>
		/// <param name="farPlayedStageGradeTranscendence">지금까지 플레이 했던 가장 먼 스테이지 등급</param>
		///
		/// <param name="lastPlayedStageGradesWeekly">마지막으로 플레이 했던 스테이지 등급</param>
		/// <param name="farPlayedStageGradesWeekly">지금까지 플레이 했던 가장 먼 스테이지 등급</param>
		/// <param name="weeklyRemainPlayCount">주간 던전 남은 플레이 가능 횟수</param>
		/// <param name="weeklyPlayCountMax">주간 던전 플레이 카운트 최대치</param>
		/// <param name="weeklyResetCount">주간 던전 리셋 횟수</param>
		/// <param name="weeklyResetDateTime">주간 던전 리셋 날짜 / 시간</param>
		/// <param name="weeklyRepeatCount">저번 주 플레이했던 오늘의 주간 던전 재도전 횟수</param>
		///
		/// <param name="guardianRaidLastPlayedStageGrade">마지막으로 플레이 했던 수호자 레이드 던전의 스테이지 등급</param>
		/// <param name="guardianRaidFarPlayedStageGrade">지금까지 플레이 했던 수호자 레이드 던전 중 가장 높은 스테이지 등급</param>
		/// <param name="guardianRaidRemainPlayCount">남은 수호자 레이드 던전 플레이 가능 횟수</param>
		/// <param name="guardianRaidPlayCountMax">수호자 레이드 던전 플레이 카운트 최대치</param>
		/// <param name="guardianRaidResetCount">수호자 레이드 던전 리셋 횟수</param>
		/// <param name="guardianRaidResetDateTime">수호자 레이드 던전 리셋 날짜 / 시간</param>
		/// <param name="guardianRaidRepeatCount">저번 주 플레이한 오늘 요일의 수호자 레이드 던전 재도전 횟수</param>
		///
        /// <param name="arenaAsyncAuthNumber">비동기 아레나 스테이지 인증번호</param>
        /// <param name="arenaAsyncRemainPlayCount">비동기 아레나 남은 플레이 횟수</param>
        /// <param name="arenaAsyncPlayCountMax">비동기 아레나 최대 플레이 횟수</param>
        /// <param name="arenaAsyncResetCount">리셋 횟수</param>
        /// <param name="arenaAsyncResetDateTime">리셋 날짜 / 시간</param>
        /// <param name="arenaAsyncStraightWinCount">연승 카운트</param>
        /// <param name="arenaAsyncStraightDefeatCount">연패 카운트</param>
        /// <param name="arenaAsyncWeeklyEndDateTime">주간 종료 날짜 / 시간</param>
		public StageRecord(
			int callFriendRemainCount,
			DateTime callFriendCountResetDateTime,

			sbyte lastPlayedActNormal,
			sbyte lastPlayedStageNumberInActNormal,
			sbyte farPlayedActNormal,
			sbyte farPlayedStageNumberInActNormal,

			sbyte lastPlayedActElite,
			sbyte lastPlayedStageNumberInActElite,
			sbyte farPlayedActElite,
			sbyte farPlayedStageNumberInActElite,

			int lastPlayedStageGradeRift,
			int farPlayedStageGradeRift,
			int riftRemainPlayCount,
			int riftPlayCountMax,
			int riftResetCount,
			DateTime riftResetDateTime,
			int lastPlayedStageGradeTranscendence,
			int farPlayedStageGradeTranscendence,
			int[] lastPlayedStageGradesWeekly,
			int[] farPlayedStageGradesWeekly,

			int weeklyRemainPlayCount,
			int weeklyPlayCountMax,
			int weeklyResetCount,
			DateTime weeklyResetDateTime,
			int weeklyRepeatCount,

			int guardianRaidLastPlayedStageGrade,
			int guardianRaidFarPlayedStageGrade,
			int guardianRaidRemainPlayCount,
			int guardianRaidPlayCountMax,
			int guardianRaidResetCount,
			DateTime guardianRaidResetDateTime,
			int guardianRaidRepeatCount,

			ulong arenaAsyncAuthNumber,
			int arenaAsyncRemainPlayCount,
			int arenaAsyncPlayCountMax,
			int arenaAsyncResetCount,
			DateTime arenaAsyncResetDateTime,
			int arenaAsyncStraightWinCount,
			int arenaAsyncStraightDefeatCount,
			DateTime arenaAsyncWeeklyEndDateTime
		)
		{
			// The constructor only forwards to Set, so both paths assign the same fields in the
			// same order. When a field is added, it must be added to both parameter lists.
			this.Set(
				callFriendRemainCount,
				callFriendCountResetDateTime,

				lastPlayedActNormal,
				lastPlayedStageNumberInActNormal,
				farPlayedActNormal,
				farPlayedStageNumberInActNormal,

				lastPlayedActElite,
				lastPlayedStageNumberInActElite,
				farPlayedActElite,
				farPlayedStageNumberInActElite,

				lastPlayedStageGradeRift,
				farPlayedStageGradeRift,
				riftRemainPlayCount,
				riftPlayCountMax,
				riftResetCount,
				riftResetDateTime,
				lastPlayedStageGradeTranscendence,
				farPlayedStageGradeTranscendence,
				lastPlayedStageGradesWeekly,
				farPlayedStageGradesWeekly,

				weeklyRemainPlayCount,
				weeklyPlayCountMax,
				weeklyResetCount,
				weeklyResetDateTime,
				weeklyRepeatCount,

				guardianRaidLastPlayedStageGrade,
				guardianRaidFarPlayedStageGrade,
				guardianRaidRemainPlayCount,
				guardianRaidPlayCountMax,
				guardianRaidResetCount,
				guardianRaidResetDateTime,
				guardianRaidRepeatCount,

				arenaAsyncAuthNumber,
				arenaAsyncRemainPlayCount,
				arenaAsyncPlayCountMax,
				arenaAsyncResetCount,
				arenaAsyncResetDateTime,
				arenaAsyncStraightWinCount,
				arenaAsyncStraightDefeatCount,
				arenaAsyncWeeklyEndDateTime
			);
		}

		/// <summary>
		/// 설정
		/// </summary>
		///
		/// <param name="callFriendRemainCount">지원 병력 소환 남은 횟수</param>
		/// <param name="callFriendCountResetDateTime">지원 병력 소환 횟수 리셋 날짜 / 시간</param>
		///
		/// <param name="lastPlayedActNormal">마지막으로 플레이했던 스테이지 액트 번호</param>
		/// <param name="lastPlayedStageNumberInActNormal">마지막으로 플레이했던 스테이지의 액트에서 스테이지 번호</param>
		/// <param name="farPlayedActNormal">지금까지 플레이했던 가장 먼 스테이지의 액트 번호</param>
		/// <param name="farPlayedStageNumberInActNormal">지금까지 플레이했던 가장 먼 스테이지의 액트에서 스테이지 번호</param>
		///
		/// <param name="lastPlayedActElite">마지막으로 플레이했던 스테이지 액트 번호</param>
		/// <param name="lastPlayedStageNumberInActElite">마지막으로 플레이했던 스테이지의 액트에서 스테이지 번호</param>
		/// <param name="farPlayedActElite">지금까지 플레이했던 가장 먼 스테이지의 액트 번호</param>
		/// <param name="farPlayedStageNumberInActElite">지금까지 플레이했던 가장 먼 스테이지의 액트에서 스테이지 번호</param>
		///
		/// <param name="lastPlayedStageGradeRift">마지막으로 플레이 했던 스테이지 등급 (최고로는 14)</param>
		/// <param name="farPlayedStageGradeRift">지금까지 플레이 했던 가장 먼 스테이지 등급 (최고로는 14)</param>
		/// <param name="riftRemainPlayCount">남은 플레이 가능 횟수</param>
		/// <param name="riftPlayCountMax">플레이 카운트 최대치</param>
		/// <param name="riftResetCount">리셋 횟수</param>
		/// <param name="riftResetDateTime">리셋 날짜 / 시간</param>
		///
		/// <param name="lastPlayedStageGradeTranscendence">마지막으로 플레이 했던 스테이지 등급</param>
		/// <param name="farPlayedStageGradeTranscendence">지금까지 플레이 했던 가장 먼 스테이지 등급</param>
		///
		/// <param name="lastPlayedStageGradesWeekly">마지막으로 플레이 했던 스테이지 등급</param>
		/// <param name="farPlayedStageGradesWeekly">지금까지 플레이 했던 가장 먼 스테이지 등급</param>
		/// <param name="weeklyRemainPlayCount">주간 던전 남은 플레이 가능 횟수</param>
		/// <param name="weeklyPlayCountMax">주간 던전 플레이 카운트 최대치</param>
		/// <param name="weeklyResetCount">주간 던전 리셋 횟수</param>
		/// <param name="weeklyResetDateTime">주간 던전 리셋 날짜 / 시간</param>
		/// <param name="weeklyRepeatCount">저번 주 플레이했던 오늘의 주간 던전 재도전 횟수</param>
		///
		/// <param name="guardianRaidLastPlayedStageGrade">마지막으로 플레이 했던 수호자 레이드 던전의 스테이지 등급</param>
		/// <param name="guardianRaidFarPlayedStageGrade">지금까지 플레이 했던 수호자 레이드 던전 중 가장 높은 스테이지 등급</param>
		/// <param name="guardianRaidRemainPlayCount">남은 수호자 레이드 던전 플레이 가능 횟수</param>
		/// <param name="guardianRaidPlayCountMax">수호자 레이드 던전 플레이 카운트 최대치</param>
		/// <param name="guardianRaidResetCount">수호자 레이드 던전 리셋 횟수</param>
		/// <param name="guardianRaidResetDateTime">수호자 레이드 던전 리셋 날짜 / 시간</param>
		/// <param name="guardianRaidRepeatCount">저번 주 플레이한 오늘 요일의 수호자 레이드 던전 재도전 횟수</param>
		///
        /// <param name="arenaAsyncAuthNumber">비동기 아레나 스테이지 인증번호</param>
        /// <param name="arenaAsyncRemainPlayCount">비동기 아레나 남은 플레이 횟수</param>
        /// <param name="arenaAsyncPlayCountMax">비동기 아레나 최대 플레이 횟수</param>
        /// <param name="arenaAsyncResetCount">리셋 횟수</param>
        /// <param name="arenaAsyncResetDateTime">리셋 날짜 / 시간</param>
        /// <param name="arenaAsyncStraightWinCount">연승 카운트</param>
        /// <param name="arenaAsyncStraightDefeatCount">연패 카운트</param>
        /// <param name="arenaAsyncWeeklyEndDateTime">주간 종료 날짜 / 시간</param>
		public void Set(
			int callFriendRemainCount,
			DateTime callFriendCountResetDateTime,

			sbyte lastPlayedActNormal,
			sbyte lastPlayedStageNumberInActNormal,
			sbyte farPlayedActNormal,
			sbyte farPlayedStageNumberInActNormal,

			sbyte lastPlayedActElite,
			sbyte lastPlayedStageNumberInActElite,
			sbyte farPlayedActElite,
			sbyte farPlayedStageNumberInActElite,

			int lastPlayedStageGradeRift,
			int farPlayedStageGradeRift,
			int riftRemainPlayCount,
			int riftPlayCountMax,
			int riftResetCount,
			DateTime riftResetDateTime,
			int lastPlayedStageGradeTranscendence,
			int farPlayedStageGradeTranscendence,
			int[] lastPlayedStageGradesWeekly,
			int[] farPlayedStageGradesWeekly,

			int weeklyRemainPlayCount,
			int weeklyPlayCountMax,
			int weeklyResetCount,
			DateTime weeklyResetDateTime,
			int weeklyRepeatCount,

			int guardianRaidLastPlayedStageGrade,
			int guardianRaidFarPlayedStageGrade,
			int guardianRaidRemainPlayCount,
			int guardianRaidPlayCountMax,
			int guardianRaidResetCount,
			DateTime guardianRaidResetDateTime,
			int guardianRaidRepeatCount,

			ulong arenaAsyncAuthNumber,
			int arenaAsyncRemainPlayCount,
			int arenaAsyncPlayCountMax,
			int arenaAsyncResetCount,
			DateTime arenaAsyncResetDateTime,
			int arenaAsyncStraightWinCount,
			int arenaAsyncStraightDefeatCount,
			DateTime arenaAsyncWeeklyEndDateTime
		)
		{
			// Set overwrites every field at once and performs no checks. Remaining counts,
			// maximums and reset counts are stored as sent, even when a remaining count exceeds
			// its maximum or is negative.
			this.callFriendRemainCount = callFriendRemainCount;
			this.callFriendCountResetDateTime = callFriendCountResetDateTime;

			// Act and stage numbers are sbyte and must fit in -128..127. The last-played and
			// farthest-played pairs are stored independently. Nothing here keeps the farthest pair
			// at or beyond the last pair.
			this.lastPlayedActNormal = lastPlayedActNormal;
			this.lastPlayedStageNumberInActNormal = lastPlayedStageNumberInActNormal;
			this.farPlayedActNormal = farPlayedActNormal;
			this.farPlayedStageNumberInActNormal = farPlayedStageNumberInActNormal;

			this.lastPlayedActElite = lastPlayedActElite;
			this.lastPlayedStageNumberInActElite = lastPlayedStageNumberInActElite;
			this.farPlayedActElite = farPlayedActElite;
			this.farPlayedStageNumberInActElite = farPlayedStageNumberInActElite;

			// The rift grade fields are stored without clamping. The documented ceiling of 14 is
			// not enforced here.
			this.lastPlayedStageGradeRift = lastPlayedStageGradeRift;
			this.farPlayedStageGradeRift = farPlayedStageGradeRift;
			this.riftRemainPlayCount = riftRemainPlayCount;
			this.riftPlayCountMax = riftPlayCountMax;
			this.riftResetCount = riftResetCount;
			this.riftResetDateTime = riftResetDateTime;
			this.lastPlayedStageGradeTranscendence = lastPlayedStageGradeTranscendence;
			this.farPlayedStageGradeTranscendence = farPlayedStageGradeTranscendence;
			// The weekly arrays are stored by reference, not copied. Later changes by the caller
			// show through this record. They also replace the 7-element defaults, so null or a
			// different length passes straight in.
			this.lastPlayedStageGradesWeekly = lastPlayedStageGradesWeekly;
			this.farPlayedStageGradesWeekly = farPlayedStageGradesWeekly;

			// The weekly counters sit outside the StageWeekly region but belong to the weekly
			// dungeon. They are assigned next to the arrays.
			this.weeklyRemainPlayCount = weeklyRemainPlayCount;
			this.weeklyPlayCountMax = weeklyPlayCountMax;
			this.weeklyResetCount = weeklyResetCount;
			this.weeklyResetDateTime = weeklyResetDateTime;
			this.weeklyRepeatCount = weeklyRepeatCount;

			this.guardianRaidLastPlayedStageGrade = guardianRaidLastPlayedStageGrade;
			this.guardianRaidFarPlayedStageGrade = guardianRaidFarPlayedStageGrade;
			this.guardianRaidRemainPlayCount = guardianRaidRemainPlayCount;
			this.guardianRaidPlayCountMax = guardianRaidPlayCountMax;
			this.guardianRaidResetCount = guardianRaidResetCount;
			this.guardianRaidResetDateTime = guardianRaidResetDateTime;
			this.guardianRaidRepeatCount = guardianRaidRepeatCount;

			// arenaAsyncAuthNumber is ulong like the stage auth numbers, while the counters
			// alongside it are int.
			this.arenaAsyncAuthNumber = arenaAsyncAuthNumber;
			this.arenaAsyncRemainPlayCount = arenaAsyncRemainPlayCount;
			this.arenaAsyncPlayCountMax = arenaAsyncPlayCountMax;
			this.arenaAsyncResetCount = arenaAsyncResetCount;
			this.arenaAsyncResetDateTime = arenaAsyncResetDateTime;
			this.arenaAsyncStraightWinCount = arenaAsyncStraightWinCount;
			this.arenaAsyncStraightDefeatCount = arenaAsyncStraightDefeatCount;
			// The weekly end time is taken as given. Nothing relates it to
			// arenaAsyncResetDateTime.
			this.arenaAsyncWeeklyEndDateTime = arenaAsyncWeeklyEndDateTime;
		}

		#endregion
	} // class StageRecord
} // namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
