/*
 * Records one normal-stage act: the rewarded clear grade, the repeat count and a first-reward
 * flag. The field layout is the same as the elite record.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public class StageNormalActRecord
	{
		/// <summary>
		/// SByte limits the act number to 127.
		/// </summary>
		public SByte actNumber;
		public Int32 rewardedClearGrade;
		public Int32 repeatCount;
		public Boolean receivedFirstReward;

		public StageNormalActRecord()
		{
		}

		/// <summary>
		/// Stores the four values as given, in declaration order.
		/// </summary>
		public StageNormalActRecord(SByte actNumber, Int32 rewardedClearGrade, Int32 repeatCount, Boolean receivedFirstReward)
		{
			this.actNumber = actNumber;
			this.rewardedClearGrade = rewardedClearGrade;
			this.repeatCount = repeatCount;
			this.receivedFirstReward = receivedFirstReward;
		}
	}
}
