/*
 * Turns the owner about its up axis by angle, spread over the event as angle/duration per second
 * times frame time, so 90 over 0.5 is 180 per second. When duration is zero the whole turn happens
 * at once in Start.
 */
using PelveBex.EvilOfDarkness.Client.Entity;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client
{
    public sealed class SkillEventRotate : TimeEvent
    {
        public float angle;
        float currentAngle;
        float rotateSpeed;
        bool quickRotate;

        public override void Start()
        {
            currentAngle = 0f;
            if(duration != 0)
            {
                rotateSpeed = angle/duration;
                quickRotate = false;
            }
            else
            {
                rotateSpeed = 0f;
                quickRotate = true;
                owner.RotateByAxisUp(angle);
            }
        }

        public override void Update()
        {
            if(quickRotate)
                return;

            float r = rotateSpeed*Time.deltaTime;
            owner.RotateByAxisUp(r);
        }
    }
}
