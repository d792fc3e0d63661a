/*
 * Holds the version numbers as constants and exposes them packed into one integer, as dotted text,
 * or through a format string.
 */
using System;

namespace PelveBex.EvilOfDarkness
{
	/// <summary>
	/// 버전
	/// </summary>
	public static class Version
	{
		#region Method

		public const int Major = 1;
		public const int Minor = 20;
		public const int Build = 664;

		public static uint Code
		{
			get
			{
				// Major fills the top byte, Minor the next, Build the low 16 bits: 1, 20, 664
				// gives 18088600.
				return (Version.Major << 24) | (Version.Minor << 16) | Version.Build;
			}
		}

		public static string Text
		{
			get
			{
				return String.Format("{0}.{1:D2}.{2:D3}" , Version.Major , Version.Minor , Version.Build);
			}
		}

		public static string MakeFormatString(string format)
		{
			// The format receives Major, Minor and Build as {0}, {1} and {2}.
			return String.Format(format , Version.Major , Version.Minor , Version.Build);
		}

		#endregion
	} // class Version
} // namespace PelveBex.EvilOfDarkness
