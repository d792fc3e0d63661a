using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common;

namespace PelveBex.EvilOfDarkness.Protocol.Log
{
	// <summary>
	// 괴수 재화 로그
	// </summary>
    public static class GoldLog
    {
		// <summary>
		// 프로토콜 코드
		// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.GoldLog;

		// <summary>
		// 버전
		// </summary>
        public const Int16 Version = 0x1;

        // <summary>
        // 요청
        // </summary>
        public sealed class Request : ProtocolLogRequest // REQ
        {
			// <summary>
			// 변화량
			// </summary>
			public Int32 amount;

			// <summary>
			// 이후 수량
			// </summary>
			public Int32 afterAmount;

			// <summary>
			// 획득 경로
			// </summary>
			public Byte getRoute;

			// <summary>
			// 소모 경로
			// </summary>
			public Byte consumeRoute;

            #region ..생성자..

            // <summary>
            // 생성자
            // </summary>
            public Request() { }

            // <summary>
            // 생성자
            // </summary>
            public Request(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Int32 amount,
				Int32 afterAmount,
				Byte getRoute,
				Byte consumeRoute)
            : base(userId, characterId, characterLevel, generalTypeCode)
            {
                // The change and the balance after it are both logged, so a reader can check one
                // against the other. The routes are raw bytes, unlike the Ruby and RiftStone logs,
                // which take eRoute and narrow it here.
                this.amount = amount;
                this.afterAmount = afterAmount;
                this.getRoute = getRoute;
                this.consumeRoute = consumeRoute;
            }
            #endregion
        }
    }

	// <summary>
	// 성역 재화 로그
	// </summary>
    public static class GuardianStoneLog
    {
		// <summary>
		// 프로토콜 코드
		// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.GuardianStoneLog;

		// <summary>
		// 버전
		// </summary>
        public const Int16 Version = 0x1;

        // <summary>
        // 요청
        // </summary>
        public sealed class Request : ProtocolLogRequest // REQ
        {
			// <summary>
			// 강화 레벨
			// </summary>
			public Int32 enhanceLevel;

            #region ..생성자..

            // <summary>
            // 생성자
            // </summary>
            public Request() { }

            // <summary>
            // 생성자
            // </summary>
            public Request(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Int32 enhanceLevel)
            : base(userId, characterId, characterLevel, generalTypeCode)
            {
                // Only the enhance level is logged beyond the shared header of user, character,
                // level and type code.
                this.enhanceLevel = enhanceLevel;
            }
            #endregion
        }
    }

	// <summary>
	// 아이템 로그
	// </summary>
    public static class ItemLog
    {
		// <summary>
		// 프로토콜 코드
		// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.ItemLog;

		// <summary>
		// 버전
		// </summary>
        public const Int16 Version = 0x1;

        // <summary>
        // 요청
        // </summary>
        public sealed class Request : ProtocolLogRequest // REQ
        {
			// <summary>
			// 변화량
			// </summary>
			public Int32 amount;

			// <summary>
			// 이후 수량
			// </summary>
			public Int32 afterAmount;

			// <summary>
			// 획득 경로
			// </summary>
			public Byte getRoute;

			// <summary>
			// 소모 경로
			// </summary>
			public Byte consumeRoute;

            #region ..생성자..

            // <summary>
            // 생성자
            // </summary>
            public Request() { }

            // <summary>
            // 생성자
            // </summary>
            public Request(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Int32 amount,
				Int32 afterAmount,
				Byte getRoute,
				Byte consumeRoute)
            : base(userId, characterId, characterLevel, generalTypeCode)
            {
                // This has the same layout as the gold log. amount is the change and afterAmount
                // is the resulting count. Routes are stored as given, with no enum conversion.
                this.amount = amount;
                this.afterAmount = afterAmount;
                this.getRoute = getRoute;
                this.consumeRoute = consumeRoute;
            }
            #endregion
        }
    }

	// <summary>
	// 월간 임무 로그
	// </summary>
    public static class MonthlyMissionLog
    {
		// <summary>
		// 프로토콜 코드
		// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.MonthlyMissionLog;

		// <summary>
		// 버전
		// </summary>
        public const Int16 Version = 0x2;

        // <summary>
        // 요청
        // </summary>
        public sealed class Request : ProtocolLogRequest // REQ
        {
			// <summary>
			// 완료 여부
			// </summary>
			public Boolean isClear;

