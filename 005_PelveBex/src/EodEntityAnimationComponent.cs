/*
 * Turns entity state callbacks and entity events into Animator parameter writes and playback speed
 * for the model under the "Model" child. State callbacks are hooked only after a model-loaded
 * event or OnModelLoadedNew, because that is when the animator is found. Most state flags are
 * pulsed: set on enter and cleared two frames later by a Release coroutine. Meanwhile the
 * "movement" blend float ramps up during run and down in idle-like states. Speed comes from base,
 * move or attack ratios that status updates refresh, and the die path asks for object deletion
 * once the animator reaches a die or death state.
 */
using UnityEngine;
using System.Collections;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Entity;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.Define.Character;

public sealed class EodEntityAnimationComponent : EodEntityComponent {
	public static class AnimationKey
	{
		public const string AttackReturn = "attackReturn";
		public const string IdleReturn = "idleReturn";
		public const string Damaged = "damaged";				// 데미지를 받을 때 잠시 큐브가 뒤로 밀리는 애니메이션을 실행하기 때문에 이것만 갖고 따로 구분을 한다.
		public const string KnockdownRecovery = "downRemainTime";
		public const string Dead = "dead";
		public const string HitBy = "hit";
		public const string Idle = "idle";
		public const string Win = "win";
		public const string Knockdown = "knockdown";
		public const string Stun = "stun";
		public const string Movement = "movement";
		public const string Spawn = "spawn";
		public const string Skill = "skill";
		public const string Idle_b = "idle_b";
	}

	public static class GameObjectName
	{
		/// <summary>
		/// Looked up with transform.FindChild, so the Animator must sit on a direct child with this
		/// name.
		/// </summary>
		public static string ModelRoot = "Model";
	}

	Animator animator;
	public Animator Animator
	{
		get { return animator; }
		set { animator = value; }
	}

	private AnimatorStateInfo	_AnimatorStateInfo;
	public AnimatorStateInfo AnimatorStateInfo
	{
		get{return _AnimatorStateInfo;}
		set{_AnimatorStateInfo = value;}
	}

	/// <summary>
	/// Full-path hashes of the die and death states, set in OnDieEnter and compared with the
	/// current state's nameHash in OnDieUpdate.
	/// </summary>
	int hashGotDie;
	int hashGotDeath;

	/// <summary>
	/// Cleared the first time a die state is reached, so ObjectDelete is requested once for this
	/// component.
	/// </summary>
	bool bFirstDieUpdate = true;

	float baseAniSpeedRatio = 1.0f;

	/// <summary>
	/// The move and attack setters only store the ratio. It reaches animator.speed when the next
	/// Run or Attack callback writes AnimationSpeed, or at once through OnUpdateMatrixMode.
	/// </summary>
	float moveAniSpeedRatio = 1.0f;
	public float MoveAniSpeedRatio
	{
		set{moveAniSpeedRatio = value;}
	}

	float attackSpeedRatio = 1.0f;
	public float AttackAniSpeedRatio
	{
		set{attackSpeedRatio = value;}
	}
	
	public float AnimationSpeed {
		set {
			animator.speed = value;
		}
	}

	PelveBex.EvilOfDarkness.Client.Skill currentSkill;
	/// <summary>
	/// Blend value in 0..1 written to the "movement" float: run raises it, idle, win, camera focus
	/// and stun lower it, and RestMovement zeroes it.
	/// </summary>
	float movementWeight;
	float movementDelay = 0.3f;
	float movementSpeed;
	float remainTimeRecoverSinceKnockdown;

	protected override void Awake() {
		base.Awake();
		baseAniSpeedRatio = 1.0f;
		moveAniSpeedRatio = 1.0f;
		attackSpeedRatio = 1.0f;
		
		// With a 0.3 s delay the rate is about 3.33 per second, so the blend crosses 0..1 in 0.3
		// s; at 60 fps each frame moves it by about 0.056.
		movementSpeed = 1.0f / movementDelay;

		eventManager.Register<OnModelLoaded>(OnModelLoaded);
		eventManager.Register<OnSkillUsed>(OnSkillUsed);
		eventManager.Register<OnDamaged>(OnDamaged);

		eventManager.Register<OnUpdateMeasuringStatus>(OnUpdateStatus);
	}

