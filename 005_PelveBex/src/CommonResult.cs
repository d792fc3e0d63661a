/// <summary>
/// Result enum whose only member, RESULT_SUCCESS, has the value 0.
/// </summary>
public enum CommonResult
{
	RESULT_SUCCESS,
}
