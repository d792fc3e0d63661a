namespace PelveBex.EvilOfDarkness.Client
{
    using PelveBex.EvilOfDarkness.Data;

    /// <summary>
    /// Makes the projectile detect targets without dealing damage, for the span between Start and
    /// End.
    /// </summary>
    public sealed class EodProjectileEventDamageIgnoreDetection1 : ProjectileEvent
    {
        public EodProjectileEventDamageIgnoreDetection1()
        {

        }

        // projectile이 시작해서 detection이 되기 시작할때 호출되는 함수
        public override void Start()
        {
            projectile.ActivateDetection = true;
            projectile.IgnoreDamage = true;
        }
        // projectile이 end되면서 detection이 멈출때 호출되는 함수
        public override void End()
        {
            // Reverses both flags set in Start so later events begin from the default state.
            projectile.ActivateDetection = false;
            projectile.IgnoreDamage = false;
        }
    }
}
