/*
 * Holds one guild's war totals: war points and the number of wars, wins and losses.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public sealed class GuildWarRecord
	{
		/// <summary>
		/// This repeats the guild id, so the record can travel separately from the Guild object.
		/// </summary>
		public UInt64 guildId;
		/// <summary>
		/// All counters are unsigned, so negative values cannot be stored in them.
		/// </summary>
		public UInt64 warPoint;
		public UInt32 warCount;
		public UInt32 winCount;
		public UInt32 loseCount;

		public GuildWarRecord()
		{
		}

		public GuildWarRecord(UInt64 guildId, UInt64 warPoint, UInt32 warCount, UInt32 winCount, UInt32 loseCount)
		{
			this.guildId = guildId;
			this.warPoint = warPoint;
			this.warCount = warCount;
			this.winCount = winCount;
			this.loseCount = loseCount;
		}
	}
}
