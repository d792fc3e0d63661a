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
			EliteStageWindow = 17,
			GuardianRaidStageWindow = 18,
			RiftStageWindow = 19,
			StageWindow = 20,
			TranscendentStageWindow = 21,
			WeeklyBossStageWindow = 22,
			eCharacterSelect = 23,
			ELITE_STAGE_SELECT = 24,
			NORMAL_STAGE_SELECT = 25,
			STAGE = 26,
			StageUI = 27,
			eNowSceneUIState_LobbyScene = 28,
			eNowSceneUIState_StageSelect = 29,
			eNowSceneUIState_WeeklyDungeonSelectScene = 30,
			eOnlyDunGeonMainUI = 31,
			// names callers use for the members above
			Lobby = LobbyUIState,
			eNowSceneUIState_Lobby = LobbyUIState,
			LOBBY = LobbyUIState,
			LobbyUI = LobbyUIState,
        }

        /// <summary> Text keys of result windows; callers pass them as text codes. </summary>
        public enum eString
        {
            OccupationModeGameClearTitle,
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
