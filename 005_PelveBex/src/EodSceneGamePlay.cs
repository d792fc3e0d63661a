/*
 * Runs the gameplay scene for one stage, and picks its loading steps, start banner, analytics and
 * HUD fades by the scene manager's current in-game mode. Create spawns the scene prefab and
 * reports the chat user state, then Start resets the timers and calls LoadStage, and BuildTasks
 * queues the loading coroutines. During play, Update keeps the elapsed play time and polls the PvP
 * rank result. Other scene code reaches the player, PvP, friend and summon entities and the wave,
 * rank and guardian stone flags through the overrides. FadeInUI later brings in the HUD set that
 * fits the mode.
 */
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client.Entity;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed partial class EodSceneGamePlay : EodSceneStage
{
	/// <summary>
	/// The constructor sets this to E_DUNGEON, but every mode switch in this class reads
	/// EodSceneManager.Get.m_eInGameMode instead.
	/// </summary>
	public TableEnum.eInGameMode inGameMode;
	public bool m_bInGameStarting;
	public float checkEndDelay = 0.2f;
	public float stageStartFXDuration = 2.867f;
	public float stageFailedFXDuration = 2.867f;
	public float stageClearFXDuration = 2.867f;
	/// <summary>
	/// In seconds, and used three ways in FadeInUI: as the stop-state length, as the fade length
	/// passed to each UI, and as the final wait.
	/// </summary>
	public float fadeInDelayForGUI = 1f;
	/// <summary>
	/// Start writes 0.3 back here, so a value set on the prefab does not last into play.
	/// </summary>
	public float fadeOutDelayForGUI = 0.3f;
	public float disappearUIDuration = 0.5f;
	public float waitingDelayForStart = 3f;
	private bool isCompleted;
	/// <summary>
	/// Set to true by SetAllWaveCompleted and read by IsAllWaveCompleted. Nothing in this class
	/// sets it back to false.
	/// </summary>
	private bool m_bAllWaveCompleted;
	private List<BundleSceneData> listStageAllData = new List<BundleSceneData>();
	public List<ItemInfo> m_rewardItemList = new List<ItemInfo>();
	private List<string> listData = new List<string>();
	private EodEntity myEntity;
	private EodEntity pvpEntity;
	private EodEntity friendentity;
	private EodEntity sommonentity;
	private EodUIBase m_GameStartUI;
	private EodUIInGameChatting m_inGameChatting;
	private EodUIGameButtons gameButtonsUI;
	private EodUICharMiniInfo myInfoUI;
	private EodUIServantMiniInfo servantInfoUI;
	private EodUIGuildBattle guildBattleUI;
	private EodUIPvPBattle pvpBattleUI;
	private EodUIOccupationGage m_pOccupationGageUI;
	private EodUIGamePause gamePauseUI;
	private EodUIStageHotTimeEvent hotTimeEventUI;
	public TableEnum.eInGameMode m_StageType;
	public int m_ActNo;
	public int m_StageNo;
	public int m_resultType;
	public int m_starGrade;
	public int m_stageExp;
	public int m_stageGold;
	public int m_characterLevel;
	/// <summary>
	/// Counts the poll calls Update makes while PvP rank polling is on. SetPvPRankUpdateOverTime
	/// clears only the timer below, not this count.
	/// </summary>
	public int m_countPvPRankUpdateOverTime;
	public float m_nowPvPRankUpdateOverTime;
	public bool m_isNewRewardGuardianStone;
	public bool m_isGuardianStoneUpgrade;
	public bool m_checkPvPRankUpdate;
	public bool m_checkPvPRankUpdateOverTime;
	public bool m_checkNewRewardGuardianStone;
	public bool m_checkGuardianStoneUpgrade;
	private EnterStageNormalEvent enterStageNormalEvent;
	private EnterStageEliteEvent enterStageEliteEvent;
	private EnterStageWeeklyEvent enterStageWeeklyEvent;
	private EnterStageRiftEvent enterStageRiftEvent;
	private StageResultNormalEvent stageResultNormalEvent;
	private StageResultEliteEvent stageResultEliteEvent;
	private StageResultWeeklyEvent stageResultWeeklyEvent;
	private StageResultRiftEvent stageResultRiftEvent;
	private StageResultTranscendenceEvent stageResultTranscendenceEvent;
	private StageResultArenaAsyncEvent stageResultArenaAsyncEvent;
	private ClearStageRiftWaveEvent clearStageRiftWaveEvent;
	private StageResultOccupationWarEvent stageResultOccupationWarEvent;
	private CheckPlayingStatesEvent checkPlayingStates;
	private EnterStageTranscendenceEvent enterStageTranscendenceEvent;
	private StageResultGuardianRaidEvent stageResultGuardianRaidEvent;
	private StageResultGuildWarEvent stageResultGuildWarEvent;
	private int m_BlueWin;
	private int m_RedWin;

	public EodSceneGamePlay()
	{
		inGameMode = TableEnum.eInGameMode.E_DUNGEON;
	}

	public override EodEntity GetMyEntity()
	{
		return myEntity;
	}

	/// <summary>
	/// The entity is stored before it subscribes to OnDie, takes the camera target and is placed. A
	/// null argument throws at the OnDie subscription, and each call adds one more OnMyEntityDie
	/// handler.
	/// </summary>
	public override void ChangeMyEntity(EodEntity _entity)
	{
		myEntity = _entity;
		myEntity.OnDie += OnMyEntityDie;
		EodCamera.Get.GuildTarget = myEntity;
		SetMyEntityPosition();
	}

	public override bool IsStageCompleted()
	{
		return isCompleted;
	}

	public override bool IsInGameStarting()
	{
		return m_bInGameStarting;
	}

	public override void InitInGameStarting()
	{
		m_bInGameStarting = false;
	}

	public override void SetAllWaveCompleted()
	{
		m_bAllWaveCompleted = true;
	}

	public override bool IsAllWaveCompleted()
	{
		return m_bAllWaveCompleted;
	}

	public override void SetPvPRankUpdate(bool bCheck)
	{
		m_checkPvPRankUpdate = bCheck;
	}

	/// <summary>
	/// Clearing the timer makes the first poll fire a full 3 seconds after polling is turned on.
	/// </summary>
	public override void SetPvPRankUpdateOverTime(bool bCheck)
	{
		m_checkPvPRankUpdateOverTime = bCheck;
		m_nowPvPRankUpdateOverTime = 0f;
	}

	public override void SetPvPEntity(EodEntity pEntity)
	{
		pvpEntity = pEntity;
	}

	public override EodEntity GetPvPEntity()
	{
		return pvpEntity;
	}

	public override void SetCheckRewardGuardianStone(bool bCheck)
	{
		m_checkNewRewardGuardianStone = bCheck;
	}

	public override void SetCheckGuardianStoneUpgrade(bool bCheck)
	{
		m_checkGuardianStoneUpgrade = bCheck;
	}

	public override void SetFriendEntity(EodEntity FriendEntity)
	{
		friendentity = FriendEntity;
	}

	public override EodEntity GetFriendEntity()
	{
		return friendentity;
	}

	public override void SetSommonEntity(EodEntity sommonEntity)
	{
		sommonentity = sommonEntity;
	}

	public override EodEntity GetSommonEntity()
	{
		return sommonentity;
	}

	/// <summary>
	/// Needs myEntity to be set already. The entity goes back to Spawn state and is told the game
	/// started, and only then is it placed.
	/// </summary>
	public override void SetRepositionMyEneity()
	{
		myEntity.ActivateEntityState(EodEntity.eState.Spawn);
		myEntity.OnGameStarted();
		SetMyEntityPosition();
	}

	/// <summary>
	/// Each call adds another OnGuildFail handler, so an entity passed twice fires it twice when it
	/// dies.
	/// </summary>
	public override void AddGuildFailedFunc(EodEntity eGuildEneity)
	{
		eGuildEneity.OnDie += OnGuildFail;
	}

	public override void PvPEnemyFailedFunc(EodEntity eGuildEneity)
	{
		eGuildEneity.OnDie += OnPvPEnemyFail;
	}

	/// <summary>
	/// The chat user state is sent and the state manager enters InGamePlay before the prefab is
	/// loaded. Both changes remain even when the method returns null because the prefab has no
	/// EodSceneGamePlay component.
	/// </summary>
	public static EodSceneGamePlay Create(Transform parent)
	{
		switch (EodSceneManager.Get.m_eInGameMode)
		{
		// Several modes share a code. E_GUILD_WAR and E_OCCUPATION_WAR both send 8, and any mode
		// not listed sends 9, the same code as E_ELITE and E_GUARDIAN_RAID.
		case TableEnum.eInGameMode.E_DUNGEON:
		case TableEnum.eInGameMode.E_NORMAL:
			EodChatServerManager.Get.m_nowUserState = 3;
			break;
		case TableEnum.eInGameMode.E_PVP:
			EodChatServerManager.Get.m_nowUserState = 4;
			break;
		case TableEnum.eInGameMode.E_TRANSCEND:
			EodChatServerManager.Get.m_nowUserState = 5;
			break;
		case TableEnum.eInGameMode.E_ARENA:
			EodChatServerManager.Get.m_nowUserState = 6;
			break;
		case TableEnum.eInGameMode.E_OCCUPATION:
			EodChatServerManager.Get.m_nowUserState = 7;
			break;
		case TableEnum.eInGameMode.E_GUILD_WAR:
		case TableEnum.eInGameMode.E_OCCUPATION_WAR:
			EodChatServerManager.Get.m_nowUserState = 8;
			break;
		case TableEnum.eInGameMode.E_ELITE:
		case TableEnum.eInGameMode.E_GUARDIAN_RAID:
			EodChatServerManager.Get.m_nowUserState = 9;
			break;
		case TableEnum.eInGameMode.E_WEEKLY:
			EodChatServerManager.Get.m_nowUserState = 10;
			break;
		default:
			EodChatServerManager.Get.m_nowUserState = 9;
			break;
		}
		EodChatServerManager.Get.CmdSetUserState(EodChatServerManager.Get.m_nowUserState);
		EodStateManager.Get.InState(eStatePosition.InGamePlay);
		GameObject gameObject = EodGameManager.Get.ResourceManager.GetResData("GameData/Scene/EodGamePlayScene", eResFileType.Prefab, false) as GameObject;
		GameObject sceneObject = UnityEngine.Object.Instantiate(gameObject);
		sceneObject.name = "SceneGamePlay";
		// Setting Transform.parent keeps the world position, so the next line snaps the scene to
		// the parent's origin.
		sceneObject.transform.parent = parent;
		sceneObject.transform.localPosition = Vector3.zero;
		EodSceneGamePlay component = sceneObject.GetComponent<EodSceneGamePlay>();
		if (component == null)
		{
			return null;
		}
		component.m_eOccupationPlayState = E_OccupationPlayState.eNone;
		return component;
	}

	public override void SetMyEquipments(EquipmentSetInfo equipments)
	{
		// Unity's == treats a destroyed entity as null. With no player entity, the equipment set
		// is dropped rather than queued.
		if (!(EodEntityManager.Get.MyEntity == null))
		{
			EquipItems equipItems = EquipItems.Create();
			equipItems.equipItemsInfo = equipments;
			EodEntityManager.Get.MyEntity.SendEvent(equipItems);
		}
	}

	/// <summary>
	/// Move input stays off from here until other code turns it on again, so the player cannot walk
	/// during loading.
	/// </summary>
	private void Start()
	{
		GamePlayTime = 0f;
		m_bInGameStarting = false;
		fadeOutDelayForGUI = 0.3f;
		EodInputManager.Get.EnableMoveInput = false;
		LoadStage(EodDataManager.Get.CurrentSelectedStageCode);
	}

	/// <summary>
	/// The play clock stops while m_bGameOverTime is set.
	/// </summary>
	private void Update()
	{
		if (!m_bGameOverTime)
		{
			GamePlayTime += Time.deltaTime;
		}
		if (m_checkPvPRankUpdateOverTime)
		{
			m_nowPvPRankUpdateOverTime += Time.deltaTime;
			if (m_nowPvPRankUpdateOverTime >= 3f)
			{
				// The timer goes back to 0 instead of having 3 subtracted, so any overshoot is
				// lost. A frame that brings it to 3.05 starts the next wait from 0, so the polls
				// come slightly more than 3 seconds apart.
				m_nowPvPRankUpdateOverTime = 0f;
				EodRankServerManager.Get.SetPvPResulPlayerInfo(m_resultType);
				m_countPvPRankUpdateOverTime++;
				if (m_countPvPRankUpdateOverTime > 10)
				{
					m_checkPvPRankUpdateOverTime = false;
					m_nowPvPRankUpdateOverTime = 0f;
					// The timer is reset after each call, so this call and the count run every
					// 3 seconds until the 11th call ends the polling and hands off to the
					// failure coroutine.
					StopCoroutine("ProcessSetPvpRankUpdate");
					StartCoroutine(ProcessPvPRankUpdateFail());
				}
			}
		}
	}

	/// <summary>
	/// Clears the guardian stone result flags and the cleared monster group record, so a new run
	/// does not report an earlier run's rewards.
	/// </summary>
	protected override void InitSceneGamePlay()
	{
		EodSceneManager.Get.InitClearMonsterGroupInfo();
		m_isNewRewardGuardianStone = false;
		m_isGuardianStoneUpgrade = false;
		m_checkNewRewardGuardianStone = false;
		m_checkGuardianStoneUpgrade = false;
		GamePlayTime = 0f;
	}

	/// <summary>
	/// A multiplayer rejoin keeps the play time already counted. Only a fresh start resets it.
	/// </summary>
	protected override void StartSceneGamePlay(bool bMultyRejoin)
	{
		if (!bMultyRejoin)
		{
			GamePlayTime = 0f;
		}
	}

	protected override void SetRiftWaveClear()
	{
		m_bRiftWaveAllClear = true;
	}

	/// <summary>
	/// Tasks are added in order: the shared steps first, then the mode's own steps. Clearing
	/// StageDataLoaded first makes CreateStartFX wait until the flag is set true again, rather than
	/// acting on a flag left over from an earlier stage.
	/// </summary>
	protected override void BuildTasks()
	{
		EodDataManager.Get.StageDataLoaded = false;
		loadingTaskController.Add(LoadMap());
		loadingTaskController.Add(LoadMyCharacter());
		loadingTaskController.Add(LoadGamePlayUI());
		loadingTaskController.Add(CreateStartFX());
		loadingTaskController.Add(InVisibleStageSelectUI());
		loadingTaskController.Add(CreateHotTimeEvent());
		loadingTaskController.Add(StartDungeonAnalyticsCheck());
		loadingTaskController.Add(EodHUDDamageManager.Get.PrepareResources);
		loadingTaskController.Add(EodHUDHPGaugeManager.Get.PrepareResources);
		loadingTaskController.Add(EodHUDHP2dNavyManager.Get.PrepareResources);
		// Every branch ends with WaitForPrepareResourceLoad, so resources that the earlier tasks
		// load asynchronously finish before loading counts as done.
		switch (EodSceneManager.Get.m_eInGameMode)
		{
		case TableEnum.eInGameMode.E_DUNGEON:
		case TableEnum.eInGameMode.E_NORMAL:
		case TableEnum.eInGameMode.E_ARENA:
		case TableEnum.eInGameMode.E_WEEKLY:
			loadingTaskController.Add(LoadMonsters());
			loadingTaskController.Add(WaitForPrepareResourceLoad());
			break;
		// Guardian raid loads the usual monsters, then the boss, then the other raid players.
		case TableEnum.eInGameMode.E_GUARDIAN_RAID:
			loadingTaskController.Add(LoadMonsters());
			loadingTaskController.Add(CreateGuardinaRaidBoss());
			loadingTaskController.Add(LoadGuardianRaidPlayers());
			loadingTaskController.Add(WaitForPrepareResourceLoad());
			break;
		case TableEnum.eInGameMode.E_TRANSCEND:
			loadingTaskController.Add(WaitForPrepareResourceLoad());
			break;
		case TableEnum.eInGameMode.E_PVP:
		case TableEnum.eInGameMode.E_GUILD_WAR:
		case TableEnum.eInGameMode.E_OCCUPATION_WAR:
			loadingTaskController.Add(LoadPlayers());
			loadingTaskController.Add(WaitForPrepareResourceLoad());
			break;
		case TableEnum.eInGameMode.E_OCCUPATION:
			loadingTaskController.Add(WaitForPrepareResourceLoad());
			break;
		default:
			loadingTaskController.Add(WaitForPrepareResourceLoad());
			break;
		}
	}

	/// <summary>
	/// Yields one frame at a time while any async resource load is pending, and ends at once when
	/// none is.
	/// </summary>
	private IEnumerator WaitForPrepareResourceLoad()
	{
		while (EodResourceManager.Get.HasResourceAsyncLoad)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Waits waitingDelayForStart seconds, 3 by default.
	/// </summary>
	private IEnumerator WaitForSomeSeconds()
	{
		yield return new WaitForSeconds(waitingDelayForStart);
	}

	/// <summary>
	/// Polls each frame until the stage data flag is set, waits one frame more, and then builds the
	/// start banner for the mode.
	/// </summary>
	private IEnumerator CreateStartFX()
	{
		while (!EodDataManager.Get.StageDataLoaded)
		{
			yield return false;
		}
		yield return null;
		switch (EodSceneManager.Get.m_eInGameMode)
		{
		case TableEnum.eInGameMode.E_DUNGEON:
		case TableEnum.eInGameMode.E_NORMAL:
		{
			m_GameStartUI = EodUIManager.Get.GenerateUIUnit("StageStartFX") as EodUIStageStartFX;
			string stageName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(stage.GetNameTextKey());
			m_GameStartUI.GetComponent<EodUIStageStartFX>().SetTile(stageName);
			// Act and stage numbers are joined with a dash, so act 2, stage 5 shows as "2-5".
			// Weekly, arena and guardian raid show only the stage number.
			string stageNumber = $"{stage.GetActNumber()}-{stage.GetStageNumberInAct()}";
			m_GameStartUI.GetComponent<EodUIStageStartFX>().SetNumber(stageNumber);
			break;
		}
		case TableEnum.eInGameMode.E_WEEKLY:
		{
			m_GameStartUI = (EodUIManager.Get.GenerateUIUnit("StageStartFX") as EodUIStageStartFX);
			string stageName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(stage.GetNameTextKey());
			m_GameStartUI.GetComponent<EodUIStageStartFX>().SetTile(stageName);
			string stageNumber = $"{stage.GetStageNumberInAct()}";
			m_GameStartUI.GetComponent<EodUIStageStartFX>().SetNumber(stageNumber);
			break;
		}
		case TableEnum.eInGameMode.E_ARENA:
		{
			m_GameStartUI = (EodUIManager.Get.GenerateUIUnit("StageStartFX") as EodUIStageStartFX);
			string stageName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(stage.GetNameTextKey());
			m_GameStartUI.GetComponent<EodUIStageStartFX>().SetTile(stageName);
			string stageNumber = $"{stage.GetStageNumberInAct()}";
			m_GameStartUI.GetComponent<EodUIStageStartFX>().SetNumber(stageNumber);
			break;
		}
		case TableEnum.eInGameMode.E_TRANSCEND:
		{
			// In transcend mode the stage's in-act number is used as the wave level to find the
			// wave name text.
			RiftStage dataByWaveLevel = EodGameDatascriptManager.Get.RiftStageTable.GetDataByWaveLevel(stage.GetStageNumberInAct());
			string strWaveText = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(dataByWaveLevel.nameTextKey);
			m_GameStartUI = (EodUIManager.Get.GenerateUIUnit("TranscendDungeonStartFX") as EodUITranscendWaveStartFX);
			// The shown wave number counts from one, so an added wave count of 0 shows as "1".
			int num = EodSceneManager.Get.CurrentScene.GetAddWave() + 1;
			m_GameStartUI.GetComponent<EodUITranscendWaveStartFX>().SetWaveNumber(strWaveText, num.ToString());
			// A side effect of building the banner: the stage's wave count is set to its in-act
			// number here.
			stage.WaveCount = stage.GetStageNumberInAct();
			break;
		}
		case TableEnum.eInGameMode.E_GUARDIAN_RAID:
		{
			m_GameStartUI = (EodUIManager.Get.GenerateUIUnit("StageStartFX") as EodUIStageStartFX);
			string stageName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(stage.GetNameTextKey());
			m_GameStartUI.GetComponent<EodUIStageStartFX>().SetTile(stageName);
			string stageNumber = $"{stage.GetStageNumberInAct()}";
			m_GameStartUI.GetComponent<EodUIStageStartFX>().SetNumber(stageNumber);
			break;
		}
		// The guild war, occupation war, PvP and occupation banners get no title or number.
		case TableEnum.eInGameMode.E_GUILD_WAR:
		case TableEnum.eInGameMode.E_OCCUPATION_WAR:
			m_GameStartUI = (EodUIManager.Get.GenerateUIUnit("GuildBattleStartFX") as EodUIGuildBattleStartFX);
			break;
		case TableEnum.eInGameMode.E_PVP:
			m_GameStartUI = (EodUIManager.Get.GenerateUIUnit("GuildBattleStartFX") as EodUIGuildBattleStartFX);
			break;
		case TableEnum.eInGameMode.E_OCCUPATION:
			m_GameStartUI = (EodUIManager.Get.GenerateUIUnit("GuildBattleStartFX") as EodUIGuildBattleStartFX);
			break;
		default:
		{
			m_GameStartUI = (EodUIManager.Get.GenerateUIUnit("StageStartFX") as EodUIStageStartFX);
			string stageName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(stage.GetNameTextKey());
			m_GameStartUI.GetComponent<EodUIStageStartFX>().SetTile(stageName);
			string stageNumber = $"{stage.GetActNumber()}-{stage.GetStageNumberInAct()}";
			m_GameStartUI.GetComponent<EodUIStageStartFX>().SetNumber(stageNumber);
			break;
		}
		}
	}

	/// <summary>
	/// Hides both stage select screens, then yields one frame.
	/// </summary>
	private IEnumerator InVisibleStageSelectUI()
	{
		EodUIManager.Get.SetVisible("StageSelect", visible: false);
		EodUIManager.Get.SetVisible("EliteStageSelect", visible: false);
		yield return null;
	}

	/// <summary>
	/// Only the PvE modes listed can show the hot time banner. It appears when the selected
	/// character has an exp increase event, a gold increase event, or both. If the character info
	/// is missing, no banner is shown and hotTimeEventUI stays as it was, which FadeInUI checks for
	/// null.
	/// </summary>
	private IEnumerator CreateHotTimeEvent()
	{
		switch (EodSceneManager.Get.m_eInGameMode)
		{
		case TableEnum.eInGameMode.E_DUNGEON:
		case TableEnum.eInGameMode.E_NORMAL:
		case TableEnum.eInGameMode.E_ARENA:
		case TableEnum.eInGameMode.E_WEEKLY:
		case TableEnum.eInGameMode.E_TRANSCEND:
		case TableEnum.eInGameMode.E_GUARDIAN_RAID:
		{
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characterInfo == null)
			{
				break;
			}
			GameServiceData gameServiceData = characterInfo.gameServiceInfo.FindEvent(eGameServiceEventType.ExpIncrease);
			GameServiceData gameServiceData2 = characterInfo.gameServiceInfo.FindEvent(eGameServiceEventType.GoldIncrease);
			if (gameServiceData != null || gameServiceData2 != null)
			{
				hotTimeEventUI = (EodUIManager.Get.GenerateUIUnit("StageHotTimeEvent") as EodUIStageHotTimeEvent);
				if (hotTimeEventUI != null)
				{
					hotTimeEventUI.SetEodUIStageIncreaseEvent(EodUIStageHotTimeEvent.eVisibleState.InGame);
				}
			}
			yield break;
		}
		}
		yield break;
	}

	/// <summary>
	/// Logs nothing when there is no character info. Otherwise it resets the analytics record, logs
	/// the equipped servants in PvE modes only, logs the equipped active skills by mode group, and
	/// logs the equipped guardian stones in every mode.
	/// </summary>
	private IEnumerator StartDungeonAnalyticsCheck()
	{
		CharacterInfo cInfo = EodDataManager.Get.GetCharacterInfo();
		if (cInfo == null)
		{
			yield break;
		}
		EodDataManager.Get.analyticsRecord.Reset();
		switch (EodSceneManager.Get.m_eInGameMode)
		{
		case TableEnum.eInGameMode.E_DUNGEON:
		case TableEnum.eInGameMode.E_NORMAL:
		case TableEnum.eInGameMode.E_ARENA:
		case TableEnum.eInGameMode.E_WEEKLY:
		case TableEnum.eInGameMode.E_TRANSCEND:
		case TableEnum.eInGameMode.E_GUARDIAN_RAID:
		{
			// FindAll returns a new list, which is empty when no servant is equipped, so no log
			// call is made.
			List<ServantInfo> equippedServants = cInfo.ServantRack.FindAll((ServantInfo target) => target.IsEquipCheck);
			foreach (ServantInfo servant in equippedServants)
			{
				AnalyticsManager.Instance.LogUseHelper(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(servant.ServantData.nameTextKey), (int)servant.eGrade, servant.Level, (int)cInfo.Level, (int)cInfo.GuardianLevel);
			}
			break;
		}
		}
		List<SkillInfo> equippedActiveSkills = cInfo.ActiveSkillRack.FindAll((SkillInfo target) => target.IsEquip);
		foreach (SkillInfo skill in equippedActiveSkills)
		{
			Skill data = EodGameDatascriptManager.Get.SkillTable.GetData(skill.GeneralTypeCode);
			// A skill code missing from SkillTable is skipped without any log.
			if (data != null)
			{
				// Modes with no case here log no skills. E_ELITE is in neither switch, so an elite
				// run logs only guardian stones, and guild war and occupation war log guardian
				// stones alone too.
				switch (EodSceneManager.Get.m_eInGameMode)
				{
				case TableEnum.eInGameMode.E_DUNGEON:
				case TableEnum.eInGameMode.E_NORMAL:
				case TableEnum.eInGameMode.E_ARENA:
				case TableEnum.eInGameMode.E_WEEKLY:
				case TableEnum.eInGameMode.E_TRANSCEND:
				case TableEnum.eInGameMode.E_GUARDIAN_RAID:
					AnalyticsManager.Instance.LogUseSkillinDungeon(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(data.skillNameTextCode), cInfo.ClassType.ToString(), (int)skill.SkillUpgradeLv, (int)cInfo.Level, (int)cInfo.GuardianLevel);
					break;
				case TableEnum.eInGameMode.E_PVP:
					AnalyticsManager.Instance.LogUseSkillinPVP(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(data.skillNameTextCode), cInfo.ClassType.ToString(), (int)skill.SkillUpgradeLv, (int)cInfo.Level, (int)cInfo.GuardianLevel);
					break;
				case TableEnum.eInGameMode.E_OCCUPATION:
					AnalyticsManager.Instance.LogUseSkillinOccupation(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(data.skillNameTextCode), cInfo.ClassType.ToString(), (int)skill.SkillUpgradeLv, (int)cInfo.Level, (int)cInfo.GuardianLevel);
					break;
				}
			}
		}
		List<ItemInfo> equippedGuardianStones = cInfo.GuardianStones.FindAll((ItemInfo target) => target.IsEquipCheck);
		foreach (ItemInfo guardianStone in equippedGuardianStones)
		{
			AnalyticsManager.Instance.LogUseGuardianStone(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(guardianStone.ItemData.nameTextKey), (int)guardianStone.EnhanceLevel, cInfo.ClassType.ToString(), (int)cInfo.Level, (int)cInfo.GuardianLevel);
		}
	}

	public override void SetFadeInUI()
	{
		// Fire and forget: the caller does not wait for the fade to finish.
		StartCoroutine(FadeInUI());
	}

	public override void SetFadeOutUI()
	{
		StartCoroutine(FadeOutUI());
	}

	/// <summary>
	/// Each UI fade runs as its own coroutine on this scene, so all of them fade together. PvP is
	/// the only mode that does not set the stop state. The UIs used without a null check must be
	/// assigned before this runs.
	/// </summary>
	private IEnumerator FadeInUI()
	{
		switch (EodSceneManager.Get.m_eInGameMode)
		{
		case TableEnum.eInGameMode.E_DUNGEON:
		case TableEnum.eInGameMode.E_NORMAL:
		case TableEnum.eInGameMode.E_ARENA:
		case TableEnum.eInGameMode.E_WEEKLY:
		case TableEnum.eInGameMode.E_TRANSCEND:
		case TableEnum.eInGameMode.E_GUARDIAN_RAID:
			EodStateManager.Get.SetStopState(fadeInDelayForGUI);
			StartCoroutine(gameButtonsUI.FadeIn(fadeInDelayForGUI));
			StartCoroutine(myInfoUI.FadeIn(fadeInDelayForGUI));
			StartCoroutine(gamePauseUI.FadeIn(fadeInDelayForGUI));
			if (m_inGameChatting != null)
			{
				StartCoroutine(m_inGameChatting.FadeIn(fadeInDelayForGUI));
			}
			if (servantInfoUI != null)
			{
				StartCoroutine(servantInfoUI.FadeIn(fadeInDelayForGUI));
			}
			if (hotTimeEventUI != null)
			{
				StartCoroutine(hotTimeEventUI.FadeIn(fadeInDelayForGUI));
			}
			// The continuous battle UI is found by its unit name. It fades in only when that unit
			// exists.
			if (EodUIManager.Get.ExistUIUnit("ContinuousBattle"))
			{
				StartCoroutine(EodContinuousBattleManager.Get.continuousBattleUI.FadeIn(fadeInDelayForGUI));
			}
			break;
		case TableEnum.eInGameMode.E_GUILD_WAR:
		case TableEnum.eInGameMode.E_OCCUPATION_WAR:
			EodStateManager.Get.SetStopState(fadeInDelayForGUI);
			StartCoroutine(guildBattleUI.FadeIn(fadeInDelayForGUI));
			StartCoroutine(gamePauseUI.FadeIn(fadeInDelayForGUI));
			if (m_inGameChatting != null)
			{
				StartCoroutine(m_inGameChatting.FadeIn(fadeInDelayForGUI));
			}
			break;
		case TableEnum.eInGameMode.E_PVP:
			StartCoroutine(gameButtonsUI.FadeIn(fadeInDelayForGUI));
			StartCoroutine(pvpBattleUI.FadeIn(fadeInDelayForGUI));
			if (m_inGameChatting != null)
			{
				StartCoroutine(m_inGameChatting.FadeIn(fadeInDelayForGUI));
			}
			break;
		case TableEnum.eInGameMode.E_OCCUPATION:
			EodStateManager.Get.SetStopState(fadeInDelayForGUI);
			StartCoroutine(gameButtonsUI.FadeIn(fadeInDelayForGUI));
			StartCoroutine(myInfoUI.FadeIn(fadeInDelayForGUI));
			StartCoroutine(gamePauseUI.FadeIn(fadeInDelayForGUI));
			StartCoroutine(m_pOccupationGageUI.FadeIn(fadeInDelayForGUI));
			if (m_inGameChatting != null)
			{
				StartCoroutine(m_inGameChatting.FadeIn(fadeInDelayForGUI));
			}
			break;
		default:
			EodStateManager.Get.SetStopState(fadeInDelayForGUI);
			StartCoroutine(gameButtonsUI.FadeIn(fadeInDelayForGUI));
			StartCoroutine(myInfoUI.FadeIn(fadeInDelayForGUI));
			StartCoroutine(gamePauseUI.FadeIn(fadeInDelayForGUI));
			if (m_inGameChatting != null)
			{
				StartCoroutine(m_inGameChatting.FadeIn(fadeInDelayForGUI));
			}
			break;
		}
		// Waiting the same delay as the fades makes this coroutine end when they do.
		yield return new WaitForSeconds(fadeInDelayForGUI);
	}
}
