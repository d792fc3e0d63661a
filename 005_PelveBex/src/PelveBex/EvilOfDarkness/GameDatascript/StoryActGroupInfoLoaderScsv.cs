/*
 * Reads the story act group table into StoryActGroupInfo records and passes the list to the
 * callback set at construction. ParseRow takes six columns in order, five integers followed by a
 * class enum, so the class must sit in the sixth column.
 */
using System.Collections.Generic;
using System;
using static PelveBex.EvilOfDarkness.Define.Character;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class StoryActGroupInfoLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<StoryActGroupInfo> container);

		ParseCallback postCallback;
		public StoryActGroupInfoLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}
		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			var trimmedText = text.Trim();
			// Splitting on '\n' alone makes every line an entry, blank ones included; the blank
			// ones are filtered out in ParseRow.
			string[] lines = trimmedText.Split('\n');
			List<StoryActGroupInfo> container = new List<StoryActGroupInfo>(lines.Length);
			foreach (var str in lines)
			{
				ParseRow(container, str.Trim());
			}
			// PostCallback 함수를 호출합니다.
			if (postCallback != null)
				postCallback(container);
		}
		void ParseRow(List<StoryActGroupInfo> container, string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			string[] words = text.Split(';');
			// A row with fewer than six words adds no record.
			if (words.Length < 6)
			{
				var message = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 6 + ", [실제 탐지된 개수] : " + words.Length + "\r\n[내용] : " + text;
				return;
			}
			int index = 0;
			var tableData = new StoryActGroupInfo();
			tableData.generalTypeCode = ParseInt(words[index++]);
			tableData.actNumber = ParseInt(words[index++]);
			tableData.previousActNumber = ParseInt(words[index++]);
			tableData.storyCutSceneGroupId = ParseInt(words[index++]);
			tableData.textActGroupInfo = ParseInt(words[index++]);
			tableData.requiredClass = (eClass)ParseEnum(words[index++], typeof(eClass));
			container.Add(tableData);
		}
	}
}
