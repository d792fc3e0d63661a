/// <summary>
/// None is -1, so First to Quartus are 0 to 3.
/// </summary>
public enum eActiveSkillSlotState
{
    None = -1,
    First,
    Second,
    Third,
    Quartus,
}
public enum eAffiliation
{
	AttackType      = 0,
	DefenseType     = 1,
	AssistanceType  = 2,
    SummonType      = 3,
}
public enum eAlchemyMaintainType
{
    /// <summary>
    /// eNone is -1, so eEquipPartsMaintain is 0 and the others follow.
    /// </summary>
    eNone = -1,
    eEquipPartsMaintain = 0,
    eRuneStoneRefund,
    eSetItemMaintain,
}
public enum eAlphaBackgroundType
{
    eNone = -1,
    eFirst,
    eSecond
}
/// <summary>
/// NORMAL is 0 and the axis modes are 1 to 3.
/// </summary>
public enum eBILLBOARD_TYPE
{
	NORMAL	= 0,	// sprite 안따름
	XAXIS,			// x축 고정
	YAXIS,			// y축 고정
	ZAXIS,			// z축 고정
}

public enum eChallengeType
{
    eNone = -1,
    eConvoyType = 0,
    eOccupationType,
    eGallantType
}

/// <summary>
/// Values are -1, 0 and +1, matching left, center and right as a sign.
/// </summary>
public enum eCharacterPosType
{
   eLeft = -1,
   eCenter = 0,
   eRight = 1
}
public enum eCharacterStat
{
	Str	 = 0,
    Dex  = 1,
    Int  = 2,
    Con  = 3,
}
public enum eChattingErrorMasType
{
    /// <summary>
    /// None is -1, so eNotGuild is 0 and is what an unset field holds.
    /// </summary>
    None = -1,
    eNotGuild = 0,
    eNotWhisper,
}
public enum eChattingType
{
    eNone = -1,
    eTotal = 0,
    eWhisper,
    eParty,
    Guild,
}
public enum eColorProgressType
{
    eNone = -1,
    eWhite = 0,
    eBlack
}
/// <summary>
/// Development is 0, so an unset address type means development.
/// </summary>
public enum eDataDownLoadAddressType
{
    Development = 0,
    QA,
    Publish_Onestore,
    Publish_Google,
    Publish_IOS,
    Reserve,
}
public enum eDataDownLoadType
{
    LocalResourceLoad = 0,      // 로컬에 번들파일을 풀고 그걸 로드 //쓰지 않는다.
    LocalBundleDown,            // 로컬에 번들파일을 다운
    NetBundleDown,              // URL 주소에서 번들파일을 Load
}
/// <summary>
/// Start, Progress, Complete and Pass are 0 to 3; every value from 4 up is Error, Fail or TimeOut.
/// </summary>
public enum eBundleDownResultState
{
    Start = 0,                          // 시작시
    Progress,                           // 진행중
    Complete,                           // 완료
    Pass,                               // 다운로드 파일이 있는데 패스하였을때
    Error,                              // 에러
    Fail,                               // 실패
    TimeOut,                            // 타임아웃
}
public enum eBundleUpdateState
{
    /// <summary>
    /// None is 0, so an unset update state means no update.
    /// </summary>
    None = 0,
    New,
    Addition,
    Restore
}
public enum eBundleInfoKeyType
{
    Key_BundlePathName = 0,
    Key_GeneralTypeCode,
}
public enum eBundleInfoSaveState
{
    None = 0,
    Save,
}
/// <summary>
/// Implicit values 0 to 2, in the order of the comments below.
/// </summary>
public enum eBundleInfoFileType
{
    BundleUpdateInfo = 0,           // 번들업데이트
    BundleListInfo,                 // 번들리스트
    RegistryBundleListInfo,         // 이전 세션에 다운받아 표시된 번들리스트
}

/// <summary>
/// ePotion is 1 and 0 has no member; eLorvitorSpellBook is 6.
/// </summary>
public enum eCraftGroupType
{
    eNone = -1,
    ePotion = 1, // 포션
    eSeal, // 봉인서
    eEssence, // 엣센스
    ePet, // 펫
    eEvent, // 이벤트
    eLorvitorSpellBook, // 녹스마법서
}


public enum eDailyDungeonType
{
    None = -1,
    JewelryDungeon = 0,
    MaterialDungeon,
}

