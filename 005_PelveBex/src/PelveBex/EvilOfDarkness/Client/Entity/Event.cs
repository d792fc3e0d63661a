/*
 * Event objects that entity code passes around, each tagged with an eType value and carrying the
 * inputs and result slots for one request or notification. Each class's static Create asks
 * EventPool.Get for an instance of its eType and casts it, and Release hands the instance back.
 * Create sets no payload fields, so a caller fills inputs after Create. Fields such as
 * usableSkill, reachable and findSocketNode start null or false in their initializers and are read
 * as results.
 */
namespace PelveBex.EvilOfDarkness.Client.Entity
{
    using PelveBex.EvilOfDarkness.Data;
    using PelveBex.EvilOfDarkness.Define;
    using System.Collections.Generic;
    using UnityEngine;
    using PelveBex.EvilOfDarkness.GameDatascript;
    using static PelveBex.EvilOfDarkness.GameDatascript.ApplyAI;
    using Skill = PelveBex.EvilOfDarkness.Client.Skill;
    using Character = PelveBex.EvilOfDarkness.Define.Character;

    /// <summary>
    /// Holds the type tag; subclasses set eventType in their constructors, and outside code can
    /// only read it.
    /// </summary>
    public abstract class EventBase
    {
        protected eType eventType;

        /// <summary>
        /// Protected, so only subclasses can be constructed; callers reach instances through each
        /// subclass's Create.
        /// </summary>
        protected EventBase()
        {

        }

        public eType EventType
        {
            get { return this.eventType; }
        }

        /// <summary>
        /// Passes this instance to EventPool.Get.Release.
        /// </summary>
        public void Release()
        {
            EventPool.Get.Release(this);
        }
    }

    public sealed class OnDataLoaded : EventBase
    {
        /// <summary>
        /// Character data carried by the notification; null until assigned.
        /// </summary>
        public PelveBex.EvilOfDarkness.Data.CharacterInfo info = null;

        public OnDataLoaded()
        {
            this.eventType = eType.OnDataLoaded;
        }

        public static OnDataLoaded Create()
        {
            // The as cast yields null instead of throwing if the pool returns an object of another
            // class for this eType.
            return EventPool.Get.GenerateEvent(eType.OnDataLoaded) as OnDataLoaded;
        }
    }

    /// <summary>
    /// Carries no payload: the type tag alone is the message, so Create and Release are all a
    /// sender needs.
    /// </summary>
    public sealed class OnModelLoaded : EventBase
    {
        public OnModelLoaded()
        {
            this.eventType = eType.OnModelLoaded;
        }

        public static OnModelLoaded Create()
        {
            return EventPool.Get.GenerateEvent(eType.OnModelLoaded) as OnModelLoaded;
        }
    }

    public sealed class ActivateEntity : EventBase
    {
        public ActivateEntity()
        {
            this.eventType = eType.ActivateEntity;
        }

        public static ActivateEntity Create()
        {
            return EventPool.Get.GenerateEvent(eType.ActivateEntity) as ActivateEntity;
        }
    }

    /// <summary>
    /// Times a piece of work: name labels it, and executionTime holds the measured seconds after
    /// End.
    /// </summary>
    public sealed class PerformanceLog : EventBase
    {
        public string name;

        public float executionTime;

        public PerformanceLog()
        {
            this.eventType = eType.PerformanceLog;
        }

        public static PerformanceLog Create()
        {
            return EventPool.Get.GenerateEvent(eType.PerformanceLog) as PerformanceLog;
        }

        /// <summary>
        /// Records the start in real time since startup, which Time.timeScale does not affect.
        /// </summary>
        public void Start()
        {
            this.startTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Meant to follow Start on the same instance: a Start at 12.5 s and an End at 12.8 s give
        /// 0.3.
        /// </summary>
        public void End()
        {
            this.executionTime = Time.realtimeSinceStartup - this.startTime;
        }

        /// <summary>
        /// Zero on a new instance, so End without Start measures from application startup.
        /// </summary>
        float startTime = 0.0f;
    }

    public sealed class OnUpdateMeasuringStatus : EventBase
    {
        /// <summary>
        /// Status payload; null until assigned.
        /// </summary>
        public EodAbilityStatus updateStatus;

        public OnUpdateMeasuringStatus()
        {
            this.eventType = eType.OnUpdateMeasuringStatus;
        }

        public static OnUpdateMeasuringStatus Create()
        {
            return EventPool.Get.GenerateEvent(eType.OnUpdateMeasuringStatus) as OnUpdateMeasuringStatus;

        }
    }

