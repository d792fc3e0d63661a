namespace PelveBex.EvilOfDarkness.Result
{
	/// <summary>
	/// Result codes shared by every module. 0 is success; the common block runs from Min to Max,
	/// right below the client block (Client.Min to Client.Max).
	/// </summary>
	public static class Common
	{
		public const int Min = 0;
		public const int Max = Client.Min - 1;

		public const int Success = 0;
		public const int SUCCESS = Success;
		public const int SUCCEED = Success;
		public const int COMPLETE = Success;
		public const int NONE = Success;

		public static class eCode
		{
			public const int Success = Common.Success;
		}

		/// <summary>
		/// True for a code of a known block (common or client); a negative or unknown code is not
		/// valid.
		/// </summary>
		public static bool IsValid(int result)
		{
			return result >= Min && result <= Client.Max;
		}
	}
}
