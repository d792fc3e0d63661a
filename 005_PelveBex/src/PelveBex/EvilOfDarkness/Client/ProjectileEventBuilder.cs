/*
 * Turns one ProjectileEvent table row into a runtime event object for a projectile. The switch on
 * eventType picks the class; startTime and duration are always copied, param1 is used as a key,
 * and param2 and param3 are parsed as numbers for the types that need them. Some types also derive
 * fields, such as a heal tick count. A type with no case returns null, so the caller must handle
 * that.
 */
namespace PelveBex.EvilOfDarkness.Client
{
    using PelveBex.EvilOfDarkness.GameDatascript;
    using System.Globalization;
    using System.Runtime.CompilerServices;

    public static class ProjectileEventBuilder
    {
        /// <summary>
        /// pProjectile is not read here; the events get their projectile elsewhere.
        /// </summary>
        public static ProjectileEvent CreateProjectileEvent(PelveBex.EvilOfDarkness.GameDatascript.ProjectileEvent.Unit data, EodProjectile pProjectile)
        {
            EodProjectileEventHealDetection eodProjectileEventHealDetection;
            EodProjectileEventHealDetection eodProjectileEventOwnerHealDetection;
            EodProjectileEventAttPowDetection eodProjectileEventAttPowDetection;
            EodProjectileEventDefPowDetection eodProjectileEventDefPowDetection;
            ProjectileEventCreateProjectile projectileEventCreateProjectile;

            switch (data.eventType)
            {
                case TableEnum.eProjectileEventType.PlaySound:
                    // param1 is the sound key; param2 and param3 are ignored.
                    return new ProjectileEventPlaySound() { startTime = data.startTime, duration = data.duration, soundKey = data.param1 };

                case TableEnum.eProjectileEventType.PlayEffect:
                    return new ProjectileEventPlayEffect() { startTime = data.startTime, duration = data.duration, effectKey = data.param1 };

                case TableEnum.eProjectileEventType.ActivateDetection:
                    // Detection-only types carry timing alone; they read no params.
                    return new ProjectileEventActivateDetection() { startTime = data.startTime, duration = data.duration };

                case TableEnum.eProjectileEventType.DamageIgnoreDetection:
                    return new EodProjectileEventDamageIgnoreDetection1() { startTime = data.startTime, duration = data.duration };

                // Team heal: targets the team, effect lasts the whole event, param2 is the heal
                // percent and param3 the tick interval.
                case TableEnum.eProjectileEventType.TeamHealDetection:
                    eodProjectileEventHealDetection = new EodProjectileEventHealDetection();
                    {
                        eodProjectileEventHealDetection.m_bOwnerTarget = false;
                        eodProjectileEventHealDetection.startTime = data.startTime;
                        eodProjectileEventHealDetection.duration = data.duration;
                        eodProjectileEventHealDetection.effectDuration = data.duration;
                        eodProjectileEventHealDetection.effectKey = data.param1;

                        // Parsed with the invariant culture so "12.5" reads as 12.5 under any
                        // locale; a non-numeric string makes float.Parse throw FormatException. An
                        // empty param leaves the field unset.
                        if (!string.IsNullOrEmpty(data.param2))
                            eodProjectileEventHealDetection.buffPercent = float.Parse(data.param2, CultureInfo.InvariantCulture);

                        if (!string.IsNullOrEmpty(data.param3))
                            eodProjectileEventHealDetection.buffTick = float.Parse(data.param3, CultureInfo.InvariantCulture);

                        // The tick counter starts at zero for each built event.
                        eodProjectileEventHealDetection.m_nBuffNowCount = 0;

                        // A zero, negative or unset interval turns ticking off instead of dividing
                        // by it.
                        if (eodProjectileEventHealDetection.buffTick > 0)
                        {
                            eodProjectileEventHealDetection.m_bUseBuffTick = true;
                            // The quotient is truncated to int, e.g. duration 5.9 and buffTick 2.5
                            // give 2 ticks.
                            eodProjectileEventHealDetection.m_nBuffTickCount = (int)(eodProjectileEventHealDetection.duration / eodProjectileEventHealDetection.buffTick);
                        }
                        else
                        {
                            // Ticking stays off; the tick count is not assigned here.
                            eodProjectileEventHealDetection.m_bUseBuffTick = false;
                        }
                    }
                    return eodProjectileEventHealDetection;

                // Self heal: only the owner is targeted, the effect gets a fixed 1 second, and
                // param3 is not read, so no tick fields are set here.
                case TableEnum.eProjectileEventType.MyselfHelDetection:
                    eodProjectileEventOwnerHealDetection = new EodProjectileEventHealDetection();
                    {
                        eodProjectileEventOwnerHealDetection.m_bOwnerTarget = true;
                        eodProjectileEventOwnerHealDetection.startTime = data.startTime;
                        eodProjectileEventOwnerHealDetection.duration = data.duration;
                        eodProjectileEventOwnerHealDetection.effectDuration = 1.0f;
                        eodProjectileEventOwnerHealDetection.effectKey = data.param1;

                        if (!string.IsNullOrEmpty(data.param2))
                            eodProjectileEventOwnerHealDetection.buffPercent = float.Parse(data.param2, CultureInfo.InvariantCulture);
                    }
                    return eodProjectileEventOwnerHealDetection;

                case TableEnum.eProjectileEventType.TeamAttPowDetection:
                    eodProjectileEventAttPowDetection = new EodProjectileEventAttPowDetection();
                    {
                        eodProjectileEventAttPowDetection.startTime = data.startTime;
                        eodProjectileEventAttPowDetection.duration = data.duration;
                        // The buff and its effect last exactly as long as the event.
                        eodProjectileEventAttPowDetection.effectDuration = data.duration;
                        eodProjectileEventAttPowDetection.effectKey = data.param1;

                        if (!string.IsNullOrEmpty(data.param2))
                            eodProjectileEventAttPowDetection.buffPercent = float.Parse(data.param2, CultureInfo.InvariantCulture);
                    }
                    return eodProjectileEventAttPowDetection;

                case TableEnum.eProjectileEventType.TeamDefPowDetection:
                    // Built like the attack-power event: param1 effect key, param2 buff percent,
                    // effect duration equal to the event duration.
                    eodProjectileEventDefPowDetection = new EodProjectileEventDefPowDetection();
                    {
                        eodProjectileEventDefPowDetection.startTime = data.startTime;
                        eodProjectileEventDefPowDetection.duration = data.duration;
                        eodProjectileEventDefPowDetection.effectDuration = data.duration;
                        eodProjectileEventDefPowDetection.effectKey = data.param1;

                        if (!string.IsNullOrEmpty(data.param2))
                            eodProjectileEventDefPowDetection.buffPercent = float.Parse(data.param2, CultureInfo.InvariantCulture);
                    }
                    return eodProjectileEventDefPowDetection;

                case TableEnum.eProjectileEventType.CreateProjectile:
                    // param1 names the child projectile to spawn when the event starts.
                    projectileEventCreateProjectile = new ProjectileEventCreateProjectile();
                    {
                        projectileEventCreateProjectile.startTime = data.startTime;
                        projectileEventCreateProjectile.duration = data.duration;
                        projectileEventCreateProjectile.projectileKey = data.param1;

                        // A missing param2 gives angle 0, so the child faces the parent's way.
                        if (!string.IsNullOrEmpty(data.param2))
                            projectileEventCreateProjectile.angle = float.Parse(data.param2, CultureInfo.InvariantCulture);
                        else
                            projectileEventCreateProjectile.angle = 0;
                    }
                    return projectileEventCreateProjectile;

                case TableEnum.eProjectileEventType.ShakeCamera:
                    return new ProjectileEventShakeCamera() { startTime = data.startTime, duration = data.duration, shakeEventKey = data.param1 };

                case TableEnum.eProjectileEventType.QuickDetection:
                    return new ProjectileEventQuickDetection() { startTime = data.startTime, duration = data.duration };
            }
            // Table types with no case, and unknown values, produce no event.
            return null;
        }
    }
}
