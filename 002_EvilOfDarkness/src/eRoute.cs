/// <summary>
/// Sources and sinks of currency and items. The values are implicit from None = 0, so inserting a
/// member shifts every later value.
/// </summary>
public enum eRoute
{
	None,

	GemShop,		// 프리미엄 재화 상점

	AdmissionShop,	// 입장권 상점

	GoldShop,		// 인게임 재화 상점

	EquipmentLottoShop,

	RuneStoneLottoShop,

	AvatarShop,		// 아바타 상점

	PackageShop,	// 패키지 상점

	ServantPieceShop,	// 서번트 조각 상점

	StageReward,	// 일반 스테이지 클리어

	StoryReward,	// 스토리 탭

	QuestReward,	// 퀘스트

	AchievementReward,

	StageRepetitionReward,

	EnhanceServant,

	BuySkillPoint,

	Post,

	SystemReward,

	EventReward,

	// [아이템인벤] 장비 강화 소모 GOLD
	Enhance,

	// [아이템인벤] 장비 합성 소모 GOLD
	Compose,

	// [아이템인벤] 장비 승급 소모 GOLD
	Promote,

	// [아이템인벤] 장비 판매 획득 GOLD
	Sell,

	// [아이템인벤] 장비 분해 획득 GOLD
	Decompose,

	// [아이템인벤] 장비 옵션 재부여 소모 GOLD
	EnchantOption,

	// [아이템인벤] 서번트 조각 판매 획득 GOLD
	SellServantPiece,


	/// <summary>
	/// Entries from here on have no group comment and continue the implicit numbering.
	/// </summary>
	SummonServant,

	PromoteServant,

	EnterStage,

	ExtendInven,

	ResetPlayCountStageWeekly,		// 위클리 던전 (박쥐의 둥지)

	ResetPlayCountStageRift,		// 균열 횟수 초기화

	ResetPlayCountArena,			// 아레나 횟수 초기화

	ResetPlayCountStageElite,		// 나이트 테스트(심판대) 횟수 초기화

	ChangeGuildName,

	ChangeGuildMark,

	ResetGuildSkill,

	ClearStageImmediatelyNormal,	// 일반 스테이지 소탕권

	ClearStageImmediatelyElite,		// 심판대 스테이지 소탕권

	LevelUp,						// 레벨 업

	RewardServantCollection,

	OccupationReward,

	OccupationSeasonReward,

	ResetServantPieceShop,

	ReviveInStageNormal,

	ReviveInStageElite,

	ReviveInStageRift, // 균열 부활권

	ReviveInStageTranscendence,

	ReviveInStageWeekly,

	ReviveInStageOccupationWar,

	// 아레나 비동기 시즌 보상
	ArenaAsyncSeasonReward,

	/// <summary>
	/// 액트 보상
	/// </summary>
	ActClearGradeReward,

	/// <summary>
	/// 마나결정으로 장비 강화
	/// </summary>
	Craft,

	/// <summary>
	/// 가디언석 강화
	/// </summary>
	EnhanceGuardianStone,

	/// <summary>
	/// These shop routes sit between the enhancement and avatar enchant entries, so their values
	/// depend on everything above them.
	/// </summary>
	AdmissionLottoShop,
	GoldLottoShop,

	/// <summary>
	/// 노블레스 가챠 상점
	/// </summary>
	AvatarEnchantLottoShop,

	/// <summary>
	/// 노블레스 심화 가챠 상점
	/// </summary>
	AvatarEnchantSLottopShop,

	/// <summary> 포션 </summary>
	PotionLottoShop,

	/// <summary>
	/// 가디언 레이드 부활권 사용
	/// </summary>
	ReviveInStageGuardianRaidAsync,

	/// <summary>
	/// Follows ReviveInStageGuardianRaidAsync by one.
	/// </summary>
	ResetPlayCountStageGuardianRaid,

	/// <summary>
	/// 균열열쇠 상점
	/// </summary>
	RiftStoneLottoShop,

	/// <summary>
	/// 칭호 재부여
	/// </summary>
	ChangeCharacterTitle,

	/// <summary>
	/// 칭호 뽑기 상자
	/// </summary>
	TitleTicketLottoShop,

	/// <summary>
	/// 녹스 아이템 각인
	/// </summary>
	ImbueLorvitorItem,

	/// <summary>
	/// 길드 상점
	/// </summary>
	GuildShop,
	
	/// <summary>
	/// 길드 보상
	/// </summary>
	GuildWarReward,

	/// <summary>
	/// 재료 뽑기 상자
	/// </summary>
	MaterialLottoShop,

	/// <summary>
	/// 트랜잭션 복구
	/// </summary>
	RestoreTransaction = 254
}
