/*
 * Sends a single RotateToNearestTarget event to the owner when the event starts; Update and End do
 * nothing.
 */
using PelveBex.EvilOfDarkness.Client.Entity;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client
{
    public class SkillEventRotateToNearestTarget : TimeEvent
    {
        public override void Start()
        {
            RotateToNearestTarget data = RotateToNearestTarget.Create();

            owner.SendEvent(data);
        }

        public override void End()
        {
        }

        public override void Update()
        {
        }
    }
}
