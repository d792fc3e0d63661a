/*
 * Turns a semicolon-separated text table into a list of SkillType records and hands it to the
 * callback given at construction. Parse splits the trimmed text into lines. ParseRow turns each
 * non-empty line into one record by reading four columns in fixed order: code, skill type enum,
 * class enum and level limit. The finished list goes to the callback once every line has been
 * handled.
 */
using System.Collections.Generic;
using System;
using static PelveBex.EvilOfDarkness.Define.Character;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class SkillTypeLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<SkillType> container);

		ParseCallback postCallback;
		public SkillTypeLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}
		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			var trimmedText = text.Trim();
			string[] lines = trimmedText.Split('\n');
			List<SkillType> container = new List<SkillType>(lines.Length);
			foreach (var str in lines)
			{
				ParseRow(container, str.Trim());
			}
			// PostCallback 함수를 호출합니다.
			if (postCallback != null)
				postCallback(container);
		}
		void ParseRow(List<SkillType> container, string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			string[] words = text.Split(';');
			// Rows with fewer than four words add nothing, and any words past the fourth are
			// ignored.
			if (words.Length < 4)
			{
				var message = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 4 + ", [실제 탐지된 개수] : " + words.Length + "\r\n[내용] : " + text;
				return;
			}
			int index = 0;
			var tableData = new SkillType();
			tableData.skillCode = ParseInt(words[index++]);
			tableData.skillType = (TableEnum.eSkillType)ParseEnum(words[index++], typeof(TableEnum.eSkillType));
			tableData.requiredClass = (eClass)ParseEnum(words[index++], typeof(eClass));
			tableData.skillLevelLimit = ParseInt(words[index++]);
			container.Add(tableData);
		}
	}
}
