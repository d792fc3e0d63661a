/*
 * Parses inventory extension lines, five semicolon-separated columns each, into InvenExtend
 * records and passes the list to the constructor's callback.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [ Serializable ]
	public sealed class InvenExtendLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<InvenExtend> container);
		private ParseCallback postCallback;

		public InvenExtendLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		/// <summary>
		/// The callback runs once per call, after every line has been added.
		/// </summary>
		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<InvenExtend> container = new List<InvenExtend>(rows.Length);
			foreach(string row in rows)
			    ParseRow(container, row.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<InvenExtend> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] fields = text.Split(';');

			int index = 0;
			InvenExtend t = new InvenExtend();

            // Columns map in order to extendGrade, increaseValue, accumulateValue, the eEquipType
            // enum and invenExtendPrice. accumulateValue is read as given, not summed from
            // increaseValue here.
            t.extendGrade = ParseInt(fields[index++]);
			t.increaseValue = ParseInt(fields[index++]);
			t.accumulateValue = ParseInt(fields[index++]);
			t.equipType = (eEquipType)ParseEnum(fields[index++], typeof(eEquipType));
			t.invenExtendPrice = ParseInt(fields[index++]);
			container.Add(t);
		}
	}
}