			// <summary>
			// 보상 획득 여부
			// </summary>
			public Boolean getReward;

			// <summary>
			// 리셋 여부 (기간 초과)
			// </summary>
			public Boolean isReset;

            #region ..생성자..

            // <summary>
            // 생성자
            // </summary>
            public Request() { }

            // <summary>
            // 생성자
            // </summary>
            public Request(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Boolean isClear,
				Boolean getReward,
				Boolean isReset)
            {
                // This constructor runs the base parameterless constructor and then delegates to
                // Set, so a pooled instance can be refilled by calling Set alone. Keep the two
                // paths identical.
                Set(userId, characterId, characterLevel, generalTypeCode, isClear, getReward, isReset);
            }
            
            // <summary>
            // 설정
            // </summary>
            public void Set(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Boolean isClear,
				Boolean getReward,
				Boolean isReset)
			{
                // The four-argument Set fills the shared header fields. It must run so that a
                // reused instance does not keep the previous user or character.
                Set(userId, characterId, characterLevel, generalTypeCode);
                // All three flags are written on every call, so a reused request never carries
                // stale flags.
                this.isClear = isClear;
                this.getReward = getReward;
                this.isReset = isReset;
			}
			
            #endregion
        }
    }

	// <summary>
	// 균열석 로그
	// </summary>
    public static class RiftStoneLog
    {
		// <summary>
		// 프로토콜 코드
		// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.RiftStoneLog;

		// <summary>
		// 버전
		// </summary>
        public const Int16 Version = 0x1;

        // <summary>
        // 요청
        // </summary>
        public sealed class Request : ProtocolLogRequest // REQ
        {
			// <summary>
			// 변화량
			// </summary>
			public Int32 amount;

			// <summary>
			// 이후 수량
			// </summary>
			public Int32 afterAmount;

			// <summary>
			// 획득 경로
			// </summary>
			public Byte getRoute;

			// <summary>
			// 소모 경로
			// </summary>
			public Byte consumeRoute;

            #region ..생성자..

            // <summary>
            // 생성자
            // </summary>
            public Request() { }

            // <summary>
            // 생성자
            // </summary>
            public Request(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Int32 amount,
				Int32 afterAmount,
				eRoute getRoute,
				eRoute consumeRoute)
            {
                // This delegates to Set so that construction and reuse share one path.
                Set(userId, characterId, characterLevel, generalTypeCode, amount, afterAmount, getRoute, consumeRoute);
            }
            
            // <summary>
            // 설정
            // </summary>
            public void Set(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Int32 amount,
				Int32 afterAmount,
				eRoute getRoute,
				eRoute consumeRoute)
			{
                // The header is refreshed first, and then the payload fields are overwritten in
                // full.
                Set(userId, characterId, characterLevel, generalTypeCode);
                this.amount = amount;
                this.afterAmount = afterAmount;
                // The eRoute values are narrowed to Byte with an unchecked cast. An enum value
                // above 255 would wrap, so 256 is stored as 0.
                this.getRoute = (Byte)getRoute;
                this.consumeRoute = (Byte)consumeRoute;
			}
			
            #endregion
        }
    }

	// <summary>
	// 루비 로그
	// </summary>
    public static class RubyLog
    {
		// <summary>
		// 프로토콜 코드
		// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.RubyLog;

		// <summary>
		// 버전
		// </summary>
        public const Int16 Version = 0x1;

        // <summary>
        // 요청
        // </summary>
        public sealed class Request : ProtocolLogRequest // REQ
        {
			// <summary>
			// 변화량
			// </summary>
			public Int32 amount;

			// <summary>
			// 이후 수량
			// </summary>
			public Int32 afterAmount;

			// <summary>
			// 획득 경로
			// </summary>
			public Byte getRoute;

			// <summary>
			// 소모 경로
			// </summary>
			public Byte consumeRoute;

            #region ..생성자..

            // <summary>
            // 생성자
            // </summary>
            public Request() { }

            // <summary>
            // 생성자
            // </summary>
            public Request(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Int32 amount,
				Int32 afterAmount,
				eRoute getRoute,
				eRoute consumeRoute)
            {
                // This delegates to Set so that a pooled request can be refilled without
                // allocating a new one.
                Set(userId, characterId, characterLevel, generalTypeCode, amount, afterAmount, getRoute, consumeRoute);
            }
            
