/*
 * Parses TranscendentStage definitions from semicolon-separated rows, thirty-one columns per row,
 * into a list handed to the constructor's callback. Columns are read strictly by position, so the
 * data's column order must match the assignment order below. Inserting a column in one place
 * shifts every later field.
 */
using System.Collections.Generic;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript {
	[System.Serializable]
	public sealed class TranscendentStageLoaderScsv : LoaderScsv {
		public delegate void ParseCallback(List<TranscendentStage> container);
		ParseCallback postCallback = null;

		public TranscendentStageLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<TranscendentStage> temp = new List<TranscendentStage>(rows.Length);

			foreach(string row in rows)
			{
				ParseRow(temp, row.Trim());
			}

			if(null != postCallback)
				postCallback(temp);
		}

		void ParseRow(List<TranscendentStage> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			// Every non-blank row is parsed as data and must split into at least 31 fields. Fewer
			// throws IndexOutOfRangeException, and the callback is never reached.
			string[] fields = text.Split(';');

			int index = 0;

			TranscendentStage temp = new TranscendentStage();
			temp.generalTypeCode = ParseInt(fields[index++]);
			temp.stageType = ParseInt(fields[index++]);
			temp.stageNumberInAct = ParseInt(fields[index++]);
			// atkRatio, defRatio and limitTimeSecond are the only columns read with ParseSingle.
			// All the others are ints, except entryLimitType.
			temp.atkRatio = ParseSingle(fields[index++]);
			temp.defRatio = ParseSingle(fields[index++]);
			temp.stageExp = ParseInt(fields[index++]);
			temp.guardianExp = ParseInt(fields[index++]);
			temp.bossSpawnHpAmount = ParseInt(fields[index++]);
			temp.stageGold = ParseInt(fields[index++]);
			temp.autoConnectionSkillGold = ParseInt(fields[index++]);
			temp.bgmIndex = ParseInt(fields[index++]);
			temp.limitTimeSecond = ParseSingle(fields[index++]);
			temp.recommendLevel = ParseInt(fields[index++]);
			temp.rewardGeneralCode = ParseInt(fields[index++]);
			temp.rewardCountMin = ParseInt(fields[index++]);
			temp.rewardCountMax = ParseInt(fields[index++]);
			temp.firstRewardGeneralCode = ParseInt(fields[index++]);
			temp.rewardGeneralCode1 = ParseInt(fields[index++]);
			temp.rewardCountMin1 = ParseInt(fields[index++]);
			temp.rewardCountMax1 = ParseInt(fields[index++]);
			temp.partyRewardGroupCode = ParseInt(fields[index++]);
			temp.entryCostType = ParseInt(fields[index++]);
			temp.entryCostAmount = ParseInt(fields[index++]);
			// entryLimitType is the single column read with ParseBool.
			temp.entryLimitType = ParseBool(fields[index++]);
			temp.entryLimitCount = ParseInt(fields[index++]);
			temp.bossMonsterCode = ParseInt(fields[index++]);
			temp.monsterLevel = ParseInt(fields[index++]);
			temp.stageDescriptionKey = ParseInt(fields[index++]);
			temp.nameTextKey = ParseInt(fields[index++]);
			temp.autoSkillCost = ParseInt(fields[index++]);
			// addRewardGroupCode is the 31st field, at index 30. Anything after it in the row is
			// ignored.
			temp.addRewardGroupCode = ParseInt(fields[index++]);

			container.Add(temp);
		}
	}
}
