public enum EPlayerFollowType
{
    /// <summary>
    /// eMe is 0, so an unset follow type means the local player.
    /// </summary>
    eMe,
    eFriend,
    ePvPUser,
    eGuild,
    eGuildAlly,
    eGuildEnemy,
}
