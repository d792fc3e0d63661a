/*
 * Holds a single tutorial code.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public class Tutorial
	{
		public Int32 tutorialCode;
	}
}