/// <summary>
/// Commands are explicit 1 to 9; Max is 10, one past the last, usable as a count or loop bound.
/// </summary>
public enum eDeepLinkCommand
{
    None = 0,
	shop = 1,
	day_dungeon = 2,
	crack_dungeon = 3,
	transendence_dungeon = 4,
	colosseum = 5,
	guild = 6,
	mailbox = 7,
	special_1_package = 8,
	special_2_package = 9,
	Max,
	// names callers use for the members above
	max = Max,
}

public enum eDirectPositionType
{
    eFront = 0,
    eBack,
}
public enum eFBApiCommand
{
    MyInfo = 0,
    MyPicture,
    Friends,
}
public enum eFBApiResult
{
    Complete = 0,
    Fail,
}
/// <summary>
/// Complete is 0, so an unset init result reads as Complete.
/// </summary>
public enum eFBInitResult
{
    Complete = 0,
    HideUnity,
    Fail,
}
/// <summary>
/// Null is 0, so an unset result reads Null rather than Complete, which is 3.
/// </summary>
public enum eFBLoginResult
{
    Null = 0,
    Error,
    Cancelled,
    Complete,
    Empty,              // 라이브러리 로그인은 성공하였으나 유저 정보 획득에서 실패
    Fail,
    IsLoggedIn,
}
public enum eFriendType
{
    eNone = -1,
    eGameFriend,            // 게임 친구            //친구
    eAddFriend,             // 게임 신청 유저 목록      //친구 추가
    eFacebookInvitation,    // 페이스북 친구가아닌유저      //초대
    eFacebookFriend,        // 게임 페이스북 친구유저    //추천
}
/// <summary>
/// Explicit values 0 to 14 with no gaps.
/// </summary>
public enum eGuardianStone
{
    Suspend         = 0,
    Pain            = 1,
    Invincible      = 2,
    Mirror          = 3,
    Swift           = 4,
    Poison          = 5,
    Tenacity        = 6,
    Sacred          = 7,
    Assist          = 8,
    Grace           = 9,
    Resurrect       = 10,
    yang            = 11,
    Judge           = 12,
    Protect         = 13,
    Control         = 14,
}

/// <summary>
/// Explicit, gap-free values 0 to 29; a new type takes the next number after 29.
/// </summary>
public enum eGuardianStoneType
{
    ShieldPerHpRate             = 0, // shield 수치가 실드 회복으로 지정되어 있지만 실제 실드가 아닌 hp 회복으로 동작한다.
    DamagePerHit                = 1,
    DamageRegist                = 2,
    DamageReflect               = 3, // val 은 100 으로 나누어 준다.
    AttackSpeedPerHit           = 4,
    DamageToPoisoneEnemy        = 5,
    HpRatePercentPerSec         = 6,
    DivineLightToSilence        = 7,
    BombbitPerRandomSummon      = 8,
    DiedToLifeRateAdd           = 9,
    DiedToStalthAndlLifeAdd     = 10,
    AttackPerStaminaRate        = 11,
    DamagePerEliteOverHit       = 12,
    // 수호석 등급 5에서 추가된 수호석 타입
    DefenseUpPerHpRate          = 13,
    DamagePerCriticlaHited      = 14,
    CollTimeResetPerEnemyKill   = 15, // 스킬 초기화
    // 유호석 등급 6에서 추가된 수호석 타입
    DivineForcePercent          = 16, // 연속 스택 수호석
    UnbeatablePerHpCheckRate    = 17,
    ProvokePerCriticalHit       = 18,
    CoolTimeRegistPerCriticalHit= 19,
    PoisonPerHit                = 20,
    NotDamageToShieldPerHpRate  = 21,
    DivineLightPerRandomAttack  = 22,
    BombbitPerCriticalHit       = 23,
    DamagePecentPerEnemyHpLow   = 24,
    DamagePecentPerEnemyHpOver  = 25,
    HpRateAddPerCriticlaHit     = 26,
    AddDamageToElite            = 27,

    /// +추가+ 신규 수호석 타입 추가(등급 8)
    SlowToRoundEnemy            = 28, // 슬로우 처리
    AttackSpeedPerBloodEnemies  = 29, // 빠른 공격 속도 처리
}

/// <summary>
/// eNone is 0; success and failure are 1 and 2.
/// </summary>
public enum eGuardianStoneUpgradeState
{
    eNone = 0,
    eSuccess,
    eFaile,

}

public enum eGuildMarkType
{
    Mark = 0,
    Border = 1,
    Effect = 2,
}

public enum eImmediatelyClearState
{
    eNone = -1,
    eCount_x1 = 0,
    eCount_x5,
}

public enum eInviteUserType
{
    eNone = -1,
    eFriend = 0,        //친구초대
    eGuild,             //길드초대
}

