/*
 * Turns a newline-separated, semicolon-delimited text table into a list of ServantAchievement
 * records and hands that list to the callback supplied at construction. Parse splits the text into
 * rows and sends each trimmed row to ParseRow, which reads nine fields by position and appends one
 * record. The callback fires once, after every row has been tried.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class ServantAchievementLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<ServantAchievement> container);
		private ParseCallback postCallback = null;

		public ServantAchievementLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			string[] rows = text.Trim().Split(
				new char[] {'\n'}
			);

			List<ServantAchievement> result = new List<ServantAchievement>(rows.Length);
			foreach (string row in rows)
			{
				ParseRow(result, row.Trim());
			}

			if (postCallback != null)
				postCallback(result);
		}

		private void ParseRow(List<ServantAchievement> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			string[] keys = text.Split(
				new char[] {';'}
			);

			// A row with fewer than nine fields is skipped and adds no record. A row with more
			// than nine keeps the first nine and ignores the rest.
			if (keys.Length < 9)
			{
				string log = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : 9, [실제 탐지된 개수] : " + keys.Length + "\r\n[내용] : " + text;
				return;
			}

			int i = 0;
			ServantAchievement unit = new ServantAchievement();
			unit.generalTypeCode = ParseInt(keys[i++]);
			unit.nameTextKey = ParseInt(keys[i++]);
			unit.descriptionKey = ParseInt(keys[i++]);
			unit.summonGrade = ParseInt(keys[i++]);
			unit.summonCount = ParseInt(keys[i++]);
			unit.rewardTypeCode = ParseInt(keys[i++]);
			unit.rewardCount = ParseInt(keys[i++]);
			unit.equipType = (eEquipType)ParseEnum(keys[i++], typeof(eEquipType));
			unit.itemGrade = ParseInt(keys[i++]);

			container.Add(unit);
		}
	}
}
