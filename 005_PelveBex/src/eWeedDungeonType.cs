/// <summary>
/// Dungeon kinds, with None at -1 and the other members numbered implicitly from 0.
/// </summary>
public enum eWeedDungeonType
{
    None = -1,
    GoldDungeon,
    PotionDungeon,
}
