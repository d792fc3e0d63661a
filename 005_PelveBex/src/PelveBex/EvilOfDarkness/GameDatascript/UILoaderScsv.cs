/*
 * Reads UI entries (name, resource path, dontDestroy flag, bgm index) from semicolon-separated
 * rows and passes the list to the constructor's callback.
 */
using System.Collections.Generic;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript {
	[System.Serializable]
	public sealed class UILoaderScsv : LoaderScsv {
		public delegate void ParseCallback(List<UI> container);
		ParseCallback postCallback = null;

		public UILoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<UI> temp = new List<UI>(rows.Length);

			foreach(string row in rows)
			{
				ParseRow(temp, row.Trim());
			}

			if(null != postCallback)
				postCallback(temp);
		}

		void ParseRow(List<UI> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			// Fields are positional, and each row needs at least four or IndexOutOfRangeException
			// is thrown. A ';' inside name or resourcePath would shift the later columns.
			string[] fields = text.Split(';');

			int index = 0;

			UI temp = new UI();
			temp.name = ParseString(fields[index++]);
			temp.resourcePath = ParseString(fields[index++]);
			temp.dontDestroy = ParseBool(fields[index++]);
			temp.bgmIndex = ParseInt(fields[index++]);

			container.Add(temp);
		}
	}
}
