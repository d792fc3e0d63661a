namespace PelveBex.EvilOfDarkness.Protocol.Common.Define
{
	/// <summary>
	/// Result codes under the names some callers use; the numbers are those of eResultCode.
	/// </summary>
	public enum eProtocolResult
	{
		None = (int)eResultCode.R_SUCCESS,
		Success = (int)eResultCode.R_SUCCESS,
		RESULT_CODE_NOT_ENOUGH_PARAMETER = (int)eResultCode.RESULT_CODE_NOT_ENOUGH_PARAMETER,
	}
}
