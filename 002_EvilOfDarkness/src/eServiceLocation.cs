/// <summary>
/// Service regions from Global at 0, then Korea 1, China 2, Europe 3.
/// </summary>
public enum eServiceLocation
{
	Global = 0,
	Korea,
	China,
	Europe
}
