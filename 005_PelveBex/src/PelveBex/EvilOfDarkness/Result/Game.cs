using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Result
{
	/// <summary>
	/// Game-server result codes that the client names. 2061 (not enough admission, i.e. play count)
	/// and 10301 (no party member found) are the numbers the stage windows test; the friend and
	/// character codes are those of eResultCode.
	/// </summary>
	public static class Game
	{
		public const int NotEnoughAdmission = 2061;
		public const int NOT_ENOUGH_GUARDIAN_RAID_PLAY_COUNT_2061 = NotEnoughAdmission;
		public const int AlreadyCompleteElite = 2062;
		public const int AlreadyCompleteWeekly = 2063;
		public const int AlreadyCompleteRift = 2064;
		public const int RestrictedEnter = 2065;
		public const int FIND_PARTY_MEMBER_FAIL_10301 = 10301;
		public const int NONE = Common.NONE;
		public const int InventoryFull = 3806;
		public const int GemNotEnough = 3807;
		public const int Stage_NotOpen = 3808;
		public const int NotTodayRaidPlayTime = 3809;
		public const int Stage_NotUsed = 2342;

		public enum eCode
		{
			FRIEND_FULL = eResultCode.ERROR_ACCEPT_FRIEND_FAIL_FOR_FULL_FRIEND_COUNT,
			CHARACTER_INFO_NOT_FOUND = eResultCode.E_DATABASE_GET_CACHE_CHARACTER,
			DELETE_NOT_ACTIVE = 3303,
			DELETE_MAX = 3304,
		}

		public static class SearchFriend
		{
			public static class eResultCode
			{
				public const int E_DATABASE_GET_CACHE_CHARACTER = (int)Protocol.Common.Define.eResultCode.E_DATABASE_GET_CACHE_CHARACTER;
			}
		}
	}
}
