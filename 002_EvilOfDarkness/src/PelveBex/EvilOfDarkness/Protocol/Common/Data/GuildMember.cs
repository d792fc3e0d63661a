/*
 * Describes one guild member as a player reference, a character snapshot, a contribution total, a
 * last-join time and a join flag. The constructor and the public Set method fill the same five
 * fields. An existing instance can therefore be refilled through Set.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public sealed class GuildMember
	{
		public PlayerCache player;
		public PlayerCharacter.Basic characterCache;
		/// <summary>
		/// The contribution total is unsigned, so it cannot hold a negative value.
		/// </summary>
		public UInt32 contributionPoint;
		/// <summary>
		/// This initializer runs before any constructor body, so only the parameterless constructor
		/// keeps it. Set overwrites it.
		/// </summary>
		public DateTime lastJoinedDateTime = TimeUtility.MySQL.DateTimeMinimum;
		public Boolean enableToJoin;

		public GuildMember()
		{
		}

		public GuildMember(PlayerCache player, PlayerCharacter.Basic characterCache, UInt32 contributionPoint, DateTime lastJoinedDateTime, Boolean enableToJoin)
		{
			Set(player, characterCache, contributionPoint, lastJoinedDateTime, enableToJoin);
		}

		/// <summary>
		/// Assigns all five fields. Both object parameters are stored as references.
		/// </summary>
		public void Set(PlayerCache player, PlayerCharacter.Basic characterCache, UInt32 contributionPoint, DateTime lastJoinedDateTime, Boolean enableToJoin)
		{
			this.player = player;
			this.characterCache = characterCache;
			this.contributionPoint = contributionPoint;
			this.lastJoinedDateTime = lastJoinedDateTime;
			this.enableToJoin = enableToJoin;
		}
	}
}
