/*
 * Plain data holder for a stage's elapsed time and the experience and game money gained.
 */
namespace PelveBex.EvilOfDarkness.Client
{
    public sealed class StageGameResult
    {
        public float elapsedTime;
        public int gainedExperience;
        public int gainedGamePlayMoney;
    }
}
