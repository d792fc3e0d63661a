/*
 * Carries a guild's identity, mark codes, description, state, master, level, experience, member
 * count and war record as one transfer object. The full constructor fills only the scalar fields,
 * the master reference and the war record. The members, skills and requestPlayers arrays stay null
 * until a caller assigns them.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public sealed class Guild
	{
		public UInt64 guildId;
		public String name;
		public Int32 markCode;
		public Int32 markBorderCode;
		public Int32 markEffectCode;
		public String description;
		/// <summary>
		/// The state is held as a signed byte, so readers must cast it back to eGuildState.
		/// </summary>
		public SByte state;
		public Boolean needJoinPermission;
		public UInt64 masterPlayerId;
		/// <summary>
		/// masterPlayerId and masterPlayer are set independently, so nothing here keeps them in
		/// agreement.
		/// </summary>
		public PlayerCache masterPlayer;
		public Int32 level;
		public Int64 experience;
		public Int32 memberCount;
		public PlayerCache[] members;
		public GuildSkill[] skills;
		public PlayerCache[] requestPlayers;
		public GuildWarRecord guildWarRecord;

		public Guild()
		{
		}

		/// <summary>
		/// The guild state arrives as eGuildState and is narrowed to SByte. The three array fields
		/// are not parameters.
		/// </summary>
		public Guild(UInt64 guildId, String name, Int32 markCode, Int32 markBorderCode, Int32 markEffectCode, String description, eGuildState state, Boolean needJoinPermission, UInt64 masterPlayerId, PlayerCache masterPlayer, Int32 level, Int64 experience, Int32 memberCount, GuildWarRecord guildWarRecord)
		{
			this.guildId = guildId;
			this.name = name;
			this.markCode = markCode;
			this.markBorderCode = markBorderCode;
			this.markEffectCode = markEffectCode;
			this.description = description;
			this.state = (SByte)state;
			this.needJoinPermission = needJoinPermission;
			this.masterPlayerId = masterPlayerId;
			this.masterPlayer = masterPlayer;
			this.level = level;
			this.experience = experience;
			this.memberCount = memberCount;
			this.guildWarRecord = guildWarRecord;
		}
	}
}
