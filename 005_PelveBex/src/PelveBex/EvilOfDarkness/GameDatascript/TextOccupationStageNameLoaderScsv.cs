/*
 * Turns semicolon-separated text, one record per line, into TextOccupationStageName objects. It
 * passes the whole list to the callback given at construction, if one was given.
 */
using System.Collections.Generic;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript {
	[System.Serializable]
	public sealed class TextOccupationStageNameLoaderScsv : LoaderScsv {
		public delegate void ParseCallback(List<TextOccupationStageName> container);
		ParseCallback postCallback = null;

		public TextOccupationStageNameLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			// The outer Trim drops blank lines at both ends. The per-row Trim strips the '\r' left
			// by CRLF line endings, and ParseRow skips rows that end up empty.
			string[] rows = text.Trim().Split('\n');
			List<TextOccupationStageName> temp = new List<TextOccupationStageName>(rows.Length);

			foreach(string row in rows)
			{
				ParseRow(temp, row.Trim());
			}

			if(null != postCallback)
				postCallback(temp);
		}

		void ParseRow(List<TextOccupationStageName> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] fields = text.Split(';');

			int index = 0;

			TextOccupationStageName temp = new TextOccupationStageName();
			temp.textKey = ParseInt(fields[index++]);
			temp.textKorean = ParseString(fields[index++]);
			temp.textEnglish = ParseString(fields[index++]);
			temp.textChinease = ParseString(fields[index++]);

			container.Add(temp);
		}
	}
}
