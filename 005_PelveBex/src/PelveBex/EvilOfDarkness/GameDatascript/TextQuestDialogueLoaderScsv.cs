/*
 * Builds a list of TextQuestDialogue entries from semicolon-separated lines, one entry per
 * non-blank line in file order, and delivers it through the callback stored by the constructor.
 */
using System.Collections.Generic;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript {
	[System.Serializable]
	public sealed class TextQuestDialogueLoaderScsv : LoaderScsv {
		public delegate void ParseCallback(List<TextQuestDialogue> container);
		/// <summary>
		/// May be null, in which case the parsed list is simply discarded.
		/// </summary>
		ParseCallback postCallback = null;

		public TextQuestDialogueLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			// Null or empty input returns before any list is built, so the callback is not called
			// at all in that case.
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<TextQuestDialogue> temp = new List<TextQuestDialogue>(rows.Length);

			foreach(string row in rows)
			{
				ParseRow(temp, row.Trim());
			}

			if(null != postCallback)
				postCallback(temp);
		}

		void ParseRow(List<TextQuestDialogue> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] fields = text.Split(';');

			int index = 0;

			TextQuestDialogue temp = new TextQuestDialogue();
			temp.textKey = ParseInt(fields[index++]);
			temp.textKorean = ParseString(fields[index++]);
			temp.textEnglish = ParseString(fields[index++]);
			temp.textChinease = ParseString(fields[index++]);

			container.Add(temp);
		}
	}
}
