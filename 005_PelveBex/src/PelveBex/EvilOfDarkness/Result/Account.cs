using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Result
{
	/// <summary>
	/// Authentication-server results of sign-up and sign-in, in the 1000 block of the login windows' codes.
	/// </summary>
	public static class Account
	{
		public const int ACCOUNT_ALREADY_USED = 1001;
		public const int NOT_REGISTERED_ACCOUNT = 1011;
		public const int PASSWORD_MISMATCH = 1013;
		public const int AUTHENTICATION_NUMBER_MISMATCH = (int)eResultCode.X1024_EODE_INVALID_AUTH;
		public const int ACCOUNT_DELETED = 1026;
	}
}