            // <summary>
            // 설정
            // </summary>
            public void Set(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Int32 amount,
				Int32 afterAmount,
				eRoute getRoute,
				eRoute consumeRoute)
			{
                // The header is refreshed before the payload, so a reused instance does not keep
                // the previous owner's ids.
                Set(userId, characterId, characterLevel, generalTypeCode);
                this.amount = amount;
                this.afterAmount = afterAmount;
                // The narrowing cast keeps only the low 8 bits of each eRoute value. For example,
                // 300 is stored as 44.
                this.getRoute = (Byte)getRoute;
                this.consumeRoute = (Byte)consumeRoute;
			}
			
            #endregion
        }
    }

	// <summary>
	// 하인 로그
	// </summary>
    public static class ServentLog
    {
		// <summary>
		// 프로토콜 코드
		// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.ServantLog;

		// <summary>
		// 버전
		// </summary>
        public const Int16 Version = 0x1;

        // <summary>
        // 요청
        // </summary>
        public sealed class Request : ProtocolLogRequest // REQ
        {
			// <summary>
			// 레벨
			// </summary>
			public Int32 level;

			// <summary>
			// 등급
			// </summary>
			public Byte grade;

			// <summary>
			// 획득 경로
			// </summary>
			public Byte getRoute;

            #region ..생성자..

            // <summary>
            // 생성자
            // </summary>
            public Request() { }

            // <summary>
            // 생성자
            // </summary>
            public Request(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Int32 level,
				Byte grade,
				Byte getRoute)
            : base(userId, characterId, characterLevel, generalTypeCode)
            {
                // Level, grade and get route are logged. Grade and route arrive already narrowed
                // to Byte by the caller.
                this.level = level;
                this.grade = grade;
                this.getRoute = getRoute;
            }
            #endregion
        }
    }

	// <summary>
	// 스테이지 전장 비동기 보상 로그
	// </summary>
    public static class StageArenaAsyncRewardLog
    {
		// <summary>
		// 프로토콜 코드
		// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.StageArenaAsyncRewardLog;

		// <summary>
		// 버전
		// </summary>
        public const Int16 Version = 0x1;

        // <summary>
        // 요청
        // </summary>
        public sealed class Request : ProtocolLogRequest // REQ
        {
			// <summary>
			// 순위 (기록)
			// </summary>
			public Int32 rank;

			// <summary>
			// 순위 등급 (기록-포인트)
			// </summary>
			public Int32 rankGrade;

			// <summary>
			// 보상 획득 여부
			// </summary>
			public Boolean isRewarded;

            #region ..생성자..

            // <summary>
            // 생성자
            // </summary>
            public Request() { }

            // <summary>
            // 생성자
            // </summary>
            public Request(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Int32 characterRank,
				Int32 characterPoint,
				Boolean isRewarded)
            {
                // The parameter names differ from the field names. characterRank is stored in rank
                // and characterPoint in rankGrade.
                Set(userId, characterId, characterLevel, generalTypeCode, characterRank, characterPoint, isRewarded);
            }
            
            // <summary>
            // 설정
            // </summary>
            public void Set(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Int32 characterRank,
				Int32 characterPoint,
				Boolean isRewarded)
			{
                // The header is filled first. The rank and point values are then copied into
                // fields whose names differ from the parameters.
                Set(userId, characterId, characterLevel, generalTypeCode);
				this.rank = characterRank;
				// rankGrade receives the point value passed as characterPoint.
				this.rankGrade = characterPoint;
                this.isRewarded = isRewarded;
			}
			
            #endregion
        }
    }

	// <summary>
	// 정예 스테이지 로그
	// </summary>
    public static class StageEliteLog
    {
		// <summary>
		// 프로토콜 코드
		// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.StageEliteLog;

		// <summary>
		// 버전
		// </summary>
        public const Int16 Version = 0x1;

        // <summary>
        // 요청
        // </summary>
        public sealed class Request : ProtocolLogRequest // REQ
        {
			// <summary>
			// 완료 여부
			// </summary>
			public Boolean isClear;

			// <summary>
			// 소비된 시간 (초)
			// </summary>
			public Int32 playTime;

