namespace PelveBex.EvilOfDarkness.Result
{
	/// <summary>
	/// Success results of the shop purchase requests.
	/// </summary>
	public static class Success
	{
		public const int COMMON = Common.SUCCESS;
	}
}
