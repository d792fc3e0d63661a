namespace PelveBex.EvilOfDarkness.Protocol.Common
{
	/// <summary>
	/// Result codes of the friend request: 0 is success, 5011 a full friend list, 5012 too many
	/// pending requests.
	/// </summary>
	public static class Error
	{
		public const int NoError = 0;
		public const int FriendInvalidMemberCount = 5011;
		public const int FriendInvalidRequestCount = 5012;
	}
}