	protected override void OnDestroy() {
		eventManager.Unregister<OnSkillUsed>(OnSkillUsed);
		eventManager.Unregister<OnModelLoaded>(OnModelLoaded);
		eventManager.Unregister<OnDamaged>(OnDamaged);
		eventManager.Unregister<OnUpdateMeasuringStatus>(OnUpdateStatus);
		base.OnDestroy();
	}

	void OnSkillUsed(OnSkillUsed entityEvent) {
		currentSkill = entityEvent.Skill;
	}
	
	void FindComponents() {
		Transform modelRoot = transform.FindChild(GameObjectName.ModelRoot);
		if (modelRoot == null) {
			return;
		}
		
		// If either lookup fails, animator keeps its previous value, which is null before the
		// first successful load; only the spawn handlers check for that.
		animator = modelRoot.GetComponent<Animator>();
		if (animator == null) {
			return;
		}
	}
	
	void RegisterStateCallbacks() {
		entity.OnIdleEnter += OnIdleEnter;
		entity.OnIdleUpdate += OnIdleUpdate;
		entity.OnIdleLeave += OnIdleLeave;
		
		entity.OnIdle_bEnter += OnIdle_bEnter;
		entity.OnIdle_bUpdate += OnIdle_bUpdate;
		entity.OnIdle_bLeave += OnIdle_bLeave;

		entity.OnWinEnter += OnWinEnter;
		entity.OnWinUpdate += OnWinUpdate;
		entity.OnWinLeave += OnWinLeave;

		entity.OnCameraEnterFocus += OnCameraEnterFocus;
		entity.OnCameraFocusUpdate += OnCameraFocusUpdate;
		entity.OnCameraFocusLeave += OnCameraFocusLeave;

		entity.OnRunEnter += OnRunEnter;
		entity.OnRunUpdate += OnRunUpdate;
		entity.OnRunLeave += OnRunLeave;
		
		entity.OnSpawnEnter += OnSpawnEnter;
		entity.OnSpawnLeave += OnSpawnLeave;
		
		entity.OnAttackEnter += OnAttackEnter;
		entity.OnAttackUpdate += OnAttackUpdate;
		entity.OnAttackLeave += OnAttackLeave;
		
		entity.OnHitByEnter += OnHitByEnter;
		
		entity.OnDieEnter += OnDieEnter;
		entity.OnDieUpdate += OnDieUpdate;
		entity.OnDieLeave += OnDieLeve;
		
		entity.OnKnockdownEnter += OnKnockdownEnter;
		entity.OnKnockdownUpdate += OnKnockdownUpdate;
		
		entity.OnStunEnter += OnStunEnter;
		entity.OnStunUpdate += OnStunUpdate;

		entity.OnIceEnter += OnIceEnter;
		entity.OnIceUpdate += OnIceUpdate;
		entity.OnIceLeave += OnIceLeave;
	}

	public void OnModelLoadedNew()
	{
		FindComponents ();
		RegisterStateCallbacks ();
	}

	void OnModelLoaded(OnModelLoaded entityEvent) {
		FindComponents();
		RegisterStateCallbacks();
	}

	void OnDamaged(OnDamaged entityEvent) {
		if (entity == null)	// Spine Character에서 이렇게 null이되는 상황이 발생해서 일단 막음. 
			return;

		// Only a living entity hit by a Slash gets the damaged pulse; other hit types leave the
		// animator untouched.
		if (entity.ActiveState != (int)EodEntity.eState.Live)
			return;

		if (entityEvent.hitType != eHitType.Slash) {
			return;
		}

		AnimationSpeed = baseAniSpeedRatio;

		animator.SetBool(AnimationKey.Damaged, true);

		StartCoroutine (ReleaseDamaged ());
	}

	IEnumerator ReleaseDamaged() {
		// The flag stays true for two frames and is then cleared, so it acts as a one-shot pulse
		// that the next hit can set again.
		yield return null;
		yield return null;
		AnimationSpeed = baseAniSpeedRatio;
		animator.SetBool(AnimationKey.Damaged, false);
	}

