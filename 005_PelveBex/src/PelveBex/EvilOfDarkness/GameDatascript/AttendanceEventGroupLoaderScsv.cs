/*
 * Maps each semicolon-separated row onto one AttendanceEventGroup, made of a code plus start and
 * end dates, and passes the list to the callback. Blank rows and rows with fewer than three fields
 * are skipped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class AttendanceEventGroupLoaderScsv : LoaderScsv
	{	
		private ParseCallback postCallback;

		public AttendanceEventGroupLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			var trimmedText = text.Trim();
			var rows = trimmedText.Split('\n');

			var container = new List<AttendanceEventGroup>(rows.Length);
			foreach(var t in rows)
				ParseRow(container, t.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<AttendanceEventGroup> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;
			
			var fields = text.Split(';');
			var fieldCount = (fields != null ? fields.Length : 0);
			// Rows with fewer than 3 fields are dropped; extra fields are ignored.
			if(fieldCount < 3) {
				var exceptionContent = string.Format("{{0}} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : {0}, [실제 탐지된 개수] : {1}\r\n[내용] : {2}", 3, fieldCount, text);
				return;
			}

			var fieldIndex = 0;
			var item = new AttendanceEventGroup();
			item.eventGroupCode = ParseInt(fields[fieldIndex++]);
			// Both dates go through ParseDateTime, and nothing here checks that the start date
			// comes before the end date.
			item.startDate = ParseDateTime(fields[fieldIndex++]);
			item.endDate = ParseDateTime(fields[fieldIndex++]);
			// Entries are appended in file order with no merging.
			container.Add(item);
		}

		public delegate void ParseCallback(List<AttendanceEventGroup> container);
	}
}
