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
	// names callers use for the members above
	eGoogle = Google,
	GOOGLE = Google,
	FACEBOOK = Facebook,
	eNone = None,
	NONE = None,
	// the test units' relations: they make guest accounts and log in with Uid; the account unit checks and makes its
	// account as Teltevan, the guild unit its players as E_A_PELVEBEX_FORM, and both log them in with Uid
	Uid = Guest,
	eAccountRelation_Teltevan = Guest,
	E_A_PELVEBEX_FORM = Guest,
}
