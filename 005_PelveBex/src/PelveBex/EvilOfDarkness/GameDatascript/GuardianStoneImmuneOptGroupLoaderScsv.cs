/*
 * Turns semicolon-separated text into a list of immune option groups, merging every row that
 * shares a group id into one entry. Parse splits the text into lines, ParseRow folds each line
 * into the shared list, and the finished list goes to the callback passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [ Serializable ]
	public sealed class GuardianStoneImmuneOptGroupLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<GuardianStoneImmuneOptGroup> container);
		private ParseCallback postCallback;

		public GuardianStoneImmuneOptGroupLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			// The outer Trim drops leading and trailing blank lines; each row is trimmed again so
			// a trailing carriage return from CRLF text is removed before ParseRow sees it.
			string[] rows = text.Trim().Split('\n');
			List<GuardianStoneImmuneOptGroup> container = new List<GuardianStoneImmuneOptGroup>(rows.Length);
			foreach(string row in rows)
			    ParseRow(container, row.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<GuardianStoneImmuneOptGroup> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] fields = text.Split(';');

			int index = 0;
			long immuneOptionGroup = ParseLong(fields[index++]);
			int optionDivision = ParseInt(fields[index++]);
			string tecDesc = ParseString(fields[index++]);

			// Rows 7;1;x, 7;2;y and 7;1;x yield one group 7 with two units, because the repeated
			// pair is not added again.
			GuardianStoneImmuneOptGroup data = container.FirstOrDefault((target) => target.immuneOptionGroup == immuneOptionGroup);
			if(data == null)
			{
			    data = new GuardianStoneImmuneOptGroup();
			    data.immuneOptionGroup = immuneOptionGroup;
			    container.Add(data);
			}
			if(data.unitList == null)
				data.unitList = new List<GuardianStoneImmuneOptGroup.Unit>();

			GuardianStoneImmuneOptGroup.Unit unit = data.unitList.FirstOrDefault((target) => target.optionDivision == optionDivision && target.tecDesc == tecDesc);
			if(unit == null)
			{
				unit = new GuardianStoneImmuneOptGroup.Unit();
				unit.optionDivision = optionDivision;
				unit.tecDesc = tecDesc;
				data.unitList.Add(unit);
			}
		}
	}
}
