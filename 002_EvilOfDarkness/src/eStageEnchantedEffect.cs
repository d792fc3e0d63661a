/// <summary>
/// Flags starting at bit 1, so the values are 2, 4 and 8, and all three together make 14.
/// </summary>
[System.Flags]
public enum eStageEnchantedEffect
{
	None = 0,
	IncreaseItem = 1 << 1,
	IncreaseExperience = 1 << 2,
	IncreaseMoneyGamePlay = 1 << 3
}