			// <summary>
			// 별 획득 수
			// </summary>
			public Byte starPoint;

            #region ..생성자..

            // <summary>
            // 생성자
            // </summary>
            public Request() { }

            // <summary>
            // 생성자
            // </summary>
            public Request(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Boolean isClear,
				Int32 playTime,
				Byte starPoint)
            : base(userId, characterId, characterLevel, generalTypeCode)
            {
                // playTime is in seconds according to the field comment. starPoint is a Byte, so
                // it holds 0 to 255.
                this.isClear = isClear;
                this.playTime = playTime;
                this.starPoint = starPoint;
            }
            #endregion
        }
    }

	// <summary>
	// 일반 스테이지 로그
	// </summary>
    public static class StageNormalLog
    {
		// <summary>
		// 프로토콜 코드
		// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.StageNormalLog;

		// <summary>
		// 버전
		// </summary>
        public const Int16 Version = 0x1;

        // <summary>
        // 요청
        // </summary>
        public sealed class Request : ProtocolLogRequest // REQ
        {
			// <summary>
			// 완료 여부
			// </summary>
			public Boolean isClear;

			// <summary>
			// 소비된 시간 (초)
			// </summary>
			public Int32 playTime;

			// <summary>
			// 별 획득 수
			// </summary>
			public Byte starPoint;

            #region ..생성자..

            // <summary>
            // 생성자
            // </summary>
            public Request() { }

            // <summary>
            // 생성자
            // </summary>
            public Request(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Boolean isClear,
				Int32 playTime,
				Byte starPoint)
            : base(userId, characterId, characterLevel, generalTypeCode)
            {
                // This layout matches the elite and rift stage logs: clear flag, seconds played
                // and stars earned.
                this.isClear = isClear;
                this.playTime = playTime;
                this.starPoint = starPoint;
            }
            #endregion
        }
    }

	// <summary>
	// 균열 스테이지 로그
	// </summary>
    public static class StageRiftLog
    {
		// <summary>
		// 프로토콜 코드
		// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.StageRiftLog;

		// <summary>
		// 버전
		// </summary>
        public const Int16 Version = 0x1;

        // <summary>
        // 요청
        // </summary>
        public sealed class Request : ProtocolLogRequest // REQ
        {
			// <summary>
			// 완료 여부
			// </summary>
			public Boolean isClear;

			// <summary>
			// 소비된 시간 (초)
			// </summary>
			public Int32 playTime;

			// <summary>
			// 별 획득 수
			// </summary>
			public Byte starPoint;

            #region ..생성자..

            // <summary>
            // 생성자
            // </summary>
            public Request() { }

            // <summary>
            // 생성자
            // </summary>
            public Request(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Boolean isClear,
				Int32 playTime,
				Byte starPoint)
            : base(userId, characterId, characterLevel, generalTypeCode)
            {
                // This layout matches the normal and elite stage logs, so a shared writer can fill
                // all three.
                this.isClear = isClear;
                this.playTime = playTime;
                this.starPoint = starPoint;
            }
            #endregion
        }
    }

	// <summary>
	// 성역 레이드 스테이지 로그
	// </summary>
    public static class StageGuardianRaidLog
    {
		// <summary>
		// 프로토콜 코드
		// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.StageGuardianRaidLog;

		// <summary>
		// 버전
		// </summary>
        public const Int16 Version = 0x1;

        // <summary>
        // 요청
        // </summary>
        public sealed class Request : ProtocolLogRequest // REQ
        {
			// <summary>
			// 완료 여부
			// </summary>
			public Boolean isClear;

			// <summary>
			// 소비된 시간 (초)
			// </summary>
			public Int32 playTime;

            #region ..생성자..

            // <summary>
            // 생성자
            // </summary>
            public Request() { }

            // <summary>
            // 생성자
            // </summary>
            public Request(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Boolean isClear,
				Int32 playTime)
            : base(userId, characterId, characterLevel, generalTypeCode)
            {
                // Unlike the other stage logs, this one carries no star count.
                this.isClear = isClear;
                this.playTime = playTime;
            }
            #endregion
        }
    }

	// <summary>
	// 각성 스테이지 로그
	// </summary>
    public static class StageTranscendenceLog
    {
		// <summary>
		// 프로토콜 코드
		// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.StageTranscendenceLog;

