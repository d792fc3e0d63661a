public enum EPlayerFollowType
{
    /// <summary>
    /// eMe is 0, so an unset follow type means the local player.
    /// </summary>
    eMe,
    eFriend,
    ePvPUser,
    eGuild,
    eGuildAlly = eGuild, // the guild war's players of both sides (EntityBuilder.CreateGuildGamePlayer), whose AI EodPlayerGenInfo.Activate starts as eGuild's
    eGuildEnemy = eGuild,
}