/// <summary>
/// eNone is 0, so stone boxes start at 1.
/// </summary>
public enum eJewelryBoxType
{
    eNone = 0,
    eGuardianStone = 1,
    eRuneStone,
}

/// <summary>
/// None is -1 and 0 has no member; AdmissionTicket starts at 1.
/// </summary>
public enum eLocalPushType
{
    None = -1,
    AdmissionTicket = 1,  //출렁다리 입장권 보상 완료시
    FreeGacha=2, //무료 가차 
}

/// <summary>
/// eNone is 0 here, unlike eMatchingType where it is -1.
/// </summary>
public enum eMatchingDungeonType
{
    eNone = 0,
    eTranscendentMatching,
    eOccupationMatching,
}

/// <summary>
/// eNone is -1, so eLeader is 0 and is what an unset field holds.
/// </summary>
public enum eMatchingType
{
    eNone = -1,
    eLeader = 0,
    eNormal,
    eAuto
}


public enum eMatchingUerType
{
    eNone = -1,
    ePlayer = 0,
    eOtherUser,
}

public enum eNetworkState
{
    eNone = 0,              //초기화
    eSelectCharacter,       //캐릭터 선택중
    eCreateNickName,        //닉네임 생성중
}
public enum eNoticeContents
{
    None = -1,
    Story,
    Town,
}
public enum eNoticeMessageType
{
    SystemMessage = 0,
    EventMessage = 1
}
/// <summary>
/// None is -1, so Skill_UI is 0.
/// </summary>
public enum eNowUIStage
{
    None = -1,                      // 초기화
    Skill_UI,                       // 스킬
    Achievement_UI,                 // 업적
    MailBox_UI,                     // 우편함
    Friend_UI,                      // 친구
    Store_UI,                       // 상점
}
/// <summary>
/// eNone is -1, so the default 0 is eNonePvP.
/// </summary>
public enum eOccupationStateType 
{
	eNone	= -1,
	eNonePvP,
	eDuringBattle,
	eOccupied,
	eAdditionalTime,
	eOccupationComplete,
}
/// <summary>
/// Explicit values 0 to 3.
/// </summary>
public enum eOneTimeItemType
{
    None = -1,
    GoldIncreaseTicket = 0,
    ExpIncreaseTicket = 1,
    ItemIncreaseTicket = 2,
    AutoSkill = 3
}
/// <summary>
/// Values 0 to 2 apply to enemies and 3 to 6 to allies, so the split is at 3.
/// </summary>
public enum eOptionKind
{
    eNone       = -1,
    eEnemy_PhysicalDamage   = 0, /// 적 물리데미지
    eEnemy_MagicDanage      = 1, /// 적 마법데미지
    eEnemy_DefensePercent   = 2, /// 적 방어력감소

    ePlayer_AttackPowerPercent     = 3, /// 아군 공격력 증가
    ePlayer_CriticalPowerPercent   = 4, /// 아군 크리티컬 피해 증가
    ePlayer_ReduceOutOfControlPercent      = 5, /// 아군 상태이상 효과 감소
    ePlayer_AbsorbLifePercent      = 6, /// 아군 흡혈 효과 증가
}

public enum ePalyStageType
{
    None = 0,
    NormalStage,
    EliteStage,
}
public enum eProductType
{
    None = 0,
    CommonPackage,
    LevelupPackage,
    LimitedPackage,
    PremiumPackage,
    BuyGem,
    EventPackage
}
public enum ePvPReConnectState
{
    None = -1,
    ePvPUI = 0,
    ePvPInGameReplay,
    ePvPUIRefresh,
}
public enum eQuestDialogueCharacterType
{
    Berserker = 0,
    DemonHunter,
    Archon,
    Knight,
    TutorialNPC,
    BlackSmith,
    Alchemist,
    Soldier,
    Lorvitor,
    Hans,
    MyCharacter
}

/// <summary>
/// None is -1; kinds run 0 to 45 with no gaps.
/// </summary>
public enum eQuestKindType
{
    /// common
    None = -1,
    Move = 0,
    AcceptQuest = 1,
    CompleteQuest = 2,

    /// 던전 클리어
    DungeonClear = 3,   /// 마을 던전 클리어(이동)

    /// 대화
    Dialogue = 4,   /// 다이얼로그 완료
    Tooltip = 5,    /// 툴팁 보기

    /// 반복
    RepetitionReward = 6,   /// 반복형 퀘스트 보상 받기

    /// 컨텐츠용
    SkillReset = 7, /// 패시브 및 액티브 스킬 초기화
    GuardianSkillReset = 8,    /// 수호석 스킬 초기화

