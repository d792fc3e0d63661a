/// <summary>
/// Guild visibility and lifecycle states, starting at Public = 0.
/// </summary>
public enum eGuildState
{
	Public = 0,
	Private,
	Full,
	Dissolved,
	NONE = Public,      // the state in which the guild's view tells apart joining on permission or at once (EodUIGuildInfoMark)
}
