/*
 * Plays one sound at the projectile's position when the event starts.
 */
namespace PelveBex.EvilOfDarkness.Client
{
    using PelveBex.EvilOfDarkness.Data;

    public sealed class ProjectileEventPlaySound : ProjectileEvent
    {
        public string soundKey;

        public ProjectileEventPlaySound()
        {

        }

        // projectile이 시작해서 detection이 되기 시작할때 호출되는 함수
        public override void Start()
        {
            // Uses the position at Start; the sound does not follow the projectile.
            EodSoundManager.Get.PlaySound(projectile.Position, this.soundKey);
        }
    }
}
