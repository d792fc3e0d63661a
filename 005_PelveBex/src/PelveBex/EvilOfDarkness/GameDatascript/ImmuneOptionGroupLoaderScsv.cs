/*
 * Groups semicolon-separated immune option lines by the id in the first column, collecting each
 * group's distinct units, and gives the grouped list to the constructor's callback. Parse handles
 * line splitting and trimming; ParseRow either finds the group already in the list or appends a
 * new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [ Serializable ]
	public sealed class ImmuneOptionGroupLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<ImmuneOptionGroup> container);
		private ParseCallback postCallback;

		public ImmuneOptionGroupLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<ImmuneOptionGroup> container = new List<ImmuneOptionGroup>(rows.Length);
			foreach(string row in rows)
			    ParseRow(container, row.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<ImmuneOptionGroup> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] fields = text.Split(';');

			int index = 0;
			long immuneOptionGroup = ParseLong(fields[index++]);
			int optionDivision = ParseInt(fields[index++]);
			string tecDesc = ParseString(fields[index++]);

			// The lookup scans the list from the start, so a group keeps the position of its first
			// row even when its rows are not adjacent.
			ImmuneOptionGroup data = container.FirstOrDefault((target) => target.immuneOptionGroup == immuneOptionGroup);
			if(data == null)
			{
			    data = new ImmuneOptionGroup();
			    data.immuneOptionGroup = immuneOptionGroup;
			    container.Add(data);
			}
			if(data.unitList == null)
				data.unitList = new List<ImmuneOptionGroup.Unit>();

			// Units match on both optionDivision and tecDesc, with tecDesc compared by string
			// value.
			ImmuneOptionGroup.Unit unit = data.unitList.FirstOrDefault((target) => target.optionDivision == optionDivision && target.tecDesc == tecDesc);
			if(unit == null)
			{
				unit = new ImmuneOptionGroup.Unit();
				unit.optionDivision = optionDivision;
				unit.tecDesc = tecDesc;
				data.unitList.Add(unit);
			}
		}
	}
}
