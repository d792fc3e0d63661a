/*
 * Turns semicolon-separated text, one record per line, into a list of AttendanceReward objects and
 * hands that list to the callback given at construction. Parse splits the text into rows, ParseRow
 * fills one object per non-blank row from its fields in a fixed column order, and the shared list
 * collects them in line order.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// AttendanceReward 원본 데이터 로더
	/// </summary>
	[Serializable]
	public sealed class AttendanceRewardLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<AttendanceReward> container);
		private ParseCallback postCallback = null;

		public AttendanceRewardLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		/// <summary>
		/// Null or empty text returns before the callback runs, so the receiver gets no list at all
		/// rather than an empty one.
		/// </summary>
		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			// Trimming the whole text keeps a trailing newline from adding an empty last row, and
			// trimming each row removes a carriage return left by CRLF line endings.
			string[] rows = text.Trim().Split('\n');
			List<AttendanceReward> container = new List<AttendanceReward>(rows.Length);

			foreach (string text_row in rows)
			{
				ParseRow(container, text_row.Trim());
			}

			if (this.postCallback != null)
			{
				this.postCallback(container);
			}
		}

		private void ParseRow(List<AttendanceReward> container, string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] fields = text.Split(';');

			int fieldIndex = 0;
			AttendanceReward _element = new AttendanceReward();
			// Columns are read by position: a row with fewer than eight fields throws
			// IndexOutOfRangeException, and any extra fields are ignored.
			_element.rewardGeneralCode = ParseInt(fields[fieldIndex++]);
			_element.requiredClass = (PelveBex.EvilOfDarkness.Define.Character.eClass)ParseEnum(fields[fieldIndex++], typeof(PelveBex.EvilOfDarkness.Define.Character.eClass));
			_element.attendanceType = (eAttendanceType)ParseEnum(fields[fieldIndex++], typeof(eAttendanceType));
			_element.attendanceNum = ParseInt(fields[fieldIndex++]);
			_element.generalTypeCode = ParseInt(fields[fieldIndex++]);
			_element.itemCount = ParseInt(fields[fieldIndex++]);
			_element.equipType = (eEquipType)ParseEnum(fields[fieldIndex++], typeof(eEquipType));
			_element.grade = (PelveBex.EvilOfDarkness.Define.Item.eGrade)ParseEnum(fields[fieldIndex++], typeof(PelveBex.EvilOfDarkness.Define.Item.eGrade));

			container.Add(_element);
		}
	}
}
