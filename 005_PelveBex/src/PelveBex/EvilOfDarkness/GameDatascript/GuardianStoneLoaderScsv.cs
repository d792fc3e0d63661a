/*
 * Builds one GuardianStone record per non-blank line of semicolon-separated text and hands the
 * whole list to the constructor's callback once all lines are read. Parse handles line splitting,
 * and ParseRow maps the 30 columns of a row, in order, onto the record's fields.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [ Serializable ]
	public sealed class GuardianStoneLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<GuardianStone> container);
		private ParseCallback postCallback;

		public GuardianStoneLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		/// <summary>
		/// Null or empty text returns before the callback, so the caller receives nothing rather
		/// than an empty list.
		/// </summary>
		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<GuardianStone> container = new List<GuardianStone>(rows.Length);
			foreach(string row in rows)
			    ParseRow(container, row.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<GuardianStone> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] fields = text.Split(';');

			// index walks the columns, and each assignment consumes the next one, so moving a line
			// shifts every later column onto the wrong field. A row with fewer than 30 columns
			// throws IndexOutOfRangeException, and extra columns are ignored.
			int index = 0;
			GuardianStone t = new GuardianStone();

            // t.index is the record's own field, read from column 0, and is unrelated to the local
            // column counter.
            t.index = ParseInt(fields[index++]);
			t.preconditionDextCode = ParseInt(fields[index++]);
			t.guardianStoneKind = ParseInt(fields[index++]);
			t.affiliationType = ParseInt(fields[index++]);
			t.preconditionAbilityLevel = ParseSingle(fields[index++]);
			t.abilityType = ParseInt(fields[index++]);
			t.preconditionAbilityType = ParseInt(fields[index++]);
			t.baseAbility = ParseSingle(fields[index++]);
			t.preconditionAbility = ParseSingle(fields[index++]);
			t.baseAbilityInvokeRate = ParseSingle(fields[index++]);
			t.levelPerBaseInvokeRate = ParseSingle(fields[index++]);
			t.preconditionAbilityInvokeRate = ParseSingle(fields[index++]);
			t.baseDuration = ParseSingle(fields[index++]);
			t.levelPerBaseDuration = ParseSingle(fields[index++]);
			t.levelPerBaseAbility = ParseSingle(fields[index++]);
			t.limitBaseAbility = ParseSingle(fields[index++]);
			t.param1 = ParseSingle(fields[index++]);
			t.param2 = ParseSingle(fields[index++]);
			t.param3 = ParseSingle(fields[index++]);
			t.param4 = ParseSingle(fields[index++]);
			t.param5 = ParseSingle(fields[index++]);
			t.prefab = ParseString(fields[index++]);
			t.baseIgnoreOptionGroup = ParseLong(fields[index++]);
			t.baseRemoveOptionGroup = ParseLong(fields[index++]);
			t.preconIgnoreOptionGroup = ParseLong(fields[index++]);
			t.preconRemoveOptionGroup = ParseLong(fields[index++]);
			t.magerEffectUiName = ParseString(fields[index++]);
			t.baseBuffImageIndex = ParseInt(fields[index++]);
			t.preconditionBuffImageIndex = ParseInt(fields[index++]);
			t.occupationGstoneSettingLv = ParseInt(fields[index++]);
			container.Add(t);
		}
	}
}
