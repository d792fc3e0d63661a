/*
 * Drives one game character as a Unity component. Awake builds a finite state manager that maps
 * each registered eState to enter, update and leave handlers, and each of those handlers raises
 * its matching public event. Hits come in through OnCollideProjectile, SetStun and SetIce. These
 * store hitRecoveryDuration and then change state, and the coroutine started on entering Hit,
 * Knockdown, Stun or Ice counts that duration down and forces Idle. Moves received from the
 * network are queued by InitUserMovePacket and consumed each frame by Update_MultyMove, which
 * calls MoveToDestination or starts a skill. Update also keeps the occupation gauge, the HUD
 * marker and the movement tutorial current. Removal after death is timed by ObjectDelete and ends
 * in ReleaseEntity.
 */
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.TableEnum;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Entity;



using Type = PelveBex.EvilOfDarkness.TableEnum.Type;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using eClass = PelveBex.EvilOfDarkness.Define.Character.eClass;

/// <summary>
/// Expects its Eod sibling components on the same GameObject. Many members look them up with
/// GetComponent on every call. When one is missing they skip the work, return null, or report the
/// entity as dead.
/// </summary>
public class EodEntity : MonoBehaviour
{
    /// <summary>
    /// Values are cast to int and used as state ids for FiniteStateManager, so the order is
    /// significant. ActiveState and PrevState convert back by cast, and CreateAnimatorBlur compares
    /// against 5, which is Run's value.
    /// </summary>
    public enum eState
    {
        Spawn,
        Cameraenterfocus,
        Idle,
        Idle_b,
        Win,
        Run,
        Attack,
        Die,
        Hit,
        Knockdown,
        Ice,
        Fear,
        Confuse,
        Stun,
        Stelath,
        Live,
    }

    public enum eSubState
    {
        None,
        Silence,
        Provoke,
        Slow,
        Invincible
    }

    public enum eForce
    {
        None,
        Blue,
        Red
    }

    /// <summary>
    /// Move sets Direction. MoveToDestination and SkillToDestination set Path.
    /// </summary>
    public enum eMoveType
    {
        Direction,  // 모델의 방향에 따라 이동
        Path        // 목표 지점을 향해 이동
    }

    /// <summary>
    /// Numbering starts at 1. ChangeState only ever writes Idle and Move here; the attack values
    /// come through the public setter.
    /// </summary>
    public enum eAiSelfStatus
    {
        Idle = 1,
        Move = 2,
        NormalAttack = 3,
        SkillAttack = 4
    }

    /// <summary>
    /// Raised from OnEntityDieEnter, and from ForceDie when the Die state was not entered. In both
    /// places the order is OnDieEnter, then OnGuildPlayerDie, then OnDie.
    /// </summary>
    public event System.Action OnDie;
    public event System.Action OnGuildPlayerDie;

    /// <summary>
    /// Each Enter, Update and Leave triple is raised by the handler registered for its state in
    /// Awake. For example, the OnHitBy triple belongs to eState.Hit and the OnCameraEnterFocus
    /// triple belongs to Cameraenterfocus.
    /// </summary>
    public event System.Action OnSpawnEnter;
    public event System.Action OnSpawnUpdate;
    public event System.Action OnSpawnLeave;

    public event System.Action OnIdleEnter;
    public event System.Action OnIdleUpdate;
    public event System.Action OnIdleLeave;

    public event System.Action OnIdle_bEnter;
    public event System.Action OnIdle_bUpdate;
    public event System.Action OnIdle_bLeave;

    public event System.Action OnWinEnter;
    public event System.Action OnWinUpdate;
    public event System.Action OnWinLeave;

    public event System.Action OnCameraEnterFocus;
    public event System.Action OnCameraFocusUpdate;
    public event System.Action OnCameraFocusLeave;

    public event System.Action OnRunEnter;
    public event System.Action OnRunUpdate;
    public event System.Action OnRunLeave;

    public event System.Action OnAttackEnter;
    public event System.Action OnAttackUpdate;
    public event System.Action OnAttackLeave;

    public event System.Action OnHitByEnter;
    public event System.Action OnHitByUpdate;
    public event System.Action OnHitByLeave;

    public event System.Action OnKnockdownEnter;
    public event System.Action OnKnockdownUpdate;
    public event System.Action OnKnockdownLeave;

    public event System.Action OnStunEnter;
    public event System.Action OnStunUpdate;
    public event System.Action OnStunLeave;

    public event System.Action OnIceEnter;
    public event System.Action OnIceUpdate;
    public event System.Action OnIceLeave;

    public event System.Action OnSilenceEnter;
    public event System.Action OnSilenceUpdate;
    public event System.Action OnSilenceLeave;

    public event System.Action OnProvokeEnter;
    public event System.Action OnProvokeUpdate;
    public event System.Action OnProvokeLeave;

    public event System.Action OnFearEnter;
    public event System.Action OnFearUpdate;
    public event System.Action OnFearLeave;

    public event System.Action OnConfuseEnter;
    public event System.Action OnConfuseUpdate;
    public event System.Action OnConfuseLeave;

    public event System.Action OnSlowEnter;
    public event System.Action OnSlowUpdate;
    public event System.Action OnSlowLeave;

    public event System.Action OnInvincibleEnter;
    public event System.Action OnInvincibleUpdate;
    public event System.Action OnInvincibleLeave;

    public event System.Action OnStealthEnter;
    public event System.Action OnStealthUpdate;
    public event System.Action OnStealthLeave;

    public event System.Action OnDieEnter;
    public event System.Action OnDieUpdate;
    public event System.Action OnDieLeave;

    /// <summary>
    /// Seconds that ProcessSpawnLeave, ProcessEndIdleCheck and ProcessIdle_bLeave wait when the
    /// action table has no spawn, idle or idle_b entry for the character's type code.
    /// </summary>
    public const float DefaultWaitTimeForSpawnning = 1f;

    /// <summary>
    /// Awake resets this to 0, and OnEntityIdleEnter sends no network idle move while it is still
    /// 0.
    /// </summary>
    public int _EntityKey;
    public eState m_eState = eState.Idle;
    public int OjectProvokeKey { get { return _OjectProvokePlayer; } set { _OjectProvokePlayer = value; if (_OjectProvokePlayer == 0) { } } }
    public int ObjectFearKey { get { return _ObjectFearPlayer; } set { _ObjectFearPlayer = value; if (_ObjectFearPlayer == 0) { } } }
    public int _OjectProvokePlayer;
    public int _ObjectFearPlayer;
    /// <summary>
    /// Gates the animator blur flag in ChangeState, and makes UpdateOccupation run only for this
    /// player.
    /// </summary>
    public bool m_bMainPlayer;
    public bool IsMySummonFriend { get { return m_bMySummonFriend; } set { m_bMySummonFriend = value; } }
    public eAiSelfStatus AiSelfStatus { get { return m_eAiSelfStatus; } set { m_eAiSelfStatus = value; } }
    public float ShieldValue;

    private EPlayerFollowType m_eEPlayerFollowType;
    private int m_killCount = 0;
    private bool m_isFirstKill = false;

    /// <summary>
    /// Seconds ReleaseByDie waits after the dissolve starts. ObjectDelete recomputes both this and
    /// m_fDissolveDelay before starting that coroutine.
    /// </summary>
    private float m_fObjectDieDelay = 2.0f;
    /// <summary>
    /// Picks the release path in ObjectDelete. OnEntityDieEnter resets it to NaturalDie, so
    /// ForceDie sets ForceDie only after its state change.
    /// </summary>
    private EDieMode eDieMode = EDieMode.NaturalDie;
    private float m_fDissolveDelay = 0.0f;
    public enum EDieMode
    {
        NaturalDie = 0,
        ForceDie = 1,
    }
    /// <summary>
    /// Assigning through the indexer adds or overwrites, so repeated calls for one code keep the
    /// last value.
    /// </summary>
    public void SetSubSkillUsable(int nGeneralCode, bool bIsUsable)
    {
        dic_SubSkillUsable[nGeneralCode] = bIsUsable;
    }
    /// <summary>
    /// A code that was never registered reads as unusable.
    /// </summary>
    public bool IsSubSkillUsable(int nGeneralCode)
    {
        if (dic_SubSkillUsable.ContainsKey(nGeneralCode))
        {
            return dic_SubSkillUsable[nGeneralCode];
        }

        return false;
    }
    public bool AlreadyCreateBoss { get { return m_bAlreadyCreateBoss; } set { m_bAlreadyCreateBoss = value; } }
    public bool PartyMaster { get { return m_bPartyMaster; } set { m_bPartyMaster = value; } }
    public bool UpdateAblePlayer { get { return m_bUpdateAblePlayer; } set { m_bUpdateAblePlayer = value; } }
    public EodEffect NetEffect { get { return m_pNetEffect; } set { m_pNetEffect = value; } }
    public int NetUserLastServantKey { get { return m_NetUserLastServantKey; } set { m_NetUserLastServantKey = value; } }
    public EPlayerFollowType PlayerFollowType { get { return m_eEPlayerFollowType; } set { m_eEPlayerFollowType = value; } }
    public int KillCount { get { return m_killCount; } set { m_killCount = value; } }
    public bool IsFirstKill { get { return m_isFirstKill; } set { m_isFirstKill = value; } }

    /// <summary>
    /// Sends occupation state 2 whenever the entity stands where GetTezmZone returns 0, whatever
    /// m_ePvPZoneState holds. It then resets that field to eNoneZone, so UpdateOccupation sends 1
    /// again the next time this entity is found in the zone.
    /// </summary>
    public void SetEntityDiePvPZoneOut()
    {
        if (EodSceneManager.Get.CurrentScene.GetMap().GetTezmZone(this.Position) == 0)
        {
            EodOccupationManager.Get.CmdOccupationState(2);
        }

        this.m_ePvPZoneState = E_TeamZone.eNoneZone;
    }

    /// <summary>
    /// SetMoveTutorial reads this to choose the first tutorial step's detection range.
    /// </summary>
    public eClass eClasType = eClass.eTypeUnknown;
    public EClassKind classKind;
    /// <summary>
    /// OnCollideProjectile checks this field for guardian slots. It is separate from monsterGrade,
    /// which the MonsterGrade property wraps, so setting one leaves the other unchanged.
    /// </summary>
    public eMonsterGrade eGrade = eMonsterGrade.None;
    public eMonsterGrade monsterGrade;
    private eSummonGrade summonGrade = eSummonGrade.ServantE;

    private bool AutoState = false;
    public CharacterInfo characterInfo;
    private Transform cachedTransform;

    /// <summary>
    /// Created in Awake. ActiveState, PrevState and every Can check read through it, so none of
    /// them work before Awake.
    /// </summary>
    private FiniteStateManager stateManager;
    /// <summary>
    /// Also created in Awake. SendEvent and GetSocketTransform dispatch through it.
    /// </summary>
    private EventManager eventManager;

    private int guildSlotIndex;

    /// <summary>
    /// Zero means there is no input, which is what HasInputDirection and SetRotateInputDirection
    /// test.
    /// </summary>
    private Vector3 inputDirection = Vector3.zero;
    /// <summary>
    /// Velocity multiplies this by the combat move speed, so a zero direction gives zero velocity.
    /// </summary>
    private Vector3 direction;

    /// <summary>
    /// Radius used by the crash test in MoveToDestination, which sums the sizes of both entities.
    /// </summary>
    private float size;
    public eForce forceType = eForce.None;

    /// <summary>
    /// Seconds that the Hit, Knockdown, Stun and Ice recovery coroutines count down before
    /// ForceIdle. Callers write it before changing state so the coroutine started on entering sees
    /// the new value.
    /// </summary>
    private float hitRecoveryDuration;
    private Collider modelCollider;
    private Vector3 damageHUDTextOffset;
    private Vector3 damageHUDTextOffsetJitter;
    private Vector3 lifeBarUIOffset;

    /// <summary>
    /// Target for Path movement. MoveToDestination and SkillToDestination write it, and Destination
    /// exposes it read-only.
    /// </summary>
    private Vector3 destination;
    private eMoveType moveType = eMoveType.Direction;

    private Vector3 cameraFocusOffset;
    private float modelhalfheight;
    private Transform hitPointNode;
    private Vector3 cameraMonsterEnterPos;

    // 소환수 이펙트.
    private EodEffect m_ServantEffect;

    /// <summary>
    /// When true, the end of a Spawn or Idle_b animation goes to Cameraenterfocus for four seconds
    /// instead of Idle. ProcessCameraEnterFocus clears it.
    /// </summary>
    public bool cameraenterfocususe = false;
    public int monstercleargroupindex;

    public int m_userState;
    public bool m_bMySummonFriend = false;

