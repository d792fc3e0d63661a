/// <summary>
/// Owner level of data: Invalid 0, Player 1, Character 2.
/// </summary>
public enum eDataPossessionTarget
{
	Invalid = 0,
	Player,
	Character
}
