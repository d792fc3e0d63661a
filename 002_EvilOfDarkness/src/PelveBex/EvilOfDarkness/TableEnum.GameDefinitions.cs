namespace PelveBex.EvilOfDarkness
{
	public static partial class TableEnum
	{
		/// <summary>
		/// The enum names only the kind of figure, Percent or Constant. Values are given
		/// explicitly, so reordering the members does not change a stored number.
		/// </summary>
		public enum JudgeDataType
		{
			Percent = 0,
			Constant = 1,
		}

		/// <summary>
		/// The members take implicit values 0 to 5 in declaration order. Inserting a member shifts
		/// every later value.
		/// </summary>
		public enum Type
		{
			Logo,
			Intro,
			Login,
			CharacterSelect,
			Lobby,
			GamePlay,
			// scene kinds that callers only compare with; CreateScene makes none of them
			NonPlayerArea,
			COMMUNITY,
			PVP,
			SceneLobbyForOccupationWar,
			eDimension,
			// names callers use for the members above (the scene each LoadScene call opens)
			eLogo = Logo,
			eIntro = Intro,
			eLogin = Login,
			EodLogin = Login,
			EodMain = Login,
			Common = Login, // the character window's way back to the server choice, which the login scene shows
			eCharacterSelect = CharacterSelect,
			CINEMA = CharacterSelect,
			eLobby = Lobby,
			LOBBY = Lobby,
			LobbyScene = Lobby,
			MainLobbyScene = Lobby,
			eMAIN = Lobby,
			Town = Lobby,
			TOWNMAP = Lobby,
			eVillage = Lobby,
			Village = Lobby,
			Open = Lobby,
			INVALID_ID = Lobby,
			InGame = GamePlay,
			eGamePlay = GamePlay,
			IN_GAME = GamePlay,
			Ingame = GamePlay,
			IngameScene = GamePlay,
			eScene_InGame = GamePlay,
			InGameMap = GamePlay,
			InGameMode = GamePlay,
			Tower = GamePlay, // the party transcendence's and the occupation war's hits (EodEntityCombatComponent.IsDamageCheck): their game-play scene
			InGameNormal = GamePlay,
			TranscendenceScene = GamePlay,
			eTranscendenceRoom = GamePlay,
			Dungeon = GamePlay,
			DUNGEON = GamePlay,
			SCENE_DUNGEON = GamePlay,
			EnterTheStage = GamePlay,
			GuildBattle = GamePlay,
			LocalField = GamePlay,
			Map = GamePlay,
			eTYPE_STAGE = GamePlay,
		}

		#region 몬스터 정의
		/// <summary>
		/// Grades are spaced ten apart so a grade can be added between two others without
		/// renumbering. None is -1 so it never collides with Normal at 0.
		/// </summary>
		public enum eMonsterGrade
		{
			None = -1,
			Normal = 0, //일반
			Elite = 10,  // 정예 몬스터
			Intermediate = 20, // 중간 보스
			Boss = 30, // 보스
			Servant = 100, // 서번트 몬스터
			GuardianSlotC = 102,
			GuardianSlotE = 103,
			HD_Monster = 104,
			LastBoss = 105,
			EMG_KING = 107,
			Hero_Monster = 108,
			MonsterAI = 109,
			MySummon = 110,
			Named = 111,
			Numbne = 113,
			Slaughterer = 114,
			eMonsterGrade_Special = 115,
			// names callers use for the members above
			MONSTER_GRADE_SERVANT = Servant,
			// the rift's monsters (EodTrigger.CreateRiftInfo: one elite, then nine others)
			ELITE_MISSION = Elite,
			NON_ELITE = Normal,
			MiddleBoss = Intermediate,
			Normal_Boss = Boss, // the boss whose life bar tops the screen (EntityBuilder.CreateMonster)
			SUMMON = MySummon,
		}

		/// <summary>
		/// Count is 9, one past the highest real member. Code that sizes arrays or loops by Count
		/// must add any new member before it and raise it.
		/// </summary>
		public enum eTargetInventoryType
		{
			None = 0,
			Weapon = 1,
			Armor = 2,
			Accessory = 3,
			Others = 4,
			Avatar = 5,                             // 아바타
			RuneStone = 6,                          // 룬스톤 
			GuardianStone = 7,                      // 수호석
			Servant = 8,                            // 서번트
			Count = 9,
			Currency = 10,
			InventoryResource = 11,
			AddInventorySlotPerOneOther = 12,
			Equip = 13,
			Inventory = 14,
			AddInventorySlotPerOneAccessory = 15,
			AddInventorySlotPerOneArmor = 16,
			AddInventorySlotPerOneWeapon = 17,
			ArtifactInventory = 18,
			Card = 19,
			EventInventory = 20,
			InventoryCharacterBelt = 21,
			InventoryCharacterEquip = 22,
			InventoryEquip = 23,
			JEWELRY = 24,
			PET = 25,
			Storage = 26,
			SubMissionInventory = 27,
			// names callers use for the members above
			eTIT_Weapon = Weapon,
			eTargetInventoryType_Weapon = Weapon,
			ETargetInventoryTypeWeapon = Weapon,
			eTIT_Armor = Armor,
			eTargetInventoryType_Armor = Armor,
			ETargetInventoryTypeArmor = Armor,
			eTIT_Accessory = Accessory,
			ETargetInventoryTypeAccessory = Accessory,
			eTargetInventoryType_Other = Others,
			Worth = Others,
			WORTH = Others,
			rune = RuneStone,
			eTargetInventoryType_Ornaments = Accessory,
			Worthes = Others,
		}

		/// <summary>
		/// eNone is -1, so eGeneralMode is 0 and eEliteMode is 1. eDungeonType numbers the same
		/// modes 1 and 2, so converting between the two enums needs an offset of one.
		/// </summary>
		public enum eDungeonStageDifficult
		{
			eNone = -1,
			eGeneralMode,
			eEliteMode,
		}
		#endregion // 몬스터 정의

		#region 구역 정의
		/// <summary> 인게임 종류 </summary>
		public enum eInGameMode
		{
			/// <summary>
			/// Every member after eNone has an implicit value: eStage is 1, eRiftStage is 12,
			/// ePVPStage is 13 and eGuildTournamentStage4vs4 is 20. Add new modes only at the end,
			/// or every stored or transmitted value after the insertion point shifts.
			/// </summary>
			eNone = 0,
			eStage,
			eEliteStage,
			eRandomDungeon,             // 랜덤 던젼                                       
			eDailyDungeon,              // 일일 던젼                                       
			eWeekDungeon,               // 주간 던젼          
			eTranscendence,             // 초월                                           
			eDailyJewelryFarmingStage,  // 일일 보석 던전                                 
			eDailyMaterialFarmingStage, // 일일 재료 던젼                                 
			eWeekGoldFarmingStage,      // 주간 골드 던젼                                 
			eWeekPotionFarmingStage,    // 주간 포션 던젼     
			eWeeklyStage,               // 보스 토벌                                       
			eRiftStage,                 // 균열 던전          
			ePVPStage,                  // PVP                                           
			eGuildPVPStage,             // 길드 PVP                                      
			eWorldBossStage,            // 월드 보스 레이드                               
			eRank,                      // Rank
			eChallengeStage,            // 도전 스테이지
			eOccupationStage,			// 직업 스테이지 
			eRaidDungeon,				// 레이드 던전
			eGuildTournamentStage4vs4,	// 길드 토너먼트 4vs4
			GuardianRaid,
			Adventure,
			E_ELITE,
			GuildMission,
			SpecialWeeklyStage,
			Story,
			GuildBoss,
			eIGM_GuildMode_Normal,
			E_OCCUPATION_WAR,
			GuildRaid,
			Lobby,
			Sharuan,
			Cathedral,
			GuildBattleTraining,
			GuildMaster,
			LimitTime,
			PK_MP,
			QuestDefence,
			Survival,
			ArenaSync,
			BOSSRAID_MODE,
			DARKTEMPLE_2F_MODE,
			DARKTEMPLE_MODE,
			DOWNLOAD,
			GuildWorldBossMode,
			InGame_MainMenu,
			InGame_Room,
			PVE_MODE,
			PVF1_MODE,
			PVF2_MODE,
			PveAbyss,
			eDungeonPvPMode = PveAbyss + 2, // the value it had after WAVE_MODE, now a name of the normal stage below
			eGuildWarEnemyTest,
			eIGM_Mine,
			AccumulationDungeon,
			BOSS_EVNET,
			ChallangeTranscendenceStage,
			ChallengeWeekStage,
			DefenceStage,
			Dungeon_Total_Boss,
			EIGM_BOSS,
			EVENT_EXTREME,
			EVIL_BOSS_EVENT,
			EXTRAHIT,
			Forge,
			GameMode_1vs1,
			GameMode_1vs1_AI,
			GameMode_3vs3,
			GuardianDefence,
			Hit,
			HolyLand,
			InGame,
			InGame_Campaign_ChallengeMode,
			InGame_Campaign_ClearMode,
			InGame_Campaign_KeyBattle,
			InGame_Celebrity_Revival,
			InGame_Hero_Dungeon,
			LadderGame,
			MONSTER_EVENT,
			MarathonDungeon,
			Material,
			Ordeal,
			PveDarkHoleRaid,
			PveForest,
			PveSilrentCamp,
			Pvp1vs1,
			Pvp1vs1PersonalSystem,
			Pvp3vs3PersonalSystem,
			Pvp3vs3Room,
			RIFT_DUNGEON_EVENT,
			Ranking_Raid_Modle,
			RiftCollapseDungeon,
			RiftWorldInGameMode,
			SanctumMain,
			SelectedCharacter_Sanctuary,
			Single,
			SkyCastle,
			TeleportDungeon,
			Think,
			WasherRoyale,
			eIGM_tutorial,
			eInGame_CoopGame,
			eInGame_EvilOfDarkness_Lobby,
			eInGame_EvilOfDarkness_MiniGameTown,
			eInGame_EvilOfDarkness_MiniGameWarmSetting,
			eInGame_MultyGame,
			eInGame_MultyGameBoss,
			eInGame_MultyGameRaids,
			eInGame_RoamingMonster,
			eInGame_RoamingMonster_Baker,
			eInGame_RoamingMonster_Cutter,
			eInGame_StickMan,
			eInGame_StickmanAI,
			eMulty_BossRaid,
			eMulty_GuardianRaid,
			erosion,
			// names callers use for the members above
			None = eNone,
			eIGM_none = eNone,
			eInGameMode_None = eNone,
			Normal = eStage,
			NormalDungeon = eStage,
			NORMAL = eStage,
			NormalStage = eStage,
			NomalStage = eStage,
			Stage = eStage,
			E_NORMAL = eStage,
			STAGE = eStage,
			eHuntingDungeon = eStage,
			eIGM_Normal = eStage,
			normal = eStage,
			StageDungeon = eStage,
			InGame_Normal_Dungeon = eStage,
			eNormalMode = eStage,
			EliteStage = eEliteStage,
			EliteDungeon = eEliteStage,
			Elite = eEliteStage,
			eInGameMode_ELITE_DUNGEON = eEliteStage,
			DungeonElite = eEliteStage,
			InGame_Elite_Dungeon = eEliteStage,
			eEliteDungeon = eEliteStage,
			E_DUNGEON = eEliteStage, // EodSceneGamePlay's elite: loaded with monsters and numbered act-stage as the normal stage
			EliteStageDungeon = eEliteStage,
			elite = eEliteStage,
			Transcendence = eTranscendence,
			TranscendenceChallenger = eTranscendence, // the areas the party's master picks the stage's from (StageTranscendence loads them by that index)
			Transcendence_Multy = eTranscendence, // the party's transcendence (EodUIManager.FadeOut with the party's network mode)
			TranscendentStage = eTranscendence,
			Transcendent = eTranscendence,
			E_TRANSCEND = eRiftStage, // EodSceneGamePlay's rift: its start shows the rift wave, its monsters come in waves
			E_ARENA = eTranscendence, // EodSceneGamePlay's transcendence: the one PvE mode left in its lists
			TranscendentDungeon = eTranscendence,
			eInGameMode_Transcendence = eTranscendence,
			TranscendenceStage = eTranscendence,
			Trancendence = eTranscendence,
			eIGM_Transcendence = eTranscendence,
			transcendent = eTranscendence,
			TranscendenceDungeon = eTranscendence,
			eTranscendenceMode = eTranscendence,
			Weekly = eWeeklyStage,
			WeeklyDungeon = eWeeklyStage,
			E_WEEKLY = eWeeklyStage,
			WeeklyStage = eWeeklyStage,
			eInGameMode_Weekly = eWeeklyStage,
			weekly_normal = eWeeklyStage,
			InGame_Weekly_Dungeon = eWeeklyStage,
			eWeeklyRaid = eWeeklyStage,
			Rift = eRiftStage,
			RiftStage = eRiftStage,
			RiftDungeon = eRiftStage,
			RIFT_STAGE = eRiftStage,
			eRift = eRiftStage,
			rift = eRiftStage,
			EIGM_RIFT = eRiftStage,
			eRiftMode = eRiftStage,
			PvP = ePVPStage,
			ePvPMode = ePVPStage,
			E_PVP = ePVPStage,
			GUILD_BOSS_STAGE = ePVPStage, // the trigger's PvP players (EodTrigger.CreatePlayers: CreatePVPStagePlayer)
			PVP = ePVPStage,
			PVP_MODE = ePVPStage,
			EIGM_PVP = ePVPStage,
			pvp = ePVPStage,
			GuildBattle = eGuildPVPStage,
			E_GUILD_WAR = eGuildPVPStage,
			GuildWar = eGuildPVPStage,
			GuildWarPvP = eGuildPVPStage,
			PVP_STAGE = eGuildPVPStage, // the trigger's guild teams (EodTrigger.CreatePlayers: CreatePlayers)
			Guild = eGuildPVPStage, // the guild war's result (EodSceneGamePlay.OnGuildFail) and stage (EodSceneStage: StageGuildwar)
			WORLDBOSS_MODE = eWorldBossStage,
			WorldBossMode = eWorldBossStage,
			WorldBossDungeon = eWorldBossStage,
			Challenge = eChallengeStage,
			ChallengeMode = eChallengeStage,
			eChallenge = eChallengeStage,
			eOccupationMode = eOccupationStage,
			E_OCCUPATION = eOccupationStage,
			Occupation = eOccupationStage,
			eOccupation = eOccupationStage,
			InGame_Occupation_Dungeon = eOccupationStage,
			OCCUPATION = eOccupationStage,
			GuildOccupationWarDefence = eOccupationStage, // the occupation war's time limit and result (EodSceneGamePlay.CheckClearTime, OnStageClear)
			GuildOccupationWar = eOccupationStage, // its result pop-up (EodSceneGamePlay.ProcessStageClear)
			OccupationDungeon = eOccupationStage,
			OccupationMode = eOccupationStage,
			eIGM_RaidMode = eRiftStage, // the rift in EodSceneGamePlay.StageStart: a random entrance, no play timer
			RAID = eWeeklyStage, // EodTrigger's weekly raid (eWeeklyRaid)
			Raid = eRaidDungeon,
			GUILD_STAGE_4VS4 = eGuildTournamentStage4vs4,
			Guild4v4 = eGuildTournamentStage4vs4,
			GuildWar4vs4 = eGuildTournamentStage4vs4,
			GuildWarPvP4vs4 = eGuildTournamentStage4vs4,
			E_GUARDIAN_RAID = GuardianRaid,
			GUARDIAN_RAID = GuardianRaid,
			eInGame_GuardianRaid = GuardianRaid,
			GUARDIANRAID = GuardianRaid,
			eGuardianRaid = GuardianRaid,
			ADVENTURE = Adventure,
			Dungeon = eStage, // the normal stage, whose result EodSceneGamePlay sends under this name
			WAVE_MODE = eStage, // the normal stage, whose friend button EodEntityGameButtonComponent wires (the game-play UI shows it there)
			eArena = ePVPStage, // the arena's Town stage, which the PvP entry loads
			eIGM_GuildMode = Guild,
			GuildDungeon = Guild,
			eGuild = Guild,
			eGuildMode = Guild,
			eInGame_Story = Story,
			guildboss = GuildBoss,
			eIGM_OccupationWarfare = E_OCCUPATION_WAR,
			OccupationWar = E_OCCUPATION_WAR,
			guildraid = GuildRaid,
			LobbyMode = Lobby,
			Town = Lobby, // the lobby's town: the quests run there, the lobby scene is loaded in Lobby mode
			TOWN = Town,
			tutorial = eIGM_tutorial,
			WorldBoss = eWorldBossStage,
			Easy = eEliteStage,
			Weekend = eWeeklyStage,
			// the special stages under the names the game-play files give them, as their cases show
			eIGM_BearTeam = eEliteStage, // EodSceneGamePlay.StageStart: with the normal stage's controls and friend call
			eIGM_Manuculturing = eWeeklyStage,
			eIGM_StoryMode = eTranscendence, // its own time label, no death handler (the mini info revives)
			eIGM_Manuculturing_Occupation = GuardianRaid, // plays the raid's trigger, the friends beside the player
			DungeonWarrior = GuardianRaid, // EodSceneGamePlay.StageClear sends the guardian raid's result and reopens its window
			Achievement = eEliteStage, // EodTrigger: monsters from the trigger's gen infos
			BattleArea = eTranscendence, // EodTrigger: trigger monsters without the boss camera (the gauge brings the boss)
			eWeeklyMissionMode = eWeeklyStage, // the weekly waypoint's entrance
			eDungeonGuardian = GuardianRaid, // the raid waypoint's entrance
			// the clearing modes of EodEntityCombatComponent (the last kill starts ClearingStart) besides the normal stage, the
			// transcendence and the guardian raid: the rift (its name), the elite and the weekly stage
			Crevice = eRiftStage,
			Underground = eEliteStage,
			GuardianStone = eWeeklyStage,
			stageAttack = GuardianRaid, // the entrance's guardian raid case (its records asked, its entry level checked)
		}
		#endregion // 구역 정의

		#region 인벤토리 정의
		/// <summary>
		/// Values are explicit, so member order does not matter, but each number must stay unique.
		/// </summary>
		public enum eInventoryType
		{
			None = 0,
			Inventory = 1,
			RuneStoneRegistration = 2,
			Avatar = 3,
			EINVENTORY_TYPE_EQUIP = 4,
			RegistrationItem = 5,
		}

		public enum eInvenItemType
		{
			/// <summary>
			/// Normal is -1 so it sits outside the All-to-Count range. A loop from All to Count
			/// visits 0 to 4 and never reaches it.
			/// </summary>
			Normal = -1,
			All = 0,
			Weapon = 1,
			Armor = 2,
			Accesorry = 3,
			Others = 4,
			Count = 5,
		}

		#endregion // 인벤토리 정의

		#region 아이템 정의

		/// <summary>
		/// The explicit values 0 to 3 are what get stored. Renumbering a member changes the meaning
		/// of saved data.
		/// </summary>
		public enum eGroup
		{
			Equip = 0,                  // 장비 아이템
			Gold = 1,                   // 돈
			Cubic = 2,                  // 현질재화
			Key = 3,                    // 열쇠
		}

		public enum ePriceType
		{
			Cash = 0,                   // 현금
			Cubic = 1,                  // 루비
		}

		/// <summary>
		/// Gold, Cubic and Key share their numbers with the same names in eGroup.
		/// </summary>
		public enum eProductType
		{
			LotteryItem = 0,
			Gold = 1,
			Cubic = 2,
			Key = 3,
		}

		public enum eSaleType
		{
			Normal = 0,
			Event = 1,
			Hot = 2,
			Limit = 3,
		}

		/// <summary>
		/// 아이템 타입 정의
		/// </summary>
		public enum eItemDivision
		{
			/// <summary>
			/// Normal is -1, meaning undefined, and lies below All. Count is 20, one past
			/// ConsumableItem at 19; a new division goes before Count, and Count must be raised to
			/// match.
			/// </summary>
			Normal = -1, //정의 되지 않음.
			All = 0,						//모두
			Weapon = 1,						//무기		
			Armor = 2,						//방어구
			Accesorry = 3,					//장신구
			RuneStone = 4,                  //룬스톤
			GuardianStone = 5,              //수호석
			Material = 6,                   //재료
			Others_1 = 7,                   //기타1
			Others_2 = 8,                   //기타2
			Others_3 = 9,                   //기타3
			Gold = 10,						//골드
			Gem = 11,						//보석
			ItemChangeTicket = 12,			//아이템 변경권
			Key = 13,						//열쇠
			Trophy = 14,					//트로피
			ItemIncreasTicket = 15,			//아이템 증폭권
			ExperienceIncreaseTicket = 16,	//경함치 증폭권
			GoldIncreaseTicket = 17,		//골드 증폭권
			StageClearTicket = 18,			//스테이지 클리어권
			ConsumableItem = 19,            //소모성 아이템
			Count = 20, // 아이템 타입 갯수
			Worth = 21,
			CostumeChest = 22,
			CostumeClass = 23,
			CostumeFashion = 24,
			Den = 25,
			Ornament = 26,
			Potion = 27,
			SkullChest = 28,
			Soul = 29,
			// names callers use for the members above
			weapon = Weapon,
			WEAPON = Weapon,
			armor = Armor,
			guardianStone = GuardianStone,
			Accessory = accessory,
			None = Normal,
			accessory = Accesorry,
			Rune = RuneStone,
			PROTECTION = Armor,
			JEWELRY = Accesorry,
		}

		/// <summary>
		/// 보석함 타입 정의
		/// </summary>
		public enum eJewelBoxType
		{
			/// <summary>
			/// None is 0, so a zero-initialised field reads as no jewel box.
			/// </summary>
			None = 0,						//없음
			Rune = 1,                       //장신구보석함
			RuneAbsorb = 2,					//흡수
			GuardianStone = 3,				//수호석 보석함
			// names callers use for the members above
			eRune = Rune,
		}

		#endregion

		#region 제작소 정의
		/// <summary>
		/// Values are explicit and unique. A new smithy kind takes 6.
		/// </summary>
		public enum eSmithyType
		{
			None = 0,
			Decomposition = 1,
			Upgrade = 2,
			Compose = 3,
			Material = 4, // 정제
			OptionExtraction = 5,        //옵션추출
			RUNE_STONE_SOCKET = 6,
			eSmithyType_Composition = 7,
			// names callers use for the members above
			DECOMPOSITION = Decomposition,
			eSmithyType_Decomposition = Decomposition,
			UPGRADE = Upgrade,
			eSmithyType_Upgrade = Upgrade,
			eSmithyType_Material = Material,
			eSmithyType_OptionExtraction = OptionExtraction,
		}
		#endregion // 제작소 정의

		#region 스킬
		public enum eSkillType
		{
			/// <summary>
			/// The implicit values run from None 0 to GuildPassive 5. The SkillDefine strings
			/// "Active", "CharacterPassive" and "GuardianPassive" equal these member names, so
			/// renaming a member breaks that match.
			/// </summary>
			None,
			Normal,
			Active,
			CharacterPassive,
			GuardianPassive,
			GuildPassive,
			DashSkill,
			Evasion,
			ChainAttack,
			eGENERAL_SKILL,
			Action,
			eCHARACTER_PEECULIARITY,
			Additional,
			// names callers use for the members above
			NONE = None,
			NORMAL = Normal,
			ACTIVE = Active,
			Guardian = GUARDIAN,
			Passive = PASSIVE,
			Dash = DashSkill,
			GUARDIAN = GuardianPassive,
			PASSIVE = CharacterPassive,
			ActiveSkill = Active,
			NormalSkill = Normal,
			Core = Active,
			// the skill units' groups: the skills they equip in the lanes and enhance, the ones the skill window lists
			Common = Active,
			SKILL = Active,
		}

		public enum eSkillEventType
		{
			/// <summary>
			/// The implicit values run from None 0 to ShakeCamera 13. Add new event kinds at the
			/// end so existing values keep their numbers.
			/// </summary>
			None,
			MoveForward,
			TeleportForward,
			TeleportBack,
			CreateProjectile,
			CreateAllyMonster,
			CreateMonster,
			MoveDirection,
			MoveToNearestTarget,
			MoveForwardAutoToNearTarget,
			RotateDirection,
			RotateToNearestTarget,
			Rotate,
			ShakeCamera,
		}

		/// <summary>
		/// Creator is 0, so an unset value spawns at the creator.
		/// </summary>
		public enum eSpawnType
		{
			Creator = 0,
			NearestTarget = 1,
			// the names EodProjectile places a projectile by (at its creator; at the nearest target)
			KnockBackDir = Creator,
			Target = NearestTarget,
		}

		#endregion // 스킬

		#region 클라이언트 인게임 리소스
		public enum eDirection
		{
			Right,
			Up,
			Husizontaily,
			Vertical,
		}

		public enum eShapeType
		{
			Sphere,
			Line,
			Rectangle,
		}

		public enum eLevelSelectType
		{
			Creator,
			StaticLevel,
			/// <summary>
			/// Max is 2 and counts the two real members before it.
			/// </summary>
			Max,
			EQUAL,
			CreatorAddValue,
			StaticValuePlus,
			Value,
		}

		public enum eSummonGrade
		{
			/// <summary>
			/// None is 0 and the real grades run from 1 to 7, Immortal being the highest.
			/// </summary>
			None = 0,
			Normal = 1,
			Superior = 2,
			Rare = 3,
			Unique = 4,
			Heroic = 5,
			Legendary = 6,
			Immortal = 7,
			Epic = 11,
			Acceptable = 12,
			Common = 13,
			Good = 14,
			SILVER = 15,
			ServantE = 16,
			UnCommon = 17,
			// names callers use for the members above
			NORMAL = Normal,
			RARE = Rare,
			Legend = Legendary,
			LEGEND = Legendary,
			EPIC = Epic,
			Hero = Heroic,
			// the servant notice's grades, in the order of their servant lists (normal, superior, rare) and DefaultValue rows
			ePriceAttack = Normal,
			ePriceCapture = Superior,
			ePriceProtect = Rare,
			ePriceProduct = Unique,
			ePriceDevil = Heroic,
		}

		public enum eStagePlayState
		{
			/// <summary>
			/// None is 0, so a default-initialised state is not Playing.
			/// </summary>
			None = 0,
			Playing,
		}
		#endregion

		#region 인게임 데이터

		public enum eBaseAbilityType
		{
			/// <summary>
			/// The implicit order gives Attact 0, Defense 1, Life 2 and Resistance 3.
			/// </summary>
			Attact,
			Defense,
			Life,
			Resistance,
		}

		/// <summary> 효과 종류 </summary>
		public enum eActionEventType
        {
			/// <summary> 없음 </summary>
			None = 0,
			/// <summary> 이펙트 </summary>
			PlayEffect = 1,             // 이펙트
			/// <summary> 사운드 </summary>
			PlaySound = 2,              // 사운드
			/// <summary> 카메라 흔들기 </summary>
			ShakeCamera = 3,            // 카메라 흔들기
		}

		public enum eSlotID
		{
			Slot_0,
			Slot_1,
			Slot_2,
			/// <summary>
			/// SlotCount is 3, the number of slots before it. A new slot goes above it.
			/// </summary>
			SlotCount,
			// names callers use for the members above
			FIRST = Slot_0,
			SECOND = Slot_1,
		}

		/// <summary> 밀어내기 종류 </summary>
		public enum eAffectMoveType
		{
			/// <summary> 없음 </summary>
			None = 0,
			/// <summary> 밀기 </summary>
			PushForward = 1,            // 밀기
			/// <summary> 방향밀기 </summary>
			PushDiffDirection = 2,      // 방향밀기
			/// <summary> 당기기 </summary>
			Pull = 3,                   // 당기기
			EnemyIndication = 4,
			SkillFrom = 5,
			SkillTo = 6,
		}

		/// <summary> 투사체 이벤트 종류 </summary>
		public enum eProjectileEventType
		{
			/// <summary>
			/// Values are explicit from 0 to 11. A new event kind takes 12.
			/// </summary>
			None = 0,
			PlaySound = 1,
			PlayEffect = 2,
			ActivateDetection = 3,
			DamageIgnoreDetection = 4,
			TeamHealDetection = 5,
			MyselfHelDetection = 6,
			TeamAttPowDetection = 7,
			TeamDefPowDetection = 8,
			QuickDetection = 9,
			CreateProjectile = 10,
			ShakeCamera = 11,
		}

		public enum eHitType
		{
			/// <summary>
			/// Only None is explicit. Knockdown is 1 through Restraint at 5, so inserting a member
			/// renumbers the rest.
			/// </summary>
			None = 0,                     
			Knockdown,                  // 넉다운
			Stun,                       // 스턴
			Ice,                        // 동결
			Hit,                        // 히트
			Restraint,                  // 속박
			SACRED_DAMAGE,
			BombitPoison,
			GeneratedHittingType,
			HitPower,
			KnockBack,
			Progressive,
			Slash,
			eDebuff,
			// names callers use for the members above
			KnockDown = Knockdown,
			Freezing = Ice,
		}

		/// <summary>
		/// 이동 타입 종류
		/// </summary>
		public enum eMoveType
		{
			/// <summary>
			/// The implicit values run from None 0 to CreatorFollow 8.
			/// </summary>
			None = 0,
			Straight, // 직선 이동
			ArcHighAngle,
			ArcMiddleAngle,
			ArcLowAngle,
			NearestEnemyAttatch,
			NearestEnemyFollow,
			CreatorAttatch,
			CreatorFollow,
			// names EodProjectile uses for the members above (by the move each case does)
			化C = ArcHighAngle,
			化D = ArcMiddleAngle,
			化E = ArcLowAngle,
			目_T = NearestEnemyFollow,
			至_T = NearestEnemyAttatch,
			までC = CreatorAttatch,
			至_F = Straight,
			追C = CreatorFollow,
		}

		public enum eDungeonType
		{
			/// <summary>
			/// Normal is 1 and Elite is 2, one above the matching members of
			/// eDungeonStageDifficult.
			/// </summary>
			None = 0,               // 없음
			NormalDungeon = 1,      // 일반 던전
			EliteDungeon = 2,       // 엘리트 던전
			// names callers use for the members above
			Normal = NormalDungeon,
			NORMAL = NormalDungeon,
			Elite = EliteDungeon,
			ELITE = EliteDungeon,
		}
		#endregion // 인게임 데이터
	} // TableEnum partial class
} // PelveBex.EvilOfDarkness
