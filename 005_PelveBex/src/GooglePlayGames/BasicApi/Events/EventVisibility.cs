using GooglePlayGames.BasicApi;
using GooglePlayGames.Native;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>Describes whether an event is available to the user.</summary>
    public enum EventVisibility
    {
        /// <summary>The event is not revealed to the user.</summary>
        Hidden = 1,

        /// <summary>The event is revealed to the user.</summary>
        Revealed = 2,
    }
}
