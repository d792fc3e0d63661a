using System;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Delegate invoked when an invitation to a real-time or turn-based match is
    /// received. This indicates that the local user has received the invitation on
    /// his or her device.
    /// </summary>
    /// <param name="invitation">Information about the invitation.</param>
    /// <param name="shouldAutoAccept">
    /// Whether to automatically accept the invitation (when the user tapped on
    /// a "push notification" associated with this invitation).
    /// </param>
    public delegate void InvitationReceivedDelegate(Invitation invitation,
        bool shouldAutoAccept);
}
