/*
 * Describes a matched opponent by player, character snapshot and deck squad ids.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public class MatchedUser
	{
		public PlayerCache player;
		public PlayerCharacter.Basic character;
		/// <summary>
		/// Holds 64-bit ids. Set stores the array reference, so later edits to the caller's array
		/// show through here.
		/// </summary>
		public UInt64[] deckSquad;

		public MatchedUser()
		{
		}

		public MatchedUser(PlayerCache player, PlayerCharacter.Basic character, UInt64[] deckSquad)
		{
			Set(player, character, deckSquad);
		}

		/// <summary>
		/// The constructor funnels through this method, so refilling an instance and creating one
		/// set the same fields.
		/// </summary>
		public void Set(PlayerCache player, PlayerCharacter.Basic character, UInt64[] deckSquad)
		{
			this.player = player;
			this.character = character;
			this.deckSquad = deckSquad;
		}
	}
}
