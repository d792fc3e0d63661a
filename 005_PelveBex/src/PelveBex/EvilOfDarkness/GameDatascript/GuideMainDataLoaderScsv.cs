/*
 * Parses semicolon-separated lines into GuideMainData records, one per non-blank line, and passes
 * the list to the constructor's callback.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [ Serializable ]
	public sealed class GuideMainDataLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<GuideMainData> container);
		private ParseCallback postCallback;

		public GuideMainDataLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<GuideMainData> container = new List<GuideMainData>(rows.Length);
			// ParseRow skips blank lines, including a lone carriage return once it has been
			// trimmed.
			foreach(string row in rows)
			    ParseRow(container, row.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<GuideMainData> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			// Three columns are read in the order generalTypeCode, groupIndex, textGuideMain.
			// Duplicates are kept as separate records, and a row with fewer columns throws
			// IndexOutOfRangeException.
			string[] fields = text.Split(';');

			int index = 0;
			GuideMainData t = new GuideMainData();

            t.generalTypeCode = ParseInt(fields[index++]);
			t.groupIndex = ParseInt(fields[index++]);
			t.textGuideMain = ParseInt(fields[index++]);
			container.Add(t);
		}
	}
}