	void OnIdleEnter() {
		AnimationSpeed = baseAniSpeedRatio;

		// Coming from Attack sets attackReturn, and coming from Hit or Knockdown writes no flag.
		// Coming from Idle_b sets idleReturn, and any other previous state pulses idle.
		if (entity.PrevState == EodEntity.eState.Attack) {
			animator.SetBool(AnimationKey.AttackReturn, true);
		} else {
			if (entity.PrevState == EodEntity.eState.Hit ||
			    entity.PrevState == EodEntity.eState.Knockdown) {
				return;
			}

			if (entity.PrevState == EodEntity.eState.Idle_b)
				animator.SetBool (AnimationKey.IdleReturn, true);
			else
			{
				animator.SetBool (AnimationKey.Idle, true);
				StartCoroutine (ReleaseIdle ());
			}
		}
	}

	IEnumerator ReleaseIdle() {
		yield return null;
		yield return null;
		AnimationSpeed = baseAniSpeedRatio;
		animator.SetBool (AnimationKey.Idle, false);
	}

	void OnIdleUpdate() {
		// Idle-like states fade the blend toward 0 at movementSpeed per second, and Clamp keeps it
		// from going below 0.
		movementWeight -= Time.deltaTime * movementSpeed;
		movementWeight = Mathf.Clamp(movementWeight, 0.0f, 1.0f);
			
		AnimationSpeed = baseAniSpeedRatio;
		animator.SetFloat(AnimationKey.Movement, movementWeight);
	}

	void OnIdleLeave() {
		AnimationSpeed = baseAniSpeedRatio;
		animator.SetBool (AnimationKey.Idle, false);
	}

	// ================================================
	//  Idle_b
	// ================================================
	void OnIdle_bEnter() {
		animator.SetBool (AnimationKey.IdleReturn, false);
		animator.SetBool (AnimationKey.Idle_b, true);
		// ReleaseIdle clears only the idle flag; idle_b stays set until OnIdle_bLeave.
		StartCoroutine (ReleaseIdle ());
	}

	void OnIdle_bUpdate() {
	}

	void OnIdle_bLeave() {
		AnimationSpeed = baseAniSpeedRatio;
		animator.SetBool (AnimationKey.Idle_b, false);
	}

	// ================================================
	//  Win
	// ================================================

	void OnWinEnter() {
		AnimationSpeed = baseAniSpeedRatio;

		if (entity.PrevState == EodEntity.eState.Attack) {
			animator.SetBool(AnimationKey.AttackReturn, true);
		} else {
			if (entity.PrevState == EodEntity.eState.Hit ||
			    entity.PrevState == EodEntity.eState.Knockdown) {
				return;
			}

			animator.SetBool (AnimationKey.Win, true);
			StartCoroutine(ReleaseWin());
		}
	}

	IEnumerator ReleaseWin() {
		yield return null;
		yield return null;
		AnimationSpeed = baseAniSpeedRatio;
		animator.SetBool (AnimationKey.Win, false);
	}

	void OnWinUpdate() {
		movementWeight -= Time.deltaTime * movementSpeed;
		movementWeight = Mathf.Clamp(movementWeight, 0.0f, 1.0f);
			
		AnimationSpeed = baseAniSpeedRatio;
		animator.SetFloat(AnimationKey.Movement, movementWeight);
	}

	void OnWinLeave() {
		AnimationSpeed = baseAniSpeedRatio;
		animator.SetBool (AnimationKey.Win, false);
	}

	// ================================================
	//  Camera Focus
	// ================================================

	void OnCameraEnterFocus() {
		AnimationSpeed = baseAniSpeedRatio;

		if (entity.PrevState == EodEntity.eState.Attack) {
			animator.SetBool(AnimationKey.AttackReturn, true);
		} else {
			if (entity.PrevState == EodEntity.eState.Hit ||
			    entity.PrevState == EodEntity.eState.Knockdown) {
				return;
			}

			animator.SetBool (AnimationKey.Idle, true);
			StartCoroutine (ReleaseIdle ());
		}
	}

