/// <summary>
/// Colour keys numbered implicitly from None at 0; inserting a member shifts every later value.
/// </summary>
public enum eTextColorKey
{
	None = 0,
	White,
	Yellow,
	Purple,
	Black,
	Lime,
	Bluesky,
	Violet,

	/// <summary> 진홍색 </summary>
	Magenta,
	Gray,
	Basic,
	Blue,
	Chef,
	Fisherman,
	Gold,
	Green,
	Killer,
	Police,
	Pro,
	Red,
	Thief,
	Union,
	eTC_30BCF9,
	eTC_FF0000,
	eTC_FFC600,
	eTC_GUARDIAN,
	eTC_IMPERIUM,
	eTC_IMPERIUMNGUARDIAN,
	eTC_bc9fec,
	eTC_cFFFFFF,
}