    private int _LobbyPlayerIndex;
    private bool _IsActive;
    private bool m_bMoveTutorialStart = false;
    private bool m_bDebugCheck = false;

    public EodHUDNavy m_Hud2dNavy = null;
    /// <summary>
    /// Update sets this to true once IsDead reports dead; this class only ever sets it to true.
    /// </summary>
    public bool m_bDead = false;
    private bool m_bAlreadyCreateBoss = false;

    /// <summary>
    /// Index of the queued move started last. Update_MultyMove compares it with the front move to
    /// decide whether to snap.
    /// </summary>
    public int m_nMultyMoveNowIndex;
    /// <summary>
    /// Seconds the current queued move has run without arriving. It is reset when a packet arrives
    /// and when a move is removed.
    /// </summary>
    public float m_fMultyMoveIndexCheckTick;
    public CUserMovePath m_pSkillMoveInfo = null;

    /// <summary>
    /// ObjectDelete reads this: after a natural death, a network player is not released
    /// automatically outside eNetVillage.
    /// </summary>
    public bool m_bNetworkUser = false;
    public bool m_bPartyMaster = false;

    /// <summary>
    /// Next key GetBombbitKey hands out. It cycles through 0 to 99.
    /// </summary>
    public int m_nBombbitKeyMaker = 0;

    /// <summary>
    /// InitUpdateAblePlayer decides this value. OnEntityIdleEnter uses it to choose whether idle
    /// moves of HD monsters are sent.
    /// </summary>
    public bool m_bUpdateAblePlayer = true;

    /// <summary>
    /// Effects by id, filled by AttatchEffect. RemoveAttatchEffect releases them all and clears the
    /// dictionary.
    /// </summary>
    private Dictionary<int, EodEffect> m_DicAttatchEffet = new Dictionary<int, EodEffect>();
    public eAiSelfStatus m_eAiSelfStatus = eAiSelfStatus.Idle;

    /// <summary>
    /// Holds the last bRotateDirect passed to MoveToDestination. Queued network moves pass their
    /// m_bDirectMove here.
    /// </summary>
    public bool m_bRotateDirect = true;
    private Dictionary<int, bool> dic_SubSkillUsable = new Dictionary<int, bool>();

    public int _UseNameID = -1;

    private EodEffect m_pNetEffect = null;

    /// <summary>
    /// Enemy detection range for the movement tutorial checks in Update. SetMoveTutorial sets it
    /// for each step and class.
    /// </summary>
    private float m_fCheckMonsterLength = 2.0f;

    /// <summary>
    /// At most one blur object per state id. CreateAnimatorBlur creates it on first use and reuses
    /// it afterwards.
    /// </summary>
    private Dictionary<int, EodAnimatorBlur> dic_AnimatorBlur = new Dictionary<int, EodAnimatorBlur>();

    /// <summary>
    /// Gets the Animator from the model root and reuses or instantiates the blur for the new state.
    /// It then stops the blur kept for the old state and starts the new one. Nothing happens when
    /// the model root has no Animator.
    /// </summary>
    private void CreateAnimatorBlur(int state, int oldState)
    {
        Animator ani = GetComponent<EodEntityModelComponent>().ModelRoot.GetComponent<Animator>();

        if (ani != null)
        {            
            EodAnimatorBlur nowAni = null;
            EodAnimatorBlur oldAni = null;
            
            if (!dic_AnimatorBlur.ContainsKey(state))
            {
                // The prefab is only loaded and instantiated when this state has no blur yet.
                GameObject prefab = Resources.Load("GameData/Hero/AnimatorBlurProfab/AnimationBlurPrefab") as GameObject;
                GameObject AnimationBlur = GameObject.Instantiate(prefab);
                              
                nowAni = AnimationBlur.GetComponent<EodAnimatorBlur>();

                dic_AnimatorBlur[state] = nowAni;
            }
            else
            {
                nowAni = dic_AnimatorBlur[state];                
            }

            // 이전 상태 애니메이터 블러 제거
            if (dic_AnimatorBlur.ContainsKey(oldState))
            {                
                oldAni = dic_AnimatorBlur[oldState];                
                oldAni.DestroyAnimtorBlur();
            }

            // 5 is the int value of eState.Run. That state passes 0.5 to MakeMotionEffect, and
            // every other state passes 0.
            if (state == 5)
            {
                nowAni.MakeMotionEffect(ani, 0.5f);
            }
            else
            {
                nowAni.MakeMotionEffect(ani, 0.0f);
            }
        }
    }

    /// <summary>
    /// Updates AiSelfStatus for Idle and Run, stops every coroutine on this behaviour, enters the
    /// new state through stateManager, and copies it into m_eState. Stopping coroutines is what
    /// cancels a pending recovery or spawn timer: for example, a Stun countdown running when
    /// Knockdown is entered can no longer force Idle later. With bSkillEnd true, entering Idle
    /// leaves AiSelfStatus as it was.
    /// </summary>
    public void ChangeState(eState state, bool bSkillEnd = false)
    {
        switch(state)
        {
            case EodEntity.eState.Idle:
                if(!bSkillEnd)
                {
                    AiSelfStatus = eAiSelfStatus.Idle;
                }
            break;
            case EodEntity.eState.Run:        
                AiSelfStatus = eAiSelfStatus.Move;
            break;
        }        

        bool animatorblur = false;
        // Read before the state manager changes, so it holds the state being left.
        int oldState = ActiveState;

        // The blur flag is only computed for the main player, and only on a real change of state.
        if (m_bMainPlayer)
        {
            if (oldState != (int)state)
            {
                if (state == eState.Idle ||
                    state == eState.Run ||
                    state == eState.Knockdown ||
                    state == eState.Attack ||
                    state == eState.Confuse ||
                    state == eState.Fear)
                {
                    animatorblur = true;
                }
            }
        }

        // Must run before ChangeToState. The enter handler may start a recovery, spawn or idle
        // timer, and stopping coroutines afterwards would cancel that new timer.
        this.StopAllCoroutines();
        stateManager.ChangeToState((int)state);

        m_eState = state;

        if (animatorblur)
        {            
        }
    }

    /// <summary>
    /// Does nothing while the entity manager is paused or when there is no input. It only turns the
    /// transform and leaves Direction unchanged.
    /// </summary>
    public void SetRotateInputDirection()
    {
        if(EodEntityManager.Get.PauseState)
        {
            return;
        }

        if (this.HasInputDirection)
        {
            this.cachedTransform.forward = this.inputDirection;
        }
    }

    /// <summary>
    /// Applies the stored Direction to the transform, also skipped while paused. A zero direction
    /// leaves the facing as it is.
    /// </summary>
    public void RotateToDirection()
    {
        if (EodEntityManager.Get.PauseState)
        {
            return;
        }

        if( this.HasDirection )
        {
            this.cachedTransform.forward = this.direction;
        }        
    }

    /// <summary>
    /// Sets an absolute rotation without touching Direction. RemoveFirstUserMoveInfo uses it to
    /// apply the sender's final facing when a plain queued move finishes.
    /// </summary>
    public void RotateToEulerAngles(Vector3 vEulerAngles)
    {
        Quaternion quaternion = Quaternion.Euler(vEulerAngles);
        cachedTransform.rotation = quaternion;
    }

    /// <summary>
    /// The offset is flattened to the horizontal plane before normalizing, so height differences
    /// never tilt the model. When both positions coincide horizontally, Normalize gives zero and
    /// neither Direction nor the facing changes.
    /// </summary>
    public void RotateToTarget(EodEntity target)
    {
        if (target == null)
        {
            return;
        }

        Vector3 normalizedDirection = target.Position - this.Position;
        normalizedDirection.y = 0;
        normalizedDirection.Normalize();

        if (normalizedDirection != Vector3.zero)
        {
            this.Direction = normalizedDirection;
            this.cachedTransform.forward = normalizedDirection;
        }
    }

    /// <summary>
    /// Uses the same flattening as RotateToTarget. For example, from (0,0,0) toward (3,5,4) the
    /// offset becomes (3,0,4) and normalizes to (0.6,0,0.8). OnCollideProjectile uses this to face
    /// the projectile.
    /// </summary>
    public void RotateToPosition(Vector3 destPosition)
    {
        Vector3 directionToPosition = destPosition - this.Position;
        directionToPosition.y = 0;
        directionToPosition.Normalize();

        if (directionToPosition != Vector3.zero)
        {
            this.Direction = directionToPosition;
            this.cachedTransform.forward = directionToPosition;
        }
    }

    /// <summary>
    /// A positive angle turns clockwise seen from above, in Unity's left-handed axes. Direction is
    /// then resynced from the new forward vector.
    /// </summary>
    public void RotateByAxisUp(float angle)
    {
        this.cachedTransform.rotation *= Quaternion.AngleAxis(angle, Vector3.up);
        this.Direction = this.cachedTransform.forward;
    }

    /// <summary>
    /// Needs characterInfo to be assigned first, because the bag and equipped item lists are read
    /// from it.
    /// </summary>
    public void SetupItemInventory()
    {
        DoSetupItemInventory e = DoSetupItemInventory.Create();
        e.itemInfosInBag = characterInfo.ItemRack;
        e.equipItemInfos = characterInfo.EquipItems;

        this.SendEvent(e);
    }

    /// <summary>
    /// Uses the combat component's current status. Without that component, GetCombateAblility
    /// returns null and null is what gets sent.
    /// </summary>
    public void UpdateStatus()
    {
        this.UpdateStatus(this.GetCombateAblility());
    }

    /// <summary>
    /// A dead entity sends nothing.
    /// </summary>
    public void UpdateStatus(EodAbilityStatus status)
    {
        if( this.IsDead )
        {
            return;
        }        

        OnUpdateMeasuringStatus e = OnUpdateMeasuringStatus.Create();
        e.updateStatus = status;
        this.SendEvent(e);
    }

    public void OnHit(EodEntity enemy)
    {
        OnHit e = PelveBex.EvilOfDarkness.Client.Entity.OnHit.Create();
        this.SendEvent(e);
    }

    /// <summary>
    /// Built with new rather than Create, and passed straight to the combat component instead of
    /// through SendEvent, so Release is not called on it. Skipped when there is no combat
    /// component.
    /// </summary>
    private void CreateCollideProjectile(EodProjectile projectile)
    {
        OnCollideProjectile onCollideProjectile = new OnCollideProjectile();
        onCollideProjectile.projectile = projectile;

        if (transform.GetComponent<EodEntityCombatComponent>() != null)
        {
            transform.GetComponent<EodEntityCombatComponent>().OnCollideProjectile(onCollideProjectile);
        }
    }

    /// <summary>
    /// Steps in order: combat handling, then the hit effect and sound, then turning toward the
    /// projectile, then the reaction chosen by the projectile's hitType. The reaction is skipped in
    /// the MONSTER_EVENT, EXTRAHIT and DOWNLOAD in-game modes, and also when combat handling left
    /// the entity dead.
    /// </summary>
    public void OnCollideProjectile(EodProjectile projectile)
    {
        if (this.IsDead)
        {
            return;
        }

        CreateCollideProjectile(projectile);

        this.CreateHitEffect(projectile.Data.hitEffect);
        this.CreateHitSound(projectile.Data.hitSound);

        // Guardian slot grades and frozen entities keep their facing when hit.
        if (eGrade != eMonsterGrade.GuardianSlotE &&
            eGrade != eMonsterGrade.GuardianSlotC &&
            this.ActiveState != (int)EodEntity.eState.Ice)
        {
            this.RotateToPosition(projectile.Position);
        }

        bool isApplyHit = true;

        //이벤트 몬스터 피격 적용 제한
        if(EodSceneManager.Get.m_eInGameMode == eInGameMode.MONSTER_EVENT ||
            EodSceneManager.Get.m_eInGameMode == eInGameMode.EXTRAHIT ||
            EodSceneManager.Get.m_eInGameMode == eInGameMode.DOWNLOAD)
        {
            isApplyHit = false;
        }
        // Checked again because the combat component called above may have marked the entity dead.
        if (this.IsDead)
        {
            return;
        }

        // Hit
        if (isApplyHit && projectile.Data.hitType == eHitType.Progressive)
        {
            // Progressive hits never enter Hit. They equip RemaintainState for HitDuration seconds
            // and return to Idle, and Move and MoveToDestination refuse to run while that option
            // is equipped, which keeps the entity in place.
            this.GetCombateAblility().GetOptMngSum.SetEctOption(null,
                                                          EOptionBase.RemaintainState,
                                                          0.0f,
                                                          projectile.HitDuration,
                                                          true);

            this.ChangeState(eState.Idle);
        }
        else if (isApplyHit && projectile.Data.hitType == eHitType.KnockBack)
        {
            // The duration is stored before the CanHit check. ProcessHitRecovery, started on
            // entering Hit, reads it.
            this.hitRecoveryDuration = projectile.HitDuration;

            if (this.CanHit)
            {
                this.ChangeState(eState.Hit);
            }
        }
        else if (isApplyHit && projectile.Data.hitType == eHitType.KnockDown &&
                    this.eGrade != eMonsterGrade.GuardianSlotE &&
                    this.eGrade != eMonsterGrade.GuardianSlotC)
        {
            // Guardian slot grades are never knocked down. CanKnockdown is false while stunned or
            // frozen, so a knockdown cannot cut those states short.
            this.hitRecoveryDuration = projectile.HitDuration;

            if (this.CanKnockdown)
            {
                // For the local player, any running camera event is stopped before the state
                // changes.
                if (this == EodSceneManager.Get.CurrentScene.GetMyEntity() )
                {
                    EodCamera.Get.CameraEventStop();
                }

                this.ChangeState(eState.Knockdown);
            }
        }
        else if (isApplyHit && projectile.Data.hitType == eHitType.Stun)
        {
            this.hitRecoveryDuration = projectile.HitDuration;

            if (this == EodSceneManager.Get.CurrentScene.GetMyEntity() )
            {
                EodCamera.Get.CameraEventStop();
            }

            // CanStun is checked inside SetStun, not here.
            SetStun(projectile);
        }
        else if (isApplyHit && projectile.Data.hitType == eHitType.Freezing)
        {
            this.hitRecoveryDuration = projectile.HitDuration;

            if (this == EodSceneManager.Get.CurrentScene.GetMyEntity() )
            {
                EodCamera.Get.CameraEventStop();
            }

            // No duration override is passed, so SetIce takes the projectile's HitDuration. CanIce
            // is checked there.
            SetIce( projectile );
        }
    }