    ActiveSkillUpgrade = 9,    /// 액티브 스킬 업그레이드
    PassiveSkillUpgrade = 10 , /// 패시브 스킬 업그레이드
    GuardianSkillUpgrade = 11, /// 수호석 스킬 업그레이드
    AllSkillUpgrade = 12,      /// 모든스킬 업그레이드

    SkillRegistration = 13,    /// 스킬 장착
    ItemDecompose = 14,        /// 아이템 분해
    ItemUpgrade = 15,          /// 아이템 강화
    ItemCombine = 16,          /// 아이템 합성
    ItemPromote = 17,          /// 아이템 승급(승급권 사용)
    ParticularGoodsPurchase = 18,  /// 상점에서 상품 구매
    PvpRanking = 19,    /// pvp 랭킹 확인
    GuardianStoneGain = 20, /// 수호석 획득
    GuardianStoneRegistration = 21, /// 수호석 등록
    GuardianStoneUpgrade = 22,  /// 수호석 업그레이드
    PreconditionAbilityGuardianStone = 23,   /// 특정레벨 이상 특정 종류의 수호석 업그레이드

    RuneStoneGain = 24,     /// 룬석 획득
    RuneStoneEquip = 25,    /// 룬석 장착
    RuneStonePromote = 26,  /// 룬석 재료사용(승급)

    ServantSummon = 27,         /// 몬스터 소환
    ServantLevelUp = 28,        /// 몬스터 레벨 업
    ServantPromote = 29,        /// 몬스터 승급
    ServantPromoteComplete= 30, /// 몬스터 승급 완료
    ServantRegistration = 31,   /// 몬스터 등록
    ServantGuide = 32,          /// 몬스터 가이드 획득

    GuildGuide = 33,    /// 길드 가이드 보기
    GuildJoin = 34,     /// 길드 가입 신청
    GuildJoinApprove = 35,/// 길드 가입 승인

    ItemSetPiece = 36,      /// 유호석 착용

    ItemOptionChange            = 37,
    ItemOptionNormalChange      = 38,
    ItemOptionSpecialChange     = 39,
    IncreaseTicketUse           = 40,
    ImmediateCompleteTicket     = 41,
    RepetitionBattle = 42,

    StorySceneRead = 43,    ///< 스토리(노멀) 씬 재생 완료
    ItemGain = 44,           ///< 특정 아이템 획득
    AchievementComplete = 45,       /// 업적 보상
}

public enum eRandomOptonType
{
    None = -1,              /// 변경 할일이 있다면 스킬 아이콘도 동시에 처리 해줘야 한다.
    /// <summary>
    /// All is 0 and the rest count up implicitly, so ExpIncrease is 25; inserting a member
    /// renumbers every later option.
    /// </summary>
    All = 0,
    Power,
    Dex,
    Int,
    Con,
    Atk,
    Def,
    HP,
    AtkSpeed,
    CriticalRate,
    CriticalDamage,
    SkillDamageRate,
    SkillCoolTimeDecrease,
    MoveSpeedIncrease,
    FireAttributeAtk,
    IceAttributeAtk,
    ThunderAttributeAtk,
    FireAttributeDef,
    IceAttributeDef,
    ThunderAttributeDef,
    HPAbsorption,
    DamageReflection,
    AtkScaleFactor,
    DefScaleFactor,
    GlodIncrease,
    ExpIncrease,
};
public enum eRankMainTabType
{
    eNone = -1, 
    ePvP_Tab = 0,
    eTranscendence_Tab,
    eGuild_Tab,
}
public enum eRankUIStateType
{
	eNone	= -1,
	eRangkinWindow,				// 랭킹 창
	ePvPWindow,					// PvP 매치 창	
	eRankingWindowShowEquipItem,// 랭킹창 유저 랭킹. 장비 창보기
	eRankingWindowPvPShowEquipItem,
	ePvPWindoShowPvPEquipItem,
	ePvPMatchingReplay,			//PvP 리플레이 세션
    eTranscendenceSoloRank,     // 초월 혼자 랭킹