	void OnCameraFocusUpdate() {
		movementWeight -= Time.deltaTime * movementSpeed;
		movementWeight = Mathf.Clamp(movementWeight, 0.0f, 1.0f);
		
		AnimationSpeed = baseAniSpeedRatio;
		animator.SetFloat(AnimationKey.Movement, movementWeight);
	}
	
	void OnCameraFocusLeave() {
		AnimationSpeed = baseAniSpeedRatio;
		animator.SetBool (AnimationKey.Idle, false);
	}

	// ================================================
	//  Run
	// ================================================

	void OnRunEnter() {
		// Run plays at the move ratio and pulses idle, while OnRunUpdate raises the blend toward
		// 1.
		AnimationSpeed = moveAniSpeedRatio;
		animator.SetBool (AnimationKey.Idle, true);
		
		StartCoroutine (ReleaseIdle ());
	}

	void OnRunUpdate() {
		movementWeight += Time.deltaTime * movementSpeed;
		movementWeight = Mathf.Clamp(movementWeight, 0.0f, 1.0f);

		AnimationSpeed = moveAniSpeedRatio;
		animator.SetFloat(AnimationKey.Movement, movementWeight);
	}

	void OnRunLeave() {
		AnimationSpeed = baseAniSpeedRatio;
		animator.SetBool (AnimationKey.Idle, false);
	}

	// ================================================
	//  Spawn
	// ================================================

	void OnSpawnEnter() {
		if (animator != null) {
			AnimationSpeed = baseAniSpeedRatio;
			animator.SetBool (AnimationKey.Spawn, true);
		}
	}
		
	void OnSpawnLeave() {
		if (animator != null) {
			AnimationSpeed = baseAniSpeedRatio;
			animator.SetBool (AnimationKey.Spawn, false);
		}
	}

	// ================================================
	//  Attack
	// ================================================

	void OnAttackEnter() {
		AnimationSpeed = attackSpeedRatio;

		if (currentSkill == null) {
			return;
		}

		animator.SetBool (AnimationKey.AttackReturn, false);
		// The skill's index drives the "skill" integer; with no reported skill only the speed
		// changes.
		animator.SetInteger(AnimationKey.Skill, currentSkill.Data.index);

		StopCoroutine (InitializeAttackValueForPreventAnimationRepeat ());
		StartCoroutine (InitializeAttackValueForPreventAnimationRepeat ());
	}

	void OnAttackUpdate() {
		AnimationSpeed = attackSpeedRatio;
	}

	/// <summary>
	/// Setting skill back to 0 one frame after it was set keeps the attack transition from firing
	/// again while the attack state lasts.
	/// </summary>
	IEnumerator InitializeAttackValueForPreventAnimationRepeat() {
		yield return null;
		AnimationSpeed = attackSpeedRatio;
		animator.SetInteger(AnimationKey.Skill, 0);
	}
	
	void OnAttackLeave() {
		AnimationSpeed = baseAniSpeedRatio;
		animator.SetInteger(AnimationKey.Skill, 0);

		// A Haman entity that also has an EodEntityBaseAIComponent gets its battle tick reset
		// after each attack.
		if (entity.ClassType == eClass.Haman && entity.GetComponent<EodEntityBaseAIComponent> () != null)
			entity.GetComponent<EodEntityBaseAIComponent> ().InitBattleTick ();


		// While the skill-use tutorial flag is set, ending an attack during the main-skill step
		// only clears the flag. During the sub-skill step it also ends the in-game tutorial and
		// unpauses the entity manager.
		if (m_bSkillUseTutorialStart) {
			if (EodTutorialManager.Get.m_nowProgressTutorialData != null && EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eInGameMainSkillClick) {
				SetSkillUseTutorial (false);
			}

			if (EodTutorialManager.Get.m_nowProgressTutorialData != null && EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType == eTutorialGroutType.eInGameSubSkillCllick) {
				SetSkillUseTutorial (false);
				EodTutorialManager.Get.EndInGameTutorial ();
				EodEntityManager.Get.PauseState = false;
			}
		}
	}

