using System;

namespace PelveBex
{
	/// <summary>
	/// Time helpers shared by the protocol data and the client.
	/// </summary>
	public static class TimeUtility
	{
		public static class MySQL
		{
			/// <summary>
			/// The smallest DATETIME that MySQL stores; fields default to it until a real time is set.
			/// </summary>
			public static readonly DateTime DateTimeMinimum = new DateTime(1000, 1, 1, 0, 0, 0);

			public static bool IsMinimum(DateTime value) { return value <= DateTimeMinimum; }
		}
	}
}
