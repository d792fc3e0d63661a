/*
 * Carries one occupation-war entry: the mode, the season, the record type and value, the reward
 * info code and the achievement state.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public class OccupationWarInfo
	{
		/// <summary>
		/// The mode starts as eNone rather than the enum's zero value. The parameterless
		/// constructor keeps this, and the full constructor overwrites it.
		/// </summary>
		public eOccupationWarMode mode = eOccupationWarMode.eNone;

		public Int32 seasonNumber;

		public eOccupationWarRecordType recordType;
		public Int32 record;

		public Int32 rewardInfoTypeCode;

		public eAchievementState state;

		public OccupationWarInfo()
		{
		}

		/// <summary>
		/// Stores all six values as given. The record's meaning depends on recordType.
		/// </summary>
		public OccupationWarInfo(eOccupationWarMode mode, Int32 seasonNumber, eOccupationWarRecordType recordType, Int32 record, Int32 rewardInfoTypeCode, eAchievementState state)
		{
			this.mode = mode;
			this.seasonNumber = seasonNumber;
			this.recordType = recordType;
			this.record = record;
			this.rewardInfoTypeCode = rewardInfoTypeCode;
			this.state = state;
		}
	}
}
