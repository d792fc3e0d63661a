/*
 * Builds StageArea records from a semicolon-separated table and delivers the list through the
 * callback given to the constructor. Parse feeds each trimmed line to ParseRow, which reads six
 * columns. The last two columns are each parsed as an integer list rather than a single number.
 */
using System.Collections.Generic;
using System;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class StageAreaLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<StageArea> container);

		ParseCallback postCallback;
		public StageAreaLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}
		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			var trimmedText = text.Trim();
			string[] lines = trimmedText.Split('\n');
			List<StageArea> container = new List<StageArea>(lines.Length);
			foreach (var str in lines)
			{
				// Trimming each line also strips a trailing carriage return, so a file with CRLF
				// line ends parses the same as one with LF.
				ParseRow(container, str.Trim());
			}
			// PostCallback 함수를 호출합니다.
			if (postCallback != null)
				postCallback(container);
		}
		void ParseRow(List<StageArea> container, string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			string[] words = text.Split(';');
			if (words.Length < 6)
			{
				var message = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 6 + ", [실제 탐지된 개수] : " + words.Length + "\r\n[내용] : " + text;
				return;
			}
			int index = 0;
			var tableData = new StageArea();
			tableData.areaGeneralTypeCode = ParseInt(words[index++]);
			tableData.stageType = (TableEnum.eInGameMode)ParseEnum(words[index++], typeof(TableEnum.eInGameMode));
			tableData.ownerStage = ParseInt(words[index++]);
			tableData.courseNumber = ParseInt(words[index++]);
			tableData.mapCode = ParseIntList(words[index++]);
			tableData.triggerCode = ParseIntList(words[index++]);
			container.Add(tableData);
		}
	}
}
