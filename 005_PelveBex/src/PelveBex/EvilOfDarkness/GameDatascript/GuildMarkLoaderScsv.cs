/*
 * Parses semicolon-separated guild mark lines into GuildMark records and hands the list to the
 * constructor's callback after the last line.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [ Serializable ]
	public sealed class GuildMarkLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<GuildMark> container);
		private ParseCallback postCallback;

		public GuildMarkLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			// One record is added per non-blank line.
			List<GuildMark> container = new List<GuildMark>(rows.Length);
			foreach(string row in rows)
			    ParseRow(container, row.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<GuildMark> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] fields = text.Split(';');

			int index = 0;
			GuildMark t = new GuildMark();

            t.generalTypeCode = ParseInt(fields[index++]);
			t.iconImageCode = ParseInt(fields[index++]);
			// The third column goes through ParseEnum with the eGuildMarkType type, and the result
			// is cast back; which text it accepts is decided by ParseEnum, not by this class.
			t.guildMarkType = (eGuildMarkType)ParseEnum(fields[index++], typeof(eGuildMarkType));
			container.Add(t);
		}
	}
}
