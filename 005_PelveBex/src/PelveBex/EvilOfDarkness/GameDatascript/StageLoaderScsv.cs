/*
 * Parses the stage table into Stage records and hands the list to the constructor's callback; at
 * 32 columns per row it is the widest table here. Parse splits the text into trimmed lines.
 * ParseRow maps each row's words onto Stage fields strictly by position, advancing a single index
 * after each read.
 */
using System.Collections.Generic;
using System;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class StageLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<Stage> container);

		ParseCallback postCallback;
		public StageLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}
		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			var trimmedText = text.Trim();
			string[] lines = trimmedText.Split('\n');
			// Capacity is the raw line count, blank lines included, so the list never has to grow
			// even when every line yields a record.
			List<Stage> container = new List<Stage>(lines.Length);
			foreach (var str in lines)
			{
				ParseRow(container, str.Trim());
			}
			// PostCallback 함수를 호출합니다.
			if (postCallback != null)
				postCallback(container);
		}
		void ParseRow(List<Stage> container, string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			string[] words = text.Split(';');
			// A row needs at least 32 words. A shorter row is dropped whole rather than partly
			// filled, and words beyond the 32nd are not read.
			if (words.Length < 32)
			{
				var message = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 32 + ", [실제 탐지된 개수] : " + words.Length + "\r\n[내용] : " + text;
				return;
			}
			// The statements below follow the file's column order. Inserting or removing a column
			// means shifting every later assignment, because index advances by exactly one per
			// field.
			int index = 0;
			var tableData = new Stage();
			tableData.generalTypeCode = ParseInt(words[index++]);
			tableData.stageType = ParseInt(words[index++]);
			tableData.actNumber = ParseInt(words[index++]);
			tableData.stageNumberInAct = ParseInt(words[index++]);
			tableData.recommendAtk = ParseInt(words[index++]);
			tableData.atkRatio = ParseSingle(words[index++]);
			tableData.defRatio = ParseSingle(words[index++]);
			tableData.stageExp = ParseInt(words[index++]);
			tableData.guardianExp = ParseInt(words[index++]);
			tableData.stageGold = ParseInt(words[index++]);
			tableData.autoConnectionSkillGold = ParseInt(words[index++]);
			// The bonus column is passed to ParseEnum with the eBonusType type and the result is
			// cast back. How an unknown name or number is handled depends on ParseEnum.
			tableData.bonusType = (eBonusType)ParseEnum(words[index++], typeof(eBonusType));
			tableData.bonusValue = ParseSingle(words[index++]);
			tableData.bgmIndex = ParseInt(words[index++]);
			tableData.limitTimeSecond = ParseSingle(words[index++]);
			tableData.recommendLevelMin = ParseInt(words[index++]);
			tableData.recommendLevelMax = ParseInt(words[index++]);
			tableData.previousStageCode = ParseInt(words[index++]);
			tableData.nextStageCode = ParseInt(words[index++]);
			tableData.rewardGeneralCode = ParseInt(words[index++]);
			tableData.rewardCountMin = ParseInt(words[index++]);
			tableData.rewardCountMax = ParseInt(words[index++]);
			tableData.entryCostType = ParseInt(words[index++]);
			tableData.entryCostAmount = ParseInt(words[index++]);
			tableData.entryLimitType = ParseBool(words[index++]);
			tableData.entryLimitCount = ParseInt(words[index++]);
			tableData.bossMonsterCode = ParseInt(words[index++]);
			tableData.monsterLevel = ParseInt(words[index++]);
			tableData.stageDescriptionKey = ParseInt(words[index++]);
			tableData.nameTextKey = ParseInt(words[index++]);
			tableData.autoSkillCost = ParseInt(words[index++]);
			tableData.addRewardGroupCode = ParseInt(words[index++]);
			container.Add(tableData);
		}
	}
}
