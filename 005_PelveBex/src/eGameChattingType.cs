/// <summary>
/// Chat scopes with explicit values: eWhisper is 1 and eWorld is 2, despite the order they are
/// listed in.
/// </summary>
public enum eGameChattingType
{
	eGlobal = 0,
	eWorld = 2,
	eWhisper = 1,
	eGuild = 3,
}
