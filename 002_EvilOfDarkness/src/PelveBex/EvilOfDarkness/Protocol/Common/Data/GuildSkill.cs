/*
 * Wraps a Skill for guild use and converts a sequence of skills into an array of wrappers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public sealed class GuildSkill
	{
		public Skill skill;

		/// <summary>
		/// Returns null for null input and an empty array for an empty sequence. Otherwise it keeps
		/// order: for example, two skills give a two-element array, with each skill wrapped once.
		/// </summary>
		public static GuildSkill[] MakeTo(IEnumerable<Skill> datas)
		{
			if (datas == null)
				return null;

			List<GuildSkill> stack = new List<GuildSkill>();
			foreach (Skill v in datas)
			{
				stack.Add(new GuildSkill(v));
			}

			return stack.ToArray();
		}

		public GuildSkill()
		{
		}

		public GuildSkill(Skill skill)
		{
			this.skill = skill;
		}

		/// <summary>
		/// Builds the Skill with lane eSkillLane.None and -1 as its fourth argument.
		/// </summary>
		public GuildSkill(Int32 skillCode, Int32 level)
			: this(new Skill(skillCode, level, eSkillLane.None, -1))
		{
		}
	}
}
