/*
 * Two fixed stage codes, one named the default town stage.
 */
namespace PelveBex.EvilOfDarkness.Client.Define
{
	public static class Temp
	{
		public const int DefaultTownStageCode				= 120200001;
		public const int NewTestTownStageCode				= 120200002;
	}
}
