namespace PelveBex.EvilOfDarkness.Protocol.Common.Define
{
	/// <summary>
	/// Result codes under the names some callers use; the numbers are those of eResultCode.
	/// </summary>
	public enum eProtocolErr
	{
		Success = eResultCode.R_SUCCESS,
		Game_No_Nick_Name_Card = eResultCode.Game_No_Nick_Name_Card,
	}
}
