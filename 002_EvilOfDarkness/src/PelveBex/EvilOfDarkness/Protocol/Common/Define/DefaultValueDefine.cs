namespace PelveBex.EvilOfDarkness.Protocol.Common.Define
{
    /// <summary> 기본값 정의 </summary>
    public static class DefaultValueDefine
    {
        /// <summary>
        /// These constants are lookup keys, not the tuning values themselves. Figures in the
        /// trailing comments, such as "= 100", are the values stored under a key. Keys are grouped
        /// by block: 1000xxx general, 1001xxx mail text, 1002xxx guild, and so on.
        /// </summary>
        public const int MaxGDLv = 1000001;
        public const int MaxDungeonStepCount = 1000002;
        /// <summary>
        /// The trailing note describes the stored value, not this key.
        /// </summary>
        public const int GDLvPerDungeonStep = 1000003; //10개씩

        public const int Rift_VariableValue = 1000004; //균열 던전 보상 경험치 수급량 수치 값 ( 소수점 값 가능)
        public const int PotionMaxUseCount = 1000005; // 포션 최대 사용량

        public const int Friend_RecommendValue = 1000006; //추천친구 최대 수 = 100
        public const int Facebook_Invitation_ZemRewardCount = 1000007; //페이스북 초대시 보석 보상량
        public const int Facebook_InvitationGDLevel_ZemRewardCount = 1000008; //페이스북 초대된 유저가 GD10렙달성시 보석 보상량
        public const int WeeklyStage_ResetZemCount = 1000009; //단련의 탑 리셋당 보석 소모 개수
        public const int RiftStage_ResetZemCount = 1000010; //균열 던전 리셋당 보석 소모 개수
        public const int EliteStage_ResetZemCount = 1000011; //엘리트 던전 리셋당 보석 소모 개수
        public const int TranscendentStage_GDStoneUpgradeCount = 1000012; //초월 던전 통관시 수호석 업그레이드 단계 증뎐 개수
        public const int TranscendentStage_BossClearTime = 1000013; //보스 클리어 기준 타임
        public const int RevivalValue = 1000014; //부활 절삭 수치
        public const int GDRaidStage_ResetZemCount = 1000015; //우두머리 토벌 리셋당 보석 소모 개수
        public const int PVPStage_ResetZemCount = 1000016; //결투장 리셋당 보석 소모 개수
        public const int GuardianStoneExtraUpgradeGoldCost = 1000017; //수호석 최대 레벨 이후의 레벨에서 소모하는 추가 골드 비용

        //Level문구 발송
        public const int PostString_GM_CheckingServer = 1001001;
        /// <summary>
        /// The mail-text keys run consecutively from 1001001 to 1001007.
        /// </summary>
        public const int PostString_GM_Normal = 1001002;
        public const int PostString_Event = 1001003;
        public const int PostString_FriendTrophy = 1001004;
        public const int PostString_Achievement = 1001005;
        public const int PostString_InventoryShortage = 1001006;
        public const int PostString_Attendance = 1001007;

        //Guild  1002x
        public const int Guild_CreateLv = 1002001;
        /// <summary>
        /// The guild keys run from 1002001 to 1002016. The next free key in this run is 1002017.
        /// </summary>
        public const int GuildExp_GuildAttendence = 1002002;
        public const int GuildExp_UseTicket = 1002003;
        public const int GuildExp_EnterPVPMode = 1002004;
        public const int GuildExp_EnterWeeklyMode = 1002005;
        public const int GuildExp_EnterRiftMode = 1002006;
        public const int GuildExp_EnterTranscendentMode = 1002007;
        public const int GuildExp_EnterGDRaidMode = 1002008;
        public const int GuildExp_EnterGuildPVPMode = 1002009;
        public const int GuildExp_EnterGuildRaidMode = 1002010;
        public const int GuildExp_UseZemCount = 1002011;
        public const int GuildExp_ChargeZemCount = 1002012;
        public const int Guild_EntryLimitLv = 1002013;
        public const int Guild_GuildNameChangePrice = 1002014;
        public const int Guild_GuildMarKChangePrice = 1002015;
        public const int Guild_GuildSkillResetPrice = 1002016;

        //GuildRaid 1002x
        public const int GuildRaid_CombatTimeLimit = 1002101;
        /// <summary>
        /// The guild raid keys start the 10021xx run.
        /// </summary>
        public const int GuildRaid_BossEscapeTime = 1002102;

        //GuildPVP 1002x
        public const int GuildPVPMatchingRankRange = 1002103;
        /// <summary>
        /// The guild PVP keys continue the same 10021xx run that GuildRaid began, from 1002103 to
        /// 1002108.
        /// </summary>
        public const int GuildPVPCombatTimeLimit = 1002104;
        public const int GuildPVPWinGuildWarPoint = 1002105;
        public const int GuildPVPDefeatGuildWarPoint = 1002106;
        public const int GuildPVPWinGuildContributionPoint = 1002107;
        public const int GuildPVPDefeatGuildContributionPoint = 1002108;

        //1003x 
        public const int ItemFusionCostValue = 1003001;
        /// <summary>
        /// The keys in this block are 1003001 to 1003003, plus 1003011 below.
        /// </summary>
        public const int ItemPromotionCostValue = 1003002;
        public const int ItemPromotionCount = 1003003;
        //캐릭터 부활 젬 코스트
        public const int CharacterRevivalZemCostValue = 1003011;

        //AvatarBag 1004x
        public const int RuneStone_FusionCount = 1004001;

        // 1005 x
        public const int Servant_Promotion_1_2 = 1005001; //1 Level -> 11Level 
        /// <summary>
        /// Each trailing comment gives the level span of the promotion. Servant_Promotion_5_6 uses
        /// 1005021 because 1005005 to 1005020 are already taken below. The next free key in this
        /// block is 1005022.
        /// </summary>
        public const int Servant_Promotion_2_3 = 1005002; //11Level -> 21Level 
        public const int Servant_Promotion_3_4 = 1005003; //21Level -> 31Level 
        public const int Servant_Promotion_4_5 = 1005004; //31Level -> 51Level 
        public const int Servant_Promotion_5_6 = 1005021; //51Level -> 71Level 

        /// <summary>
        /// The potion sizes ascend from Small to Ultra. The matching item codes are in ItemDefine,
        /// 160001301 to 160001304.
        /// </summary>
        public const int Servant_ExpPotion_ExpAmount_Small = 1005005; //일반
        public const int Servant_ExpPotion_ExpAmount_Mideum = 1005006; //중
        public const int Servant_ExpPotion_ExpAmount_Big = 1005007; //상
        public const int Servant_ExpPotion_ExpAmount_Ultra = 1005008; //특
        public const int Servant_ExpPotion_SecValue = 1005009;
        public const int Servant_FormationRegistry_CharLv_2Slot = 1005010; //진형 슬롯 해금 레벨(2)
        public const int Servant_FormationRegistry_CharLv_3Slot = 1005011; //진형 슬롯  해금 레벨(3)
        public const int Servant_SummonCostValue = 1005012; //소환 비용
        public const int Servant_PromotionCostValue = 1005013; //승급 비용
        //서번트 교환소 새로고침 개수
        public const int ServantStore_RefreshZemCount = 1005014; //서번트 교환소 새로고침시 보석 개수
        public const int Servant_ReuseDelayTime = 1005015;// 서번트 사용 딜레이 타임
        public const int Servant_HPChargePercentValue = 1005016;// 서번트 체력 충전량 수치
        public const int Monster_CharExpAccrualRate = 1005017; //몬스터 캐릭터 경험치 가중치
        public const int Monster_GuardianExpAccrualRate = 1005018; //몬스터 수호석 경험치 가중치
        public const int Monster_GoldAccrualRate = 1005019; //몬스터 골드 가중치
        /// <summary>
        /// Per the trailing note, a donation of 100 yields a trophy reward of 10.
        /// </summary>
        public const int Servant_PieceDonationRewardTrophyValue = 1005020; //서번트 조각 기증시 기부금액 = 보상 트로피 = 기부금의 10%

        // 1006x
        public const int RepetitionPlayCount = 1006001; //반복 수행 횟수 값

        // 1007x
        public const int EntryLimitCount_Elite = 1007001; //엘리트 모드 하루 입장 제한 카운트 = 3
        public const int EntryLimitCount_Weekly = 1007002; //주간(단련의탑) 모드 주간 입장 제한 카운트 = 7
        public const int EntryLimitCount_Rift = 1007003; //균형(균열) 모드 하루 입장 제한 카운트 = 3
        public const int EntryLimitCount_GDRaid = 1007004; //우두머리 모드 하루 입장 제한 카운트 = 1
        public const int EntryLimitCount_PVP = 1007005; //결투장(아레나) 모드 하루 입장 제한 카운트 = 3

        // 1008x
        public const int FullPartyUserCountLimit_Rift = 1008001; //균형(균열) 모드 풀파티 유저수 = 6명
        public const int FullPartyUserCountLimit_Trans = 1008002; //초월 모드 풀파티 유저수 = 4명
        public const int FullPartyUserCountLimit_GDRaid = 1008003; //우두머리 모드 풀파티 유저수 = 4명
        public const int PartyMatchingStandbyTime = 1008004;//파티 매칭 대기시간 = 50초
        public const int PartyReadyRoomEntryTime = 1008005; //파티 게임 준비 입장 시간 = 10초
        public const int PartyPlayAutoGameStartCountdownTime = 1008006; //자동드롭 게임 시작 카운트 시간 = 5초
        public const int PartyPlayRetryCountdownTime = 1008007; //파티 플레이 재도전 시간 = 10초

        // 1009x
        public const int TresureChest_OnemoreChoiceGemPrice = 1009001; //보물상자 한번더 선택 가격 = 10
        public const int StandardClearTime_StageEliteStage = 1009002;//일반, 엘리트(정예)모드 클리어 기준 제한 시간
        public const int StandardClearTime_Weekly = 1009003;//단련의 탑 모드 클리어 기준 제한 시간
        public const int StandardClearTime_Rift = 1009004; //균열 모드 클리어 기준 제한 시간
        public const int StandardClearTime_Trans = 1009005;//초월 모드 클리어 기준 제한 시간

        // 1010x
        public const int PVPGameLimitTime = 1010001;
        /// <summary>
        /// The PVP keys run from 1010001 to 1010010 and are looked up individually.
        /// </summary>
        public const int PVPVictoryPoint = 1010002;
        public const int PVPDefeatPoint = 1010003;
        public const int PVPWinningStreakMaxPoint = 1010004;
        public const int PVPEnterLevel = 1010005;   //PVP 입장 제한 레벨
        public const int PVPMatchingRankRange = 1010006;
        public const int PVPMatchingCharLv1stRange = 1010007;
        public const int PVPMatchingCharLv2ndRange = 1010008;
        public const int PVPMatchingGDLv1stRange = 1010009;
        public const int PVPMatchingGDLv2ndRange = 1010010;

        //패키지 구매정보 1011x
        public const int PremiumPackageAutoResetLimit = 1011001; //정기결제 패키지 구매가능 리셋 조건
        public const int LevelupPackagePurchaseCharacterLevelLimit = 1011002; //레벨업 패키지 구매가능 캐릭터 레벨

        //우두머리 모드 1012x
        public const int GDRaid_CombatLimitTime = 1012001; //각 캐릭터별 전투시간 = 60초
        public const int GDRaid_BossLevitationTime = 1012002; //보스 등장시간 = 60초
        public const int GDRaid_BossTeleportingTime = 1012003; //보스 텔레포팅 시간 = 60초

        //길드 용맹의 결투장 1013x
        public const int GuildBraveBattleGameLimitTime = 1013001; //길드 용맹의 결투장 경기 시간 = 60초
        /// <summary>
        /// Per the notes, the contribution points fall by 10 per rank, from 50 for first to 10 for
        /// fifth.
        /// </summary>
        public const int GuildBraveBattleKillPoint = 1013002; //길드 용맹의 결투장 몬스터 처치량 = 30점
        public const int GuildBraveBattleSurvivalPoint = 1013003; //길드 용맹의 결투장 생존 포인트 = 1000점
        public const int GuildBraveBattleMaxTokenCount = 1013004; //길드 용맹의 결투장 충전권 최대 보유 개수 = 5개
        public const int GuildBraveBattleTokenChargeTime = 1013005; //길드 용맹의 결투장 충전권 충전 시간 = 600초(10분)
        public const int GuildBraveBattle1stGuildContributionPoint = 1013006; //길드 용맹의 결투장 1순위 기여 포인트 = 50
        public const int GuildBraveBattle2ndGuildContributionPoint = 1013007;//길드 용맹의 결투장 2순위 기여 포인트 = 40
        public const int GuildBraveBattle3rdGuildContributionPoint = 1013008;//길드 용맹의 결투장 3순위 기여 포인트 = 30
        public const int GuildBraveBattle4thGuildContributionPoint = 1013009;//길드 용맹의 결투장 4순위 기여 포인트 = 20
        public const int GuildBraveBattle5thGuildContributionPoint = 1013010;//길드 용맹의 결투장 5순위 기여 포인트 = 10
        public const int GuildBraveBattleFriendTrophyPoint = 1013011; //길드 용맹의 결투장 제시간 내 통과시 적 컨텐츠 보상 기원의 정수 값

        //강화 관련 수치 1014x
        public const int ItemUpgradeMaterialCountValue = 1014001; //강화 재료 커감 값
        public const int PvPBattleDefenseRevisionValue = 1014002; //PVP 방어력 보정값
        public const int PvPBattleOffenseRevisionValue = 1014003; //PVP 공격력 보정값
        public const int TranscendentStageImmediatlyReviveGemBaseValue = 1014004; //초월 던전 즉시 부활 가격 = 보석 1080
        public const int GDRaidImmediatlyReviveGemBaseValue = 1014005; //우두머리 모드 즉시 부활 가격 = 보석 1080
        public const int GDRaid_EntryResetCount = 1014006; //우두머리 모드 입장 제한 제거 보석 1회 소모 개수
        public const int GuildPvPBattleDefenseRevisionValue = 1014007; //길드PVP 방어력 보정값
        public const int GuildPvPBattleOffenseRevisionValue = 1014008; //길드PVP 공격력 보정값

        /// <summary>
        /// Per the notes, the adjustment value is 1 and the unit is 5 extra keys per reset play
        /// count.
        /// </summary>
        public const int StageRiftAdjustResetPlayCountForProvideAdditionalRiftKeyStone = 1014009; //추가 균열의 열쇠 제공을 위한 리셋 플레이 횟수 조정값 = 1
        public const int StageRiftAdditionalRiftKeyStoneCountUnitPerResetPlayCount = 1014010; //리셋 플레이 횟수 당 추가 균열의 열쇠 개수 제공 단위 = 5

        public const int EliteStageResetPlayCount = 1014011; //단순 보상 보스 5회 처치 수행성공 시 리셋
        public const int WeeklyStageResetPlayCount = 1014012; //황혼단련장 경기 수행성공 시 리셋
        public const int RiftStageResetPlayCount = 1014013; //균형 균열 경기 수행성공 시 리셋
        public const int PVPResetPlayCount = 1014014; //결투장 경기 승리 시 리셋
        /// <summary>
        /// The stored value is a weekday from 0 to 6 (Sunday to Saturday), per the note.
        /// </summary>
        public const int PVPCalaulateBeginHour = 1014015; //결투장 산정 시간 시작시  주간단위 정산 0 ~ 6(일 ~ 토)
        public const int PVPCalaulateEndHour = 1014016; //결투장 산정 시간 종료시  주간단위 정산 0 ~ 6(일 ~ 토)

        public const int GuildPvPBattleAvdRtValue = 1014017; //길드PVP 일반경기보다 명예 포인트 획득 증가 %값
        public const int GuildPvPBattleJoinContributionPoint = 1014018; //길드PVP 경기 참가만 해도 주는 포인트
        public const int GuildPvPBattleKillContributionPoint = 1014019; //길전PVP 몬스터 처치량 명예 포인트
        public const int GuildPvPFirstBloodContributionPoint = 1014020; //길드PVP 무조건 처치 했을시 추가 명포
        public const int GuildPvPExterminateContributionPoint = 1014021; //길드PVP 절멸시 추가 명포
        public const int GuildPvPWinningStreakMaxContributionPoint = 1014022; //길드PVP 연승시 추가 획득 명예 포인트 최대 20
        public const int GuildPvPSpareTimeContributionPoint = 1014023; //길드PVP 남은 시간 비례 추가 획득 명예 포인트
        /// <summary>
        /// These are the same weekday encoding as the PVP begin and end keys.
        /// </summary>
        public const int GuildPvPCalaulateBeginHour = 1014024; //길드PVP 산출 시작시간 주간 단위 0 ~ 6(일 ~ 토)
        public const int GuildPvPCalaulateEndHour = 1014025; //길드PVP 산출 종료시간 주간 단위 0 ~ 6(일 ~ 토)
        public const int GuildPvPMatchingResetPlayCount = 1014026; //길드PVP 매칭에 한정된 플레이 횟수 = 10회
        public const int EntryLimitCount_GuildWar = 1014027; //길드 전쟁 입장 제한 횟수 = 1회
        public const int GuildPvPEnterLevel = 1014028; //길드PVP 입장 제한 레벨

        public const int CallFriendCount = 1014029; // 도와줘 친구
    }

    /// <summary> 아이템 기본값 정의 </summary>
    public static class ItemDefine
    {

        /// <summary>
        /// A byte grade holds 0 to 255, so the limit of 7 fits easily.
        /// </summary>
        public const byte maxGrade = 7;                     // 아이템 최대 등급
        public const short maxEnhanceLevel = 20;      // 강화가능 한 아이템 최대 강화레벨
        /// <summary>
        /// trophyGTC and friendshipPointGTC are both 160002004. A switch cannot list both as
        /// separate case labels, and code comparing against either matches the same item.
        /// </summary>
        public const int trophyGTC = 160002004;             // 재화 트로피                                    
        public const int goldGTC = 160001001;               // 재화 골드                                      
        public const int gemGTC = 160001002;                // 재화 보석                                      
        public const int rubyGTC = 160001004;               // 재화 루비                                      
        public const int admissionGTC = 160002003;          // 재화 입장권                                    
        public const int friendshipPointGTC = 160002004;    // 재화 우정포인트 / 트로피                       
        public const int riftStoneGTC = 160002005;          // 재화 균열의 돌                                 
        public const int guildCoinGTC = 160002006;          // 재화 길드 코인                                 
        public const int liftPotionGTC = 160003001;         // 물약 회복 포션                                 
        public const int magicPotionGTC = 160003002;        // 물약 마나물약                                  
        public const int essenceGTC = 150000101;            // 런스톤조각(정수)                               
        public const int promotionW = 160000601;            // 룬스톤 가지고 있으면 승급가능한 승급 재료      
        public const int promotionG = 160000602;            // 수호석 가지고 있으면 승급가능한 승급 재료      
        public const int promotionA = 160000603;            // 장비 A 가지고 있으면 승급가능한 승급 재료      

        public const int IncreaseItemTicket = 160004001;            //아이템 드롭 증폭권
        public const int IncreaseExperienceTicket = 160004002;      //경험치 증폭권
        public const int IncreaseGoldTicket = 160004003;            //골드 증폭권

        /// <summary>
        /// The potion item codes are consecutive, from 160001301 for Small to 160001304 for Big.
        /// </summary>
        public const int ServantExperiencePotionSmall = 160001301; //서번트 경험치 포션 - 일반
        public const int ServantExperiencePotionMedium = 160001302; //서번트 경험치 포션 - 중
        public const int ServantExperiencePotionLarge = 160001303; //서번트 경험치 포션 - 상
        public const int ServantExperiencePotionBig = 160001304; //서번트 경험치 포션 - 특

        //강화석 조각 필요 개수
        public const int weaponPartsValue = 5;
        public const int armorPartsValue = 3;
        public const int accessoryPartsValue = 2;

        public const int MonthlyProductGTC = 210302001; // 월정액 - 아이템 GTC

        /// <summary>
        /// Android and iOS products differ in the code's fourth digit pair: 2107-01 and 2107-02 for
        /// the levelup package, 2106-01 and 2106-02 for the premium package.
        /// </summary>
        public const int AndroidFirstLevelupPackageProductGTC = 210701001;  // 아이템 GTC 프로모션상품 
        public const int IosFirstLevelupPackageProductGTC = 210702001;      // 아이템 GTC 프로모션상품 
        public const int AndroidFirstPremiumPackageProductGTC = 210601001;  // 아이템 GTC 프로모션상품
        public const int IosFirstPremiumPackageProductGTC = 210602001;      // 아이템 GTC 프로모션상품

        public const int NormalEquipmentGachaByGoldProductGTC = 210210101;  // 일반장비 구매 GTC - 골드로 구매
        public const int HighEquipmentGachaByGemProductGTC = 210210102;     // 고급장비 구매 GTC - 보석로 구매
        public const int AdmissionGachaByGemProductGTC = 210501003;

    } // ItemDefine

    public static class PlayerDefine
    {
        /// <summary>
        /// A player starts at VIP level 0.
        /// </summary>
        public const int defaultVipLevel = 0;
    } // PlayerDefine

    public static class PostDefine
    {
        //공평한 시스템 텍스트 키 50,001 ~ 100,000
        public const int GmServerCheckTextKey = 53001;
        public const int GmNormalTextKey = 53002;
        public const int EventTextKey = 53003;
        public const int PushRewardTextKey = 53004;
        public const int SendTrophyTextKey = 53005; //보상도착
        public const int InvenShortageTextKey = 53006;
        public const int AttendanceRewardTextKey = 53007;
        public const int FacebookInviteTextKey = 53008;
        public const int FacebookInviteUserLevel10RewardTextKey = 53009;
        public const int PvpRankRewardTextKey = 53010;
        public const int ServantPieceDonationTextKey = 53011;
        public const int DailyMissionAchieveTextKey = 53012;
        public const int WeeklyMissionAchiveTextKey = 53013;
        public const int MonthlyMissionAchieveTextKey = 53014;
        public const int AchievementAchieveTextKey = 53015;
        public const int PurchasedAddRewardTextKey = 53016;
        public const int ConnectionTimeAchieveTextKey = 53017;
        public const int GemAccumulationConsumeRewardTextKey = 53018;
        public const int TutorialRewardTextKey = 53019;
        public const int CouponRewardTextKey = 53020;
        public const int QuestRewardTextKey = 53021;
        public const int StageActRepetitionRewardTextKey = 53022;
        public const int ConnectEventTextKey = 53023;
        public const int StoryRewardTextKey = 53024;
        public const int CraftedItemTextKey = 53025;
        public const int StageRewardOccupationKey = 53026;
        public const int StageActClearGradeRewardTextKey = 53027;
        public const int GuardianRaidPartyMemberRewardTextKey = 53028;
        public const int GuildWarSeasonRewardTextKey = 53029;
        public const int GuildWarContributionPointRewardTextKey = 53030;
    } // PostDefine

    public static class SkillDefine
    {
        /// <summary>
        /// Active skills start at level 1, while passive and guardian skills start at 0, meaning
        /// not yet learned.
        /// </summary>
        public const int defaultSkillLevel = 1;
        public const int defaultActiveSkillLevel = 1;
        public const int defaultPassiveSkillLevel = 0;
        public const int defaultGuardianSkillLevel = 0;

        /// <summary>
        /// The strings equal the eSkillType member names Active, CharacterPassive and
        /// GuardianPassive.
        /// </summary>
        public const string activeSkill = "Active";         // 액티브 스킬
        public const string passiveSkill = "CharacterPassive";      // 패시브 스킬
        public const string guardianSkill = "GuardianPassive";  // 수호석패시브
        public const int enhancePointPrice = 300;                   // 강화포인트 가격
        /// <summary>
        /// The type is short here but int in Skill. The values 1 and 50 fit either.
        /// </summary>
        public const short purchaseEnhancePointUnitMinimum = 1;     // 강화포인트 구매 단위 최소
        public const short purchaseEnhancePointUnitMaximum = 50;    // 강화포인트 구매 단위 최대
        public const int consumeSkillPoint = 1;             // 스킬 습득 포인트 소모수치

        /// <summary>
        /// This range covers 171110000 to 171429999. The active (171010000 to 171019999) and
        /// passive (171020000 to 171029999) ranges lie wholly below it, so a code can fall in one
        /// of those without being in this one.
        /// </summary>
        public const int characterSkillCodeMinRange = 171110000; // 캐릭터 스킬 코드 최소 범위
        public const int characterSkillCodeMaxRange = 171429999; // 캐릭터 스킬 코드 최대 범위
        /// <summary>
        /// Counting both ends, the guardian range holds 10,000 codes.
        /// </summary>
        public const int guardianSkillCodeMinRange = 191110000; // 수호석 패시브 코드 최소 범위
        public const int guardianSkillCodeMaxRange = 191119999; // 수호석 패시브 코드 최대 범위
        public const int activeSkillCodeMinRange = 171010000; // 액티브 수호석 패시브 코드 최소 범위
        public const int activeSkillCodeMaxRange = 171019999; // 액티브 수호석 패시브 코드 최대 범위
        public const int passiveSkillCodeMinRange = 171020000; // 패시브 수호석 패시브 코드 최소 범위
        public const int passiveSkillCodeMaxRange = 171029999; // 패시브 수호석 패시브 코드 최대 범위

        // 길드제 테스트
        public const int berserkerSkill = 100000;
        public const int demonHunterSkill = 200000;
        public const int archonSkill = 300000;
        public const int knightSkill = 400000;
    } // SkillDefine
} //PelveBex.EvilOfDarkness.Protocol.Common.Define
