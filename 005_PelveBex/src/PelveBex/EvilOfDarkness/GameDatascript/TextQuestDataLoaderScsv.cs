/*
 * Parses semicolon-separated lines into TextQuestData records, each holding an int key and three
 * strings, and hands the finished list to the constructor's callback.
 */
using System.Collections.Generic;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript {
	[System.Serializable]
	public sealed class TextQuestDataLoaderScsv : LoaderScsv {
		public delegate void ParseCallback(List<TextQuestData> container);
		ParseCallback postCallback = null;

		public TextQuestDataLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<TextQuestData> temp = new List<TextQuestData>(rows.Length);

			foreach(string row in rows)
			{
				ParseRow(temp, row.Trim());
			}

			if(null != postCallback)
				postCallback(temp);
		}

		void ParseRow(List<TextQuestData> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			// Columns are read by position as textKey, textKorean, textEnglish, textChinease. A
			// row with fewer than four fields throws IndexOutOfRangeException, and extra fields
			// are ignored.
			string[] fields = text.Split(';');

			int index = 0;

			TextQuestData temp = new TextQuestData();
			temp.textKey = ParseInt(fields[index++]);
			temp.textKorean = ParseString(fields[index++]);
			temp.textEnglish = ParseString(fields[index++]);
			temp.textChinease = ParseString(fields[index++]);

			container.Add(temp);
		}
	}
}
