/*
 * Runs the projectile's QuickDetection once when the event starts.
 */
namespace PelveBex.EvilOfDarkness.Client
{
    using PelveBex.EvilOfDarkness.Data;

    public class ProjectileEventQuickDetection : ProjectileEvent
    {
        public ProjectileEventQuickDetection()
        {

        }

        public override void Start()
        {
            base.projectile.QuickDetection();
        }
    }
}
