/*
 * Converts the stage reward table into StageReward records, eleven columns per row, and gives the
 * list to the callback passed to the constructor. Lines are handled in file order, so the list
 * keeps the file's row order, minus blank or short rows.
 */
using System.Collections.Generic;
using System;
using static PelveBex.EvilOfDarkness.Define.Character;
using static PelveBex.EvilOfDarkness.Define.Item;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class StageRewardLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<StageReward> container);

		ParseCallback postCallback;
		public StageRewardLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}
		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			var trimmedText = text.Trim();
			string[] lines = trimmedText.Split('\n');
			List<StageReward> container = new List<StageReward>(lines.Length);
			foreach (var str in lines)
			{
				ParseRow(container, str.Trim());
			}
			// PostCallback 함수를 호출합니다.
			if (postCallback != null)
				postCallback(container);
		}
		void ParseRow(List<StageReward> container, string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			string[] words = text.Split(';');
			// Rows with fewer than eleven words are skipped without adding a record.
			if (words.Length < 11)
			{
				var message = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 11 + ", [실제 탐지된 개수] : " + words.Length + "\r\n[내용] : " + text;
				return;
			}
			int index = 0;
			var tableData = new StageReward();
			tableData.rewardGeneralCode = ParseInt(words[index++]);
			tableData.stageGeneralCode = ParseInt(words[index++]);
			// Three columns are enum columns: class, equip type and grade. Each is parsed by
			// ParseEnum with its enum type, and the class and item enums come from the static
			// usings at the top.
			tableData.requiredClass = (eClass)ParseEnum(words[index++], typeof(eClass));
			tableData.act = ParseInt(words[index++]);
			tableData.stageNo = ParseInt(words[index++]);
			tableData.generalTypeCode = ParseInt(words[index++]);
			tableData.itemMinCount = ParseInt(words[index++]);
			tableData.itemMaxCount = ParseInt(words[index++]);
			tableData.dropRate = ParseSingle(words[index++]);
			tableData.equipType = (eEquipType)ParseEnum(words[index++], typeof(eEquipType));
			tableData.grade = (eGrade)ParseEnum(words[index++], typeof(eGrade));
			container.Add(tableData);
		}
	}
}