    ePvPRankingNotice,
    eTranscendenceRankingNotice,

}
/// <summary>
/// eNone is 0, so eTotalRanking is 1.
/// </summary>
public enum eRankingTypeState
{
	eNone			= 0,
	eTotalRanking,			// 전체 랭킹
	eFriendRanking,			// 친구랭킹
	ePartyRanking,			// 그랜드 마스터 단계에서만 받아옴.
}
public enum eRateAndPer
{
    Rate = 0,
    Percent,
}
public enum eResFileType
{
    Prefab = 0,
    Effect,
    Sound,
    Texture,
    Text,
    Bytes
}
public enum eRiftDungeonValueType
{
    /// <summary>
    /// MaxGDLv is 1 and the rest follow implicitly, so PotionMaxUseCount is 5; inserting shifts
    /// every later key.
    /// </summary>
    MaxGDLv = 1,            // 발더의 무덤 단계별 도달할 최대 레벨
    MaxDungeonStepCount,    // 발더의 무덤에 최대 몇 단계 있는가
    GDLvPerDungeonStep,     // 던전 1단계 당 그랜드 마스터 몇 레벨 씩 나아지는가
    Rift_VariableValue,     // 던전 1단계 당 범위 값

    PotionMaxUseCount,
    Friend_RecommendValue,  // 추천 친구 받아오는 값. n의 제곱으로 값이 변한다.
    Facebook_Invitation_ZemRewardCount,
    Facebook_InvitationGDLevel_ZemRewardCount,

    WeeklyStage_ResetZemCount,
    RiftStage_ResetZemCount,
    EliteStage_ResetZemCount,
    TranscendentStage_GDStoneUpgradeCount,
    TranscendentStage_BossClearTime,

    PostString_GM_CheckingServer,   /// 현재 게임 점검 중입니다. 지금 바로 게임 데이터를 정비하여, 더욱 더 즐거운 게임이 될 수 있도록 최선을 다 할 예정이밉니다.
                                    /// 이용에 불편을 드려서 죄송합니다. 
    PostString_GM_Normal,
    PostString_Event,
    PostString_FriendTrophy,        /// 친구 트로피 보상 지급
    PostString_Achievement,         /// 업적 보상 지급
    PostString_InventoryShortage,   /// 보관함용량이 가득차서 획득에 실패하였습니다. 보관함 용량을 확보하여 추가 요청해주시기 바랍니다.
    PostString_Attendance,          /// 출석보상 : 통합으로 뺌.

    Guild_CreateLv,         /// 길드 가입 조건 레벨
    GuildExp_GuildAttendence,
    GuildExp_UseTicket,
    GuildExp_EnterPVPMode,
    GuildExp_EnterWeeklyMode,
    GuildExp_EnterRiftMode,
    GuildExp_EnterTranscendentMode,
    GuildExp_GuildWarMode,
    GuildExp_UseZemCount,           /// 잼 1개당 몇 경험치
    GuildExp_ChargeZemCount,    /// 잼 1개당 몇 자금

    ItemFusionCostValue,
    ItemPromotionCostValue,
    ItemPromotionCount,

    CharacterRevivalZemCostValue,
    RuneStone_FusionCount,

    Servant_Promotion_1_2,
    Servant_Promotion_2_3,
    Servant_Promotion_3_4,
    Servant_Promotion_4_5,
    Servant_ExpPotion_ExpAmount_Small,
    Servant_ExpPotion_ExpAmount_Mideum,
    Servant_ExpPotion_ExpAmount_Big,
    Servant_ExpPotion_ExpAmount_Ultra,  // 최상위.
    Servant_ExpPotion_SecValue,  // 물약 초 당 사용가능 정보.
    Servant_FormationRegistry_CharLv_2Slot, // 진형 등록 슬롯 해금 레벨 
    Servant_FormationRegistry_CharLv_3Slot, // 진형 등록 슬롯 해금 레벨 
    Servant_SummonCostValue,    // 소환에 드는 Gem 값.
    Servant_PromotionCostValue, // 승급에 드는 Gem 값.
    ServantStore_RefreshZemCount,   // 상점 새로고침에 드는 Gem 값.

    Monster_CharExpAccrualRate,
    Monster_GuardianExpAccrualRate,
    Monster_GoldAccrualRate,

