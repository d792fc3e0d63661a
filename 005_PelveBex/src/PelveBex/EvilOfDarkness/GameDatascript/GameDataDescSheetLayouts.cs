using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// One crafting recipe row. Every numeric field is read through a tamper check, so reading a
    /// property can end the application, not just return a number.
    /// </summary>
    [System.Serializable]
    public sealed class CraftItem
    {
        /// <summary>
        /// Both halves start at the int default until the setter runs. Keep them private and change
        /// them only through the property, or the pair drifts apart.
        /// </summary>
        private int craftId_Original; private int craftId_Packing;
        public int craftId 
        {
            // The getter checks the stored value against its packed shadow on every read, and
            // calls HackingQuitApplication when DataPacking.IsHacking reports a mismatch. If that
            // call returns, the stored value is still handed back. Every packed property in this
            // file follows the same pattern.
            get { if (DataPacking.IsHacking(craftId_Original, craftId_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return craftId_Original; }
            // The setter stores the value first and then derives the shadow from the stored field,
            // so both always come from the same number. Writing craftId_Original anywhere other
            // than this setter leaves the shadow stale, and the next read quits the game.
            set { this.craftId_Original = value; craftId_Packing = DataPacking.Packing(craftId_Original); }
        }

        private int craftTagMenu_Original; private int craftTagMenu_Packing;
        public int craftTagMenu 
        {
            get { if (DataPacking.IsHacking(craftTagMenu_Original, craftTagMenu_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return craftTagMenu_Original; }
            set { this.craftTagMenu_Original = value; craftTagMenu_Packing = DataPacking.Packing(craftTagMenu_Original); }
        }

        private int craftTagTexCode_Original; private int craftTagTexCode_Packing;
        public int craftTagTexCode 
        {
            get { if (DataPacking.IsHacking(craftTagTexCode_Original, craftTagTexCode_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return craftTagTexCode_Original; }
            set { this.craftTagTexCode_Original = value; craftTagTexCode_Packing = DataPacking.Packing(craftTagTexCode_Original); }
        }

        private int craftButtonMenu_Original; private int craftButtonMenu_Packing;
        public int craftButtonMenu 
        {
            get { if (DataPacking.IsHacking(craftButtonMenu_Original, craftButtonMenu_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return craftButtonMenu_Original; }
            set { this.craftButtonMenu_Original = value; craftButtonMenu_Packing = DataPacking.Packing(craftButtonMenu_Original); }
        }

        private int craftButtonTextCode_Original; private int craftButtonTextCode_Packing;
        public int craftButtonTextCode 
        {
            get { if (DataPacking.IsHacking(craftButtonTextCode_Original, craftButtonTextCode_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return craftButtonTextCode_Original; }
            set { this.craftButtonTextCode_Original = value; craftButtonTextCode_Packing = DataPacking.Packing(craftButtonTextCode_Original); }
        }

        private int craftButtonOrder_Original; private int craftButtonOrder_Packing;
        public int craftButtonOrder 
        {
            get { if (DataPacking.IsHacking(craftButtonOrder_Original, craftButtonOrder_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return craftButtonOrder_Original; }
            set { this.craftButtonOrder_Original = value; craftButtonOrder_Packing = DataPacking.Packing(craftButtonOrder_Original); }
        }

        private int resultItemId_Original; private int resultItemId_Packing;
        public int resultItemId 
        {
            get { if (DataPacking.IsHacking(resultItemId_Original, resultItemId_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return resultItemId_Original; }
            set { this.resultItemId_Original = value; resultItemId_Packing = DataPacking.Packing(resultItemId_Original); }
        }

        private int craftRate_Original; private int craftRate_Packing;
        public int craftRate 
        {
            get { if (DataPacking.IsHacking(craftRate_Original, craftRate_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return craftRate_Original; }
            set { this.craftRate_Original = value; craftRate_Packing = DataPacking.Packing(craftRate_Original); }
        }

        private int craftSetLimit_Original; private int craftSetLimit_Packing;
        public int craftSetLimit 
        {
            get { if (DataPacking.IsHacking(craftSetLimit_Original, craftSetLimit_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return craftSetLimit_Original; }
            set { this.craftSetLimit_Original = value; craftSetLimit_Packing = DataPacking.Packing(craftSetLimit_Original); }
        }

        private int resultItemCountMin_Original; private int resultItemCountMin_Packing;
        public int resultItemCountMin 
        {
            // Nothing here makes resultItemCountMin less than or equal to resultItemCountMax. Both
            // are taken from whatever was assigned.
            get { if (DataPacking.IsHacking(resultItemCountMin_Original, resultItemCountMin_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return resultItemCountMin_Original; }
            set { this.resultItemCountMin_Original = value; resultItemCountMin_Packing = DataPacking.Packing(resultItemCountMin_Original); }
        }

        private int resultItemCountMax_Original; private int resultItemCountMax_Packing;
        public int resultItemCountMax 
        {
            get { if (DataPacking.IsHacking(resultItemCountMax_Original, resultItemCountMax_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return resultItemCountMax_Original; }
            set { this.resultItemCountMax_Original = value; resultItemCountMax_Packing = DataPacking.Packing(resultItemCountMax_Original); }
        }

        /// <summary>
        /// This links the recipe to CraftMaterial rows that carry the same craftMaterialGroupId.
        /// </summary>
        private int craftMaterialGroupId_Original; private int craftMaterialGroupId_Packing;
        public int craftMaterialGroupId 
        {
            get { if (DataPacking.IsHacking(craftMaterialGroupId_Original, craftMaterialGroupId_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return craftMaterialGroupId_Original; }
            set { this.craftMaterialGroupId_Original = value; craftMaterialGroupId_Packing = DataPacking.Packing(craftMaterialGroupId_Original); }
        }

        private int craftCost_Original; private int craftCost_Packing;
        public int craftCost 
        {
            get { if (DataPacking.IsHacking(craftCost_Original, craftCost_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return craftCost_Original; }
            set { this.craftCost_Original = value; craftCost_Packing = DataPacking.Packing(craftCost_Original); }
        }

        /// <summary>
        /// A field with the same name also exists on CraftMaterial.Unit, so each material entry
        /// carries its own value as well.
        /// </summary>
        private int craftMateriaNeedType_Original; private int craftMateriaNeedType_Packing;
        public int craftMateriaNeedType 
        {
            get { if (DataPacking.IsHacking(craftMateriaNeedType_Original, craftMateriaNeedType_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return craftMateriaNeedType_Original; }
            set { this.craftMateriaNeedType_Original = value; craftMateriaNeedType_Packing = DataPacking.Packing(craftMateriaNeedType_Original); }
        }

        /// <summary>
        /// This must equal the number of public properties above, which is 14. Add or remove a
        /// property and this count has to change with it.
        /// </summary>
        public const int MemberCount = 14;
    }

    /// <summary>
    /// The material list for one craftMaterialGroupId. The group id is packed and checked, but the
    /// list reference itself is not.
    /// </summary>
    [System.Serializable]
    public sealed class CraftMaterial
    {
        private int craftMaterialGroupId_Original; private int craftMaterialGroupId_Packing;
        public int craftMaterialGroupId 
        {
            get { if (DataPacking.IsHacking(craftMaterialGroupId_Original, craftMaterialGroupId_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return craftMaterialGroupId_Original; }
            set { this.craftMaterialGroupId_Original = value; craftMaterialGroupId_Packing = DataPacking.Packing(craftMaterialGroupId_Original); }
        }

        /// <summary>
        /// This has no shadow copy and no check, and it stays null until something assigns it.
        /// Callers must handle a null list as well as an empty one.
        /// </summary>
        private List<CraftMaterial.Unit> unitList_Original;
        public List<CraftMaterial.Unit> unitList 
        {
            get { return (unitList_Original); }
            // The setter stores the caller's list reference. Changes made later through that
            // reference show up here.
            set { unitList_Original = value; }
        }

        /// <summary>
        /// One material entry in a group. Each of its four ints is packed and checked the same way
        /// as in CraftItem.
        /// </summary>
        [System.Serializable]
        public sealed class Unit
        {
            private int craftMaterialNum_Original; private int craftMaterialNum_Packing;
            public int craftMaterialNum 
            {
                get { if (DataPacking.IsHacking(craftMaterialNum_Original, craftMaterialNum_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return craftMaterialNum_Original; }
                set { this.craftMaterialNum_Original = value; craftMaterialNum_Packing = DataPacking.Packing(craftMaterialNum_Original); }
            }

            private int craftMateriaNeedType_Original; private int craftMateriaNeedType_Packing;
            public int craftMateriaNeedType 
            {
                get { if (DataPacking.IsHacking(craftMateriaNeedType_Original, craftMateriaNeedType_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return craftMateriaNeedType_Original; }
                set { this.craftMateriaNeedType_Original = value; craftMateriaNeedType_Packing = DataPacking.Packing(craftMateriaNeedType_Original); }
            }

            private int materialItemId_Original; private int materialItemId_Packing;
            public int materialItemId 
            {
                get { if (DataPacking.IsHacking(materialItemId_Original, materialItemId_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return materialItemId_Original; }
                set { this.materialItemId_Original = value; materialItemId_Packing = DataPacking.Packing(materialItemId_Original); }
            }

            private int materialItemCount_Original; private int materialItemCount_Packing;
            public int materialItemCount 
            {
                get { if (DataPacking.IsHacking(materialItemCount_Original, materialItemCount_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return materialItemCount_Original; }
                set { this.materialItemCount_Original = value; materialItemCount_Packing = DataPacking.Packing(materialItemCount_Original); }
            }
        }

        /// <summary>
        /// This counts craftMaterialGroupId plus the four Unit fields, so 1 + 4 = 5. The unitList
        /// container is not counted.
        /// </summary>
        public const int MemberCount = 5;
    }

    /// <summary>
    /// One keyed setting row. generalTypeCode identifies the row, and it is matched against the
    /// Constants keys below.
    /// </summary>
    [System.Serializable]
    public sealed class DefaultValue
    {
        private int generalTypeCode_Original; private int generalTypeCode_Packing;
        public int generalTypeCode 
        {
            get { if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return generalTypeCode_Original; }
            set { this.generalTypeCode_Original = value; generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original); }
        }

        /// <summary>
        /// The float pair goes through the float overloads of DataPacking. The shadow is a float
        /// too, so the check compares a float with a float.
        /// </summary>
        private float value_Original; private float value_Packing;
        public float value 
        {
            get { if (DataPacking.IsHacking(value_Original, value_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return value_Original; }
            // Here "value" on the right is the setter's implicit parameter, not this property. The
            // stored field then feeds the packing call.
            set { this.value_Original = value; value_Packing = DataPacking.Packing(value_Original); }
        }

        /// <summary>
        /// This counts the two properties, generalTypeCode and value. The Constants class is not
        /// counted.
        /// </summary>
        public const int MemberCount = 2;

        /// <summary>
        /// Codes to look up in generalTypeCode. The first digits group them by feature. For
        /// example, 1002xxx holds guild keys and 1005xxx holds servant keys. The codes are not
        /// contiguous, and some keys sit under another group's heading, such as 1014027 under
        /// multi-access and 1005021 after 1005004. Match each key to the data table by its number,
        /// never by its position. Do not renumber existing keys.
        /// </summary>
        public static class Constants
        {
            //*공통
            public const int MaxGDLv = 1000001; //최대 기드온의 신성력 레벨
            /// <summary>
            /// This value is used both to display the max-level state and when computing the next
            /// GDLv.
            /// </summary>
            public const int MaxDungeonStepCount = 1000002; //던젼 최대 STEP 수 (만렙 표기 or 다음 GDLv 계산 시에 이용)
            public const int GDLvPerDungeonStep = 1000003; //스텝 당 기드온의 신성력 레벨

            public const int Rift_VariableValue = 1000004; //균열 통과 시에 변수화될 단계 수 

            public const int Friend_RecommendValue = 1000006; //친구 추천 시 보여줄 유저 수

            public const int Facebook_Invitation_ZemRewardCount = 1000007; //친구 초대 이벤트 보상 잼
            public const int Facebook_InvitationGDLevel_ZemRewardCount = 1000008; //친구 초대 성공 후 친구가 목표 GD 레벨에 도달했을때 보상 잼

            public const int WeeklyStage_ResetZemCount = 1000009; //스테이지 주간 던전 초기화 잼 제공 갯수
            public const int RiftStage_ResetZemCount = 1000010; //스테이지 균열 던전 초기화 잼 제공 갯수
            public const int EliteStage_ResetZemCount = 1000011; //스테이지 엘리트 던전 초기화 잼 제공 갯수

            public const int TranscendentStage_GDStoneUpgradeCount = 1000012; //초월단계 던전 스테이지 - 수호자의 보석 추가 강화 값
            public const int TranscendentStage_BossClearTime = 1000013; //초월단계 던전 스테이지 - 보스 몬스터 격파 시간 max값 설정

            public const int RevivalValue = 1000014; //부활 재도전 확률

            public const int GDRaid_ResetZemCount = 1000015; //GD레이드 초기화할 잼 갯수
            public const int PVPStage_ResetZemCount = 1000016; //PVP초기화할 잼 갯수

            public const int GuardianStoneExtraUpgradeGoldCost = 1000017; //수호자의 보석 추가 강화에 들어가는 골드 비용.

            //*메시지
            public const int PostString_GM_CheckingServer = 1001001; //서버 점검 중 알림
            public const int PostString_GM_Normal = 1001002; //운영자 일반 우편
            public const int PostString_Event = 1001003; //이벤트 우편
            public const int PostString_FriendTrophy = 1001004; //친구 길드원 트로피 보상
            public const int PostString_Achievement = 1001005; //업적 보상
            public const int PostString_InventoryShortage = 1001006; //인벤토리 부족 우편
            public const int PostString_Attendance = 1001007; //출석 우편

            //*길드
            public const int Guild_CreateLv = 1002001; //길드 창설 레벨 조건
            public const int GuildExp_GuildAttendence = 1002002; //출석 시 증가 길드 경험치

            public const int GuildExp_UseTicket = 1002003; //입장권 사용 시 길드경험치 증가
            public const int GuildExp_EnterPVPMode = 1002004; //PVP 입장 시 길드경험치 증가
            public const int GuildExp_EnterWeeklyMode = 1002005; //주간 던전 입장 시 길드경험치 증가
            public const int GuildExp_EnterRiftMode = 1002006; //균열 던전 입장 시 길드경험치 증가
            public const int GuildExp_EnterTranscendentMode = 1002007; //초월 던전 입장 시 길드경험치 증가
            public const int GuildExp_EnterGDRaidMode = 1002008; //GD레이드 입장 시 길드경험치 증가
            public const int GuildExp_EnterGuildPVPMode = 1002009; //길드PVP 입장 시 길드경험치 증가
            public const int GuildExp_EnterGuildRaidMode = 1002010; //길드레이드 입장 시 길드경험치 증가

            public const int GuildExp_UseZemCount = 1002011; //젬 사용 시 증가하는 길드 경험치
            public const int GuildExp_ChargeZemCount = 1002012; //젬 충전 시 증가하는 길드 경험치

            public const int Guild_EntryLimitLv = 1002013; //길드 초대/신청 가능 캐릭터 레벨
            public const int Guild_GuildNameChangePrice = 1002014; //길드 개명 비용
            public const int Guild_GuildMarKChangePrice = 1002015; //길드 마크 변경 비용
            public const int Guild_GuildSkillResetPrice = 1002016; //길드 스킬 초기화 비용

            //*길드 모드
            public const int GuildRaid_CombatTimeLimit = 1002101; //길드레이드 대결시간 제한
            public const int GuildRaid_BossEscapeTime = 1002102;    //길드레이드 보스 도망 시간            
            public const int GuildPVPMatchingRankRange = 1002103;   //길드 PVP 점수 순위 매칭 범위
            public const int GuildPVPCombatTimeLimit = 1002104;     //길드 PVP 대결 제한 시간
            public const int GuildPVPWinGuildWarPoint = 1002105;    //길드 PVP 승리 시 획득 길드 쟁탈점수
            public const int GuildPVPDefeatGuildWarPoint = 1002106; //길드 PVP 패배 시 획득 길드 쟁탈점수
            public const int GuildPVPWinGuildContributionPoint = 1002107;  //길드 PVP 승리 시 획득 길드 기여점수
            public const int GuildPVPDefeatGuildContributionPoint = 1002108; //길드 PVP 패배 시 획득 길드 기여점수

            //*아이템
            public const int ItemFusionCostValue = 1003001; //아이템 융합에 필요한 재화
            public const int ItemPromotionCostValue = 1003002; //아이템 승급에 필요한 재화
            public const int ItemPromotionCount = 1003003; //아이템 승급에 필요한 재료(같은종류 갯수)
            public const int CharacterRevivalZemCostValue = 1003011; //전투 중 부활에 필요한 Gem 비용

            //*룬스톤
            public const int RuneStone_FusionCount = 1004001; //룬스톤 융합 한번에 융합되는 갯수의 배수.

            //*부하
            public const int Servant_Promotion_1_2 = 1005001; //부하 승급에 필요한 증표 수 (일반=>고급)
            public const int Servant_Promotion_2_3 = 1005002; //부하 승급에 필요한 증표 수 (고급=>영웅)
            public const int Servant_Promotion_3_4 = 1005003; //부하 승급에 필요한 증표 수 (영웅=>전설)
            public const int Servant_Promotion_4_5 = 1005004; //부하 승급에 필요한 증표 수 (전설=>희귀)
            /// <summary>
            /// The code is 1005021, outside the 1005001 to 1005004 run the other promotion keys
            /// use. Keep it as it is, because it is looked up by its number.
            /// </summary>
            public const int Servant_Promotion_5_6 = 1005021; //부하 승급에 필요한 증표 수 (희귀=>변신)
            public const int Servant_ExpPotion_ExpAmount_Small = 1005005; //부하 경험치를 증가 시키는 포션(일반) - 증가량
            public const int Servant_ExpPotion_ExpAmount_Mideum = 1005006; //부하 경험치를 증가 시키는 포션(고급) - 증가량
            public const int Servant_ExpPotion_ExpAmount_Big = 1005007; //부하 경험치를 증가 시키는 포션(영웅) - 증가량
            public const int Servant_ExpPotion_ExpAmount_Ultra = 1005008; //부하 경험치를 증가 시키는 포션(전설) - 증가량
            public const int Servant_ExpPotion_SecValue = 1005009; //부하 경험치를 증가 시키는 포션 - 초당 증가 시간
            public const int Servant_FormationRegistry_CharLv_2Slot = 1005010; //부하 진영 등록 - 슬롯 추가 개방 조건 - 슬롯 추가 조건 캐릭터 레벨 - 2슬롯
            public const int Servant_FormationRegistry_CharLv_3Slot = 1005011; //부하 진영 등록 - 슬롯 추가 개방 조건 - 슬롯 추가 조건 캐릭터 레벨 - 3슬롯
            public const int Servant_SummonCostValue = 1005012; //부하 소환에 필요한 재화
            public const int Servant_PromotionCostValue = 1005013; //부하 승급에 필요한 무상/유상 재화     
            public const int ServantStore_RefreshZemCount = 1005014;    //부하 상점 갱신 잼 갯수
            public const int Servant_ReuseDelayTime = 1005015;    //부하 소환 재사용 대기 시간
            public const int Servant_HPChargePercentValue = 1005016; //부하 소환 시 체력 회복량 퍼센테이지 값
            public const int Servant_PieceDonationRewardTrophyValue = 1005020; //친구 길드원 부하 조각 기부 시 보상 트로피 갯수

            //*스테이지
            public const int RepetitionPlayCount = 1006001; //스테이지 반복 횟수

            //*다중접속
            public const int EntryLimitCount_Elite = 1007001; //입장제한횟수 엘리트
            public const int EntryLimitCount_Weekly = 1007002; //입장제한횟수 주간
            public const int EntryLimitCount_Rift = 1007003; //입장제한횟수 균열
            public const int EntryLimitCount_GDRaid = 1007004; //입장제한횟수 GD레이드
            public const int EntryLimitCount_PVP = 1007005; //입장제한횟수 PVP
            /// <summary>
            /// The code falls in the 1014xxx range even though the key is listed with the 1007xxx
            /// entry limits.
            /// </summary>
            public const int EntryLimitCount_GuildWar = 1014027;    //길드 PVP 입장 제한횟수

            //*다중접속 파티
            public const int FullPartyUserCountLimit_Rift = 1008001;    //균열던전 풀파티 가능 인원 수
            public const int FullPartyUserCountLimit_Trans = 1008002;    //초월던전 풀파티 가능 인원 수
            public const int FullPartyUserCountLimit_GDRaid = 1008003;    //GD레이드던전 풀파티 가능 인원 수

            public const int PartyMatchingStandbyTime = 1008004;    //파티 매칭 후 수락 대기 시간 
            public const int PartyReadyRoomEntryTime = 1008005;     //파티 수락 후 대기실 대기 시간
            public const int PartyPlayAutoGameStartCountdownTime = 1008006; //파티 대기실 게임 자동 시작 카운트다운 시간
            public const int PartyPlayRetryCountdownTime = 1008007;    //리트라이 대기 시간

            //*보물상자
            public const int TresureChest_OnemoreChoiceGemPrice = 1009001; //추가 선택 버튼 비용

            //*기준 시간
            public const int StandardClearTime_StageEliteStage = 1009002; //기준 시간-스테이지 혹은 엘리트 던전
            public const int StandardClearTime_Weekly = 1009003; //기준 시간-주간 던전
            public const int StandardClearTime_Rift = 1009004; //기준 시간-균열 던전
            public const int StandardClearTime_Trans = 1009005; //기준 시간-초월 던전

            //*PVP
            public const int PVPGameLimitTime = 1010001;    //PVP 최대 대결 시간
            public const int PVPVictoryPoint = 1010002;    //PVP 승리 시 획득량
            public const int PVPDefeatPoint = 1010003;    //PVP 패배 시 획득량
            public const int PVPWinningStreakMaxPoint = 1010004;    //PVP 연승 시 추가 획득 보너스 Max
            public const int PVPEnterLevel = 1010005; // PVP 입장 레벨
            public const int PVPMatchingRankRange = 1010006; // PVP 매칭 점수 순위 범위
            public const int PVPMatchingCharLv1stRange = 1010007; // PVP 매칭 캐릭터 레벨 1차 범위
            public const int PVPMatchingCharLv2ndRange = 1010008; // PVP 매칭 캐릭터 레벨 2차 범위
            public const int PVPMatchingGDLv1stRange = 1010009; // PVP 매칭 GD 레벨 1차 범위
            public const int PVPMatchingGDLv2ndRange = 1010010; // PVP 매칭 GD 레벨 2차 범위
            public const int GuildPvPEnterLevel = 1014028; // 길드 PVP 입장 레벨

            //*상점
            public const int PremiumPackageAutoResetLimit = 1011001;    //짱센 패키지 자동 초기화 시간
            public const int LevelupPackagePurchaseCharacterLevelLimit = 1011002;    //성장 지원 패키지 활성 캐릭터 레벨
            /// <summary>
            /// This key and the ones after it use 1014xxx codes, even though they sit under the
            /// shop heading.
            /// </summary>
            public const int PVPResetPlayCount = 1014014;    //PVP 초기화 횟수
            /// <summary>
            /// This pairs with PVPCalaulateEndHour to mark the settlement window. The comments
            /// describe the values as hours.
            /// </summary>
            public const int PVPCalaulateBeginHour = 1014015;    //PVP 정산 기간 시작 시간
            public const int PVPCalaulateEndHour = 1014016;    //PVP 정산 기간 끝 시간
            public const int GuildPvPCalaulateBeginHour = 1014024;    //길드 PVP 정산 기간 시작 시간
            public const int GuildPvPCalaulateEndHour = 1014025;    //길드 PVP 정산 기간 끝 시간
            public const int GuildPvPMatchingResetPlayCount = 1014026; // 길드 PVP 매칭 초기화 횟수
            public const int CallFriendCount = 1014029; // 다시 만난 친구 최대 초대 수

            //*레이드 던전
            public const int GDRaid_CombatLimitTime = 1012001;  //GD 레이드 대결 제한시간
            public const int GDRaid_EntryResetCount = 1014006;  //GD 레이드 입장 카운트 초기화 횟수

            //*길드 브레이브 배틀
            public const int GuildBraveBattleGameLimitTime = 1013001;   //길드 용사의 전투 제한시간
            public const int GuildBraveBattleKillPoint = 1013002;  //길드 용사의 전투 킬 점수
            public const int GuildBraveBattleSurvivalPoint = 1013003;   //길드 용사의 전투 생존 점수
            public const int GuildBraveBattleMaxTokenCount = 1013004;   //길드 용사의 전투 토큰 최대 갯수
            /// <summary>
            /// The comment gives this as seconds for one token.
            /// </summary>
            public const int GuildBraveBattleTokenChargeTime = 1013005; //길드 용사의 전투 토큰 1개 충전 시간(S)
            public const int GuildBraveBattle1stGuildContributionPoint = 1013006;   //길드 용사의 전투 길드 기여 점수
            public const int GuildBraveBattle2ndGuildContributionPoint = 1013007;   //길드 용사의 전투 길드 기여 점수
            public const int GuildBraveBattle3rdGuildContributionPoint = 1013008;   //길드 용사의 전투 길드 기여 점수
            public const int GuildBraveBattle4thGuildContributionPoint = 1013009;   //길드 용사의 전투 길드 기여 점수
            public const int GuildBraveBattle5thGuildContributionPoint = 1013010;   //길드 용사의 전투 길드 기여 점수
            public const int GuildBraveBattleFriendTrophyPoint = 1013011;   //친구 길드원이 길드 용사의 전투 보상 수령 시 보상 트로피 수치

            //*강화 재료
            public const int ItemUpgradeMaterialCountValue = 1014001;   //무기/아이템 강화에 사용되는 재료 갯수

            //*Defense Revision
            public const int PvPBattleDefenseRevisionValue = 1014002;        //대인전 방어 보정치
            public const int GuildPvPBattleDefenseRevisionValue = 1014007;        //길드 대인전 방어 보정치
            public const int PvPBattleOffenseRevisionValue = 1014003;   //대인전 공격 보정치

            //*ReviveGem
            public const int TranscendentStageImmediatlyReviveGemBaseValue = 1014004;   //초월 던전 즉시 부활에 필요한 Gem 기본 값
            public const int GDRaidImmediatlyReviveGemBaseValue = 1014005;            //GD 레이드 즉시 부활에 필요한 Gem 기본 값
            public const int GuildPvPBattleOffenseRevisionValue = 1014008;   //길드 대인전 공격 보정치

            //*방어력 
            public const int GuildPvPBattleAvdRtValue = 1014017;   //길드 대인전 방어력 계산 값

            //*길드 PVP 기여 점수
            public const int GuildPvPBattleJoinContributionPoint = 1014018;   //길드 대인전 참여 1회 시 기여 점수
            public const int GuildPvPBattleKillContributionPoint = 1014019;   //길드 대인전 적 1명 토벌 시 기여 점수
            public const int GuildPvPFirstBloodContributionPoint = 1014020;   //길드 대인전 첫 토벌 시 기여 점수
            public const int GuildPvPExterminateContributionPoint = 1014021;   //길드 대인전 상대 전멸 시 기여 점수
            public const int GuildPvPWinningStreakMaxContributionPoint = 1014022;   //연승 보너스 추가 기여점수
            public const int GuildPvPSpareTimeContributionPoint = 1014023;   //길드 대인전 남은 시간 만큼 추가 기여점수

            //*던전 초기화
            public const int StageRiftAdjustResetPlayCountForProvideAdditionalRiftKeyStone = 1014009;   //균열 던전 초기화 횟수 (여분의 균열 열쇠 제공 기준)
            public const int StageRiftAdditionalRiftKeyStoneCountUnitPerResetPlayCount = 1014010;   //초기화 횟수에 따른 여분의 열쇠 제공 수치

            public const int EliteStageResetPlayCount = 1014011;   // 엘리트 던전 초기화 횟수
            public const int WeeklyStageResetPlayCount = 1014012;   // 주간 던전 초기화 횟수
            public const int RiftStageResetPlayCount = 1014013;   // 리프트 던전 초기화 횟수
        }
    }

    /// <summary>
    /// A visual effect entry. effectDuration and maxLimitCount are packed and checked. name,
    /// resource and sound are plain strings with no check, and they can be null until assigned.
    /// </summary>
    [System.Serializable]
    public sealed class Effect
    {
        private string name_Original;
        public string name 
        {
            get { return (name_Original); }
            set { name_Original = value; }
        }

        private float effectDuration_Original; private float effectDuration_Packing;
        public float effectDuration 
        {
            // Same read check as the other packed fields. A mismatch between effectDuration and
            // its shadow quits the game.
            get { if (DataPacking.IsHacking(effectDuration_Original, effectDuration_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return effectDuration_Original; }
            set { this.effectDuration_Original = value; effectDuration_Packing = DataPacking.Packing(effectDuration_Original); }
        }

        private string resource_Original;
        public string resource 
        {
            get { return (resource_Original); }
            set { resource_Original = value; }
        }

        private string sound_Original;
        public string sound 
        {
            get { return (sound_Original); }
            set { sound_Original = value; }
        }

        private int maxLimitCount_Original; private int maxLimitCount_Packing;
        public int maxLimitCount 
        {
            get { if (DataPacking.IsHacking(maxLimitCount_Original, maxLimitCount_Packing)) { EodGameManager.Get.HackingQuitApplication(string.Empty); } return maxLimitCount_Original; }
            set { this.maxLimitCount_Original = value; maxLimitCount_Packing = DataPacking.Packing(maxLimitCount_Original); }
        }

        /// <summary>
        /// This counts all five properties, the three strings included.
        /// </summary>
        public const int MemberCount = 5;
    }
}
