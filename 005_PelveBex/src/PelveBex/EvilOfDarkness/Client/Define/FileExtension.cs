/*
 * Holds the Photoshop document file extension, leading dot included.
 */
namespace PelveBex.EvilOfDarkness.Client.Define
{
	public static class FileExtension
	{
		public const string PhotoshopDocument = ".psd";
	}
}
