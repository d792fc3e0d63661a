/*
 * Converts semicolon-separated lines into TextQuestTitle records, each an int key plus three
 * strings, and passes the list to the callback held from construction, in file order.
 */
using System.Collections.Generic;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript {
	[System.Serializable]
	public sealed class TextQuestTitleLoaderScsv : LoaderScsv {
		public delegate void ParseCallback(List<TextQuestTitle> container);
		ParseCallback postCallback = null;

		public TextQuestTitleLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<TextQuestTitle> temp = new List<TextQuestTitle>(rows.Length);

			foreach(string row in rows)
			{
				ParseRow(temp, row.Trim());
			}

			if(null != postCallback)
				postCallback(temp);
		}

		void ParseRow(List<TextQuestTitle> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] fields = text.Split(';');

			int index = 0;

			TextQuestTitle temp = new TextQuestTitle();
			// Columns are positional, with index running 0 to 3. A shorter row throws
			// IndexOutOfRangeException, which stops the whole Parse before the callback is
			// reached.
			temp.textKey = ParseInt(fields[index++]);
			temp.textKorean = ParseString(fields[index++]);
			temp.textEnglish = ParseString(fields[index++]);
			temp.textChinease = ParseString(fields[index++]);

			container.Add(temp);
		}
	}
}