	// ================================================
	//  HitBy
	// ================================================

	void OnHitByEnter() {
		RestMovement();

		AnimationSpeed = baseAniSpeedRatio;
		animator.SetBool (AnimationKey.HitBy, true);
		StartCoroutine(ReleaseHitBy());
	}

	IEnumerator ReleaseHitBy() {
		yield return null;
		yield return null;
		AnimationSpeed = baseAniSpeedRatio;
		animator.SetBool (AnimationKey.HitBy, false);
	}

	// ================================================
	//  Knockdown
	// ================================================

	void OnKnockdownEnter() {
		// knockdown 전용 변수인 downRemainTime을 얻어온다.
		remainTimeRecoverSinceKnockdown = CalculateRemainTimeRecoverSinceKnockdown();

		RestMovement();

		AnimationSpeed = baseAniSpeedRatio;
		animator.SetBool (AnimationKey.Knockdown, true);
		animator.SetFloat (AnimationKey.KnockdownRecovery, remainTimeRecoverSinceKnockdown);
		StartCoroutine (ReleaseKnockdown ());
	}

	void OnKnockdownUpdate() {
		// Counts down by frame time with no lower clamp, so the value sent to "downRemainTime" can
		// go negative once the recovery time is used up.
		remainTimeRecoverSinceKnockdown -= UnityEngine.Time.deltaTime;

		AnimationSpeed = baseAniSpeedRatio;
		animator.SetFloat (AnimationKey.KnockdownRecovery, remainTimeRecoverSinceKnockdown);
	}

	IEnumerator ReleaseKnockdown() {
		yield return null;
		yield return null;
		AnimationSpeed = baseAniSpeedRatio;
		animator.SetBool (AnimationKey.Knockdown, false);
	}

	// ================================================
	//  Stun
	// ================================================

	void OnStunEnter() {
		// stun 전용 변수인 downRemainTime을 얻어온다.
		remainTimeRecoverSinceKnockdown = CalculateRemainTimeRecoverSinceKnockdown();

		RestMovement();

		AnimationSpeed = baseAniSpeedRatio;
		animator.SetBool (AnimationKey.Stun, true);
		StartCoroutine (ReleaseStun ());
	}

	void OnStunUpdate() {
		movementWeight -= Time.deltaTime * movementSpeed;
		movementWeight = Mathf.Clamp(movementWeight, 0.0f, 1.0f);
		
		AnimationSpeed = baseAniSpeedRatio;
		animator.SetFloat(AnimationKey.Movement, movementWeight);
	}
	
	IEnumerator ReleaseStun() {
		yield return null;
		yield return null;
		AnimationSpeed = baseAniSpeedRatio;
		animator.SetBool (AnimationKey.Stun, false);
	}
	
	#region =============== Ice ===============

	void OnIceEnter()
	{
		RestMovement();
		// Speed 0 freezes the current pose; OnIceUpdate writes 0 again every frame, and OnIceLeave
		// restores the base ratio.
		AnimationSpeed = 0;
	}

	void OnIceUpdate()
	{
		AnimationSpeed = 0;
	}

	void OnIceLeave()
	{
		AnimationSpeed = baseAniSpeedRatio;
	}

	#endregion // =============== Ice ===============

	// ================================================
	//  Dead
	// ================================================

	void OnDieEnter() {
		AnimationSpeed = baseAniSpeedRatio;
		animator.SetBool (AnimationKey.Dead, true);
		
		_AnimatorStateInfo = animator.GetCurrentAnimatorStateInfo (0);
		
		hashGotDie	   = Animator.StringToHash("Base Layer.die");
		hashGotDeath   = Animator.StringToHash("Base Layer.death");
	}

