// Stands in for the parts of Google Play Games for Unity (GooglePlayGames) that the SDK files in part 005 name but do not hold.
namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes { }
    public enum ResponseStatus { }
    public class PlayerStats { }

    // The client's configuration of the sign-in; the stand-in keeps nothing of it.
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}
