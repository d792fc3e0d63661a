namespace PelveBex.EvilOfDarkness.Result
{
	/// <summary>
	/// Game-server results of stage entry, parties and friends. A name ending in a number carries the
	/// server's number; the others take the 3800 block, and the friend codes reuse eResultCode's.
	/// </summary>
	public static class Game
	{
		public const int NONE = Common.NONE;
		public const int NotEnoughAdmission = 3801;
		public const int AlreadyCompleteElite = 3802;
		public const int AlreadyCompleteRift = 3803;
		public const int AlreadyCompleteWeekly = 3804;
		public const int RestrictedEnter = 3805;
		public const int InventoryFull = 3806;
		public const int GemNotEnough = 3807;
		public const int Stage_NotOpen = 3808;
		public const int NotTodayRaidPlayTime = 3809;
		public const int Stage_NotUsed = 2342;
		public const int NOT_ENOUGH_GUARDIAN_RAID_PLAY_COUNT_2061 = 2061;
		public const int FIND_PARTY_MEMBER_FAIL_10301 = 10301;

		public static class eCode
		{
			public const int DELETE_NOT_ACTIVE = 3811;
			public const int DELETE_MAX = 3812;
			public const int CHARACTER_INFO_NOT_FOUND = (int)Protocol.Common.Define.eResultCode.E_DATABASE_GET_CACHE_CHARACTER;
			public const int FRIEND_FULL = (int)Protocol.Common.Define.eResultCode.ERROR_ACCEPT_FRIEND_FAIL_FOR_FULL_FRIEND_COUNT;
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