	void OnDieUpdate() {
		AnimationSpeed = baseAniSpeedRatio;

		// 삭제는 한 번만
		if(bFirstDieUpdate)
		{
			// Compared with full-path hashes, so the states must be named die or death on the Base
			// Layer.
			if(animator.GetCurrentAnimatorStateInfo(0).nameHash == hashGotDie || animator.GetCurrentAnimatorStateInfo(0).nameHash == hashGotDeath)
			{
				bFirstDieUpdate = false;
				
				_AnimatorStateInfo = animator.GetCurrentAnimatorStateInfo (0);
				
				if(entity != null)
				{
					// The length of the die state, read when it is first reached, is passed as the
					// deletion delay.
					entity.ObjectDelete(_AnimatorStateInfo.length);
				}
			}
		}
	}

	void OnDieLeve() {
		AnimationSpeed = baseAniSpeedRatio;
		animator.SetBool (AnimationKey.Dead, false);
	}

	void RestMovement() {
		// Zeroed at once rather than ramped, so hit, knockdown, stun and ice start with no
		// movement blend.
		movementWeight = 0.0f;
		AnimationSpeed = baseAniSpeedRatio;
		animator.SetFloat(AnimationKey.Movement, movementWeight);
	}

	float CalculateRemainTimeRecoverSinceKnockdown()
	{
		// 넉다운-> 기상 까지 걸리는 시간을 애니메이션에서 얻어온다.
		float calculatedValue = 0.0f;
		
		CharacterAnimationTime	pTime = null;
		pTime = EodGameDatascriptManager.Get.CharacterAnimationTimeTable.GetData( this.entity.TypeCode );

		if( pTime != null )
		{ 
			// Time left after the knockdown and stand-up clips. For example, 2.0 s recovery minus
			// 0.5 s knockdown minus 0.8 s stand-up gives 0.7 s; a negative result or a missing
			// table row gives 0.
			calculatedValue		= this.entity.HitRecoveryDuration - pTime.knockdownTime - pTime.standupTime;

			if( calculatedValue < 0.0f )
			{
				calculatedValue		= 0.0f;
			}
		}
		else
		{
			calculatedValue		= 0.0f;
		}
		

		return calculatedValue;
	}

	// ================================================
	//  Status
	// ================================================
	
	public void RefreshStatus(EodAbilityStatus pStatus)
	{
		// Both ratios include TimeCtrlSpeed, so a MoveSpeedRatio of 1.2 with a TimeCtrlSpeed of
		// 0.5 gives a run speed of 0.6.
		MoveAniSpeedRatio = pStatus.MoveSpeedRatio * pStatus.TimeCtrlSpeed;
		AttackAniSpeedRatio = pStatus.AttackRatio * pStatus.TimeCtrlSpeed;
	}
	
	void OnUpdateStatus(OnUpdateMeasuringStatus componentEvent)
	{
		RefreshStatus(componentEvent.updateStatus);

		// Only the local player's own entity also passes its attack speed to the camera.
		if(EodSceneManager.Get.CurrentScene.GetMyEntity() != null &&
			entity == EodSceneManager.Get.CurrentScene.GetMyEntity())
		{
			EodCamera.Get.SetMyEntityAniSpeed(componentEvent.updateStatus.AttackRatio * componentEvent.updateStatus.TimeCtrlSpeed);
		}
	}
	
	public void OnUpdateMatrixMode(EodAbilityStatus pAbility)
	{
		// Applies the new ratio to animator.speed at once, but only in Attack or Run; in any other
		// state this method changes nothing.
		switch (this.entity.ActiveState)
		{
		case (int)EodEntity.eState.Attack:
			AttackAniSpeedRatio = pAbility.AttackRatio * pAbility.TimeCtrlSpeed;
			animator.speed = attackSpeedRatio;
			break;
		case (int)EodEntity.eState.Run:
			MoveAniSpeedRatio = pAbility.MoveSpeedRatio * pAbility.TimeCtrlSpeed;
			animator.speed = moveAniSpeedRatio;
			break;
		default:
			break;
		};
	}

	/// <summary>
	/// Set through SetSkillUseTutorial and read in OnAttackLeave, which clears it when the watched
	/// tutorial step is active.
	/// </summary>
	bool m_bSkillUseTutorialStart = false;
	public void SetSkillUseTutorial(bool bStart)
	{
		m_bSkillUseTutorialStart = bStart;
	}
}
