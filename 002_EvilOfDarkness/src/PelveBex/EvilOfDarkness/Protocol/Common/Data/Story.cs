/*
 * Holds a single story code.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public class Story
	{
		public Int32 storyCode;
	}
}
