/*
 * Parses four-column integer lines into ConsumeItem objects, one per non-blank line, and passes
 * the list to the callback supplied to the constructor.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// ConsumeItem 원본 데이터 로더
	/// </summary>
	[Serializable]
	public sealed class ConsumeItemLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<ConsumeItem> container);
		private ParseCallback postCallback = null;

		public ConsumeItemLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		/// <summary>
		/// Whitespace-only text reaches the callback with an empty list, whereas null or empty text
		/// skips the callback.
		/// </summary>
		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] rows = text.Trim().Split('\n');
			List<ConsumeItem> container = new List<ConsumeItem>(rows.Length);

			foreach (string text_row in rows)
			{
				ParseRow(container, text_row.Trim());
			}

			if (this.postCallback != null)
			{
				this.postCallback(container);
			}
		}

		private void ParseRow(List<ConsumeItem> container, string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] fields = text.Split(';');

			int fieldIndex = 0;
			ConsumeItem _element = new ConsumeItem();
			// The four columns are read in this order: fewer than four fields throws, and any
			// extra field is ignored.
			_element.resultItemId = ParseInt(fields[fieldIndex++]);
			_element.stageTypeAbleGroupId = ParseInt(fields[fieldIndex++]);
			_element.consumeDivisionGroupId = ParseInt(fields[fieldIndex++]);
			_element.consumeApplyTime = ParseInt(fields[fieldIndex++]);

			container.Add(_element);
		}
	}
}
