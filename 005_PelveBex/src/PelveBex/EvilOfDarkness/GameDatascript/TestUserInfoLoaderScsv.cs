/*
 * Reads the test user table into TestUserInfo records and passes the list to the callback given at
 * construction. Each non-empty line with at least three semicolon-separated words becomes one
 * record.
 */
using System.Collections.Generic;
using System;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class TestUserInfoLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<TestUserInfo> container);

		ParseCallback postCallback;
		public TestUserInfoLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}
		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			var trimmedText = text.Trim();
			string[] lines = trimmedText.Split('\n');
			List<TestUserInfo> container = new List<TestUserInfo>(lines.Length);
			foreach (var str in lines)
			{
				ParseRow(container, str.Trim());
			}
			// PostCallback 함수를 호출합니다.
			if (postCallback != null)
				postCallback(container);
		}
		void ParseRow(List<TestUserInfo> container, string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			string[] words = text.Split(';');
			if (words.Length < 3)
			{
				var message = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 3 + ", [실제 탐지된 개수] : " + words.Length + "\r\n[내용] : " + text;
				return;
			}
			int index = 0;
			var tableData = new TestUserInfo();
			// Columns are read as a name string followed by two integers. Here the class column is
			// kept as a plain integer rather than converted through ParseEnum as the other loaders
			// do.
			tableData.userName = ParseString(words[index++]);
			tableData.userGenerelCode = ParseInt(words[index++]);
			tableData.requiredClass = ParseInt(words[index++]);
			container.Add(tableData);
		}
	}
}
