/*
 * Records one elite-stage act: the rewarded clear grade, the repeat count and a first-reward flag.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public class StageEliteActRecord
	{
		/// <summary>
		/// The act number is a signed byte, limiting acts to 127.
		/// </summary>
		public SByte actNumber;
		public Int32 rewardedClearGrade;
		public Int32 repeatCount;
		public Boolean receivedFirstReward;

		public StageEliteActRecord()
		{
		}

		/// <summary>
		/// Stores all four values with no validation.
		/// </summary>
		public StageEliteActRecord(SByte actNumber, Int32 rewardedClearGrade, Int32 repeatCount, Boolean receivedFirstReward)
		{
			this.actNumber = actNumber;
			this.rewardedClearGrade = rewardedClearGrade;
			this.repeatCount = repeatCount;
			this.receivedFirstReward = receivedFirstReward;
		}
	}
}
