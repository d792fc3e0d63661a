/// <summary>
/// Game-server answer of a request as the guild window reads it; 0 is no error.
/// </summary>
public enum eGameErrorCode
{
	eErr_None = 0,
}
