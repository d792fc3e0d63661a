/*
 * Pairs a guild with its rank type, its position and its Int64 score for a ranking list.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public class GuildRank
	{
		/// <summary>
		/// The guild is stored by reference, so any change to the Guild object shows through here.
		/// </summary>
		public Guild guild;
		public eGuildRankType rankType;
		public Int32 rank;
		public Int64 score;

		public GuildRank()
		{
		}

		/// <summary>
		/// Stores all four values with no check of the rank or score ordering.
		/// </summary>
		public GuildRank(Guild guild, eGuildRankType rankType, Int32 rank, Int64 score)
		{
			this.guild = guild;
			this.rankType = rankType;
			this.rank = rank;
			this.score = score;
		}
	}
}
