/// <summary>
/// Indexes of EodDataManager.LabelTextColor, as the windows pass them by number: 0 the normal
/// (white) colour, 1 red for a cost not covered, 2 green, 3 the highlight a success shows.
/// </summary>
public enum eTextColor
{
	Default = 0,
	Red = 1,
	Green = 2,
	LobbyBlue = 3,
	DisableText = 5,
	White = Default,
	eTC_WHITE = White,
	eTC_RED = Red,
}
