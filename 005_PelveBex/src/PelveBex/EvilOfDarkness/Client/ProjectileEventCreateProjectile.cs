/*
 * Spawns a second projectile from the parent's position when the event starts. The child is built
 * from projectileKey, given the parent's hit duration, owner, skill and skill code, placed on the
 * parent's transform turned by angle, then activated. Setup and SetTransform come before Activate
 * so the child starts with its owner and position already set.
 */
namespace PelveBex.EvilOfDarkness.Client
{
    using PelveBex.EvilOfDarkness.Client.Entity;
    using PelveBex.EvilOfDarkness.Data;
    using PelveBex.EvilOfDarkness.GameDatascript;
    using UnityEngine;

    public sealed class ProjectileEventCreateProjectile : ProjectileEvent
    {
        public string projectileKey = string.Empty;
        public float angle;
        private EodProjectile createdProjectile;

        public ProjectileEventCreateProjectile()
        {
        }

        public override void Start()
        {
            // The child is created fresh on each Start.
            this.createdProjectile = EodProjectileManager.Get.GenerateProjcetile(this.projectileKey);
            this.createdProjectile.HitDuration = projectile.SkillCode.hitStateDuration;
            this.createdProjectile.Setup(projectile.Owner, projectile.Skill, projectile.SkillCode);
            this.createdProjectile.SetTransform(base.projectile.transform, this.angle);
            this.createdProjectile.Activate();
        }
    }
}
