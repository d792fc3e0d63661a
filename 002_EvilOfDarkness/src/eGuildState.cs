/// <summary>
/// Guild visibility and lifecycle states, starting at Public = 0.
/// </summary>
public enum eGuildState
{
	Public = 0,
	Private,
	Full,
	Dissolved,
	NONE,
}
