/*
 * Parses semicolon-separated lines into BanFilterText entries and hands the list to the
 * constructor's callback. Each non-blank row gives five columns in order: a general type code, a
 * filtering type enum, two flags for names and chat, and the text itself.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// BanFilterText 원본 데이터 로더
	/// </summary>
	[Serializable]
	public sealed class BanFilterTextLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<BanFilterText> container);
		private ParseCallback postCallback = null;

		public BanFilterTextLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		/// <summary>
		/// Empty input skips the callback entirely.
		/// </summary>
		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] rows = text.Trim().Split('\n');
			List<BanFilterText> container = new List<BanFilterText>(rows.Length);

			foreach (string text_row in rows)
			{
				ParseRow(container, text_row.Trim());
			}

			if (this.postCallback != null)
			{
				this.postCallback(container);
			}
		}

		private void ParseRow(List<BanFilterText> container, string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			// Rows are split on every ';', so the filter text itself cannot contain a semicolon;
			// anything after one is not read.
			string[] fields = text.Split(';');

			int fieldIndex = 0;
			BanFilterText _element = new BanFilterText();
			_element.generalTypeCode = ParseGeneralTypeCode(fields[fieldIndex++]);
			_element.filteringType = (eTextFilteringType)ParseEnum(fields[fieldIndex++], typeof(eTextFilteringType));
			_element.adjustName = ParseBool(fields[fieldIndex++]);
			_element.adjustChat = ParseBool(fields[fieldIndex++]);
			_element.text = ParseString(fields[fieldIndex++]);

			container.Add(_element);
		}
	}
}
