/*
 * Converts the general text table into TextData records, each an integer key with three language
 * strings, and delivers the list to the constructor's callback.
 */
using System.Collections.Generic;
using System;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class TextDataLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<TextData> container);

		ParseCallback postCallback;
		public TextDataLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}
		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			// Trimming the whole text first drops leading and trailing blank lines, so a file
			// ending in a newline gives no empty last entry.
			var trimmedText = text.Trim();
			string[] lines = trimmedText.Split('\n');
			List<TextData> container = new List<TextData>(lines.Length);
			foreach (var str in lines)
			{
				ParseRow(container, str.Trim());
			}
			// PostCallback 함수를 호출합니다.
			if (postCallback != null)
				postCallback(container);
		}
		void ParseRow(List<TextData> container, string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			string[] words = text.Split(';');
			// Short rows are skipped. A text made only of short or blank rows still calls the
			// callback, with an empty list.
			if (words.Length < 4)
			{
				var message = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 4 + ", [실제 탐지된 개수] : " + words.Length + "\r\n[내용] : " + text;
				return;
			}
			int index = 0;
			var tableData = new TextData();
			tableData.textKey = ParseInt(words[index++]);
			tableData.textKorean = ParseString(words[index++]);
			tableData.textEnglish = ParseString(words[index++]);
			tableData.textChinease = ParseString(words[index++]);
			container.Add(tableData);
		}
	}
}
