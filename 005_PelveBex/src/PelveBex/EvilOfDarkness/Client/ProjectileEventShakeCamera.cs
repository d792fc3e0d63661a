/*
 * Shakes the camera through the projectile owner when the event starts.
 */
namespace PelveBex.EvilOfDarkness.Client
{
    using PelveBex.EvilOfDarkness.Client.Entity;
    using PelveBex.EvilOfDarkness.Data;
    using PelveBex.EvilOfDarkness.GameDatascript;
    using UnityEngine;

    public sealed class ProjectileEventShakeCamera : ProjectileEvent
    {
        public string shakeEventKey;

        public ProjectileEventShakeCamera()
        {

        }

        // project의 event가 시작되었을때 호출되는 함수
        public override void Start()
        {
            // A new ShakeCamera is created for each Start and carries only the key from table
            // param1.
            ShakeCamera shakeCamera = ShakeCamera.Create();
            shakeCamera.shakeKey = shakeEventKey;
            // A null owner makes this call throw.
            projectile.Owner.SendEvent(shakeCamera);
        }
    }
}
