namespace PelveBex.EvilOfDarkness
{
    public static partial class TableEnum
    {
        /// <summary>
        /// 현재 씬 UI상태
        /// </summary>
        public enum eNowSceneUIState
        {
            /// <summary> 기본 값 </summary>
            None = 0,
            /// <summary> 캐릭터 선택 UI상태 </summary>
            CharacterSelectUIState = 1,
            /// <summary> 로비 UI상태 </summary>
            LobbyUIState = 2,
            /// <summary> 일반 던전 스테이지 UI상태 </summary>
            NormalDungeonStageUIState = 3,
            /// <summary> 정예  던전 스테이지 UI상태 </summary>
            EliteDungeonStageUIState = 4,
            /// <summary> 던전 정보 UI상태 </summary>
            DungeonInformationUIState = 5,
            /// <summary> 초월  던전 스테이지 UI상태 </summary>
            TranscendentStageUIState = 6,
            /// <summary> 랜덤 던전 UI상태 </summary>
            RandomStageUIState = 7,
            /// <summary> 보스 토벌 던전 UI상태 </summary>
            WeeklyStageUIState = 8,
            /// <summary> 일일 던전 선택 </summary>
            DailyDungeonSelectUIState = 9,
            /// <summary> 일일 보석 던전 </summary>
            DailyJewelryFarmingStageUIState = 10,
            /// <summary> 일일 재료 던전 </summary>
            DailyMaterialFarmingStageUIState = 11,
            /// <summary> 요일 선택 </summary>
            DayOfWeekSelectUIState = 12,
            /// <summary> 주간 골드 던전 </summary>
            WeekGoldFarmingStageUIState = 13,
            /// <summary> 주간 포션 던전 </summary>
            WeekPotionFarmingStageUIState = 14,
			/// <summary> 길드 </summary>
			GuildUIState = 15,
			/// <summary> 길드 레이드 </summary>
			GuardianRaidUIState = 16,
			RiftStageWindow = 17,
			eOnlyDunGeonMainUI = 18,
			// names callers use for the members above
			Lobby = LobbyUIState,
			eNowSceneUIState_Lobby = LobbyUIState,
			LOBBY = LobbyUIState,
			LobbyUI = LobbyUIState,
			EliteStageWindow = EliteDungeonStageUIState,
			GuardianRaidStageWindow = GuardianRaidUIState,
			StageWindow = NormalDungeonStageUIState,
			TranscendentStageWindow = TranscendentStageUIState,
			WeeklyBossStageWindow = WeeklyStageUIState,
			eCharacterSelect = CharacterSelectUIState,
			ELITE_STAGE_SELECT = EliteDungeonStageUIState,
			NORMAL_STAGE_SELECT = NormalDungeonStageUIState,
			eNowSceneUIState_LobbyScene = LobbyUIState,
			eNowSceneUIState_StageSelect = NormalDungeonStageUIState,
			eNowSceneUIState_WeeklyDungeonSelectScene = WeeklyStageUIState,
			STAGE = NormalDungeonStageUIState,
			StageUI = NormalDungeonStageUIState,
        }

        /// <summary>
        /// Text keys of result windows, passed as text codes. The table's numbers for these names are not in the sources,
        /// so they take a block of their own (9909xxx).
        /// </summary>
        public enum eString
        {
            OccupationModeGameClearTitle = 9909001,
            StageTimeGoldBonus,
            StageResultHot,
            GotoTownGame,
            CHARACTER_LEVEL,
            GUARDIAN_LEVEL,
        }

        /// <summary> Entity action states as FiniteStateManager.ActiveState holds them (EodEntity.eState numbers). </summary>
        public enum Act_State
        {
            Ice = 10, // EodEntity.eState.Ice
        }
    }
}
