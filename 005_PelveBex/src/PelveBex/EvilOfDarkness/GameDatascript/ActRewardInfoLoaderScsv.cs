/*
 * Reads semicolon-separated rows into a flat list of ActRewardInfo objects, one object for each
 * row with at least ten fields, and passes the list to the constructor's callback. Parse does the
 * line splitting, and ParseRow reads the columns in a fixed order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class ActRewardInfoLoaderScsv : LoaderScsv
	{	
		private ParseCallback postCallback;

		public ActRewardInfoLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			var trimmedText = text.Trim();
			// The whole text is trimmed first, so leading or trailing blank lines do not become
			// empty rows.
			var rows = trimmedText.Split('\n');

			var container = new List<ActRewardInfo>(rows.Length);
			foreach(var t in rows)
				ParseRow(container, t.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<ActRewardInfo> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;
			
			var fields = text.Split(';');
			var fieldCount = (fields != null ? fields.Length : 0);
			// Rows with fewer than 10 fields are skipped silently; any extra trailing fields are
			// ignored.
			if(fieldCount < 10) {
				var exceptionContent = string.Format("{{0}} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : {0}, [실제 탐지된 개수] : {1}\r\n[내용] : {2}", 10, fieldCount, text);
				return;
			}

			var fieldIndex = 0;
			var item = new ActRewardInfo();
			item.actGeneralCode = ParseInt(fields[fieldIndex++]);
			item.nameTextKey = ParseInt(fields[fieldIndex++]);
			// The third column is converted through ParseEnum into eInGameMode; every other column
			// is read as an int.
			item.eStageType = (TableEnum.eInGameMode)ParseEnum(fields[fieldIndex++], typeof(TableEnum.eInGameMode));
			item.actNo = ParseInt(fields[fieldIndex++]);
			item.firstRewardGemCode = ParseInt(fields[fieldIndex++]);
			item.gemRepetitionCount = ParseInt(fields[fieldIndex++]);
			item.gemCount = ParseInt(fields[fieldIndex++]);
			item.rewardGoldCode = ParseInt(fields[fieldIndex++]);
			item.goldRepetitionCount = ParseInt(fields[fieldIndex++]);
			item.goldCount = ParseInt(fields[fieldIndex++]);
			// Rows are appended in file order, and duplicates are kept.
			container.Add(item);
		}

		public delegate void ParseCallback(List<ActRewardInfo> container);
	}
}