    /// <summary>
    /// Applies stun. While already stunned, the recovery time only grows: if the old duration is
    /// longer, it wins. For example, old 2.0 and new 1.0 keeps 2.0. Note that hitRecoveryDuration is
    /// overwritten before CanStun is checked, so a refused stun still changes the stored duration.
    /// </summary>
    public void SetStun(EodProjectile projectile, bool useOptionStun = false)
    {
        float oldHitDuration = hitRecoveryDuration;
        hitRecoveryDuration = projectile.HitDuration;

         if( this.CanStun )
        {
            if (this.ActiveState == (int)EodEntity.eState.Stun && oldHitDuration > hitRecoveryDuration)
            {
                hitRecoveryDuration = oldHitDuration;
            }

            // The effect lasts the final hitRecoveryDuration, after the keep-longer step, so it
            // matches the time ProcessStunRecovery will count down.
            EodEffect stunEffect = EodEffectManager.Get.ActivateEffect("fx_stun", this, cachedTransform, hitRecoveryDuration, true, true);

            if (stunEffect != null)
            {
                stunEffect.InitUseCheckOwnerDieRemove(true);
            }

            this.ChangeState(EodEntity.eState.Stun);
            
            if (useOptionStun)
            {
                // 옵션 스턴을 적용했으면 캐스팅 콤보 스킬이 스턴에 의해 끊어지면 안되죠ㅠ
                projectile.Data.hitType = eHitType.GeneratedHittingType;
            }
        }
    }
    /// <summary>
    /// A non-zero fHitDuration replaces the projectile's HitDuration. Unlike SetStun, the longer of
    /// the old and new value wins in any state, not only while already frozen. For example, 3.0
    /// left from a Hit and a new 1.0 freeze gives 3.0.
    /// </summary>
    public void SetIce(EodProjectile projectile, float fHitDuration = 0.0f)
    {
        float oldHitDuration = hitRecoveryDuration;

        if(fHitDuration == 0.0f)
        {
            hitRecoveryDuration = projectile.HitDuration;
        }
        else
        {
            hitRecoveryDuration = fHitDuration;
        }
        
        if (this.CanIce)
        {
            if (oldHitDuration > hitRecoveryDuration)
            {
                hitRecoveryDuration = oldHitDuration;
            }
            this.ChangeState(EodEntity.eState.Ice);
        }
    }

    /// <summary>
    /// Splash hits only play the splash effect and forward the projectile as an event. No hit
    /// sound, turning or hit reaction is applied here, unlike OnCollideProjectile.
    /// </summary>
    public void OnSplashHitBy(EodProjectile projectile)
    {
        if (this.IsDead)
        {
            return;
        }
        string effectKey = projectile.Data.splashHitEffect;

        if (!String.IsNullOrEmpty(effectKey))
        {
            EodEffectManager.Get.ActivateEffect(effectKey, this, this.cachedTransform);
        }

        OnCollideProjectile e = PelveBex.EvilOfDarkness.Client.Entity.OnCollideProjectile.Create();
        e.projectile = projectile;
        this.SendEvent(e);
    }

    /// <summary>
    /// Release runs immediately after dispatch. Listeners must not keep the event, and callers must
    /// not touch it after this returns.
    /// </summary>
    public void SendEvent(EventBase e)
    {
        this.eventManager.SendEvent(e);
        e.Release();
    }

    public void OnGameStarted()
    {
        OnGameStarted e = PelveBex.EvilOfDarkness.Client.Entity.OnGameStarted.Create();
        this.SendEvent(e);
    }

    /// <summary>
    /// Reads the answer a listener wrote into findSocketNode. It therefore dispatches and releases
    /// the event itself instead of using SendEvent, which would release it before the read.
    /// </summary>
    public Transform GetSocketTransform(string socketName)
    {
        GetSocketTransform e = PelveBex.EvilOfDarkness.Client.Entity.GetSocketTransform.Create();
        e.socketNodeKey = socketName;
        this.eventManager.SendEvent(e);
        Transform socketTransform = e.findSocketNode;
        e.Release();
        return socketTransform;
    }

    public void UseAI(bool flag, int nAutoSkillUse, bool bInGameStartingCheck = false)
    {
        UseAI e = PelveBex.EvilOfDarkness.Client.Entity.UseAI.Create();
        e.flag = flag;
        e.m_nAutoState = nAutoSkillUse;
        e.m_bInGameStartingCheck = bInGameStartingCheck;
        this.SendEvent(e);
    }

    /// <summary>
    /// Calls the player AI component directly instead of sending an event. Entities without that
    /// component ignore the call.
    /// </summary>
    public void StartUseAI(bool flag)
    {
        if (transform.GetComponent<EodEntityPlayerAIComponent>() != null)
        {
            transform.GetComponent<EodEntityPlayerAIComponent>().StartUseAI(flag);
        }
    }

    /// <summary>
    /// Only a true start switches the state. Passing false just sends the event and leaves the
    /// current state to the listeners.
    /// </summary>
    public void UseCameraEnterAI( bool start )
    {
        if( start )
        {
            ChangeState(EodEntity.eState.Cameraenterfocus);
        }

        UseCameraEnterAI e = PelveBex.EvilOfDarkness.Client.Entity.UseCameraEnterAI.Create();
        e.start = start;
        this.SendEvent(e);
    }

    public void SetCameraEnterFocus(bool start)
    {
        cameraenterfocususe = start;
    }

    /// <summary>
    /// CanIdle allows this only from Run or Cameraenterfocus. The recovery coroutines use
    /// ForceIdle, which skips that check.
    /// </summary>
    public void Idle()
    {
        if (this.CanIdle)
        {
            this.ChangeState(EodEntity.eState.Idle);
        }
    }

    public void ForceIdle(bool bSkillEnd = false)
    {
        this.ChangeState(EodEntity.eState.Idle, bSkillEnd);
    }

    public void ForceAiStop()
    {
        if (GetComponent<EodEntityBaseAIComponent>() != null)
        {
            GetComponent<EodEntityBaseAIComponent>().StopState();
        }
    }

    /// <summary>
    /// Kills the entity without waiting for the combat flow. OnEntityDieEnter raises the death
    /// events from ChangeState; they are raised here only if the Die state was not entered. The
    /// mode is set last because DieEnter resets it to NaturalDie.
    /// </summary>
    public void ForceDie()
    {
        if(IsDead)
        {
            return;
        }
        this.ChangeState(EodEntity.eState.Die);

        if (this.ActiveState != (int)EodEntity.eState.Die)
        {
            if (OnDieEnter != null)
            {
                OnDieEnter();
            }

            if (OnGuildPlayerDie != null)
            {
                OnGuildPlayerDie();
            }

            if (OnDie != null)
            {
                OnDie();
            }
        }

        eDieMode = EDieMode.ForceDie;
    }

    /// <summary>
    /// Direction movement. When RemaintainState or Stun_State is equipped, Idle is forced and the
    /// move type is left as it was. Otherwise Run is entered only when CanRun allows it, that is
    /// from Idle or Idle_b; a call made while already running only sets the move type.
    /// </summary>
    public void Move()
    {
        // 공격시 이동 불가.
        if(this.GetCombateAblility().IsEnumOptionEquip(EOptionBase.RemaintainState) || this.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Stun_State))
        {
            this.ChangeState(EodEntity.eState.Idle);
            return;
        }

