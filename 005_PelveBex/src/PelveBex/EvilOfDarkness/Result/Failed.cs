namespace PelveBex.EvilOfDarkness.Result
{
	/// <summary>
	/// Failure results of the shop purchase requests, in the 3900 block.
	/// </summary>
	public static class Failed
	{
		public const int NOT_CONTAIN_PURCHASE_GOODS = 3901;
	}
}
