/*
 * Unity Input Manager axis names for mouse movement, the scroll wheel, and the horizontal and
 * vertical axes.
 */
namespace PelveBex.EvilOfDarkness.Client.Define
{
	public static class Interface
	{
		public const string AxisX = "Mouse X";
		public const string AxisY = "Mouse Y";
		public const string ScrollWheel = "Mouse ScrollWheel";
		public const string AxtisHorizontal = "Horizontal";
		public const string AxtisVertical = "Vertical";
	}
}