        this.moveType = eMoveType.Direction;

        
        if (this.CanRun)
        {
            this.ChangeState(eState.Run);
        }
    }

    /// <summary>
    /// Path movement with an optional step aside. When pCrashCheckEntity is closer than the two
    /// sizes summed and lies ahead of or level with the planned direction, the target becomes a
    /// point one unit from the current position, turned 30 degrees away from that entity. In every
    /// case the target is stored before the CanRun check, so an entity already running takes the
    /// new target without re-entering Run.
    /// </summary>
    public void MoveToDestination(Vector3 destination, EodEntity pCrashCheckEntity = null, bool bRotateDirect = true)
    {
        // 공격시 이동 불가.
        if (this.GetCombateAblility().IsEnumOptionEquip(EOptionBase.RemaintainState) || this.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Stun_State))
        {
            this.ChangeState(EodEntity.eState.Idle);
            return;
        }
        this.moveType = eMoveType.Path;

        Vector3 crasDestinOrg = destination;
        // A destination exactly at the world origin has zero magnitude and skips the crash check.
        if (pCrashCheckEntity != null && destination.magnitude != 0)
        {
            bool isCrash = false;
            Vector3 crasDestin = destination;
            Vector3 pCrashPos = pCrashCheckEntity.Position;
            Vector3 myPosition = Position;
            crasDestin.y = 0;
            pCrashPos.y = 0;
            myPosition.y = 0;
            Vector3 crasMoveDir = crasDestin - myPosition;
            crasMoveDir.Normalize();

            Vector3 moveEntityDir = pCrashPos - myPosition;
            moveEntityDir.Normalize();

            // Horizontal distance between the two centers. For example, sizes 0.5 and 0.5 count as
            // crashing below 1.0.
            float betweenLength = (pCrashPos - myPosition).magnitude;

            if (betweenLength < (pCrashCheckEntity.Size + this.Size))
            {
                isCrash = true;
            }

            if (isCrash)
            {
                Quaternion quat;
                quat = new Quaternion();
                quat.SetLookRotation(crasMoveDir);
                // Negated yaw of the move direction. Rotating by it puts the move direction on +z,
                // so the other entity's offset can be read as ahead (z) and left or right (x).
                float center = -quat.eulerAngles.y;
                Vector3 rotateVec = Vector3.zero;
                rotateVec.y = center;
                Quaternion rotQuat = Quaternion.Euler(rotateVec);

                Vector3 movePosVec = rotQuat * moveEntityDir;
                // An entity behind the mover (negative z) leaves the destination unchanged.
                if (movePosVec.z >= 0)
                {
                    // A positive yaw turns right seen from above. An entity on the left (x < 0)
                    // therefore steers the move 30 degrees right, and one on the right steers it
                    // 30 degrees left.
                    float rotVec = 30.0f;
                    if (movePosVec.x < 0)
                    {
                        rotVec = 30.0f;
                    }
                    else if (movePosVec.x >= 0)
                    {
                        rotVec = -30.0f;
                    }

                    rotateVec.y = rotVec;
                    Quaternion dirQuat = Quaternion.Euler(rotateVec);
                    crasMoveDir = dirQuat * crasMoveDir;

                    // The new target is one unit from the current position along the turned
                    // direction, at the current height.
                    crasMoveDir = Position + crasMoveDir;
                    crasDestinOrg = crasMoveDir;
                }
            }
        }

        this.destination = crasDestinOrg;
        this.m_bRotateDirect = bRotateDirect;
        if (this.CanRun)
        {
            this.ChangeState(eState.Run);
        }
    }

    //def skill 이동전용.
    public void SkillToDestination(Vector3 destination)
    {
        // 공격시 이동 불가.
        if (this.GetCombateAblility().IsEnumOptionEquip(EOptionBase.RemaintainState) || this.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Stun_State))
        {
            this.ChangeState(EodEntity.eState.Idle);
            return;
        }

        // Unlike MoveToDestination, there is no crash check and no state change. Update_MultyMove
        // calls this, then places the entity and starts the skill itself.
        this.moveType = eMoveType.Path;
        this.destination = destination;
    }

    /// <summary>
    /// This and the other properties backed by characterInfo need CharacterInfo to be assigned
    /// first.
    /// </summary>
    public int InstanceID
    {
        get { return characterInfo.InstanceID; }
    }

    public int TypeCode
    {
        get { return characterInfo.GeneralTypeCode; }
    }

    public eClass ClassType
    {
        get { return eClasType; }
        set { eClasType = value; }
    }

    public int GuildSlotIndex
    {
        get { return guildSlotIndex; }
        set { guildSlotIndex = value; }
    }

    public EClassKind ClassKind
    {
        get { return classKind; }
        set { classKind = value; }
    }

    public eMonsterGrade MonsterGrade
    {
        get { return monsterGrade; }
        set { monsterGrade = value; }
    }

    public eSummonGrade SummonGrade
    {
        get { return summonGrade; }
        set { summonGrade = value; }
    }

    public bool AutoMode
    {
        get { return AutoState; }
        set { AutoState = value; }
    }


    public string Name
    {
        get { return characterInfo.Name; }
        set { characterInfo.Name = value; }
    }

    public int Level
    {
        get { return (int)characterInfo.Level; }
    }

    public int GuardianLevel
    {
        get { return (int)characterInfo.GuardianLevel; }
    }

    public long AccumultedExperience
    {
        get { return (long)characterInfo.Experience; }
    }

    /// <summary>
    /// Looks up the combat component on every call and returns null without it. Move, Velocity and
    /// SetMove use the result directly, so they require the component.
    /// </summary>
    public EodAbilityStatus GetCombateAblility()
    {
        if (transform != null)
        {
            if (transform.GetComponent<EodEntityCombatComponent>() != null)
            {
                return transform.GetComponent<EodEntityCombatComponent>().GetAblilityStatus();
            }
        }

        return null;
    }

    public Transform CashedTr
    {
        get { return cachedTransform; }
    }

    public Vector3 InputDirection
    {
        get { return inputDirection; }
        set { inputDirection = value; }
    }

    public Vector3 Direction
    {
        get { return direction; }
        set { direction = value; }
    }

    /// <summary>
    /// The setter ignores writes once the cached transform is destroyed or not yet cached, using
    /// Unity's object bool check.
    /// </summary>
    public Vector3 Position
    {
        get { return cachedTransform.position; }
        set
        {
            if (!cachedTransform)
            {
                return;
            }

            cachedTransform.position = value;
        }
    }

    public Quaternion Rotation
    {
        get { return cachedTransform.rotation; }
        set { cachedTransform.rotation = value; }
    }

    public Vector3 Forward
    {
        get { return cachedTransform.forward; }
    }

    public float Size
    {
        get { return size; }
        set { size = value; }
    }

    public Vector3 DamageHUDTextOffset
    {
        get { return damageHUDTextOffset; }
        set { damageHUDTextOffset = value; }
    }

    public Vector3 DamageHUDTextOffsetJitter
    {
        get { return damageHUDTextOffsetJitter; }
        set { damageHUDTextOffsetJitter = value; }
    }

    public Vector3 LifeBarOffset
    {
        get { return lifeBarUIOffset; }
        set { lifeBarUIOffset = value; }
    }

    /// <summary>
    /// Each read picks a new random offset per axis within plus or minus the jitter, so two reads
    /// differ. For example, jitter (0.3,0.2,0) allows x from -0.3 to 0.3, y from -0.2 to 0.2, and z
    /// exactly 0.
    /// </summary>
    public Vector3 DamageHUDTextPosition
    {
        get
        {
            float jitterX = UnityEngine.Random.Range(-damageHUDTextOffsetJitter.x, damageHUDTextOffsetJitter.x);
            float jitterY = UnityEngine.Random.Range(-damageHUDTextOffsetJitter.y, damageHUDTextOffsetJitter.y);
            float jitterZ = UnityEngine.Random.Range(-damageHUDTextOffsetJitter.z, damageHUDTextOffsetJitter.z);

            Vector3 jitter = new Vector3(jitterX, jitterY, jitterZ);

            return cachedTransform.position + damageHUDTextOffset + jitter;
        }
    }

    public Vector3 LifeBarUIPosition
    {
        get { return cachedTransform.position + lifeBarUIOffset; }
    }

    /// <summary>
    /// Sits 0.2 above the life bar position.
    /// </summary>
    public Vector3 UserNamePosition
    {
        get
        {
            Vector3 namePos = lifeBarUIOffset;
            namePos.y += 0.2f;
            return cachedTransform.position + namePos;
        }
    }

    /// <summary>
    /// When Direction comes from RotateToTarget or RotateToPosition its length is 1, so the speed
    /// equals MoveSpeedPerSec. For example, (0,0,1) at 3 per second gives (0,0,3).
    /// </summary>
    public Vector3 Velocity
    {
        get { return direction * GetCombateAblility().MoveSpeedPerSec; }
    }

    public bool HasDirection
    {
        get { return (direction != Vector3.zero) ? true : false; }
    }

    public bool HasInputDirection
    {
        get { return (inputDirection != Vector3.zero) ? true : false; }
    }

    public Collider ModelCollider
    {
        get { return modelCollider; }
        set { modelCollider = value; }
    }

    public Vector3 CameraFocusOffset
    {
        get { return cameraFocusOffset; }
        set { cameraFocusOffset = value; }
    }

    public float ModelHalfHeight
    {
        get { return modelhalfheight; }
        set { modelhalfheight = value; }
    }

    public Vector3 CameraFocusPosition
    {
        get { return cachedTransform.position + cameraFocusOffset; }
    }

    public Transform HitPointNode
    {
        get { return hitPointNode; }
        set { hitPointNode = value; }
    }

    public Vector3 CameraEnterPos
    {
        get { return cameraMonsterEnterPos; }
        set { cameraMonsterEnterPos = value; }
    }

    /// <summary>
    /// Falls back to the root position when no hit point node has been assigned.
    /// </summary>
    public Vector3 HitPoint
    {
        get
        {
            if( this.hitPointNode == null )
            {
                return this.cachedTransform.position;
            }

            return this.hitPointNode.position;
        }
    }

    /// <summary>
    /// Assigning pushes one OnDataLoaded event, built with new and never released, straight to each
    /// sibling component that exists. The order is action, skill, model, input, game button, then
    /// user name.
    /// </summary>
    public CharacterInfo CharacterInfo
    {
        get { return this.characterInfo; }
        set
        {
            this.characterInfo = value;

            var onClearDataTable = new OnDataLoaded();
            onClearDataTable.info = this.characterInfo;

            if (transform.GetComponent<EodEntityActionComponent>() != null)
            {
                transform.GetComponent<EodEntityActionComponent>().OnDataLoaded(onClearDataTable);
            }

            if (transform.GetComponent<EodEntitySkillComponent>() != null)
            {
                transform.GetComponent<EodEntitySkillComponent>().OnDataLoaded(onClearDataTable);
            }

            if (transform.GetComponent<EodEntityModelComponent>() != null)
            {
                transform.GetComponent<EodEntityModelComponent>().OnDataLoaded(onClearDataTable);
            }

            if (transform.GetComponent<EodEntityInputComponent>() != null)
            {
                transform.GetComponent<EodEntityInputComponent>().OnDataLoaded(onClearDataTable);
            }

            if (transform.GetComponent<EodEntityGameButtonComponent>() != null)
            {
                transform.GetComponent<EodEntityGameButtonComponent>().OnDataLoaded(onClearDataTable);
            }

            if (transform.GetComponent<EodEntityUserName>() != null)
            {
                EodEntityUserName nameComponent = transform.GetComponent<EodEntityUserName>();

                // The name component is force-enabled in occupation and transcendence modes, and
                // in the DOWNLOAD and EVENT_EXTREME in-game modes. In any other mode it only
                // receives the data if it was already enabled.
                if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode ||
                    EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
                {
                    nameComponent.enabled = true;
                    if (nameComponent != null && nameComponent.enabled)
                    {                        
                        nameComponent.OnDataLoaded(onClearDataTable);
                    }
                }
                else
                {
                    if (EodSceneManager.Get.m_eInGameMode == eInGameMode.DOWNLOAD ||
                        EodSceneManager.Get.m_eInGameMode == eInGameMode.EVENT_EXTREME)
                    {
                        nameComponent.enabled = true;
                    }

                    if (nameComponent != null && nameComponent.enabled)
                    {                        
                        nameComponent.OnDataLoaded(onClearDataTable);
                    }
                }
            }
        }
    }


    public EventManager EventManager
    {
        get { return this.eventManager; }
    }

    public eForce ForceType
    {
        get { return forceType;  }
        set { forceType = value;  }
    }

    /// <summary>
    /// Raw int from the state manager; compare it with (int)eState values.
    /// </summary>
    public int ActiveState
    {
        get { return this.stateManager.ActiveState; }
    }

    public eState PrevState
    {
        get { return (eState)(this.stateManager.PrevState); }
    }

    public Vector3 Destination
    {
        get { return destination; }
    }

    public eMoveType MoveType
    {
        get { return moveType; }
        set { moveType = value; }
    }

    /// <summary>
    /// An entity with no combat component, or no transform, counts as dead, so OnCollideProjectile,
    /// UpdateStatus and the move queue ignore it. The setter writes to the combat component and
    /// does nothing without one.
    /// </summary>
    public bool IsDead
    {
        get
        {
            if (this.transform != null)
            {
                if (this.transform.GetComponent<EodEntityCombatComponent>() != null)
                {
                    bool deadState = this.transform.GetComponent<EodEntityCombatComponent>().IsDeadState;
                    return deadState;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }
        set
        {
            if (this.transform != null)
            {
                if (this.transform.GetComponent<EodEntityCombatComponent>() != null)
                {
                    this.transform.GetComponent<EodEntityCombatComponent>().IsDeadState = value;

                    if (this.transform.GetComponent<EodEntityCombatComponent>().IsDeadState)
                    {
                    }
                }
            }
        }
    }

    public float HitRecoveryDuration
    {
        get { return this.hitRecoveryDuration; }
    }

    /// <summary>
    /// Run can start only from Idle or Idle_b. Every other state refuses, including unlisted ones
    /// such as Win or Fear.
    /// </summary>
    public bool CanRun
    {
        get
        {
            var state = (eState)this.stateManager.ActiveState;

            switch (state)
            {
                case eState.Idle: return true;
                case eState.Idle_b: return true;
                case eState.Cameraenterfocus: return false;
                case eState.Run: return false;
                case eState.Attack: return false;
                case eState.Spawn: return false;
                case eState.Hit: return false;
                case eState.Die: return false;
                case eState.Knockdown: return false;
                case eState.Ice: return false;
                case eState.Stun: return false;
            }

            return false;
        }
    }

    /// <summary>
    /// Idle is reached voluntarily only from Run or Cameraenterfocus. Every other state needs
    /// ForceIdle.
    /// </summary>
    public bool CanIdle
    {
        get {
            var state = (eState)this.stateManager.ActiveState;

            switch( state )
            {
                case eState.Idle: return false;
                case eState.Idle_b: return false;
                case eState.Cameraenterfocus: return true;
                case eState.Run: return true;
                case eState.Attack: return false;
                case eState.Spawn: return false;
                case eState.Hit: return false;
                case eState.Die: return false;
                case eState.Knockdown: return false;
                case eState.Ice: return false;
                case eState.Stun: return false;
            }

            return false;
        }
    }

     /// <summary>
     /// The result starts as true, so any state the switch does not list, such as Idle_b, Win or
     /// Fear, allows attacking. Among the listed states only Idle and Run allow it.
     /// </summary>
     public bool CanAttack
    {
        get {
            var state = (eState)this.stateManager.ActiveState;

            bool returnBool = true;

            switch( state )
            {
                case eState.Idle: returnBool = true;  break;
                case eState.Cameraenterfocus: returnBool = false; break;
                case eState.Run: returnBool = true; break;
                case eState.Attack: returnBool = false; break;
                case eState.Spawn: returnBool = false; break;
                case eState.Hit: returnBool = false; break;
                case eState.Die: returnBool = false; break;
                case eState.Knockdown: returnBool = false; break;
                case eState.Ice: returnBool = false; break;
                case eState.Stun: returnBool = false; break;
            }

            return returnBool;
        }
    }

    /// <summary>
    /// A KnockBack can interrupt Hit, Knockdown, Stun and Ice as well as Idle, Run and Attack.
    /// Spawn, Cameraenterfocus, Die and unlisted states refuse it.
    /// </summary>
    public bool CanHit
    {
        get {
            var state = (eState)this.stateManager.ActiveState;

            switch( state )
            {
                case eState.Idle: return true;
                case eState.Cameraenterfocus: return false;
                case eState.Run: return true;
                case eState.Attack: return true;
                case eState.Spawn: return false;
                case eState.Hit: return true;
                case eState.Die: return false;
                case eState.Knockdown: return true;
                case eState.Stun: return true;
                case eState.Ice: return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Same as CanHit, except that Stun and Ice also refuse.
    /// </summary>
    public bool CanKnockdown
    {
        get {
            var state = (eState)this.stateManager.ActiveState;

            switch( state )
            {
                case eState.Idle: return true;
                case eState.Cameraenterfocus: return false;
                case eState.Run: return true;
                case eState.Attack: return true;
                case eState.Spawn: return false;
                case eState.Hit: return true;
                case eState.Die: return false;
                case eState.Knockdown: return true;
                case eState.Stun: return false;
                case eState.Ice: return false;
            }

            return false;
        }
    }

    /// <summary>
    /// Ice is not listed, so a frozen entity cannot be stunned, and neither can a knocked-down one.
    /// </summary>
    public bool CanStun
    {
        get
        {
            var state = (eState)this.stateManager.ActiveState;

            switch( state )
            {
                case eState.Idle: return true;
                case eState.Cameraenterfocus: return false;
                case eState.Run: return true;
                case eState.Attack: return true;
                case eState.Spawn: return false;
                case eState.Hit: return true;
                case eState.Die: return false;
                case eState.Knockdown: return false;
                case eState.Stun: return true;
            }

            return false;
        }
    }

    /// <summary>
    /// A frozen entity can be frozen again; SetIce then keeps the longer of the two durations.
    /// </summary>
    public bool CanIce
    {
        get
        {
            var state = (eState)this.stateManager.ActiveState;

            switch( state )
            {
                case eState.Idle: return true;
                case eState.Cameraenterfocus: return false;
                case eState.Run: return true;
                case eState.Attack: return true;
                case eState.Spawn: return false;
                case eState.Hit: return true;
                case eState.Die: return false;
                case eState.Knockdown: return false;
                case eState.Stun: return true;
                case eState.Ice: return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Caches the transform and builds the state machine and event manager, so anything that
    /// touches state or events must run after this. Twelve states get handlers here; Fear, Confuse,
    /// Stelath and Live get none.
    /// </summary>
    protected virtual void Awake()
    {
        this.cachedTransform = transform;
        _EntityKey = 0;
        this.stateManager = new FiniteStateManager(true);

        stateManager.AddState((int)eState.Spawn, OnEntitySpawnEnter, OnEntitySpawnUpdate, OnEntitySpawnLeave);
        stateManager.AddState((int)eState.Idle, OnEntityIdleEnter, OnEntityIdleUpdate, OnEntityIdleLeave);
        stateManager.AddState((int)eState.Idle_b, OnEntityIdle_bEnter, OnEntityIdle_bUpdate, OnEntityIdle_bLeave);
        stateManager.AddState((int)eState.Win, OnEntityWinEnter, OnEntityWinUpdate, OnEntityWinLeave);
        stateManager.AddState((int)eState.Cameraenterfocus, OnEntityCameraFocusEnter, OnEntityCameraFocusUpdate, OnEntityCameraFocusLeave);
        stateManager.AddState((int)eState.Run, OnEntityRunEnter, OnEntityRunUpdate, OnEntityRunLeave);
        stateManager.AddState((int)eState.Attack, OnEntityAttackEnter, OnEntityAttackUpdate, OnEntityAttackLeave);
        stateManager.AddState((int)eState.Hit, OnEntityHitEnter, OnEntityHitUpdate, OnEntityHitLeave);
        stateManager.AddState((int)eState.Die, OnEntityDieEnter, OnEntityDieUpdate, OnEntityDieLeave);
        stateManager.AddState((int)eState.Knockdown, OnEntityKnockdownEnter, OnEntityKnockdownUpdate, OnEntityKnockdownLeave);
        stateManager.AddState((int)eState.Stun, OnEntityStunEnter, OnEntityStunUpdate, OnEntityStunLeave);
        stateManager.AddState((int)eState.Ice, OnEntityIceEnter, OnEntityIceUpdate, OnEntityIceLeave);
        eventManager = new EventManager();
    }

    /// <summary>
    /// Clears the network move queue, so packets queued before Start are dropped.
    /// </summary>
    protected virtual void Start()
    {
        m_lstUserMove.Clear();
    }

    /// <summary>
    /// Network move queue. InitUserMovePacket clears it before each add, so it holds at most one
    /// entry, and Update_MultyMove consumes entry 0.
    /// </summary>
    public List<CUserMovePath> m_lstUserMove = new List<CUserMovePath>();
    /// <summary>
    /// Servant life values by index, overwritten per index. GetServantLife returns 0 for an unknown
    /// index.
    /// </summary>
    private Dictionary<int, float> m_dicServantLife = new Dictionary<int, float>();
    private int m_NetUserLastServantKey = -1;

    public void AddNetServantLife(int nIndex, float fLife)
    {
        m_dicServantLife[nIndex] = fLife;
    }

    public bool IsNetServantLife(int nIndex)
    {
        if (m_dicServantLife.ContainsKey(nIndex))
        {
            return true;
        }

        return false;
    }

    public float GetServantLife(int nIndex)
    {
        if (m_dicServantLife.ContainsKey(nIndex))
        {
            return m_dicServantLife[nIndex];
        }

        return 0f;
    }

    /// <summary>
    /// Returns keys 0, 1, up to 99 and then starts over. For example, with the counter at 99 it
    /// returns 99 and resets the counter to 0.
    /// </summary>
    public int GetBombbitKey()
    {
        int nBombbitKey = m_nBombbitKeyMaker;
        m_nBombbitKeyMaker++;

        if (nBombbitKey >= 99)
        {
            m_nBombbitKeyMaker = 0;
        }

        return nBombbitKey;
    }

    public Dictionary<int, EodBombbitEntity> m_dicBombitEntity = new Dictionary<int, EodBombbitEntity>();

    /// <summary>
    /// A duplicate key is ignored, so the first entity registered under a key stays.
    /// </summary>
    public void AddBombbitEntity(int nKey, EodBombbitEntity pBombbitEntity)
    {
        if (!m_dicBombitEntity.ContainsKey(nKey))
        {
            m_dicBombitEntity[nKey] = pBombbitEntity;
        }
    }

    public void RemoveBombbitEntity(int nKey)
    {
        if (!m_dicBombitEntity.ContainsKey(nKey))
        {
            return;
        }
        
        m_dicBombitEntity.Remove(nKey);
    }

    /// <summary>
    /// Releases each entity's effect while iterating the dictionary. Removal happens afterwards
    /// from a copied list, because a Dictionary cannot be modified during foreach. The final Clear
    /// also drops entries whose m_nEntityKey differs from their dictionary key.
    /// </summary>
    public void RemoveAllBombbitEntity()
    {
        List<EodBombbitEntity> lstpBombbitEntity = new List<EodBombbitEntity>();

        foreach(EodBombbitEntity pBombbitEntity in m_dicBombitEntity.Values)
        {
            EodEffect pNetEffect = pBombbitEntity.transform.GetComponent<EodEffect>();
            if (pNetEffect != null)
            {
                EodEffectManager.Get.Release(pNetEffect);
            }

            lstpBombbitEntity.Add(pBombbitEntity);
        }

        foreach(EodBombbitEntity pBombbitEntity in lstpBombbitEntity)
        {
            RemoveBombbitEntity(pBombbitEntity.m_nEntityKey);
        }

        lstpBombbitEntity.Clear();

        m_dicBombitEntity.Clear();
    }

    /// <summary>
    /// Only toggles the effect objects. Entities without an EodEffect stay as they are.
    /// </summary>
    public void ActivateBombbit(bool bActive)
    {
        foreach(EodBombbitEntity pBombbitEntity in m_dicBombitEntity.Values)
        {
            EodEffect pNetEffect = pBombbitEntity.transform.GetComponent<EodEffect>();
            if (pNetEffect != null)
            {
                pNetEffect.gameObject.SetActive(bActive);
            }
        }
    }

    /// <summary>
    /// Releases the network effect and clears the reference, so a second call does nothing.
    /// </summary>
    public void CelarEffect()
    {
        if (m_pNetEffect != null)
        {
            EodEffectManager.Get.Release(m_pNetEffect);
            m_pNetEffect = null;
        }
    }

    public int m_pOwnerPlayerEntityKey = -1;
    public EodBombbitEntity GetBombbitEntity(int nKey)
    {
        if(!m_dicBombitEntity.ContainsKey(nKey))
        {
            return null;
        }

        return m_dicBombitEntity[nKey];
    }
    

    /// <summary>
    /// Decides which entities this client drives in the non-player area of transcendence mode. The
    /// party master drives its own entity and monsters but not other players; a guest drives only
    /// its own entity. Every other network mode drives everything. A transcendence scene outside
    /// the non-player area, and other class kinds on the master, leave the flag as it was.
    /// </summary>
    public void InitUpdateAblePlayer()
    {            
        if(EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
        {                            
            if(EodSceneManager.Get.CurrentScene.SceneType == Type.NonPlayerArea)
            {                
                if(EodPartyClientManager.Get.PartyMaster)
                {                    
                    if(this == EodSceneManager.Get.CurrentScene.GetMyEntity())
                        m_bUpdateAblePlayer = true;
                    else if (this.ClassKind == EClassKind.Monster)
                        m_bUpdateAblePlayer = true;
                    else if (this.ClassKind == EClassKind.Player)
                        m_bUpdateAblePlayer = false;
                }
                else
                {                    
                    if (this == EodSceneManager.Get.CurrentScene.GetMyEntity())
                        m_bUpdateAblePlayer = true;
                    else
                        m_bUpdateAblePlayer = false;
                }
            }        
        }
        else
        {
            m_bUpdateAblePlayer = true;
        }
    }

    /// <summary>
    /// Queues a network move and replaces any pending one. Dead entities ignore it. A packet whose
    /// index is below the pending move's index is dropped, while -1 always passes. Speeds are
    /// scaled by the gap to the pending target: over 1.8 gives 1.3, over 1.6 gives 1.2, over 1.4
    /// gives 1.1, otherwise 1. For example, a gap of 1.7 with speed 4 stores 4.8.
    /// </summary>
    public void InitUserMovePacket(int nIndex, Vector3 vPos, Vector3 vRotate, float fSpeed, float fAtkSpeedRatio, int nActCode, float fMoveSpeedRatio = 1f, bool bDirectMove = true)
    {
        if (IsDead)
        {
            return;
        }

        CUserMovePath pNewMove = new CUserMovePath();
        pNewMove.m_bStarted = false;
        pNewMove.m_nIndex = nIndex;
        pNewMove.m_vNextMove = vPos;
        pNewMove.m_vLastRotate = vRotate;
        pNewMove.m_nSkillCode = nActCode;
        pNewMove.m_bDirectMove = bDirectMove;

        m_fMultyMoveIndexCheckTick = 0f;

        float fCatchUpRatio = 1f;

        if (m_lstUserMove.Count > 0)
        {
            CUserMovePath pLastMove = m_lstUserMove[m_lstUserMove.Count - 1];
            if (nIndex != -1 && nIndex < pLastMove.m_nIndex)
            {
                return;
            }

            // 남은 거리가 멀수록 더 빨리 따라잡는다.
            float fGap = (pNewMove.m_vNextMove - pLastMove.m_vNextMove).magnitude;
            if (fGap > 1.8f)
            {
                fCatchUpRatio = 1.3f;
            }
            else if (fGap > 1.6f)
            {
                fCatchUpRatio = 1.2f;
            }
            else if (fGap > 1.4f)
            {
                fCatchUpRatio = 1.1f;
            }

            // Only the newest move is kept; the old move's target only sizes the catch-up ratio.
            m_lstUserMove.Clear();
        }

        pNewMove.m_fSpeed = fSpeed * fCatchUpRatio;
        pNewMove.m_fAttackSpeedRatio = fAtkSpeedRatio * fCatchUpRatio;
        pNewMove.m_fMoveSpeedRatio = fMoveSpeedRatio * fCatchUpRatio;

        pNewMove.Init();
        m_lstUserMove.Add(pNewMove);
    }

    /// <summary>
    /// Reuses the cached marker. The flag passed to the manager is false for players and true for
    /// every other class kind.
    /// </summary>
    public EodHUDNavy Create2dNavy()
    {
        if (m_Hud2dNavy == null)
        {
            if (this.ClassKind == EClassKind.Player)
            {
                m_Hud2dNavy = EodHUDHP2dNavyManager.Get.Get2dNavy(false);
            }
            else
            {
                m_Hud2dNavy = EodHUDHP2dNavyManager.Get.Get2dNavy(true);
            }
        }

        return m_Hud2dNavy;
    }

    /// <summary>
    /// Releases the HUD marker, then the attached, bombbit and network effects, then unregisters
    /// the entity before Destroy. Unity destroys the GameObject only at the end of the frame, while
    /// unregistering takes effect at once.
    /// </summary>
    public void ReleaseEntity()
    {
        if (m_Hud2dNavy != null)
        {
            m_Hud2dNavy.Release();
            m_Hud2dNavy = null;
        }

        RemoveAttatchEffect();
        EodEntityManager.Get.Unregister(this);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Attached effects are released on both activation and deactivation, so reactivating does not
    /// bring them back.
    /// </summary>
    public void ActivateServant(bool bActive)
    {
        if (m_Hud2dNavy != null)
        {
            m_Hud2dNavy.gameObject.SetActive(bActive);
        }

        RemoveAttatchEffect();
        this.gameObject.SetActive(bActive);
    }

    /// <summary>
    /// Any effect already stored under the same id is replaced in the dictionary. A null effect is
    /// stored too, but is not activated.
    /// </summary>
    public void AttatchEffect(int nID, EodEffect pEffect)
    {
        m_DicAttatchEffet[nID] = pEffect;

        if (pEffect == null)
        {
            return;
        }

        pEffect.ActivateEffect();
    }

    /// <summary>
    /// Also clears bombbit entities and the network effect, which makes it the common cleanup for
    /// ReleaseEntity and ActivateServant.
    /// </summary>
    public void RemoveAttatchEffect()
    {
        foreach (EodEffect pEffect in m_DicAttatchEffet.Values)
        {
            EodEffectManager.Get.Release(pEffect);
        }
        m_DicAttatchEffet.Clear();

        RemoveAllBombbitEntity();
        CelarEffect();
    }

    public void SetLobbyPlayerIndex(int nIndex)
    {
        _LobbyPlayerIndex = nIndex;
    }

    public int GetLobbyPlayerIndex()
    {
        return _LobbyPlayerIndex;
    }

    /// <summary>
    /// Also shows or hides the name label registered under _UseNameID.
    /// </summary>
    public void SetLobbyPlayerActive(bool bActive)
    {
        _IsActive = bActive;
        EodUserNameManager.Get.Visible(bActive, _UseNameID);
    }

    public bool GetLobbyPlayerActive()
    {
        return _IsActive;
    }

    public void SetCameraEnterFocus()
    {
        cameraenterfocususe = true;
    }

    public void ActivateLobbySpawn(eState firstState)
    {
        EodEntityManager.Get.LobbyActivePlayer(this);
        this.ChangeState(firstState);
    }

    public void ActivateChannelChangeSpawn()
    {
        EodEntityManager.Get.LobbyActivePlayer(this);
        this.ChangeState(eState.Idle);
    }

    /// <summary>
    /// Attaches the HUD marker, registers with the entity manager and enters firstState. RemoveData
    /// enters firstState without registering.
    /// </summary>
    public void ActivateEntityState(eState firstState)
    {
        EodHUDNavy pNavy = Create2dNavy();
        if (pNavy != null)
        {
            pNavy.Activate2dNavy(this);
        }

        ActivateEntity(firstState, true);
    }

    public void RemoveData(eState firstState)
    {
        ActivateEntity(firstState, false);
    }

    public void ActivateEntity(eState firstState, bool shouldRegister)
    {
        if (shouldRegister)
        {
            EodEntityManager.Get.RegisterEntity(this);
        }

        this.ChangeState(firstState);
    }

    /// <summary>
    /// Finishes the front queued move. A dead entity drops the whole queue. A plain move returns to
    /// Idle unless the entity is attacking, and takes the sender's final rotation. A skill move
    /// (bSkill) keeps its state and facing.
    /// </summary>
    private void RemoveFirstUserMoveInfo(CUserMovePath pFirstMove, bool bSkill = false)
    {
        if(pFirstMove == null)
        {            
            return;
        }

        m_fMultyMoveIndexCheckTick = 0f;

        if(IsDead)
        {
            m_lstUserMove.Clear();
            return;
        }
        
        if(!bSkill)
        {                        
            eState nState = (eState)stateManager.ActiveState;                                
            if(nState != eState.Attack)
                ChangeState(eState.Idle);                        
            
            this.RotateToEulerAngles(pFirstMove.m_vLastRotate);
        }
        
        m_fMultyMoveIndexCheckTick = 0f;
        m_lstUserMove.Remove(pFirstMove);        
    }

    /// <summary>
    /// Copies the packet's speed into the combat status before moving. Transcendence mode also
    /// applies the attack and move ratios. Transcendence and occupation modes refresh the animation
    /// component with the updated status. The move itself uses no crash check and the packet's
    /// rotate flag.
    /// </summary>
    private void SetMove(CUserMovePath pFirstMove)
    {
        if(IsDead)
        {
            m_lstUserMove.Clear();
            return;
        }

        this.GetCombateAblility().MoveSpeedPerSec = pFirstMove.m_fSpeed;
        if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
        {
            this.GetCombateAblility().NetAttackRatio = pFirstMove.m_fAttackSpeedRatio;
            this.GetCombateAblility().NetMoveSpeedRatio = pFirstMove.m_fMoveSpeedRatio;

            if (this.GetComponent<EodEntityAnimationComponent>() != null)
            {
                this.GetComponent<EodEntityAnimationComponent>().RefreshStatus(GetCombateAblility());
            }            
        }
        else if(EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode)
        {
            if (this.GetComponent<EodEntityAnimationComponent>() != null)
            {
                this.GetComponent<EodEntityAnimationComponent>().RefreshStatus(GetCombateAblility());
            }   
        }

        MoveToDestination(pFirstMove.m_vNextMove, null, pFirstMove.m_bDirectMove);
    }
    
    /// <summary>
    /// Handles one queued move per frame. On first sight, a plain move (skill code 0) runs toward
    /// its target, while a skill move sets the Path target, applies the ratios, jumps to the target
    /// and starts the skill. On later frames the move is reissued when IsUpdateMoveTick allows,
    /// finished within 0.2 units of the target, and otherwise snapped to the target after 0.25
    /// seconds.
    /// </summary>
    private void Update_MultyMove()
    {
        int nMoveCount = m_lstUserMove.Count;
        if(nMoveCount <= 0)
        {
            return;
        }

        CUserMovePath pFirstMove = m_lstUserMove[0];
        if(!pFirstMove.m_bStarted)
        {           
            m_nMultyMoveNowIndex = pFirstMove.m_nIndex;

            if (pFirstMove.m_nSkillCode == 0)
            {                
                pFirstMove.m_bStarted = true;
                SetMove(pFirstMove);
            }
            else
            {
                eState nState = (eState)stateManager.ActiveState;

                pFirstMove.m_bStarted = true;
                SkillToDestination(pFirstMove.m_vNextMove);
                                    
                GetCombateAblility().NetAttackRatio = pFirstMove.m_fAttackSpeedRatio;
                GetCombateAblility().NetMoveSpeedRatio = pFirstMove.m_fMoveSpeedRatio;

                if (this.GetComponent<EodEntityAnimationComponent>() != null)
                {
                    this.GetComponent<EodEntityAnimationComponent>().RefreshStatus(GetCombateAblility());
                }                    
                
                if (!IsDead)
                {
                    // Skill moves jump straight to the target. Requires the skill component.
                    Position = pFirstMove.m_vNextMove;
                    this.GetComponent<EodEntitySkillComponent>().SetPlaySkill(pFirstMove.m_nSkillCode, pFirstMove.m_fAttackSpeedRatio, pFirstMove.m_vLastRotate);
                }
                else
                {
                    RemoveFirstUserMoveInfo(pFirstMove, false);
                }
            }
        }
        else
        {
            if (pFirstMove.IsUpdateMoveTick())
            {
                SetMove(pFirstMove);
            }

            float fTempDis = (pFirstMove.m_vNextMove - Position).magnitude;
            // 0.2 units counts as arrived. A skill move keeps its state and facing when removed.
            if(fTempDis <= 0.2f)
            {
                if(pFirstMove.m_nSkillCode != 0)
                {
                    RemoveFirstUserMoveInfo(pFirstMove, true);
                }
                else
                {                    
                    RemoveFirstUserMoveInfo(pFirstMove);
                }
            }
            else
            {
                // Moves with index -1 are never snapped, because the snap needs a real index. For
                // example, 0.25 seconds at 60 frames per second is about 15 frames.
                if(m_nMultyMoveNowIndex != -1)
                {
                    if(m_nMultyMoveNowIndex == pFirstMove.m_nIndex)
                    {
                        m_fMultyMoveIndexCheckTick += Time.deltaTime;
                        if(m_fMultyMoveIndexCheckTick >= 0.25f)
                        {
                            Position = pFirstMove.m_vNextMove;
                            RemoveFirstUserMoveInfo(pFirstMove);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Last zone side UpdateOccupation saw. Comparing against it limits occupation commands to
    /// entering and leaving.
    /// </summary>
    public E_TeamZone m_ePvPZoneState = E_TeamZone.eNoneZone;

    /// <summary>
    /// Runs only for the main player in occupation mode, while occupation play is active and the
    /// stage is not cleared. During eGamePlaying it makes three passes. First it counts nearby
    /// members of each side standing where GetTezmZone returns 0 and shows them on the gauge. Then
    /// it sends state 1 or 2 when this player enters or leaves that zone. Finally it counts all
    /// players of each side in the zone to set the gauge state.
    /// </summary>
    private void UpdateOccupation()
    {
        if (EodSceneManager.Get.NetworkGameMode != ENetworkGameMode.eOccupationMode)
        {
            return;
        }

        if (!m_bMainPlayer)
        {
            return;
        }

        if (EodSceneManager.Get.CurrentScene.GetOccupationPlayState() == E_OccupationPlayState.eNone)
        {
            return;
        }
        
        if(EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eCleared)
        {
            return;
        }

        if (EodSceneManager.Get.CurrentScene.GetOccupationPlayState() == E_OccupationPlayState.eGamePlaying)
        {
            EodEntity.eForce otherForce = EodEntity.eForce.None;

            // Every force except Blue takes Blue as the other side, so a player with force None is
            // compared against Blue.
            if(this.ForceType == EodEntity.eForce.Blue)
            {
                otherForce = EodEntity.eForce.Red;
            }
            else
            {
                otherForce = EodEntity.eForce.Blue;
            }

            int nMyTeamCount = 0;
          
            List<EodEntity> lstNearMyTeamEntity = EodEntityManager.Get.GetNearestTeamList(this.ForceType);
            foreach (EodEntity pEntity in lstNearMyTeamEntity)
            {
                if(EodSceneManager.Get.CurrentScene.GetMap().GetTezmZone(pEntity.Position) == 0)
                {
                    nMyTeamCount++;
                }
            }

            int nOtherTeamCount = 0;
            List<EodEntity> lstNearOtherTeamEntity = EodEntityManager.Get.GetNearestTeamList(otherForce);
            foreach (EodEntity pEntity in lstNearOtherTeamEntity)
            {
                if (EodSceneManager.Get.CurrentScene.GetMap().GetTezmZone(pEntity.Position) == 0)
                {
                    nOtherTeamCount++;
                }
            }

            EodUIOccupationGage pGage = EodUIManager.Get.GetUIUnit("OccupationGage") as EodUIOccupationGage;
            if (pGage != null)
            {
                // The gauge has blue and red slots, so the counts are placed according to this
                // player's force.
                if(this.ForceType == EodEntity.eForce.Blue)
                {
                    pGage.SetPvPZoneBlueTeamCount(nMyTeamCount);
                    pGage.SetPvPZoneRedTeamCount(nOtherTeamCount);
                }
                else
                {
                    pGage.SetPvPZoneRedTeamCount(nMyTeamCount);
                    pGage.SetPvPZoneBlueTeamCount(nOtherTeamCount);
                }                
            }
        }        

        if (EodSceneManager.Get.CurrentScene.GetOccupationPlayState() == E_OccupationPlayState.eGamePlaying)
        {
            if(!this.IsDead)
            {
                // Only transitions send a command: 1 on entering the zone and 2 on leaving it.
                // Staying inside or outside sends nothing, and a dead player keeps its last zone
                // state.
                if (EodSceneManager.Get.CurrentScene.GetMap().GetTezmZone(this.Position) == 0)
                {
                    if (this.m_ePvPZoneState != E_TeamZone.ePvPZone)
                    {
                        EodOccupationManager.Get.CmdOccupationState(1);
                    }

                    this.m_ePvPZoneState = E_TeamZone.ePvPZone;
                }
                else
                {
                    if (this.m_ePvPZoneState != E_TeamZone.eNoneZone)
                    {
                        EodOccupationManager.Get.CmdOccupationState(2);
                    }

                    this.m_ePvPZoneState = E_TeamZone.eNoneZone;
                }
            }            
        }

        if (EodSceneManager.Get.CurrentScene.GetOccupationPlayState() == E_OccupationPlayState.eGamePlaying)
        {
            EodEntity.eForce myTeam = EodEntity.eForce.None;
            EodEntity.eForce otherTeam = EodEntity.eForce.None;

            myTeam = this.ForceType;

            if (myTeam == eForce.Blue)
            {
                otherTeam = eForce.Red;
            }
            else
            {
                otherTeam = eForce.Blue;
            }

            int nMyTeamCount = 0;
            List<EodEntity> lstNearMyTeamEntity = EodEntityManager.Get.GetListTeamEntity(myTeam, EClassKind.Player);
            foreach (EodEntity pEntity in lstNearMyTeamEntity)
            {
                if (EodSceneManager.Get.CurrentScene.GetMap().GetTezmZone(pEntity.Position) == 0)
                {
                    nMyTeamCount++;
                }
            }

            int nOtherTeamCount = 0;
            List<EodEntity> lstNearOtherTeamEntity = EodEntityManager.Get.GetListTeamEntity(otherTeam, EClassKind.Player);
            foreach (EodEntity pEntity in lstNearOtherTeamEntity)
            {
                if (EodSceneManager.Get.CurrentScene.GetMap().GetTezmZone(pEntity.Position) == 0)
                {
                    nOtherTeamCount++;
                }
            }

            // For example, 2 own and 0 other gives 1; 2 and 3 gives 2; 0 and 0 gives 0; 0 own and
            // 3 other also stays 0, because no branch matches.
            int nOccupationState = 0; // 어느팀도 없는경우
            if (nMyTeamCount > 0 && nOtherTeamCount <= 0)
            {
                nOccupationState = 1;
            }
            else if (nMyTeamCount > 0 && nOtherTeamCount > 0)
            {
                nOccupationState = 2;
            }
            else if (nMyTeamCount == 0 && nOtherTeamCount == 0)
            {
                nOccupationState = 0;
            }
            

            EodUIOccupationGage pGage = EodUIManager.Get.GetUIUnit("OccupationGage") as EodUIOccupationGage;
            if(pGage != null)
            {
                pGage.SetOccupationStateMake(nOccupationState); 
            }
        }
    }

    /// <summary>
    /// Per frame, in order: occupation counts, the queued network move, the dead flag, the state
    /// update, the HUD marker, then the tutorial checks. The queued move is applied before
    /// stateManager.Update runs the active state's update handler.
    /// </summary>
    protected virtual void Update()
    {
        UpdateOccupation();

        Update_MultyMove();

        if (IsDead)
        {
            m_bDead = true;
        }

        this.stateManager.Update();

        if (m_Hud2dNavy != null)
        {
            m_Hud2dNavy.UpdateNavy();
        }

        // While the movement tutorial is on, each frame looks for an enemy within
        // m_fCheckMonsterLength and ends the step once one is found. The first and fourth steps
        // then freeze the game with timeScale 0 and pause the entity manager.
        if (m_bMoveTutorialStart)
        {
            switch (EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType)
            {
                case eTutorialGroutType.eFirstMonsterMove:

                    EodEntity pSkillTarget = EodEntityManager.Get.GetNearestEnemyCheckLength(this, m_fCheckMonsterLength);
                    if (pSkillTarget != null)
                    {
                        EodSceneManager.Get.AutoButtonUseState = true;

                        SetMoveTutorial(false);

                        EodTutorialManager.Get.EndInGameTutorial();
                        EodTutorialManager.Get.SetFirstSkillTargetTutorial(true);
                        Time.timeScale = 0f;
                        EodEntityManager.Get.PauseState = true;
                    }

                    break;

                case eTutorialGroutType.eSencondMonsterMove:
                case eTutorialGroutType.eThirdMonsterMove:

                    EodEntity pSkillTarget2 = EodEntityManager.Get.GetNearestEnemyCheckLength(this, m_fCheckMonsterLength);
                    if (pSkillTarget2 != null)
                    {
                        // Counts enemies within 20 units as the clear target. The tutorial step
                        // ends only when there is at least one, but movement checking stops either
                        // way.
                        List<EodEntity> horderkingzombiles = EodEntityManager.Get.GetMyPositionAroundEnemyList(this.ForceType, Position, 20f);
                        if (horderkingzombiles.Count > 0)
                        {
                            EodTutorialManager.Get.m_nClearMonsterCount = horderkingzombiles.Count;
                            EodTutorialManager.Get.EndInGameTutorial();
                        }
                        SetMoveTutorial(false);
                    }

                    break;

                case eTutorialGroutType.eFourdMonsterMove:

                    EodEntity pSkillTarget3 = EodEntityManager.Get.GetNearestEnemyCheckLength(this, m_fCheckMonsterLength);
                    if (pSkillTarget3 != null)
                    {
                        Time.timeScale = 0f;
                        EodEntityManager.Get.PauseState = true;
                        SetMoveTutorial(false);
                        EodTutorialManager.Get.EndInGameTutorial();
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// The spawn timer started here is what eventually leaves Spawn. Any ChangeState during
    /// spawning stops it along with every other coroutine.
    /// </summary>
    private void OnEntitySpawnEnter()
    {
        if (OnSpawnEnter != null)
        {
            OnSpawnEnter();
        }

        StartCoroutine(this.ProcessSpawnLeave());
    }

    private void OnEntitySpawnUpdate()
    {
        if (OnSpawnUpdate != null)
        {
            OnSpawnUpdate();
        }
    }

    private void OnEntitySpawnLeave()
    {
        if (OnSpawnLeave != null)
        {
            OnSpawnLeave();
        }
    }

    /// <summary>
    /// Waits the 'spawn' action length, or one second, then either holds Cameraenterfocus for four
    /// seconds or goes straight to Idle. The focus coroutine is started after ChangeState, so the
    /// StopAllCoroutines inside ChangeState cannot cancel it.
    /// </summary>
    private IEnumerator ProcessSpawnLeave()
    {
        var actionSpawnning = EodGameDatascriptManager.Get.ActionTable.GetActionPerCharacter(this.characterInfo.GeneralTypeCode, "spawn");
        if (actionSpawnning != null)
        {
            yield return new WaitForSeconds(actionSpawnning.actionTime);
        }
        else
        {
            yield return new WaitForSeconds(DefaultWaitTimeForSpawnning);
        }

        if (cameraenterfocususe)
        {
            ChangeState(eState.Cameraenterfocus);
            StartCoroutine(this.ProcessCameraEnterFocus());
        }
        else
        {
            this.ForceIdle();
        }            
    }

    /// <summary>
    /// Clears the flag so the next end of Spawn or Idle_b goes to Idle. Any ChangeState during the
    /// four seconds cancels this coroutine and leaves the flag set.
    /// </summary>
    private IEnumerator ProcessCameraEnterFocus()
    {
        yield return new WaitForSeconds(4f);
        cameraenterfocususe = false;
        this.ForceIdle();
    }

    /// <summary>
    /// After one idle cycle, asks for Idle again outside the lobby. In the lobby, a roll of 85 to
    /// 99 out of 0 to 99, a 15 percent chance, plays Idle_b instead.
    /// </summary>
    private IEnumerator ProcessEndIdleCheck()
    {
        var actionIdle = EodGameDatascriptManager.Get.ActionTable.GetActionPerCharacter(this.characterInfo.GeneralTypeCode, "idle");
        if (actionIdle != null)
        {
            yield return new WaitForSeconds(actionIdle.actionTime);
        }
        else
        {
            yield return new WaitForSeconds(DefaultWaitTimeForSpawnning);
        }

        int nRate = UnityEngine.Random.Range(0, 100);

        if(EodStateManager.Get.GetNowState() != eStatePosition.Lobby)
        {
            nRate = 0;
        }

        if (nRate >= 85)
        {
            ChangeState(EodEntity.eState.Idle_b);
        }
        else
        {
            ChangeState(EodEntity.eState.Idle);
        }
    }

    /// <summary>
    /// Besides raising the event, this starts the idle cycle for players outside non-player areas
    /// and tells the chat server when the local player stops in the lobby. In network modes it also
    /// reports the stop with SendNetEntityActMove(this, -1, 0) for the entities this client is
    /// responsible for.
    /// </summary>
    private void OnEntityIdleEnter()
    {
        if (OnIdleEnter != null)
        {
            OnIdleEnter();
        }

        if (EodSceneManager.Get.CurrentScene.SceneType != Type.NonPlayerArea &&
            this.ClassKind == EClassKind.Player)
        {
            StartCoroutine(this.ProcessEndIdleCheck());
        }

        if (EodStateManager.Get.GetNowState() == eStatePosition.Lobby )
        {
            if (this == EodSceneManager.Get.CurrentScene.GetMyEntity())
                EodChatServerManager.Get.SetCharacterMove(-1);
        }
        if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
        {
            if (EodSceneManager.Get.CurrentScene.SceneType == Type.NonPlayerArea)
            {                
                // The master sends for its own entity and for monsters, and for HD monsters only
                // when UpdateAblePlayer is set.
                if (EodPartyClientManager.Get.PartyMaster)
                {
                    if (this == EodSceneManager.Get.CurrentScene.GetMyEntity())
                    {                        
                        if (this._EntityKey != 0)
                            EodPartyClientManager.Get.SendNetEntityActMove(this, -1, 0);
                    }
                    else if (this.ClassKind == EClassKind.Monster)
                    {                        
                        if (this._EntityKey != 0)
                        {
                            if (this.MonsterGrade == eMonsterGrade.HD_Monster)
                            {
                                if (UpdateAblePlayer)
                                {
                                    EodPartyClientManager.Get.SendNetEntityActMove(this, -1, 0);
                                }
                            }
                            else
                            {
                                EodPartyClientManager.Get.SendNetEntityActMove(this, -1, 0);
                            }
                        }
                    }
                }
                else
                {
                    //게스트 -> 자기 자신만 멀티 상태 보냄
                    if (this == EodSceneManager.Get.CurrentScene.GetMyEntity())
                    {
                        if (this._EntityKey != 0)
                            EodPartyClientManager.Get.SendNetEntityActMove(this, -1, 0);
                    }
                    else if (this.ClassKind == EClassKind.Monster && this.MonsterGrade == eMonsterGrade.HD_Monster && UpdateAblePlayer)
                    {
                        if (this._EntityKey != 0)
                            EodPartyClientManager.Get.SendNetEntityActMove(this, -1, 0);
                    }
                }
            }
        }
        else if(EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode)
        {
            // Occupation mode only reports the local entity, and only inside the non-player area.
            if (EodSceneManager.Get.CurrentScene.SceneType == Type.NonPlayerArea)
            {
                if (this == EodSceneManager.Get.CurrentScene.GetMyEntity())
                {
                    if (this._EntityKey != 0)
                    {
                        EodOccupationManager.Get.SendNetEntityActMove(this, -1, 0);
                    }
                }
            }
        }
    }

    private void OnEntityIdleUpdate()
    {
        if (OnIdleUpdate != null)
        {
            OnIdleUpdate();
        }
    }

    private void OnEntityIdleLeave()
    {
        if (OnIdleLeave != null)
        {
            OnIdleLeave();
        }
    }

    /// <summary>
    /// Idle_b ends through ProcessIdle_bLeave, which works like ProcessSpawnLeave but uses the
    /// 'idle_b' action length.
    /// </summary>
    private void OnEntityIdle_bEnter()
    {
        if (OnIdle_bEnter != null)
        {
            OnIdle_bEnter();
        }

        StartCoroutine(this.ProcessIdle_bLeave());
    }

    private void OnEntityIdle_bUpdate()
    {
        if (OnIdle_bUpdate != null)
        {
            OnIdle_bUpdate();
        }
    }

    private void OnEntityIdle_bLeave()
    {
        if (OnIdle_bLeave != null)
        {
            OnIdle_bLeave();
        }
    }

    private IEnumerator ProcessIdle_bLeave()
    {
        var actionIdle_b = EodGameDatascriptManager.Get.ActionTable.GetActionPerCharacter(this.characterInfo.GeneralTypeCode, "idle_b");
        if (actionIdle_b != null)
        {
            yield return new WaitForSeconds(actionIdle_b.actionTime);
        }
        else
        {
            yield return new WaitForSeconds(DefaultWaitTimeForSpawnning);
        }

        if (cameraenterfocususe)
        {
            ChangeState(eState.Cameraenterfocus);
            StartCoroutine(this.ProcessCameraEnterFocus());
        }
        else
        {
            this.ForceIdle();
        }
    }

    #region WIN
    private void OnEntityWinEnter()
    {
        if (OnWinEnter != null)
        {
            OnWinEnter();
        }
    }

    private void OnEntityWinUpdate()
    {
        if (OnWinUpdate != null)
        {
            OnWinUpdate();
        }
    }

    private void OnEntityWinLeave()
    {
        if (OnWinLeave != null)
        {
            OnWinLeave();
        }
    }
    #endregion

    #region CAMERA_FOCUS
    private void OnEntityCameraFocusEnter()
    {
        if (OnCameraEnterFocus != null)
        {
            OnCameraEnterFocus();
        }
    }

    private void OnEntityCameraFocusUpdate()
    {
        if (OnCameraFocusUpdate != null)
        {
            OnCameraFocusUpdate();
        }
    }

    private void OnEntityCameraFocusLeave()
    {
        if (OnCameraFocusLeave != null)
        {
            OnCameraFocusLeave();
        }
    }
    #endregion

    #region RUN
    private void OnEntityRunEnter()
    {
        if (OnRunEnter != null)
        {
            OnRunEnter();
        }
    }

    private void OnEntityRunUpdate()
    {
        if (OnRunUpdate != null)
        {
            OnRunUpdate();
        }
    }

    private void OnEntityRunLeave()
    {
        if (OnRunLeave != null)
        {
            OnRunLeave();
        }
    }
    #endregion

    #region ATTACK
    private void OnEntityAttackEnter()
    {
        if (OnAttackEnter != null)
        {
            OnAttackEnter();
        }
    }

    private void OnEntityAttackUpdate()
    {
        if (OnAttackUpdate != null)
        {
            OnAttackUpdate();
        }
    }

    private void OnEntityAttackLeave()
    {
        if (OnAttackLeave != null)
        {
            OnAttackLeave();
        }
    }
    #endregion

    /// <summary>
    /// Splits fDeleteDelay plus 0.5 into a dissolve wait and a tail of at most 0.8 seconds. For
    /// example, 1.5 gives a total of 2.0: the dissolve starts after 1.2 and release follows 0.8
    /// later; 0.2 gives 0.7: the dissolve starts at once and release follows after 0.7. A natural
    /// death is released only for entities other than the local one, and outside eNetVillage only
    /// when the entity is not a network player. A forced death always takes the fixed path.
    /// </summary>
    public void ObjectDelete(float fDeleteDelay)
    {
        float fTotalDelay = fDeleteDelay + 0.5f;

        if(fTotalDelay <= 0.8f)
        {
            m_fDissolveDelay = 0f;
        }
        else
        {
            m_fDissolveDelay = fTotalDelay - 0.8f;
        }

        m_fObjectDieDelay = fTotalDelay - m_fDissolveDelay;
        

        if(eDieMode == EDieMode.NaturalDie)
        {
            if (this != EodSceneManager.Get.CurrentScene.GetMyEntity())
            {
                if(EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eNetVillage)
                {
                    StartCoroutine(this.ReleaseByDie());
                }
                else if (!m_bNetworkUser || this.ClassKind != EClassKind.Player)
                {
                    StartCoroutine(this.ReleaseByDie());
                }
            }
        }
        else
        {
            StartCoroutine(this.ForceDieReleaseByDie());
        }
    }
    /// <summary>
    /// Uses fixed one-second steps and ignores the delays ObjectDelete computed.
    /// </summary>
    private IEnumerator ForceDieReleaseByDie()
    {
        yield return new WaitForSeconds(1.0f);
        this.SetDissolveSetting();

        yield return new WaitForSeconds(1.0f);        
        this.ReleaseEntity();
    }

    private IEnumerator ReleaseByDie()
    {        
        // 0.8초 기본 타임.
        yield return new WaitForSeconds(m_fDissolveDelay);
        this.SetDissolveSetting();
        
        yield return new WaitForSeconds(m_fObjectDieDelay);
        this.ReleaseEntity();
    }

    private void SetDissolveSetting()
    {
        if (this.transform.GetComponent<EodEntityModelComponent>() != null)
        {
            this.transform.GetComponent<EodEntityModelComponent>().SetDissolveShader();
        }
    }

    #region KNOCKDOWN
    private void OnEntityKnockdownEnter()
    {
        if (OnKnockdownEnter != null)
        {
            OnKnockdownEnter();
        }

        StartCoroutine(this.ProcessKnockdownRecovery());
    }

    private void OnEntityKnockdownUpdate()
    {
        if (OnKnockdownUpdate != null)
        {
            OnKnockdownUpdate();
        }
    }

    private void OnEntityKnockdownLeave()
    {
        if (OnKnockdownLeave != null)
        {
            OnKnockdownLeave();
        }
    }

    /// <summary>
    /// Reads hitRecoveryDuration once, then counts it down with Time.deltaTime before forcing Idle.
    /// Later writes do not change a running countdown, and with timeScale 0 it never ends. A
    /// duration of 0 or less skips the loop.
    /// </summary>
    private IEnumerator ProcessKnockdownRecovery()
    {
        float remainTime = this.hitRecoveryDuration;

        while (remainTime > 0.0f)
        {
            remainTime -= Time.deltaTime;
            yield return null;
        }

        this.ForceIdle();
    }
    #endregion

    #region HIT_BY
    private void OnEntityHitEnter()
    {
        if (OnHitByEnter != null)
        {
            OnHitByEnter();
        }

        StartCoroutine(this.ProcessHitRecovery());
    }

    private void OnEntityHitUpdate()
    {
        if (OnHitByUpdate != null)
        {
            OnHitByUpdate();
        }
    }

    private void OnEntityHitLeave()
    {
        if (OnHitByLeave != null)
        {
            OnHitByLeave();
        }
    }

    /// <summary>
    /// Same countdown as the knockdown recovery, used after KnockBack hits.
    /// </summary>
    private IEnumerator ProcessHitRecovery()
    {
        float remainTime = this.hitRecoveryDuration;

        while (remainTime > 0.0f)
        {
            remainTime -= Time.deltaTime;
            yield return null;
        }

        this.ForceIdle();
    }
    #endregion

    #region DIE
    private void OnEntityDieEnter()
    {
        if (OnDieEnter != null)
        {
            OnDieEnter();
        }

        if (OnGuildPlayerDie != null)
        {
            OnGuildPlayerDie();
        }

        if (OnDie != null)
        {
            OnDie();
        }

        eDieMode = EDieMode.NaturalDie;
    }

    private void OnEntityDieUpdate()
    {
        if (OnDieUpdate != null)
        {
            OnDieUpdate();
        }
    }

    private void OnEntityDieLeave()
    {
        if (OnDieLeave != null)
        {
            OnDieLeave();
        }
    }
    #endregion

    #region STUN
    /// <summary>
    /// Started by name so it can also be stopped by name; StopCoroutine with a string only stops
    /// coroutines started with that string.
    /// </summary>
    private void OnEntityStunEnter()
    {
        if (OnStunEnter != null)
        {
            OnStunEnter();
        }

        StopCoroutine("ProcessStunRecovery");
        StartCoroutine("ProcessStunRecovery");
    }

    private void OnEntityStunUpdate()
    {
        if (OnStunUpdate != null)
        {
            OnStunUpdate();
        }
    }

    private void OnEntityStunLeave()
    {
        if (OnStunLeave != null)
        {
            OnStunLeave();
        }
    }

    /// <summary>
    /// Waits one frame before reading the duration. For example, 2.0 seconds at 30 frames per
    /// second ends after about 61 frames, counting that first wait.
    /// </summary>
    private IEnumerator ProcessStunRecovery()
    {
        yield return null;
        float remainTime = this.hitRecoveryDuration;

        while (remainTime > 0.0f)
        {
            remainTime -= Time.deltaTime;
            yield return null;
        }

        this.ForceIdle();
    }
    #endregion

    #region Ice
    private void OnEntityIceEnter()
    {
        if (OnIceEnter != null)
        {
            OnIceEnter();
        }

        StopCoroutine("ProcessIceRecovery");
        StartCoroutine("ProcessIceRecovery");
    }

    private void OnEntityIceUpdate()
    {
        if (OnIceUpdate != null)
        {
            OnIceUpdate();
        }
    }

    private void OnEntityIceLeave()
    {
        if (OnIceLeave != null)
        {
            OnIceLeave();
        }
    }

    /// <summary>
    /// Same one-frame delay and countdown as the stun recovery.
    /// </summary>
    private IEnumerator ProcessIceRecovery()
    {
        yield return null;
        float remainTime = this.hitRecoveryDuration;

        while (remainTime > 0.0f)
        {
            remainTime -= Time.deltaTime;
            yield return null;
        }

        this.ForceIdle();
    }
    #endregion

    private void CreateHitEffect(string effectKey)
    {
        if (!String.IsNullOrEmpty(effectKey))
        {
            EodEffectManager.Get.ActivateEffect(effectKey, this, this.cachedTransform);
        }
    }

    private void CreateHitSound(string soundKey)
    {
        if (!String.IsNullOrEmpty(soundKey))
        {
            EodSoundManager.Get.PlaySound(this.cachedTransform.position, soundKey);
        }
    }

    public void CreateServantEffect()
    {
        StartCoroutine(this.ProcessEffect());
    }

    public void RemoveServantEffect()
    {
        if (m_ServantEffect != null)
        {
            EodEffectManager.Get.Release(m_ServantEffect);
        }

        StopCoroutine("ProcessEffect");
    }

    /// <summary>
    /// Waits one frame plus half a second, plays the spawn effect at the entity's position, then
    /// replaces any previous marker with a new 'noti_servant' effect. That effect has a very long
    /// duration and is kept in m_ServantEffect for RemoveServantEffect.
    /// </summary>
    private IEnumerator ProcessEffect()
    {        
        yield return null;
        yield return new WaitForSeconds(0.5f);
        EodEffect pEffect1 = EodEffectManager.Get.ActivateEffect("Servant_Spawn_01", this, CashedTr, 0f, true);

        if (pEffect1 != null)
        {
            pEffect1.Position = transform.position;
        }

        if (m_ServantEffect != null)
        {
            EodEffectManager.Get.Release(m_ServantEffect);
        }

        m_ServantEffect = EodEffectManager.Get.ActivateEffect("noti_servant", this, CashedTr, 10000000f);
    }

    /// <summary>
    /// Sets the range Update uses for the current tutorial step. In the first step it is 2.8 for
    /// fighters and unlisted classes, 1.8 for spear, and 4.5 for bow and wand; the second to fourth
    /// steps use 8.0. Other steps keep the previous range, and the joystick hint animation follows
    /// the flag.
    /// </summary>
    public void SetMoveTutorial(bool bMovetutorial)
    {
        m_bMoveTutorialStart = bMovetutorial;

        switch(EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType)
        {
            case eTutorialGroutType.eFirstMonsterMove:
                if (this.ClassType == eClass.eTypeFighter)
                {
                    m_fCheckMonsterLength = 2.8f;
                }
                else if (this.ClassType == eClass.eTypeSpear)
                {
                    m_fCheckMonsterLength = 1.8f;
                }
                else if (this.ClassType == eClass.eTypeBow ||
                    this.ClassType == eClass.eTypeWand)
                {
                    m_fCheckMonsterLength = 4.5f;
                }
                else
                {
                    m_fCheckMonsterLength = 2.8f;
                }
                break;
            case eTutorialGroutType.eSencondMonsterMove:
            case eTutorialGroutType.eThirdMonsterMove:
            case eTutorialGroutType.eFourdMonsterMove:

                m_fCheckMonsterLength = 8.0f;
                break;
        }
        
        EodUIInputVirtualJoystick pUI = EodUIManager.Get.GetUIUnit("JoyStick") as EodUIInputVirtualJoystick;
        if (pUI != null)
        {
            pUI.SetAlphaAnimation(bMovetutorial);
        }
    }
}
