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
	OneStore,
	None,
	eAccountRelation_Teltevan,
	Uid,
	// names callers use for the members above
	eGoogle = Google,
	GOOGLE = Google,
	FACEBOOK = Facebook,
	eNone = None,
	NONE = None,
	E_A_PELVEBEX_FORM = Custom,
}
