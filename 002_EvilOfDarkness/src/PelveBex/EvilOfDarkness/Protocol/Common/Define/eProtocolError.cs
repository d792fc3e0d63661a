namespace PelveBex.EvilOfDarkness.Protocol.Common.Define
{
	/// <summary>
	/// Result codes under the names some callers use; the numbers are those of eResultCode.
	/// </summary>
	public enum eProtocolError
	{
		NONE = eResultCode.R_SUCCESS,
	}
}
