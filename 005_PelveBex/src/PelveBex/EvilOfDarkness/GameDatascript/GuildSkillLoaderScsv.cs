/*
 * Builds GuildSkill records from semicolon-separated lines, eight columns each, and passes the
 * finished list to the constructor's callback.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [ Serializable ]
	public sealed class GuildSkillLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<GuildSkill> container);
		private ParseCallback postCallback;

		public GuildSkillLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<GuildSkill> container = new List<GuildSkill>(rows.Length);
			foreach(string row in rows)
			    ParseRow(container, row.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<GuildSkill> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			// A row shorter than eight columns throws IndexOutOfRangeException, which leaves
			// ParseRow before Add and also escapes Parse, so the callback is not reached.
			string[] fields = text.Split(';');

			int index = 0;
			GuildSkill t = new GuildSkill();

            t.generalTypeCode = ParseInt(fields[index++]);
			t.skillEnchant = ParseInt(fields[index++]);
			t.recommendGuildLevel = ParseInt(fields[index++]);
			t.useGuildlSkillPoint = ParseInt(fields[index++]);
			t.optionCode = ParseInt(fields[index++]);
			// Column six is parsed as an eOptionDataType enum and column seven as a float; every
			// other column is an integer.
			t.dataType = (eOptionDataType)ParseEnum(fields[index++], typeof(eOptionDataType));
			t.optionValue = ParseSingle(fields[index++]);
			t.iconImageCode = ParseInt(fields[index++]);
			container.Add(t);
		}
	}
}
