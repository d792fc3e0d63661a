/*
 * Tracks an occupation-war stage session by stage code, auth number and start time.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public sealed class StageOccupationWar
	{
		public Int32 stageCode;
		public UInt64 stageAuthNumber;
		/// <summary>
		/// The parameterless constructor keeps this starting time, and the full constructor
		/// replaces it.
		/// </summary>
		public DateTime startDateTime = TimeUtility.MySQL.DateTimeMinimum;

		public StageOccupationWar()
		{
		}

		/// <summary>
		/// Stores the three values without any check.
		/// </summary>
		public StageOccupationWar(Int32 stageCode, UInt64 stageAuthNumber, DateTime startDateTime)
		{
			this.stageCode = stageCode;
			this.stageAuthNumber = stageAuthNumber;
			this.startDateTime = startDateTime;
		}
	}
}
