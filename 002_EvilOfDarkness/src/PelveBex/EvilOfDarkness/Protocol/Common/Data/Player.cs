using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	// <summary>
	// 플레이어
	// </summary>
    public sealed class Player
	{
		// <summary>
		// 사용자 식별자
		// </summary>
		public UInt64 userId;

		// <summary>
		// 별칭
		// </summary>
		public String nickname;

		// <summary>
		// 대표 캐릭터의 식별자
		// </summary>
		public UInt64 representativeCharacterId;

		// <summary>
		// 대표 캐릭터 변경 가능 일시
		// </summary>
		public DateTime enableToChangeRepresentativeCharacterDateTime;

		// <summary>
		// 길드 식별자
		// </summary>
		public UInt64 guildId;

		// <summary>
		// 길드 코인
		// </summary>
		public Int32 guildCoin;
		
		// <summary>
		// 길드 이름
		// </summary>
		public String guildName = String.Empty;

		// <summary>
		// 길드 멤버십
		// </summary>
		public SByte guildMembership;
		
		// <summary>
		// 튜튜리얼 완료 여부
		// </summary>
		public Boolean isCompletedTutorial;

		// <summary>
		// 길드 활동 가능 시간
		// </summary>
		public DateTime enableToGuildActivityDateTime;

		// <summary>
		// 길드 출석 일시
		// </summary>
		public DateTime guildAttendanceDateTime;

		// <summary>
		// 사용자 공지 인지 여부
		// </summary>
		public UInt32 noticeState;

		// <summary>
		// VIP 단계
		// </summary>
		public SByte vipLevel;

		// <summary>
		// VIP 포인트
		// </summary>
		public Int32 vipPoint;

		// <summary>
		// 수호석 레벨
		// </summary>
		public Int32 guardianLevel;
		
		// <summary>
		// 수호석 경험치
		// </summary>
		public Int64 guardianExperience;

		// <summary>
		// 수호석 강화 포인트
		// </summary>
		public SByte guardianStoneEnhancePoint;

		// <summary>
		// gameCash
		// </summary>
		public Int32 moneyGameCash;

		// <summary>
		// 우호도 포인트
		// </summary>
		public Int32 friendshipPoint;

		// <summary>
		// 월간 보상 횟수
		// </summary>
		public SByte remainMonthlyRewardCount;

		// <summary>
		// 구매한 프리미엄 패키지
		// </summary>
		public Int32 currentBoughtPremiumPackage;

		// <summary>
		// 관리 가능 친구 수
		// </summary>
		public SByte deletableFriendCount;

		// <summary>
		// 가장 최근 플레이한 캐릭터 식별자
		// </summary>
		public UInt64 lastPlayedCharacter;

		// <summary>
		// 닉네임 변경 가능 여부
		// </summary>
		public Boolean enableToChangeNickname;

		// <summary>
		// 연동된 페이스 북 이메일
		// </summary>
		public String relatedFacebookAccount;

        // <summary>
        // 기본 생성자
        // </summary>
        public Player() { }

        // <summary>
        // 생성자
        // </summary>
        public Player(
			UInt64 userId,
			String nickname,
			SByte vipLevel,
			Int32 vipPoint,
			Int32 guardianLevel,
			Int64 guardianExperience,
			SByte guardianStoneEnhancePoint,
			Int32 moneyGameCash,
			Int32 friendshipPoint,
			SByte remainMonthlyRewardCount,
			Int32 currentBoughtPremiumPackage,
			SByte deletableFriendCount,
			UInt32 noticeState,
			UInt64 lastPlayedCharacter,
			Boolean enableToChangeNickname,
			UInt64 representativeCharacterId,
			DateTime enableToChangeRepresentativeCharacterDateTime,
			UInt64 guildId,
			Int32 guildCoin,
			String guildName,
			SByte guildMembership,
			Boolean isCompletedTutorial,
			DateTime enableToGuildActivityDateTime,
			DateTime guildAttendanceDateTime,
			String relatedFacebookAccount
            )
        {
            // The parameter order differs from the field declaration order, so match arguments by
            // name when calling.
            this.userId = userId;
            this.nickname = nickname;
            this.vipLevel = vipLevel;
            this.vipPoint = vipPoint;
            this.guardianLevel = guardianLevel;
            this.guardianExperience = guardianExperience;
            this.guardianStoneEnhancePoint = guardianStoneEnhancePoint;
            this.moneyGameCash = moneyGameCash;
            this.friendshipPoint = friendshipPoint;
            this.remainMonthlyRewardCount = remainMonthlyRewardCount;
            this.currentBoughtPremiumPackage = currentBoughtPremiumPackage;
            this.deletableFriendCount = deletableFriendCount;
            // noticeState is a UInt32 read as a set of flags, not a count.
            this.noticeState = noticeState;
            this.lastPlayedCharacter = lastPlayedCharacter;
            this.enableToChangeNickname = enableToChangeNickname;
            this.representativeCharacterId = representativeCharacterId;
            this.enableToChangeRepresentativeCharacterDateTime = enableToChangeRepresentativeCharacterDateTime;
            this.guildId = guildId;
            this.guildCoin = guildCoin;
            // A null guildName replaces the String.Empty default. Only the parameterless
            // constructor keeps the empty string.
            this.guildName = guildName;
            this.guildMembership = guildMembership;
            this.isCompletedTutorial = isCompletedTutorial;
            this.enableToGuildActivityDateTime = enableToGuildActivityDateTime;
            this.guildAttendanceDateTime = guildAttendanceDateTime;
            // relatedFacebookAccount has no default and may be stored as null.
            this.relatedFacebookAccount = relatedFacebookAccount;
        }
	}
}
