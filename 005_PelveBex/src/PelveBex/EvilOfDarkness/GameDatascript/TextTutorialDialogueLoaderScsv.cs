/*
 * Parses semicolon-separated rows into TextTutorialDialogue records and hands the resulting list
 * to the callback supplied when the loader was created.
 */
using System.Collections.Generic;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript {
	[System.Serializable]
	public sealed class TextTutorialDialogueLoaderScsv : LoaderScsv {
		public delegate void ParseCallback(List<TextTutorialDialogue> container);
		/// <summary>
		/// Set once by the constructor. When it is null, Parse still builds the list, but nothing
		/// receives it.
		/// </summary>
		ParseCallback postCallback = null;

		public TextTutorialDialogueLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			// For input "1;a;b;c\r\n\r\n2;d;e;f" the split gives three rows. The middle row trims
			// to empty and is skipped, which leaves two records.
			string[] rows = text.Trim().Split('\n');
			List<TextTutorialDialogue> temp = new List<TextTutorialDialogue>(rows.Length);

			foreach(string row in rows)
			{
				ParseRow(temp, row.Trim());
			}

			if(null != postCallback)
				postCallback(temp);
		}

		void ParseRow(List<TextTutorialDialogue> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] fields = text.Split(';');

			int index = 0;

			TextTutorialDialogue temp = new TextTutorialDialogue();
			temp.textKey = ParseInt(fields[index++]);
			temp.textKorean = ParseString(fields[index++]);
			temp.textEnglish = ParseString(fields[index++]);
			temp.textChinease = ParseString(fields[index++]);

			container.Add(temp);
		}
	}
}
