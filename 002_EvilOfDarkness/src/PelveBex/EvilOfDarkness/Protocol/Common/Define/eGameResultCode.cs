namespace PelveBex.EvilOfDarkness.Protocol.Common.Define
{
	/// <summary>
	/// Result codes as int constants, compared with the int result directly; the numbers are those of eResultCode.
	/// </summary>
	public static class eGameResultCode
	{
		public const int SUCCESS = (int)eResultCode.R_SUCCESS;
		public const int GAME_SUCCESS = SUCCESS;
		public const int LIMIT_CALL_FRQUENCY_WAIT_ERROR = (int)eResultCode.LIMIT_CALL_FRQUENCY_WAIT_ERROR;
		public const int NOT_ENOUGH_POINT = (int)eResultCode.NOT_ENOUGH_POINT;
	}
}
