/*
 * Plays an effect for the event's duration, either stuck to the projectile's target or placed at
 * the projectile. The Prepare methods preload the effect by key; Start activates it; End releases
 * it only when the event lasts at least as long as the effect's own duration.
 */
namespace PelveBex.EvilOfDarkness.Client
{
    using PelveBex.EvilOfDarkness.Client.Entity;
    using PelveBex.EvilOfDarkness.Data;
    using PelveBex.EvilOfDarkness.GameDatascript;
    using UnityEngine;

    public sealed class ProjectileEventPlayEffect : ProjectileEvent
    {
        public string effectKey;
        private EodEffect effect;

        public ProjectileEventPlayEffect()
        {
        }

        public override void PrepareResourceNew()
        {
            EodEffectManager.Get.PrepareNew(this.effectKey);
        }

        public override void PrepareResource()
        {
            EodEffectManager.Get.Prepare(this.effectKey);
        }

        public override void Start()
        {
            // NearestEnemyAttatch projectiles parent the effect to their target so it follows the
            // target.
            if (projectile.Data.moveType == TableEnum.eMoveType.NearestEnemyAttatch)
                this.effect = EodEffectManager.Get.ActivateEffectParentAttatch(this.effectKey, base.projectile.Owner, base.projectile.ProjectileTarget, base.projectile.transform, base.duration);
            else
                this.effect = EodEffectManager.Get.ActivateEffect(this.effectKey, base.projectile.Owner, base.projectile.transform, base.duration);
        }

        /// <summary>
        /// The null check covers End running twice or after an effect that failed to activate.
        /// </summary>
        public override void End()
        {
            if (this.effect == null)
            {
                return;
            }

            // Example: event duration 2 and effect duration 1.5 release it here; with duration 1
            // the reference is kept and the effect is not released by this event.
            if (duration >= effect.Data.effectDuration)
            {
                this.effect.Release();
                effect = null;
            }
        }
    }
}