    RepetitionPlayCount,    ///< 반복 던전 플레이 횟수
    EntryLimitCount_Elite,  ///< 엘리트 스테이지 입장 횟수 (미개방)
    EntryLimitCount_Weekly, ///< 주간 던전 입장 횟수
    EntryLimitCount_Rift,   ///< 발더의 무덤 입장 횟수
}
public enum eRoomMakeType
{
	/// <summary>
	/// eNone is -1, so eRoomMaker is 0.
	/// </summary>
	eNone			= -1,
	eRoomMaker		= 0,
	eNormalUser,
	eRoomMake,
}
public enum eRuneStoneType
{
	/// <summary>
	/// eNone is -1, so eBravery is 0 and eTalent is 3.
	/// </summary>
	eNone			= -1,
	eBravery,
	eGuard,
	eWisdom,
	eTalent,
}
public enum eShopGachaDisplayType
{
    /// <summary>
    /// None is 0, so Equipment starts at 1.
    /// </summary>
    None = 0,
    Equipment,      /// 장비
    RuneStone,      /// 스킬
    Ruby,           /// 루비
    Special,
}
public enum eShopGachaResultType
{
    None = 0,
    Gacha,
    Popup
}
public enum eSkillAffiliation
{
    Physical = 0,
    Magical,
}
public enum eSkillTabState
{
	/// <summary>
	/// None is -1, so ActiveSkillState is 0.
	/// </summary>
	None		= -1,
	ActiveSkillState,
	PassiveSkillState,
	GuardianSkillState,
}
public enum eStageClearState
{
    /// <summary>
    /// eNone is -1, so eClearingStart is 0.
    /// </summary>
    eNone = -1,
    eClearingStart = 0,
    eClearingEnd,
    eTranScendentClearing,
    eCleared,
    eClearedDelay,
    eFailed,
    // the names of the clearing state (the last kill's camera and ClearingStart follow it; moves stop in it)
    eNormal = eClearingStart,
    eClearing = eClearingStart,
}
public enum eStatePosition
{
    None = -1,
    /// <summary>
    /// Only this member is explicit; every later state is positional, so new states go at the end
    /// to keep existing numbers.
    /// </summary>
    CharacterSel = 0,       // register
    Login,
    Lobby,
    Intro,
    OkMessageButton,
    OKMessageQuestRefresh,

    ConsnumMessage,

    InvenOverflowPopup,

    ChatFullMode,

    AttendanceBookMode,         /// 출석 보상
    AchievementMode,
    MailBoxMode,                /// 우편함
    FriendMode,
    FriendFindFaile, 
    TownMapWindow,

    InventoryWindow,                // ok
    InvenSingleDecompositionPopup,   /// 아이템 분해
    InvenMultiDecompositionPopup,
    InvenWorkResultPopup,
    InvenSingleSalesPopup,
    InvenMultiSalesPopup,
    InvenItemUpgradePopup,           /// 아이템 강화
    InvenPromotionPopup,
    InvenCompositionPopup,          // 합성
    CharacterStatusInfo,            // 캐릭터 정보
    ServantWindow,                  // 몬스터창
    ServantDetailInfo,              // 몬스터 정보 
    ServantLevelupPopup,            // 몬스터 승급
    ServantPromotionPopup,          // 몬스터 진보
    ServantPieceGainRoutePopup,     // 몬스터 조각 획득 경로
    ServantPieceSellPopup,          // 몬스터 조각 판매
    ServantResultPopup,             // 몬스터 소환 결과
    ServantAchievementRewardPopup,  // 몬스터 도감완성 보상
    SmithyWindow,                   // 대장간 아이템 창
    SelectItemInfo, 

    SelectOthersItemInfo,
    Skillwindow,                    // 스킬 창
    ActiveSkillTab,                 // 액티브 탭
    PassiveSkillTab,                // 패시브 탭
    GuardianSkillTab,               // 가디언 탭
    SkillPointPopup,                /// 스킬 정보
    SkillEnhancePopup,              /// 스킬 강화
    ItemUpgradingPopup,             // 아이템 강화 창
    ItemSaleMessage,                // 아이템 판매창
    GoodsShop,                 // 상점 창          
    ItemUpgradeMessage,             // 아이템 강화 메세지
    ItemDevideMessage,
    RuneStoneMixMessage,            /// 스킬 등급 업 결과 창
    MaterialSaleMessage,            /// 재료 판매 메세지

    AvatarItemPopup,                /// 꾸미기 아바타
    AvataInfoPopup,                 /// 꾸미기 정보
    AvatarEnchantPopup,             /// 꾸미기 결정


    WhealthDeficiencyMessage,       /// 잼이 부족할때 띄워주는 메세지


    NormalStageWindow,              // 노멀 스테이지창
    BaseStageInfoPopupState,          // 노멀 스테이지 팝업 창
    EliteStageWindow,                   // 엘리트 스테이지창
    EliteBaseStageInfoPopupState,       // 엘리트 스테이지 팝업 창
    WeeklyStageWindow,              // 주간 스테이지창
    WeeklyBaseStageinfoPopupState,      // 주간 스테이지 팝업 창
    RiftStageWindow,                // 발더스 무덤 스테이지 창

