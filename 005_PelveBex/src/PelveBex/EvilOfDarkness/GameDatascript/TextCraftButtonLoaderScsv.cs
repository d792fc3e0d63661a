/*
 * Reads the craft button text table into TextCraftButton records, each a key plus three language
 * strings, and passes the list to the callback set at construction.
 */
using System.Collections.Generic;
using System;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class TextCraftButtonLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<TextCraftButton> container);

		ParseCallback postCallback;
		public TextCraftButtonLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}
		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			var trimmedText = text.Trim();
			string[] lines = trimmedText.Split('\n');
			// The list is created on each Parse call, so every parse hands the callback a fresh
			// list rather than adding to an earlier one.
			List<TextCraftButton> container = new List<TextCraftButton>(lines.Length);
			foreach (var str in lines)
			{
				ParseRow(container, str.Trim());
			}
			// PostCallback 함수를 호출합니다.
			if (postCallback != null)
				postCallback(container);
		}
		void ParseRow(List<TextCraftButton> container, string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			string[] words = text.Split(';');
			// A row needs four words: the key and the three language columns, in fixed order.
			if (words.Length < 4)
			{
				var message = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 4 + ", [실제 탐지된 개수] : " + words.Length + "\r\n[내용] : " + text;
				return;
			}
			int index = 0;
			var tableData = new TextCraftButton();
			tableData.textKey = ParseInt(words[index++]);
			tableData.textKorean = ParseString(words[index++]);
			tableData.textEnglish = ParseString(words[index++]);
			tableData.textChinease = ParseString(words[index++]);
			container.Add(tableData);
		}
	}
}
