/// <summary>
/// Guild ranking kinds: only Experience (1) besides Invalid (0).
/// </summary>
public enum eGuildRankType
{
	Invalid = 0,
	Experience
}
