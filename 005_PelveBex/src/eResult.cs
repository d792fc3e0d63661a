/// <summary>
/// Protocol results that the occupation party invite popup tells apart: 0 is success, 5009 a
/// missing player.
/// </summary>
public enum eResult
{
	OK = 0,
	PRESENTCE_NOT_FOUND_PRESENT = 5009,
}
