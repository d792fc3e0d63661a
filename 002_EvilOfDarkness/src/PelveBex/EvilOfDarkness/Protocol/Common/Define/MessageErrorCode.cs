namespace PelveBex.EvilOfDarkness.Protocol.Common.Define
{
	/// <summary>
	/// Result codes as int constants, compared with the int result directly; the numbers are those of eResultCode.
	/// </summary>
	public static class MessageErrorCode
	{
		public const int SUCCESS = (int)eResultCode.R_SUCCESS;
	}
}
