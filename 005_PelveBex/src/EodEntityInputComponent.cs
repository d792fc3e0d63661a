/*
 * Turns the player's stick and button input into actions for its own entity, and walks that entity
 * to lobby waypoints on request. Awake registers the component with EodInputManager as a reader
 * and makes the camera follow the entity; SetInput decides whether input is applied or left to
 * auto-play, and ApplyInput moves, idles or attacks, using IsStamina and GetClickBtnSKill to match
 * skill buttons against the lanes filled by LoadSkills. A ContentsGo event starts the
 * ConentsMoving coroutine, which re-issues a move to the waypoint every half second and opens the
 * matching content screen on arrival. contentsMoving is shared by that coroutine, ApplyInput,
 * CheckWaypoint and ContentsUICheck, and clearing it ends the walk at the coroutine's next check.
 * In lobby scenes Update runs ContentsUICheck every frame to show the dungeon-entrance UI while
 * the player stands at a waypoint.
 */
using UnityEngine;
using System.Collections;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Entity;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodEntityInputComponent : EodEntityComponent, IEntityInputReader
{
	/// <summary>
	/// Main skill lanes, indexed by SkillLaneIndex for every equipped skill not in lane 2;
	/// GetClickBtnSKill reads only indices 0 to 4.
	/// </summary>
	private SkillInfo[] skills = new SkillInfo[6];
	/// <summary>
	/// Sub skill lanes, filled from lane 2 skills; a key index of 4 or more finds nothing here.
	/// </summary>
	private SkillInfo[] subSkills = new SkillInfo[4];
	private bool useAutoPlay = false;
	/// <summary>
	/// Auto-play flag saved by OnUseCameraEnterAI while it suspends auto-play, so the next call can
	/// restore it.
	/// </summary>
	private bool olduseautoplay = false;
	private bool changed = false;
	/// <summary>
	/// Last hasAnyInput value sent, so InputChanged goes out only when the value flips.
	/// </summary>
	private bool previousAnyInput = false;
	private bool currentAnyInput = false;

	/// <summary>
	/// True while ConentsMoving is steering the entity; ApplyInput then skips Idle, ContentsUICheck
	/// does nothing, and setting it false from CheckWaypoint or OnContentsGo makes the coroutine
	/// stop at its next check.
	/// </summary>
	public bool contentsMoving = false;

	/// <summary>
	/// Target of the current walk, set by OnContentsGo and reset to None if the player leaves the
	/// lobby mid-walk.
	/// </summary>
	EodWayPoint.eType wayPointType = EodWayPoint.eType.None;

	/// <summary>
	/// Gates Update; Start sets it only for Lobby scenes and OnDestroy clears it when it removes
	/// the entrance UI.
	/// </summary>
	bool _ContentUpdate = false;
	
	public EodEntityInputComponent()
	{
		
	}
	
	private void MarkAsChanged()
	{
		changed = true;
	}

	private void NotifyInsertedNewInput(bool flag)
	{
		InputChanged evt = InputChanged.Create();
		evt.hasAnyInput = flag;
		entity.SendEvent(evt);
	}
	
	/// <summary>
	/// During a tutorial of type eDungeonMove all input is dropped, including the InputMoving flag
	/// and the InputChanged notice. With nothing pressed and auto-play on, ApplyInput is skipped so
	/// the AI keeps control; only a zero stick clears InputDirection, since a zero vector converts
	/// to zero.
	/// </summary>
	public void SetInput(EntityUserInput input)
	{
		
		if(EodTutorialManager.Get.m_nowProgressTutorialData != null)
		{
			if( EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eDungeonMove ) return;
		}

		if( input.direction.magnitude > 0.0f )
		{
			EodInputManager.Get.InputMoving = true;
		}
		else
		{
			EodInputManager.Get.InputMoving = false;
		}

		currentAnyInput = input.HasAnyInput();
		if( currentAnyInput )
		{
			ApplyInput(input);
		}
		else if(useAutoPlay == false)
		{
			ApplyInput(input);
		}else{
			if(input.inputDirection == Vector2.zero)
			{
				entity.InputDirection = ConvertDirectionJoypadToEntity(input.inputDirection);
			}
		}

		// Sent only on a change, e.g. false then true sends once, and a further true sends
		// nothing.
		if(currentAnyInput != previousAnyInput)
		{
			NotifyInsertedNewInput(currentAnyInput);
			previousAnyInput = currentAnyInput;
		}


	}
	/// <summary>
	/// Returns true when no skill button is pressed, with the cost set to 0, or when the last key
	/// is 5 or higher. Otherwise it looks up the cost in the skill level table and returns false if
	/// the button has no skill, if keys 0 to 3 have no matching character skill, or if stamina is
	/// short. On success the cost is left in input.m_fUseSkillStamina for Attack.
	/// </summary>
	private bool IsStamina(EntityUserInput input)
	{
		int key_number = input.LastKeyNumber;
		if(input.pressedSkills[key_number])
		{
			// Returns before the cost is reset, so the value already in the input is kept.
			if(key_number >= 5)
				return true;
			
			input.m_fUseSkillStamina = 0.0f;
			SkillInfo clickBtnSkill = GetClickBtnSKill(input, key_number);
			if(clickBtnSkill == null)
			{
				return false;
			}
			SkillInfo skillInfo = null;
			skillInfo = EodDataManager.Get.GetFollowTypeCharacterSkillInfo(entity.CharacterInfo, clickBtnSkill.GeneralTypeCode);
			
			int lv = 1;
			// Key 4 always uses level 1; other keys use the character's upgrade level, so key 2 on
			// a level 3 skill reads the table entry for that code at level 3.
			if(key_number == 4)
			{
				lv = 1;
			}else{
				if(skillInfo == null)
				{
					return false;
				}
				lv = (int)skillInfo.SkillUpgradeLv;
			}

			
			SkillLevelUseData.LevelData levelData = EodGameDatascriptManager.Get.SkillLevelUseDataTable.GetSkillLevelUseDatae(clickBtnSkill.GeneralTypeCode, lv);
			if(entity.GetCombateAblility().IsUseAbleStaminaCheck(levelData.useStamina) == false)
			{
				return false;
			}
			input.m_fUseSkillStamina = levelData.useStamina;
		}
		else
		{
			input.m_fUseSkillStamina = 0.0f;
		}
		return true;
	}

	/// <summary>
	/// Returns null unless the button is pressed and the key is below 5. _SkillType 1 reads the
	/// main lanes and any other value the sub lanes, so key 4 with _SkillType 0 fails the 4 &lt; 4
	/// check and returns null.
	/// </summary>
	private SkillInfo GetClickBtnSKill(EntityUserInput input, int nKey)
	{
		SkillInfo skillInfo = null;
		if(input.pressedSkills[nKey] && nKey < 5)
		{
			if(input._SkillType == 1)
			{
				if(skills[nKey] != null)
				{
					skillInfo = skills[nKey];
				}
			}else if(nKey < subSkills.Length){
				if(subSkills[nKey] != null)
				{
					skillInfo = subSkills[nKey];
				}
			}
		}
		return skillInfo;
	}
	
	/// <summary>
	/// All input is ignored once an occupation stage is cleared, or a dungeon PvP stage is cleared
	/// or in its clear delay. Both directions are set from the stick before any branch, so attacks
	/// also update the facing.
	/// </summary>
	private void ApplyInput(EntityUserInput input)
	{
		
		if(EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode)
		{
			if(EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eCleared)
			{
				return ;
			}
		}
		
		if(EodSceneManager.Get.m_eInGameMode == eInGameMode.eDungeonPvPMode)
		{
			if(EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eCleared
			   || EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eClearedDelay)
			{
				return ;
			}
		}
		
		entity.Direction = ConvertDirectionJoypadToEntity(input.direction);
		entity.InputDirection = ConvertDirectionJoypadToEntity(input.inputDirection);
		if (input.HasAttack())
		{
			if(IsStamina(input) == true)
			{
				// No skill button pressed means a base attack; a skill button needs a bound skill
				// before Attack runs.
				if(input.pressedSkills[input.LastKeyNumber] == false)
				{
					Attack(input);
				}
				else
				{
					SkillInfo clickBtnSkill = GetClickBtnSKill(input, input.LastKeyNumber);
					if(clickBtnSkill != null)
					{
						Attack(input);
					}
				}
			}
		}
		else
		{
			// Manual movement in the lobby calls CheckWaypoint, which cancels an auto-walk while
			// the lobby UI is visible.
			if( entity.HasDirection )
			{
				if(EodStateManager.Get.GetNowState() == eStatePosition.Lobby)
				{
					CheckWaypoint();
				}
				
				entity.Move();
			}
			else
			{
				// Idle is held back during an auto-walk, or frames without input would stop the
				// entity each time.
				if(contentsMoving == false)
				{
					entity.Idle();
				}
			}
		}
	}

	/// <summary>
	/// Cancels the auto-walk only when the lobby UI is visible, and calls RemoveEctObjectAll on the
	/// map that the navigation arrows are added to with AddEctObject.
	/// </summary>
	private void CheckWaypoint()
	{
		EodUILobby lobby = EodUIManager.Get.GenerateUIUnit("Lobby", null) as EodUILobby;
		if (lobby && lobby.Visible)
		{
			contentsMoving = false;
			EodSceneManager.Get.CurrentScene.GetMap().RemoveEctObjectAll();
			lobby.UpdateAlivePointOutCheck();
		}
	}

	/// <summary>
	/// Reports whether the content's own screen is already open for a waypoint type; Rank and any
	/// type not listed give false.
	/// </summary>
	private bool IsVisibleSceneUI(EodWayPoint.eType eWayPointType)
	{
		bool isVisibleSceneUI = false;
		switch(eWayPointType)
		{
		case EodWayPoint.eType.Dungeon:
			isVisibleSceneUI = EodUIManager.Get.GetVisible("StageSelect");
			break;
		case EodWayPoint.eType.TranscenedenceDungeon:
			isVisibleSceneUI = EodUIManager.Get.GetVisible("TranscendentDungeon");
			break;
		case EodWayPoint.eType.RiftDungeon:
			isVisibleSceneUI = EodUIManager.Get.GetVisible("RiftDungeon");
			break;
		case EodWayPoint.eType.WeeklyDungeon:
			isVisibleSceneUI = EodUIManager.Get.GetVisible("WeeklyStageSelect");
			break;
		case EodWayPoint.eType.Guild:
			isVisibleSceneUI = EodUIManager.Get.GetVisible("Guild");
			break;
		case EodWayPoint.eType.Rank:
			break;
		case EodWayPoint.eType.PVP:
			isVisibleSceneUI = EodUIManager.Get.GetVisible("PvP");
			break;
		}
		return isVisibleSceneUI;
	}

	void Update() {
		if(_ContentUpdate == true)
		{
			ContentsUICheck();
		}
	}

	/// <summary>
	/// Outside the lobby state it hides the entrance UI if one exists and returns. In the lobby,
	/// with no auto-walk, it asks the path manager for a waypoint at the player's position whenever
	/// the entrance is hidden or visible but IsReset. It shows the entrance in the matching mode
	/// unless that content's screen is open. Challenge and RaidDungeon are not covered by
	/// IsVisibleSceneUI, so for them the entrance is always shown.
	/// </summary>
	void ContentsUICheck() {
		
		if(EodStateManager.Get.GetNowState() != eStatePosition.Lobby) {
			EodUIDungeonEntrance dungeonEntrance = EodUIManager.Get.GetUIUnit("DungeonEntrance") as EodUIDungeonEntrance;
			if(dungeonEntrance != null) {
				if(dungeonEntrance.Visible && EodStateManager.Get.GetNowState() != eStatePosition.Lobby) {
					dungeonEntrance.SetVisible(false);
				}
			}
			return;
		}
		
		if(EodEntityManager.Get.MyEntity != null && contentsMoving == false) {

			EodUIDungeonEntrance dungeonEntrance = EodUIManager.Get.GenerateUIUnit("DungeonEntrance", null) as EodUIDungeonEntrance;
												
			if( !(dungeonEntrance.Visible) || (dungeonEntrance.Visible && dungeonEntrance.IsReset ))
			{
				WayPointData waypoint = null;
				
				waypoint = EodPathManager.Get.GetShowUICheck(EodEntityManager.Get.MyEntity.Position);
				if(waypoint != null)
				{
					bool isVisibleUI = IsVisibleSceneUI(waypoint.type);
					switch(waypoint.type)
					{
					case EodWayPoint.eType.Dungeon:
						if(!isVisibleUI)
						{
							dungeonEntrance.SetVisible (true);
							dungeonEntrance.SetDungeonType(eInGameMode.eNormalMode);
						}
						break;
					case EodWayPoint.eType.TranscenedenceDungeon:
						if(!isVisibleUI)
						{
							dungeonEntrance.SetVisible (true);
							dungeonEntrance.SetDungeonType(eInGameMode.eTranscendenceMode);
						}
						break;
					case EodWayPoint.eType.RiftDungeon:
						if(!isVisibleUI)
						{
							dungeonEntrance.SetVisible (true);
							dungeonEntrance.SetDungeonType(eInGameMode.eRiftMode);
						}
						break;
					case EodWayPoint.eType.WeeklyDungeon:
						if(!isVisibleUI)
						{
							dungeonEntrance.SetVisible (true);
							dungeonEntrance.SetDungeonType(eInGameMode.eWeeklyMissionMode);
						}
						break;
					case EodWayPoint.eType.Guild:
						if(!isVisibleUI)
						{
							dungeonEntrance.SetVisible (true);
							dungeonEntrance.SetDungeonType(eInGameMode.eGuildMode);
						}
						break;
					case EodWayPoint.eType.PVP:
						if(!isVisibleUI)
						{
							dungeonEntrance.SetVisible (true);
							dungeonEntrance.SetDungeonType(eInGameMode.eDungeonPvPMode);
						}
						break;

					case EodWayPoint.eType.Challenge:
						if(!isVisibleUI)
						{
							dungeonEntrance.SetVisible(true);
							dungeonEntrance.SetDungeonType(eInGameMode.eChallenge);
						}
						break;
					case EodWayPoint.eType.RaidDungeon:
						if(!isVisibleUI)
						{
							dungeonEntrance.SetVisible(true);
							dungeonEntrance.SetDungeonType(eInGameMode.eDungeonGuardian);
						}
						break;
					}
				}
			}
		}

	}//ContentsUICheck
	
	/// <summary>
	/// OnUseAI, OnUseCameraEnterAI and OnContentsGo are wired to this entity's event manager here.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		
		EodInputManager.Get.RegisterReader(this);
		EodCamera.Get.FollowingTarget = entity;
		
		// event.
		eventManager.Register<UseAI>(OnUseAI);
		eventManager.Register<UseCameraEnterAI>(OnUseCameraEnterAI);
		eventManager.Register<ContentsGo>(OnContentsGo);
	}
	
	public void Start()
	{

		_ContentUpdate = false;
		if(EodSceneManager.Get.CurrentScene.SceneType == PelveBex.EvilOfDarkness.TableEnum.Type.Lobby)
		{
			_ContentUpdate = true;
		}
	}
	
	/// <summary>
	/// Stopping coroutines first keeps ConentsMoving from running after teardown.
	/// </summary>
	protected override void OnDestroy()
	{
		StopAllCoroutines();
		
		EodInputManager.Get.UnRegisterReader(this);
		eventManager.Unregister<ContentsGo>(OnContentsGo);
		base.OnDestroy();

		if(EodUIManager.Get.GetUIUnit("DungeonEntrance") != null) {
			_ContentUpdate = false;
			EodUIManager.Get.RemoveUI("DungeonEntrance");
		}
		
	}
	
	public void OnDataLoaded(OnDataLoaded entityEvent)
	{
		LoadSkills(entityEvent.info);
	}
	
	private void OnUseAI(UseAI entityEvent)
	{
		useAutoPlay = entityEvent.flag;
		entity.AutoMode = useAutoPlay;
		
	}
	
	/// <summary>
	/// Toggles between two calls. With auto-play on, the first call saves true and clears only the
	/// local flag, leaving entity.AutoMode as it was. The next call idles the entity and sends
	/// UseAI with the saved flag, which OnUseAI applies to both the flag and entity.AutoMode. If
	/// auto-play is off at the first call, it sends UseAI(false).
	/// </summary>
	private void OnUseCameraEnterAI(UseCameraEnterAI entityEvent)
	{
		if( useAutoPlay == true )
		{
			olduseautoplay = useAutoPlay;
			useAutoPlay = false;
		}
		else
		{
			entity.ChangeState(EodEntity.eState.Idle, false);
			
			UseAI evt = UseAI.Create();
			evt.flag = olduseautoplay;
			entity.SendEvent(evt);
			
			olduseautoplay = false;
		}
	}

	/// <summary>
	/// Stopping by name works because the coroutine is also started by name, so only one walk runs
	/// at a time. Clearing contentsMoving first leaves it false until the new run sets it.
	/// </summary>
	private void OnContentsGo(ContentsGo entityEvent)
	{
		StopCoroutine ("ConentsMoving");
		contentsMoving = false;
		wayPointType = entityEvent.type;
		StartCoroutine ("ConentsMoving");
	}

	/// <summary>
	/// Reads evt.destPosition right after SendEvent, so it relies on a handler filling it during
	/// the send. Arrival is tested against the waypoint itself rather than the returned
	/// destination.
	/// </summary>
	IEnumerator ConentsMoving()
	{
		WayPointData wayPoint = EodPathManager.Get.GetWaypoint (wayPointType);

		IsReachableDestination evt = IsReachableDestination.Create ();
		evt.position = wayPoint.NowPosition;
		EodEntityManager.Get.MyEntity.SendEvent (evt);
		Vector3 destination = evt.destPosition;

		bool bArrived = wayPoint.IsArrived (EodEntityManager.Get.MyEntity.Position);

		// Set after the first arrival check, so if the player is already there the loop is skipped
		// and the content opens at once.
		contentsMoving = true;
		while (bArrived == false) {
			
			EodEntityManager.Get.MyEntity.MoveToDestination(destination, null, true);
			
			bArrived = wayPoint.IsArrived (EodEntityManager.Get.MyEntity.Position);
			if(bArrived == true)
			{
				break;
			}

			if(EodStateManager.Get.GetNowState() != eStatePosition.Lobby) {
				wayPointType = EodWayPoint.eType.None;
				EodSceneManager.Get.CurrentScene.GetMap().RemoveEctObjectAll();
				contentsMoving = false;
				yield break;
			}

			if(contentsMoving == false) {
				yield break;
			}

			yield return new WaitForSeconds (0.5f);
		}

		// Idles the entity and reports the move as ended with -1, without opening any content.
		if(contentsMoving == false || EodStateManager.Get.GetNowState() != eStatePosition.Lobby) {
			
			EodEntityManager.Get.MyEntity.Idle();
			EodChatServerManager.Get.SetCharacterMove(-1);

			yield break;
		}

		bool bVisiblDungeon = false;
		// Dungeon-type waypoints hide user names and ask the entrance UI for accomplishment data.
		// Guild and Challenge switch state and open their windows, PVP sends an arena match
		// request, and NPC waypoints turn the NPC to the player and complete the current tutorial
		// when its code matches the scene's. bVisiblDungeon marks the types that open a screen, so
		// the lobby's scene UI is hidden afterwards.
		switch(wayPointType)
		{
		case EodWayPoint.eType.Dungeon:
			bVisiblDungeon = true;
			{
				EodUIDungeonEntrance tempUiDungeonEntrance = EodUIManager.Get.GetUIUnit ("DungeonEntrance") as EodUIDungeonEntrance;
				if (tempUiDungeonEntrance != null) {
					EodUserNameManager.Get.AllVisible (false);
					tempUiDungeonEntrance.SendNetworkGetStageNormalAccomplishmentsInAct ();
				}
			}
			break;
		case EodWayPoint.eType.EliteDungeon:
			bVisiblDungeon = true;
			{
				EodUIDungeonEntrance tempUiDungeonEntrance2 = EodUIManager.Get.GetUIUnit ("DungeonEntrance") as EodUIDungeonEntrance;
				if (tempUiDungeonEntrance2 != null) {
					EodUserNameManager.Get.AllVisible (false);
					tempUiDungeonEntrance2.SendNetworkGetStageEliteAccomplishmentsInAct ();
				}
			}
			break;
		case EodWayPoint.eType.TranscenedenceDungeon:
			bVisiblDungeon = true;
			{
				EodUIDungeonEntrance tempUiDungeonEntrance = EodUIManager.Get.GetUIUnit ("DungeonEntrance") as EodUIDungeonEntrance;
				if (tempUiDungeonEntrance != null) {
					EodUserNameManager.Get.AllVisible (false);
					tempUiDungeonEntrance.SendNetworkGetStageTranscendenceAccomplishmentEvent ();
				}
			}
			break;
		case EodWayPoint.eType.RiftDungeon:
			bVisiblDungeon = true;
			{
				EodUIDungeonEntrance tempUiDungeonEntrance = EodUIManager.Get.GetUIUnit ("DungeonEntrance") as EodUIDungeonEntrance;
				if (tempUiDungeonEntrance != null) {
					EodUserNameManager.Get.AllVisible (false);
					tempUiDungeonEntrance.SendNetworkGetStageRiftAccomplishmentEvent ();
				}
			}
			break;
		case EodWayPoint.eType.WeeklyDungeon:
			bVisiblDungeon = true;
			{
				EodUIDungeonEntrance tempUiDungeonEntrance = EodUIManager.Get.GetUIUnit ("DungeonEntrance") as EodUIDungeonEntrance;
				if (tempUiDungeonEntrance != null) {
					EodUserNameManager.Get.AllVisible (false);
					tempUiDungeonEntrance.SendNetworkGetStageWeeklyAccomplishmentsInDayEvent ();
				}
			}
			break;
		case EodWayPoint.eType.Guild:
			
			EodStateManager.Get.InState(eStatePosition.GuildWindow);
			bVisiblDungeon = true;
			EodUIManager.Get.SetVisible("Guild", true);
			
			break;

		case EodWayPoint.eType.Challenge:
			EodStateManager.Get.InState(eStatePosition.ChallengeWindow);
			bVisiblDungeon = true;
			EodUserNameManager.Get.AllVisible (false);

			EodUIManager.Get.SetVisible("ChallengeWindow", true);
			EodUICharMiniInfo uiCharInfo = EodUIManager.Get.GetUIUnit ("CharacterMiniInfo") as EodUICharMiniInfo;
			uiCharInfo.SetVisibleCharacterInfo(false);
			break;
		case EodWayPoint.eType.Rank:
			break;
		case EodWayPoint.eType.PVP:
			bVisiblDungeon = true;
			EodNetworkCommon.Get.SendNetworkMatchStageArenaAsyncEvent(ePvPReConnectState.ePvPUI);
			break;
		case EodWayPoint.eType.RaidDungeon:
			bVisiblDungeon = true;
			{
				EodUIDungeonEntrance tempUiDungeonEntrance = EodUIManager.Get.GetUIUnit ("DungeonEntrance") as EodUIDungeonEntrance;
				if (tempUiDungeonEntrance != null) {
					EodUserNameManager.Get.AllVisible (false);
					tempUiDungeonEntrance.SendNetworkGetStageGuardianRaidAccomplishmentEvent();
				}
			}
			break;
		case EodWayPoint.eType.NPC_1:
		case EodWayPoint.eType.NPC_2:
		case EodWayPoint.eType.NPC_3:
		case EodWayPoint.eType.NPC_4:
		case EodWayPoint.eType.NPC_5:
		case EodWayPoint.eType.NPC_6:
		case EodWayPoint.eType.NPC_7:
		case EodWayPoint.eType.NPC_8:
		case EodWayPoint.eType.NPC_9:
		case EodWayPoint.eType.NPC_10:
			EodTownNpcAIComponent tempTownNpcAI = EodSceneManager.Get.CurrentScene.GetTownNpcAI(wayPointType);
			if( tempTownNpcAI != null) {
				tempTownNpcAI.LookAtPlayer();
			}

			if(EodTutorialManager.Get.m_nowProgressTutorialData != null) {
				
				if( EodSceneManager.Get.m_progressTutorialCode == EodTutorialManager.Get.GetNowTutorialGeneralCode() ) {
														
					EodTutorialManager.Get.SendCompleteTutorialCode();
					
					EodTutorialManager.Get.EndNowProgressTutorial();
				}
			}
			break;
		}
		
		contentsMoving = false;
		
		// The loop exits only on arrival, so this flags the quest target as reached whenever the
		// walk gets this far.
		if(bArrived) {
			EodQuestManager.Get.IsArrivedTarget = true;
		}
		
		if(bVisiblDungeon)
		{
			EodUILobby lobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
			lobby.SetVisibleSceneUI(false);
		}
		
		EodEntityManager.Get.MyEntity.Idle();
		EodChatServerManager.Get.SetCharacterMove(-1);
	}
	
	/// <summary>
	/// A skill is placed only if equipped and its OpenLevel is at most the character level. Lane 2
	/// goes to subSkills and every other lane to skills. Slots are never cleared, so entries from
	/// an earlier load stay unless overwritten.
	/// </summary>
	private void LoadSkills(CharacterInfo info)
	{
		foreach (SkillInfo skill in info.ActiveSkillRack)
		{
			if (skill.SkillEquipeLane != 2 && skill.IsEquip && skill.OpenLevel <= (int)info.Level)
			{
				skills[skill.SkillLaneIndex] = skill;
			}
			
			if (skill.SkillEquipeLane == 2 && skill.IsEquip && skill.OpenLevel <= (int)info.Level)
			{
				subSkills[skill.SkillLaneIndex] = skill;
			}
		}
	}
	
	/// <summary>
	/// Maps stick (x, y) to the ground plane as (x, 0, y), rotates it by the main camera, then
	/// drops height and renormalises so a tilted camera still gives a unit horizontal vector. For
	/// example, stick (0, 1) with the camera turned 90 degrees right gives world +x, and a zero
	/// stick gives zero.
	/// </summary>
	private Vector3 ConvertDirectionJoypadToEntity(Vector2 joypadDirection)
	{
		Vector3 direction = joypadDirection;
		direction.y = 0.0f;
		direction.z = joypadDirection.y;
		
		Vector3 result = Camera.main.transform.rotation * direction.normalized;
		result.y = 0.0f;
		result.Normalize();

		return result;
	}
	
	/// <summary>
	/// A skill button with no bound skill has its pressed flag cleared so it does not fire again,
	/// and nothing is sent. The lane array is chosen by _SkillType as in GetClickBtnSKill. The base
	/// attack passes m_fUseSkillStamina, which IsStamina set to 0 when no skill was pressed.
	/// </summary>
	private void Attack(EntityUserInput input)
	{
		if (input.pressedSkills[input.LastKeyNumber])
		{
			if (GetClickBtnSKill(input, input.LastKeyNumber) == null)
			{
				input.pressedSkills[input.LastKeyNumber] = false;
				return;
			}
			
			DoAttack attack = DoAttack.Create();
			attack.m_UseStamina = input.m_fUseSkillStamina;
			attack.Owner = true;
			if(input._SkillType == 1)
			{
				attack.SkillCode = skills[input.LastKeyNumber].GeneralTypeCode;
			}else{
				attack.SkillCode = subSkills[input.LastKeyNumber].GeneralTypeCode;
			}
			
			entity.SendEvent(attack);
			EodInputManager.Get.InitInpuStop();
		}
		else if (input.pressedBaseAttack)
		{
			DoBaseAttack attack = DoBaseAttack.Create();
			attack.m_UseStamina = input.m_fUseSkillStamina;
			entity.SendEvent(attack);
		}
	}
}
