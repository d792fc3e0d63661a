/*
 * Reads guild level rows of three integers each from semicolon-separated text into a list
 * delivered through the constructor's callback.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [ Serializable ]
	public sealed class GuildLevelExperienceLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<GuildLevelExperience> container);
		private ParseCallback postCallback;

		public GuildLevelExperienceLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			// Null or empty input skips both parsing and the callback.
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<GuildLevelExperience> container = new List<GuildLevelExperience>(rows.Length);
			foreach(string row in rows)
			    ParseRow(container, row.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<GuildLevelExperience> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] fields = text.Split(';');

			int index = 0;
			GuildLevelExperience t = new GuildLevelExperience();

            // Columns map in order to level, needExperience and needExperienceToNextLevel. Rows
            // are kept in file order, with no sorting or lookup by level.
            t.level = ParseInt(fields[index++]);
			t.needExperience = ParseInt(fields[index++]);
			t.needExperienceToNextLevel = ParseInt(fields[index++]);
			container.Add(t);
		}
	}
}
