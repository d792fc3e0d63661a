/*
 * Each Update sends the owner an UpdateTeleport event forward by _MoveLength, so the event is sent
 * again on every frame the skill event runs.
 */
using PelveBex.EvilOfDarkness.Client.Entity;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client
{
    public class SkillEventTeleportFoward : TimeEvent
    {
        public float _MoveLength;

        public override void Start()
        {
        }

		public override void End ()
		{
		}

        public override void Update()
        {
            UpdateTeleport data  = UpdateTeleport.Create ();

            data._Forward         = true;
            data._MoveLength      = _MoveLength;

            owner.SendEvent (data);
        }
    }
}
