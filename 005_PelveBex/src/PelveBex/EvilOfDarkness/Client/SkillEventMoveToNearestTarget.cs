/*
 * Dashes toward the nearest enemy, fixing direction and speed once at Start. Every Update then
 * sends NormalMove with them while turning to face the target.
 */
using PelveBex.EvilOfDarkness.Client.Entity;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client
{
    public class SkillEventMoveToNearestTarget : TimeEvent
    {
        public float distance;
        public float maxDistance;

        float moveSpeed;
        Vector3 direction;
        EodEntity target;

        public override void Start()
        {
            target = EodEntityManager.Get.GetNearestEnemy(owner, 0);

            if(target == null)
            {
                direction = owner.Forward;
                moveSpeed = owner.GetCombateAblility().MoveSpeedPerSec;
            }
            else
            {
                Vector3 v = target.Position-owner.Position;
                // This is the gap left after the target's size and the wanted stop distance: 10
                // apart, size 1 and distance 2 give 7. Capped by maxDistance 5 and spread over
                // duration 0.5, that is speed 10. A target that is already closer gives a negative
                // speed.
                float diff = v.magnitude-target.Size-distance;
                float move = Mathf.Min(maxDistance, diff);
                direction = v.normalized;
                moveSpeed = move/duration;
            }
        }

		public override void End ()
		{
            direction = owner.Forward;
		}

        public override void Update()
        {
            if(target != null)
            {
                owner.RotateToTarget(target);
            }

            NormalMove move = NormalMove.Create ();

            move.speed = moveSpeed;
            move.direction = direction;
            owner.SendEvent (move);
        }
    }
}
