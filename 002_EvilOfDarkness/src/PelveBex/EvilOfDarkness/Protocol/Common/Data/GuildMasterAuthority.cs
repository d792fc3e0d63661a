/*
 * Records what a guild master has already used: change counts and last-change times for the name,
 * the mark and the description, plus a count of skill resets. Each change action pairs an Int32
 * count with a DateTime.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public sealed class GuildMasterAuthority
	{
		public Int32 changeNameCount;
		public DateTime changeNameDatetime;
		public Int32 changeMarkCount;
		public DateTime changeMarkDatetime;
		public Int32 changeDescriptionCount;
		public DateTime changeDescriptionDatetime;
		/// <summary>
		/// The skill reset count is the only count here that has no matching timestamp field.
		/// </summary>
		public Int32 skillResetCount;

		public GuildMasterAuthority()
		{
		}

		/// <summary>
		/// Parameters come in count-then-time order for each action and are stored one to one.
		/// </summary>
		public GuildMasterAuthority(Int32 changeNameCount, DateTime changeNameDatetime, Int32 changeMarkCount, DateTime changeMarkDatetime, Int32 changeDescriptionCount, DateTime changeDescriptionDatetime, Int32 skillResetCount)
		{
			this.changeNameCount = changeNameCount;
			this.changeNameDatetime = changeNameDatetime;
			this.changeMarkCount = changeMarkCount;
			this.changeMarkDatetime = changeMarkDatetime;
			this.changeDescriptionCount = changeDescriptionCount;
			this.changeDescriptionDatetime = changeDescriptionDatetime;
			this.skillResetCount = skillResetCount;
		}
	}
}