    RandomBaseStageInfoPopupState,  // 발더스 무덤 스테이지 팝업 창
    TranscendentStageWindow,        // 초월단계 스테이지 창
    TranscendentBaseStageInfoPopupState,    // 초월단계 스테이지 팝업창
    RuleDescriptionState,           // 룰 표시창
    JewelryParmingState,            // 룬스톤 수호석 던전 지출창

    MaterialParmingState,           // 재료 던전 지창 출

    DayOfWeekStageWindow,               // 요일별 던전
    DayOfWeekBaseStageInfoPopupGoldParming,     // 골드
    DayOfWeekBaseStageInfoPopupPotionParming,   // 물약
    GoldParmingState,               // 골드 
    PotionParmingState,             // 물약

    GuildWindow,                    // 길드 정보창
    GuildRankingWindow,             // 길드 랭킹창
    GuildCreateWindow,              // 길드 생성,가입창
    GuildManagementWindow,          // 길드 운영창

    GuildSkillWindow,               // 길드 스킬창
    GuildBattleWindow, // 길드 전쟁창,
    GuildBattleRank, //길드 랭킹,
    GuildBattleDeck, //덱 구성,
    GuildRaidWindow, //토벌 창,
    GuildChangeNamePopup, // 길드명 변경창
    GuildMarkChangePopup, // 길드 마크 변경창
    GuildChangeMembershipPopup, // 길드 가입 변경 창

    PvP,                            // PvP창
    PvPMatchUI,                     // PvP 상대 찾기
    Rank,
    InGamePlay,                     // 인 게임 
    InGameFailMsg,
    JewelryBox,                     // 수호석 룬스톤 수납창     

    GuardianJewelryBox,             // 수호석 수납창      
    RunestoneJewelryBox,            // 룬스톤 수납창
    RankingInfoWindowToLobby,       // 랭킹창
    RankingInfoWindowToTranscendence, // 초월랭킹창
    RankingInfoWindowToGuild,       //길드창
    RuneStoneDetailInfoInJewelryBoxPopup,   /// 룬스톤 상세정보
    RuneStoneDetailInfoPopup,       /// 룬스톤 상세정보
    RuneStoneEquipPopup,            /// 룬스톤 장착창
    RuneStonePromotionResultPopup,  /// 룬스톤 승급 결과창
    StorySelectWindow, // 스토리 선택창
    StoryDialogueWindow, // 스토리 진행창

    InvenOptionChangePopup, // 아이템 옵션 변경결과창
    InvenOptionDescriptionPopup, // 아이템 옵션 변경 설명창

    ContinueAttendancePopup,        /// 연속 출석 보상
    AttendanceDescriptionPopup,     /// 출석 공백 보상

    MailAllReceivePopup,                         /// 우편 일괄 수령 보상

    ChallengeWindow,         /// 도전과제 창
    ChattingWindow, // 채팅창

    ChattingChannelPopup, // 채널 선택창

    GoodsShopEventPackage,  /// 아이템샵 이벤트 패키지,
    GoodsShopLevelupPackage,/// 아이템샵 레벨업 패키지,
    GoodsShopPremiumPackage,/// 아이템샵 프리미엄 패키지
    GoodsShopLimitedPackage,/// 아이템샵 리미티드 패키지
    GoodsShopGachaResultPopup,  /// 가챠 결과 창
    GoodsShopReceivePopup,      /// 아이템 받기창

    GachaResultPopup,           /// 가챠 결과 창

    RemainMonthlyPopup, // 만료된 정액제 리스트창

	FriendViewWindow,					// 친구 조회창
	FriendViewSelectItemInfo,			// 조회창 아이템 정보창
	QuestRewardItem,					// 퀘스트 아이템 보상창
	QuestAtlasWindow,					// 퀘스트 아틀라스 창

    SettingWindow,                      // 설정창

    CouponInputWindow,                  // 쿠폰 입력창
    ItemAutoEquipmentPopup,             // 아이템 오토 장착창,
    TranscendenceMatching,   			// 초월 던전 파티 상태,
    TranscendencePartyInvitePopup,   	// 초월 던전 파티 초대 클라이언트 팝업 창,

    ImmediatelyClearRewardPopup, // 즉시 완료 창
    PvPRankingRewardSlot,   // PvP랭킹보상 슬롯창
    Guidebook, // 도감
    RankUserViewWindow, // 유저 정보 조회창
    PvPRankingUserViewWindow, // 유저 랭킹 조회창
    RankUserViewSelectItemInfo, // 유저 정보창 아이템 자세히
    ToolTip,

