/*
 * Drives a moving skill each frame, either toward the nearest enemy in auto mode or along the
 * player's joystick otherwise. Auto mode sends NormalMove with a direction taken from input, the
 * enemy or the owner's facing. Manual play sends UpdateJoysticSkillMove with speed only. Certain
 * network modes block auto steering, and some stage-clear states zero the speed while the event is
 * still sent.
 */
using PelveBex.EvilOfDarkness.Client.Entity;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client
{
    public class SkillEventMoveDirectAutoToNearTarget : TimeEvent
    {
        public float moveSpeed;

        public Vector3 direction;
        EodEntity target;

        public override void Start()
        {
            target = EodEntityManager.Get.GetNearestEnemy(owner, 0);

            // Only the no-target case sets a direction here, and Update recomputes it in auto
            // mode.
            if(target == null) direction = owner.Forward;
        }

		public override void End ()
		{
		}

        public override void Update()
        {
            // 멀티 & AI모드에 의해 이동 불가
            bool moveable = true;
            if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
            {
                // A blocked owner is not frozen; it drops into the joystick branch below.
                if (owner.UpdateAblePlayer == false)
                    moveable = false;
            }

            // 각성모드에 의해 이동 불가
            if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode)
            {
                if (owner.m_bNetworkUser)
                    moveable = false;
            }


            // True from the clearing start to the cleared state; the move event is still sent but
            // with speed 0.
            bool stage_clear_state_ending = false;
            if((EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eNormal) ||
                (EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eClearingEnd) ||
                (EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eCleared))
            {
                stage_clear_state_ending = true;
            }
            
            if (owner.AutoMode && moveable)
            {
                // The nearest enemy is looked up again every frame, so the target can switch
                // partway through the skill.
                target = EodEntityManager.Get.GetNearestEnemy(owner, 0);

                if (target != null)
                {
                    // Player input overrides the enemy direction even in auto mode.
                    if (owner.HasInputDirection)
                    {
                        direction = owner.InputDirection;
                    }
                    else
                    {
                        owner.RotateToTarget(target);
                        Vector3 kDirection = target.Position-owner.Position;
                        direction = kDirection.normalized;
                    }
                }
                else
                {
                    direction = Vector3.zero;
                    direction = owner.Direction;
                }

                // The speed is the table value unchanged, not scaled by attack ratio as in
                // SkillEventMoveFoward.
                NormalMove move = NormalMove.Create ();
                move.speed      = moveSpeed;
                              if(stage_clear_state_ending)
                {
                    move.speed      = 0.0f;
                }
                                move.direction  = direction;
                owner.SendEvent (move);

            }
            else
            {
                // 클래스가 전사일때만 꺽임.
                if(owner.ClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Berserker)
                {
                    owner.RotateToDirection();
                }

                // The joystick event carries no direction, so the direction field goes unused on
                // this path.
                UpdateJoysticSkillMove move = UpdateJoysticSkillMove.Create ();
                move.speed      = moveSpeed;
                if(stage_clear_state_ending)
                {
                    move.speed      = 0.0f;
                }
                owner.SendEvent (move);
            }
        }
    }
}
