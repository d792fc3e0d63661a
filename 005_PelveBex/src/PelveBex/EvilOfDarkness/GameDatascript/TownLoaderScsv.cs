/*
 * Turns semicolon-separated rows into Town records of seven columns each and hands the list to the
 * callback given at construction.
 */
using System.Collections.Generic;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript {
	[System.Serializable]
	public sealed class TownLoaderScsv : LoaderScsv {
		public delegate void ParseCallback(List<Town> container);
		ParseCallback postCallback = null;

		public TownLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<Town> temp = new List<Town>(rows.Length);

			foreach(string row in rows)
			{
				ParseRow(temp, row.Trim());
			}

			if(null != postCallback)
				postCallback(temp);
		}

		void ParseRow(List<Town> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] fields = text.Split(';');

			int index = 0;

			Town temp = new Town();
			temp.generalTypeCode = ParseInt(fields[index++]);
			temp.stageType = ParseInt(fields[index++]);
			temp.bgmIndex = ParseInt(fields[index++]);
			// mapCode is the one list-valued column. The row has already been split on ';', so
			// whatever separator ParseIntList uses inside this field cannot be ';'.
			temp.mapCode = ParseIntList(fields[index++]);
			temp.triggerCode = ParseInt(fields[index++]);
			temp.name = ParseString(fields[index++]);
			// limitTimeSecond is the seventh and last field read, and any extra columns are
			// ignored.
			temp.limitTimeSecond = ParseSingle(fields[index++]);

			container.Add(temp);
		}
	}
}
