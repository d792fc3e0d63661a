/*
 * Each Update sends the owner an UpdateMoveForward event whose speed is scaled by the owner's
 * combat AttackRatio.
 */
using PelveBex.EvilOfDarkness.Client.Entity;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client
{
    public class SkillEventMoveFoward : TimeEvent
    {
        public float moveSpeed;

        public override void Start()
        {
        }

		public override void End ()
		{
		}

        public override void Update()
        {
            UpdateMoveForward data  = UpdateMoveForward.Create ();
            // For example, moveSpeed 5 and AttackRatio 1.2 give 6.
            data.speed = moveSpeed * owner.GetCombateAblility().AttackRatio;
            owner.SendEvent (data);
        }
    }
}
