public enum eEodUILabelColor
{
	White,
	Red,
}
