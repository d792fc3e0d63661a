/*
 * Drives one pooled skill projectile from spawn to return to the pool. A caller assigns Data,
 * calls Setup with owner and skill, places it with one of the SetTransform variants, then calls
 * Activate. Activate resets per-flight state, captures the start point and facing, and looks up a
 * target for the types that need one. Each LateUpdate advances elapsed time, runs timed events,
 * moves by move type, checks hits, then decides on release. Hits are recorded in appliedTargets
 * and collisionCount, which also limit how many enemies one flight may hit. Release clears
 * references and hands the object back to EodProjectileManager.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using ProjectileEvent = PelveBex.EvilOfDarkness.Client.ProjectileEvent;
using Skill = PelveBex.EvilOfDarkness.GameDatascript.Skill;
public class EodProjectile : MonoBehaviour
{

    /// <summary>
    /// Table row for this projectile; it must be set through Data before Activate, since almost
    /// every method reads it.
    /// </summary>
    protected Projectile data;

    public eMoveType m_eMoveType;

    private Skill skill;

    public SkillLevelup.SkillCode skillLevelup;

    protected EodEntity owner;

    protected Transform cachedTransform;

    public string m_strSocket = string.Empty;

    private float elapsedTime;

    /// <summary>
    /// Number of enemies hit in this flight; IsOutOfPower compares it with the table's limit to
    /// stop further hits.
    /// </summary>
    protected int collisionCount;

    /// <summary>
    /// Elapsed time at which a quick-detection flight is released and its stored hits are applied.
    /// </summary>
    private float quickApplyTime;

    private EodEffect bodyEffect;

    /// <summary>
    /// Turned on and off by ProjectileEventActivateDetection; DetectCollision does nothing while it
    /// is false.
    /// </summary>
    private bool activatedDetection;

    private bool _IgnoreDamage;

    public bool usedQuickDetection;
    /// <summary>
    /// Elapsed time of the last continuous hit check; Initialize sets it to -10 so the first check
    /// is not held back by checkDelay.
    /// </summary>
    private float lastCotinuousProcessTime;

    /// <summary>
    /// Enemies already hit once in a non-continuous or arc flight, so each is hit at most once per
    /// activation.
    /// </summary>
    protected List<EodEntity> appliedTargets = new List<EodEntity>();

    /// <summary>
    /// Enemies gathered by QuickDetection whose hits wait until Release.
    /// </summary>
    private List<EodEntity> detectedTargets = new List<EodEntity>();

    private List<ProjectileEvent> events = new List<ProjectileEvent>();

    private EodEntity target;

    private float hitDuration;

    private Vector3 _SkillStart = Vector3.zero;

    /// <summary>
    /// Landing point of an arc flight, chosen in Initialize and snapped to ground height when the
    /// map allows it.
    /// </summary>
    private Vector3 _TartetPosition = Vector3.zero;

    /// <summary>
    /// Facing at activation, restored when an arc lands so the landing hit uses the launch
    /// direction.
    /// </summary>
    private Vector3 _FirstForward = Vector3.zero;

    private float _ArcBaseHeight = 2f;
    private float _PassTime;

    /// <summary>
    /// Set when an arc flight has landed; arc types release only on this flag, not on elapsed time.
    /// </summary>
    private bool _ReleaseState;

    public eAbilityOption _SpecialOptionUse = eAbilityOption.None;

    private bool _OlusionCheck;

    private bool _HitProjectile;

    /// <summary>
    /// Extra apex height so an arc can reach a landing point higher than its base height.
    /// </summary>
    private float _ArcAddHeight;
    public void Setup(EodEntity owner, Skill pSkill, SkillLevelup.SkillCode pSkillCode)
    {
        this.owner = owner;
        skill = pSkill;
        skillLevelup = pSkillCode;
    }

    /// <summary>
    /// Order matters: Initialize reads cachedTransform, so the projectile must already be placed,
    /// and owner must already be set by Setup. Targeted move types look for the nearest enemy
    /// unless this is a spawned hit projectile, which gets its target from CheckHitProjectile
    /// instead.
    /// </summary>
    public virtual void Activate()
    {
        Initialize();

        gameObject.SetActive(true);
        CreateBodyEffect();
        if (data.moveType == eMoveType.至_T || data.moveType == eMoveType.目_T)
        {
            if (!_HitProjectile)
            {
                SetupTargetEnemy();
            }
        }
        owner.GetCombateAblility().GetOptMngSum.AddOptionGroupEntity(skillLevelup.optionGroupId, EOptionTarget.SelfOnly, owner, owner);
    }

    /// <summary>
    /// Stored quick-detection hits are applied before anything else, while owner is still set.
    /// </summary>
    public void Release()
    {
        if (usedQuickDetection)
        {
            ApplyQuickDetectCollision();
        }

        // The cleanup below clears owner, so later calls skip it and the manager hand-back.
        if (owner == null) { return; }

        if (bodyEffect != null)
        {
            bodyEffect.Release();
        }
        if (target != null)
        {
            // Drops the death subscription made in SetupTargetEnemy, so a pooled projectile is not
            // called back by an old target.
            target.OnDie -= OnTargetDead;
        }
        owner = null;

        skill = null;
        bodyEffect = null;
        appliedTargets.Clear();
        detectedTargets.Clear();
        EodProjectileManager.Get.Release(this);
    }

    /// <summary>
    /// Builds the event list from the event table row named by data.keyName; if the builder returns
    /// null for a unit, building stops there and only the events created before it stay in the
    /// list.
    /// </summary>
    public void BuildEventList()
    {
        ProjectileEvent ProjectileEvent = null;
        var VarCurrentTable = EodGameDatascriptManager.Get.ProjectileEventTable.GetData(data.keyName);
        foreach (var VarUnit in VarCurrentTable.unitList)
        {
            ProjectileEvent = ProjectileEventBuilder.CreateProjectileEvent(VarUnit, this);
            if (ProjectileEvent == null)
            {
                return;
            }
            ProjectileEvent.projectile = this;
            events.Add(ProjectileEvent);
        }
    }

    /// <summary>
    /// Preloads effects and the hit projectile named in the table, then each event's own resources,
    /// so the event list should be built first; PrepareResource below does the same through the
    /// non-New manager calls.
    /// </summary>
    public void PrepareResourceNew()
    {
        if (!string.IsNullOrEmpty(data.bodyEffect))
        {
            EodEffectManager.Get.PrepareNew(data.bodyEffect);
        }

        if (!string.IsNullOrEmpty(data.hitEffect))
        {
            EodEffectManager.Get.PrepareNew(data.hitEffect);
        }

        if (!string.IsNullOrEmpty(data.splashHitEffect))
        {
            EodEffectManager.Get.PrepareNew(data.splashHitEffect);
        }

        if (!string.IsNullOrEmpty(data.hitProjectile))
        {
            EodProjectileManager.Get.LoadNew(data.hitProjectile);
        }
        foreach (var ProjectileEvent in events)
        {
            ProjectileEvent.PrepareResourceNew();
        }

    }

    public void PrepareResource()
    {
        if (!string.IsNullOrEmpty(data.bodyEffect))
        {
            EodEffectManager.Get.Prepare(data.bodyEffect);
        }

        if (!string.IsNullOrEmpty(data.hitEffect))
        {
            EodEffectManager.Get.Prepare(data.hitEffect);
        }
        if (!string.IsNullOrEmpty(data.splashHitEffect))
        {
            EodEffectManager.Get.Prepare(data.splashHitEffect);
        }

        if (!string.IsNullOrEmpty(data.hitProjectile))
        {
            EodProjectileManager.Get.Load(data.hitProjectile);
        }

        foreach (var ProjectileEvent in events)
        {
            ProjectileEvent.PrepareResource();
        }
    }

    /// <summary>
    /// Chooses hits up front instead of checking each frame: enemies are taken in sorted order
    /// until the hit limit is reached, and the hits are applied in Release.
    /// </summary>
    public void QuickDetection()
    {
        usedQuickDetection = true;
        var VarDetectedTargets = EodEntityManager.Get.GetSortedEnemiesInRange(this);
        if (VarDetectedTargets.Count == 0)
        {
            // With nothing found, quickApplyTime becomes the full lifeTime.
            quickApplyTime = CaculateQuickDetectApplyTime(VarDetectedTargets);
            return;
        }
        foreach (var VarEntity in VarDetectedTargets.Values)
        {
            collisionCount++;
            detectedTargets.Add(VarEntity);
            if (IsOutOfPower)
            {
                break;
            }
        }
        quickApplyTime = CaculateQuickDetectApplyTime(VarDetectedTargets);
    }
    public void SetTransform(Transform creator)
    {
        SetTransform(creator, 0f);
    }

    /// <summary>
    /// Places a spawned hit projectile on the struck enemy plus offset, or on the spawning
    /// projectile when there is no enemy, as after an arc lands on empty ground.
    /// </summary>
    public void SetHitStransform(Transform creator, EodEntity enemyEntity)
    {
        _HitProjectile = true;
        Vector3 positionOffset = PositionOffset;
        if (enemyEntity == null)
        {
            cachedTransform.position = creator.position + creator.rotation * positionOffset;
            cachedTransform.rotation = creator.rotation * Quaternion.AngleAxis(0f, Vector3.up);
            return;
        }
        cachedTransform.position = enemyEntity.Position + enemyEntity.Rotation * positionOffset;
        cachedTransform.rotation = enemyEntity.Rotation * Quaternion.AngleAxis(0f, Vector3.up);
    }

    /// <summary>
    /// KnockBackDir spawns at the creator; Target spawns on the nearest enemy only if it lies
    /// within skill range, otherwise at the creator. Any other spawn type leaves the transform
    /// unchanged. The angle turns the facing about world up.
    /// </summary>
    public void SetTransform(Transform creator, float angle)
    {
        Vector3 positionOffset = PositionOffset;

        if (data.spawnType == eSpawnType.KnockBackDir)
        {
            cachedTransform.position = creator.position + creator.rotation * positionOffset;
            cachedTransform.rotation = creator.rotation * Quaternion.AngleAxis(angle, Vector3.up);
            return;
        }
        if (data.spawnType == eSpawnType.Target)
        {
            var VarEodEntity = EodEntityManager.Get.GetNearestEnemy(owner.ForceType, creator.position);
            if (VarEodEntity == null)
            {
                cachedTransform.position = creator.position + creator.rotation * positionOffset;
                cachedTransform.rotation = creator.rotation * Quaternion.AngleAxis(angle, Vector3.up);
            }
            else
            {
                if (IsTargetInRangeIn(VarEodEntity) == true)
                {
                    cachedTransform.position = VarEodEntity.Position + VarEodEntity.Rotation * positionOffset;
                    cachedTransform.rotation = VarEodEntity.Rotation * Quaternion.AngleAxis(angle, Vector3.up);
                }
                else
                {
                    cachedTransform.position = creator.position + creator.rotation * positionOffset;
                    cachedTransform.rotation = creator.rotation * Quaternion.AngleAxis(angle, Vector3.up);
                }

            }
        }
    }

    /// <summary>
    /// Compares horizontal distance from the owner with skill range plus target size; for example
    /// range 5 and size 1 accept a target 5.8 away and reject one 6.2 away. With no skill it
    /// reports out of range.
    /// </summary>
    protected bool IsTargetInRangeIn(EodEntity pTarget)
    {
        if (skill == null)
        {
            return false;
        }
        Vector3 VarSub = pTarget.Position - owner.Position;
        VarSub.y = 0;
        float VarRange = VarSub.magnitude;
        if (VarRange > (skill.range + pTarget.Size))
        {
            return false;
        }
        return true;
    }

    
    /// <summary>
    /// Stores the socket name that SetTransformByEntityCreator uses, then places by spawn type;
    /// other spawn types leave the transform as it is.
    /// </summary>
    public void SetTransformByEntity(float angle ,string strSocket)
    {
        Vector3 positionOffset = PositionOffset;
        m_strSocket = strSocket;

        switch (data.spawnType)
        {
            case eSpawnType.KnockBackDir: SetTransformByEntityCreator(angle); break;
            case eSpawnType.Target: SetTransformByEntityNearestTarget(angle); break;
        }
    }

    public Projectile Data
    {
        get
        {
            return data;
        }
        // Also copies the move type into the public m_eMoveType field.
        set
        {
            data = value;
            m_eMoveType = data.moveType;
        }
    }

    public Skill Skill
    {
        get
        {
            return skill;
        }
    }

    public SkillLevelup.SkillCode SkillCode
    {
        get
        {
            return skillLevelup;
        }
    }

    public Vector3 Position
    {
        get
        {
            return cachedTransform.position;
        }
        set
        {
            cachedTransform.position = value;
        }
    }

    public EodEntity Owner
    {
        get
        {
            return owner;
        }
    }

    public EodEntity ProjectileTarget
    {
        get
        {
            return target;
        }
    }

    public Vector3 Forward
    {
        get
        {
            return cachedTransform.forward;
        }
    }

    public bool ActivateDetection
    {
        set
        {
            activatedDetection = value;
        }
    }

    public bool IgnoreDamage
    {
        set
        {
            _IgnoreDamage = value;
        }
    }

    public float HitDuration
    {
        get
        {
            return hitDuration;
        }
        set
        {
            hitDuration = value;
        }
    }
    protected virtual void Awake()
    {
        cachedTransform = transform;
        // A freshly created projectile starts as an ordinary one; CheckHitProjectile and
        // SetHitStransform switch it to a hit projectile.
        _HitProjectile = false;
    }

    /// <summary>
    /// Events run first because they can switch detection on or off before this frame's hit check,
    /// and movement runs before detection so hits use the new position.
    /// </summary>
    protected virtual void LateUpdate()
    {
        elapsedTime += Time.deltaTime;
        UpdateEvents();
        UpdateMove();
        DetectCollision();
        if (CheckRelease())
        {
            elapsedTime = 0;
            _ReleaseState = false;
            Release();
        }
        // In dungeon scenes a projectile whose owner has died is released at once; after the
        // release above owner is null, so this does not run twice in one frame.
        if (owner != null && owner.IsDead && EodSceneManager.Get.CurrentScene.SceneType == PelveBex.EvilOfDarkness.TableEnum.Type.DUNGEON && gameObject.active == true)
        {
            elapsedTime = 0;
            _ReleaseState = false;
            Release();
        }

    }

    protected void CreateBodyEffect()
    {
        if (!string.IsNullOrEmpty(data.bodyEffect))
        {
            bodyEffect = EodEffectManager.Get.ActivateEffect(data.bodyEffect, owner, cachedTransform, data.lifeTime);
        }
    }

    /// <summary>
    /// Base apex height per arc type; it must match the height UpdateMove passes to MoveArc for
    /// that type.
    /// </summary>
    private void InitArcHeight()
    {
        _ArcBaseHeight = 2f;
        _ArcAddHeight = 0f;
        switch (data.moveType)
        {
            case eMoveType.化C: _ArcBaseHeight = 4f; break;

            case eMoveType.化D: _ArcBaseHeight = 3f; break;

            case eMoveType.化E: _ArcBaseHeight = 2f; break;
        }
    }
    protected void Initialize()
    {
        _SpecialOptionUse = eAbilityOption.None;
        target = null;
        _FirstForward = cachedTransform.forward;
        // Arc types pick their landing point once, at launch: the nearest enemy if it is within 10
        // units measured at equal height, otherwise lifeTimeMoveLength straight ahead.
        if (data.moveType == eMoveType.化C || data.moveType == eMoveType.化D || data.moveType == eMoveType.化E)
        {
            InitArcHeight();
            _ReleaseState = false;
            _SkillStart = cachedTransform.position;
            EodEntity VarEn = EodEntityManager.Get.GetNearestEnemy(owner);
            if (VarEn != null)
            {
                Vector3 VarMySt = _SkillStart;
                VarMySt.y = VarEn.Position.y;
                Vector3 VarSub = VarEn.Position - VarMySt;
                if (VarSub.magnitude <= 10f)
                {
                    _TartetPosition = VarEn.Position;
                }
                else
                {
                    _TartetPosition = _SkillStart + cachedTransform.forward * data.lifeTimeMoveLength;
                }
            }
            else
            {
                _TartetPosition = _SkillStart + cachedTransform.forward * data.lifeTimeMoveLength;
            }

            Vector3 VarAdjustPosition = _TartetPosition;
            if (EodMap.TryGetLandPosition(ref VarAdjustPosition))
            {
                _TartetPosition.y = VarAdjustPosition.y;
            }

            // For example, a start at height 0, a landing point at 5 and a base of 4 give an extra
            // 1.5, so the apex sits 0.5 above the landing point.
            if ((_TartetPosition.y - _SkillStart.y) > _ArcBaseHeight)
            {
                _ArcAddHeight = (_TartetPosition.y - _SkillStart.y) - _ArcBaseHeight + 0.5f;
            }
        }
        activatedDetection = false;
        _IgnoreDamage = false;
        usedQuickDetection = false;
        elapsedTime = 0f;
        lastCotinuousProcessTime = -10f;
        collisionCount = 0;
        // Only appliedTargets is cleared here; detectedTargets is cleared in Release.
        appliedTargets.Clear();


        events.ForEach (delegate(ProjectileEvent currentEvent)
        {
            currentEvent.Initialize();
        });
    }

    /// <summary>
    /// Linear scan of appliedTargets for the same entity.
    /// </summary>
    protected bool AlreadyApplied(EodEntity entity)
    {
        return appliedTargets.Exists(delegate (EodEntity one)
        {
            return one == entity;
        });
    }

    protected bool IsOutOfPower
    {
        get
        {
            return data.IsOutOfPower(collisionCount);
        }
    }

    /// <summary>
    /// Subscribes to the target's death so a dead target is dropped and the move types fall back to
    /// their no-target path.
    /// </summary>
    private void SetupTargetEnemy()
    {
        target = EodEntityManager.Get.GetNearestEnemy(owner.ForceType, cachedTransform.position);
        if (target != null)
        {
            target.OnDie += OnTargetDead;
        }
    }

    private void OnTargetDead()
    {
        target = null;
    }

    /// <summary>
    /// Ballistic flight whose apex comes at half of lifeTime. Gravity g = 2h/T² and launch speed
    /// 2h/T follow from apex height h and apex time T; the quadratic gives the later time t at
    /// which the height reaches the landing height, and the horizontal speed is distance divided by
    /// t. For example lifeTime 2, height 4, level ground: T 1, g 8, launch speed 8, landing at t 2.
    /// Once past the apex, the first frame below landing height pins the position there, sets
    /// elapsed time to lifeTime, marks release and runs the landing hit.
    /// </summary>
    private void MoveArc(float fWantedHeight = 4f)
    {
        if(_ReleaseState == true)
        {
            return;
        }
        Vector3 VarCurrentPos = Vector3.zero;
        Vector3 VarPrePosition = cachedTransform.position;
        float fMaxHeight = fWantedHeight + _ArcAddHeight;
        float VarFirstVY = 0f;
        float VarFirstVZ = 0f;
        VarFirstVY = _SkillStart.y + fMaxHeight;
        float VarNowLenY = 0f;
        float VarEndLenY;
        float VarSumTime = data.lifeTime / 2f;
        float VarRate = 1f;
        float top = VarSumTime;
        VarSumTime = ((top + top) * VarRate) / 2f;
        VarEndLenY = _TartetPosition.y - _SkillStart.y;
        VarNowLenY = VarFirstVY - _SkillStart.y;
        VarFirstVY = 2f * VarNowLenY / (VarSumTime * VarSumTime);
        float VarNowV = Mathf.Sqrt(2f * VarFirstVY * VarNowLenY);
        float VarA = VarFirstVY;
        float VarB = -2f * VarNowV;
        float VarC = 2f * VarEndLenY;
        // VarFirstVZ holds the landing time t, not a speed.
        VarFirstVZ = (-VarB + Mathf.Sqrt((VarB * VarB) - (4f * VarA * VarC))) / (2f * VarA);
        float VarNowX = -(_SkillStart.x - _TartetPosition.x) / VarFirstVZ;
        float VarNowZ = -(_SkillStart.z - _TartetPosition.z) / VarFirstVZ;

        VarCurrentPos.x = _SkillStart.x + VarNowX * elapsedTime;
        VarCurrentPos.y = _SkillStart.y + VarNowV * elapsedTime - 0.5f * VarFirstVY * elapsedTime * elapsedTime;
        VarCurrentPos.z = _SkillStart.z + VarNowZ * elapsedTime;
        
        if(elapsedTime >= VarSumTime)
        {
            if(VarCurrentPos.y < _TartetPosition.y)
            {
                _ReleaseState = true;
                VarCurrentPos.y = _TartetPosition.y;
                cachedTransform.position = VarCurrentPos;
                elapsedTime = data.lifeTime;
                cachedTransform.position = VarCurrentPos;
                cachedTransform.forward = _FirstForward;
                ProcessArcCollision();
                return;
            }
        }
        cachedTransform.position = VarCurrentPos;
        Vector3 VarFoward = VarCurrentPos - VarPrePosition;
        VarFoward.Normalize();
        // A zero step, as on the first frame, leaves the facing as it was.
        if(VarFoward.magnitude != 0f)
        {
            cachedTransform.forward = VarFoward;
        }
    }

    /// <summary>
    /// Movement scales with the owner's time-control speed while the owner is alive, and with 1
    /// otherwise.
    /// </summary>
    private float GetTimeCtrlSpeed()
    {
        float VarTimeCtrlSpeed = 1f;
        if (owner != null && !owner.IsDead)
        {
            VarTimeCtrlSpeed = owner.GetCombateAblility().TimeCtrlSpeed;
        }
        return VarTimeCtrlSpeed;
    }
    /// <summary>
    /// Speed is lifeTimeMoveLength over lifeTime; 10 units over 2 seconds is 5 units per second
    /// before the time scale.
    /// </summary>
    private void MoveFoward()
    {
        Vector3 offset = cachedTransform.forward * (data.lifeTimeMoveLength / data.lifeTime);
        cachedTransform.position += offset * (Time.deltaTime * GetTimeCtrlSpeed());
    }

    /// <summary>
    /// Homing: turns toward the target's hit point each frame, then moves forward at the same speed
    /// as MoveFoward.
    /// </summary>
    private void MoveToTarget()
    {
        Vector3 VarDst = target.HitPoint;
        cachedTransform.LookAt(VarDst);

        Vector3 offset = cachedTransform.forward * (data.lifeTimeMoveLength / data.lifeTime);
        cachedTransform.position += offset * (Time.deltaTime * GetTimeCtrlSpeed());
    }
    /// <summary>
    /// Stays on the target at its hit point, brought down to the target's ground height.
    /// </summary>
    private void EnemyAttatch()
    {

        Vector3 VarDst = target.HitPoint;
        VarDst.y = target.transform.position.y;
        cachedTransform.position = VarDst;
        cachedTransform.LookAt(VarDst);
    }

    private void CreatorAttatch()
    {
        if (Owner == null)
        {
            return;
        }
        
        // 타격 지점을 바라본다
        Vector3 VarDst = Owner.HitPoint;
        VarDst.y = Owner.transform.position.y;
        cachedTransform.position = VarDst;
        cachedTransform.LookAt(VarDst);
    }

    private void FollowCreator()
    {
        // 크리쳐를 향해 바라본다.
        Vector3 VarDst = Owner.HitPoint;
        cachedTransform.LookAt(VarDst);

        // 크리쳐 위치로 날아간다
        Vector3 offset = cachedTransform.forward * (data.lifeTimeMoveLength / data.lifeTime);
        cachedTransform.position += offset * (Time.deltaTime * GetTimeCtrlSpeed());
    }

    private void UpdateMove()
    {
        if (data.lifeTimeMoveLength != 0f && data.lifeTimeMoveLength / data.lifeTime == 0f)
        {
            return;
        }

        switch(data.moveType)
        {
            case eMoveType.至_F: MoveFoward(); break;
            case eMoveType.化C: MoveArc(4f); break;
            case eMoveType.化D: MoveArc(3f); break;
            case eMoveType.化E: MoveArc(2f); break;

            case eMoveType.至_T:
                                if (target == null || target.IsDead)
                                {
                                    // Forcing elapsed time to lifeTime makes CheckRelease end the
                                    // flight this same frame once the target is lost or dead.
                                    elapsedTime = data.lifeTime;
                                }
                                else
                                {
                                    EnemyAttatch();
                                }
                                break;
            case eMoveType.目_T:
                                if (target == null)
                                {
                                    MoveFoward();
                                }
                                else
                                {
                                    MoveToTarget();
                                }
                                break;
            // 크래쳐에 붙어서 이동 따라왔다갔다 이동 포함
            case eMoveType.までC: CreatorAttatch(); break;
            // 크래쳐 방향으로 찾아가서 터지기
            case eMoveType.追C: FollowCreator(); break;
        }
    }

    /// <summary>
    /// Time to reach the first entry of the sorted list at flight speed; for example distance 6
    /// with 12 units over 2 seconds gives 1 second. A speed of zero gives 0, so the flight ends on
    /// the next frame.
    /// </summary>
    private float CaculateQuickDetectApplyTime(SortedList<float, EodEntity> targets)
    {
        if (targets.Count == 0)
        {
            return data.lifeTime;
        }

        if (data.lifeTimeMoveLength / data.lifeTime == 0)
        {
            return 0;
        }

        EodEntity VarTarget = targets.Values[0];
        float VarDist = (VarTarget.Position - cachedTransform.position).magnitude;
        return VarDist / (data.lifeTimeMoveLength / data.lifeTime);
    }

    /// <summary>
    /// Applies the hits chosen by QuickDetection, along with hit projectiles and splash for each
    /// enemy, even when damage is ignored.
    /// </summary>
    private void ApplyQuickDetectCollision()
    {
        foreach (EodEntity VarEntity in detectedTargets)
        {
            if (_IgnoreDamage == false)
            {
                if (VarEntity.IsDead == false)
                {
                    VarEntity.OnCollideProjectile(this);
                    owner.OnHit(VarEntity);
                }
            }
            CheckHitProjectile(VarEntity);
            ProcessSplash(VarEntity);
        }
    }

    /// <summary>
    /// Spawns the table's follow-up projectile for this hit with the same owner and skill. It is
    /// placed before Activate so Initialize uses the new position, and its target is assigned
    /// afterwards, so no death subscription is made for it. A poison option on the spawned
    /// projectile puts the poison state on that target for the spawned projectile's lifeTime.
    /// Without level data for the spawned projectile, nothing more is set up.
    /// </summary>
    protected void CheckHitProjectile(EodEntity enemyEntity)
    {
        if (string.IsNullOrEmpty(data.hitProjectile) == false)
        {
            EodProjectile VarEodProjectile = EodProjectileManager.Get.GenerateProjcetile(data.hitProjectile);
            int VarSkillLv = 1;
            if (skill.skillType == PelveBex.EvilOfDarkness.TableEnum.eSkillType.Passive)
            {
                VarSkillLv = 1;
            }
            SkillLevelup.SkillCode VarSkillData = EodGameDatascriptManager.Get.SkillLevelupTable.GetSkillLevel(skill.generalTypeCode, data.hitProjectile, VarSkillLv);
            if (VarSkillData == null) { return; }
            VarEodProjectile.HitDuration = VarSkillData.hitStateDuration;
            VarEodProjectile.Setup(owner, skill, VarSkillData);
            VarEodProjectile.SetHitStransform(cachedTransform, enemyEntity);
            VarEodProjectile._HitProjectile = true;
            VarEodProjectile.Activate();
            VarEodProjectile.target = enemyEntity;
            if (VarEodProjectile.target != null)
            {
                if (VarEodProjectile.Data.projectileOptionDivision != 0)
                {
                    var VarOption = (EOptionBase)VarEodProjectile.Data.projectileOptionDivision;
                    switch (VarOption)
                    {
                        case EOptionBase.Poison_State: 
                            VarEodProjectile.target.GetCombateAblility().GetOptMngSum.SetEctOption(null, EOptionBase.Poison_State, 0f, VarEodProjectile.data.lifeTime, false, true, 0, null); break;
                    }
                }
            }
        }
    }

    private bool CheckRelease()
    {
        if (usedQuickDetection)
        {
            return CheckReleaseQuickDetection();
        }
        return CheckReleaseNotQuickDetection();
    }

    /// <summary>
    /// Non-arc quick-detection flights end at the first of quickApplyTime or lifeTime.
    /// </summary>
    private bool CheckReleaseQuickDetection()
    {
        if(data.moveType == eMoveType.化C || data.moveType == eMoveType.化D || data.moveType == eMoveType.化E)
        {
            if(_ReleaseState == true)
            {
                return true;
            }
            return false;
        }
        return (elapsedTime >= quickApplyTime || elapsedTime >= data.lifeTime);
    }

    /// <summary>
    /// Non-arc flights end at lifeTime or as soon as the hit limit is reached.
    /// </summary>
    private bool CheckReleaseNotQuickDetection()
    {
        if (data.moveType == eMoveType.化C || data.moveType == eMoveType.化D || data.moveType == eMoveType.化E)
        {
            if (_ReleaseState == true)
            {
                return true;
            }
            return false;
        }
        return (elapsedTime >= data.lifeTime || IsOutOfPower);
    }



    private void DetectCollision()
    {
        if (!activatedDetection)
        {
            return;
        }
        // Arc types hit only on landing, through ProcessArcCollision.
        if (data.moveType == eMoveType.化C || data.moveType == eMoveType.化D || data.moveType == eMoveType.化E)
        {
            return;
        }
        if (IsOutOfPower)
        {
            return;
        }
        if(data.isContinuous)
        {
            ProcessContinuousCollision();
        }
        else
        {
            ProcessNotContinuousCollision();
        }
    }

    /// <summary>
    /// Hits every enemy in range once per checkDelay interval, so the same enemy can be hit again
    /// on later intervals; each of those hits counts toward the limit. No hit projectile or splash
    /// is made here.
    /// </summary>
    private void ProcessContinuousCollision()
    {
        if (elapsedTime - lastCotinuousProcessTime < data.checkDelay)
        {
            return;
        }

        lastCotinuousProcessTime = elapsedTime;
        SortedList<float, EodEntity> VarDetectedTargets = EodEntityManager.Get.GetSortedEnemiesInRange(this);
        if (VarDetectedTargets.Count == 0)
        {
            return;
        }

        foreach (EodEntity VarEntity in VarDetectedTargets.Values)
        {
            collisionCount++;
            if (_IgnoreDamage == false)
            {
                if (VarEntity.IsDead == false)
                {
                    VarEntity.OnCollideProjectile(this);
                    owner.OnHit(VarEntity);
                }
            }
            
            if (IsOutOfPower)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Each enemy is hit at most once per flight, and each new hit can spawn a hit projectile and
    /// splash.
    /// </summary>
    private void ProcessNotContinuousCollision()
    {
        SortedList<float, EodEntity> VarDetectedTargets = EodEntityManager.Get.GetSortedEnemiesInRange(this);
        if (VarDetectedTargets.Count == 0)
        {
            return;
        }

        foreach (EodEntity VarEntity in VarDetectedTargets.Values)
        {
            if (AlreadyApplied(VarEntity))
            {
                continue;
            }

            appliedTargets.Add(VarEntity);
            collisionCount++;
            if (_IgnoreDamage == false)
            {
                if (VarEntity.IsDead == false)
                {
                    VarEntity.OnCollideProjectile(this);
                    owner.OnHit(VarEntity);
                }
            }

            CheckHitProjectile(VarEntity);
            ProcessSplash(VarEntity);

            if (IsOutOfPower)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Landing hit of an arc: enemies in range are hit once each with splash, then one hit
    /// projectile is spawned at the landing point whether or not anything was hit.
    /// </summary>
    private void ProcessArcCollision()
    {
        SortedList<float, EodEntity> VarDetectedTargets = EodEntityManager.Get.GetSortedEnemiesInRange(this);
        if (VarDetectedTargets.Count == 0)
        {
            CheckHitProjectile(null);
            return;
        }

        foreach (EodEntity VarEntity in VarDetectedTargets.Values)
        {
            if (AlreadyApplied(VarEntity))
            {
                continue;
            }

            appliedTargets.Add(VarEntity);
            collisionCount++;
            if (_IgnoreDamage == false)
            {
                if (VarEntity.IsDead == false)
                {
                    VarEntity.OnCollideProjectile(this);
                    owner.OnHit(VarEntity);
                }
            }
            ProcessSplash(VarEntity);

            if (IsOutOfPower)
            {
                break;
            }
        }
        CheckHitProjectile(null);
    }

    private bool IsOptionApplyRate(float fCheckRate)
    {
        return true;
    }

    public void Create_OwnerAttatchOptionGroup(EodEntity entity)
    {
        
    }

    public void Create_CollideHitOptionGroup(EodEntity entity)
    {
        
    }

    /// <summary>
    /// Sends a splash hit to every enemy within splashRange of the struck enemy when the table
    /// enables splash.
    /// </summary>
    private void ProcessSplash(EodEntity enemy)
    {
        if (data.hasSplashDamage == false)
        {
            return;
        }
        List<EodEntity> VarEnemies = EodEntityManager.Get.GetEnemiesAroundEnemy(enemy, data.splashRange);
        VarEnemies.ForEach(delegate(EodEntity target)
        {
            target.OnSplashHitBy(this);
        });
    }


    /// <summary>
    /// Events receive elapsed flight time, so their start times are measured from activation.
    /// </summary>
    private void UpdateEvents()
    {
        events.ForEach(delegate(ProjectileEvent currentEvent)
        {
            currentEvent.Update(elapsedTime);
        });
    }

    // Entity에 붙일때 사용하는 함수들 Start
    private void SetTransformByEntityCreator(float angle)
    {
        Vector3 positionOffset = PositionOffset;
        // With a socket the position comes from the socket but the facing from the owner; if the
        // socket is not found the transform is left unchanged.
        if (HasSocket == true)
        {
            Transform VarTr = owner.GetSocketTransform(m_strSocket);
            if (VarTr == null)
            {
                return;
            }
            cachedTransform.position = VarTr.position + VarTr.rotation * positionOffset;
            cachedTransform.rotation = owner.Rotation * Quaternion.AngleAxis(angle, Vector3.up);
            return;
        }
        cachedTransform.position = owner.Position + owner.Rotation * positionOffset;
        cachedTransform.rotation = owner.Rotation * Quaternion.AngleAxis(angle, Vector3.up);
    }

    public bool HasSocket
    {
        get
        {
            return string.IsNullOrEmpty(m_strSocket) ? false : true;
        }
    }


    /// <summary>
    /// Out of range, the projectile is put at skill range toward the nearest enemy rather than on
    /// it.
    /// </summary>
    private void SetTransformByEntityNearestTarget(float angle)
    {
        Vector3 positionOffset = PositionOffset;
        var VarEodEntity = EodEntityManager.Get.GetNearestEnemy(owner);
        if (VarEodEntity != null)
        {
            if (IsTargetInRangeIn(VarEodEntity) == true)
            {
                cachedTransform.position = VarEodEntity.Position + VarEodEntity.Rotation * positionOffset;
                cachedTransform.rotation = VarEodEntity.Rotation * Quaternion.AngleAxis(angle, Vector3.up);
            }
            else
            {
                Vector3 VarPosByLen = GetEnemyDirSkillRangePos(VarEodEntity);
                cachedTransform.position = VarPosByLen + owner.Rotation * positionOffset;
                cachedTransform.rotation = owner.Rotation * Quaternion.AngleAxis(angle, Vector3.up);
            }
        }
        else
        {
            cachedTransform.position = owner.Position + owner.Rotation * positionOffset;
            cachedTransform.rotation = owner.Rotation * Quaternion.AngleAxis(angle, Vector3.up);
        }
    }

    /// <summary>
    /// For example owner at the origin, enemy 12 units along x and range 8 give a point 8 along x,
    /// moved to ground height; without a skill the owner's position is returned.
    /// </summary>
    private Vector3 GetEnemyDirSkillRangePos(EodEntity pTarget)
    {
        if (skill == null)
        {
            return owner.Position;
        }
        Vector3 VarReturn = Vector3.zero;
        Vector3 VarSub = pTarget.Position - owner.Position;
        VarSub.y = 0;
        VarSub.Normalize();
        VarSub *= skill.range;
        VarReturn = owner.Position + VarSub;
        VarReturn = EodMap.GetLandPosition(VarReturn);
        return VarReturn;
    }

    // Entity에 붙일때 사용하는 함수들 End


    private Vector3 CreatedOffset
    {
        get
        {
            return data.CreatedOffset;
        }
    }


    /// <summary>
    /// A new random value is drawn on every read, within plus or minus the table's x and z and with
    /// no height change, so each placement gets its own scatter.
    /// </summary>
    private Vector3 RandomOffset
    {
        get
        {
            float fX = Random.Range(-data.RandomOffset.x, data.RandomOffset.x);
            float fZ = Random.Range(-data.RandomOffset.z, data.RandomOffset.z);
            return new Vector3(fX, 0, fZ);
        }
    }

    private Vector3 PositionOffset
    {
        get
        {
            return RandomOffset + CreatedOffset;
        }
    }
}
