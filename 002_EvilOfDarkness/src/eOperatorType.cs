/// <summary>
/// Value operators numbered None 0, Add 1, Subtract 2, Set 3.
/// </summary>
public enum eOperatorType
{
	None,
	Add,		// +
	Subtract,	// -
	Set			// =
}
