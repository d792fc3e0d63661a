/*
 * Reads a semicolon-separated sound table into SoundClip records, one per non-empty line, and
 * passes the whole list to the callback supplied at construction. Each row's six columns are read
 * in order: name, path, file name, loop flag, base volume and maximum count.
 */
using System.Collections.Generic;
using System;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class SoundClipLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<SoundClip> container);

		ParseCallback postCallback;
		public SoundClipLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}
		protected override void Parse(string text)
		{
			// Null or empty text returns before the callback runs, so in that case the callback
			// never receives even an empty list.
			if (string.IsNullOrEmpty(text))
				return;
			var trimmedText = text.Trim();
			string[] lines = trimmedText.Split('\n');
			List<SoundClip> container = new List<SoundClip>(lines.Length);
			foreach (var str in lines)
			{
				ParseRow(container, str.Trim());
			}
			// PostCallback 함수를 호출합니다.
			if (postCallback != null)
				postCallback(container);
		}
		void ParseRow(List<SoundClip> container, string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			string[] words = text.Split(';');
			// Rows under six words are skipped.
			if (words.Length < 6)
			{
				var message = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 6 + ", [실제 탐지된 개수] : " + words.Length + "\r\n[내용] : " + text;
				return;
			}
			int index = 0;
			var tableData = new SoundClip();
			tableData.name = ParseString(words[index++]);
			tableData.path = ParseString(words[index++]);
			tableData.fileName = ParseString(words[index++]);
			tableData.loop = ParseBool(words[index++]);
			tableData.baseVolume = ParseSingle(words[index++]);
			tableData.maxLimitCount = ParseInt(words[index++]);
			container.Add(tableData);
		}
	}
}
