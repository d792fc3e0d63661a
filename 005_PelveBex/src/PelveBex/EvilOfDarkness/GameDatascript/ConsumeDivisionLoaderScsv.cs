/*
 * Collects semicolon-separated rows into ConsumeDivision groups keyed by group id and hands the
 * list to the constructor's callback. Each non-blank row gives a group id, a consume type enum and
 * an integer value. The row joins the group with that id, which is created the first time the id
 * appears, and adds a Unit unless one with the same type and value already exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// ConsumeDivision 원본 데이터 로더
	/// </summary>
	[Serializable]
	public sealed class ConsumeDivisionLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<ConsumeDivision> container);
		private ParseCallback postCallback = null;

		public ConsumeDivisionLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] rows = text.Trim().Split('\n');
			List<ConsumeDivision> container = new List<ConsumeDivision>(rows.Length);

			foreach (string text_row in rows)
			{
				ParseRow(container, text_row.Trim());
			}

			if (this.postCallback != null)
			{
				this.postCallback(container);
			}
		}

		private void ParseRow(List<ConsumeDivision> container, string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] fields = text.Split(';');

			int fieldIndex = 0;
			int consumeDivisionGroupId = ParseInt(fields[fieldIndex++]);
			eConsumeType consumeType = (eConsumeType)ParseEnum(fields[fieldIndex++], typeof(eConsumeType));
			int consumeDivisionValue = ParseInt(fields[fieldIndex++]);

			// Groups keep the order in which their ids first appear, and rows for one group need
			// not be adjacent because the search covers the whole list.
			ConsumeDivision _element = container.FirstOrDefault(target =>
				true &&
				target.consumeDivisionGroupId == consumeDivisionGroupId &&
				true
			);
			if (_element == null)
			{
				_element = new ConsumeDivision();
				_element.consumeDivisionGroupId = consumeDivisionGroupId;

				container.Add(_element);
			}
			if (_element.unitList == null)
			{
				_element.unitList = new List<ConsumeDivision.Unit>();
			}
			ConsumeDivision.Unit _row = _element.unitList.FirstOrDefault(target =>
				true &&
				target.consumeType == consumeType &&
				target.consumeDivisionValue == consumeDivisionValue &&
				true
			);
			// For example, two rows for group 3 with the same consume type and the value 10 leave
			// a single unit, while a row with a different value adds a second one.
			if (_row == null)
			{
				_row = new ConsumeDivision.Unit();
				_row.consumeType = consumeType;
				_row.consumeDivisionValue = consumeDivisionValue;

				_element.unitList.Add(_row);
			}
		}
	}
}
