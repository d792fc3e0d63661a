public enum eLabelTextColor
{
	Green,
	Gray,
}
