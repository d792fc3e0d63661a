/*
 * Reads the occupation reward text table into TextOccupationReward records, each a key and three
 * language strings, and passes the finished list to the callback supplied at construction.
 */
using System.Collections.Generic;
using System;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class TextOccupationRewardLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<TextOccupationReward> container);

		/// <summary>
		/// Set once by the constructor. When it is null, Parse still builds the list but nothing
		/// receives it.
		/// </summary>
		ParseCallback postCallback;
		public TextOccupationRewardLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}
		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			var trimmedText = text.Trim();
			string[] lines = trimmedText.Split('\n');
			List<TextOccupationReward> container = new List<TextOccupationReward>(lines.Length);
			foreach (var str in lines)
			{
				ParseRow(container, str.Trim());
			}
			// PostCallback 함수를 호출합니다.
			if (postCallback != null)
				postCallback(container);
		}
		void ParseRow(List<TextOccupationReward> container, string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			string[] words = text.Split(';');
			// Rows of fewer than four words are skipped. The check runs before any word is read,
			// so the indexing below stays in range.
			if (words.Length < 4)
			{
				var message = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 4 + ", [실제 탐지된 개수] : " + words.Length + "\r\n[내용] : " + text;
				return;
			}
			int index = 0;
			var tableData = new TextOccupationReward();
			tableData.textKey = ParseInt(words[index++]);
			tableData.textKorean = ParseString(words[index++]);
			tableData.textEnglish = ParseString(words[index++]);
			tableData.textChinease = ParseString(words[index++]);
			container.Add(tableData);
		}
	}
}
