/*
 * Plays data-driven EodAction sequences for an entity. After OnDataLoaded supplies the character
 * info, LoadActions builds an EodAction for each unit of the action-table row and stores it by
 * unit name. State-enter callbacks hooked in Awake pick a key and Play it as currentAction, which
 * Update ticks every frame until it reports finished. Damage runs the "damaged" action in its own
 * coroutine beside currentAction, and the skill stored by OnSkillUsed names the action played on
 * attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Entity;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodEntityActionComponent : EodEntityComponent {
	[SerializeField]
	bool isPrepareResource = true;

	public bool IsPrepareResource { set { isPrepareResource = value; } }

	/// <summary>
	/// Null means nothing is ticking, either because the last action finished or because Play found
	/// no entry for its key.
	/// </summary>
	EodAction currentAction;
	Dictionary<string, EodAction> actionTable = new Dictionary<string, EodAction>();

	PelveBex.EvilOfDarkness.Client.Skill usedSkill;

	protected override void Awake() {
		base.Awake();
		
		entity.OnIdleEnter += OnIdleEnter;
		entity.OnWinEnter += OnWinEnter;

		entity.OnCameraEnterFocus += OnCameraEnterFocus;
		entity.OnSpawnEnter += OnSpawnEnter;
		entity.OnRunEnter += OnRunEnter;
		entity.OnAttackEnter += OnAttackEnter;
		entity.OnHitByEnter += OnHitByEnter;
		entity.OnKnockdownEnter += OnKnockdownEnter;
		entity.OnStunEnter += OnStunEnter;
		entity.OnDieEnter += OnDieEnter;

		eventManager.Register<OnSkillUsed>(OnSkillUsed);
		eventManager.Register<OnDamaged>(OnDamaged);
	}

	protected override void OnDestroy() {
		eventManager.Unregister<OnSkillUsed>(OnSkillUsed);
		eventManager.Unregister<OnDamaged>(OnDamaged);

		base.OnDestroy();
	}

	void Update() {
		if (currentAction == null) {
			return;
		}

		currentAction.Update();

		if (currentAction.IsFinished) {
			currentAction = null;
		}
	}

	void OnSkillUsed(OnSkillUsed entityEvent) {
		usedSkill = entityEvent.Skill;
	}

	// 데미지를 받을 때 애니메이션이 무시될 수 있기 때문에 이렇게 사용한다.
	void OnDamaged(OnDamaged entityEvent) {
		// Stopping every coroutine ends any earlier ProcessOnDamaged, so a second hit restarts the
		// damaged action instead of running two copies.
		StopAllCoroutines();
		StartCoroutine(ProcessOnDamaged());
	}

	IEnumerator ProcessOnDamaged() {
		EodAction action = GetAction("damaged");
		if (action != null)
		{
			action.InitializeAction ();
		}

		// The first frame only initializes; ticking starts on the next frame. With no "damaged"
		// entry the loop never runs.
		yield return null;

		while (action != null) {
			if (action.IsFinished == true) {
				break;
			}

			action.Update();
			yield return null;
		}
	}

	#region resource load

	public void OnDataLoaded(OnDataLoaded entityEvent) {
		LoadActions(entityEvent.info);
	}

	void LoadActions(PelveBex.EvilOfDarkness.Data.CharacterInfo info) {
		int typeCode = info.GeneralTypeCode;

		// Summon 타입을 Monster 타입으로 변경하기 위해
		if(info.ClassType == eClass.Summon)
		{
			// The monster table is tried first; the servant table is read only when no monster row
			// exists, and a targetTypeCode of zero or less keeps the original code.
			Monster monsterData = EodGameDatascriptManager.Get.MonsterTable.GetData(typeCode);

			if (monsterData != null)
			{
				if (monsterData.targetTypeCode > 0)
				{
					typeCode = monsterData.targetTypeCode;
				}
			}
			else
			{
				PelveBex.EvilOfDarkness.GameDatascript.Servant servantData = EodGameDatascriptManager.Get.ServantTable.GetData(typeCode);
				if (servantData != null && servantData.targetTypeCode > 0)
				{
					typeCode = servantData.targetTypeCode;
				}
			}

		}

		PelveBex.EvilOfDarkness.GameDatascript.Character pCharData = EodGameDatascriptManager.Get.CharacterTable.GetData(typeCode);
		PelveBex.EvilOfDarkness.GameDatascript.Action pActionData = EodGameDatascriptManager.Get.ActionTable.GetData(typeCode);
		
		if (pActionData == null)
		{
			return;
		}
		
		foreach (Action.Unit actionUnit in pActionData.unitList) {
			EodAction action = new EodAction(entity, actionUnit);

			// Event lists are looked up by the character row's generalTypeCode, not directly by
			// the remapped typeCode.
			var eventDataList = EodGameDatascriptManager.Get.ActionTable.GetActionEventLis (pCharData.generalTypeCode, actionUnit.name);
			action.BuildEventList(eventDataList);

			// In the lobby only a directUse unit named "spawn" gets its resources prepared; in any
			// other state every directUse unit does.
			if (actionUnit.directUse) {
				if (EodStateManager.Get.GetNowState () == eStatePosition.Lobby) {
					if (actionUnit.name == "spawn") {
						action.PrepareResourceNew ();
					}
				} else {
					action.PrepareResourceNew ();
				}
			}

			// When two units share a name, the first stays in the table and later ones are
			// dropped.
			if (!actionTable.ContainsKey(actionUnit.name)) {
				actionTable.Add(actionUnit.name, action);
			}
		}
	}

	#endregion // resource load

	EodAction GetAction(string key) {
		EodAction entityAction = null;
		actionTable.TryGetValue(key, out entityAction);
		return entityAction;
	}

	void Play(string key) {
		// An unknown key leaves currentAction null, so Update stops ticking the previous action
		// without calling its Stop.
		currentAction = GetAction(key);

		if (currentAction != null) {
			currentAction.InitializeAction();
		}
	}

	void OnIdleEnter() {
		Play ("idle");
	}

	void OnWinEnter() {
		Play ("win");
	}

	void OnCameraEnterFocus() {
		Play ("idle");
	}

	void OnRunEnter() {
		Play ("run");
	}

	void OnSpawnEnter() {
		Play ("spawn");
	}

	void OnAttackEnter() {
		Play (usedSkill.Data.actionName);
	}

	void OnHitByEnter() {
		// Hit, knockdown, stun and die stop the running action before replacing it; idle, win,
		// run, spawn and attack just replace it.
		if (currentAction != null) {
			currentAction.Stop();
			currentAction = null;
		}

		Play ("hit");
	}

	void OnKnockdownEnter() {
		if (currentAction != null) {
			currentAction.Stop();
			currentAction = null;
		}

		Play ("knockdown");
	}

	void OnStunEnter() {
		if (currentAction != null) {
			currentAction.Stop();
			currentAction = null;
		}

		Play ("stun");
	}

	void OnDieEnter() {
		if (currentAction != null) {
			currentAction.Stop();
			currentAction = null;
		}

		Play ("die");
	}
}
