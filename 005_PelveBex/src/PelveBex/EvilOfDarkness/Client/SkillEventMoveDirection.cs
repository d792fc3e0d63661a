/*
 * Pushes a MoveDirection event with the table's moveSpeed to the owner on every Update. No
 * direction is set here, and Start and End do nothing.
 */
using PelveBex.EvilOfDarkness.Client.Entity;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client
{
    public class SkillEventMoveDirection : TimeEvent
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
            MoveDirection MD  = MoveDirection.Create ();

            MD.speed = moveSpeed;
            owner.SendEvent (MD);
        }
    }
}