    public sealed class DoBaseAttack : EventBase
    {
        /// <summary>
        /// Stamina amount carried with the request, 0 by default.
        /// </summary>
        public float m_UseStamina = 0.0f;

        public DoBaseAttack()
        {
            this.eventType = eType.DoBaseAttack;
        }

        public static DoBaseAttack Create()
        {
            return EventPool.Get.GenerateEvent(eType.DoBaseAttack) as DoBaseAttack;

        }
    }

    public sealed class DoAttack : EventBase
    {
        public bool Owner;
        public float m_UseStamina = 0.0f;
        public bool m_bEvasionState = false;

        public DoAttack()
        {
            this.eventType = eType.DoAttack;
        }

        public static DoAttack Create()
        {
            return EventPool.Get.GenerateEvent(eType.DoAttack) as DoAttack;

        }

        /// <summary>
        /// Auto-property with no initializer, so it reads 0 unless set.
        /// </summary>
        public int SkillCode { get; set; }
    }

    public sealed class GetUsableSkill : EventBase
    {
        /// <summary>
        /// Result slot, null until something assigns it, so readers check it before use.
        /// </summary>
        public Skill usableSkill = null;

        public GetUsableSkill()
        {
            this.eventType = eType.GetUsableSkill;
        }

        public static GetUsableSkill Create()
        {
            return EventPool.Get.GenerateEvent(eType.GetUsableSkill) as GetUsableSkill;

        }
    }

    public sealed class FindUsableSkill : EventBase
    {
        public bool m_bAutoSkill = true;
        /// <summary>
        /// No initializer, so the list is null unless the caller assigns one.
        /// </summary>
        public List<ApplyCode> m_lst_ApplyAiCode;
        public Skill usableSkill = null;

        public FindUsableSkill()
        {
            this.eventType = eType.FindUsableSkill;
        }

        public static FindUsableSkill Create()
        {
            return EventPool.Get.GenerateEvent(eType.FindUsableSkill) as FindUsableSkill;
        }
    }

    public sealed class FindUsableDashSkill : EventBase
    {
        public bool m_bAutoSkill = true;
        /// <summary>
        /// Starts null; m_bAutoSkill defaults to true on each new instance.
        /// </summary>
        public Skill usableSkill = null;

        public FindUsableDashSkill()
        {
            this.eventType = eType.FindUsableDashSkill;
        }

        public static FindUsableDashSkill Create()
        {
            return EventPool.Get.GenerateEvent(eType.FindUsableDashSkill) as FindUsableDashSkill;
        }
    }

    public sealed class FindUsableBaseSkill : EventBase
    {
        public Skill usableSkill = null;

        public FindUsableBaseSkill()
        {
            this.eventType = eType.FindUsableBaseSkill;
        }

        public static FindUsableBaseSkill Create()
        {
            return EventPool.Get.GenerateEvent(eType.FindUsableBaseSkill) as FindUsableBaseSkill;
        }
    }

    public sealed class OnSkillUsed : EventBase
    {
        public OnSkillUsed()
        {
            this.eventType = eType.OnSkillUsed;
        }

        public static OnSkillUsed Create()
        {
            return EventPool.Get.GenerateEvent(eType.OnSkillUsed) as OnSkillUsed;
        }

        public Skill Skill { get; set; }
    }

    public sealed class GetEquipSkills : EventBase
    {
        /// <summary>
        /// Starts null rather than as an empty list.
        /// </summary>
        public List<Skill> skills = null;

        public GetEquipSkills()
        {
            this.eventType = eType.GetEquipSkills;
        }

        public static GetEquipSkills Create()
        {
            return EventPool.Get.GenerateEvent(eType.GetEquipSkills) as GetEquipSkills;
        }
    }

    public sealed class MoveDirection : EventBase
    {
        public float speed;

        public MoveDirection()
        {
            this.eventType = eType.MoveDirection;
        }

        public static MoveDirection Create()
        {
            return EventPool.Get.GenerateEvent(eType.MoveDirection) as MoveDirection;
        }
    }

    public sealed class NormalMove : EventBase
    {
        /// <summary>
        /// Direction and speed are supplied by the caller; nothing here normalizes the direction.
        /// </summary>
        public Vector3 direction;
        public float speed;

        public NormalMove()
        {
            this.eventType = eType.NormalMove;
        }

        public static NormalMove Create()
        {
            return EventPool.Get.GenerateEvent(eType.NormalMove) as NormalMove;
        }
    }

    public sealed class RotateDirection : EventBase
    {
        public RotateDirection()
        {
            this.eventType = eType.RotateDirection;
        }

        public static RotateDirection Create()
        {
            return EventPool.Get.GenerateEvent(eType.RotateDirection) as RotateDirection;
        }
    }

