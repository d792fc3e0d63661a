/// <summary>
/// Stack kinds: None -1, Single 0, Multiple 1.
/// </summary>
public enum eStackType
{
	None = -1,
	Single = 0,
	Multiple
}
