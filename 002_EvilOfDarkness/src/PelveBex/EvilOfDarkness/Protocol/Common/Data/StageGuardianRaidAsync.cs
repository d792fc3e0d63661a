/*
 * Tracks an in-progress guardian raid stage: grade, party mode, auth number, start time, a
 * top-seconds value and the instant-revive count. The constructor delegates to Set, so creating
 * and refilling an instance assign the same fields.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public class StageGuardianRaidAsync
	{
		public Int32 stageGrade;
		/// <summary>
		/// The party mode is kept as a signed byte, so readers must cast it back to ePartyPlayMode.
		/// </summary>
		public SByte partyPlayMode;
		public UInt64 stageAuthNumber;
		/// <summary>
		/// This initializer survives only in the parameterless constructor, because Set always
		/// overwrites it.
		/// </summary>
		public DateTime startDateTime = TimeUtility.MySQL.DateTimeMinimum;
		public Int32 topSecond;
		public Int32 reviveInstantlyCount;

		public StageGuardianRaidAsync()
		{
		}

		public StageGuardianRaidAsync(Int32 stageGrade, ePartyPlayMode partyPlayMode, UInt64 stageAuthNumber, DateTime startDateTime, Int32 topSecond, Int32 reviveInstantlyCount)
		{
			Set(stageGrade, partyPlayMode, stageAuthNumber, startDateTime, topSecond, reviveInstantlyCount);
		}

		/// <summary>
		/// Narrows the party mode enum to SByte and stores the other values as given.
		/// </summary>
		public void Set(Int32 stageGrade, ePartyPlayMode partyPlayMode, UInt64 stageAuthNumber, DateTime startDateTime, Int32 topSecond, Int32 reviveInstantlyCount)
		{
			this.stageGrade = stageGrade;
			this.partyPlayMode = (SByte)partyPlayMode;
			this.stageAuthNumber = stageAuthNumber;
			this.startDateTime = startDateTime;
			this.topSecond = topSecond;
			this.reviveInstantlyCount = reviveInstantlyCount;
		}
	}
}