		// <summary>
		// 버전
		// </summary>
        public const Int16 Version = 0x1;

        // <summary>
        // 요청
        // </summary>
        public sealed class Request : ProtocolLogRequest // REQ
        {
			// <summary>
			// 완료 여부
			// </summary>
			public Boolean isClear;

			// <summary>
			// 소비된 시간 (초)
			// </summary>
			public Int32 playTime;

			// <summary>
			// 별 획득 수
			// </summary>
			public Byte starPoint;

			// <summary>
			// 개인 순위
			// </summary>
			public UInt32 singleRanking;

			// <summary>
			// 파티 순위
			// </summary>
			public UInt32 partyRanking;

            #region ..생성자..

            // <summary>
            // 생성자
            // </summary>
            public Request() { }

            // <summary>
            // 생성자
            // </summary>
            public Request(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Boolean isClear,
				Int32 playTime,
				Byte starPoint,
				UInt32 singleRanking,
				UInt32 partyRanking)
            : base(userId, characterId, characterLevel, generalTypeCode)
            {
                // Both rankings are unsigned, so they cannot hold a negative "no rank" marker.
                this.isClear = isClear;
                this.playTime = playTime;
                this.starPoint = starPoint;
                this.singleRanking = singleRanking;
                this.partyRanking = partyRanking;
            }
            #endregion
        }
    }

	// <summary>
	// 주간 스테이지 로그
	// </summary>
    public static class StageWeeklyLog
    {
		// <summary>
		// 프로토콜 코드
		// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.StageWeeklyLog;

		// <summary>
		// 버전
		// </summary>
        public const Int16 Version = 0x1;

        // <summary>
        // 요청
        // </summary>
        public sealed class Request : ProtocolLogRequest // REQ
        {
			// <summary>
			// 완료 여부
			// </summary>
			public Boolean isClear;

			// <summary>
			// 소비된 시간 (초)
			// </summary>
			public Int32 playTime;

			// <summary>
			// 별 획득 수
			// </summary>
			public Byte starPoint;

            #region ..생성자..

            // <summary>
            // 생성자
            // </summary>
            public Request() { }

            // <summary>
            // 생성자
            // </summary>
            public Request(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Boolean isClear,
				Int32 playTime,
				Byte starPoint)
            : base(userId, characterId, characterLevel, generalTypeCode)
            {
                // This uses the same three-field stage layout as the normal, elite and rift logs.
                this.isClear = isClear;
                this.playTime = playTime;
                this.starPoint = starPoint;
            }
            #endregion
        }
    }

	// <summary>
	// 주간 임무 로그
	// </summary>
    public static class WeeklyMissionLog
    {
		// <summary>
		// 프로토콜 코드
		// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.WeeklyMissionLog;

		// <summary>
		// 버전
		// </summary>
        public const Int16 Version = 0x2;

        // <summary>
        // 요청
        // </summary>
        public sealed class Request : ProtocolLogRequest // REQ
        {
			// <summary>
			// 완료 여부
			// </summary>
			public Boolean isClear;

			// <summary>
			// 보상 획득 여부
			// </summary>
			public Boolean getReward;

			// <summary>
			// 리셋 여부 (기간 초과)
			// </summary>
			public Boolean isReset;

            #region ..생성자..

            // <summary>
            // 생성자
            // </summary>
            public Request() { }

            // <summary>
            // 생성자
            // </summary>
            public Request(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Boolean isClear,
				Boolean getReward,
				Boolean isReset)
            {
                // This matches MonthlyMissionLog, including the Set path used for reuse. Both are
                // at version 2.
                Set(userId, characterId, characterLevel, generalTypeCode, isClear, getReward, isReset);
            }
            
            // <summary>
            // 설정
            // </summary>
            public void Set(
                UInt64 userId,
				UInt64 characterId,
				Int32 characterLevel,
				Int32 generalTypeCode,
				Boolean isClear,
				Boolean getReward,
				Boolean isReset)
			{
                // The header is written before the three flags. Every field is overwritten, so a
                // reused instance stays consistent.
                Set(userId, characterId, characterLevel, generalTypeCode);
                this.isClear = isClear;
                this.getReward = getReward;
                this.isReset = isReset;
			}
			
            #endregion
        }
    }
}