    AccessTerms, // 약관 정보창
    OccupationWarWindow,            /// 점령전 메인 창
    OccupationBattleMatching,       /// 점령전 대기실
    OccupationPartyInvitePopup,

    ItemCraftWindow,                /// 제작창 : 포션, 봉인서, 엣센스
    CraftItemWaitPopup,             /// 제작 시작했으니 잠시 기다리라는 팝업
    CraftItemResultPopup,           /// 제작 결과창
    AvatarEnchantResult,            /// 결과 팝업
    CraftMaterialPopup,             /// 재료 확인 팝업
    AcquisitionRoutePopup,          /// 재료 획득처 확인 팝업
    CraftMaterialAcquisitionStageMove, /// 재료 획득처 스테이지 이동
    GuardianRaidStageWindow, // 수호석 토벌
    GuardianRaidTeamSelectPopup, // 수호석 토벌 대기실
    SelectTitleRegistration,        // 칭호 등록창
    TitleRegistrationTicket,        // 칭호 등록권 사용시 창
    TranscendenceContinuousBattle, // 초월 연전 지속 효과
    LorvitorItemAbiliityChangePopup,     // 녹스 어빌리티 확인 팝업
    LorvitorItemAbilityChangeResult,     // 녹스 어빌리리 리스트 팝업
    AlchemyWindow,      /// 연금술사 창
    AttendanceSpecialEvent, /// 남아있는 보상(출석) 보상받기 창,
    ContinuousBattle,
    DisplayWorthes,
    GuardianStoneUpgradePopup,
    Logo,
    RewardGuardianStone,
    StageSelect,
    EliteStageSelect,
    WeeklyStageSelect,
}
public enum eStoryModeCharType
{
    /// <summary>
    /// eCharacter is 0, so each eNPC_n equals n; eNPC_10 is 10.
    /// </summary>
    eNone = -1,
    eCharacter,
    eNPC_1,
    eNPC_2,
    eNPC_3,
    eNPC_4,
    eNPC_5,
    eNPC_6,
    eNPC_7,
    eNPC_8,
    eNPC_9,
    eNPC_10
}
public enum eTalkStateType
{
	eNone = -1, 
	eNormalCenter,
	eSmallLeft,
	eSmallRight
}
public enum eTownTypeCode
{
    /// <summary>
    /// Explicit values 0 to 12 with no gaps.
    /// </summary>
    eNone		= 0,
	eArbeit		= 1,
	eEnchant	= 2,
	eRanking	= 3,
	eGachaBox	= 4,
	ePvP		= 5,
	eGuild      = 6,
	eDungeon    = 7,
	eWeeklyDungeon = 8,
	eRiftDungeon   = 9,
	eTranscendentDungeon = 10,
	eChallengeDungeon = 11,
	eRaidDungeon = 12,
}

public enum eTranscendenceContinuousBattle
{
    /// <summary>
    /// Implicit values 0 and 1.
    /// </summary>
    HoldGuardianStone, // 보유수호석 : 확률 증가
    EquippedGuardianStone,//장착수호석 : 피해량 증가
}
public enum eTutorialGroutType
{
	/// <summary>
	/// eNone is -1 and the steps count up from 0 in listed order; eInGameStart is 6 and
	/// eStageSelect_102 is 28.
	/// </summary>
	eNone = -1,
	eMainSkillCllick,             //메인 스킬 아이콘 클릭
	eMainSkillEquip,                //  스킬 장착
	eSubSkillCllick,
	eSubSkillEquip,
	eSkillOut,                      //스킬창 나가기
	
	eResetTutorial,					//튜토리얼 초기화 처리.
	
	eInGameStart,                   // 인게임 씬에 들어옴.
	eFirstMonsterMove,
	eFirstMonsterKill,
	eInGameMonsterGroupKill,
	eInGameMainSkillClick,
	eInGameSubSkillCllick,
	eInGameBossMove,
	eInGameAutoAttack,
	eSencondMonsterMove,			//2번째 몬스터 대사 출력.
	eThirdMonsterMove,				//3번째 몬스터 대사 출력.
	eFourdMonsterMove,				//4번째 몬스터 대사 출력.
	eInGameAutoSkill,
	eInGameMatrixClick,
	eInGameEndState,                // 인게임 에서 끝남
	eGoTownClick,                         // 마을로 가기 클릭
	eLobbyState,                    // 로비
	eMailBoxGacha,              // 우편함
	eMailBoxClose,

	eInventoryItemEquip,
	eInventoryClose,
	
	eDungeonMove,
	eStageSelect_101,
	eStageSelect_102,

}
