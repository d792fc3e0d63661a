/*
 * Reads TranscendentGuardianStoneReward rows, eleven semicolon-separated columns each, into a list
 * passed to the constructor's callback. Three columns are enums read through ParseEnum and cast to
 * their types, and the rest are ints.
 */
using System.Collections.Generic;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript {
	[System.Serializable]
	public sealed class TranscendentGuardianStoneRewardLoaderScsv : LoaderScsv {
		public delegate void ParseCallback(List<TranscendentGuardianStoneReward> container);
		ParseCallback postCallback = null;

		public TranscendentGuardianStoneRewardLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<TranscendentGuardianStoneReward> temp = new List<TranscendentGuardianStoneReward>(rows.Length);

			foreach(string row in rows)
			{
				ParseRow(temp, row.Trim());
			}

			if(null != postCallback)
				postCallback(temp);
		}

		void ParseRow(List<TranscendentGuardianStoneReward> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] fields = text.Split(';');

			int index = 0;

			TranscendentGuardianStoneReward temp = new TranscendentGuardianStoneReward();
			temp.rewardGeneralCode = ParseInt(fields[index++]);
			temp.stageGeneralCode = ParseInt(fields[index++]);
			// ParseEnum receives the enum Type and its result is cast to eClass, so the text must
			// be something ParseEnum accepts for that type.
			temp.requiredClass = (PelveBex.EvilOfDarkness.Define.Character.eClass)ParseEnum(fields[index++], typeof(PelveBex.EvilOfDarkness.Define.Character.eClass));
			temp.act = ParseInt(fields[index++]);
			temp.stageNo = ParseInt(fields[index++]);
			temp.generalTypeCode = ParseInt(fields[index++]);
			temp.itemMinCount = ParseInt(fields[index++]);
			temp.itemMaxCount = ParseInt(fields[index++]);
			// dropRate is parsed as an int here. TranscendentStageRewardLoaderScsv reads the same
			// column position with ParseSingle.
			temp.dropRate = ParseInt(fields[index++]);
			temp.equipType = (global::eEquipType)ParseEnum(fields[index++], typeof(global::eEquipType));
			// grade is the eleventh field. A row with fewer fields throws IndexOutOfRangeException
			// before container.Add.
			temp.grade = (PelveBex.EvilOfDarkness.Define.Item.eGrade)ParseEnum(fields[index++], typeof(PelveBex.EvilOfDarkness.Define.Item.eGrade));

			container.Add(temp);
		}
	}
}
