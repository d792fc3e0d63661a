/// <summary>
/// Invalid is -1, and the stores start at 0.
/// </summary>
public enum eMarketType
{
	Invalid = -1,

	Playstore,

	Appstore,

	OneStore,
}
