/*
 * Reads a text table of level-to-experience rows into ServantLevelExperience records and delivers
 * the finished list through the callback given to the constructor. Parse trims the text and splits
 * it on newlines, and ParseRow splits each row on semicolons and maps three columns in order.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class ServantLevelExperienceLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<ServantLevelExperience> container);
		private ParseCallback postCallback = null;

		public ServantLevelExperienceLoaderScsv(ParseCallback postCallback)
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

			List<ServantLevelExperience> result = new List<ServantLevelExperience>(rows.Length);
			foreach (string row in rows)
			{
				ParseRow(result, row.Trim());
			}

			if (postCallback != null)
				postCallback(result);
		}

		private void ParseRow(List<ServantLevelExperience> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			string[] keys = text.Split(
				new char[] {';'}
			);

			// Rows with fewer than three fields add nothing to the list.
			if (keys.Length < 3)
			{
				string log = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : 3, [실제 탐지된 개수] : " + keys.Length + "\r\n[내용] : " + text;
				return;
			}

			// Columns are read strictly by position, so the row "5;1200;300" gives level 5,
			// needExperience 1200 and needExperienceToNextLevel 300.
			int i = 0;
			ServantLevelExperience unit = new ServantLevelExperience();
			unit.level = ParseInt(keys[i++]);
			unit.needExperience = ParseInt(keys[i++]);
			unit.needExperienceToNextLevel = ParseInt(keys[i++]);

			container.Add(unit);
		}
	}
}
