namespace PelveBex.EvilOfDarkness.Protocol.Common.Define
{
	/// <summary>
	/// Result codes under the names some callers use; the numbers are those of eResultCode.
	/// </summary>
	public enum eProtocolResult
	{
		None = eResultCode.R_SUCCESS,
		Success = eResultCode.R_SUCCESS,
		RESULT_CODE_NOT_ENOUGH_PARAMETER = eResultCode.RESULT_CODE_NOT_ENOUGH_PARAMETER,
	}
}
