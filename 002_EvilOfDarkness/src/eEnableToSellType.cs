/// <summary>
/// Possible is 0 and Impossible is 1. None is -1.
/// </summary>
public enum eEnableToSellType
{
	None = -1,
	Possible = 0,
	Impossible = 1,
	// names callers use for the members above
	Disable = Impossible,
	Enable = Possible,
}
