/*
 * Carries a player summary for lists and lookups: identity, nickname, guardian level, last login,
 * the last-played and representative characters, and guild membership. The full constructor leaves
 * several fields untouched. Those fields are the representative combat power, the guild name, the
 * membership value and the costume image code. They keep their initial values until a caller
 * assigns them.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public sealed class PlayerCache
	{
		public UInt64 userId;
		public String nickname;
		public Int32 guardianLevel;
		public UInt64 lastPlayedCharacterId;
		public DateTime lastLoginDatetime;
		public Int32 characterLevel;
		/// <summary>
		/// Both class fields start at -1 rather than 0, and the parameterless constructor keeps
		/// that. The full constructor overwrites them.
		/// </summary>
		public SByte characterClass = -1;
		public UInt64 representativeCharacterId;
		public Int32 representativeCharacterLevel;
		public SByte representativeCharacterClass = -1;
		public Int32 representativeCharacterCombatPower;
		/// <summary>
		/// This is a 64-bit guild id, despite the name. The guild's name is held separately in
		/// guildName.
		/// </summary>
		public UInt64 guild;
		/// <summary>
		/// Starts as String.Empty rather than null, and neither constructor sets it.
		/// </summary>
		public String guildName = String.Empty;
		public SByte guildMembership;
		public DateTime guildAttendanceDateTime;
		/// <summary>
		/// Item code of the costume shown as the player's image; 0 when none is set.
		/// </summary>
		public Int32 ctpImageCharacter;

		public PlayerCache()
		{
		}

		/// <summary>
		/// Note the parameter order: the representative class comes before the guild id, and the
		/// guild attendance time comes last.
		/// </summary>
		public PlayerCache(UInt64 userId, String nickname, Int32 guardianLevel, UInt64 lastPlayedCharacterId, DateTime lastLoginDatetime, Int32 characterLevel, SByte characterClass, UInt64 representativeCharacterId, Int32 representativeCharacterLevel, SByte representativeCharacterClass, UInt64 guild, DateTime guildAttendanceDateTime)
		{
			this.userId = userId;
			this.nickname = nickname;
			this.guardianLevel = guardianLevel;
			this.lastPlayedCharacterId = lastPlayedCharacterId;
			this.lastLoginDatetime = lastLoginDatetime;
			this.characterLevel = characterLevel;
			this.characterClass = characterClass;
			this.representativeCharacterId = representativeCharacterId;
			this.representativeCharacterLevel = representativeCharacterLevel;
			this.representativeCharacterClass = representativeCharacterClass;
			this.guild = guild;
			this.guildAttendanceDateTime = guildAttendanceDateTime;
		}
	}
}
