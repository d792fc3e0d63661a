/*
 * Loads a localized text table into TextCdnMsg records, each holding an integer key and three
 * language strings, and gives the list to the constructor's callback.
 */
using System.Collections.Generic;
using System;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class TextCdnMsgLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<TextCdnMsg> container);

		ParseCallback postCallback;
		public TextCdnMsgLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}
		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			var trimmedText = text.Trim();
			string[] lines = trimmedText.Split('\n');
			List<TextCdnMsg> container = new List<TextCdnMsg>(lines.Length);
			foreach (var str in lines)
			{
				ParseRow(container, str.Trim());
			}
			// PostCallback 함수를 호출합니다.
			if (postCallback != null)
				postCallback(container);
		}
		void ParseRow(List<TextCdnMsg> container, string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			string[] words = text.Split(';');
			// Rows are split on every ';', so a message containing a ';' pushes the later text one
			// column to the right. With four or more words, the first four are still read.
			if (words.Length < 4)
			{
				var message = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 4 + ", [실제 탐지된 개수] : " + words.Length + "\r\n[내용] : " + text;
				return;
			}
			int index = 0;
			var tableData = new TextCdnMsg();
			// Keys are not checked for duplicates, so two rows with the same key give two records.
			tableData.textKey = ParseInt(words[index++]);
			tableData.textKorean = ParseString(words[index++]);
			tableData.textEnglish = ParseString(words[index++]);
			tableData.textChinease = ParseString(words[index++]);
			container.Add(tableData);
		}
	}
}
