/*
 * Two base file names for indicator assets, kept as plain string constants.
 */
namespace PelveBex.EvilOfDarkness.Client.Define
{
	public static class FileName
	{
		public const string PathIndicator = "PathIndicator";
		public const string EnemyIndicator = "EnemyIndicator";
	}
}
