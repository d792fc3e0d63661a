/*
 * Recycles event objects through a lazily created singleton that holds one queue per event type,
 * indexed by the type's integer value. GenerateEvent dequeues a released instance when that type's
 * queue has one, and otherwise builds a new object through CreateEvent. Release puts an instance
 * back under its own EventType.
 */
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Client.Entity;

namespace PelveBex.EvilOfDarkness.Client.Entity
{
    public sealed class EventPool
    {
        private static EventPool singleton = null;
        
        /// <summary>
        /// The first access builds the instance and calls Initialize before returning it, so the
        /// queues exist before any caller uses them.
        /// </summary>
        public static EventPool Get
        {
            get
            {
                if( singleton == null )
                {
                    singleton = new EventPool();
                    singleton.Initialize();
                }

                return singleton;
            }
        }

        private List<Queue<EventBase>> pool;


        public void Initialize()
        {
            pool = new List<Queue<EventBase>>();

            // Creates 36 empty queues; an event type whose integer value falls outside 0 to 35
            // throws ArgumentOutOfRangeException in Release and in GenerateEvent.
            for (int i = 0; i < 36; ++i)
            {
                var queue = new Queue<EventBase>();
                pool.Add(queue);
            }            
        }

        /// <summary>
        /// The event goes back unchanged, so fields set by its last user are still there when
        /// GenerateEvent hands it out again; releasing the same object twice queues it twice, so
        /// two later callers would share it.
        /// </summary>
        public void Release(EventBase eneityEvent)
        {
            var idx = (int)eneityEvent.EventType;

            pool[idx].Enqueue(eneityEvent);
        }

        /// <summary>
        /// With two released ShakeCamera events queued, two calls return them in release order, and
        /// a third call builds a new one.
        /// </summary>
        public EventBase GenerateEvent(eType eventType)
        {
            var idx = (int)eventType;

            if (pool[idx].Count > 0)
            {
                return pool[idx].Dequeue();
            }

            return CreateEvent(eventType);
        }
        

        private EventBase CreateEvent(eType eventType)
        {
            // Every type requested through Create needs a case here; an unmatched value returns
            // null, which Create's as cast passes on as null.
            switch(eventType)
            {
            case eType.OnDataLoaded: 			return new OnDataLoaded();
            case eType.OnModelLoaded: 			return new OnModelLoaded();
            case eType.ActivateEntity: 			return new ActivateEntity();
            case eType.PerformanceLog: 			return new PerformanceLog();
            case eType.OnUpdateMeasuringStatus: return new OnUpdateMeasuringStatus();
            case eType.DoBaseAttack: 			return new DoBaseAttack();
            case eType.DoAttack: 				return new DoAttack();
            case eType.OnSkillUsed: 			return new OnSkillUsed();
            case eType.GetEquipSkills: 			return new GetEquipSkills();
            case eType.GetUsableSkill: 			return new GetUsableSkill();
            case eType.FindUsableSkill: 		return new FindUsableSkill();
            case eType.FindUsableDashSkill: 	return new FindUsableDashSkill();
            case eType.FindUsableBaseSkill: 	return new FindUsableBaseSkill();
            case eType.MoveDirection: 			return new MoveDirection();
            case eType.NormalMove: 				return new NormalMove();
            case eType.RotateDirection: 		return new RotateDirection();
            case eType.RotateToNearestTarget: 	return new RotateToNearestTarget();
            case eType.UpdateMoveForward: 		return new UpdateMoveForward();
            case eType.UpdateJoysticSkillMove: 	return new UpdateJoysticSkillMove();
            case eType.UpdateTeleport: 			return new UpdateTeleport();
            case eType.GetSocketTransform:		return new GetSocketTransform();
            case eType.OnGameStarted:			return new OnGameStarted();
            case eType.OnHit:					return new OnHit();
            case eType.OnCollideProjectile:		return new OnCollideProjectile();
            case eType.OnDamaged:				return new OnDamaged();
            case eType.IsReachableDestination:	return new IsReachableDestination();
            case eType.UseAI:					return new UseAI() ;
            case eType.UseCameraEnterAI:		return new UseCameraEnterAI() ;
            case eType.InputChanged:			return new InputChanged() ;
            case eType.ShakeCamera:				return new ShakeCamera() ;
            case eType.DoSetupInventory:		return new DoSetupItemInventory() ;
            case eType.EquipItems:				return new EquipItems();
            case eType.ContentsGo:				return new ContentsGo();
            case eType.ContentsUIReset:			return new ContentsUIReset();
            }

            return null;
        }        
    }
}//end of namespace
