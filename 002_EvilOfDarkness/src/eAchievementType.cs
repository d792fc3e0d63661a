/// <summary>
/// Same values as eDataPossessionTarget (Invalid 0, Player 1, Character 2); false in the attribute
/// makes uses warn rather than fail.
/// </summary>
[System.Obsolete("This enumeration is deprecated. Use eDataPossessionTarget instead.", false)]
public enum eAchievementType
{
	Invalid = 0,
	Player,
	Character
}
