/// <summary>
/// Game error codes; eErr_None, with value 0, is the only one declared.
/// </summary>
public enum eGameErrorCode
{
	eErr_None,
}
