/// <summary>
/// Text-table codes of the occupation matching window's texts.
/// The table's numbers for these names are not in the sources, so they take a block of their own (9907xxx).
/// </summary>
public enum eLocalText
{
	eLocalText_GameStart = 9907001,
	eLocalText_2P,
	eLocalText_3P,
	eLocalText_4P,
	eLocalText_Change2P,
	eLocalText_Change3P,
	eLocalText_Change4P,
}
