/// <summary>
/// Guild PvP modes: Invalid 0, TenVsTen 1, FourVsFourVsFour 2.
/// </summary>
public enum eGuildPvpPlayMode
{
	Invalid = 0,
	TenVsTen,
	FourVsFourVsFour
}
