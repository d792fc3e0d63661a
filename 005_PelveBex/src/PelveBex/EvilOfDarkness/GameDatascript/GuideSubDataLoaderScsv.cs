/*
 * Parses semicolon-separated lines into GuideSubData records, one per non-blank line, and passes
 * the list to the constructor's callback.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [ Serializable ]
	public sealed class GuideSubDataLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<GuideSubData> container);
		private ParseCallback postCallback;

		public GuideSubDataLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<GuideSubData> container = new List<GuideSubData>(rows.Length);
			foreach(string row in rows)
			    ParseRow(container, row.Trim());

			// With a null callback the parsed list is built and then dropped.
			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<GuideSubData> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			// Four columns are needed; extra ones are ignored.
			string[] fields = text.Split(';');

			int index = 0;
			GuideSubData t = new GuideSubData();

            // Column order differs from the main guide table: groupIndex comes first here and
            // generalTypeCode second.
            t.groupIndex = ParseInt(fields[index++]);
			t.generalTypeCode = ParseInt(fields[index++]);
			t.textGuideSub = ParseInt(fields[index++]);
			t.textGuideDescription = ParseInt(fields[index++]);
			container.Add(t);
		}
	}
}
