/// <summary>
/// Colour keys, starting at None = 0.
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
	Magenta
}
