using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Set the source from which you want the data to be fetched.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// ReadCacheOrNetwork is 0, which is also the default of an unset field. ReadNetworkOnly is
        /// 1.
        /// </summary>
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly
    }

    /// <summary>
    /// Defines a collection of scores.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// The leaderboard enums start at 1, so the default value 0 names none of their members.
        /// </summary>
        Public = 1,
        Social = 2
    }

    /// <summary>
    /// Defines the time span of the desired values in this leaderboard.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }

    /// <summary>
    /// Defines the start of the search window for the desired values in this
    /// leaderboard.
    /// </summary>
    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }
}
