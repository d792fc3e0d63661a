/*
 * Reads TextQuestTitleDescription records from semicolon-separated rows and gives the complete
 * list to the constructor's callback.
 */
using System.Collections.Generic;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript {
	[System.Serializable]
	public sealed class TextQuestTitleDescriptionLoaderScsv : LoaderScsv {
		public delegate void ParseCallback(List<TextQuestTitleDescription> container);
		ParseCallback postCallback = null;

		public TextQuestTitleDescriptionLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			// rows.Length is only an upper bound on the list's size, since blank rows are skipped
			// without adding an item.
			List<TextQuestTitleDescription> temp = new List<TextQuestTitleDescription>(rows.Length);

			foreach(string row in rows)
			{
				ParseRow(temp, row.Trim());
			}

			if(null != postCallback)
				postCallback(temp);
		}

		void ParseRow(List<TextQuestTitleDescription> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			// Splitting on ';' has no quoting or escaping, so a ';' inside a text value would
			// split it and shift every later column.
			string[] fields = text.Split(';');

			int index = 0;

			TextQuestTitleDescription temp = new TextQuestTitleDescription();
			temp.textKey = ParseInt(fields[index++]);
			temp.textKorean = ParseString(fields[index++]);
			temp.textEnglish = ParseString(fields[index++]);
			temp.textChinease = ParseString(fields[index++]);

			container.Add(temp);
		}
	}
}
