/*
 * Reads TranscendentStageReward rows of eleven semicolon-separated columns into a list passed to
 * the constructor's callback. The layout matches the guardian stone reward loader, except that
 * dropRate is a float.
 */
using System.Collections.Generic;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript {
	[System.Serializable]
	public sealed class TranscendentStageRewardLoaderScsv : LoaderScsv {
		public delegate void ParseCallback(List<TranscendentStageReward> container);
		ParseCallback postCallback = null;

		public TranscendentStageRewardLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<TranscendentStageReward> temp = new List<TranscendentStageReward>(rows.Length);

			foreach(string row in rows)
			{
				ParseRow(temp, row.Trim());
			}

			if(null != postCallback)
				postCallback(temp);
		}

		void ParseRow(List<TranscendentStageReward> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] fields = text.Split(';');

			int index = 0;

			TranscendentStageReward temp = new TranscendentStageReward();
			temp.rewardGeneralCode = ParseInt(fields[index++]);
			temp.stageGeneralCode = ParseInt(fields[index++]);
			// requiredClass, equipType and grade each pass their enum Type to ParseEnum and cast
			// the result back. Those columns must therefore hold text that ParseEnum accepts for
			// that enum.
			temp.requiredClass = (PelveBex.EvilOfDarkness.Define.Character.eClass)ParseEnum(fields[index++], typeof(PelveBex.EvilOfDarkness.Define.Character.eClass));
			temp.act = ParseInt(fields[index++]);
			temp.stageNo = ParseInt(fields[index++]);
			temp.generalTypeCode = ParseInt(fields[index++]);
			temp.itemMinCount = ParseInt(fields[index++]);
			temp.itemMaxCount = ParseInt(fields[index++]);
			// ParseSingle lets dropRate carry fractional values, which an int column could not.
			temp.dropRate = ParseSingle(fields[index++]);
			temp.equipType = (global::eEquipType)ParseEnum(fields[index++], typeof(global::eEquipType));
			temp.grade = (PelveBex.EvilOfDarkness.Define.Item.eGrade)ParseEnum(fields[index++], typeof(PelveBex.EvilOfDarkness.Define.Item.eGrade));

			// Items are appended in file order. Duplicates are not detected, so repeated rows
			// yield repeated entries.
			container.Add(temp);
		}
	}
}