    public sealed class RotateToNearestTarget : EventBase
    {
        public RotateToNearestTarget()
        {
            this.eventType = eType.RotateToNearestTarget;
        }

        public static RotateToNearestTarget Create()
        {
            return EventPool.Get.GenerateEvent(eType.RotateToNearestTarget) as RotateToNearestTarget;
        }
    }

    public sealed class UpdateMoveForward : EventBase
    {
        public float speed = 0.0f;

        public UpdateMoveForward()
        {
            this.eventType = eType.UpdateMoveForward;
        }

        public static UpdateMoveForward Create()
        {
            return EventPool.Get.GenerateEvent(eType.UpdateMoveForward) as UpdateMoveForward;
        }
    }

    public sealed class UpdateJoysticSkillMove : EventBase
    {
        public float speed = 0.0f;

        public UpdateJoysticSkillMove()
        {
            this.eventType = eType.UpdateJoysticSkillMove;
        }

        public static UpdateJoysticSkillMove Create()
        {
            return EventPool.Get.GenerateEvent(eType.UpdateJoysticSkillMove) as UpdateJoysticSkillMove;
        }
    }

    public sealed class UpdateTeleport : EventBase
    {
        public bool _Forward = false;
        /// <summary>
        /// Defaults to 0, with _Forward false, so both must be set for a non-zero teleport request.
        /// </summary>
        public float _MoveLength = 0.0f;

        public UpdateTeleport()
        {
            this.eventType = eType.UpdateTeleport;
        }

        public static UpdateTeleport Create()
        {
            return EventPool.Get.GenerateEvent(eType.UpdateTeleport) as UpdateTeleport;
        }
    }

    public sealed class OnHit : EventBase
    {
        public OnHit()
        {
            this.eventType = eType.OnHit;
        }

        public static OnHit Create()
        {
            return EventPool.Get.GenerateEvent(eType.OnHit) as OnHit;
        }
    }

    public sealed class OnCollideProjectile : EventBase
    {
        public EodProjectile projectile;

        public OnCollideProjectile()
        {
            this.eventType = eType.OnCollideProjectile;
        }

        public static OnCollideProjectile Create()
        {
            return EventPool.Get.GenerateEvent(eType.OnCollideProjectile) as OnCollideProjectile;
        }
    }

    public sealed class OnDamaged : EventBase
    {
        public EodProjectile projectile;
        public TableEnum.eHitType hitType;
        /// <summary>
        /// Starts as None, so a reader can tell when no attacker class was supplied.
        /// </summary>
        public Character.eClass attackerClass = Character.eClass.None;

        public OnDamaged()
        {
            this.eventType = eType.OnDamaged;
        }

        public static OnDamaged Create()
        {
            return EventPool.Get.GenerateEvent(eType.OnDamaged) as OnDamaged;
        }
    }

    public sealed class IsReachableDestination : EventBase
    {
        /// <summary>
        /// Inputs are position and destPosition; reachable starts false and is read as the answer.
        /// </summary>
        public Vector3 position;
        public bool reachable = false;
        public Vector3 destPosition;

        public IsReachableDestination()
        {
            this.eventType = eType.IsReachableDestination;
        }

        public static IsReachableDestination Create()
        {
            return EventPool.Get.GenerateEvent(eType.IsReachableDestination) as IsReachableDestination;
        }
    }

    public sealed class GetSocketTransform : EventBase
    {
        /// <summary>
        /// Key to look up; findSocketNode starts null and stays null when nothing assigns it.
        /// </summary>
        public string socketNodeKey;
        public Transform findSocketNode = null;

        public GetSocketTransform()
        {
            this.eventType = eType.GetSocketTransform;
        }

        public static GetSocketTransform Create()
        {
            return EventPool.Get.GenerateEvent(eType.GetSocketTransform) as GetSocketTransform;
        }
    }

    public sealed class OnGameStarted : EventBase
    {
        public OnGameStarted()
        {
            this.eventType = eType.OnGameStarted;
        }

        public static OnGameStarted Create()
        {
            return EventPool.Get.GenerateEvent(eType.OnGameStarted) as OnGameStarted;
        }
    }

    public sealed class UseAI : EventBase
    {
        /// <summary>
        /// flag and m_bInGameStartingCheck start false, and m_nAutoState starts at 1.
        /// </summary>
        public bool flag;
        public bool m_bInGameStartingCheck = false;
        public int m_nAutoState = 1;

        public UseAI()
        {
            this.eventType = eType.UseAI;
        }

        public static UseAI Create()
        {
            return EventPool.Get.GenerateEvent(eType.UseAI) as UseAI;
        }
    }
}
