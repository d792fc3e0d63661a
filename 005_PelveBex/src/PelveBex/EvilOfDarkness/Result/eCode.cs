namespace PelveBex.EvilOfDarkness.Result
{
	/// <summary>
	/// Game-server results of item crafting; 0 is success, failures take the 3700 block.
	/// </summary>
	public static class eCode
	{
		public const int SUCCESS = Common.SUCCESS;
		public const int CRAFT_COUNT_ERROR = 3701;
		public const int TOO_MANY_MATERIAL = 3702;
		public const int NM_SUCCESS_RESULT = 3703;
		public const int WORTHES_NOT_ENOUGH = 3704;
	}
}
