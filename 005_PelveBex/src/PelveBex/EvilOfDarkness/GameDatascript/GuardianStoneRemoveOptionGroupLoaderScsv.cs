/*
 * Reads semicolon-separated lines into remove option groups keyed by their first column, so
 * several lines can feed a single group. Parse splits and trims the lines, ParseRow merges each
 * one into the list, and the callback from the constructor receives the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [ Serializable ]
	public sealed class GuardianStoneRemoveOptionGroupLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<GuardianStoneRemoveOptionGroup> container);
		private ParseCallback postCallback;

		public GuardianStoneRemoveOptionGroupLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			// Capacity is the line count, an upper bound, since merged lines produce fewer groups.
			List<GuardianStoneRemoveOptionGroup> container = new List<GuardianStoneRemoveOptionGroup>(rows.Length);
			foreach(string row in rows)
			    ParseRow(container, row.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<GuardianStoneRemoveOptionGroup> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] fields = text.Split(';');

			int index = 0;
			long removeOptionGroup = ParseLong(fields[index++]);
			int optionDivision = ParseInt(fields[index++]);
			string tecDesc = ParseString(fields[index++]);

			GuardianStoneRemoveOptionGroup data = container.FirstOrDefault((target) => target.removeOptionGroup == removeOptionGroup);
			if(data == null)
			{
			    data = new GuardianStoneRemoveOptionGroup();
			    data.removeOptionGroup = removeOptionGroup;
			    container.Add(data);
			}
			// The list is created on first use so that later rows of the same group append to the
			// same list.
			if(data.unitList == null)
				data.unitList = new List<GuardianStoneRemoveOptionGroup.Unit>();

			// A unit is added only when its optionDivision and tecDesc pair is new within the
			// group; an exact repeat line leaves the group unchanged.
			GuardianStoneRemoveOptionGroup.Unit unit = data.unitList.FirstOrDefault((target) => target.optionDivision == optionDivision && target.tecDesc == tecDesc);
			if(unit == null)
			{
				unit = new GuardianStoneRemoveOptionGroup.Unit();
				unit.optionDivision = optionDivision;
				unit.tecDesc = tecDesc;
				data.unitList.Add(unit);
			}
		}
	}
}
