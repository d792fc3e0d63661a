using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common
{
	/// <summary>
	/// Result codes as int constants, compared with the int result directly. The friend limits are
	/// 5011 (member count) and 5012 (request count), the numbers the friend windows test.
	/// </summary>
	public static class Error
	{
		public const int NoError = (int)eResultCode.R_SUCCESS;
		public const int FriendInvalidMemberCount = 5011;
		public const int FriendInvalidRequestCount = 5012;
	}
}
