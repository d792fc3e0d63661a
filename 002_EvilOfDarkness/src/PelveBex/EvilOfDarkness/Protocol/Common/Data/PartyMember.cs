/*
 * Describes one party member with the same shape as the guild member, minus the contribution
 * points. The constructor delegates to Set, so creating and refilling an instance take the same
 * path.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public class PartyMember
	{
		public PlayerCache player;
		public PlayerCharacter.Basic characterCache;
		public Boolean enableToJoin;
		/// <summary>
		/// The initializer runs before constructor bodies, so only the parameterless constructor
		/// keeps this starting time. Set always overwrites it.
		/// </summary>
		public DateTime lastJoinedDateTime = TimeUtility.MySQL.DateTimeMinimum;

		public PartyMember()
		{
		}

		public PartyMember(PlayerCache player, PlayerCharacter.Basic characterCache, DateTime lastJoinedDateTime, Boolean enableToJoin)
		{
			Set(player, characterCache, lastJoinedDateTime, enableToJoin);
		}

		/// <summary>
		/// The parameter order puts the time before the flag, which is the reverse of the field
		/// declaration order.
		/// </summary>
		public void Set(PlayerCache player, PlayerCharacter.Basic characterCache, DateTime lastJoinedDateTime, Boolean enableToJoin)
		{
			this.player = player;
			this.characterCache = characterCache;
			this.lastJoinedDateTime = lastJoinedDateTime;
			this.enableToJoin = enableToJoin;
		}
	}
}
