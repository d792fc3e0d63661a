/// <summary>
/// Item grades numbered 0 to 9 in declaration order, with None as zero.
/// </summary>
public enum eItemGrade
{
	None = 0,
	Normal,
	Superior,
	Rare,
	Unique,
	Heroic,
	Legendary,
	Immortal,
	I,
	goldCard,
}
