/// <summary>
/// Indexes of EodDataManager.LabelTextColor, the label colours set on the data manager.
/// </summary>
public enum eTextColor
{
	Default = 0,
	White,
	Red,
	Green,
	LobbyBlue,
	DisableText,
	eTC_WHITE = White,
	eTC_RED = Red,
}
