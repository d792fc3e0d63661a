public enum eResultType
{
	Win,
	Lose,
}
