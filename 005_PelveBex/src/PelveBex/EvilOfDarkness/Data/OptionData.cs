/*
 * Serializable option record whose value is held in an anti-cheat obscured float instead of a
 * plain float.
 */
using System;

namespace PelveBex.EvilOfDarkness.Data
{
	[System.Serializable]
	public class OptionData
	{
		public int generalCode;
		public int optionDivision;
		
		public int dataType;
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat value;
	}
}
