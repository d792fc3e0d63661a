/*
 * Records whether the reward for one summon grade has been claimed.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public sealed class ServantCollectionRewardInfo
	{
		/// <summary>
		/// The grade is held as a signed byte, so readers must cast it back to
		/// TableEnum.eSummonGrade.
		/// </summary>
		public SByte grade;
		public Boolean isRewarded;

		public ServantCollectionRewardInfo()
		{
		}

		/// <summary>
		/// Narrows the enum to SByte on the way in.
		/// </summary>
		public ServantCollectionRewardInfo(TableEnum.eSummonGrade grade, Boolean isRewarded)
		{
			this.grade = (SByte)grade;
			this.isRewarded = isRewarded;
		}
	}
}
