public enum EClassKind
{
    // values should remain in sync with ClassKind values defined on the server
    None = -1,
    /// <summary>
    /// Player is 0, so a default field means Player rather than None.
    /// </summary>
    Player = 0,
    Monster = 1,
    Npc = 2,
    General = 3,
    User = Player,
    PlayerCharacter = Player
}
