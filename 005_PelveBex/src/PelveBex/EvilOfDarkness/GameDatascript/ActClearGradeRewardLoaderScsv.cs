/*
 * Turns semicolon-separated text, one record per line, into a flat list of ActClearGradeReward
 * objects and passes that list to the callback given at construction. Parse splits and trims the
 * rows, and ParseRow maps the first 15 fields of each row onto one object in a fixed column order.
 * Blank rows and rows that are too short are dropped without notice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class ActClearGradeRewardLoaderScsv : LoaderScsv
	{	
		/// <summary>
		/// Receives the finished list at the end of Parse; when it is null the parsed list goes
		/// nowhere.
		/// </summary>
		private ParseCallback postCallback;

		public ActClearGradeRewardLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			// Null or empty input returns before the callback, so in that case no list, not even
			// an empty one, is delivered.
			if(string.IsNullOrEmpty(text))
				return;

			var trimmedText = text.Trim();
			var rows = trimmedText.Split('\n');

			var container = new List<ActClearGradeReward>(rows.Length);
			// Trimming each row strips the '\r' of CRLF line endings, which would otherwise stay
			// attached to the last field.
			foreach(var t in rows)
				ParseRow(container, t.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<ActClearGradeReward> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;
			
			var fields = text.Split(';');
			var fieldCount = (fields != null ? fields.Length : 0);
			// Rows with fewer than 15 fields are skipped; fields beyond the 15th are ignored.
			if(fieldCount < 15) {
				var exceptionContent = string.Format("{{0}} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : {0}, [실제 탐지된 개수] : {1}\r\n[내용] : {2}", 15, fieldCount, text);
				return;
			}

			var fieldIndex = 0;
			var item = new ActClearGradeReward();
			item.actGeneralCode = ParseInt(fields[fieldIndex++]);
			item.nameTextKey = ParseInt(fields[fieldIndex++]);
			item.actNo = ParseInt(fields[fieldIndex++]);
			// Columns 4 to 15 are four triples of needStarCount, generalTypeCode and itemCount;
			// for example, a row starting "1;2;3;10;100;5" gives needStarCount1 10,
			// generalTypeCode1 100 and itemCount1 5.
			item.needStarCount1 = ParseInt(fields[fieldIndex++]);
			item.generalTypeCode1 = ParseInt(fields[fieldIndex++]);
			item.itemCount1 = ParseInt(fields[fieldIndex++]);
			item.needStarCount2 = ParseInt(fields[fieldIndex++]);
			item.generalTypeCode2 = ParseInt(fields[fieldIndex++]);
			item.itemCount2 = ParseInt(fields[fieldIndex++]);
			item.needStarCount3 = ParseInt(fields[fieldIndex++]);
			item.generalTypeCode3 = ParseInt(fields[fieldIndex++]);
			item.itemCount3 = ParseInt(fields[fieldIndex++]);
			item.needStarCount4 = ParseInt(fields[fieldIndex++]);
			item.generalTypeCode4 = ParseInt(fields[fieldIndex++]);
			item.itemCount4 = ParseInt(fields[fieldIndex++]);
			// Every valid row appends a new object with no merging, so repeated codes produce
			// repeated entries.
			container.Add(item);
		}

		public delegate void ParseCallback(List<ActClearGradeReward> container);
	}
}
