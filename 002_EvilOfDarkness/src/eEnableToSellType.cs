/// <summary>
/// Possible is 0 and Impossible is 1. None is -1.
/// </summary>
public enum eEnableToSellType
{
	None = -1,
	Possible = 0,
	Impossible = 1,
	Disable = 2,
	Enable = 3,
}
