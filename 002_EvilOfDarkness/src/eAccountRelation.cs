/// <summary>
/// Sign-in account kinds, counted from 0, with Guest first.
/// </summary>
public enum eAccountRelation
{
	Guest,
	Custom,
	Google,
	Apple,
	Facebook,
	OneStore
}
