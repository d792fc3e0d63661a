/// <summary>
/// Text-table codes of in-game texts; each member is named after its code, so I21085 is text 21085.
/// </summary>
public enum eInGameText
{
	I4 = 4,
	I15 = 15,
	I81 = 81,
	I127 = 127,
	I199 = 199,
	I306 = 306,
	I377 = 377,
	I21017 = 21017,
	I21026 = 21026,
	I21027 = 21027,
	I21028 = 21028,
	I21029 = 21029,
	I21030 = 21030,
	I21032 = 21032,
	I21033 = 21033,
	I21034 = 21034,
	I21035 = 21035,
	I21036 = 21036,
	I21085 = 21085,
	I21086 = 21086,
	I21339 = 21339,
	I21401 = 21401,
}
