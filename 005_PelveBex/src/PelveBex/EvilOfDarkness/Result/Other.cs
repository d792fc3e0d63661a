namespace PelveBex.EvilOfDarkness.Result
{
	/// <summary>
	/// Result codes outside the common and client blocks; they start right after Client.Max.
	/// </summary>
	public static class Other
	{
		public const int Min = Client.Max + 1;

		public const int BuyGachaFail = Min;
	}
}
