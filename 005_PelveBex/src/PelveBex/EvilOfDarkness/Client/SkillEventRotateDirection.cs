/*
 * Sends a fresh RotateDirection event to the owner on every Update; Start and End do nothing.
 */
using PelveBex.EvilOfDarkness.Client.Entity;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client
{
    public class SkillEventRotateDirection : TimeEvent
    {
        public override void Start()
        {
        }

        public override void End()
        {
        }

        public override void Update()
        {
            RotateDirection data = RotateDirection.Create();

            owner.SendEvent(data);
        }
    }
}
