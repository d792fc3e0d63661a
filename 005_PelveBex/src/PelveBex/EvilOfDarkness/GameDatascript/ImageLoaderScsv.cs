/*
 * Reads image rows from semicolon-separated text into Image records, one per non-blank line, for
 * the constructor's callback.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [ Serializable ]
	public sealed class ImageLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<Image> container);
		private ParseCallback postCallback;

		public ImageLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<Image> container = new List<Image>(rows.Length);
			foreach(string row in rows)
			    ParseRow(container, row.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<Image> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			// Splitting only on semicolons means a path or name that contains one would spill into
			// the next column.
			string[] fields = text.Split(';');

			int index = 0;
			Image t = new Image();

            // One integer code is followed by three string columns: filePath, fileName and
            // atlasName.
            t.generalTypeCode = ParseInt(fields[index++]);
			t.filePath = ParseString(fields[index++]);
			t.fileName = ParseString(fields[index++]);
			t.atlasName = ParseString(fields[index++]);
			container.Add(t);
		}
	}
}
